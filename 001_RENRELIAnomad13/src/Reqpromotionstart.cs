/*
 * Writes and reads a promotion start request: a request header, then promotionId, memberNo and
 * gameNo. GetLength, Save and Load all use this order. The message has no strings, so after the
 * header its size does not depend on field values. When the sub-message flag is false, a
 * big-endian message identifier comes before the header.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqPromotionStart : IMessage
{
    public const int nMsgID = 40753562;
    /// <summary>
    /// When true the message is written without its identifier, as a part nested in another
    /// message.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public int promotionId;
    public long memberNo;
    public int gameNo;
    


    public ReqPromotionStart()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqPromotionStart";
    }

    public override int GetLength()
    {
    int length = 0;

    if (!this.bSubMessageFlag)
    {
        length += Serializer.GetIntLength(nMsgID);
    }
    
        length += Serializer.GetMessageLength(header);
        // Fixed-width fields only: an int, a long and an int, sized in the order Save writes them.
        length += Serializer.GetIntLength(promotionId);
        length += Serializer.GetLongLength(memberNo);
        length += Serializer.GetIntLength(gameNo);
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // Written big-endian so the identifier reads the same on any host byte order.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveInt(stream, promotionId);
        Serializer.SaveLong(stream, memberNo);
        Serializer.SaveInt(stream, gameNo);
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // If the identifier does not match, XDRException is thrown and no field is assigned.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqPromotionStart.Load() - Invalid message identifier");
        }
    }
    
        Serializer.LoadMessage(stream, header);
        // Read as int, long, int to match Save; memberNo's long comes between the two ints.
        promotionId = Serializer.LoadInt(stream);
        memberNo = Serializer.LoadLong(stream);
        gameNo = Serializer.LoadInt(stream);
        
    }

    public override void SetSubMessageFlag(bool bSubMessageFlag)
    {
        this.bSubMessageFlag = bSubMessageFlag;
    }

    public override bool GetSubMessageFlag()
    {
        return this.bSubMessageFlag;
    }

}


}
