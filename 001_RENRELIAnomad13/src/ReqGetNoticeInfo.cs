/*
 * Encodes and decodes a game-number request: an optional big-endian identifier, then the shared
 * request header, then the game number. GetLength, Save and Load follow that same sequence, and
 * each one tests the sub-message flag before touching the identifier.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetNoticeInfo : RENRELIA.XDR.IMessage
	{
		public const int nMsgID	= 0x0797949A;			// ReqGetNoticeInfo.
		private bool bSubMessageFlag;
		public int gameNo;
		public ReqHeader header = new ReqHeader();
		
		public ReqGetNoticeInfo() { bSubMessageFlag = false; }
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetNoticeInfo"; }
		
		public override int GetLength()
		{
			int nLength = 0;
			// Counted only for top-level messages, which matches the conditional write in Save and
			// the conditional check in Load.
			if (!bSubMessageFlag) nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			
			return(nLength);
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
		}
		
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag) { int n = IPAddress.NetworkToHostOrder(stream.ReadInt32()); if (n != nMsgID) throw new RENRELIA.XDR.XDRException("ReqGetNoticeInfo.Load() - Invalid message identifier"); }
			// The header must be read before gameNo because Save wrote it first; reading in any
			// other order would assign the header's bytes to the wrong fields.
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) {this.bSubMessageFlag = bSubMessageFlag;}
		public override bool GetSubMessageFlag() {return bSubMessageFlag;}
	}
} // End of 'nomad_1_3' namespace.
