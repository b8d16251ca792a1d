using System;
using System.Collections.Generic; 
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// One ranking definition, usually carried inside AnsGetRankingInfoList with the sub message
    /// flag set, so no identifier is written there.
    /// </summary>
    public sealed class RankingInfo : IMessage
    {
	    public const int nMsgID = 221292762;
	
	    private bool bSubMessageFlag;
	
    	public int rankingFactor; 
    	public sbyte rankingPeriod; 
    	public String rankingName; 
    	public String unitTxt; 
    	public String reserved; 
	
	    ///<summary>
        ///RankingInfo Constructor.
        ///</summary>
	    public RankingInfo()
	    {
		    bSubMessageFlag = false;
	    }
	
	    ///<summary>
        ///The getID function.
        ///Returns with message identifier code.
        ///</summary>
	    public override int GetID()
	    {
		    return nMsgID;
	    }
	
	    ///<summary>
        ///The getName function.
        ///Returns with message class name.
        ///</summary>
	    public override string GetName()
	    {
		    return "RankingInfo";
	    }
	
	    ///<summary>
        ///The getLength function.
        ///Calculates and returns with
        ///length of message in bytes.
        ///</summary>
	    public override int GetLength()
	    {
		    int nLength = 0;

		    if(!bSubMessageFlag)
		    {
		    	nLength += Serializer.GetIntLength(nMsgID);
		    }
		
    		// Field order here is factor, period, then three UTF-8 strings. Save and Load must
    		// keep this exact order.
    		nLength += Serializer.GetIntLength(rankingFactor);
    		// rankingPeriod is a signed byte on the wire, so only values from -128 to 127 fit.
    		nLength += Serializer.GetSByteLength(rankingPeriod);
            // The string sizes come from Serializer with UTF-8, matching the encoding used by Save
            // and Load. Changing the encoding in only one place would desynchronise the stream.
            nLength += Serializer.GetStringLength(rankingName, "utf-8");
            nLength += Serializer.GetStringLength(unitTxt, "utf-8");
            nLength += Serializer.GetStringLength(reserved, "utf-8");
		    return nLength;
	    }
	
	    ///<summary>
        ///The save function.
        ///Serializes all members
        ///into a binary stream.
        ///</summary>
	    public override void Save(BinaryWriter stream)
	    {
		    if(!bSubMessageFlag)
		    {
		    	stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); 
		    }
		
			Serializer.SaveInt(stream, rankingFactor);
			Serializer.SaveSByte(stream, rankingPeriod);
		    Serializer.SaveString(stream, rankingName, "utf-8");
		    Serializer.SaveString(stream, unitTxt, "utf-8");
		    Serializer.SaveString(stream, reserved, "utf-8");
	    }
	
	    ///<summary>
        ///The load function.
        ///Deserializes all members
        ///from a binary stream.
        ///</summary>
	    public override void Load(BinaryReader stream)
	    {
		    int nMessageID;

		    if(!bSubMessageFlag)
		    {
			    // Only read when this definition is sent on its own. An embedded copy must have
			    // the flag set before Load, or the first field is taken as an identifier.
			    nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("RankingInfo.Load() - Invalid message identifier");
			    }
		    }
		
			rankingFactor = Serializer.LoadInt(stream);
    		rankingPeriod = Serializer.LoadSByte(stream);
    		rankingName = Serializer.LoadString(stream, "utf-8");
    		unitTxt = Serializer.LoadString(stream, "utf-8");
    		reserved = Serializer.LoadString(stream, "utf-8");
		}

	    ///<summary>
        ///The setSubMessageFlag function.
        ///Changes sub message flag.
        ///</summary>
	    public override void SetSubMessageFlag(bool bSubMessageFlag)
	    {
		    this.bSubMessageFlag = bSubMessageFlag;
	    }

	    ///<summary>
        ///The getSubMessageFlag function.
        ///Gets sub message flag.
        ///</summary>
	    public override bool GetSubMessageFlag()
	    {
		    return bSubMessageFlag;
	    }
    }

    /// <summary>
    /// Reply holding a game number, a default ranking definition and a counted list of further
    /// definitions.
    /// </summary>
    public sealed class AnsGetRankingInfoList : IMessage
    {
	    public const int nMsgID = 124252474;
	
	    private bool bSubMessageFlag;
	
    	public AnsHeader header = new AnsHeader(); 
    	public int gameNo; 
    	public RankingInfo defaultRanking = new RankingInfo(); 
    	public List<RankingInfo> rankingInfoList = new List<RankingInfo>(); 
	
	    ///<summary>
        ///AnsGetRankingInfoList Constructor.
        ///</summary>
	    public AnsGetRankingInfoList()
	    {
		    bSubMessageFlag = false;
	    }
	
	    ///<summary>
        ///The getID function.
        ///Returns with message identifier code.
        ///</summary>
	    public override int GetID()
	    {
		    return nMsgID;
	    }
	
	    ///<summary>
        ///The getName function.
        ///Returns with message class name.
        ///</summary>
	    public override string GetName()
	    {
		    return "AnsGetRankingInfoList";
	    }
	
	    ///<summary>
        ///The getLength function.
        ///Calculates and returns with
        ///length of message in bytes.
        ///</summary>
	    public override int GetLength()
	    {
		    int nLength = 0;

		    if(!bSubMessageFlag)
		    {
		    	nLength += Serializer.GetIntLength(nMsgID);
		    }
		
		    nLength += Serializer.GetMessageLength(header);
		    nLength += Serializer.GetIntLength(gameNo);
		    // defaultRanking is always present, with no count prefix. The list below carries a
		    // 4-byte count.
		    nLength += Serializer.GetMessageLength(defaultRanking);
		    nLength += 4;
    		// Each element adds its own GetMessageLength. That length depends on the element's sub
    		// message flag, which must match the flag used when it is saved.
    		foreach(IMessage element1 in rankingInfoList)
    		{
                nLength += Serializer.GetMessageLength(element1);
    		}
		    return nLength;
	    }
	
	    ///<summary>
        ///The save function.
        ///Serializes all members
        ///into a binary stream.
        ///</summary>
	    public override void Save(BinaryWriter stream)
	    {
		    if(!bSubMessageFlag)
		    {
		    	stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); 
		    }
		
    		Serializer.SaveMessage(stream, header); 
			Serializer.SaveInt(stream, gameNo);
    		// The default ranking is written before the count, so Load reads it straight after
    		// gameNo.
    		Serializer.SaveMessage(stream, defaultRanking); 
		    stream.Write(IPAddress.HostToNetworkOrder(rankingInfoList.Count)); 
    		foreach(IMessage element1 in rankingInfoList)
    		{
			    Serializer.SaveMessage(stream, element1);
    		}
	    }
	
	    ///<summary>
        ///The load function.
        ///Deserializes all members
        ///from a binary stream.
        ///</summary>
	    public override void Load(BinaryReader stream)
	    {
		    int nMessageID;
		    int i, nArrayLength1;

		    if(!bSubMessageFlag)
		    {
			    nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("AnsGetRankingInfoList.Load() - Invalid message identifier");
			    }
		    }
		
    		Serializer.LoadMessage(stream, header); 
			gameNo = Serializer.LoadInt(stream);
    		Serializer.LoadMessage(stream, defaultRanking); 
    		
		    nArrayLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		    // The old list is replaced with freshly built elements rather than reloading existing
		    // ones.
		    rankingInfoList.Clear(); 
		    for(i = 0; i < nArrayLength1; i++)
		    {
        		// A new RankingInfo is created with its flag false, so each element is expected to
        		// carry its own identifier unless Serializer.LoadMessage changes the flag.
        		RankingInfo element1 = new RankingInfo();
			    Serializer.LoadMessage(stream, element1);
        		rankingInfoList.Add(element1); 
		    }
		}

	    ///<summary>
        ///The setSubMessageFlag function.
        ///Changes sub message flag.
        ///</summary>
	    public override void SetSubMessageFlag(bool bSubMessageFlag)
	    {
		    this.bSubMessageFlag = bSubMessageFlag;
	    }

	    ///<summary>
        ///The getSubMessageFlag function.
        ///Gets sub message flag.
        ///</summary>
	    public override bool GetSubMessageFlag()
	    {
		    return bSubMessageFlag;
	    }
    }
}
