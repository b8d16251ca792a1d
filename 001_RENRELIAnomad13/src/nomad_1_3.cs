/*
 * Defines eleven answer message types. Each one computes its encoded size, writes itself to a
 * BinaryWriter and reads itself back from a BinaryReader. Every type uses the same field order: an
 * optional big-endian 32-bit message identifier, then an AnsHeader handled by Serializer, then a
 * type-specific payload, then a UTF-8 returnMessage string. The payload is a string list, a single
 * long, a list of RelationResult or RelationInfo records, or nothing at all. GetLength must match
 * the bytes Save writes, and Load must read the fields in the order Save writes them, so a field
 * change has to go into all three methods at once.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

/*
 * XDR Starter (-autogenerate)
 */

namespace RENRELIA.nomad_1_3
{
	// AnsAmigoFollowersList
	public sealed class AnsAmigoFollowersList : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Written as the first four bytes when this is not a sub-message, and compared against the
		/// first int read by Load. The eleven types here each use a different value, so a body of
		/// another type fails the check instead of being misread.
		/// </summary>
		public const int nMsgID = 187338170;
		/// <summary>
		/// Set to false by the constructor. When true, GetLength, Save and Load all skip the
		/// identifier. The writer and reader must agree on it; otherwise every later field is read
		/// four bytes off.
		/// </summary>
		private bool bSubMessageFlag;
		/// <summary>
		/// Allocated up front so Load can fill the existing instance through
		/// Serializer.LoadMessage; it is written and read before any payload field.
		/// </summary>
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Encoded as a four-byte big-endian count followed by each string in list order. Replacing
		/// it with null makes GetLength and Save throw NullReferenceException on the Count access.
		/// </summary>
		public List<string> opponents = new List<string>();
		/// <summary>
		/// Always the last field on the wire. The constructor leaves it null, and how a null string
		/// is encoded is decided by Serializer.SaveString.
		/// </summary>
		public string returnMessage;

