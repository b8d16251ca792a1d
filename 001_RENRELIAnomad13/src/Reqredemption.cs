/*
 * Writes and reads a redemption request: a request header, the shared common-data block, then
 * redemptionKey and deviceIp as "utf-8" strings. GetLength adds up the sizes of what Save writes,
 * and Load reads the same order back. The nested blocks are sized, written and read through
 * Serializer. When the sub-message flag is false, the payload starts with a big-endian message
 * identifier that Load checks.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqRedemption : IMessage
{
    public const int nMsgID = 159455562;
    /// <summary>
    /// Shared by GetLength, Save and Load; all three must see the same value for a given message.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public PaymentReqCommonData commonData = new PaymentReqCommonData();
    public string redemptionKey;
    public string deviceIp;
    


    public ReqRedemption()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqRedemption";
    }

    public override int GetLength()
    {
    int length = 0;

    if (!this.bSubMessageFlag)
    {
        // Counted only when Save will write it, keeping the size correct under both flag settings.
        length += Serializer.GetIntLength(nMsgID);
    }
    
        length += Serializer.GetMessageLength(header);
        length += Serializer.GetMessageLength(commonData);
        length += Serializer.GetStringLength(redemptionKey, "utf-8");
        length += Serializer.GetStringLength(deviceIp, "utf-8");
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // Converted to network order so the receiver's NetworkToHostOrder recovers the identifier.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, commonData);
        Serializer.SaveString(stream, redemptionKey, "utf-8");
        Serializer.SaveString(stream, deviceIp, "utf-8");
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // A different identifier throws XDRException before header is read; the four bytes read
        // for it are not put back.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqRedemption.Load() - Invalid message identifier");
        }
    }
    
        Serializer.LoadMessage(stream, header);
        // commonData is read into the instance made by its field initializer, right after header.
        Serializer.LoadMessage(stream, commonData);
        // The two strings follow in Save's order: redemptionKey, then deviceIp.
        redemptionKey = Serializer.LoadString(stream, "utf-8");
        deviceIp = Serializer.LoadString(stream, "utf-8");
        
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
