/*
 * Defines ranking request messages that turn their public fields into a flat byte sequence and
 * back through the shared XDR serializer. Each class follows one pattern: GetLength adds up the
 * encoded size, Save writes the optional message identifier and then each field in a fixed order,
 * and Load reads that same order back after checking the identifier. Save, Load and GetLength must
 * list the fields in exactly the same order, because nothing on the wire names a field. A
 * per-instance sub-message flag, set through SetSubMessageFlag, drops the leading identifier from
 * all three methods, so the encoding then starts at the header. The nested header and ranking keys
 * are handled as whole messages through SaveMessage, LoadMessage and GetMessageLength.
 */
namespace RENRELIA.nomad_1_3
{
using System;
using System.IO;

/// <summary>
/// Request with a requester member number, a member number, a game number and a list of ranking
/// keys. The list is encoded as a four-byte big-endian count followed by each key's own encoding.
/// </summary>
public sealed class ReqGetRankingListByMember : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Save writes this value first, unless the sub-message flag is set. Load rejects any stream
    /// whose first integer differs from it.
    /// </summary>
    public const int nMsgID = 68300842;
    /// <summary>
    /// Created up front because Load hands this existing instance to LoadMessage instead of making
    /// a new one. Replacing it with null would break Save, Load and GetLength.
    /// </summary>
    public ReqHeader header =  new ReqHeader();
    public System.Int64 requesterMemberNo;

    public System.Int64 memberNo;

    public System.Int32 gameNo;

    /// <summary>
    /// Load clears this list before refilling it, so reusing one instance for several loads does
    /// not pile up keys from earlier reads.
    /// </summary>
    public System.Collections.Generic.List<RankingKey> rankingKeyList =  new System.Collections.Generic.List<RankingKey>();

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetRankingListByMember()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    /// <summary>
    /// The returned name is not written to the stream. Only the numeric identifier goes on the
    /// wire.
    /// </summary>
    public override string GetName() { return "ReqGetRankingListByMember"; }

    /// <summary>
    /// Must count exactly the bytes Save writes. Any field added to Save or Load needs a matching
    /// term here, or callers that size buffers from this value will be off.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        // With the flag set, Save leaves out the identifier, so its size is left out here too.
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        // Matches the list count that Save writes with BinaryWriter.Write(int), which always takes
        // four bytes, even when the list is empty.
        nResult += 4; // List<T> header
        // Each key adds its own encoded length. With three keys the result is the fixed part, plus
        // 4, plus the three key lengths.
        foreach (RENRELIA.XDR.IMessage i in rankingKeyList)
            nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(i);

        return nResult; 
    }

    /// <summary>
    /// Writes the fields in the order that Load expects. Reordering any line here without the same
    /// change in Load makes decoding misread every field after it.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        // HostToNetworkOrder turns the identifier big-endian before writing, so the byte order
        // does not depend on the machine.
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        // List<T> header
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(rankingKeyList.Count));
        // The count written just above is the list's current Count, made big-endian. The keys then
        // follow one after another in list order, and Load gets them back in that order.
        foreach (RENRELIA.XDR.IMessage i in rankingKeyList)
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, i);
    }

    /// <summary>
    /// Fills this instance from the stream. Nested objects are loaded into the existing header and
    /// key instances, while the list is rebuilt with new keys.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            // Reading the identifier moves the stream forward four bytes, whether or not it
            // matches.
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // On a mismatch the method throws before touching any field, so the instance keeps its
            // earlier values.
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetRankingListByMember.Load() - Invalid message identifier");
        }
        // Same order as Save: header, requester member number, member number, game number, then
        // the list.
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        // List<T> header
        rankingKeyList.Clear();
        // The count is read big-endian. If it is zero or negative, the loop never runs and the
        // list stays empty.
        System.Int32 nrankingKeyListLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        for (int i = 0; i < nrankingKeyListLength; i++)
        {
            // Each entry gets a fresh RankingKey, so the list items never share one object.
            RankingKey obj = new RankingKey();
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, obj);
            rankingKeyList.Add(obj);
        }
    }

    /// <summary>
    /// Writer and reader must use the same setting. If only the writer sets it, Load reads the
    /// header's first four bytes as an identifier and most likely throws. If only the reader sets
    /// it, the identifier bytes are taken as the start of the header and every later field is
    /// misread.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    /// <summary>
    /// Returns the value last set by SetSubMessageFlag. The constructor starts it at false.
    /// </summary>
    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

