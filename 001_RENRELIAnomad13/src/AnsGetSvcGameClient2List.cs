/*
 * Reads and writes a reply made of an answer header and a counted list of GameClient2 records.
 * Save writes the identifier unless the sub-message flag is set, then the header, the count and
 * each record. Load checks the identifier, reads the header, clears the list and refills it from
 * the count. GetLength sums the same parts, so it must be kept in step with Save.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetSvcGameClient2List : IMessage
    {
#region Constant Values.
        public const int nMsgID = 242486394;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<GameClient2> gameClientList = new List<GameClient2>();
#endregion

        public AnsGetSvcGameClient2List()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetSvcGameClient2List";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if(this.bSubMessageFlag == false)
            {
                // The identifier is counted only when the flag is off, because Save writes it only
                // then; a mismatch here would make the reported length differ from the bytes
                // written.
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

                // If the sender set the sub-message flag and the receiver did not, the header's
                // leading bytes are read as the identifier and compared here.
                if(nID != nMsgID)
                {
                    throw new XDRException("AnsGetSvcGameClient2List.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, this.header);

            this.gameClientList.Clear();

            // The count is read once, in the loop's initializer, and each of the nListCount
            // iterations builds and loads one new GameClient2.
            for(int nListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nListCount; i++)
            {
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
