/*
 * Carries a request header plus gameNo, senderMemberNo, beginContentType, endContentType,
 * basisYmdt, pageNo and pageSize, and serializes them through Serializer. Its layout matches
 * ReqGetReceivedGameMails5 up to pageSize, with senderMemberNo where that class has
 * receiverMemberNo, and it has no boolean or option field after the page ints. GetLength, Save and
 * Load use one order: the ID unless the sub-message flag is set, the header, then the seven
 * fields. Load throws an XDRException on a wrong ID.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetSentGameMails3 : IMessage
    {
        public ReqGetSentGameMails3()
            :base()
        {
        }

        public const int nMsgID = 197617882;

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetSentGameMails3";
        }

        public ReqHeader header = new ReqHeader();
        //sub message field

        public int     gameNo;
        /// <summary>
        /// A long in the same position where the receive requests carry receiverMemberNo. It is
        /// written and read with SaveLong and LoadLong, so its width is the same.
        /// </summary>
        public long    senderMemberNo;
        public int     beginContentType;
        public int     endContentType;
        public String  basisYmdt;

        public int     pageNo;
        public int     pageSize;

        /// <summary>
        /// basisYmdt is the only content-dependent part after the header, so the total has to be
        /// taken once that string is set.
        /// </summary>
        public override int GetLength()
        {
            int sum = 0;

            if (!bSubMessageFlag){
                sum += Serializer.GetIntLength(nMsgID);
            }
            sum += Serializer.GetMessageLength(header);

            sum += Serializer.GetIntLength(gameNo);
            sum += Serializer.GetLongLength(senderMemberNo);
            sum += Serializer.GetIntLength(beginContentType);
            sum += Serializer.GetIntLength(endContentType);
            sum += Serializer.GetStringLength(basisYmdt, "utf-8");
            sum += Serializer.GetIntLength(pageNo);
            sum += Serializer.GetIntLength(pageSize);

            return sum;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag){
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveInt(stream, beginContentType);
            Serializer.SaveInt(stream, endContentType);
            // UTF-8 here, in GetLength and in Load alike. The two page ints after it are located
            // only through this string's encoded bytes.
            Serializer.SaveString(stream, basisYmdt, "utf-8");
            Serializer.SaveInt(stream, pageNo);
            Serializer.SaveInt(stream, pageSize);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag){
                // Only checked when the flag is clear. The four bytes read here are not put back
                // if the check fails.
                int msgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgID != nMsgID){
                    throw new XDRException("ReqGetSentGameMails3.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo            = Serializer.LoadInt(stream);
            senderMemberNo    = Serializer.LoadLong(stream);
            beginContentType  = Serializer.LoadInt(stream);
            endContentType    = Serializer.LoadInt(stream);
            basisYmdt         = Serializer.LoadString(stream, "utf-8");
            pageNo            = Serializer.LoadInt(stream);
            // pageSize is the last field, so Load leaves the stream positioned just after this
            // message's bytes.
            pageSize          = Serializer.LoadInt(stream);
        }

        /// <summary>
        /// Defaults to false, so a new instance writes and expects the ID until
        /// SetSubMessageFlag(true) is called.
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
