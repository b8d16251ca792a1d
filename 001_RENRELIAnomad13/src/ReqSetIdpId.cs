/*
 * Reads and writes a request that pairs a member number with an idpCode and an idpId, behind a
 * ReqHeader. GetLength, Save and Load share one field order. When the sub-message flag is false,
 * that order is preceded by the message ID, which is written and checked in network byte order.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqSetIdpId : IMessage
{
public const int nMsgID = 254114698;
private bool bSubMessageFlag;
/// <summary>
/// Created with the message so Save does not meet a null header. Load reads into this same
/// instance.
/// </summary>
public ReqHeader header = new ReqHeader();
public long memberNo;
public string	idpCode;
public string	idpId;
public ReqSetIdpId()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqSetIdpId";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
nBodyLen += Serializer.GetLongLength(memberNo);
nBodyLen += Serializer.GetStringLength(idpCode, "utf-8");
nBodyLen += Serializer.GetStringLength(idpId, "utf-8");
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
Serializer.SaveLong(stream, memberNo);
Serializer.SaveString(stream, idpCode, "utf-8");
Serializer.SaveString(stream, idpId, "utf-8");
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
// Thrown before any field is touched, so a stream with the wrong ID leaves header, memberNo and
// both strings unchanged.
throw new XDRException("ReqSetIdpId.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
idpCode = Serializer.LoadString(stream, "utf-8");
idpId = Serializer.LoadString(stream, "utf-8");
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
