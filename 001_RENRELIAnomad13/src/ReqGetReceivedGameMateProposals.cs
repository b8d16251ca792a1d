/*
 * Serializes and parses a request that holds a game number, a member number and the setProfile
 * flag, after a ReqHeader. The byte layout is an optional big-endian message ID, then header,
 * gameNo, memberNo, setProfile. GetLength, Save and Load must agree on it field by field. The
 * sub-message flag leaves the leading ID out of all three and must match between the writer and
 * the reader.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetReceivedGameMateProposals : IMessage
	{
		public const int nMsgID = 20173914;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public bool setProfile;

		public ReqHeader header = new ReqHeader();

		public ReqGetReceivedGameMateProposals()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 20173914;
		}

		public override string GetName()
		{
			return "ReqGetReceivedGameMateProposals";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				// The four-byte ID is counted only when the sub-message flag is off, just as Save
				// writes it only then.
				num += Serializer.GetIntLength(20173914);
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
				// BinaryWriter writes little-endian, so the ID is flipped to network order here.
				stream.Write(IPAddress.HostToNetworkOrder(20173914));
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
				// Load throws an XDRException on a wrong identifier before it reads the header or
				// fields.
				if (num != 20173914)
				{
					throw new XDRException("ReqGetReceivedGameMateProposals.Load() - Invalid message identifier");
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
