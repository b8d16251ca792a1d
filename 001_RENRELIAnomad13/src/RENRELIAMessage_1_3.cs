/*
 * Defines login request messages that each report their encoded size, write themselves to a
 * BinaryWriter and read themselves back from a BinaryReader. Each message writes a 4-byte
 * big-endian identifier first unless its sub-message flag is set. Its fields follow in a fixed
 * order that GetLength, Save and Load all repeat. The request classes embed a ReqHeader and a
 * LoginReqCommonData, and the OAuth requests also embed a LoginReqOAuthData, all handled through
 * Serializer's message helpers. String-to-string dictionaries go out as a 4-byte count followed by
 * key and value pairs, and Load fills nested instances and dictionaries in place.
 */
using System.Collections.Generic;
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3 {
/// <summary>
/// Holds the session and device fields that every request class below embeds once. The layout is
/// the optional identifier, then sessionID, four UTF-8 strings and two ints, in declaration order.
/// </summary>
public sealed class LoginReqCommonData : IMessage
{
    /// <summary>
    /// Hides the inherited identifier with this type's own value. Save writes it, GetLength counts
    /// it and Load compares against it, but only while bSubMessageFlag is false.
    /// </summary>
    public new const int nMsgID = 181437450;
    
    /// <summary>
    /// When true, no identifier is counted, written or checked. The writer and the reader of one
    /// byte stream must use the same value, or Load reads the first field from the four identifier
    /// bytes and every later field shifts.
    /// </summary>
    private bool bSubMessageFlag = false;
    
    
    
    /// <summary>
    /// Written as a long directly after the identifier, so the default 0 goes out unchanged if the
    /// caller never sets it.
    /// </summary>
    public long sessionID = 0L;
    /// <summary>
    /// The four strings starting here are each encoded as UTF-8 through Serializer, in the order
    /// they are declared.
    /// </summary>
    public string serviceDomain;
    public string machineID;
    public string mac;
    public string udid;
    public int gameNo = 0; // gameNo
    public int osNo = 0; // osCode
    public LoginReqCommonData()
    {
        // Restates the field initializer, so a new instance always starts with the identifier
        // prefix enabled.
        this.bSubMessageFlag = false;
    }
    public override int GetID()
    {
        return nMsgID;
    }
    public override string GetName()
    {
        return "LoginReqCommonData";
    }
    public override int GetLength()
    {
        // Adds up the size of every field in the order Save writes them. A field added to Save and
        // Load must also be added here, or a buffer sized from this total will not match the bytes
        // written.
        int len = 0;
        
        if(!bSubMessageFlag)
        {
            // The identifier is counted only for a top-level message, matching the conditional
            // write in Save and the conditional read in Load.
            len += Serializer.GetIntLength((int)nMsgID);
        }
        {
            len += Serializer.GetLongLength(sessionID);
        }
        {
            len += Serializer.GetStringLength(serviceDomain, "utf-8");
        }
        {
            len += Serializer.GetStringLength(machineID, "utf-8");
        }
        {
            len += Serializer.GetStringLength(mac, "utf-8");
        }
        {
            len += Serializer.GetStringLength(udid, "utf-8");
        }
        {
            len += Serializer.GetIntLength(gameNo);
        }
        {
            len += Serializer.GetIntLength(osNo);
        }
        return len;
    }
    public override void Save(BinaryWriter stream)
    {
        if(!bSubMessageFlag)
        {
            // HostToNetworkOrder makes BinaryWriter, which writes ints little-endian, emit the
            // most significant byte first. On a little-endian host, 0x01020304 is swapped to
            // 0x04030201 and lands on the wire as bytes 01 02 03 04.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));
        }
        {
            Serializer.SaveLong(stream, sessionID);
        }
        {
            Serializer.SaveString(stream, serviceDomain, "utf-8");
        }
        {
            Serializer.SaveString(stream, machineID, "utf-8");
        }
        {
            Serializer.SaveString(stream, mac, "utf-8");
        }
        {
            Serializer.SaveString(stream, udid, "utf-8");
        }
        {
            Serializer.SaveInt(stream, gameNo);
        }
        {
            Serializer.SaveInt(stream, osNo);
        }
    }
    public override void Load(BinaryReader stream)
    {
        if(!bSubMessageFlag)
        {
            // Undoes the swap made in Save, so the comparison below sees the same value that was
            // written.
            int msgId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // A different identifier means the stream holds another message type. Load throws
            // before any field of this instance is overwritten.
            if(msgId != nMsgID)
            {
                throw new XDRException("LoginReqCommonData.Load() - Invalid message identifier");
            }
        }
        {
            // Fields are read back in exactly the order Save wrote them. The format has no field
            // tags or names, so moving one block in only one of the three methods silently
            // misreads every field after it.
            sessionID = Serializer.LoadLong(stream);
        }
        {
            serviceDomain = Serializer.LoadString(stream, "utf-8");
        }
        {
            machineID = Serializer.LoadString(stream, "utf-8");
        }
        {
            mac = Serializer.LoadString(stream, "utf-8");
        }
        {
            udid = Serializer.LoadString(stream, "utf-8");
        }
        {
            gameNo = Serializer.LoadInt(stream);
        }
        {
            osNo = Serializer.LoadInt(stream);
        }
    }
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        // Changes the layout for all three methods at once. Set it before GetLength, Save or Load,
        // and use the same value on both ends of one byte stream.
        this.bSubMessageFlag = bSubMessageFlag;
    }
    public override bool GetSubMessageFlag()
    {
        return this.bSubMessageFlag;
    }
}

