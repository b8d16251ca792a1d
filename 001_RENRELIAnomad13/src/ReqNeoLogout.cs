/*
 * Encodes a logout request as a header, service domain, client ID, token and a trailing nested
 * bi-data message, preceded by a four-byte message ID unless the sub-message flag is set.
 * GetLength predicts the size of what Save writes, and Load reads back the same sequence after
 * checking the ID first. The three methods depend on sharing one field order.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqNeoLogout : IMessage
    {
        /// <summary>
        /// Acts as the type tag on the wire; Load rejects a stream whose first integer differs.
        /// </summary>
        public const int nMsgID = 177984666;
        private bool bSubMessageFlag;
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        /// <summary>
        /// Unlike the plain string fields, this nested message and the header are allocated up
        /// front and reused by Load, which fills them rather than assigning new objects.
        /// </summary>
        public NeoLoginReqBiData biData = new NeoLoginReqBiData();
        public string clientID;
        public string token;
        public ReqNeoLogout()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }
        
        public override string GetName()
        {
            return "ReqNeoLogout";
        }
        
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
            nBodyLength += Serializer.GetStringLength(token, "utf-8");
            // Comes after the token, matching Save, where biData is written after all the strings.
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
            Serializer.SaveString(stream, token, "utf-8");
            Serializer.SaveMessage(stream, biData);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The check happens before any body field is touched, so a wrong ID leaves the
                // header and the other fields as they were, though the four ID bytes are already
                // consumed.
                if (messageID != ReqNeoLogout.nMsgID)
                {
                    throw new XDRException("ReqNeoLogout.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            clientID = Serializer.LoadString(stream, "utf-8");
            token = Serializer.LoadString(stream, "utf-8");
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
