using System;
using System.Collections.Generic; 
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Same wire layout as AnsGetRankingListByMember. Only the message identifier differs, and Load
    /// rejects the other one.
    /// </summary>
    public sealed class AnsGetRankingListByMember2 : IMessage
    {
	    public const int nMsgID = 99687482;
	
	    private bool bSubMessageFlag;
	
    	public AnsHeader header = new AnsHeader(); 
    	public int gameNo; 
    	public List<RankingItem> rankingList = new List<RankingItem>(); 
	
	    ///<summary>
        ///AnsGetRankingListByMember2 Constructor.
        ///</summary>
	    public AnsGetRankingListByMember2()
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
		    return "AnsGetRankingListByMember2";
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
		    // 4 bytes for the count prefix, then each item's own message length.
		    nLength += 4;
    		foreach(IMessage element1 in rankingList)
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
		    stream.Write(IPAddress.HostToNetworkOrder(rankingList.Count)); 
    		foreach(IMessage element1 in rankingList)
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
			    // The identifier check is what separates this reply from
			    // AnsGetRankingListByMember, since their bodies are identical.
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("AnsGetRankingListByMember2.Load() - Invalid message identifier");
			    }
		    }
		
    		Serializer.LoadMessage(stream, header); 
    		gameNo = Serializer.LoadInt(stream); 
    		
		    nArrayLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		    // The existing list is emptied before new items are read, so a reused instance holds
		    // only the latest Load.
		    rankingList.Clear(); 
		    for(i = 0; i < nArrayLength1; i++)
		    {
        		RankingItem element1 = new RankingItem();
			    Serializer.LoadMessage(stream, element1);
        		rankingList.Add(element1); 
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
