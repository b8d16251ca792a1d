/*
 * Serializes a reply with a header, a list of longs and a long-to-string map whose values are
 * UTF-8. After the optional id and the header come two independent sections, each a 32-bit
 * network-order count followed by its items: first the list's longs, then the map's key and value
 * pairs. Nothing ties the list's count to the map's. GetLength, Save and Load must keep the same
 * section order.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class AnsGetGameUserDataList : IMessage
{
	public const int nMsgID = 151400138;

	public AnsHeader	header = new AnsHeader();
	public List<long>			memberNoList = new List<long>();
	public Dictionary<long,string>			gameUserDataMap = new Dictionary<long,string>();
	private bool			bSubMessageFlag;

	public AnsGetGameUserDataList()
	{
		bSubMessageFlag = false;
	}

	// Returns the unique message id

	public override int GetID()
	{
		return(nMsgID);
	}

	// Returns the name of the message (for debugging)

	public override string GetName()
	{
		return("AnsGetGameUserDataList");
	}

	// Returns the length of the serialized message

	public override int GetLength()
	{
		int	nLength = 0;

		if (!bSubMessageFlag)
		{
			nLength = nLength + Serializer.GetIntLength(nMsgID);
		}

		nLength = nLength + Serializer.GetMessageLength(header);
		// Each section costs four bytes for its count plus its items. With the flag clear, the
		// total is id + header + 4 + list items + 4 + pair sizes.
		nLength += sizeof(int);
		foreach (long _long in memberNoList)
		{
			nLength = nLength + Serializer.GetLongLength(_long);
		}
		nLength += sizeof(int);
		// Every pair adds the key's long length and the value's UTF-8 string length, in the same
		// order Save writes them.
		foreach (KeyValuePair<long, string> pair in gameUserDataMap)
		{
			nLength = nLength + Serializer.GetLongLength(pair.Key);
			nLength = nLength + Serializer.GetStringLength(pair.Value, "utf-8");
		}

		return(nLength);
	}

	// Write this message to a Stream

	public override void Save(BinaryWriter stream)
	{
		if (!bSubMessageFlag)
		{
			stream.Write(IPAddress.HostToNetworkOrder(AnsGetGameUserDataList.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
		stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
		foreach (long _long in memberNoList)
		{
			Serializer.SaveLong(stream, _long);
		}
		stream.Write(IPAddress.HostToNetworkOrder(gameUserDataMap.Count));
		// Pairs go out key first, then value, in the dictionary's enumeration order.
		foreach (KeyValuePair<long, string> pair in gameUserDataMap)
		{
			Serializer.SaveLong(stream, pair.Key);
			Serializer.SaveString(stream, pair.Value, "utf-8");
		}
	}

	// Read this message from a Stream

	public override void Load(BinaryReader stream)
	{
		if (!bSubMessageFlag)
		{
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			if (nID != AnsGetGameUserDataList.nMsgID)
			{
				throw new XDRException("AnsGetGameUserDataList.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );

		// Both collections are cleared before reading, so a reused instance keeps no old entries.
		memberNoList.Clear();
		int nMemberNoListLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nMemberNoListIdx = 0; nMemberNoListIdx < nMemberNoListLen; ++nMemberNoListIdx)
		{
		    long local_memberNoListVal = Serializer.LoadLong(stream);
		    memberNoList.Add(local_memberNoListVal);
		}

		gameUserDataMap.Clear();
		int nGameUserDataMapLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nGameUserDataMapIdx = 0; nGameUserDataMapIdx < nGameUserDataMapLen; ++nGameUserDataMapIdx)
		{
		    long local_key = Serializer.LoadLong(stream);
		    string local_gameUserDataMapVal = Serializer.LoadString(stream, "utf-8");
		    // Dictionary.Add throws ArgumentException if the stream repeats a key, which leaves
		    // the map partly filled.
		    gameUserDataMap.Add(local_key, local_gameUserDataMapVal);
		}
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag)
	{
		this.bSubMessageFlag = bSubMessageFlag;
	}

	public override bool GetSubMessageFlag()
	{
		return(bSubMessageFlag);
	}

};

};	// end namespace
