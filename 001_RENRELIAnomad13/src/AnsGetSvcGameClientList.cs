/*
 * Reads and writes a reply consisting of an answer header and a counted list of GameClient
 * records. All three serialization methods follow one order: the optional identifier, the header,
 * a four-byte count, then the records one after another. The sub-message flag is private and false
 * from construction, and it is the only state besides the public header and list. It governs
 * whether the identifier is written, counted and checked.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetSvcGameClientList : IMessage
    {
#region Constant Values.
        public const int nMsgID = 70033962;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<GameClient> gameClientList = new List<GameClient>();
#endregion

        public AnsGetSvcGameClientList()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetSvcGameClientList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if(this.bSubMessageFlag == false)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.header);
            // The 4 here stands for the count field, so a list of three records adds 4 plus three
            // record lengths.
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
            // The count comes before the records so that Load knows how many to read; nothing else
            // marks the end of the list.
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
                    throw new XDRException("AnsGetSvcGameClientList.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, this.header);

            // Previous contents are dropped only after the identifier check and the header load
            // succeed.
            this.gameClientList.Clear();

            for(int nListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nListCount; i++)
            {
                GameClient element = new GameClient();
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
