using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgReqAddCoin
  /// </summary>
  public sealed class ReqAddCoin : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 69193498;
    /// <summary>ReqHeader header</summary>
    public ReqHeader header = new ReqHeader();
    /// <summary>long targetMemberNo</summary>
    public long targetMemberNo;
    /// <summary>string coinTypeCode</summary>
    public string coinTypeCode;
    /// <summary>string itemTypeCode</summary>
    public string itemTypeCode;
    /// <summary>long amount</summary>
    public long amount;
    /// <summary>int reasonTypeCode</summary>
    public int reasonTypeCode;
    /// <summary>long senderMemberNo</summary>
    public long senderMemberNo;
    /// <summary>string memo</summary>
    public string memo;
    /// <summary>long randomKey</summary>
    public long randomKey;
    /// <summary>string checksum</summary>
    public string checksum;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgReqAddCoin</summary>
    public ReqAddCoin()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 69193498.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns ReqAddCoin.</returns>
    public override string GetName()
    {
      return "ReqAddCoin";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must agree with Save and Load on the flag, or the length is wrong by the size of the
      // ID.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      // Three longs, one int and four strings follow the header, each counted in Save's order.
      nLength += Serializer.GetMessageLength(header);
      nLength += Serializer.GetLongLength(this.targetMemberNo);
      nLength += Serializer.GetStringLength(this.coinTypeCode, "utf-8");
      nLength += Serializer.GetStringLength(this.itemTypeCode, "utf-8");
      nLength += Serializer.GetLongLength(this.amount);
      nLength += Serializer.GetIntLength(this.reasonTypeCode);
      nLength += Serializer.GetLongLength(this.senderMemberNo);
      nLength += Serializer.GetStringLength(this.memo, "utf-8");
      nLength += Serializer.GetLongLength(this.randomKey);
      // checksum is the last field on the wire; anything added after it must be appended in all
      // three methods at the same position.
      nLength += Serializer.GetStringLength(this.checksum, "utf-8");
      return nLength;
    }


    /// <summary>Writes this message to the stream.</summary>
    /// <param name="stream">Stream where this message shall be written.</param>
    public override void Save(BinaryWriter stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Big-endian ID, so Load's NetworkToHostOrder restores the same value on any host.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }
      Serializer.SaveMessage(stream, header);
      Serializer.SaveLong(stream, this.targetMemberNo);
      Serializer.SaveString(stream, this.coinTypeCode, "utf-8");
      Serializer.SaveString(stream, this.itemTypeCode, "utf-8");
      // amount is written as a long right after itemTypeCode, and Load must read it at the same
      // position.
      Serializer.SaveLong(stream, this.amount);
      Serializer.SaveInt(stream, this.reasonTypeCode);
      Serializer.SaveLong(stream, this.senderMemberNo);
      Serializer.SaveString(stream, this.memo, "utf-8");
      // randomKey immediately precedes checksum in both Save and Load.
      Serializer.SaveLong(stream, this.randomKey);
      Serializer.SaveString(stream, this.checksum, "utf-8");
    }


    /// <summary>Loads this message from the stream.</summary>
    /// <param name="stream">Stream where the message shall be loaded from.</param>
    public override void Load(BinaryReader stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Reads exactly 4 bytes for the ID before validating it.
        int nId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nId != nMsgID)
        {
          // Thrown before the header or any field is read, so the object keeps its prior state.
          throw new XDRException("ReqAddCoin.Load() - Invalid message identifier");
        }
      }
      // The read order must match Save one for one, since the format has no field tags.
      Serializer.LoadMessage(stream, header);
      this.targetMemberNo = Serializer.LoadLong(stream);
      this.coinTypeCode = Serializer.LoadString(stream, "utf-8");
      this.itemTypeCode = Serializer.LoadString(stream, "utf-8");
      this.amount = Serializer.LoadLong(stream);
      this.reasonTypeCode = Serializer.LoadInt(stream);
      this.senderMemberNo = Serializer.LoadLong(stream);
      this.memo = Serializer.LoadString(stream, "utf-8");
      this.randomKey = Serializer.LoadLong(stream);
      this.checksum = Serializer.LoadString(stream, "utf-8");
    }


    /// <summary>Marks this message as a submessage of another message.</summary>
    /// <param name="bSubMessageFlag">True (a submessage) or false (not a submessage).</param>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
      // Set this before GetLength, Save or Load so that all three include or all three omit the
      // ID.
      this.bSubMessageFlag = bSubMessageFlag;
    }


    /// <summary>Returns true if this message is marked as a submessage.</summary>
    /// <returns>Returns true if this message is marked as a submessage.</returns>
    public override bool GetSubMessageFlag()
    {
      return this.bSubMessageFlag;
    }

  }
}
