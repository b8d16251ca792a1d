/*
 * Represents a login-status check request built from a ReqHeader, six strings, and two nested
 * messages for OAuth profile and OAuth credentials. Unlike the login requests, it carries no
 * device data and no game number. GetLength, Save and Load go through these members in one shared
 * order using the Serializer helpers. The big-endian message ID header is included only while the
 * sub-message flag is clear.
 */
namespace RENRELIA.nomad_1_3
{
using System;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

public sealed class ReqNeoCheckLoginStatus : IMessage
{ 
	public const int nMsgID = 186625722;
	
	private bool bSubMessageFlag;
	
	public ReqNeoCheckLoginStatus()
	{
		bSubMessageFlag = false;
	}
	
	public override int GetID()
	{
		return nMsgID;
	}
	
	public override string GetName()
	{
		return "ReqNeoCheckLoginStatus";
	}
	
	public override int GetLength()
	{
		int nLength = 0;
	
		// header field
		if(!bSubMessageFlag)
		{
			nLength += Serializer.GetIntLength(ReqNeoCheckLoginStatus.nMsgID);
		}
	
		// The header comes first, the six strings next, and the nested profile and credentials
		// last. Save and Load must keep this same sequence.
		nLength += Serializer.GetMessageLength(this.header);
		nLength += Serializer.GetStringLength(this.serviceDomain, "utf-8");
		nLength += Serializer.GetStringLength(this.oAuthProvider, "utf-8");
		nLength += Serializer.GetStringLength(this.clientID, "utf-8");
		nLength += Serializer.GetStringLength(this.clientUUID, "utf-8");
		nLength += Serializer.GetStringLength(this.token, "utf-8");
		nLength += Serializer.GetStringLength(this.reserved, "utf-8");
		nLength += Serializer.GetMessageLength(this.oAuthProfile);
		nLength += Serializer.GetMessageLength(this.oAuthData);
	
		return nLength; 
	}
	
	public override void Save(BinaryWriter stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(ReqNeoCheckLoginStatus.nMsgID));
		}

		Serializer.SaveMessage(stream, this.header);
		Serializer.SaveString(stream, this.serviceDomain, "utf-8");
		Serializer.SaveString(stream, this.oAuthProvider, "utf-8");
		Serializer.SaveString(stream, this.clientID, "utf-8");
		Serializer.SaveString(stream, this.clientUUID, "utf-8");
		Serializer.SaveString(stream, this.token, "utf-8");
		Serializer.SaveString(stream, this.reserved, "utf-8");
		Serializer.SaveMessage(stream, this.oAuthProfile);
		Serializer.SaveMessage(stream, this.oAuthData);
	}
	
	
	public override void Load(BinaryReader stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			int nTmpMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if(nTmpMsgID != ReqNeoCheckLoginStatus.nMsgID)
			{
				// Thrown after the four ID bytes are consumed and before the header or any string
				// is loaded.
				throw new XDRException("ReqNeoCheckLoginStatus.Load() - Invalid message identifier");
			}
		}


		// Loads into the instance created by the field initializer, because the return value is
		// not assigned here.
		Serializer.LoadMessage(stream, this.header);
		this.serviceDomain = Serializer.LoadString(stream, "utf-8");
		this.oAuthProvider = Serializer.LoadString(stream, "utf-8");
		this.clientID = Serializer.LoadString(stream, "utf-8");
		this.clientUUID = Serializer.LoadString(stream, "utf-8");
		this.token = Serializer.LoadString(stream, "utf-8");
		this.reserved = Serializer.LoadString(stream, "utf-8");
		Serializer.LoadMessage(stream, this.oAuthProfile);
		Serializer.LoadMessage(stream, this.oAuthData);
	}
	
	
	public override void SetSubMessageFlag(bool bSubMessageFlag)
	{
		this.bSubMessageFlag = bSubMessageFlag;
	}
	
	
	public override bool GetSubMessageFlag()
	{
		return this.bSubMessageFlag;
	}
	
/// <summary>
/// header, oAuthProfile and oAuthData are constructed up front, so the message helpers receive
/// existing objects in all three methods unless a caller replaces them.
/// </summary>
public ReqHeader header = new ReqHeader();
public String serviceDomain;
public String oAuthProvider;
public String clientID;
public String clientUUID;
public String token;
public String reserved;
public NeoLoginReqOAuthProfile oAuthProfile = new NeoLoginReqOAuthProfile();
public NeoLoginReqOAuthData oAuthData = new NeoLoginReqOAuthData();
}
}
