using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
	//
	// 랭킹키(gameNo+ rankingKey)로 멤버랭킹조회 시 응답
	//
	public sealed class AnsGetRankingItemByMember : IMessage
	{
		/// <summary>
		/// Identifier written ahead of the body when this is a top-level message; Load rejects any
		/// other value.
		/// </summary>
		public const int		nMsgID = 228560026;
		/* members */
		public AnsHeader		header = new AnsHeader();
		public int		gameNo;
		public int		totalCount;				 // 전체 유저수
		/// <summary>
		/// On the wire rankingItem comes before totalCount, unlike the order these fields are
		/// declared in.
		/// </summary>
		public RankingItem		rankingItem = new RankingItem();	// 멤버 랭킹 정보
		private bool			bSubMessageFlag;
		public AnsGetRankingItemByMember()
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
			return	"AnsGetRankingItemByMember";
		}
		/**
		 * Get size of the serialized message.
		 * @return message size in bytes.
		 */
		public override	int	GetLength()
		{
			int	len	= 0;
			// The 4-byte identifier is counted only for a top-level message; as a sub-message the
			// parent writes none.
			if( bSubMessageFlag == false ) len	+= Serializer.GetIntLength( nMsgID );
			len	+= Serializer.GetMessageLength( header );
			len	+= Serializer.GetIntLength( gameNo );
			// Must add the same fields as Save; a mismatch makes the reported length disagree with
			// the bytes written.
			len	+= Serializer.GetMessageLength( rankingItem );
			len	+= Serializer.GetIntLength( totalCount );
			return len;
		}
		/**
		 * Write message to stream.
		 * @param stream the stream to write.
		 */
		public override	void Save( BinaryWriter stream )
		{
			// The identifier goes out big-endian, so a little-endian host has to swap it first.
			if( bSubMessageFlag == false ) stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			Serializer.SaveMessage( stream, header );
			Serializer.SaveInt( stream, gameNo );
			Serializer.SaveMessage( stream, rankingItem );
			Serializer.SaveInt( stream, totalCount );
		}
		/**
		 * Read message from stream.
		 * @param stream the stream to read.
		 */
		public override	void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false ) {
				// The identifier is read big-endian and must equal nMsgID, or an XDRException
				// aborts the load.
				int	nID	= IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nID			!= nMsgID )
					throw new XDRException( "AnsGetRankingItemByMember.Load() - Invalid message identifier" );
			}
			Serializer.LoadMessage( stream, header );
			gameNo			= Serializer.LoadInt( stream );
			// Read order must mirror Save: header, gameNo, rankingItem, then totalCount.
			Serializer.LoadMessage( stream, rankingItem );
			totalCount		= Serializer.LoadInt( stream );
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
