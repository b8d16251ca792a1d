/*
 * Builds the binary form of a request that maps an OAuth identity. It holds a header, service
 * domain, provider name, client ID and UUID, game number, endpoint, token and reserved string,
 * plus three nested messages for the OAuth profile, OAuth data and bi-data. GetLength, Save and
 * Load all visit the scalar fields first and the three nested messages last, in profile, data,
 * bi-data order, which differs from the declaration order. A leading message ID is written,
 * counted and verified only while the sub-message flag is false.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqNeoMappingByOAuth : IMessage
    {
        /// <summary>
        /// Load reads the first integer back and compares it with this constant; a mismatch throws
        /// an XDRException before any field is loaded.
        /// </summary>
        public const int nMsgID = 36067370;
        private bool bSubMessageFlag;
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public string oAuthProvider;
        /// <summary>
        /// The three nested messages are allocated with the object, so serialization always has
        /// instances to work on. Load refills them in place, so references held elsewhere see the
        /// loaded values.
        /// </summary>
        public NeoLoginReqOAuthProfile oAuthProfile = new NeoLoginReqOAuthProfile();
        public NeoLoginReqOAuthData oAuthData = new NeoLoginReqOAuthData();
        public NeoLoginReqBiData biData = new NeoLoginReqBiData();
        public string clientID;
        public string clientUUID;
        public int gameNo;
        public string endpoint;
        public string token;
        public string reserved;
        public ReqNeoMappingByOAuth()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }
        
        public override string GetName()
        {
            return "ReqNeoMappingByOAuth";
        }
        
        /// <summary>
        /// The order of the terms does not affect the total, since addition commutes. Keeping it
        /// parallel to Save makes it easy to check that every saved field is counted exactly once.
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
            // gameNo is the only integer body field here and is sized with GetIntLength, just as
            // the message ID is.
            nBodyLength += Serializer.GetIntLength(gameNo);
            nBodyLength += Serializer.GetStringLength(endpoint, "utf-8");
            nBodyLength += Serializer.GetStringLength(token, "utf-8");
            nBodyLength += Serializer.GetStringLength(reserved, "utf-8");
            nBodyLength += Serializer.GetMessageLength(oAuthProfile);
            nBodyLength += Serializer.GetMessageLength(oAuthData);
            nBodyLength += Serializer.GetMessageLength(biData);
            return nBodyLength;
        }

        /// <summary>
        /// This order defines the layout: strings and the game number first, then oAuthProfile,
        /// oAuthData and biData. Swapping any two writes would make Load assign bytes to the wrong
        /// fields.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, oAuthProvider, "utf-8");
            Serializer.SaveString(stream, clientID, "utf-8");
            Serializer.SaveString(stream, clientUUID, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, endpoint, "utf-8");
            Serializer.SaveString(stream, token, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
            Serializer.SaveMessage(stream, oAuthProfile);
            Serializer.SaveMessage(stream, oAuthData);
            Serializer.SaveMessage(stream, biData);
        }

        /// <summary>
        /// Mirrors Save step by step. With the flag false it first consumes and checks the
        /// four-byte ID; with the flag true it starts directly at the header.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageID != ReqNeoMappingByOAuth.nMsgID)
                {
                    throw new XDRException("ReqNeoMappingByOAuth.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            oAuthProvider = Serializer.LoadString(stream, "utf-8");
            clientID = Serializer.LoadString(stream, "utf-8");
            clientUUID = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            endpoint = Serializer.LoadString(stream, "utf-8");
            token = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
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
