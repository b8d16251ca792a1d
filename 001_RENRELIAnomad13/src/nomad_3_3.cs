/*
 * Defines reply messages for social and game-mate queries, plus one profile record, each able to
 * measure, write and read itself as a binary stream. Every class follows the same protocol:
 * GetLength predicts the byte count, Save writes the fields in a fixed order, and Load reads them
 * back in that same order. Unless the sub-message flag is set, a 4-byte big-endian message ID
 * comes first and Load checks it. Lists are sent as a 4-byte big-endian count followed by their
 * elements. GameMateRelation and LineProfile elements, and every AnsHeader, are handed to
 * Serializer as nested messages.
 */
using System;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
/* =========================================================================
 * IMessage : 23.유저 Social 관련
 * ========================================================================= */
/* ==================================
 * AnsGetGameFollowees
 * ===================================*/
public sealed class AnsGetGameFollowees : RENRELIA.XDR.IMessage
{
	/// <summary>
	/// Load compares the stream's leading int with this value, so it is what tells this reply apart
	/// from others on the wire.
	/// </summary>
	public const int nMsgID = 67427162;

	/// <summary>
	/// When true, GetLength, Save and Load all skip the message ID, so the enclosing reader must
	/// already know which type comes next.
	/// </summary>
	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header            = new AnsHeader();
	/// <summary>
	/// Each element is written and read as a nested message through Serializer, after the header
	/// and a 4-byte count.
	/// </summary>
	public System.Collections.Generic.List<GameMateRelation>  gameMateRelationList = new System.Collections.Generic.List<GameMateRelation>();

    /// <summary>
    /// New instances start out standalone, so the ID is written and checked unless
    /// SetSubMessageFlag(true) is called first.
    /// </summary>
    public AnsGetGameFollowees()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsGetGameFollowees"; }

	/// <summary>
	/// The sum must match Save byte for byte: the ID when standalone, then the header, then 4 bytes
	/// of count, then each element's own length.
	/// </summary>
	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);
		// Save writes the count with BinaryWriter.Write(int), which always takes 4 bytes, so this
		// constant has to stay 4.
		length += 4; //List count length
		foreach(RENRELIA.XDR.IMessage message in gameMateRelationList)
			length += Serializer.GetMessageLength(message);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		// HostToNetworkOrder makes the int big-endian on a little-endian host, so an ID of 1 goes
		// out as the bytes 00 00 00 01.
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
		// The count goes before the elements so Load knows how many nested messages to read. With
		// two relations, the bytes are 00 00 00 02 followed by both elements.
		stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameMateRelationList.Count));
		foreach(RENRELIA.XDR.IMessage message in gameMateRelationList)
			Serializer.SaveMessage(stream, message);			
	}

	/// <summary>
	/// Reads the fields in exactly the order Save wrote them; reordering either method alone breaks
	/// every later field.
	/// </summary>
	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// The throw happens before any field is touched, so the header and list keep whatever
			// they held before.
			if ( MsgID != nMsgID ) throw new XDRException("AnsGetGameFollowees.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
		// Clearing first means a reused instance gets the stream's list rather than old entries
		// with the new ones appended.
		gameMateRelationList.Clear();
		// A count of zero or less skips the loop and leaves the list empty.
		int gameMateRelationListCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for(int i = 0; i < gameMateRelationListCount; ++i)
		{
			// A new element is made on each pass, so the list entries never share one object.
			GameMateRelation element = new GameMateRelation();
			Serializer.LoadMessage(stream, element);
			gameMateRelationList.Add(element);
		}

	}

	/// <summary>
	/// Set this before calling GetLength, Save or Load, and keep it the same between GetLength and
	/// Save, or the measured length will be off by the ID bytes.
	/// </summary>
	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

/* ==================================
 * AnsGetGameMateRelationsCount
 * ===================================*/
