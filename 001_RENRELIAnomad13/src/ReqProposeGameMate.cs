/*
 * Serializes and parses a request that names a game, the sending member and an opponent, after a
 * ReqHeader. The byte layout is an optional big-endian message ID, then header, gameNo, memberNo,
 * opponent. GetLength, Save and Load must list these in the same order. The sub-message flag
 * removes the ID from all three, so the writer and the reader must share its setting.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqProposeGameMate : IMessage
	{
		/// <summary>
		/// Save writes this wire identifier and Load checks it; GetID repeats the same literal.
		/// </summary>
		public const int nMsgID = 232969306;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public long opponent;

		public ReqHeader header = new ReqHeader();

		public ReqProposeGameMate()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 232969306;
		}

		public override string GetName()
		{
			return "ReqProposeGameMate";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				num += Serializer.GetIntLength(232969306);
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
				// Flipped to big-endian before BinaryWriter writes it, which mirrors
				// NetworkToHostOrder in Load.
				stream.Write(IPAddress.HostToNetworkOrder(232969306));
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
				// A mismatch throws before the header is read, so another message type's bytes are
				// not parsed as this one.
				if (num != 232969306)
				{
					throw new XDRException("ReqProposeGameMate.Load() - Invalid message identifier");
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
