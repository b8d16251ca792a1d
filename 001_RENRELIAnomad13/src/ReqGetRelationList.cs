/*
 * Serializes a paged relation query made of a header, a member number, a one-byte signed
 * relationType, an offset and a count. GetLength, Save and Load handle these in the same order.
 * The message ID comes first, and only while the sub-message flag is false.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqGetRelationList : RENRELIA.XDR.IMessage {
    public const int nMsgID = 46343322;
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long memberNo;
    /// <summary>
    /// Declared as sbyte, so only values from -128 to 127 fit; it is sized, written and read with
    /// the SByte serializer calls.
    /// </summary>
    public sbyte relationType;
    public int offset;
    public int count;
    public ReqGetRelationList () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqGetRelationList";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
      // Sized through GetSByteLength so its width stays in step with SaveSByte and LoadSByte.
      __nLen += RENRELIA.XDR.Translator.Serializer.GetSByteLength(relationType);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(offset);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(count);
      return __nLen;
    }

    public override void Save(System.IO.BinaryWriter stream) {
      if (!bSubMessageFlag) {
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }

      RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
      RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
      RENRELIA.XDR.Translator.Serializer.SaveSByte(stream, relationType);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        // A different message ID throws before any field is read.
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqGetRelationList.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      memberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
      // offset and count follow the relation type on the wire, so Load reads them only after it.
      relationType = (sbyte) RENRELIA.XDR.Translator.Serializer.LoadSByte(stream);
      offset = (int) RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
      count = (int) RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
    }

    public override void SetSubMessageFlag(bool bSubMessageFlag) {
      this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag() {
      return bSubMessageFlag;
    }
  }
}
