/*
 * Writes and reads a request made of a nested ReqHeader, a 64-bit member number and an int game
 * number. GetLength, Save and Load handle the fields in the same order, so the size GetLength
 * reports equals what Save writes. A 4-byte big-endian identifier comes first unless the
 * sub-message flag has been set through SetSubMessageFlag.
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
	public sealed class ReqGetReusableItemList : IMessage
	{
		public const int	nMsgID = 111435786;

		private bool		bSubMessageFlag;

		public ReqHeader	header = new ReqHeader();
		public Int64		memberNo;
		public int			gameNo;


		public
			ReqGetReusableItemList()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "ReqGetReusableItemList";
		}

		public override int GetLength()
		{
			int		length = 0;

			// Counted only when Save will write the identifier, which keeps the total in step with
			// the actual output.
			if(! bSubMessageFlag)	length	+= Serializer.GetIntLength( nMsgID );

			length	+= Serializer.GetMessageLength( this.header );
			length	+= Serializer.GetLongLength( this.memberNo );
			length	+= Serializer.GetIntLength( this.gameNo );

			return length;
		}

		public override void Save( BinaryWriter stream )
		{
			if(! bSubMessageFlag)	{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			Serializer.SaveMessage( stream, this.header );
			Serializer.SaveLong( stream, this.memberNo );
			Serializer.SaveInt( stream, this.gameNo );
		}

		public override void Load( BinaryReader stream )
		{
			if(! bSubMessageFlag)	{
				int		msgid = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( msgid != nMsgID ){
					// Thrown after four bytes are read but before the header or any field is
					// touched.
					throw new XDRException( "ReqGetReusableItemList.Load() - Invalid message identifier" );
				}
			}

			Serializer.LoadMessage( stream, this.header );
			this.memberNo				= Serializer.LoadLong( stream );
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
