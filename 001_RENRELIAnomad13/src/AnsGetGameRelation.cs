namespace RENRELIA.nomad_1_3 {
	using System.IO;
	using System.Net;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// Reply giving the relation type as a UTF-8 string after the header.
	/// </summary>
	public sealed class AnsGetGameRelation : RENRELIA.XDR.IMessage {
		public const int nMsgID = 143034842;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		public string relationType;
		public AnsGetGameRelation() {
			bSubMessageFlag = false;
		}
		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsGetGameRelation";
		}
		/// <summary>
		/// The string length is computed with the same UTF-8 encoding that Save uses, so both sides
		/// agree on size.
		/// </summary>
		public override int GetLength() {
			int nLengthTotal = 0;
			if (!bSubMessageFlag) {
				nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}
			nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetStringLength(relationType, "utf-8");
			return nLengthTotal;
		}
		public override void Save(BinaryWriter stream) {
			// The ID is omitted when this message is nested, and Load must be run with the same
			// flag.
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
			RENRELIA.XDR.Translator.Serializer.SaveString(stream, relationType, "utf-8");
		}
		public override void Load(BinaryReader stream) {
			if (!bSubMessageFlag) {
				// A wrong ID throws before the header or the string is read.
				int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (id != nMsgID) {
					throw new RENRELIA.XDR.XDRException("AnsGetGameRelation.Load() - Invalid message identifier");
				}
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
			// The string is decoded as UTF-8 to match the encoding used in Save and GetLength.
			relationType = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	} // AnsGetGameRelation
} // RENRELIA.nomad_1_3
