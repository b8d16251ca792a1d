/*
 * Serializes a start request made of a promotion id, a member number, a game number and a device
 * id string, placed after the shared request header. For top-level messages the header is preceded
 * by this type's identifier. GetLength, Save and Load process these fields in one matching order,
 * so the byte count, the bytes written and the bytes read agree.
 */
using System;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqPromotionStart2 : RENRELIA.XDR.IMessage
	{
		public const int nMsgID	= 0x04AA982A;			// ReqPromotionStart2.
		private bool bSubMessageFlag;
		public int promotionId;
		public long memberNo;
		public int gameNo;
		public String deviceId;
		/// <summary>
		/// Created along with the object, so Save and GetLength always have a header to work with.
		/// Load passes this same instance to LoadMessage instead of assigning a new one.
		/// </summary>
		public ReqHeader header = new ReqHeader();
		
		public ReqPromotionStart2() { bSubMessageFlag = false; }
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqPromotionStart2"; }
		
		public override int GetLength()
		{
			int nLength = 0;
			if (!bSubMessageFlag) nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(promotionId);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			// deviceId is the only field of variable size in this type's own list, so apart from
			// the header the total changes only with deviceId's encoded length.
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(deviceId, "utf-8");
			
			return(nLength);
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, promotionId);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceId, "utf-8");
		}
		
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag) { int n = IPAddress.NetworkToHostOrder(stream.ReadInt32()); if (n != nMsgID) throw new RENRELIA.XDR.XDRException("ReqPromotionStart2.Load() - Invalid message identifier"); }
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// promotionId comes first here, while the promotion info and list requests start with
			// memberNo. Each type's own Save order is the one its Load must follow.
			promotionId = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			deviceId = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) {this.bSubMessageFlag = bSubMessageFlag;}
		public override bool GetSubMessageFlag() {return bSubMessageFlag;}
	}
} // End of 'nomad_1_3' namespace.
