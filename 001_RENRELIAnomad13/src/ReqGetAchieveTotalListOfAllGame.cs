/*
 * Serializes a request holding a ReqHeader and a list of member numbers. The list is written as a
 * four-byte count followed by that many longs. Save writes the optional identifier, the header,
 * the count and the elements. Load reverses this, clearing the list before refilling it. GetLength
 * must count the count prefix as well as each element.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetAchieveTotalListOfAllGame : IMessage
	{
		public const int nMsgID = 170826826;
		private bool bSubMessageFlag;
		public ReqHeader header = new ReqHeader();
		/// <summary>
		/// Initialized empty, so a new message serializes as a zero count with no elements.
		/// </summary>
		public List<long> memberNoList = new List<long>();
		public ReqGetAchieveTotalListOfAllGame() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetAchieveTotalListOfAllGame"; }
		public override int GetLength()
		{
			int nSize = 0;
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			// Four bytes for the count that Save writes with BinaryWriter.Write(int). An empty
			// list still costs these four bytes, so the list part is 4 plus the elements' sizes.
			nSize += 4;
			foreach( long memberNo in memberNoList ) { nSize += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo ); }
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			// The count goes out byte-swapped like the identifier, and Load swaps it back, so the
			// pair round-trips.
			stream.Write( IPAddress.HostToNetworkOrder( memberNoList.Count ) );
			foreach( long memberNo in memberNoList ) { RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo ); }
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqGetAchieveTotalListOfAllGame.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			// Clearing first means a reused instance ends up with exactly the loaded members
			// instead of appending them to earlier ones.
			memberNoList.Clear();
			// A count of zero or below makes the loop run no times, leaving the list empty.
			int memberNoList_length = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for(int i=0;i<memberNoList_length;i++) {
				long memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
				memberNoList.Add( memberNo );
			}
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
