/*
 * Reads and writes a request that holds only a ReqHeader and a member number. Save writes the
 * message ID in network byte order unless the sub-message flag is set, then the header and the
 * number. Load reads them back in that order and throws XDRException when the leading ID does not
 * equal nMsgID. GetLength adds up the same parts.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqNotifySyncMemberInfo : IMessage
{
public const int nMsgID = 220803834;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public long memberNo;
public ReqNotifySyncMemberInfo()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqNotifySyncMemberInfo";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
nBodyLen += Serializer.GetLongLength(memberNo);
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
Serializer.SaveLong(stream, memberNo);
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqNotifySyncMemberInfo.Load() - Invalid message identifier");
}
}
// The header must be read before memberNo because Save writes it first. Swapping the two would
// misread both.
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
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
