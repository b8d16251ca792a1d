using System;
using System.Collections.Generic; 
using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Reply listing achievement ids and an achieved flag per id, both as UTF-8 strings behind a
    /// count prefix.
    /// </summary>
    public sealed class AnsGetAchievedList : IMessage
    {
	    public const int nMsgID = 15456538;
	
	    private bool bSubMessageFlag;
	
    	public AnsHeader header = new AnsHeader(); 
    	public List<string> achieveIdList = new List<string>(); 
    	public Dictionary<string, bool> achievedMap = new Dictionary<string, bool>(); 
	
	    ///<summary>
        ///AnsGetAchievedList Constructor.
        ///</summary>
	    public AnsGetAchievedList()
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
		    return "AnsGetAchievedList";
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
		    // 4 bytes for the list count, then the encoded size of each string. The string size
		    // depends on its UTF-8 byte length, not its character count.
		    nLength += 4;
    		foreach(string element1 in achieveIdList)
    		{
                nLength += Serializer.GetStringLength(element1, "utf-8");
    		}
		    nLength += 4;
    		// Per entry: the key string size plus the boolean size, in the same order Save writes
    		// them.
    		foreach(KeyValuePair<string, bool> element1 in achievedMap)
    		{
                nLength += Serializer.GetStringLength(element1.Key, "utf-8");
                nLength += Serializer.GetBooleanLength(element1.Value);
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
		    // The element count precedes the strings, so Load can size its loop without a
		    // terminator.
		    stream.Write(IPAddress.HostToNetworkOrder(achieveIdList.Count)); 
    		foreach(string element1 in achieveIdList)
    		{
			    Serializer.SaveString(stream, element1, "utf-8");
    		}
		    stream.Write(IPAddress.HostToNetworkOrder(achievedMap.Count)); 
    		foreach(KeyValuePair<string, bool> element1 in achievedMap)
    		{
			    Serializer.SaveString(stream, element1.Key, "utf-8");
			    Serializer.SaveBoolean(stream, element1.Value);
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
				    throw new XDRException("AnsGetAchievedList.Load() - Invalid message identifier");
			    }
		    }
		
    		Serializer.LoadMessage(stream, header); 
    		
		    nArrayLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		    // Stale ids from a previous Load are dropped before the new ones are read.
		    achieveIdList.Clear(); 
		    for(i = 0; i < nArrayLength1; i++)
		    {
        		String element1 = Serializer.LoadString(stream, "utf-8");
        		achieveIdList.Add(element1); 
		    }
    		// The map is cleared even when the stream holds no map entries, so an empty map on the
    		// wire gives an empty map here.
    		achievedMap.Clear(); 
    		
		    nArrayLength1 = IPAddress.NetworkToHostOrder(stream.ReadInt32());
		    for(i = 0; i < nArrayLength1; i++)
		    {
        		String element1 = Serializer.LoadString(stream, "utf-8");
        		bool element2 = Serializer.LoadBoolean(stream);
        		// A duplicate achievement id in the stream makes Add throw, stopping the Load with
        		// the map only partly filled.
        		achievedMap.Add(element1, element2); 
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
