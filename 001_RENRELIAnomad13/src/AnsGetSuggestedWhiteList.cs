/*
 * Encodes and decodes a reply that carries an AnsHeader and a list of Profile messages. The wire
 * order is an optional identifier, the header, a big-endian 4-byte count, and the profiles in list
 * order. Load mirrors Save and replaces the list contents, while GetLength sums the same parts so
 * a buffer can be sized before writing.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetSuggestedWhiteList: IMessage
    {
        public const int nMsgID = 147799002;

        /// <summary>
        /// Controls whether the identifier prefix is present; GetLength, Save and Load all test it
        /// the same way.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public List<RENRELIA.nomad_1_3.Profile> profileList = new List<RENRELIA.nomad_1_3.Profile>();

        public AnsGetSuggestedWhiteList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetSuggestedWhiteList";
        }

        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag) nBodyLength += Serializer.GetIntLength(nMsgID);
            nBodyLength += Serializer.GetMessageLength(header);
            // Four bytes for the count; three profiles give identifier length + header length + 4
            // + the three profile lengths.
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
            // Written in network order to match the NetworkToHostOrder read in Load.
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
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsGetSuggestedWhiteList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Cleared so a second Load on the same instance does not keep old profiles.
            profileList.Clear();
            // A count of zero or below runs the loop no times.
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
