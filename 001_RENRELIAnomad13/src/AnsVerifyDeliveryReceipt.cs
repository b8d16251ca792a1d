/*
 * Turns an answer made of an AnsHeader and a DeliveryResponse into bytes and back. Save writes,
 * and Load reads, an optional message ID followed by the two nested parts in that order, and
 * GetLength sums their sizes. Whether the ID is present depends on the sub-message flag, which
 * starts false. A freshly built instance therefore always writes and expects the ID until
 * SetSubMessageFlag(true) is called.
 */
namespace RENRELIA.nomad_1_3
{
	using RENRELIA.XDR;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// AnsVerifyDeliveryReceipt
	/// </summary>
	public sealed class AnsVerifyDeliveryReceipt : RENRELIA.XDR.IMessage
	{
		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsVerifyDeliveryReceipt";
		}

		/// <summary>
		/// calc message length
		/// </summary>
		/// <returns>result</returns>
		public override int GetLength()
		{
			int nResult = 0;
			if (!bSubMessageFlag) 
				nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID); 

			nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(deliveryResponse);

			return nResult;
		}
		public override void Save(System.IO.BinaryWriter stream)
		{
			if (!bSubMessageFlag) 
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID)); 

			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, deliveryResponse);

			return;
		}
		public override void Load(System.IO.BinaryReader stream)
		{
			if (!bSubMessageFlag) 
			{ 
				// Only the flag guards this read. With the flag set, the first bytes go straight
				// to the header, so both sides must set it alike.
				int nMessageID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()); 
				if (nMessageID != nMsgID) 
					throw new RENRELIA.XDR.XDRException("AnsVerifyDeliveryReceipt.Load() - Invalid message identifier"); 
			} 

			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, deliveryResponse);

			return; 
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
		/// <summary>
		/// constructor 
		/// </summary>
		public AnsVerifyDeliveryReceipt()
		{ 
			bSubMessageFlag = false;
		} 

		public const int nMsgID = 53162826;
		private bool bSubMessageFlag = false;

		public AnsHeader header = new AnsHeader();
		public DeliveryResponse deliveryResponse = new DeliveryResponse();
	}
}