public sealed class AnsGetGameMateRelationsCount : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 220333738;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header   = new AnsHeader();
	/// <summary>
	/// Sent before countList, with its own count prefix; strings are encoded as UTF-8.
	/// </summary>
	public System.Collections.Generic.List<string>  relationCodeList = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Carries its own count prefix, separate from relationCodeList's, and nothing here makes the
	/// two lengths match.
	/// </summary>
	public System.Collections.Generic.List<int>  countList     = new System.Collections.Generic.List<int>();

    public AnsGetGameMateRelationsCount()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsGetGameMateRelationsCount"; }

	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);
		// This is the 4-byte count for relationCodeList; each string then adds whatever Serializer
		// measures for its UTF-8 form.
		length += 4; //List count length
		foreach(string element in relationCodeList)
			length += Serializer.GetStringLength(element, "utf-8");
		// This is the second 4-byte count, for countList. Two codes and two counts therefore cost
		// header + 4 + both string lengths + 4 + two int lengths.
		length += 4; //List count length
		foreach(int element in countList)
			length += Serializer.GetIntLength(element);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
        Serializer.SaveMessage(stream, header);
		// Both lists, and their counts, are written in the order the fields are declared: codes
		// first, then counts.
		stream.Write(System.Net.IPAddress.HostToNetworkOrder(relationCodeList.Count));
		foreach(string element in relationCodeList)
			Serializer.SaveString(stream, element, "utf-8");			
		// This count is written on its own and is not checked against relationCodeList.Count.
		stream.Write(System.Net.IPAddress.HostToNetworkOrder(countList.Count));
		foreach(int element in countList)
			Serializer.SaveInt(stream, element);			
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsGetGameMateRelationsCount.Load() - Invalid message identifier");
		}

		// member field
        Serializer.LoadMessage(stream, header);
		// Each list is cleared right before its own count is read, so a reused instance replaces
		// both lists.
		relationCodeList.Clear();
		int relationCodeListCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for(int i = 0; i < relationCodeListCount; ++i)
		{
			// Reading has to use the same "utf-8" encoding name as Save, or the text will not
			// survive the round trip.
			string element = Serializer.LoadString(stream, "utf-8");
			relationCodeList.Add(element);
		}
		// The second count is read only after every code string has been read, matching the order
		// Save used.
		countList.Clear();
		int countListCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for(int i = 0; i < countListCount; ++i)
		{
			int element = Serializer.LoadInt(stream);
			countList.Add(element);
		}

	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

/* ==================================
 * AnsSetSocialPoint
 * ===================================*/
public sealed class AnsSetSocialPoint : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 155650106;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header = new AnsHeader();

    public AnsSetSocialPoint()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsSetSocialPoint"; }

	/// <summary>
	/// The body is the header alone, so the length is the ID bytes (when standalone) plus the
	/// header's length.
	/// </summary>
	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
	}

	/// <summary>
	/// Only the optional ID and the header are read; no other field follows on the wire.
	/// </summary>
	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsSetSocialPoint.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

/* ==================================
 * AnsAddSocialPoint
 * ===================================*/
public sealed class AnsAddSocialPoint : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 54987786;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header = new AnsHeader();

    public AnsAddSocialPoint()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsAddSocialPoint"; }

	/// <summary>
	/// Same layout as AnsSetSocialPoint: the optional ID, then the header.
	/// </summary>
	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsAddSocialPoint.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

/* ==================================
 * AnsGetSocialPoint
 * ===================================*/
public sealed class AnsGetSocialPoint : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 210455562;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader	header      = new AnsHeader();
	/// <summary>
	/// Starts at 0 and stays 0 unless it is assigned or Load reads a value.
	/// </summary>
	public int			socialPoint = new int();

    public AnsGetSocialPoint()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsGetSocialPoint"; }

	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);
		// The point value comes after the header, matching its position in Save and Load.
		length += Serializer.GetIntLength(socialPoint);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
		// Uses Serializer's int writer, not the raw stream.Write that the ID uses, so both sides
		// must go through Serializer for this field.
		Serializer.SaveInt(stream, socialPoint);
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsGetSocialPoint.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
		// Read after the header, so a header that consumes the wrong number of bytes shifts this
		// value.
		socialPoint = Serializer.LoadInt(stream);
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

/* ==================================
 * AnsSetSocialExtraData
 * ===================================*/
public sealed class AnsSetSocialExtraData : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 14923642;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header = new AnsHeader();

    public AnsSetSocialExtraData()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsSetSocialExtraData"; }

	/// <summary>
	/// The body is the header alone; no data field follows it.
	/// </summary>
	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsSetSocialExtraData.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

/* ==================================
 * AnsGetSocialExtraData
 * ===================================*/
public sealed class AnsGetSocialExtraData : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 78682954;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header    = new AnsHeader();
	/// <summary>
	/// Has no initializer, so it stays null until it is assigned or Load fills it.
	/// </summary>
	public string    extraData;

    public AnsGetSocialExtraData()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsGetSocialExtraData"; }

	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);
		// Measured as UTF-8, the same encoding Save uses, so the predicted length matches the
		// bytes written.
		length += Serializer.GetStringLength(extraData, "utf-8");

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
		// The string is the last field written, directly after the header.
		Serializer.SaveString(stream, extraData, "utf-8");			
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsGetSocialExtraData.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
		// Replaces any earlier value with the UTF-8 string read after the header.
		extraData = Serializer.LoadString(stream, "utf-8");

	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

