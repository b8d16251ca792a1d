namespace RENRELIA.nomad_1_3 {
	using System.IO;
	using System.Net;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// Reply holding the followee count as one integer after the header.
	/// </summary>
	public sealed class AnsGetGameFolloweesCount : RENRELIA.XDR.IMessage {
		public const int nMsgID = 228555914;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		public int count;
		public AnsGetGameFolloweesCount() {
			bSubMessageFlag = false;
		}
		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsGetGameFolloweesCount";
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
			// The ID is omitted when this message is nested, and Load must use the same flag
			// setting.
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
		}
		public override void Load(BinaryReader stream) {
			if (!bSubMessageFlag) {
				// The ID is checked first, so a mismatched message throws and leaves count
				// unchanged.
				int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (id != nMsgID) {
					throw new RENRELIA.XDR.XDRException("AnsGetGameFolloweesCount.Load() - Invalid message identifier");
				}
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// The count is read after the header, in the order Save writes them.
			count = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	} // AnsGetGameFolloweesCount
} // RENRELIA.nomad_1_3
