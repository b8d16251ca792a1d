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
public sealed class AnsLoginByOAuth : IMessage
{
    //
    // Begin Message ID Field
    //

    public const int nMsgID = 218222474;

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
    public LoginAnsEncryptData encryptData = new LoginAnsEncryptData();
    private bool bSubMessageFlag;
    public string	extra;
    public long	nextAutoLoginTicketID;
    public List<sbyte> nextAutoLoginTicket = new List<sbyte>();
    public string	returnMessage;
    public bool	firstLogin;
    public string	itemDeliveryInfo;

    //
    // End Body Field
    //

    public AnsLoginByOAuth()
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
        return "AnsLoginByOAuth";
    }

    /// <summary>
    /// The length of Message.
    /// </summary>
    public override int GetLength()
    {
        // Byte size of the Save output, including the variable-length ticket array.
        int nLength = 0;

        // The ID is counted only for a top-level message, not for a sub-message.
        if (bSubMessageFlag == false) {
            nLength += Serializer.GetIntLength(nMsgID);
        }

        nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetMessageLength(memberData);
            nLength += Serializer.GetMessageLength(encryptData);
        nLength += Serializer.GetStringLength(extra, "utf-8");
        nLength += Serializer.GetLongLength(nextAutoLoginTicketID);
            // The 4 bytes here are the int32 element count that Save writes before the ticket
            // bytes.
            nLength += 4;

            // Each ticket element is counted separately. For example, a 16-element ticket adds 4 +
            // 16 × GetSByteLength bytes.
            foreach (sbyte elem in nextAutoLoginTicket) {
            nLength += Serializer.GetSByteLength(elem);
}
        nLength += Serializer.GetStringLength(returnMessage, "utf-8");
        nLength += Serializer.GetBooleanLength(firstLogin);
        nLength += Serializer.GetStringLength(itemDeliveryInfo, "utf-8");

        return nLength;
    }


    /// <summary>
    /// The message data will be loaded to stream.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (bSubMessageFlag == false) {
            // The ID is written in network byte order at the start of a top-level message.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        }

        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, memberData);
        Serializer.SaveMessage(stream, encryptData);
        Serializer.SaveString(stream, extra, "utf-8");
        Serializer.SaveLong(stream, nextAutoLoginTicketID);
        // The count is written big-endian before the elements, and Load reads it first to know how
        // many follow. An empty list writes just the 4-byte count of zero.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nextAutoLoginTicket.Count));
        foreach (sbyte elem in nextAutoLoginTicket) {
            Serializer.SaveSByte(stream, elem);
        }

        Serializer.SaveString(stream, returnMessage, "utf-8");
        Serializer.SaveBoolean(stream, firstLogin);
        Serializer.SaveString(stream, itemDeliveryInfo, "utf-8");
    }

    /// <summary>
    /// Sets the message fields with data read from the input stream.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (bSubMessageFlag == false) {
            // A mismatched ID throws XDRException before any body field changes.
            int nMyMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nMyMsgID != nMsgID)
            {
                throw new XDRException("AnsLoginByOAuth.Load() - Invalid message identifier");
            }
        }

        Serializer.LoadMessage(stream, header);
        Serializer.LoadMessage(stream, memberData);
        Serializer.LoadMessage(stream, encryptData);
        extra = Serializer.LoadString(stream, "utf-8");
        nextAutoLoginTicketID = Serializer.LoadLong(stream);
        // The list is cleared first so that loading into a reused object replaces the old ticket
        // instead of appending to it.
        nextAutoLoginTicket.Clear();
        // The count comes from the stream as sent. A zero or negative value skips the loop and
        // leaves the ticket empty.
        int nnextAutoLoginTicketLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        // Elements are read one at a time in the same order Save wrote them.
        for (int i = 0; i < nnextAutoLoginTicketLength; ++i) {
            sbyte elem = Serializer.LoadSByte(stream);
            nextAutoLoginTicket.Add(elem);
        }
        returnMessage = Serializer.LoadString(stream, "utf-8");
        firstLogin = Serializer.LoadBoolean(stream);
        itemDeliveryInfo = Serializer.LoadString(stream, "utf-8");
    }

    /// <summary>
    /// If you set message's sub messages, use this function.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        // Whether a leading ID is present depends on this flag. Set it the same way on both ends.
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
