/*
 * Carries a request made of a target member, a template, a list of object ids, a string-to-string
 * map and a run of text, link, thumbnail and device fields. GetLength, Save and Load each walk the
 * fields in one fixed order. Both collections go on the wire as a four-byte element count followed
 * by the elements. Any field that is added, removed or moved must therefore change all three
 * methods together. When the sub-message flag is set, the leading identifier is left out of the
 * size, the output and the input alike.
 */
namespace RENRELIA.nomad_1_3
{
    using System;
    using System.IO;
    using System.Net;
    using System.Collections.Generic;
    using RENRELIA.XDR;
    using RENRELIA.XDR.Translator;

    public sealed class ReqRegisterLineTimelineActivity : IMessage
    {
        public const int nMsgID = 102447386;

        public ReqHeader header = new ReqHeader();

        public long targetMemberNo;

        public long templateId;

        public List<long> objId = new List<long>();

        public Dictionary<string, string> dynamicObj = new Dictionary<string, string>();

        public string title;

        public string text1;

        public string text2;

        public string aTargetUrl;

        public string iTargetUrl;

        public string aMarketUrl;

        public string iMarketUrl;

        public string thumbnailUrl;

        public int thumbnailWidth;

        public int thumbnailHeight;

        public long appSn;

        public string fromDevice;

        public string region;

        public string reserved;

		/// <summary>
		/// False by default. When true, the message is framed without its own identifier, so the
		/// reader must set the same flag before Load, or it will read the header's first four bytes
		/// as the identifier.
		/// </summary>
		private bool bSubMessageFlag;


		public ReqRegisterLineTimelineActivity()
		{
			bSubMessageFlag = false;
		}


        public override int GetID()
        {
            return nMsgID;
        }


        public override string GetName()
        {
            return "ReqRegisterLineTimelineActivity";
        }


		public override int GetLength()
		{
			int ret = 0;

			if (!bSubMessageFlag)
			{
				ret+=Serializer.GetIntLength(nMsgID);
			}
			ret+=Serializer.GetMessageLength(header);
			ret+=Serializer.GetLongLength(targetMemberNo);
			ret+=Serializer.GetLongLength(templateId);
			// Four bytes for the element count that Save writes before the list. With three ids
			// the list adds 4 plus three per-long lengths; an empty list still adds the 4.
			ret+=4;
			foreach (long vObjId in objId)
			{
				ret+=Serializer.GetLongLength(vObjId);
			}
			// The same four-byte count prefix for the map, followed by the key and value lengths
			// of each pair in enumeration order.
			ret+=4;
			foreach (KeyValuePair<string, string> pair_dynamicObj in dynamicObj)
			{
				ret+=Serializer.GetStringLength(pair_dynamicObj.Key, "utf-8");
				ret+=Serializer.GetStringLength(pair_dynamicObj.Value, "utf-8");
			}
			ret+=Serializer.GetStringLength(title, "utf-8");
			ret+=Serializer.GetStringLength(text1, "utf-8");
			ret+=Serializer.GetStringLength(text2, "utf-8");
			ret+=Serializer.GetStringLength(aTargetUrl, "utf-8");
			ret+=Serializer.GetStringLength(iTargetUrl, "utf-8");
			ret+=Serializer.GetStringLength(aMarketUrl, "utf-8");
			ret+=Serializer.GetStringLength(iMarketUrl, "utf-8");
			ret+=Serializer.GetStringLength(thumbnailUrl, "utf-8");
			ret+=Serializer.GetIntLength(thumbnailWidth);
			ret+=Serializer.GetIntLength(thumbnailHeight);
			ret+=Serializer.GetLongLength(appSn);
			ret+=Serializer.GetStringLength(fromDevice, "utf-8");
			ret+=Serializer.GetStringLength(region, "utf-8");
			ret+=Serializer.GetStringLength(reserved, "utf-8");
			return ret;
		}


