/*
 * Encodes and decodes a request for a single item: a nested ReqHeader, member and game numbers,
 * one 64-bit sequence value and two UTF-8 strings. GetLength, Save and Load list the fields in the
 * same order, and that order defines the bytes on the stream. When the sub-message flag is false,
 * the message starts with its identifier as a 4-byte big-endian int, which Load checks before it
 * reads any field.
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
	public sealed class ReqCancelOneItem : IMessage
	{
		public const int	nMsgID = 263934138;

		private bool		bSubMessageFlag;

		/// <summary>
		/// Built in advance so Load can fill it through Serializer.LoadMessage without creating a
		/// new object.
		/// </summary>
		public ReqHeader	header = new ReqHeader();
		public Int64		memberNo;
		public int			gameNo;
		public Int64		itemGiveDetailSequence;
		public String		remark;
		public String		requestIp;


		public
			ReqCancelOneItem()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "ReqCancelOneItem";
		}

		public override int GetLength()
		{
			int		length = 0;

			if(! bSubMessageFlag)	length	+= Serializer.GetIntLength( nMsgID );

			length	+= Serializer.GetMessageLength( this.header );
			length	+= Serializer.GetLongLength( this.memberNo );
			length	+= Serializer.GetIntLength( this.gameNo );
			length	+= Serializer.GetLongLength( this.itemGiveDetailSequence );
			length	+= Serializer.GetStringLength( this.remark, "utf-8" );
			length	+= Serializer.GetStringLength( this.requestIp, "utf-8" );

			return length;
		}

		public override void Save( BinaryWriter stream )
		{
			if(! bSubMessageFlag)	{
				// HostToNetworkOrder puts the most significant byte first, so the identifier reads
				// the same on hosts of either byte order.
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveLong( stream, this.memberNo );
			Serializer.SaveInt( stream, this.gameNo );
			Serializer.SaveLong( stream, this.itemGiveDetailSequence );
			Serializer.SaveString( stream, this.remark, "utf-8" );
			Serializer.SaveString( stream, this.requestIp, "utf-8" );
		}

		public override void Load( BinaryReader stream )
		{
			if(! bSubMessageFlag)	{
				int		msgid = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( msgid != nMsgID ){
					// By this point four bytes have been consumed, but no field has been changed.
					throw new XDRException( "ReqCancelOneItem.Load() - Invalid message identifier" );
				}
			}

			Serializer.LoadMessage( stream, this.header );
			this.memberNo				= Serializer.LoadLong( stream );
			this.gameNo					= Serializer.LoadInt( stream );
			this.itemGiveDetailSequence	= Serializer.LoadLong( stream );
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
