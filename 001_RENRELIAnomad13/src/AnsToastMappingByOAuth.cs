/*
 * Serializes a reply for mapping by OAuth with the same field layout as AnsToastLoginByOAuth and
 * AnsToastReMappingByOAuth, so only the message ID tells them apart on the wire. That ID is
 * written big-endian unless the sub-message flag is set, and Load checks it first. GetLength, Save
 * and Load must keep the header, member data and four strings in the same sequence.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastMappingByOAuth : IMessage
    {
        public AnsHeader header = new AnsHeader();
        public ToastLoginAnsMemberData memberData = new ToastLoginAnsMemberData();
        public string token;
        public string oAuthAccessToken;
        public string returnMessage;
        public string reserved;
        /// <summary>
        /// This is the only wire difference from the two look-alike OAuth replies, so it must stay
        /// distinct from them and equal to the literals below.
        /// </summary>
        public const int nMsgID = 38871098;
        private bool bSubMessageFlag;

        public AnsToastMappingByOAuth()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 38871098; }
        public override string GetName() { return "AnsToastMappingByOAuth"; }

        public override int GetLength()
        {
            int length = 0;

            // Skipped when the flag is true, matching Save and Load.
            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(38871098);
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
                stream.Write(IPAddress.HostToNetworkOrder(38871098));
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
                // Because the layouts match, the ID is the only check. A stream that passes it is
                // then read field by field with no further validation here.
                if (id != 38871098)
                    throw new XDRException("AnsToastMappingByOAuth.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.memberData);
            this.token = Serializer.LoadString(stream, "utf-8");
            this.oAuthAccessToken = Serializer.LoadString(stream, "utf-8");
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Applies to all later GetLength, Save and Load calls on this instance.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
