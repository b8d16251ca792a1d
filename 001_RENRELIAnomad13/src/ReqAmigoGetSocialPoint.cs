/*
 * Carries a request of a header plus five UTF-8 strings ending in opponent, and turns it into
 * bytes and back. Save writes and Load reads the fields in one fixed order, and GetLength adds up
 * their sizes in that same order, so the three must be changed together. Load first checks the
 * leading message id unless the sub-message flag says the id is absent.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoGetSocialPoint : IMessage
    {
        
        	public const int nMsgID = 117136218;
        	/// <summary>
        	/// Flipping this changes the encoding: with true, no id is counted, written or read,
        	/// and the peer must be set the same way.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String serviceDomain;
		public String oauthProvider;
		public String gameNo;
		public String memberNo;
		public String opponent;
        
        	public ReqAmigoGetSocialPoint()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoGetSocialPoint";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// Example: with the flag false the id's size is added here; with it true nothing
        		// is added, matching Save, which then skips the id too.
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
        		// The id is converted to big-endian before writing, because Load converts it back
        		// with NetworkToHostOrder.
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
        			// A wrong id throws XDRException before any field is touched, so the fields
        			// keep their earlier values.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoGetSocialPoint.nMsgID )
        				throw new XDRException("ReqAmigoGetSocialPoint.Load() - Invalid message identifier");
        		}
        		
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
