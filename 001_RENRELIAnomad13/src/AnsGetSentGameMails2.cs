using System;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// AnsGetSentGameMails2
	/// </summary>
	public sealed class AnsGetSentGameMails2 : IMessage
	{
		/// <summary>
		/// Identifier written as the first big-endian int of a standalone message and checked again
		/// in Load. It must stay unique among messages.
		/// </summary>
		public const int nMsgID = 195075242;
		/// <summary>
		/// When true, the identifier prefix is left out of GetLength, Save and Load, so this
		/// message can be embedded in another.
		/// </summary>
		private bool bSubMessageFlag;
		
		public AnsHeader header = new AnsHeader();
		public List<Mail> mailList = new List<Mail>();
		/// <summary>
		/// Sent separately from mailList.Count and placed after the list on the wire.
		/// </summary>
		public int totalCount;

		/// <summary>
		/// AnsGetSentGameMails2 constructor
		/// </summary>
		public AnsGetSentGameMails2() 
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
			return "AnsGetSentGameMails2";
		}

		/// <summary>
		/// Returns the length of the message instance
		/// </summary>
		/// <returns>int</returns>
		public override int GetLength() 
		{
			int nLength = 0;

			if (!this.bSubMessageFlag)
			{
				nLength += Translator.Serializer.GetIntLength(nMsgID);
			}

			nLength += Translator.Serializer.GetMessageLength(this.header);

			// Four bytes for the mail count written in Save. Zero mails still add exactly 4.
			nLength += sizeof(int);

			foreach (IMessage item in mailList)
			{
				nLength += Translator.Serializer.GetMessageLength(item);
			}

			nLength += Translator.Serializer.GetIntLength(this.totalCount);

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

			// The count is written directly as a four-byte big-endian int, matching sizeof(int) in
			// GetLength.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(mailList.Count));

			foreach (IMessage item in mailList)
			{
				Translator.Serializer.SaveMessage(stream, item);
			}

			// totalCount must stay after the mail list. Load reads it only once every mail is
			// consumed.
			Translator.Serializer.SaveInt(stream, this.totalCount);
		}

		/// <summary>
		/// Reads the message from the provided stream
		/// </summary>
		/// <param name="stream">The stream to read the message from</param>
		public override void Load(System.IO.BinaryReader stream)
		{
			if (!this.bSubMessageFlag)
			{
				int nTestMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());

				if (nTestMsgID != nMsgID)
				{
					throw (new XDRException("AnsGetSentGameMails2.Load() - Invalid message identifier"));
				}
			}

			Translator.Serializer.LoadMessage(stream, this.header);

			// Clearing first keeps a reused instance from appending to mails left from an earlier
			// Load.
			this.mailList.Clear();

			// A count of zero or less leaves the list empty. No upper bound is checked before the
			// loop.
			int nMailListLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());

			for (int i = 0; i < nMailListLength; i++)
			{
				Mail item = new Mail();
				Translator.Serializer.LoadMessage(stream, item);
				this.mailList.Add(item);
			}

			this.totalCount = Translator.Serializer.LoadInt(stream);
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
