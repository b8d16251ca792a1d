/*
 * Holds a reply with a header, a list of hid strings and a map from hid string to Profile, and
 * moves it to and from a binary stream. Strings are handled as UTF-8 through the serializer.
 * GetLength, Save and Load use one order: optional id, header, counted string list, counted map.
 * Whether the id is present depends on the sub-message flag.
 */
using System;
using System.IO;
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsGetProfileListByHidList : IMessage
	{
		public const int nMsgID = 150200346;

		public AnsHeader header = new AnsHeader();
		public System.Collections.Generic.List<System.String> hidList = new System.Collections.Generic.List<System.String>();
		public System.Collections.Generic.Dictionary<System.String, Profile> profileMap = new System.Collections.Generic.Dictionary<System.String, Profile>();

		bool bSubMessageFlag;
		public AnsGetProfileListByHidList()
		{
			bSubMessageFlag = false;
		}
		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "AnsGetProfileListByHidList";
		}
		public override int GetLength()
		{
			int nLength = 0;
			if (bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			nLength += Serializer.GetMessageLength(header);
			// The 4 bytes of the list count; string sizes vary with their UTF-8 encoding, so each
			// one is measured separately.
			nLength += 4;
			foreach (System.String it in hidList)
			{
				nLength += Serializer.GetStringLength(it, "utf-8");
			}
			nLength += 4;
			foreach (System.Collections.Generic.KeyValuePair<System.String, Profile> kvp in profileMap)
			{
				// Each map entry costs its key string plus its Profile, and one 4-byte count
				// stands before all entries.
				nLength += Serializer.GetStringLength(kvp.Key, "utf-8");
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
			stream.Write( IPAddress.HostToNetworkOrder( hidList.Count ) );
			foreach (System.String it in hidList)
			{
				Serializer.SaveString(stream, it, "utf-8" );
			}
			stream.Write( IPAddress.HostToNetworkOrder( profileMap.Count ) );
			// Entries are written in the dictionary's enumeration order; Load rebuilds the map
			// from the keys alone, not from positions.
			foreach (System.Collections.Generic.KeyValuePair<System.String, Profile> kvp in profileMap)
			{
				Serializer.SaveString(stream, kvp.Key, "utf-8");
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
					throw new XDRException( "AnsGetProfileListByHidList.Load() - Invalid message identifier" );
				}
			}
			Serializer.LoadMessage(stream, header);
			{
				hidList.Clear();
				int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				for (int n = 0; n < nCount; ++n)
				{
					System.String val = Serializer.LoadString(stream, "utf-8");
					hidList.Add( val );
				}
			}
			{
				profileMap.Clear();
				int nCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				for (int n = 0; n < nCount; ++n)
				{
					System.String key = Serializer.LoadString(stream, "utf-8");
					Profile val = new Profile();
					Serializer.LoadMessage(stream, val);
					// A repeated key in the stream makes Dictionary.Add throw, ending the load
					// with the map partly filled.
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
