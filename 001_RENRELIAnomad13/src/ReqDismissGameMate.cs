/*
 * Serializes and parses a request that names a game, the requesting member and an opponent member,
 * after a ReqHeader. The byte layout is an optional big-endian message ID, then header, gameNo,
 * memberNo, opponent, and GetLength, Save and Load must agree on it. The sub-message flag removes
 * the ID from all three, so the writer and the reader must use the same setting.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqDismissGameMate : IMessage
	{
		/// <summary>
		/// This value is the wire identifier; Save writes it, Load checks it, and GetID returns the
		/// same literal.
		/// </summary>
		public const int nMsgID = 65979674;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public long opponent;

		public ReqHeader header = new ReqHeader();

		public ReqDismissGameMate()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 65979674;
		}

		public override string GetName()
		{
			return "ReqDismissGameMate";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				// The ID counts toward the length only when Save will actually write it, which
				// keeps the total equal to the bytes written.
				num += Serializer.GetIntLength(65979674);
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
				stream.Write(IPAddress.HostToNetworkOrder(65979674));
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
				// Load throws on a mismatch before it reads the header, which prevents another
				// message type's bytes from being parsed as this one.
				if (num != 65979674)
				{
					throw new XDRException("ReqDismissGameMate.Load() - Invalid message identifier");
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
