/*
 * Builds and parses a request carrying a header, a game number, a member number, offset and count
 * values, a list of code strings and a profile flag. Save writes the fields in a fixed order, Load
 * reads them back in that same order, and GetLength totals the bytes Save will emit. Moving a
 * field in one of these methods without the others breaks the wire format, since fields are read
 * by position with no tags. The identifier at the front is present only when the sub-message flag
 * is false.
 */
using System;
using System.Collections.Generic;

using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetConditionalGameMateRelations : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 50491498;

		bool				bSubMessageFlag;

		public int					gameNo		= 0;
		public long					memberNo	= 0;

		/// <summary>
		/// Nested message written right after the identifier through SaveMessage. Load fills this
		/// existing instance through LoadMessage rather than creating a new one.
		/// </summary>
		public ReqHeader			header		= new ReqHeader();

		public List<string> relationCodeList = new List<string>();
		public int					offset		= 0;
		/// <summary>
		/// Sent as a plain int field. It is separate from the length prefix of relationCodeList,
		/// which is taken from the list itself.
		/// </summary>
		public int					count		= 0;
		public bool					setProfile	= false;

		public ReqGetConditionalGameMateRelations()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqGetConditionalGameMateRelations";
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
			_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( offset );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( count );
			// Four bytes for the list's element count, written with BinaryWriter.Write(int). For
			// example, a list of three codes adds 4 plus three GetStringLength terms.
			_nLength += 4;
			foreach( string relationCodeData in relationCodeList )
			{
			_nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength( relationCodeData, "utf-8" );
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
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, offset );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, count );
			// The count goes out big-endian, so Load's NetworkToHostOrder read restores it.
			stream.Write( IPAddress.HostToNetworkOrder( relationCodeList.Count ) );
			foreach( string relationCodeData in relationCodeList )
			{
			RENRELIA.XDR.Translator.Serializer.SaveString( stream, relationCodeData, "utf-8" );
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
					throw new RENRELIA.XDR.XDRException( "ReqGetConditionalGameMateRelations.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			offset = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			count = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			// Emptied first so a reused instance holds only the codes from this stream; a zero or
			// negative count leaves it empty.
			relationCodeList.Clear();
			for( int _nCount=IPAddress.NetworkToHostOrder( stream.ReadInt32() ); _nCount > 0; _nCount-- )
			{
			string relationCodeData;
			relationCodeData = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );

			relationCodeList.Add( relationCodeData );
			}
			// Read after the list, matching Save, where setProfile is the last field written.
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
