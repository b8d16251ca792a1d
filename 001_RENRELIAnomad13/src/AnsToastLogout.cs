/*
 * Represents a logout reply holding only a nested header and one UTF-8 returnMessage after the
 * optional big-endian message ID. GetLength, Save and Load follow that order and check the same
 * sub-message flag to decide whether the ID prefix exists.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastLogout : IMessage
    {
        /// <summary>
        /// Load fills this instance in place through Serializer.LoadMessage rather than assigning a
        /// new one.
        /// </summary>
        public AnsHeader header = new AnsHeader();
        public string returnMessage;
        public const int nMsgID = 120897802;
        private bool bSubMessageFlag;

        public AnsToastLogout()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 120897802; }
        public override string GetName() { return "AnsToastLogout"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(120897802);
            // Apart from the optional prefix, the sum covers only the header and one string.
            length += Serializer.GetMessageLength(this.header);
            length += Serializer.GetStringLength(this.returnMessage, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(120897802));
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // An XDRException here means the stream holds a different message type or the
                // writer used a different sub-message flag.
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (id != 120897802)
                    throw new XDRException("AnsToastLogout.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// The value stays in force for later calls until it is set again.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
