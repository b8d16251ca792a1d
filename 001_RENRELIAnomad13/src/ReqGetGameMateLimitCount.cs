/*
 * Builds and parses a request whose only payload is a header message. GetLength counts the
 * identifier, when present, plus the header. Save and Load write and read the identifier only
 * while the sub-message flag is false, and Load throws an XDRException if the identifier it reads
 * does not match nMsgID.
 */
using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetGameMateLimitCount : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 81574890;

		bool				bSubMessageFlag;


		/// <summary>
		/// Loaded in place by LoadMessage, so the instance kept here is reused across loads.
		/// </summary>
		public ReqHeader			header		= new ReqHeader();

		public ReqGetGameMateLimitCount()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqGetGameMateLimitCount";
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

			return _nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			if( bSubMessageFlag == false )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				// Four bytes are consumed even when they do not match, so a failed Load leaves the
				// stream past the identifier.
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqGetGameMateLimitCount.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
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
