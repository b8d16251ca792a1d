/*
 * Reads and writes a request carrying a ReqHeader, a member number and three UTF-8 strings:
 * idpCode, idpId and idpAuthTicket. Save writes the optional message ID followed by those fields,
 * and Load reads them back in the same order. GetLength predicts the byte count by summing the
 * size Serializer reports for each one. The three strings sit next to each other and share one
 * encoding, so swapping two of them in Save or Load would put values into the wrong fields.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqSetIdpAuthTicket : IMessage
{
public const int nMsgID = 60248650;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public long memberNo;
public string	idpCode;
public string	idpId;
public string	idpAuthTicket;
public ReqSetIdpAuthTicket()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqSetIdpAuthTicket";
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
nBodyLen += Serializer.GetStringLength(idpAuthTicket, "utf-8");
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
Serializer.SaveString(stream, idpAuthTicket, "utf-8");
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqSetIdpAuthTicket.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
idpCode = Serializer.LoadString(stream, "utf-8");
idpId = Serializer.LoadString(stream, "utf-8");
// Read last because Save writes it last. The header and all earlier fields must already have been
// consumed.
idpAuthTicket = Serializer.LoadString(stream, "utf-8");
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
