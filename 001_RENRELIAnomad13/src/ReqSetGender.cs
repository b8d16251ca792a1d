/*
 * Reads and writes a gender-setting request made of a ReqHeader, a member number and a UTF-8
 * gender string. Unless the sub-message flag is set, Save starts with nMsgID in big-endian order,
 * and Load throws XDRException if the first int it reads differs. The field order must stay the
 * same in GetLength, Save and Load, since the stream carries no field names.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqSetGender : IMessage
{
public const int nMsgID = 64635402;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public long memberNo;
public string	gender;
public ReqSetGender()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqSetGender";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
nBodyLen += Serializer.GetLongLength(memberNo);
nBodyLen += Serializer.GetStringLength(gender, "utf-8");
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
Serializer.SaveLong(stream, memberNo);
// Encoded as UTF-8 here and decoded as UTF-8 in Load. The two encoding names must match, or
// non-ASCII text will not round-trip.
Serializer.SaveString(stream, gender, "utf-8");
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqSetGender.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
gender = Serializer.LoadString(stream, "utf-8");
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
