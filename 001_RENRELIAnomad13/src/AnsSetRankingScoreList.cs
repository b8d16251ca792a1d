using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Acknowledgement for a score list submission. Its layout is the same as AnsSetRankingScore,
    /// and only the identifier tells them apart.
    /// </summary>
    public sealed class AnsSetRankingScoreList : IMessage
    {
	    public const int nMsgID = 56325866;
	
	    private bool bSubMessageFlag;
	
    	public AnsHeader header = new AnsHeader(); 
	
	    ///<summary>
        ///AnsSetRankingScoreList Constructor.
        ///</summary>
	    public AnsSetRankingScoreList()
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
		    return "AnsSetRankingScoreList";
	    }
	
	    ///<summary>
        ///The getLength function.
        ///Calculates and returns with
        ///length of message in bytes.
        ///</summary>
	    public override int GetLength()
	    {
		    int nLength = 0;

		    // The identifier is counted only when standalone, in step with Save and Load.
		    if(!bSubMessageFlag)
		    {
		    	nLength += Serializer.GetIntLength(nMsgID);
		    }
		
		    // The header is the only body field, so the body size is its length alone.
		    nLength += Serializer.GetMessageLength(header);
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
		    	// Big-endian identifier first: a receiver uses it to tell this reply from the
		    	// single-score acknowledgement.
		    	stream.Write(IPAddress.HostToNetworkOrder(nMsgID)); 
		    }
		
    		Serializer.SaveMessage(stream, header); 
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
			    // A mismatch here throws before the header is read. Since both acknowledgements
			    // share a layout, the identifier is the only check between them.
			    nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("AnsSetRankingScoreList.Load() - Invalid message identifier");
			    }
		    }
		
    		Serializer.LoadMessage(stream, header); 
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
