/*
 * Serializes a request made of a header, one member number and a counted list of target member
 * numbers. After the optional message ID the layout is header, memberNo, an Int32 count, then each
 * target as a long. GetLength sums the same parts that Save writes. Load reads them back in the
 * same order, clearing the list first.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqGetBothRelationList : RENRELIA.XDR.IMessage {
    public const int nMsgID = 137518730;
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long memberNo;
    public System.Collections.Generic.List<long> targetMemberNoList = new System.Collections.Generic.List<long>();
    public ReqGetBothRelationList () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqGetBothRelationList";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(memberNo);
      // Fixed 4 bytes for the Int32 count written straight to the stream; with three targets, this
      // part totals 4 plus three GetLongLength results.
      __nLen += 4;
      System.Collections.Generic.List<long>.Enumerator __enumTargetMemberNoList = targetMemberNoList.GetEnumerator();
      while (__enumTargetMemberNoList.MoveNext()) {
        long targetMemberNoListObject = __enumTargetMemberNoList.Current;
        __nLen += RENRELIA.XDR.Translator.Serializer.GetLongLength(targetMemberNoListObject);
      }

      return __nLen;
    }

    public override void Save(System.IO.BinaryWriter stream) {
      if (!bSubMessageFlag) {
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }

      RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
      RENRELIA.XDR.Translator.Serializer.SaveLong(stream, memberNo);
      // The count goes first so Load knows how many longs to read; duplicate targets are written
      // as they are.
      stream.Write(System.Net.IPAddress.HostToNetworkOrder(targetMemberNoList.Count));
      System.Collections.Generic.List<long>.Enumerator __enumTargetMemberNoList = targetMemberNoList.GetEnumerator();
      while (__enumTargetMemberNoList.MoveNext()) {
        long targetMemberNoListObject = __enumTargetMemberNoList.Current;
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, targetMemberNoListObject);
      }

    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqGetBothRelationList.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      memberNo = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
      // Without this clear, loading into an already used instance would append to the old targets.
      targetMemberNoList.Clear();
      // A zero or negative count leaves the list empty and reads no further longs.
      int targetMemberNoListLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
      int targetMemberNoListIndex;
      for (targetMemberNoListIndex = 0; targetMemberNoListIndex < targetMemberNoListLength; targetMemberNoListIndex++) {
        long targetMemberNoListSubObject = (long) RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        targetMemberNoList.Add(targetMemberNoListSubObject);
      }

    }

    public override void SetSubMessageFlag(bool bSubMessageFlag) {
      this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag() {
      return bSubMessageFlag;
    }
  }
}
