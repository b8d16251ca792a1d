/*
 * Carries a request header plus gameNo, receiverMemberNo, contentType, mailNoOffset, count,
 * updateReceivedTimestamp and the string option. It uses the same leading fields as
 * ReqGetReceivedGameMails, with a boolean and a UTF-8 string added at the end. GetLength, Save and
 * Load all walk the optional message ID, the header and then the seven fields in declaration
 * order. The sub-message flag controls whether the ID is present. Load throws an XDRException on a
 * wrong ID.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReceivedGameMails3 : IMessage
    {
        public ReqGetReceivedGameMails3()
            :base()
        {
        }

        public const int nMsgID = 208867754;

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReceivedGameMails3";
        }

        public ReqHeader header = new ReqHeader();
        //sub message field

        public int     gameNo;
        public long    receiverMemberNo;
        public int     contentType;
        public long    mailNoOffset;
        public int     count;
        public bool    updateReceivedTimestamp;
        /// <summary>
        /// The last field and the only string. Its encoded size is taken from its current text each
        /// time GetLength runs.
        /// </summary>
        public String  option;

        /// <summary>
        /// The total changes with option's text, so it has to be computed after option is set if it
        /// is meant to match what Save writes.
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
            Serializer.SaveLong(stream, mailNoOffset);
            Serializer.SaveInt(stream, count);
            Serializer.SaveBoolean(stream, updateReceivedTimestamp);
            // Written last with the same "utf-8" name that GetLength measures with, so the counted
            // and written sizes come from the same encoding.
            Serializer.SaveString(stream, option, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag){
                // Reads four bytes and converts them from network order, which reverses the
                // HostToNetworkOrder step in Save.
                int msgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgID != nMsgID){
                    throw new XDRException("ReqGetReceivedGameMails3.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo                  = Serializer.LoadInt(stream);
            receiverMemberNo        = Serializer.LoadLong(stream);
            contentType             = Serializer.LoadInt(stream);
            mailNoOffset            = Serializer.LoadLong(stream);
            count                   = Serializer.LoadInt(stream);
            // The boolean and then the string are read after count, the same order Save wrote them
            // in.
            updateReceivedTimestamp = Serializer.LoadBoolean(stream);
            option                  = Serializer.LoadString(stream, "utf-8");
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
