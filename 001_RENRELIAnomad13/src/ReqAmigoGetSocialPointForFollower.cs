/*
 * Serialises a request made of a header and three UTF-8 strings, gameNo, memberNo and opponent,
 * with no service-domain or OAuth-provider string. Because the layout differs from
 * ReqAmigoGetSocialPoint, the two classes use different ids, and Load rejects the wrong one
 * whenever the id is present. GetLength, Save and Load must keep the same field order.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoGetSocialPointForFollower : IMessage
    {
        
        	public const int nMsgID = 160440202;
        	/// <summary>
        	/// When true, the id is skipped in all three encoding methods; writer and reader must
        	/// agree on this.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String gameNo;
		public String memberNo;
		public String opponent;
        
        	public ReqAmigoGetSocialPointForFollower()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoGetSocialPointForFollower";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// The id's size is counted only when Save will also write it.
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
        		// BinaryWriter writes little-endian, so the id is swapped to big-endian first to
        		// match the NetworkToHostOrder call in Load.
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
        			// Four bytes are consumed here whether or not they match; a mismatch throws
        			// XDRException.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoGetSocialPointForFollower.nMsgID )
        				throw new XDRException("ReqAmigoGetSocialPointForFollower.Load() - Invalid message identifier");
        		}
        		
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
