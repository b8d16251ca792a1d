/*
 * Serializes and parses one request that carries a game number, the sender's member number and an
 * opponent's member number after a ReqHeader. GetLength, Save and Load all walk the same sequence:
 * an optional message ID, then header, gameNo, memberNo, opponent. The private sub-message flag
 * decides whether the leading ID is present, so the writer and the reader must set it the same way
 * before Save or Load runs.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqAcceptGameMate : IMessage
	{
		/// <summary>
		/// Save writes this as the first four bytes and Load checks it there; GetID returns the
		/// same literal, so the two must change together.
		/// </summary>
		public const int nMsgID = 14371754;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public long opponent;

		public ReqHeader header = new ReqHeader();

		public ReqAcceptGameMate()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 14371754;
		}

		public override string GetName()
		{
			return "ReqAcceptGameMate";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				num += Serializer.GetIntLength(14371754);
			}
			num += Serializer.GetMessageLength(header);
			num += Serializer.GetIntLength(gameNo);
			num += Serializer.GetLongLength(memberNo);
			return num + Serializer.GetLongLength(opponent);
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				// HostToNetworkOrder puts the int in big-endian order before BinaryWriter writes
				// it, which matches the NetworkToHostOrder call in Load.
				stream.Write(IPAddress.HostToNetworkOrder(14371754));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveLong(stream, opponent);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int num = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// A mismatch means the bytes hold some other message type, so Load throws before
				// it reads the header or any field.
				if (num != 14371754)
				{
					throw new XDRException("ReqAcceptGameMate.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			gameNo = Serializer.LoadInt(stream);
			memberNo = Serializer.LoadLong(stream);
			opponent = Serializer.LoadLong(stream);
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
