/*
 * Reads and writes a record of four UTF-8 strings: marketUrl, osType, deviceType and marketType.
 * Save writes them after an optional identifier and Load reads them back in the same order.
 * GetLength adds the identifier's length when the sub-message flag is off, plus the encoded length
 * of each string.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class GameClient3 : IMessage
    {
#region Constant Values.
        public const int nMsgID = 257084906;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        public string marketUrl;
        public string osType;
        public string deviceType;
        public string marketType;
#endregion

        public GameClient3()
        {
            // The flag starts false, so a newly built record writes and expects its identifier
            // until SetSubMessageFlag(true) is called.
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "GameClient3";
        }

        public override int GetLength()
        {
            int nLength = 0;

            if(this.bSubMessageFlag == false)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            // The lengths follow the field order used by Save and Load; a new field must be added
            // at the same position in all three methods.
            nLength += Serializer.GetStringLength(this.marketUrl, "utf-8");
            nLength += Serializer.GetStringLength(this.osType, "utf-8");
            nLength += Serializer.GetStringLength(this.deviceType, "utf-8");
            nLength += Serializer.GetStringLength(this.marketType, "utf-8");
            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if(this.bSubMessageFlag == false)
            {
                stream.Write(IPAddress.HostToNetworkOrder((int) nMsgID));
            }

            // Load assigns strings purely by position, so swapping two of these calls would swap
            // the fields on the other side without any error.
            Serializer.SaveString(stream, this.marketUrl, "utf-8");
            Serializer.SaveString(stream, this.osType, "utf-8");
            Serializer.SaveString(stream, this.deviceType, "utf-8");
            Serializer.SaveString(stream, this.marketType, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if(this.bSubMessageFlag == false)
            {
                int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                // A mismatch throws before any string is read, which leaves the four fields as
                // they were.
                if(nID != nMsgID)
                {
                    throw new XDRException("GameClient3.Load() - Invalid message identifier");
                }
            }

            this.marketUrl = Serializer.LoadString(stream, "utf-8");
            this.osType = Serializer.LoadString(stream, "utf-8");
            this.deviceType = Serializer.LoadString(stream, "utf-8");
            this.marketType = Serializer.LoadString(stream, "utf-8");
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
