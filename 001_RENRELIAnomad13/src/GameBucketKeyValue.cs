/*
 * Serializes a member number, a bucket name and a string value; ReqSetGameBucketList uses it as
 * the element type of its list. After the message ID, memberNo and bucketName are laid out as in
 * GameBucketKey, and value follows them. The two types differ only by that trailing string and by
 * their ID. The sub-message flag omits the ID from the length, the write and the read together.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class GameBucketKeyValue : IMessage
    {
        public const int nMsgID = 213222922;
        /// <summary>
        /// Must be set the same way when writing and when reading, since it decides whether four
        /// leading ID bytes are present.
        /// </summary>
        private bool   bSubMessageFlag;

        public  long    memberNo;
        public  string  bucketName;
        public  string  value;

        public  GameBucketKeyValue()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "GameBucketKeyValue";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetLongLength(memberNo);
            nLength += Serializer.GetStringLength(bucketName, "utf-8");
            // Each field that Save writes has a matching term here. If a field is added to Save
            // without a term here, the reported length falls short of the bytes actually written.
            nLength += Serializer.GetStringLength(value, "utf-8");

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, bucketName, "utf-8");
            Serializer.SaveString(stream, value, "utf-8");
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                // A mismatching ID aborts the load with XDRException, so data of a different
                // message type is not parsed into these fields.
                if (nMsgID2 != nMsgID)
                    throw new XDRException("GameBucketKeyValue.Load() - Invalid message identifier");
            }

            memberNo = Serializer.LoadLong(stream);
            bucketName = Serializer.LoadString(stream, "utf-8");
            value = Serializer.LoadString(stream, "utf-8");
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
