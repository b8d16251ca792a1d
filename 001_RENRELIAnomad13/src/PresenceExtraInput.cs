/*
 * Reads and writes one presence-extra entry to and from a binary stream through the shared
 * Serializer helpers. The entry holds a member number, a setting option and two UTF-8 strings.
 * GetLength, Save and Load walk these fields in the same order, and that order is the wire format,
 * so a change must be made in all three. When the sub-message flag is set, all three methods leave
 * out the leading message ID.
 */
using System.Net;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
using RENRELIA;

namespace RENRELIA.nomad_1_3
{
public sealed class PresenceExtraInput : IMessage
{
public const int nMsgID = 139670298;
/// <summary>
/// Must be set the same way on the writer and the reader. Otherwise one side expects a message ID
/// that the other side never wrote, and every later field is read from the wrong position.
/// </summary>
private bool bSubMessageFlag;
public long	memberNo;
public int settingOption;
public string	extraLogic;
public string	extraDisplay;
public PresenceExtraInput()
{
bSubMessageFlag = false;
}
public override int GetID()
{
return nMsgID;
}
public override string GetName()
{
  return "PresenceExtraInput";
}
public override int GetLength()
{
int nBodyLen = 0;
if(false == bSubMessageFlag) {
nBodyLen += Serializer.GetIntLength(nMsgID);
}
nBodyLen += Serializer.GetLongLength(memberNo);
nBodyLen += Serializer.GetIntLength(settingOption);
nBodyLen += Serializer.GetStringLength(extraLogic, "utf-8");
nBodyLen += Serializer.GetStringLength(extraDisplay, "utf-8");
  return nBodyLen;
}
public override void Save(BinaryWriter stream)
{
if(false == bSubMessageFlag) {
stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
}
Serializer.SaveLong(stream, memberNo);
Serializer.SaveInt(stream, settingOption);
Serializer.SaveString(stream, extraLogic, "utf-8");
Serializer.SaveString(stream, extraDisplay, "utf-8");
}
public override void Load(BinaryReader stream)
{
if(false == bSubMessageFlag) {
int messageID;
// Reads the ID as a big-endian 32-bit int, to match the HostToNetworkOrder write in Save. A
// mismatch throws before any field is read.
messageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
if(nMsgID != messageID) {
throw new XDRException("PresenceExtraInput.Load() - Invalid message identifier");
}
}
memberNo = Serializer.LoadLong(stream);
settingOption = Serializer.LoadInt(stream);
extraLogic = Serializer.LoadString(stream, "utf-8");
extraDisplay = Serializer.LoadString(stream, "utf-8");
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
