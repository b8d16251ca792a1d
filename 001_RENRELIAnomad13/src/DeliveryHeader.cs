/*
 * Writes a fixed record of two 64-bit values, an int and a UTF-8 string to a binary stream, and
 * reads it back. GetLength, Save and Load visit the fields in the same order, so the size
 * GetLength reports matches what Save writes and what Load consumes. A private flag, set through
 * SetSubMessageFlag, decides whether a 4-byte big-endian message identifier comes before the
 * fields; writer and reader must use the same setting.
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
	public sealed class DeliveryHeader : IMessage
	{
		public const int	nMsgID = 66966586;

		/// <summary>
		/// When true, the identifier is left out of the length, the write and the read alike; it
		/// starts false.
		/// </summary>
		private bool		bSubMessageFlag;

		public Int64		deliveryTxId;
		public Int64		memberNo;
		public int			gameNo;
		public String		requester;


		public
			DeliveryHeader()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "DeliveryHeader";
		}

		public override int GetLength()
		{
			int		length = 0;

			if(! bSubMessageFlag)	length	+= Serializer.GetIntLength( nMsgID );

			length	+= Serializer.GetLongLength( this.deliveryTxId );
			length	+= Serializer.GetLongLength( this.memberNo );
			length	+= Serializer.GetIntLength( this.gameNo );
			length	+= Serializer.GetStringLength( this.requester, "utf-8" );

			return length;
		}

		public override void Save( BinaryWriter stream )
		{
			if(! bSubMessageFlag)	{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			Serializer.SaveLong( stream, this.deliveryTxId );
			Serializer.SaveLong( stream, this.memberNo );
			Serializer.SaveInt( stream, this.gameNo );
			Serializer.SaveString( stream, this.requester, "utf-8" );
		}

		public override void Load( BinaryReader stream )
		{
			if(! bSubMessageFlag)	{
				int		msgid = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( msgid != nMsgID ){
					// Thrown after the four identifier bytes have been consumed but before any
					// field is assigned, so the object keeps its earlier values.
					throw new XDRException( "DeliveryHeader.Load() - Invalid message identifier" );
				}
			}

			this.deliveryTxId			= Serializer.LoadLong( stream );
			this.memberNo				= Serializer.LoadLong( stream );
			this.gameNo					= Serializer.LoadInt( stream );
			this.requester				= Serializer.LoadString( stream, "utf-8" );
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