/// <summary>
/// The byte layout matches ReqGetRankingListByMember field for field. Only the identifier tells the
/// two apart, so Load on either class rejects the other's bytes.
/// </summary>
public sealed class ReqGetRankingListByMember2 : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Load checks this against the first integer unless the sub-message flag is set.
    /// </summary>
    public const int nMsgID = 70158026;
    /// <summary>
    /// Must stay non-null, since Load fills this instance in place.
    /// </summary>
    public ReqHeader header =  new ReqHeader();
    public System.Int64 requesterMemberNo;

    public System.Int64 memberNo;

    public System.Int32 gameNo;

    /// <summary>
    /// Cleared and rebuilt by Load. Encoded as a count followed by the keys.
    /// </summary>
    public System.Collections.Generic.List<RankingKey> rankingKeyList =  new System.Collections.Generic.List<RankingKey>();

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetRankingListByMember2()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    public override string GetName() { return "ReqGetRankingListByMember2"; }

    /// <summary>
    /// Same terms as the first class: identifier if not a sub-message, header, two longs, one int,
    /// four bytes for the count, then each key.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        // Four bytes for the count that Save writes with BinaryWriter.Write(int).
        nResult += 4; // List<T> header
        foreach (RENRELIA.XDR.IMessage i in rankingKeyList)
            nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(i);

        return nResult; 
    }

    /// <summary>
    /// The write order must stay identical to Load's read order below.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        // The identifier is made big-endian and written only when this is not a sub-message.
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        // List<T> header
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(rankingKeyList.Count));
        // Keys are written in list order after the big-endian count.
        foreach (RENRELIA.XDR.IMessage i in rankingKeyList)
            RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, i);
    }

    /// <summary>
    /// Checks the identifier, then reads the fields in Save's order.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // Throws XDRException before any field is changed.
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetRankingListByMember2.Load() - Invalid message identifier");
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        // List<T> header
        rankingKeyList.Clear();
        // A zero or negative count leaves the list empty.
        System.Int32 nrankingKeyListLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        for (int i = 0; i < nrankingKeyListLength; i++)
        {
            // A new key object for each entry read.
            RankingKey obj = new RankingKey();
            RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, obj);
            rankingKeyList.Add(obj);
        }
    }

    /// <summary>
    /// Must match on the writing and the reading side, or the reads misalign.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

/// <summary>
/// Like ReqGetRankingListByMember, but it carries one ranking key instead of a list, so no count
/// prefix is written.
/// </summary>
public sealed class ReqGetRankingItemByMember : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Load compares the first integer against this value unless the flag is set.
    /// </summary>
    public const int nMsgID = 157868426;
    public ReqHeader header =  new ReqHeader();
    public System.Int64 requesterMemberNo;

    public System.Int64 memberNo;

    public System.Int32 gameNo;

    /// <summary>
    /// A single nested key, created up front because Load fills it in place and Save and GetLength
    /// use it directly.
    /// </summary>
    public RankingKey rankingKey =  new RankingKey();

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetRankingItemByMember()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    public override string GetName() { return "ReqGetRankingItemByMember"; }

    /// <summary>
    /// Adds the identifier if present, the header, two longs, one int and the key's own length.
    /// Nothing is added for a count, because only one key is sent.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        // Only the key's message length is added here. The four-byte count term from the list
        // classes does not apply.
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);

        return nResult; 
    }

    /// <summary>
    /// Writes the identifier if present, then header, requester member number, member number, game
    /// number and key, in that order.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        // The key is written last, so it is also the last thing Load reads.
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
    }

    /// <summary>
    /// Reads back in Save's order after the identifier check.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // A mismatched identifier throws, and no field has been loaded yet.
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetRankingItemByMember.Load() - Invalid message identifier");
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        // Loads into the existing key instance rather than a new one.
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
    }

    /// <summary>
    /// Both ends must agree on this setting for the bytes to line up.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

