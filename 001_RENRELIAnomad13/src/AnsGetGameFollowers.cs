namespace RENRELIA.nomad_1_3 {
	using System;
	using System.IO;
	using System.Net;
	using System.Collections.Generic;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// Reply listing followers, as a header followed by a counted list of GameMateRelation entries.
	/// </summary>
	public sealed class AnsGetGameFollowers : RENRELIA.XDR.IMessage {
		public const int nMsgID = 178488762;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		public List<GameMateRelation> gameMateRelationList = new List<GameMateRelation>();
		public AnsGetGameFollowers() {
			bSubMessageFlag = false;
		}
		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsGetGameFollowers";
		}
		/// <summary>
		/// Must match Save exactly; the list costs 4 bytes for its count plus each entry's own
		/// length.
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
			// The count is written raw in network order ahead of the entries, mirroring GetLength.
			stream.Write(IPAddress.HostToNetworkOrder(gameMateRelationList.Count));
			foreach (RENRELIA.XDR.IMessage gameMateRelation in gameMateRelationList) {
				RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, gameMateRelation);
			}
		}
		public override void Load(BinaryReader stream) {
			if (!bSubMessageFlag) {
				// The ID is read only when standalone, and a mismatch throws.
				int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (id != nMsgID) {
					throw new RENRELIA.XDR.XDRException("AnsGetGameFollowers.Load() - Invalid message identifier");
				}
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// The list is emptied before reading so that a reused instance holds only this reply's
			// entries.
			gameMateRelationList.Clear();
			// A count of zero or less leaves the list empty.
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
	} // AnsGetGameFollowers
} // RENRELIA.nomad_1_3
