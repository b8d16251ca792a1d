/*
 * Writes and reads a payment log request: a request header, then paymentStatus, statusCode, txId,
 * requester, deviceIp, logMessage, logData and receipt. GetLength, Save and Load each walk this
 * same sequence, so the computed size matches what is written and read. Strings use "utf-8";
 * statusCode is an int and txId a long. The sub-message flag decides whether a big-endian message
 * identifier comes before the header.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqPaymentWriteLog : IMessage
{
    public const int nMsgID = 42076202;
    /// <summary>
    /// Set this before sizing or serializing; GetLength, Save and Load must all see the same value
    /// for one message.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public string paymentStatus;
    public int statusCode;
    public long txId;
    public string requester;
    public string deviceIp;
    public string logMessage;
    public string logData;
    public string receipt;
    


    public ReqPaymentWriteLog()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqPaymentWriteLog";
    }

    public override int GetLength()
    {
    int length = 0;

    if (!this.bSubMessageFlag)
    {
        length += Serializer.GetIntLength(nMsgID);
    }
    
        // The header's size comes first, then each field in write order, so the total grows by one
        // term per field Save writes.
        length += Serializer.GetMessageLength(header);
        length += Serializer.GetStringLength(paymentStatus, "utf-8");
        // statusCode and txId sit between the string fields, so their position in all three
        // methods must match exactly.
        length += Serializer.GetIntLength(statusCode);
        length += Serializer.GetLongLength(txId);
        length += Serializer.GetStringLength(requester, "utf-8");
        length += Serializer.GetStringLength(deviceIp, "utf-8");
        length += Serializer.GetStringLength(logMessage, "utf-8");
        length += Serializer.GetStringLength(logData, "utf-8");
        length += Serializer.GetStringLength(receipt, "utf-8");
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // With the flag false, bytes 0 to 3 hold this identifier in big-endian order and the
        // header starts at byte 4.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveString(stream, paymentStatus, "utf-8");
        Serializer.SaveInt(stream, statusCode);
        Serializer.SaveLong(stream, txId);
        Serializer.SaveString(stream, requester, "utf-8");
        Serializer.SaveString(stream, deviceIp, "utf-8");
        Serializer.SaveString(stream, logMessage, "utf-8");
        Serializer.SaveString(stream, logData, "utf-8");
        Serializer.SaveString(stream, receipt, "utf-8");
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // A mismatched identifier raises XDRException before any field is read; the four bytes
        // read for it stay consumed.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqPaymentWriteLog.Load() - Invalid message identifier");
        }
    }
    
        // header is loaded into its existing instance; the eight fields that follow are assigned
        // in Save's order.
        Serializer.LoadMessage(stream, header);
        paymentStatus = Serializer.LoadString(stream, "utf-8");
        statusCode = Serializer.LoadInt(stream);
        // Read as a long right after the int statusCode; swapping their order would misread the
        // rest of the stream.
        txId = Serializer.LoadLong(stream);
        requester = Serializer.LoadString(stream, "utf-8");
        deviceIp = Serializer.LoadString(stream, "utf-8");
        logMessage = Serializer.LoadString(stream, "utf-8");
        logData = Serializer.LoadString(stream, "utf-8");
        // receipt is the last field written, so it is read last.
        receipt = Serializer.LoadString(stream, "utf-8");
        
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
