/*
 * Serializes a reply made of the answer header and a count-prefixed list of Profile records, and
 * reads it back from a stream. The layout is optional message ID, header, Int32 count, then each
 * profile. GetLength, Save and Load walk it in that same order, with GetLength adding a part for
 * each part Save writes.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetRelationList : XDR.IMessage
    {
        public const int nMsgID = 52211258;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<Profile> profileList = new List<Profile>();

        public AnsGetRelationList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetRelationList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            nLength += 4;
            foreach (IMessage _msg_item in profileList)
            nLength += Serializer.GetMessageLength(_msg_item);

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // The count is written through HostToNetworkOrder, matching the NetworkToHostOrder
            // read in Load.
            stream.Write(IPAddress.HostToNetworkOrder(profileList.Count));

            foreach (IMessage _msg_item in profileList)
                Serializer.SaveMessage(stream, _msg_item);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A mismatched ID throws XDRException before the header or list is touched, so the
                // object keeps its previous contents.
                if (_msgid != nMsgID) throw new XDRException("AnsGetRelationList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            profileList.Clear();
            // Zero or a negative count leaves profileList empty.
            int __count =  IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < __count; i++)
			{
				Profile msg = new Profile();
				Serializer.LoadMessage(stream, msg);
				profileList.Add(msg);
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
