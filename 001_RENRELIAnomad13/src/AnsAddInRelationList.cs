/*
 * Serializes a reply made of a common answer header, one signed-byte relation type and a
 * count-prefixed list of Profile records, and rebuilds it from a stream. GetLength, Save and Load
 * walk the fields in the same order: optional message ID, header, relationType, list count, then
 * each profile. Changing the order or adding a field in one of them without the others breaks the
 * wire layout. The private sub-message flag decides whether the leading ID is counted, written and
 * checked.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsAddInRelationList : XDR.IMessage
    {
        public const int nMsgID = 139315578;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public sbyte relationType = 0;
        public List<Profile> profileList = new List<Profile>();

        public AnsAddInRelationList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsAddInRelationList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetSByteLength(relationType);
            // The 4 counts the Int32 element count that Save writes before the profiles. It must
            // match that write, or the reported length drifts from the bytes produced.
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
            Serializer.SaveSByte(stream, relationType);
            stream.Write(IPAddress.HostToNetworkOrder(profileList.Count));

            foreach (IMessage _msg_item in profileList)
                Serializer.SaveMessage(stream, _msg_item);
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsAddInRelationList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            relationType = Serializer.LoadSByte(stream);
            // Clearing first lets the same object be loaded again without old profiles piling up.
            // Each element is a fresh Profile, while the header object is reused and filled in
            // place.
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
