/*
 * Serializes a short request of a nested ReqHeader, a 64-bit member number and an int game number,
 * and reads it back in the same order. GetLength adds up the sizes of exactly what Save writes, so
 * a new field has to go into all three methods at the same position. The sub-message flag controls
 * whether a 4-byte big-endian identifier comes first.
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
	public sealed class ReqCheckItems : IMessage
	{
		public const int	nMsgID = 121057530;

		private bool		bSubMessageFlag;

		public ReqHeader	header = new ReqHeader();
		public Int64		memberNo;
		public int			gameNo;


		public
			ReqCheckItems()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "ReqCheckItems";
		}

		public override int GetLength()
		{
			int		length = 0;

			// Skipped when the flag is set, matching Save and Load, which then neither write nor
			// check the identifier.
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
					throw new XDRException( "ReqCheckItems.Load() - Invalid message identifier" );
				}
			}

			// The header is decoded first because Save writes it before the other fields.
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
