/*
 * Serializes one reply record whose body is a header, a counted list of UTF-8 strings and a UTF-8
 * return text, preceded by a message ID unless nested. Each string is sized, written and read on
 * its own through the Serializer string calls, so GetLength sums one string length per entry after
 * the 4-byte count. Load clears the list, reads the count, then reads that many strings before the
 * return text.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;


namespace RENRELIA.nomad_1_3
{
	public sealed class AnsAmigoMateProposedFromList : IMessage
	{
		public const int nMsgID = 127205194;


		private bool bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public List<string> opponents = new List<string>();
		public string returnMessage;

		public AnsAmigoMateProposedFromList()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsAmigoMateProposedFromList";
		}


		public override int GetLength()
		{
			int nMessageLength = 0;


			if (!bSubMessageFlag)
			{
				nMessageLength += (Serializer.GetIntLength(nMsgID) /* Message ID */);
			}

			nMessageLength += (Serializer.GetMessageLength(header));
			nMessageLength += 4 /* Array Length */;
			// Each entry is sized separately, so the total depends on every string's UTF-8 size,
			// not just on the count.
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
			// Big-endian count first so Load knows how many strings to read.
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
					// Throws before the header is read, leaving the object unchanged.
					throw new RENRELIA.XDR.XDRException("AnsAmigoMateProposedFromList.Load() - Invalid message identifier");
				}
			}	

			Serializer.LoadMessage(stream, header);
			opponents.Clear();
			// Zero or negative counts give an empty list.
			int nSeqOfStrLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i=0, e=nSeqOfStrLength1; i<e; ++i)
			{
				String opponent = Serializer.LoadString(stream, "utf-8");
				opponents.Add(opponent);
			}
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