/* ==================================
 * AnsSetAdditionalSocialData
 * ===================================*/
public sealed class AnsSetAdditionalSocialData : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 231932842;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header = new AnsHeader();

    public AnsSetAdditionalSocialData()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsSetAdditionalSocialData"; }

	/// <summary>
	/// The length is the ID bytes (when standalone) plus the header's length.
	/// </summary>
	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsSetAdditionalSocialData.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}
/* ==================================
 * AnsGetConditionalGameMateRelations
 * ===================================*/
public sealed class AnsGetConditionalGameMateRelations : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 137351498;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header = new AnsHeader();
	/// <summary>
	/// Uses the same wire layout as AnsGetGameFollowees: the header, a 4-byte count, then nested
	/// GameMateRelation messages.
	/// </summary>
	public System.Collections.Generic.List<GameMateRelation>  gameMateRelationList = new System.Collections.Generic.List<GameMateRelation>();

    public AnsGetConditionalGameMateRelations()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsGetConditionalGameMateRelations"; }

	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);
		// This is 4 bytes for the count that Save writes with BinaryWriter.Write(int).
		length += 4; //List count length
		foreach(RENRELIA.XDR.IMessage message in gameMateRelationList)
			length += Serializer.GetMessageLength(message);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
		// The count comes from the list's current size, so the list must not change between
		// GetLength and Save.
		stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameMateRelationList.Count));
		foreach(RENRELIA.XDR.IMessage message in gameMateRelationList)
			Serializer.SaveMessage(stream, message);			
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsGetConditionalGameMateRelations.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
		// The list is cleared first so Load replaces, rather than appends to, the contents of a
		// reused instance.
		gameMateRelationList.Clear();
		int gameMateRelationListCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
		// A count of zero or less reads no elements.
		for(int i = 0; i < gameMateRelationListCount; ++i)
		{
			GameMateRelation element = new GameMateRelation();
			Serializer.LoadMessage(stream, element);
			gameMateRelationList.Add(element);
		}

	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}
/* ==================================
 * AnsGetGameMateRelationsByMemberNoList
 * ===================================*/
public sealed class AnsGetGameMateRelationsByMemberNoList : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 16093242;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header = new AnsHeader();
	/// <summary>
	/// Same layout as the other GameMateRelation lists in this file: a 4-byte count, then nested
	/// messages.
	/// </summary>
	public System.Collections.Generic.List<GameMateRelation>  gameMateRelationList = new System.Collections.Generic.List<GameMateRelation>();

    public AnsGetGameMateRelationsByMemberNoList()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsGetGameMateRelationsByMemberNoList"; }

	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);
		// This is the 4-byte list count, matching the Write(int) in Save.
		length += 4; //List count length
		foreach(RENRELIA.XDR.IMessage message in gameMateRelationList)
			length += Serializer.GetMessageLength(message);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
		// The count is written big-endian; Load undoes this with NetworkToHostOrder.
		stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameMateRelationList.Count));
		foreach(RENRELIA.XDR.IMessage message in gameMateRelationList)
			Serializer.SaveMessage(stream, message);			
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsGetGameMateRelationsByMemberNoList.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
		// The list is cleared before reading, so stale relations from an earlier Load do not
		// remain.
		gameMateRelationList.Clear();
		int gameMateRelationListCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for(int i = 0; i < gameMateRelationListCount; ++i)
		{
			GameMateRelation element = new GameMateRelation();
			Serializer.LoadMessage(stream, element);
			gameMateRelationList.Add(element);
		}

	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}
/* ==================================
 * AnsGetGameMateLimitCount
 * ===================================*/
public sealed class AnsGetGameMateLimitCount : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 125073818;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header     = new AnsHeader();
	/// <summary>
	/// Starts at 0 until it is assigned or loaded.
	/// </summary>
	public int       limitCount = new int();

    public AnsGetGameMateLimitCount()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsGetGameMateLimitCount"; }

	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);
		// The int that follows the header, measured by Serializer just as SaveInt writes it.
		length += Serializer.GetIntLength(limitCount);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
		Serializer.SaveInt(stream, limitCount);
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsGetGameMateLimitCount.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
		// Read last, straight after the header, matching the order in Save.
		limitCount = Serializer.LoadInt(stream);
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

/* ==================================
 * LineProfile
 * ===================================*/
public sealed class LineProfile : RENRELIA.XDR.IMessage
{
	/// <summary>
	/// As a standalone message, its ID is checked; when used as a list element, the enclosing
	/// message's Serializer call handles it.
	/// </summary>
	public const int nMsgID = 39758522;

	protected bool    bSubMessageFlag;

