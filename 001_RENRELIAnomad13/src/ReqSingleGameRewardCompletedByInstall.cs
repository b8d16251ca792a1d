/*
 * Carries a promotion id, a member number and a game number after the shared request header, in
 * the same layout and order as the reward-completed request. On the wire, only the leading
 * identifier distinguishes the two types. GetLength, Save and Load process the fields in one
 * matching sequence, and the sub-message flag decides whether the identifier is included.
 */
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSingleGameRewardCompletedByInstall : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// This identifier is the only thing that separates this type from the request with the
		/// same fields. With the sub-message flag set, the bytes of the two types are identical.
		/// </summary>
		public const int nMsgID	= 0x0B7B241A;			// ReqSingleGameRewardCompletedByInstall.
		private bool bSubMessageFlag;
		public int promotionId;
		public long memberNo;
		public int gameNo;
		public ReqHeader header = new ReqHeader();
		
		public ReqSingleGameRewardCompletedByInstall() { bSubMessageFlag = false; }
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqSingleGameRewardCompletedByInstall"; }
		
		public override int GetLength()
		{
			int nLength = 0;
			if (!bSubMessageFlag) nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(promotionId);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			
			return(nLength);
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, promotionId);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
		}
		
		public override void Load(BinaryReader stream)
		{
			// The thrown message names this class, so it shows which type rejected the identifier.
			if (!bSubMessageFlag) { int n = IPAddress.NetworkToHostOrder(stream.ReadInt32()); if (n != nMsgID) throw new RENRELIA.XDR.XDRException("ReqSingleGameRewardCompletedByInstall.Load() - Invalid message identifier"); }
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			promotionId = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) {this.bSubMessageFlag = bSubMessageFlag;}
		public override bool GetSubMessageFlag() {return bSubMessageFlag;}
	}
} // End of 'nomad_1_3' namespace.
