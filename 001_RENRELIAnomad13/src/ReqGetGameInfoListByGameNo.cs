/*
 * Converts a request carrying a header and a list of game numbers to bytes and back. The list is
 * sent as a four-byte count followed by one integer per entry, after an optional identifier and
 * the header. GetLength, Save and Load walk this layout in the same order. Load replaces the
 * list's contents with whatever the stream holds. For gameNoList {7, 9}, Save writes the
 * identifier, the header, the count 2 as four big-endian bytes, then 7 and 9 through SaveInt.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameInfoListByGameNo : IMessage
    {
        public const int nMsgID = 187717370;
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// Created empty, so saving a fresh message writes a count of zero and no entries rather
        /// than failing on a null list.
        /// </summary>
        public List<int> gameNoList = new List<int>();

        public ReqGetGameInfoListByGameNo()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameInfoListByGameNo";
        }

        /// <summary>
        /// For the same {7, 9} list, the total is the identifier size plus the header size, plus 4
        /// for the count, plus the serializer's size for each of the two integers.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            if(!bSubMessageFlag)
            {
                nMsgLength += Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += Serializer.GetMessageLength(header);
            // The count is written directly by BinaryWriter as an int, which is always four bytes,
            // so a fixed 4 matches what Save produces.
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
            // Written as a raw big-endian int with stream.Write rather than through the
            // serializer; Load reads it back the same raw way.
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
                if (nMsgID != ReqGetGameInfoListByGameNo.nMsgID)
                {
                    throw new XDRException("ReqGetGameInfoListByGameNo.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            // Cleared first, so calling Load again on the same object replaces the earlier numbers
            // instead of appending to them.
            gameNoList.Clear();
            // Read with ReadInt32 and converted from network order, mirroring how Save wrote the
            // count.
            Int32 nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // A count of zero or below runs no iterations and leaves the list empty; otherwise
            // exactly nCount integers are read, so the count must match the entries that follow.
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
