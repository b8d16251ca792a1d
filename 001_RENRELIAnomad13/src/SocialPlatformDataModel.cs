/*
 * Defines answer messages that each serialize to a flat byte sequence: an optional 32-bit message
 * identifier, then an AnsHeader, then any payload fields, such as an integer count, a single Mail,
 * or a counted list of Mail or Mail2 entries. Every class has GetLength, Save and Load methods
 * that visit the same fields in the same order, so the length reported before writing matches what
 * Save emits and what Load consumes. Raw integers go through IPAddress byte-order conversion, so
 * they travel most significant byte first, while nested values and plain integer fields are handed
 * to Serializer. A private sub-message flag, set through SetSubMessageFlag, removes the leading
 * identifier from all three methods at once.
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
	/// Answer carrying a list of Mail2 entries plus a separate totalCount. The count written on the
	/// wire is taken from mailList.Count, so totalCount is an independent value and is not checked
	/// against the list size.
	/// </summary>
	public sealed class AnsGetReceivedGameMails6 : IMessage
	{
		/// <summary>
		/// Identifier written first when the sub-message flag is clear. Load compares against the
		/// same number written as a literal, so the constant and that literal must be changed
		/// together.
		/// </summary>
		public const int nMsgID = 20048266;

		public AnsHeader header = new AnsHeader();
		public List<Mail2> mailList = new List<Mail2>();

		public int totalCount;

		/// <summary>
		/// When true, the identifier is left out of the length, the write and the read. Sender and
		/// receiver must agree on this setting, or every later field is read four bytes out of
		/// place.
		/// </summary>
		private bool bSubMessageFlag;

		public AnsGetReceivedGameMails6()
		{
			// New instances start in stand-alone form, so the identifier is written and checked
			// unless SetSubMessageFlag(true) is called first.
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetReceivedGameMails6";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			// Accounts for the list count, which Save writes with BinaryWriter.Write(int) as
			// exactly four bytes rather than through Serializer. For example, two mails contribute
			// 4 plus the two mail lengths to this part of the total.
			result += 4;
			// Entries are summed in list order, matching the loop in Save, so the total grows with
			// each entry's own serialized size.
			foreach (IMessage mail in mailList)
			{
				result += Serializer.GetMessageLength(mail);
			}
			result += Serializer.GetIntLength(totalCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				// HostToNetworkOrder reverses the bytes on a little-endian host, so BinaryWriter's
				// little-endian write puts the identifier on the wire most significant byte first.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			// The count comes before the entries so that Load knows how many to read. An empty
			// list writes four zero bytes, and no entries follow.
			stream.Write(IPAddress.HostToNetworkOrder(mailList.Count));
			foreach (IMessage mail in mailList)
			{
				Serializer.SaveMessage(stream, mail);
			}
			// totalCount follows the last entry. Moving it would shift every field Load reads
			// after the list.
			Serializer.SaveInt(stream, totalCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				// Reverses the byte swap from Save, so a value written as HostToNetworkOrder(x)
				// reads back as x.
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 20048266)
				{
					throw new XDRException("AnsGetReceivedGameMails6.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			// Cleared first so that loading into a reused instance replaces the earlier entries
			// instead of appending to them.
			mailList.Clear();
			int networkToHostOrder2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// A zero or negative count never enters the loop and leaves the list empty. Each pass
			// builds a fresh Mail2, so no two entries share an instance.
			for (int i = 0; i < networkToHostOrder2; i++)
			{
				Mail2 mail = new Mail2();
				Serializer.LoadMessage(stream, mail);
				mailList.Add(mail);
			}
			// Read only after every entry, matching its position in Save.
			totalCount = Serializer.LoadInt(stream);
		}

		/// <summary>
		/// Takes effect on the next GetLength, Save or Load call, since each one checks the flag
		/// when it runs. Set it before measuring and writing, so the two agree.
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

	/// <summary>
	/// Answer that wraps exactly one Mail after the header. There is no count, so one Mail is
	/// always written and read.
	/// </summary>
	public sealed class AnsGetReceivedGameMail : IMessage
	{
		public const int nMsgID = 150413258;

		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Created by the field initializer, so Load can fill it in place through
		/// Serializer.LoadMessage without a null check.
		/// </summary>
		public Mail mail = new Mail();

		private bool bSubMessageFlag;

		public AnsGetReceivedGameMail()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetReceivedGameMail";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			// The total is the identifier (when present), plus the header, plus the mail: the same
			// three parts that Save writes, in the same order.
			result += Serializer.GetMessageLength(mail);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			// The mail is written directly after the header. Load reads the two back in this
			// order.
			Serializer.SaveMessage(stream, mail);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// Any other leading integer throws XDRException before the header or mail is read.
				if (networkToHostOrder != 150413258)
				{
					throw new XDRException("AnsGetReceivedGameMail.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			Serializer.LoadMessage(stream, mail);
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

	/// <summary>
	/// Answer holding only a header and an integer mailCount. The numbered count answers below
	/// share exactly this layout and differ only in identifier, so with the sub-message flag set
	/// their bytes are indistinguishable.
	/// </summary>
	public sealed class AnsGetNewGameMailCount : IMessage
	{
		public const int nMsgID = 34743370;

		public AnsHeader header = new AnsHeader();

		public int mailCount;

		private bool bSubMessageFlag;

		public AnsGetNewGameMailCount()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetNewGameMailCount";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			// mailCount goes through Serializer rather than a raw Write, so its size comes from
			// Serializer.GetIntLength and not from the fixed 4 used for list counts.
			result += Serializer.GetIntLength(mailCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			// The count is written after the header. GetLength and Load use the same order.
			Serializer.SaveInt(stream, mailCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// A stream that starts with another identifier, including one from a sibling count
				// answer, throws here before the header is read.
				if (networkToHostOrder != 34743370)
				{
					throw new XDRException("AnsGetNewGameMailCount.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			// Overwrites any previous value. No range is enforced, so zero or negative counts load
			// as given.
			mailCount = Serializer.LoadInt(stream);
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

	/// <summary>
	/// Same header-plus-count layout as AnsGetNewGameMailCount. Only nMsgID and the returned name
	/// differ.
	/// </summary>
	public sealed class AnsGetNewGameMailCount2 : IMessage
	{
		public const int nMsgID = 130807578;

		public AnsHeader header = new AnsHeader();

		public int mailCount;

		private bool bSubMessageFlag;

		public AnsGetNewGameMailCount2()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetNewGameMailCount2";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			result += Serializer.GetIntLength(mailCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, mailCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// The literal repeats nMsgID, so changing one without the other makes every Load
				// of this class fail.
				if (networkToHostOrder != 130807578)
				{
					throw new XDRException("AnsGetNewGameMailCount2.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			mailCount = Serializer.LoadInt(stream);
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

	/// <summary>
	/// Same header-plus-count layout again, under its own identifier.
	/// </summary>
	public sealed class AnsGetNewGameMailCount3 : IMessage
	{
		public const int nMsgID = 214695274;

		public AnsHeader header = new AnsHeader();

		public int mailCount;

		private bool bSubMessageFlag;

		public AnsGetNewGameMailCount3()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetNewGameMailCount3";
		}

		public override int GetLength()
		{
			int result = 0;
			// In sub-message form the length is just the header plus mailCount.
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			result += Serializer.GetIntLength(mailCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, mailCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 214695274)
				{
					throw new XDRException("AnsGetNewGameMailCount3.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			mailCount = Serializer.LoadInt(stream);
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

	/// <summary>
	/// Another header-plus-count answer. Only the identifier separates its bytes from the classes
	/// above.
	/// </summary>
	public sealed class AnsGetNewGameMailCount4 : IMessage
	{
		public const int nMsgID = 97253146;

		public AnsHeader header = new AnsHeader();

		public int mailCount;

		private bool bSubMessageFlag;

		public AnsGetNewGameMailCount4()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetNewGameMailCount4";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			result += Serializer.GetIntLength(mailCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, mailCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// A mismatch stops the read immediately, leaving header and mailCount as they were
				// before the call.
				if (networkToHostOrder != 97253146)
				{
					throw new XDRException("AnsGetNewGameMailCount4.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			mailCount = Serializer.LoadInt(stream);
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

	/// <summary>
	/// Header-plus-count answer, laid out identically to the new-mail count answers but with its
	/// own identifier.
	/// </summary>
	public sealed class AnsGetReceivedGameMailCount : IMessage
	{
		public const int nMsgID = 182199898;

		public AnsHeader header = new AnsHeader();

		public int mailCount;

		private bool bSubMessageFlag;

		public AnsGetReceivedGameMailCount()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetReceivedGameMailCount";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			result += Serializer.GetIntLength(mailCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			// mailCount is the last field. Nothing is written after it.
			Serializer.SaveInt(stream, mailCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 182199898)
				{
					throw new XDRException("AnsGetReceivedGameMailCount.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			mailCount = Serializer.LoadInt(stream);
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

	/// <summary>
	/// Same header-plus-count layout, again differing only in identifier.
	/// </summary>
	public sealed class AnsGetReceivedGameMailCount2 : IMessage
	{
		public const int nMsgID = 3006810;

		public AnsHeader header = new AnsHeader();

		public int mailCount;

		private bool bSubMessageFlag;

		public AnsGetReceivedGameMailCount2()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetReceivedGameMailCount2";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			result += Serializer.GetIntLength(mailCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, mailCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// Rejects any identifier except this class's own constant.
				if (networkToHostOrder != 3006810)
				{
					throw new XDRException("AnsGetReceivedGameMailCount2.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			mailCount = Serializer.LoadInt(stream);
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

	/// <summary>
	/// Same header-plus-count layout, distinguished only by nMsgID.
	/// </summary>
	public sealed class AnsGetReceivedGameMailCount3 : IMessage
	{
		public const int nMsgID = 187563978;

		public AnsHeader header = new AnsHeader();

		public int mailCount;

		private bool bSubMessageFlag;

		public AnsGetReceivedGameMailCount3()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetReceivedGameMailCount3";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			result += Serializer.GetIntLength(mailCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, mailCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 187563978)
				{
					throw new XDRException("AnsGetReceivedGameMailCount3.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			// Reads the count from the bytes that follow the header.
			mailCount = Serializer.LoadInt(stream);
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

	/// <summary>
	/// Answer with no payload beyond the header. In sub-message form its bytes are the header
	/// alone.
	/// </summary>
	public sealed class AnsUndeleteGameMail : IMessage
	{
		public const int nMsgID = 165377002;

		public AnsHeader header = new AnsHeader();

		private bool bSubMessageFlag;

		public AnsUndeleteGameMail()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsUndeleteGameMail";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			// With the flag clear, this is the identifier length plus the header length. Nothing
			// else is counted.
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 165377002)
				{
					throw new XDRException("AnsUndeleteGameMail.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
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

	/// <summary>
	/// Header-only answer with the same layout as AnsUndeleteGameMail and a different identifier.
	/// </summary>
	public sealed class AnsDeleteAllGameMails : IMessage
	{
		public const int nMsgID = 127444106;

		public AnsHeader header = new AnsHeader();

		private bool bSubMessageFlag;

		public AnsDeleteAllGameMails()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsDeleteAllGameMails";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 127444106)
				{
					throw new XDRException("AnsDeleteAllGameMails.Load() - Invalid message identifier");
				}
			}
			// Load reads nothing after the header, so any trailing bytes remain in the stream for
			// the caller.
			Serializer.LoadMessage(stream, header);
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

	/// <summary>
	/// Same layout as AnsGetReceivedGameMails6: header, four-byte count, entries, then totalCount.
	/// Its entries are Mail instead of Mail2.
	/// </summary>
	public sealed class AnsGetGameMailList : IMessage
	{
		public const int nMsgID = 138532346;

		public AnsHeader header = new AnsHeader();
		public List<Mail> mailList = new List<Mail>();

		public int totalCount;

		private bool bSubMessageFlag;

		public AnsGetGameMailList()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsGetGameMailList";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			// Fixed four bytes for the raw count written by Save. For example, an empty list adds
			// just 4 here and nothing in the loop.
			result += 4;
			foreach (IMessage mail in mailList)
			{
				result += Serializer.GetMessageLength(mail);
			}
			result += Serializer.GetIntLength(totalCount);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
			// Converted to network order like the identifier, so Load must reverse it with
			// NetworkToHostOrder before using it as a loop bound.
			stream.Write(IPAddress.HostToNetworkOrder(mailList.Count));
			foreach (IMessage mail in mailList)
			{
				Serializer.SaveMessage(stream, mail);
			}
			Serializer.SaveInt(stream, totalCount);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 138532346)
				{
					throw new XDRException("AnsGetGameMailList.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			// Clearing before the read keeps earlier entries from surviving a second Load.
			mailList.Clear();
			int networkToHostOrder2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < networkToHostOrder2; i++)
			{
				// A new Mail is created for each entry so that each one loads into its own object.
				Mail mail = new Mail();
				Serializer.LoadMessage(stream, mail);
				mailList.Add(mail);
			}
			// totalCount is read last and is not compared with the number of entries just loaded.
			totalCount = Serializer.LoadInt(stream);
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

	/// <summary>
	/// Header-only answer with its own identifier. It carries no payload fields.
	/// </summary>
	public sealed class AnsSendLineAppLinkMessageByMid : IMessage
	{
		public const int nMsgID = 39542410;

		public AnsHeader header = new AnsHeader();

		private bool bSubMessageFlag;

		public AnsSendLineAppLinkMessageByMid()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsSendLineAppLinkMessageByMid";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			// Only the header follows the optional identifier.
			Serializer.SaveMessage(stream, header);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 39542410)
				{
					throw new XDRException("AnsSendLineAppLinkMessageByMid.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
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

	/// <summary>
	/// Header-only answer, laid out the same as the one above and differing in identifier and name.
	/// </summary>
	public sealed class AnsSendLineAppLinkMessageByMemberNo : IMessage
	{
		public const int nMsgID = 192262938;

		public AnsHeader header = new AnsHeader();

		private bool bSubMessageFlag;

		public AnsSendLineAppLinkMessageByMemberNo()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsSendLineAppLinkMessageByMemberNo";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// Rejects any identifier except this class's own constant.
				if (networkToHostOrder != 192262938)
				{
					throw new XDRException("AnsSendLineAppLinkMessageByMemberNo.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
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

	/// <summary>
	/// Header-only answer under its own identifier, with the same optional-identifier rule as every
	/// class here.
	/// </summary>
	public sealed class AnsRegisterLineTimelineActivity : IMessage
	{
		public const int nMsgID = 14483338;

		public AnsHeader header = new AnsHeader();

		private bool bSubMessageFlag;

		public AnsRegisterLineTimelineActivity()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsRegisterLineTimelineActivity";
		}

		public override int GetLength()
		{
			int result = 0;
			if (!bSubMessageFlag)
			{
				result += Serializer.GetIntLength(nMsgID);
			}
			result += Serializer.GetMessageLength(header);
			return result;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int networkToHostOrder = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (networkToHostOrder != 14483338)
				{
					throw new XDRException("AnsRegisterLineTimelineActivity.Load() - Invalid message identifier");
				}
			}
			// The header is the only field read, mirroring Save.
			Serializer.LoadMessage(stream, header);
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
