/*
 * Turns a profile update request into bytes and back: header, member number, game number, then
 * nickname, birth date, gender and photo URL strings. All four strings are encoded with utf-8.
 * GetLength uses the same order to size the message, Save to write it and Load to read it. When
 * the sub-message flag is false, Save prefixes the identifier and Load throws an XDRException if
 * the prefix is not nMsgID.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSetProfileInfo : global::RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 122945802;

        private
        bool bSubMessageFlag;

        public
        ReqHeader header = new ReqHeader();

        public long memberNo /* LCM[long]  */;
        public int gameNo /* LCM[int]  */;
        /// <summary>
        /// These four are plain strings with no format check here; birthDate and gender are sent as
        /// text, not as numbers or enums.
        /// </summary>
        public string nickname /* LCM[string]  */;
        public string birthDate /* LCM[string]  */;
        public string gender /* LCM[string]  */;
        public string photoURL /* LCM[string]  */;

        public
        ReqSetProfileInfo()
        {
            // Starts as a standalone message; SetSubMessageFlag(true) switches off the identifier
            // for all three serialization methods.
            this.bSubMessageFlag = false;
        }


        public override
        int GetID()
        {
            return nMsgID;
        }

        public override
        string GetName()
        {
            return "ReqSetProfileInfo";
        }

        public override
        int GetLength()
        {
            int nMsgLength = 0;
            if (!this.bSubMessageFlag)
            {
                nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetMessageLength(this.header);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetLongLength(this.memberNo);

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetIntLength(this.gameNo);

            // Each string's size depends on its utf-8 bytes, so a longer nickname or URL directly
            // raises the total.
            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.nickname, "utf-8");

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.birthDate, "utf-8");

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.gender, "utf-8");

            nMsgLength += global::RENRELIA.XDR.Translator.Serializer.GetStringLength(this.photoURL, "utf-8");

            return nMsgLength;
        }

        public override
        void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
            }

            global::RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, this.header);

            global::RENRELIA.XDR.Translator.Serializer.SaveLong(stream, this.memberNo);

            global::RENRELIA.XDR.Translator.Serializer.SaveInt(stream, this.gameNo);

            // The string order nickname, birthDate, gender, photoURL is the wire order, and Load
            // assigns them in that same sequence.
            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.nickname, "utf-8");

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.birthDate, "utf-8");

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.gender, "utf-8");

            global::RENRELIA.XDR.Translator.Serializer.SaveString(stream, this.photoURL, "utf-8");
        }

        public override
        void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                int nMessageId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMessageId != nMsgID)
                {
                    throw new global::RENRELIA.XDR.XDRException("ReqSetProfileInfo.Load() - Invalid message identifier");
                }
            }

            global::RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, this.header);

            this.memberNo = global::RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

            this.gameNo = global::RENRELIA.XDR.Translator.Serializer.LoadInt(stream);

            // Each read overwrites its field, so values set before Load are lost.
            this.nickname = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

            this.birthDate = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

            this.gender = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

            this.photoURL = global::RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        }

        public override
        void SetSubMessageFlag(bool bSubMessageFlag)
        {
            // Changing the flag after GetLength was computed makes that length wrong by the size
            // of the identifier.
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override
        bool GetSubMessageFlag()
        {
            return this.bSubMessageFlag;
        }
    }
}
