/*
 * Reads and writes a request holding a ReqHeader, a member number and a UTF-8 todayWord string.
 * With the sub-message flag clear, Save starts with nMsgID in network byte order, and Load rejects
 * any other leading value with XDRException. The header, the number and the string follow in that
 * fixed order in Save, Load and GetLength alike.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqSetTodayWord : IMessage
{
public const int nMsgID = 48290874;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public long memberNo;
public string	todayWord;
public ReqSetTodayWord()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqSetTodayWord";
}
public override int GetLength()
{
// Starts at zero and adds the size of each part in wire order. The ID is counted only when Save
// would write it.
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
nBodyLen += Serializer.GetLongLength(memberNo);
nBodyLen += Serializer.GetStringLength(todayWord, "utf-8");
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
Serializer.SaveLong(stream, memberNo);
Serializer.SaveString(stream, todayWord, "utf-8");
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqSetTodayWord.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
todayWord = Serializer.LoadString(stream, "utf-8");
}
public override void SetSubMessageFlag(bool bSubMessageFlag)
{
this.bSubMessageFlag = bSubMessageFlag;
}
public override bool GetSubMessageFlag()
{
return this.bSubMessageFlag;
}
}
}
