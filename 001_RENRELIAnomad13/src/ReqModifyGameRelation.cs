/*
 * Serializes and parses a request that names a game, a member and an opponent, plus a relationCode
 * string, after a ReqHeader. The byte layout is an optional big-endian message ID, then header,
 * gameNo, memberNo, opponent, relationCode. GetLength, Save and Load all follow this same order.
 * The string is measured, written and read with the same "utf-8" encoding name, so the counted
 * length matches the bytes actually written.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqModifyGameRelation : IMessage
	{
		public const int nMsgID = 216213994;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public long opponent;

		public string relationCode;

		public ReqHeader header = new ReqHeader();

		public ReqModifyGameRelation()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 216213994;
		}

		public override string GetName()
		{
			return "ReqModifyGameRelation";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				num += Serializer.GetIntLength(216213994);
			}
			num += Serializer.GetMessageLength(header);
			num += Serializer.GetIntLength(gameNo);
			num += Serializer.GetLongLength(memberNo);
			num += Serializer.GetLongLength(opponent);
			// The string's length depends on its UTF-8 byte count, not its character count, so it
			// is measured with the same encoding name that Save uses.
			return num + Serializer.GetStringLength(relationCode, "utf-8");
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(216213994));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveLong(stream, opponent);
			// The string comes last, so any field added after it must also go after it in Load and
			// GetLength.
			Serializer.SaveString(stream, relationCode, "utf-8");
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int num = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// Load throws an XDRException on a wrong identifier before it reads any field.
				if (num != 216213994)
				{
					throw new XDRException("ReqModifyGameRelation.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			gameNo = Serializer.LoadInt(stream);
			memberNo = Serializer.LoadLong(stream);
			opponent = Serializer.LoadLong(stream);
			relationCode = Serializer.LoadString(stream, "utf-8");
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
