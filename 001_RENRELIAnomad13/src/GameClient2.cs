/*
 * Reads and writes one game client record: a nested GameInfo, an int osNo and five strings encoded
 * as UTF-8. Save, Load and GetLength process the fields in one fixed order, and each field's place
 * in that order is its place on the wire, so reordering the fields in any one method breaks the
 * others. The class is itself an IMessage, which lets the replies that hold lists or maps of it
 * size, write and read it through Serializer like any other message.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR.Translator;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
    public sealed class GameClient2 : IMessage
    {
#region Constant Values.
        public const int nMsgID = 104442938;
#endregion

#region Defined Variables.
        private bool bSubMessageFlag;
        /// <summary>
        /// This field starts as an empty GameInfo so that Save and GetLength can reach it; Load
        /// fills this same object rather than replacing it.
        /// </summary>
        public GameInfo info = new GameInfo();
        public int osNo;
        public string bundleId;
        public string customUrl;
        public string statusCode;
        public string marketUrl;
        public string reserved;
#endregion

        public GameClient2()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "GameClient2";
        }

        public override int GetLength()
        {
            int nLength = 0;

            // With the sub-message flag set, the record's bytes start directly with the nested
            // GameInfo.
            if(this.bSubMessageFlag == false)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(this.info);
            nLength += Serializer.GetIntLength(this.osNo);
            // Each string is sized with the same UTF-8 encoding that Save uses, so the counted
            // bytes match what SaveString writes.
            nLength += Serializer.GetStringLength(this.bundleId, "utf-8");
            nLength += Serializer.GetStringLength(this.customUrl, "utf-8");
            nLength += Serializer.GetStringLength(this.statusCode, "utf-8");
            nLength += Serializer.GetStringLength(this.marketUrl, "utf-8");
            nLength += Serializer.GetStringLength(this.reserved, "utf-8");
            return nLength;
        }

        public override void Save(BinaryWriter stream)
        {
            if(this.bSubMessageFlag == false)
            {
                stream.Write(IPAddress.HostToNetworkOrder((int) nMsgID));
            }

            Serializer.SaveMessage(stream, this.info);
            Serializer.SaveInt(stream, this.osNo);
            Serializer.SaveString(stream, this.bundleId, "utf-8");
            Serializer.SaveString(stream, this.customUrl, "utf-8");
            Serializer.SaveString(stream, this.statusCode, "utf-8");
            Serializer.SaveString(stream, this.marketUrl, "utf-8");
            Serializer.SaveString(stream, this.reserved, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if(this.bSubMessageFlag == false)
            {
                int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if(nID != nMsgID)
                {
                    throw new XDRException("GameClient2.Load() - Invalid message identifier");
                }
            }

            // The nested GameInfo is read first because Save writes it first, ahead of osNo and
            // the strings.
            Serializer.LoadMessage(stream, this.info);
            this.osNo = Serializer.LoadInt(stream);
            this.bundleId = Serializer.LoadString(stream, "utf-8");
            this.customUrl = Serializer.LoadString(stream, "utf-8");
            this.statusCode = Serializer.LoadString(stream, "utf-8");
            this.marketUrl = Serializer.LoadString(stream, "utf-8");
            this.reserved = Serializer.LoadString(stream, "utf-8");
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
