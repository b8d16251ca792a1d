/*
 * Serializes a response holding a header and four text fields, type, stateYn, beginYmdt and
 * endYmdt, all encoded as UTF-8. Save writes them in declaration order after the optional message
 * ID and the header. GetLength sums the same pieces, and Load reads them back in that order. The
 * fields stay plain strings: no dates or flags are parsed here.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetGameMaintenanceState : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 218593578;
      /// <summary>
      /// Controls whether the leading message ID is part of the encoding. It stays false unless
      /// SetSubMessageFlag changes it, and Save and Load must run with the same value.
      /// </summary>
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      public string type;
      public string stateYn;
      public string beginYmdt;
      public string endYmdt;
      
      public AnsGetGameMaintenanceState()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsGetGameMaintenanceState";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        // Each string is sized with the same UTF-8 encoding that Save uses, so the sum matches the
        // written byte count only while both name the same encoding.
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(type, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(stateYn, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(beginYmdt, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(endYmdt, "utf-8");
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, type, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, stateYn, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, beginYmdt, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, endYmdt, "utf-8");
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != AnsGetGameMaintenanceState.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsGetGameMaintenanceState.Load() - Invalid message identifier");
          }
        }
        // The four strings carry no per-field tags and are matched purely by position. Swapping
        // two lines here without the same swap in Save puts one field's value into another.
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        type = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        stateYn = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        beginYmdt = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        endYmdt = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
