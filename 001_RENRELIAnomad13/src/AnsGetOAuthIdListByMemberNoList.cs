/*
 * Serializes a reply with a header, a list of longs and a map from long keys to UTF-8 strings
 * named for OAuth ids. Control runs the same way through GetLength, Save and Load: the optional
 * message id, the header, the list as a 32-bit count then its longs, and the map as a second count
 * then its key and value pairs. The sub-message flag is the only state besides the payload fields.
 * It must match on both sides before Save and Load.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class AnsGetOAuthIdListByMemberNoList : IMessage
{
	public const int nMsgID = 268027850;

	public AnsHeader	header = new AnsHeader();
	public List<long>			memberNoList = new List<long>();
	public Dictionary<long,string>			oauthIdMap = new Dictionary<long,string>();
	private bool			bSubMessageFlag;

	public AnsGetOAuthIdListByMemberNoList()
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
		return("AnsGetOAuthIdListByMemberNoList");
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
		nLength += sizeof(int);
		foreach (long _long in memberNoList)
		{
			nLength = nLength + Serializer.GetLongLength(_long);
		}
		// Accounts for the map's count prefix. With an empty list and an empty map, the bytes
		// beyond the id and the header are exactly the two counts, 8 bytes.
		nLength += sizeof(int);
		foreach (KeyValuePair<long, string> pair in oauthIdMap)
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
			stream.Write(IPAddress.HostToNetworkOrder(AnsGetOAuthIdListByMemberNoList.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
		// The list count goes out in network byte order as four bytes, matching the first
		// sizeof(int) in GetLength.
		stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
		foreach (long _long in memberNoList)
		{
			Serializer.SaveLong(stream, _long);
		}
		stream.Write(IPAddress.HostToNetworkOrder(oauthIdMap.Count));
		foreach (KeyValuePair<long, string> pair in oauthIdMap)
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
			// Read back through NetworkToHostOrder to undo the conversion Save applied.
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			if (nID != AnsGetOAuthIdListByMemberNoList.nMsgID)
			{
				throw new XDRException("AnsGetOAuthIdListByMemberNoList.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );

		memberNoList.Clear();
		int nMemberNoListLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		// A count of 2 reads two longs in order; a count of zero or less reads none.
		for (int nMemberNoListIdx = 0; nMemberNoListIdx < nMemberNoListLen; ++nMemberNoListIdx)
		{
		    long local_memberNoListVal = Serializer.LoadLong(stream);
		    memberNoList.Add(local_memberNoListVal);
		}

		oauthIdMap.Clear();
		int nOauthIdMapLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nOauthIdMapIdx = 0; nOauthIdMapIdx < nOauthIdMapLen; ++nOauthIdMapIdx)
		{
		    long local_key = Serializer.LoadLong(stream);
		    string local_oauthIdMapVal = Serializer.LoadString(stream, "utf-8");
		    // Duplicate keys from the stream make Dictionary.Add throw ArgumentException.
		    oauthIdMap.Add(local_key, local_oauthIdMapVal);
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
