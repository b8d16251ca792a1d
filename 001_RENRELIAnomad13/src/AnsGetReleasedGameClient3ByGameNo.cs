/*
 * Reads and writes a reply made of an answer header followed by a counted list of GameClient3
 * records, each of which holds four strings. Save writes, Load reads and GetLength sizes the same
 * sequence, so adding a field means changing all three methods at the same position. The leading
 * identifier is present only while the sub-message flag is false, which is the default set by the
 * constructor.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetReleasedGameClient3ByGameNo : IMessage
    {
#region Constant Values.
        public const int nMsgID = 257711338;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<GameClient3> gameClientList = new List<GameClient3>();
#endregion

        public AnsGetReleasedGameClient3ByGameNo()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetReleasedGameClient3ByGameNo";
        }

        public override int GetLength()
        {
            int nLength = 0;

            // Example: a top-level reply with two records totals the identifier's int length, the
            // header length, 4 and both records' lengths; setting the sub-message flag drops only
            // the identifier term.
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
            // The count is written with the same byte-order conversion as the identifier, so
            // Load's NetworkToHostOrder recovers it.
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
                    // This is reached when the first int read, after byte-order conversion,
                    // differs from nMsgID; nothing past the identifier has been read yet, and the
                    // list still holds its previous contents.
                    throw new XDRException("AnsGetReleasedGameClient3ByGameNo.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, this.header);

            this.gameClientList.Clear();

            for(int nListCount = IPAddress.NetworkToHostOrder(stream.ReadInt32()), i = 0; i < nListCount; i++)
            {
                GameClient3 element = new GameClient3();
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
