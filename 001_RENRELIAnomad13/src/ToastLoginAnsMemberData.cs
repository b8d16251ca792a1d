/*
 * Holds a member record, a 64-bit member number followed by nine UTF-8 strings, and writes it to
 * or reads it from a byte stream. It has no header, so its bytes start with the member number,
 * with the message ID before it only when the sub-message flag is clear. GetLength, Save and Load
 * list the ten fields in one shared order, and on the wire the strings are told apart only by
 * their position.
 */
namespace RENRELIA.nomad_1_3
{
    // 서버 메세지 정의. 자동 생성
    public sealed class ToastLoginAnsMemberData : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 127277466;        // 서버 메세지 일련번호
        /// <summary>
        /// Load checks this ID only when the flag is clear; with the flag set, nothing in the
        /// record's own bytes shows its type.
        /// </summary>
        private bool bSubMessageFlag;
        /// <summary>
        /// memberNo is counted, written and read first among the fields, ahead of all the strings.
        /// </summary>
        public long memberNo;
        public string birth;
        public string oAuthProvider;
        public string oAuthUserID;
        public string displayName;
        public string nickname;
        public string photoURL;
        public string thumbnailURL;
        public string idType;
        public string reserved;

        public ToastLoginAnsMemberData()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "ToastLoginAnsMemberData";
        }
        public override int GetLength()
        {
            int nLength = 0;
            if (bSubMessageFlag == false)
            {
                nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }
            // Ten field terms follow the optional ID, one for each field, in Save's order.
            nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(birth, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthProvider, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oAuthUserID, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(displayName, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(nickname, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(photoURL, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(thumbnailURL, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(idType, "utf-8");
            nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(reserved, "utf-8");
            return nLength;
        }
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }
            // SaveLong writes the 64-bit value, so its byte order is set by that helper and not by
            // the HostToNetworkOrder call used for the ID.
            RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
            // The nine strings follow in a fixed sequence; none of them carries a tag, so swapping
            // two in Save but not in Load would put one value into the other's field.
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, birth, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthProvider, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, oAuthUserID, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, displayName, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, nickname, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, photoURL, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, thumbnailURL, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, idType, "utf-8");
            RENRELIA.XDR.Translator.Serializer.SaveString(stream, reserved, "utf-8");
        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // This throws before memberNo is touched, so a mismatch leaves every field as it
                // was.
                if (msgID != nMsgID) throw new RENRELIA.XDR.XDRException("ToastLoginAnsMemberData.Load() - Invalid message identifier");
            }
            memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
            birth = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            oAuthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            oAuthUserID = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            displayName = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            nickname = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            photoURL = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            thumbnailURL = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            idType = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
            // reserved is read last; a new field goes after it and must be added at the same place
            // in GetLength and Save.
            reserved = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            // Setting true encodes this record without its ID, and GetLength, Save and Load all
            // follow the flag.
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
}
