/*
 * Carries a response holding a header, a 64-bit count and a text message, and converts it to and
 * from a binary stream. GetLength predicts the byte size that Save produces. Load reads the fields
 * back in the order Save wrote them: the optional message ID, the header, the count, then the
 * UTF-8 text. The private sub-message flag, set through SetSubMessageFlag, removes the leading ID
 * from all three, so the writer and the reader must use the same flag value.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsAmigoMateProposedFromCount : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 119063866;
      /// <summary>
      /// False by default, so a standalone message starts with its ID; true drops the ID from the
      /// length, the write and the read alike.
      /// </summary>
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      public long count;
      public string returnMessage;
      
      public AnsAmigoMateProposedFromCount()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsAmigoMateProposedFromCount";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(count);
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(returnMessage, "utf-8");
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, count);
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != AnsAmigoMateProposedFromCount.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsAmigoMateProposedFromCount.Load() - Invalid message identifier");
          }
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        count = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        returnMessage = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
