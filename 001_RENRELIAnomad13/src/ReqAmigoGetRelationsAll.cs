/*
 * Encodes and decodes a request with a header, four UTF-8 strings and a list of opponent strings
 * that can vary in length. The list goes on the wire as a four-byte big-endian count followed by
 * each string. GetLength, Save and Load each follow that layout in the same order. The sub-message
 * flag decides whether the message id is written and checked first.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoGetRelationsAll : IMessage
    {
        
        	public const int nMsgID = 148110698;
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String serviceDomain;
		public String oauthProvider;
		public String gameNo;
		public String memberNo;
        	/// <summary>
        	/// Starts as an empty list, so GetLength and Save work before any opponent is added;
        	/// Load refills this same instance instead of replacing it.
        	/// </summary>
        	public System.Collections.Generic.List<String> opponents = new System.Collections.Generic.List<String>();
        
        	public ReqAmigoGetRelationsAll()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoGetRelationsAll";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		if (bSubMessageFlag == false)
        			nLength += Serializer.GetIntLength(nMsgID);
        		
        		nLength += Serializer.GetMessageLength(header);
        		nLength += Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += Serializer.GetStringLength(gameNo, "utf-8");
			nLength += Serializer.GetStringLength(memberNo, "utf-8");
			// Counts the four-byte item count that Save writes with stream.Write(int). Example:
			// three opponents give 4 plus the three string lengths; an empty list still adds 4.
			nLength += 4; 
			foreach(String opponent in opponents)
			{
				nLength += Serializer.GetStringLength(opponent, "utf-8");
			}
		        
        		return nLength;
        	}
        
        	public override void Save(BinaryWriter stream)
        	{
        		if (bSubMessageFlag == false)
        			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
        		
        		Serializer.SaveMessage(stream, header);
        		Serializer.SaveString(stream, serviceDomain, "utf-8");
			Serializer.SaveString(stream, oauthProvider, "utf-8");
			Serializer.SaveString(stream, gameNo, "utf-8");
			Serializer.SaveString(stream, memberNo, "utf-8");
			// The count is written before the items so that Load knows how many strings to read;
			// if the list changes between GetLength and Save, the two results no longer agree.
			stream.Write(IPAddress.HostToNetworkOrder(opponents.Count)); 
			foreach(String opponent in opponents)
			{
				Serializer.SaveString(stream, opponent, "utf-8");
			}
        	}
        	
        	public override void Load(BinaryReader stream)
        	{
			if (bSubMessageFlag == false)
        		{
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoGetRelationsAll.nMsgID )
        				throw new XDRException("ReqAmigoGetRelationsAll.Load() - Invalid message identifier");
        		}
        		
        		Serializer.LoadMessage(stream, header);
        		serviceDomain = Serializer.LoadString(stream, "utf-8");
			oauthProvider = Serializer.LoadString(stream, "utf-8");
			gameNo = Serializer.LoadString(stream, "utf-8");
			memberNo = Serializer.LoadString(stream, "utf-8");
			// Clearing first stops a reused instance from adding to opponents left over from an
			// earlier load.
			opponents.Clear();
			// A count of zero or less skips the loop and leaves the list empty.
			int opponentCount = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			for(int i=0;i<opponentCount;i++)
			{
				String opponent = Serializer.LoadString(stream, "utf-8");
				opponents.Add(opponent);
			}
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
