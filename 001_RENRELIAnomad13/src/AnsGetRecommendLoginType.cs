using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Login (Account) Module
    /// </summary>
public sealed class AnsGetRecommendLoginType : IMessage
{
    //
    // Begin Message ID Field
    //

    public const int nMsgID = 146473674;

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

    private bool bSubMessageFlag;
    public long	sessionID;
    public long	serverTime;
    public int	loginTypeRecommendedByServer;
    public int	lastLoggedInIDPCode;
    public string	lastLoggedInIDPUserID;
    public string	defaultNickname;
    public string	returnMessage;

    //
    // End Body Field
    //

    public AnsGetRecommendLoginType()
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
        return "AnsGetRecommendLoginType";
    }

    /// <summary>
    /// The length of Message.
    /// </summary>
    public override int GetLength()
    {
        // Running total of the bytes that Save writes for the current field values. It must track
        // Save field for field, or a buffer sized from it will be wrong.
        int nLength = 0;

        // The 4-byte message ID is counted only for a top-level message. When the flag is set,
        // this object is embedded in a parent, so no ID of its own goes on the wire.
        if (bSubMessageFlag == false) {
            nLength += Serializer.GetIntLength(nMsgID);
        }

        nLength += Serializer.GetMessageLength(header);
            // Each field is counted in the same order and with the same encoding as in Save and
            // Load. A field added to one of the three methods must be added to the other two.
            nLength += Serializer.GetLongLength(sessionID);
        nLength += Serializer.GetLongLength(serverTime);
        nLength += Serializer.GetIntLength(loginTypeRecommendedByServer);
        nLength += Serializer.GetIntLength(lastLoggedInIDPCode);
        // String lengths depend on the UTF-8 byte count of the current text, so recompute them
        // after any string changes.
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
            // The ID goes out big-endian, in network byte order. Load reverses this with
            // NetworkToHostOrder and then compares.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        }

        Serializer.SaveMessage(stream, header);
        Serializer.SaveLong(stream, sessionID);
        Serializer.SaveLong(stream, serverTime);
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
            // A top-level reply must begin with this class's own ID. Any other ID throws before a
            // single body field is read, so the fields keep their old values.
            int nMyMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nMyMsgID != nMsgID)
            {
                throw new XDRException("AnsGetRecommendLoginType.Load() - Invalid message identifier");
            }
        }

        // Fields are read back in exactly the order Save wrote them. The format has no field tags,
        // so swapping two lines would shift every later field.
        Serializer.LoadMessage(stream, header);
        sessionID = Serializer.LoadLong(stream);
        serverTime = Serializer.LoadLong(stream);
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
        // Set this before calling GetLength, Save or Load. All three read the flag, and a mismatch
        // between sender and receiver misaligns the stream by 4 bytes.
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
