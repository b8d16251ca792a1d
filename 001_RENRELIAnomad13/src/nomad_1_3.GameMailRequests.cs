/*
 * Eleven sealed request messages each turn a shared ReqHeader plus their own numbers, strings and
 * number lists into bytes on a BinaryWriter, and read them back from a BinaryReader. Every type
 * follows one pattern: GetLength adds up the encoded size, Save writes the fields, and Load reads
 * them in exactly the same order, so the three must change together, field by field. Unless the
 * sub-message flag is set, Save first writes the type's constant ID in network byte order, and
 * Load checks it against its own constant, throwing an XDRException on mismatch. Lists travel as a
 * four-byte count followed by their entries.
 */
using System;
using System.Collections.Generic;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Request carrying only the header and one 64-bit member number; the smallest layout in the
    /// file and the plainest case of the shared pattern.
    /// </summary>
    public sealed class ReqGetNewMsg : RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// Wire identifier for this type. It differs from every other ID in this file, which is
        /// what lets Load reject bytes written by another type when the ID is present.
        /// </summary>
        public const int nMsgID = 58571898;
        /// <summary>
        /// When true the message is embedded in another one, so the leading ID is not counted,
        /// written or read; the constructor starts it as false.
        /// </summary>
        private bool bSubMessageFlag;


        /// <summary>
        /// Created with the message so Save and Load always have an instance to hand to Serializer;
        /// Load fills this object and never assigns a new one.
        /// </summary>
        public ReqHeader header = new ReqHeader();
        public Int64 memberNo;


        /// <summary>
        /// Starts as a top-level message, so the ID prefix is included until
        /// SetSubMessageFlag(true) is called.
        /// </summary>
        public ReqGetNewMsg()
        {
            bSubMessageFlag = false;

        }


        /// <summary>
        /// Same value that Save writes as the prefix and Load compares against.
        /// </summary>
        public override int GetID()
        {
            return nMsgID;
        }

        /// <summary>
        /// Returns the same literal that appears in Load's exception text; renaming the class
        /// changes neither.
        /// </summary>
        public override string GetName()
        {
            return "ReqGetNewMsg";
        }

        /// <summary>
        /// Byte count of what Save would write with the current field values; the result depends on
        /// the header's own length, so compute it after the header is filled in.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            // The ID prefix is counted only for a top-level message, using the same test as Save
            // and Load so the count matches the bytes written.
            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(memberNo);



            return nLength;
        }

        /// <summary>
        /// Writes the ID when top-level, then the header, then memberNo; this order is the wire
        /// format and must equal the order in Load.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, memberNo);


        }
        /// <summary>
        /// Reads into this instance in place, overwriting earlier values; the stream must sit at
        /// the ID, or at the header when the sub-message flag is set.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                // On mismatch the exception is thrown after four bytes have been consumed but
                // before any field is touched, so the object keeps its previous values.
                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqGetNewMsg.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            memberNo = Serializer.LoadLong(stream);


        }
        /// <summary>
        /// Set this before GetLength, Save or Load runs, since all three read it; if writer and
        /// reader disagree, the reader takes the first four header bytes as an ID, or the ID as
        /// header bytes.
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
    /// Request with a game number, sender and receiver member numbers, a content type and a UTF-8
    /// content string.
    /// </summary>
    public sealed class ReqSendGameMail : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 228467354;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        public Int32 gameNo;
        public Int64 senderMemberNo;
        public Int64 receiverMemberNo;
        public Int32 contentType;
        /// <summary>
        /// Encoded as UTF-8 by Serializer in GetLength, Save and Load alike; the encoding name must
        /// match in all three or the counted and written sizes disagree.
        /// </summary>
        public String content;


        public ReqSendGameMail()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqSendGameMail";
        }

        /// <summary>
        /// Unlike ReqGetNewMsg the size depends on content, so its length comes from Serializer
        /// with the UTF-8 encoding rather than from the character count; a non-ASCII character
        /// takes two to four bytes in UTF-8.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);
            nLength += Serializer.GetLongLength(senderMemberNo);
            nLength += Serializer.GetLongLength(receiverMemberNo);
            nLength += Serializer.GetIntLength(contentType);
            nLength += Serializer.GetStringLength(content, "utf-8");



            return nLength;
        }

        /// <summary>
        /// Order is header, gameNo, senderMemberNo, receiverMemberNo, contentType, content. The two
        /// member numbers are adjacent longs, so swapping them here alone would silently exchange
        /// sender and receiver on the reading side.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveLong(stream, receiverMemberNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveString(stream, content, "utf-8");


        }
        /// <summary>
        /// Mirrors Save step for step; a top-level instance refuses a stream whose first Int32 is
        /// not this type's ID.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqSendGameMail.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            // Each Serializer load consumes exactly the bytes its Save counterpart wrote, so these
            // assignments must keep Save's order.
            gameNo = Serializer.LoadInt(stream);
            senderMemberNo = Serializer.LoadLong(stream);
            receiverMemberNo = Serializer.LoadLong(stream);
            contentType = Serializer.LoadInt(stream);
            // Overwrites any previous content; the string is the last field, so it ends this
            // message's bytes in the stream.
            content = Serializer.LoadString(stream, "utf-8");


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
    /// Multi-receiver form of ReqSendGameMail: the single receiver becomes a list of 64-bit member
    /// numbers placed between senderMemberNo and contentType.
    /// </summary>
    public sealed class ReqSendGameMails : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 82256762;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        public Int32 gameNo;
        public Int64 senderMemberNo;
        /// <summary>
        /// Initialised with the message so GetLength and Save can iterate it at once; an empty list
        /// is encoded as a count of zero with no entries.
        /// </summary>
        public List<Int64> receiverMemberNoList = new List<Int64>();
        public Int32 contentType;
        public String content;


        public ReqSendGameMails()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqSendGameMails";
        }

        /// <summary>
        /// Size is the fixed fields, plus four bytes for the count prefix, plus one long per
        /// receiver; with three receivers the list part is 4 plus three times Serializer's long
        /// length.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);
            nLength += Serializer.GetLongLength(senderMemberNo);
            // The literal 4 matches the Int32 count that Save writes through BinaryWriter.Write,
            // which always writes four bytes for an int.
            nLength += 4;
            foreach(Int64 iter in receiverMemberNoList)
                nLength += Serializer.GetLongLength(iter);
            nLength += Serializer.GetIntLength(contentType);
            nLength += Serializer.GetStringLength(content, "utf-8");



            return nLength;
        }

        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, senderMemberNo);
            // The count bypasses Serializer and is converted to big-endian first; on a
            // little-endian machine a count of 3 goes out as bytes 00 00 00 03, and Load reads it
            // back with NetworkToHostOrder.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((Int32)receiverMemberNoList.Count));
            foreach(Int64 iter in receiverMemberNoList)
                Serializer.SaveLong(stream, iter);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveString(stream, content, "utf-8");


        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqSendGameMails.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);
            senderMemberNo = Serializer.LoadLong(stream);
            // Cleared first so a reused instance does not append these numbers to those from an
            // earlier Load; the list is already empty if reading the count then fails.
            receiverMemberNoList.Clear();
            // A count of zero or below skips the loop and leaves the list empty; a positive count
            // reads that many longs before contentType.
            int nReceiverMemberNoListCount  = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));
            for(int i = 0; i < nReceiverMemberNoListCount; i++)
            {
                 Int64 _receiverMemberNo = Serializer.LoadLong(stream);
                 receiverMemberNoList.Add(_receiverMemberNo);
            }
            // contentType and content come after the list, so any disagreement about the count
            // moves both to the wrong bytes.
            contentType = Serializer.LoadInt(stream);
            content = Serializer.LoadString(stream, "utf-8");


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
    /// Request naming one mail by its 64-bit mailNo and carrying a new content type and UTF-8
    /// content; no game or member numbers are sent.
    /// </summary>
    public sealed class ReqModifyGameMail : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 98808474;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        public Int64 mailNo;
        public Int32 contentType;
        public String content;


        public ReqModifyGameMail()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqModifyGameMail";
        }

        /// <summary>
        /// Adds the header, one long, one int and the UTF-8 content, in the order Save writes them.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(mailNo);
            nLength += Serializer.GetIntLength(contentType);
            nLength += Serializer.GetStringLength(content, "utf-8");



            return nLength;
        }

        /// <summary>
        /// Layout is header, mailNo, contentType, content; ReqModifyGameMail2 puts two more longs
        /// between mailNo and contentType, so the two layouts cannot stand in for each other.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, mailNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveString(stream, content, "utf-8");


        }
        /// <summary>
        /// Reads the same four parts that Save wrote; content is last, so its length decides where
        /// the next bytes in the stream begin.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqModifyGameMail.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            mailNo = Serializer.LoadLong(stream);
            contentType = Serializer.LoadInt(stream);
            content = Serializer.LoadString(stream, "utf-8");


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
    /// Extended form of ReqModifyGameMail that also carries sender and receiver member numbers
    /// right after mailNo.
    /// </summary>
    public sealed class ReqModifyGameMail2 : RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// The rest of the layout differs from ReqModifyGameMail, so this distinct ID is what stops
        /// one type's Load from misreading the other's bytes while the ID prefix is in use.
        /// </summary>
        public const int nMsgID = 220844154;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        public Int64 mailNo;
        public Int64 senderMemberNo;
        public Int64 receiverMemberNo;
        public Int32 contentType;
        public String content;


        public ReqModifyGameMail2()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqModifyGameMail2";
        }

        /// <summary>
        /// Three longs, one int and the UTF-8 content after the header; only the header and content
        /// vary in size.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(mailNo);
            nLength += Serializer.GetLongLength(senderMemberNo);
            nLength += Serializer.GetLongLength(receiverMemberNo);
            nLength += Serializer.GetIntLength(contentType);
            nLength += Serializer.GetStringLength(content, "utf-8");



            return nLength;
        }

        /// <summary>
        /// Writes mailNo, senderMemberNo and receiverMemberNo back to back; their relative order is
        /// the only thing telling them apart on the wire.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, mailNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveLong(stream, receiverMemberNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveString(stream, content, "utf-8");


        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqModifyGameMail2.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            // These three longs must be read in the order Save wrote them, or mail, sender and
            // receiver numbers trade places with no error raised.
            mailNo = Serializer.LoadLong(stream);
            senderMemberNo = Serializer.LoadLong(stream);
            receiverMemberNo = Serializer.LoadLong(stream);
            contentType = Serializer.LoadInt(stream);
            content = Serializer.LoadString(stream, "utf-8");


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
    /// Header plus a list of 64-bit mail numbers and nothing else; the list is the whole body.
    /// </summary>
    public sealed class ReqModifyGameMailReceivedTime : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 240211162;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// An empty list still costs the four-byte count in GetLength and Save.
        /// </summary>
        public List<Int64> mailNoList = new List<Int64>();


        public ReqModifyGameMailReceivedTime()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqModifyGameMailReceivedTime";
        }

        /// <summary>
        /// For a top-level message with two mail numbers the result is the ID length, the header
        /// length, 4, and two long lengths.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += 4;
            foreach(Int64 iter in mailNoList)
                nLength += Serializer.GetLongLength(iter);



            return nLength;
        }

        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            // Same big-endian count prefix as in ReqSendGameMails, written straight to the
            // BinaryWriter.
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((Int32)mailNoList.Count));
            foreach(Int64 iter in mailNoList)
                Serializer.SaveLong(stream, iter);


        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqModifyGameMailReceivedTime.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            // Cleared before the count is read, so this Load replaces the list rather than
            // extending it.
            mailNoList.Clear();
            int nMailNoListCount  = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));
            // Loops only for a positive count; each pass appends one long in stream order.
            for(int i = 0; i < nMailNoListCount; i++)
            {
                 Int64 _mailNo = Serializer.LoadLong(stream);
                 mailNoList.Add(_mailNo);
            }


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
    /// Single-mail counterpart of ReqModifyGameMailReceivedTime: instead of a list it carries one
    /// mailNo plus sender and receiver numbers, all 64-bit.
    /// </summary>
    public sealed class ReqModifyGameMailReceivedTime2 : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 211817418;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        public Int64 mailNo;
        public Int64 senderMemberNo;
        public Int64 receiverMemberNo;


        public ReqModifyGameMailReceivedTime2()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqModifyGameMailReceivedTime2";
        }

        /// <summary>
        /// No string or list in the body, so the result changes only with the header and the
        /// sub-message flag.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetLongLength(mailNo);
            nLength += Serializer.GetLongLength(senderMemberNo);
            nLength += Serializer.GetLongLength(receiverMemberNo);



            return nLength;
        }

        /// <summary>
        /// Header then three longs; nothing follows receiverMemberNo, so it ends this message's
        /// bytes.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveLong(stream, mailNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveLong(stream, receiverMemberNo);


        }
        /// <summary>
        /// The three longs are read in Save's order; after the ID check nothing else here can
        /// reject the input.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqModifyGameMailReceivedTime2.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            mailNo = Serializer.LoadLong(stream);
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
    /// Deletion request whose body is a targetOption string followed by a list of mail numbers;
    /// here a string comes before the count.
    /// </summary>
    public sealed class ReqDeleteGameMail : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 138090714;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        /// <summary>
        /// Sent as UTF-8 with no check in this type, so any string, including one the receiver may
        /// refuse, passes through.
        /// </summary>
        public String targetOption;
        public List<Int64> mailNoList = new List<Int64>();


        public ReqDeleteGameMail()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqDeleteGameMail";
        }

        /// <summary>
        /// The string's encoded size is variable, so where the count prefix starts in the stream
        /// depends on targetOption's length.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetStringLength(targetOption, "utf-8");
            nLength += 4;
            foreach(Int64 iter in mailNoList)
                nLength += Serializer.GetLongLength(iter);



            return nLength;
        }

        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            // The string must be written before the count, since Load reads the count directly
            // after the string's bytes.
            Serializer.SaveString(stream, targetOption, "utf-8");
            stream.Write(System.Net.IPAddress.HostToNetworkOrder((Int32)mailNoList.Count));
            foreach(Int64 iter in mailNoList)
                Serializer.SaveLong(stream, iter);


        }
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqDeleteGameMail.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            // Read before the list; reversing these steps would take string bytes as the count.
            targetOption = Serializer.LoadString(stream, "utf-8");
            mailNoList.Clear();
            // A count of zero or below leaves the list empty; a positive count appends that many
            // longs.
            int nMailNoListCount  = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));
            for(int i = 0; i < nMailNoListCount; i++)
            {
                 Int64 _mailNo = Serializer.LoadLong(stream);
                 mailNoList.Add(_mailNo);
            }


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
    /// Single-mail deletion carrying targetOption, then mailNo, senderMemberNo and
    /// receiverMemberNo.
    /// </summary>
    public sealed class ReqDeleteGameMail2 : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 30891066;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        public String targetOption;
        public Int64 mailNo;
        public Int64 senderMemberNo;
        public Int64 receiverMemberNo;


        public ReqDeleteGameMail2()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqDeleteGameMail2";
        }

        /// <summary>
        /// One UTF-8 string and three longs after the header; only the header and targetOption vary
        /// in size.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetStringLength(targetOption, "utf-8");
            nLength += Serializer.GetLongLength(mailNo);
            nLength += Serializer.GetLongLength(senderMemberNo);
            nLength += Serializer.GetLongLength(receiverMemberNo);



            return nLength;
        }

        /// <summary>
        /// The string leads the body, so the three longs land at offsets set by targetOption's
        /// encoded length.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveString(stream, targetOption, "utf-8");
            Serializer.SaveLong(stream, mailNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveLong(stream, receiverMemberNo);


        }
        /// <summary>
        /// Reads targetOption first and then the three longs, matching Save exactly.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqDeleteGameMail2.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            targetOption = Serializer.LoadString(stream, "utf-8");
            mailNo = Serializer.LoadLong(stream);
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
    /// Query with game number, sender number, content type, a 64-bit mailNoOffset and an Int32
    /// count; values go out as given, so a zero or negative count reaches the receiver unchanged.
    /// </summary>
    public sealed class ReqGetSentGameMails : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 174148218;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        public Int32 gameNo;
        public Int64 senderMemberNo;
        public Int32 contentType;
        public Int64 mailNoOffset;
        /// <summary>
        /// A plain Int32 field, not a list length; nothing in this type ties it to any collection
        /// or to the number of bytes read.
        /// </summary>
        public Int32 count;


        public ReqGetSentGameMails()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetSentGameMails";
        }

        /// <summary>
        /// Three ints and two longs after the header; no string or list, so the size changes only
        /// with the header and the flag.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);
            nLength += Serializer.GetLongLength(senderMemberNo);
            nLength += Serializer.GetIntLength(contentType);
            nLength += Serializer.GetLongLength(mailNoOffset);
            nLength += Serializer.GetIntLength(count);



            return nLength;
        }

        /// <summary>
        /// Order is gameNo, senderMemberNo, contentType, mailNoOffset, count, alternating int and
        /// long widths, so any reorder here must be matched in Load and GetLength.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveLong(stream, mailNoOffset);
            Serializer.SaveInt(stream, count);


        }
        /// <summary>
        /// Reads the five fields in Save's order; no range check is applied to mailNoOffset or
        /// count.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqGetSentGameMails.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);
            senderMemberNo = Serializer.LoadLong(stream);
            contentType = Serializer.LoadInt(stream);
            mailNoOffset = Serializer.LoadLong(stream);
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
    /// Variant of ReqGetSentGameMails that replaces mailNoOffset and count with a basisYmdt string
    /// plus pageNo and pageSize.
    /// </summary>
    public sealed class ReqGetSentGameMails2 : RENRELIA.XDR.IMessage
    {
        public const int nMsgID = 138322410;
        private bool bSubMessageFlag;


        public ReqHeader header = new ReqHeader();
        public Int32 gameNo;
        public Int64 senderMemberNo;
        public Int32 contentType;
        /// <summary>
        /// Carried as an opaque UTF-8 string; this type neither parses nor checks its format.
        /// </summary>
        public String basisYmdt;
        public Int32 pageNo;
        public Int32 pageSize;


        public ReqGetSentGameMails2()
        {
            bSubMessageFlag = false;

        }


        public override int GetID()
        {
            return nMsgID;
        }

        public override string GetName()
        {
            return "ReqGetSentGameMails2";
        }

        /// <summary>
        /// basisYmdt is the only variable-size body field, so with the header it fully decides the
        /// result.
        /// </summary>
        public override int GetLength()
        {
            int nLength = 0;

            if (bSubMessageFlag == false)
                nLength += Serializer.GetIntLength(nMsgID);

            nLength += Serializer.GetMessageLength(header);
            nLength += Serializer.GetIntLength(gameNo);
            nLength += Serializer.GetLongLength(senderMemberNo);
            nLength += Serializer.GetIntLength(contentType);
            nLength += Serializer.GetStringLength(basisYmdt, "utf-8");
            nLength += Serializer.GetIntLength(pageNo);
            nLength += Serializer.GetIntLength(pageSize);



            return nLength;
        }

        /// <summary>
        /// The string sits mid-layout, so pageNo and pageSize follow at offsets that depend on
        /// basisYmdt's encoded length.
        /// </summary>
        public override void Save(System.IO.BinaryWriter stream)
        {
            if (bSubMessageFlag == false)
                stream.Write(System.Net.IPAddress.HostToNetworkOrder((int)nMsgID));

            Serializer.SaveMessage(stream, header);
            Serializer.SaveInt(stream, gameNo);
            Serializer.SaveLong(stream, senderMemberNo);
            Serializer.SaveInt(stream, contentType);
            Serializer.SaveString(stream, basisYmdt, "utf-8");
            Serializer.SaveInt(stream, pageNo);
            Serializer.SaveInt(stream, pageSize);


        }
        /// <summary>
        /// A top-level instance checks the ID first; pageNo and pageSize are taken as read, with no
        /// check on zero or negative values.
        /// </summary>
        public override void Load(System.IO.BinaryReader stream)
        {
            if (bSubMessageFlag == false)
            {
                int nID = (System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()));

                if (nID != nMsgID)
                    throw new XDR.XDRException("ReqGetSentGameMails2.Load() - Invalid message identifier");
            }

            Serializer.LoadMessage(stream, header);
            gameNo = Serializer.LoadInt(stream);
            senderMemberNo = Serializer.LoadLong(stream);
            contentType = Serializer.LoadInt(stream);
            // Must be read before pageNo and pageSize, because they begin right after the string's
            // bytes.
            basisYmdt = Serializer.LoadString(stream, "utf-8");
            pageNo = Serializer.LoadInt(stream);
            pageSize = Serializer.LoadInt(stream);


        }
        /// <summary>
        /// As in every type here, the flag must agree between writer and reader or the first four
        /// bytes are misread.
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
