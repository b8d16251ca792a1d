/*
 * Encodes and decodes a reply made of an AnsHeader and a list of Profile messages. The layout is
 * an optional big-endian identifier, the header, a 4-byte big-endian count, and each profile in
 * turn. GetLength, Save and Load handle the parts in this same order, so the computed size matches
 * the bytes written and read.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetWhiteListInGame: IMessage
    {
        public const int nMsgID = 139606842;

        /// <summary>
        /// When true, the identifier is neither counted, written nor expected.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public List<RENRELIA.nomad_1_3.Profile> profileList = new List<RENRELIA.nomad_1_3.Profile>();

        public AnsGetWhiteListInGame()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetWhiteListInGame";
        }

        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag) nBodyLength += Serializer.GetIntLength(nMsgID);
            nBodyLength += Serializer.GetMessageLength(header);
            // The count field is always four bytes, even when the list is empty.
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
            // The count comes before the entries because Load needs it to know how many profiles
            // to parse.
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
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsGetWhiteListInGame.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Emptied first so the loaded list reflects only this stream.
            profileList.Clear();
            // Zero or a negative count leaves the list empty; otherwise one new Profile is created
            // and filled per pass.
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
