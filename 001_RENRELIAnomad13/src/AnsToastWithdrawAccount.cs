/*
 * Represents an account-withdrawal reply: an optional big-endian message ID, a nested header, then
 * one UTF-8 returnMessage. Its layout matches AnsToastLogout, so the ID check in Load is what
 * separates the two. GetLength, Save and Load all check the sub-message flag for the prefix.
 */
namespace RENRELIA.nomad_1_3
{
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;
    using System.IO;
    using System.Net;

    public sealed class AnsToastWithdrawAccount : IMessage
    {
        public AnsHeader header = new AnsHeader();
        public string returnMessage;
        /// <summary>
        /// Kept equal to the literal in GetID and in the ID handling of the other methods.
        /// </summary>
        public const int nMsgID = 195100026;
        private bool bSubMessageFlag;

        public AnsToastWithdrawAccount()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return 195100026; }
        public override string GetName() { return "AnsToastWithdrawAccount"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag)
                length += Serializer.GetIntLength(195100026);
            length += Serializer.GetMessageLength(this.header);
            length += Serializer.GetStringLength(this.returnMessage, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(195100026));
            Serializer.SaveMessage(stream, this.header);
            Serializer.SaveString(stream, this.returnMessage, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // Throws before the header is loaded, so no field changes on a mismatch.
                if (id != 195100026)
                    throw new XDRException("AnsToastWithdrawAccount.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, this.header);
            this.returnMessage = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Affects only the ID prefix; the header and returnMessage are handled in either state.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
