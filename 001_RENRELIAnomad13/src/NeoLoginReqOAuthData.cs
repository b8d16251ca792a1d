/*
 * Carries OAuth credential values, an integer version, a run of strings and a long expiry, and
 * serializes them through the shared Serializer helpers. GetLength, Save and Load each visit the
 * thirteen fields in one fixed order with matching type helpers, so the size estimate, the written
 * bytes and the read positions stay aligned. A big-endian message ID comes before the fields
 * unless the sub-message flag is set, and Load throws if that ID does not equal nMsgID.
 */
namespace RENRELIA.nomad_1_3
{
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

public sealed class NeoLoginReqOAuthData : IMessage
{ 
	/// <summary>
	/// Load compares this against the decoded first four bytes, so a stream carrying another
	/// message's ID fails rather than being read as this layout.
	/// </summary>
	public const int nMsgID = 102784586;
	
	private bool bSubMessageFlag;
	
	public NeoLoginReqOAuthData()
	{
		bSubMessageFlag = false;
	}
	
	public override int GetID()
	{
		return nMsgID;
	}
	
	public override string GetName()
	{
		return "NeoLoginReqOAuthData";
	}
	
	public override int GetLength()
	{
		int nLength = 0;
	
		// header field
		if(!bSubMessageFlag)
		{
			// The header length is counted under the same flag test that Save and Load use, so an
			// instance with the flag set contributes only its fields.
			nLength += Serializer.GetIntLength(NeoLoginReqOAuthData.nMsgID);
		}
	
		// version is the first field and is an int, not a string, so it must be measured, written
		// and read with the int helpers in all three methods.
		nLength += Serializer.GetIntLength(this.version);
		nLength += Serializer.GetStringLength(this.verifier, "utf-8");
		nLength += Serializer.GetStringLength(this.consumerKey, "utf-8");
		nLength += Serializer.GetStringLength(this.nonce, "utf-8");
		nLength += Serializer.GetStringLength(this.signatureMethod, "utf-8");
		nLength += Serializer.GetStringLength(this.signature, "utf-8");
		nLength += Serializer.GetStringLength(this.token, "utf-8");
		// timestamp is carried as a string, while tokenExpireTime is a long. Each must keep its
		// own helper type, or the byte counts and read positions will drift apart.
		nLength += Serializer.GetStringLength(this.timestamp, "utf-8");
		nLength += Serializer.GetStringLength(this.tokenSecret, "utf-8");
		nLength += Serializer.GetStringLength(this.consumerKeySecret, "utf-8");
		nLength += Serializer.GetStringLength(this.refreshToken, "utf-8");
		nLength += Serializer.GetLongLength(this.tokenExpireTime);
		nLength += Serializer.GetStringLength(this.reserved, "utf-8");
	
		return nLength;
	}

	
	public override void Save(BinaryWriter stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(NeoLoginReqOAuthData.nMsgID));
		}

		Serializer.SaveInt(stream, this.version);
		Serializer.SaveString(stream, this.verifier, "utf-8");
		Serializer.SaveString(stream, this.consumerKey, "utf-8");
		Serializer.SaveString(stream, this.nonce, "utf-8");
		Serializer.SaveString(stream, this.signatureMethod, "utf-8");
		Serializer.SaveString(stream, this.signature, "utf-8");
		Serializer.SaveString(stream, this.token, "utf-8");
		Serializer.SaveString(stream, this.timestamp, "utf-8");
		Serializer.SaveString(stream, this.tokenSecret, "utf-8");
		Serializer.SaveString(stream, this.consumerKeySecret, "utf-8");
		Serializer.SaveString(stream, this.refreshToken, "utf-8");
		// SaveLong pairs with GetLongLength above and LoadLong below. Switching any one of them to
		// the int helpers would change the field's width and shift reserved.
		Serializer.SaveLong(stream, this.tokenExpireTime);
		Serializer.SaveString(stream, this.reserved, "utf-8");
	}
	
	
	public override void Load(BinaryReader stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			// NetworkToHostOrder undoes the big-endian conversion done in Save, so the comparison
			// sees the same integer value on any host byte order.
			int nTmpMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if(nTmpMsgID != NeoLoginReqOAuthData.nMsgID)
			{
				// Thrown before any field is assigned, so a rejected stream leaves the existing
				// field values untouched.
				throw new XDRException("NeoLoginReqOAuthData.Load() - Invalid message identifier");
			}
		}


		this.version = Serializer.LoadInt(stream);
		this.verifier = Serializer.LoadString(stream, "utf-8");
		this.consumerKey = Serializer.LoadString(stream, "utf-8");
		this.nonce = Serializer.LoadString(stream, "utf-8");
		this.signatureMethod = Serializer.LoadString(stream, "utf-8");
		this.signature = Serializer.LoadString(stream, "utf-8");
		this.token = Serializer.LoadString(stream, "utf-8");
		this.timestamp = Serializer.LoadString(stream, "utf-8");
		this.tokenSecret = Serializer.LoadString(stream, "utf-8");
		this.consumerKeySecret = Serializer.LoadString(stream, "utf-8");
		this.refreshToken = Serializer.LoadString(stream, "utf-8");
		this.tokenExpireTime = Serializer.LoadLong(stream);
		this.reserved = Serializer.LoadString(stream, "utf-8");
	}
	
	
	public override void SetSubMessageFlag(bool bSubMessageFlag)
	{
		this.bSubMessageFlag = bSubMessageFlag;
	}
	
	
	public override bool GetSubMessageFlag()
	{
		return this.bSubMessageFlag;
	}
	
public int version;
public string verifier;
public string consumerKey;
public string nonce;
public string signatureMethod;
public string signature;
public string token;
public string timestamp;
public string tokenSecret;
public string consumerKeySecret;
public string refreshToken;
public long tokenExpireTime;
public string reserved;
}
}
