/*
 * Defines wire messages that each write themselves to a BinaryWriter and read themselves back from
 * a BinaryReader, in a fixed field order with every raw count in network (big-endian) byte order.
 * Every class follows one pattern: GetLength sums the sizes of what Save would write, Save writes
 * the fields, and Load reads them back in the same order into the existing instance. A top-level
 * message starts with its own nMsgID, which Load checks before reading anything else, and the
 * per-instance sub-message flag removes that identifier from all three paths. Response classes put
 * an AnsHeader first, then scalars, lists or maps, and some nest the item classes declared here
 * (GameClientVersion, AchieveItem, AchievedTotal) through Serializer's message helpers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
	/// <summary>
	/// Responce message class for AnsGetGameInfoListByGameNo.
	/// </summary>
	public sealed class AnsGetGameInfoListByGameNo : IMessage
	{
		/// <summary>
		/// Identifier written as the first Int32 of a standalone message and compared on Load; a
		/// stream whose first value differs is rejected with an XDRException.
		/// </summary>
		public const int nMsgID = 56810474;
		/// <summary>
		/// When true, GetLength, Save and Load all leave the identifier out, so the writer and the
		/// reader of one stream must use the same flag value or every later field is read from the
		/// wrong offset.
		/// </summary>
		private bool bSubMessageFlag;
		/// <summary>
		/// Written and read before the list and the map, so it takes the bytes right after the
		/// identifier, or the very first bytes in sub-message mode.
		/// </summary>
		public AnsHeader header	= new AnsHeader();
		public List<int> gameNoList = new List<int>();
		/// <summary>
		/// Serialized as a count followed by each key and its GameInfo, in the dictionary's
		/// enumeration order; Load rebuilds it with Add, so a stream carrying the same key twice
		/// makes Load throw.
		/// </summary>
		public Dictionary<int,GameInfo> gameInfoMap = new Dictionary<int,GameInfo>();

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AnsGetGameInfoListByGameNo()
		{
			// Every instance starts in standalone mode, so the identifier is written and checked
			// unless SetSubMessageFlag(true) is called first.
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AnsGetGameInfoListByGameNo";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			// Example: with gameNoList {7, 9}, an empty map and the flag off, the result is
			// GetIntLength(nMsgID) + header length + 4 + GetIntLength(7) + GetIntLength(9) + 4; an
			// empty list or map still adds its 4-byte count.
			int nLength = 0;
			// The identifier's size is added only in standalone mode, matching the conditional
			// write in Save and the conditional check in Load.
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetMessageLength(header);
			
			// Save writes the list count as a raw Int32 through BinaryWriter, which is always four
			// bytes, so it is counted as a literal 4 rather than through Serializer.GetIntLength.
			nLength += 4;
			foreach(int item in gameNoList)
			{
			nLength += Serializer.GetIntLength(item);
			}

			nLength += 4;
			foreach (KeyValuePair<int,GameInfo> pair in gameInfoMap)
			{
				// Each map entry costs its key plus the nested GameInfo, in the same
				// key-then-value order that Save uses.
				nLength += Serializer.GetIntLength(pair.Key);
				nLength += Serializer.GetMessageLength(pair.Value);
			}
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			// HostToNetworkOrder makes the identifier big-endian, and Load undoes this with
			// NetworkToHostOrder before comparing.
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveMessage(stream, header);
			
			// The element count goes first so Load knows how many integers follow; for an empty
			// list only this zero is written.
			stream.Write(IPAddress.HostToNetworkOrder(gameNoList.Count));
			foreach(int item in gameNoList)
			{
			Serializer.SaveInt(	stream, item);
			}
			
			// Map count, then key/value pairs; the order of the pairs follows dictionary
			// enumeration, and the reading side keys entries by value, so that order carries no
			// meaning.
			stream.Write(IPAddress.HostToNetworkOrder(gameInfoMap.Count));
			foreach (KeyValuePair<int,GameInfo> pair in gameInfoMap)
			{
				Serializer.SaveInt(stream, pair.Key);
				Serializer.SaveMessage(stream, pair.Value);
			}
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				// Reading the identifier consumes four bytes; on a mismatch the exception stops
				// Load before any field is touched, so the instance keeps its previous contents.
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AnsGetGameInfoListByGameNo.Load() - Invalid message identifier"); }
			}
				
			// Fields are read strictly in the order Save writes them; reordering either side alone
			// misaligns everything after the change.
			Serializer.LoadMessage(stream, header);
			
			// Clearing first makes Load replace rather than append when the same instance is
			// loaded more than once.
			gameNoList.Clear();
			// A zero or negative count makes the loop below run no times, leaving the list empty.
			int nGameNoListSize = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nGameNoListSize; ++i)
			{
				int item = Serializer.LoadInt(stream);
				gameNoList.Add(item);
			}
			
			gameInfoMap.Clear();
			int nGameInfoMapSize = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nGameInfoMapSize; ++i)
			{
				int key = Serializer.LoadInt(stream);
				// A fresh GameInfo is created per entry so each map value is a distinct object
				// filled by LoadMessage.
				GameInfo value = new GameInfo();
				Serializer.LoadMessage(stream, value);
				// Dictionary.Add throws ArgumentException on a repeated key, so a stream with
				// duplicate keys aborts Load part way, with the list already refilled and the map
				// partly rebuilt.
				gameInfoMap.Add(key, value);
			}
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			// The flag must be set before GetLength, Save or Load to affect them; each call reads
			// it afresh and no length is cached.
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Responce message class for AnsGetGameNotifyAddress.
	/// </summary>
	public sealed class AnsGetGameNotifyAddress : IMessage
	{
		public const int nMsgID = 172181594;
		private bool bSubMessageFlag;
		public AnsHeader header	= new AnsHeader();
		public List<int> gameNoList = new List<int>();
		/// <summary>
		/// Each value is a string serialized under the utf-8 encoding name, and its size is
		/// measured with that same name so the computed length matches what Save writes.
		/// </summary>
		public Dictionary<int,string> gameNotifyAddressMap = new Dictionary<int,string>();

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AnsGetGameNotifyAddress()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AnsGetGameNotifyAddress";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetMessageLength(header);
			
			// Same framing as the game-info response: identifier, header, counted int list, then a
			// counted map, here with string values instead of nested messages.
			nLength += 4;
			foreach(int item in gameNoList)
			{
			nLength += Serializer.GetIntLength(item);
			}

			nLength += 4;
			foreach (KeyValuePair<int,string> pair in gameNotifyAddressMap)
			{
				nLength += Serializer.GetIntLength(pair.Key);
				// Passing the same encoding name here as in Save and Load keeps the byte count of
				// each address consistent across all three paths.
				nLength += Serializer.GetStringLength(pair.Value, "utf-8");
			}
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveMessage(stream, header);
			
			stream.Write(IPAddress.HostToNetworkOrder(gameNoList.Count));
			foreach(int item in gameNoList)
			{
			Serializer.SaveInt(	stream, item);
			}
			
			// Example: a map {3 → "a", 5 → "b"} writes the count 2, then key 3 and its string,
			// then key 5 and its string, in whatever order the dictionary enumerates.
			stream.Write(IPAddress.HostToNetworkOrder(gameNotifyAddressMap.Count));
			foreach (KeyValuePair<int,string> pair in gameNotifyAddressMap)
			{
				Serializer.SaveInt(stream, pair.Key);
				Serializer.SaveString(stream, pair.Value, "utf-8");
			}
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AnsGetGameNotifyAddress.Load() - Invalid message identifier"); }
			}
				
			Serializer.LoadMessage(stream, header);
			
			gameNoList.Clear();
			int nGameNoListSize = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nGameNoListSize; ++i)
			{
				int item = Serializer.LoadInt(stream);
				gameNoList.Add(item);
			}
			
			gameNotifyAddressMap.Clear();
			// Entries are read in stream order and added by key; a repeated key makes
			// Dictionary.Add throw partway through the map.
			int nGameNotifyAddressMapSize = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nGameNotifyAddressMapSize; ++i)
			{
				int key = Serializer.LoadInt(stream);
				string value = Serializer.LoadString(stream, "utf-8");
				gameNotifyAddressMap.Add(key, value);
			}
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Sub message class for GameClientVersion.
	/// </summary>
	public sealed class GameClientVersion : IMessage
	{
		/// <summary>
		/// A nested record of three utf-8 strings with no header; as with the response classes, its
		/// identifier is present only while its sub-message flag is false.
		/// </summary>
		public const int nMsgID = 17663946;
		private bool bSubMessageFlag;
		public String gameVer;
		public String platformVer;
		public String reserved;

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public GameClientVersion()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "GameClientVersion";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			// The three strings are measured in the same order and under the same encoding name
			// that Save writes them.
			nLength += Serializer.GetStringLength(gameVer, "utf-8");
			nLength += Serializer.GetStringLength(platformVer, "utf-8");
			nLength += Serializer.GetStringLength(reserved, "utf-8");
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveString(	stream, gameVer, "utf-8");
			Serializer.SaveString(	stream, platformVer, "utf-8");
			Serializer.SaveString(	stream, reserved, "utf-8");
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				// Item classes check their own identifier just like responses, so when the flag is
				// false a mismatch inside a nested element raises XDRException from this class
				// even though the outer header was read successfully.
				if(nCheck != nMsgID) { throw new XDRException("GameClientVersion.Load() - Invalid message identifier"); }
			}
				
			// Each field receives a newly loaded string, so no value from an earlier load
			// survives.
			gameVer = Serializer.LoadString(	stream, "utf-8");
			platformVer = Serializer.LoadString(	stream, "utf-8");
			reserved = Serializer.LoadString(	stream, "utf-8");
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Responce message class for AnsGetGameClientVersion.
	/// </summary>
	public sealed class AnsGetGameClientVersion : IMessage
	{
		public const int nMsgID = 225363722;
		private bool bSubMessageFlag;
		public AnsHeader header	= new AnsHeader();
		public int gameNo;
		public int osNo;
		/// <summary>
		/// Elements are GameClientVersion messages; GetLength and Save reach them through the
		/// IMessage interface, while Load must construct the concrete type for each one.
		/// </summary>
		public List<GameClientVersion> clientList = new List<GameClientVersion>();

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AnsGetGameClientVersion()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AnsGetGameClientVersion";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetMessageLength(header);
			// gameNo and osNo sit between the header and the client list, and Load reads them at
			// this same position.
			nLength += Serializer.GetIntLength(gameNo);
			nLength += Serializer.GetIntLength(osNo);

			// Four bytes for the raw element count, then each nested version's own length, which
			// depends on that element's sub-message flag and string sizes.
			nLength += 4;
			foreach(IMessage item in clientList)
			{
			nLength += Serializer.GetMessageLength(item);
			}
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(	stream, gameNo);
			Serializer.SaveInt(	stream, osNo);
			
			// The count is taken from clientList.Count at write time, so elements added between
			// GetLength and Save make the written size differ from the computed one.
			stream.Write(IPAddress.HostToNetworkOrder(clientList.Count));
			foreach(IMessage item in clientList)
			{
			Serializer.SaveMessage(	stream, item);
			}
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AnsGetGameClientVersion.Load() - Invalid message identifier"); }
			}
				
			Serializer.LoadMessage(stream, header);
			gameNo = Serializer.LoadInt(	stream);
			osNo = Serializer.LoadInt(	stream);
			
			clientList.Clear();
			int nClientListSize = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nClientListSize; ++i)
			{
				// A new instance is created for each element, so loaded items never share state
				// with one another or with earlier contents.
				GameClientVersion item = new GameClientVersion();
				Serializer.LoadMessage(stream, item);
				clientList.Add(item);
			}
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Responce message class for AnsGetGameNoListByIdpChannelId.
	/// </summary>
	public sealed class AnsGetGameNoListByIdpChannelId : IMessage
	{
		public const int nMsgID = 66205306;
		private bool bSubMessageFlag;
		public AnsHeader header	= new AnsHeader();
		/// <summary>
		/// Carries only the header and a counted list of game numbers.
		/// </summary>
		public List<int> gameNoList = new List<int>();

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AnsGetGameNoListByIdpChannelId()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AnsGetGameNoListByIdpChannelId";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetMessageLength(header);
			
			// Example: for gameNoList {4, 8, 15} the body after the header is 4 for the count plus
			// GetIntLength of each of the three values.
			nLength += 4;
			foreach(int item in gameNoList)
			{
			nLength += Serializer.GetIntLength(item);
			}
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveMessage(stream, header);
			
			stream.Write(IPAddress.HostToNetworkOrder(gameNoList.Count));
			foreach(int item in gameNoList)
			{
			Serializer.SaveInt(	stream, item);
			}
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AnsGetGameNoListByIdpChannelId.Load() - Invalid message identifier"); }
			}
				
			Serializer.LoadMessage(stream, header);
			
			gameNoList.Clear();
			// The count is converted back from network order before use, mirroring the
			// HostToNetworkOrder call in Save.
			int nGameNoListSize = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nGameNoListSize; ++i)
			{
				int item = Serializer.LoadInt(stream);
				gameNoList.Add(item);
			}
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Sub message class for AchieveItem.
	/// </summary>
	public sealed class AchieveItem : IMessage
	{
		public const int nMsgID = 88911658;
		private bool bSubMessageFlag;
		/// <summary>
		/// Eight fields serialized in declaration order: three strings, an int score, two strings,
		/// a boolean and a final string; GetLength, Save and Load all follow this exact sequence.
		/// </summary>
		public String achieveId;
		public String achieveName;
		public String achieveDetailName;
		public int achieveScore;
		public String achievedIconUrl;
		public String unachievedIconUrl;
		public bool achieved;
		public String reserved;

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AchieveItem()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AchieveItem";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetStringLength(achieveId, "utf-8");
			nLength += Serializer.GetStringLength(achieveName, "utf-8");
			nLength += Serializer.GetStringLength(achieveDetailName, "utf-8");
			nLength += Serializer.GetIntLength(achieveScore);
			nLength += Serializer.GetStringLength(achievedIconUrl, "utf-8");
			nLength += Serializer.GetStringLength(unachievedIconUrl, "utf-8");
			// The boolean's size comes from Serializer.GetBooleanLength, paired with SaveBoolean
			// and LoadBoolean, rather than from a fixed byte count.
			nLength += Serializer.GetBooleanLength(achieved);
			nLength += Serializer.GetStringLength(reserved, "utf-8");
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveString(	stream, achieveId, "utf-8");
			Serializer.SaveString(	stream, achieveName, "utf-8");
			Serializer.SaveString(	stream, achieveDetailName, "utf-8");
			Serializer.SaveInt(	stream, achieveScore);
			Serializer.SaveString(	stream, achievedIconUrl, "utf-8");
			Serializer.SaveString(	stream, unachievedIconUrl, "utf-8");
			// Position matters: achieved sits between the two icon strings and the reserved
			// string, and Load reads it at the same point.
			Serializer.SaveBoolean(	stream, achieved);
			Serializer.SaveString(	stream, reserved, "utf-8");
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AchieveItem.Load() - Invalid message identifier"); }
			}
				
			achieveId = Serializer.LoadString(	stream, "utf-8");
			achieveName = Serializer.LoadString(	stream, "utf-8");
			achieveDetailName = Serializer.LoadString(	stream, "utf-8");
			achieveScore = Serializer.LoadInt(	stream);
			achievedIconUrl = Serializer.LoadString(	stream, "utf-8");
			unachievedIconUrl = Serializer.LoadString(	stream, "utf-8");
			achieved = Serializer.LoadBoolean(	stream);
			reserved = Serializer.LoadString(	stream, "utf-8");
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Responce message class for AnsGetAchieveItemList.
	/// </summary>
	public sealed class AnsGetAchieveItemList : IMessage
	{
		public const int nMsgID = 210697322;
		private bool bSubMessageFlag;
		public AnsHeader header	= new AnsHeader();
		/// <summary>
		/// Each element is an AchieveItem written through Serializer.SaveMessage after the header
		/// and a raw count.
		/// </summary>
		public List<AchieveItem> achieveItemList = new List<AchieveItem>();

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AnsGetAchieveItemList()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AnsGetAchieveItemList";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetMessageLength(header);

			nLength += 4;
			foreach(IMessage item in achieveItemList)
			{
			nLength += Serializer.GetMessageLength(item);
			}
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveMessage(stream, header);
			
			stream.Write(IPAddress.HostToNetworkOrder(achieveItemList.Count));
			foreach(IMessage item in achieveItemList)
			{
			Serializer.SaveMessage(	stream, item);
			}
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AnsGetAchieveItemList.Load() - Invalid message identifier"); }
			}
				
			Serializer.LoadMessage(stream, header);
			
			// The list is emptied before refilling; if an element fails to load partway, the items
			// read before the failure stay in the list.
			achieveItemList.Clear();
			int nAchieveItemListSize = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nAchieveItemListSize; ++i)
			{
				AchieveItem item = new AchieveItem();
				Serializer.LoadMessage(stream, item);
				achieveItemList.Add(item);
			}
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Responce message class for AnsSetAchieved.
	/// </summary>
	public sealed class AnsSetAchieved : IMessage
	{
		public const int nMsgID = 244238698;
		private bool bSubMessageFlag;
		/// <summary>
		/// The header is the only payload, so a standalone instance is the identifier followed by
		/// the header and nothing else.
		/// </summary>
		public AnsHeader header	= new AnsHeader();

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AnsSetAchieved()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AnsSetAchieved";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			// Example: with the flag off the length is GetIntLength(nMsgID) plus the header
			// length; with it on, just the header length.
			nLength += Serializer.GetMessageLength(header);
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveMessage(stream, header);
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AnsSetAchieved.Load() - Invalid message identifier"); }
			}
				
			Serializer.LoadMessage(stream, header);
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Responce message class for AnsGetAchieveTotal.
	/// </summary>
	public sealed class AnsGetAchieveTotal : IMessage
	{
		public const int nMsgID = 112229402;
		private bool bSubMessageFlag;
		public AnsHeader header	= new AnsHeader();
		/// <summary>
		/// Two ints written right after the header, score first and then count; swapping them on
		/// one side only would exchange the values on the other.
		/// </summary>
		public int achievedTotalScore;
		public int achievedTotalCount;

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AnsGetAchieveTotal()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AnsGetAchieveTotal";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetMessageLength(header);
			nLength += Serializer.GetIntLength(achievedTotalScore);
			nLength += Serializer.GetIntLength(achievedTotalCount);
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveMessage(stream, header);
			Serializer.SaveInt(	stream, achievedTotalScore);
			Serializer.SaveInt(	stream, achievedTotalCount);
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AnsGetAchieveTotal.Load() - Invalid message identifier"); }
			}
				
			Serializer.LoadMessage(stream, header);
			achievedTotalScore = Serializer.LoadInt(	stream);
			achievedTotalCount = Serializer.LoadInt(	stream);
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Sub message class for AchievedTotal.
	/// </summary>
	public sealed class AchievedTotal : IMessage
	{
		public const int nMsgID = 189769274;
		private bool bSubMessageFlag;
		/// <summary>
		/// Five ints and no header: gameNo, the two achieved totals, then the two overall totals,
		/// in that wire order.
		/// </summary>
		public int gameNo;
		public int achievedTotalScore;
		public int achievedTotalCount;
		public int totalScore;
		public int totalCount;

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AchievedTotal()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AchievedTotal";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetIntLength(gameNo);
			nLength += Serializer.GetIntLength(achievedTotalScore);
			nLength += Serializer.GetIntLength(achievedTotalCount);
			nLength += Serializer.GetIntLength(totalScore);
			nLength += Serializer.GetIntLength(totalCount);
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveInt(	stream, gameNo);
			Serializer.SaveInt(	stream, achievedTotalScore);
			Serializer.SaveInt(	stream, achievedTotalCount);
			Serializer.SaveInt(	stream, totalScore);
			Serializer.SaveInt(	stream, totalCount);
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AchievedTotal.Load() - Invalid message identifier"); }
			}
				
			// The five values are read back in the order Save writes them, all through
			// Serializer.LoadInt.
			gameNo = Serializer.LoadInt(	stream);
			achievedTotalScore = Serializer.LoadInt(	stream);
			achievedTotalCount = Serializer.LoadInt(	stream);
			totalScore = Serializer.LoadInt(	stream);
			totalCount = Serializer.LoadInt(	stream);
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}

	/// <summary>
	/// Responce message class for AnsGetAchieveTotalList.
	/// </summary>
	public sealed class AnsGetAchieveTotalList : IMessage
	{
		public const int nMsgID = 155029034;
		private bool bSubMessageFlag;
		public AnsHeader header	= new AnsHeader();
		/// <summary>
		/// Elements are AchievedTotal records, framed like the other lists with a raw big-endian
		/// count ahead of the items.
		/// </summary>
		public List<AchievedTotal> achieveTotalList = new List<AchievedTotal>();

		/// <summary>
		/// Vanilla constructor
		/// </summary>
		public AnsGetAchieveTotalList()
		{
			bSubMessageFlag = false;
		}

		/// <see cref="IMessage.GetID">
		public override int GetID()
		{
			return nMsgID;
		}

		/// <see cref="IMessage.GetName">
		public override string GetName()
		{
			return "AnsGetAchieveTotalList";	
		}

		/// <see cref="IMessage.GetLength">
		public override int GetLength()
		{
			int nLength = 0;
			if(!bSubMessageFlag) { nLength += Serializer.GetIntLength(nMsgID); }
			nLength += Serializer.GetMessageLength(header);

			nLength += 4;
			foreach(IMessage item in achieveTotalList)
			{
			nLength += Serializer.GetMessageLength(item);
			}
			return nLength;
		}

		/// <see cref="IMessage.Save">
		public override void Save(BinaryWriter stream)
		{
			if(!bSubMessageFlag) { stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); } 
			Serializer.SaveMessage(stream, header);
			
			// BinaryWriter.Write(int) writes exactly four bytes, which is why GetLength adds a
			// literal 4 for this count.
			stream.Write(IPAddress.HostToNetworkOrder(achieveTotalList.Count));
			foreach(IMessage item in achieveTotalList)
			{
			Serializer.SaveMessage(	stream, item);
			}
		}

		/// <see cref="IMessage.Load">
		public override void Load(BinaryReader stream)
		{
			if(!bSubMessageFlag) 
			{
				int nCheck = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if(nCheck != nMsgID) { throw new XDRException("AnsGetAchieveTotalList.Load() - Invalid message identifier"); }
			}
				
			Serializer.LoadMessage(stream, header);
			
			achieveTotalList.Clear();
			// A count of zero or less leaves achieveTotalList empty after the Clear above.
			int nAchieveTotalListSize = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i = 0; i < nAchieveTotalListSize; ++i)
			{
				// Each element is a new AchievedTotal filled by LoadMessage before it is appended,
				// so the list keeps the stream's order.
				AchievedTotal item = new AchievedTotal();
				Serializer.LoadMessage(stream, item);
				achieveTotalList.Add(item);
			}
		}

		/// <see cref="IMessage.SetSubMessageFlag">
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;	
		}

		/// <see cref="IMessage.GetSubMessageFlag">
		public override bool GetSubMessageFlag()
		{
			return bSubMessageFlag;
		}
	}
}
