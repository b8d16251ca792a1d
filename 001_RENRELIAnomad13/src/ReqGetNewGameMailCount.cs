/*
 * Holds a request header, a game number, a member number and a content type, and converts them to
 * and from a binary stream. Save writes an optional message ID, then the header, then the three
 * fields. Load reads them back in that same order, and GetLength adds up the sizes of the same
 * items. The sub-message flag decides whether the ID is in the stream at all, so writer and reader
 * must agree on it.
 */
#pragma warning disable 1591

using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetNewGameMailCount : IMessage
    {
        public ReqGetNewGameMailCount()
            :base()
        {
        }

        /// <summary>
        /// Load compares the leading Int32 of the stream with this value and throws on any other
        /// number.
        /// </summary>
        public const int nMsgID = 198625386;

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetNewGameMailCount";
        }

        public ReqHeader header = new ReqHeader();
        //sub message field

        public int     gameNo;
        public long    memberNo;
        public int     contentType;

        /// <summary>
        /// Asks Serializer for the size of each item in the order Save writes them, so a field
        /// added to Save but not here leaves the count short.
        /// </summary>
        public override int GetLength()
        {
            int sum = 0;

            if (!bSubMessageFlag){
                sum += Serializer.GetIntLength(nMsgID);
            }
            sum += Serializer.GetMessageLength(header);

            sum += Serializer.GetIntLength(gameNo);
            sum += Serializer.GetLongLength(memberNo);
            sum += Serializer.GetIntLength(contentType);

            return sum;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag){
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, contentType);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag){
                int msgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgID != nMsgID){
                    throw new XDRException("ReqGetNewGameMailCount.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo          = Serializer.LoadInt(stream);
            memberNo        = Serializer.LoadLong(stream);
            contentType     = Serializer.LoadInt(stream);
        }

        /// <summary>
        /// Defaults to false, so a new instance writes, counts and checks the ID until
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
