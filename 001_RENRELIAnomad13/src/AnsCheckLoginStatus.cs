using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Login (Account) Module
    /// </summary>
public sealed class AnsCheckLoginStatus : IMessage
{
    //
    // Begin Message ID Field
    //

    public const int nMsgID = 242268922;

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
    public int	loginStatus;
    public int	loginTypeRecommendedByServer;
    public int	lastLoggedInIDPCode;
    public string	lastLoggedInIDPUserID;
    public string	defaultNickname;
    public string	returnMessage;

    //
    // End Body Field
    //

    public AnsCheckLoginStatus()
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
        return "AnsCheckLoginStatus";
    }

    /// <summary>
    /// The length of Message.
    /// </summary>
    public override int GetLength()
    {
        // Byte size of the Save output, made up of the header, memberData, three ints and three
        // strings.
        int nLength = 0;

        // No ID is counted when this reply is a sub-message.
        if (bSubMessageFlag == false) {
            nLength += Serializer.GetIntLength(nMsgID);
        }

        nLength += Serializer.GetMessageLength(header);
            // memberData comes before the three int fields and is sized by its own GetLength.
            nLength += Serializer.GetMessageLength(memberData);
        // The ints use the serializer's int length. Their order (status, recommended type, IDP
        // code) must match Save and Load.
        nLength += Serializer.GetIntLength(loginStatus);
        nLength += Serializer.GetIntLength(loginTypeRecommendedByServer);
        nLength += Serializer.GetIntLength(lastLoggedInIDPCode);
        nLength += Serializer.GetStringLength(lastLoggedInIDPUserID, "utf-8");
        nLength += Serializer.GetStringLength(defaultNickname, "utf-8");
        nLength += Serializer.GetStringLength(returnMessage, "utf-8");

        return nLength;
    }


    /// <summary>
    /// The message data will be loaded to stream.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (bSubMessageFlag == false) {
            // The ID is written in network byte order ahead of the header.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        }

        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, memberData);
        Serializer.SaveInt(stream, loginStatus);
        Serializer.SaveInt(stream, loginTypeRecommendedByServer);
        Serializer.SaveInt(stream, lastLoggedInIDPCode);
        Serializer.SaveString(stream, lastLoggedInIDPUserID, "utf-8");
        Serializer.SaveString(stream, defaultNickname, "utf-8");
        Serializer.SaveString(stream, returnMessage, "utf-8");
    }

    /// <summary>
    /// Sets the message fields with data read from the input stream.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (bSubMessageFlag == false) {
            // Only a top-level message carries the ID. A mismatch throws XDRException.
            int nMyMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nMyMsgID != nMsgID)
            {
                throw new XDRException("AnsCheckLoginStatus.Load() - Invalid message identifier");
            }
        }

        Serializer.LoadMessage(stream, header);
        // memberData is filled in place, in the same position Save used.
        Serializer.LoadMessage(stream, memberData);
        // The ints are read in the fixed order status, recommended type, IDP code. Reordering them
        // would silently swap the values.
        loginStatus = Serializer.LoadInt(stream);
        loginTypeRecommendedByServer = Serializer.LoadInt(stream);
        lastLoggedInIDPCode = Serializer.LoadInt(stream);
        lastLoggedInIDPUserID = Serializer.LoadString(stream, "utf-8");
        defaultNickname = Serializer.LoadString(stream, "utf-8");
        returnMessage = Serializer.LoadString(stream, "utf-8");
    }

    /// <summary>
    /// If you set message's sub messages, use this function.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        // Changing this flag changes the wire layout by 4 bytes. Both sides must agree on it.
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
