/*
 * Writes and reads a request made of a request header followed by the shared payment common-data
 * block. GetLength gives the byte count that Save will write. Load reads the same layout back, so
 * all three must keep the fields in one order. The sub-message flag is false after construction
 * and decides whether a 4-byte message identifier comes first.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqCheckPaymentTx : IMessage
{
    public const int nMsgID = 92558922;
    /// <summary>
    /// When true, Save leaves out and Load skips the leading identifier; writer and reader must
    /// agree on it or every later field is read four bytes off.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public PaymentReqCommonData commonData = new PaymentReqCommonData();
    


    public ReqCheckPaymentTx()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqCheckPaymentTx";
    }

    public override int GetLength()
    {
    int length = 0;

    // The identifier is counted only when it will be written, keeping this total equal to what
    // Save produces under either flag setting.
    if (!this.bSubMessageFlag)
    {
        length += Serializer.GetIntLength(nMsgID);
    }
    
        length += Serializer.GetMessageLength(header);
        length += Serializer.GetMessageLength(commonData);
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // HostToNetworkOrder makes the identifier big-endian, so BinaryWriter's 4-byte write puts
        // the most significant byte first on any host.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveMessage(stream, commonData);
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // The four identifier bytes are read and converted back to host order; a value other than
        // nMsgID means the stream holds a different message, so Load throws before reading any
        // field.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqCheckPaymentTx.Load() - Invalid message identifier");
        }
    }
    
        // header and commonData are filled in place in the instances created by their field
        // initializers rather than replaced.
        Serializer.LoadMessage(stream, header);
        Serializer.LoadMessage(stream, commonData);
        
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
