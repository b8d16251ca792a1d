/*
 * Serializes a request holding a member number, a game number, a game version string, a device
 * info number and a device id string. These come after the shared request header and, for
 * top-level messages, after this type's identifier. GetLength adds up the same fields that Save
 * writes and Load reads, in the same order. When a field is added or moved, all three methods must
 * be kept in step, or lengths and offsets stop agreeing.
 */
using System;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetPromotionInfo : RENRELIA.XDR.IMessage
	{
		public const int nMsgID	= 0x08A38FCA;			// ReqGetPromotionInfo.
		private bool bSubMessageFlag;
		public long memberNo;
		public int gameNo;
		public String gameVersion;
		public int deviceInfo;
		public String deviceId;
		public ReqHeader header = new ReqHeader();
		
		public ReqGetPromotionInfo() { bSubMessageFlag = false; }
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetPromotionInfo"; }
		
		public override int GetLength()
		{
			int nLength = 0;
			if (!bSubMessageFlag) nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			// String sizes are measured with the same "utf-8" encoding name that is passed to
			// SaveString and LoadString, so the computed length matches the bytes actually written
			// for that text.
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(gameVersion, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(deviceInfo);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(deviceId, "utf-8");
			
			return(nLength);
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
			// Strings sit between numbers here, so Load must read gameVersion after gameNo and
			// before deviceInfo. Any reordering corrupts the parse of every later field.
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, gameVersion, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, deviceInfo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceId, "utf-8");
		}
		
		public override void Load(BinaryReader stream)
		{
			// A buffer holding another message type is rejected before any field is assigned, so
			// the object's earlier values stay unchanged when this throws.
			if (!bSubMessageFlag) { int n = IPAddress.NetworkToHostOrder(stream.ReadInt32()); if (n != nMsgID) throw new RENRELIA.XDR.XDRException("ReqGetPromotionInfo.Load() - Invalid message identifier"); }
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			gameVersion = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			deviceInfo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			deviceId = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) {this.bSubMessageFlag = bSubMessageFlag;}
		public override bool GetSubMessageFlag() {return bSubMessageFlag;}
	}
} // End of 'nomad_1_3' namespace.
