/*
 * Builds and parses a request holding a header and three UTF-8 strings: gameNo, memberNo and
 * opponent. It has no service-domain or OAuth-provider string. GetLength, Save and Load each
 * handle the optional message id first, then the header, then the three strings in that order, so
 * all three must be changed together. The sub-message flag decides for all three whether the id is
 * present.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoGetExtraDataForFollower : IMessage
    {
        
        	public const int nMsgID = 58203002;
        	/// <summary>
        	/// Setting this to true drops the id from the count, the output and the input alike;
        	/// the peer must use the same setting.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String gameNo;
		public String memberNo;
		public String opponent;
        
        	public ReqAmigoGetExtraDataForFollower()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoGetExtraDataForFollower";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// Without the flag, the id's size is added so that the result matches what Save
        		// writes.
        		if (bSubMessageFlag == false)
        			nLength += Serializer.GetIntLength(nMsgID);
        		
        		nLength += Serializer.GetMessageLength(header);
        		nLength += Serializer.GetStringLength(gameNo, "utf-8");
			nLength += Serializer.GetStringLength(memberNo, "utf-8");
			nLength += Serializer.GetStringLength(opponent, "utf-8");
		        
        		return nLength;
        	}
        
        	public override void Save(BinaryWriter stream)
        	{
        		// The id is turned to big-endian before BinaryWriter writes it; Load undoes this
        		// with NetworkToHostOrder.
        		if (bSubMessageFlag == false)
        			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
        		
        		Serializer.SaveMessage(stream, header);
        		Serializer.SaveString(stream, gameNo, "utf-8");
			Serializer.SaveString(stream, memberNo, "utf-8");
			Serializer.SaveString(stream, opponent, "utf-8");
        	}
        	
        	public override void Load(BinaryReader stream)
        	{
			if (bSubMessageFlag == false)
        		{
        			// Reads four bytes as a big-endian int; a mismatch throws XDRException before
        			// any field is assigned, leaving the stream just past the id.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoGetExtraDataForFollower.nMsgID )
        				throw new XDRException("ReqAmigoGetExtraDataForFollower.Load() - Invalid message identifier");
        		}
        		
        		// The field order here must mirror Save exactly, since the strings carry no names
        		// on the wire.
        		Serializer.LoadMessage(stream, header);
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
