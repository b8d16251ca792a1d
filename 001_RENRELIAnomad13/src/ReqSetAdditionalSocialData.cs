/*
 * Builds and parses a request carrying a header, a game number, a member number and a list of
 * AdditionalSocialData messages. Save writes the identifier unless the sub-message flag is set,
 * then the fixed fields, then a four-byte big-endian count and each element through SaveMessage.
 * Load reads the count, creates a fresh AdditionalSocialData for each element and fills it with
 * LoadMessage. GetLength sums the same parts, using GetMessageLength for each element, so a change
 * to AdditionalSocialData's layout changes this message's size too.
 */
using System;
using System.Collections.Generic;

using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSetAdditionalSocialData : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 134510666;

		bool				bSubMessageFlag;

		public int					gameNo		= 0;
		public long					memberNo	= 0;

		public ReqHeader			header		= new ReqHeader();

		/// <summary>
		/// Each element carries its own opponent value and key-value map, and the list count goes
		/// on the wire ahead of them.
		/// </summary>
		public List<AdditionalSocialData> additionalSocialDataList = new List<AdditionalSocialData>();

		public ReqSetAdditionalSocialData()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqSetAdditionalSocialData";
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
			_nLength += 4;
			foreach( AdditionalSocialData additionalSocialDataData in additionalSocialDataList )
			{
			// For example, two elements add 4 for the count plus two GetMessageLength terms.
			_nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength( additionalSocialDataData );
			}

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
			stream.Write( IPAddress.HostToNetworkOrder( additionalSocialDataList.Count ) );
			foreach( AdditionalSocialData additionalSocialDataData in additionalSocialDataList )
			{
			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, additionalSocialDataData );
			}
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqSetAdditionalSocialData.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			additionalSocialDataList.Clear();
			for( int _nCount=IPAddress.NetworkToHostOrder( stream.ReadInt32() ); _nCount > 0; _nCount-- )
			{
			// A new instance for each element, so loaded elements share no state with each other
			// or with instances held before Load; the list is cleared just above.
			AdditionalSocialData additionalSocialDataData = new AdditionalSocialData();
			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, additionalSocialDataData );

			additionalSocialDataList.Add( additionalSocialDataData );
			}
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
