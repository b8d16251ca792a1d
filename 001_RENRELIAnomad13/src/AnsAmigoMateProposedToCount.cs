/*
 * Reads and writes one reply record holding a header, a 64-bit count and a UTF-8 return text,
 * preceded by a message ID unless the record is nested. GetLength, Save and Load handle the fields
 * in the same order, and all three check the sub-message flag, so it must be set alike on both
 * sides.
 */
using System;
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;


namespace RENRELIA.nomad_1_3
{
	public sealed class AnsAmigoMateProposedToCount : IMessage
	{
		public const int nMsgID = 66774666;


		private bool bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Stored as Int64 and written with the Serializer long calls, unlike the 4-byte ID.
		/// </summary>
		public Int64 count;
		public string returnMessage;

		public AnsAmigoMateProposedToCount()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override String GetName()
		{
			return "AnsAmigoMateProposedToCount";
		}


		public override int GetLength()
		{
			int nMessageLength = 0;


			if (!bSubMessageFlag)
			{
				nMessageLength += (Serializer.GetIntLength(nMsgID) /* Message ID */);
			}

			nMessageLength += (Serializer.GetMessageLength(header));
			nMessageLength += (Serializer.GetLongLength(count));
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
			// Sits between header and return text; Load reads it back at the same spot.
			Serializer.SaveLong(stream, count);
			Serializer.SaveString(stream, returnMessage, "utf-8");
		}


		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMessageIdentifier = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMessageIdentifier != nMsgID)
				{
					// A different ID stops reading before header, count or text change.
					throw new RENRELIA.XDR.XDRException("AnsAmigoMateProposedToCount.Load() - Invalid message identifier");
				}
			}	

			Serializer.LoadMessage(stream, header);
			count = Serializer.LoadLong(stream);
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
