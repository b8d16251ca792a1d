/*
 * Serializes and parses a request that holds a game number, a member number and two lists of
 * member numbers, proposers and then acceptors, after a ReqHeader. Each list goes on the wire as a
 * four-byte big-endian count followed by that many longs. GetLength, Save and Load must keep this
 * same order. When the sub-message flag is set, all three leave out the leading message ID.
 */
using RENRELIA.XDR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Serializer = RENRELIA.XDR.Translator.Serializer;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqDeleteGameMateProposals : IMessage
	{
		public const int nMsgID = 214889466;

		private bool bSubMessageFlag;

		public int gameNo;

		public long memberNo;

		public ReqHeader header = new ReqHeader();

		public List<long> proposers = new List<long>();

		public List<long> acceptors = new List<long>();

		public ReqDeleteGameMateProposals()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return 214889466;
		}

		public override string GetName()
		{
			return "ReqDeleteGameMateProposals";
		}

		public override int GetLength()
		{
			int num = 0;
			if (!bSubMessageFlag)
			{
				num += Serializer.GetIntLength(214889466);
			}
			num += Serializer.GetMessageLength(header);
			num += Serializer.GetIntLength(gameNo);
			num += Serializer.GetLongLength(memberNo);
			// Adds four bytes for the raw proposer count that Save writes. For example, two
			// proposers and no acceptors give 4 plus two long lengths, then another 4 for the
			// empty acceptor count.
			num += 4;
			foreach (long proposer in proposers)
			{
				num += Serializer.GetLongLength(proposer);
			}
			num += 4;
			foreach (long acceptor in acceptors)
			{
				num += Serializer.GetLongLength(acceptor);
			}
			return num;
		}

		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(214889466));
			}
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveLong(stream, memberNo);
			// The count goes through BinaryWriter directly, not through Serializer, so it is
			// converted to big-endian here; Load reverses this with NetworkToHostOrder.
			stream.Write(IPAddress.HostToNetworkOrder(proposers.Count));
			foreach (long proposer in proposers)
			{
				Serializer.SaveLong(stream, proposer);
			}
			stream.Write(IPAddress.HostToNetworkOrder(acceptors.Count));
			foreach (long acceptor in acceptors)
			{
				Serializer.SaveLong(stream, acceptor);
			}
		}

		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int num = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (num != 214889466)
				{
					throw new XDRException("ReqDeleteGameMateProposals.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);
			gameNo = Serializer.LoadInt(stream);
			memberNo = Serializer.LoadLong(stream);
			// Clearing first means a reused instance holds only the loaded entries and does not
			// append them to earlier ones.
			proposers.Clear();
			int num2 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// A count of zero or less leaves the list empty and reads no more bytes for it.
			for (int i = 0; i < num2; i++)
			{
				long item = Serializer.LoadLong(stream);
				proposers.Add(item);
			}
			acceptors.Clear();
			// The acceptor count is read only after every proposer long, in the order Save wrote
			// them.
			int num3 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int j = 0; j < num3; j++)
			{
				long item2 = Serializer.LoadLong(stream);
				acceptors.Add(item2);
			}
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
