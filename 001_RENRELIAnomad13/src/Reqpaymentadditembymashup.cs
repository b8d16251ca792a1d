/*
 * Writes and reads a payment request: a request header, the shared common-data block, then the
 * data, receipt and deviceIp strings. GetLength adds up the sizes of the parts Save writes, and
 * Load consumes them in the same order. Nested messages are sized, written and read through
 * Serializer. When the sub-message flag is false, a big-endian message identifier comes first and
 * is checked on load.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqPaymentAddItemByMashup : IMessage
{
    public const int nMsgID = 41879162;
    /// <summary>
    /// Controls whether the 4-byte identifier is part of the payload; GetLength, Save and Load all
    /// depend on it.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public PaymentReqCommonData commonData = new PaymentReqCommonData();
    public string data;
    public string receipt;
    public string deviceIp;
    


    public ReqPaymentAddItemByMashup()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqPaymentAddItemByMashup";
    }

    public override int GetLength()
    {
    int length = 0;

    if (!this.bSubMessageFlag)
    {
        length += Serializer.GetIntLength(nMsgID);
    }
    
        length += Serializer.GetMessageLength(header);
        // The nested block's length comes from Serializer, so a change to its fields changes this
        // total without any edit here.
        length += Serializer.GetMessageLength(commonData);
        length += Serializer.GetStringLength(data, "utf-8");
        length += Serializer.GetStringLength(receipt, "utf-8");
        length += Serializer.GetStringLength(deviceIp, "utf-8");
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // Written only for a top-level message; as a sub-message the enclosing message's layout
        // decides what comes before the header.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, commonData);
        Serializer.SaveString(stream, data, "utf-8");
        Serializer.SaveString(stream, receipt, "utf-8");
        Serializer.SaveString(stream, deviceIp, "utf-8");
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // Read in network order and checked before any field, so a different message type fails
        // fast with XDRException.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqPaymentAddItemByMashup.Load() - Invalid message identifier");
        }
    }
    
        Serializer.LoadMessage(stream, header);
        // commonData is filled in place right after header, matching the write order in Save.
        Serializer.LoadMessage(stream, commonData);
        // The three strings follow in Save's order: data, receipt, deviceIp; all use "utf-8".
        data = Serializer.LoadString(stream, "utf-8");
        receipt = Serializer.LoadString(stream, "utf-8");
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