	// member field	
	public string displayName;
	/// <summary>
	/// The second UTF-8 string on the wire, between displayName and photoUrl.
	/// </summary>
	public string mid;
	public string photoUrl;
	/// <summary>
	/// Starts at 0 and is sent last, as a long through Serializer.
	/// </summary>
	public long   memberNo    = new long();

    public LineProfile()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "LineProfile"; }

	/// <summary>
	/// Adds the optional ID, three UTF-8 string lengths and one long length, in the same order Save
	/// writes them.
	/// </summary>
	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetStringLength(displayName, "utf-8");
		length += Serializer.GetStringLength(mid, "utf-8");
		length += Serializer.GetStringLength(photoUrl, "utf-8");
		length += Serializer.GetLongLength(memberNo);

		return length;
	}

	/// <summary>
	/// The fields go out as displayName, mid, photoUrl, memberNo; Load must read them back in that
	/// order.
	/// </summary>
	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveString(stream, displayName, "utf-8");			
		Serializer.SaveString(stream, mid, "utf-8");			
		Serializer.SaveString(stream, photoUrl, "utf-8");			
		Serializer.SaveLong(stream, memberNo);
	}

	/// <summary>
	/// Unlike the Ans classes, this has no header: the strings follow the ID directly.
	/// </summary>
	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("LineProfile.Load() - Invalid message identifier");
		}

		// member field
		displayName = Serializer.LoadString(stream, "utf-8");
		mid = Serializer.LoadString(stream, "utf-8");
		photoUrl = Serializer.LoadString(stream, "utf-8");
		// The long is read last; any earlier string length read incorrectly shifts it.
		memberNo = Serializer.LoadLong(stream);
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}
/* ==================================
 * AnsGetLineFriendList
 * ===================================*/
public sealed class AnsGetLineFriendList : RENRELIA.XDR.IMessage
{
	public const int nMsgID = 205710906;

	protected bool    bSubMessageFlag;

	// member field	
	public AnsHeader header = new AnsHeader();
	/// <summary>
	/// Each entry is a nested LineProfile message, and the count written is this list's actual
	/// size.
	/// </summary>
	public System.Collections.Generic.List<LineProfile>  friendList = new System.Collections.Generic.List<LineProfile>();
	/// <summary>
	/// Sent after the list as a separate int; nothing here ties it to friendList.Count.
	/// </summary>
	public int       totalFriendCount = new int();

	public AnsGetLineFriendList()
	{
		bSubMessageFlag = false;
 	}

	public override int GetID() { return nMsgID; }
	public override String GetName() { return "AnsGetLineFriendList"; }

	public override int GetLength()
	{
		int length = 0;
		if ( ! bSubMessageFlag ) length += Serializer.GetIntLength(nMsgID);

		// member field
		length += Serializer.GetMessageLength(header);
		// This is the 4-byte count for friendList; each profile then adds its own measured length.
		length += 4; //List count length
		foreach(RENRELIA.XDR.IMessage message in friendList)
			length += Serializer.GetMessageLength(message);
		// The trailing int is measured after the list, matching where Save puts it.
		length += Serializer.GetIntLength(totalFriendCount);

		return length;
	}

	public override void Save(System.IO.BinaryWriter stream) 
	{
		if ( ! bSubMessageFlag ) stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

		// member field
		Serializer.SaveMessage(stream, header);
		// The count is written big-endian so Load can read it back with NetworkToHostOrder.
		stream.Write(System.Net.IPAddress.HostToNetworkOrder(friendList.Count));
		foreach(RENRELIA.XDR.IMessage message in friendList)
			Serializer.SaveMessage(stream, message);			
		// Written only after every profile, so a reader must consume the whole list before it
		// reaches this value.
		Serializer.SaveInt(stream, totalFriendCount);
	}

	public override void Load(System.IO.BinaryReader stream) 
	{
		if ( ! bSubMessageFlag )
		{
			int MsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if ( MsgID != nMsgID ) throw new XDRException("AnsGetLineFriendList.Load() - Invalid message identifier");
		}

		// member field
		Serializer.LoadMessage(stream, header);
		// The list is cleared first so a reused instance holds only the profiles from this stream.
		friendList.Clear();
		int friendListCount = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
		for(int i = 0; i < friendListCount; ++i)
		{
			// A new LineProfile is made for each entry, so the list entries never share one
			// object.
			LineProfile element = new LineProfile();
			Serializer.LoadMessage(stream, element);
			friendList.Add(element);
		}
		// Read after the final profile, so it lines up only if every profile was read in full.
		totalFriendCount = Serializer.LoadInt(stream);
	}

	public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
	public override bool GetSubMessageFlag() { return bSubMessageFlag; }
}

}
