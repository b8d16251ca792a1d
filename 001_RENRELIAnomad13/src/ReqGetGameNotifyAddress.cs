/*
 * Converts a request holding a header and a list of game numbers to bytes and back. The layout is
 * an optional four-byte identifier, then the header, then a four-byte big-endian entry count, then
 * one serialized integer per entry. GetLength, Save and Load follow this layout in the same order.
 * The sub-message flag decides in all three methods whether the identifier is present.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameNotifyAddress : IMessage
    {
        /// <summary>
        /// Load rejects any other value at the start of the stream with XDRException, unless the
        /// flag is set.
        /// </summary>
        public const int nMsgID = 101672986;
        bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// Starts empty rather than null, so Save and GetLength work on a new message without
        /// further setup.
        /// </summary>
        public List<int> gameNoList = new List<int>();

        public ReqGetGameNotifyAddress()
        {
            bSubMessageFlag = false;
        }
        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetGameNotifyAddress";
        }

        /// <summary>
        /// With an empty list the total is the identifier and header sizes plus 4; each added
        /// number contributes the serializer's integer size on top.
        /// </summary>
        public override int GetLength()
        {
            int nMsgLength = 0;

            if(!bSubMessageFlag)
            {
                nMsgLength += Serializer.GetIntLength(nMsgID);
            }

            nMsgLength += Serializer.GetMessageLength(header);
            // Four bytes because Save writes the count through BinaryWriter's int overload, not
            // through the serializer.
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
            // Entries are saved in list order, and Load appends them in the order read, so the
            // order of game numbers survives a round trip.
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
                if (nMsgID != ReqGetGameNotifyAddress.nMsgID)
                {
                    throw new XDRException("ReqGetGameNotifyAddress.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            // Load replaces the contents instead of adding to them, even when the same instance is
            // loaded more than once.
            gameNoList.Clear();
            // The count is converted from network order exactly as Save converted it the other
            // way.
            Int32 nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // A zero or negative count reads nothing and leaves the list empty; a positive count
            // reads that many integers, so the stream must hold at least that many after the
            // count.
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
