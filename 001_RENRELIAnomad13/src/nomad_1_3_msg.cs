/*
 * Five request messages that turn their public fields into a binary form and read them back, all
 * built on the same pattern. GetLength adds up the encoded size, Save writes the fields, and Load
 * reads them back. All three walk the fields in one fixed order, so adding, removing or moving a
 * field means changing all three together. Unless the sub-message flag is set, the bytes start
 * with the class's own 32-bit id in network byte order, and Load rejects input that starts with
 * any other id. Scalars and the nested ReqHeader go through Serializer, while the lists in the two
 * multi-item messages are written as an int count followed by each entry.
 */
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Carries only the shared header and a game number, so its body is the shortest in the file.
    /// </summary>
    public sealed class ReqDeleteItemDeliveryByGameServer : IMessage
    {
        /// <summary>
        /// Written first on the wire and checked first by Load, this id is what separates this
        /// message from its neighbours; each class in the file has a different value, and that must
        /// stay true.
        /// </summary>
        public const int nMsgID = 144391450;

        /// <summary>
        /// When true, the 4-byte id is left out of GetLength, Save and Load alike. Writer and
        /// reader must use the same setting, or Load will read the first header bytes as an id, or
        /// read the id as header data.
        /// </summary>
        private bool bSubMessageFlag;

        /// <summary>
        /// Created here because Load never assigns a new header; it hands this existing instance to
        /// Serializer.LoadMessage to be filled.
        /// </summary>
        public ReqHeader header = new ReqHeader();
        public int gameNo = default(int);

        /// <summary>
        /// New instances start as top-level messages, so by default they write and expect the id
        /// prefix.
        /// </summary>
        public ReqDeleteItemDeliveryByGameServer()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }
        public override string GetName() { return "ReqDeleteItemDeliveryByGameServer"; }

        /// <summary>
        /// Returns the number of bytes Save will write for the current field values, counted in the
        /// same order as Save. Any field added to Save must also be added here, or the reported
        /// size will be wrong.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            // Counts the id only when Save will actually write it, which keeps the length
            // consistent in both flag states.
            if (!this.bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(this.gameNo);

            return nLength;
        }

        /// <summary>
        /// Writes the optional id, then the header, then gameNo. Load reads them in exactly this
        /// order.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                // BinaryWriter writes little-endian, so the value is byte-swapped first to get
                // network (big-endian) order on little-endian hosts. For example, an id of 1 goes
                // out as bytes 00 00 00 01.
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, this.gameNo);
        }

        /// <summary>
        /// Fills this instance from the stream in the order Save wrote it. Fields are overwritten
        /// in place, so one instance can be reused across reads.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                // Reverses the swap done in Save. A stream with fewer than four bytes left makes
                // ReadInt32 throw before any comparison.
                Int32 i32MsgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (i32MsgId != nMsgID)
                {
                    // The four id bytes have already been consumed when this throws, so a caller
                    // who wants to try another message type has to rewind the stream first.
                    throw new XDRException("ReqDeleteItemDeliveryByGameServer.Load() - Invalid message identifier");
                }
            }

            // The header is read before gameNo because Save wrote it first; swapping these two
            // lines would misread both.
            Serializer.LoadMessage(stream, header);
            this.gameNo = Serializer.LoadInt(stream);
        }

        /// <summary>
        /// Call this on both sides before GetLength, Save or Load, because all three branch on the
        /// flag.
        /// </summary>
        public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }

    /// <summary>
    /// Identifies a push delivery by sender and receiver member numbers, a long sequence value, an
    /// item id, a quantity, an int reason code and a free-text remark.
    /// </summary>
    public sealed class ReqSendServerPushItemDelivery : IMessage
    {
        public const int nMsgID = 144946874;

        private bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// On the wire gameNo comes right after the header here, before the member numbers, which
        /// is a different order from the ReqDeliverItem messages.
        /// </summary>
        public int gameNo = default(int);
        public long senderMemberNo = default(long);
        public long receiverMemberNo = default(long);
        public long itemGiveDetailSequence = default(long);
        public string itemId = default(string);
        public int quantity = default(int);
        /// <summary>
        /// An int here, while the ReqDeliverItem family sends requestReasonCode as a string, so the
        /// value cannot be moved between these messages without converting it.
        /// </summary>
        public int requestReasonCode = default(int);
        public string remark = default(string);

        public ReqSendServerPushItemDelivery()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }
        public override string GetName() { return "ReqSendServerPushItemDelivery"; }

        /// <summary>
        /// Adds the optional id, header, one int, three longs, a string, two ints and a second
        /// string, in the same sequence Save writes them.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (!this.bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(this.gameNo);
            nLength += Serializer.GetLongLength(this.senderMemberNo);
            nLength += Serializer.GetLongLength(this.receiverMemberNo);
            nLength += Serializer.GetLongLength(this.itemGiveDetailSequence);
            // Strings are measured with the same "utf-8" encoding name that Save and Load pass; if
            // either side used a different name, the counted and written sizes could disagree.
            nLength += Serializer.GetStringLength(this.itemId, "utf-8");
            nLength += Serializer.GetIntLength(this.quantity);
            nLength += Serializer.GetIntLength(this.requestReasonCode);
            nLength += Serializer.GetStringLength(this.remark, "utf-8");

            return nLength;
        }

        /// <summary>
        /// The field order here (header, gameNo, sender, receiver, sequence, itemId, quantity,
        /// reason, remark) is the wire layout that Load and GetLength mirror.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, this.gameNo);
            Serializer.SaveLong(stream, this.senderMemberNo);
            Serializer.SaveLong(stream, this.receiverMemberNo);
            Serializer.SaveLong(stream, this.itemGiveDetailSequence);
            Serializer.SaveString(stream, this.itemId, "utf-8");
            Serializer.SaveInt(stream, this.quantity);
            Serializer.SaveInt(stream, this.requestReasonCode);
            Serializer.SaveString(stream, this.remark, "utf-8");
        }

        public override void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                // Checks the id only for top-level messages; with the sub-message flag set, the
                // header bytes are read straight away.
                Int32 i32MsgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (i32MsgId != nMsgID)
                {
                    throw new XDRException("ReqSendServerPushItemDelivery.Load() - Invalid message identifier");
                }
            }

            // Reads back every field Save wrote, in the same order. The two strings are decoded
            // with the same encoding name used to write them.
            Serializer.LoadMessage(stream, header);
            this.gameNo = Serializer.LoadInt(stream);
            this.senderMemberNo = Serializer.LoadLong(stream);
            this.receiverMemberNo = Serializer.LoadLong(stream);
            this.itemGiveDetailSequence = Serializer.LoadLong(stream);
            this.itemId = Serializer.LoadString(stream, "utf-8");
            this.quantity = Serializer.LoadInt(stream);
            this.requestReasonCode = Serializer.LoadInt(stream);
            this.remark = Serializer.LoadString(stream, "utf-8");
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }

    /// <summary>
    /// Requests delivery of one item, carrying member numbers, game, item id and name, quantity,
    /// and a set of request-tracking strings.
    /// </summary>
    public sealed class ReqDeliverItem : IMessage
    {
        public const int nMsgID = 65553018;

        private bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// Written before sentMemberNo and gameNo; unlike the push message above, the member
        /// numbers come first here.
        /// </summary>
        public long memberNo = default(long);
        public long sentMemberNo = default(long);
        public int gameNo = default(int);
        public string itemId = default(string);
        public string itemName = default(string);
        public int quantity = default(int);
        /// <summary>
        /// A string on the wire; this class does not check its content.
        /// </summary>
        public string duplicateUseCode = default(string);
        public string requestKey = default(string);
        /// <summary>
        /// Sent as a UTF-8 string, unlike the int field of the same name in
        /// ReqSendServerPushItemDelivery.
        /// </summary>
        public string requestReasonCode = default(string);
        public string requestReasonDetail = default(string);
        public string requestIp = default(string);
        public string managerEmployeeNumber = default(string);

        public ReqDeliverItem()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }
        public override string GetName() { return "ReqDeliverItem"; }

        /// <summary>
        /// Sizes the optional id, header, two longs, one int, two strings, one int, and then six
        /// more strings, following the Save order exactly.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (!this.bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(this.memberNo);
            nLength += Serializer.GetLongLength(this.sentMemberNo);
            nLength += Serializer.GetIntLength(this.gameNo);
            nLength += Serializer.GetStringLength(this.itemId, "utf-8");
            nLength += Serializer.GetStringLength(this.itemName, "utf-8");
            nLength += Serializer.GetIntLength(this.quantity);
            nLength += Serializer.GetStringLength(this.duplicateUseCode, "utf-8");
            nLength += Serializer.GetStringLength(this.requestKey, "utf-8");
            nLength += Serializer.GetStringLength(this.requestReasonCode, "utf-8");
            nLength += Serializer.GetStringLength(this.requestReasonDetail, "utf-8");
            nLength += Serializer.GetStringLength(this.requestIp, "utf-8");
            nLength += Serializer.GetStringLength(this.managerEmployeeNumber, "utf-8");

            return nLength;
        }

        /// <summary>
        /// Writes the id if top-level, then header, memberNo, sentMemberNo, gameNo, itemId,
        /// itemName, quantity, and the six trailing strings, in the order Load expects.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, this.memberNo);
            Serializer.SaveLong(stream, this.sentMemberNo);
            Serializer.SaveInt(stream, this.gameNo);
            Serializer.SaveString(stream, this.itemId, "utf-8");
            Serializer.SaveString(stream, this.itemName, "utf-8");
            Serializer.SaveInt(stream, this.quantity);
            Serializer.SaveString(stream, this.duplicateUseCode, "utf-8");
            Serializer.SaveString(stream, this.requestKey, "utf-8");
            Serializer.SaveString(stream, this.requestReasonCode, "utf-8");
            Serializer.SaveString(stream, this.requestReasonDetail, "utf-8");
            Serializer.SaveString(stream, this.requestIp, "utf-8");
            Serializer.SaveString(stream, this.managerEmployeeNumber, "utf-8");
        }

        /// <summary>
        /// Overwrites every field from the stream. If the stream ends partway through, fields read
        /// before that point keep their new values and the rest keep their old ones.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                Int32 i32MsgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (i32MsgId != nMsgID)
                {
                    // Rejects bytes from any other message, including ReqDeliverItem2, because its
                    // id differs even though its layout starts the same way.
                    throw new XDRException("ReqDeliverItem.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            this.memberNo = Serializer.LoadLong(stream);
            this.sentMemberNo = Serializer.LoadLong(stream);
            this.gameNo = Serializer.LoadInt(stream);
            this.itemId = Serializer.LoadString(stream, "utf-8");
            this.itemName = Serializer.LoadString(stream, "utf-8");
            this.quantity = Serializer.LoadInt(stream);
            this.duplicateUseCode = Serializer.LoadString(stream, "utf-8");
            this.requestKey = Serializer.LoadString(stream, "utf-8");
            this.requestReasonCode = Serializer.LoadString(stream, "utf-8");
            this.requestReasonDetail = Serializer.LoadString(stream, "utf-8");
            this.requestIp = Serializer.LoadString(stream, "utf-8");
            this.managerEmployeeNumber = Serializer.LoadString(stream, "utf-8");
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }

    /// <summary>
    /// Same fields and order as ReqDeliverItem, with one extra string, itemGiveInfo, added at the
    /// end.
    /// </summary>
    public sealed class ReqDeliverItem2 : IMessage
    {
        /// <summary>
        /// A separate id from ReqDeliverItem, so a reader can tell the two layouts apart before
        /// reading the extra trailing string.
        /// </summary>
        public const int nMsgID = 202567450;

        private bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public long memberNo = default(long);
        public long sentMemberNo = default(long);
        public int gameNo = default(int);
        public string itemId = default(string);
        public string itemName = default(string);
        public int quantity = default(int);
        public string duplicateUseCode = default(string);
        public string requestKey = default(string);
        public string requestReasonCode = default(string);
        public string requestReasonDetail = default(string);
        public string requestIp = default(string);
        public string managerEmployeeNumber = default(string);
        /// <summary>
        /// Written last in Save and read last in Load, so everything before it is laid out the same
        /// as in ReqDeliverItem.
        /// </summary>
        public string itemGiveInfo = default(string);

        public ReqDeliverItem2()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }
        public override string GetName() { return "ReqDeliverItem2"; }

        /// <summary>
        /// Same sum as ReqDeliverItem.GetLength plus the encoded size of itemGiveInfo.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (!this.bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(this.memberNo);
            nLength += Serializer.GetLongLength(this.sentMemberNo);
            nLength += Serializer.GetIntLength(this.gameNo);
            nLength += Serializer.GetStringLength(this.itemId, "utf-8");
            nLength += Serializer.GetStringLength(this.itemName, "utf-8");
            nLength += Serializer.GetIntLength(this.quantity);
            nLength += Serializer.GetStringLength(this.duplicateUseCode, "utf-8");
            nLength += Serializer.GetStringLength(this.requestKey, "utf-8");
            nLength += Serializer.GetStringLength(this.requestReasonCode, "utf-8");
            nLength += Serializer.GetStringLength(this.requestReasonDetail, "utf-8");
            nLength += Serializer.GetStringLength(this.requestIp, "utf-8");
            nLength += Serializer.GetStringLength(this.managerEmployeeNumber, "utf-8");
            // Counts the trailing itemGiveInfo string; dropping this line would make the length
            // short by exactly that string's encoded size.
            nLength += Serializer.GetStringLength(this.itemGiveInfo, "utf-8");

            return nLength;
        }

        public override void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, this.memberNo);
            Serializer.SaveLong(stream, this.sentMemberNo);
            Serializer.SaveInt(stream, this.gameNo);
            Serializer.SaveString(stream, this.itemId, "utf-8");
            Serializer.SaveString(stream, this.itemName, "utf-8");
            Serializer.SaveInt(stream, this.quantity);
            Serializer.SaveString(stream, this.duplicateUseCode, "utf-8");
            Serializer.SaveString(stream, this.requestKey, "utf-8");
            Serializer.SaveString(stream, this.requestReasonCode, "utf-8");
            Serializer.SaveString(stream, this.requestReasonDetail, "utf-8");
            Serializer.SaveString(stream, this.requestIp, "utf-8");
            Serializer.SaveString(stream, this.managerEmployeeNumber, "utf-8");
            // Written after managerEmployeeNumber, matching the position where Load reads it.
            Serializer.SaveString(stream, this.itemGiveInfo, "utf-8");
        }

        /// <summary>
        /// Reads the ReqDeliverItem layout and then one more string.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                Int32 i32MsgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (i32MsgId != nMsgID)
                {
                    throw new XDRException("ReqDeliverItem2.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            this.memberNo = Serializer.LoadLong(stream);
            this.sentMemberNo = Serializer.LoadLong(stream);
            this.gameNo = Serializer.LoadInt(stream);
            this.itemId = Serializer.LoadString(stream, "utf-8");
            this.itemName = Serializer.LoadString(stream, "utf-8");
            this.quantity = Serializer.LoadInt(stream);
            this.duplicateUseCode = Serializer.LoadString(stream, "utf-8");
            this.requestKey = Serializer.LoadString(stream, "utf-8");
            this.requestReasonCode = Serializer.LoadString(stream, "utf-8");
            this.requestReasonDetail = Serializer.LoadString(stream, "utf-8");
            this.requestIp = Serializer.LoadString(stream, "utf-8");
            this.managerEmployeeNumber = Serializer.LoadString(stream, "utf-8");
            // Read last, because Save writes it last.
            this.itemGiveInfo = Serializer.LoadString(stream, "utf-8");
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }

    /// <summary>
    /// Multi-item form of ReqDeliverItem: the per-item values travel as four lists, followed by the
    /// shared request strings.
    /// </summary>
    public sealed class ReqDeliverItems : IMessage
    {
        public const int nMsgID = 204093914;

        private bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public long memberNo = default(long);
        public long sentMemberNo = default(long);
        public int gameNo = default(int);
        /// <summary>
        /// Each list is written with its own count, so nothing here ties itemIds, itemNames,
        /// quantities and duplicateUseCodes to the same length; any pairing by index is up to the
        /// code that fills and reads them.
        /// </summary>
        public List<string> itemIds = new List<string>();
        public List<string> itemNames = new List<string>();
        public List<int> quantities = new List<int>();
        public List<string> duplicateUseCodes = new List<string>();
        public string requestKey = default(string);
        public string requestReasonCode = default(string);
        public string requestReasonDetail = default(string);
        public string requestIp = default(string);
        public string managerEmployeeNumber = default(string);

        public ReqDeliverItems()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }
        public override string GetName() { return "ReqDeliverItems"; }

        /// <summary>
        /// Like ReqDeliverItem, except that each list adds a 4-byte count plus the size of every
        /// entry.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (!this.bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(this.memberNo);
            nLength += Serializer.GetLongLength(this.sentMemberNo);
            nLength += Serializer.GetIntLength(this.gameNo);
            // Four bytes for the list count that Save writes with BinaryWriter.Write(int). For
            // example, an empty itemIds adds just these 4 bytes, and two ids add 4 plus both
            // string sizes.
            nLength += 4;
            foreach (string value in this.itemIds)
            {
                nLength += Serializer.GetStringLength(value, "utf-8");
            }
            nLength += 4;
            foreach (string value in this.itemNames)
            {
                nLength += Serializer.GetStringLength(value, "utf-8");
            }
            nLength += 4;
            // Quantities are sized entry by entry through Serializer, the same way Save writes
            // each one.
            foreach (int value in this.quantities)
            {
                nLength += Serializer.GetIntLength(value);
            }
            nLength += 4;
            foreach (string value in this.duplicateUseCodes)
            {
                nLength += Serializer.GetStringLength(value, "utf-8");
            }
            nLength += Serializer.GetStringLength(this.requestKey, "utf-8");
            nLength += Serializer.GetStringLength(this.requestReasonCode, "utf-8");
            nLength += Serializer.GetStringLength(this.requestReasonDetail, "utf-8");
            nLength += Serializer.GetStringLength(this.requestIp, "utf-8");
            nLength += Serializer.GetStringLength(this.managerEmployeeNumber, "utf-8");

            return nLength;
        }

        /// <summary>
        /// Writes the scalars, then each list as a count followed by its entries, then the five
        /// request strings. Load depends on this exact order.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, this.memberNo);
            Serializer.SaveLong(stream, this.sentMemberNo);
            Serializer.SaveInt(stream, this.gameNo);
            // The count is written here directly in network order rather than through Serializer,
            // and GetLength counts it as a flat 4 bytes to match.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.itemIds.Count));
            foreach (string value in this.itemIds)
            {
                Serializer.SaveString(stream, value, "utf-8");
            }
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.itemNames.Count));
            foreach (string value in this.itemNames)
            {
                Serializer.SaveString(stream, value, "utf-8");
            }
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.quantities.Count));
            foreach (int value in this.quantities)
            {
                Serializer.SaveInt(stream, value);
            }
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.duplicateUseCodes.Count));
            foreach (string value in this.duplicateUseCodes)
            {
                Serializer.SaveString(stream, value, "utf-8");
            }
            Serializer.SaveString(stream, this.requestKey, "utf-8");
            Serializer.SaveString(stream, this.requestReasonCode, "utf-8");
            Serializer.SaveString(stream, this.requestReasonDetail, "utf-8");
            Serializer.SaveString(stream, this.requestIp, "utf-8");
            Serializer.SaveString(stream, this.managerEmployeeNumber, "utf-8");
        }

        /// <summary>
        /// Clears each list before refilling it, so reusing an instance does not append new entries
        /// after old ones.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                Int32 i32MsgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (i32MsgId != nMsgID)
                {
                    throw new XDRException("ReqDeliverItems.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            this.memberNo = Serializer.LoadLong(stream);
            this.sentMemberNo = Serializer.LoadLong(stream);
            this.gameNo = Serializer.LoadInt(stream);
            // Without this Clear, loading into an instance that already holds items would keep
            // them in front of the newly read ids.
            this.itemIds.Clear();
            // The count is read in network order to match Save. A count of zero, or a negative
            // count, makes the loop below read no entries.
            Int32 itemIdItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // Reads exactly the number of entries given by the count; if the stream holds fewer,
            // LoadString will fail partway through and the list stays partly filled.
            for (Int32 itemIdIndex = 0; itemIdIndex < itemIdItemCount; itemIdIndex++)
            {
                string itemIdItem = Serializer.LoadString(stream, "utf-8");
                this.itemIds.Add(itemIdItem);
            }
            this.itemNames.Clear();
            Int32 itemNameItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (Int32 itemNameIndex = 0; itemNameIndex < itemNameItemCount; itemNameIndex++)
            {
                string itemNameItem = Serializer.LoadString(stream, "utf-8");
                this.itemNames.Add(itemNameItem);
            }
            this.quantities.Clear();
            // Quantities are read as ints, one per counted entry, in the order they were written.
            Int32 quantityItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (Int32 quantityIndex = 0; quantityIndex < quantityItemCount; quantityIndex++)
            {
                int quantityItem = Serializer.LoadInt(stream);
                this.quantities.Add(quantityItem);
            }
            this.duplicateUseCodes.Clear();
            // The last of the four lists; the scalar request strings follow immediately after it
            // on the wire.
            Int32 duplicateUseCodeItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (Int32 duplicateUseCodeIndex = 0; duplicateUseCodeIndex < duplicateUseCodeItemCount; duplicateUseCodeIndex++)
            {
                string duplicateUseCodeItem = Serializer.LoadString(stream, "utf-8");
                this.duplicateUseCodes.Add(duplicateUseCodeItem);
            }
            // These five strings come after all four lists, matching their position in Save.
            this.requestKey = Serializer.LoadString(stream, "utf-8");
            this.requestReasonCode = Serializer.LoadString(stream, "utf-8");
            this.requestReasonDetail = Serializer.LoadString(stream, "utf-8");
            this.requestIp = Serializer.LoadString(stream, "utf-8");
            this.managerEmployeeNumber = Serializer.LoadString(stream, "utf-8");
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }

    /// <summary>
    /// ReqDeliverItems with an extra trailing list, itemGiveInfos, written after the five request
    /// strings.
    /// </summary>
    public sealed class ReqDeliverItems2 : IMessage
    {
        /// <summary>
        /// A separate id from ReqDeliverItems, so Load rejects the other's bytes even though the
        /// two layouts share the same prefix.
        /// </summary>
        public const int nMsgID = 186903658;

        private bool bSubMessageFlag;

        public ReqHeader header = new ReqHeader();
        public long memberNo = default(long);
        public long sentMemberNo = default(long);
        public int gameNo = default(int);
        public List<string> itemIds = new List<string>();
        public List<string> itemNames = new List<string>();
        public List<int> quantities = new List<int>();
        public List<string> duplicateUseCodes = new List<string>();
        public string requestKey = default(string);
        public string requestReasonCode = default(string);
        public string requestReasonDetail = default(string);
        public string requestIp = default(string);
        public string managerEmployeeNumber = default(string);
        /// <summary>
        /// Counted, written and read after managerEmployeeNumber. Like the other lists, its length
        /// is independent of the item lists.
        /// </summary>
        public List<string> itemGiveInfos = new List<string>();

        public ReqDeliverItems2()
        {
            this.bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }
        public override string GetName() { return "ReqDeliverItems2"; }

        /// <summary>
        /// Same sum as ReqDeliverItems.GetLength, plus a 4-byte count and the entry sizes for
        /// itemGiveInfos.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (!this.bSubMessageFlag)
            {
                nLength += Serializer.GetIntLength(nMsgID);
            }

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(this.memberNo);
            nLength += Serializer.GetLongLength(this.sentMemberNo);
            nLength += Serializer.GetIntLength(this.gameNo);
            nLength += 4;
            foreach (string value in this.itemIds)
            {
                nLength += Serializer.GetStringLength(value, "utf-8");
            }
            nLength += 4;
            foreach (string value in this.itemNames)
            {
                nLength += Serializer.GetStringLength(value, "utf-8");
            }
            nLength += 4;
            foreach (int value in this.quantities)
            {
                nLength += Serializer.GetIntLength(value);
            }
            nLength += 4;
            foreach (string value in this.duplicateUseCodes)
            {
                nLength += Serializer.GetStringLength(value, "utf-8");
            }
            nLength += Serializer.GetStringLength(this.requestKey, "utf-8");
            nLength += Serializer.GetStringLength(this.requestReasonCode, "utf-8");
            nLength += Serializer.GetStringLength(this.requestReasonDetail, "utf-8");
            nLength += Serializer.GetStringLength(this.requestIp, "utf-8");
            nLength += Serializer.GetStringLength(this.managerEmployeeNumber, "utf-8");
            // Count bytes for itemGiveInfos. With an empty list this adds 4 and nothing else,
            // matching the zero count Save writes.
            nLength += 4;
            foreach (string value in this.itemGiveInfos)
            {
                nLength += Serializer.GetStringLength(value, "utf-8");
            }

            return nLength;
        }

        /// <summary>
        /// Follows the ReqDeliverItems layout, then appends the itemGiveInfos count and entries as
        /// the final section.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (!this.bSubMessageFlag)
            {
                stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
            }

            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, this.memberNo);
            Serializer.SaveLong(stream, this.sentMemberNo);
            Serializer.SaveInt(stream, this.gameNo);
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.itemIds.Count));
            foreach (string value in this.itemIds)
            {
                Serializer.SaveString(stream, value, "utf-8");
            }
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.itemNames.Count));
            foreach (string value in this.itemNames)
            {
                Serializer.SaveString(stream, value, "utf-8");
            }
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.quantities.Count));
            foreach (int value in this.quantities)
            {
                Serializer.SaveInt(stream, value);
            }
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.duplicateUseCodes.Count));
            foreach (string value in this.duplicateUseCodes)
            {
                Serializer.SaveString(stream, value, "utf-8");
            }
            Serializer.SaveString(stream, this.requestKey, "utf-8");
            Serializer.SaveString(stream, this.requestReasonCode, "utf-8");
            Serializer.SaveString(stream, this.requestReasonDetail, "utf-8");
            Serializer.SaveString(stream, this.requestIp, "utf-8");
            Serializer.SaveString(stream, this.managerEmployeeNumber, "utf-8");
            // Written last so that every byte before this point is laid out the same as in
            // ReqDeliverItems.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(this.itemGiveInfos.Count));
            foreach (string value in this.itemGiveInfos)
            {
                Serializer.SaveString(stream, value, "utf-8");
            }
        }

        /// <summary>
        /// Reads the ReqDeliverItems layout, then the trailing list, clearing each list before
        /// refilling it.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (!this.bSubMessageFlag)
            {
                Int32 i32MsgId = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (i32MsgId != nMsgID)
                {
                    throw new XDRException("ReqDeliverItems2.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);
            this.memberNo = Serializer.LoadLong(stream);
            this.sentMemberNo = Serializer.LoadLong(stream);
            this.gameNo = Serializer.LoadInt(stream);
            this.itemIds.Clear();
            Int32 itemIdItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (Int32 itemIdIndex = 0; itemIdIndex < itemIdItemCount; itemIdIndex++)
            {
                string itemIdItem = Serializer.LoadString(stream, "utf-8");
                this.itemIds.Add(itemIdItem);
            }
            this.itemNames.Clear();
            Int32 itemNameItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (Int32 itemNameIndex = 0; itemNameIndex < itemNameItemCount; itemNameIndex++)
            {
                string itemNameItem = Serializer.LoadString(stream, "utf-8");
                this.itemNames.Add(itemNameItem);
            }
            this.quantities.Clear();
            Int32 quantityItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (Int32 quantityIndex = 0; quantityIndex < quantityItemCount; quantityIndex++)
            {
                int quantityItem = Serializer.LoadInt(stream);
                this.quantities.Add(quantityItem);
            }
            this.duplicateUseCodes.Clear();
            Int32 duplicateUseCodeItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (Int32 duplicateUseCodeIndex = 0; duplicateUseCodeIndex < duplicateUseCodeItemCount; duplicateUseCodeIndex++)
            {
                string duplicateUseCodeItem = Serializer.LoadString(stream, "utf-8");
                this.duplicateUseCodes.Add(duplicateUseCodeItem);
            }
            this.requestKey = Serializer.LoadString(stream, "utf-8");
            this.requestReasonCode = Serializer.LoadString(stream, "utf-8");
            this.requestReasonDetail = Serializer.LoadString(stream, "utf-8");
            this.requestIp = Serializer.LoadString(stream, "utf-8");
            this.managerEmployeeNumber = Serializer.LoadString(stream, "utf-8");
            // Cleared like the other lists, so a reused instance holds only the entries from this
            // read.
            this.itemGiveInfos.Clear();
            // A zero or negative count leaves itemGiveInfos empty after the Clear above.
            Int32 itemGiveInfoItemCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            for (Int32 itemGiveInfoIndex = 0; itemGiveInfoIndex < itemGiveInfoItemCount; itemGiveInfoIndex++)
            {
                string itemGiveInfoItem = Serializer.LoadString(stream, "utf-8");
                this.itemGiveInfos.Add(itemGiveInfoItem);
            }
        }

        public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
        public override bool GetSubMessageFlag() { return this.bSubMessageFlag; }
    }
}
