/*
 * A request message made of a ReqHeader and a game number. Save writes the optional identifier,
 * the header, then gameNo. Load reads them back in that order and rejects a wrong identifier.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetRankingInfoList : IMessage
	{
		public const int nMsgID = 110839386;
		private bool bSubMessageFlag;
		public int gameNo;
		/// <summary>
		/// Allocated with the message so the header is written even if the caller never assigns
		/// one, and Load fills this instance.
		/// </summary>
		public ReqHeader header = new ReqHeader();
		public ReqGetRankingInfoList() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetRankingInfoList"; }
		public override int GetLength()
		{
			int nSize = 0;
			// The identifier's size is included only when the sub-message flag is clear, matching
			// what Save writes.
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( gameNo );
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, gameNo );
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// Throws XDRException on a mismatched identifier, leaving gameNo unchanged.
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqGetRankingInfoList.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
