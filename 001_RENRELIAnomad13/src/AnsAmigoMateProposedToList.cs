/*
 * Encodes and decodes one reply record: a message ID unless the record is nested, a header, a
 * 4-byte count with that many UTF-8 strings, and a UTF-8 return text. GetLength adds the same
 * pieces Save writes, one string size per entry, and Load reads them back in that order after
 * checking the ID. All three consult bSubMessageFlag, so writer and reader must set it alike.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;


namespace RENRELIA.nomad_1_3
{
	public sealed class AnsAmigoMateProposedToList : IMessage
	{
		public const int nMsgID = 169772314;


		private bool bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public List<string> opponents = new List<string>();
		public string returnMessage;

		public AnsAmigoMateProposedToList()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsAmigoMateProposedToList";
		}


		public override int GetLength()
		{
			int nMessageLength = 0;


			if (!bSubMessageFlag)
			{
				nMessageLength += (Serializer.GetIntLength(nMsgID) /* Message ID */);
			}

			nMessageLength += (Serializer.GetMessageLength(header));
			// Fixed 4 bytes for the count; an empty list adds nothing beyond it.
			nMessageLength += 4 /* Array Length */;
			foreach (String value in opponents)
			{
				nMessageLength += (Serializer.GetStringLength(value, "utf-8"));
			}
			nMessageLength += (Serializer.GetStringLength(returnMessage, "utf-8"));

			return nMessageLength;
		}


		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));			// Message ID
			}

			Serializer.SaveMessage(stream, header);
			// Converted to network byte order, matching NetworkToHostOrder in Load.
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));	// List Length
			foreach (String value in opponents)
			{
				Serializer.SaveString(stream, value, "utf-8");
			}
			Serializer.SaveString(stream, returnMessage, "utf-8");
		}


		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMessageIdentifier = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMessageIdentifier != nMsgID)
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoMateProposedToList.Load() - Invalid message identifier");
				}
			}	

			Serializer.LoadMessage(stream, header);
			// Cleared so repeated loads into one instance replace the list instead of growing it.
			opponents.Clear();
			int nSeqOfStrLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i=0, e=nSeqOfStrLength1; i<e; ++i)
			{
				String opponent = Serializer.LoadString(stream, "utf-8");
				opponents.Add(opponent);
			}
			// The return text comes after all strings, as in Save.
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
