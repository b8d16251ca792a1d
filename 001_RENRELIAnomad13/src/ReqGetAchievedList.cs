/*
 * Serializes a request of a ReqHeader, a member number and a list of UTF-8 strings. Save writes
 * the optional identifier, header, memberNo, then a four-byte element count and each string. Load
 * reads the same sequence. It empties the list before adding the loaded strings, so the list's
 * contents come only from the stream.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqGetAchievedList : IMessage
	{
		public const int nMsgID = 238887386;
		private bool bSubMessageFlag;
		public long memberNo;
		public ReqHeader header = new ReqHeader();
		/// <summary>
		/// Starts empty, which Save writes as a count of zero with no strings following.
		/// </summary>
		public List<string> achieveIdList = new List<string>();
		public ReqGetAchievedList() { bSubMessageFlag = false; }
		public override int GetID() { return nMsgID; }
		public override string GetName() { return "ReqGetAchievedList"; }
		public override int GetLength()
		{
			int nSize = 0;
			if( !bSubMessageFlag ) { nSize += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID ); }
			nSize += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			nSize += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			// Four bytes for the element count. Each string is then measured with the UTF-8
			// encoding Save uses, so an empty list adds just these four bytes.
			nSize += 4;
			foreach( string achieveId in achieveIdList ) { nSize += RENRELIA.XDR.Translator.Serializer.GetStringLength( achieveId, "utf-8" ); }
			return nSize;
		}
		public override void Save( BinaryWriter stream )
		{
			if( !bSubMessageFlag ) { stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) ); }
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
			// The count precedes the strings and is converted to network byte order, matching the
			// NetworkToHostOrder call in Load.
			stream.Write( IPAddress.HostToNetworkOrder( achieveIdList.Count ) );
			foreach( string achieveId in achieveIdList ) { RENRELIA.XDR.Translator.Serializer.SaveString( stream, achieveId, "utf-8" ); }
		}
		public override void Load( BinaryReader stream )
		{
			if( !bSubMessageFlag ) {
				int nCheckMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( nCheckMsgID != nMsgID ) { throw new XDRException( "ReqGetAchievedList.Load() - Invalid message identifier" ); }
			}
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			// Prevents a reused instance from keeping strings from an earlier load.
			achieveIdList.Clear();
			// The count is read only after memberNo, because Save writes memberNo before the list.
			// A zero or negative count yields an empty list.
			int achieveIdList_length = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			for(int i=0;i<achieveIdList_length;i++) {
				string achieveId = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );
				achieveIdList.Add( achieveId );
			}
		}
		public override void SetSubMessageFlag( bool bSubMessageFlag ) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
	}
}
