/*
 * Holds one ranking-deletion entry and converts it to and from a binary stream. The entry is a
 * game number, a ranking factor, a period string and a member number. GetLength, Save and Load
 * walk these four fields in the same order, after an Int32 message ID that is present only while
 * the sub-message flag is false. Apart from the fields, the flag is the only state. Writer and
 * reader must agree on it, or Load treats the first field's bytes as the ID.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class DeleteRankingInfo : RENRELIA.XDR.IMessage {
    public const int nMsgID = 168923242;
    /// <summary>
    /// When true, the leading message ID is left out of GetLength, Save and Load alike; the
    /// constructor starts it false.
    /// </summary>
    private bool bSubMessageFlag;

    public int gameNo;
    public int rankingFactor;
    public string rankingPeriod;
    public long memberNo;
    public DeleteRankingInfo () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "DeleteRankingInfo";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(rankingFactor);
      // The period string is sized and written as UTF-8, so its length follows the encoded bytes
      // rather than the character count.
      __nLen += RENRELIA.XDR.Translator.Serializer.GetStringLength(rankingPeriod, "utf-8");
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
      return __nLen;
    }

    public override void Save(System.IO.BinaryWriter stream) {
      if (!bSubMessageFlag) {
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }

      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, rankingFactor);
      RENRELIA.XDR.Translator.Serializer.SaveString(stream, rankingPeriod, "utf-8");
      RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        // A mismatched ID throws here before any field is read, so the existing field values are
        // left as they were.
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("DeleteRankingInfo.Load() - Invalid message identifier");
        }

      }

      gameNo = (int) RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
      rankingFactor = (int) RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
      rankingPeriod = (string) RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
      memberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
    }

    public override void SetSubMessageFlag(bool bSubMessageFlag) {
      this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag() {
      return bSubMessageFlag;
    }
  }
}