/// <summary>
/// Carries the OAuth credential fields for the two OAuth requests: an int version, ten strings, a
/// long tokenExpireTime and a final extra string. All three methods use that exact order.
/// </summary>
public sealed class LoginReqOAuthData : IMessage
{
    public new const int nMsgID = 9884746;
    
    private bool bSubMessageFlag = false;
    
    
    
    public int version = 0;
    public string verifier;
    public string consumerKey;
    public string nonce;
    public string signatureMethod;
    public string signature;
    public string token;
    /// <summary>
    /// Carried as text, unlike tokenExpireTime, which is serialized as a long.
    /// </summary>
    public string timestamp;
    public string tokenSecret;
    public string consumerKeySecret;
    public string refreshToken;
    public long tokenExpireTime = 0L;
    public string extra;
    public LoginReqOAuthData()
    {
        this.bSubMessageFlag = false;
    }
    public override int GetID()
    {
        return nMsgID;
    }
    public override string GetName()
    {
        return "LoginReqOAuthData";
    }
    public override int GetLength()
    {
        // Counts the optional identifier plus one int, eleven strings and one long, in the order
        // Save writes them.
        int len = 0;
        
        if(!bSubMessageFlag)
        {
            len += Serializer.GetIntLength((int)nMsgID);
        }
        {
            len += Serializer.GetIntLength(version);
        }
        {
            len += Serializer.GetStringLength(verifier, "utf-8");
        }
        {
            len += Serializer.GetStringLength(consumerKey, "utf-8");
        }
        {
            len += Serializer.GetStringLength(nonce, "utf-8");
        }
        {
            len += Serializer.GetStringLength(signatureMethod, "utf-8");
        }
        {
            len += Serializer.GetStringLength(signature, "utf-8");
        }
        {
            len += Serializer.GetStringLength(token, "utf-8");
        }
        {
            len += Serializer.GetStringLength(timestamp, "utf-8");
        }
        {
            len += Serializer.GetStringLength(tokenSecret, "utf-8");
        }
        {
            len += Serializer.GetStringLength(consumerKeySecret, "utf-8");
        }
        {
            len += Serializer.GetStringLength(refreshToken, "utf-8");
        }
        {
            len += Serializer.GetLongLength(tokenExpireTime);
        }
        {
            len += Serializer.GetStringLength(extra, "utf-8");
        }
        return len;
    }
    public override void Save(BinaryWriter stream)
    {
        if(!bSubMessageFlag)
        {
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));
        }
        {
            // version is the first field after the identifier, and Load accepts any int here
            // without checking it.
            Serializer.SaveInt(stream, version);
        }
        {
            Serializer.SaveString(stream, verifier, "utf-8");
        }
        {
            Serializer.SaveString(stream, consumerKey, "utf-8");
        }
        {
            Serializer.SaveString(stream, nonce, "utf-8");
        }
        {
            Serializer.SaveString(stream, signatureMethod, "utf-8");
        }
        {
            Serializer.SaveString(stream, signature, "utf-8");
        }
        {
            Serializer.SaveString(stream, token, "utf-8");
        }
        {
            Serializer.SaveString(stream, timestamp, "utf-8");
        }
        {
            Serializer.SaveString(stream, tokenSecret, "utf-8");
        }
        {
            Serializer.SaveString(stream, consumerKeySecret, "utf-8");
        }
        {
            Serializer.SaveString(stream, refreshToken, "utf-8");
        }
        {
            // tokenExpireTime sits between refreshToken and extra on the wire, not next to
            // version. Load reads it at the same position.
            Serializer.SaveLong(stream, tokenExpireTime);
        }
        {
            Serializer.SaveString(stream, extra, "utf-8");
        }
    }
    public override void Load(BinaryReader stream)
    {
        if(!bSubMessageFlag)
        {
            // This is the same identifier check as in LoginReqCommonData, compared against this
            // type's own constant.
            int msgId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if(msgId != nMsgID)
            {
                throw new XDRException("LoginReqOAuthData.Load() - Invalid message identifier");
            }
        }
        {
            version = Serializer.LoadInt(stream);
        }
        {
            verifier = Serializer.LoadString(stream, "utf-8");
        }
        {
            consumerKey = Serializer.LoadString(stream, "utf-8");
        }
        {
            nonce = Serializer.LoadString(stream, "utf-8");
        }
        {
            signatureMethod = Serializer.LoadString(stream, "utf-8");
        }
        {
            signature = Serializer.LoadString(stream, "utf-8");
        }
        {
            token = Serializer.LoadString(stream, "utf-8");
        }
        {
            timestamp = Serializer.LoadString(stream, "utf-8");
        }
        {
            tokenSecret = Serializer.LoadString(stream, "utf-8");
        }
        {
            consumerKeySecret = Serializer.LoadString(stream, "utf-8");
        }
        {
            refreshToken = Serializer.LoadString(stream, "utf-8");
        }
        {
            tokenExpireTime = Serializer.LoadLong(stream);
        }
        {
            // extra is the last field of this message. When the message is nested, the reader
            // continues straight into the enclosing message's next field after it.
            extra = Serializer.LoadString(stream, "utf-8");
        }
    }
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }
    public override bool GetSubMessageFlag()
    {
        return this.bSubMessageFlag;
    }
}

