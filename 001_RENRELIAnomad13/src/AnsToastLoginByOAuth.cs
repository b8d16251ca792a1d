/*
 * Holds an OAuth-login reply and converts it to and from a binary stream. The layout is an
 * optional big-endian ID, a nested header and nested member data, then token, oAuthAccessToken,
 * returnMessage and reserved as UTF-8 strings. AnsToastAutoLogin has the same field types, but its
 * two token strings come in the opposite order, so the two layouts are not interchangeable. The
 * sub-message flag must be the same when writing and reading.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastLoginByOAuth : IMessage
    {
        public AnsHeader header = new AnsHeader();
        public ToastLoginAnsMemberData memberData = new ToastLoginAnsMemberData();
        /// <summary>
        /// Comes before oAuthAccessToken on the wire. Swapping the two in Save but not in Load
        /// would silently exchange their values.
        /// </summary>
        public string token;
        public string oAuthAccessToken;
        public string returnMessage;
        public string reserved;
        public const int nMsgID = 209601722;
        private bool bSubMessageFlag;

        public AnsToastLoginByOAuth()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 209601722; }
        public override string GetName() { return "AnsToastLoginByOAuth"; }

        public override int GetLength()
        {
            int length = 0;

            // Counts the ID prefix only when it will be written. With the flag set, the total is
            // just the header, the member data and four strings.
            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(209601722);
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
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(209601722));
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
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // Rejects any stream whose first four bytes are not this message's ID, before the
                // header or member data are touched.
                if (id != 209601722)
                    throw new XDRException("AnsToastLoginByOAuth.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.memberData);
            this.token = Serializer.LoadString(stream, "utf-8");
            this.oAuthAccessToken = Serializer.LoadString(stream, "utf-8");
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// The value persists on the instance and governs all later GetLength, Save and Load calls.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
