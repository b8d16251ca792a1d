/*
 * Reads and writes one reply record on a binary stream: an optional message ID, a header, a
 * count-prefixed list of RelationResult entries, then a UTF-8 return text. GetLength, Save and
 * Load visit the fields in the same order, so the computed size matches the bytes written only
 * while all three stay in step. Their one shared state is the sub-message flag, which both sides
 * must set alike before Save or Load.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;


namespace RENRELIA.nomad_1_3
{
	public sealed class AnsAmigoAcceptMates : IMessage
	{
		public const int nMsgID = 90686682;


		/// <summary>
		/// Set when the record sits inside another one; the ID is then left out of the size, the
		/// write and the read.
		/// </summary>
		private bool bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public List<RelationResult> opponentsList = new List<RelationResult>();
		public string returnMessage;

		public AnsAmigoAcceptMates()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsAmigoAcceptMates";
		}


		public override int GetLength()
		{
			int nMessageLength = 0;


			if (!bSubMessageFlag)
			{
				nMessageLength += (Serializer.GetIntLength(nMsgID) /* Message ID */);
			}

			nMessageLength += (Serializer.GetMessageLength(header));
			// The count is a fixed 4-byte int, so an empty list still costs 4 bytes.
			nMessageLength += 4 /* Array Length */;
			foreach (IMessage value in opponentsList)
			{
				nMessageLength += (Serializer.GetMessageLength(value));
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
			stream.Write(IPAddress.HostToNetworkOrder(opponentsList.Count));	// List Length
			foreach (IMessage value in opponentsList)
			{
				Serializer.SaveMessage(stream, value);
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
					throw new RENRELIA.XDR.XDRException("AnsAmigoAcceptMates.Load() - Invalid message identifier");
				}
			}	

			Serializer.LoadMessage(stream, header);
			// Cleared first so loading into a reused instance replaces old entries instead of
			// appending to them.
			opponentsList.Clear();
			int nSeqOfMessageLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i=0, e=nSeqOfMessageLength1; i<e; ++i)
			{
				RelationResult result = new RelationResult();
				Serializer.LoadMessage(stream, result);
				opponentsList.Add(result);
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
