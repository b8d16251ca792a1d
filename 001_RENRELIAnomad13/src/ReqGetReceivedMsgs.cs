/*
 * Builds and parses a request with a header, a receiver member number, a starting message number
 * and a count. GetLength adds the identifier when the sub-message flag is false, then the header,
 * two longs and one int. Save writes them in the order header, receiverMemberNo, beginMessageNo,
 * count, and Load reads them back in that order. Load rejects a stream whose leading identifier
 * differs from nMsgID with an XDRException.
 */
using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetReceivedMsgs : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 247729642;

		bool				bSubMessageFlag;

		public long					receiverMemberNo	= 0;
		/// <summary>
		/// Sent as a long and read back with LoadLong. The class gives it no meaning beyond its
		/// place after receiverMemberNo.
		/// </summary>
		public long					beginMessageNo		= 0;
		public int					count				= 0;

		/// <summary>
		/// Declared after the other fields but written first after the identifier, because Save and
		/// Load, not declaration order, fix the layout.
		/// </summary>
		public ReqHeader			header				= new ReqHeader();

		public ReqGetReceivedMsgs()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqGetReceivedMsgs";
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
			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( receiverMemberNo );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( beginMessageNo );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( count );

			return _nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			if( bSubMessageFlag == false )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, receiverMemberNo );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, beginMessageNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, count );
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqGetReceivedMsgs.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			receiverMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			beginMessageNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			count = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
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
