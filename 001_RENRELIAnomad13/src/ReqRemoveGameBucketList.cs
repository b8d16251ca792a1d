/*
 * Request to remove a game's bucket entries. Its layout is the same as ReqGetGameBucketList: a
 * header, gameNo, then a count-prefixed list of GameBucketKey entries. Only the message ID
 * distinguishes the two on the wire, and Load rejects any other ID, so one cannot be loaded as the
 * other. GetLength adds 4 for the raw count plus each element's message length.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqRemoveGameBucketList : IMessage
    {
        public const int nMsgID = 244981290;
        private bool   bSubMessageFlag;

        /// <summary>
        /// Created with the instance and refilled in place by Load, so callers holding this
        /// reference see the loaded keys.
        /// </summary>
        public  List<GameBucketKey>  gameBucketKeyList = new List<GameBucketKey>();
        public  int                  gameNo;
        public  ReqHeader            header = new ReqHeader();

        public  ReqRemoveGameBucketList()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqRemoveGameBucketList";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);

            // The 4 is the count that Save writes as a raw Int32. For example, with three keys the
            // list part is 4 plus three GetMessageLength results.
            nLength += 4;
            foreach (GameBucketKey i in gameBucketKeyList)
                nLength += Serializer.GetMessageLength(i);

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);

            // The count is written big-endian here and read back with NetworkToHostOrder in Load;
            // each key then follows through SaveMessage.
            stream.Write(IPAddress.HostToNetworkOrder(gameBucketKeyList.Count));
            foreach (GameBucketKey i in gameBucketKeyList)
                Serializer.SaveMessage(stream, i);
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("ReqRemoveGameBucketList.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);

            // Needed so that a reused instance holds only the keys from this stream.
            gameBucketKeyList.Clear();
            // A count of zero or less skips the loop and leaves the list empty.
            int  nCount3 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for( int  i=0 ; i<nCount3 ; i++ )
            {
                // One new GameBucketKey per element, filled by LoadMessage, so no entry shares an
                // object with another.
                GameBucketKey  member2 = new GameBucketKey();
                Serializer.LoadMessage(stream, member2);
                gameBucketKeyList.Add(member2);
            }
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
