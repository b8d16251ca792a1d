/*
 * Serializes a reply that pairs the answer header with three count-prefixed collections: a list of
 * 64-bit member numbers, and two maps from member number to signed-byte relation type, one forward
 * and one backward. GetLength, Save and Load visit the sections in the same order: optional ID,
 * header, list, forward map, backward map, each collection preceded by its Int32 count. Nothing in
 * the code ties map keys to list entries, so the three collections may hold different sizes and
 * different members.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetBothRelationList : XDR.IMessage
    {
        public const int nMsgID = 213339370;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public List<System.Int64> targetMemberNoList = new List<System.Int64>();
        public Dictionary<System.Int64, sbyte> forwardRelationTypeMap = new Dictionary<System.Int64, sbyte>();
        public Dictionary<System.Int64, sbyte> backwardRelationTypeMap = new Dictionary<System.Int64, sbyte>();

        public AnsGetBothRelationList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetBothRelationList";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);
            nLength += Serializer.GetMessageLength(header);
            // Each of the three 4s counts one Int32 element count written by Save. With two
            // targets and two empty maps, the length is the ID and header lengths plus 4, two long
            // lengths, 4 and 4.
            nLength += 4;

            foreach (System.Int64 _msg_item in targetMemberNoList)
            nLength += Serializer.GetLongLength(_msg_item);
            nLength += 4;
            foreach (KeyValuePair<System.Int64, sbyte> kvp in forwardRelationTypeMap)
            {
                nLength += Serializer.GetLongLength(kvp.Key);
                nLength += Serializer.GetSByteLength(kvp.Value);
            }
            nLength += 4;
            foreach (KeyValuePair<System.Int64, sbyte> kvp in backwardRelationTypeMap)
            {
                nLength += Serializer.GetLongLength(kvp.Key);
                nLength += Serializer.GetSByteLength(kvp.Value);
            }

            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            stream.Write(IPAddress.HostToNetworkOrder(targetMemberNoList.Count));

            foreach (System.Int64 _msg_item in targetMemberNoList)
                Serializer.SaveLong(stream, _msg_item);
            stream.Write(IPAddress.HostToNetworkOrder(forwardRelationTypeMap.Count));
            // Map entries go out in the dictionary's enumeration order, key then value. The order
            // of pairs in the stream is therefore not fixed by insertion order and should not be
            // relied on.
            foreach (KeyValuePair<System.Int64, sbyte> kvp in forwardRelationTypeMap)
            {
                Serializer.SaveLong(stream, kvp.Key);
                Serializer.SaveSByte(stream, kvp.Value);
            }
            stream.Write(IPAddress.HostToNetworkOrder(backwardRelationTypeMap.Count));
            foreach (KeyValuePair<System.Int64, sbyte> kvp in backwardRelationTypeMap)
            {
                Serializer.SaveLong(stream, kvp.Key);
                Serializer.SaveSByte(stream, kvp.Value);
            }
        }

        public override void Load(BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int _msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (_msgid != nMsgID) throw new XDRException("AnsGetBothRelationList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            targetMemberNoList.Clear();
            int __count =  IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < __count; i++)
			{
				System.Int64 key = Serializer.LoadLong(stream);
                targetMemberNoList.Add(key);
			}
            forwardRelationTypeMap.Clear();
            // __count is reused for each section and read right before that section's entries. A
            // wrong count in one section makes every following section read from the wrong offset.
            __count = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < __count; i++)
            {
                System.Int64 key = Serializer.LoadLong(stream);
                sbyte value = Serializer.LoadSByte(stream);
                // Dictionary.Add throws ArgumentException on a repeated key. A map in the stream
                // that holds the same member number twice aborts Load, leaving the list and the
                // earlier pairs already filled.
                forwardRelationTypeMap.Add(key, value);
            }
            backwardRelationTypeMap.Clear();
            __count = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < __count; i++)
            {
                System.Int64 key = Serializer.LoadLong(stream);
                sbyte value = Serializer.LoadSByte(stream);
                backwardRelationTypeMap.Add(key, value);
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
