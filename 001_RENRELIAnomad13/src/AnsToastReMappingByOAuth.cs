/*
 * Converts a remapping-by-OAuth reply to and from bytes. The layout is an ID prefix unless it is a
 * sub-message, a nested header and nested member data, then token, oAuthAccessToken, returnMessage
 * and reserved as UTF-8 strings. It matches the other OAuth replies, so the ID alone decides which
 * class can decode a stream. A changed field must appear at the same position in GetLength, Save
 * and Load, because Load reads the fields strictly in sequence.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastReMappingByOAuth : IMessage
    {
        public AnsHeader header = new AnsHeader();
        public ToastLoginAnsMemberData memberData = new ToastLoginAnsMemberData();
        public string token;
        public string oAuthAccessToken;
        public string returnMessage;
        public string reserved;
        /// <summary>
        /// Also returned by GetID and repeated as a literal in GetLength, Save and Load.
        /// </summary>
        public const int nMsgID = 247960026;
        private bool bSubMessageFlag;

        public AnsToastReMappingByOAuth()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 247960026; }
        public override string GetName() { return "AnsToastReMappingByOAuth"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(247960026);
            length += Serializer.GetMessageLength(this.header);
            length += Serializer.GetMessageLength(this.memberData);
            length += Serializer.GetStringLength(this.token, "utf-8");
            length += Serializer.GetStringLength(this.oAuthAccessToken, "utf-8");
            length += Serializer.GetStringLength(this.returnMessage, "utf-8");
            length += Serializer.GetStringLength(this.reserved, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            // HostToNetworkOrder makes the ID big-endian on the wire whatever the host's byte
            // order.
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(247960026));
            // The header goes first, then the member data; Load reads them in this same order.
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.memberData);
            Serializer.SaveString(stream, this.token, "utf-8");
            Serializer.SaveString(stream, this.oAuthAccessToken, "utf-8");
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
            Serializer.SaveString(stream, this.reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Reads four bytes and converts them back to host order before comparing.
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (id != 247960026)
                    throw new XDRException("AnsToastReMappingByOAuth.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.memberData);
            this.token = Serializer.LoadString(stream, "utf-8");
            this.oAuthAccessToken = Serializer.LoadString(stream, "utf-8");
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// The flag itself is never written by Save, so each end must set it on its own.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
