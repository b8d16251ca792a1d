/*
 * Converts a set of request messages to and from a binary stream, one sealed class per request,
 * each with its own integer message ID. In every class, GetLength, Save and Load take the fields
 * in the same order. That order is an optional big-endian message ID, then the ReqHeader, then the
 * UTF-8 strings serviceDomain, oauthProvider, gameNo and memberNo, then a tail. The tail is a
 * count-prefixed list of opponent strings, two longs (offsetNum then count), or nothing. The
 * private bSubMessageFlag decides whether the ID is counted, written and checked, and
 * SetSubMessageFlag must set it before those calls. Load throws XDRException when a leading ID
 * does not match.
 */
namespace RENRELIA.nomad_1_3 {
	using System;
	using System.IO;
	using System.Net;
	using System.Collections.Generic;
	using RENRELIA;
	using RENRELIA.XDR.Translator;


	/// <summary>
	/// Carries four identifying strings plus a list of opponent strings. Its byte layout is the
	/// same as ReqAmigoAcceptMates, ReqAmigoRejectMates, ReqAmigoDismissMates and
	/// ReqAmigoGetRelations, so on the wire only the leading nMsgID tells these five apart.
	/// </summary>
	public sealed class ReqAmigoProposeMates : RENRELIA.XDR.IMessage {
		/// <summary>
		/// Save writes this value first and Load compares the first four bytes against it, so any
		/// change must be made on the writing and the reading side together.
		/// </summary>
		public const int nMsgID = 216291066;

		/// <summary>
		/// Created at construction so GetLength, Save and Load always have an instance to pass to
		/// the Serializer; Load hands this same object to LoadMessage rather than assigning a new
		/// one.
		/// </summary>
		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		/// <summary>
		/// Starts empty, so a freshly built message saves a count of zero and no items.
		/// </summary>
		public System.Collections.Generic.List<string> opponents = new System.Collections.Generic.List<string>();

		/// <summary>
		/// False by default, meaning the message stands alone and begins with its ID. When true,
		/// GetLength, Save and Load all skip the ID, so the reader must already know which type to
		/// expect.
		/// </summary>
		private bool bSubMessageFlag;

		public ReqAmigoProposeMates() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoProposeMates";
		}

		/// <summary>
		/// Sums the byte sizes of the fields in the same order Save writes them. Any field added to
		/// or removed from Save must be matched here, or the reported length will disagree with the
		/// bytes actually written.
		/// </summary>
		public override int GetLength() {
			int nLength = 0;

			// Skipped for a sub-message, matching the ID that Save leaves out in the same case.
			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			// The header's size comes from the header itself, so changes inside ReqHeader are
			// reflected here without editing this class.
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");

			// Array Length
			nLength += 4;
			// The 4 added above is the element count, which Save writes as one Int32 through
			// BinaryWriter. Each item then adds its own string size, so two opponents give 4 plus
			// both string sizes, and an empty list gives just 4.
			foreach (string item in opponents) {
				nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(item, "utf-8");
			}

			return nLength;
		}

