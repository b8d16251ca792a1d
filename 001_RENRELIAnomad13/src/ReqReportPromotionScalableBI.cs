/*
 * Serializes a report request with a version string, promotion id, member number, device id, game
 * number and a string-to-string map of extra parameters. These follow the shared request header
 * and an optional leading identifier. On the wire, the map is a four-byte big-endian entry count
 * followed by each key and its value as "utf-8" strings. GetLength, Save and Load share one field
 * order. Load empties the existing map and refills it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqReportPromotionScalableBI : RENRELIA.XDR.IMessage
	{
		public const int nMsgID	= 0x0E3CAE8A;			// ReqReportPromotionScalableBI.
		private bool bSubMessageFlag;
		public String version;
		public int promotionId;
		public long memberNo;
		public String deviceId;
		public int gameNo;
		/// <summary>
		/// Initialized along with the object so that GetLength, Save and Load always find a map.
		/// Dictionary itself refuses null keys.
		/// </summary>
		public Dictionary<String, String> param = new Dictionary<String, String>();
		public ReqHeader header = new ReqHeader();
		
		public ReqReportPromotionScalableBI() { bSubMessageFlag = false; }
		
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqReportPromotionScalableBI"; }
		
		public override int GetLength()
		{
			int nLength = 0;
			if (!bSubMessageFlag) nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(version, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(promotionId);
			nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
			nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(deviceId, "utf-8");
			nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
			// Adds four bytes for the entry count, which Save writes directly with
			// stream.Write(int) instead of through Serializer. For example, a map with two entries
			// adds this 4 plus the encoded sizes of two keys and two values.
			nLength += 4;
			foreach (KeyValuePair<String, String> dictParam in param)
			{
				nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(dictParam.Key, "utf-8");
				nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(dictParam.Value, "utf-8");
			}
			return(nLength);
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, version, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, promotionId);
			RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, deviceId, "utf-8");
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
			stream.Write(IPAddress.HostToNetworkOrder(param.Count));
			// Entries are written in the dictionary's enumeration order. Load does not depend on
			// that order, only on the count written just above matching the number of pairs that
			// follow.
			foreach (KeyValuePair<String, String> dictParam in param)
			{
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, dictParam.Key, "utf-8");
				RENRELIA.XDR.Translator.Serializer.SaveString(stream, dictParam.Value, "utf-8");
			}
		}
		
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag) { int n = IPAddress.NetworkToHostOrder(stream.ReadInt32()); if (n != nMsgID) throw new RENRELIA.XDR.XDRException("ReqReportPromotionScalableBI.Load() - Invalid message identifier"); }
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			version = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			promotionId = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
			deviceId = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
			// Clearing first means that after this call the map holds only the entries read now,
			// not entries left from an earlier Load or set by the caller.
			param.Clear();
			// A count of zero or a negative count leaves the map empty, because the loop does not
			// run.
			int __param = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < __param; i++)
			{
				String key = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				String val = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
				// Add throws ArgumentException if the input repeats a key, which stops the load
				// partway through.
				param.Add(key , val);
			}
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) {this.bSubMessageFlag = bSubMessageFlag;}
		public override bool GetSubMessageFlag() {return bSubMessageFlag;}
	}
} // End of 'nomad_1_3' namespace.
