/*
 * Builds and parses a request carrying a header, a game number, a member number, a list of member
 * numbers and a profile flag. Save writes the identifier unless the sub-message flag is set, then
 * each field in turn. The list goes out as a four-byte big-endian count followed by one long per
 * entry. Load reverses this exactly and GetLength sums the same pieces, so the three methods share
 * one field order and one set of sizes.
 */
using System;
using System.Collections.Generic;

using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameMateRelationsByMemberNoList : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 119011146;

		bool				bSubMessageFlag;

		public int					gameNo		= 0;
		/// <summary>
		/// A single member number sent before the list, separate from the entries in memberNoList.
		/// </summary>
		public long					memberNo	= 0;

		public ReqHeader			header		= new ReqHeader();

		public List<long> memberNoList = new List<long>();
		public bool					setProfile	= false;

		public ReqGetGameMateRelationsByMemberNoList()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqGetGameMateRelationsByMemberNoList";
		}

		public override int GetLength()
		{
			int		_nLength = 0;

			//
			// field :: nMsgID
			//
			if( (bSubMessageFlag == false) )
			{
				_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( nMsgID );
			}

			_nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength( header );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( gameNo );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			// Count prefix; each entry then adds its own GetLongLength. With two entries the list
			// part is 4 plus two long lengths.
			_nLength += 4;
			foreach( long memberNoData in memberNoList )
			{
			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNoData );
			}
			_nLength += RENRELIA.XDR.Translator.Serializer.GetBooleanLength( setProfile );

			return _nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			if( bSubMessageFlag == false )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, gameNo );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
			stream.Write( IPAddress.HostToNetworkOrder( memberNoList.Count ) );
			// Entries are written in list order and Load appends them in that order, so order
			// survives a round trip and duplicates are kept.
			foreach( long memberNoData in memberNoList )
			{
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNoData );
			}
			RENRELIA.XDR.Translator.Serializer.SaveBoolean( stream, setProfile );
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqGetGameMateRelationsByMemberNoList.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			memberNoList.Clear();
			// The count is read once when the loop starts; zero or a negative value reads no
			// entries.
			for( int _nCount=IPAddress.NetworkToHostOrder( stream.ReadInt32() ); _nCount > 0; _nCount-- )
			{
			long memberNoData;
			memberNoData = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );

			memberNoList.Add( memberNoData );
			}
			setProfile = RENRELIA.XDR.Translator.Serializer.LoadBoolean( stream );
		}

		public override void	SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}

		public override bool	GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	};
};
