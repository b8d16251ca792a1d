/*
 * Converts a reply holding the answer header and a list of Profile records to and from a binary
 * stream. The list travels as an Int32 element count followed by each profile in list order, and
 * Load rebuilds it in that same order, so positions survive a round trip. GetLength must stay in
 * step with Save for the ID, header, count and profiles.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetMutualFollowers : XDR.IMessage
    {
        public const int nMsgID = 247099114;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<Profile> profileList = new List<Profile>();

        public AnsGetMutualFollowers()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetMutualFollowers";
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
            // The count is taken from profileList at write time. Changing the list between
            // GetLength and Save makes the precomputed length wrong.
            stream.Write(IPAddress.HostToNetworkOrder(profileList.Count));

            foreach (IMessage _msg_item in profileList)
                Serializer.SaveMessage(stream, _msg_item);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsGetMutualFollowers.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Clearing first keeps a second Load on the same object from appending to the profiles
            // of the first one. Each profile read is a new Profile instance.
            profileList.Clear();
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
