/*
 * Serializes a request made of a nested ReqHeader, member and game numbers, a UTF-8 reason string,
 * a list of UTF-8 strings and two more UTF-8 strings, and reads it back in the same order.
 * GetLength, Save and Load must list the fields identically. The list is written as a 4-byte
 * big-endian count followed by each string, so its element count is known before any element is
 * read. The sub-message flag decides whether a 4-byte big-endian identifier comes first.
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
	public sealed class ReqDeliverStandAloneItems : IMessage
	{
		public const int	nMsgID = 220198330;

		private bool		bSubMessageFlag;

		public ReqHeader	header = new ReqHeader();
		public Int64		memberNo;
		public int			gameNo;
		public String		requestReasonCode;
		/// <summary>
		/// Kept non-null from construction; GetLength and Save read its Count and enumerate it.
		/// </summary>
		public List<String>	requestKeyList	= new List<String>();
		public String		remark;
		public String		requestIp;


		public
			ReqDeliverStandAloneItems()
		{
			this.bSubMessageFlag			= false;
		}

		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "ReqDeliverStandAloneItems";
		}

		public override int GetLength()
		{
			int		length = 0;

			if(! bSubMessageFlag)	length	+= Serializer.GetIntLength( nMsgID );

			length	+= Serializer.GetMessageLength( this.header );
			length	+= Serializer.GetLongLength( this.memberNo );
			length	+= Serializer.GetIntLength( this.gameNo );
			length	+= Serializer.GetStringLength( this.requestReasonCode, "utf-8" );
			// Counts the 4-byte element count. Each string then adds its own GetStringLength, so
			// for a list of two strings this step adds 4 plus the sizes of both strings.
			length	+= 4; // this.requestKeyList.Count
			foreach( string elem in this.requestKeyList ){
				length	+= Serializer.GetStringLength( elem, "utf-8" );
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
			Serializer.SaveString( stream, this.requestReasonCode, "utf-8" );
			// Big-endian count, so a list of 3 strings is preceded by the bytes 00 00 00 03, which
			// Load turns back into 3 with NetworkToHostOrder.
			stream.Write( IPAddress.HostToNetworkOrder( this.requestKeyList.Count ) );
			foreach( string elem in this.requestKeyList ){
				Serializer.SaveString( stream, elem, "utf-8" );
			}
			Serializer.SaveString( stream, this.remark, "utf-8" );
			Serializer.SaveString( stream, this.requestIp, "utf-8" );
		}

		public override void Load( BinaryReader stream )
		{
			if(! bSubMessageFlag)	{
				int		msgid = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
				if( msgid != nMsgID ){
					throw new XDRException( "ReqDeliverStandAloneItems.Load() - Invalid message identifier" );
				}
			}

			Serializer.LoadMessage( stream, this.header );
			this.memberNo				= Serializer.LoadLong( stream );
			this.gameNo					= Serializer.LoadInt( stream );
			this.requestReasonCode		= Serializer.LoadString( stream, "utf-8" );
			int		_requestKeyList_Count = IPAddress.NetworkToHostOrder( stream.ReadInt32() );
			// Cleared so that a reused object ends up with only the decoded strings and not the
			// earlier ones as well.
			this.requestKeyList.Clear();
			for( int i = 0; i < _requestKeyList_Count; i++ ){
				string	elem = Serializer.LoadString( stream, "utf-8" );
				this.requestKeyList.Add( elem );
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
