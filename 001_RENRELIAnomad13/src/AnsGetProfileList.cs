/*
 * Encodes and decodes a reply that holds an answer header, a list of member numbers and a map from
 * member number to Profile. GetLength, Save and Load walk the same fields in the same order: the
 * optional message ID, the header, the list count and items, then the map count and entries. The
 * sub-message flag decides whether the ID is present, so the writer and the reader must have the
 * flag set the same way.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
	public sealed class AnsGetProfileList : IMessage
	{
		public const int nMsgID = 223005978;

		/// <summary>
		/// Starts false. When true, the ID is not counted, written or read.
		/// </summary>
		private bool	bSubMessageFlag;

		public AnsHeader header = new AnsHeader();
		public List<long> memberNoList = new List<long>();
		public Dictionary<long, Profile> profileMap = new Dictionary<long, Profile>();
	
	
		public AnsGetProfileList()
		{
			 bSubMessageFlag = false;
	
		}

		public override int GetID() { return nMsgID; }
		public override string GetName() { return "AnsGetProfileList"; }
		
		
		public override int GetLength()
		{
			int nByteArray = 0;
			
			if (!bSubMessageFlag)
			{
				nByteArray += Serializer.GetIntLength(nMsgID);
			}

				
			nByteArray += Serializer.GetMessageLength(header);
			
		
			// Four bytes for each count that Save writes. With both collections empty, the result
			// is the ID length (if any) plus the header length plus 8.
			nByteArray += 4;
			foreach (long item in memberNoList)
			{
				nByteArray += Serializer.GetLongLength(item);
			}
			
			nByteArray += 4;
			foreach (KeyValuePair<long, Profile> kvp in profileMap)
			{
				nByteArray += Serializer.GetLongLength(kvp.Key);
				nByteArray += Serializer.GetMessageLength(kvp.Value);
			}
			
					
			return nByteArray;
		}
		
		
		
		public override void Save(BinaryWriter stream)
		{
			if (!bSubMessageFlag)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			
			Serializer.SaveMessage(stream, header);
			
			// Each count goes before its items so that Load knows how many to read. A map entry is
			// its long key followed by its Profile.
			stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
			foreach (long item in memberNoList)
			{
				Serializer.SaveLong(stream, item);
			}
			
			stream.Write(IPAddress.HostToNetworkOrder(profileMap.Count));
			foreach (KeyValuePair<long, Profile> kvp in profileMap)
			{
				Serializer.SaveLong(stream, kvp.Key);
				Serializer.SaveMessage(stream, kvp.Value);
			}
		}
	
	
		public override void Load(BinaryReader stream)
		{
			if (!bSubMessageFlag)
			{
				int nMsgIDVar = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (nMsgIDVar != nMsgID)
					throw new XDRException("AnsGetProfileList.Load() - Invalid message identifier");
			}
	
			Serializer.LoadMessage(stream, header);
			
			// Clearing first makes a reused instance hold only what this stream carries, not the
			// entries from an earlier load.
			memberNoList.Clear();
			int nArrayCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < nArrayCount; i++)
			{
				long Element = Serializer.LoadLong(stream);
				memberNoList.Add(Element);
			}

			profileMap.Clear();
			int nMapCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for (int i = 0; i < nMapCount; i++)
			{
				long KeyElement = Serializer.LoadLong(stream);
				Profile ValueElement = new Profile();
				Serializer.LoadMessage(stream, ValueElement);
				// Dictionary.Add throws on a repeated key, so a stream with a duplicate member
				// number fails here. A zero or negative count reads no entries.
				profileMap.Add(KeyElement, ValueElement);
			}

		}
		
		
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		
		
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
		
	}
}
