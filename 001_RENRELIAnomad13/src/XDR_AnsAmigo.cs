/*
 * These classes are reply messages for block lists, social points, extra data and follower counts,
 * and each one implements IMessage so that it can measure, write and read itself on a binary
 * stream. Each class has a fixed numeric identifier, an AnsHeader, its payload fields, and a
 * trailing returnMessage string. GetLength adds up the field sizes in the same order that Save
 * writes them and Load reads them, so the three methods must change together. The sub-message flag
 * decides whether the 4-byte identifier is counted, written and checked. Lists are sent as a
 * 32-bit count followed by their items.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    // ===	AnsAmigoBlockMateCount	===
    public sealed class AnsAmigoBlockMateCount : IMessage
    {
        /// <summary>
        /// Save writes this identifier ahead of the fields when the message stands alone, and Load
        /// compares the first four bytes against it.
        /// </summary>
        public const int nMsgID = 140329338;
        /// <summary>
        /// When true, the object is treated as embedded in another message: GetLength, Save and
        /// Load all skip the leading identifier. The reading side must use the same setting as the
        /// writing side.
        /// </summary>
        private bool bSubMessageFlag;
        /// <summary>
        /// Created at construction, so GetLength and Save can run on a new object. Load never
        /// reassigns this field; it passes the existing instance to Serializer.LoadMessage.
        /// </summary>
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Goes through the long helpers of Serializer, sitting between the header and
        /// returnMessage on the wire.
        /// </summary>
        public long count;
        /// <summary>
        /// In every class in this file, this string is the last field written and the last field
        /// read.
        /// </summary>
        public string returnMessage;

        /// <summary>
        /// New objects start in standalone mode, so the identifier is included until
        /// SetSubMessageFlag(true) is called.
        /// </summary>
        public AnsAmigoBlockMateCount()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        /// <summary>
        /// Returns the same text that the Load error message uses to name the class.
        /// </summary>
        public override string GetName()
        {
            return "AnsAmigoBlockMateCount";
        }
        /// <summary>
        /// The sum follows the Save order: optional identifier, header, count, then returnMessage.
        /// With the flag true, only the last three terms remain.
        /// </summary>
        public override int  GetLength()
        {
            int length = 0;
            // The identifier only counts toward the length in standalone mode, which matches the
            // condition in Save.
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetLongLength(count);
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            // HostToNetworkOrder reverses the bytes on a little-endian host, so the identifier
            // goes out in big-endian order even though BinaryWriter writes integers little-endian.
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, count);
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        /// <summary>
        /// Fields are read in exactly the order Save writes them. If the stream ends partway
        /// through, the fields read before that point keep their new values.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // The converse of the Save step: four raw bytes are read and converted back to
                // host order before the comparison.
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The throw happens after the identifier bytes have been consumed and before any
                // field is touched, so header, count and returnMessage keep their old values.
                if (messageId != nMsgID) throw new XDRException("AnsAmigoBlockMateCount.Load() - Invalid message identifier");
            }
            // The header comes first in every layout here, before any payload field.
            Serializer.LoadMessage(stream, header);
            count = Serializer.LoadLong(stream);
            returnMessage = Serializer.LoadString(stream, "utf-8");
        }
        /// <summary>
        /// Takes effect only on later calls to GetLength, Save and Load, so set it before measuring
        /// or serializing.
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
    // ===	AnsAmigoBlockMateList	===
    public sealed class AnsAmigoBlockMateList : IMessage
    {
        /// <summary>
        /// Unlike the scalar replies, this class carries a variable-length list, so its size
        /// depends on the content.
        /// </summary>
        public const int nMsgID = 192426826;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Starts as an empty list, so Save on a new object writes a count of zero and no items.
        /// </summary>
        public List<string> opponents = new List<string>();
        public string returnMessage;

        public AnsAmigoBlockMateList()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoBlockMateList";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            // The count prefix costs a fixed 4 bytes whatever the number of items. For example,
            // with two opponents "a" and "bc" and the flag false, the total is the identifier
            // length, plus the header length, plus 4, plus the lengths of "a" and "bc", plus the
            // returnMessage length.
            length += 4; // for array length
            // Each string is measured separately because every item is written as its own encoded
            // string.
            foreach (string item in opponents)
            {
                length += Serializer.GetStringLength(item, "utf-8");
            }
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // array
            stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
            foreach (string item in opponents)
            {
                Serializer.SaveString(stream, item, "utf-8");
            }
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoBlockMateList.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Clearing first means loading into a reused object replaces the previous entries
            // instead of adding to them.
            opponents.Clear();
            // The loop runs only for a positive count, so a zero or negative value reads no items
            // and moves straight on to returnMessage.
            int opponentsLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int opponentsIter = 0; opponentsIter < opponentsLength; opponentsIter++)
            {
                // Items are appended in stream order, so the list order matches the sender's
                // order.
                string opponentsItem=Serializer.LoadString(stream, "utf-8");
                opponents.Add(opponentsItem);
            }
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoCancelBlock	===
    public sealed class AnsAmigoCancelBlock : IMessage
    {
        public const int nMsgID = 60699018;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Each entry is a RelationResult, which this class measures, writes and reads through the
        /// IMessage interface.
        /// </summary>
        public List<RelationResult> opponentsList = new List<RelationResult>();
        public string returnMessage;

        public AnsAmigoCancelBlock()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoCancelBlock";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            length += 4; // for array length
            // Each element's size comes from Serializer.GetMessageLength, and the elements are
            // visited in the same order that Save writes them.
            foreach (IMessage item in opponentsList)
            {
                length += Serializer.GetMessageLength(item);
            }
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // array
            stream.Write(IPAddress.HostToNetworkOrder(opponentsList.Count));
            foreach (IMessage item in opponentsList)
            {
                // Each element is written with the same helper used for the header, one after
                // another after the count.
                Serializer.SaveMessage(stream, item);
            }
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoCancelBlock.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Emptied before reading, so a second Load into the same object does not keep entries
            // from the first.
            opponentsList.Clear();
            // A 32-bit big-endian count, read and converted the same way as the identifier.
            int opponentsListLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (int opponentsListIter = 0; opponentsListIter < opponentsListLength; opponentsListIter++)
            {
                // A new RelationResult is created for each entry, so no two list elements share
                // one object.
                RelationResult opponentsListItem = new RelationResult();
                Serializer.LoadMessage(stream, opponentsListItem);
                opponentsList.Add(opponentsListItem);
            }
            // Read only after all entries, because Save writes the string after the list.
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoSetSocialPoint	===
    public sealed class AnsAmigoSetSocialPoint : IMessage
    {
        /// <summary>
        /// This layout is the smallest in the file: only the header and returnMessage follow the
        /// optional identifier.
        /// </summary>
        public const int nMsgID = 115398234;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public string returnMessage;

        public AnsAmigoSetSocialPoint()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoSetSocialPoint";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            // With the flag false, the length is the identifier length plus the header length plus
            // the encoded size of returnMessage.
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // Nothing is written between the header and the string, so Load must read the string
            // straight after the header.
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoSetSocialPoint.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // On a mismatched identifier, execution never reaches this assignment.
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoSetSocialPointForFollower	===
    public sealed class AnsAmigoSetSocialPointForFollower : IMessage
    {
        /// <summary>
        /// The field layout is the same as AnsAmigoSetSocialPoint, so only this identifier tells
        /// the two apart on the wire. With the sub-message flag set, their bytes cannot be told
        /// apart.
        /// </summary>
        public const int nMsgID = 178576122;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public string returnMessage;

        public AnsAmigoSetSocialPointForFollower()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoSetSocialPointForFollower";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // Written last, matching the read order in Load.
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoSetSocialPointForFollower.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoGetSocialPoint	===
    public sealed class AnsAmigoGetSocialPoint : IMessage
    {
        /// <summary>
        /// The code treats this identifier like the others: it is only written, compared and
        /// returned, and nothing depends on its size.
        /// </summary>
        public const int nMsgID = 993386;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// A 64-bit field between the header and returnMessage. Changing its type would also
        /// require the GetLength, Save and Load calls to change.
        /// </summary>
        public long socialPoint;
        public string returnMessage;

        public AnsAmigoGetSocialPoint()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoGetSocialPoint";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            // Sized with the long helper so the total matches what SaveLong writes.
            length += Serializer.GetLongLength(socialPoint);
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, socialPoint);
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoGetSocialPoint.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Assigned directly from LoadLong, which must come before the string read to follow
            // the Save order.
            socialPoint = Serializer.LoadLong(stream);
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoGetSocialPointForFollower	===
    public sealed class AnsAmigoGetSocialPointForFollower : IMessage
    {
        /// <summary>
        /// The payload matches AnsAmigoGetSocialPoint, so this identifier is what separates the two
        /// when standalone.
        /// </summary>
        public const int nMsgID = 162316074;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Measured, written and read in the same position as in AnsAmigoGetSocialPoint: straight
        /// after the header.
        /// </summary>
        public long socialPoint;
        public string returnMessage;

        public AnsAmigoGetSocialPointForFollower()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoGetSocialPointForFollower";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetLongLength(socialPoint);
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, socialPoint);
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoGetSocialPointForFollower.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            socialPoint = Serializer.LoadLong(stream);
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoSetExtraData	===
    public sealed class AnsAmigoSetExtraData : IMessage
    {
        /// <summary>
        /// Carries no payload beyond the header and returnMessage. Any new field would need
        /// matching additions in GetLength, Save and Load, in the same position.
        /// </summary>
        public const int nMsgID = 218495930;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public string returnMessage;

        public AnsAmigoSetExtraData()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoSetExtraData";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                // The class name in the message lets a failed load be traced to the reply type
                // that was expected.
                if (messageId != nMsgID) throw new XDRException("AnsAmigoSetExtraData.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoSetExtraDataForFollower	===
    public sealed class AnsAmigoSetExtraDataForFollower : IMessage
    {
        /// <summary>
        /// Same shape as AnsAmigoSetExtraData, told apart on the wire only by this identifier.
        /// </summary>
        public const int nMsgID = 35591050;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public string returnMessage;

        public AnsAmigoSetExtraDataForFollower()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoSetExtraDataForFollower";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoSetExtraDataForFollower.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoGetExtraData	===
    public sealed class AnsAmigoGetExtraData : IMessage
    {
        /// <summary>
        /// This class has two strings after the header, extraData and then returnMessage. Their
        /// order is fixed by Save and Load.
        /// </summary>
        public const int nMsgID = 238673706;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Written and read as UTF-8, the same as returnMessage.
        /// </summary>
        public string extraData;
        public string returnMessage;

        public AnsAmigoGetExtraData()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoGetExtraData";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            // Both strings are measured with the same encoding used when they are written, so the
            // computed length matches the bytes Save produces.
            length += Serializer.GetStringLength(extraData, "utf-8");
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, extraData, "utf-8");
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoGetExtraData.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Reading returnMessage before extraData would assign each string the other's bytes,
            // because the stream holds extraData first.
            extraData = Serializer.LoadString(stream, "utf-8");
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoGetExtraDataForFollower	===
    public sealed class AnsAmigoGetExtraDataForFollower : IMessage
    {
        /// <summary>
        /// The payload matches AnsAmigoGetExtraData, so only this identifier distinguishes the two.
        /// </summary>
        public const int nMsgID = 260791162;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public string extraData;
        public string returnMessage;

        public AnsAmigoGetExtraDataForFollower()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoGetExtraDataForFollower";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetStringLength(extraData, "utf-8");
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // Same order as in Load: extraData first, then returnMessage.
            Serializer.SaveString(stream, extraData, "utf-8");
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoGetExtraDataForFollower.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            extraData = Serializer.LoadString(stream, "utf-8");
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoGetMatesLimitSizeOfExtraData	===
    public sealed class AnsAmigoGetMatesLimitSizeOfExtraData : IMessage
    {
        /// <summary>
        /// Returns one 64-bit number along with the header and returnMessage.
        /// </summary>
        public const int nMsgID = 235195898;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Sits between the header and returnMessage. GetLength, Save and Load each handle it with
        /// the long helpers.
        /// </summary>
        public long limitSizeOfExtraData;
        public string returnMessage;

        public AnsAmigoGetMatesLimitSizeOfExtraData()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoGetMatesLimitSizeOfExtraData";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            length += Serializer.GetLongLength(limitSizeOfExtraData);
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            // Written right after the header so that the string follows it, as Load expects.
            Serializer.SaveLong(stream, limitSizeOfExtraData);
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoGetMatesLimitSizeOfExtraData.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Read before returnMessage, matching the write order.
            limitSizeOfExtraData = Serializer.LoadLong(stream);
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
    // ===	AnsAmigoFollowersCount	===
    public sealed class AnsAmigoFollowersCount : IMessage
    {
        /// <summary>
        /// Same layout as AnsAmigoBlockMateCount (header, 64-bit count, returnMessage) but with its
        /// own identifier.
        /// </summary>
        public const int nMsgID = 199107178;
        private bool bSubMessageFlag;
        public AnsHeader header = new AnsHeader();
        public long count;
        public string returnMessage;

        public AnsAmigoFollowersCount()
        {
            bSubMessageFlag = false;
        }

        public override int  GetID()
        {
            return nMsgID;
        }
        public override string GetName()
        {
            return "AnsAmigoFollowersCount";
        }
        public override int  GetLength()
        {
            int length = 0;
            if (!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID);
            length += Serializer.GetMessageLength(header);
            // The count adds the long length to the total, whatever its value.
            length += Serializer.GetLongLength(count);
            length += Serializer.GetStringLength(returnMessage, "utf-8");
            return length;
        }
        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, count);
            Serializer.SaveString(stream, returnMessage, "utf-8");
        }
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int messageId = IPAddress.NetworkToHostOrder(stream.ReadInt32());
                if (messageId != nMsgID) throw new XDRException("AnsAmigoFollowersCount.Load() - Invalid message identifier");
            }
            Serializer.LoadMessage(stream, header);
            // Overwrites any earlier value; if the stream ends before the count is read, the
            // header has already been replaced.
            count = Serializer.LoadLong(stream);
            returnMessage = Serializer.LoadString(stream, "utf-8");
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
