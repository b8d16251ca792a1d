/*
 * Carries one ranking entry made of a member number, ranking factor, score and a UTF-8 extra
 * string, with no request header. ReqSetRankingScoreList embeds this type as its list elements.
 * Save writes member, factor, score, extra in that order. Load reads them back in the same order
 * after checking the identifier, unless the sub-message flag is set.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class RankingScore : IMessage
	{
		public const int nMsgID = 162675546;
		/// <summary>
		/// Controls whether the four-byte identifier leads the entry. The length, write and read
		/// paths all test it, so it must hold the same value on both ends.
		/// </summary>
		private bool bSubMessageFlag;
		public long memberNo;
		public int rankingFactor;
		public double rankingScore;
		public string rankingExtra;
		public RankingScore() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "RankingScore"; }
		/// <summary>
		/// Sums the same four fields Save writes, plus the identifier when the flag is clear. The
		/// string is measured with the same UTF-8 encoding name that Save and Load use.
		/// </summary>
		public override int GetLength()
		{
			int nSize = 0;
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( rankingFactor );
			nSize += RENRELIA.XDR.Translator.Serializer.GetDoubleLength( rankingScore );
			nSize += RENRELIA.XDR.Translator.Serializer.GetStringLength( rankingExtra, "utf-8" );
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, rankingFactor );
			RENRELIA.XDR.Translator.Serializer.SaveDouble( stream, rankingScore );
			RENRELIA.XDR.Translator.Serializer.SaveString( stream, rankingExtra, "utf-8" );
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				// A wrong identifier throws XDRException before memberNo is touched, leaving the
				// instance's earlier values intact.
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "RankingScore.Load() - Invalid message identifier" ); }
			}
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			rankingFactor = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			rankingScore = RENRELIA.XDR.Translator.Serializer.LoadDouble( stream );
			rankingExtra = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
