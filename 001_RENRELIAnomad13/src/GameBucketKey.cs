/*
 * Serializes a member number and a bucket name to and from a binary stream; the shown bucket get
 * and remove requests also use it as the element type of their lists. The three methods must agree
 * on one field order: the message ID (unless the sub-message flag is set), then memberNo, then
 * bucketName as UTF-8. GetLength must count exactly what Save writes, and Load must read in the
 * same order Save writes.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class GameBucketKey : IMessage
    {
        public const int nMsgID = 103552090;
        /// <summary>
        /// When true, the message ID is left out of GetLength, Save and Load alike, so the writer
        /// and the reader must set the flag the same way or the stream is misread by four bytes.
        /// </summary>
        private bool   bSubMessageFlag;

        public  long    memberNo;
        public  string  bucketName;

        public  GameBucketKey()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "GameBucketKey";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetStringLength(bucketName, "utf-8");

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, bucketName, "utf-8");
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // The ID is read in network byte order. Any value other than nMsgID throws
                // XDRException before any field is assigned.
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("GameBucketKey.Load() - Invalid message identifier");
            }

            memberNo = Serializer.LoadLong(stream);
            bucketName = Serializer.LoadString(stream, "utf-8");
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
