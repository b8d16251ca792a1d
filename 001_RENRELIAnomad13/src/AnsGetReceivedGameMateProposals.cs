namespace RENRELIA.nomad_1_3 {
	using System;
	using System.IO;
	using System.Net;
	using System.Collections.Generic;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// Reply carrying the proposals this player has received; the layout is the same as the
	/// sent-proposals reply, and only the message ID differs.
	/// </summary>
	public sealed class AnsGetReceivedGameMateProposals : RENRELIA.XDR.IMessage {
		public const int nMsgID = 261234922;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		public List<GameMateRelation> gameMateRelationList = new List<GameMateRelation>();
		public AnsGetReceivedGameMateProposals() {
			bSubMessageFlag = false;
		}
		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsGetReceivedGameMateProposals";
		}
		/// <summary>
		/// Must stay equal to the bytes Save writes, and it omits the ID when flagged as a
		/// sub-message.
		/// </summary>
		public override int GetLength() {
			int nLengthTotal = 0;
			if (!bSubMessageFlag) {
				nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}
			nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLengthTotal += 4; // 4 bytes to store the number of GameMateRelation not including each GameMateRelation's length
			foreach (RENRELIA.XDR.IMessage gameMateRelation in gameMateRelationList) {
				nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetMessageLength(gameMateRelation);
			}
			return nLengthTotal;
		}
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			// The count is written in big-endian order ahead of the entries so that Load knows how
			// many to read.
			stream.Write(IPAddress.HostToNetworkOrder(gameMateRelationList.Count));
			foreach (RENRELIA.XDR.IMessage gameMateRelation in gameMateRelationList) {
				RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, gameMateRelation);
			}
		}
		public override void Load(BinaryReader stream) {
			if (!bSubMessageFlag) {
				// An ID mismatch throws, which stops a different message from being parsed as this
				// one.
				int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (id != nMsgID) {
					throw new RENRELIA.XDR.XDRException("AnsGetReceivedGameMateProposals.Load() - Invalid message identifier");
				}
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// Clearing before the loop keeps stale entries from surviving a reload of the same
			// instance.
			gameMateRelationList.Clear();
			// A count of zero or less yields an empty list.
			int nItems = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i=0; i<nItems; i++) {
				GameMateRelation gameMateRelation = new GameMateRelation();
				RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, gameMateRelation);
				gameMateRelationList.Add(gameMateRelation);
			}
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	} // AnsGetReceivedGameMateProposals
} // RENRELIA.nomad_1_3
