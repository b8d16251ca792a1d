/*
 * Represents a request whose only payload is the ReqHeader, so its encoding is the optional
 * message id followed by the header. GetLength, Save and Load mirror one another, and the
 * sub-message flag decides for all three whether the id is included.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoGetMatesLimitSizeOfExtraData : IMessage
    {
        
        	public const int nMsgID = 224030938;
        	/// <summary>
        	/// When true, the id is neither counted, written nor expected, so the reader must
        	/// already know the message type.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        
        	public ReqAmigoGetMatesLimitSizeOfExtraData()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoGetMatesLimitSizeOfExtraData";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// Example: with the flag false the length is the id's size plus the header's; with
        		// it true only the header is counted.
        		if (bSubMessageFlag == false)
        			nLength += Serializer.GetIntLength(nMsgID);
        		
        		nLength += Serializer.GetMessageLength(header);
		        
        		return nLength;
        	}
        
        	public override void Save(BinaryWriter stream)
        	{
        		if (bSubMessageFlag == false)
        			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
        		
        		Serializer.SaveMessage(stream, header);
        	}
        	
        	public override void Load(BinaryReader stream)
        	{
			if (bSubMessageFlag == false)
        		{
        			// The value is converted from big-endian to match how Save wrote it; any other
        			// id throws XDRException before the header is read.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoGetMatesLimitSizeOfExtraData.nMsgID )
        				throw new XDRException("ReqAmigoGetMatesLimitSizeOfExtraData.Load() - Invalid message identifier");
        		}
        		
        		Serializer.LoadMessage(stream, header);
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
