/*
 * Serializes a response made only of a header and an integer result, with the message ID in front
 * unless the sub-message flag is set. GetLength returns the size of what Save writes, and Load
 * reads the same pieces back in order.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsSingleGameRewardCompletedByInstall : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 31382538;
      /// <summary>
      /// Changed only through SetSubMessageFlag. When true, GetLength, Save and Load all skip the
      /// ID, so a stream written with one setting cannot be read with the other.
      /// </summary>
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      public int result;
      
      public AnsSingleGameRewardCompletedByInstall()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsSingleGameRewardCompletedByInstall";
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
        // Written byte-swapped into network order; Load undoes the swap with NetworkToHostOrder
        // before comparing.
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        RENRELIA.XDR.Translator.Serializer.SaveInt(stream, result);
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != AnsSingleGameRewardCompletedByInstall.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsSingleGameRewardCompletedByInstall.Load() - Invalid message identifier");
          }
        }
        // Fields follow the ID in the order Save wrote them: header first, then result.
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
