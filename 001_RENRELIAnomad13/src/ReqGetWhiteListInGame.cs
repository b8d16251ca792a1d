/*
 * Converts a request for a member's white list within one game to and from a binary stream. It has
 * the same field types and order as ReqGetSuggestedWhiteList: header, memberNo, gameNo, offset,
 * count. A distinct leading message ID tells the two apart when the sub-message flag is false.
 */
namespace RENRELIA.nomad_1_3 {
using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

	/* Data Transfer Object - Loaded via XDR */
	public sealed class ReqGetWhiteListInGame : IMessage {
		/// <summary>
		/// This ID is the only thing in the bytes that separates this request from
		/// ReqGetSuggestedWhiteList.
		/// </summary>
		public const int nMsgID = 119008394;	
		private bool bSubMessageFlag = false;
		public ReqHeader	header = new ReqHeader();
		public long	memberNo = 0;
		public int	gameNo = 0;
		public int	offset = 0;
		public int	count = 0;

		public override int GetID() {
			return nMsgID;
		}	

		public override String GetName() {
			return "ReqGetWhiteListInGame";
		}	

		public override int GetLength() {
			int length = 0;
			if (!bSubMessageFlag) {
				// The ID's size is added only for a top-level message, matching the condition in
				// Save.
				length += Serializer.GetIntLength(nMsgID);		
			}
			length += Serializer.GetMessageLength(header);		
			length += Serializer.GetLongLength(memberNo);
			length += Serializer.GetIntLength(gameNo);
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
			// The three ints are written in the same order that Load reads them; swapping any two
			// would mix up their values without an error.
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveInt(stream, offset);
			Serializer.SaveInt(stream, count);

		} //end Save()		


		public override void Load(BinaryReader stream) {	
			if (!bSubMessageFlag) {
				// Load throws XDRException on a mismatch, before it reads any field.
				int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());	
				if (MsgID != nMsgID) {
					throw new XDRException("ReqGetWhiteListInGame.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream, header);	
			memberNo = Serializer.LoadLong(stream);
			gameNo = Serializer.LoadInt(stream);
			offset = Serializer.LoadInt(stream);
			count = Serializer.LoadInt(stream);

		} //end Load()	

		public override void SetSubMessageFlag(bool bSubMessageFlag) {
			this.bSubMessageFlag = bSubMessageFlag;
		}	

		public override bool GetSubMessageFlag() {
			return this.bSubMessageFlag;
		}	
	} // end ReqGetWhiteListInGame
}
