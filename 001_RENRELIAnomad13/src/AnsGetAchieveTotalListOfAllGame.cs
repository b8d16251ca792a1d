/*
 * Serializes an answer message holding a header, a list of member numbers and two maps from long
 * keys to int values, as a flat binary record. Save writes, in order, an optional message ID, the
 * header, then each collection as a 4-byte count followed by its elements. Load reads them back in
 * that same order, and GetLength adds up the bytes Save would produce. The sub-message flag
 * decides whether the leading ID is counted, written and checked, so GetLength, Save and Load must
 * all see the same flag value.
 */
using System;
using System.Collections.Generic; 
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    public sealed class AnsGetAchieveTotalListOfAllGame : IMessage
    {
	    /// <summary>
	    /// Written first when the flag is false; Load throws XDRException if the first int it reads
	    /// differs from this value.
	    /// </summary>
	    public const int nMsgID = 9079050;
	
	    /// <summary>
	    /// False by default; when true, the message ID is skipped by GetLength, Save and Load
	    /// alike.
	    /// </summary>
	    private bool bSubMessageFlag;
	
    	public AnsHeader header = new AnsHeader(); 
    	public List<long> memberNoList = new List<long>(); 
    	/// <summary>
    	/// Keys must be unique in the stream, because Load fills this map with Dictionary.Add,
    	/// which throws on a duplicate key.
    	/// </summary>
    	public Dictionary<long, int> achievedTotalScoreMap = new Dictionary<long, int>(); 
    	public Dictionary<long, int> achievedTotalCountMap = new Dictionary<long, int>(); 
	
	    ///<summary>
        ///AnsGetAchieveTotalListOfAllGame Constructor.
        ///</summary>
	    public AnsGetAchieveTotalListOfAllGame()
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
		    return "AnsGetAchieveTotalListOfAllGame";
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
		    // Counts the 4-byte element count that Save writes before the list, so an empty list
		    // still adds 4 bytes.
		    nLength += 4;
    		foreach(long element1 in memberNoList)
    		{
                nLength += Serializer.GetLongLength(element1);
    		}
		    nLength += 4;
    		foreach(KeyValuePair<long, int> element1 in achievedTotalScoreMap)
    		{
                nLength += Serializer.GetLongLength(element1.Key);
                nLength += Serializer.GetIntLength(element1.Value);
    		}
		    nLength += 4;
    		foreach(KeyValuePair<long, int> element1 in achievedTotalCountMap)
    		{
                nLength += Serializer.GetLongLength(element1.Key);
                nLength += Serializer.GetIntLength(element1.Value);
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
		    	// HostToNetworkOrder makes the int big-endian before BinaryWriter writes it, so
		    	// the bytes go out most significant first.
		    	stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); 
		    }
		
    		Serializer.SaveMessage(stream, header); 
		    stream.Write(IPAddress.HostToNetworkOrder(memberNoList.Count)); 
    		foreach(long element1 in memberNoList)
    		{
			    Serializer.SaveLong(stream, element1);
    		}
		    stream.Write(IPAddress.HostToNetworkOrder(achievedTotalScoreMap.Count)); 
    		foreach(KeyValuePair<long, int> element1 in achievedTotalScoreMap)
    		{
			    Serializer.SaveLong(stream, element1.Key);
			    Serializer.SaveInt(stream, element1.Value);
    		}
		    stream.Write(IPAddress.HostToNetworkOrder(achievedTotalCountMap.Count)); 
    		foreach(KeyValuePair<long, int> element1 in achievedTotalCountMap)
    		{
			    Serializer.SaveLong(stream, element1.Key);
			    Serializer.SaveInt(stream, element1.Value);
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
			    // Undoes the byte-order swap from Save before comparing with the expected ID.
			    nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("AnsGetAchieveTotalListOfAllGame.Load() - Invalid message identifier");
			    }
		    }
		
    		Serializer.LoadMessage(stream, header); 
    		
		    // If the count is zero or negative, the loop never runs and the list stays empty.
		    nArrayLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		    // Clearing first keeps entries from an earlier Load on the same instance from mixing
		    // with the new ones.
		    memberNoList.Clear(); 
		    for(i = 0; i < nArrayLength1; i++)
		    {
        		long element1 = Serializer.LoadLong(stream);
        		memberNoList.Add(element1); 
		    }
    		// This map is cleared before its count is read, while the list above was cleared after
    		// its count; either order gives the same result.
    		achievedTotalScoreMap.Clear(); 
    		
		    nArrayLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		    for(i = 0; i < nArrayLength1; i++)
		    {
        		long element1 = Serializer.LoadLong(stream);
        		int element2 = Serializer.LoadInt(stream);
        		achievedTotalScoreMap.Add(element1, element2); 
		    }
    		achievedTotalCountMap.Clear(); 
    		
		    nArrayLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		    for(i = 0; i < nArrayLength1; i++)
		    {
        		long element1 = Serializer.LoadLong(stream);
        		int element2 = Serializer.LoadInt(stream);
        		achievedTotalCountMap.Add(element1, element2); 
		    }
		}

	    ///<summary>
        ///The setSubMessageFlag function.
        ///Changes sub message flag.
        ///</summary>
	    public override void SetSubMessageFlag(bool bSubMessageFlag)
	    {
		    // Set this before GetLength, Save or Load; if a reader's flag differs from the
		    // writer's, every later field is misread by the 4 ID bytes.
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
