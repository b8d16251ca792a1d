namespace RENRELIA.nomad_1_3 {
	using System.IO;
	using System.Net;
	using RENRELIA.XDR.Translator;

	/// <summary>
	/// Reply to dismissing one follower; besides the optional ID it carries only the header.
	/// </summary>
	public sealed class AnsDismissGameFollower : RENRELIA.XDR.IMessage {
		public const int nMsgID = 184765850;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		public AnsDismissGameFollower() {
			bSubMessageFlag = false;
		}
		public override int GetID() {
			return nMsgID;
		}
		public override string GetName() {
			return "AnsDismissGameFollower";
		}
		/// <summary>
		/// The size is the header alone, plus 4 bytes for the ID when this message stands alone.
		/// </summary>
		public override int GetLength() {
			int nLengthTotal = 0;
			if (!bSubMessageFlag) {
				nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
			}
			nLengthTotal += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
			return nLengthTotal;
		}
		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag) {
				// The ID is skipped when this message is nested, keeping Save consistent with
				// GetLength and Load.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
		}
		public override void Load(BinaryReader stream) {
			if (!bSubMessageFlag) {
				// A mismatched ID throws before the header is read.
				int id = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (id != nMsgID) {
					throw new RENRELIA.XDR.XDRException("AnsDismissGameFollower.Load() - Invalid message identifier");
				}
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag() {
			return bSubMessageFlag;
		}
	} // AnsDismissGameFollower
} // RENRELIA.nomad_1_3
