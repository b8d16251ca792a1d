/*
 * Encodes a set-online request carrying a ReqHeader, a domain string, an int game number, a long
 * member number, three more strings, and a nested device data message. GetLength, Save and Load
 * process these in the same order through the Serializer helpers. The big-endian ID header is
 * present only while the sub-message flag is clear.
 */
namespace RENRELIA.nomad_1_3
{
using System;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

public sealed class ReqNeoSetOnline : IMessage
{ 
	public const int nMsgID = 123449050;
	
	private bool bSubMessageFlag;
	
	public ReqNeoSetOnline()
	{
		bSubMessageFlag = false;
	}
	
	public override int GetID()
	{
		return nMsgID;
	}
	
	public override string GetName()
	{
		return "ReqNeoSetOnline";
	}
	
	public override int GetLength()
	{
		int nLength = 0;
	
		// header field
		if(!bSubMessageFlag)
		{
			nLength += Serializer.GetIntLength(ReqNeoSetOnline.nMsgID);
		}
	
		nLength += Serializer.GetMessageLength(this.header);
		nLength += Serializer.GetStringLength(this.serviceDomain, "utf-8");
		nLength += Serializer.GetIntLength(this.gameNo);
		// memberNo is a long, so it uses the long helpers here, in Save and in Load. Using the int
		// helpers in any one place would change its width and shift every later field.
		nLength += Serializer.GetLongLength(this.memberNo);
		nLength += Serializer.GetStringLength(this.endpoint, "utf-8");
		nLength += Serializer.GetStringLength(this.clientID, "utf-8");
		nLength += Serializer.GetStringLength(this.token, "utf-8");
		nLength += Serializer.GetMessageLength(this.biData);
	
		return nLength; 
	}
	
	public override void Save(BinaryWriter stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(ReqNeoSetOnline.nMsgID));
		}

		Serializer.SaveMessage(stream, this.header);
		Serializer.SaveString(stream, this.serviceDomain, "utf-8");
		Serializer.SaveInt(stream, this.gameNo);
		Serializer.SaveLong(stream, this.memberNo);
		Serializer.SaveString(stream, this.endpoint, "utf-8");
		Serializer.SaveString(stream, this.clientID, "utf-8");
		Serializer.SaveString(stream, this.token, "utf-8");
		// Device data is the only nested message after the header, and it is written last.
		Serializer.SaveMessage(stream, this.biData);
	}
	
	
	public override void Load(BinaryReader stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			int nTmpMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			// Compares the decoded ID with nMsgID before reading anything else, so a stream
			// holding a different message type is rejected at once.
			if(nTmpMsgID != ReqNeoSetOnline.nMsgID)
			{
				throw new XDRException("ReqNeoSetOnline.Load() - Invalid message identifier");
			}
		}


		Serializer.LoadMessage(stream, this.header);
		this.serviceDomain = Serializer.LoadString(stream, "utf-8");
		this.gameNo = Serializer.LoadInt(stream);
		this.memberNo = Serializer.LoadLong(stream);
		this.endpoint = Serializer.LoadString(stream, "utf-8");
		this.clientID = Serializer.LoadString(stream, "utf-8");
		this.token = Serializer.LoadString(stream, "utf-8");
		Serializer.LoadMessage(stream, this.biData);
	}
	
	
	public override void SetSubMessageFlag(bool bSubMessageFlag)
	{
		this.bSubMessageFlag = bSubMessageFlag;
	}
	
	
	public override bool GetSubMessageFlag()
	{
		return this.bSubMessageFlag;
	}
	
public ReqHeader header = new ReqHeader();
public String serviceDomain;
public int gameNo;
public long memberNo;
public String endpoint;
public String clientID;
public String token;
/// <summary>
/// Created at construction so that Load has an instance to fill, because the result of LoadMessage
/// is not assigned to the field.
/// </summary>
public NeoLoginReqBiData biData = new NeoLoginReqBiData();
}
}
