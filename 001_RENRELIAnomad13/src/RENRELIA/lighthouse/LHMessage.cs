/*
 * Defines a pair of messages that serialize through Serializer in the same big-endian layout as
 * the other message classes: a 4-byte ID unless nested as a sub-message, an 8-byte transaction id,
 * then two length-prefixed UTF-8 strings. Load reads the ID first and throws XDRException if it is
 * not the class's own, and GetLength must sum the same fields that Save writes.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.lighthouse
{
	////////////////////////////////////////////////////////
	//
	// class ReqGetLaunchingInfo
	//
	public sealed class ReqGetLaunchingInfo : IMessage
	{
		/// <summary>
		/// Load checks it against the first four bytes; AnsGetLaunchingInfo uses a different ID, so
		/// one cannot be loaded as the other even though their fields have the same shape.
		/// </summary>
		public const int nMsgID = 77296762;
		private bool bSubMessageFlag;

		public ReqGetLaunchingInfo() {
			bSubMessageFlag = false;
		}

		public long transactionId;
		public string reqInfo;
		public string reserved;

		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "ReqGetLaunchingInfo";
		}
		/// <summary>
		/// Example: standalone with reqInfo "abc" and reserved null is 4 + 8 + (4 + 3) + 4 = 23
		/// bytes.
		/// </summary>
		public override int GetLength() {
			int length = 0;

			if (!bSubMessageFlag)
				length += Serializer.GetIntLength(nMsgID);

			length += Serializer.GetLongLength(transactionId);
			length += Serializer.GetStringLength(reqInfo, "utf-8");
			length += Serializer.GetStringLength(reserved, "utf-8");
			return length;
		}
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag)
				stream.Write(IPAddress.HostToNetworkOrder((int)nMsgID));

			Serializer.SaveLong(stream, transactionId);
			Serializer.SaveString(stream, reqInfo, "utf-8");
			Serializer.SaveString(stream, reserved, "utf-8");
		}
		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int mid = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (mid != nMsgID) throw new XDRException("ReqGetLaunchingInfo.Load() - Invalid message identifier");
			}

			// Each string comes back null when its prefix is zero, so an empty reqInfo loads as
			// null.
			transactionId = Serializer.LoadLong(stream);;
			reqInfo = Serializer.LoadString(stream, "utf-8");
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
	// class AnsGetLaunchingInfo
	//
	public sealed class AnsGetLaunchingInfo : IMessage
	{
		/// <summary>
		/// The field layout is byte-for-byte the same as ReqGetLaunchingInfo; only this ID tells
		/// them apart.
		/// </summary>
		public const int nMsgID = 38484538;
		private bool bSubMessageFlag;

		public AnsGetLaunchingInfo() {
			bSubMessageFlag = false;
		}

		/// <summary>
		/// Sits in the same wire position as in ReqGetLaunchingInfo: an 8-byte big-endian value
		/// right after the optional ID.
		/// </summary>
		public long transactionId;
		public string ansInfo;
		public string reserved;

		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsGetLaunchingInfo";
		}
		public override int GetLength() {
			int length = 0;

			if (!bSubMessageFlag)
				length += Serializer.GetIntLength(nMsgID);

			length += Serializer.GetLongLength(transactionId);
			length += Serializer.GetStringLength(ansInfo, "utf-8");
			length += Serializer.GetStringLength(reserved, "utf-8");
			return length;
		}
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag)
				stream.Write(IPAddress.HostToNetworkOrder((int)nMsgID));

			Serializer.SaveLong(stream, transactionId);
			Serializer.SaveString(stream, ansInfo, "utf-8");
			Serializer.SaveString(stream, reserved, "utf-8");
		}
		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int mid = (int)IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (mid != nMsgID) throw new XDRException("AnsGetLaunchingInfo.Load() - Invalid message identifier");
			}

			transactionId = Serializer.LoadLong(stream);;
			ansInfo = Serializer.LoadString(stream, "utf-8");
			reserved = Serializer.LoadString(stream, "utf-8");
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	}
}
