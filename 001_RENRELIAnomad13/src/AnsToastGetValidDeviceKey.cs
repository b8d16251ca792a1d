/*
 * Encodes and decodes a reply made of an answer header and one UTF-8 string, validDeviceKey.
 * GetLength, Save and Load each handle the optional message ID, then the header, then the string,
 * in that order.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsToastGetValidDeviceKey : IMessage
	{
		public const int nMsgID = 74484506;

		/// <summary>
		/// When true, the message ID is not counted, written or read. Only the header and the key
		/// remain.
		/// </summary>
		private bool	bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public string validDeviceKey;
	
	
		public AnsToastGetValidDeviceKey()
		{
			 bSubMessageFlag = false;
	
		}

		public override int GetID() { return nMsgID; }
		public override string GetName() { return "AnsToastGetValidDeviceKey"; }
		
		
		public override int GetLength()
		{
			int nByteArray = 0;
			
			if (!bSubMessageFlag)
			{
				nByteArray += Serializer.GetIntLength(nMsgID);
			}

				
			nByteArray += Serializer.GetMessageLength(header);
			
			// This must use the same encoding as Save and Load, or the counted length will not
			// match the bytes written.
			nByteArray += Serializer.GetStringLength(validDeviceKey, "utf-8");
			
					
			return nByteArray;
		}
		
		
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			Serializer.SaveString(stream, validDeviceKey, "utf-8");
		}
	
	
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				// The ID is read before the header. A mismatch throws XDRException and leaves the
				// header and the key unchanged.
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgIDVar != nMsgID)
					throw new XDRException("AnsToastGetValidDeviceKey.Load() - Invalid message identifier");
			}
	
			Serializer.LoadMessage(stream, header);
			validDeviceKey = Serializer.LoadString(stream, "utf-8");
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
