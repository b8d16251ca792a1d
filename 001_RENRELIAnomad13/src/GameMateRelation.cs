/*
 * Encodes and decodes a record that pairs the Profile in opponentProfile with relationCode,
 * socialPoint, extraData and regDate. After an optional big-endian identifier, the fields go out
 * in a fixed order: the profile, then a UTF-8 string, an int, another UTF-8 string and a long.
 * Load reads the same sequence back, and GetLength totals each field's size in that order.
 */
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class GameMateRelation: IMessage
    {
        public const int nMsgID = 186192698;

        /// <summary>
        /// When true, the identifier is left out of GetLength, Save and Load alike.
        /// </summary>
        private bool bSubMessageFlag;

        /// <summary>
        /// Created up front because Load passes this existing instance to Serializer.LoadMessage
        /// rather than assigning a new one.
        /// </summary>
        public Profile opponentProfile = new Profile();
        /// <summary>
        /// relationCode and extraData stay null until assigned or loaded.
        /// </summary>
        public string relationCode;
        public int socialPoint;
        public string extraData;
        public long regDate;

        public GameMateRelation()
        {
            bSubMessageFlag = false;
        }

        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "GameMateRelation";
        }

        public override int GetLength()
        {
            int nBodyLength = 0;
            if (!bSubMessageFlag) nBodyLength += Serializer.GetIntLength(nMsgID);
            nBodyLength += Serializer.GetMessageLength(opponentProfile);
            nBodyLength += Serializer.GetStringLength(relationCode, "utf-8");
            nBodyLength += Serializer.GetIntLength(socialPoint);
            nBodyLength += Serializer.GetStringLength(extraData, "utf-8");
            nBodyLength += Serializer.GetLongLength(regDate);
            return nBodyLength;
        }

        /// <summary>
        /// The field order must stay the same as in Load and GetLength; moving any field shifts
        /// every field after it and corrupts the rest of the read.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, opponentProfile);
            Serializer.SaveString(stream, relationCode, "utf-8");
            Serializer.SaveInt(stream, socialPoint);
            Serializer.SaveString(stream, extraData, "utf-8");
            Serializer.SaveLong(stream, regDate);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int nMsgIDRead = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (nMsgIDRead != nMsgID) throw new XDRException("GameMateRelation.Load() - Invalid message identifier");
            }
            // Nested profile first, then the scalar fields in the order Save wrote them.
            Serializer.LoadMessage(stream, opponentProfile);
            relationCode = Serializer.LoadString(stream, "utf-8");
            socialPoint = Serializer.LoadInt(stream);
            extraData = Serializer.LoadString(stream, "utf-8");
            regDate = Serializer.LoadLong(stream);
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