/// <summary>
/// Carries no member number besides the requester. After the game number come a ranking key and two
/// integers, offset and count.
/// </summary>
public sealed class ReqGetRankingListByRankingKey : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Checked against the first integer in Load unless the sub-message flag is set.
    /// </summary>
    public const int nMsgID = 174953162;
    public ReqHeader header =  new ReqHeader();
    public System.Int64 requesterMemberNo;

    public System.Int32 gameNo;

    public RankingKey rankingKey =  new RankingKey();

    /// <summary>
    /// Passed along as read or set. These methods do no range check on it, so any int, negative
    /// ones too, is written as-is.
    /// </summary>
    public System.Int32 offset;

    /// <summary>
    /// Like offset, only carried through. Nothing here limits its value.
    /// </summary>
    public System.Int32 count;

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetRankingListByRankingKey()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    public override string GetName() { return "ReqGetRankingListByRankingKey"; }

    /// <summary>
    /// Identifier if present, header, one long, game number, key length, then two ints for offset
    /// and count.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(offset);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(count);

        return nResult; 
    }

    /// <summary>
    /// The order is requester member number, game number, key, offset, count. Load relies on that
    /// exact order.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    /// <summary>
    /// Throws XDRException on a wrong identifier, then reads fields in Save's order.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetRankingListByRankingKey.Load() - Invalid message identifier");
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        // The key is loaded in place before offset and count, matching its place in Save.
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
        offset = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        count = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
    }

    /// <summary>
    /// Leaves out the identifier in GetLength, Save and Load when true.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

/// <summary>
/// Same as ReqGetRankingListByRankingKey, plus a boolean written between the key and offset. Its
/// identifier is what keeps the two layouts apart.
/// </summary>
public sealed class ReqGetRankingListByRankingKey2 : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Load rejects any other leading integer unless the flag is set.
    /// </summary>
    public const int nMsgID = 195566842;
    public ReqHeader header =  new ReqHeader();
    public System.Int64 requesterMemberNo;

    public System.Int32 gameNo;

    public RankingKey rankingKey =  new RankingKey();

    /// <summary>
    /// Sits between the key and offset on the wire. Moving its Save or Load call shifts how offset
    /// and count are read.
    /// </summary>
    public System.Boolean past;

    public System.Int32 offset;

    public System.Int32 count;

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetRankingListByRankingKey2()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    public override string GetName() { return "ReqGetRankingListByRankingKey2"; }

    /// <summary>
    /// Same as the version without the flag, plus GetBooleanLength for past.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
        // The boolean's size comes from the serializer, so it follows however SaveBoolean encodes
        // it.
        nResult += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(past);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(offset);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(count);

        return nResult; 
    }

    /// <summary>
    /// Writes past right after the key and before offset and count.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
        RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, past);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    /// <summary>
    /// Reads past at the same place Save writes it.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetRankingListByRankingKey2.Load() - Invalid message identifier");
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
        // Must stay between the key and offset, mirroring Save.
        past = RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
        offset = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        count = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
    }

    /// <summary>
    /// Both ends must use the same setting.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

/// <summary>
/// Uses one member number where the other key-based requests have a requester member number.
/// Otherwise the layout matches ReqGetRankingListByRankingKey, so only the identifier separates
/// them.
/// </summary>
public sealed class ReqGetFriendRankingListByRankingKey : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Compared with the first integer in Load unless the sub-message flag is set.
    /// </summary>
    public const int nMsgID = 186888746;
    public ReqHeader header =  new ReqHeader();
    /// <summary>
    /// The only long field in this message. It is written right after the header.
    /// </summary>
    public System.Int64 memberNo;

    public System.Int32 gameNo;

    public RankingKey rankingKey =  new RankingKey();

    /// <summary>
    /// Carried through without a range check.
    /// </summary>
    public System.Int32 offset;

    public System.Int32 count;

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetFriendRankingListByRankingKey()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    public override string GetName() { return "ReqGetFriendRankingListByRankingKey"; }

    /// <summary>
    /// Identifier if present, header, one long, one int, key length, then two ints.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(offset);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(count);

        return nResult; 
    }

    /// <summary>
    /// Order: member number, game number, key, offset, count.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    /// <summary>
    /// Checks the identifier first, then reads in Save's order.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // Throws before any field is assigned.
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetFriendRankingListByRankingKey.Load() - Invalid message identifier");
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        // Fills the existing key in place.
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
        offset = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        count = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
    }

    /// <summary>
    /// Must match between writer and reader.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