		/// <summary>
		/// Starts as a top-level message, so Save and Load handle the identifier unless
		/// SetSubMessageFlag(true) is called first.
		/// </summary>
		public AnsAmigoFollowersList()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoFollowersList";
		}

		/// <summary>
		/// Sums the sizes of the fields in the order Save writes them. For example, with the flag
		/// false and opponents holding two names, the total is the identifier's int length plus the
		/// header length plus 4 for the count plus both strings' encoded lengths plus
		/// returnMessage's length.
		/// </summary>
		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			// Four bytes for the element count, matching the single Int32 that Save writes with
			// stream.Write; an empty list still costs these four bytes.
			length += 4;
			for (int i = 0; i < opponents.Count; i++) {
				length += Serializer.GetStringLength(this.opponents[i],"utf-8");
			}
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				// HostToNetworkOrder turns the identifier into big-endian byte order before
				// BinaryWriter, which writes little-endian, emits it, so the bytes are the same on
				// any host.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			// The count must come before the elements because Load reads it first to know how many
			// strings follow.
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
			for (int i = 0; i < opponents.Count; i++) {
				Serializer.SaveString(stream,this.opponents[i],"utf-8");
			}
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				// This read advances the stream by four bytes even when the check below fails, so
				// a caller cannot retry another type on the same position without rewinding.
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					// Thrown before the header is touched, so no field of this object changes on a
					// mismatched identifier.
					throw new RENRELIA.XDR.XDRException("AnsAmigoFollowersList.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			// Converted back from big-endian to pair with the HostToNetworkOrder call in Save.
			int opponents_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// Cleared so that loading into a reused instance replaces the previous contents
			// instead of appending to them.
			opponents.Clear();
			// A zero or negative count leaves the list empty and moves straight on to
			// returnMessage.
			for (int i = 0; i < opponents_length; i++) {
				string opponents_element = Serializer.LoadString(stream,"utf-8");
				opponents.Add(opponents_element);
			}
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		/// <summary>
		/// Must be called before GetLength, Save or Load for the change to affect them, because
		/// each method tests the flag when it runs.
		/// </summary>
		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoMutualFollowersCount
	public sealed class AnsAmigoMutualFollowersCount : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Compared in Load exactly as in the other types; only this value and the payload differ.
		/// </summary>
		public const int nMsgID = 212478250;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// The single payload value, written between the header and returnMessage through
		/// Serializer.SaveLong and read back with LoadLong.
		/// </summary>
		public long count;
		public string returnMessage;

		public AnsAmigoMutualFollowersCount()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoMutualFollowersCount";
		}

		/// <summary>
		/// Fixed-width payload: with the flag false the size is identifier plus header plus long
		/// plus returnMessage, and only returnMessage varies with content.
		/// </summary>
		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			// The size comes from Serializer so that it stays consistent with SaveLong; no literal
			// is assumed here.
			length += Serializer.GetLongLength(this.count);
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			// Written after the header and before returnMessage; Load reads it at the same point.
			Serializer.SaveLong(stream,this.count);
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoMutualFollowersCount.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			// Read after the header so that the reading order mirrors Save.
			this.count = Serializer.LoadLong(stream);
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoMutualFollowersList
	public sealed class AnsAmigoMutualFollowersList : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier for a body whose layout is the same as AnsAmigoFollowersList; only this value
		/// tells the two apart on the wire.
		/// </summary>
		public const int nMsgID = 117255978;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Count-prefixed list of strings, handled exactly like the opponents list of
		/// AnsAmigoFollowersList.
		/// </summary>
		public List<string> opponents = new List<string>();
		public string returnMessage;

		public AnsAmigoMutualFollowersList()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoMutualFollowersList";
		}

		/// <summary>
		/// With the flag true and an empty list, the result is the header length plus 4 plus the
		/// returnMessage length, since no identifier is counted.
		/// </summary>
		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			// Reserves room for the Int32 count that Save writes before the strings.
			length += 4;
			for (int i = 0; i < opponents.Count; i++) {
				length += Serializer.GetStringLength(this.opponents[i],"utf-8");
			}
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			// The count is taken once here and the loop below writes exactly that many strings,
			// which keeps the prefix consistent with the body.
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
			for (int i = 0; i < opponents.Count; i++) {
				Serializer.SaveString(stream,this.opponents[i],"utf-8");
			}
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoMutualFollowersList.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			int opponents_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// Clearing before filling means a failed read partway through leaves only the elements
			// decoded so far.
			opponents.Clear();
			for (int i = 0; i < opponents_length; i++) {
				string opponents_element = Serializer.LoadString(stream,"utf-8");
				opponents.Add(opponents_element);
			}
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoFolloweesCount
	public sealed class AnsAmigoFolloweesCount : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier checked first in Load; its layout matches AnsAmigoMutualFollowersCount.
		/// </summary>
		public const int nMsgID = 199197818;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Long payload placed between the header and returnMessage.
		/// </summary>
		public long count;
		public string returnMessage;

		public AnsAmigoFolloweesCount()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoFolloweesCount";
		}

		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			// Sized by Serializer.GetLongLength so it matches what SaveLong emits.
			length += Serializer.GetLongLength(this.count);
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			Serializer.SaveLong(stream,this.count);
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoFolloweesCount.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			// Overwritten on every Load; the previous value is not kept.
			this.count = Serializer.LoadLong(stream);
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoFolloweesList
	public sealed class AnsAmigoFolloweesList : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier for another count-prefixed string-list answer, with the same layout as the
		/// two list types above.
		/// </summary>
		public const int nMsgID = 17006682;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		public List<string> opponents = new List<string>();
		public string returnMessage;

		public AnsAmigoFolloweesList()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoFolloweesList";
		}

		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			// Four bytes for the list count, whatever the number of elements.
			length += 4;
			for (int i = 0; i < opponents.Count; i++) {
				length += Serializer.GetStringLength(this.opponents[i],"utf-8");
			}
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			// Big-endian count written ahead of the strings so the reader knows how many
			// LoadString calls to make.
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count));
			for (int i = 0; i < opponents.Count; i++) {
				Serializer.SaveString(stream,this.opponents[i],"utf-8");
			}
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoFolloweesList.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			int opponents_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// Removes any earlier contents before reading the new elements.
			opponents.Clear();
			for (int i = 0; i < opponents_length; i++) {
				string opponents_element = Serializer.LoadString(stream,"utf-8");
				opponents.Add(opponents_element);
			}
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoSetFollowers
	public sealed class AnsAmigoSetFollowers : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier for an answer whose payload is a list of nested RelationResult messages
		/// rather than plain strings.
		/// </summary>
		public const int nMsgID = 112254010;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Each element is encoded through Serializer.SaveMessage, so its own Save and GetLength
		/// set its size on the wire.
		/// </summary>
		public List<RelationResult> opponentsList = new List<RelationResult>();
		public string returnMessage;

		public AnsAmigoSetFollowers()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoSetFollowers";
		}

		/// <summary>
		/// The list part costs 4 bytes for the count plus each element's GetMessageLength. For
		/// example, three results add 4 plus the sum of their three lengths.
		/// </summary>
		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			length += 4;
			// foreach walks the list in the same order as the Save loop, so the sizes line up with
			// the bytes written.
			foreach (RelationResult tmp_opponentsList in opponentsList)
			{
				length += Serializer.GetMessageLength(tmp_opponentsList);
			}
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			// Count written first; each RelationResult then writes itself in list order.
			stream.Write(IPAddress.HostToNetworkOrder(opponentsList.Count));
			foreach (RelationResult tmp_opponentsList in opponentsList)
			{
				Serializer.SaveMessage(stream,tmp_opponentsList);
			}
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoSetFollowers.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			int opponentsList_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			opponentsList.Clear();
			for (int i = 0; i < opponentsList_length; i++) {
				// A new RelationResult is created for every element and filled by
				// Serializer.LoadMessage, so elements from a previous Load are never reused.
				RelationResult opponentsList_elem = new RelationResult();
				Serializer.LoadMessage(stream,opponentsList_elem);
				opponentsList.Add(opponentsList_elem);
			}
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoDismissFollowers
	public sealed class AnsAmigoDismissFollowers : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier for an answer with the same layout as AnsAmigoSetFollowers: a count-prefixed
		/// list of RelationResult.
		/// </summary>
		public const int nMsgID = 5443610;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Nested result records, saved and loaded in list order.
		/// </summary>
		public List<RelationResult> opponentsList = new List<RelationResult>();
		public string returnMessage;

		public AnsAmigoDismissFollowers()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoDismissFollowers";
		}

		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			// Four bytes for the element count that precedes the nested records.
			length += 4;
			foreach (RelationResult tmp_opponentsList in opponentsList)
			{
				length += Serializer.GetMessageLength(tmp_opponentsList);
			}
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			// The count and the records that follow must match, since Load trusts the count to
			// know how many records to read.
			stream.Write(IPAddress.HostToNetworkOrder(opponentsList.Count));
			foreach (RelationResult tmp_opponentsList in opponentsList)
			{
				Serializer.SaveMessage(stream,tmp_opponentsList);
			}
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoDismissFollowers.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			int opponentsList_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			opponentsList.Clear();
			for (int i = 0; i < opponentsList_length; i++) {
				// Each element is decoded into a fresh instance before being added.
				RelationResult opponentsList_elem = new RelationResult();
				Serializer.LoadMessage(stream,opponentsList_elem);
				opponentsList.Add(opponentsList_elem);
			}
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoGetRelations
	public sealed class AnsAmigoGetRelations : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier for an answer whose payload is a count-prefixed list of RelationInfo records.
		/// </summary>
		public const int nMsgID = 6954858;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// RelationInfo elements are written and read through Serializer message calls, so their
		/// encoding is defined by RelationInfo itself.
		/// </summary>
		public List<RelationInfo> opponentsList = new List<RelationInfo>();
		public string returnMessage;

		public AnsAmigoGetRelations()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoGetRelations";
		}

		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			// Header first, then 4 for the count, then each RelationInfo length, then
			// returnMessage, which is the same order Save uses.
			length += Serializer.GetMessageLength(this.header);
			length += 4;
			foreach (RelationInfo tmp_opponentsList in opponentsList)
			{
				length += Serializer.GetMessageLength(tmp_opponentsList);
			}
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			// Count written big-endian ahead of the nested records.
			stream.Write(IPAddress.HostToNetworkOrder(opponentsList.Count));
			foreach (RelationInfo tmp_opponentsList in opponentsList)
			{
				Serializer.SaveMessage(stream,tmp_opponentsList);
			}
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoGetRelations.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			int opponentsList_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			opponentsList.Clear();
			for (int i = 0; i < opponentsList_length; i++) {
				// A fresh RelationInfo is built for each element read.
				RelationInfo opponentsList_elem = new RelationInfo();
				Serializer.LoadMessage(stream,opponentsList_elem);
				opponentsList.Add(opponentsList_elem);
			}
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoGetRelationsAll
	public sealed class AnsAmigoGetRelationsAll : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier for an answer with the same layout as AnsAmigoGetRelations; only this value
		/// separates the two on the wire.
		/// </summary>
		public const int nMsgID = 72942410;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Count-prefixed RelationInfo list, handled like the one in AnsAmigoGetRelations.
		/// </summary>
		public List<RelationInfo> opponentsList = new List<RelationInfo>();
		public string returnMessage;

		public AnsAmigoGetRelationsAll()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoGetRelationsAll";
		}

		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			// Reserves room for the Int32 element count.
			length += 4;
			foreach (RelationInfo tmp_opponentsList in opponentsList)
			{
				length += Serializer.GetMessageLength(tmp_opponentsList);
			}
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			stream.Write(IPAddress.HostToNetworkOrder(opponentsList.Count));
			foreach (RelationInfo tmp_opponentsList in opponentsList)
			{
				Serializer.SaveMessage(stream,tmp_opponentsList);
			}
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoGetRelationsAll.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			int opponentsList_length = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// Clear before filling so a reused instance holds only the records just read.
			opponentsList.Clear();
			for (int i = 0; i < opponentsList_length; i++) {
				RelationInfo opponentsList_elem = new RelationInfo();
				Serializer.LoadMessage(stream,opponentsList_elem);
				opponentsList.Add(opponentsList_elem);
			}
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoGetMatesLimitCount
	public sealed class AnsAmigoGetMatesLimitCount : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier for an answer that carries one long value named limitCount.
		/// </summary>
		public const int nMsgID = 38232730;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// Long payload written between the header and returnMessage.
		/// </summary>
		public long limitCount;
		public string returnMessage;

		public AnsAmigoGetMatesLimitCount()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoGetMatesLimitCount";
		}

		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			// Fixed-size long field; only returnMessage makes the total length vary.
			length += Serializer.GetLongLength(this.limitCount);
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			Serializer.SaveMessage(stream,this.header);
			Serializer.SaveLong(stream,this.limitCount);
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoGetMatesLimitCount.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			// Read right after the header, matching the SaveLong call in Save.
			this.limitCount = Serializer.LoadLong(stream);
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

	// AnsAmigoAutoAddMates
	public sealed class AnsAmigoAutoAddMates : RENRELIA.XDR.IMessage
	{
		/// <summary>
		/// Identifier for an answer with no payload beyond the header and returnMessage.
		/// </summary>
		public const int nMsgID = 13082314;
		private bool bSubMessageFlag;
		public AnsHeader header = new AnsHeader();
		/// <summary>
		/// The only field after the header, so the body is just header plus this string.
		/// </summary>
		public string returnMessage;

		public AnsAmigoAutoAddMates()
		{
			this.bSubMessageFlag = false;
		}

		public override int GetID() 
		{
			return (int)nMsgID;
		}

		public override string GetName() 
		{
			return "AnsAmigoAutoAddMates";
		}

		/// <summary>
		/// With the flag false the size is the identifier length plus the header length plus the
		/// returnMessage length; setting the flag removes the identifier term.
		/// </summary>
		public override int GetLength()
		{
			int length=0;
			if (!bSubMessageFlag) {
				length+= Serializer.GetIntLength (nMsgID);
			}
			length += Serializer.GetMessageLength(this.header);
			length += Serializer.GetStringLength(this.returnMessage,"utf-8");
			return length;
		}

		public override void Save(BinaryWriter stream) 
		{
			if (!bSubMessageFlag) {
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}
			// The header is written directly after the optional identifier because there is no
			// payload field.
			Serializer.SaveMessage(stream,this.header);
			Serializer.SaveString(stream,this.returnMessage,"utf-8");
		}

		public override void Load(BinaryReader stream) 
		{
			if (!bSubMessageFlag) {
				int	messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
				if (messageID != nMsgID) 
				{
					throw new RENRELIA.XDR.XDRException("AnsAmigoAutoAddMates.Load() - Invalid message identifier");
				}
			}
			Serializer.LoadMessage(stream,this.header);
			// Read straight after the header, which is the last step of decoding this type.
			this.returnMessage = Serializer.LoadString(stream,"utf-8");
		}

		public override void SetSubMessageFlag(bool bSubMessageFlag)
		{
			this.bSubMessageFlag = bSubMessageFlag;
		}
		public override bool GetSubMessageFlag()
		{
			return this.bSubMessageFlag;
		}
	}

}
