/*
 * Serializes a response of a header, three UTF-8 strings (title, contents, useYn) and an integer
 * osNo. GetLength, Save and Load walk these fields in one fixed order, with the message ID first
 * unless the sub-message flag is set. The integer comes last, so a reader must consume all three
 * strings before reaching it.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetNoticeInfo : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 214512330;
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      public string title;
      public string contents;
      public string useYn;
      /// <summary>
      /// Encoded through the Serializer's int routines, last in the record after the three strings.
      /// </summary>
      public int osNo;
      
      public AnsGetNoticeInfo()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsGetNoticeInfo";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(title, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(contents, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(useYn, "utf-8");
        // Sized with GetIntLength so the total stays consistent with SaveInt below, whatever width
        // the Serializer gives an int.
        nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(osNo);
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, title, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, contents, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, useYn, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, osNo);
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          // A different ID means the stream holds some other message type. The exception stops
          // Load before title or any later field is overwritten.
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != AnsGetNoticeInfo.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsGetNoticeInfo.Load() - Invalid message identifier");
          }
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        title = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        contents = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        useYn = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        osNo = RENRELIA.XDR.Translator.Serializer.LoadInt(stream);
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
