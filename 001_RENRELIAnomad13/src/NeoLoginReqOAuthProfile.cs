/*
 * Holds five profile strings and serializes them with the shared Serializer helpers, encoding each
 * as UTF-8. GetLength, Save and Load go through the fields in the same order. While the
 * sub-message flag is clear, the fields are preceded by a big-endian message ID that Load
 * verifies.
 */
namespace RENRELIA.nomad_1_3
{
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

public sealed class NeoLoginReqOAuthProfile : IMessage
{ 
	public const int nMsgID = 6445322;
	
	private bool bSubMessageFlag;
	
	public NeoLoginReqOAuthProfile()
	{
		// Starts with the flag clear, so a standalone instance writes and expects its ID header.
		bSubMessageFlag = false;
	}
	
	public override int GetID()
	{
		return nMsgID;
	}
	
	public override string GetName()
	{
		return "NeoLoginReqOAuthProfile";
	}
	
	public override int GetLength()
	{
		int nLength = 0;
	
		// header field
		if(!bSubMessageFlag)
		{
			nLength += Serializer.GetIntLength(NeoLoginReqOAuthProfile.nMsgID);
		}
	
		// Lengths use the same encoding name as SaveString, so a multi-byte character is counted
		// by its UTF-8 byte size and not as a single unit.
		nLength += Serializer.GetStringLength(this.nickname, "utf-8");
		nLength += Serializer.GetStringLength(this.profileImageURL, "utf-8");
		nLength += Serializer.GetStringLength(this.userID, "utf-8");
		nLength += Serializer.GetStringLength(this.hashedTalkUserID, "utf-8");
		nLength += Serializer.GetStringLength(this.reserved, "utf-8");
	
		return nLength;
	}

	
	public override void Save(BinaryWriter stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(NeoLoginReqOAuthProfile.nMsgID));
		}

		Serializer.SaveString(stream, this.nickname, "utf-8");
		Serializer.SaveString(stream, this.profileImageURL, "utf-8");
		Serializer.SaveString(stream, this.userID, "utf-8");
		Serializer.SaveString(stream, this.hashedTalkUserID, "utf-8");
		Serializer.SaveString(stream, this.reserved, "utf-8");
	}
	
	
	public override void Load(BinaryReader stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			int nTmpMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if(nTmpMsgID != NeoLoginReqOAuthProfile.nMsgID)
			{
				throw new XDRException("NeoLoginReqOAuthProfile.Load() - Invalid message identifier");
			}
		}


		// Reads must follow the exact order used in Save, because the strings are taken one after
		// another from the stream with no names to match them against.
		this.nickname = Serializer.LoadString(stream, "utf-8");
		this.profileImageURL = Serializer.LoadString(stream, "utf-8");
		this.userID = Serializer.LoadString(stream, "utf-8");
		this.hashedTalkUserID = Serializer.LoadString(stream, "utf-8");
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
	
public string nickname;
public string profileImageURL;
public string userID;
public string hashedTalkUserID;
public string reserved;
}
}
