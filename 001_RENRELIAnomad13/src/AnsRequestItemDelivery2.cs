/*
 * Encodes and decodes an answer holding an AnsHeader and a DeliveryResponse2. The byte layout is a
 * message ID when the sub-message flag is clear, then the header, then the payload. GetLength,
 * Save and Load walk it in that same order. All three consult the flag, which is set through
 * SetSubMessageFlag and is false after construction.
 */
namespace RENRELIA.nomad_1_3
{
	using RENRELIA.XDR;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// AnsRequestItemDelivery2
	/// </summary>
	public sealed class AnsRequestItemDelivery2 : RENRELIA.XDR.IMessage
	{
		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsRequestItemDelivery2";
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
				// The leading int is converted from network byte order before comparison, matching
				// the HostToNetworkOrder call in Save.
				int nMessageID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()); 
				// A wrong identifier raises XDRException and stops the read before anything beyond
				// that first int is consumed.
				if (nMessageID != nMsgID) 
					throw new RENRELIA.XDR.XDRException("AnsRequestItemDelivery2.Load() - Invalid message identifier"); 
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
		public AnsRequestItemDelivery2()
		{ 
			bSubMessageFlag = false;
		} 

		public const int nMsgID = 69137930;
		private bool bSubMessageFlag = false;

		public AnsHeader header = new AnsHeader();
		public DeliveryResponse2 deliveryResponse = new DeliveryResponse2();
	}
}
