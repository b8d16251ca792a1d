namespace RENRELIA.nomad_1_3 {
	using System;
	using System.IO;
	using System.Net;
	using System.Collections.Generic;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// Reply carrying the proposals this player has sent, as a header followed by a counted list of
	/// GameMateRelation entries.
	/// </summary>
	public sealed class AnsGetSentGameMateProposals : RENRELIA.XDR.IMessage {
		public const int nMsgID = 26857578;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		public List<GameMateRelation> gameMateRelationList = new List<GameMateRelation>();
		public AnsGetSentGameMateProposals() {
			bSubMessageFlag = false;
		}
		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsGetSentGameMateProposals";
		}
		/// <summary>
		/// Must count exactly the bytes Save writes; the 4-byte ID is left out when this message is
		/// nested inside another.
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
			// A sub-message is written without its own ID, so the enclosing message decides what
			// comes next on the wire.
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			// The count is written raw in network order, matching the four bytes GetLength adds
			// for it.
			stream.Write(IPAddress.HostToNetworkOrder(gameMateRelationList.Count));
			foreach (RENRELIA.XDR.IMessage gameMateRelation in gameMateRelationList) {
				RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, gameMateRelation);
			}
		}
		public override void Load(BinaryReader stream) {
			if (!bSubMessageFlag) {
				// Reads the ID only when standalone; a wrong ID aborts before any field is
				// touched.
				int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (id != nMsgID) {
					throw new RENRELIA.XDR.XDRException("AnsGetSentGameMateProposals.Load() - Invalid message identifier");
				}
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// Clearing first means a reused instance holds only the entries from this read.
			gameMateRelationList.Clear();
			// A zero or negative count leaves the list empty, since the loop never runs.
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
	} // AnsGetSentGameMateProposals
} // RENRELIA.nomad_1_3