/// <summary>
/// The friend request with a past flag after the key. Its layout matches
/// ReqGetRankingListByRankingKey2 except that the long field is a member number.
/// </summary>
public sealed class ReqGetFriendRankingListByRankingKey2 : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Load throws XDRException if the leading integer differs, unless the flag is set.
    /// </summary>
    public const int nMsgID = 39849754;
    public ReqHeader header =  new ReqHeader();
    public System.Int64 memberNo;

    public System.Int32 gameNo;

    public RankingKey rankingKey =  new RankingKey();

    /// <summary>
    /// Written between the key and offset, as in the other request versions that carry past.
    /// </summary>
    public System.Boolean past;

    public System.Int32 offset;

    public System.Int32 count;

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetFriendRankingListByRankingKey2()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    public override string GetName() { return "ReqGetFriendRankingListByRankingKey2"; }

    /// <summary>
    /// Adds the boolean's serializer-reported length to the same terms as the version without past.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
        nResult += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(past);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(offset);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(count);

        return nResult; 
    }

    /// <summary>
    /// The order must match Load: member number, game number, key, past, offset, count.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
        RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, past);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    /// <summary>
    /// Reads the fields back in Save's order after the identifier check.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetFriendRankingListByRankingKey2.Load() - Invalid message identifier");
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
        // Read after the key and before offset, mirroring Save.
        past = RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
        offset = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        count = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
    }

    /// <summary>
    /// Both ends must agree on it, or the reads misalign.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

/// <summary>
/// Asks about a member within a ranking key, with two integers, up and down, after the key. It
/// carries both a requester member number and a member number.
/// </summary>
public sealed class ReqGetRankingListNearMember : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Checked against the stream's first integer in Load unless the sub-message flag is set.
    /// </summary>
    public const int nMsgID = 171197306;
    public ReqHeader header =  new ReqHeader();
    public System.Int64 requesterMemberNo;

    public System.Int64 memberNo;

    public System.Int32 gameNo;

    public RankingKey rankingKey =  new RankingKey();

    /// <summary>
    /// Only carried. These methods place no bounds on it, so negative values go out unchanged.
    /// </summary>
    public System.Int32 up;

    /// <summary>
    /// Written right after up. Swapping the two calls in Save or Load would swap their values on
    /// the other end.
    /// </summary>
    public System.Int32 down;

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetRankingListNearMember()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    public override string GetName() { return "ReqGetRankingListNearMember"; }

    /// <summary>
    /// Identifier if present, header, two longs, game number, key length, then up and down.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(up);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(down);

        return nResult; 
    }

    /// <summary>
    /// Order: requester member number, member number, game number, key, up, down.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, up);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, down);
    }

    /// <summary>
    /// Verifies the identifier, then reads in Save's order.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            // Throws before any field is changed.
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetRankingListNearMember.Load() - Invalid message identifier");
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        // Fills the existing key instance in place.
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
        up = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        down = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
    }

    /// <summary>
    /// Must be set the same way on both ends.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

/// <summary>
/// Same as ReqGetRankingListNearMember with a past boolean between the key and up. Only the
/// identifier separates the two layouts.
/// </summary>
public sealed class ReqGetRankingListNearMember2 : RENRELIA.XDR.IMessage
{
    /// <summary>
    /// Load rejects any other leading integer unless the sub-message flag is set.
    /// </summary>
    public const int nMsgID = 4389770;
    public ReqHeader header =  new ReqHeader();
    public System.Int64 requesterMemberNo;

    public System.Int64 memberNo;

    public System.Int32 gameNo;

    public RankingKey rankingKey =  new RankingKey();

    /// <summary>
    /// Sits between the key and up on the wire. Its position must match in Save, Load and
    /// GetLength.
    /// </summary>
    public System.Boolean past;

    public System.Int32 up;

    public System.Int32 down;

// Instance variables
    private bool bSubMessageFlag;

// Constructor
    public ReqGetRankingListNearMember2()
    {
    // Initialize member data
        bSubMessageFlag = false;
    }

// Methods
    public override int GetID() { return nMsgID; }

    public override string GetName() { return "ReqGetRankingListNearMember2"; }

    /// <summary>
    /// The terms of the version without past, plus GetBooleanLength for the flag.
    /// </summary>
    public override int GetLength()
    {
        System.Int32 nResult = 0;
        if (!bSubMessageFlag)
            nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
        nResult += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
        nResult += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(past);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(up);
        nResult += RENRELIA.XDR.Translator.Serializer.GetIntLength(down);

        return nResult; 
    }

    /// <summary>
    /// Writes past right after the key, then up and down.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
        RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, past);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, up);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, down);
    }

    /// <summary>
    /// Reads past at the same place Save writes it, then up and down.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            System.Int32 nID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (nID != nMsgID)
                throw new RENRELIA.XDR.XDRException("ReqGetRankingListNearMember2.Load() - Invalid message identifier");
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        requesterMemberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        memberNo = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        gameNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
        // Kept between the key and up, mirroring Save.
        past = RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
        up = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        down = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
    }

    /// <summary>
    /// Leaves out the leading identifier in all three methods when true. Both ends must agree.
    /// </summary>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return bSubMessageFlag;
    }
}

}
