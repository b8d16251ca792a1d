/*
 * Serializes a paged ranking query made of a header, a member number, a game number, a nested
 * RankingKey, then offset and count. The nested header and key go through the serializer's message
 * calls, the rest through its int and long calls. Every method keeps this order after the optional
 * message ID. Load fills the existing header and rankingKey objects instead of creating new ones.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqGetGameMateRankingListByRankingKey : RENRELIA.XDR.IMessage {
    public const int nMsgID = 163515642;
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long memberNo;
    public int gameNo;
    /// <summary>
    /// Created up front so GetLength, Save and Load always have an object to work on; Load writes
    /// into this same instance.
    /// </summary>
    public RankingKey rankingKey = new RankingKey();
    public int offset;
    public int count;
    public ReqGetGameMateRankingListByRankingKey () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqGetGameMateRankingListByRankingKey";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
      // The key's size comes from GetMessageLength, so any change to what RankingKey serializes
      // changes this total too.
      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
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
      // offset and count are written as plain ints in this order, and nothing here checks their
      // range.
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqGetGameMateRankingListByRankingKey.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      memberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
      gameNo = (int) RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
      // Reads into the existing rankingKey, so any reference already held to it sees the loaded
      // values.
      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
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
