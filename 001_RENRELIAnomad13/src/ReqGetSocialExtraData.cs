/*
 * Builds and parses a request made of a header, a game number, a member number and an opponent
 * long. Save emits the identifier only while the sub-message flag is false, then header, gameNo,
 * memberNo and opponent. Load reads in the same sequence, and GetLength sums the matching sizes.
 * The layout matches the front of ReqSetSocialExtraData, which adds a trailing extraData string.
 */
using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetSocialExtraData : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 127963258;

		bool				bSubMessageFlag;

		public int					gameNo		= 0;
		public long					memberNo	= 0;
		/// <summary>
		/// Written after memberNo. Swapping their order in Save or Load alone would silently swap
		/// the two values on the reading side.
		/// </summary>
		public long					opponent	= 0;

		public ReqHeader			header		= new ReqHeader();

		public ReqGetSocialExtraData()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqGetSocialExtraData";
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
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				// NetworkToHostOrder turns the big-endian identifier back into host order before
				// the comparison.
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqGetSocialExtraData.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			opponent = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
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
