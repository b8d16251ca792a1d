/*
 * Writes and reads a product-list request: a request header, then svcCode, storeId, gameNo and
 * crncy. GetLength counts exactly what Save emits, and Load expects the same order. The header and
 * the first three fields are laid out as in ReqPaymentProductByProductId. The last string differs,
 * so the two messages are told apart only by their identifiers.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqPaymentProductByTierAmt : IMessage
{
    public const int nMsgID = 234519130;
    /// <summary>
    /// Shared by GetLength, Save and Load; when true the identifier is neither counted, written nor
    /// checked.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public string svcCode;
    public string storeId;
    public int gameNo;
    public string crncy;
    


    public ReqPaymentProductByTierAmt()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqPaymentProductByTierAmt";
    }

    public override int GetLength()
    {
    int length = 0;

    if (!this.bSubMessageFlag)
    {
        length += Serializer.GetIntLength(nMsgID);
    }
    
        length += Serializer.GetMessageLength(header);
        length += Serializer.GetStringLength(svcCode, "utf-8");
        length += Serializer.GetStringLength(storeId, "utf-8");
        length += Serializer.GetIntLength(gameNo);
        // crncy is sized as "utf-8", matching the encoding used when it is saved and loaded.
        length += Serializer.GetStringLength(crncy, "utf-8");
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // Byte-swapped to big-endian so NetworkToHostOrder on the reading side restores the same
        // value.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveString(stream, svcCode, "utf-8");
        Serializer.SaveString(stream, storeId, "utf-8");
        Serializer.SaveInt(stream, gameNo);
        Serializer.SaveString(stream, crncy, "utf-8");
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // The identifier is verified before any field is parsed, so a message with a similar
        // layout but another identifier is rejected.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqPaymentProductByTierAmt.Load() - Invalid message identifier");
        }
    }
    
        Serializer.LoadMessage(stream, header);
        svcCode = Serializer.LoadString(stream, "utf-8");
        storeId = Serializer.LoadString(stream, "utf-8");
        gameNo = Serializer.LoadInt(stream);
        // Read last, after gameNo, in the order Save writes.
        crncy = Serializer.LoadString(stream, "utf-8");
        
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
