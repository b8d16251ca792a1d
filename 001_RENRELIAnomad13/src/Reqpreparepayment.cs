/*
 * Writes and reads a payment preparation request: a request header and the shared common-data
 * block, followed by ten fields. The fields are a long, a string, a long, six strings and a
 * boolean, with one more string at the end. GetLength adds up the sizes of exactly what Save
 * writes, and Load reads the same sequence back. The two nested blocks are sized, written and read
 * through Serializer. When the sub-message flag is false, a big-endian message identifier comes
 * first and is checked on load.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqPreparePayment : IMessage
{
    public const int nMsgID = 64488250;
    /// <summary>
    /// When true the identifier is left out, so the payload begins with header; set it the same way
    /// on the writing and reading sides.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public PaymentReqCommonData commonData = new PaymentReqCommonData();
    public long receiverMemberNo;
    public string data;
    public long requestTime;
    public string countryCode;
    public string marketCode;
    public string operatorCode;
    public string gameClientVersion;
    public string deviceIp;
    public bool isPurchaseLimit;
    public string drametorId;
    


    public ReqPreparePayment()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqPreparePayment";
    }

    public override int GetLength()
    {
    int length = 0;

    if (!this.bSubMessageFlag)
    {
        length += Serializer.GetIntLength(nMsgID);
    }
    
        length += Serializer.GetMessageLength(header);
        // commonData's size is taken from the nested message itself, so changes to its fields
        // change this total without any edit here.
        length += Serializer.GetMessageLength(commonData);
        length += Serializer.GetLongLength(receiverMemberNo);
        length += Serializer.GetStringLength(data, "utf-8");
        length += Serializer.GetLongLength(requestTime);
        length += Serializer.GetStringLength(countryCode, "utf-8");
        length += Serializer.GetStringLength(marketCode, "utf-8");
        length += Serializer.GetStringLength(operatorCode, "utf-8");
        length += Serializer.GetStringLength(gameClientVersion, "utf-8");
        length += Serializer.GetStringLength(deviceIp, "utf-8");
        // The boolean's size comes from Serializer, the same layer that writes it in Save, so the
        // two stay in step.
        length += Serializer.GetBooleanLength(isPurchaseLimit);
        length += Serializer.GetStringLength(drametorId, "utf-8");
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // HostToNetworkOrder makes the 4-byte identifier big-endian regardless of the host's byte
        // order.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, commonData);
        Serializer.SaveLong(stream, receiverMemberNo);
        Serializer.SaveString(stream, data, "utf-8");
        Serializer.SaveLong(stream, requestTime);
        Serializer.SaveString(stream, countryCode, "utf-8");
        Serializer.SaveString(stream, marketCode, "utf-8");
        Serializer.SaveString(stream, operatorCode, "utf-8");
        Serializer.SaveString(stream, gameClientVersion, "utf-8");
        Serializer.SaveString(stream, deviceIp, "utf-8");
        // isPurchaseLimit is written between deviceIp and drametorId; Load reads it at the same
        // position.
        Serializer.SaveBoolean(stream, isPurchaseLimit);
        Serializer.SaveString(stream, drametorId, "utf-8");
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // Checked before any field is read; a different identifier throws XDRException instead of
        // parsing this long layout.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqPreparePayment.Load() - Invalid message identifier");
        }
    }
    
        // header and commonData are filled in place, in this order, before the scalar fields.
        Serializer.LoadMessage(stream, header);
        Serializer.LoadMessage(stream, commonData);
        // Fields are assigned in Save's order; for example, reading requestTime before data would
        // take data's bytes as a long and misread every field after it.
        receiverMemberNo = Serializer.LoadLong(stream);
        data = Serializer.LoadString(stream, "utf-8");
        requestTime = Serializer.LoadLong(stream);
        countryCode = Serializer.LoadString(stream, "utf-8");
        marketCode = Serializer.LoadString(stream, "utf-8");
        operatorCode = Serializer.LoadString(stream, "utf-8");
        gameClientVersion = Serializer.LoadString(stream, "utf-8");
        deviceIp = Serializer.LoadString(stream, "utf-8");
        // The boolean is read where Save wrote it, just before the final string.
        isPurchaseLimit = Serializer.LoadBoolean(stream);
        drametorId = Serializer.LoadString(stream, "utf-8");
        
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
