/*
 * Request that carries a header, a member number, a game number and a UTF-8 string of game user
 * data. The wire order is header, memberNo, gameNo, gameUserData, and GetLength, Save and Load all
 * follow it. The string comes last, so its variable length sits at the end of the encoding. Every
 * field is written once, with no list or count prefix.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSetGameUserData : IMessage
    {
        public const int nMsgID = 213008842;
        private bool   bSubMessageFlag;

        public  long       memberNo;
        public  int        gameNo;
        public  string     gameUserData;
        /// <summary>
        /// Created with the instance, so Load fills this object in place and Save and GetLength can
        /// pass it directly.
        /// </summary>
        public  ReqHeader  header = new ReqHeader();

        public  ReqSetGameUserData()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqSetGameUserData";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetIntLength(gameNo);
            // Counted with UTF-8, the same encoding Save and Load pass for this string, so the
            // computed length matches the written bytes.
            nLength += Serializer.GetStringLength(gameUserData, "utf-8");

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            // The header goes first, before the fields declared ahead of it; Load reads it first
            // as well.
            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, gameUserData, "utf-8");
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Any leading int other than nMsgID throws XDRException before any field is read.
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("ReqSetGameUserData.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            memberNo = Serializer.LoadLong(stream);
            gameNo = Serializer.LoadInt(stream);
            gameUserData = Serializer.LoadString(stream, "utf-8");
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
