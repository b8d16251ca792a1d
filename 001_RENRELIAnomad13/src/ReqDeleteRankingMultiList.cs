/*
 * Carries a request header followed by a counted list of DeleteRankingInfo entries, and converts
 * both to and from a binary stream. On the wire the optional message ID comes first, then the
 * header, then an Int32 entry count, then each entry through the serializer's message routines.
 * GetLength, Save and Load must keep this order in step. Load replaces the list's contents rather
 * than appending to them.
 */
namespace RENRELIA.nomad_1_3 {
  public sealed class ReqDeleteRankingMultiList : RENRELIA.XDR.IMessage {
    public const int nMsgID = 241096010;
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public System.Collections.Generic.List<DeleteRankingInfo> deleteRankingInfoList = new System.Collections.Generic.List<DeleteRankingInfo>();
    public ReqDeleteRankingMultiList () {
      bSubMessageFlag = false;
    }

    public override int GetID() {
      return nMsgID;
    }

    public override string GetName() {
      return "ReqDeleteRankingMultiList";
    }

    public override int GetLength() {
      int __nLen = 0;
      if (!bSubMessageFlag) {
        __nLen += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
      }

      __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
      // The literal 4 covers the Int32 entry count that Save writes directly with stream.Write; an
      // empty list still costs these 4 bytes.
      __nLen += 4;
      System.Collections.Generic.List<DeleteRankingInfo>.Enumerator __enumDeleteRankingInfoList = deleteRankingInfoList.GetEnumerator();
      while (__enumDeleteRankingInfoList.MoveNext()) {
        // Each entry is sized through GetMessageLength, the same path Save pairs with SaveMessage,
        // so the two stay in agreement.
        RENRELIA.XDR.IMessage deleteRankingInfoListObject = __enumDeleteRankingInfoList.Current;
        __nLen += RENRELIA.XDR.Translator.Serializer.GetMessageLength(deleteRankingInfoListObject);
      }

      return __nLen;
    }

    public override void Save(System.IO.BinaryWriter stream) {
      if (!bSubMessageFlag) {
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
      }

      RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
      // The count is written as a raw Int32 converted with HostToNetworkOrder, and must equal the
      // number of entries that follow, because Load reads exactly that many.
      stream.Write(System.Net.IPAddress.HostToNetworkOrder(deleteRankingInfoList.Count));
      System.Collections.Generic.List<DeleteRankingInfo>.Enumerator __enumDeleteRankingInfoList = deleteRankingInfoList.GetEnumerator();
      while (__enumDeleteRankingInfoList.MoveNext()) {
        RENRELIA.XDR.IMessage deleteRankingInfoListObject = __enumDeleteRankingInfoList.Current;
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, deleteRankingInfoListObject);
      }

    }

    public override void Load(System.IO.BinaryReader stream) {
      if (!bSubMessageFlag) {
        int __nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (__nMsgID != nMsgID) {
          throw new RENRELIA.XDR.XDRException("ReqDeleteRankingMultiList.Load() - Invalid message identifier");
        }

      }

      RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
      // Clearing first means a reused instance ends up holding only the entries read from this
      // stream.
      deleteRankingInfoList.Clear();
      // A count of zero or below skips the loop and leaves the list empty.
      int deleteRankingInfoListLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
      int deleteRankingInfoListIndex;
      for (deleteRankingInfoListIndex = 0; deleteRankingInfoListIndex < deleteRankingInfoListLength; deleteRankingInfoListIndex++) {
        // A fresh DeleteRankingInfo is built for every entry, so loaded entries never share an
        // object.
        RENRELIA.nomad_1_3.DeleteRankingInfo deleteRankingInfoListSubObject = new RENRELIA.nomad_1_3.DeleteRankingInfo();
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, deleteRankingInfoListSubObject);
        deleteRankingInfoList.Add(deleteRankingInfoListSubObject);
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
