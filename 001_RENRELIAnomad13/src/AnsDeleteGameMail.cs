using System.IO;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsDeleteGameMail
	/// </summary>
	public sealed class AnsDeleteGameMail : IMessage
	{
		/// <summary>
		/// Identifier written as the first big-endian int of a standalone message and checked again
		/// in Load. It must stay unique among messages, or Load cannot reject a wrong message.
		/// </summary>
		public const int nMsgID = 34005930;
		/// <summary>
		/// When true, the identifier prefix is left out of GetLength, Save and Load, so this
		/// message can be embedded inside another message.
		/// </summary>
		private bool bSubMessageFlag;
		
		public AnsHeader header = new AnsHeader();

		/// <summary>
		/// AnsDeleteGameMail constructor
		/// </summary>
		public AnsDeleteGameMail() 
		{
			this.bSubMessageFlag = false;
				
		}

		/// <summary>
		/// Returns the Message ID
		/// </summary>
		/// <returns>int</returns>
		public override int GetID()
		{
			return nMsgID;
		}

		/// <summary>
		/// Returns the Message name
		/// </summary>
		/// <returns>string</returns>
		public override string GetName()
		{
			return "AnsDeleteGameMail";
		}

		/// <summary>
		/// Returns the length of the message instance
		/// </summary>
		/// <returns>int</returns>
		public override int GetLength() 
		{
			int nLength = 0;

			// This condition must match the ones in Save and Load, or the reported length will not
			// equal the bytes written.
			if (!this.bSubMessageFlag)
			{
				nLength += Translator.Serializer.GetIntLength(nMsgID);
			}

			nLength += Translator.Serializer.GetMessageLength(this.header);

			return nLength;
		}

		/// <summary>
		/// Writes the message to the provided stream
		/// </summary>
		/// <param name="stream">The stream to write the message to</param>
		public override void Save(System.IO.BinaryWriter stream)
		{
			if (!this.bSubMessageFlag)
			{
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
			}

			Translator.Serializer.SaveMessage(stream, this.header);
		}

		/// <summary>
		/// Reads the message from the provided stream
		/// </summary>
		/// <param name="stream">The stream to read the message from</param>
		public override void Load(System.IO.BinaryReader stream)
		{
			if (!this.bSubMessageFlag)
			{
				// Read as big-endian to mirror the HostToNetworkOrder write in Save.
				int nTestMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());

				// On a mismatch, XDRException is thrown after the four identifier bytes have
				// already been consumed from the stream.
				if (nTestMsgID != nMsgID)
				{
					throw (new XDRException("AnsDeleteGameMail.Load() - Invalid message identifier"));
				}
			}

			Translator.Serializer.LoadMessage(stream, this.header);
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
}
