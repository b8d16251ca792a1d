/*
 * Holds a reply made of a header, a list of 64-bit member numbers and a map from member number to
 * ExtendedProfile, and moves it to and from a binary stream. GetLength, Save and Load all take the
 * same order: optional message id, header, counted list, counted map. A change to one of them must
 * be made to all three, or the length and the layout drift apart. The sub-message flag decides
 * whether the id is counted, written and checked.
 */
using System;
using System.IO;
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsGetExtendedProfileList : IMessage
	{
		public const int nMsgID = 220902298;

		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// The list and the map carry separate counts on the wire, so nothing here requires their
		/// sizes or keys to match.
		/// </summary>
		public System.Collections.Generic.List<System.Int64> memberNoList = new System.Collections.Generic.List<System.Int64>();
		public System.Collections.Generic.Dictionary<System.Int64, ExtendedProfile> profileMap = new System.Collections.Generic.Dictionary<System.Int64, ExtendedProfile>();

		/// <summary>
		/// False after construction; when true the leading id is left out of GetLength, Save and
		/// Load alike, so writer and reader must agree on it.
		/// </summary>
		bool bSubMessageFlag;
		public AnsGetExtendedProfileList()
		{
			bSubMessageFlag = false;
		}
		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "AnsGetExtendedProfileList";
		}
		public override int GetLength()
		{
			int nLength = 0;
			if (bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			nLength += Serializer.GetMessageLength(header);
			// The 4 bytes that BinaryWriter.Write(int) spends on the list count in Save; two
			// member numbers give 4 plus two long lengths.
			nLength += 4;
			foreach (System.Int64 it in memberNoList)
			{
				nLength += Serializer.GetLongLength(it);
			}
			nLength += 4;
			foreach (System.Collections.Generic.KeyValuePair<System.Int64, ExtendedProfile> kvp in profileMap)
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
			stream.Write( IPAddress.HostToNetworkOrder( memberNoList.Count ) );
			foreach (System.Int64 it in memberNoList)
			{
				Serializer.SaveLong(stream, it);
			}
			stream.Write( IPAddress.HostToNetworkOrder( profileMap.Count ) );
			foreach (System.Collections.Generic.KeyValuePair<System.Int64, ExtendedProfile> kvp in profileMap)
			{
				Serializer.SaveLong(stream, kvp.Key);
				Serializer.SaveMessage(stream, kvp.Value);
			}
		}

		public override void Load(BinaryReader stream)
		{
			if (bSubMessageFlag == false)
			{
				int nTid = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if( nTid  != nMsgID )
				{
					throw new XDRException( "AnsGetExtendedProfileList.Load() - Invalid message identifier" );
				}
			}
			Serializer.LoadMessage(stream, header);
			{
				// Cleared first so a reused instance holds only what this stream carried; a count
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
					ExtendedProfile val = new ExtendedProfile();
					Serializer.LoadMessage(stream, val);
					// Dictionary.Add throws on a key the stream repeats, which ends the load with
					// the map partly filled.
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
