/*
 * Defines a message holding a ranking factor and a signed-byte period, with no request header.
 * GetLength, Save and Load all visit the fields in the same order: the optional message
 * identifier, then rankingFactor, then rankingPeriod. Writer and reader must agree on the
 * sub-message flag, because the identifier's presence depends on it.
 */
using System.IO;
using System.Net;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class RankingKey : IMessage
	{
		public const int nMsgID = 131769338;
		/// <summary>
		/// When true, the identifier is left out of the size, the output and the expected input.
		/// Every new instance starts with it false.
		/// </summary>
		private bool bSubMessageFlag;
		public int rankingFactor;
		public sbyte rankingPeriod;
		public RankingKey() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "RankingKey"; }
		/// <summary>
		/// Must add up to exactly the bytes that Save writes, field for field, or a caller sizing a
		/// buffer from it will be wrong.
		/// </summary>
		public override int GetLength()
		{
			int nSize = 0;
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( rankingFactor );
			nSize += RENRELIA.XDR.Translator.Serializer.GetSByteLength( rankingPeriod );
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, rankingFactor );
			RENRELIA.XDR.Translator.Serializer.SaveSByte( stream, rankingPeriod );
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				// Reads four bytes and converts them from network byte order. A mismatch throws
				// XDRException before either field is read, so the old values stay.
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "RankingKey.Load() - Invalid message identifier" ); }
			}
			rankingFactor = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			rankingPeriod = RENRELIA.XDR.Translator.Serializer.LoadSByte( stream );
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
