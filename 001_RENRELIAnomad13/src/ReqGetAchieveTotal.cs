/*
 * Serializes a request of a ReqHeader, a member number and a game number. It has the same field
 * layout as the item-list request but its own message identifier, so the two can only be told
 * apart by that leading value. Save and Load keep the order: identifier if the sub-message flag is
 * clear, then header, memberNo and gameNo.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetAchieveTotal : IMessage
	{
		public const int nMsgID = 73716778;
		private bool bSubMessageFlag;
		public long memberNo;
		public int gameNo;
		/// <summary>
		/// Instantiated with the message so Load fills an existing header rather than needing to
		/// allocate one.
		/// </summary>
		public ReqHeader header = new ReqHeader();
		public ReqGetAchieveTotal() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetAchieveTotal"; }
		public override int GetLength()
		{
			int nSize = 0;
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			// Counted in the same slot Save writes it, right after the identifier, so the total
			// matches the bytes produced.
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			nSize += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( gameNo );
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, gameNo );
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// Rejects input whose leading value is not this type's identifier by throwing
				// XDRException, and reads nothing further.
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqGetAchieveTotal.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
