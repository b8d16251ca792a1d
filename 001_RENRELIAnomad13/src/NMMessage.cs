/*
 * Defines five serializable message classes: a shared answer header and four online-status reply
 * variants, each able to size, write and read itself through Serializer. Each class writes its
 * fixed message ID as a big-endian int before its fields, unless its sub-message flag is set. Load
 * reads that ID back and throws XDRException when it does not match. The reply variants embed an
 * AnsHeader and pass it to Serializer.SaveMessage, LoadMessage and GetMessageLength, which set the
 * header's flag for the length of the call so the nested header carries no ID of its own. The
 * stream has no field tags, so GetLength, Save and Load must list the fields in the same order.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	////////////////////////////////////////////////////////
	//
	// class AnsHeader
	//
	public sealed class AnsHeader : IMessage
	{
		/// <summary>
		/// Identifier written as the first four bytes of a standalone AnsHeader and compared by
		/// Load; any other value there makes Load throw.
		/// </summary>
		public const int nMsgID = 238343722;
		/// <summary>
		/// When true the message is nested inside another, so GetLength, Save and Load skip the
		/// leading ID; Serializer's message helpers set it and then restore it around each call.
		/// </summary>
		private bool bSubMessageFlag;

		public AnsHeader() {
			bSubMessageFlag = false;
		}

		/// <summary>
		/// Payload fields in wire order: an 8-byte big-endian long, a 4-byte big-endian int, then a
		/// length-prefixed UTF-8 string.
		/// </summary>
		public long transactionId;
		public int status;
		public string reserved;

		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsHeader";
		}
		/// <summary>
		/// Byte count that Save will produce, summed in the same order. Example: standalone with
		/// reserved null gives 4 ID + 8 + 4 + 4 length prefix = 20; nested it is 16; with reserved
		/// "abc" each grows by 3.
		/// </summary>
		public override int GetLength() {
			int length = 0;

			if (!bSubMessageFlag)
				length += Serializer.GetIntLength(nMsgID);

			length += Serializer.GetLongLength(transactionId);
			length += Serializer.GetIntLength(status);
			length += Serializer.GetStringLength(reserved, "utf-8");
			return length;
		}
		/// <summary>
		/// HostToNetworkOrder makes the ID big-endian like the fields Serializer writes; the order
		/// here must stay in step with Load and GetLength.
		/// </summary>
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag)
				stream.Write(IPAddress.HostToNetworkOrder((int)nMsgID));

			Serializer.SaveLong(stream, transactionId);
			Serializer.SaveInt(stream, status);
			Serializer.SaveString(stream, reserved, "utf-8");
		}
		/// <summary>
		/// Reads fields back in exactly the order Save wrote them; an empty reserved string comes
		/// back as null, because LoadString returns null for a zero length.
		/// </summary>
		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int mid = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (mid != nMsgID) throw new XDRException("AnsHeader.Load() - Invalid message identifier");
			}

			transactionId = Serializer.LoadLong(stream);;
			status = Serializer.LoadInt(stream);
			reserved = Serializer.LoadString(stream, "utf-8");
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	////////////////////////////////////////////////////////
	//
	// class AnsSetOnline
	//
	public sealed class AnsSetOnline : IMessage
	{
		/// <summary>
		/// Its own identifier, distinct from the header's, so Load rejects the bytes of any other
		/// message.
		/// </summary>
		public const int nMsgID = 11451738;
		private bool bSubMessageFlag;

		public AnsSetOnline() {
			bSubMessageFlag = false;
		}

		/// <summary>
		/// Created eagerly so Save, Load and GetLength can hand it to Serializer without a null
		/// check; Load fills this object in place instead of replacing it.
		/// </summary>
		public AnsHeader  header = new AnsHeader();
		public bool firstLogin;

		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsSetOnline";
		}
		/// <summary>
		/// Example: standalone with header.reserved null is 4 ID + 16 nested header (no header ID)
		/// + 1 bool = 21 bytes.
		/// </summary>
		public override int GetLength() {
			int length = 0;

			if (!bSubMessageFlag)
				length += Serializer.GetIntLength(nMsgID);

			length += Serializer.GetMessageLength(header);
			length += Serializer.GetBooleanLength(firstLogin);
			return length;
		}
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag)
				stream.Write(IPAddress.HostToNetworkOrder((int)nMsgID));

			// The header goes first, without its own ID; the bool follows as one byte.
			Serializer.SaveMessage(stream, header);
			Serializer.SaveBoolean(stream, firstLogin);
		}
		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int mid = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (mid != nMsgID) throw new XDRException("AnsSetOnline.Load() - Invalid message identifier");
			}

			// Fills the existing header object, then reads one byte for firstLogin, where any
			// nonzero byte is true.
			Serializer.LoadMessage(stream, header);
			firstLogin = Serializer.LoadBoolean(stream);
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	////////////////////////////////////////////////////////
	//
	// class AnsSetOnline2
	//
	public sealed class AnsSetOnline2 : IMessage
	{
		/// <summary>
		/// Same layout as AnsSetOnline; only this ID differs, and it is what lets a reader tell the
		/// two apart.
		/// </summary>
		public const int nMsgID = 83176890;
		private bool bSubMessageFlag;

		public AnsSetOnline2() {
			bSubMessageFlag = false;
		}

		public AnsHeader  header = new AnsHeader();
		public bool firstLogin;

		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsSetOnline2";
		}
		public override int GetLength() {
			int length = 0;

			if (!bSubMessageFlag)
				length += Serializer.GetIntLength(nMsgID);

			length += Serializer.GetMessageLength(header);
			length += Serializer.GetBooleanLength(firstLogin);
			return length;
		}
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag)
				stream.Write(IPAddress.HostToNetworkOrder((int)nMsgID));

			Serializer.SaveMessage(stream, header);
			Serializer.SaveBoolean(stream, firstLogin);
		}
		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int mid = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (mid != nMsgID) throw new XDRException("AnsSetOnline2.Load() - Invalid message identifier");
			}

			Serializer.LoadMessage(stream, header);
			firstLogin = Serializer.LoadBoolean(stream);
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	////////////////////////////////////////////////////////
	//
	// class AnsSetOnline3
	//
	public sealed class AnsSetOnline3 : IMessage
	{
		/// <summary>
		/// Adds a length-prefixed UTF-8 string after the boolean; otherwise laid out like
		/// AnsSetOnline.
		/// </summary>
		public const int nMsgID = 37707738;
		private bool bSubMessageFlag;

		public AnsSetOnline3() {
			bSubMessageFlag = false;
		}

		public AnsHeader  header = new AnsHeader();
		public bool firstLogin;
		public string itemDeliveryInfo;

		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsSetOnline3";
		}
		/// <summary>
		/// Example: standalone, with reserved null and itemDeliveryInfo "ok", gives 4 + 16 + 1 + (4
		/// + 2) = 27 bytes.
		/// </summary>
		public override int GetLength() {
			int length = 0;

			if (!bSubMessageFlag)
				length += Serializer.GetIntLength(nMsgID);

			length += Serializer.GetMessageLength(header);
			length += Serializer.GetBooleanLength(firstLogin);
			length += Serializer.GetStringLength(itemDeliveryInfo, "utf-8");
			return length;
		}
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag)
				stream.Write(IPAddress.HostToNetworkOrder((int)nMsgID));

			Serializer.SaveMessage(stream, header);
			Serializer.SaveBoolean(stream, firstLogin);
			Serializer.SaveString(stream, itemDeliveryInfo, "utf-8");
		}
		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int mid = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (mid != nMsgID) throw new XDRException("AnsSetOnline3.Load() - Invalid message identifier");
			}

			Serializer.LoadMessage(stream, header);
			firstLogin = Serializer.LoadBoolean(stream);
			// A zero length prefix comes back as null, so an empty itemDeliveryInfo does not
			// round-trip as an empty string.
			itemDeliveryInfo = Serializer.LoadString(stream, "utf-8");
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}

	////////////////////////////////////////////////////////
	//
	// class AnsSetOnline4
	//
	public sealed class AnsSetOnline4 : IMessage
	{
		/// <summary>
		/// Byte layout is identical to AnsSetOnline3; only this ID tells them apart on the wire.
		/// </summary>
		public const int nMsgID = 37721306;
		private bool bSubMessageFlag;

		public AnsSetOnline4() {
			bSubMessageFlag = false;
		}

		public AnsHeader  header = new AnsHeader();
		public bool firstLogin;
		public string itemDeliveryInfo;

		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsSetOnline4";
		}
		public override int GetLength() {
			int length = 0;

			if (!bSubMessageFlag)
				length += Serializer.GetIntLength(nMsgID);

			length += Serializer.GetMessageLength(header);
			length += Serializer.GetBooleanLength(firstLogin);
			length += Serializer.GetStringLength(itemDeliveryInfo, "utf-8");
			return length;
		}
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag)
				stream.Write(IPAddress.HostToNetworkOrder((int)nMsgID));

			Serializer.SaveMessage(stream, header);
			Serializer.SaveBoolean(stream, firstLogin);
			Serializer.SaveString(stream, itemDeliveryInfo, "utf-8");
		}
		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int mid = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (mid != nMsgID) throw new XDRException("AnsSetOnline4.Load() - Invalid message identifier");
			}

			Serializer.LoadMessage(stream, header);
			firstLogin = Serializer.LoadBoolean(stream);
			itemDeliveryInfo = Serializer.LoadString(stream, "utf-8");
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}
}
