/*
 * Request to set bucket values for a game. It holds a header, gameNo, then a count-prefixed list
 * of GameBucketKeyValue entries, each carrying a member number, bucket name and value. The list
 * count is a raw Int32 in network byte order, and each element is nested through Serializer's
 * message helpers. GetLength adds 4 for the count plus each element's message length, and Load
 * clears and refills the list from the count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSetGameBucketList : IMessage
    {
        public const int nMsgID = 252137050;
        private bool   bSubMessageFlag;

        /// <summary>
        /// Created with the instance; Load empties and refills this same list, adding a new element
        /// object per entry.
        /// </summary>
        public  List<GameBucketKeyValue>  gameBucketKeyValueList = new List<GameBucketKeyValue>();
        public  int                       gameNo;
        public  ReqHeader                 header = new ReqHeader();

        public  ReqSetGameBucketList()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return  nMsgID;
        }

        public override string GetName()
        {
            return "ReqSetGameBucketList";
        }

        public override int  GetLength()
        {
            int  nLength = 0;

            if (!bSubMessageFlag)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);

            // The count prefix. For example, with two entries the list part is 4 plus both
            // GetMessageLength results. Because each entry includes two strings, longer bucket
            // names or values raise that total.
            nLength += 4;
            foreach (GameBucketKeyValue i in gameBucketKeyValueList)
                nLength += Serializer.GetMessageLength(i);

            return  nLength;
        }

        public override void  Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            
            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);

            // The count is made big-endian so that Load's NetworkToHostOrder restores it; the
            // entries follow in list order.
            stream.Write(IPAddress.HostToNetworkOrder(gameBucketKeyValueList.Count));
            foreach (GameBucketKeyValue i in gameBucketKeyValueList)
                Serializer.SaveMessage(stream, i);
        }

        public override void  Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int  nMsgID2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (nMsgID2 != nMsgID)
                    throw new XDRException("ReqSetGameBucketList.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);

            // Clearing first means entries from an earlier load do not remain when an instance is
            // reused.
            gameBucketKeyValueList.Clear();
            // A count of zero or less reads no elements and leaves the list empty.
            int  nCount3 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for( int  i=0 ; i<nCount3 ; i++ )
            {
                // Each element gets its own GameBucketKeyValue, which LoadMessage fills before it
                // is added.
                GameBucketKeyValue  member2 = new GameBucketKeyValue();
                Serializer.LoadMessage(stream, member2);
                gameBucketKeyValueList.Add(member2);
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
