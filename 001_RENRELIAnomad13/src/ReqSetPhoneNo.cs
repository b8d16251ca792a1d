/*
 * Reads and writes a request holding a ReqHeader, a member number and an int certificationNo. Save
 * writes the optional big-endian message ID, the header, the long and then the int. Load reads the
 * same sequence, and GetLength adds the size Serializer reports for each part.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqSetPhoneNo : IMessage
{
public const int nMsgID = 19813322;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public long	memberNo;
/// <summary>
/// Stored and sent as a 32-bit int, so any leading zeros in the value are lost.
/// </summary>
public int certificationNo;
public ReqSetPhoneNo()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqSetPhoneNo";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
nBodyLen += Serializer.GetLongLength(memberNo);
nBodyLen += Serializer.GetIntLength(certificationNo);
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
Serializer.SaveLong(stream, memberNo);
// Must come after memberNo, because Load reads the long first and then the int.
Serializer.SaveInt(stream, certificationNo);
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqSetPhoneNo.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNo = Serializer.LoadLong(stream);
certificationNo = Serializer.LoadInt(stream);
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
