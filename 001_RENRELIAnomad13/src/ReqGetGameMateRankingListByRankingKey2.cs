/*
 * Serializes a paged ranking query like the first RankingKey variant, with one extra boolean,
 * past, placed between the key and offset. After the optional message ID the order is header,
 * memberNo, gameNo, rankingKey, past, offset, count. GetLength, Save and Load all follow that
 * order. Its message ID differs from the first variant's, so Load rejects a stream written by that
 * variant.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqGetGameMateRankingListByRankingKey2 : RENRELIA.XDR.IMessage {
    public const int nMsgID = 57920442;
    /// <summary>
    /// When true, all three methods skip the ID prefix; it starts false.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long memberNo;
    public int gameNo;
    public RankingKey rankingKey = new RankingKey();
    public bool past;
    public int offset;
    public int count;
    public ReqGetGameMateRankingListByRankingKey2 () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqGetGameMateRankingListByRankingKey2";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
      // The boolean is sized with GetBooleanLength, which stays paired with SaveBoolean and
      // LoadBoolean below.
      __nLen += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(past);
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
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
      RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
      // past sits between the key and offset; moving it in only one method shifts every later
      // field on read.
      RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, past);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqGetGameMateRankingListByRankingKey2.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      memberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
      gameNo = (int) RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
      // Loads into the existing rankingKey object rather than a new one.
      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
      past = (bool) RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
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
