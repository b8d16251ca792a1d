/*
 * Holds a request made of a header, a member number, a relation type and a list of member numbers,
 * and converts it to and from a binary stream. GetLength, Save and Load all handle the same fields
 * in the same order: an optional message ID, the header, memberNo, relationType, then a 4-byte
 * count followed by each list entry. All three read the sub-message flag, so set it before sizing,
 * writing or reading; otherwise the computed length and the bytes on the wire disagree about the
 * ID.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqAddInRelationList : IMessage {
		/// <summary>
		/// Save writes this first as a big-endian 4-byte integer, and Load compares against it to
		/// reject a stream that holds a different message type.
		/// </summary>
		public const int nMsgID = 155525562;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		public sbyte	relationType = 0;
		public List<long> memberNoList = new List<long>();

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqAddInRelationList";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			length += Serializer.GetSByteLength(relationType);
			// This is the list count prefix. Save writes it with BinaryWriter.Write(int), so it
			// always takes 4 bytes. For example, three members add 4 plus three GetLongLength
			// values.
			length += 4;
			foreach (long vmemberNoList in memberNoList) {
				length += Serializer.GetLongLength(vmemberNoList);
			}

			return length;	
		} //end GetLength()

		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag) {
				// HostToNetworkOrder makes the ID big-endian, and Load undoes this with
				// NetworkToHostOrder before comparing.
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);	
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveSByte(stream, relationType);
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(memberNoList.Count));
			foreach (long vmemberNoList in memberNoList) {
				Serializer.SaveLong(stream, vmemberNoList);
			}

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					throw new XDRException("ReqAddInRelationList.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			relationType = Serializer.LoadSByte(stream);
			// The list is cleared first so that loading into a reused instance replaces its
			// entries instead of appending to them. A count of zero or less leaves the list empty.
			this.memberNoList.Clear();
			int iLoopMax2 = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
			for (int vmemberNoListIdx = 0; vmemberNoListIdx < iLoopMax2; vmemberNoListIdx++) {
				long vmemberNoList = Serializer.LoadLong(stream);
				this.memberNoList.Add(vmemberNoList);
			}

		} //end Load()	

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}	

		public override bool GetSubMessageFlag() {
			return this.bSubMessageFlag;
		}	
	} // end ReqAddInRelationList
}
