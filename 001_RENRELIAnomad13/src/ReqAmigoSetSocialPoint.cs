/*
 * Encodes and decodes a request with a header, six UTF-8 strings and a 64-bit socialPoint.
 * GetLength adds up the sizes, Save writes the fields and Load reads them back, all in the same
 * order. The strings carry no names, so a different order in any one method would assign the wrong
 * values on read. The sub-message flag decides whether the message id leads the data.
 */
using System;
using System.IO;
using System.Net;
using RENRELIA.XDR;
using RENRELIA.XDR.Translator;
namespace RENRELIA.nomad_1_3
{
     public sealed class ReqAmigoSetSocialPoint : IMessage
    {
        
        	public const int nMsgID = 106645130;
        	/// <summary>
        	/// With true, the id is neither counted, written nor checked, so sender and receiver
        	/// must agree on the flag.
        	/// </summary>
        	private Boolean bSubMessageFlag = false;
        
        	public ReqHeader header = new ReqHeader();
        	public String serviceDomain;
		public String oauthProvider;
		public String gameNo;
		public String memberNo;
		/// <summary>
		/// Sits between memberNo and opponent on the wire; Load relies on that position to tell the
		/// two strings apart.
		/// </summary>
		public String addOption;
		public String opponent;
		/// <summary>
		/// Encoded with the Serializer long routines rather than as a string; it is the last field
		/// in every method.
		/// </summary>
		public long socialPoint;
        
        	public ReqAmigoSetSocialPoint()
        	{
        	}
        
        	public override int GetID()
        	{
        		return nMsgID;
        	}
        	
        	public override String GetName()
        	{
        		return "ReqAmigoSetSocialPoint";
        	}
        	
        	public override int GetLength()
        	{
        		int nLength = 0;
                
        		// Example: with the flag false, the id's size plus the header, six strings and the
        		// long; with it true, the same without the id.
        		if (bSubMessageFlag == false)
        			nLength += Serializer.GetIntLength(nMsgID);
        		
        		nLength += Serializer.GetMessageLength(header);
        		nLength += Serializer.GetStringLength(serviceDomain, "utf-8");
			nLength += Serializer.GetStringLength(oauthProvider, "utf-8");
			nLength += Serializer.GetStringLength(gameNo, "utf-8");
			nLength += Serializer.GetStringLength(memberNo, "utf-8");
			nLength += Serializer.GetStringLength(addOption, "utf-8");
			nLength += Serializer.GetStringLength(opponent, "utf-8");
			nLength += Serializer.GetLongLength(socialPoint);
		        
        		return nLength;
        	}
        
        	public override void Save(BinaryWriter stream)
        	{
        		// The id goes out big-endian because Load converts it back with
        		// NetworkToHostOrder.
        		if (bSubMessageFlag == false)
        			stream.Write(IPAddress.HostToNetworkOrder(nMsgID));
        		
        		Serializer.SaveMessage(stream, header);
        		Serializer.SaveString(stream, serviceDomain, "utf-8");
			Serializer.SaveString(stream, oauthProvider, "utf-8");
			Serializer.SaveString(stream, gameNo, "utf-8");
			Serializer.SaveString(stream, memberNo, "utf-8");
			// addOption must be written here, between memberNo and opponent, to match GetLength
			// and Load.
			Serializer.SaveString(stream, addOption, "utf-8");
			Serializer.SaveString(stream, opponent, "utf-8");
			Serializer.SaveLong(stream, socialPoint);
        	}
        	
        	public override void Load(BinaryReader stream)
        	{
			if (bSubMessageFlag == false)
        		{
        			// Reading the id consumes four bytes; a mismatch throws XDRException before
        			// the header or any field is loaded.
        			int nMsgID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
        			if ( nMsgID != ReqAmigoSetSocialPoint.nMsgID )
        				throw new XDRException("ReqAmigoSetSocialPoint.Load() - Invalid message identifier");
        		}
        		
        		Serializer.LoadMessage(stream, header);
        		serviceDomain = Serializer.LoadString(stream, "utf-8");
			oauthProvider = Serializer.LoadString(stream, "utf-8");
			gameNo = Serializer.LoadString(stream, "utf-8");
			memberNo = Serializer.LoadString(stream, "utf-8");
			addOption = Serializer.LoadString(stream, "utf-8");
			opponent = Serializer.LoadString(stream, "utf-8");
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
