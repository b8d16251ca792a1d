/*
 * Serializes an answer whose payload is a DeliveryResponse2 placed after an AnsHeader. The three
 * stream methods share one order: an optional message ID, the header, then the payload. The
 * sub-message flag decides whether the ID is included. GetLength must count exactly what Save
 * writes, so a field added to one method needs the same change in GetLength, Save and Load.
 */
namespace RENRELIA.nomad_1_3
{
	using RENRELIA.XDR;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// AnsFinishItemDelivery2
	/// </summary>
	public sealed class AnsFinishItemDelivery2 : RENRELIA.XDR.IMessage
	{
		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AnsFinishItemDelivery2";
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
				int nMessageID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32()); 
				if (nMessageID != nMsgID) 
					throw new RENRELIA.XDR.XDRException("AnsFinishItemDelivery2.Load() - Invalid message identifier"); 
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
		public AnsFinishItemDelivery2()
		{ 
			bSubMessageFlag = false;
		} 

		/// <summary>
		/// Load rejects any stream whose leading int is not this value.
		/// </summary>
		public const int nMsgID = 252815306;
		private bool bSubMessageFlag = false;

		public AnsHeader header = new AnsHeader();
		public DeliveryResponse2 deliveryResponse = new DeliveryResponse2();
	}
}
