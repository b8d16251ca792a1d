/*
 * Reads and writes a request that carries a ReqHeader, a member number and a birth date held as a
 * UTF-8 string. The date is passed through as text, so any format rules are left to whoever fills
 * or reads the field. Save and Load keep the same order: the optional message ID, then the header,
 * the member number and the string. GetLength sums the same items.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqSetBirthDate : IMessage
{
public const int nMsgID = 16726138;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public long memberNo;
/// <summary>
/// Kept as a plain string; nothing here parses or checks it.
/// </summary>
public string	birthDate;
public ReqSetBirthDate()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqSetBirthDate";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
nBodyLen += Serializer.GetLongLength(memberNo);
nBodyLen += Serializer.GetStringLength(birthDate, "utf-8");
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
Serializer.SaveLong(stream, memberNo);
Serializer.SaveString(stream, birthDate, "utf-8");
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
// This check runs only when the ID was read, that is, when the sub-message flag is clear.
if(nMsgID != messageID) {
throw new XDRException("ReqSetBirthDate.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
birthDate = Serializer.LoadString(stream, "utf-8");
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
