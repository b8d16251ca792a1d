using System.IO;
using System.Net;

using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
    /// <summary>
    /// Acknowledgement for a single score submission: only the header follows the identifier.
    /// </summary>
    public sealed class AnsSetRankingScore : IMessage
    {
	    public const int nMsgID = 224010170;
	
	    private bool bSubMessageFlag;
	
    	public AnsHeader header = new AnsHeader(); 
	
	    ///<summary>
        ///AnsSetRankingScore Constructor.
        ///</summary>
	    public AnsSetRankingScore()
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
		    return "AnsSetRankingScore";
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
		    	// The 4-byte identifier is included only when the message is not embedded.
		    	nLength += Serializer.GetIntLength(nMsgID);
		    }
		
		    // The total length is the identifier, if any, plus the header length.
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
		    	// The identifier is written in network byte order, so a little-endian host still
		    	// sends it big-endian.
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
			    // The identifier is checked before the header is read, so a wrong reply type fails
			    // here and not partway through the header.
			    nMessageID = IPAddress.NetworkToHostOrder(stream.ReadInt32());
			    if(nMessageID != nMsgID)
			    {
				    throw new XDRException("AnsSetRankingScore.Load() - Invalid message identifier");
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
