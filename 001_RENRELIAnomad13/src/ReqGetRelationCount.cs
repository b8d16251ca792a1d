/*
 * Converts a request for a relation count to and from a binary stream. The request holds only a
 * header, a member number and a one-byte relation type. GetLength, Save and Load follow that
 * order, with a leading 4-byte ID unless the sub-message flag is set.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqGetRelationCount : IMessage {
		/// <summary>
		/// Save writes this as a big-endian int, and Load checks it to confirm the stream holds
		/// this message.
		/// </summary>
		public const int nMsgID = 42659514;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		/// <summary>
		/// The relation type is a signed byte, so values outside -128 to 127 cannot be carried.
		/// </summary>
		public sbyte	relationType = 0;

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqGetRelationCount";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				// The ID is counted only when not flagged as a sub-message, matching when Save
				// writes it.
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			length += Serializer.GetSByteLength(relationType);

			return length;	
		} //end GetLength()

		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag) {
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);	
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveSByte(stream, relationType);

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					// Load throws before it reads the header, so a mismatched stream leaves the
					// fields unchanged.
					throw new XDRException("ReqGetRelationCount.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			relationType = Serializer.LoadSByte(stream);

		} //end Load()	

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}	

		public override bool GetSubMessageFlag() {
			return this.bSubMessageFlag;
		}	
	} // end ReqGetRelationCount
}
