/*
 * Request message carrying a ReqHeader, a member number and a game number. The wire order is
 * header, memberNo, gameNo, which is not the order the fields are declared in. GetLength, Save and
 * Load all follow that wire order, and any change must be made in all three. The header is nested
 * through Serializer's message helpers, and Load fills the existing header object rather than
 * replacing it.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetAccessTokenByMemberNo : IMessage
    {
        public const int nMsgID = 183264538;
        private bool   bSubMessageFlag;

        public  long       memberNo;
        public  int        gameNo;
        /// <summary>
        /// Created with the instance, so Save and GetLength can pass it directly, and Load's
        /// LoadMessage call fills this same object in place.
        /// </summary>
        public  ReqHeader  header = new ReqHeader();

        public  ReqGetAccessTokenByMemberNo()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetAccessTokenByMemberNo";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetIntLength(gameNo);

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            // The header goes first on the wire, ahead of the fields declared before it; Load
            // reads it first for the same reason.
            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, gameNo);
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Only nMsgID is accepted. Any other leading int throws XDRException and leaves
                // the fields unchanged.
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("ReqGetAccessTokenByMemberNo.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            memberNo = Serializer.LoadLong(stream);
            gameNo = Serializer.LoadInt(stream);
        }

        public override void SetSubMessageFlag(bool  bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return  bSubMessageFlag;
        }
    };
};
