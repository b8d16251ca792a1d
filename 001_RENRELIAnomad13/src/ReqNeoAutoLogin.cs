/*
 * Builds an auto-login request from a ReqHeader, several strings, an int game number, and three
 * nested messages for OAuth profile, OAuth credentials and device data. GetLength, Save and Load
 * handle the same members in the same order, and they pass each nested part to Serializer's
 * message helpers. The message ID header is written and checked only while the sub-message flag is
 * clear.
 */
namespace RENRELIA.nomad_1_3
{
using System;
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

public sealed class ReqNeoAutoLogin : IMessage
{ 
	public const int nMsgID = 74839754;
	
	private bool bSubMessageFlag;
	
	public ReqNeoAutoLogin()
	{
		bSubMessageFlag = false;
	}
	
	public override int GetID()
	{
		return nMsgID;
	}
	
	public override string GetName()
	{
		return "ReqNeoAutoLogin";
	}
	
	public override int GetLength()
	{
		int nLength = 0;
	
		// header field
		if(!bSubMessageFlag)
		{
			nLength += Serializer.GetIntLength(ReqNeoAutoLogin.nMsgID);
		}
	
		// The header is measured first and the three nested messages last, matching the order in
		// Save and Load. The nested parts are sized by Serializer.GetMessageLength.
		nLength += Serializer.GetMessageLength(this.header);
		nLength += Serializer.GetStringLength(this.serviceDomain, "utf-8");
		nLength += Serializer.GetStringLength(this.oAuthProvider, "utf-8");
		nLength += Serializer.GetStringLength(this.clientID, "utf-8");
		nLength += Serializer.GetStringLength(this.clientUUID, "utf-8");
		nLength += Serializer.GetStringLength(this.token, "utf-8");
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
			// The ID is converted to big-endian before writing, so Load's NetworkToHostOrder
			// recovers the same value on any host.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(ReqNeoAutoLogin.nMsgID));
		}

		Serializer.SaveMessage(stream, this.header);
		Serializer.SaveString(stream, this.serviceDomain, "utf-8");
		Serializer.SaveString(stream, this.oAuthProvider, "utf-8");
		Serializer.SaveString(stream, this.clientID, "utf-8");
		Serializer.SaveString(stream, this.clientUUID, "utf-8");
		Serializer.SaveString(stream, this.token, "utf-8");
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
			if(nTmpMsgID != ReqNeoAutoLogin.nMsgID)
			{
				throw new XDRException("ReqNeoAutoLogin.Load() - Invalid message identifier");
			}
		}


		// LoadMessage receives the existing header instance and its result is not assigned, so
		// decoded values can reach this object only through that instance. If the field were
		// replaced with null beforehand, LoadMessage would be handed null.
		Serializer.LoadMessage(stream, this.header);
		this.serviceDomain = Serializer.LoadString(stream, "utf-8");
		this.oAuthProvider = Serializer.LoadString(stream, "utf-8");
		this.clientID = Serializer.LoadString(stream, "utf-8");
		this.clientUUID = Serializer.LoadString(stream, "utf-8");
		this.token = Serializer.LoadString(stream, "utf-8");
		this.gameNo = Serializer.LoadInt(stream);
		this.endpoint = Serializer.LoadString(stream, "utf-8");
		this.reserved = Serializer.LoadString(stream, "utf-8");
		// The nested messages are read in the order profile, credentials, device data, which is
		// the same order Save writes them.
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
	
/// <summary>
/// Nested members start non-null at construction, so Load has instances to fill and GetLength and
/// Save have objects to measure and write.
/// </summary>
public ReqHeader header = new ReqHeader();
public String serviceDomain;
public String oAuthProvider;
public String clientID;
public String clientUUID;
public String token;
public int gameNo;
public String endpoint;
public String reserved;
public NeoLoginReqOAuthProfile oAuthProfile = new NeoLoginReqOAuthProfile();
public NeoLoginReqOAuthData oAuthData = new NeoLoginReqOAuthData();
public NeoLoginReqBiData biData = new NeoLoginReqBiData();
}
}
