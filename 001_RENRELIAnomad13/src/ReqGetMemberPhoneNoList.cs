/*
 * Reads and writes a request that holds a ReqHeader and a list of member numbers. The list goes on
 * the wire as a count followed by each number, and GetLength follows that layout. The size it
 * reports matches the bytes Save produces only if the list is not changed between the two calls.
 * Without the sub-message flag, the message ID comes first and Load checks it.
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
public sealed class ReqGetMemberPhoneNoList : IMessage
{
public const int nMsgID = 140995290;
private bool bSubMessageFlag;
public ReqHeader header = new ReqHeader();
public List<long> memberNoList = new List<long>();
public ReqGetMemberPhoneNoList()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "ReqGetMemberPhoneNoList";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetMessageLength(header);
// The list count is written with BinaryWriter.Write(int), which is always 4 bytes. For example,
// three member numbers add 4 plus three long lengths.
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
throw new XDRException("ReqGetMemberPhoneNoList.Load() - Invalid message identifier");
}
}
Serializer.LoadMessage(stream, header);
// Cleared first so that loading into a reused instance replaces the old numbers instead of adding
// to them.
memberNoList.Clear();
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
