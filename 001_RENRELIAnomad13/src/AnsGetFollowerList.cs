/*
 * Serializes a reply made of the answer header and a count-prefixed list of Profile records, and
 * reads it back. GetLength, Save and Load share one field order: optional message ID, header,
 * Int32 profile count, then each profile. The sub-message flag decides whether the ID is counted,
 * written and checked.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetFollowerList : XDR.IMessage
    {
        public const int nMsgID = 14443370;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<Profile> profileList = new List<Profile>();

        public AnsGetFollowerList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetFollowerList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            // This 4 is the Int32 count written ahead of the profiles. For three profiles, the
            // total is the ID and header lengths plus 4 plus the three profile lengths.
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
            stream.Write(IPAddress.HostToNetworkOrder(profileList.Count));

            foreach (IMessage _msg_item in profileList)
                Serializer.SaveMessage(stream, _msg_item);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsGetFollowerList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            profileList.Clear();
            // The count is read as a signed Int32 through NetworkToHostOrder. Zero or a negative
            // value leaves profileList empty, since the loop never runs.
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
