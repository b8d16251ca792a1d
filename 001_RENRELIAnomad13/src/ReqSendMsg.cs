/*
 * Builds and parses a request carrying a header, sender and receiver member numbers, a content
 * type code and a UTF-8 text body. Save writes the identifier unless the sub-message flag is set,
 * then the header and the four fields. Load reads them in the same order, and GetLength sums their
 * sizes. The body is the only variable-length field, so its encoded length is what makes the total
 * differ between messages.
 */
using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSendMsg : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 34329642;

		bool				bSubMessageFlag;

		public long					senderMemberNo		= 0;
		public long					receiverMemberNo	= 0;
		/// <summary>
		/// Plain int sent ahead of the body. This class neither interprets it nor checks it against
		/// messageContent.
		/// </summary>
		public int					messageContentType	= 0;

		/// <summary>
		/// Starts as null and is replaced by whatever string LoadString returns.
		/// </summary>
		public string				messageContent		= null;

		public ReqHeader			header				= new ReqHeader();

		public ReqSendMsg()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqSendMsg";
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
			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( senderMemberNo );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( receiverMemberNo );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( messageContentType );
			// Measured in UTF-8, the same encoding Save and Load pass, so the counted length
			// matches the bytes written.
			_nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength( messageContent, "utf-8" );

			return _nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			if( bSubMessageFlag == false )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			RENRELIA.XDR.Translator.Serializer.SaveMessage( stream, header );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, senderMemberNo );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, receiverMemberNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, messageContentType );
			RENRELIA.XDR.Translator.Serializer.SaveString( stream, messageContent, "utf-8" );
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqSendMsg.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			senderMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			receiverMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			messageContentType = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			// Read last, matching Save, where the body is the final field.
			messageContent = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );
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
