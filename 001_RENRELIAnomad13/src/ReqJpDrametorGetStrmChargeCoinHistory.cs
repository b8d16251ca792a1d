using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgReqJpDrametorGetStrmChargeCoinHistory
  /// </summary>
  public sealed class ReqJpDrametorGetStrmChargeCoinHistory : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 112154618;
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
    /// <summary>string excludePgIds</summary>
    public string excludePgIds;
    /// <summary>string reserved</summary>
    public string reserved;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgReqJpDrametorGetStrmChargeCoinHistory</summary>
    public ReqJpDrametorGetStrmChargeCoinHistory()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 112154618.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns ReqJpDrametorGetStrmChargeCoinHistory.</returns>
    public override string GetName()
    {
      return "ReqJpDrametorGetStrmChargeCoinHistory";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must test the same flag as Save and Load, or the reported size differs from the bytes
      // actually written by the ID's length.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      // Each field is counted in the same order and with the same encoding as in Save; adding a
      // field here without adding it there breaks framing.
      nLength += Serializer.GetMessageLength(header);
      // Strings are measured as UTF-8, so the count follows the encoded byte length rather than
      // the character count.
      nLength += Serializer.GetStringLength(this.chnl, "utf-8");
      nLength += Serializer.GetLongLength(this.memberNo);
      nLength += Serializer.GetStringLength(this.coinType, "utf-8");
      nLength += Serializer.GetStringLength(this.stDt, "utf-8");
      nLength += Serializer.GetStringLength(this.edDt, "utf-8");
      nLength += Serializer.GetIntLength(this.pageNo);
      nLength += Serializer.GetIntLength(this.pageSize);
      nLength += Serializer.GetStringLength(this.excludePgIds, "utf-8");
      nLength += Serializer.GetStringLength(this.reserved, "utf-8");
      return nLength;
    }


    /// <summary>Writes this message to the stream.</summary>
    /// <param name="stream">Stream where this message shall be written.</param>
    public override void Save(BinaryWriter stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // HostToNetworkOrder makes the ID big-endian, so a receiver reads the same value
        // regardless of the sender's byte order.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }
      // The header goes first after the ID. Load reads it back at the same point, so this order is
      // part of the wire format.
      Serializer.SaveMessage(stream, header);
      Serializer.SaveString(stream, this.chnl, "utf-8");
      Serializer.SaveLong(stream, this.memberNo);
      Serializer.SaveString(stream, this.coinType, "utf-8");
      Serializer.SaveString(stream, this.stDt, "utf-8");
      Serializer.SaveString(stream, this.edDt, "utf-8");
      // pageNo and pageSize go out as two consecutive ints. Swapping them here without swapping
      // them in Load would silently exchange their values.
      Serializer.SaveInt(stream, this.pageNo);
      Serializer.SaveInt(stream, this.pageSize);
      Serializer.SaveString(stream, this.excludePgIds, "utf-8");
      Serializer.SaveString(stream, this.reserved, "utf-8");
    }


    /// <summary>Loads this message from the stream.</summary>
    /// <param name="stream">Stream where the message shall be loaded from.</param>
    public override void Load(BinaryReader stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // ReadInt32 consumes 4 bytes even when the check below fails, so the stream is not rewound
        // on a mismatch.
        int nId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nId != nMsgID)
        {
          // Thrown before any field is read, so this object keeps its previous field values when
          // the ID does not match.
          throw new XDRException("ReqJpDrametorGetStrmChargeCoinHistory.Load() - Invalid message identifier");
        }
      }
      // Fields are read in exactly the order Save writes them; there are no tags, so any
      // reordering misassigns every later field.
      Serializer.LoadMessage(stream, header);
      this.chnl = Serializer.LoadString(stream, "utf-8");
      this.memberNo = Serializer.LoadLong(stream);
      this.coinType = Serializer.LoadString(stream, "utf-8");
      this.stDt = Serializer.LoadString(stream, "utf-8");
      this.edDt = Serializer.LoadString(stream, "utf-8");
      this.pageNo = Serializer.LoadInt(stream);
      this.pageSize = Serializer.LoadInt(stream);
      this.excludePgIds = Serializer.LoadString(stream, "utf-8");
      this.reserved = Serializer.LoadString(stream, "utf-8");
    }


    /// <summary>Marks this message as a submessage of another message.</summary>
    /// <param name="bSubMessageFlag">True (a submessage) or false (not a submessage).</param>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
      // Set this before calling GetLength, Save or Load; changing it in between makes the size and
      // the layout disagree.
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
