/*
 * Reads and writes a presence-data request made of a ReqHeader and a list of member numbers. Save
 * writes the optional message ID, the header, a big-endian element count and then each number.
 * Load reads the same sequence back, and GetLength adds up the same pieces.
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
public sealed class ReqGetPresenceDataList : IMessage
{
public const int nMsgID = 231116378;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public List<long> memberNoList = new List<long>();
public ReqGetPresenceDataList()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqGetPresenceDataList";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
// Fixed size of the count prefix, which Save writes directly as a 4-byte int rather than through
// Serializer.
nBodyLen += 4;
foreach(long memberNo in memberNoList) {
nBodyLen += Serializer.GetLongLength(memberNo);
}
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveMessage(stream, header);
stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count));
foreach(long memberNo in memberNoList) {
Serializer.SaveLong(stream, memberNo);
}
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("ReqGetPresenceDataList.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
memberNoList.Clear();
// The count is read from the stream in network byte order. A zero or negative value leaves the
// list empty; otherwise each loop pass reads one long.
int i__memberNoList_cnt = IPAddress.NetworkToHostOrder(stream.ReadInt32());
for(int i__memberNoList=0;i__memberNoList<i__memberNoList_cnt;++i__memberNoList) {
long memberNo = Serializer.LoadLong(stream);
memberNoList.Add(memberNo);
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
