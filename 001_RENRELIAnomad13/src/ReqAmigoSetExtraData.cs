/*
 * Encodes a request with a header and six UTF-8 strings, the last being extraData, and decodes it
 * again. GetLength gives the byte count of what Save writes, and Load reads the same fields back
 * in the same order, so the three must always be edited together. The sub-message flag controls
 * whether a leading message id is written and checked.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoSetExtraData : IMessage
    {
        
        	public const int nMsgID = 195454874;
        	/// <summary>
        	/// With true, no id is counted, written or read, and the reader must already know the
        	/// message type.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String serviceDomain;
		public String oauthProvider;
		public String gameNo;
		public String memberNo;
		public String opponent;
		/// <summary>
		/// Comes after opponent in all three encoding methods, so it is the last string on the
		/// wire.
		/// </summary>
		public String extraData;
        
        	public ReqAmigoSetExtraData()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoSetExtraData";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// Example: flag false gives the id's size plus the header and six strings; flag
        		// true omits the id's size, matching Save.
        		if (bSubMessageFlag == false)
        			nLength += Serializer.GetIntLength(nMsgID);
        		
        		nLength += Serializer.GetMessageLength(header);
        		nLength += Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += Serializer.GetStringLength(gameNo, "utf-8");
			nLength += Serializer.GetStringLength(memberNo, "utf-8");
			nLength += Serializer.GetStringLength(opponent, "utf-8");
			nLength += Serializer.GetStringLength(extraData, "utf-8");
		        
        		return nLength;
        	}
        
        	public override void Save(BinaryWriter stream)
        	{
        		// The id is sent big-endian; Load reverses the swap with NetworkToHostOrder.
        		if (bSubMessageFlag == false)
        			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
        		
        		Serializer.SaveMessage(stream, header);
        		Serializer.SaveString(stream, serviceDomain, "utf-8");
			Serializer.SaveString(stream, oauthProvider, "utf-8");
			Serializer.SaveString(stream, gameNo, "utf-8");
			Serializer.SaveString(stream, memberNo, "utf-8");
			Serializer.SaveString(stream, opponent, "utf-8");
			Serializer.SaveString(stream, extraData, "utf-8");
        	}
        	
        	public override void Load(BinaryReader stream)
        	{
			if (bSubMessageFlag == false)
        		{
        			// The local shadows the constant, hence the class-qualified comparison; a
        			// mismatch throws before the header is read.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoSetExtraData.nMsgID )
        				throw new XDRException("ReqAmigoSetExtraData.Load() - Invalid message identifier");
        		}
        		
        		Serializer.LoadMessage(stream, header);
        		serviceDomain = Serializer.LoadString(stream, "utf-8");
			oauthProvider = Serializer.LoadString(stream, "utf-8");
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
