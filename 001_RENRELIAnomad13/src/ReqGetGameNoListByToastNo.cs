/*
 * Request message with a header, two UTF-8 strings (serviceDomain and oauthProvider), a member
 * number and a game number. The wire order is header, serviceDomain, oauthProvider, memberNo,
 * gameNo. GetLength, Save and Load each walk that order, so a change to one must be repeated in
 * the other two. There is no list, so the encoded size depends only on the header and the two
 * strings' lengths.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameNoListByToastNo : IMessage
    {
        public const int nMsgID = 118772762;
        private bool   bSubMessageFlag;

        public  string     serviceDomain;
        public  string     oauthProvider;
        public  long       memberNo;
        public  int        gameNo;
        /// <summary>
        /// Created with the instance, so it is filled in place by Load and passed directly by Save
        /// and GetLength.
        /// </summary>
        public  ReqHeader  header = new ReqHeader();

        public  ReqGetGameNoListByToastNo()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameNoListByToastNo";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            // Both strings are counted with UTF-8, the same encoding name that Save and Load pass.
            // The computed length matches the written bytes only while all three use the same
            // encoding.
            nLength += Serializer.GetStringLength(serviceDomain, "utf-8");
            nLength += Serializer.GetStringLength(oauthProvider, "utf-8");
            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetIntLength(gameNo);

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            Serializer.SaveMessage(stream, header);
            // serviceDomain is written before oauthProvider. Because both are strings, reading
            // them in the other order would still parse without error but would put each value in
            // the other field.
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, oauthProvider, "utf-8");
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, gameNo);
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Any leading int other than nMsgID throws XDRException before the header is read.
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("ReqGetGameNoListByToastNo.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            oauthProvider = Serializer.LoadString(stream, "utf-8");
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
