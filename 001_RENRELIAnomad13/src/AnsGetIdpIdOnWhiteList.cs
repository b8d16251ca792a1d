/*
 * Encodes and decodes a reply that holds an AnsHeader, a list of Profile messages and a list of
 * UTF-8 strings. The layout is an optional identifier, the header, a 4-byte big-endian profile
 * count with the profiles, and then a 4-byte big-endian string count with the strings. Each list
 * carries its own count, so either can be empty on its own. Load walks the same sequence as Save,
 * and GetLength sums the same parts, so the three stay aligned only while the order is changed in
 * all of them together.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetIdpIdOnWhiteList: IMessage
    {
        public const int nMsgID = 179383994;

        /// <summary>
        /// When true, the identifier is omitted from the length, the output and the input alike.
        /// </summary>
        private bool bSubMessageFlag;

        public AnsHeader header = new AnsHeader();
        public List<RENRELIA.nomad_1_3.Profile> profileList = new List<RENRELIA.nomad_1_3.Profile>();
        public List<string> idpIdList = new List<string>();

        public AnsGetIdpIdOnWhiteList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "AnsGetIdpIdOnWhiteList";
        }

        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag) nBodyLength += Serializer.GetIntLength(nMsgID);
            nBodyLength += Serializer.GetMessageLength(header);
            // First fixed four bytes: the profile count.
            nBodyLength += 4;
            foreach (IMessage msg in profileList)
            {
                nBodyLength += Serializer.GetMessageLength(msg);
            }
            // Second fixed four bytes: the string count; with no profiles and no strings the body
            // is identifier length + header length + 8.
            nBodyLength += 4;
            foreach (string str in idpIdList)
            {
                nBodyLength += Serializer.GetStringLength(str, "utf-8");
            }
            return nBodyLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            stream.Write(IPAddress.HostToNetworkOrder(profileList.Count));
            foreach (IMessage msg in profileList)
            {
                Serializer.SaveMessage(stream, msg);
            }
            // The strings follow every profile, so the reader cannot reach them until it has
            // parsed every profile before them.
            stream.Write(IPAddress.HostToNetworkOrder(idpIdList.Count));
            foreach (string str in idpIdList)
            {
                // The encoding name passed here must match the one used in GetLength and Load, or
                // the sizes and decoded text will disagree.
                Serializer.SaveString(stream, str, "utf-8");
            }
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDRead = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDRead != nMsgID) throw new XDRException("AnsGetIdpIdOnWhiteList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Both lists are cleared before filling, so repeated loads do not accumulate entries.
            profileList.Clear();
            // The profile count is read first; zero or a negative value yields no profiles.
            int nheader = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nheader; i++)
            {
                RENRELIA.nomad_1_3.Profile msg = new RENRELIA.nomad_1_3.Profile();
                Serializer.LoadMessage(stream, msg);
                profileList.Add(msg);
            }
            idpIdList.Clear();
            // The second count is read only after all profiles are consumed; zero or a negative
            // value yields no strings.
            int nidpIdList = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int i = 0; i < nidpIdList; i++)
            {
                string str = Serializer.LoadString(stream, "utf-8");
                idpIdList.Add(str);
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
