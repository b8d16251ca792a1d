/*
 * Serializes a reply that holds the answer header plus two signed-byte relation types, one forward
 * and one backward, and reads it back. GetLength, Save and Load all handle the fields as optional
 * ID, header, forward type, backward type. The two bytes sit side by side with no tag, so only
 * their position tells them apart.
 */
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetBothRelation : XDR.IMessage
    {
        public const int nMsgID = 257983914;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public sbyte forwardRelationType = 0;
        public sbyte backwardRelationType = 0;

        public AnsGetBothRelation()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetBothRelation";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetSByteLength(forwardRelationType);
            nLength += Serializer.GetSByteLength(backwardRelationType);

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // Forward must be written before backward, because Load assigns the first byte read to
            // forwardRelationType. Swapping the order on either side silently exchanges the two
            // values.
            Serializer.SaveSByte(stream, forwardRelationType);
            Serializer.SaveSByte(stream, backwardRelationType);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsGetBothRelation.Load() - Invalid message identifier");
            }
            // The existing header object is filled in place rather than replaced, so references to
            // it held elsewhere see the loaded values.
            Serializer.LoadMessage(stream, header);
            forwardRelationType = Serializer.LoadSByte(stream);
            backwardRelationType = Serializer.LoadSByte(stream);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return this.bSubMessageFlag;
        }
    }
}
