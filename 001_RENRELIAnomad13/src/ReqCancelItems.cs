/*
 * Encodes a request made of a nested ReqHeader, member and game numbers, a list of 64-bit sequence
 * values and two UTF-8 strings, and decodes it back. GetLength, Save and Load walk the fields in
 * one fixed order, and that order is the wire format: adding or moving a field in one method but
 * not the others breaks every reader. The list goes out as a 4-byte big-endian count followed by
 * each element. The sub-message flag decides whether the 4-byte message identifier comes first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RENRELIA;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

using RENRELIA.nomad_1_3;

namespace RENRELIA.nomad_1_3
{
	public sealed class ReqCancelItems : IMessage
	{
		public const int	nMsgID = 183999562;

		private bool		bSubMessageFlag;

		/// <summary>
		/// Created up front so that Load can decode into the existing instance through
		/// Serializer.LoadMessage.
		/// </summary>
		public ReqHeader	header = new ReqHeader();
		public Int64		memberNo;
		public int			gameNo;
		/// <summary>
		/// Must stay non-null, because GetLength and Save read its Count and enumerate it.
		/// </summary>
		public List<Int64>	itemGiveDetailSequences	= new List<Int64>();
		public String		remark;
		public String		requestIp;


		public
			ReqCancelItems()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "ReqCancelItems";
		}

		public override int GetLength()
		{
			int		length = 0;

			if(! bSubMessageFlag)	length	+= Serializer.GetIntLength( nMsgID );

			length	+= Serializer.GetMessageLength( this.header );
			length	+= Serializer.GetLongLength( this.memberNo );
			length	+= Serializer.GetIntLength( this.gameNo );
			// The count that Save writes with stream.Write(int) is always 4 bytes. Three elements
			// add 4 plus three GetLongLength results, and an empty list adds only these 4.
			length	+= 4; // this.itemGiveDetailSequences.Count
			foreach( Int64 elem in this.itemGiveDetailSequences ){
				length	+= Serializer.GetLongLength( elem );
			}
			length	+= Serializer.GetStringLength( this.remark, "utf-8" );
			length	+= Serializer.GetStringLength( this.requestIp, "utf-8" );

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
			// The count goes out big-endian, so a count of 2 is written as the bytes 00 00 00 02,
			// and Load reverses it with NetworkToHostOrder.
			stream.Write( IPAddress.HostToNetworkOrder( this.itemGiveDetailSequences.Count ) );
			foreach( Int64 elem in this.itemGiveDetailSequences ){
				Serializer.SaveLong( stream, elem );
			}
			Serializer.SaveString( stream, this.remark, "utf-8" );
			Serializer.SaveString( stream, this.requestIp, "utf-8" );
		}

		public override void Load( BinaryReader stream )
		{
			if(! bSubMessageFlag)	{
				int		msgid = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( msgid != nMsgID ){
					throw new XDRException( "ReqCancelItems.Load() - Invalid message identifier" );
				}
			}

			Serializer.LoadMessage( stream, this.header );
			this.memberNo				= Serializer.LoadLong( stream );
			this.gameNo					= Serializer.LoadInt( stream );
			int		_itemGiveDetailSequences_Count = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			// Cleared first, so a reused object holds only the decoded elements instead of
			// appending them to the old ones.
			this.itemGiveDetailSequences.Clear();
			for( int i = 0; i < _itemGiveDetailSequences_Count; i++ ){
				Int64	elem = Serializer.LoadLong( stream );
				this.itemGiveDetailSequences.Add( elem );
			}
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
