/*
 * Converts a request that carries a member number and a list of phone-number strings to and from a
 * binary stream. GetLength, Save and Load share one layout: an optional message ID, the header,
 * memberNo, a 4-byte count, then each string in UTF-8. The sub-message flag is read by all three
 * to decide whether the ID is included, so set it before any of them.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqSetWhiteListWithPhoneNo : IMessage {
		/// <summary>
		/// Save writes this as a big-endian int, and Load throws XDRException when the stream
		/// starts with any other value.
		/// </summary>
		public const int nMsgID = 107643498;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		public List<string> phoneNoList = new List<string>();

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqSetWhiteListWithPhoneNo";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			// These 4 bytes are the list count that Save writes with BinaryWriter.Write(int). Each
			// string then adds its own UTF-8 size. For example, two entries cost 4 plus both
			// GetStringLength results.
			length += 4;
			foreach (string vphoneNoList in phoneNoList) {
				length += Serializer.GetStringLength(vphoneNoList, "utf-8");
			}

			return length;	
		} //end GetLength()

		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag) {
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);	
			Serializer.SaveLong(stream, memberNo);
			// The count comes before the strings so that Load knows how many to read.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(phoneNoList.Count));
			foreach (string vphoneNoList in phoneNoList) {
				Serializer.SaveString(stream, vphoneNoList, "utf-8");
			}

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					throw new XDRException("ReqSetWhiteListWithPhoneNo.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			// The list is cleared so that repeated loads replace the entries instead of adding to
			// them. A count of zero or less produces an empty list.
			this.phoneNoList.Clear();
			int iLoopMax2 = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
			for (int vphoneNoListIdx = 0; vphoneNoListIdx < iLoopMax2; vphoneNoListIdx++) {
				// Each entry is read in UTF-8, the same encoding Save wrote, so the strings
				// round-trip unchanged.
				string vphoneNoList = Serializer.LoadString(stream, "utf-8");
				this.phoneNoList.Add(vphoneNoList);
			}

		} //end Load()	

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}	

		public override bool GetSubMessageFlag() {
			return this.bSubMessageFlag;
		}	
	} // end ReqSetWhiteListWithPhoneNo
}
