/*
 * Builds and parses a request carrying a header, a game number, a member number, an opponent long
 * and a UTF-8 string extraData. Save writes the identifier unless the sub-message flag is set,
 * then the header and the four fields. Load reads them back in that order, and GetLength adds the
 * same sizes. The string is the only variable-length field and comes last.
 */
using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSetSocialExtraData : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 10415770;

		bool				bSubMessageFlag;

		public int					gameNo		= 0;
		public long					memberNo	= 0;
		public long					opponent	= 0;

		/// <summary>
		/// Starts as null until set by the caller or by Load.
		/// </summary>
		public string				extraData	= null;

		public ReqHeader			header		= new ReqHeader();

		public ReqSetSocialExtraData()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqSetSocialExtraData";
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
			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( opponent );
			// UTF-8 here must match the encoding passed to SaveString and LoadString, or the
			// counted length would differ from the bytes written.
			_nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength( extraData, "utf-8" );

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
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, opponent );
			RENRELIA.XDR.Translator.Serializer.SaveString( stream, extraData, "utf-8" );
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				// Reads four bytes and converts them from big-endian before comparing them to
				// nMsgID; a mismatch throws an XDRException.
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqSetSocialExtraData.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			opponent = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			// Read last, matching Save, where extraData is the final field written.
			extraData = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );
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
