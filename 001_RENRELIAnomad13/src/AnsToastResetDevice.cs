/*
 * Serialises an answer header and a UTF-8 returnMessage in this order: the optional message ID,
 * the header, then the string. Load checks only the ID, so the ID is the one thing that separates
 * this reply from the others with the same two fields.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsToastResetDevice : IMessage
	{
		public const int nMsgID = 222649034;

		/// <summary>
		/// When true, the ID is left out of GetLength, Save and Load together, and the header comes
		/// first.
		/// </summary>
		private bool	bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public string returnMessage;
	
	
		public AnsToastResetDevice()
		{
			 bSubMessageFlag = false;
	
		}

		public override int GetID() { return nMsgID; }
		public override string GetName() { return "AnsToastResetDevice"; }
		
		
		public override int GetLength()
		{
			int nByteArray = 0;
			
			if (!bSubMessageFlag)
			{
				nByteArray += Serializer.GetIntLength(nMsgID);
			}

				
			nByteArray += Serializer.GetMessageLength(header);
			
			// This must use the same "utf-8" encoding as Save and Load, or the length will
			// disagree with the output.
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
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// A wrong ID stops the load with XDRException before the header or the string is
				// read.
				if (nMsgIDVar != nMsgID)
					throw new XDRException("AnsToastResetDevice.Load() - Invalid message identifier");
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
