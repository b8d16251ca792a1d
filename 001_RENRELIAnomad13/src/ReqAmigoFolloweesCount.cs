/*
 * Writes and reads a request made of a header followed by four UTF-8 strings: serviceDomain,
 * oauthProvider, gameNo and memberNo. GetLength, Save and Load list these fields in the same
 * order, so any change must be made in all three. When the sub-message flag is false, the message
 * identifier leads the bytes as a big-endian Int32, and Load refuses bytes whose identifier
 * differs.
 */
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqAmigoFolloweesCount : IMessage
    {
        public const int nMsgID = 31725562;
    
        private bool bSubMessageFlag;
        public ReqHeader header = new ReqHeader();
        public string serviceDomain;
        public string oauthProvider;
        public string gameNo;
        public string memberNo;

        public ReqAmigoFolloweesCount()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqAmigoFolloweesCount"; }

        public override int GetLength()
        {
            int nLength = 0;
            // The identifier is added only for a top-level message, mirroring the conditional
            // write in Save.
            if (!bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }
            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetStringLength(serviceDomain, "utf-8");
            nLength += Serializer.GetStringLength(oauthProvider, "utf-8");
            nLength += Serializer.GetStringLength(gameNo, "utf-8");
            nLength += Serializer.GetStringLength(memberNo, "utf-8");
            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag)
            {
                // HostToNetworkOrder makes the identifier big-endian, so NetworkToHostOrder in
                // Load recovers the same value on any host.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, serviceDomain, "utf-8");
            Serializer.SaveString(stream, oauthProvider, "utf-8");
            Serializer.SaveString(stream, gameNo, "utf-8");
            Serializer.SaveString(stream, memberNo, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // This throws before the header is read, so a wrong message type changes no field.
                if (msgid != nMsgID)
                {
                    throw new XDRException("ReqAmigoFolloweesCount.Load() - Invalid message identifier");
                }
            }
            Serializer.LoadMessage(stream, header);
            serviceDomain = Serializer.LoadString(stream, "utf-8");
            oauthProvider = Serializer.LoadString(stream, "utf-8");
            gameNo = Serializer.LoadString(stream, "utf-8");
            memberNo = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Both sides must hold the same flag value, or Load reads the identifier from the wrong
        /// bytes.
        /// </summary>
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
