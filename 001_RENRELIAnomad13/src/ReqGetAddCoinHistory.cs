using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgReqGetAddCoinHistory
  /// </summary>
  public sealed class ReqGetAddCoinHistory : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 220468730;
    /// <summary>ReqHeader header</summary>
    public ReqHeader header = new ReqHeader();
    /// <summary>long targetMemberNo</summary>
    public long targetMemberNo;
    /// <summary>string coinTypeCode</summary>
    public string coinTypeCode;
    /// <summary>int historyTypeCode</summary>
    public int historyTypeCode;
    /// <summary>long seqOffset</summary>
    public long seqOffset;
    /// <summary>int count</summary>
    public int count;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgReqGetAddCoinHistory</summary>
    public ReqGetAddCoinHistory()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 220468730.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns ReqGetAddCoinHistory.</returns>
    public override string GetName()
    {
      return "ReqGetAddCoinHistory";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must match Save and Load, or the length is off by the ID's size.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      nLength += Serializer.GetMessageLength(header);
      nLength += Serializer.GetLongLength(this.targetMemberNo);
      nLength += Serializer.GetStringLength(this.coinTypeCode, "utf-8");
      // historyTypeCode is an int, seqOffset a long and count an int; each must be measured with
      // the same width it is saved with.
      nLength += Serializer.GetIntLength(this.historyTypeCode);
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
        // Big-endian ID, so Load's NetworkToHostOrder restores it.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }
      Serializer.SaveMessage(stream, header);
      Serializer.SaveLong(stream, this.targetMemberNo);
      Serializer.SaveString(stream, this.coinTypeCode, "utf-8");
      Serializer.SaveInt(stream, this.historyTypeCode);
      // seqOffset and count follow historyTypeCode. Load reads them in the same order, so they
      // cannot be swapped on one side only.
      Serializer.SaveLong(stream, this.seqOffset);
      Serializer.SaveInt(stream, this.count);
    }


    /// <summary>Loads this message from the stream.</summary>
    /// <param name="stream">Stream where the message shall be loaded from.</param>
    public override void Load(BinaryReader stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Reads 4 bytes for the ID before validating it.
        int nId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nId != nMsgID)
        {
          // Thrown before the header is read, so no field changes.
          throw new XDRException("ReqGetAddCoinHistory.Load() - Invalid message identifier");
        }
      }
      // Field order must match Save exactly, since nothing on the wire names the fields.
      Serializer.LoadMessage(stream, header);
      this.targetMemberNo = Serializer.LoadLong(stream);
      this.coinTypeCode = Serializer.LoadString(stream, "utf-8");
      this.historyTypeCode = Serializer.LoadInt(stream);
      this.seqOffset = Serializer.LoadLong(stream);
      this.count = Serializer.LoadInt(stream);
    }


    /// <summary>Marks this message as a submessage of another message.</summary>
    /// <param name="bSubMessageFlag">True (a submessage) or false (not a submessage).</param>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
      // Set before GetLength, Save or Load so that all three agree on the ID.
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
