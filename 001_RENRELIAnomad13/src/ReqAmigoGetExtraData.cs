/*
 * Holds a request made of a header and five UTF-8 strings and turns it into bytes and back.
 * GetLength adds up the size of each part, Save writes the parts and Load reads them, and all
 * three take the fields in the same order. A field added to one of them must be added to the other
 * two at the same place. Unless the sub-message flag is set, a message id comes first, and Load
 * rejects any other id.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoGetExtraData : IMessage
    {
        
        	/// <summary>
        	/// Save writes this value first and Load compares the id it reads against it, whenever
        	/// the sub-message flag is false.
        	/// </summary>
        	public const int nMsgID = 161731178;
        	/// <summary>
        	/// When true, GetLength, Save and Load all leave the id out, so writer and reader must
        	/// agree on the flag; otherwise a reader expecting an id would take the header's first
        	/// four bytes as one.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String serviceDomain;
		public String oauthProvider;
		public String gameNo;
		public String memberNo;
		public String opponent;
        
        	public ReqAmigoGetExtraData()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoGetExtraData";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// Example: with the flag false the total is the id's size plus the header and the
        		// five strings; with it true the id's size is skipped, just as Save then skips
        		// writing it.
        		if (bSubMessageFlag == false)
        			nLength += Serializer.GetIntLength(nMsgID);
        		
        		nLength += Serializer.GetMessageLength(header);
        		nLength += Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += Serializer.GetStringLength(gameNo, "utf-8");
			nLength += Serializer.GetStringLength(memberNo, "utf-8");
			nLength += Serializer.GetStringLength(opponent, "utf-8");
		        
        		return nLength;
        	}
        
        	public override void Save(BinaryWriter stream)
        	{
        		// HostToNetworkOrder makes the id big-endian; BinaryWriter writes ints
        		// little-endian, so without the swap a little-endian host would send reversed
        		// bytes and the matching Load would throw.
        		if (bSubMessageFlag == false)
        			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
        		
        		Serializer.SaveMessage(stream, header);
        		Serializer.SaveString(stream, serviceDomain, "utf-8");
			Serializer.SaveString(stream, oauthProvider, "utf-8");
			Serializer.SaveString(stream, gameNo, "utf-8");
			Serializer.SaveString(stream, memberNo, "utf-8");
			Serializer.SaveString(stream, opponent, "utf-8");
        	}
        	
        	public override void Load(BinaryReader stream)
        	{
			if (bSubMessageFlag == false)
        		{
        			// This local shadows the constant, which is why the check below names the
        			// class; the four bytes are consumed even when the check fails.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoGetExtraData.nMsgID )
        				throw new XDRException("ReqAmigoGetExtraData.Load() - Invalid message identifier");
        		}
        		
        		// The header is read before the strings because Save writes it first.
        		Serializer.LoadMessage(stream, header);
        		serviceDomain = Serializer.LoadString(stream, "utf-8");
			oauthProvider = Serializer.LoadString(stream, "utf-8");
			gameNo = Serializer.LoadString(stream, "utf-8");
			memberNo = Serializer.LoadString(stream, "utf-8");
			opponent = Serializer.LoadString(stream, "utf-8");
        	}
        	
        	public override void SetSubMessageFlag(bool bSubMessageFlag)
        	{
        		this.bSubMessageFlag = bSubMessageFlag;
        	}
        	
        	public override bool GetSubMessageFlag()
        	{
        		return bSubMessageFlag;
        	}
        
    }
}