// 서버에서 OAuth를 이용한 로그인을 수행합니다.
public sealed class ReqManualLoginByOAuth : IMessage
{
    /// <summary>
    /// This request has the same field layout as ReqLoginByOAuth, and only this identifier differs.
    /// When the identifier prefix is present, it is the only thing in the bytes that tells a reader
    /// which of the two it holds.
    /// </summary>
    public new const int nMsgID = 37754874;
    
    private bool bSubMessageFlag = false;
    
    
    
    /// <summary>
    /// Nested messages are created with the request and are never reassigned by Load, which fills
    /// these same instances. Any reference to them held elsewhere sees the loaded values.
    /// </summary>
    public ReqHeader header = new ReqHeader();
    public LoginReqCommonData commonData = new LoginReqCommonData();
    public string oAuthProvider; // google, facebook, renrelia...
    public LoginReqOAuthData oAuthData = new LoginReqOAuthData();
    // BI 정보
    public global::System.Collections.Generic.Dictionary<string, string> biData = new global::System.Collections.Generic.Dictionary<string, string>();
    // ExtraInfo 정보
    public global::System.Collections.Generic.Dictionary<string, string> extraData = new global::System.Collections.Generic.Dictionary<string, string>();
    /// <summary>
    /// Written after both dictionaries, and followed only by extraDataInfo, which is a single
    /// string separate from the extraData dictionary.
    /// </summary>
    public string endpoint;
    public string extraDataInfo;
    public ReqManualLoginByOAuth()
    {
        this.bSubMessageFlag = false;
    }
    public override int GetID()
    {
        return nMsgID;
    }
    public override string GetName()
    {
        return "ReqManualLoginByOAuth";
    }
    public override int GetLength()
    {
        int len = 0;
        
        if(!bSubMessageFlag)
        {
            len += Serializer.GetIntLength((int)nMsgID);
        }
        {
            // Nested message sizes come from Serializer.GetMessageLength, in the same order as the
            // SaveMessage calls in Save.
            len += Serializer.GetMessageLength(header);
        }
        {
            len += Serializer.GetMessageLength(commonData);
        }
        {
            len += Serializer.GetStringLength(oAuthProvider, "utf-8");
        }
        {
            len += Serializer.GetMessageLength(oAuthData);
        }
        {
            // These four bytes match the int count that Save writes, so an empty dictionary still
            // costs them. For example, two pairs add 4 plus the encoded length of each of the four
            // strings.
            len += 4; // length of array (object_count)
            // Each pair adds its key and then its value, mirroring the order of the two SaveString
            // calls per pair in Save.
            foreach(var w in biData)
            {
                {
                    len += Serializer.GetStringLength(w.Key, "utf-8");
                }
                {
                    len += Serializer.GetStringLength(w.Value, "utf-8");
                }
            }
        }
        {
            len += 4; // length of array (object_count)
            foreach(var w in extraData)
            {
                {
                    len += Serializer.GetStringLength(w.Key, "utf-8");
                }
                {
                    len += Serializer.GetStringLength(w.Value, "utf-8");
                }
            }
        }
        {
            len += Serializer.GetStringLength(endpoint, "utf-8");
        }
        {
            len += Serializer.GetStringLength(extraDataInfo, "utf-8");
        }
        return len;
    }
    public override void Save(BinaryWriter stream)
    {
        if(!bSubMessageFlag)
        {
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));
        }
        {
            Serializer.SaveMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.SaveMessage<LoginReqCommonData>(stream, commonData);
        }
        {
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
        }
        {
            Serializer.SaveMessage<LoginReqOAuthData>(stream, oAuthData);
        }
        {
            // The count is byte-swapped like the identifier, then each pair follows as key and
            // then value. Pairs appear in the dictionary's enumeration order, and Load does not
            // depend on that order because it rebuilds a dictionary.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(biData.Count));
            foreach(var w in biData)
            {
                {
                    Serializer.SaveString(stream, w.Key, "utf-8");
                }
                {
                    Serializer.SaveString(stream, w.Value, "utf-8");
                }
            }
        }
        {
            // extraData follows biData with the same count-then-pairs layout. Both hold string
            // pairs, so if the two blocks were swapped, Load would not detect it.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(extraData.Count));
            foreach(var w in extraData)
            {
                {
                    Serializer.SaveString(stream, w.Key, "utf-8");
                }
                {
                    Serializer.SaveString(stream, w.Value, "utf-8");
                }
            }
        }
        {
            Serializer.SaveString(stream, endpoint, "utf-8");
        }
        {
            Serializer.SaveString(stream, extraDataInfo, "utf-8");
        }
    }
    public override void Load(BinaryReader stream)
    {
        if(!bSubMessageFlag)
        {
            int msgId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if(msgId != nMsgID)
            {
                throw new XDRException("ReqManualLoginByOAuth.Load() - Invalid message identifier");
            }
        }
        {
            // LoadMessage fills the existing header instance instead of assigning a new one.
            Serializer.LoadMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.LoadMessage<LoginReqCommonData>(stream, commonData);
        }
        {
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
        }
        {
            // oAuthProvider must be consumed before this block, because Save writes the provider
            // string between the common data and the OAuth data.
            Serializer.LoadMessage<LoginReqOAuthData>(stream, oAuthData);
        }
        {
            // Clearing first keeps pairs from an earlier Load of this instance from mixing with
            // the new ones.
            biData.Clear();
            // A count of zero or a negative count leaves the dictionary empty, because the loop
            // body never runs.
            int biData_count = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for(int i=0; i<biData_count; ++i)
            {
                string key = Serializer.LoadString(stream, "utf-8");
                string value = Serializer.LoadString(stream, "utf-8");
                // Dictionary.Add throws ArgumentException when a key repeats in the stream. Load
                // then stops partway, and the fields read before that point keep their new values.
                biData.Add(key, value);
            }
        }
        {
            // This is the same clear-then-rebuild sequence as biData, reading its own count
            // prefix.
            extraData.Clear();
            int extraData_count = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for(int i=0; i<extraData_count; ++i)
            {
                string key = Serializer.LoadString(stream, "utf-8");
                string value = Serializer.LoadString(stream, "utf-8");
                extraData.Add(key, value);
            }
        }
        {
            endpoint = Serializer.LoadString(stream, "utf-8");
        }
        {
            // extraDataInfo is the final field, so nothing of this message remains in the stream
            // after it.
            extraDataInfo = Serializer.LoadString(stream, "utf-8");
        }
    }
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        // The nested header, commonData and oAuthData keep their own flags. This setter changes
        // only whether this message's identifier is present.
        this.bSubMessageFlag = bSubMessageFlag;
    }
    public override bool GetSubMessageFlag()
    {
        return this.bSubMessageFlag;
    }
}

