/*
 * Reads and writes a request that sets an allow flag for a member, made of a ReqHeader, a member
 * number and a boolean. GetLength, Save and Load each handle the optional message ID first and
 * then the fields in one fixed order, which forms the wire layout.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqSetAllowedPhoneBook : IMessage
{
public const int nMsgID = 49754986;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public long memberNo;
/// <summary>
/// Written and read through the Serializer boolean helpers. GetLength counts whatever size
/// GetBooleanLength reports for it.
/// </summary>
public bool	allow;
public ReqSetAllowedPhoneBook()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqSetAllowedPhoneBook";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
nBodyLen += Serializer.GetLongLength(memberNo);
nBodyLen += Serializer.GetBooleanLength(allow);
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
Serializer.SaveLong(stream, memberNo);
Serializer.SaveBoolean(stream, allow);
}
public override void Load(BinaryReader stream)
{
// With the flag set, Load expects the header at the current position, because Save with the flag
// set writes no ID.
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqSetAllowedPhoneBook.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
allow = Serializer.LoadBoolean(stream);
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
