/*
 * Builds and parses a request with a header and four UTF-8 strings: gameNo, memberNo, opponent and
 * extraData. It has no service-domain or OAuth-provider string. GetLength, Save and Load take
 * these fields in one fixed order after the optional message id, so a change to one method needs
 * the same change in the other two.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoSetExtraDataForFollower : IMessage
    {
        
        	public const int nMsgID = 18423802;
        	/// <summary>
        	/// When true, the id is left out of the length, the output and the input; both ends
        	/// must use the same setting.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String gameNo;
		public String memberNo;
		public String opponent;
		public String extraData;
        
        	public ReqAmigoSetExtraDataForFollower()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoSetExtraDataForFollower";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// Counting the id only when the flag is false keeps GetLength equal to what Save
        		// writes.
        		if (bSubMessageFlag == false)
        			nLength += Serializer.GetIntLength(nMsgID);
        		
        		nLength += Serializer.GetMessageLength(header);
        		nLength += Serializer.GetStringLength(gameNo, "utf-8");
			nLength += Serializer.GetStringLength(memberNo, "utf-8");
			nLength += Serializer.GetStringLength(opponent, "utf-8");
			nLength += Serializer.GetStringLength(extraData, "utf-8");
		        
        		return nLength;
        	}
        
        	public override void Save(BinaryWriter stream)
        	{
        		// The id is swapped to big-endian, since BinaryWriter alone would write it
        		// little-endian.
        		if (bSubMessageFlag == false)
        			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
        		
        		Serializer.SaveMessage(stream, header);
        		Serializer.SaveString(stream, gameNo, "utf-8");
			Serializer.SaveString(stream, memberNo, "utf-8");
			Serializer.SaveString(stream, opponent, "utf-8");
			Serializer.SaveString(stream, extraData, "utf-8");
        	}
        	
        	public override void Load(BinaryReader stream)
        	{
			if (bSubMessageFlag == false)
        		{
        			// Any id other than this class's throws XDRException, leaving the fields
        			// unchanged.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoSetExtraDataForFollower.nMsgID )
        				throw new XDRException("ReqAmigoSetExtraDataForFollower.Load() - Invalid message identifier");
        		}
        		
        		// extraData is read last, matching its place in Save.
        		Serializer.LoadMessage(stream, header);
        		gameNo = Serializer.LoadString(stream, "utf-8");
			memberNo = Serializer.LoadString(stream, "utf-8");
			opponent = Serializer.LoadString(stream, "utf-8");
			extraData = Serializer.LoadString(stream, "utf-8");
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
