/*
 * Serializes a request that sends a member number, a game number and a custom key-value pair. The
 * key is a "utf-8" string and the value is a 64-bit number, and both are placed after the shared
 * request header. For top-level messages the header is preceded by this type's identifier.
 * GetLength, Save and Load keep one shared field order.
 */
using System;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSingleGameSendCustomData : RENRELIA.XDR.IMessage
	{
		public const int nMsgID	= 0x019DC89A;			// ReqSingleGameSendCustomData.
		private bool bSubMessageFlag;
		public long memberNo;
		public int gameNo;
		public String customKey;
		/// <summary>
		/// customValue is a 64-bit number, so it uses the long encoding in GetLength, Save and
		/// Load. Changing its type requires changing all three together.
		/// </summary>
		public long customValue;
		public ReqHeader header = new ReqHeader();
		
		public ReqSingleGameSendCustomData() { bSubMessageFlag = false; }
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqSingleGameSendCustomData"; }
		
		public override int GetLength()
		{
			int nLength = 0;
			if (!bSubMessageFlag) nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(customKey, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(customValue);
			
			return(nLength);
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
			// customKey sits between two numbers, so its encoded length decides where customValue
			// starts when the bytes are read back.
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, customKey, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, customValue);
		}
		
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag) { int n = IPAddress.NetworkToHostOrder(stream.ReadInt32()); if (n != nMsgID) throw new RENRELIA.XDR.XDRException("ReqSingleGameSendCustomData.Load() - Invalid message identifier"); }
			// Load overwrites each field in place without resetting it first. After a normal
			// return, every field holds the value just read.
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			customKey = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			customValue = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) {this.bSubMessageFlag = bSubMessageFlag;}
		public override bool GetSubMessageFlag() {return bSubMessageFlag;}
	}
} // End of 'nomad_1_3' namespace.
