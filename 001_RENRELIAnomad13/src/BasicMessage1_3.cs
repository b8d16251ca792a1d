/*
 * Request messages whose fields refer to game mail, each a sealed IMessage that turns its public
 * fields into a binary stream and back. Every class writes the same sequence: an optional
 * four-byte message ID, then the shared ReqHeader, then its own fields in declaration order,
 * through Serializer helpers with UTF-8 for strings. GetLength totals the same items that Save
 * writes, and Load reads them back in the same order, throwing XDRException when the leading ID
 * does not match. The sub-message flag, set through SetSubMessageFlag, switches the ID off in all
 * three methods at once, so the writer and the reader must use the same setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Carries a game number, member number, one content type and a basis time string; the wire
    /// layout is ID, header, gameNo, memberNo, contentType, basisYmdt.
    /// </summary>
    public sealed class ReqGetNewGameMailCount2 : RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// Written first on the wire and compared in Load, where any other value makes Load throw,
        /// so this constant must equal the one the other side uses.
        /// </summary>
        public const int nMsgID = 255515018;
        /// <summary>
        /// When true, the leading ID is left out of GetLength, Save and Load alike; it starts
        /// false, both here and in the constructor.
        /// </summary>
        private bool bSubMessageFlag = false;

        public int gameNo;
        /// <summary>
        /// Int64, so it goes through GetLongLength, SaveLong and LoadLong rather than the int
        /// helpers used for gameNo.
        /// </summary>
        public Int64 memberNo;
        public int contentType;
        public string basisYmdt;
        /// <summary>
        /// Created with the message so GetLength and Save always have a header to serialize; Load
        /// passes this same instance and never assigns a new one.
        /// </summary>
        public ReqHeader header = new ReqHeader();

        public ReqGetNewGameMailCount2()
        {
            // Leaves the flag false, so a freshly built message writes and expects its ID until
            // SetSubMessageFlag(true) is called.
            bSubMessageFlag = false;
        }

        /// <summary>
        /// Returns the same constant that Save writes and Load checks.
        /// </summary>
        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqGetNewGameMailCount2"; }

        /// <summary>
        /// Sums the size of exactly what Save writes; a field added to Save and Load must be added
        /// here as well, or the reported length will differ from the bytes produced.
        /// </summary>
        public override int GetLength()
        {
            int length = 0;

            // Counted only when the flag is false, matching the conditional write in Save and the
            // conditional read in Load.
            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqGetNewGameMailCount2.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetLongLength(memberNo);
            length += Serializer.GetIntLength(contentType);
            // The size of a string depends on its content and on the UTF-8 encoding passed, so the
            // length must be recomputed after basisYmdt changes.
            length += Serializer.GetStringLength(basisYmdt, "utf-8");

            return length;
        }

        /// <summary>
        /// Writes the fields in a fixed order that Load mirrors; swapping two lines here without
        /// swapping them in Load shifts every later field.
        /// </summary>
        public override void Save(BinaryWriter stream)
        {
            // BinaryWriter.Write(int) emits four bytes; the value passes through
            // HostToNetworkOrder first, and Load reverses this with NetworkToHostOrder.
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqGetNewGameMailCount2.nMsgID));

            // The header always precedes the message's own fields, in Save and in Load.
            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveString(stream, basisYmdt, "utf-8");
        }

        /// <summary>
        /// Reads in the order Save writes. On an ID mismatch it throws after the four ID bytes are
        /// already consumed and before any field is assigned.
        /// </summary>
        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                // Example: a stream that starts with ReqGetNewGameMailCount3's ID 226316730 fails
                // here, because that value differs from 255515018.
                if (msgNo != ReqGetNewGameMailCount2.nMsgID)
                {
                    throw new XDRException("ReqGetNewGameMailCount2.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            memberNo = Serializer.LoadLong(stream);
            contentType = Serializer.LoadInt(stream);
            basisYmdt = Serializer.LoadString(stream, "utf-8");
        }

        /// <summary>
        /// Must be set before GetLength, Save or Load. If it differs between writer and reader, one
        /// side expects four ID bytes the other did not write, and every later field is misread.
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

    /// <summary>
    /// Same layout as ReqGetNewGameMailCount2, except that the single content type is replaced by a
    /// begin and end pair, written begin first.
    /// </summary>
    public sealed class ReqGetNewGameMailCount3 : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 226316730;
        private bool bSubMessageFlag = false;

        public int gameNo;
        public Int64 memberNo;
        public int beginContentType;
        public int endContentType;
        public string basisYmdt;
        public ReqHeader header = new ReqHeader();

        public ReqGetNewGameMailCount3()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqGetNewGameMailCount3"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqGetNewGameMailCount3.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetLongLength(memberNo);
            // Begin comes before end in all three methods. Both are ints, so reordering them in
            // only one method would load without error, but with the two values swapped.
            length += Serializer.GetIntLength(beginContentType);
            length += Serializer.GetIntLength(endContentType);
            length += Serializer.GetStringLength(basisYmdt, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqGetNewGameMailCount3.nMsgID));

            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, beginContentType);
            Serializer.SaveInt(stream, endContentType);
            Serializer.SaveString(stream, basisYmdt, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                // Same ID check as the other messages; only the constant compared differs.
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgNo != ReqGetNewGameMailCount3.nMsgID)
                {
                    throw new XDRException("ReqGetNewGameMailCount3.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            memberNo = Serializer.LoadLong(stream);
            beginContentType = Serializer.LoadInt(stream);
            endContentType = Serializer.LoadInt(stream);
            basisYmdt = Serializer.LoadString(stream, "utf-8");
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

    /// <summary>
    /// Has no string field, so its length depends only on the header and on fixed-size fields; the
    /// layout is ID, header, gameNo, memberNo, contentType, count.
    /// </summary>
    public sealed class ReqGetNewGameMailCount4 : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 239087722;
        private bool bSubMessageFlag = false;

        public int gameNo;
        public Int64 memberNo;
        public int contentType;
        public int count;
        public ReqHeader header = new ReqHeader();

        public ReqGetNewGameMailCount4()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqGetNewGameMailCount4"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqGetNewGameMailCount4.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetLongLength(memberNo);
            length += Serializer.GetIntLength(contentType);
            // Here count is an ordinary int field of the message, unlike the element-count prefix
            // that ReqGetGameMailList writes for its list.
            length += Serializer.GetIntLength(count);

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqGetNewGameMailCount4.nMsgID));

            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgNo != ReqGetNewGameMailCount4.nMsgID)
                {
                    throw new XDRException("ReqGetNewGameMailCount4.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            memberNo = Serializer.LoadLong(stream);
            contentType = Serializer.LoadInt(stream);
            // Last field read; nothing follows it in the layout.
            count = Serializer.LoadInt(stream);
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

    /// <summary>
    /// Field layout is identical to ReqGetNewGameMailCount2 and only the ID differs, so the ID
    /// check in Load is the only thing that tells the two apart on the wire.
    /// </summary>
    public sealed class ReqGetReceivedGameMailCount : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 138645658;
        private bool bSubMessageFlag = false;

        public int gameNo;
        public Int64 memberNo;
        public int contentType;
        public string basisYmdt;
        public ReqHeader header = new ReqHeader();

        public ReqGetReceivedGameMailCount()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqGetReceivedGameMailCount"; }

        public override int GetLength()
        {
            int length = 0;

            // As in the other messages, the ID is counted only when the flag is false.
            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqGetReceivedGameMailCount.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetLongLength(memberNo);
            length += Serializer.GetIntLength(contentType);
            length += Serializer.GetStringLength(basisYmdt, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqGetReceivedGameMailCount.nMsgID));

            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveString(stream, basisYmdt, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgNo != ReqGetReceivedGameMailCount.nMsgID)
                {
                    throw new XDRException("ReqGetReceivedGameMailCount.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            memberNo = Serializer.LoadLong(stream);
            contentType = Serializer.LoadInt(stream);
            basisYmdt = Serializer.LoadString(stream, "utf-8");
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

    /// <summary>
    /// Same field layout as ReqGetNewGameMailCount3, told apart from it only by its ID 178889546.
    /// </summary>
    public sealed class ReqGetReceivedGameMailCount2 : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 178889546;
        private bool bSubMessageFlag = false;

        public int gameNo;
        public Int64 memberNo;
        public int beginContentType;
        public int endContentType;
        public string basisYmdt;
        public ReqHeader header = new ReqHeader();

        public ReqGetReceivedGameMailCount2()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqGetReceivedGameMailCount2"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqGetReceivedGameMailCount2.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetLongLength(memberNo);
            // Begin and end are counted in the same order in which Save writes them and Load reads
            // them.
            length += Serializer.GetIntLength(beginContentType);
            length += Serializer.GetIntLength(endContentType);
            length += Serializer.GetStringLength(basisYmdt, "utf-8");

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqGetReceivedGameMailCount2.nMsgID));

            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, beginContentType);
            Serializer.SaveInt(stream, endContentType);
            Serializer.SaveString(stream, basisYmdt, "utf-8");
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgNo != ReqGetReceivedGameMailCount2.nMsgID)
                {
                    throw new XDRException("ReqGetReceivedGameMailCount2.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            memberNo = Serializer.LoadLong(stream);
            beginContentType = Serializer.LoadInt(stream);
            endContentType = Serializer.LoadInt(stream);
            basisYmdt = Serializer.LoadString(stream, "utf-8");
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

    /// <summary>
    /// Layout of ReqGetReceivedGameMailCount2 plus a trailing boolean, which follows the string as
    /// the final field.
    /// </summary>
    public sealed class ReqGetReceivedGameMailCount3 : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 136861274;
        private bool bSubMessageFlag = false;

        public int gameNo;
        public Int64 memberNo;
        public int beginContentType;
        public int endContentType;
        public string basisYmdt;
        public bool includeDeleted;
        public ReqHeader header = new ReqHeader();

        public ReqGetReceivedGameMailCount3()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqGetReceivedGameMailCount3"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqGetReceivedGameMailCount3.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            length += Serializer.GetLongLength(memberNo);
            length += Serializer.GetIntLength(beginContentType);
            length += Serializer.GetIntLength(endContentType);
            length += Serializer.GetStringLength(basisYmdt, "utf-8");
            // Counted last, matching the position of the boolean in Save and Load.
            length += Serializer.GetBooleanLength(includeDeleted);

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqGetReceivedGameMailCount3.nMsgID));

            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, memberNo);
            Serializer.SaveInt(stream, beginContentType);
            Serializer.SaveInt(stream, endContentType);
            Serializer.SaveString(stream, basisYmdt, "utf-8");
            // Written after the variable-length string, so its offset in the stream depends on the
            // encoded length of basisYmdt.
            Serializer.SaveBoolean(stream, includeDeleted);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgNo != ReqGetReceivedGameMailCount3.nMsgID)
                {
                    throw new XDRException("ReqGetReceivedGameMailCount3.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            memberNo = Serializer.LoadLong(stream);
            beginContentType = Serializer.LoadInt(stream);
            endContentType = Serializer.LoadInt(stream);
            basisYmdt = Serializer.LoadString(stream, "utf-8");
            // Read with LoadBoolean, which must consume exactly what SaveBoolean wrote, or a
            // following message in the same stream would start at the wrong byte.
            includeDeleted = Serializer.LoadBoolean(stream);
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

    /// <summary>
    /// Identifies one mail by game, mail number, and sender and receiver member numbers. Every
    /// field is fixed-size, so the length changes only with the header and with the flag.
    /// </summary>
    public sealed class ReqUndeleteGameMail : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 52120858;
        private bool bSubMessageFlag = false;

        public int gameNo;
        public Int64 mailNo;
        public Int64 senderMemberNo;
        public Int64 receiverMemberNo;
        public ReqHeader header = new ReqHeader();

        public ReqUndeleteGameMail()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqUndeleteGameMail"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqUndeleteGameMail.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            // Three Int64 values follow gameNo, each counted with GetLongLength.
            length += Serializer.GetLongLength(mailNo);
            length += Serializer.GetLongLength(senderMemberNo);
            length += Serializer.GetLongLength(receiverMemberNo);

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqUndeleteGameMail.nMsgID));

            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            // Three 64-bit values in the order mail, sender, receiver. Because they share a type,
            // a reorder here would load without error but with the values swapped.
            Serializer.SaveLong(stream, mailNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveLong(stream, receiverMemberNo);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgNo != ReqUndeleteGameMail.nMsgID)
                {
                    throw new XDRException("ReqUndeleteGameMail.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            mailNo = Serializer.LoadLong(stream);
            senderMemberNo = Serializer.LoadLong(stream);
            // The receiver is the last field read; Load must read the same count of fields that
            // Save wrote.
            receiverMemberNo = Serializer.LoadLong(stream);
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

    /// <summary>
    /// Puts a target option string between gameNo and contentType, so, unlike the count requests, a
    /// variable-length field sits in the middle of the layout.
    /// </summary>
    public sealed class ReqDeleteAllGameMails : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 190630378;
        private bool bSubMessageFlag = false;

        public int gameNo;
        public string targetOption; 
        public int contentType; 
        public Int64 senderMemberNo;
        public Int64 receiverMemberNo;
        public ReqHeader header = new ReqHeader();

        public ReqDeleteAllGameMails()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqDeleteAllGameMails"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqDeleteAllGameMails.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            // Since the string sits in the middle, the position of every later field depends on
            // the encoded length of targetOption.
            length += Serializer.GetStringLength(targetOption, "utf-8");
            length += Serializer.GetIntLength(contentType);
            length += Serializer.GetLongLength(senderMemberNo);
            length += Serializer.GetLongLength(receiverMemberNo);

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqDeleteAllGameMails.nMsgID));

            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveString(stream, targetOption, "utf-8");
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveLong(stream, receiverMemberNo);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgNo != ReqDeleteAllGameMails.nMsgID)
                {
                    throw new XDRException("ReqDeleteAllGameMails.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            // The string must be read before contentType, or the int and long reads that follow
            // would start inside the string's bytes.
            targetOption = Serializer.LoadString(stream, "utf-8");
            contentType = Serializer.LoadInt(stream);
            senderMemberNo = Serializer.LoadLong(stream);
            receiverMemberNo = Serializer.LoadLong(stream);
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

    /// <summary>
    /// The only message here with a repeated field: a count-prefixed list of content types,
    /// followed by a target option, an offset and a count.
    /// </summary>
    public sealed class ReqGetGameMailList : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 36566010;
        private bool bSubMessageFlag = false;

        public int gameNo;
        /// <summary>
        /// Initialized so GetLength and Save can iterate over it without a null check; Load clears
        /// and refills this same instance.
        /// </summary>
        public List<Int32> contentTypeList = new List<Int32>();
        public string targetOption;
        public int offset;
        public int count;
        public ReqHeader header = new ReqHeader();

        public ReqGetGameMailList()
        {
            bSubMessageFlag = false;
        }

        public override int GetID() { return nMsgID; }

        public override string GetName() { return "ReqGetGameMailList"; }

        public override int GetLength()
        {
            int length = 0;

            if (!bSubMessageFlag) length += Serializer.GetIntLength(ReqGetGameMailList.nMsgID);

            length += Serializer.GetMessageLength(header);

            length += Serializer.GetIntLength(gameNo);
            // Adds four bytes for the element count that Save writes with BinaryWriter, then the
            // size of each element. Example: the list {3, 7} adds 4 + GetIntLength(3) +
            // GetIntLength(7).
            length += 4; foreach (int x in contentTypeList) { length += Serializer.GetIntLength(x); };
            length += Serializer.GetStringLength(targetOption, "utf-8");
            length += Serializer.GetIntLength(offset);
            length += Serializer.GetIntLength(count);

            return length;
        }

        public override void Save(BinaryWriter stream)
        {
            if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(ReqGetGameMailList.nMsgID));

            Serializer.SaveMessage(stream, header);

            Serializer.SaveInt(stream, gameNo);
            // The element count is written directly with BinaryWriter and HostToNetworkOrder, not
            // through Serializer, and Load reads it the same way, so the two sides must keep this
            // pairing. An empty list writes only the count 0.
            stream.Write(IPAddress.HostToNetworkOrder(contentTypeList.Count)); foreach (int x in contentTypeList) { Serializer.SaveInt(stream, x); };
            Serializer.SaveString(stream, targetOption, "utf-8");
            Serializer.SaveInt(stream, offset);
            Serializer.SaveInt(stream, count);
        }

        public override void Load(BinaryReader stream)
        {
            if (!bSubMessageFlag)
            {
                int msgNo = IPAddress.NetworkToHostOrder(stream.ReadInt32());

                if (msgNo != ReqGetGameMailList.nMsgID)
                {
                    throw new XDRException("ReqGetGameMailList.Load() - Invalid message identifier");
                }
            }

            Serializer.LoadMessage(stream, header);

            gameNo = Serializer.LoadInt(stream);
            // Clearing first stops a reused instance from appending to old entries. The count s is
            // read once in the loop initializer; zero or a negative value gives an empty list, and
            // otherwise each element is read with LoadInt in order.
            contentTypeList.Clear(); for (Int32 s = IPAddress.NetworkToHostOrder(stream.ReadInt32()), b = 0; b < s; ++b) { int x = Serializer.LoadInt(stream); contentTypeList.Add(x); };
            targetOption = Serializer.LoadString(stream, "utf-8");
            // Offset and count are read after the string, so their positions shift with the length
            // of targetOption.
            offset = Serializer.LoadInt(stream);
            count = Serializer.LoadInt(stream);
        }

        /// <summary>
        /// Affects only the leading message ID; the list's count prefix is written and read
        /// whatever the flag is.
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
