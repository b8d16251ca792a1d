/*
 * Encodes and decodes a request of a nested ReqHeader, member and game numbers and two UTF-8
 * strings, in the same field order in GetLength, Save and Load. Its field layout matches
 * ReqSendItems, so only the leading 4-byte big-endian identifier tells the two apart. With the
 * sub-message flag set, that identifier is neither written nor checked, and the bytes alone no
 * longer reveal which of the two messages they hold.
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
	public sealed class ReqSendOneItem : IMessage
	{
		public const int	nMsgID = 25007546;

		private bool		bSubMessageFlag;

		/// <summary>
		/// Pre-built so Serializer.LoadMessage can fill this instance rather than needing a new
		/// one.
		/// </summary>
		public ReqHeader	header = new ReqHeader();
		public Int64		memberNo;
		public int			gameNo;
		public String		remark;
		public String		requestIp;


		public
			ReqSendOneItem()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "ReqSendOneItem";
		}

		public override int GetLength()
		{
			int		length = 0;

			if(! bSubMessageFlag)	length	+= Serializer.GetIntLength( nMsgID );

			length	+= Serializer.GetMessageLength( this.header );
			length	+= Serializer.GetLongLength( this.memberNo );
			length	+= Serializer.GetIntLength( this.gameNo );
			length	+= Serializer.GetStringLength( this.remark, "utf-8" );
			length	+= Serializer.GetStringLength( this.requestIp, "utf-8" );

			return length;
		}

		public override void Save( BinaryWriter stream )
		{
			if(! bSubMessageFlag)	{
				// Written in network byte order, most significant byte first, so Load on any host
				// reads back the same value.
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveLong( stream, this.memberNo );
			Serializer.SaveInt( stream, this.gameNo );
			Serializer.SaveString( stream, this.remark, "utf-8" );
			Serializer.SaveString( stream, this.requestIp, "utf-8" );
		}

		public override void Load( BinaryReader stream )
		{
			if(! bSubMessageFlag)	{
				int		msgid = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( msgid != nMsgID ){
					// This is the only check that separates this message from one with the same
					// field layout.
					throw new XDRException( "ReqSendOneItem.Load() - Invalid message identifier" );
				}
			}

			Serializer.LoadMessage( stream, this.header );
			this.memberNo				= Serializer.LoadLong( stream );
			this.gameNo					= Serializer.LoadInt( stream );
			this.remark					= Serializer.LoadString( stream, "utf-8" );
			this.requestIp				= Serializer.LoadString( stream, "utf-8" );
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
