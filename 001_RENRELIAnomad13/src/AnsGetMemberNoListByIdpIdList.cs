/*
 * Reads and writes a reply carrying a header, a list of UTF-8 strings and a string-to-long map.
 * The wire layout puts an optional network-order message id first, then the header, then a counted
 * run of strings, then a counted run of key and value pairs. Save and Load must handle these in
 * exactly this order, and GetLength must add up exactly what Save writes.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class AnsGetMemberNoListByIdpIdList : IMessage
{
	public const int nMsgID = 139620106;

	public AnsHeader	header = new AnsHeader();
	public List<string>			idpIdList = new List<string>();
	public Dictionary<string,long>			memberNoMap = new Dictionary<string,long>();
	/// <summary>
	/// Starts false. When set, the leading id disappears from the length, the output and the
	/// expected input.
	/// </summary>
	private bool			bSubMessageFlag;

	public AnsGetMemberNoListByIdpIdList()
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
		return("AnsGetMemberNoListByIdpIdList");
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
		foreach (string _string in idpIdList)
		{
			nLength = nLength + Serializer.GetStringLength(_string, "utf-8");
		}
		// The second four-byte count, this one for the map; it is added even when the map is
		// empty.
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
			stream.Write(IPAddress.HostToNetworkOrder(AnsGetMemberNoListByIdpIdList.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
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
			// A mismatch throws XDRException before anything else is read, so the header and the
			// collections keep their old contents.
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			if (nID != AnsGetMemberNoListByIdpIdList.nMsgID)
			{
				throw new XDRException("AnsGetMemberNoListByIdpIdList.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );

		idpIdList.Clear();
		// For a count of 2 the loop reads two strings and appends them in stream order. Duplicates
		// are kept, since the target is a List.
		int nIdpIdListLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nIdpIdListIdx = 0; nIdpIdListIdx < nIdpIdListLen; ++nIdpIdListIdx)
		{
		    string local_idpIdListVal = Serializer.LoadString(stream, "utf-8");
		    idpIdList.Add(local_idpIdListVal);
		}

		memberNoMap.Clear();
		int nMemberNoMapLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nMemberNoMapIdx = 0; nMemberNoMapIdx < nMemberNoMapLen; ++nMemberNoMapIdx)
		{
		    string local_key = Serializer.LoadString(stream, "utf-8");
		    long local_memberNoMapVal = Serializer.LoadLong(stream);
		    // Unlike the list, the map rejects a repeated key: Dictionary.Add throws
		    // ArgumentException.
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
