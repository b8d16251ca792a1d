/*
 * Serializes a reply containing a header, a list of UTF-8 strings named as OAuth ids, and a map
 * from string to long. Each method follows the same path: the message id unless the sub-message
 * flag is set, then the header, then the list count and its strings, then the map count and its
 * pairs. Changing the field order in one of GetLength, Save or Load without the others breaks
 * round-tripping.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class AnsGetMemberNoListByOauthIdList : IMessage
{
	public const int nMsgID = 161637274;

	public AnsHeader	header = new AnsHeader();
	public List<string>			oauthIdList = new List<string>();
	public Dictionary<string,long>			memberNoMap = new Dictionary<string,long>();
	private bool			bSubMessageFlag;

	public AnsGetMemberNoListByOauthIdList()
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
		return("AnsGetMemberNoListByOauthIdList");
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
		// sizeof(int) is 4, matching the count that Save writes directly with stream.Write rather
		// than through Serializer.
		nLength += sizeof(int);
		foreach (string _string in oauthIdList)
		{
			nLength = nLength + Serializer.GetStringLength(_string, "utf-8");
		}
		nLength += sizeof(int);
		foreach (KeyValuePair<string, long> pair in memberNoMap)
		{
			// Each entry costs its key's UTF-8 string length plus its value's long length, so with
			// 3 entries the loop adds six such terms.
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
			stream.Write(IPAddress.HostToNetworkOrder(AnsGetMemberNoListByOauthIdList.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
		stream.Write(IPAddress.HostToNetworkOrder(oauthIdList.Count));
		foreach (string _string in oauthIdList)
		{
			Serializer.SaveString(stream, _string, "utf-8");
		}
		stream.Write(IPAddress.HostToNetworkOrder(memberNoMap.Count));
		// Each pair is written key first, then value, the same order Load reads them back in.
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

			if (nID != AnsGetMemberNoListByOauthIdList.nMsgID)
			{
				throw new XDRException("AnsGetMemberNoListByOauthIdList.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );

		// Emptied first, so loading into an instance that already has entries replaces them.
		oauthIdList.Clear();
		int nOauthIdListLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nOauthIdListIdx = 0; nOauthIdListIdx < nOauthIdListLen; ++nOauthIdListIdx)
		{
		    string local_oauthIdListVal = Serializer.LoadString(stream, "utf-8");
		    oauthIdList.Add(local_oauthIdListVal);
		}

		memberNoMap.Clear();
		int nMemberNoMapLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nMemberNoMapIdx = 0; nMemberNoMapIdx < nMemberNoMapLen; ++nMemberNoMapIdx)
		{
		    string local_key = Serializer.LoadString(stream, "utf-8");
		    long local_memberNoMapVal = Serializer.LoadLong(stream);
		    // A key appearing twice in the stream makes Dictionary.Add throw ArgumentException,
		    // leaving the earlier pairs loaded.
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
