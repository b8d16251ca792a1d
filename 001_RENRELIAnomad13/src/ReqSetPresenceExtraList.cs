/*
 * Reads and writes a request that carries a ReqHeader, a gameNo and a list of PresenceExtraInput
 * entries. Save writes the optional message ID, the header, gameNo, a 4-byte big-endian count and
 * then each entry through Serializer.SaveMessage. Load reads the count and builds a fresh
 * PresenceExtraInput for each entry. GetLength adds the same pieces using each entry's own
 * reported length, so it stays in step with Save only while the entries do not change between the
 * two calls.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqSetPresenceExtraList : IMessage
{
public const int nMsgID = 158580858;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public int gameNo;
public List<PresenceExtraInput> presenceExtraInputList = new List<PresenceExtraInput>();
public ReqSetPresenceExtraList()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqSetPresenceExtraList";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
nBodyLen += Serializer.GetIntLength(gameNo);
// Count prefix, always 4 bytes. For example, two entries give 4 plus the sum of the two entries'
// message lengths.
nBodyLen += 4;
foreach(IMessage presenceExtraInput in presenceExtraInputList) {
nBodyLen += Serializer.GetMessageLength(presenceExtraInput);
}
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
Serializer.SaveInt(stream, gameNo);
stream.Write(IPAddress.HostToNetworkOrder(presenceExtraInputList.Count));
foreach(IMessage presenceExtraInput in presenceExtraInputList) {
Serializer.SaveMessage(stream, presenceExtraInput);
}
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqSetPresenceExtraList.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
gameNo = Serializer.LoadInt(stream);
presenceExtraInputList.Clear();
int i__presenceExtraInputList_cnt = IPAddress.NetworkToHostOrder(stream.ReadInt32());
for(int i__presenceExtraInputList=0;i__presenceExtraInputList<i__presenceExtraInputList_cnt;++i__presenceExtraInputList) {
// A new instance for each entry, so loaded entries never share state with each other or with the
// earlier contents that Clear dropped.
PresenceExtraInput presenceExtraInput = new PresenceExtraInput();
Serializer.LoadMessage(stream, presenceExtraInput);
presenceExtraInputList.Add(presenceExtraInput);
}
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