/// <summary>
/// The smallest request in this group: the optional identifier, a ReqHeader and a
/// LoginReqCommonData, with no provider, OAuth data, dictionaries or trailing strings.
/// </summary>
public sealed class ReqGetRecommendLoginType : IMessage
{
    public new const int nMsgID = 125449770;
    
    private bool bSubMessageFlag = false;
    
    
    
    public ReqHeader header = new ReqHeader();
    public LoginReqCommonData commonData = new LoginReqCommonData();
    public ReqGetRecommendLoginType()
    {
        this.bSubMessageFlag = false;
    }
    public override int GetID()
    {
        return nMsgID;
    }
    public override string GetName()
    {
        return "ReqGetRecommendLoginType";
    }
    public override int GetLength()
    {
        // The size is just the optional identifier plus the two nested message sizes.
        int len = 0;
        
        if(!bSubMessageFlag)
        {
            len += Serializer.GetIntLength((int)nMsgID);
        }
        {
            len += Serializer.GetMessageLength(header);
        }
        {
            len += Serializer.GetMessageLength(commonData);
        }
        return len;
    }
    public override void Save(BinaryWriter stream)
    {
        if(!bSubMessageFlag)
        {
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));
        }
        {
            // The header comes before the common data, which is the order Load reads them.
            Serializer.SaveMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.SaveMessage<LoginReqCommonData>(stream, commonData);
        }
    }
    public override void Load(BinaryReader stream)
    {
        if(!bSubMessageFlag)
        {
            int msgId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if(msgId != nMsgID)
            {
                throw new XDRException("ReqGetRecommendLoginType.Load() - Invalid message identifier");
            }
        }
        {
            // Both nested instances are filled in place, as in the larger requests.
            Serializer.LoadMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.LoadMessage<LoginReqCommonData>(stream, commonData);
        }
    }
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }
    public override bool GetSubMessageFlag()
    {
        return this.bSubMessageFlag;
    }
}

