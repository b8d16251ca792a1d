/*
 * Carries a request with a header, four UTF-8 strings and a 64-bit socialPoint, with no
 * service-domain or OAuth-provider string, and converts it to and from bytes. GetLength, Save and
 * Load take the fields in the same order: header, gameNo, memberNo, addOption, opponent, then
 * socialPoint. A change in one method needs the same change in the other two. The sub-message flag
 * decides whether a message id comes first.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoSetSocialPointForFollower : IMessage
    {
        
        	public const int nMsgID = 224650474;
        	/// <summary>
        	/// When true, all three encoding methods skip the id; the reading side has to be set
        	/// the same way.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String gameNo;
		public String memberNo;
		public String addOption;
		public String opponent;
		public long socialPoint;
        
        	public ReqAmigoSetSocialPointForFollower()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoSetSocialPointForFollower";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// Example: flag false adds the id's size to the header, the four strings and the
        		// long; flag true leaves the id out, as Save does.
        		if (bSubMessageFlag == false)
        			nLength += Serializer.GetIntLength(nMsgID);
        		
        		nLength += Serializer.GetMessageLength(header);
        		nLength += Serializer.GetStringLength(gameNo, "utf-8");
			nLength += Serializer.GetStringLength(memberNo, "utf-8");
			nLength += Serializer.GetStringLength(addOption, "utf-8");
			nLength += Serializer.GetStringLength(opponent, "utf-8");
			nLength += Serializer.GetLongLength(socialPoint);
		        
        		return nLength;
        	}
        
        	public override void Save(BinaryWriter stream)
        	{
        		// The id is swapped to big-endian for writing, because BinaryWriter writes ints
        		// little-endian.
        		if (bSubMessageFlag == false)
        			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
        		
        		Serializer.SaveMessage(stream, header);
        		Serializer.SaveString(stream, gameNo, "utf-8");
			Serializer.SaveString(stream, memberNo, "utf-8");
			Serializer.SaveString(stream, addOption, "utf-8");
			Serializer.SaveString(stream, opponent, "utf-8");
			Serializer.SaveLong(stream, socialPoint);
        	}
        	
        	public override void Load(BinaryReader stream)
        	{
			if (bSubMessageFlag == false)
        		{
        			// The local shadows the constant, so the check names the class; a wrong id
        			// throws XDRException with no field yet assigned.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoSetSocialPointForFollower.nMsgID )
        				throw new XDRException("ReqAmigoSetSocialPointForFollower.Load() - Invalid message identifier");
        		}
        		
        		Serializer.LoadMessage(stream, header);
        		gameNo = Serializer.LoadString(stream, "utf-8");
			memberNo = Serializer.LoadString(stream, "utf-8");
			addOption = Serializer.LoadString(stream, "utf-8");
			opponent = Serializer.LoadString(stream, "utf-8");
			// socialPoint is read last with LoadLong, matching SaveLong at the end of Save.
			socialPoint = Serializer.LoadLong(stream);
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
