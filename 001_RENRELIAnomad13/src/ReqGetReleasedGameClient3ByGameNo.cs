/*
 * Converts a request made of a header and a single gameNo integer to bytes and back. The layout is
 * an optional four-byte identifier, then the header, then gameNo. GetLength, Save and Load follow
 * this layout, and the sub-message flag removes the identifier from all three together.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReleasedGameClient3ByGameNo : IMessage
    {
        /// <summary>
        /// Written first by Save in network order and required by Load unless the flag is set.
        /// </summary>
        public const int nMsgID = 34469962;
        /// <summary>
        /// When true, the identifier is neither counted, written nor read, so both ends of a stream
        /// must use the same setting.
        /// </summary>
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public int gameNo;

        public ReqGetReleasedGameClient3ByGameNo()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReleasedGameClient3ByGameNo";
        }

        /// <summary>
        /// Result is the identifier size, if present, plus the header size and one serialized
        /// integer size, in the same order Save writes them.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            if(!bSubMessageFlag)
            {
                nMsgLength += Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += Serializer.GetMessageLength(header);
            nMsgLength += Serializer.GetIntLength(gameNo);

            return nMsgLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                // HostToNetworkOrder makes the four bytes big-endian whatever the host's byte
                // order, and Load reverses this before comparing.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgID != ReqGetReleasedGameClient3ByGameNo.nMsgID)
                {
                    // Thrown before the header is read, so a wrong identifier leaves header and
                    // gameNo unchanged.
                    throw new XDRException("ReqGetReleasedGameClient3ByGameNo.Load() - Invalid message identifier");
                }
            }

            // The header comes before gameNo here, matching Save; the header's own layout is
            // defined by the serializer and ReqHeader.
            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }
        public override bool GetSubMessageFlag()
        {
            return bSubMessageFlag;
        }
    }
}
