/*
 * Converts a nickname-search request to and from a binary stream. The request carries a header,
 * memberNo, a UTF-8 search string, and an offset/count window. GetLength, Save and Load keep that
 * field order, and each one adds or checks a leading 4-byte message ID only when the sub-message
 * flag is false.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqSearchNickname : IMessage {
		/// <summary>
		/// Save writes this as a big-endian int, and Load checks the incoming first integer against
		/// it.
		/// </summary>
		public const int nMsgID = 176632586;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		/// <summary>
		/// This field starts null until set. It is sized, written and read as UTF-8.
		/// </summary>
		public string	searchNickname;
		public int	offset = 0;
		public int	count = 0;

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqSearchNickname";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			// The size of this entry depends on the encoded search text, so GetLength reflects the
			// string's value at the time of the call.
			length += Serializer.GetStringLength(searchNickname, "utf-8");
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
			// The string goes between memberNo and offset, and Load reads it at the same position.
			Serializer.SaveString(stream, searchNickname, "utf-8");
			Serializer.SaveInt(stream, offset);
			Serializer.SaveInt(stream, count);

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				// The exception is raised before any field is read, so the existing values stay in
				// place.
				if (MsgID != nMsgID) {
					throw new XDRException("ReqSearchNickname.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			searchNickname = Serializer.LoadString(stream, "utf-8");
			offset = Serializer.LoadInt(stream);
			count = Serializer.LoadInt(stream);

		} //end Load()	

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}	

		public override bool GetSubMessageFlag() {
			return this.bSubMessageFlag;
		}	
	} // end ReqSearchNickname
}
