/*
 * Serializes an update-login-status reply holding a nested header, nested member data,
 * returnMessage and reserved. It is prefixed by a big-endian message ID unless flagged as a
 * sub-message. Its layout matches AnsToastCheckLoginStatus, so on the wire the two differ only by
 * ID. GetLength, Save and Load share the field order and the flag.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastUpdateLoginStatus : IMessage
    {
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Filled in place by Load rather than replaced.
        /// </summary>
        public ToastLoginAnsMemberData memberData = new ToastLoginAnsMemberData();
        public string returnMessage;
        public string reserved;
        public const int nMsgID = 154070874;
        private bool bSubMessageFlag;

        public AnsToastUpdateLoginStatus()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 154070874; }
        public override string GetName() { return "AnsToastUpdateLoginStatus"; }

        public override int GetLength()
        {
            int length = 0;

            // Leaving the prefix out of the sum whenever Save skips it keeps the length equal to
            // the bytes written.
            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(154070874);
            length += Serializer.GetMessageLength(this.header);
            length += Serializer.GetMessageLength(this.memberData);
            length += Serializer.GetStringLength(this.returnMessage, "utf-8");
            length += Serializer.GetStringLength(this.reserved, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(154070874));
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.memberData);
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
            Serializer.SaveString(stream, this.reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A CheckLoginStatus reply fails here even though its remaining fields would
                // decode, since only the ID differs.
                if (id != 154070874)
                    throw new XDRException("AnsToastUpdateLoginStatus.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.memberData);
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Set this before any call to GetLength, Save or Load; the value persists on the instance.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
