/*
 * Serializes a response made of a header and an integer result, with the message ID first unless
 * the sub-message flag is set. GetLength, Save and Load each handle the ID, the header and the
 * result in that order.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsSingleGameSendCustomData : RENRELIA.XDR.IMessage
    {
      /// <summary>
      /// Only this value separates this response on the wire from the other header-plus-result
      /// responses with the same layout.
      /// </summary>
      public const int nMsgID = 11355978;
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      public int result;
      
      public AnsSingleGameSendCustomData()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsSingleGameSendCustomData";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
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
          // Consumes 4 bytes even when the ID turns out wrong, so after the exception the stream
          // is no longer at the start of the message.
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != AnsSingleGameSendCustomData.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsSingleGameSendCustomData.Load() - Invalid message identifier");
          }
        }
        // The header must be read before result because Save writes it first; reading result first
        // would take header bytes as the integer.
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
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
