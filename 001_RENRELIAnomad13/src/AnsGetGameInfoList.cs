/*
 * Reads and writes a reply message that carries an answer header followed by a counted list of
 * GameInfo records. Save writes an optional identifier, the header, a four-byte element count and
 * then each record in turn. Load reads the same fields in the same order, and GetLength adds up
 * the bytes Save would write, so the three methods must change together. The private sub-message
 * flag, set through SetSubMessageFlag, decides whether the leading identifier is written, counted
 * and expected.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetGameInfoList : IMessage
    {
#region Constant Values.
        public const int nMsgID = 227867898;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<GameInfo> gameInfoList = new List<GameInfo>();
#endregion

        public AnsGetGameInfoList()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetGameInfoList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if(this.bSubMessageFlag == false)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.header);
            // These four bytes match the int list count that Save writes before the records; an
            // empty list still costs these four bytes.
            nLength += 4;

            foreach(IMessage element in this.gameInfoList)
            {
                nLength += Serializer.GetMessageLength(element);
            }

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if(this.bSubMessageFlag == false)
            {
                stream.Write(IPAddress.HostToNetworkOrder((int) nMsgID));
            }

            Serializer.SaveMessage(stream, this.header);
            stream.Write(IPAddress.HostToNetworkOrder((int) (this.gameInfoList.Count)));

            foreach(IMessage element in this.gameInfoList)
            {
                Serializer.SaveMessage(stream, element);
            }
        }

        public override void Load(BinaryReader stream)
        {
            if(this.bSubMessageFlag == false)
            {
                int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if(nID != nMsgID)
                {
                    throw new XDRException("AnsGetGameInfoList.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, this.header);

            // Clearing first means that loading into a reused instance replaces the old records
            // instead of appending to them; with a count of zero or less the loop below adds
            // nothing and the list ends up empty.
            this.gameInfoList.Clear();

            for(int nListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nListCount; i++)
            {
                GameInfo element = new GameInfo();
                Serializer.LoadMessage(stream, element);
                this.gameInfoList.Add(element);
            }
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag)
        {
            this.bSubMessageFlag = bSubMessageFlag;
        }

        public override bool GetSubMessageFlag()
        {
            return this.bSubMessageFlag;
        }
    }
}
