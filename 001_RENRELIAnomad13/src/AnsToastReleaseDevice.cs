/*
 * Encodes and decodes a reply holding an answer header and a UTF-8 returnMessage. Apart from its
 * ID and name, it has the same layout as AnsToastResetDevice and AnsWithdrawAccountForToast.
 * GetLength, Save and Load follow one order: the optional ID, the header, then the string.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsToastReleaseDevice : IMessage
	{
		public const int nMsgID = 4278138;

		/// <summary>
		/// Starts false. Set it to true to drop the leading ID from the length, the output and the
		/// input alike.
		/// </summary>
		private bool	bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public string returnMessage;
	
	
		public AnsToastReleaseDevice()
		{
			 bSubMessageFlag = false;
	
		}

		public override int GetID() { return nMsgID; }
		public override string GetName() { return "AnsToastReleaseDevice"; }
		
		
		public override int GetLength()
		{
			int nByteArray = 0;
			
			if (!bSubMessageFlag)
			{
				nByteArray += Serializer.GetIntLength(nMsgID);
			}

				
			nByteArray += Serializer.GetMessageLength(header);
			
			// This is counted with the same UTF-8 encoding that Save uses, so the total matches
			// the bytes written.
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
				// Loading continues only on a matching ID. Otherwise XDRException is thrown before
				// the header is touched.
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgIDVar != nMsgID)
					throw new XDRException("AnsToastReleaseDevice.Load() - Invalid message identifier");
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
