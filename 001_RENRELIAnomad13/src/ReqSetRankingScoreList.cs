/*
 * Serializes a request of a ReqHeader, a game number and a list of RankingScore entries. Save
 * writes the optional identifier, the header, gameNo, a four-byte entry count, then each entry as
 * a nested message. Load reads the count and builds one new RankingScore per entry, filling each
 * through the serializer before appending it. GetLength sums the same parts, including the count
 * prefix.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqSetRankingScoreList : IMessage
	{
		public const int nMsgID = 215610746;
		private bool bSubMessageFlag;
		public int gameNo;
		public ReqHeader header = new ReqHeader();
		/// <summary>
		/// Starts empty, which serializes as a zero count with no entries after it.
		/// </summary>
		public List<RankingScore> scoreList = new List<RankingScore>();
		public ReqSetRankingScoreList() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqSetRankingScoreList"; }
		public override int GetLength()
		{
			int nSize = 0;
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( gameNo );
			// Four bytes for the entry count that Save writes with BinaryWriter.Write(int).
			nSize += 4;
			// Each entry is sized with the same message-length call used for the header, matching
			// the SaveMessage call per entry in Save.
			foreach( IMessage scoreMessage in scoreList ) { nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( scoreMessage ); }
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, gameNo );
			// The count is byte-swapped like the identifier so Load can convert it back with
			// NetworkToHostOrder.
			stream.Write( IPAddress.HostToNetworkOrder( scoreList.Count ) );
			foreach( IMessage scoreMessage in scoreList ) { RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, scoreMessage ); }
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqSetRankingScoreList.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			// Cleared so a reused instance holds only the entries from this stream.
			scoreList.Clear();
			// A zero or negative count makes the loop run no times and leaves scoreList empty.
			int scoreList_length = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for(int i=0;i<scoreList_length;i++) {
				// A fresh RankingScore per entry keeps list items as separate objects. Each is
				// filled by LoadMessage before it is added.
				RankingScore scoreMessage = new RankingScore();
				RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, scoreMessage );
				scoreList.Add( scoreMessage );
			}
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
