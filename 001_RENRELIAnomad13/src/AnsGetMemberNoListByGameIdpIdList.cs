/*
 * Serializes a reply with a header, a list of UTF-8 strings and a map from UTF-8 string keys to
 * long values. GetLength, Save and Load always walk the same order: the optional id, the header,
 * the string list behind its 32-bit count, then the map behind a second count. The list and the
 * map are sized and written independently, so their counts can differ.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class AnsGetMemberNoListByGameIdpIdList : IMessage
{
	public const int nMsgID = 263714602;

	public AnsHeader	header = new AnsHeader();
	public List<string>			idpIdList = new List<string>();
	public Dictionary<string,long>			memberNoMap = new Dictionary<string,long>();
	private bool			bSubMessageFlag;

	public AnsGetMemberNoListByGameIdpIdList()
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
		return("AnsGetMemberNoListByGameIdpIdList");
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
		// With two list strings, one pair and the flag clear, the sum is id + header + 4 + both
		// string lengths + 4 + key length + long length.
		nLength += sizeof(int);
		foreach (string _string in idpIdList)
		{
			nLength = nLength + Serializer.GetStringLength(_string, "utf-8");
		}
		nLength += sizeof(int);
		foreach (KeyValuePair<string, long> pair in memberNoMap)
		{
			nLength = nLength + Serializer.GetStringLength(pair.Key, "utf-8");
			nLength = nLength + Serializer.GetLongLength(pair.Value);
		}

		return(nLength);
	}

	// Write this message to a Stream

	public override void Save(BinaryWriter stream)
	{
		if (!bSubMessageFlag)
		{
			stream.Write(IPAddress.HostToNetworkOrder(AnsGetMemberNoListByGameIdpIdList.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
		// The count is written raw with stream.Write after HostToNetworkOrder, taking four bytes
		// to match the sizeof(int) added in GetLength.
		stream.Write(IPAddress.HostToNetworkOrder(idpIdList.Count));
		foreach (string _string in idpIdList)
		{
			Serializer.SaveString(stream, _string, "utf-8");
		}
		stream.Write(IPAddress.HostToNetworkOrder(memberNoMap.Count));
		foreach (KeyValuePair<string, long> pair in memberNoMap)
		{
			Serializer.SaveString(stream, pair.Key, "utf-8");
			Serializer.SaveLong(stream, pair.Value);
		}
	}

	// Read this message from a Stream

	public override void Load(BinaryReader stream)
	{
		if (!bSubMessageFlag)
		{
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			if (nID != AnsGetMemberNoListByGameIdpIdList.nMsgID)
			{
				throw new XDRException("AnsGetMemberNoListByGameIdpIdList.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );

		// Clearing before reading means Load replaces earlier contents rather than appending to
		// them.
		idpIdList.Clear();
		int nIdpIdListLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nIdpIdListIdx = 0; nIdpIdListIdx < nIdpIdListLen; ++nIdpIdListIdx)
		{
		    string local_idpIdListVal = Serializer.LoadString(stream, "utf-8");
		    idpIdList.Add(local_idpIdListVal);
		}

		memberNoMap.Clear();
		// A negative or zero count skips the loop and leaves the map empty. Each pass reads a key
		// string and then its long.
		int nMemberNoMapLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nMemberNoMapIdx = 0; nMemberNoMapIdx < nMemberNoMapLen; ++nMemberNoMapIdx)
		{
		    string local_key = Serializer.LoadString(stream, "utf-8");
		    long local_memberNoMapVal = Serializer.LoadLong(stream);
		    // Duplicate keys in the stream make Dictionary.Add throw ArgumentException.
		    memberNoMap.Add(local_key, local_memberNoMapVal);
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
