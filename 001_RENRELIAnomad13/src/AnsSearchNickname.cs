/*
 * Encodes and decodes a reply with an AnsHeader and a list of Profile messages. On the wire the
 * order is an optional identifier, the header, a 4-byte big-endian count, and then the profiles in
 * list order. Load mirrors Save exactly and rebuilds the list, and GetLength totals the same parts
 * so a buffer can be sized before Save.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsSearchNickname: IMessage
    {
        public const int nMsgID = 46711098;

        /// <summary>
        /// Shared by GetLength, Save and Load; when true, none of them touches the identifier.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public List<RENRELIA.nomad_1_3.Profile> profileList = new List<RENRELIA.nomad_1_3.Profile>();

        public AnsSearchNickname()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsSearchNickname";
        }

        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag) nBodyLength += Serializer.GetIntLength(nMsgID);
            nBodyLength += Serializer.GetMessageLength(header);
            // Fixed four bytes for the count; two profiles give identifier length + header length
            // + 4 + both profile lengths.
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
            // Network byte order here pairs with NetworkToHostOrder in Load.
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
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsSearchNickname.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Cleared so a reused instance does not append to earlier results.
            profileList.Clear();
            // The loop does not run for a count of zero or below.
            int nheader = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nheader; i++)
            {
                RENRELIA.nomad_1_3.Profile msg = new RENRELIA.nomad_1_3.Profile();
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
