/*
 * Converts a request for a member's followees, with a text filter, a sort choice and an
 * offset/count window, to and from a binary stream. GetLength sums the field sizes, Save writes
 * them, and Load reads them back in the same order: an optional ID, the header, memberNo,
 * filterOption, sortOption, offset, count. Whether the ID appears depends on the sub-message flag,
 * which all three consult.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqGetFolloweesInOption : IMessage {
		/// <summary>
		/// Save writes this as a big-endian int, and Load checks it unless the instance is flagged
		/// as a sub-message.
		/// </summary>
		public const int nMsgID = 107769706;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		/// <summary>
		/// This field has no initializer, so it starts null until it is assigned.
		/// </summary>
		public string	filterOption;
		public int	sortOption = 0;
		public int	offset = 0;
		public int	count = 0;

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqGetFolloweesInOption";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			// The string's size depends on its UTF-8 encoding, so GetLength is only accurate after
			// filterOption holds its final value. GetLength and Save must name the same encoding.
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
				// On a mismatch Load throws XDRException before it touches any field, so the
				// instance keeps its earlier values.
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					throw new XDRException("ReqGetFolloweesInOption.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			// The three ints that follow must be read in the order Save wrote them; swapping them
			// would silently exchange sortOption, offset and count.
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
	} // end ReqGetFolloweesInOption
}
