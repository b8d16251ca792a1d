/*
 * Serializes a paged request made of a header, a member number, an offset and a count. GetLength
 * adds the sizes in the same order that Save writes the fields and Load reads them. The message ID
 * comes first, and only while the sub-message flag is false.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqGetMutualFollowers : RENRELIA.XDR.IMessage {
    public const int nMsgID = 264035818;
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long memberNo;
    public int offset;
    public int count;
    public ReqGetMutualFollowers () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqGetMutualFollowers";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
      // offset and count are both ints. Reordering them here leaves the total unchanged, but
      // reordering them only in Save or Load swaps their values on the other side.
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
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        // A mismatched ID throws before the header is touched.
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqGetMutualFollowers.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      memberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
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
