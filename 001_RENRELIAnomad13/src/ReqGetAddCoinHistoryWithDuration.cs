using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgReqGetAddCoinHistoryWithDuration
  /// </summary>
  public sealed class ReqGetAddCoinHistoryWithDuration : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 126019962;
    /// <summary>ReqHeader header</summary>
    public ReqHeader header = new ReqHeader();
    /// <summary>long targetMemberNo</summary>
    public long targetMemberNo;
    /// <summary>string coinTypeCode</summary>
    public string coinTypeCode;
    /// <summary>int historyTypeCode</summary>
    public int historyTypeCode;
    /// <summary>long startTime</summary>
    public long startTime;
    /// <summary>long endTime</summary>
    public long endTime;
    /// <summary>long seqOffset</summary>
    public long seqOffset;
    /// <summary>int count</summary>
    public int count;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgReqGetAddCoinHistoryWithDuration</summary>
    public ReqGetAddCoinHistoryWithDuration()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 126019962.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns ReqGetAddCoinHistoryWithDuration.</returns>
    public override string GetName()
    {
      return "ReqGetAddCoinHistoryWithDuration";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must match the flag tests in Save and Load, or the size is wrong by the ID's length.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      nLength += Serializer.GetMessageLength(header);
      nLength += Serializer.GetLongLength(this.targetMemberNo);
      nLength += Serializer.GetStringLength(this.coinTypeCode, "utf-8");
      nLength += Serializer.GetIntLength(this.historyTypeCode);
      // startTime and endTime are inserted between historyTypeCode and seqOffset, so this layout
      // is not a prefix-compatible extension of ReqGetAddCoinHistory.
      nLength += Serializer.GetLongLength(this.startTime);
      nLength += Serializer.GetLongLength(this.endTime);
      nLength += Serializer.GetLongLength(this.seqOffset);
      nLength += Serializer.GetIntLength(this.count);
      return nLength;
    }


    /// <summary>Writes this message to the stream.</summary>
    /// <param name="stream">Stream where this message shall be written.</param>
    public override void Save(BinaryWriter stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Big-endian ID, which Load converts back to host order.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }
      Serializer.SaveMessage(stream, header);
      Serializer.SaveLong(stream, this.targetMemberNo);
      Serializer.SaveString(stream, this.coinTypeCode, "utf-8");
      Serializer.SaveInt(stream, this.historyTypeCode);
      // startTime is written before endTime, and Load assigns them in that same order; swapping
      // one side alone would reverse the range.
      Serializer.SaveLong(stream, this.startTime);
      Serializer.SaveLong(stream, this.endTime);
      Serializer.SaveLong(stream, this.seqOffset);
      Serializer.SaveInt(stream, this.count);
    }


    /// <summary>Loads this message from the stream.</summary>
    /// <param name="stream">Stream where the message shall be loaded from.</param>
    public override void Load(BinaryReader stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Consumes 4 bytes before the check.
        int nId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nId != nMsgID)
        {
          // Thrown before any field is read, so the object is unchanged.
          throw new XDRException("ReqGetAddCoinHistoryWithDuration.Load() - Invalid message identifier");
        }
      }
      // Read in Save's order: header, targetMemberNo, coinTypeCode, historyTypeCode, startTime,
      // endTime, seqOffset, count.
      Serializer.LoadMessage(stream, header);
      this.targetMemberNo = Serializer.LoadLong(stream);
      this.coinTypeCode = Serializer.LoadString(stream, "utf-8");
      this.historyTypeCode = Serializer.LoadInt(stream);
      this.startTime = Serializer.LoadLong(stream);
      this.endTime = Serializer.LoadLong(stream);
      this.seqOffset = Serializer.LoadLong(stream);
      this.count = Serializer.LoadInt(stream);
    }


    /// <summary>Marks this message as a submessage of another message.</summary>
    /// <param name="bSubMessageFlag">True (a submessage) or false (not a submessage).</param>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
      // Set before measuring, saving or loading so that the three stay consistent.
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
