/*
 * Serializes a reply holding a header, a list of longs and a map from long to UTF-8 string, the
 * map named for device keys. The stream carries the optional message id and the header first. Next
 * comes the list as a 32-bit network-order count followed by its longs, then the map as its own
 * count followed by key and value pairs. GetLength adds the same pieces, so any field added to
 * Save and Load must be added there too, in the same position.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class AnsGetLastLoginDeviceKeyList : IMessage
{
	public const int nMsgID = 267166090;

	public AnsHeader	header = new AnsHeader();
	public List<long>			memberNoList = new List<long>();
	public Dictionary<long,string>			deviceKeyMap = new Dictionary<long,string>();
	/// <summary>
	/// When true, GetLength, Save and Load all skip the leading id. Both ends must set it alike, or
	/// a reader expecting the id would take the first four bytes of the header as one.
	/// </summary>
	private bool			bSubMessageFlag;

	public AnsGetLastLoginDeviceKeyList()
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
		return("AnsGetLastLoginDeviceKeyList");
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
		// The map's four-byte count prefix, counted separately from the list's because each
		// section carries its own count.
		nLength += sizeof(int);
		foreach (KeyValuePair<long, string> pair in deviceKeyMap)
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
			stream.Write(IPAddress.HostToNetworkOrder(AnsGetLastLoginDeviceKeyList.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
		stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
		foreach (long _long in memberNoList)
		{
			Serializer.SaveLong(stream, _long);
		}
		stream.Write(IPAddress.HostToNetworkOrder(deviceKeyMap.Count));
		foreach (KeyValuePair<long, string> pair in deviceKeyMap)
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
			// Converted back from network order, since Save wrote it through HostToNetworkOrder.
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			if (nID != AnsGetLastLoginDeviceKeyList.nMsgID)
			{
				throw new XDRException("AnsGetLastLoginDeviceKeyList.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );

		memberNoList.Clear();
		int nMemberNoListLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nMemberNoListIdx = 0; nMemberNoListIdx < nMemberNoListLen; ++nMemberNoListIdx)
		{
		    long local_memberNoListVal = Serializer.LoadLong(stream);
		    memberNoList.Add(local_memberNoListVal);
		}

		deviceKeyMap.Clear();
		int nDeviceKeyMapLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for (int nDeviceKeyMapIdx = 0; nDeviceKeyMapIdx < nDeviceKeyMapLen; ++nDeviceKeyMapIdx)
		{
		    long local_key = Serializer.LoadLong(stream);
		    string local_deviceKeyMapVal = Serializer.LoadString(stream, "utf-8");
		    // A repeated key in the stream makes Dictionary.Add throw ArgumentException partway
		    // through, with the earlier pairs already in the map.
		    deviceKeyMap.Add(local_key, local_deviceKeyMapVal);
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
