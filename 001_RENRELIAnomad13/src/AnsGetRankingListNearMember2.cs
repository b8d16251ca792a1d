using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
	//
	// 랭킹키(gameNo+ rankingKey)로 Member관점에서 앞뒤 25명씩 50명내의 랭킹조회 시 응답
	//  Request : REQ_GET_RANKINGLIST_NEARMEMBER2
	//
	public sealed class AnsGetRankingListNearMember2 : IMessage
	{
		/// <summary>
		/// Identifier that Load checks against the first big-endian int of a top-level message.
		/// </summary>
		public const int		nMsgID = 152035002;
		/* members */
		public AnsHeader		header = new AnsHeader();
		public int		gameNo;
		public List<RankingItem>	rankingList = new List<RankingItem>();	// 앞뒤 25명씩 50명내의 랭킹정보
		private bool			bSubMessageFlag;
		public AnsGetRankingListNearMember2()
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
			return	"AnsGetRankingListNearMember2";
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
			// Four bytes for the big-endian element count that precedes the list, counted even
			// when the list is empty.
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
			// The count goes first so the reader knows how many items follow; an empty list writes
			// only this 0.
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
					throw new XDRException( "AnsGetRankingListNearMember2.Load() - Invalid message identifier" );
			}
			Serializer.LoadMessage( stream, header );
			gameNo			= Serializer.LoadInt( stream );
			// Clearing first keeps a reused instance from appending onto an earlier reply's items.
			rankingList.Clear();
			// The count is taken as sent; zero or less yields an empty list, and nothing here caps
			// it at 50.
			int	nRankingListCount	= IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for( int i = 0; i < nRankingListCount; i++ ) {
				// Each item gets a fresh object, so list entries never share state.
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
