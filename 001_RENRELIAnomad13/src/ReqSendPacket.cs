/*
 * Builds and parses a request carrying a header, sender and receiver member numbers, a game
 * number, a type code and a payload held as a list of signed bytes. Save writes the identifier
 * when the sub-message flag is false, then the fixed fields. The payload follows as a four-byte
 * big-endian count and then each byte through SaveSByte. Load reads the same sequence and rebuilds
 * the list, and GetLength adds the same pieces, so all three must keep one layout.
 */
using System;
using System.Collections.Generic;

using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class ReqSendPacket : RENRELIA.XDR.IMessage
    {
        public const int	nMsgID = 41270922;

		bool				bSubMessageFlag;

		public long					senderMemberNo		= 0;
		public long					receiverMemberNo	= 0;
		public int					gameNo				= 0;
		public int					type				= 0;

		public ReqHeader			header				= new ReqHeader();

		/// <summary>
		/// Each element is serialized by its own call, so the payload's size on the wire is the
		/// count prefix plus one GetSByteLength per element.
		/// </summary>
		public List<sbyte> packet = new List<sbyte>();

		public ReqSendPacket()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "ReqSendPacket";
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
			_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( gameNo );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength( type );
			// Count prefix. For example, a 100-element payload adds 4 plus 100 separate
			// GetSByteLength terms.
			_nLength += 4;
			foreach( sbyte packetData in packet )
			{
			_nLength += RENRELIA.XDR.Translator.Serializer.GetSByteLength( packetData );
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
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, senderMemberNo );
			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, receiverMemberNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, gameNo );
			RENRELIA.XDR.Translator.Serializer.SaveInt( stream, type );
			// The count goes out big-endian and is read back with NetworkToHostOrder in Load.
			stream.Write( IPAddress.HostToNetworkOrder( packet.Count ) );
			foreach( sbyte packetData in packet )
			{
			RENRELIA.XDR.Translator.Serializer.SaveSByte( stream, packetData );
			}
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "ReqSendPacket.Load() - Invalid message identifier" );
				}
			}

			RENRELIA.XDR.Translator.Serializer.LoadMessage( stream, header );
			senderMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			receiverMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			type = RENRELIA.XDR.Translator.Serializer.LoadInt( stream );
			// Cleared before reading so a reused instance holds only this stream's payload; a
			// count of zero or less leaves it empty.
			packet.Clear();
			for( int _nCount=IPAddress.NetworkToHostOrder( stream.ReadInt32() ); _nCount > 0; _nCount-- )
			{
			sbyte packetData;
			packetData = RENRELIA.XDR.Translator.Serializer.LoadSByte( stream );

			packet.Add( packetData );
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
