/*
 * Serializes one relation record of six UTF-8 strings and a 64-bit socialPoint, and unlike the
 * response messages it has no header. GetLength, Save and Load process groupId, memberId,
 * opponent, relationCode, socialPoint, extraData and regDate in that order. The message ID comes
 * first when the sub-message flag is off. Because the long sits between strings, every string
 * before it must be read completely before socialPoint can be located.
 */
namespace RENRELIA.nomad_1_3
{
    public sealed class RelationInfo : RENRELIA.XDR.IMessage
    {
      public const int nMsgID = 47694970;
      /// <summary>
      /// When true, this record's own ID is dropped from its length, its write and its read. The
      /// default false keeps the ID.
      /// </summary>
      private bool bSubMessageFlag;
      public string groupId;
      public string memberId;
      public string opponent;
      public string relationCode;
      public long socialPoint;
      public string extraData;
      public string regDate;
      
      public RelationInfo()
      {
        bSubMessageFlag = false;
      }
      
      public override int GetID()
      {
        return nMsgID;
      }
      
      public override string GetName()
      {
        return "RelationInfo";
      }
      
      public override int GetLength()
      {
        int nLength = 0;
        if(!bSubMessageFlag)
          nLength += RENRELIA.XDR.Translator.Serializer.GetIntLength(nMsgID);
        // With no header, the length is just the optional ID plus each field in turn, starting
        // with groupId.
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(groupId, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(memberId, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(opponent, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(relationCode, "utf-8");
        // The long is sized with GetLongLength, matching SaveLong below.
        nLength += RENRELIA.XDR.Translator.Serializer.GetLongLength(socialPoint);
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(extraData, "utf-8");
        nLength += RENRELIA.XDR.Translator.Serializer.GetStringLength(regDate, "utf-8");
        return nLength;
      }
      
      public override void Save(System.IO.BinaryWriter stream)
      {
        if(!bSubMessageFlag)
          stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
        // No header precedes the fields: after the optional ID the record begins directly with
        // groupId.
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, groupId, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, memberId, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, opponent, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, relationCode, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveLong(stream, socialPoint);
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, extraData, "utf-8");
        RENRELIA.XDR.Translator.Serializer.SaveString(stream, regDate, "utf-8");
      }
      
      public override void Load(System.IO.BinaryReader stream)
      {
        if(!bSubMessageFlag) {
          int nMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
          if(nMsgID != RelationInfo.nMsgID) {
            throw new RENRELIA.XDR.XDRException("RelationInfo.Load() - Invalid message identifier");
          }
        }
        groupId = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        memberId = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        opponent = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        relationCode = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        // socialPoint is the fifth field. Reading it any earlier would take string bytes as the
        // number.
        socialPoint = RENRELIA.XDR.Translator.Serializer.LoadLong(stream);
        extraData = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
        // regDate stays a string; no date parsing takes place here.
        regDate = RENRELIA.XDR.Translator.Serializer.LoadString(stream, "utf-8");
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
