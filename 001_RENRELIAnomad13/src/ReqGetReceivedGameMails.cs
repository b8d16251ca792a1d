/*
 * Carries a request header plus gameNo, receiverMemberNo, contentType, mailNoOffset and count, and
 * moves them to and from a binary stream. Save, Load and GetLength all follow one fixed order: the
 * optional message ID, the header, then the five fields as declared. The sub-message flag removes
 * the ID from all three methods together, so a writer and a reader set the same way stay aligned.
 * A stream whose ID does not match makes Load throw an XDRException before it reads the header.
 */
#pragma warning disable 1591

using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReceivedGameMails : IMessage
    {
        public ReqGetReceivedGameMails()
            :base()
        {
        }

        public const int nMsgID = 204371482;

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReceivedGameMails";
        }

        public ReqHeader header = new ReqHeader();
        //sub message field

        public int     gameNo;
        public long    receiverMemberNo;
        public int     contentType;
        /// <summary>
        /// mailNoOffset is a long and count an int, and the Serializer calls for them must use
        /// those widths in every method. Changing one call alone misaligns everything read after
        /// it.
        /// </summary>
        public long    mailNoOffset;
        public int     count;

        /// <summary>
        /// With the flag set, the result is smaller by exactly GetIntLength(nMsgID) than for the
        /// same data with the flag clear.
        /// </summary>
        public override int GetLength()
        {
            int sum = 0;

            if (!bSubMessageFlag){
                sum += Serializer.GetIntLength(nMsgID);
            }
            sum += Serializer.GetMessageLength(header);

            sum += Serializer.GetIntLength(gameNo);
            sum += Serializer.GetLongLength(receiverMemberNo);
            sum += Serializer.GetIntLength(contentType);
            sum += Serializer.GetLongLength(mailNoOffset);
            sum += Serializer.GetIntLength(count);

            return sum;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag){
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, receiverMemberNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveLong(stream, mailNoOffset);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag){
                // With the flag clear, the first Int32 must equal nMsgID. With it set, reading
                // starts directly at the header, so the flag has to be set before Load is called.
                int msgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgID != nMsgID){
                    throw new XDRException("ReqGetReceivedGameMails.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo            = Serializer.LoadInt(stream);
            receiverMemberNo  = Serializer.LoadLong(stream);
            contentType       = Serializer.LoadInt(stream);
            mailNoOffset      = Serializer.LoadLong(stream);
            count             = Serializer.LoadInt(stream);
        }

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
