/*
 * Serializes a request made of a header and two member numbers, memberNo then targetMemberNo.
 * GetLength, Save and Load handle the optional message ID and then these three fields in one fixed
 * order. Both member numbers are longs of the same size. Swapping them in only one method would
 * therefore exchange their values on the other side without any error.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqGetBothRelation : RENRELIA.XDR.IMessage {
    public const int nMsgID = 194789738;
    /// <summary>
    /// When true, the ID prefix is dropped from length, write and read; it starts false.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long memberNo;
    public long targetMemberNo;
    public ReqGetBothRelation () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqGetBothRelation";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(targetMemberNo);
      return __nLen;
    }

    public override void Save(System.IO.BinaryWriter stream) {
      if (!bSubMessageFlag) {
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }

      RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
      RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
      RENRELIA.XDR.Translator.Serializer.SaveLong(stream, targetMemberNo);
    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        // A stream holding another message's ID throws here before the header is read.
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqGetBothRelation.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      memberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
      targetMemberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
    }

    public override void SetSubMessageFlag(bool bSubMessageFlag) {
      this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag() {
      return bSubMessageFlag;
    }
  }
}
