/*
 * Serializes an account withdrawal request made of a header, service domain, client ID, client
 * UUID and token, with no nested messages besides the header. GetLength, Save and Load each handle
 * the optional message ID first and then the same five fields in one order.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqNeoWithdrawAccount : IMessage
    {
        /// <summary>
        /// Serves as the type tag: Save writes it, and Load throws an XDRException when the first
        /// integer read is different.
        /// </summary>
        public const int nMsgID = 49012858;
        /// <summary>
        /// When true, no ID is written, counted or checked, so the bytes start with the header.
        /// </summary>
        private bool bSubMessageFlag;
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public string clientID;
        public string clientUUID;
        public string token;
        public ReqNeoWithdrawAccount()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }
        
        public override string GetName()
        {
            return "ReqNeoWithdrawAccount";
        }
        
        /// <summary>
        /// The total is the optional ID plus the header and four strings, listed in the same order
        /// that Save writes them.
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
            return nBodyLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }
            // The header is written before the strings; Load reads it back into the existing
            // header object.
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, clientID, "utf-8");
            Serializer.SaveString(stream, clientUUID, "utf-8");
            Serializer.SaveString(stream, token, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // A mismatch stops Load before the header is read, so none of the fields change.
                if (messageID != ReqNeoWithdrawAccount.nMsgID)
                {
                    throw new XDRException("ReqNeoWithdrawAccount.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            clientID = Serializer.LoadString(stream, "utf-8");
            clientUUID = Serializer.LoadString(stream, "utf-8");
            token = Serializer.LoadString(stream, "utf-8");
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
