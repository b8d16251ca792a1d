/*
 * Describes the reply to mapping a device to an IdP id. It is laid out as an optional big-endian
 * ID, a nested header and nested member data, then token, returnMessage and reserved in UTF-8. Its
 * layout matches AnsToastGuestLogin's, so when the flag is false the message ID is all that tells
 * the two apart. The three serialization methods use the same flag and field order.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastMappingDeviceToIdpId : IMessage
    {
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Allocated here so that Load can fill it through Serializer.LoadMessage.
        /// </summary>
        public ToastLoginAnsMemberData memberData = new ToastLoginAnsMemberData();
        public string token;
        public string returnMessage;
        public string reserved;
        public const int nMsgID = 189675994;
        private bool bSubMessageFlag;

        public AnsToastMappingDeviceToIdpId()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 189675994; }
        public override string GetName() { return "AnsToastMappingDeviceToIdpId"; }

        public override int GetLength()
        {
            int length = 0;

            // Example: with the flag false, the result is the ID term plus the header, member data
            // and three string terms. Setting the flag removes only the ID term.
            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(189675994);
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
                stream.Write(IPAddress.HostToNetworkOrder(189675994));
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.memberData);
            Serializer.SaveString(stream, this.token, "utf-8");
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
            Serializer.SaveString(stream, this.reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The ID is checked before any field is read, so a mismatched stream leaves the
                // header, the member data and the strings as they were.
                if (id != 189675994)
                    throw new XDRException("AnsToastMappingDeviceToIdpId.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.memberData);
            this.token = Serializer.LoadString(stream, "utf-8");
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Writer and reader must set this the same way, or the fields are read from the wrong
        /// offsets.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
