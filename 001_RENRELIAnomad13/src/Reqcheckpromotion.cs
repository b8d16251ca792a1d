/*
 * Writes and reads a promotion-check request: a request header, then memberNo, gameNo, gameVersion
 * and deviceInfo. GetLength sums the size of each part, Save writes them and Load reads them back,
 * all in this same order. When the sub-message flag is false, a big-endian message identifier
 * comes before the header. When it is true, the payload starts directly with the header, because
 * the message is carried inside another one.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqCheckPromotion : IMessage
{
    public const int nMsgID = 124486058;
    /// <summary>
    /// False by default; SetSubMessageFlag changes it, and GetLength, Save and Load all consult it,
    /// so set it before any of them.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long memberNo;
    public int gameNo;
    public string gameVersion;
    public int deviceInfo;
    


    public ReqCheckPromotion()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqCheckPromotion";
    }

    public override int GetLength()
    {
    int length = 0;

    if (!this.bSubMessageFlag)
    {
        length += Serializer.GetIntLength(nMsgID);
    }
    
        length += Serializer.GetMessageLength(header);
        length += Serializer.GetLongLength(memberNo);
        length += Serializer.GetIntLength(gameNo);
        // The string is sized with the same "utf-8" encoding Save and Load use; a different
        // encoding here would make the count disagree with the bytes written.
        length += Serializer.GetStringLength(gameVersion, "utf-8");
        length += Serializer.GetIntLength(deviceInfo);
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // With the flag false, bytes 0 to 3 hold the identifier and the header begins at byte 4;
        // with it true the header begins at byte 0.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveLong(stream, memberNo);
        Serializer.SaveInt(stream, gameNo);
        Serializer.SaveString(stream, gameVersion, "utf-8");
        Serializer.SaveInt(stream, deviceInfo);
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // A wrong identifier raises XDRException after its four bytes are consumed, leaving every
        // field of this object unchanged.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqCheckPromotion.Load() - Invalid message identifier");
        }
    }
    
        Serializer.LoadMessage(stream, header);
        // Values are assigned in the order Save wrote them: long, int, string, int; reordering
        // either side misreads everything after the change.
        memberNo = Serializer.LoadLong(stream);
        gameNo = Serializer.LoadInt(stream);
        gameVersion = Serializer.LoadString(stream, "utf-8");
        deviceInfo = Serializer.LoadInt(stream);
        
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