// 서버에서 Device ID를 이용한 로그인을 수행합니다.
public sealed class ReqDeviceLogin : IMessage
{
    /// <summary>
    /// Unlike ReqGuestLogin, this request has no extraData dictionary, so biData is followed
    /// directly by endpoint and extraDataInfo.
    /// </summary>
    public new const int nMsgID = 244626666;
    
    private bool bSubMessageFlag = false;
    
    
    
    public ReqHeader header = new ReqHeader();
    public LoginReqCommonData commonData = new LoginReqCommonData();
    // BI 정보
    //	Device ID를 이용한 로그인은 OAuth 정보 없이 진행됨
    public global::System.Collections.Generic.Dictionary<string, string> biData = new global::System.Collections.Generic.Dictionary<string, string>();
    public string endpoint;
    public string extraDataInfo;
    public ReqDeviceLogin()
    {
        this.bSubMessageFlag = false;
    }
    public override int GetID()
    {
        return nMsgID;
    }
    public override string GetName()
    {
        return "ReqDeviceLogin";
    }
    public override int GetLength()
    {
        int len = 0;
        
        if(!bSubMessageFlag)
        {
            len += Serializer.GetIntLength((int)nMsgID);
        }
        {
            len += Serializer.GetMessageLength(header);
        }
        {
            len += Serializer.GetMessageLength(commonData);
        }
        {
            // This is the only count-prefixed block here. With otherwise equal field values, this
            // total is four bytes smaller than a ReqGuestLogin whose extraData is empty.
            len += 4; // length of array (object_count)
            foreach(var w in biData)
            {
                {
                    len += Serializer.GetStringLength(w.Key, "utf-8");
                }
                {
                    len += Serializer.GetStringLength(w.Value, "utf-8");
                }
            }
        }
        {
            len += Serializer.GetStringLength(endpoint, "utf-8");
        }
        {
            len += Serializer.GetStringLength(extraDataInfo, "utf-8");
        }
        return len;
    }
    public override void Save(BinaryWriter stream)
    {
        if(!bSubMessageFlag)
        {
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));
        }
        {
            Serializer.SaveMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.SaveMessage<LoginReqCommonData>(stream, commonData);
        }
        {
            // biData is the only dictionary written, directly after the common data and before
            // endpoint.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(biData.Count));
            foreach(var w in biData)
            {
                {
                    Serializer.SaveString(stream, w.Key, "utf-8");
                }
                {
                    Serializer.SaveString(stream, w.Value, "utf-8");
                }
            }
        }
        {
            Serializer.SaveString(stream, endpoint, "utf-8");
        }
        {
            Serializer.SaveString(stream, extraDataInfo, "utf-8");
        }
    }
    public override void Load(BinaryReader stream)
    {
        if(!bSubMessageFlag)
        {
            int msgId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if(msgId != nMsgID)
            {
                throw new XDRException("ReqDeviceLogin.Load() - Invalid message identifier");
            }
        }
        {
            Serializer.LoadMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.LoadMessage<LoginReqCommonData>(stream, commonData);
        }
        {
            // Clearing first drops pairs left from an earlier Load. A count of zero or less leaves
            // it empty, and a repeated key makes Add throw.
            biData.Clear();
            int biData_count = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for(int i=0; i<biData_count; ++i)
            {
                string key = Serializer.LoadString(stream, "utf-8");
                string value = Serializer.LoadString(stream, "utf-8");
                biData.Add(key, value);
            }
        }
        {
            // endpoint is read immediately after the last biData pair, because there is no second
            // dictionary in this layout.
            endpoint = Serializer.LoadString(stream, "utf-8");
        }
        {
            extraDataInfo = Serializer.LoadString(stream, "utf-8");
        }
    }
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        // The flag affects only this request's identifier. The embedded header and common data are
        // written through Serializer's message helpers.
        this.bSubMessageFlag = bSubMessageFlag;
    }
    public override bool GetSubMessageFlag()
    {
        return this.bSubMessageFlag;
    }
}

