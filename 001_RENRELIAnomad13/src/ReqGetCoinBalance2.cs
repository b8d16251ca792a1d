using System.IO;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
  /// <summary>
  /// MsgReqGetCoinBalance2
  /// </summary>
  public sealed class ReqGetCoinBalance2 : IMessage 
  {
    /// <summary>Message ID</summary>
    public const int nMsgID = 152224618;
    /// <summary>ReqHeader header</summary>
    public ReqHeader header = new ReqHeader();
    /// <summary>long targetMemberNo</summary>
    public long targetMemberNo;
    /// <summary>string coinTypeCode</summary>
    public string coinTypeCode;
    /// <summary>long balance</summary>
    public long balance;
    /// <summary>
    /// When true, the 4-byte message ID is neither counted, written nor read, because the enclosing
    /// message frames this one.
    /// </summary>
    private bool bSubMessageFlag;

    /// <summary>Constructor of MsgReqGetCoinBalance2</summary>
    public ReqGetCoinBalance2()
    {
      // A newly built message is top-level, so Save writes its ID and Load expects one.
      this.bSubMessageFlag = false;
    }


    /// <summary>Returns the message ID.</summary> 
    /// <returns>Returns 152224618.</returns> 
    public override int GetID()
    {
      return nMsgID;
    }


    /// <summary>Returns the message class name.</summary>
    /// <returns>Returns ReqGetCoinBalance2.</returns>
    public override string GetName()
    {
      return "ReqGetCoinBalance2";
    }


    /// <summary>Returns the network transfer size of this message in byte unit.</summary>
    /// <returns>Returns the network transfer size of this message in byte unit.</returns>
    public override int GetLength()
    {
      int nLength = 0;
      // This must match the flag tests in Save and Load, or the length is wrong by the ID's size.
      if (!(this.bSubMessageFlag))
      {
        nLength += Serializer.GetIntLength(nMsgID);
      }
      nLength += Serializer.GetMessageLength(header);
      nLength += Serializer.GetLongLength(this.targetMemberNo);
      nLength += Serializer.GetStringLength(this.coinTypeCode, "utf-8");
      // balance adds a trailing long that ReqGetCoinBalance lacks; it is counted last, as it is
      // written last.
      nLength += Serializer.GetLongLength(this.balance);
      return nLength;
    }


    /// <summary>Writes this message to the stream.</summary>
    /// <param name="stream">Stream where this message shall be written.</param>
    public override void Save(BinaryWriter stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Big-endian ID, which Load converts back with NetworkToHostOrder.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }
      Serializer.SaveMessage(stream, header);
      Serializer.SaveLong(stream, this.targetMemberNo);
      Serializer.SaveString(stream, this.coinTypeCode, "utf-8");
      // balance comes after coinTypeCode, so readers of this message must expect the extra long at
      // the end.
      Serializer.SaveLong(stream, this.balance);
    }


    /// <summary>Loads this message from the stream.</summary>
    /// <param name="stream">Stream where the message shall be loaded from.</param>
    public override void Load(BinaryReader stream)
    {
      if (!(this.bSubMessageFlag))
      {
        // Reads 4 bytes for the ID whether or not it matches.
        int nId = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (nId != nMsgID)
        {
          // Thrown before any field is read, so the object is left as it was.
          throw new XDRException("ReqGetCoinBalance2.Load() - Invalid message identifier");
        }
      }
      // Read in Save's order: header, targetMemberNo, coinTypeCode, then balance.
      Serializer.LoadMessage(stream, header);
      this.targetMemberNo = Serializer.LoadLong(stream);
      this.coinTypeCode = Serializer.LoadString(stream, "utf-8");
      this.balance = Serializer.LoadLong(stream);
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
