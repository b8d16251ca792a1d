/*
 * Request for a game's bucket entries: a header, gameNo, then a count-prefixed list of
 * GameBucketKey entries. The class writes the list count itself as a raw Int32 in network byte
 * order. Each element goes through Serializer.SaveMessage, so GetLength adds 4 plus each element's
 * message length. Load clears the list and rebuilds it from the count, creating one new
 * GameBucketKey per element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameBucketList : IMessage
    {
        public const int nMsgID = 159746762;
        private bool   bSubMessageFlag;

        /// <summary>
        /// Created with the instance and never replaced. Load empties and refills this same list,
        /// so outside references to it see the loaded entries.
        /// </summary>
        public  List<GameBucketKey>  gameBucketKeyList = new List<GameBucketKey>();
        public  int                  gameNo;
        public  ReqHeader            header = new ReqHeader();

        public  ReqGetGameBucketList()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameBucketList";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);

            // The 4 covers the element count that Save writes as a raw Int32 through BinaryWriter.
            // For example, with two keys the list part is 4 plus the two keys' GetMessageLength
            // results; with an empty list it is just 4.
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

            // HostToNetworkOrder makes the count big-endian, matching the NetworkToHostOrder read
            // in Load.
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
                    throw new XDRException("ReqGetGameBucketList.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);

            // Clearing first means a reused instance holds only the entries from the latest
            // stream, not entries left over from earlier loads.
            gameBucketKeyList.Clear();
            // A count of zero or less makes the loop read no elements and leaves the list empty.
            int  nCount3 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for( int  i=0 ; i<nCount3 ; i++ )
            {
                // A fresh GameBucketKey for each element, so every list entry is a separate object
                // filled by LoadMessage.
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
