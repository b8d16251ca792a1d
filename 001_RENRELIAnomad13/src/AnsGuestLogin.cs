using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Login (Account) Module
    /// </summary>
public sealed class AnsGuestLogin : IMessage
{
    //
    // Begin Message ID Field
    //

    public const int nMsgID = 116110618;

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

    public AnsGuestLogin()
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
        return "AnsGuestLogin";
    }

    /// <summary>
    /// The length of Message.
    /// </summary>
    public override int GetLength()
    {
        // Byte count of what Save writes. The field order is the same as AnsDeviceLogin, but the
        // message ID is different.
        int nLength = 0;

        // A sub-message carries no ID of its own, so those 4 bytes are skipped.
        if (bSubMessageFlag == false) {
            nLength += Serializer.GetIntLength(nMsgID);
        }

        nLength += Serializer.GetMessageLength(header);
            // Nested blocks are counted at their current size, so the result is only valid until
            // their contents change.
            nLength += Serializer.GetMessageLength(memberData);
            nLength += Serializer.GetMessageLength(encryptData);
        nLength += Serializer.GetStringLength(extra, "utf-8");
        nLength += Serializer.GetStringLength(returnMessage, "utf-8");
        // The boolean sits between returnMessage and itemDeliveryInfo on the wire. Keep that
        // position in all three methods.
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
            // The ID is converted to network byte order so that Load's NetworkToHostOrder call
            // recovers the same value.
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
            // Reading a different reply type here throws. The stream has already moved past the 4
            // ID bytes when that happens.
            int nMyMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nMyMsgID != nMsgID)
            {
                throw new XDRException("AnsGuestLogin.Load() - Invalid message identifier");
            }
        }

        Serializer.LoadMessage(stream, header);
        // The nested blocks read their own fields in the order their Save methods wrote them.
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
        // This flag governs GetLength, Save and Load alike. Change it only before the message is
        // serialized.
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
