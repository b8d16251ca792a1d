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
public sealed class AnsAutoLogin : IMessage
{
    //
    // Begin Message ID Field
    //

    public const int nMsgID = 22535306;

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

    public AnsAutoLogin()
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
        return "AnsAutoLogin";
    }

    /// <summary>
    /// The length of Message.
    /// </summary>
    public override int GetLength()
    {
        // Byte size of the Save output. The layout matches AnsLoginByOAuth exactly, and only the
        // ID differs.
        int nLength = 0;

        // A sub-message carries no ID, so nothing is counted for it here.
        if (bSubMessageFlag == false) {
            nLength += Serializer.GetIntLength(nMsgID);
        }

        nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetMessageLength(memberData);
            nLength += Serializer.GetMessageLength(encryptData);
        nLength += Serializer.GetStringLength(extra, "utf-8");
        nLength += Serializer.GetLongLength(nextAutoLoginTicketID);
            // The 4 bytes here are the int32 count prefix for nextAutoLoginTicket.
            nLength += 4;

            // Each ticket byte adds its serialized size. An empty ticket still costs the 4-byte
            // count.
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
            // The message ID is written big-endian, in network byte order.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        }

        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, memberData);
        Serializer.SaveMessage(stream, encryptData);
        Serializer.SaveString(stream, extra, "utf-8");
        Serializer.SaveLong(stream, nextAutoLoginTicketID);
        // The element count comes first, in network byte order, because Load needs it to know how
        // many bytes to read.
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
            // The ID check prevents this reply from being parsed with a different reply's layout.
            int nMyMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nMyMsgID != nMsgID)
            {
                throw new XDRException("AnsAutoLogin.Load() - Invalid message identifier");
            }
        }

        Serializer.LoadMessage(stream, header);
        Serializer.LoadMessage(stream, memberData);
        Serializer.LoadMessage(stream, encryptData);
        extra = Serializer.LoadString(stream, "utf-8");
        nextAutoLoginTicketID = Serializer.LoadLong(stream);
        // Clearing before refilling lets a single instance be loaded again and again without the
        // ticket growing.
        nextAutoLoginTicket.Clear();
        // The count is taken as sent. Values of zero or below result in an empty ticket.
        int nnextAutoLoginTicketLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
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
        // This flag decides whether 4 ID bytes come before the header. Both peers must use the
        // same setting.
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
