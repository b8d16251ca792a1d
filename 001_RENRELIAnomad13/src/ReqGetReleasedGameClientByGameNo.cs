/*
 * Converts a request made of a header, an osNo integer and a list of game numbers to bytes and
 * back. After an optional four-byte identifier comes the header, then osNo, then a four-byte
 * big-endian count and one serialized integer per entry. GetLength, Save and Load follow this
 * layout in the same order. For osNo set and gameNoList {4, 5, 6}, Save writes the identifier, the
 * header, osNo, the count 3 and then 4, 5 and 6.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReleasedGameClientByGameNo : IMessage
    {
        /// <summary>
        /// Compared by Load whenever the flag is clear; any other value at the start of the stream
        /// throws.
        /// </summary>
        public const int nMsgID = 233510890;
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public int osNo;
        /// <summary>
        /// Created empty, so a new message saves with a count of zero instead of failing on a null
        /// list.
        /// </summary>
        public List<int> gameNoList = new List<int>();

        public ReqGetReleasedGameClientByGameNo()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReleasedGameClientByGameNo";
        }

        /// <summary>
        /// For the {4, 5, 6} example, the total is the identifier, header and osNo sizes, plus 4
        /// for the count and three serialized integer sizes.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            if(!bSubMessageFlag)
            {
                nMsgLength += Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += Serializer.GetMessageLength(header);
            nMsgLength += Serializer.GetIntLength(osNo);
            // BinaryWriter always writes an int as four bytes, and Save writes the count that way,
            // so a fixed 4 is correct here.
            nMsgLength += 4; /* for gameNoList.Count */
            foreach(Int32 eachgameNoList in gameNoList)
            {
                nMsgLength += Serializer.GetIntLength(eachgameNoList);
            }

            return nMsgLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, osNo);
            // The count goes out raw and big-endian, ahead of the entries, so Load knows how many
            // integers to read.
            stream.Write(IPAddress.HostToNetworkOrder(gameNoList.Count));
            foreach (Int32 eachgameNoList in gameNoList)
            {
                Serializer.SaveInt(stream, eachgameNoList);
            }
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgID != ReqGetReleasedGameClientByGameNo.nMsgID)
                {
                    throw new XDRException("ReqGetReleasedGameClientByGameNo.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            osNo = Serializer.LoadInt(stream);
            // Old contents are dropped so the list reflects only what this Load reads.
            gameNoList.Clear();
            // Read as four big-endian bytes, matching the raw write in Save rather than the
            // serializer's integer format.
            Int32 nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // The loop runs only for a positive count and reads exactly that many integers, so a
            // zero or negative count leaves the list empty.
            for (Int32 i = 0; i < nCount; ++i)
            {
                Int32 value = Serializer.LoadInt(stream);
                gameNoList.Add(value);
            }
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
