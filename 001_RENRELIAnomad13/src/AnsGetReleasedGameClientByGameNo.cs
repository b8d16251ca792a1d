/*
 * Reads and writes a reply containing an answer header, a counted list of int game numbers and a
 * counted map from int keys to GameClient records. Save, Load and GetLength all step through the
 * identifier, the header, the list and then the map. Both collections are cleared just before
 * their load loops, so a reused instance ends up holding only what the stream supplied.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetReleasedGameClientByGameNo : IMessage
    {
#region Constant Values.
        public const int nMsgID = 246832858;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<int> gameNoList = new List<int>();
        public Dictionary<int, GameClient> gameClientMap = new Dictionary<int, GameClient>();
#endregion

        public AnsGetReleasedGameClientByGameNo()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetReleasedGameClientByGameNo";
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

            // Example: two game numbers and one map entry give, after the header, 4 plus two int
            // lengths, then 4 plus one key int length plus one GameClient message length.
            nLength += 4;

            foreach(KeyValuePair<int, GameClient> kvp in this.gameClientMap)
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

            // The map count is written after all list values, so a reader must consume the whole
            // list before it can see how many pairs follow.
            stream.Write(IPAddress.HostToNetworkOrder((int) (this.gameClientMap.Count)));

            foreach(KeyValuePair<int, GameClient> kvp in this.gameClientMap)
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

                if(nID != nMsgID)
                {
                    throw new XDRException("AnsGetReleasedGameClientByGameNo.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, this.header);

            this.gameNoList.Clear();

            // The list count is read in network order, and a count of zero or less yields an empty
            // list.
            for(int nListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nListCount; i++)
            {
                int element = Serializer.LoadInt(stream);
                this.gameNoList.Add(element);
            }

            this.gameClientMap.Clear();

            for(int nMapCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nMapCount; i++)
            {
                int key = Serializer.LoadInt(stream);
                GameClient value = new GameClient();
                Serializer.LoadMessage(stream, value);
                // A repeated key in the stream makes Dictionary.Add throw, which leaves the map
                // partly filled with the pairs read before it.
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
