using System;
using System.Collections.Generic; 
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// One ranking entry for a member: profile, grade, score as a double, rank change, then two
    /// UTF-8 strings.
    /// </summary>
    public sealed class RankingItem : IMessage
    {
	    public const int nMsgID = 233165482;
	
	    private bool bSubMessageFlag;
	
    	public Profile profile = new Profile(); 
    	public int rankingGrade; 
    	public double rankingScore; 
    	public int rankChanged; 
    	public String rankingExtra; 
    	public String reserved; 
	
	    ///<summary>
        ///RankingItem Constructor.
        ///</summary>
	    public RankingItem()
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
		    return "RankingItem";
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
		
		    // The profile length comes first, because the profile is written ahead of every scalar
		    // field.
		    nLength += Serializer.GetMessageLength(profile);
		    nLength += Serializer.GetIntLength(rankingGrade);
		    // The score is a double, so its size comes from GetDoubleLength rather than the int
		    // length used for grade.
		    nLength += Serializer.GetDoubleLength(rankingScore);
		    nLength += Serializer.GetIntLength(rankChanged);
            nLength += Serializer.GetStringLength(rankingExtra, "utf-8");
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
		
    		// The profile is saved as a nested message, so its own identifier handling follows its
    		// own sub message flag.
    		Serializer.SaveMessage(stream, profile); 
		    Serializer.SaveInt(stream, rankingGrade);
		    Serializer.SaveDouble(stream, rankingScore);
		    Serializer.SaveInt(stream, rankChanged);
		    Serializer.SaveString(stream, rankingExtra, "utf-8");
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
			    nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("RankingItem.Load() - Invalid message identifier");
			    }
		    }
		
    		// Load fills the existing profile object in place instead of replacing it.
    		Serializer.LoadMessage(stream, profile); 
		    rankingGrade = Serializer.LoadInt(stream);
		    // The score is read between the two ints, in the same order Save writes them.
		    rankingScore = Serializer.LoadDouble(stream);
		    rankChanged = Serializer.LoadInt(stream);
    		rankingExtra = Serializer.LoadString(stream, "utf-8");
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
    /// Reply with a game number and a counted list of RankingItem entries.
    /// </summary>
    public sealed class AnsGetRankingListByMember : IMessage
    {
	    public const int nMsgID = 201867754;
	
	    private bool bSubMessageFlag;
	
    	public AnsHeader header = new AnsHeader(); 
    	public int gameNo; 
    	public List<RankingItem> rankingList = new List<RankingItem>(); 
	
	    ///<summary>
        ///AnsGetRankingListByMember Constructor.
        ///</summary>
	    public AnsGetRankingListByMember()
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
		    return "AnsGetRankingListByMember";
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
		    // 4 bytes for the entry count, present even when rankingList is empty.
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
		    // The count comes from rankingList.Count, so Load reads back exactly as many items as
		    // are written here.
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
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("AnsGetRankingListByMember.Load() - Invalid message identifier");
			    }
		    }
		
    		Serializer.LoadMessage(stream, header); 
    		gameNo = Serializer.LoadInt(stream); 
    		
		    nArrayLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		    // The list is cleared before loading. A count of zero or less yields an empty list.
		    rankingList.Clear(); 
		    for(i = 0; i < nArrayLength1; i++)
		    {
        		// Each item is a new RankingItem with its flag false, so an identifier is expected
        		// per item unless LoadMessage sets the flag.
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
