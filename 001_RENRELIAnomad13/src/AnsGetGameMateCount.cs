namespace RENRELIA.nomad_1_3 {
	using System.IO;
	using System.Net;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// Reply holding a single integer count after the header.
	/// </summary>
	public sealed class AnsGetGameMateCount : RENRELIA.XDR.IMessage {
		public const int nMsgID = 233734410;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		public int count;
		public AnsGetGameMateCount() {
			bSubMessageFlag = false;
		}
		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsGetGameMateCount";
		}
		/// <summary>
		/// The total is the optional 4-byte ID, plus the header, plus one int; for example, 4 +
		/// header + 4 when standalone.
		/// </summary>
		public override int GetLength() {
			int nLengthTotal = 0;
			if (!bSubMessageFlag) {
				nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}
			nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetIntLength(count);
			return nLengthTotal;
		}
		public override void Save(BinaryWriter stream) {
			// The ID is skipped when this message is embedded in another, and Load must use the
			// same flag setting.
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
		}
		public override void Load(BinaryReader stream) {
			if (!bSubMessageFlag) {
				// The ID is checked before the header is read, so a mismatched message throws
				// without changing any fields.
				int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (id != nMsgID) {
					throw new RENRELIA.XDR.XDRException("AnsGetGameMateCount.Load() - Invalid message identifier");
				}
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// The count is read after the header, in the same order Save writes them.
			count = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	} // AnsGetGameMateCount
} // RENRELIA.nomad_1_3
