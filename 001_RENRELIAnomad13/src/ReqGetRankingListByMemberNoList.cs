/*
 * Serializes a ranking query covering several members. The fields are header, targetMemberNo, a
 * counted list of member numbers, gameNo, a nested RankingKey, past, offset and count. The list
 * sits in the middle of the layout as an Int32 count followed by that many longs, so every later
 * field depends on the count being right. GetLength, Save and Load follow the same order after the
 * optional message ID. Load clears the list before refilling it.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqGetRankingListByMemberNoList : RENRELIA.XDR.IMessage {
    public const int nMsgID = 221511802;
    /// <summary>
    /// When true, the ID prefix is dropped from length, write and read; it starts false.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long targetMemberNo;
    public System.Collections.Generic.List<long> memberNoList = new System.Collections.Generic.List<long>();
    public int gameNo;
    public RankingKey rankingKey = new RankingKey();
    public bool past;
    public int offset;
    public int count;
    public ReqGetRankingListByMemberNoList () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqGetRankingListByMemberNoList";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(targetMemberNo);
      // 4 bytes for the count that Save writes with stream.Write; with two members the list part
      // is 4 plus two GetLongLength results.
      __nLen += 4;
      System.Collections.Generic.List<long>.Enumerator __enumMemberNoList = memberNoList.GetEnumerator();
      while (__enumMemberNoList.MoveNext()) {
        long memberNoListObject = __enumMemberNoList.Current;
        __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNoListObject);
      }

      // Every field after the list is sized in the same order Save writes it.
      __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(gameNo);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rankingKey);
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
      RENRELIA.XDR.Translator.Serializer.SaveLong(stream, targetMemberNo);
      // The count must match the longs that follow, or Load would read gameNo and the rest from
      // the wrong place.
      stream.Write(System.Net.IPAddress.HostToNetworkOrder(memberNoList.Count));
      System.Collections.Generic.List<long>.Enumerator __enumMemberNoList = memberNoList.GetEnumerator();
      while (__enumMemberNoList.MoveNext()) {
        long memberNoListObject = __enumMemberNoList.Current;
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNoListObject);
      }

      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, gameNo);
      RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rankingKey);
      RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, past);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, offset);
      RENRELIA.XDR.Translator.Serializer.SaveInt(stream, count);
    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqGetRankingListByMemberNoList.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      targetMemberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
      // Clearing keeps a reused instance from mixing old and new member numbers.
      memberNoList.Clear();
      // A count of zero or less reads no members and goes straight on to gameNo.
      int memberNoListLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
      int memberNoListIndex;
      for (memberNoListIndex = 0; memberNoListIndex < memberNoListLength; memberNoListIndex++) {
        long memberNoListSubObject = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        memberNoList.Add(memberNoListSubObject);
      }

      gameNo = (int) RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
      // Filled in place on the existing rankingKey.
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
