/*
 * Defines the wire messages for item delivery results and item give details. Each class holds
 * public fields and turns them into bytes and back through three methods that must agree field for
 * field: GetLength for the byte count, Save for writing and Load for reading. Unless a message is
 * marked as a sub-message, it starts with its 32-bit ID in network byte order, and Load rejects a
 * stream whose leading ID differs. Lists go out as a 4-byte count followed by their elements.
 * Composite messages nest a header and a result, or a list of records, through the Serializer
 * message helpers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;


namespace RENRELIA.nomad_1_3
{
    #region Message

    /// <summary>
    /// Delivery result made of scalar status fields, error strings and three lists. AnsDeliverItem,
    /// AnsDeliverItems and AnsDeliverItems2 each carry one of these after their header.
    /// </summary>
    public sealed class ItemDeliveryResult : IMessage
    {
		/// <summary>
		/// Written first on the wire when this is a top-level message and compared on Load, so
		/// changing it breaks any reader that expects the current value.
		/// </summary>
		public const int nMsgID = 0x0F928E0A; 	// nMsgID = 261262858
				
		/// <summary>
		/// When true the message is nested inside another, and GetLength, Save and Load all skip
		/// the 4-byte ID. Writer and reader must set it the same way, or every following field is
		/// read four bytes off.
		/// </summary>
		private bool bSubMessageFlag = false;

        /// <summary>
        /// Value fields start at zero. The string fields below start null and are handed to
        /// Serializer as they are.
        /// </summary>
        public Int32 result = new Int32();
        public Int64 memberNo = new Int64();
        public Int32 gameNo = new Int32();
        /// <summary>
        /// The lists are created once and reused. Load clears each one before refilling it, so a
        /// reused instance never keeps entries from an earlier read.
        /// </summary>
        public System.Collections.Generic.List<Int64> itemGiveDetailSequences = new System.Collections.Generic.List<Int64>();
        public System.Collections.Generic.List<String> itemIdList = new System.Collections.Generic.List<String>();
        public String errorKey;
        public String errorMessage;
        public Int32 successItemCount = new Int32();
        public Int32 restItemCount = new Int32();
        public String itemGiveMethod;
        public String requestReasonCode;
        public System.Collections.Generic.List<String> requestKeyList = new System.Collections.Generic.List<String>();

        public override int GetID()
        {
            return nMsgID;
        }
		
        public override String GetName()
        {
            return "ItemDeliveryResult";
        }
		
		/// <summary>
		/// Sums the size of each field in the same order Save writes them, and must equal exactly
		/// the bytes Save produces. Any field added to Save and Load has to be added here too.
		/// </summary>
		public override int GetLength()
		{
		    int DataLen = 0;
		
			if (bSubMessageFlag == false)
			{
				DataLen += Serializer.GetIntLength(nMsgID);
			}

			DataLen += Serializer.GetIntLength(result);
			DataLen += Serializer.GetLongLength(memberNo);
			DataLen += Serializer.GetIntLength(gameNo);
			// The count prefix is a raw 4-byte int, the size BinaryWriter.Write(int) produces in
			// Save. For example, an empty list still costs 4 bytes, and two sequences cost 4 plus
			// GetLongLength of each.
			DataLen += sizeof(Int32);	// Array Length;

			foreach(Int64 _itemGiveDetailSequences in itemGiveDetailSequences)
			{
				DataLen += Serializer.GetLongLength(_itemGiveDetailSequences);
			}

			DataLen += sizeof(Int32);	// Array Length;

			foreach(String _itemIdList in itemIdList)
			{
				DataLen += Serializer.GetStringLength(_itemIdList, "utf-8");
			}

			// String sizes come from Serializer with the same "utf-8" encoding name that Save
			// passes. The two must stay identical or the total drifts from the written bytes.
			DataLen += Serializer.GetStringLength(errorKey, "utf-8");
			DataLen += Serializer.GetStringLength(errorMessage, "utf-8");
			DataLen += Serializer.GetIntLength(successItemCount);
			DataLen += Serializer.GetIntLength(restItemCount);
			DataLen += Serializer.GetStringLength(itemGiveMethod, "utf-8");
			DataLen += Serializer.GetStringLength(requestReasonCode, "utf-8");
			DataLen += sizeof(Int32);	// Array Length;

			foreach(String _requestKeyList in requestKeyList)
			{
				DataLen += Serializer.GetStringLength(_requestKeyList, "utf-8");
			}


		    return DataLen;
		}
		
		/// <summary>
		/// Writes fields in a fixed order that Load reads back in the same order, since nothing on
		/// the wire names the fields.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				// The ID is put into network (big-endian) byte order by hand because BinaryWriter
				// writes ints little-endian.
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveInt(stream, result);
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveInt(stream, gameNo);
			// The list length goes before its elements so Load knows how many to read. It is
			// converted to network order just like the ID.
			stream.Write(IPAddress.HostToNetworkOrder(itemGiveDetailSequences.Count));

			foreach(Int64 _itemGiveDetailSequences in itemGiveDetailSequences)
			{
				Serializer.SaveLong(stream, _itemGiveDetailSequences);
			}

			stream.Write(IPAddress.HostToNetworkOrder(itemIdList.Count));

			foreach(String _itemIdList in itemIdList)
			{
				Serializer.SaveString(stream, _itemIdList, "utf-8");
			}

			Serializer.SaveString(stream, errorKey, "utf-8");
			Serializer.SaveString(stream, errorMessage, "utf-8");
			Serializer.SaveInt(stream, successItemCount);
			Serializer.SaveInt(stream, restItemCount);
			Serializer.SaveString(stream, itemGiveMethod, "utf-8");
			Serializer.SaveString(stream, requestReasonCode, "utf-8");
			stream.Write(IPAddress.HostToNetworkOrder(requestKeyList.Count));

			foreach(String _requestKeyList in requestKeyList)
			{
				Serializer.SaveString(stream, _requestKeyList, "utf-8");
			}
		}
		
		/// <summary>
		/// Reads fields in the order Save wrote them and overwrites this instance in place. The ID
		/// check throws before any field changes. A stream that ends partway through, however,
		/// leaves the fields read so far already replaced.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
		    int TempLoadDatum;

		    if (bSubMessageFlag == false)
		    {
		        // Read only for top-level messages. A nested one begins directly with result.
		        int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		
		        if (nMessageID != nMsgID)
		        {
		            throw new XDRException("ItemDeliveryResult.Load() - Invalid message identifier");
		        }
		    }

			result = Serializer.LoadInt(stream);
			memberNo = Serializer.LoadLong(stream);
			gameNo = Serializer.LoadInt(stream);
			itemGiveDetailSequences.Clear();
			// The count is turned back to host order. A zero or negative value makes the loop run
			// no times, which leaves the list empty.
			TempLoadDatum = IPAddress.NetworkToHostOrder(stream.ReadInt32()); // get length of .net array
		
			for(int index = 0; index < TempLoadDatum; ++index)
			{
				Int64 temp = Serializer.LoadLong(stream);
				itemGiveDetailSequences.Add(temp);
			}

			// TempLoadDatum is reused for each count, since each one is fully consumed by its loop
			// before the next is read.
			itemIdList.Clear();
			TempLoadDatum = IPAddress.NetworkToHostOrder(stream.ReadInt32()); // get length of .net array
		
			for(int index = 0; index < TempLoadDatum; ++index)
			{
				String temp = Serializer.LoadString(stream, "utf-8");
				itemIdList.Add(temp);
			}

			errorKey = Serializer.LoadString(stream, "utf-8");
			errorMessage = Serializer.LoadString(stream, "utf-8");
			successItemCount = Serializer.LoadInt(stream);
			restItemCount = Serializer.LoadInt(stream);
			itemGiveMethod = Serializer.LoadString(stream, "utf-8");
			requestReasonCode = Serializer.LoadString(stream, "utf-8");
			// requestKeyList is the last item of this message on the wire, so nothing of this
			// message follows its elements.
			requestKeyList.Clear();
			TempLoadDatum = IPAddress.NetworkToHostOrder(stream.ReadInt32()); // get length of .net array
		
			for(int index = 0; index < TempLoadDatum; ++index)
			{
				String temp = Serializer.LoadString(stream, "utf-8");
				requestKeyList.Add(temp);
			}

		}
		
		/// <summary>
		/// Must be set before GetLength, Save or Load when this message is embedded, so that all
		/// three skip the ID together.
		/// </summary>
		public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
    }

    /// <summary>
    /// Same layout as ItemDeliveryResult with one more string list, itemGiveInfoList, added at the
    /// end. AnsDeliverItem2 is the only message here that carries this variant.
    /// </summary>
    public sealed class ItemDeliveryResult2 : IMessage
    {
		/// <summary>
		/// The separate ID lets a reader tell this extended form from ItemDeliveryResult, whose
		/// fields up to requestKeyList are laid out the same way.
		/// </summary>
		public const int nMsgID = 0x0ABB045A; 	// nMsgID = 180028506
				
		private bool bSubMessageFlag = false;

        public Int32 result = new Int32();
        public Int64 memberNo = new Int64();
        public Int32 gameNo = new Int32();
        public System.Collections.Generic.List<Int64> itemGiveDetailSequences = new System.Collections.Generic.List<Int64>();
        public System.Collections.Generic.List<String> itemIdList = new System.Collections.Generic.List<String>();
        public String errorKey;
        public String errorMessage;
        public Int32 successItemCount = new Int32();
        public Int32 restItemCount = new Int32();
        public String itemGiveMethod;
        public String requestReasonCode;
        public System.Collections.Generic.List<String> requestKeyList = new System.Collections.Generic.List<String>();
        /// <summary>
        /// Written after requestKeyList. Because it comes last, every byte before it matches the
        /// ItemDeliveryResult layout.
        /// </summary>
        public System.Collections.Generic.List<String> itemGiveInfoList = new System.Collections.Generic.List<String>();

        public override int GetID()
        {
            return nMsgID;
        }
		
        public override String GetName()
        {
            return "ItemDeliveryResult2";
        }
		
		/// <summary>
		/// Same running sum as in ItemDeliveryResult plus a final count prefix and element sizes
		/// for itemGiveInfoList.
		/// </summary>
		public override int GetLength()
		{
		    int DataLen = 0;
		
			if (bSubMessageFlag == false)
			{
				DataLen += Serializer.GetIntLength(nMsgID);
			}

			DataLen += Serializer.GetIntLength(result);
			DataLen += Serializer.GetLongLength(memberNo);
			DataLen += Serializer.GetIntLength(gameNo);
			DataLen += sizeof(Int32);	// Array Length;

			foreach(Int64 _itemGiveDetailSequences in itemGiveDetailSequences)
			{
				DataLen += Serializer.GetLongLength(_itemGiveDetailSequences);
			}

			DataLen += sizeof(Int32);	// Array Length;

			foreach(String _itemIdList in itemIdList)
			{
				DataLen += Serializer.GetStringLength(_itemIdList, "utf-8");
			}

			DataLen += Serializer.GetStringLength(errorKey, "utf-8");
			DataLen += Serializer.GetStringLength(errorMessage, "utf-8");
			DataLen += Serializer.GetIntLength(successItemCount);
			DataLen += Serializer.GetIntLength(restItemCount);
			DataLen += Serializer.GetStringLength(itemGiveMethod, "utf-8");
			DataLen += Serializer.GetStringLength(requestReasonCode, "utf-8");
			DataLen += sizeof(Int32);	// Array Length;

			foreach(String _requestKeyList in requestKeyList)
			{
				DataLen += Serializer.GetStringLength(_requestKeyList, "utf-8");
			}

			// This is the fourth count prefix. With all four lists empty, the prefixes alone add
			// 16 bytes.
			DataLen += sizeof(Int32);	// Array Length;

			foreach(String _itemGiveInfoList in itemGiveInfoList)
			{
				DataLen += Serializer.GetStringLength(_itemGiveInfoList, "utf-8");
			}


		    return DataLen;
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveInt(stream, result);
			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveInt(stream, gameNo);
			stream.Write(IPAddress.HostToNetworkOrder(itemGiveDetailSequences.Count));

			foreach(Int64 _itemGiveDetailSequences in itemGiveDetailSequences)
			{
				Serializer.SaveLong(stream, _itemGiveDetailSequences);
			}

			stream.Write(IPAddress.HostToNetworkOrder(itemIdList.Count));

			foreach(String _itemIdList in itemIdList)
			{
				Serializer.SaveString(stream, _itemIdList, "utf-8");
			}

			Serializer.SaveString(stream, errorKey, "utf-8");
			Serializer.SaveString(stream, errorMessage, "utf-8");
			Serializer.SaveInt(stream, successItemCount);
			Serializer.SaveInt(stream, restItemCount);
			Serializer.SaveString(stream, itemGiveMethod, "utf-8");
			Serializer.SaveString(stream, requestReasonCode, "utf-8");
			stream.Write(IPAddress.HostToNetworkOrder(requestKeyList.Count));

			foreach(String _requestKeyList in requestKeyList)
			{
				Serializer.SaveString(stream, _requestKeyList, "utf-8");
			}

			// The last list gets its own network-order count just like the others, and Load
			// expects it right after the final requestKeyList element.
			stream.Write(IPAddress.HostToNetworkOrder(itemGiveInfoList.Count));

			foreach(String _itemGiveInfoList in itemGiveInfoList)
			{
				Serializer.SaveString(stream, _itemGiveInfoList, "utf-8");
			}
		}
		
		/// <summary>
		/// Follows Save exactly. A wrong ID throws XDRException after only the 4-byte ID has been
		/// consumed.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
		    int TempLoadDatum;

		    if (bSubMessageFlag == false)
		    {
		        int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		
		        if (nMessageID != nMsgID)
		        {
		            throw new XDRException("ItemDeliveryResult2.Load() - Invalid message identifier");
		        }
		    }

			result = Serializer.LoadInt(stream);
			memberNo = Serializer.LoadLong(stream);
			gameNo = Serializer.LoadInt(stream);
			itemGiveDetailSequences.Clear();
			TempLoadDatum = IPAddress.NetworkToHostOrder(stream.ReadInt32()); // get length of .net array
		
			for(int index = 0; index < TempLoadDatum; ++index)
			{
				Int64 temp = Serializer.LoadLong(stream);
				itemGiveDetailSequences.Add(temp);
			}

			itemIdList.Clear();
			TempLoadDatum = IPAddress.NetworkToHostOrder(stream.ReadInt32()); // get length of .net array
		
			for(int index = 0; index < TempLoadDatum; ++index)
			{
				String temp = Serializer.LoadString(stream, "utf-8");
				itemIdList.Add(temp);
			}

			errorKey = Serializer.LoadString(stream, "utf-8");
			errorMessage = Serializer.LoadString(stream, "utf-8");
			successItemCount = Serializer.LoadInt(stream);
			restItemCount = Serializer.LoadInt(stream);
			itemGiveMethod = Serializer.LoadString(stream, "utf-8");
			requestReasonCode = Serializer.LoadString(stream, "utf-8");
			requestKeyList.Clear();
			TempLoadDatum = IPAddress.NetworkToHostOrder(stream.ReadInt32()); // get length of .net array
		
			for(int index = 0; index < TempLoadDatum; ++index)
			{
				String temp = Serializer.LoadString(stream, "utf-8");
				requestKeyList.Add(temp);
			}

			// Cleared before refilling for the same reason as the other lists, so that a reused
			// instance does not grow.
			itemGiveInfoList.Clear();
			TempLoadDatum = IPAddress.NetworkToHostOrder(stream.ReadInt32()); // get length of .net array
		
			for(int index = 0; index < TempLoadDatum; ++index)
			{
				String temp = Serializer.LoadString(stream, "utf-8");
				itemGiveInfoList.Add(temp);
			}

		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
    }

    /// <summary>
    /// Flat record for a single item give entry, with no lists. ItemGiveDetailResult nests a list
    /// of these.
    /// </summary>
    public sealed class ItemGiveDetailForRB : IMessage
    {
		public const int nMsgID = 0x04CEC0DA; 	// nMsgID = 80658650
				
		private bool bSubMessageFlag = false;

        public Int64 memberNo = new Int64();
        public Int32 gameNo = new Int32();
        public String itemId;
        public String itemName;
        public String itemStatusCode;
        public Int64 sentMemberNo = new Int64();
        public Int32 giveQuantity = new Int32();
        public Int32 restQuantity = new Int32();
        public String duplicateUseCode;
        public String validYmdt;
        public String modifiedYmdt;
        public String registeredYmdt;
        public Int64 itemGiveRequestSequence = new Int64();

        public override int GetID()
        {
            return nMsgID;
        }
		
        public override String GetName()
        {
            return "ItemGiveDetailForRB";
        }
		
		/// <summary>
		/// With no list prefixes, the length is the optional ID plus each long, int and string in
		/// field order.
		/// </summary>
		public override int GetLength()
		{
		    int DataLen = 0;
		
			if (bSubMessageFlag == false)
			{
				DataLen += Serializer.GetIntLength(nMsgID);
			}

			DataLen += Serializer.GetLongLength(memberNo);
			DataLen += Serializer.GetIntLength(gameNo);
			DataLen += Serializer.GetStringLength(itemId, "utf-8");
			DataLen += Serializer.GetStringLength(itemName, "utf-8");
			DataLen += Serializer.GetStringLength(itemStatusCode, "utf-8");
			DataLen += Serializer.GetLongLength(sentMemberNo);
			DataLen += Serializer.GetIntLength(giveQuantity);
			DataLen += Serializer.GetIntLength(restQuantity);
			DataLen += Serializer.GetStringLength(duplicateUseCode, "utf-8");
			DataLen += Serializer.GetStringLength(validYmdt, "utf-8");
			DataLen += Serializer.GetStringLength(modifiedYmdt, "utf-8");
			DataLen += Serializer.GetStringLength(registeredYmdt, "utf-8");
			DataLen += Serializer.GetLongLength(itemGiveRequestSequence);


		    return DataLen;
		}
		
		/// <summary>
		/// Writes the fields in declaration order. sentMemberNo sits between the status code and
		/// the two quantities, and Load relies on that position.
		/// </summary>
		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveLong(stream, memberNo);
			Serializer.SaveInt(stream, gameNo);
			Serializer.SaveString(stream, itemId, "utf-8");
			Serializer.SaveString(stream, itemName, "utf-8");
			Serializer.SaveString(stream, itemStatusCode, "utf-8");
			Serializer.SaveLong(stream, sentMemberNo);
			Serializer.SaveInt(stream, giveQuantity);
			Serializer.SaveInt(stream, restQuantity);
			Serializer.SaveString(stream, duplicateUseCode, "utf-8");
			Serializer.SaveString(stream, validYmdt, "utf-8");
			Serializer.SaveString(stream, modifiedYmdt, "utf-8");
			Serializer.SaveString(stream, registeredYmdt, "utf-8");
			Serializer.SaveLong(stream, itemGiveRequestSequence);
		}
		
		/// <summary>
		/// No count variable is needed because this record has no lists.
		/// </summary>
		public override void Load(BinaryReader stream)
		{
		    if (bSubMessageFlag == false)
		    {
		        int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		
		        if (nMessageID != nMsgID)
		        {
		            throw new XDRException("ItemGiveDetailForRB.Load() - Invalid message identifier");
		        }
		    }

			// Each assignment consumes exactly the bytes its Save counterpart wrote, so reordering
			// any line here without changing Save shifts every field after it.
			memberNo = Serializer.LoadLong(stream);
			gameNo = Serializer.LoadInt(stream);
			itemId = Serializer.LoadString(stream, "utf-8");
			itemName = Serializer.LoadString(stream, "utf-8");
			itemStatusCode = Serializer.LoadString(stream, "utf-8");
			sentMemberNo = Serializer.LoadLong(stream);
			giveQuantity = Serializer.LoadInt(stream);
			restQuantity = Serializer.LoadInt(stream);
			duplicateUseCode = Serializer.LoadString(stream, "utf-8");
			validYmdt = Serializer.LoadString(stream, "utf-8");
			modifiedYmdt = Serializer.LoadString(stream, "utf-8");
			registeredYmdt = Serializer.LoadString(stream, "utf-8");
			itemGiveRequestSequence = Serializer.LoadLong(stream);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
    }

    /// <summary>
    /// Result wrapper holding a status, error text and a list of ItemGiveDetailForRB records that
    /// are serialized as nested messages.
    /// </summary>
    public sealed class ItemGiveDetailResult : IMessage
    {
		public const int nMsgID = 0x02456D4A; 	// nMsgID = 38104394
				
		private bool bSubMessageFlag = false;

        public Int32 result = new Int32();
        /// <summary>
        /// Declared before the error strings but written after them. The wire order follows Save,
        /// not the order of declaration.
        /// </summary>
        public System.Collections.Generic.List<ItemGiveDetailForRB> itemGiveDetailForRBList = new System.Collections.Generic.List<ItemGiveDetailForRB>();
        public String errorKey;
        public String errorMessage;

        public override int GetID()
        {
            return nMsgID;
        }
		
        public override String GetName()
        {
            return "ItemGiveDetailResult";
        }
		
		public override int GetLength()
		{
		    int DataLen = 0;
		
			if (bSubMessageFlag == false)
			{
				DataLen += Serializer.GetIntLength(nMsgID);
			}

			// result, errorKey and errorMessage come before the list here, which matches the order
			// in Save and Load.
			DataLen += Serializer.GetIntLength(result);
			DataLen += Serializer.GetStringLength(errorKey, "utf-8");
			DataLen += Serializer.GetStringLength(errorMessage, "utf-8");
			DataLen += sizeof(Int32);	// Array Length;

			foreach(IMessage _itemGiveDetailForRBList in itemGiveDetailForRBList)
			{
				// Each entry's size comes from Serializer.GetMessageLength, which has to agree
				// with what SaveMessage writes for that entry.
				DataLen += Serializer.GetMessageLength(_itemGiveDetailForRBList);
			}


		    return DataLen;
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveInt(stream, result);
			Serializer.SaveString(stream, errorKey, "utf-8");
			Serializer.SaveString(stream, errorMessage, "utf-8");
			// The record count goes ahead of the records so Load knows how many nested messages to
			// construct.
			stream.Write(IPAddress.HostToNetworkOrder(itemGiveDetailForRBList.Count));

			foreach(IMessage _itemGiveDetailForRBList in itemGiveDetailForRBList)
			{
				// Each record is written through Serializer.SaveMessage rather than its own Save,
				// so any framing that helper adds applies to every entry.
				Serializer.SaveMessage(stream, _itemGiveDetailForRBList);
			}
		}
		
		public override void Load(BinaryReader stream)
		{
		    int TempLoadDatum;

		    if (bSubMessageFlag == false)
		    {
		        int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		
		        if (nMessageID != nMsgID)
		        {
		            throw new XDRException("ItemGiveDetailResult.Load() - Invalid message identifier");
		        }
		    }

			result = Serializer.LoadInt(stream);
			errorKey = Serializer.LoadString(stream, "utf-8");
			errorMessage = Serializer.LoadString(stream, "utf-8");
			itemGiveDetailForRBList.Clear();
			// A zero or negative count leaves the list empty after the Clear above.
			TempLoadDatum = IPAddress.NetworkToHostOrder(stream.ReadInt32()); // get length of .net array
		
			for(int index = 0; index < TempLoadDatum; ++index)
			{

				// A new record is made for each entry because LoadMessage fills the object it is
				// given. Reusing one instance would make every slot in the list point to the same
				// record.
				ItemGiveDetailForRB temp = new ItemGiveDetailForRB();
				Serializer.LoadMessage(stream, temp);
				itemGiveDetailForRBList.Add(temp);
			}

		}

		public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
    }

    /// <summary>
    /// Response that pairs an AnsHeader with an ItemDeliveryResult, both nested through the
    /// Serializer message helpers.
    /// </summary>
    public sealed class AnsDeliverItem : IMessage
    {
		public const int nMsgID = 0x0EC30D5A; 	// nMsgID = 247663962
				
		private bool bSubMessageFlag = false;

        /// <summary>
        /// Both parts are created when the message is constructed because Load fills these existing
        /// instances rather than creating new ones.
        /// </summary>
        public AnsHeader header = new AnsHeader();
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public override int GetID()
        {
            return nMsgID;
        }
		
        public override String GetName()
        {
            return "AnsDeliverItem";
        }
		
		public override int GetLength()
		{
		    int DataLen = 0;
		
			if (bSubMessageFlag == false)
			{
				DataLen += Serializer.GetIntLength(nMsgID);
			}

			// The length is the optional ID plus whatever Serializer reports for each nested
			// message, including any framing it adds.
			DataLen += Serializer.GetMessageLength(header);
			DataLen += Serializer.GetMessageLength(itemDeliveryResult);


		    return DataLen;
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			// The header goes first and Load reads it first, so these two calls must stay in this
			// order.
			Serializer.SaveMessage(stream, header);
			Serializer.SaveMessage(stream, itemDeliveryResult);
		}
		
		public override void Load(BinaryReader stream)
		{
		    if (bSubMessageFlag == false)
		    {
		        int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		
		        if (nMessageID != nMsgID)
		        {
		            throw new XDRException("AnsDeliverItem.Load() - Invalid message identifier");
		        }
		    }

			// Fills the existing header and then the existing result in place, in the same order
			// Save wrote them.
			Serializer.LoadMessage(stream, header);
			Serializer.LoadMessage(stream, itemDeliveryResult);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
    }

    /// <summary>
    /// Same shape as AnsDeliverItem but carries ItemDeliveryResult2, so the body also ends with
    /// itemGiveInfoList.
    /// </summary>
    public sealed class AnsDeliverItem2 : IMessage
    {
		public const int nMsgID = 0x0683D31A; 	// nMsgID = 109302554
				
		private bool bSubMessageFlag = false;

        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// The field type sets the body layout. Reading this message into a plain
        /// ItemDeliveryResult would leave the trailing list unread.
        /// </summary>
        public ItemDeliveryResult2 itemDeliveryResult = new ItemDeliveryResult2();

        public override int GetID()
        {
            return nMsgID;
        }
		
        public override String GetName()
        {
            return "AnsDeliverItem2";
        }
		
		public override int GetLength()
		{
		    int DataLen = 0;
		
			if (bSubMessageFlag == false)
			{
				DataLen += Serializer.GetIntLength(nMsgID);
			}

			// Matches the two SaveMessage calls in Save. GetMessageLength on ItemDeliveryResult2
			// includes its extra list.
			DataLen += Serializer.GetMessageLength(header);
			DataLen += Serializer.GetMessageLength(itemDeliveryResult);


		    return DataLen;
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			Serializer.SaveMessage(stream, header);
			Serializer.SaveMessage(stream, itemDeliveryResult);
		}
		
		public override void Load(BinaryReader stream)
		{
		    if (bSubMessageFlag == false)
		    {
		        int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		
		        if (nMessageID != nMsgID)
		        {
		            throw new XDRException("AnsDeliverItem2.Load() - Invalid message identifier");
		        }
		    }

			// Load order matches Save: header first, then the extended result.
			Serializer.LoadMessage(stream, header);
			Serializer.LoadMessage(stream, itemDeliveryResult);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
    }

    /// <summary>
    /// Same body as AnsDeliverItem, a header followed by an ItemDeliveryResult. Only the ID and
    /// name differ, so the leading ID is all that tells a reader which of the two arrived.
    /// </summary>
    public sealed class AnsDeliverItems : IMessage
    {
		public const int nMsgID = 0x04AE9DFA; 	// nMsgID = 78552570
				
		private bool bSubMessageFlag = false;

        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Carries the plain ItemDeliveryResult, not the extended one.
        /// </summary>
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public override int GetID()
        {
            return nMsgID;
        }
		
        public override String GetName()
        {
            return "AnsDeliverItems";
        }
		
		public override int GetLength()
		{
		    int DataLen = 0;
		
			if (bSubMessageFlag == false)
			{
				DataLen += Serializer.GetIntLength(nMsgID);
			}

			// Worked case: as a top-level message the total is the ID length plus the header
			// length plus the result length. As a sub-message the ID term drops out.
			DataLen += Serializer.GetMessageLength(header);
			DataLen += Serializer.GetMessageLength(itemDeliveryResult);


		    return DataLen;
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			// Written in the same header-then-result order as the other Ans messages, so their
			// bodies can be read the same way.
			Serializer.SaveMessage(stream, header);
			Serializer.SaveMessage(stream, itemDeliveryResult);
		}
		
		public override void Load(BinaryReader stream)
		{
		    if (bSubMessageFlag == false)
		    {
		        int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		
		        if (nMessageID != nMsgID)
		        {
		            throw new XDRException("AnsDeliverItems.Load() - Invalid message identifier");
		        }
		    }

			// A mismatched ID throws before the header is touched, so the existing header and
			// result keep their old values.
			Serializer.LoadMessage(stream, header);
			Serializer.LoadMessage(stream, itemDeliveryResult);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
    }

    /// <summary>
    /// Like AnsDeliverItems, this carries ItemDeliveryResult rather than ItemDeliveryResult2, so on
    /// the wire the two differ only in their ID.
    /// </summary>
    public sealed class AnsDeliverItems2 : IMessage
    {
		public const int nMsgID = 0x074A19FA; 	// nMsgID = 122296826
				
		private bool bSubMessageFlag = false;

        public AnsHeader header = new AnsHeader();
        /// <summary>
        /// Typed as ItemDeliveryResult, so the body has no itemGiveInfoList and its length matches
        /// that of AnsDeliverItems.
        /// </summary>
        public ItemDeliveryResult itemDeliveryResult = new ItemDeliveryResult();

        public override int GetID()
        {
            return nMsgID;
        }
		
        public override String GetName()
        {
            return "AnsDeliverItems2";
        }
		
		public override int GetLength()
		{
		    int DataLen = 0;
		
			if (bSubMessageFlag == false)
			{
				DataLen += Serializer.GetIntLength(nMsgID);
			}

			// The same two-part sum as the other Ans messages, with the ID term included only when
			// the sub-message flag is false.
			DataLen += Serializer.GetMessageLength(header);
			DataLen += Serializer.GetMessageLength(itemDeliveryResult);


		    return DataLen;
		}
		
		public override void Save(BinaryWriter stream)
		{
			if (bSubMessageFlag == false)
			{
				stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
			}

			// The header and then the result, the order that Load below reads them back in.
			Serializer.SaveMessage(stream, header);
			Serializer.SaveMessage(stream, itemDeliveryResult);
		}
		
		public override void Load(BinaryReader stream)
		{
		    if (bSubMessageFlag == false)
		    {
		        int nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		
		        if (nMessageID != nMsgID)
		        {
		            throw new XDRException("AnsDeliverItems2.Load() - Invalid message identifier");
		        }
		    }

			// Both nested messages are loaded into the instances made when this message was
			// constructed, in the order Save wrote them.
			Serializer.LoadMessage(stream, header);
			Serializer.LoadMessage(stream, itemDeliveryResult);
		}
		
		public override void SetSubMessageFlag(bool bSubMessageFlag) { this.bSubMessageFlag = bSubMessageFlag; }
		public override bool GetSubMessageFlag() { return bSubMessageFlag; }
    }

    #endregion
}