		/// <summary>
		/// Writes the fields in wire order; each write advances the stream, so the order of these
		/// calls is the order Load must read them.
		/// </summary>
		public override void Save(System.IO.BinaryWriter stream) {
			// HostToNetworkOrder makes the ID big-endian whatever the host's byte order; Load
			// undoes this with NetworkToHostOrder.
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");
			// The count goes out before the items so Load knows how many strings follow; it is
			// taken from the list as it stands when Save runs.
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
			foreach (string item in opponents) {
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, item, "utf-8");
			}

		}

		/// <summary>
		/// Reads the fields back in the exact order Save wrote them and assigns them to this
		/// instance. The stream must sit at the start of the message, or at the header when the
		/// sub-message flag is set.
		/// </summary>
		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				// Reverses the big-endian conversion Save applied, so a value written from nMsgID
				// compares equal here.
				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				// A mismatch means the bytes hold another message type or the stream is
				// misaligned. The throw happens before any field is read, so the object keeps its
				// previous values.
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoProposeMates.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			// Read as a big-endian Int32; a zero or negative value makes the loop below run no
			// times, leaving opponents empty.
			int opponentsLength = (int)IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
			// Clearing first drops strings from an earlier Load or set by the caller, so after
			// this loop the list holds only what was read here.
			opponents.Clear();
			for (int nIndex = 0; nIndex < opponentsLength; nIndex++) {
				// Each string is read with the same UTF-8 encoding Save used for the items, in the
				// order they were written.
				string newopponents = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

				opponents.Add(newopponents);
			}
		}

		/// <summary>
		/// Must be called before GetLength, Save or Load for the flag to affect them. The writer
		/// and the reader must use the same value, since a sub-message carries no ID to check.
		/// </summary>
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Same fields, wire layout and method flow as ReqAmigoProposeMates, differing only in nMsgID
	/// and in the name used by GetName and the Load error text.
	/// </summary>
	public sealed class ReqAmigoAcceptMates : RENRELIA.XDR.IMessage {
		/// <summary>
		/// This is the only value that separates this message's bytes from the other opponent-list
		/// requests when the ID is present.
		/// </summary>
		public const int nMsgID = 1307434;

		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		/// <summary>
		/// Saved as an Int32 count followed by one UTF-8 string per item; Load rebuilds it from
		/// that count after clearing it.
		/// </summary>
		public System.Collections.Generic.List<string> opponents = new System.Collections.Generic.List<string>();

		private bool bSubMessageFlag;

		public ReqAmigoAcceptMates() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoAcceptMates";
		}

		/// <summary>
		/// With the flag false the total is the ID size, the header, four strings, 4 bytes of count
		/// and each opponent's string; with it true, the ID term drops out.
		/// </summary>
		public override int GetLength() {
			int nLength = 0;

			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");

			// Array Length
			nLength += 4;
			foreach (string item in opponents) {
				nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(item, "utf-8");
			}

			return nLength;
		}

		public override void Save(System.IO.BinaryWriter stream) {
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");
			// The count is converted to big-endian like the ID, and Load converts it back before
			// using it as the loop bound.
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
			foreach (string item in opponents) {
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, item, "utf-8");
			}

		}

		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				// Rejecting here stops Load before the header, so a stream holding another message
				// with this same layout is not read as this one.
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoAcceptMates.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			int opponentsLength = (int)IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
			// Without this clear, loading into a reused instance would append to the old list
			// instead of replacing it.
			opponents.Clear();
			for (int nIndex = 0; nIndex < opponentsLength; nIndex++) {
				string newopponents = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

				opponents.Add(newopponents);
			}
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Shares the field list and wire layout of the other opponent-list requests; only its ID and
	/// name are its own.
	/// </summary>
	public sealed class ReqAmigoRejectMates : RENRELIA.XDR.IMessage {
		public const int nMsgID = 221307530;

		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		public System.Collections.Generic.List<string> opponents = new System.Collections.Generic.List<string>();

		private bool bSubMessageFlag;

		public ReqAmigoRejectMates() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoRejectMates";
		}

		public override int GetLength() {
			int nLength = 0;

			// The ID size is included only for a standalone message, mirroring the condition in
			// Save and Load.
			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");

			// Array Length
			nLength += 4;
			foreach (string item in opponents) {
				nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(item, "utf-8");
			}

			return nLength;
		}

		public override void Save(System.IO.BinaryWriter stream) {
			// Omitted for a sub-message, in which case nothing in the bytes identifies this type.
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
			foreach (string item in opponents) {
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, item, "utf-8");
			}

		}

		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				// With the flag set, this check is skipped and the first four bytes are read as
				// part of the header instead.
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoRejectMates.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			// The count read here bounds the loop below; each iteration reads one length-prefixed
			// UTF-8 string via the Serializer.
			int opponentsLength = (int)IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
			opponents.Clear();
			for (int nIndex = 0; nIndex < opponentsLength; nIndex++) {
				string newopponents = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

				opponents.Add(newopponents);
			}
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Another request with the opponent-list layout; its bytes match ReqAmigoRejectMates except
	/// for the leading ID.
	/// </summary>
	public sealed class ReqAmigoDismissMates : RENRELIA.XDR.IMessage {
		public const int nMsgID = 150782394;

		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		public System.Collections.Generic.List<string> opponents = new System.Collections.Generic.List<string>();

		private bool bSubMessageFlag;

		public ReqAmigoDismissMates() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoDismissMates";
		}

		public override int GetLength() {
			int nLength = 0;

			// Same rule as Save and Load: the ID is counted only when bSubMessageFlag is false.
			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");

			// Array Length
			nLength += 4;
			foreach (string item in opponents) {
				nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(item, "utf-8");
			}

			return nLength;
		}

		public override void Save(System.IO.BinaryWriter stream) {
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			// The four strings are written in a fixed order and Load assigns them back in that
			// order, so reordering any of these lines would swap field values on reading.
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
			foreach (string item in opponents) {
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, item, "utf-8");
			}

		}

		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				// The error text names this class, which tells it apart from the otherwise
				// identical failures in the sibling messages.
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoDismissMates.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			// Zero or negative counts leave the list empty after the clear below.
			int opponentsLength = (int)IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
			opponents.Clear();
			for (int nIndex = 0; nIndex < opponentsLength; nIndex++) {
				string newopponents = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

				opponents.Add(newopponents);
			}
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Replaces the opponent list with two longs, offsetNum and count, written after the four
	/// strings. There is no array, so no count prefix is added to the length.
	/// </summary>
	public sealed class ReqAmigoMateProposedFromList : RENRELIA.XDR.IMessage {
		public const int nMsgID = 171327866;

		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		/// <summary>
		/// Sized by GetLongLength, written by SaveLong and read by LoadLong; it comes before count
		/// in all three.
		/// </summary>
		public long offsetNum;

		/// <summary>
		/// Second of the two trailing longs; it is the last field in the message.
		/// </summary>
		public long count;


		private bool bSubMessageFlag;

		public ReqAmigoMateProposedFromList() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoMateProposedFromList";
		}

		public override int GetLength() {
			int nLength = 0;

			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");
			// Both longs are sized through the Serializer, matching the SaveLong calls in Save and
			// the LoadLong calls in Load.
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(offsetNum);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(count);

			return nLength;
		}

		public override void Save(System.IO.BinaryWriter stream) {
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");
			// offsetNum goes before count. Swapping these two lines without doing the same in Load
			// would exchange the two values on reading.
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, offsetNum);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, count);

		}

		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				// The ID check happens before the header and strings, so a mismatch leaves every
				// field, including both longs, untouched.
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoMateProposedFromList.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			// The longs are read last, after the four strings, in the same order Save wrote them.
			offsetNum = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

			count = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

		}

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Uses the same layout as ReqAmigoMateProposedFromList and ReqAmigoMatesList: header, four
	/// strings, then offsetNum and count.
	/// </summary>
	public sealed class ReqAmigoMateProposedToList : RENRELIA.XDR.IMessage {
		public const int nMsgID = 146073306;

		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		public long offsetNum;

		public long count;
		
		private bool bSubMessageFlag;

		public ReqAmigoMateProposedToList() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoMateProposedToList";
		}

		/// <summary>
		/// The total ends with the two long sizes, with no array count term, since this message
		/// carries no list.
		/// </summary>
		public override int GetLength() {
			int nLength = 0;

			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(offsetNum);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(count);

			return nLength;
		}

		public override void Save(System.IO.BinaryWriter stream) {
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, offsetNum);
			// count is the final value written; nothing follows it in this message.
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, count);

		}

		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				// Only a matching ID lets the rest of Load run; otherwise the stream is left just
				// past the four ID bytes.
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoMateProposedToList.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			offsetNum = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

			count = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

		}

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// The shortest message here: after the header and four strings there is no tail, so its bytes
	/// stop at memberNo.
	/// </summary>
	public sealed class ReqAmigoMatesCount : RENRELIA.XDR.IMessage {
		public const int nMsgID = 48279882;

		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		
		private bool bSubMessageFlag;

		public ReqAmigoMatesCount() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoMatesCount";
		}

		/// <summary>
		/// Only the optional ID, the header and four strings are summed; there is no count or long
		/// term.
		/// </summary>
		public override int GetLength() {
			int nLength = 0;

			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");

			return nLength;
		}

		/// <summary>
		/// Save ends after memberNo, so anything written next on the stream follows immediately.
		/// </summary>
		public override void Save(System.IO.BinaryWriter stream) {
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");

		}

		/// <summary>
		/// Reads no tail; the stream is left right after memberNo, ready for whatever follows.
		/// </summary>
		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoMatesCount.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

		}
		

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Same layout as the two proposed-list requests, with offsetNum and count after the four
	/// strings.
	/// </summary>
	public sealed class ReqAmigoMatesList : RENRELIA.XDR.IMessage {
		public const int nMsgID = 114191210;

		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		public long offsetNum;

		public long count;
		
		private bool bSubMessageFlag;

		public ReqAmigoMatesList() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoMatesList";
		}

		public override int GetLength() {
			int nLength = 0;

			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");
			// The long sizes are added after the strings, in the order Save writes them.
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(offsetNum);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(count);

			return nLength;
		}

		public override void Save(System.IO.BinaryWriter stream) {
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");
			// Written after memberNo; Load reads offsetNum and then count in the same order.
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, offsetNum);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, count);

		}

		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				// A stream holding one of the other two-long messages fails here because its
				// leading ID differs, even though the rest of the layout matches.
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoMatesList.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			offsetNum = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);

			count = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Carries an opponent list with the same layout as the mate proposal requests; only nMsgID and
	/// the name differ.
	/// </summary>
	public sealed class ReqAmigoGetRelations : RENRELIA.XDR.IMessage {
		public const int nMsgID = 111268122;

		public ReqHeader header = new ReqHeader();

		public string serviceDomain;

		public string oauthProvider;

		public string gameNo;

		public string memberNo;

		public System.Collections.Generic.List<string> opponents = new System.Collections.Generic.List<string>();

		private bool bSubMessageFlag;

		public ReqAmigoGetRelations() {
			bSubMessageFlag = false;
		}

		public override int GetID() {
			return nMsgID;
		}

		public override string GetName() {
			return "ReqAmigoGetRelations";
		}

		public override int GetLength() {
			int nLength = 0;

			if (bSubMessageFlag == false)
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);

			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameNo, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberNo, "utf-8");

			// Array Length
			nLength += 4;
			// As in the other list messages, an empty list adds only the 4-byte count.
			foreach (string item in opponents) {
				nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(item, "utf-8");
			}

			return nLength;
		}

		public override void Save(System.IO.BinaryWriter stream) {
			if (bSubMessageFlag == false)
			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, serviceDomain, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, oauthProvider, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameNo, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberNo, "utf-8");
			// The count precedes the strings so Load can size its loop before reading any item.
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
			foreach (string item in opponents) {
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, item, "utf-8");
			}

		}

		public override void Load(System.IO.BinaryReader stream) {
			if (bSubMessageFlag == false) {
				int nDummy32 = 0;

				nDummy32 = IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
				if (nDummy32 != nMsgID)
				throw new RENRELIA.XDR.XDRException("ReqAmigoGetRelations.Load() - Invalid message identifier");
			}


			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		
			serviceDomain = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			oauthProvider = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			gameNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			memberNo = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

			// This count comes from the stream, so the number of strings read is whatever the
			// writer recorded.
			int opponentsLength = (int)IPAddress.NetworkToHostOrder((int)stream.ReadInt32());
			// Clearing keeps earlier contents out of the loaded result when the instance is
			// reused.
			opponents.Clear();
			for (int nIndex = 0; nIndex < opponentsLength; nIndex++) {
				string newopponents = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");

				opponents.Add(newopponents);
			}
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

}
