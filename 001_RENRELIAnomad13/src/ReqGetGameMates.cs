/*
 * Serializes and parses a paged request for a member in a game: gameNo, memberNo, offset, count
 * and the setProfile flag, after a ReqHeader. The wire order is an optional big-endian message ID,
 * then header, gameNo, memberNo, offset, count, setProfile. GetLength, Save and Load must list the
 * fields in this exact order, because nothing on the wire marks where one field ends. The
 * sub-message flag removes the ID from all three.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetGameMates : IMessage
	{
		public const int nMsgID = 29733050;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public int offset;

		public int count;

		public bool setProfile;

		public ReqHeader header = new ReqHeader();

		public ReqGetGameMates()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 29733050;
		}

		public override string GetName()
		{
			return "ReqGetGameMates";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				num += Serializer.GetIntLength(29733050);
			}
			num += Serializer.GetMessageLength(header);
			num += Serializer.GetIntLength(gameNo);
			num += Serializer.GetLongLength(memberNo);
			num += Serializer.GetIntLength(offset);
			num += Serializer.GetIntLength(count);
			// The boolean's size comes from Serializer, so the total stays correct however
			// Serializer encodes it.
			return num + Serializer.GetBooleanLength(setProfile);
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(29733050));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveLong(stream, memberNo);
			// offset and count sit between memberNo and setProfile; moving either one here without
			// also moving it in Load and GetLength would shift every field after it.
			Serializer.SaveInt(stream, offset);
			Serializer.SaveInt(stream, count);
			Serializer.SaveBoolean(stream, setProfile);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int num = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// A wrong identifier stops Load with an XDRException before it reads any field.
				if (num != 29733050)
				{
					throw new XDRException("ReqGetGameMates.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			gameNo = Serializer.LoadInt(stream);
			memberNo = Serializer.LoadLong(stream);
			offset = Serializer.LoadInt(stream);
			count = Serializer.LoadInt(stream);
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
