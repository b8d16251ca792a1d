/*
 * Encodes and decodes a request naming one item by a 64-bit sequence value, along with a nested
 * ReqHeader, member and game numbers and two UTF-8 strings. GetLength, Save and Load share one
 * field order, and the reader relies on that order to rebuild the values. The sub-message flag
 * decides whether a 4-byte big-endian identifier leads the message and is verified on read.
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
	public sealed class ReqConfirmOneItem : IMessage
	{
		public const int	nMsgID = 213433738;

		private bool		bSubMessageFlag;

		/// <summary>
		/// Pre-created so that Load fills this instance in place through Serializer.LoadMessage.
		/// </summary>
		public ReqHeader	header = new ReqHeader();
		public Int64		memberNo;
		public int			gameNo;
		public Int64		itemGiveDetailSequence;
		public String		remark;
		public String		requestIp;


		public
			ReqConfirmOneItem()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "ReqConfirmOneItem";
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
				// Converted to big-endian first, because BinaryWriter would otherwise write the
				// int in the host's byte order.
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
					// Thrown before any field is assigned, though the four identifier bytes have
					// already been read from the stream.
					throw new XDRException( "ReqConfirmOneItem.Load() - Invalid message identifier" );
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
