/*
 * Builds and parses a request made of a header, a member number and two int fields, offset then
 * count. The message carries no collections, so its length depends only on the header and the
 * fixed fields. GetLength sums the identifier (when the sub-message flag is false), the header and
 * the three fields. Save and Load must keep the order header, memberNo, offset, count, because the
 * reader has no field tags to resync on.
 */
using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqGetLineFriendList : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 118014154;

		bool				bSubMessageFlag;

		public long					memberNo	= 0;

		public ReqHeader			header		= new ReqHeader();

		public int					offset		= 0;
		/// <summary>
		/// Written as an ordinary int. Nothing in this class checks it against offset or limits its
		/// range.
		/// </summary>
		public int					count		= 0;

		public ReqGetLineFriendList()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqGetLineFriendList";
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
			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( memberNo );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( offset );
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
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, memberNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, offset );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, count );
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				// The identifier check comes before any field is read, so a mismatch throws before
				// header or members are touched.
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqGetLineFriendList.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			offset = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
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
