/*
 * Serializes a small record of three UTF-8 strings, memberId, opponent and result, with no header.
 * Save writes them after the optional message ID, GetLength sums their sizes, and Load reads them
 * back in the same order.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class RelationResult : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 12339402;
      private bool bSubMessageFlag;
      public string memberId;
      public string opponent;
      /// <summary>
      /// This is text, unlike the integer result in the response messages, so it is sized and
      /// written with the string routines.
      /// </summary>
      public string result;
      
      public RelationResult()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "RelationResult";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        // The ID counts toward the length only when it is actually written, which keeps GetLength
        // equal to Save's output in both flag states.
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberId, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(opponent, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(result, "utf-8");
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberId, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, opponent, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, result, "utf-8");
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != RelationResult.nMsgID) {
            throw new RENRELIA.XDR.XDRException("RelationResult.Load() - Invalid message identifier");
          }
        }
        // The strings are read back by position only, memberId first. Any reordering must be made
        // in Save and GetLength too.
        memberId = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        opponent = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        result = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
