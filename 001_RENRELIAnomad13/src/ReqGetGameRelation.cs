/*
 * Serializes and parses a request that names a game, a member and an opponent member, after a
 * ReqHeader. Its byte layout is an optional big-endian message ID, then header, gameNo, memberNo,
 * opponent. GetLength, Save and Load must follow this same sequence. The sub-message flag removes
 * the ID from all three, so both ends must set it the same way.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetGameRelation : IMessage
	{
		/// <summary>
		/// The wire identifier is written by Save, checked by Load and returned by GetID as the
		/// same literal.
		/// </summary>
		public const int nMsgID = 236623050;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public long opponent;

		public ReqHeader header = new ReqHeader();

		public ReqGetGameRelation()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 236623050;
		}

		public override string GetName()
		{
			return "ReqGetGameRelation";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				num += Serializer.GetIntLength(236623050);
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
				// Converted to big-endian before BinaryWriter writes it; Load undoes this with
				// NetworkToHostOrder.
				stream.Write(IPAddress.HostToNetworkOrder(236623050));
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
				// A mismatch throws before the header is read, so the bytes of another message
				// type are not parsed as this one.
				if (num != 236623050)
				{
					throw new XDRException("ReqGetGameRelation.Load() - Invalid message identifier");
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
