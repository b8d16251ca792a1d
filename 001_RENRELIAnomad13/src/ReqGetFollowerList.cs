/*
 * Converts a follower-list request to and from a binary stream. The request holds a member number
 * and an offset/count window after the header. GetLength, Save and Load handle the same four
 * fields in the same order, with a leading 4-byte message ID only when the sub-message flag is
 * false.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqGetFollowerList : IMessage {
		/// <summary>
		/// Save writes this as a big-endian integer, and Load rejects any stream whose first
		/// integer differs.
		/// </summary>
		public const int nMsgID = 236971994;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		public int	offset = 0;
		public int	count = 0;

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqGetFollowerList";
		}	

		public override int GetLength() {
			int length = 0;
			// The ID is counted only when it will actually be written, so the size matches Save
			// for both flag states.
			if (!bSubMessageFlag) {
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			length += Serializer.GetIntLength(offset);
			length += Serializer.GetIntLength(count);

			return length;	
		} //end GetLength()

		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag) {
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);	
			Serializer.SaveLong(stream, memberNo);
			// Offset and count are written in this order, and Load reads them back the same way;
			// if the order changed, the two values would be exchanged.
			Serializer.SaveInt(stream, offset);
			Serializer.SaveInt(stream, count);

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				// The ID check is skipped for sub-messages because Save did not write an ID for
				// them.
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					throw new XDRException("ReqGetFollowerList.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			offset = Serializer.LoadInt(stream);
			count = Serializer.LoadInt(stream);

		} //end Load()	

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}	

		public override bool GetSubMessageFlag() {
			return this.bSubMessageFlag;
		}	
	} // end ReqGetFollowerList
}
