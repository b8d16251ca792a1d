/*
 * Turns one reply record into bytes and back: a header, a counted list of RelationResult entries
 * and a UTF-8 return text, led by a big-endian message ID when the record is not nested. Save and
 * Load walk these fields in one order and GetLength sums their sizes in that order, so changes to
 * one method must be made in all three. The sub-message flag, set through SetSubMessageFlag,
 * decides for all three whether the ID is present.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;


namespace RENRELIA.nomad_1_3
{
	public sealed class AnsAmigoRejectMates : IMessage
	{
		public const int nMsgID = 190640826;


		private bool bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public List<RelationResult> opponentsList = new List<RelationResult>();
		public string returnMessage;

		public AnsAmigoRejectMates()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsAmigoRejectMates";
		}


		public override int GetLength()
		{
			int nMessageLength = 0;


			if (!bSubMessageFlag)
			{
				nMessageLength += (Serializer.GetIntLength(nMsgID) /* Message ID */);
			}

			nMessageLength += (Serializer.GetMessageLength(header));
			// 4 bytes for the count, written before the entries.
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
					// Raised before the header is read, so the object keeps its previous field
					// values.
					throw new RENRELIA.XDR.XDRException("AnsAmigoRejectMates.Load() - Invalid message identifier");
				}
			}	

			Serializer.LoadMessage(stream, header);
			// Clearing avoids keeping entries from an earlier load on this instance.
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
