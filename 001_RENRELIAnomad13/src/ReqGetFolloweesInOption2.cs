/*
 * Converts a second form of the followee request to and from a binary stream. It has the same
 * fields and byte order as ReqGetFolloweesInOption but its own message ID. GetLength, Save and
 * Load walk the header, memberNo, filterOption, sortOption, offset and count in that order. When
 * the sub-message flag is false, a leading 4-byte ID is added. Set the flag before any of the
 * three calls.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqGetFolloweesInOption2 : IMessage {
		/// <summary>
		/// Load compares the incoming ID with this value, which is the only byte-level difference
		/// from ReqGetFolloweesInOption.
		/// </summary>
		public const int nMsgID = 16123914;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		/// <summary>
		/// This field starts null. It is sized and written as a UTF-8 string.
		/// </summary>
		public string	filterOption;
		public int	sortOption = 0;
		public int	offset = 0;
		public int	count = 0;

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqGetFolloweesInOption2";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			// The string's size depends on its encoded content, so compute the length after
			// filterOption is set.
			length += Serializer.GetStringLength(filterOption, "utf-8");
			length += Serializer.GetIntLength(sortOption);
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
			Serializer.SaveString(stream, filterOption, "utf-8");
			Serializer.SaveInt(stream, sortOption);
			Serializer.SaveInt(stream, offset);
			Serializer.SaveInt(stream, count);

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				// The ID is read in network order and converted back to host order before the
				// comparison.
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					throw new XDRException("ReqGetFolloweesInOption2.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			// The string is read with the same UTF-8 encoding that Save uses, so the round trip
			// keeps the text unchanged.
			filterOption = Serializer.LoadString(stream, "utf-8");
			sortOption = Serializer.LoadInt(stream);
			offset = Serializer.LoadInt(stream);
			count = Serializer.LoadInt(stream);

		} //end Load()	

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}	

		public override bool GetSubMessageFlag() {
			return this.bSubMessageFlag;
		}	
	} // end ReqGetFolloweesInOption2
}
