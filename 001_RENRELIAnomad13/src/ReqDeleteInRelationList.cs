/*
 * Converts a request holding a header, a member number, a relation type and a list of member
 * numbers to and from a binary stream. It uses the same byte layout as ReqAddInRelationList; only
 * the message ID and name differ, so a reader can tell the two apart only by the leading ID.
 * GetLength, Save and Load must stay in step field by field, and the sub-message flag decides in
 * all three whether the 4-byte ID is present.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqDeleteInRelationList : IMessage {
		/// <summary>
		/// This value is the only thing on the wire that separates this message from
		/// ReqAddInRelationList. Load throws XDRException when the leading ID differs.
		/// </summary>
		public const int nMsgID = 260575418;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		public sbyte	relationType = 0;
		public List<long> memberNoList = new List<long>();

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqDeleteInRelationList";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			length += Serializer.GetSByteLength(relationType);
			// These 4 bytes are the list count that Save writes through BinaryWriter.Write(int),
			// not a member value. An empty list still costs these 4 bytes.
			length += 4;
			foreach (long vmemberNoList in memberNoList) {
				length += Serializer.GetLongLength(vmemberNoList);
			}

			return length;	
		} //end GetLength()

		public override void Save(BinaryWriter stream) {
			if (!bSubMessageFlag) {
				stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream, header);	
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveSByte(stream, relationType);
			// The count goes before the entries because Load needs it to know how many longs to
			// read.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(memberNoList.Count));
			foreach (long vmemberNoList in memberNoList) {
				Serializer.SaveLong(stream, vmemberNoList);
			}

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					throw new XDRException("ReqDeleteInRelationList.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			relationType = Serializer.LoadSByte(stream);
			// Clearing first keeps entries from an earlier Load out of the result. A count of zero
			// or less leaves the list empty.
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
	} // end ReqDeleteInRelationList
}
