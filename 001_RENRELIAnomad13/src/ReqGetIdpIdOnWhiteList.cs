/*
 * Converts a request for a member's entries on a white list to and from a binary stream. The
 * request carries a header, memberNo, a UTF-8 idpCode string, and an offset/count window.
 * GetLength, Save and Load share that field order, and the sub-message flag decides in each
 * whether a 4-byte message ID comes first.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqGetIdpIdOnWhiteList : IMessage {
		/// <summary>
		/// Load throws XDRException when the first integer read differs from this value.
		/// </summary>
		public const int nMsgID = 147194970;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		/// <summary>
		/// This field starts null until assigned. Its byte size depends on its UTF-8 encoding.
		/// </summary>
		public string	idpCode;
		public int	offset = 0;
		public int	count = 0;

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqGetIdpIdOnWhiteList";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			// Because idpCode has a variable length, call GetLength only after every field is set.
			length += Serializer.GetStringLength(idpCode, "utf-8");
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
			// The string sits between memberNo and offset, so Load must read it at the same point.
			Serializer.SaveString(stream, idpCode, "utf-8");
			Serializer.SaveInt(stream, offset);
			Serializer.SaveInt(stream, count);

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				// NetworkToHostOrder reverses the big-endian conversion that Save applied to the
				// ID.
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					throw new XDRException("ReqGetIdpIdOnWhiteList.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			idpCode = Serializer.LoadString(stream, "utf-8");
			offset = Serializer.LoadInt(stream);
			count = Serializer.LoadInt(stream);

		} //end Load()	

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}	

		public override bool GetSubMessageFlag() {
			return this.bSubMessageFlag;
		}	
	} // end ReqGetIdpIdOnWhiteList
}
