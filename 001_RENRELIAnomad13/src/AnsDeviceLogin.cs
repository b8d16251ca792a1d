using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Login (Account) Module
    /// </summary>
public sealed class AnsDeviceLogin : IMessage
{
    //
    // Begin Message ID Field
    //

    public const int nMsgID = 245219674;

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
    public string	returnMessage;
    public bool	firstLogin;
    public string	itemDeliveryInfo;

    //
    // End Body Field
    //

    public AnsDeviceLogin()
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
        return "AnsDeviceLogin";
    }

    /// <summary>
    /// The length of Message.
    /// </summary>
    public override int GetLength()
    {
        // Byte size of the Save output. The nested member and encryption blocks add their own
        // lengths through GetMessageLength.
        int nLength = 0;

        // The ID is left out when this reply is nested inside another message as a sub-message.
        if (bSubMessageFlag == false) {
            nLength += Serializer.GetIntLength(nMsgID);
        }

        nLength += Serializer.GetMessageLength(header);
            // The nested blocks go between the header and the strings. Their position here must
            // match Save and Load.
            nLength += Serializer.GetMessageLength(memberData);
            nLength += Serializer.GetMessageLength(encryptData);
        nLength += Serializer.GetStringLength(extra, "utf-8");
        nLength += Serializer.GetStringLength(returnMessage, "utf-8");
        // firstLogin comes between the two string groups. Its size comes from the serializer, not
        // from a fixed count here.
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
            // The message ID is written big-endian, in network byte order, ahead of every other
            // field.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        }

        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, memberData);
        Serializer.SaveMessage(stream, encryptData);
        Serializer.SaveString(stream, extra, "utf-8");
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
            // The leading ID is checked only for a top-level reply. A wrong ID throws XDRException
            // and leaves the body unread.
            int nMyMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nMyMsgID != nMsgID)
            {
                throw new XDRException("AnsDeviceLogin.Load() - Invalid message identifier");
            }
        }

        Serializer.LoadMessage(stream, header);
        // Load fills the existing memberData and encryptData objects in place. It does not replace
        // them, so any outside references to them stay valid.
        Serializer.LoadMessage(stream, memberData);
        Serializer.LoadMessage(stream, encryptData);
        extra = Serializer.LoadString(stream, "utf-8");
        returnMessage = Serializer.LoadString(stream, "utf-8");
        firstLogin = Serializer.LoadBoolean(stream);
        itemDeliveryInfo = Serializer.LoadString(stream, "utf-8");
    }

    /// <summary>
    /// If you set message's sub messages, use this function.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        // Sender and receiver must agree on this flag, because it decides whether a 4-byte ID
        // comes before the header.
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
