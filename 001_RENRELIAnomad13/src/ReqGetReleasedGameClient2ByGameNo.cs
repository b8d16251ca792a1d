/*
 * Converts a request made of a header, an osNo integer, a UTF-8 marketCode string and a list of
 * game numbers to bytes and back. The layout is an optional identifier, then the header, osNo and
 * marketCode, then a four-byte big-endian count followed by one serialized integer per entry.
 * GetLength, Save and Load follow this layout in the same order. For osNo set, marketCode set and
 * gameNoList {3}, Save writes the identifier, the header, osNo, the string, the count 1 and then
 * 3.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReleasedGameClient2ByGameNo : IMessage
    {
        /// <summary>
        /// Checked by Load whenever the sub-message flag is clear; any other leading value throws.
        /// </summary>
        public const int nMsgID = 248402682;
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public int osNo;
        /// <summary>
        /// Null until assigned or loaded; its encoded size depends on its text.
        /// </summary>
        public string marketCode;
        /// <summary>
        /// Starts empty, so a message saved without adding numbers carries a count of zero.
        /// </summary>
        public List<int> gameNoList = new List<int>();

        public ReqGetReleasedGameClient2ByGameNo()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetReleasedGameClient2ByGameNo";
        }

        /// <summary>
        /// For the {3} example, the total is the identifier, header, osNo and encoded marketCode
        /// sizes, plus 4 for the count and one serialized integer size.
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
            // Depends on marketCode's current text, so compute the length only after it has been
            // set.
            nMsgLength += Serializer.GetStringLength(marketCode, "utf-8");
            // A fixed 4 matches the four bytes BinaryWriter always writes for the int count in
            // Save.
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
            Serializer.SaveString(stream, marketCode, "utf-8");
            // Written raw and big-endian, outside the serializer, and read back the same way in
            // Load.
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
                if (nMsgID != ReqGetReleasedGameClient2ByGameNo.nMsgID)
                {
                    throw new XDRException("ReqGetReleasedGameClient2ByGameNo.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            osNo = Serializer.LoadInt(stream);
            // The string has to be read before the count, because Save wrote marketCode ahead of
            // the list.
            marketCode = Serializer.LoadString(stream, "utf-8");
            // Clearing prevents a second Load on the same instance from piling new numbers onto
            // old ones.
            gameNoList.Clear();
            Int32 nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // Zero or a negative count skips the loop and leaves an empty list; otherwise exactly
            // nCount integers are read in the order they were saved.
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
