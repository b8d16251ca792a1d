/*
 * Reads and writes a reply made of an answer header and a counted list of GameClient2 records.
 * GetLength must total exactly what Save writes: the identifier when the sub-message flag is off,
 * the header, four bytes for the count, then each record's own length. Load mirrors Save field for
 * field and throws an XDRException when a top-level message carries a different identifier.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetReleasedGameClient2List : IMessage
    {
#region Constant Values.
        public const int nMsgID = 47028362;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<GameClient2> gameClientList = new List<GameClient2>();
#endregion

        public AnsGetReleasedGameClient2List()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetReleasedGameClient2List";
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

            foreach(IMessage element in this.gameClientList)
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
            // The count comes from the list at the moment of writing, so a length taken with
            // GetLength before the list changes would no longer match the bytes written.
            stream.Write(IPAddress.HostToNetworkOrder((int) (this.gameClientList.Count)));

            foreach(IMessage element in this.gameClientList)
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
                    throw new XDRException("AnsGetReleasedGameClient2List.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, this.header);

            // If the count is zero or negative, the loop does not run and the list stays empty.
            this.gameClientList.Clear();

            for(int nListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nListCount; i++)
            {
                // A new GameClient2 is built for every element, so list entries never share state
                // with one another.
                GameClient2 element = new GameClient2();
                Serializer.LoadMessage(stream, element);
                this.gameClientList.Add(element);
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
