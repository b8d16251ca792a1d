/*
 * Carries a request made of a header, a service domain, a game number and three device identifier
 * strings, and converts it to and from a binary stream. GetLength, Save and Load walk the same
 * fields in the same order, so all three must change together. Load fills the existing header
 * object in place and overwrites the other fields. The sub-message flag, set through
 * SetSubMessageFlag before Save or Load, decides whether a leading message ID is written, counted
 * and checked.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqNeoGetDefaultMemberNo : IMessage
    {
        /// <summary>
        /// Save writes this value first and Load compares against it first, so a stream only loads
        /// into this class if it starts with exactly this integer.
        /// </summary>
        public const int nMsgID = 48427626;
        /// <summary>
        /// False after construction; when true, the ID prefix is left out of the length, the output
        /// and the check, leaving only the body.
        /// </summary>
        private bool bSubMessageFlag;
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public int gameNo;
        public string machineID;
        public string mac;
        public string udid;
        public ReqNeoGetDefaultMemberNo()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }
        
        public override string GetName()
        {
            return "ReqNeoGetDefaultMemberNo";
        }
        
        /// <summary>
        /// Adds up the encoded size of each field in Save's order, plus the ID only when the flag
        /// is false, so the sum matches what Save writes under the same flag.
        /// </summary>
        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag)
            {
                nBodyLength += Serializer.GetIntLength(nMsgID);
            }
            nBodyLength += Serializer.GetMessageLength(header);
            nBodyLength += Serializer.GetStringLength(serviceDomain, "utf-8");
            nBodyLength += Serializer.GetIntLength(gameNo);
            nBodyLength += Serializer.GetStringLength(machineID, "utf-8");
            nBodyLength += Serializer.GetStringLength(mac, "utf-8");
            nBodyLength += Serializer.GetStringLength(udid, "utf-8");
            return nBodyLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                // BinaryWriter.Write(int) emits four bytes, low byte first, so this
                // host-to-network swap is what puts the ID most significant byte first on a
                // little-endian machine.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, machineID, "utf-8");
            Serializer.SaveString(stream, mac, "utf-8");
            Serializer.SaveString(stream, udid, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Undoes the swap done in Save. The read consumes four bytes before the check, so
                // on a mismatch the stream has already moved past the ID.
                int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageID != ReqNeoGetDefaultMemberNo.nMsgID)
                {
                    throw new XDRException("ReqNeoGetDefaultMemberNo.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            machineID = Serializer.LoadString(stream, "utf-8");
            mac = Serializer.LoadString(stream, "utf-8");
            udid = Serializer.LoadString(stream, "utf-8");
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
