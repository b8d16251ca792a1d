/*
 * Holds a reply made of a header, a list of 64-bit member numbers and a map from member number to
 * ProfileOnline, and serializes it to and from a binary stream. GetLength, Save and Load follow
 * one order: optional id, header, counted list, counted map. That order must stay in step across
 * all three, and the sub-message flag decides whether the id comes first.
 */
using System;
using System.IO;
using RENRELIA.XDR;
using Serializer = RENRELIA.XDR.Translator.Serializer;
using System.Net;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsGetProfileOnlineList : IMessage
	{
		public const int nMsgID = 154638890;

		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Kept separate from the map; each gets its own count on the wire.
		/// </summary>
		public System.Collections.Generic.List<System.Int64> memberNoList = new System.Collections.Generic.List<System.Int64>();
		public System.Collections.Generic.Dictionary<System.Int64, ProfileOnline> profileMap = new System.Collections.Generic.Dictionary<System.Int64, ProfileOnline>();

		bool bSubMessageFlag;
		public AnsGetProfileOnlineList()
		{
			bSubMessageFlag = false;
		}
		public override int GetID()
		{
			return nMsgID;
		}
		public override string GetName()
		{
			return "AnsGetProfileOnlineList";
		}
		public override int GetLength()
		{
			int nLength = 0;
			if (bSubMessageFlag == false)
			{
				nLength += Serializer.GetIntLength(nMsgID);
			}
			nLength += Serializer.GetMessageLength(header);
			// The 4 bytes of the list count from BinaryWriter.Write(int); three member numbers
			// make this 4 plus three long lengths.
			nLength += 4;
			foreach (System.Int64 it in memberNoList)
			{
				nLength += Serializer.GetLongLength(it);
			}
			nLength += 4;
			foreach (System.Collections.Generic.KeyValuePair<System.Int64, ProfileOnline> kvp in profileMap)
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
			// The count goes out big-endian through HostToNetworkOrder, and Load reads it back
			// with NetworkToHostOrder.
			stream.Write( IPAddress.HostToNetworkOrder( memberNoList.Count ) );
			foreach (System.Int64 it in memberNoList)
			{
				Serializer.SaveLong(stream, it);
			}
			stream.Write( IPAddress.HostToNetworkOrder( profileMap.Count ) );
			foreach (System.Collections.Generic.KeyValuePair<System.Int64, ProfileOnline> kvp in profileMap)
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
					throw new XDRException( "AnsGetProfileOnlineList.Load() - Invalid message identifier" );
				}
			}
			Serializer.LoadMessage(stream, header);
			{
				// Cleared first so loading into a reused instance replaces earlier contents; a
				// zero or negative count adds nothing.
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
					ProfileOnline val = new ProfileOnline();
					Serializer.LoadMessage(stream, val);
					// A repeated key makes Dictionary.Add throw and leaves the map partly filled.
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
