/*
 * Serializes and parses a request that names a game, a member and an opponent, after a ReqHeader.
 * The byte layout is an optional big-endian message ID, then header, gameNo, memberNo, opponent.
 * GetLength, Save and Load must agree on this order. When the sub-message flag is set, the ID is
 * neither counted, written nor read, so both ends must set the flag the same way.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqRejectGameMate : IMessage
	{
		/// <summary>
		/// This is the wire identifier that Save writes and Load checks; GetID returns the same
		/// value.
		/// </summary>
		public const int nMsgID = 262054314;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public long opponent;

		public ReqHeader header = new ReqHeader();

		public ReqRejectGameMate()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 262054314;
		}

		public override string GetName()
		{
			return "ReqRejectGameMate";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				num += Serializer.GetIntLength(262054314);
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
				// BinaryWriter writes little-endian, so the ID is converted to network order
				// first.
				stream.Write(IPAddress.HostToNetworkOrder(262054314));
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
				// Load throws an XDRException on a wrong identifier before it reads the header or
				// fields.
				if (num != 262054314)
				{
					throw new XDRException("ReqRejectGameMate.Load() - Invalid message identifier");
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
