/*
 * Carries a request header plus gameNo, receiverMemberNo, contentType, basisYmdt, pageNo,
 * pageSize, updateReceivedTimestamp and option, and serializes them with Serializer. GetLength,
 * Save and Load share one order: the message ID unless the sub-message flag is set, the header,
 * then the eight fields as declared. The two strings, basisYmdt and option, use UTF-8 and give the
 * only content-dependent sizes. A leading ID other than nMsgID makes Load throw an XDRException.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReceivedGameMails4 : IMessage
    {
        public ReqGetReceivedGameMails4()
            :base()
        {
        }

        /// <summary>
        /// ReqGetReceivedGameMails6 writes the same fields in the same order, so this ID is the
        /// only difference in their bytes. When the sub-message flag is set, nothing in the stream
        /// tells the two apart.
        /// </summary>
        public const int nMsgID = 183509146;

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReceivedGameMails4";
        }

        public ReqHeader header = new ReqHeader();
        //sub message field

        public int     gameNo;
        public long    receiverMemberNo;
        public int     contentType;
        public String  basisYmdt;
        public int     pageNo;
        public int     pageSize;
        public bool    updateReceivedTimestamp;
        public String  option;

        /// <summary>
        /// Counts two strings, basisYmdt and option, by their current text. Both must be final
        /// before calling this for the result to match Save.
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
            sum += Serializer.GetStringLength(basisYmdt, "utf-8");
            sum += Serializer.GetIntLength(pageNo);
            sum += Serializer.GetIntLength(pageSize);
            sum += Serializer.GetBooleanLength(updateReceivedTimestamp);
            sum += Serializer.GetStringLength(option, "utf-8");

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
            // basisYmdt sits between contentType and pageNo. A reader has to decode it fully
            // before the page ints can be found.
            Serializer.SaveString(stream, basisYmdt, "utf-8");
            Serializer.SaveInt(stream, pageNo);
            Serializer.SaveInt(stream, pageSize);
            Serializer.SaveBoolean(stream, updateReceivedTimestamp);
            // Written after the boolean with the same "utf-8" name as basisYmdt, so both strings
            // share one encoding.
            Serializer.SaveString(stream, option, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag){
                // The ID is read and checked only when the flag is clear. With the flag set, the
                // first bytes are taken as the header.
                int msgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgID != nMsgID){
                    throw new XDRException("ReqGetReceivedGameMails4.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo                  = Serializer.LoadInt(stream);
            receiverMemberNo        = Serializer.LoadLong(stream);
            contentType             = Serializer.LoadInt(stream);
            basisYmdt               = Serializer.LoadString(stream, "utf-8");
            pageNo                  = Serializer.LoadInt(stream);
            pageSize                = Serializer.LoadInt(stream);
            updateReceivedTimestamp = Serializer.LoadBoolean(stream);
            option                  = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// False on a new instance, so the ID is included and checked unless
        /// SetSubMessageFlag(true) has been called.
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
