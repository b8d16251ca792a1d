using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgReqPaymentProductInfo
  /// </summary>
  public sealed class ReqPaymentProductInfo : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 206232714;
    /// <summary>ReqHeader header</summary>
    public ReqHeader header = new ReqHeader();
    /// <summary>string storeId</summary>
    public string storeId;
    /// <summary>int gameNo</summary>
    public int gameNo;
    /// <summary>string language</summary>
    public string language;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgReqPaymentProductInfo</summary>
    public ReqPaymentProductInfo()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 206232714.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns ReqPaymentProductInfo.</returns>
    public override string GetName()
    {
      return "ReqPaymentProductInfo";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must match Save and Load, or the size is wrong by the ID's length.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      // Header, then storeId, gameNo and language, in the same order Save writes them.
      nLength += Serializer.GetMessageLength(header);
      nLength += Serializer.GetStringLength(this.storeId, "utf-8");
      nLength += Serializer.GetIntLength(this.gameNo);
      nLength += Serializer.GetStringLength(this.language, "utf-8");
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
      Serializer.SaveString(stream, this.storeId, "utf-8");
      // gameNo sits between the two strings, so each string's encoded length must be read
      // correctly for gameNo to land where it should.
      Serializer.SaveInt(stream, this.gameNo);
      Serializer.SaveString(stream, this.language, "utf-8");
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
          // Thrown before the header is read, so the fields stay unchanged.
          throw new XDRException("ReqPaymentProductInfo.Load() - Invalid message identifier");
        }
      }
      // Same order as Save, since the format carries no field tags.
      Serializer.LoadMessage(stream, header);
      this.storeId = Serializer.LoadString(stream, "utf-8");
      this.gameNo = Serializer.LoadInt(stream);
      this.language = Serializer.LoadString(stream, "utf-8");
    }


    /// <summary>Marks this message as a submessage of another message.</summary>
    /// <param name="bSubMessageFlag">True (a submessage) or false (not a submessage).</param>
    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
      // Set before measuring, saving or loading so that all three stay consistent.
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
