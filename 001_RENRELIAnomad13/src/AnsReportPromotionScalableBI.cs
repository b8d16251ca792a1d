/*
 * Serializes a short response of a header and one integer result, preceded by the message ID
 * unless the sub-message flag is set. GetLength, Save and Load handle these pieces in the same
 * order, so the size reported matches the bytes written.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsReportPromotionScalableBI : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 201719434;
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      public int result;
      
      public AnsReportPromotionScalableBI()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsReportPromotionScalableBI";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        // The header is itself a message, so its length comes from the Serializer rather than a
        // fixed number here.
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(result);
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, result);
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          // Only the ID is checked. The header and result that follow are read without further
          // validation in this method.
          if(nMsgID != AnsReportPromotionScalableBI.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsReportPromotionScalableBI.Load() - Invalid message identifier");
          }
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        // Result is read last, after the header, in the same position Save writes it.
        result = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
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
