/*
 * Encodes a login-status update carrying a header, service domain, OAuth provider, client ID and
 * UUID, token, game number, a 64-bit member number, endpoint and reserved string, plus the OAuth
 * profile, OAuth data and bi-data messages. memberNo goes through the Long variants of the
 * Serializer calls in GetLength, Save and Load alike. Those three methods share one field order
 * with the nested messages last. An optional four-byte ID in front is controlled by the
 * sub-message flag.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqNeoUpdateLoginStatus : IMessage
    {
        /// <summary>
        /// Written ahead of the body when the flag is false; Load throws an XDRException naming
        /// this class if the incoming value differs.
        /// </summary>
        public const int nMsgID = 114063850;
        private bool bSubMessageFlag;
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public string oAuthProvider;
        public NeoLoginReqOAuthProfile oAuthProfile = new NeoLoginReqOAuthProfile();
        public NeoLoginReqOAuthData oAuthData = new NeoLoginReqOAuthData();
        public NeoLoginReqBiData biData = new NeoLoginReqBiData();
        public string clientID;
        public string clientUUID;
        public string token;
        public int gameNo;
        /// <summary>
        /// memberNo is 64 bits wide. Sizing, writing and reading it must all use the Long
        /// serializer calls; switching any one of them to the Int variant would shift every later
        /// field.
        /// </summary>
        public long memberNo;
        public string endpoint;
        public string reserved;
        public ReqNeoUpdateLoginStatus()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }
        
        public override string GetName()
        {
            return "ReqNeoUpdateLoginStatus";
        }
        
        /// <summary>
        /// Must count exactly the fields Save writes, including the long memberNo and the three
        /// nested messages, or any buffer sized from this value will not match the output.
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
            nBodyLength += Serializer.GetStringLength(oAuthProvider, "utf-8");
            nBodyLength += Serializer.GetStringLength(clientID, "utf-8");
            nBodyLength += Serializer.GetStringLength(clientUUID, "utf-8");
            nBodyLength += Serializer.GetStringLength(token, "utf-8");
            nBodyLength += Serializer.GetIntLength(gameNo);
            // memberNo sits between gameNo and endpoint here, as it does in Save and Load.
            nBodyLength += Serializer.GetLongLength(memberNo);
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
                // Skipped when the flag is true, so the output then begins directly with the
                // header.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
            Serializer.SaveString(stream, clientID, "utf-8");
            Serializer.SaveString(stream, clientUUID, "utf-8");
            Serializer.SaveString(stream, token, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            // Written right after gameNo; Load reads it back with LoadLong at the same position.
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveString(stream, endpoint, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
            Serializer.SaveMessage(stream, oAuthProfile);
            Serializer.SaveMessage(stream, oAuthData);
            Serializer.SaveMessage(stream, biData);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The ID is read in network order and converted back before the comparison,
                // matching the conversion done in Save.
                if (messageID != ReqNeoUpdateLoginStatus.nMsgID)
                {
                    throw new XDRException("ReqNeoUpdateLoginStatus.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
            clientID = Serializer.LoadString(stream, "utf-8");
            clientUUID = Serializer.LoadString(stream, "utf-8");
            token = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            memberNo = Serializer.LoadLong(stream);
            endpoint = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
            Serializer.LoadMessage(stream, oAuthProfile);
            Serializer.LoadMessage(stream, oAuthData);
            Serializer.LoadMessage(stream, biData);
        }
        
        /// <summary>
        /// Changes the shape of the next GetLength, Save or Load on this instance, so it must be
        /// set before any of them runs.
        /// </summary>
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
