/*
 * Defines ten sealed IMessage types that each turn a fixed set of fields into a binary stream and
 * back. Every type follows the same scheme. Unless its sub-message flag is set, Save first writes
 * the type's own Int32 ID in network byte order and then writes each field in declaration order
 * through Serializer. Load reads the ID back, throws XDRException on any other value, and then
 * reads the fields in the same order, while GetLength adds up the size of the same items. Nested
 * objects such as header, memberData and encryptData go through Serializer's message helpers, and
 * NeoLoginAnsMemberData, one of the types defined here, is embedded by AnsNeoLoginByOAuth and
 * AnsNeoAutoLogin.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using System;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Login status reply. Its wire layout is the ID (unless this is a sub-message), header,
    /// memberData, three Int32 values, three UTF-8 strings, a Boolean and one final string.
    /// GetLength, Save and Load all depend on this order, so a field added to or moved in one
    /// method must be changed the same way in the other two.
    /// </summary>
    public sealed class AnsUpdateLoginStatus : IMessage
    {
        /// <summary>
        /// Tag written ahead of the body and compared on Load. It differs from the ID of every
        /// other type in this file, so a stream that starts with another of these messages fails
        /// the check instead of being misread as this one.
        /// </summary>
        public const Int32 nMsgID = 68312122;
        /// <summary>
        /// When true, the ID prefix is left out of GetLength, Save and Load alike. It starts false
        /// in the constructor and changes only through SetSubMessageFlag.
        /// </summary>
        Boolean bSubMessageFlag;
        /// <summary>
        /// Created when the object is constructed, so Save and GetLength always have an instance to
        /// pass to Serializer. Load passes this same reference to Serializer.LoadMessage and never
        /// reassigns the field.
        /// </summary>
        public AnsHeader header = new AnsHeader();
        public LoginAnsMemberData memberData = new LoginAnsMemberData();
        /// <summary>
        /// The Int32 fields default to 0 and the String fields to null until a caller sets them or
        /// Load assigns them. How a null string is measured or written is left to Serializer.
        /// </summary>
        public Int32 loginStatus = default(Int32);
        public Int32 loginTypeRecommendedByServer = default(Int32);
        public Int32 lastLoggedInIDPCode = default(Int32);
        public String lastLoggedInIDPUserID = default(String);
        public String defaultNickname = default(String);
        public String returnMessage = default(String);
        public Boolean firstLogin = default(Boolean);
        public String itemDeliveryInfo = default(String);
        public AnsUpdateLoginStatus()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsUpdateLoginStatus";
        }
        /// <summary>
        /// Adds the size of each item in the order Save writes it. A caller that sizes a buffer
        /// from this result depends on it matching Save item for item. Each string is measured with
        /// the same "utf-8" encoding name that Save and Load pass.
        /// </summary>
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            // Example: with the flag false the total is GetIntLength(nMsgID) plus the eleven field
            // sizes. After SetSubMessageFlag(true), it is the same total minus that first term.
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            nLength = nLength + Serializer.GetMessageLength(header);
            nLength = nLength + Serializer.GetMessageLength(memberData);
            nLength = nLength + Serializer.GetIntLength(loginStatus);
            nLength = nLength + Serializer.GetIntLength(loginTypeRecommendedByServer);
            nLength = nLength + Serializer.GetIntLength(lastLoggedInIDPCode);
            nLength = nLength + Serializer.GetStringLength(lastLoggedInIDPUserID, "utf-8");
            nLength = nLength + Serializer.GetStringLength(defaultNickname, "utf-8");
            nLength = nLength + Serializer.GetStringLength(returnMessage, "utf-8");
            nLength = nLength + Serializer.GetBooleanLength(firstLogin);
            nLength = nLength + Serializer.GetStringLength(itemDeliveryInfo, "utf-8");
            return nLength;
        }
        /// <summary>
        /// Writes the body in the order GetLength measures it and Load reads it. No field count or
        /// tags are written here, so the reader has to know the exact layout in advance.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, memberData);
            Serializer.SaveInt(stream, loginStatus);
            Serializer.SaveInt(stream, loginTypeRecommendedByServer);
            Serializer.SaveInt(stream, lastLoggedInIDPCode);
            Serializer.SaveString(stream, lastLoggedInIDPUserID, "utf-8");
            Serializer.SaveString(stream, defaultNickname, "utf-8");
            Serializer.SaveString(stream, returnMessage, "utf-8");
            Serializer.SaveBoolean(stream, firstLogin);
            Serializer.SaveString(stream, itemDeliveryInfo, "utf-8");
        }
        /// <summary>
        /// Reads the fields in exactly the order Save wrote them. If an exception occurs part way
        /// through, the fields already read keep their new values and the rest keep their previous
        /// ones.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // The ID check runs before any field is assigned, so a wrong tag leaves the object
                // unchanged. The four ID bytes have already been consumed from the stream by the
                // time the exception is thrown.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsUpdateLoginStatus.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, memberData);
            loginStatus = Serializer.LoadInt(stream);
            loginTypeRecommendedByServer = Serializer.LoadInt(stream);
            lastLoggedInIDPCode = Serializer.LoadInt(stream);
            lastLoggedInIDPUserID = Serializer.LoadString(stream, "utf-8");
            defaultNickname = Serializer.LoadString(stream, "utf-8");
            returnMessage = Serializer.LoadString(stream, "utf-8");
            firstLogin = Serializer.LoadBoolean(stream);
            itemDeliveryInfo = Serializer.LoadString(stream, "utf-8");
        }
        /// <summary>
        /// The writing side and the reading side must set this the same way. If they differ, either
        /// every field is read four bytes off, or Load compares the first body bytes against
        /// nMsgID.
        /// </summary>
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Same scheme with a shorter body: header, memberData, then the two strings extra and
    /// returnMessage.
    /// </summary>
    public sealed class AnsExportByOAuth : IMessage
    {
        public const Int32 nMsgID = 227598762;
        Boolean bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public LoginAnsMemberData memberData = new LoginAnsMemberData();
        public String extra = default(String);
        public String returnMessage = default(String);
        public AnsExportByOAuth()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsExportByOAuth";
        }
        /// <summary>
        /// Example: with the flag false this is GetIntLength(nMsgID) plus the header size, the
        /// memberData size and two string sizes, which is four body terms in all.
        /// </summary>
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            nLength = nLength + Serializer.GetMessageLength(header);
            nLength = nLength + Serializer.GetMessageLength(memberData);
            nLength = nLength + Serializer.GetStringLength(extra, "utf-8");
            nLength = nLength + Serializer.GetStringLength(returnMessage, "utf-8");
            return nLength;
        }
        /// <summary>
        /// extra is written before returnMessage, and Load reads them in that order. Both are
        /// strings, so swapping them in only one method would not fail but would silently exchange
        /// the two values on the other side.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, memberData);
            Serializer.SaveString(stream, extra, "utf-8");
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // A mismatch throws before header is read, so every field keeps its earlier value.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsExportByOAuth.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, memberData);
            extra = Serializer.LoadString(stream, "utf-8");
            returnMessage = Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Adds encryptData, a third nested object, between memberData and extra. The body then ends
    /// with the same firstLogin and itemDeliveryInfo pair that closes AnsUpdateLoginStatus.
    /// </summary>
    public sealed class AnsImportByOAuth : IMessage
    {
        public const Int32 nMsgID = 89577834;
        Boolean bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public LoginAnsMemberData memberData = new LoginAnsMemberData();
        /// <summary>
        /// Initialized like header and memberData, so every Serializer message call in this class
        /// receives an instance.
        /// </summary>
        public LoginAnsEncryptData encryptData = new LoginAnsEncryptData();
        public String extra = default(String);
        public String returnMessage = default(String);
        public Boolean firstLogin = default(Boolean);
        public String itemDeliveryInfo = default(String);
        public AnsImportByOAuth()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsImportByOAuth";
        }
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            nLength = nLength + Serializer.GetMessageLength(header);
            nLength = nLength + Serializer.GetMessageLength(memberData);
            // encryptData is measured third, which matches its position in both Save and Load.
            nLength = nLength + Serializer.GetMessageLength(encryptData);
            nLength = nLength + Serializer.GetStringLength(extra, "utf-8");
            nLength = nLength + Serializer.GetStringLength(returnMessage, "utf-8");
            nLength = nLength + Serializer.GetBooleanLength(firstLogin);
            nLength = nLength + Serializer.GetStringLength(itemDeliveryInfo, "utf-8");
            return nLength;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, memberData);
            Serializer.SaveMessage(stream, encryptData);
            Serializer.SaveString(stream, extra, "utf-8");
            Serializer.SaveString(stream, returnMessage, "utf-8");
            // The Boolean sits between two strings. GetLength sizes it with GetBooleanLength, so
            // that helper has to agree with what SaveBoolean writes, or every later offset is
            // wrong.
            Serializer.SaveBoolean(stream, firstLogin);
            Serializer.SaveString(stream, itemDeliveryInfo, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Any other tag throws before header, memberData or encryptData is loaded.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsImportByOAuth.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, memberData);
            Serializer.LoadMessage(stream, encryptData);
            extra = Serializer.LoadString(stream, "utf-8");
            returnMessage = Serializer.LoadString(stream, "utf-8");
            firstLogin = Serializer.LoadBoolean(stream);
            itemDeliveryInfo = Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Logout reply: the header, then defaultNickname and returnMessage. Unlike the login replies
    /// above, it carries no member data.
    /// </summary>
    public sealed class AnsLogout : IMessage
    {
        public const Int32 nMsgID = 6911738;
        Boolean bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public String defaultNickname = default(String);
        public String returnMessage = default(String);
        public AnsLogout()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsLogout";
        }
        /// <summary>
        /// Example: with the flag false this is GetIntLength(nMsgID) plus the header size plus two
        /// string sizes. With the flag true, only the last three terms remain.
        /// </summary>
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            nLength = nLength + Serializer.GetMessageLength(header);
            nLength = nLength + Serializer.GetStringLength(defaultNickname, "utf-8");
            nLength = nLength + Serializer.GetStringLength(returnMessage, "utf-8");
            return nLength;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, defaultNickname, "utf-8");
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        /// <summary>
        /// defaultNickname is read before returnMessage, which mirrors Save. Both are strings, so
        /// an order mismatch would swap their values without any error.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // The ID is converted back to host order before the comparison, matching the
                // conversion in Save.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsLogout.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            defaultNickname = Serializer.LoadString(stream, "utf-8");
            returnMessage = Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// The body is the header followed by returnMessage. AnsWithdrawAccount has the identical
    /// layout, so the two can only be told apart on the wire by their ID. When the sub-message flag
    /// drops the ID, the reader must already know which type to expect.
    /// </summary>
    public sealed class AnsResetDevice : IMessage
    {
        public const Int32 nMsgID = 100790282;
        Boolean bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public String returnMessage = default(String);
        public AnsResetDevice()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsResetDevice";
        }
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            // Example: header size plus one string size, with GetIntLength(nMsgID) added on top
            // only while the flag is false.
            nLength = nLength + Serializer.GetMessageLength(header);
            nLength = nLength + Serializer.GetStringLength(returnMessage, "utf-8");
            return nLength;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // returnMessage is the last item, so anything in the stream after it belongs to
            // whatever the caller reads next.
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // This check is the only thing that stops an AnsWithdrawAccount body from loading
                // into this type, because the two bodies have the same shape.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsResetDevice.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            returnMessage = Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Layout is identical to AnsResetDevice: the header and then returnMessage. Only nMsgID
    /// separates the two types.
    /// </summary>
    public sealed class AnsWithdrawAccount : IMessage
    {
        /// <summary>
        /// Must stay different from AnsResetDevice's ID, because the ID check in Load is the only
        /// way the two are told apart.
        /// </summary>
        public const Int32 nMsgID = 7613962;
        Boolean bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public String returnMessage = default(String);
        public AnsWithdrawAccount()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsWithdrawAccount";
        }
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            // Same two body terms as AnsResetDevice, so both types report equal lengths for equal
            // contents.
            nLength = nLength + Serializer.GetMessageLength(header);
            nLength = nLength + Serializer.GetStringLength(returnMessage, "utf-8");
            return nLength;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Rejects any other tag before the header is touched, including AnsResetDevice's,
                // whose body would otherwise parse cleanly here.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsWithdrawAccount.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            returnMessage = Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Member record embedded as memberData in AnsNeoLoginByOAuth and AnsNeoAutoLogin. It has no
    /// header: its body is one Int64 followed by eight UTF-8 strings, in declaration order.
    /// </summary>
    public sealed class NeoLoginAnsMemberData : IMessage
    {
        public const Int32 nMsgID = 31392442;
        Boolean bSubMessageFlag;
        /// <summary>
        /// Sized, written and read through the Long helpers, not the Int ones, so its width comes
        /// from GetLongLength, SaveLong and LoadLong.
        /// </summary>
        public Int64 memberNo = default(Int64);
        public String birth = default(String);
        public String oAuthProvider = default(String);
        public String oAuthUserID = default(String);
        public String nickname = default(String);
        public String photoURL = default(String);
        public String thumbnailURL = default(String);
        public String idType = default(String);
        /// <summary>
        /// Written last, after idType. It is an ordinary string field here, the same as the
        /// reserved strings that end the two messages embedding this type.
        /// </summary>
        public String reserved = default(String);
        public NeoLoginAnsMemberData()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "NeoLoginAnsMemberData";
        }
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            // The ten terms follow Save's order: the optional ID, then memberNo, then the eight
            // strings.
            nLength = nLength + Serializer.GetLongLength(memberNo);
            nLength = nLength + Serializer.GetStringLength(birth, "utf-8");
            nLength = nLength + Serializer.GetStringLength(oAuthProvider, "utf-8");
            nLength = nLength + Serializer.GetStringLength(oAuthUserID, "utf-8");
            nLength = nLength + Serializer.GetStringLength(nickname, "utf-8");
            nLength = nLength + Serializer.GetStringLength(photoURL, "utf-8");
            nLength = nLength + Serializer.GetStringLength(thumbnailURL, "utf-8");
            nLength = nLength + Serializer.GetStringLength(idType, "utf-8");
            nLength = nLength + Serializer.GetStringLength(reserved, "utf-8");
            return nLength;
        }
        public override void Save(BinaryWriter stream)
        {
            // This instance's own flag decides whether the ID comes before memberNo. This matters
            // when the record is written as part of a parent message.
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, birth, "utf-8");
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
            Serializer.SaveString(stream, oAuthUserID, "utf-8");
            Serializer.SaveString(stream, nickname, "utf-8");
            Serializer.SaveString(stream, photoURL, "utf-8");
            Serializer.SaveString(stream, thumbnailURL, "utf-8");
            Serializer.SaveString(stream, idType, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }
        /// <summary>
        /// Nine reads mirror the nine writes in Save. memberNo must come first because it is the
        /// only field that is not a string.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // A wrong tag throws before memberNo is assigned.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("NeoLoginAnsMemberData.Load() - Invalid message identifier");
            }
            memberNo = Serializer.LoadLong(stream);
            birth = Serializer.LoadString(stream, "utf-8");
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
            oAuthUserID = Serializer.LoadString(stream, "utf-8");
            nickname = Serializer.LoadString(stream, "utf-8");
            photoURL = Serializer.LoadString(stream, "utf-8");
            thumbnailURL = Serializer.LoadString(stream, "utf-8");
            idType = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// The body is only the header. With the flag set, GetLength reduces to
    /// GetMessageLength(header) and Save writes just the header.
    /// </summary>
    public sealed class AnsNeoSetOnline : IMessage
    {
        public const Int32 nMsgID = 144939082;
        Boolean bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public AnsNeoSetOnline()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsNeoSetOnline";
        }
        /// <summary>
        /// Example: with the flag false this is GetIntLength(nMsgID) plus the header size. Those
        /// two terms are the smallest total any reply type in this file produces.
        /// </summary>
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            nLength = nLength + Serializer.GetMessageLength(header);
            return nLength;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
        }
        /// <summary>
        /// Besides the ID check, the only work is loading the header into the existing header
        /// instance.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsNeoSetOnline.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Holds the header, a NeoLoginAnsMemberData (not the LoginAnsMemberData used by the earlier
    /// replies), and then four strings: token, oAuthAccessToken, returnMessage and reserved.
    /// </summary>
    public sealed class AnsNeoLoginByOAuth : IMessage
    {
        public const Int32 nMsgID = 108172730;
        Boolean bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// This field uses a different type from the memberData fields earlier in the file, so its
        /// part of the stream follows the layout defined by NeoLoginAnsMemberData above.
        /// </summary>
        public NeoLoginAnsMemberData memberData = new NeoLoginAnsMemberData();
        public String token = default(String);
        public String oAuthAccessToken = default(String);
        public String returnMessage = default(String);
        public String reserved = default(String);
        public AnsNeoLoginByOAuth()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsNeoLoginByOAuth";
        }
        /// <summary>
        /// Example: with the flag false this is GetIntLength(nMsgID) plus the header size, the
        /// memberData size and four string sizes. AnsNeoAutoLogin's total lacks only the token
        /// term.
        /// </summary>
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            nLength = nLength + Serializer.GetMessageLength(header);
            nLength = nLength + Serializer.GetMessageLength(memberData);
            nLength = nLength + Serializer.GetStringLength(token, "utf-8");
            nLength = nLength + Serializer.GetStringLength(oAuthAccessToken, "utf-8");
            nLength = nLength + Serializer.GetStringLength(returnMessage, "utf-8");
            nLength = nLength + Serializer.GetStringLength(reserved, "utf-8");
            return nLength;
        }
        /// <summary>
        /// The four strings follow memberData in a fixed order. Because all four are strings,
        /// reordering them in only one method would not fail but would put values into the wrong
        /// fields.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, memberData);
            Serializer.SaveString(stream, token, "utf-8");
            Serializer.SaveString(stream, oAuthAccessToken, "utf-8");
            Serializer.SaveString(stream, returnMessage, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }
        /// <summary>
        /// Loads header and memberData into the existing instances and then assigns the four
        /// strings in Save's order.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Rejects other tags, including AnsNeoAutoLogin's, whose body has a similar but
                // shorter shape.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsNeoLoginByOAuth.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, memberData);
            token = Serializer.LoadString(stream, "utf-8");
            oAuthAccessToken = Serializer.LoadString(stream, "utf-8");
            returnMessage = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
    /// <summary>
    /// Same layout as AnsNeoLoginByOAuth without token: header, memberData, oAuthAccessToken,
    /// returnMessage and reserved.
    /// </summary>
    public sealed class AnsNeoAutoLogin : IMessage
    {
        public const Int32 nMsgID = 23274282;
        Boolean bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public NeoLoginAnsMemberData memberData = new NeoLoginAnsMemberData();
        public String oAuthAccessToken = default(String);
        public String returnMessage = default(String);
        public String reserved = default(String);
        public AnsNeoAutoLogin()
        {
            bSubMessageFlag = false;
        }
        public override Int32 GetID()
        {
            return nMsgID;
        }
        public override String GetName()
        {
            return "AnsNeoAutoLogin";
        }
        /// <summary>
        /// Example: with the flag false this is GetIntLength(nMsgID) plus the header size, the
        /// memberData size and three string sizes.
        /// </summary>
        public override Int32 GetLength()
        {
            Int32 nLength = 0;
            if (!bSubMessageFlag)
                nLength = nLength + Serializer.GetIntLength(nMsgID);
            nLength = nLength + Serializer.GetMessageLength(header);
            nLength = nLength + Serializer.GetMessageLength(memberData);
            nLength = nLength + Serializer.GetStringLength(oAuthAccessToken, "utf-8");
            nLength = nLength + Serializer.GetStringLength(returnMessage, "utf-8");
            nLength = nLength + Serializer.GetStringLength(reserved, "utf-8");
            return nLength;
        }
        /// <summary>
        /// oAuthAccessToken directly follows memberData here, while in AnsNeoLoginByOAuth token
        /// sits between them. Code shared between the two types must not assume the same offsets.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveMessage(stream, memberData);
            Serializer.SaveString(stream, oAuthAccessToken, "utf-8");
            Serializer.SaveString(stream, returnMessage, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
        }
        /// <summary>
        /// Reads three strings after memberData, one fewer than AnsNeoLoginByOAuth, so a body of
        /// either type only loads correctly into the type that wrote it.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // A wrong tag throws before header or memberData is loaded, so the object keeps
                // its earlier contents.
                Int32 nReadMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nReadMsgID != nMsgID)
                throw new XDRException("AnsNeoAutoLogin.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            Serializer.LoadMessage(stream, memberData);
            oAuthAccessToken = Serializer.LoadString(stream, "utf-8");
            returnMessage = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(Boolean bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override Boolean GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
}
