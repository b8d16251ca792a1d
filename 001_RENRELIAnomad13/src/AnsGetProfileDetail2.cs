/*
 * Defines binary message types for the nomad_1_3 protocol. Most are responses that carry an
 * AnsHeader plus fields specific to one call, and one is a PresenceData record with no header.
 * Every type follows the same IMessage contract: GetLength adds up the field sizes, Save writes
 * the fields in a fixed order, and Load reads them back in that same order, so the three methods
 * must change together. Unless the sub-message flag is set, each message starts with its own
 * integer ID in network byte order, and Load rejects a stream whose ID does not match. Lists and
 * the map go on the wire as a four-byte count followed by their elements.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
  // Response data to GetProfileDetail2
  public sealed class AnsGetProfileDetail2 : IMessage
  {
    /// <summary>
    /// Starts with the flag cleared, so by default the message is framed with its own ID. Call
    /// SetSubMessageFlag(true) before GetLength, Save or Load to leave that ID out.
    /// </summary>
    public AnsGetProfileDetail2() { bSubMessageFlag = false; }
    /// <summary>
    /// Fixed identifier that Save writes first and Load compares against. Changing it breaks
    /// compatibility with any peer that still expects the old value.
    /// </summary>
    public const int nMsgID = 166277978;
    /// <summary>
    /// When true, the four-byte message ID is left out of the length, the save and the load alike.
    /// Writer and reader must use the same setting, or every later field is read four bytes off.
    /// </summary>
    private bool bSubMessageFlag;
    /// <summary>
    /// The nested messages are created up front so that Save and Load can use them directly. Load
    /// fills these existing instances rather than replacing them.
    /// </summary>
    public AnsHeader header = new AnsHeader();
    public Profile profile = new Profile();
    /// <summary>
    /// The three lists are serialized after phoneNo, not in the order they are declared here.
    /// </summary>
    public List<IdpInfo> idpInfoList = new List<IdpInfo>();
    public List<PunishInfo> punishInfoList = new List<PunishInfo>();
    public List<int> playedGameNoList = new List<int>();
    public bool nicknameChanged;
    public string todayWord;
    public bool exposeGender;
    public string gender;
    public bool exposeAge;
    public sbyte age;
    public int adminGameNo;
    public string phoneNo;
    public string gameUserData;

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsGetProfileDetail2"; } 
    /// <summary>
    /// Returns the byte count Save will produce by summing the same fields in the same order. Each
    /// list adds 4 for its count prefix plus the length of each element. Example: with the flag set
    /// and all three lists empty, the lists add 4 + 4 + 4 = 12 bytes; one played game number adds
    /// one int length more.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsGetProfileDetail2.header
      length += Serializer.GetMessageLength(profile); // AnsGetProfileDetail2.profile
      length += Serializer.GetBooleanLength(nicknameChanged); // AnsGetProfileDetail2.nicknameChanged
      length += Serializer.GetStringLength(todayWord, "utf-8"); // AnsGetProfileDetail2.todayWord
      length += Serializer.GetBooleanLength(exposeGender); // AnsGetProfileDetail2.exposeGender
      length += Serializer.GetStringLength(gender, "utf-8"); // AnsGetProfileDetail2.gender
      length += Serializer.GetBooleanLength(exposeAge); // AnsGetProfileDetail2.exposeAge
      length += Serializer.GetSByteLength(age); // AnsGetProfileDetail2.age
      length += Serializer.GetIntLength(adminGameNo); // AnsGetProfileDetail2.adminGameNo
      length += Serializer.GetStringLength(phoneNo, "utf-8"); // AnsGetProfileDetail2.phoneNo
      // The 4 matches the count that Save writes with BinaryWriter.Write(int), which always takes
      // four bytes.
      length += 4;
      foreach(IMessage element in idpInfoList)
        length += Serializer.GetMessageLength(element); // AnsGetProfileDetail2.idpInfoList
      length += 4;
      foreach(IMessage element in punishInfoList)
        length += Serializer.GetMessageLength(element); // AnsGetProfileDetail2.punishInfoList
      length += 4;
      foreach(int element in playedGameNoList)
        length += Serializer.GetIntLength(element); // AnsGetProfileDetail2.playedGameNoList
      length += Serializer.GetStringLength(gameUserData, "utf-8"); // AnsGetProfileDetail2.gameUserData
      return length;
    }

    /// <summary>
    /// Writes the ID (unless this is a sub-message), then header, profile, the scalar fields, the
    /// three count-prefixed lists and finally gameUserData. Load reads in exactly this order, so
    /// adding or moving a field means editing GetLength, Save and Load together.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
      // HostToNetworkOrder puts the integer into big-endian order before BinaryWriter writes its
      // four bytes, so the ID has the same byte layout on any host.
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
      Serializer.SaveMessage(stream, profile);
      Serializer.SaveBoolean(stream, nicknameChanged);
      Serializer.SaveString(stream, todayWord, "utf-8");
      Serializer.SaveBoolean(stream, exposeGender);
      Serializer.SaveString(stream, gender, "utf-8");
      Serializer.SaveBoolean(stream, exposeAge);
      Serializer.SaveSByte(stream, age);
      Serializer.SaveInt(stream, adminGameNo);
      Serializer.SaveString(stream, phoneNo, "utf-8");
      // Each list is written as its element count first, so Load knows how many elements follow.
      stream.Write(IPAddress.HostToNetworkOrder(idpInfoList.Count));
      foreach(IMessage element in idpInfoList)
        Serializer.SaveMessage(stream, element);
      stream.Write(IPAddress.HostToNetworkOrder(punishInfoList.Count));
      foreach(IMessage element in punishInfoList)
        Serializer.SaveMessage(stream, element);
      stream.Write(IPAddress.HostToNetworkOrder(playedGameNoList.Count));
      foreach(int element in playedGameNoList)
        Serializer.SaveInt(stream, element);
      Serializer.SaveString(stream, gameUserData, "utf-8");
    }

    /// <summary>
    /// Reads the fields in the order Save wrote them. Scalar fields are overwritten and the lists
    /// are refilled in place.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        // Reading the ID consumes four bytes even when it does not match. On a mismatch
        // XDRException is thrown before any field is read, so the fields keep their earlier
        // values.
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsGetProfileDetail2.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
      Serializer.LoadMessage(stream, profile);
      nicknameChanged = Serializer.LoadBoolean(stream);
      todayWord = Serializer.LoadString(stream, "utf-8");
      exposeGender = Serializer.LoadBoolean(stream);
      gender = Serializer.LoadString(stream, "utf-8");
      exposeAge = Serializer.LoadBoolean(stream);
      age = Serializer.LoadSByte(stream);
      adminGameNo = Serializer.LoadInt(stream);
      phoneNo = Serializer.LoadString(stream, "utf-8");
      // Clearing first makes a Load into a reused object replace the list instead of appending to
      // it.
      idpInfoList.Clear();
      // A count of zero or less skips the loop and leaves the list empty.
      int nIdpInfoListLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
      for(int i=0; i<nIdpInfoListLength; i++)
      {
        // A fresh IdpInfo is made for each element, so the list entries never share state.
        IdpInfo element = new IdpInfo();
        Serializer.LoadMessage(stream, element);
        idpInfoList.Add(element);
      }
      punishInfoList.Clear();
      int nPunishInfoListLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
      for(int i=0; i<nPunishInfoListLength; i++)
      {
        PunishInfo element = new PunishInfo();
        Serializer.LoadMessage(stream, element);
        punishInfoList.Add(element);
      }
      playedGameNoList.Clear();
      // Played game numbers are plain ints, each read with LoadInt and not as nested messages.
      int nPlayedGameNoListLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
      for(int i=0; i<nPlayedGameNoListLength; i++)
      {
        int element = Serializer.LoadInt(stream);
        playedGameNoList.Add(element);
      }
      // gameUserData comes last in the stream, after the lists, matching its place in Save.
      gameUserData = Serializer.LoadString(stream, "utf-8");
    }

    /// <summary>
    /// Must be set before GetLength, Save or Load to affect them. It decides only whether the ID is
    /// framed and leaves the field layout unchanged.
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

  // Response data to GetCurrentGameNo
  public sealed class AnsGetCurrentGameNo : IMessage
  {
    /// <summary>
    /// Like every type here, it starts framed with its own ID.
    /// </summary>
    public AnsGetCurrentGameNo() { bSubMessageFlag = false; }
    public const int nMsgID = 30620922;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();
    /// <summary>
    /// memberNoList and currentGameNoMap are separate on the wire; nothing in this class ties the
    /// map's keys to the list.
    /// </summary>
    public List<long> memberNoList = new List<long>();
    public Dictionary<long, int> currentGameNoMap = new Dictionary<long, int>();

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsGetCurrentGameNo"; } 
    /// <summary>
    /// Example: with the flag set, two member numbers and one map entry give the header length + 4
    /// + two long lengths + 4 + one long length + one int length.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsGetCurrentGameNo.header
      length += 4;
      foreach(long element in memberNoList)
        length += Serializer.GetLongLength(element); // AnsGetCurrentGameNo.memberNoList
      length += 4;
      // Each map entry counts one long key and one int value, the same pair Save writes.
      foreach(KeyValuePair<long, int> item in currentGameNoMap)
      {
        length += Serializer.GetLongLength(item.Key);
        length += Serializer.GetIntLength(item.Value);
      }
      return length;
    }

    public override void Save(BinaryWriter stream)
    {
      // The ID is written in big-endian order, and the count prefixes that follow use the same
      // conversion.
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
      stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
      foreach(long element in memberNoList)
        Serializer.SaveLong(stream, element);
      // Entries are written in the Dictionary's enumeration order, so a reader should not depend
      // on their order.
      stream.Write(IPAddress.HostToNetworkOrder(currentGameNoMap.Count));
      foreach(KeyValuePair<long, int> item in currentGameNoMap)
      {
        Serializer.SaveLong(stream, item.Key);
        Serializer.SaveInt(stream, item.Value);
      }
    }

    /// <summary>
    /// Reads the header, then the count-prefixed list, then the count-prefixed map, mirroring Save.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsGetCurrentGameNo.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
      // Emptying the list and the map before reading keeps old contents from mixing with the new
      // stream.
      memberNoList.Clear();
      int nMemberNoListLength = IPAddress.NetworkToHostOrder(stream.ReadInt32());
      for(int i=0; i<nMemberNoListLength; i++)
      {
        long element = Serializer.LoadLong(stream);
        memberNoList.Add(element);
      }
      currentGameNoMap.Clear();
      int nCurrentGameNoMapCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
      for(int i=0; i<nCurrentGameNoMapCount; i++)
      {
        long key = Serializer.LoadLong(stream);
        int value = Serializer.LoadInt(stream);
        // Dictionary.Add throws ArgumentException if the stream holds the same key twice, and Load
        // stops with the map only partly filled.
        currentGameNoMap.Add(key, value);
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

  // Response data to SetExposeOption
  public sealed class AnsSetExposeOption : IMessage
  {
    public AnsSetExposeOption() { bSubMessageFlag = false; }
    /// <summary>
    /// This ID is the only thing that separates this message from the other header-only responses
    /// on the wire.
    /// </summary>
    public const int nMsgID = 9400122;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsSetExposeOption"; } 
    /// <summary>
    /// The message has no fields besides the header, so its length is the optional four-byte ID
    /// plus the header's length.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsSetExposeOption.header
      return length;
    }

    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
    }

    /// <summary>
    /// Only checks the ID (unless this is a sub-message) and reads the header; nothing else is in
    /// the stream.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsSetExposeOption.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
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

  // Response data to SetNickname
  public sealed class AnsSetNickname : IMessage
  {
    public AnsSetNickname() { bSubMessageFlag = false; }
    /// <summary>
    /// Load compares the stream's first integer with this ID when the sub-message flag is clear.
    /// </summary>
    public const int nMsgID = 221192234;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsSetNickname"; } 
    /// <summary>
    /// Same layout as the other header-only responses: optional ID, then header.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsSetNickname.header
      return length;
    }

    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
    }

    /// <summary>
    /// A mismatched ID throws XDRException before the header is read.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsSetNickname.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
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

  // Response data to SetIdpId
  public sealed class AnsSetIdpId : IMessage
  {
    public AnsSetIdpId() { bSubMessageFlag = false; }
    /// <summary>
    /// A distinct ID is the only wire difference from the other responses that carry just a header.
    /// </summary>
    public const int nMsgID = 156589386;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsSetIdpId"; } 
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsSetIdpId.header
      return length;
    }

    /// <summary>
    /// Writes the ID unless this is a sub-message, then the header. Load must see the same flag
    /// value.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
    }

    /// <summary>
    /// Reads back what Save wrote; the header instance is filled in place.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsSetIdpId.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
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

  // Response data to SetTodayWord
  public sealed class AnsSetTodayWord : IMessage
  {
    public AnsSetTodayWord() { bSubMessageFlag = false; }
    /// <summary>
    /// Load checks this ID unless the flag is set.
    /// </summary>
    public const int nMsgID = 169898;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsSetTodayWord"; } 
    /// <summary>
    /// Optional ID plus header, with no payload of its own.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsSetTodayWord.header
      return length;
    }

    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
    }

    /// <summary>
    /// Reads the optional ID and the header, in Save's order.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsSetTodayWord.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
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

  // Response data to SetPhoneNo
  public sealed class AnsSetPhoneNo : IMessage
  {
    public AnsSetPhoneNo() { bSubMessageFlag = false; }
    public const int nMsgID = 46396570;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();
    /// <summary>
    /// The one payload field, serialized right after the header as a UTF-8 string.
    /// </summary>
    public string phoneNo;

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsSetPhoneNo"; } 
    /// <summary>
    /// Adds the string's UTF-8 length as reported by the Serializer, so a phone number with
    /// multibyte characters counts its bytes, not its characters.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsSetPhoneNo.header
      length += Serializer.GetStringLength(phoneNo, "utf-8"); // AnsSetPhoneNo.phoneNo
      return length;
    }

    /// <summary>
    /// The header goes first and phoneNo second; Load relies on that order.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
      Serializer.SaveString(stream, phoneNo, "utf-8");
    }

    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsSetPhoneNo.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
      // phoneNo is overwritten by whatever string the stream holds.
      phoneNo = Serializer.LoadString(stream, "utf-8");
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

  // Response data to SetAllowedPhoneBook
  public sealed class AnsSetAllowedPhoneBook : IMessage
  {
    public AnsSetAllowedPhoneBook() { bSubMessageFlag = false; }
    /// <summary>
    /// Load matches the incoming ID against this value.
    /// </summary>
    public const int nMsgID = 23960890;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsSetAllowedPhoneBook"; } 
    /// <summary>
    /// Header only, plus the ID when the flag is clear.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsSetAllowedPhoneBook.header
      return length;
    }

    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
    }

    /// <summary>
    /// The ID check and the header read are the whole payload of this message.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsSetAllowedPhoneBook.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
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

  // Response data to SetBirthDate
  public sealed class AnsSetBirthDate : IMessage
  {
    public AnsSetBirthDate() { bSubMessageFlag = false; }
    public const int nMsgID = 4866938;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();
    /// <summary>
    /// Here age is written and read as an int (SaveInt/LoadInt), so its length is GetIntLength.
    /// </summary>
    public int age;

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsSetBirthDate"; } 
    /// <summary>
    /// Example: with the flag clear, the length is the ID's int length + the header length + one
    /// int length for age.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsSetBirthDate.header
      length += Serializer.GetIntLength(age); // AnsSetBirthDate.age
      return length;
    }

    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
      Serializer.SaveInt(stream, age);
    }

    /// <summary>
    /// Reads the header, then age, in the order Save wrote them.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsSetBirthDate.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
      age = Serializer.LoadInt(stream);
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

  // Response data to SetGender
  public sealed class AnsSetGender : IMessage
  {
    public AnsSetGender() { bSubMessageFlag = false; }
    /// <summary>
    /// Load compares the incoming ID with this value.
    /// </summary>
    public const int nMsgID = 124621098;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsSetGender"; } 
    /// <summary>
    /// Optional ID plus header, like the other responses that carry only a header.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsSetGender.header
      return length;
    }

    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
    }

    /// <summary>
    /// A wrong ID throws XDRException; otherwise only the header is read.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsSetGender.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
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

  // Response data to NotifySyncMemberInfo
  public sealed class AnsNotifySyncMemberInfo : IMessage
  {
    public AnsNotifySyncMemberInfo() { bSubMessageFlag = false; }
    /// <summary>
    /// When the flag is clear, Load checks the stream's first integer against this ID.
    /// </summary>
    public const int nMsgID = 124940330;
    private bool bSubMessageFlag;
    public AnsHeader header = new AnsHeader();

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "AnsNotifySyncMemberInfo"; } 
    /// <summary>
    /// No payload follows the header, so the length is the header plus the optional ID.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetMessageLength(header); // AnsNotifySyncMemberInfo.header
      return length;
    }

    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveMessage(stream, header);
    }

    /// <summary>
    /// Reads the optional ID and the header, in Save's order.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("AnsNotifySyncMemberInfo.Load() - Invalid message identifier");
      }
      Serializer.LoadMessage(stream, header);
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

  // Presence data
  public sealed class PresenceData : IMessage
  {
    /// <summary>
    /// Unlike the responses above, this record has no AnsHeader; its first field on the wire is
    /// memberNo.
    /// </summary>
    public PresenceData() { bSubMessageFlag = false; }
    public const int nMsgID = 15155338;
    private bool bSubMessageFlag;
    /// <summary>
    /// Written as a long, so GetLength counts GetLongLength for it.
    /// </summary>
    public long memberNo;
    public int currentGameNo;
    public string extraLogic;
    public string extraDisplay;

    public override int GetID() { return nMsgID; } 
    public override string GetName() { return "PresenceData"; } 
    /// <summary>
    /// Example: with the flag set, the length is one long length + one int length + the UTF-8
    /// lengths of extraLogic and extraDisplay.
    /// </summary>
    public override int GetLength()
    {
      int length = 0;
      if(!bSubMessageFlag) length += Serializer.GetIntLength(nMsgID); // MessageID.MessageID
      length += Serializer.GetLongLength(memberNo); // PresenceData.memberNo
      length += Serializer.GetIntLength(currentGameNo); // PresenceData.currentGameNo
      length += Serializer.GetStringLength(extraLogic, "utf-8"); // PresenceData.extraLogic
      length += Serializer.GetStringLength(extraDisplay, "utf-8"); // PresenceData.extraDisplay
      return length;
    }

    /// <summary>
    /// Writes memberNo, currentGameNo, extraLogic, extraDisplay in that order; Load reads in that
    /// order, and so must any peer.
    /// </summary>
    public override void Save(BinaryWriter stream)
    {
      if(!bSubMessageFlag) stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
      Serializer.SaveLong(stream, memberNo);
      Serializer.SaveInt(stream, currentGameNo);
      Serializer.SaveString(stream, extraLogic, "utf-8");
      Serializer.SaveString(stream, extraDisplay, "utf-8");
    }

    /// <summary>
    /// Reads the four fields back in Save's order and overwrites every one of them.
    /// </summary>
    public override void Load(BinaryReader stream)
    {
      if(!bSubMessageFlag)
      {
        int nID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nID != nMsgID) throw new XDRException("PresenceData.Load() - Invalid message identifier");
      }
      memberNo = Serializer.LoadLong(stream);
      currentGameNo = Serializer.LoadInt(stream);
      extraLogic = Serializer.LoadString(stream, "utf-8");
      extraDisplay = Serializer.LoadString(stream, "utf-8");
    }

    /// <summary>
    /// Setting the flag drops the leading ID from GetLength, Save and Load, so it must be set the
    /// same way on both sides.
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
