/*
 * Defines a set of binary messages that turn their public fields into a byte stream and back
 * through the shared Serializer helpers. Each message has a fixed numeric ID. In every class,
 * GetLength predicts the byte count, Save writes the fields in a fixed order, and Load reads them
 * back in that same order, so the three must be changed together. Unless the sub-message flag is
 * set, a message starts with its own ID as a 4-byte int, which Load checks before reading anything
 * else. Lists and maps go out as a 4-byte count followed by their entries, and larger answers nest
 * smaller messages, such as GameInfo inside GameClient.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;


namespace RENRELIA
{
  namespace nomad_1_3
  {
/// <summary>
/// Answer holding an AnsHeader followed by a counted list of Profile messages, laid out as
/// [ID?][header][count][profile...].
/// </summary>
public sealed class AnsGetGameUserList : IMessage
{
    /// <summary>
    /// Written first on the wire and compared on Load; a stream carrying any other value fails Load
    /// with XDRException.
    /// </summary>
    public const int nMsgID = 215195066;

    /// <summary>
    /// When true, GetLength, Save and Load all skip the leading ID so the message can sit inside
    /// another one; writer and reader must agree on it or every later field is read 4 bytes off.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>
    /// Created up front so the header is not null by default, and Load fills this same instance
    /// rather than replacing it.
    /// </summary>
    public AnsHeader header = new AnsHeader();
    public List<Profile> profileList = new List<Profile>();

    public AnsGetGameUserList()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "AnsGetGameUserList";
    }

    /// <summary>
    /// Sums the same pieces Save writes; for example a top-level answer with two profiles is the ID
    /// length plus the header length plus 4 for the count plus both profile lengths, and an empty
    /// list still costs the 4 count bytes.
    /// </summary>
    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        total += Serializer.GetMessageLength(header);
        // This 4 matches the raw Int32 count that Save writes with stream.Write rather than
        // through Serializer.
        total += 4;
        foreach (IMessage entry in profileList)
            total += Serializer.GetMessageLength(entry);

        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveMessage(stream, header);
        // The count goes first so Load knows how many Profile entries follow; BinaryWriter writes
        // little-endian, so after HostToNetworkOrder the bytes land big-endian on little-endian
        // hosts.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(profileList.Count));
        foreach (IMessage entry in profileList)
            Serializer.SaveMessage(stream, entry);
    }

    public override void Load(BinaryReader stream)
    {
        // A mismatched ID stops the read with XDRException before any field is touched, so a
        // message of the wrong type leaves this object unchanged.
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("AnsGetGameUserList.Load() - Invalid message identifier");
        }

        Serializer.LoadMessage(stream, header);
        // A zero or negative count reads no entries; if fewer than 4 bytes remain, ReadInt32
        // throws EndOfStreamException.
        int profileListLen = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        // Clearing first means a reused instance holds only what this read produced; if a later
        // entry fails, the list keeps the entries read before the failure.
        profileList.Clear();
        for (int i = 0; i < profileListLen; i++)
        {
            // A fresh Profile per entry keeps the list items independent of one another.
            Profile entry = new Profile();
            Serializer.LoadMessage(stream, entry);
            profileList.Add(entry);
        }
    }

    /// <summary>
    /// Set this before calling GetLength, Save or Load, since each of them checks the flag as it
    /// runs.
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
/// Record of one game number plus three UTF-8 strings, laid out as
/// [ID?][gameNo][firstLoginTime][lastLoginTime][reserved]; it appears as a map value inside
/// AnsGetPlayedGameLog.
/// </summary>
public sealed class PlayedGameLog : IMessage
{
    public const int nMsgID = 240473434;

    private bool bSubMessageFlag;

    public int gameNo;
    public string firstLoginTime;
    public string lastLoginTime;
    public string reserved;

    public PlayedGameLog()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "PlayedGameLog";
    }

    /// <summary>
    /// Each string term passes the same utf-8 encoding name that Save and Load use, so a change of
    /// encoding must be made in all three methods at once.
    /// </summary>
    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        total += Serializer.GetIntLength(gameNo);
        total += Serializer.GetStringLength(firstLoginTime, "utf-8");
        total += Serializer.GetStringLength(lastLoginTime, "utf-8");
        total += Serializer.GetStringLength(reserved, "utf-8");
        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveInt(stream, gameNo);
        Serializer.SaveString(stream, firstLoginTime, "utf-8");
        Serializer.SaveString(stream, lastLoginTime, "utf-8");
        Serializer.SaveString(stream, reserved, "utf-8");
    }

    /// <summary>
    /// Fields are read strictly in Save's order; swapping two reads in one method but not the other
    /// shifts every value that follows.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("PlayedGameLog.Load() - Invalid message identifier");
        }

        gameNo = Serializer.LoadInt(stream);
        firstLoginTime = Serializer.LoadString(stream, "utf-8");
        lastLoginTime = Serializer.LoadString(stream, "utf-8");
        reserved = Serializer.LoadString(stream, "utf-8");
    }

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
/// Answer carrying an AnsHeader, a counted list of game numbers and a counted map from int key to
/// PlayedGameLog, laid out as [ID?][header][listCount][ints...][mapCount][key, log...].
/// </summary>
public sealed class AnsGetPlayedGameLog : IMessage
{
    public const int nMsgID = 13131866;

    private bool bSubMessageFlag;

    public AnsHeader header = new AnsHeader();
    /// <summary>
    /// Kept apart from gameLogMap; nothing in this class checks that the two hold the same game
    /// numbers.
    /// </summary>
    public List<int> gameNoList = new List<int>();
    /// <summary>
    /// Each key is written on its own before its value, separate from that value's gameNo field,
    /// and Load does not compare the two.
    /// </summary>
    public Dictionary<int,PlayedGameLog> gameLogMap = new Dictionary<int,PlayedGameLog>();

    public AnsGetPlayedGameLog()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "AnsGetPlayedGameLog";
    }

    /// <summary>
    /// For example three game numbers and two map entries give the ID length, the header length, 4
    /// plus three int lengths, then 4 plus two pairs of key length and PlayedGameLog length.
    /// </summary>
    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        total += Serializer.GetMessageLength(header);
        // The two added 4s match the two raw Int32 counts Save writes, one before the list and one
        // before the map.
        total += 4;
        foreach (int entry in gameNoList)
            total += Serializer.GetIntLength(entry);
        total += 4;
        foreach (KeyValuePair<int, PlayedGameLog> entry in gameLogMap)
        {
            total += Serializer.GetIntLength(entry.Key);
            total += Serializer.GetMessageLength(entry.Value);
        }

        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveMessage(stream, header);
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameNoList.Count));
        foreach (int entry in gameNoList)
            Serializer.SaveInt(stream, entry);
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameLogMap.Count));
        // Entries go out in Dictionary enumeration order, which is not sorted by key; Load
        // rebuilds the map by key and does not depend on that order.
        foreach (KeyValuePair<int, PlayedGameLog> entry in gameLogMap)
        {
            Serializer.SaveInt(stream, entry.Key);
            Serializer.SaveMessage(stream, entry.Value);
        }
    }

    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("AnsGetPlayedGameLog.Load() - Invalid message identifier");
        }

        Serializer.LoadMessage(stream, header);
        int gameNoListLen = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        gameNoList.Clear();
        for (int i = 0; i < gameNoListLen; i++)
        {
            int entry = Serializer.LoadInt(stream);
            gameNoList.Add(entry);
        }
        // The map count is read only after every list entry, in the same order Save wrote them.
        int gameLogMapLen = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        gameLogMap.Clear();
        for (int i = 0; i < gameLogMapLen; i++)
        {
            int gameLogMapKey = Serializer.LoadInt(stream);
            PlayedGameLog gameLogMapValue = new PlayedGameLog();
          Serializer.LoadMessage(stream, gameLogMapValue);
          // Dictionary.Add throws ArgumentException on a repeated key, so a stream with duplicate
          // keys aborts the load and leaves the entries read so far in place.
          gameLogMap.Add(gameLogMapKey, gameLogMapValue);
        }
    }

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
/// One named bucket value for a member, laid out as [ID?][memberNo][bucketName][value][resultCode];
/// each entry carries its own resultCode, apart from any answer header.
/// </summary>
public sealed class GameBucketInfo : IMessage
{
    public const int nMsgID = 202589178;

    private bool bSubMessageFlag;

    public long memberNo;
    public string bucketName;
    public string value;
    public int resultCode;

    public GameBucketInfo()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "GameBucketInfo";
    }

    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        // memberNo is a long, so its length comes from GetLongLength, and Save and Load use the
        // matching long calls.
        total += Serializer.GetLongLength(memberNo);
        total += Serializer.GetStringLength(bucketName, "utf-8");
        total += Serializer.GetStringLength(value, "utf-8");
        total += Serializer.GetIntLength(resultCode);
        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveLong(stream, memberNo);
        Serializer.SaveString(stream, bucketName, "utf-8");
        Serializer.SaveString(stream, value, "utf-8");
        Serializer.SaveInt(stream, resultCode);
    }

    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("GameBucketInfo.Load() - Invalid message identifier");
        }

        memberNo = Serializer.LoadLong(stream);
        bucketName = Serializer.LoadString(stream, "utf-8");
        value = Serializer.LoadString(stream, "utf-8");
        resultCode = Serializer.LoadInt(stream);
    }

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
/// Answer holding an AnsHeader, a game number and a counted list of GameBucketInfo, laid out as
/// [ID?][header][gameNo][count][bucket...].
/// </summary>
public sealed class AnsGetGameBucketList : IMessage
{
    public const int nMsgID = 159820714;

    private bool bSubMessageFlag;

    public AnsHeader header = new AnsHeader();
    public int gameNo;
    public List<GameBucketInfo> gameBucketList = new List<GameBucketInfo>();

    public AnsGetGameBucketList()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "AnsGetGameBucketList";
    }

    /// <summary>
    /// For example one game number and an empty bucket list give the ID length, the header length,
    /// one int length and the 4 count bytes.
    /// </summary>
    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        total += Serializer.GetMessageLength(header);
        total += Serializer.GetIntLength(gameNo);
        total += 4;
        foreach (IMessage entry in gameBucketList)
            total += Serializer.GetMessageLength(entry);

        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveMessage(stream, header);
        Serializer.SaveInt(stream, gameNo);
        // gameNo is written before the count, so Load reads it before the count as well.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameBucketList.Count));
        foreach (IMessage entry in gameBucketList)
            Serializer.SaveMessage(stream, entry);
    }

    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("AnsGetGameBucketList.Load() - Invalid message identifier");
        }

        Serializer.LoadMessage(stream, header);
        gameNo = Serializer.LoadInt(stream);
        int gameBucketListLen = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        gameBucketList.Clear();
        for (int i = 0; i < gameBucketListLen; i++)
        {
            GameBucketInfo entry = new GameBucketInfo();
            Serializer.LoadMessage(stream, entry);
            gameBucketList.Add(entry);
        }
    }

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
/// Same field layout as AnsGetGameBucketList with a different ID, so the ID is the only thing that
/// tells the two apart on the wire; with the sub-message flag set, nothing in the bytes
/// distinguishes them.
/// </summary>
public sealed class AnsSetGameBucketList : IMessage
{
    public const int nMsgID = 231982730;

    private bool bSubMessageFlag;

    public AnsHeader header = new AnsHeader();
    public int gameNo;
    public List<GameBucketInfo> gameBucketList = new List<GameBucketInfo>();

    public AnsSetGameBucketList()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "AnsSetGameBucketList";
    }

    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        total += Serializer.GetMessageLength(header);
        total += Serializer.GetIntLength(gameNo);
        total += 4;
        foreach (IMessage entry in gameBucketList)
            total += Serializer.GetMessageLength(entry);

        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveMessage(stream, header);
        Serializer.SaveInt(stream, gameNo);
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameBucketList.Count));
        foreach (IMessage entry in gameBucketList)
            Serializer.SaveMessage(stream, entry);
    }

    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("AnsSetGameBucketList.Load() - Invalid message identifier");
        }

        Serializer.LoadMessage(stream, header);
        gameNo = Serializer.LoadInt(stream);
        int gameBucketListLen = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        gameBucketList.Clear();
        for (int i = 0; i < gameBucketListLen; i++)
        {
            GameBucketInfo entry = new GameBucketInfo();
            Serializer.LoadMessage(stream, entry);
            gameBucketList.Add(entry);
        }
    }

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
/// Third message with the bucket-list layout; each of these classes has its own copy of the code,
/// so a layout change in one does not carry over to the others.
/// </summary>
public sealed class AnsRemoveGameBucketList : IMessage
{
    public const int nMsgID = 256422138;

    private bool bSubMessageFlag;

    public AnsHeader header = new AnsHeader();
    public int gameNo;
    public List<GameBucketInfo> gameBucketList = new List<GameBucketInfo>();

    public AnsRemoveGameBucketList()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "AnsRemoveGameBucketList";
    }

    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        total += Serializer.GetMessageLength(header);
        total += Serializer.GetIntLength(gameNo);
        total += 4;
        foreach (IMessage entry in gameBucketList)
            total += Serializer.GetMessageLength(entry);

        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveMessage(stream, header);
        Serializer.SaveInt(stream, gameNo);
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameBucketList.Count));
        foreach (IMessage entry in gameBucketList)
            Serializer.SaveMessage(stream, entry);
    }

    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("AnsRemoveGameBucketList.Load() - Invalid message identifier");
        }

        Serializer.LoadMessage(stream, header);
        gameNo = Serializer.LoadInt(stream);
        int gameBucketListLen = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        gameBucketList.Clear();
        for (int i = 0; i < gameBucketListLen; i++)
        {
            GameBucketInfo entry = new GameBucketInfo();
            Serializer.LoadMessage(stream, entry);
            gameBucketList.Add(entry);
        }
    }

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
/// Game description written as gameNo, then six UTF-8 strings with adminMemberNo as a long placed
/// between gameId and redirectionUrl; GameClient embeds it.
/// </summary>
public sealed class GameInfo : IMessage
{
    public const int nMsgID = 28960538;

    private bool bSubMessageFlag;

    public int gameNo;
    public string gameName;
    public string gameId;
    public long adminMemberNo;
    public string redirectionUrl;
    public string gameIconS;
    public string gameIconL;
    public string reserved;

    public GameInfo()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "GameInfo";
    }

    /// <summary>
    /// The sum does not depend on order, but its terms must match Save's calls one for one: one
    /// int, one long and six strings.
    /// </summary>
    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        total += Serializer.GetIntLength(gameNo);
        total += Serializer.GetStringLength(gameName, "utf-8");
        total += Serializer.GetStringLength(gameId, "utf-8");
        total += Serializer.GetLongLength(adminMemberNo);
        total += Serializer.GetStringLength(redirectionUrl, "utf-8");
        total += Serializer.GetStringLength(gameIconS, "utf-8");
        total += Serializer.GetStringLength(gameIconL, "utf-8");
        total += Serializer.GetStringLength(reserved, "utf-8");
        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveInt(stream, gameNo);
        Serializer.SaveString(stream, gameName, "utf-8");
        Serializer.SaveString(stream, gameId, "utf-8");
        Serializer.SaveLong(stream, adminMemberNo);
        Serializer.SaveString(stream, redirectionUrl, "utf-8");
        Serializer.SaveString(stream, gameIconS, "utf-8");
        Serializer.SaveString(stream, gameIconL, "utf-8");
        Serializer.SaveString(stream, reserved, "utf-8");
    }

    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("GameInfo.Load() - Invalid message identifier");
        }

        gameNo = Serializer.LoadInt(stream);
        gameName = Serializer.LoadString(stream, "utf-8");
        gameId = Serializer.LoadString(stream, "utf-8");
        // adminMemberNo is read as a long between two string reads; reading it with any other
        // width would misalign every later string.
        adminMemberNo = Serializer.LoadLong(stream);
        redirectionUrl = Serializer.LoadString(stream, "utf-8");
        gameIconS = Serializer.LoadString(stream, "utf-8");
        gameIconL = Serializer.LoadString(stream, "utf-8");
        reserved = Serializer.LoadString(stream, "utf-8");
    }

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
/// Pairs a nested GameInfo with per-client fields, laid out as
/// [ID?][info][osNo][bundleId][customUrl][statusCode][reserved].
/// </summary>
public sealed class GameClient : IMessage
{
    public const int nMsgID = 47012378;

    private bool bSubMessageFlag;

    /// <summary>
    /// Created up front and passed to Serializer.LoadMessage as an instance, so Load fills this
    /// same object; any reference to info taken earlier sees the new values.
    /// </summary>
    public GameInfo info = new GameInfo();
    public int osNo;
    public string bundleId;
    public string customUrl;
    public string statusCode;
    public string reserved;

    public GameClient()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "GameClient";
    }

    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        // The nested info adds whatever Serializer.GetMessageLength reports, which must agree with
        // what Serializer.SaveMessage writes for it.
        total += Serializer.GetMessageLength(info);
        total += Serializer.GetIntLength(osNo);
        total += Serializer.GetStringLength(bundleId, "utf-8");
        total += Serializer.GetStringLength(customUrl, "utf-8");
        total += Serializer.GetStringLength(statusCode, "utf-8");
        total += Serializer.GetStringLength(reserved, "utf-8");
        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveMessage(stream, info);
        Serializer.SaveInt(stream, osNo);
        Serializer.SaveString(stream, bundleId, "utf-8");
        Serializer.SaveString(stream, customUrl, "utf-8");
        Serializer.SaveString(stream, statusCode, "utf-8");
        Serializer.SaveString(stream, reserved, "utf-8");
    }

    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("GameClient.Load() - Invalid message identifier");
        }

        Serializer.LoadMessage(stream, info);
        osNo = Serializer.LoadInt(stream);
        bundleId = Serializer.LoadString(stream, "utf-8");
        customUrl = Serializer.LoadString(stream, "utf-8");
        statusCode = Serializer.LoadString(stream, "utf-8");
        reserved = Serializer.LoadString(stream, "utf-8");
    }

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
/// Answer holding an AnsHeader and a counted list of GameClient, laid out as
/// [ID?][header][count][client...], where each client carries its own nested GameInfo.
/// </summary>
public sealed class AnsGetReleasedGameClientList : IMessage
{
    public const int nMsgID = 255174074;

    private bool bSubMessageFlag;

    public AnsHeader header = new AnsHeader();
    public List<GameClient> gameClientList = new List<GameClient>();

    public AnsGetReleasedGameClientList()
    {
        bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName() 
    {
        return "AnsGetReleasedGameClientList";
    }

    public override int GetLength()
    {
        int total = 0;

        if (!bSubMessageFlag)
            total += Serializer.GetIntLength(nMsgID);

        total += Serializer.GetMessageLength(header);
        total += 4;
        foreach (IMessage entry in gameClientList)
            total += Serializer.GetMessageLength(entry);

        return total;
    }

    public override void Save(BinaryWriter stream)
    {
        if (!bSubMessageFlag)
            stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));

        Serializer.SaveMessage(stream, header);
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(gameClientList.Count));
        foreach (IMessage entry in gameClientList)
            Serializer.SaveMessage(stream, entry);
    }

    public override void Load(BinaryReader stream)
    {
        if (!bSubMessageFlag)
        {
            int msgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
            if (msgID != nMsgID)
                throw new XDRException("AnsGetReleasedGameClientList.Load() - Invalid message identifier");
        }

        Serializer.LoadMessage(stream, header);
        int gameClientListLen = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        // Clearing first keeps a reused instance from mixing clients from different reads.
        gameClientList.Clear();
        for (int i = 0; i < gameClientListLen; i++)
        {
            GameClient entry = new GameClient();
            Serializer.LoadMessage(stream, entry);
            gameClientList.Add(entry);
        }
    }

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
}
