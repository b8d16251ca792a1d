/*
 * Holds a reply made of a header, a list of 64-bit member numbers and a map from member number to
 * ProfileOnline2, and converts it to and from a binary stream. GetLength sums the sizes in the
 * same order that Save writes and Load reads them: optional id, header, counted list, counted map.
 * The sub-message flag decides whether that leading id is present on the wire.
 */
using System;
using System.IO;
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsGetProfileOnline2List : IMessage
	{
		public const int nMsgID = 175477258;

		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// The list and the map have their own counts, so their sizes and contents need not match.
		/// </summary>
		public System.Collections.Generic.List<System.Int64> memberNoList = new System.Collections.Generic.List<System.Int64>();
		public System.Collections.Generic.Dictionary<System.Int64, ProfileOnline2> profileMap = new System.Collections.Generic.Dictionary<System.Int64, ProfileOnline2>();

		bool bSubMessageFlag;
		public AnsGetProfileOnline2List()
		{
			bSubMessageFlag = false;
		}
		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "AnsGetProfileOnline2List";
		}
		public override int GetLength()
		{
			int nLength = 0;
			if (bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			nLength += Serializer.GetMessageLength(header);
			nLength += 4;
			foreach (System.Int64 it in memberNoList)
			{
				nLength += Serializer.GetLongLength(it);
			}
			// The map's 4-byte count; each entry then adds a long key length and a ProfileOnline2
			// length.
			nLength += 4;
			foreach (System.Collections.Generic.KeyValuePair<System.Int64, ProfileOnline2> kvp in profileMap)
			{
				nLength += Serializer.GetLongLength(kvp.Key);
				nLength += Serializer.GetMessageLength(kvp.Value);
			}
			return nLength;
		}

		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write( IPAddress.HostToNetworkOrder(nMsgID) );
			}
			Serializer.SaveMessage(stream, header);
			// Counts are turned big-endian before writing, matching NetworkToHostOrder in Load.
			stream.Write( IPAddress.HostToNetworkOrder( memberNoList.Count ) );
			foreach (System.Int64 it in memberNoList)
			{
				Serializer.SaveLong(stream, it);
			}
			stream.Write( IPAddress.HostToNetworkOrder( profileMap.Count ) );
			foreach (System.Collections.Generic.KeyValuePair<System.Int64, ProfileOnline2> kvp in profileMap)
			{
				Serializer.SaveLong(stream, kvp.Key);
				Serializer.SaveMessage(stream, kvp.Value);
			}
		}

		public override void Load(BinaryReader stream)
		{
			if (bSubMessageFlag == false)
			{
				// Reached only when the flag is false; an id other than nMsgID throws XDRException
				// before the header is read.
				int nTid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if( nTid  != nMsgID )
				{
					throw new XDRException( "AnsGetProfileOnline2List.Load() - Invalid message identifier" );
				}
			}
			Serializer.LoadMessage(stream, header);
			{
				// Cleared before filling so a reused instance does not keep old entries; a count
				// of zero or less leaves it empty.
				memberNoList.Clear();
				int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				for (int n = 0; n < nCount; ++n)
				{
					System.Int64 val = Serializer.LoadLong(stream);
					memberNoList.Add( val );
				}
			}
			{
				profileMap.Clear();
				int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				for (int n = 0; n < nCount; ++n)
				{
					System.Int64 key = Serializer.LoadLong(stream);
					ProfileOnline2 val = new ProfileOnline2();
					Serializer.LoadMessage(stream, val);
					// Dictionary.Add throws if the stream repeats a key, which stops the load
					// midway.
					profileMap.Add( key , val );
				}
			}
		}
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}
}
