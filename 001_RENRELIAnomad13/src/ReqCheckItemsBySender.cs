/*
 * Writes and reads a request holding a nested ReqHeader, a 64-bit sender member number and an int
 * game number. The three fields appear in the same order in GetLength, Save and Load, and the
 * reader depends on that order to tell them apart. Unless the sub-message flag is set, a 4-byte
 * big-endian identifier leads the data and Load rejects any other value.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

using RENRELIA.nomad_1_3;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqCheckItemsBySender : IMessage
	{
		public const int	nMsgID = 14757530;

		private bool		bSubMessageFlag;

		public ReqHeader	header = new ReqHeader();
		public Int64		sentMemberNo;
		public int			gameNo;


		public
			ReqCheckItemsBySender()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "ReqCheckItemsBySender";
		}

		public override int GetLength()
		{
			int		length = 0;

			// The identifier is counted only when it will be written, which keeps this total equal
			// to the bytes Save emits.
			if(! bSubMessageFlag)	length	+= Serializer.GetIntLength( nMsgID );

			length	+= Serializer.GetMessageLength( this.header );
			length	+= Serializer.GetLongLength( this.sentMemberNo );
			length	+= Serializer.GetIntLength( this.gameNo );

			return length;
		}

		public override void Save( BinaryWriter stream )
		{
			if(! bSubMessageFlag)	{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveLong( stream, this.sentMemberNo );
			Serializer.SaveInt( stream, this.gameNo );
		}

		public override void Load( BinaryReader stream )
		{
			if(! bSubMessageFlag)	{
				int		msgid = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( msgid != nMsgID ){
					// The stream has already moved past four bytes when this is thrown, and the
					// fields keep their previous values.
					throw new XDRException( "ReqCheckItemsBySender.Load() - Invalid message identifier" );
				}
			}

			Serializer.LoadMessage( stream, this.header );
			this.sentMemberNo			= Serializer.LoadLong( stream );
			this.gameNo					= Serializer.LoadInt( stream );
		}

		public override void SetSubMessageFlag( bool bSubMessageFlag )
		{
			this.bSubMessageFlag	= bSubMessageFlag;
		}

		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
}
