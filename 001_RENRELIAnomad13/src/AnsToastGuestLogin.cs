/*
 * Encodes a guest-login reply as an optional message ID, a nested header and member data, then
 * three UTF-8 strings. The three serialization methods share the private sub-message flag. When it
 * is false, the ID is counted, written big-endian and checked on read; when it is true, the ID is
 * left out in all three places.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastGuestLogin : IMessage
    {
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Allocated at construction so Serializer.LoadMessage in Load has an object to fill.
        /// </summary>
        public ToastLoginAnsMemberData memberData = new ToastLoginAnsMemberData();
        public string token;
        public string returnMessage;
        public string reserved;
        /// <summary>
        /// Repeated as a literal in every method below. A change here alone would leave GetID and
        /// the wire check on the old value.
        /// </summary>
        public const int nMsgID = 68008890;
        private bool bSubMessageFlag;

        public AnsToastGuestLogin()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 68008890; }
        public override string GetName() { return "AnsToastGuestLogin"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(68008890);
            length += Serializer.GetMessageLength(this.header);
            length += Serializer.GetMessageLength(this.memberData);
            length += Serializer.GetStringLength(this.token, "utf-8");
            length += Serializer.GetStringLength(this.returnMessage, "utf-8");
            length += Serializer.GetStringLength(this.reserved, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(68008890));
            Serializer.SaveMessage(stream, this.header);
            // Written after the header and before the token, the same position Load reads it from.
            Serializer.SaveMessage(stream, this.memberData);
            Serializer.SaveString(stream, this.token, "utf-8");
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
            Serializer.SaveString(stream, this.reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // NetworkToHostOrder undoes the HostToNetworkOrder used in Save, so the check
                // works on hosts of either byte order.
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (id != 68008890)
                    throw new XDRException("AnsToastGuestLogin.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.memberData);
            this.token = Serializer.LoadString(stream, "utf-8");
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
