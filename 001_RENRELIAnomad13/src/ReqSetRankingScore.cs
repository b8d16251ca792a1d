/*
 * A request message of a ReqHeader, member number, game number, ranking factor, score and a UTF-8
 * extra string. After the header and game number, its last four fields (member, factor, score,
 * extra) take the same order as in RankingScore. Save writes the optional identifier, header,
 * memberNo, gameNo, rankingFactor, rankingScore and rankingExtra. Load reads them in that exact
 * order, so any reordering must change both methods together.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSetRankingScore : IMessage
	{
		public const int nMsgID = 179081658;
		private bool bSubMessageFlag;
		public long memberNo;
		public int gameNo;
		public int rankingFactor;
		public double rankingScore;
		public string rankingExtra;
		/// <summary>
		/// Allocated with the message so Save and GetLength have a header to process, and Load
		/// populates this same object.
		/// </summary>
		public ReqHeader header = new ReqHeader();
		public ReqSetRankingScore() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqSetRankingScore"; }
		public override int GetLength()
		{
			int nSize = 0;
			// Each added term matches one write in Save, so the total equals the serialized size
			// when the flag is read the same way.
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			nSize += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( gameNo );
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( rankingFactor );
			nSize += RENRELIA.XDR.Translator.Serializer.GetDoubleLength( rankingScore );
			nSize += RENRELIA.XDR.Translator.Serializer.GetStringLength( rankingExtra, "utf-8" );
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			// The header is written ahead of memberNo even though it is declared last among the
			// fields. The wire order is fixed by these calls.
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, gameNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, rankingFactor );
			RENRELIA.XDR.Translator.Serializer.SaveDouble( stream, rankingScore );
			RENRELIA.XDR.Translator.Serializer.SaveString( stream, rankingExtra, "utf-8" );
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				// Throws XDRException on a wrong identifier before reading the header, so none of
				// the fields change.
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqSetRankingScore.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			rankingFactor = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			rankingScore = RENRELIA.XDR.Translator.Serializer.LoadDouble( stream );
			// Read last with the same UTF-8 encoding name Save used, keeping the decoding
			// symmetric.
			rankingExtra = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