// 서버에서 Guest 로그인을 수행합니다.
public sealed class ReqGuestLogin : IMessage
{
    /// <summary>
    /// This request has the same layout as ReqDeviceLogin plus an extraData dictionary after
    /// biData, and carries no provider or OAuth block.
    /// </summary>
    public new const int nMsgID = 213676106;
    
    private bool bSubMessageFlag = false;
    
    
    
    public ReqHeader header = new ReqHeader();
    public LoginReqCommonData commonData = new LoginReqCommonData();
    // BI 정보
    public global::System.Collections.Generic.Dictionary<string, string> biData = new global::System.Collections.Generic.Dictionary<string, string>();
    // ExtraInfo 정보
    public global::System.Collections.Generic.Dictionary<string, string> extraData = new global::System.Collections.Generic.Dictionary<string, string>();
    public string endpoint;
    public string extraDataInfo;
    public ReqGuestLogin()
    {
        this.bSubMessageFlag = false;
    }
    public override int GetID()
    {
        return nMsgID;
    }
    public override string GetName()
    {
        return "ReqGuestLogin";
    }
    public override int GetLength()
    {
        int len = 0;
        
        if(!bSubMessageFlag)
        {
            len += Serializer.GetIntLength((int)nMsgID);
        }
        {
            len += Serializer.GetMessageLength(header);
        }
        {
            len += Serializer.GetMessageLength(commonData);
        }
        {
            // Each dictionary adds its own four-byte count. A guest request with both dictionaries
            // empty therefore spends eight bytes on them.
            len += 4; // length of array (object_count)
            foreach(var w in biData)
            {
                {
                    len += Serializer.GetStringLength(w.Key, "utf-8");
                }
                {
                    len += Serializer.GetStringLength(w.Value, "utf-8");
                }
            }
        }
        {
            len += 4; // length of array (object_count)
            foreach(var w in extraData)
            {
                {
                    len += Serializer.GetStringLength(w.Key, "utf-8");
                }
                {
                    len += Serializer.GetStringLength(w.Value, "utf-8");
                }
            }
        }
        {
            len += Serializer.GetStringLength(endpoint, "utf-8");
        }
        {
            len += Serializer.GetStringLength(extraDataInfo, "utf-8");
        }
        return len;
    }
    public override void Save(BinaryWriter stream)
    {
        if(!bSubMessageFlag)
        {
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));
        }
        {
            Serializer.SaveMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.SaveMessage<LoginReqCommonData>(stream, commonData);
        }
        {
            // biData is written in full before extraData starts, each block as a count followed by
            // key and value strings.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(biData.Count));
            foreach(var w in biData)
            {
                {
                    Serializer.SaveString(stream, w.Key, "utf-8");
                }
                {
                    Serializer.SaveString(stream, w.Value, "utf-8");
                }
            }
        }
        {
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(extraData.Count));
            foreach(var w in extraData)
            {
                {
                    Serializer.SaveString(stream, w.Key, "utf-8");
                }
                {
                    Serializer.SaveString(stream, w.Value, "utf-8");
                }
            }
        }
        {
            Serializer.SaveString(stream, endpoint, "utf-8");
        }
        {
            Serializer.SaveString(stream, extraDataInfo, "utf-8");
        }
    }
    public override void Load(BinaryReader stream)
    {
        if(!bSubMessageFlag)
        {
            int msgId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if(msgId != nMsgID)
            {
                throw new XDRException("ReqGuestLogin.Load() - Invalid message identifier");
            }
        }
        {
            Serializer.LoadMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.LoadMessage<LoginReqCommonData>(stream, commonData);
        }
        {
            // Each dictionary is cleared and rebuilt from its own count. A failure while reading
            // biData leaves extraData holding whatever it had before.
            biData.Clear();
            int biData_count = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for(int i=0; i<biData_count; ++i)
            {
                string key = Serializer.LoadString(stream, "utf-8");
                string value = Serializer.LoadString(stream, "utf-8");
                biData.Add(key, value);
            }
        }
        {
            // extraData is read only after every biData pair has been consumed, matching the write
            // order in Save.
            extraData.Clear();
            int extraData_count = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for(int i=0; i<extraData_count; ++i)
            {
                string key = Serializer.LoadString(stream, "utf-8");
                string value = Serializer.LoadString(stream, "utf-8");
                extraData.Add(key, value);
            }
        }
        {
            endpoint = Serializer.LoadString(stream, "utf-8");
        }
        {
            // extraDataInfo closes the request, so it is the last string Load consumes for this
            // type.
            extraDataInfo = Serializer.LoadString(stream, "utf-8");
        }
    }
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }
    public override bool GetSubMessageFlag()
    {
        return this.bSubMessageFlag;
    }
}

