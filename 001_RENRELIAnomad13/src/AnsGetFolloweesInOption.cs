/*
 * Encodes and decodes a reply that carries an AnsHeader and a list of ProfileOnline entries. On
 * the wire the order is: optional identifier, header, a 4-byte big-endian element count, then each
 * entry serialized by Serializer.SaveMessage. Load mirrors Save step for step and rebuilds the
 * list from scratch. GetLength adds the same pieces, so it stays in step with Save as long as the
 * order is not changed in one place only.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetFolloweesInOption: IMessage
    {
        public const int nMsgID = 267286522;

        /// <summary>
        /// When true, the identifier is neither counted, written nor read; sender and receiver must
        /// agree.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public List<RENRELIA.nomad_1_3.ProfileOnline> profileList = new List<RENRELIA.nomad_1_3.ProfileOnline>();

        public AnsGetFolloweesInOption()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetFolloweesInOption";
        }

        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag) nBodyLength += Serializer.GetIntLength(nMsgID);
            nBodyLength += Serializer.GetMessageLength(header);
            // The count is always four bytes because BinaryWriter.Write(int) emits four; for two
            // profiles the total is identifier length + header length + 4 + both profile lengths.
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
            // The count must precede the entries, since Load reads it first to know how many to
            // parse.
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
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsGetFolloweesInOption.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Clearing first lets one instance be loaded again without old entries surviving.
            profileList.Clear();
            // The count arrives big-endian; zero or a negative value runs no iterations and leaves
            // the list empty.
            int nheader = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nheader; i++)
            {
                RENRELIA.nomad_1_3.ProfileOnline msg = new RENRELIA.nomad_1_3.ProfileOnline();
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
