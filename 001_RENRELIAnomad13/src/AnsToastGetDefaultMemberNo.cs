/*
 * Carries a reply holding a nested header, a 64-bit member number, a UTF-8 nickname, a mapping
 * flag and two more UTF-8 strings. Unlike its sibling replies it has no nested member-data
 * message; its scalar fields sit between the header and the strings. GetLength, Save and Load
 * visit the fields in the same order. The sub-message flag controls whether the big-endian message
 * ID leads the payload.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastGetDefaultMemberNo : IMessage
    {
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Written with the Serializer long helpers, right after the header on the wire.
        /// </summary>
        public long defaultMemberNo;
        public string defaultNickname;
        /// <summary>
        /// Sits between the nickname and returnMessage on the wire. Moving it in one method but not
        /// the others shifts every later field.
        /// </summary>
        public bool isMapping;
        public string returnMessage;
        public string reserved;
        public const int nMsgID = 189499706;
        private bool bSubMessageFlag;

        public AnsToastGetDefaultMemberNo()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 189499706; }
        public override string GetName() { return "AnsToastGetDefaultMemberNo"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(189499706);
            length += Serializer.GetMessageLength(this.header);
            // Each term pairs with one Save call below, so a new field needs a new term here as
            // well.
            length += Serializer.GetLongLength(this.defaultMemberNo);
            length += Serializer.GetStringLength(this.defaultNickname, "utf-8");
            length += Serializer.GetBooleanLength(this.isMapping);
            length += Serializer.GetStringLength(this.returnMessage, "utf-8");
            length += Serializer.GetStringLength(this.reserved, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(189499706));
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveLong(stream, this.defaultMemberNo);
            Serializer.SaveString(stream, this.defaultNickname, "utf-8");
            Serializer.SaveBoolean(stream, this.isMapping);
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
            Serializer.SaveString(stream, this.reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A mismatch throws before the header is read, so a reply of another type is never
                // partly loaded into this object.
                if (id != 189499706)
                    throw new XDRException("AnsToastGetDefaultMemberNo.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            this.defaultMemberNo = Serializer.LoadLong(stream);
            this.defaultNickname = Serializer.LoadString(stream, "utf-8");
            this.isMapping = Serializer.LoadBoolean(stream);
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// The flag stays on the instance, so it affects every later call until it is changed.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