        public override void Save(BinaryWriter stream)
        {
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, targetMemberNo);
			Serializer.SaveLong(stream, templateId);
			// The count is written in network byte order so Load can read it back with
			// NetworkToHostOrder; the elements then follow in list order.
			stream.Write(IPAddress.HostToNetworkOrder(objId.Count));
			foreach (long vObjId in objId)
			{
				Serializer.SaveLong(stream, vObjId);
			}
			stream.Write(IPAddress.HostToNetworkOrder(dynamicObj.Count));
			foreach (KeyValuePair<string, string> pair_dynamicObj in dynamicObj)
			{
				// Each key is written directly before its value, which is the pairing Load relies
				// on when it reads two strings per entry.
				Serializer.SaveString(stream, pair_dynamicObj.Key, "utf-8");
				Serializer.SaveString(stream, pair_dynamicObj.Value, "utf-8");
			}
			Serializer.SaveString(stream, title, "utf-8");
			Serializer.SaveString(stream, text1, "utf-8");
			Serializer.SaveString(stream, text2, "utf-8");
			Serializer.SaveString(stream, aTargetUrl, "utf-8");
			Serializer.SaveString(stream, iTargetUrl, "utf-8");
			Serializer.SaveString(stream, aMarketUrl, "utf-8");
			Serializer.SaveString(stream, iMarketUrl, "utf-8");
			Serializer.SaveString(stream, thumbnailUrl, "utf-8");
			Serializer.SaveInt(stream, thumbnailWidth);
			Serializer.SaveInt(stream, thumbnailHeight);
			Serializer.SaveLong(stream, appSn);
			Serializer.SaveString(stream, fromDevice, "utf-8");
			Serializer.SaveString(stream, region, "utf-8");
			Serializer.SaveString(stream, reserved, "utf-8");
		}


        public override void Load(BinaryReader stream)
        {
			if (!bSubMessageFlag)
			{
				int nMsgID_read = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgID_read != nMsgID)
				{
					throw new XDRException("ReqRegisterLineTimelineActivity.Load() - Invalid message identifier");
				}
			}

			Serializer.LoadMessage(stream, header);
			targetMemberNo = Serializer.LoadLong(stream);
			templateId = Serializer.LoadLong(stream);
			// Cleared first so a reused instance holds only this message's ids instead of
			// appending them to earlier ones.
			objId.Clear();
			int objId_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// A negative count read from the stream makes this loop run zero times, which leaves
			// the list empty.
			for (int objId_seq = 0; objId_seq < objId_length; objId_seq++)
			{
				long vObjId;
				vObjId = Serializer.LoadLong(stream);
				objId.Add(vObjId);
			}
			// Cleared for the same reason as the list; otherwise a key from a previous load would
			// make Add throw when it appears again.
			dynamicObj.Clear();
			int dynamicObj_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int dynamicObj_seq = 0; dynamicObj_seq < dynamicObj_length; dynamicObj_seq++)
			{
				string key_dynamicObj;
				key_dynamicObj = Serializer.LoadString(stream, "utf-8");
				string value_dynamicObj;
				value_dynamicObj = Serializer.LoadString(stream, "utf-8");
				// Dictionary.Add throws ArgumentException if the stream carries the same key
				// twice. Such input aborts the load partway, after the earlier fields have already
				// been overwritten.
				dynamicObj.Add(key_dynamicObj, value_dynamicObj);
			}
			title = Serializer.LoadString(stream, "utf-8");
			text1 = Serializer.LoadString(stream, "utf-8");
			text2 = Serializer.LoadString(stream, "utf-8");
			aTargetUrl = Serializer.LoadString(stream, "utf-8");
			iTargetUrl = Serializer.LoadString(stream, "utf-8");
			aMarketUrl = Serializer.LoadString(stream, "utf-8");
			iMarketUrl = Serializer.LoadString(stream, "utf-8");
			thumbnailUrl = Serializer.LoadString(stream, "utf-8");
			thumbnailWidth = Serializer.LoadInt(stream);
			thumbnailHeight = Serializer.LoadInt(stream);
			appSn = Serializer.LoadLong(stream);
			fromDevice = Serializer.LoadString(stream, "utf-8");
			region = Serializer.LoadString(stream, "utf-8");
			reserved = Serializer.LoadString(stream, "utf-8");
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
