/*
 * Defines seven request messages that serialize themselves to and from a binary stream through the
 * RENRELIA.XDR Serializer helpers. In each class, GetLength, Save and Load visit the same fields
 * in the same order, so a field added to one must be added at the same position in the other two.
 * A top-level message writes its own nMsgID before its fields, and Load rejects a stream whose
 * leading identifier does not match. Setting the sub-message flag drops that identifier from all
 * three methods. The three login-style requests and the set-online request embed a ReqHeader and
 * ToastLoginReq* objects as nested messages through SaveMessage and LoadMessage.
 */
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;
using System.IO;
namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Request with a header, a service domain, a game number and four device strings. On the wire
    /// the header comes first, then the fields in declaration order.
    /// </summary>
    public sealed class ReqNeoReleaseDevice : IMessage
    {
        /// <summary>
        /// Created with the instance so Save and Load always have an object to pass to the
        /// Serializer. Load never reassigns this field, so decoding goes into this same object.
        /// </summary>
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public int gameNo;
        public string machineID;
        public string mac;
        public string udid;
        public string reserved;
        /// <summary>
        /// Identifier written before the fields of a top-level message and compared on Load. Each
        /// class in this file has a different value, which is what lets Load reject another class's
        /// bytes.
        /// </summary>
        public const int nMsgID = 213455770;
        /// <summary>
        /// False by default. When true, GetLength, Save and Load all skip the identifier and handle
        /// only the bare field sequence.
        /// </summary>
        private bool bSubMessageFlag;

        /// <summary>
        /// Starts as a top-level message, so the identifier is included unless
        /// SetSubMessageFlag(true) is called before GetLength, Save or Load.
        /// </summary>
        public ReqNeoReleaseDevice() 
        { 
            bSubMessageFlag = false;
        }
        public override int GetID()   
        { 
            return nMsgID; 
        }
        public override string GetName() 
        { 
            return "ReqNeoReleaseDevice"; 
        }
        /// <summary>
        /// Adds the Serializer's size for each field in the exact order Save writes them. With the
        /// flag false it also counts nMsgID, so the same object reports GetIntLength(nMsgID) more
        /// than it does with the flag true.
        /// </summary>
        public override int GetLength()
        {
            int length = 0;
            if (bSubMessageFlag == false)
            {
                length += Serializer.GetIntLength(nMsgID);
            }
            // The nested header is sized as a whole message through GetMessageLength rather than
            // field by field.
            length += Serializer.GetMessageLength(header);
            // Each string is measured with the same "utf-8" name that Save and Load use. Changing
            // the name in only one place could make the computed size differ from the bytes
            // actually written.
            length += Serializer.GetStringLength(serviceDomain, "utf-8");
            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetStringLength(machineID, "utf-8");
            length += Serializer.GetStringLength(mac, "utf-8");
            length += Serializer.GetStringLength(udid, "utf-8");
            length += Serializer.GetStringLength(reserved, "utf-8");
            return length;
        }
        /// <summary>
        /// Writes the optional identifier and then every field. This order is the wire format, and
        /// Load must read the same sequence.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                // BinaryWriter.Write(int) emits little-endian bytes, so HostToNetworkOrder first
                // makes the value land big-endian on a little-endian host. For example, a value of
                // 1 would go out as the bytes 00 00 00 01.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(ReqNeoReleaseDevice.nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, machineID, "utf-8");
            Serializer.SaveString(stream, mac, "utf-8");
            Serializer.SaveString(stream, udid, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }
        /// <summary>
        /// Overwrites each field from the stream in Save's order without resetting anything first.
        /// If a read throws partway, fields already read keep their new values and the rest keep
        /// their old ones.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int test_id;
                // ReadInt32 reads little-endian, so NetworkToHostOrder undoes the swap Save
                // applied and yields nMsgID for bytes this class wrote.
                test_id = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A mismatch throws before any field is assigned, but the four identifier bytes
                // have already been consumed from the stream.
                if (test_id != ReqNeoReleaseDevice.nMsgID)
                {
            	    throw new XDRException("ReqNeoReleaseDevice.Load() - Invalid message identifier");
                }
            }
            // The result is not assigned back, so the decoded header is whatever LoadMessage
            // writes into the existing header object.
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            machineID = Serializer.LoadString(stream, "utf-8");
            mac = Serializer.LoadString(stream, "utf-8");
            udid = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
        }
        /// <summary>
        /// Changes framing for all later GetLength, Save and Load calls on this instance. Writer
        /// and reader must agree on the flag. Otherwise Load either takes the first field bytes as
        /// an identifier or reads the identifier as field data.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        /// <summary>
        /// Reports the framing set by the constructor or by the last SetSubMessageFlag call.
        /// </summary>
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Holds OAuth request values: a version int, ten strings, a long expiry and a trailing
    /// reserved string. It has no ReqHeader, and the login requests below embed it as a nested
    /// message.
    /// </summary>
    public sealed class ToastLoginReqOAuthData : IMessage
    {
        public int version;
        public string verifier;
        public string consumerKey;
        public string nonce;
        public string signatureMethod;
        public string signature;
        public string token;
        /// <summary>
        /// Kept and serialized as text, unlike tokenExpireTime, which goes through the long
        /// helpers.
        /// </summary>
        public string timestamp;
        public string tokenSecret;
        public string consumerKeySecret;
        public string refreshToken;
        /// <summary>
        /// The only 64-bit field here. GetLength, Save and Load all use the Long variants for it,
        /// and switching any one of them to an Int variant would shift every later field.
        /// </summary>
        public long tokenExpireTime;
        public string reserved;
        /// <summary>
        /// Compared against the first four bytes in Load whenever the sub-message flag is false.
        /// </summary>
        public const int nMsgID = 85725946;
        private bool bSubMessageFlag;

        public ToastLoginReqOAuthData() 
        { 
            bSubMessageFlag = false;
        }
        public override int GetID()   
        { 
            return nMsgID; 
        }
        public override string GetName() 
        { 
            return "ToastLoginReqOAuthData"; 
        }
        /// <summary>
        /// Thirteen field sizes plus the optional identifier. The first field counted is version,
        /// not a header, because this type carries none.
        /// </summary>
        public override int GetLength()
        {
            int length = 0;
            if (bSubMessageFlag == false)
            {
                length += Serializer.GetIntLength(nMsgID);
            }
            length += Serializer.GetIntLength(version);
            length += Serializer.GetStringLength(verifier, "utf-8");
            length += Serializer.GetStringLength(consumerKey, "utf-8");
            length += Serializer.GetStringLength(nonce, "utf-8");
            length += Serializer.GetStringLength(signatureMethod, "utf-8");
            length += Serializer.GetStringLength(signature, "utf-8");
            length += Serializer.GetStringLength(token, "utf-8");
            length += Serializer.GetStringLength(timestamp, "utf-8");
            length += Serializer.GetStringLength(tokenSecret, "utf-8");
            length += Serializer.GetStringLength(consumerKeySecret, "utf-8");
            length += Serializer.GetStringLength(refreshToken, "utf-8");
            // Sized with GetLongLength to match the SaveLong call in Save.
            length += Serializer.GetLongLength(tokenExpireTime);
            length += Serializer.GetStringLength(reserved, "utf-8");
            return length;
        }
        /// <summary>
        /// Starts directly with version after the optional identifier. The order of the strings
        /// from verifier through refreshToken is part of the format.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                // Same big-endian identifier framing as the other classes, skipped when this
                // object is flagged as a sub-message.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(ToastLoginReqOAuthData.nMsgID));
            }
            Serializer.SaveInt(stream, version);
            Serializer.SaveString(stream, verifier, "utf-8");
            Serializer.SaveString(stream, consumerKey, "utf-8");
            Serializer.SaveString(stream, nonce, "utf-8");
            Serializer.SaveString(stream, signatureMethod, "utf-8");
            Serializer.SaveString(stream, signature, "utf-8");
            Serializer.SaveString(stream, token, "utf-8");
            Serializer.SaveString(stream, timestamp, "utf-8");
            Serializer.SaveString(stream, tokenSecret, "utf-8");
            Serializer.SaveString(stream, consumerKeySecret, "utf-8");
            Serializer.SaveString(stream, refreshToken, "utf-8");
            Serializer.SaveLong(stream, tokenExpireTime);
            Serializer.SaveString(stream, reserved, "utf-8");
        }
        /// <summary>
        /// Reads the thirteen fields in Save's order. A wrong identifier stops it before version is
        /// read.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int test_id;
                test_id = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // Rejects bytes that start with any other class's identifier.
                if (test_id != ToastLoginReqOAuthData.nMsgID)
                {
            	    throw new XDRException("ToastLoginReqOAuthData.Load() - Invalid message identifier");
                }
            }
            version = Serializer.LoadInt(stream);
            verifier = Serializer.LoadString(stream, "utf-8");
            consumerKey = Serializer.LoadString(stream, "utf-8");
            nonce = Serializer.LoadString(stream, "utf-8");
            signatureMethod = Serializer.LoadString(stream, "utf-8");
            signature = Serializer.LoadString(stream, "utf-8");
            token = Serializer.LoadString(stream, "utf-8");
            timestamp = Serializer.LoadString(stream, "utf-8");
            tokenSecret = Serializer.LoadString(stream, "utf-8");
            consumerKeySecret = Serializer.LoadString(stream, "utf-8");
            refreshToken = Serializer.LoadString(stream, "utf-8");
            // Read between refreshToken and reserved, matching its place in Save.
            tokenExpireTime = Serializer.LoadLong(stream);
            reserved = Serializer.LoadString(stream, "utf-8");
        }
        /// <summary>
        /// Must match the flag used when the bytes were saved, or the identifier check misreads the
        /// stream.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        /// <summary>
        /// Reports the framing chosen by the constructor or by the last SetSubMessageFlag call.
        /// </summary>
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Five UTF-8 strings describing a user profile, with no header and no numeric fields. The
    /// login requests below embed it as a nested message.
    /// </summary>
    public sealed class ToastLoginReqOAuthProfile : IMessage
    {
        public string nickname;
        public string profileImageURL;
        public string userID;
        public string hashedTalkUserID;
        public string reserved;
        /// <summary>
        /// Compared against the first four bytes in Load whenever the sub-message flag is false.
        /// </summary>
        public const int nMsgID = 89094714;
        private bool bSubMessageFlag;

        public ToastLoginReqOAuthProfile() 
        { 
            bSubMessageFlag = false;
        }
        public override int GetID()   
        { 
            return nMsgID; 
        }
        public override string GetName() 
        { 
            return "ToastLoginReqOAuthProfile"; 
        }
        /// <summary>
        /// With the flag false, this is GetIntLength(nMsgID) plus the five string sizes. With it
        /// true, it is only the five string sizes.
        /// </summary>
        public override int GetLength()
        {
            int length = 0;
            if (bSubMessageFlag == false)
            {
                length += Serializer.GetIntLength(nMsgID);
            }
            length += Serializer.GetStringLength(nickname, "utf-8");
            length += Serializer.GetStringLength(profileImageURL, "utf-8");
            length += Serializer.GetStringLength(userID, "utf-8");
            length += Serializer.GetStringLength(hashedTalkUserID, "utf-8");
            length += Serializer.GetStringLength(reserved, "utf-8");
            return length;
        }
        /// <summary>
        /// Writes the optional identifier, then nickname through reserved in declaration order.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(ToastLoginReqOAuthProfile.nMsgID));
            }
            Serializer.SaveString(stream, nickname, "utf-8");
            Serializer.SaveString(stream, profileImageURL, "utf-8");
            Serializer.SaveString(stream, userID, "utf-8");
            Serializer.SaveString(stream, hashedTalkUserID, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }
        /// <summary>
        /// Reads the five strings in the order Save wrote them, after the optional identifier
        /// check.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int test_id;
                test_id = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A mismatch throws XDRException with the identifier bytes already consumed.
                if (test_id != ToastLoginReqOAuthProfile.nMsgID)
                {
            	    throw new XDRException("ToastLoginReqOAuthProfile.Load() - Invalid message identifier");
                }
            }
            nickname = Serializer.LoadString(stream, "utf-8");
            profileImageURL = Serializer.LoadString(stream, "utf-8");
            userID = Serializer.LoadString(stream, "utf-8");
            hashedTalkUserID = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
        }
        /// <summary>
        /// Changes framing for later GetLength, Save and Load calls on this instance.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Client and device description of thirteen strings and one int, osNo, which is the tenth
    /// field. Three request classes in this file embed it last, as biData.
    /// </summary>
    public sealed class ToastLoginReqBiData : IMessage
    {
        public string gameClientVersion;
        public string marketCode;
        public string renreliaVersion;
        public string networkingType;
        public string deviceOS;
        public string deviceModel;
        public string telecom;
        public string clientIP;
        public string countryCode;
        /// <summary>
        /// The only integer among the string fields. Its Int helpers sit between countryCode and
        /// protocolVersion in all three methods.
        /// </summary>
        public int osNo;
        public string protocolVersion;
        public string deviceIdentifier;
        public string gameUUID;
        public string reserved;
        public const int nMsgID = 183804714;
        private bool bSubMessageFlag;

        public ToastLoginReqBiData() 
        { 
            bSubMessageFlag = false;
        }
        public override int GetID()   
        { 
            return nMsgID; 
        }
        public override string GetName() 
        { 
            return "ToastLoginReqBiData"; 
        }
        /// <summary>
        /// Fourteen field sizes plus the optional identifier, listed in the same order as Save.
        /// </summary>
        public override int GetLength()
        {
            int length = 0;
            if (bSubMessageFlag == false)
            {
                length += Serializer.GetIntLength(nMsgID);
            }
            length += Serializer.GetStringLength(gameClientVersion, "utf-8");
            length += Serializer.GetStringLength(marketCode, "utf-8");
            length += Serializer.GetStringLength(renreliaVersion, "utf-8");
            length += Serializer.GetStringLength(networkingType, "utf-8");
            length += Serializer.GetStringLength(deviceOS, "utf-8");
            length += Serializer.GetStringLength(deviceModel, "utf-8");
            length += Serializer.GetStringLength(telecom, "utf-8");
            length += Serializer.GetStringLength(clientIP, "utf-8");
            length += Serializer.GetStringLength(countryCode, "utf-8");
            // Sized with GetIntLength to match SaveInt in Save. Replacing it with a string would
            // change both the size and the bytes that follow.
            length += Serializer.GetIntLength(osNo);
            length += Serializer.GetStringLength(protocolVersion, "utf-8");
            length += Serializer.GetStringLength(deviceIdentifier, "utf-8");
            length += Serializer.GetStringLength(gameUUID, "utf-8");
            length += Serializer.GetStringLength(reserved, "utf-8");
            return length;
        }
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                // Identifier first, in big-endian order, only for a top-level message.
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(ToastLoginReqBiData.nMsgID));
            }
            Serializer.SaveString(stream, gameClientVersion, "utf-8");
            Serializer.SaveString(stream, marketCode, "utf-8");
            Serializer.SaveString(stream, renreliaVersion, "utf-8");
            Serializer.SaveString(stream, networkingType, "utf-8");
            Serializer.SaveString(stream, deviceOS, "utf-8");
            Serializer.SaveString(stream, deviceModel, "utf-8");
            Serializer.SaveString(stream, telecom, "utf-8");
            Serializer.SaveString(stream, clientIP, "utf-8");
            Serializer.SaveString(stream, countryCode, "utf-8");
            Serializer.SaveInt(stream, osNo);
            Serializer.SaveString(stream, protocolVersion, "utf-8");
            Serializer.SaveString(stream, deviceIdentifier, "utf-8");
            Serializer.SaveString(stream, gameUUID, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }
        /// <summary>
        /// Reads the fourteen fields back in Save's order. Any read past osNo depends on osNo
        /// having been read as an int.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int test_id;
                test_id = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (test_id != ToastLoginReqBiData.nMsgID)
                {
            	    throw new XDRException("ToastLoginReqBiData.Load() - Invalid message identifier");
                }
            }
            gameClientVersion = Serializer.LoadString(stream, "utf-8");
            marketCode = Serializer.LoadString(stream, "utf-8");
            renreliaVersion = Serializer.LoadString(stream, "utf-8");
            networkingType = Serializer.LoadString(stream, "utf-8");
            deviceOS = Serializer.LoadString(stream, "utf-8");
            deviceModel = Serializer.LoadString(stream, "utf-8");
            telecom = Serializer.LoadString(stream, "utf-8");
            clientIP = Serializer.LoadString(stream, "utf-8");
            countryCode = Serializer.LoadString(stream, "utf-8");
            // Read with LoadInt between countryCode and protocolVersion, matching Save.
            osNo = Serializer.LoadInt(stream);
            protocolVersion = Serializer.LoadString(stream, "utf-8");
            deviceIdentifier = Serializer.LoadString(stream, "utf-8");
            gameUUID = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
        }
        /// <summary>
        /// Changes framing for later GetLength, Save and Load calls on this instance.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Request with a header, four identity fields (including the long memberNo) and three
    /// connection strings, ending with an embedded ToastLoginReqBiData.
    /// </summary>
    public sealed class ReqToastSetOnline : IMessage
    {
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        /// <summary>
        /// A 64-bit value handled by the Long helpers, placed between gameNo and endpoint.
        /// </summary>
        public long memberNo;
        /// <summary>
        /// Here endpoint precedes clientID, which is the reverse of the two login requests below.
        /// Code copying between these classes must follow each class's own order.
        /// </summary>
        public string endpoint;
        public string clientID;
        public string token;
        /// <summary>
        /// Pre-created so Load has an object to fill. It is serialized last, after token, through
        /// SaveMessage and LoadMessage rather than by calling its own Save and Load here.
        /// </summary>
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        public const int nMsgID = 246740298;
        private bool bSubMessageFlag;

        public ReqToastSetOnline() 
        { 
            bSubMessageFlag = false;
        }
        public override int GetID()   
        { 
            return nMsgID; 
        }
        public override string GetName() 
        { 
            return "ReqToastSetOnline"; 
        }
        /// <summary>
        /// Combines plain field sizes with two nested message sizes, header first and biData last,
        /// mirroring Save.
        /// </summary>
        public override int GetLength()
        {
            int length = 0;
            if (bSubMessageFlag == false)
            {
                length += Serializer.GetIntLength(nMsgID);
            }
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetStringLength(serviceDomain, "utf-8");
            length += Serializer.GetStringLength(oAuthProvider, "utf-8");
            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetLongLength(memberNo);
            length += Serializer.GetStringLength(endpoint, "utf-8");
            length += Serializer.GetStringLength(clientID, "utf-8");
            length += Serializer.GetStringLength(token, "utf-8");
            // Measured as a whole nested message, so biData's size is part of this total.
            length += Serializer.GetMessageLength(biData);
            return length;
        }
        /// <summary>
        /// Writes the optional identifier, the header, seven scalar fields and then biData.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(ReqToastSetOnline.nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, endpoint, "utf-8");
            Serializer.SaveString(stream, clientID, "utf-8");
            Serializer.SaveString(stream, token, "utf-8");
            // The nested BI data is written after every scalar field, so it is the last part of
            // this message's bytes.
            Serializer.SaveMessage(stream, biData);
        }
        /// <summary>
        /// Reads in Save's order. The header and biData are loaded into their existing objects, and
        /// the scalar fields are assigned.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int test_id;
                test_id = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // Stops before the header is decoded if the leading identifier belongs to another
                // message.
                if (test_id != ReqToastSetOnline.nMsgID)
                {
            	    throw new XDRException("ReqToastSetOnline.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            memberNo = Serializer.LoadLong(stream);
            endpoint = Serializer.LoadString(stream, "utf-8");
            clientID = Serializer.LoadString(stream, "utf-8");
            token = Serializer.LoadString(stream, "utf-8");
            // Last read, into the biData instance already held by this object.
            Serializer.LoadMessage(stream, biData);
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            // Changes framing for later GetLength, Save and Load calls on this instance.
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Login request with a header and six scalar fields, followed by three nested objects in the
    /// order profile, OAuth data, BI data.
    /// </summary>
    public sealed class ReqToastLoginByOAuth : IMessage
    {
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        /// <summary>
        /// clientID comes before endpoint in every method of this class.
        /// </summary>
        public string clientID;
        public string endpoint;
        /// <summary>
        /// Unlike in the nested types, reserved here sits before the nested messages rather than at
        /// the very end.
        /// </summary>
        public string reserved;
        /// <summary>
        /// Each nested object is created with the request, so Load can decode into it.
        /// </summary>
        public ToastLoginReqOAuthProfile oAuthProfile = new ToastLoginReqOAuthProfile();
        public ToastLoginReqOAuthData oAuthData = new ToastLoginReqOAuthData();
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        /// <summary>
        /// Compared against the first four bytes in Load whenever the sub-message flag is false.
        /// </summary>
        public const int nMsgID = 34969978;
        private bool bSubMessageFlag;

        public ReqToastLoginByOAuth() 
        { 
            bSubMessageFlag = false;
        }
        public override int GetID()   
        { 
            return nMsgID; 
        }
        public override string GetName() 
        { 
            return "ReqToastLoginByOAuth"; 
        }
        /// <summary>
        /// Sums the header, six scalar sizes and three nested message sizes, in Save's order, plus
        /// the optional identifier.
        /// </summary>
        public override int GetLength()
        {
            int length = 0;
            if (bSubMessageFlag == false)
            {
                length += Serializer.GetIntLength(nMsgID);
            }
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetStringLength(serviceDomain, "utf-8");
            length += Serializer.GetStringLength(oAuthProvider, "utf-8");
            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetStringLength(clientID, "utf-8");
            length += Serializer.GetStringLength(endpoint, "utf-8");
            length += Serializer.GetStringLength(reserved, "utf-8");
            // The three nested objects are counted in the same order Save writes them: profile,
            // OAuth data, then BI data.
            length += Serializer.GetMessageLength(oAuthProfile);
            length += Serializer.GetMessageLength(oAuthData);
            length += Serializer.GetMessageLength(biData);
            return length;
        }
        /// <summary>
        /// Writes the optional identifier, the header and the scalar fields, then the three nested
        /// messages.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(ReqToastLoginByOAuth.nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, clientID, "utf-8");
            Serializer.SaveString(stream, endpoint, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
            // Nested objects go after reserved. Reordering them here without matching GetLength
            // and Load would misalign every later field.
            Serializer.SaveMessage(stream, oAuthProfile);
            Serializer.SaveMessage(stream, oAuthData);
            Serializer.SaveMessage(stream, biData);
        }
        /// <summary>
        /// Reads in Save's order and loads the three nested objects into the instances this request
        /// already holds.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int test_id;
                test_id = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (test_id != ReqToastLoginByOAuth.nMsgID)
                {
            	    // Thrown before the header is read, with the identifier bytes already
            	    // consumed.
            	    throw new XDRException("ReqToastLoginByOAuth.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            clientID = Serializer.LoadString(stream, "utf-8");
            endpoint = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
            // Profile first, then OAuth data, then BI data, the same order as Save.
            Serializer.LoadMessage(stream, oAuthProfile);
            Serializer.LoadMessage(stream, oAuthData);
            Serializer.LoadMessage(stream, biData);
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            // Changes framing for later GetLength, Save and Load calls on this instance.
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Same layout as ReqToastLoginByOAuth, with clientUUID and token inserted after clientID.
    /// Those extra strings move endpoint, reserved and the nested messages later in the stream, and
    /// its identifier differs, so neither class's Load accepts the other's bytes.
    /// </summary>
    public sealed class ReqToastAutoLogin : IMessage
    {
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public string oAuthProvider;
        public int gameNo;
        public string clientID;
        /// <summary>
        /// Together with token, one of the two strings that set this layout apart from
        /// ReqToastLoginByOAuth. Both are placed between clientID and endpoint.
        /// </summary>
        public string clientUUID;
        public string token;
        public string endpoint;
        public string reserved;
        public ToastLoginReqOAuthProfile oAuthProfile = new ToastLoginReqOAuthProfile();
        public ToastLoginReqOAuthData oAuthData = new ToastLoginReqOAuthData();
        public ToastLoginReqBiData biData = new ToastLoginReqBiData();
        /// <summary>
        /// Compared against the first four bytes in Load whenever the sub-message flag is false.
        /// </summary>
        public const int nMsgID = 60203786;
        private bool bSubMessageFlag;

        public ReqToastAutoLogin() 
        { 
            bSubMessageFlag = false;
        }
        public override int GetID()   
        { 
            return nMsgID; 
        }
        public override string GetName() 
        { 
            return "ReqToastAutoLogin"; 
        }
        /// <summary>
        /// Counts the header, eight scalar fields and three nested messages, plus the optional
        /// identifier, in Save's order.
        /// </summary>
        public override int GetLength()
        {
            int length = 0;
            if (bSubMessageFlag == false)
            {
                length += Serializer.GetIntLength(nMsgID);
            }
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetStringLength(serviceDomain, "utf-8");
            length += Serializer.GetStringLength(oAuthProvider, "utf-8");
            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetStringLength(clientID, "utf-8");
            length += Serializer.GetStringLength(clientUUID, "utf-8");
            length += Serializer.GetStringLength(token, "utf-8");
            length += Serializer.GetStringLength(endpoint, "utf-8");
            length += Serializer.GetStringLength(reserved, "utf-8");
            // Nested sizes follow reserved in the same profile, OAuth data, BI data order as Save.
            length += Serializer.GetMessageLength(oAuthProfile);
            length += Serializer.GetMessageLength(oAuthData);
            length += Serializer.GetMessageLength(biData);
            return length;
        }
        /// <summary>
        /// Writes the optional identifier, the header, eight scalar fields and then the three
        /// nested messages.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(ReqToastAutoLogin.nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, clientID, "utf-8");
            Serializer.SaveString(stream, clientUUID, "utf-8");
            Serializer.SaveString(stream, token, "utf-8");
            Serializer.SaveString(stream, endpoint, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
            // The nested objects come after reserved. Their order must stay the same in GetLength,
            // Save and Load.
            Serializer.SaveMessage(stream, oAuthProfile);
            Serializer.SaveMessage(stream, oAuthData);
            Serializer.SaveMessage(stream, biData);
        }
        /// <summary>
        /// Reads every field in Save's order. The header and nested objects are filled in place,
        /// and the scalar fields are assigned.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int test_id;
                test_id = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // Rejects a stream that starts with another class's identifier, including
                // ReqToastLoginByOAuth's.
                if (test_id != ReqToastAutoLogin.nMsgID)
                {
            	    throw new XDRException("ReqToastAutoLogin.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            clientID = Serializer.LoadString(stream, "utf-8");
            clientUUID = Serializer.LoadString(stream, "utf-8");
            token = Serializer.LoadString(stream, "utf-8");
            endpoint = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
            // Loaded into the existing oAuthProfile, oAuthData and biData instances, in that
            // order.
            Serializer.LoadMessage(stream, oAuthProfile);
            Serializer.LoadMessage(stream, oAuthData);
            Serializer.LoadMessage(stream, biData);
        }
        /// <summary>
        /// Changes framing for later GetLength, Save and Load calls on this instance.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
} // end namespace
