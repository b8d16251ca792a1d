/*
 * Describes one item as six UTF-8 strings and a quantity, and converts it to and from a binary
 * stream. GetLength, Save and Load handle the fields in one fixed order, starting with the
 * identifier unless the sub-message flag is set, so the size GetLength gives equals what Save
 * writes. Load overwrites each field with what it reads and throws XDRException when the leading
 * identifier does not match.
 */
namespace RENRELIA.nomad_1_3
{
	/// <summary> 아이템 구성 정보 
	/// </summary>
	public sealed class ItemInfo : XDR.IMessage
	{
		/// <summary>
		/// A standalone Save writes this first and Load requires it, so changing it makes
		/// previously written streams fail to load.
		/// </summary>
		public const int nMsgID = 0x0ddec7fa; // 232703994
		private bool bSubMessageFlag;
		public ItemInfo()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override System.String GetName()
		{
			return "ItemInfo";
		}
		public System.String itemId;
		public System.String itemType;
		public System.String itemEverlastingType;
		public System.String itemName;
		public System.String itemDescription;
		public System.String itemInformation;
		public System.Int32 itemQuantity;

		/// <summary>
		/// Each string's contribution is computed from its UTF-8 encoding, so the total changes
		/// with the text; fields are summed in the order Save writes them.
		/// </summary>
		public override int GetLength()
		{
			int __nTotalLength = 0;
			if ( ! bSubMessageFlag )
				__nTotalLength += XDR.Translator.Serializer.GetIntLength(ItemInfo.nMsgID);
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(itemId, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(itemType, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(itemEverlastingType, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(itemName, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(itemDescription, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetStringLength(itemInformation, "utf-8");
			__nTotalLength += XDR.Translator.Serializer.GetIntLength(itemQuantity);
			return __nTotalLength;
		}

		public override void Save(System.IO.BinaryWriter stream)
		{
			// The identifier goes first as big-endian, matching the NetworkToHostOrder read in
			// Load.
			if ( ! bSubMessageFlag )
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(ItemInfo.nMsgID));
			XDR.Translator.Serializer.SaveString(stream, itemId, "utf-8");
			XDR.Translator.Serializer.SaveString(stream, itemType, "utf-8");
			XDR.Translator.Serializer.SaveString(stream, itemEverlastingType, "utf-8");
			XDR.Translator.Serializer.SaveString(stream, itemName, "utf-8");
			XDR.Translator.Serializer.SaveString(stream, itemDescription, "utf-8");
			XDR.Translator.Serializer.SaveString(stream, itemInformation, "utf-8");
			XDR.Translator.Serializer.SaveInt(stream, itemQuantity);
		}

		public override void Load(System.IO.BinaryReader stream)
		{
			if ( ! bSubMessageFlag )
			{
				int __msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if ( __msgID != ItemInfo.nMsgID )
					throw new XDR.XDRException("ItemInfo.Load() - Invalid message identifier");
			}
			// Strings are read in the order Save wrote them; since they share one type, a
			// reordering would not fail but would put text in the wrong fields.
			itemId = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			itemType = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			itemEverlastingType = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			itemName = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			itemDescription = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			itemInformation = XDR.Translator.Serializer.LoadString(stream, "utf-8");
			// The quantity comes last, after all six strings, exactly as in Save and GetLength.
			itemQuantity = XDR.Translator.Serializer.LoadInt(stream);
		}

		/// <summary> 상위 메시지의 일부로 포함될 경우의 플래그를 설정합니다. (내부 사용 전용 메서드; SubMessage일 경우, MsgID가 생략됩니다.)
		/// </summary>
		/// <param name="bSubMessageFlag"> SubMessage 여부 </param>
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		/// <summary> 상위 메시지의 일부로 포함될 경우의 플래그를 반환합니다.
		/// </summary>
		/// <returns> SubMessage 여부 </returns>
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}
}
