/*
 * Encodes and decodes a reply made of an answer header and a UTF-8 returnMessage. The order is the
 * optional message ID, then the header, then the string, and GetLength, Save and Load must all
 * keep it.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsWithdrawAccountForToast : IMessage
	{
		public const int nMsgID = 125274682;

		/// <summary>
		/// Starts false. When true, the message carries no ID, so the reader must also skip the ID
		/// check.
		/// </summary>
		private bool	bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public string returnMessage;
	
	
		public AnsWithdrawAccountForToast()
		{
			 bSubMessageFlag = false;
	
		}

		public override int GetID() { return nMsgID; }
		public override string GetName() { return "AnsWithdrawAccountForToast"; }
		
		
		public override int GetLength()
		{
			int nByteArray = 0;
			
			if (!bSubMessageFlag)
			{
				nByteArray += Serializer.GetIntLength(nMsgID);
			}

				
			nByteArray += Serializer.GetMessageLength(header);
			
			// The string is counted with the same encoding Save writes it in, so the sum equals
			// the encoded size.
			nByteArray += Serializer.GetStringLength(returnMessage, "utf-8");
			
					
			return nByteArray;
		}
		
		
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			Serializer.SaveString(stream, returnMessage, "utf-8");
		}
	
	
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				// Reading the ID first lets a stream meant for another message type fail with
				// XDRException before any field changes.
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgIDVar != nMsgID)
					throw new XDRException("AnsWithdrawAccountForToast.Load() - Invalid message identifier");
			}
	
			Serializer.LoadMessage(stream, header);
			returnMessage = Serializer.LoadString(stream, "utf-8");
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
