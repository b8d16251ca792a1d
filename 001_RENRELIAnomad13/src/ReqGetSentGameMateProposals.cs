/*
 * Serializes and parses a request with the same field layout as the received-proposals request but
 * with its own message ID. The layout is an optional big-endian ID, then ReqHeader, gameNo,
 * memberNo, setProfile. GetLength, Save and Load must keep that order. The ID is the only thing
 * that tells these requests apart on the wire, so it must stay unique.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetSentGameMateProposals : IMessage
	{
		public const int nMsgID = 107041642;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public bool setProfile;

		public ReqHeader header = new ReqHeader();

		public ReqGetSentGameMateProposals()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 107041642;
		}

		public override string GetName()
		{
			return "ReqGetSentGameMateProposals";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				// The ID's length is included only when Save will actually write the ID.
				num += Serializer.GetIntLength(107041642);
			}
			num += Serializer.GetMessageLength(header);
			num += Serializer.GetIntLength(gameNo);
			num += Serializer.GetLongLength(memberNo);
			return num + Serializer.GetBooleanLength(setProfile);
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				// The int is converted to big-endian because BinaryWriter writes little-endian.
				stream.Write(IPAddress.HostToNetworkOrder(107041642));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveBoolean(stream, setProfile);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int num = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// Because the field layouts are the same, this ID check is what rejects bytes that
				// belong to the other proposals request.
				if (num != 107041642)
				{
					throw new XDRException("ReqGetSentGameMateProposals.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			gameNo = Serializer.LoadInt(stream);
			memberNo = Serializer.LoadLong(stream);
			setProfile = Serializer.LoadBoolean(stream);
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
