/*
 * Serializes a response of a header, an integer result and a list of PromotionEx records. The list
 * is written as a 4-byte big-endian count followed by each record through SaveMessage. GetLength
 * counts those 4 bytes plus each record's own length. Load reads the count, then builds a new
 * PromotionEx for each entry and fills it from the stream.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetPromotionList : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 229644106;
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      public int result;
      /// <summary>
      /// Starts empty, so a fresh response saves a count of zero and no records.
      /// </summary>
      public System.Collections.Generic.List<RENRELIA.nomad_1_3.PromotionEx> promotionList = new System.Collections.Generic.List<RENRELIA.nomad_1_3.PromotionEx>();
      
      public AnsGetPromotionList()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsGetPromotionList";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(result);
        nLength += 4;
        // Each record's size comes from GetMessageLength, the same routine used for the header, so
        // this sum follows what SaveMessage writes for each record.
        foreach (RENRELIA.XDR.IMessage _msg in promotionList)
        {
          nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(_msg);
        }
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, result);
        // The count is written raw with BinaryWriter rather than through SaveInt, which is why
        // GetLength adds a literal 4 for it.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(promotionList.Count));
        foreach (RENRELIA.XDR.IMessage _msg in promotionList)
        {
          RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, _msg);
        }
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != AnsGetPromotionList.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsGetPromotionList.Load() - Invalid message identifier");
          }
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        result = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        promotionList.Clear();
        int _promotionList_nLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        for (int _promotionList_index = 0; _promotionList_index < _promotionList_nLength; _promotionList_index++)
        {
          // A new instance per entry keeps every list element a separate object. For three entries
          // this creates and loads three PromotionEx objects in stream order.
          RENRELIA.nomad_1_3.PromotionEx _tempMsg = new RENRELIA.nomad_1_3.PromotionEx();
          RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, _tempMsg);
          promotionList.Add(_tempMsg);
        }
      }
      
      public override void SetSubMessageFlag(bool bSubMessageFlag)
      {
        this.bSubMessageFlag = bSubMessageFlag;
      }
      
      public override bool GetSubMessageFlag()
      {
        return bSubMessageFlag;
      }
    }
}
