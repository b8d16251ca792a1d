using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgReqJpDrametorGetUseCoinHistory
  /// </summary>
  public sealed class ReqJpDrametorGetUseCoinHistory : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 219880618;
    /// <summary>ReqHeader header</summary>
    public ReqHeader header = new ReqHeader();
    /// <summary>string chnl</summary>
    public string chnl;
    /// <summary>long memberNo</summary>
    public long memberNo;
    /// <summary>string coinType</summary>
    public string coinType;
    /// <summary>string stDt</summary>
    public string stDt;
    /// <summary>string edDt</summary>
    public string edDt;
    /// <summary>int pageNo</summary>
    public int pageNo;
    /// <summary>int pageSize</summary>
    public int pageSize;
    /// <summary>string itemId</summary>
    public string itemId;
    /// <summary>string reserved</summary>
    public string reserved;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgReqJpDrametorGetUseCoinHistory</summary>
    public ReqJpDrametorGetUseCoinHistory()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 219880618.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns ReqJpDrametorGetUseCoinHistory.</returns>
    public override string GetName()
    {
      return "ReqJpDrametorGetUseCoinHistory";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must match the flag tests in Save and Load, or the reported size is off by the ID's
      // length.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      // The field sequence here mirrors Save and Load. It differs from the charge-history request
      // only in carrying itemId where that one carries excludePgIds.
      nLength += Serializer.GetMessageLength(header);
      // String lengths are taken from the UTF-8 encoding, so non-ASCII text counts more bytes than
      // characters.
      nLength += Serializer.GetStringLength(this.chnl, "utf-8");
      nLength += Serializer.GetLongLength(this.memberNo);
      nLength += Serializer.GetStringLength(this.coinType, "utf-8");
      nLength += Serializer.GetStringLength(this.stDt, "utf-8");
      nLength += Serializer.GetStringLength(this.edDt, "utf-8");
      nLength += Serializer.GetIntLength(this.pageNo);
      nLength += Serializer.GetIntLength(this.pageSize);
      nLength += Serializer.GetStringLength(this.itemId, "utf-8");
      nLength += Serializer.GetStringLength(this.reserved, "utf-8");
      return nLength;
    }


    /// <summary>Writes this message to the stream.</summary>
    /// <param name="stream">Stream where this message shall be written.</param>
    public override void Save(BinaryWriter stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // The ID is written big-endian, and Load converts it back with NetworkToHostOrder.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }
      Serializer.SaveMessage(stream, header);
      Serializer.SaveString(stream, this.chnl, "utf-8");
      Serializer.SaveLong(stream, this.memberNo);
      Serializer.SaveString(stream, this.coinType, "utf-8");
      Serializer.SaveString(stream, this.stDt, "utf-8");
      Serializer.SaveString(stream, this.edDt, "utf-8");
      // pageNo precedes pageSize on the wire, and Load reads them in the same order.
      Serializer.SaveInt(stream, this.pageNo);
      Serializer.SaveInt(stream, this.pageSize);
      Serializer.SaveString(stream, this.itemId, "utf-8");
      Serializer.SaveString(stream, this.reserved, "utf-8");
    }


    /// <summary>Loads this message from the stream.</summary>
    /// <param name="stream">Stream where the message shall be loaded from.</param>
    public override void Load(BinaryReader stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // ReadInt32 consumes 4 bytes whether or not the ID check passes.
        int nId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nId != nMsgID)
        {
          // Raised before the header is read, so no field of this object has been changed yet.
          throw new XDRException("ReqJpDrametorGetUseCoinHistory.Load() - Invalid message identifier");
        }
      }
      // The read order must stay identical to Save, because the format has no field tags.
      Serializer.LoadMessage(stream, header);
      this.chnl = Serializer.LoadString(stream, "utf-8");
      this.memberNo = Serializer.LoadLong(stream);
      this.coinType = Serializer.LoadString(stream, "utf-8");
      this.stDt = Serializer.LoadString(stream, "utf-8");
      this.edDt = Serializer.LoadString(stream, "utf-8");
      this.pageNo = Serializer.LoadInt(stream);
      this.pageSize = Serializer.LoadInt(stream);
      this.itemId = Serializer.LoadString(stream, "utf-8");
      this.reserved = Serializer.LoadString(stream, "utf-8");
    }


    /// <summary>Marks this message as a submessage of another message.</summary>
    /// <param name="bSubMessageFlag">True (a submessage) or false (not a submessage).</param>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
      // Toggle only before measuring, saving or loading, so all three agree on whether the ID is
      // present.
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
