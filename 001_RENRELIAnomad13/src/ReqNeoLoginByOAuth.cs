/*
 * Encodes an OAuth login request made of a ReqHeader, strings for domain, provider and client, an
 * int game number, two more strings, and nested OAuth profile, OAuth credentials and device data
 * messages. GetLength, Save and Load share one member order, and the nested parts go through
 * Serializer's message helpers. It has no clientUUID or token string, unlike the auto-login
 * request, so the two layouts are not interchangeable even though both start with a header.
 */
namespace RENRELIA.nomad_1_3
{
using System;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

public sealed class ReqNeoLoginByOAuth : IMessage
{ 
	public const int nMsgID = 204682122;
	
	private bool bSubMessageFlag;
	
	public ReqNeoLoginByOAuth()
	{
		bSubMessageFlag = false;
	}
	
	public override int GetID()
	{
		return nMsgID;
	}
	
	public override string GetName()
	{
		return "ReqNeoLoginByOAuth";
	}
	
	public override int GetLength()
	{
		int nLength = 0;
	
		// header field
		if(!bSubMessageFlag)
		{
			nLength += Serializer.GetIntLength(ReqNeoLoginByOAuth.nMsgID);
		}
	
		nLength += Serializer.GetMessageLength(this.header);
		nLength += Serializer.GetStringLength(this.serviceDomain, "utf-8");
		nLength += Serializer.GetStringLength(this.oAuthProvider, "utf-8");
		nLength += Serializer.GetStringLength(this.clientID, "utf-8");
		// gameNo is an int placed after clientID. It uses the int helpers in all three methods so
		// that its width matches on the writing and the reading side.
		nLength += Serializer.GetIntLength(this.gameNo);
		nLength += Serializer.GetStringLength(this.endpoint, "utf-8");
		nLength += Serializer.GetStringLength(this.reserved, "utf-8");
		nLength += Serializer.GetMessageLength(this.oAuthProfile);
		nLength += Serializer.GetMessageLength(this.oAuthData);
		nLength += Serializer.GetMessageLength(this.biData);
	
		return nLength; 
	}
	
	public override void Save(BinaryWriter stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			// Big-endian conversion here pairs with NetworkToHostOrder in Load, so the ID check
			// works regardless of host byte order.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(ReqNeoLoginByOAuth.nMsgID));
		}

		Serializer.SaveMessage(stream, this.header);
		Serializer.SaveString(stream, this.serviceDomain, "utf-8");
		Serializer.SaveString(stream, this.oAuthProvider, "utf-8");
		Serializer.SaveString(stream, this.clientID, "utf-8");
		Serializer.SaveInt(stream, this.gameNo);
		Serializer.SaveString(stream, this.endpoint, "utf-8");
		Serializer.SaveString(stream, this.reserved, "utf-8");
		Serializer.SaveMessage(stream, this.oAuthProfile);
		Serializer.SaveMessage(stream, this.oAuthData);
		Serializer.SaveMessage(stream, this.biData);
	}
	
	
	public override void Load(BinaryReader stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			int nTmpMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if(nTmpMsgID != ReqNeoLoginByOAuth.nMsgID)
			{
				// Raised when the stream starts with a different message's ID. At that point no
				// field has been loaded yet.
				throw new XDRException("ReqNeoLoginByOAuth.Load() - Invalid message identifier");
			}
		}


		Serializer.LoadMessage(stream, this.header);
		this.serviceDomain = Serializer.LoadString(stream, "utf-8");
		this.oAuthProvider = Serializer.LoadString(stream, "utf-8");
		this.clientID = Serializer.LoadString(stream, "utf-8");
		this.gameNo = Serializer.LoadInt(stream);
		this.endpoint = Serializer.LoadString(stream, "utf-8");
		this.reserved = Serializer.LoadString(stream, "utf-8");
		// Profile, credentials and device data are read in the same sequence Save writes them.
		// Reordering any one of them would make each nested Load read another message's bytes.
		Serializer.LoadMessage(stream, this.oAuthProfile);
		Serializer.LoadMessage(stream, this.oAuthData);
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
public String oAuthProvider;
public String clientID;
public int gameNo;
public String endpoint;
public String reserved;
public NeoLoginReqOAuthProfile oAuthProfile = new NeoLoginReqOAuthProfile();
public NeoLoginReqOAuthData oAuthData = new NeoLoginReqOAuthData();
public NeoLoginReqBiData biData = new NeoLoginReqBiData();
}
}
