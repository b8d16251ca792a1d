/*
 * Defines a reply message as an optional big-endian message ID, then a nested header and
 * member-data message, then four UTF-8 strings. GetLength, Save and Load all walk the fields in
 * one fixed order. The private sub-message flag decides, in all three, whether the ID prefix is
 * present. The reader must use the same flag setting as the writer, or every later field is read
 * from the wrong offset.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastAutoLogin : IMessage
    {
        /// <summary>
        /// Created when the object is built because Load passes this instance to
        /// Serializer.LoadMessage to be filled, rather than assigning a new one.
        /// </summary>
        public AnsHeader header = new AnsHeader();
        public ToastLoginAnsMemberData memberData = new ToastLoginAnsMemberData();
        public string oAuthAccessToken;
        public string token;
        public string returnMessage;
        public string reserved;
        /// <summary>
        /// Must equal the literal used in GetID, GetLength, Save and Load, since those places
        /// repeat the number instead of reading this constant.
        /// </summary>
        public const int nMsgID = 75774378;
        private bool bSubMessageFlag;

        public AnsToastAutoLogin()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 75774378; }
        public override string GetName() { return "AnsToastAutoLogin"; }

        public override int GetLength()
        {
            int length = 0;

            // The prefix is counted only when Save would write it, so the total matches the bytes
            // written in either flag state.
            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(75774378);
            length += Serializer.GetMessageLength(this.header);
            length += Serializer.GetMessageLength(this.memberData);
            length += Serializer.GetStringLength(this.oAuthAccessToken, "utf-8");
            length += Serializer.GetStringLength(this.token, "utf-8");
            length += Serializer.GetStringLength(this.returnMessage, "utf-8");
            length += Serializer.GetStringLength(this.reserved, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(75774378));
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveMessage(stream, this.memberData);
            Serializer.SaveString(stream, this.oAuthAccessToken, "utf-8");
            Serializer.SaveString(stream, this.token, "utf-8");
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
            Serializer.SaveString(stream, this.reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // NetworkToHostOrder here undoes the HostToNetworkOrder in Save, so the comparison
                // works on hosts of either byte order.
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (id != 75774378)
                    throw new XDRException("AnsToastAutoLogin.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            Serializer.LoadMessage(stream, this.memberData);
            this.oAuthAccessToken = Serializer.LoadString(stream, "utf-8");
            this.token = Serializer.LoadString(stream, "utf-8");
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Call this before GetLength, Save or Load, because it changes what all three do with the
        /// ID prefix.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
