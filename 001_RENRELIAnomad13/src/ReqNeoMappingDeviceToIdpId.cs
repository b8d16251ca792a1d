/*
 * Serializes a request that ties device identifiers to an OAuth identity. Its fields are a header,
 * service domain, game number, the machine ID, MAC and UDID strings, provider, client ID, endpoint
 * and reserved string, followed by the OAuth profile, OAuth data and bi-data messages. Save
 * defines the byte layout, GetLength counts the same fields to size it, and Load reads them back
 * in that order after an optional message-ID check. Unlike the OAuth mapping request, it carries
 * no client UUID or token.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqNeoMappingDeviceToIdpId : IMessage
    {
        /// <summary>
        /// Load accepts only this value as the first integer, which is how a stream holding this
        /// request is told apart from other message types.
        /// </summary>
        public const int nMsgID = 211826058;
        /// <summary>
        /// Kept private and changed only through SetSubMessageFlag, so GetLength, Save and Load all
        /// see the same setting for a given instance.
        /// </summary>
        private bool bSubMessageFlag;
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public int gameNo;
        public string machineID;
        public string mac;
        public string udid;
        public string oAuthProvider;
        public NeoLoginReqOAuthProfile oAuthProfile = new NeoLoginReqOAuthProfile();
        public NeoLoginReqOAuthData oAuthData = new NeoLoginReqOAuthData();
        public NeoLoginReqBiData biData = new NeoLoginReqBiData();
        public string clientID;
        public string endpoint;
        public string reserved;
        public ReqNeoMappingDeviceToIdpId()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }
        
        public override string GetName()
        {
            return "ReqNeoMappingDeviceToIdpId";
        }
        
        /// <summary>
        /// Starts with the ID length only for a top-level message. The remaining terms follow
        /// Save's order, so adding a field means adding a term here, a write in Save and a read in
        /// Load at the same position.
        /// </summary>
        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag)
            {
                nBodyLength += Serializer.GetIntLength(nMsgID);
            }
            nBodyLength += Serializer.GetMessageLength(header);
            nBodyLength += Serializer.GetStringLength(serviceDomain, "utf-8");
            // gameNo comes right after the service domain, before the device strings, matching its
            // position in Save and Load.
            nBodyLength += Serializer.GetIntLength(gameNo);
            nBodyLength += Serializer.GetStringLength(machineID, "utf-8");
            nBodyLength += Serializer.GetStringLength(mac, "utf-8");
            nBodyLength += Serializer.GetStringLength(udid, "utf-8");
            nBodyLength += Serializer.GetStringLength(oAuthProvider, "utf-8");
            nBodyLength += Serializer.GetStringLength(clientID, "utf-8");
            nBodyLength += Serializer.GetStringLength(endpoint, "utf-8");
            nBodyLength += Serializer.GetStringLength(reserved, "utf-8");
            nBodyLength += Serializer.GetMessageLength(oAuthProfile);
            nBodyLength += Serializer.GetMessageLength(oAuthData);
            nBodyLength += Serializer.GetMessageLength(biData);
            return nBodyLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                // Load undoes this with NetworkToHostOrder, so a writer and a reader on the same
                // kind of host agree on the value.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, machineID, "utf-8");
            Serializer.SaveString(stream, mac, "utf-8");
            Serializer.SaveString(stream, udid, "utf-8");
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
            Serializer.SaveString(stream, clientID, "utf-8");
            Serializer.SaveString(stream, endpoint, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
            Serializer.SaveMessage(stream, oAuthProfile);
            Serializer.SaveMessage(stream, oAuthData);
            Serializer.SaveMessage(stream, biData);
        }

        /// <summary>
        /// Throws an XDRException when the ID differs. Because Load writes straight into this
        /// object, fields already assigned before a later failure keep their new values.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageID != ReqNeoMappingDeviceToIdpId.nMsgID)
                {
                    throw new XDRException("ReqNeoMappingDeviceToIdpId.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            machineID = Serializer.LoadString(stream, "utf-8");
            mac = Serializer.LoadString(stream, "utf-8");
            udid = Serializer.LoadString(stream, "utf-8");
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
            clientID = Serializer.LoadString(stream, "utf-8");
            endpoint = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
            // The nested messages are loaded into the instances created with the object rather
            // than into new ones.
            Serializer.LoadMessage(stream, oAuthProfile);
            Serializer.LoadMessage(stream, oAuthData);
            Serializer.LoadMessage(stream, biData);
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
