/*
 * Holds a request header plus gameNo, receiverMemberNo, contentType, the string basisYmdt, pageNo
 * and pageSize, and serializes them through Serializer. Save writes the message ID unless the
 * sub-message flag is set, then the header and the fields in declaration order. Load reads the
 * same sequence and checks the ID. GetLength totals the same items. basisYmdt is the only field
 * whose size depends on its content, and it is encoded as UTF-8 in all three methods. The two int
 * fields after it are therefore found only after the string is read correctly.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReceivedGameMails2 : IMessage
    {
        public ReqGetReceivedGameMails2()
            :base()
        {
        }

        public const int nMsgID = 29943258;

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReceivedGameMails2";
        }

        public ReqHeader header = new ReqHeader();
        //sub message field

        public int     gameNo;
        public long    receiverMemberNo;
        public int     contentType;
        /// <summary>
        /// Starts as null until assigned or loaded. Whatever text it holds is measured and written
        /// with the "utf-8" encoding name.
        /// </summary>
        public String  basisYmdt;

        public int     pageNo;
        public int     pageSize;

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
            // The string's size depends on its current text, so GetLength has to be called after
            // basisYmdt is final to match what Save then writes.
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
            Serializer.SaveLong(stream, receiverMemberNo);
            Serializer.SaveInt(stream, contentType);
            // The same "utf-8" name as in GetLength and Load. A different encoding in one of the
            // three would make the length or the read-back text disagree with the bytes.
            Serializer.SaveString(stream, basisYmdt, "utf-8");
            Serializer.SaveInt(stream, pageNo);
            Serializer.SaveInt(stream, pageSize);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag){
                int msgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgID != nMsgID){
                    throw new XDRException("ReqGetReceivedGameMails2.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo            = Serializer.LoadInt(stream);
            receiverMemberNo  = Serializer.LoadLong(stream);
            contentType       = Serializer.LoadInt(stream);
            // pageNo and pageSize sit after this string, so they are read only once the string has
            // been consumed in full.
            basisYmdt         = Serializer.LoadString(stream, "utf-8");
            pageNo            = Serializer.LoadInt(stream);
            pageSize          = Serializer.LoadInt(stream);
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
