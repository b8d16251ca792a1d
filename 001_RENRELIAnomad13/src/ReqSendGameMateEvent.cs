/*
 * Serializes and parses a request that carries a receiver member number, a game number, an
 * opponent member number and a one-byte event type, after a ReqHeader. Unlike the other requests
 * here, the member long comes before gameNo: the order is optional ID, header, receiverMemberNo,
 * gameNo, opponentMemberNo, gameMateEventType. GetLength, Save and Load must keep exactly this
 * order. The sub-message flag leaves the leading ID out of all three.
 */
using RENRELIA.XDR;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSendGameMateEvent : IMessage
	{
		public const int nMsgID = 114790602;

		private bool bSubMessageFlag;

		public long receiverMemberNo;

		public int gameNo;

		public long opponentMemberNo;

		/// <summary>
		/// The event type is a signed byte, and Serializer writes and reads it as an sbyte in the
		/// last position.
		/// </summary>
		public sbyte gameMateEventType;

		public ReqHeader header = new ReqHeader();

		public ReqSendGameMateEvent()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 114790602;
		}

		public override string GetName()
		{
			return "ReqSendGameMateEvent";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				num += Serializer.GetIntLength(114790602);
			}
			num += Serializer.GetMessageLength(header);
			// The sizes are summed in the same order that Save writes the fields, starting with
			// receiverMemberNo rather than gameNo.
			num += Serializer.GetLongLength(receiverMemberNo);
			num += Serializer.GetIntLength(gameNo);
			num += Serializer.GetLongLength(opponentMemberNo);
			return num + Serializer.GetSByteLength(gameMateEventType);
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				// The ID is converted to big-endian because BinaryWriter writes little-endian.
				stream.Write(IPAddress.HostToNetworkOrder(114790602));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveLong(stream, receiverMemberNo);
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveLong(stream, opponentMemberNo);
			Serializer.SaveSByte(stream, gameMateEventType);
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int num = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// Load throws on a wrong identifier before it reads anything, so the receiver and
				// opponent fields are never filled from another message's bytes.
				if (num != 114790602)
				{
					throw new XDRException("ReqSendGameMateEvent.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			receiverMemberNo = Serializer.LoadLong(stream);
			gameNo = Serializer.LoadInt(stream);
			opponentMemberNo = Serializer.LoadLong(stream);
			gameMateEventType = Serializer.LoadSByte(stream);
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
