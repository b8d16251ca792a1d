/*
 * Defines a wire message holding one opponent long and a string-to-string map, with matching
 * routines to measure, write and read it. GetLength adds up the bytes Save emits, and Load reads
 * the same fields back in the same order, so the three must change together. The leading
 * identifier is counted, written and checked only while the sub-message flag is false.
 * ReqSetAdditionalSocialData carries a list of these through SaveMessage and LoadMessage.
 */
using System;
using System.Collections.Generic;

using System.Reflection;				// MethodBase
using System.Diagnostics;				// StackTrace, StackFrame
using System.Net;
using System.IO;						// BinaryReader, BinaryWriter

namespace RENRELIA.nomad_1_3
{
    public sealed class AdditionalSocialData : RENRELIA.XDR.IMessage
    {
        /// <summary>
        /// Load compares the first four bytes it reads against this value and throws an
        /// XDRException on a mismatch.
        /// </summary>
        public const int	nMsgID = 219474170;

		/// <summary>
		/// False from the constructor on; when true, the identifier is skipped in GetLength, Save
		/// and Load alike, so writer and reader must agree on it.
		/// </summary>
		bool				bSubMessageFlag;

		public long					opponent	= 0;

		public Dictionary<string, string> data = new Dictionary<string, string>();

		public AdditionalSocialData()
		{
			bSubMessageFlag = false;
		}

		public override int GetID()
		{
			return nMsgID;
		}

		public override string GetName()
		{
			return "AdditionalSocialData";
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

			_nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength( opponent );
			// The pair-count prefix is written by BinaryWriter.Write(int), which always takes four
			// bytes.
			_nLength += 4;
			foreach( KeyValuePair<string, string> pair in data )
			{
			_nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength( pair.Key, "utf-8" );
			_nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength( pair.Value, "utf-8" );
			}

			return _nLength;
		}

		public override void Save( BinaryWriter stream )
		{
			if( bSubMessageFlag == false )
			{
				stream.Write( IPAddress.HostToNetworkOrder( nMsgID ) );
			}

			RENRELIA.XDR.Translator.Serializer.SaveLong( stream, opponent );
			// HostToNetworkOrder puts the count in big-endian order, and Load undoes this with
			// NetworkToHostOrder. Pairs follow in dictionary enumeration order, key before value.
			stream.Write( IPAddress.HostToNetworkOrder( data.Count ) );
			foreach( KeyValuePair<string, string> pair in data )
			{
			RENRELIA.XDR.Translator.Serializer.SaveString( stream, pair.Key, "utf-8" );
			RENRELIA.XDR.Translator.Serializer.SaveString( stream, pair.Value, "utf-8" );
			}
		}

		public override void Load( BinaryReader stream )
		{
			if( bSubMessageFlag == false )
			{
				int		_nMsgID = IPAddress.NetworkToHostOrder( stream.ReadInt32() );

				if( _nMsgID != nMsgID )
				{
					throw new RENRELIA.XDR.XDRException( "AdditionalSocialData.Load() - Invalid message identifier" );
				}
			}

			opponent = RENRELIA.XDR.Translator.Serializer.LoadLong( stream );
			// Cleared first so that loading into a reused object replaces the map instead of
			// merging into it.
			data.Clear();
			// A count of zero or a negative count reads no pairs.
			for( int _nCount=IPAddress.NetworkToHostOrder( stream.ReadInt32() ); _nCount > 0; _nCount-- )
			{
			string key;
			string value;
			key = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );
			value = RENRELIA.XDR.Translator.Serializer.LoadString( stream, "utf-8" );

			// Dictionary.Add throws if the stream carries the same key twice, which leaves the map
			// partly filled.
			data.Add( key, value );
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
