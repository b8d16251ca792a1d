using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
	//
	// 통합지참한 멤버의 친구리스트의 랭킹조회 시 응답
	//  Request : REQ_GET_GAMEMATE_RANKINGLIST_BYRANKINGKEY2
	//
	public sealed class AnsGetGameMateRankingListByRankingKey2 : IMessage
	{
		/// <summary>
		/// Identifier that Load checks against the first big-endian int of a top-level message.
		/// </summary>
		public const int		nMsgID = 205829322;
		/* members */
		public AnsHeader		header = new AnsHeader();
		public int		gameNo;
		public RankingItem		memberRanking = new RankingItem();	// 로그인 멤버의 랭킹 정보
		public List<RankingItem>	rankingList = new List<RankingItem>();	// 원게임 상위 30위까지 랭킹정보
		private bool			bSubMessageFlag;
		public AnsGetGameMateRankingListByRankingKey2()
		: base()
		{
			bSubMessageFlag	= false;
		}
		/**
		 * Get message identifier.
		 * @return message ID.
		 */
		public override int GetID()
		{
			return nMsgID;
		}
		/**
		 * Get message name.
		 * @return message name.
		 */
		public override string GetName()
		{
			return	"AnsGetGameMateRankingListByRankingKey2";
		}
		/**
		 * Get size of the serialized message.
		 * @return message size in bytes.
		 */
		public override	int	GetLength()
		{
			int	len	= 0;
			if( bSubMessageFlag == false ) len	+= Serializer.GetIntLength( nMsgID );
			len	+= Serializer.GetMessageLength( header );
			len	+= Serializer.GetIntLength( gameNo );
			len	+= Serializer.GetMessageLength( memberRanking );
			// Four bytes for the list count; memberRanking before it is a single item with no
			// count prefix.
			len	+= 4;
			foreach( IMessage elem in rankingList )
				len	+= Serializer.GetMessageLength( elem );
			return len;
		}
		/**
		 * Write message to stream.
		 * @param stream the stream to write.
		 */
		public override	void Save( BinaryWriter stream )
		{
			if( bSubMessageFlag == false ) stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			Serializer.SaveMessage( stream, header );
			Serializer.SaveInt( stream, gameNo );
			Serializer.SaveMessage( stream, memberRanking );
			// Layout is header, gameNo, memberRanking, then the count and the items, the same
			// order Load reads.
			stream.Write( IPAddress.HostToNetworkOrder( rankingList.Count ) );
			foreach( IMessage elem in rankingList )
				Serializer.SaveMessage( stream, elem );
		}
		/**
		 * Read message from stream.
		 * @param stream the stream to read.
		 */
		public override	void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false ) {
				int	nID	= IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID			!= nMsgID )
					throw new XDRException( "AnsGetGameMateRankingListByRankingKey2.Load() - Invalid message identifier" );
			}
			Serializer.LoadMessage( stream, header );
			gameNo			= Serializer.LoadInt( stream );
			// memberRanking is filled in place before the list; moving this read would shift every
			// later field.
			Serializer.LoadMessage( stream, memberRanking );
			// Clearing first keeps a reused instance from appending onto an earlier reply's items.
			rankingList.Clear();
			// A count of zero or less runs no iterations and leaves the list empty.
			int	nRankingListCount	= IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for( int i = 0; i < nRankingListCount; i++ ) {
				RankingItem	elem	= new RankingItem();
				Serializer.LoadMessage( stream, elem );
				rankingList.Add( elem );
			}
		}
		/**
		 * Set 'sub-message' flag.
		 * @param flag a boolean value to be set as 'sub-message' flag.
		 */
		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag	= bSubMessageFlag;
		}
		/**
		 *  Get 'sub-message' flag.
		 *  @return a boolean value of 'sub-message' flag.
		 */
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}
}