// 서버에서 OAuth를 이용한 로그인을 수행합니다.
public sealed class ReqLoginByOAuth : IMessage
{
    /// <summary>
    /// This request matches ReqManualLoginByOAuth field for field: header, common data, provider
    /// string, OAuth data, biData, extraData, endpoint and extraDataInfo.
    /// </summary>
    public new const int nMsgID = 261066250;
    
    private bool bSubMessageFlag = false;
    
    
    
    public ReqHeader header = new ReqHeader();
    public LoginReqCommonData commonData = new LoginReqCommonData();
    public string oAuthProvider; // google, facebook, renrelia...
    public LoginReqOAuthData oAuthData = new LoginReqOAuthData();
    // BI 정보
    public global::System.Collections.Generic.Dictionary<string, string> biData = new global::System.Collections.Generic.Dictionary<string, string>();
    // ExtraInfo 정보
    public global::System.Collections.Generic.Dictionary<string, string> extraData = new global::System.Collections.Generic.Dictionary<string, string>();
    public string endpoint;
    public string extraDataInfo;
    public ReqLoginByOAuth()
    {
        this.bSubMessageFlag = false;
    }
    public override int GetID()
    {
        return nMsgID;
    }
    public override string GetName()
    {
        return "ReqLoginByOAuth";
    }
    public override int GetLength()
    {
        int len = 0;
        
        if(!bSubMessageFlag)
        {
            len += Serializer.GetIntLength((int)nMsgID);
        }
        {
            len += Serializer.GetMessageLength(header);
        }
        {
            len += Serializer.GetMessageLength(commonData);
        }
        {
            // The provider string is counted between the common data and the OAuth block, at the
            // same position where Save writes it.
            len += Serializer.GetStringLength(oAuthProvider, "utf-8");
        }
        {
            // The OAuth block's size includes its identifier only when that nested message's own
            // flag leaves it enabled, as its GetLength shows.
            len += Serializer.GetMessageLength(oAuthData);
        }
        {
            len += 4; // length of array (object_count)
            foreach(var w in biData)
            {
                {
                    len += Serializer.GetStringLength(w.Key, "utf-8");
                }
                {
                    len += Serializer.GetStringLength(w.Value, "utf-8");
                }
            }
        }
        {
            len += 4; // length of array (object_count)
            foreach(var w in extraData)
            {
                {
                    len += Serializer.GetStringLength(w.Key, "utf-8");
                }
                {
                    len += Serializer.GetStringLength(w.Value, "utf-8");
                }
            }
        }
        {
            len += Serializer.GetStringLength(endpoint, "utf-8");
        }
        {
            len += Serializer.GetStringLength(extraDataInfo, "utf-8");
        }
        return len;
    }
    public override void Save(BinaryWriter stream)
    {
        if(!bSubMessageFlag)
        {
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));
        }
        {
            Serializer.SaveMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.SaveMessage<LoginReqCommonData>(stream, commonData);
        }
        {
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
        }
        {
            Serializer.SaveMessage<LoginReqOAuthData>(stream, oAuthData);
        }
        {
            // The count is written before the pairs, so the reader knows how many key and value
            // strings to consume.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(biData.Count));
            foreach(var w in biData)
            {
                {
                    Serializer.SaveString(stream, w.Key, "utf-8");
                }
                {
                    Serializer.SaveString(stream, w.Value, "utf-8");
                }
            }
        }
        {
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(extraData.Count));
            foreach(var w in extraData)
            {
                {
                    Serializer.SaveString(stream, w.Key, "utf-8");
                }
                {
                    Serializer.SaveString(stream, w.Value, "utf-8");
                }
            }
        }
        {
            Serializer.SaveString(stream, endpoint, "utf-8");
        }
        {
            Serializer.SaveString(stream, extraDataInfo, "utf-8");
        }
    }
    public override void Load(BinaryReader stream)
    {
        if(!bSubMessageFlag)
        {
            int msgId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if(msgId != nMsgID)
            {
                throw new XDRException("ReqLoginByOAuth.Load() - Invalid message identifier");
            }
        }
        {
            Serializer.LoadMessage<ReqHeader>(stream, header);
        }
        {
            Serializer.LoadMessage<LoginReqCommonData>(stream, commonData);
        }
        {
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
        }
        {
            // oAuthData is filled in place, after the provider string has been read.
            Serializer.LoadMessage<LoginReqOAuthData>(stream, oAuthData);
        }
        {
            biData.Clear();
            int biData_count = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for(int i=0; i<biData_count; ++i)
            {
                string key = Serializer.LoadString(stream, "utf-8");
                string value = Serializer.LoadString(stream, "utf-8");
                // A repeated key in the stream makes Add throw here. The header, common data,
                // provider and OAuth data have already been replaced by then.
                biData.Add(key, value);
            }
        }
        {
            extraData.Clear();
            // A count of zero or less leaves extraData empty, because the loop does not run.
            int extraData_count = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for(int i=0; i<extraData_count; ++i)
            {
                string key = Serializer.LoadString(stream, "utf-8");
                string value = Serializer.LoadString(stream, "utf-8");
                extraData.Add(key, value);
            }
        }
        {
            // endpoint and extraDataInfo are read last, after both dictionaries, mirroring the end
            // of Save.
            endpoint = Serializer.LoadString(stream, "utf-8");
        }
        {
            extraDataInfo = Serializer.LoadString(stream, "utf-8");
        }
    }
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }
    public override bool GetSubMessageFlag()
    {
        // Reports the current flag, so a caller can check whether this request will read and write
        // its identifier.
        return this.bSubMessageFlag;
    }
}

} // namespace RENRELIA.nomad_1_3
