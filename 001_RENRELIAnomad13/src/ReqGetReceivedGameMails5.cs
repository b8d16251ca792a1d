/*
 * Carries a request header plus gameNo, receiverMemberNo, beginContentType, endContentType,
 * basisYmdt, pageNo, pageSize, updateReceivedTimestamp and option, and converts them to and from a
 * binary stream. The layout is that of ReqGetReceivedGameMails4 with two ints, beginContentType
 * then endContentType, in place of its single contentType. GetLength, Save and Load walk the
 * optional ID, the header and the nine fields in declaration order. The sub-message flag decides
 * whether the ID is present. Load throws an XDRException when the ID does not match.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReceivedGameMails5 : IMessage
    {
        public ReqGetReceivedGameMails5()
            :base()
        {
        }

        public const int nMsgID = 45439946;

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReceivedGameMails5";
        }

        public ReqHeader header = new ReqHeader();
        //sub message field

        public int     gameNo;
        public long    receiverMemberNo;
        /// <summary>
        /// Two separate ints that are written, counted and read as begin first, then end. Nothing
        /// here compares or orders their values.
        /// </summary>
        public int     beginContentType;
        public int     endContentType;
        public String  basisYmdt;
        public int     pageNo;
        public int     pageSize;
        public bool    updateReceivedTimestamp;
        public String  option;

        /// <summary>
        /// Two more int slots than ReqGetReceivedGameMails4 but the same string handling. The total
        /// differs from that class by 2 × GetIntLength minus one GetIntLength, for equal strings.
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
            sum += Serializer.GetIntLength(beginContentType);
            sum += Serializer.GetIntLength(endContentType);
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
            // Swapping these two calls would still round-trip, but only if Load and GetLength were
            // swapped as well.
            Serializer.SaveInt(stream, beginContentType);
            Serializer.SaveInt(stream, endContentType);
            Serializer.SaveString(stream, basisYmdt, "utf-8");
            Serializer.SaveInt(stream, pageNo);
            Serializer.SaveInt(stream, pageSize);
            Serializer.SaveBoolean(stream, updateReceivedTimestamp);
            Serializer.SaveString(stream, option, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag){
                // Reads four bytes and converts them to host order before comparing with nMsgID.
                int msgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgID != nMsgID){
                    throw new XDRException("ReqGetReceivedGameMails5.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo                  = Serializer.LoadInt(stream);
            receiverMemberNo        = Serializer.LoadLong(stream);
            beginContentType        = Serializer.LoadInt(stream);
            endContentType          = Serializer.LoadInt(stream);
            basisYmdt               = Serializer.LoadString(stream, "utf-8");
            pageNo                  = Serializer.LoadInt(stream);
            pageSize                = Serializer.LoadInt(stream);
            // The boolean comes after pageSize and before option, as Save wrote it.
            updateReceivedTimestamp = Serializer.LoadBoolean(stream);
            option                  = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Defaults to false. The same flag gates the ID in GetLength, Save and Load, so it should
        /// not change between measuring and writing.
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
