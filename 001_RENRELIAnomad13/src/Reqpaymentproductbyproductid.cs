/*
 * Writes and reads a product lookup request: a request header, then svcCode, storeId, gameNo and
 * productId. GetLength totals the same fields that Save writes, and Load reads them back in that
 * order. A big-endian message identifier comes first unless the sub-message flag is set. In that
 * case the message is embedded and begins directly with the header.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqPaymentProductByProductId : IMessage
{
    public const int nMsgID = 248626458;
    /// <summary>
    /// Starts false, so a new instance writes and expects the leading identifier until
    /// SetSubMessageFlag(true) is called.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public string svcCode;
    public string storeId;
    public int gameNo;
    public string productId;
    


    public ReqPaymentProductByProductId()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqPaymentProductByProductId";
    }

    public override int GetLength()
    {
    int length = 0;

    if (!this.bSubMessageFlag)
    {
        length += Serializer.GetIntLength(nMsgID);
    }
    
        length += Serializer.GetMessageLength(header);
        // Each string is sized with "utf-8", the same encoding Save and Load use, so the total
        // equals the bytes written.
        length += Serializer.GetStringLength(svcCode, "utf-8");
        length += Serializer.GetStringLength(storeId, "utf-8");
        length += Serializer.GetIntLength(gameNo);
        length += Serializer.GetStringLength(productId, "utf-8");
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // Converting to network order before BinaryWriter writes the int gives a big-endian
        // identifier on the wire.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveString(stream, svcCode, "utf-8");
        Serializer.SaveString(stream, storeId, "utf-8");
        Serializer.SaveInt(stream, gameNo);
        Serializer.SaveString(stream, productId, "utf-8");
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // A wrong identifier throws XDRException before any field is read, with its four bytes
        // already consumed.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqPaymentProductByProductId.Load() - Invalid message identifier");
        }
    }
    
        Serializer.LoadMessage(stream, header);
        svcCode = Serializer.LoadString(stream, "utf-8");
        storeId = Serializer.LoadString(stream, "utf-8");
        // gameNo sits between the two string pairs; Save writes it in the same place, and the
        // order must stay the same in all three methods.
        gameNo = Serializer.LoadInt(stream);
        productId = Serializer.LoadString(stream, "utf-8");
        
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
