/*
 * Reads and writes a reply holding an answer header, a counted list of int game numbers and a
 * counted map from int keys to GameClient2 records. Save, Load and GetLength walk the same
 * sequence: the optional identifier, the header, the list count and its values, then the map count
 * and its key-value pairs. The code keeps the list and the map independent, so their counts need
 * not agree. Whether the identifier appears is set by the sub-message flag, which sender and
 * receiver must set alike.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetReleasedGameClient2ByGameNo : IMessage
    {
#region Constant Values.
        public const int nMsgID = 142175082;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<int> gameNoList = new List<int>();
        public Dictionary<int, GameClient2> gameClientMap = new Dictionary<int, GameClient2>();
#endregion

        public AnsGetReleasedGameClient2ByGameNo()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetReleasedGameClient2ByGameNo";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if(this.bSubMessageFlag == false)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.header);
            nLength += 4;

            foreach(int element in this.gameNoList)
            {
                nLength += Serializer.GetIntLength(element);
            }

            // This is the second four-byte count, for the map; each entry then adds its key's int
            // length and its value's message length.
            nLength += 4;

            foreach(KeyValuePair<int, GameClient2> kvp in this.gameClientMap)
            {
                nLength += Serializer.GetIntLength(kvp.Key);
                nLength += Serializer.GetMessageLength(kvp.Value);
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
            stream.Write(IPAddress.HostToNetworkOrder((int) (this.gameNoList.Count)));

            foreach(int element in this.gameNoList)
            {
                Serializer.SaveInt(stream, element);
            }

            stream.Write(IPAddress.HostToNetworkOrder((int) (this.gameClientMap.Count)));

            // Pairs are written in the dictionary's enumeration order, key before value, which is
            // the order in which Load reads each pair back.
            foreach(KeyValuePair<int, GameClient2> kvp in this.gameClientMap)
            {
                Serializer.SaveInt(stream, kvp.Key);
                Serializer.SaveMessage(stream, kvp.Value);
            }
        }

        public override void Load(BinaryReader stream)
        {
            if(this.bSubMessageFlag == false)
            {
                int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                // With the flag off, a stream that starts with any other identifier is rejected
                // before the header is read.
                if(nID != nMsgID)
                {
                    throw new XDRException("AnsGetReleasedGameClient2ByGameNo.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, this.header);

            this.gameNoList.Clear();

            for(int nListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nListCount; i++)
            {
                int element = Serializer.LoadInt(stream);
                this.gameNoList.Add(element);
            }

            // The map is cleared before filling, so a reused instance holds only the entries just
            // read.
            this.gameClientMap.Clear();

            for(int nMapCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nMapCount; i++)
            {
                int key = Serializer.LoadInt(stream);
                GameClient2 value = new GameClient2();
                Serializer.LoadMessage(stream, value);
                // Dictionary.Add throws if the stream repeats a key, so a map with duplicate keys
                // cannot be loaded; each value is a fresh GameClient2, filled before it is stored.
                this.gameClientMap.Add(key, value);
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
