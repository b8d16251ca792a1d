/*
 * Holds a set of client and device descriptors, thirteen strings and one integer, and writes them
 * to or reads them from a binary stream through the shared Serializer helpers. GetLength, Save and
 * Load go through the same fourteen fields in the same order. That keeps the computed size equal
 * to what Save writes, and lets Load read each value back into the field it came from. While the
 * sub-message flag is clear, all three also handle a leading big-endian message ID, which Load
 * checks against nMsgID.
 */
namespace RENRELIA.nomad_1_3
{
using System.IO;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

public sealed class NeoLoginReqBiData : IMessage
{ 
	/// <summary>
	/// Written as the leading header while the flag is clear. Load rejects any stream whose first
	/// four bytes decode to a different value, so sender and receiver must agree on this constant.
	/// </summary>
	public const int nMsgID = 95151610;
	
	/// <summary>
	/// False after construction, so a new instance includes its ID header. When true, GetLength,
	/// Save and Load all skip the header together, which keeps the size and the layout consistent
	/// with each other.
	/// </summary>
	private bool bSubMessageFlag;
	
	public NeoLoginReqBiData()
	{
		bSubMessageFlag = false;
	}
	
	public override int GetID()
	{
		return nMsgID;
	}
	
	public override string GetName()
	{
		return "NeoLoginReqBiData";
	}
	
	public override int GetLength()
	{
		int nLength = 0;
	
		// header field
		if(!bSubMessageFlag)
		{
			// The header is counted only under the same condition Save uses to write it. If one
			// check changed without the other, GetLength would no longer match the bytes actually
			// written.
			nLength += Serializer.GetIntLength(NeoLoginReqBiData.nMsgID);
		}
	
		// Each string is measured with the same encoding name that SaveString receives, so the
		// count follows UTF-8 bytes rather than characters; for example "é" is one character but
		// two UTF-8 bytes.
		nLength += Serializer.GetStringLength(this.gameClientVersion, "utf-8");
		nLength += Serializer.GetStringLength(this.marketCode, "utf-8");
		nLength += Serializer.GetStringLength(this.renreliaVersion, "utf-8");
		nLength += Serializer.GetStringLength(this.networkingType, "utf-8");
		nLength += Serializer.GetStringLength(this.deviceOS, "utf-8");
		nLength += Serializer.GetStringLength(this.deviceModel, "utf-8");
		nLength += Serializer.GetStringLength(this.telecom, "utf-8");
		nLength += Serializer.GetStringLength(this.clientIP, "utf-8");
		nLength += Serializer.GetStringLength(this.countryCode, "utf-8");
		nLength += Serializer.GetIntLength(this.osNo);
		nLength += Serializer.GetStringLength(this.protocolVersion, "utf-8");
		nLength += Serializer.GetStringLength(this.deviceIdentifier, "utf-8");
		nLength += Serializer.GetStringLength(this.gameUUID, "utf-8");
		nLength += Serializer.GetStringLength(this.reserved, "utf-8");
	
		return nLength;
	}

	
	public override void Save(BinaryWriter stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			// HostToNetworkOrder makes the ID big-endian before the four-byte Write, so the bytes
			// on the wire do not depend on the host's byte order. Load reverses this with
			// NetworkToHostOrder.
			stream.Write(System.Net.IPAddress.HostToNetworkOrder(NeoLoginReqBiData.nMsgID));
		}

		Serializer.SaveString(stream, this.gameClientVersion, "utf-8");
		Serializer.SaveString(stream, this.marketCode, "utf-8");
		Serializer.SaveString(stream, this.renreliaVersion, "utf-8");
		Serializer.SaveString(stream, this.networkingType, "utf-8");
		Serializer.SaveString(stream, this.deviceOS, "utf-8");
		Serializer.SaveString(stream, this.deviceModel, "utf-8");
		Serializer.SaveString(stream, this.telecom, "utf-8");
		Serializer.SaveString(stream, this.clientIP, "utf-8");
		Serializer.SaveString(stream, this.countryCode, "utf-8");
		Serializer.SaveInt(stream, this.osNo);
		Serializer.SaveString(stream, this.protocolVersion, "utf-8");
		Serializer.SaveString(stream, this.deviceIdentifier, "utf-8");
		Serializer.SaveString(stream, this.gameUUID, "utf-8");
		Serializer.SaveString(stream, this.reserved, "utf-8");
	}
	
	
	public override void Load(BinaryReader stream)
	{
		// header field
		if(!bSubMessageFlag)
		{
			int nTmpMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
			if(nTmpMsgID != NeoLoginReqBiData.nMsgID)
			{
				// When this throws, the four ID bytes have already been consumed but no field has
				// been assigned, so the instance keeps its previous values.
				throw new XDRException("NeoLoginReqBiData.Load() - Invalid message identifier");
			}
		}


		this.gameClientVersion = Serializer.LoadString(stream, "utf-8");
		this.marketCode = Serializer.LoadString(stream, "utf-8");
		this.renreliaVersion = Serializer.LoadString(stream, "utf-8");
		this.networkingType = Serializer.LoadString(stream, "utf-8");
		this.deviceOS = Serializer.LoadString(stream, "utf-8");
		this.deviceModel = Serializer.LoadString(stream, "utf-8");
		this.telecom = Serializer.LoadString(stream, "utf-8");
		this.clientIP = Serializer.LoadString(stream, "utf-8");
		this.countryCode = Serializer.LoadString(stream, "utf-8");
		// osNo sits between countryCode and protocolVersion in all three methods. Moving it in
		// only one place would shift every later field and cause the stream to be misread.
		this.osNo = Serializer.LoadInt(stream);
		this.protocolVersion = Serializer.LoadString(stream, "utf-8");
		this.deviceIdentifier = Serializer.LoadString(stream, "utf-8");
		this.gameUUID = Serializer.LoadString(stream, "utf-8");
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
	
public string gameClientVersion;
public string marketCode;
public string renreliaVersion;
public string networkingType;
public string deviceOS;
public string deviceModel;
public string telecom;
public string clientIP;
public string countryCode;
public int osNo;
public string protocolVersion;
public string deviceIdentifier;
public string gameUUID;
public string reserved;
}
}
