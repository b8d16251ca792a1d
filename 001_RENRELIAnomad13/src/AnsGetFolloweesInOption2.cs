/*
 * Encodes and decodes a reply with an AnsHeader and a list of ProfileOnline2 entries. The layout
 * is an optional identifier, the header, a big-endian 4-byte count, and then each entry in list
 * order. GetLength, Save and Load walk these parts in the same sequence, so the size reported by
 * GetLength matches the bytes Save writes and Load consumes.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetFolloweesInOption2: IMessage
    {
        public const int nMsgID = 193098026;

        /// <summary>
        /// Shared by GetLength, Save and Load; when true, all three skip the identifier.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public List<RENRELIA.nomad_1_3.ProfileOnline2> profileList = new List<RENRELIA.nomad_1_3.ProfileOnline2>();

        public AnsGetFolloweesInOption2()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetFolloweesInOption2";
        }

        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag) nBodyLength += Serializer.GetIntLength(nMsgID);
            nBodyLength += Serializer.GetMessageLength(header);
            // Four bytes for the count written by BinaryWriter.Write(int); an empty list still
            // contributes these four bytes.
            nBodyLength += 4;
            foreach (IMessage msg in profileList)
            {
                nBodyLength += Serializer.GetMessageLength(msg);
            }
            return nBodyLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // The count is converted to network order before writing, matching the
            // NetworkToHostOrder call in Load.
            stream.Write(IPAddress.HostToNetworkOrder(profileList.Count));
            foreach (IMessage msg in profileList)
            {
                Serializer.SaveMessage(stream, msg);
            }
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDRead = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsGetFolloweesInOption2.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Cleared before reading so a reused instance holds only the entries from this stream.
            profileList.Clear();
            // Zero or a negative count skips the loop, leaving an empty list; each pass adds a new
            // ProfileOnline2 filled by Serializer.LoadMessage.
            int nheader = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nheader; i++)
            {
                RENRELIA.nomad_1_3.ProfileOnline2 msg = new RENRELIA.nomad_1_3.ProfileOnline2();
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
            return bSubMessageFlag;
        }

    }
}
