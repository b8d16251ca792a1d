/*
 * Serializes a response holding a header, a list of opponent strings and a text message. The list
 * goes on the wire as a 4-byte big-endian element count followed by each string. GetLength
 * therefore adds 4 for the count plus each string's length, matching what Save emits. Load clears
 * the list and rebuilds it from the count it reads.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class AnsAmigoMatesList : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 111189098;
      private bool bSubMessageFlag;
      public RENRELIA.nomad_1_3.AnsHeader header = new RENRELIA.nomad_1_3.AnsHeader();
      /// <summary>
      /// Starts empty, so Save and GetLength can iterate it at once and Load has an instance to
      /// clear and refill.
      /// </summary>
      public System.Collections.Generic.List<string> opponents = new System.Collections.Generic.List<string>();
      public string returnMessage;
      
      public AnsAmigoMatesList()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "AnsAmigoMatesList";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        nLength += RENRELIA.XDR.Translator.Serializer.GetMessageLength(header);
        // This is the size of the element count, which Save writes with BinaryWriter.Write(int),
        // always 4 bytes. It is added even when the list is empty.
        nLength += 4;
        foreach (string _text in opponents)
        {
          nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(_text, "utf-8");
        }
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(returnMessage, "utf-8");
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        RENRELIA.XDR.Translator.Serializer.SaveMessage(stream, header);
        // For two opponents this writes the count 2 as the bytes 00 00 00 02, then each string,
        // then returnMessage.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(opponents.Count));
        foreach (string _text in opponents)
        {
          RENRELIA.XDR.Translator.Serializer.SaveString(stream, _text, "utf-8");
        }
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, returnMessage, "utf-8");
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != AnsAmigoMatesList.nMsgID) {
            throw new RENRELIA.XDR.XDRException("AnsAmigoMatesList.Load() - Invalid message identifier");
          }
        }
        RENRELIA.XDR.Translator.Serializer.LoadMessage(stream, header);
        // Clearing first makes a second Load on the same object replace the list rather than
        // append to it. A count of zero or below leaves the list empty.
        opponents.Clear();
        int _opponents_nLength = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        for (int _opponents_index = 0; _opponents_index < _opponents_nLength; _opponents_index++)
        {
          string _tempMsg = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
          opponents.Add(_tempMsg);
        }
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
