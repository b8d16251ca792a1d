/*
 * Serializes a reply that carries a nested header, nested member data and two UTF-8 strings,
 * prefixed by the message ID unless it is marked as a sub-message. Save writes and Load reads the
 * fields in the order that GetLength sums them. A field added to one method must be added at the
 * same position in the other two.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastCheckLoginStatus : IMessage
    {
        public AnsHeader header = new AnsHeader();
        public ToastLoginAnsMemberData memberData = new ToastLoginAnsMemberData();
        public string returnMessage;
        public string reserved;
        /// <summary>
        /// Kept equal to the number returned by GetID and to the number written or checked in the
        /// other methods.
        /// </summary>
        public const int nMsgID = 159167210;
        private bool bSubMessageFlag;

        public AnsToastCheckLoginStatus()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 159167210; }
        public override string GetName() { return "AnsToastCheckLoginStatus"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(159167210);
            length += Serializer.GetMessageLength(this.header);
            length += Serializer.GetMessageLength(this.memberData);
            length += Serializer.GetStringLength(this.returnMessage, "utf-8");
            length += Serializer.GetStringLength(this.reserved, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(159167210));
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.memberData);
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
            Serializer.SaveString(stream, this.reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // The ID is read big-endian and compared before any field is loaded. On a mismatch
                // the XDRException leaves the stream four bytes further on and every field
                // unchanged.
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (id != 159167210)
                    throw new XDRException("AnsToastCheckLoginStatus.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.memberData);
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Setting this to true drops the ID prefix from the length, the write and the read alike,
        /// so both ends must agree on it.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
