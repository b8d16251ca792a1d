/*
 * Serializes a ranking query for a set of members: header, requesterMemberNo, a counted member
 * list, gameNo, a nested RankingKey and past. Unlike the first member-list variant, it has no
 * offset or count and leads with requesterMemberNo. Its message ID also differs, so the two
 * layouts cannot be read as each other. GetLength, Save and Load keep one order after the optional
 * message ID. Load clears the list before refilling it.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqGetRankingListByMemberNoList2 : RENRELIA.XDR.IMessage {
    public const int nMsgID = 94181274;
    /// <summary>
    /// When true, the ID prefix is dropped from length, write and read; it starts false.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long requesterMemberNo;
    public System.Collections.Generic.List<long> memberNoList = new System.Collections.Generic.List<long>();
    public int gameNo;
    public RankingKey rankingKey = new RankingKey();
    public bool past;
    public ReqGetRankingListByMemberNoList2 () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqGetRankingListByMemberNoList2";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(requesterMemberNo);
      // Fixed 4 bytes for the Int32 count; an empty list still adds these.
      __nLen += 4;
      System.Collections.Generic.List<long>.Enumerator __enumMemberNoList = memberNoList.GetEnumerator();
      while (__enumMemberNoList.MoveNext()) {
        long memberNoListObject = __enumMemberNoList.Current;
        __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNoListObject);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
      // past is the last field, so the total ends here with no paging values.
      __nLen += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(past);
      return __nLen;
    }

    public override void Save(System.IO.BinaryWriter stream) {
      if (!bSubMessageFlag) {
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }

      RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
      RENRELIA.XDR.Translator.Serializer.SaveLong(stream, requesterMemberNo);
      // Written as a raw Int32 through HostToNetworkOrder, and matched by ReadInt32 with
      // NetworkToHostOrder in Load.
      stream.Write(System.Net.IPAddress.HostToNetworkOrder(memberNoList.Count));
      System.Collections.Generic.List<long>.Enumerator __enumMemberNoList = memberNoList.GetEnumerator();
      while (__enumMemberNoList.MoveNext()) {
        long memberNoListObject = __enumMemberNoList.Current;
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNoListObject);
      }

      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
      RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
      RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, past);
    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqGetRankingListByMemberNoList2.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      requesterMemberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
      // Without the clear, a second Load on the same instance would append to the earlier members.
      memberNoList.Clear();
      int memberNoListLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
      int memberNoListIndex;
      // A zero or negative count skips the loop, so no member longs are read.
      for (memberNoListIndex = 0; memberNoListIndex < memberNoListLength; memberNoListIndex++) {
        long memberNoListSubObject = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        memberNoList.Add(memberNoListSubObject);
      }

      gameNo = (int) RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rankingKey);
      // Nothing is read after past; any remaining bytes stay in the stream for whatever reads
      // next.
      past = (bool) RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
    }

    public override void SetSubMessageFlag(bool bSubMessageFlag) {
      this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag() {
      return bSubMessageFlag;
    }
  }
}
