using System;
using System.Net;
using System.IO;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Login (Account) Module
    /// </summary>
public sealed class AnsMappingByOAuth : IMessage
{
    //
    // Begin Message ID Field
    //

    public const int nMsgID = 156468346;

    //
    // End Message ID Field
    //

    //
    // Begin Header Field
    //

    public AnsHeader header = new AnsHeader();

    //
    // End Header Field
    //

    //
    // Begin Body Field
    //

    public LoginAnsMemberData memberData = new LoginAnsMemberData();
    private bool bSubMessageFlag;
    public string	extra;
    public long	nextAutoLoginTicketID;
    public List<sbyte> nextAutoLoginTicket = new List<sbyte>();
    public string	returnMessage;

    //
    // End Body Field
    //

    public AnsMappingByOAuth()
    {
        bSubMessageFlag = false;
    }

    /// <summary>
    /// The Identifier of Message.
    /// </summary>
    public override int GetID()
    {
        return nMsgID;
    }

    /// <summary>
    /// The Name of Message.
    /// </summary>
    public override string GetName()
    {
        return "AnsMappingByOAuth";
    }

    /// <summary>
    /// The length of Message.
    /// </summary>
    public override int GetLength()
    {
        // Byte size of the Save output. Unlike the login replies, this one has no encryptData,
        // firstLogin or itemDeliveryInfo.
        int nLength = 0;

        // The ID is counted only when the message is not nested inside another.
        if (bSubMessageFlag == false) {
            nLength += Serializer.GetIntLength(nMsgID);
        }

        nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetMessageLength(memberData);
        nLength += Serializer.GetStringLength(extra, "utf-8");
        nLength += Serializer.GetLongLength(nextAutoLoginTicketID);
            // The 4 bytes here are the int32 count that Save writes before the ticket elements.
            nLength += 4;

            // Each ticket element adds its own serialized size. For example, 8 elements add 8 ×
            // GetSByteLength bytes.
            foreach (sbyte elem in nextAutoLoginTicket) {
            nLength += Serializer.GetSByteLength(elem);
}
        nLength += Serializer.GetStringLength(returnMessage, "utf-8");

        return nLength;
    }


    /// <summary>
    /// The message data will be loaded to stream.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (bSubMessageFlag == false) {
            // The ID is written in network byte order at the head of a top-level message.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        }

        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, memberData);
        Serializer.SaveString(stream, extra, "utf-8");
        Serializer.SaveLong(stream, nextAutoLoginTicketID);
        // The count is written big-endian ahead of the elements, matching the read at the same
        // point in Load.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nextAutoLoginTicket.Count));
        foreach (sbyte elem in nextAutoLoginTicket) {
            Serializer.SaveSByte(stream, elem);
        }

        Serializer.SaveString(stream, returnMessage, "utf-8");
    }

    /// <summary>
    /// Sets the message fields with data read from the input stream.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (bSubMessageFlag == false) {
            // A wrong leading ID throws before the header is read.
            int nMyMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nMyMsgID != nMsgID)
            {
                throw new XDRException("AnsMappingByOAuth.Load() - Invalid message identifier");
            }
        }

        Serializer.LoadMessage(stream, header);
        Serializer.LoadMessage(stream, memberData);
        extra = Serializer.LoadString(stream, "utf-8");
        nextAutoLoginTicketID = Serializer.LoadLong(stream);
        // Any previously loaded ticket bytes are dropped so the list holds only this reply's
        // ticket.
        nextAutoLoginTicket.Clear();
        // A count of zero or below means no ticket bytes are read.
        int nnextAutoLoginTicketLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        for (int i = 0; i < nnextAutoLoginTicketLength; ++i) {
            sbyte elem = Serializer.LoadSByte(stream);
            nextAutoLoginTicket.Add(elem);
        }
        returnMessage = Serializer.LoadString(stream, "utf-8");
    }

    /// <summary>
    /// If you set message's sub messages, use this function.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        // The flag must be set identically wherever this message is written and read.
        this.bSubMessageFlag = bSubMessageFlag;
    }

    /// <summary>
    /// If you set message's sub messages, use this function.
    /// </summary>
    public override bool GetSubMessageFlag()
    {
        return this.bSubMessageFlag;
    }

}



} //namespace
