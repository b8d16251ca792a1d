using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Reply carrying one member's achievement score and count totals. Wire order is message
    /// identifier (omitted when embedded), header, score, count.
    /// </summary>
    public sealed class AnsGetAchieveTotalOfAllGame : IMessage
    {
	    public const int nMsgID = 18757034;
	
	    private bool bSubMessageFlag;
	
    	public int achievedTotalScore; 
    	public int achievedTotalCount; 
    	public AnsHeader header = new AnsHeader(); 
	
	    ///<summary>
        ///AnsGetAchieveTotalOfAllGame Constructor.
        ///</summary>
	    public AnsGetAchieveTotalOfAllGame()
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
		    return "AnsGetAchieveTotalOfAllGame";
	    }
	
	    ///<summary>
        ///The getLength function.
        ///Calculates and returns with
        ///length of message in bytes.
        ///</summary>
	    public override int GetLength()
	    {
		    int nLength = 0;

		    // The identifier is counted only for a standalone message, so this length matches what
		    // Save writes for the same flag value.
		    if(!bSubMessageFlag)
		    {
		    	nLength += Serializer.GetIntLength(nMsgID);
		    }
		
		    // Header first: Save and Load walk the fields in this same order, and any reordering
		    // must be made in all three methods together.
		    nLength += Serializer.GetMessageLength(header);
		    nLength += Serializer.GetIntLength(achievedTotalScore);
		    nLength += Serializer.GetIntLength(achievedTotalCount);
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
		    	// Written big-endian by hand here, where the fields below go through the
		    	// Serializer helpers.
		    	stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); 
		    }
		
    		Serializer.SaveMessage(stream, header); 
    		Serializer.SaveInt(stream, achievedTotalScore); 
    		Serializer.SaveInt(stream, achievedTotalCount); 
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
			    // The identifier is only read when standalone. An embedded copy starts directly at
			    // the header, so the flag must match how the sender wrote it.
			    nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			    // A mismatch throws before any field is touched, leaving the header and totals as
			    // they were.
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("AnsGetAchieveTotalOfAllGame.Load() - Invalid message identifier");
			    }
		    }
		
    		Serializer.LoadMessage(stream, header); 
    		achievedTotalScore = Serializer.LoadInt(stream); 
    		achievedTotalCount = Serializer.LoadInt(stream); 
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
