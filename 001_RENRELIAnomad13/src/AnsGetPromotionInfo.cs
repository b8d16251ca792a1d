/*
 * Serializes a promotion response made of a header, an integer result, three booleans, two integer
 * codes and three nested Promotion records. The nested records are written through SaveMessage and
 * sized through GetMessageLength, so each contributes its own encoding to this message. GetLength,
 * Save and Load all visit the fields in the same sequence, and that position is the only thing
 * telling the three Promotion records apart on the wire. The sub-message flag, false by default,
 * controls whether the message ID leads the encoding.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetPromotionInfo : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 39777642;
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      public int result;
      public bool rewardCheckByInstall;
      public bool rewardCheck;
      public bool promoCheck;
      public int eventType;
      public int promotionType;
      /// <summary>
      /// The three Promotion fields start as fresh instances because LoadMessage fills an existing
      /// object in place rather than returning a new one. Load depends on them being present.
      /// </summary>
      public RENRELIA.nomad_1_3.Promotion promoInfo = new RENRELIA.nomad_1_3.Promotion();
      public RENRELIA.nomad_1_3.Promotion rewardInfoByInstall = new RENRELIA.nomad_1_3.Promotion();
      public RENRELIA.nomad_1_3.Promotion rewardInfo = new RENRELIA.nomad_1_3.Promotion();
      
      public AnsGetPromotionInfo()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsGetPromotionInfo";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(result);
        // The three booleans are sized one by one with GetBooleanLength rather than packed
        // together, mirroring the three separate SaveBoolean calls.
        nLength += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(rewardCheckByInstall);
        nLength += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(rewardCheck);
        nLength += RENRELIA.XDR.Translator.Serializer.GetBooleanLength(promoCheck);
        nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(eventType);
        nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(promotionType);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(promoInfo);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rewardInfoByInstall);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(rewardInfo);
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        // The order here is header, result, the three booleans, eventType, promotionType, then
        // promoInfo, rewardInfoByInstall and rewardInfo. Load and GetLength follow the same order.
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, result);
        RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, rewardCheckByInstall);
        RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, rewardCheck);
        RENRELIA.XDR.Translator.Serializer.SaveBoolean(stream, promoCheck);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, eventType);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, promotionType);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, promoInfo);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rewardInfoByInstall);
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, rewardInfo);
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != AnsGetPromotionInfo.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsGetPromotionInfo.Load() - Invalid message identifier");
          }
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        result = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        rewardCheckByInstall = RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
        rewardCheck = RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
        promoCheck = RENRELIA.XDR.Translator.Serializer.LoadBoolean(stream);
        eventType = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        promotionType = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
        // The three records share one type, so swapping their order here would load promoInfo's
        // data into rewardInfoByInstall without any error.
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, promoInfo);
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rewardInfoByInstall);
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, rewardInfo);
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
