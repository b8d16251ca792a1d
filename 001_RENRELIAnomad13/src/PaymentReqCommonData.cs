using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgPaymentReqCommonData
  /// </summary>
  public sealed class PaymentReqCommonData : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 8489674;
    /// <summary>long txId</summary>
    public long txId;
    /// <summary>long memberNo</summary>
    public long memberNo;
    /// <summary>string storeId</summary>
    public string storeId;
    /// <summary>int gameNo</summary>
    public int gameNo;
    /// <summary>string productId</summary>
    public string productId;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgPaymentReqCommonData</summary>
    public PaymentReqCommonData()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 8489674.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns PaymentReqCommonData.</returns>
    public override string GetName()
    {
      return "PaymentReqCommonData";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must agree with Save and Load, or the length is off by the ID's size.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      // Unlike the other requests here, this message has no ReqHeader, so the fields start right
      // after the ID, or at the very start when it is a sub-message.
      nLength += Serializer.GetLongLength(this.txId);
      nLength += Serializer.GetLongLength(this.memberNo);
      nLength += Serializer.GetStringLength(this.storeId, "utf-8");
      nLength += Serializer.GetIntLength(this.gameNo);
      nLength += Serializer.GetStringLength(this.productId, "utf-8");
      return nLength;
    }


    /// <summary>Writes this message to the stream.</summary>
    /// <param name="stream">Stream where this message shall be written.</param>
    public override void Save(BinaryWriter stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Big-endian ID; NetworkToHostOrder in Load restores it.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }
      // The first field is written directly after the ID, with no header in between.
      Serializer.SaveLong(stream, this.txId);
      Serializer.SaveLong(stream, this.memberNo);
      Serializer.SaveString(stream, this.storeId, "utf-8");
      Serializer.SaveInt(stream, this.gameNo);
      Serializer.SaveString(stream, this.productId, "utf-8");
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
          // Thrown before any field is read, so the object keeps its previous values.
          throw new XDRException("PaymentReqCommonData.Load() - Invalid message identifier");
        }
      }
      // No header is loaded. Reading one here would shift every field that follows.
      this.txId = Serializer.LoadLong(stream);
      this.memberNo = Serializer.LoadLong(stream);
      this.storeId = Serializer.LoadString(stream, "utf-8");
      this.gameNo = Serializer.LoadInt(stream);
      this.productId = Serializer.LoadString(stream, "utf-8");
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
