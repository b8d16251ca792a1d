/*
 * Serializes a guest login request: header, service domain, client ID and UUID, token, game
 * number, endpoint, a reserved string and a nested bi-data message, with an optional leading
 * message ID. GetLength, Save and Load must list the fields in one identical order. Here biData
 * goes last even though it is declared second, so the declaration order says nothing about the
 * wire layout. Nested messages are created along with the object, and Load fills them in place
 * rather than replacing them.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqNeoGuestLogin : IMessage
    {
        /// <summary>
        /// Compared with the first integer Load reads; any other value makes Load throw an
        /// XDRException naming this class.
        /// </summary>
        public const int nMsgID = 81057546;
        private bool bSubMessageFlag;
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        /// <summary>
        /// Built at construction, so Save and GetLength have an object to pass even if the caller
        /// never sets this field; Load writes into this same instance.
        /// </summary>
        public NeoLoginReqBiData biData = new NeoLoginReqBiData();
        public string clientID;
        public string clientUUID;
        public string token;
        public int gameNo;
        public string endpoint;
        public string reserved;
        public ReqNeoGuestLogin()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }
        
        public override string GetName()
        {
            return "ReqNeoGuestLogin";
        }
        
        /// <summary>
        /// A change to Save's field order or types needs the same change here, because the total
        /// only means something when it counts exactly what Save emits.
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
            nBodyLength += Serializer.GetStringLength(clientID, "utf-8");
            nBodyLength += Serializer.GetStringLength(clientUUID, "utf-8");
            nBodyLength += Serializer.GetStringLength(token, "utf-8");
            nBodyLength += Serializer.GetIntLength(gameNo);
            nBodyLength += Serializer.GetStringLength(endpoint, "utf-8");
            nBodyLength += Serializer.GetStringLength(reserved, "utf-8");
            // Counted last to mirror Save and Load, where the nested bi-data message follows every
            // plain field.
            nBodyLength += Serializer.GetMessageLength(biData);
            return nBodyLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, clientID, "utf-8");
            Serializer.SaveString(stream, clientUUID, "utf-8");
            Serializer.SaveString(stream, token, "utf-8");
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, endpoint, "utf-8");
            Serializer.SaveString(stream, reserved, "utf-8");
            Serializer.SaveMessage(stream, biData);
        }

        /// <summary>
        /// Reads the fields strictly in Save's order. A stream written by another message type
        /// fails the ID check, and one written with a different flag setting misreads every field
        /// that follows.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageID != ReqNeoGuestLogin.nMsgID)
                {
                    throw new XDRException("ReqNeoGuestLogin.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            clientID = Serializer.LoadString(stream, "utf-8");
            clientUUID = Serializer.LoadString(stream, "utf-8");
            token = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadInt(stream);
            endpoint = Serializer.LoadString(stream, "utf-8");
            reserved = Serializer.LoadString(stream, "utf-8");
            Serializer.LoadMessage(stream, biData);
        }
        
        /// <summary>
        /// Must be set the same way on the writing and reading sides. If they differ, the reader
        /// either takes four ID bytes as body data or expects an ID that was never written.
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
