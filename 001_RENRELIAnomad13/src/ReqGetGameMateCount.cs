/*
 * Serializes and parses a short request that holds only a game number and a member number, after a
 * ReqHeader. Save writes an optional big-endian message ID, then the header, gameNo and memberNo.
 * Load reads them back in the same order, and GetLength sums their sizes. The sub-message flag
 * decides whether the ID is included, and it must match between the writer and the reader.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetGameMateCount : IMessage
	{
		public const int nMsgID = 72562922;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public ReqHeader header = new ReqHeader();

		public ReqGetGameMateCount()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 72562922;
		}

		public override string GetName()
		{
			return "ReqGetGameMateCount";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				// The four-byte ID is counted only for a standalone message, which mirrors the
				// check in Save.
				num += Serializer.GetIntLength(72562922);
			}
			num += Serializer.GetMessageLength(header);
			num += Serializer.GetIntLength(gameNo);
			return num + Serializer.GetLongLength(memberNo);
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				// The int is flipped to big-endian because BinaryWriter writes in little-endian
				// order.
				stream.Write(IPAddress.HostToNetworkOrder(72562922));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveLong(stream, memberNo);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int num = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// Load rejects an identifier that does not match with an XDRException before it
				// reads anything else.
				if (num != 72562922)
				{
					throw new XDRException("ReqGetGameMateCount.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			gameNo = Serializer.LoadInt(stream);
			memberNo = Serializer.LoadLong(stream);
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
