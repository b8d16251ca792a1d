/*
 * Serializes a reply made of a header and a list of ints. On the wire it is the optional 32-bit
 * message id in network byte order, then the header, then a 32-bit element count, then each
 * element through Serializer.SaveInt. GetLength sums the same parts, so it must change whenever
 * Save and Load do. The sub-message flag removes the id from the length, the write and the read
 * alike.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class AnsGetGameNoListByToastNo : IMessage
{
	public const int nMsgID = 153165050;

	public AnsHeader	header = new AnsHeader();
	public List<int>			gameNoList = new List<int>();
	private bool			bSubMessageFlag;

	public AnsGetGameNoListByToastNo()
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
		return("AnsGetGameNoListByToastNo");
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
		// Four bytes for the count that Save writes with stream.Write(int); it is added even when
		// the list is empty.
		nLength += sizeof(int);
		foreach (int _int in gameNoList)
		{
			nLength = nLength + Serializer.GetIntLength(_int);
		}

		return(nLength);
	}

	// Write this message to a Stream

	public override void Save(BinaryWriter stream)
	{
		if (!bSubMessageFlag)
		{
			stream.Write(IPAddress.HostToNetworkOrder(AnsGetGameNoListByToastNo.nMsgID));
		}

		Serializer.SaveMessage(stream, header );
		stream.Write(IPAddress.HostToNetworkOrder(gameNoList.Count));
		foreach (int _int in gameNoList)
		{
			Serializer.SaveInt(stream, _int);
		}
	}

	// Read this message from a Stream

	public override void Load(BinaryReader stream)
	{
		if (!bSubMessageFlag)
		{
			int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());

			if (nID != AnsGetGameNoListByToastNo.nMsgID)
			{
				throw new XDRException("AnsGetGameNoListByToastNo.Load() - Invalid message identifier");
			}
		}

		Serializer.LoadMessage(stream, header );

		// Cleared first, so a reused instance ends up holding only the values from this stream.
		gameNoList.Clear();
		int nGameNoListLen = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		// A count of 3 runs indices 0, 1 and 2 and appends three values; a count of zero or below
		// leaves the list empty.
		for (int nGameNoListIdx = 0; nGameNoListIdx < nGameNoListLen; ++nGameNoListIdx)
		{
		    int local_gameNoListVal = Serializer.LoadInt(stream);
		    gameNoList.Add(local_gameNoListVal);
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
