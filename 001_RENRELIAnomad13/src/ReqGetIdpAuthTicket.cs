/*
 * Reads and writes a request that carries a ReqHeader, a member number and a UTF-8 idpCode to and
 * from a binary stream. Unless the sub-message flag is set, the message ID comes first in network
 * byte order, and Load rejects a stream whose first int differs. GetLength must sum the same
 * fields that Save writes, in the order Load reads them.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqGetIdpAuthTicket : IMessage
{
public const int nMsgID = 228148314;
private bool bSubMessageFlag;
/// <summary>
/// Created together with the message so Save can write it without a null check. Load fills this
/// same instance rather than replacing it.
/// </summary>
public ReqHeader header = new ReqHeader();
public long memberNo;
public string	idpCode;
public ReqGetIdpAuthTicket()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqGetIdpAuthTicket";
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
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqGetIdpAuthTicket.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
idpCode = Serializer.LoadString(stream, "utf-8");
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
