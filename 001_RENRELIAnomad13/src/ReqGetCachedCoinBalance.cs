using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgReqGetCachedCoinBalance
  /// </summary>
  public sealed class ReqGetCachedCoinBalance : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 226072490;
    /// <summary>ReqHeader header</summary>
    public ReqHeader header = new ReqHeader();
    /// <summary>long targetMemberNo</summary>
    public long targetMemberNo;
    /// <summary>string coinTypeCode</summary>
    public string coinTypeCode;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgReqGetCachedCoinBalance</summary>
    public ReqGetCachedCoinBalance()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 226072490.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns ReqGetCachedCoinBalance.</returns>
    public override string GetName()
    {
      return "ReqGetCachedCoinBalance";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must agree with Save and Load, or the size is off by the ID's length.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      // The body matches ReqGetCoinBalance field for field; only the ID tells the two apart on the
      // wire.
      nLength += Serializer.GetMessageLength(header);
      nLength += Serializer.GetLongLength(this.targetMemberNo);
      nLength += Serializer.GetStringLength(this.coinTypeCode, "utf-8");
      return nLength;
    }


    /// <summary>Writes this message to the stream.</summary>
    /// <param name="stream">Stream where this message shall be written.</param>
    public override void Save(BinaryWriter stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Big-endian ID. Because the body matches ReqGetCoinBalance, this value alone selects the
        // cached variant.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }
      Serializer.SaveMessage(stream, header);
      Serializer.SaveLong(stream, this.targetMemberNo);
      Serializer.SaveString(stream, this.coinTypeCode, "utf-8");
    }


    /// <summary>Loads this message from the stream.</summary>
    /// <param name="stream">Stream where the message shall be loaded from.</param>
    public override void Load(BinaryReader stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Consumes 4 bytes before the comparison.
        int nId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nId != nMsgID)
        {
          // Thrown before the header is read, so the fields are untouched.
          throw new XDRException("ReqGetCachedCoinBalance.Load() - Invalid message identifier");
        }
      }
      // Same order as Save: header, then targetMemberNo, then coinTypeCode.
      Serializer.LoadMessage(stream, header);
      this.targetMemberNo = Serializer.LoadLong(stream);
      this.coinTypeCode = Serializer.LoadString(stream, "utf-8");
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
