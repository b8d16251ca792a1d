/*
 * Carries a request header plus gameNo, mailNo, senderMemberNo, receiverMemberNo and the
 * updateReceivedTimestamp flag, and serializes them with Serializer. GetLength, Save and Load each
 * walk the same sequence: the message ID unless the sub-message flag is set, then the header, then
 * the five fields in declaration order. Load throws an XDRException when the leading ID is not
 * this type's ID. Until a caller fills the fields or Load overwrites them, they hold their
 * defaults (zeros, false) and a fresh header.
 */
#pragma warning disable 1591

using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReceivedGameMail : IMessage
    {
        public ReqGetReceivedGameMail()
            :base()
        {
        }

        public const int nMsgID = 70041402;

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReceivedGameMail";
        }

        public ReqHeader header = new ReqHeader();
        //sub message field

        public int     gameNo;
        public long    mailNo;
        public long    senderMemberNo;
        public long    receiverMemberNo;
        public bool    updateReceivedTimestamp;

        /// <summary>
        /// The boolean is counted through Serializer.GetBooleanLength rather than assumed to be one
        /// byte, so the total follows however Serializer encodes it.
        /// </summary>
        public override int GetLength()
        {
            int sum = 0;

            if (!bSubMessageFlag){
                sum += Serializer.GetIntLength(nMsgID);
            }
            sum += Serializer.GetMessageLength(header);

            sum += Serializer.GetIntLength(gameNo);
            sum += Serializer.GetLongLength(mailNo);
            sum += Serializer.GetLongLength(senderMemberNo);
            sum += Serializer.GetLongLength(receiverMemberNo);
            sum += Serializer.GetBooleanLength(updateReceivedTimestamp);

            return sum;
        }

        /// <summary>
        /// The ID goes through IPAddress.HostToNetworkOrder so that Load, which applies
        /// NetworkToHostOrder to the Int32 it reads, gets the same value back. The three longs come
        /// before the boolean, and a reader has to consume them in that order.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag){
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, mailNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveLong(stream, receiverMemberNo);
            Serializer.SaveBoolean(stream, updateReceivedTimestamp);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag){
                int msgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                // BinaryReader.ReadInt32 has already consumed four bytes when this throws, and the
                // stream position is not moved back.
                if (msgID != nMsgID){
                    throw new XDRException("ReqGetReceivedGameMail.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo                  = Serializer.LoadInt(stream);
            mailNo                  = Serializer.LoadLong(stream);
            senderMemberNo          = Serializer.LoadLong(stream);
            receiverMemberNo        = Serializer.LoadLong(stream);
            updateReceivedTimestamp = Serializer.LoadBoolean(stream);
        }

        /// <summary>
        /// Shared by GetLength, Save and Load. Flipping it between measuring and saving makes the
        /// measured length disagree with the written bytes.
        /// </summary>
        bool bSubMessageFlag;

        /// <summary>
        /// don't use this method from user's point of view.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag) {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        /// <summary>
        /// don't use this method from user's point of view.
        /// </summary>
        public override bool GetSubMessageFlag() {
            return bSubMessageFlag;
        }
    }
}
