/*
 * Writes and reads a promotion-check request with the same fields as ReqCheckPromotion plus
 * deviceId appended last, under its own identifier. GetLength, Save and Load walk the fields in
 * the same order. The sub-message flag controls whether a big-endian identifier comes before the
 * header. Because deviceId comes last, the first five fields share ReqCheckPromotion's layout, but
 * the two messages are told apart only by their identifiers.
 */
using System.IO;



using RENRELIA.XDR;
using RENRELIA.XDR.Translator;

namespace RENRELIA.nomad_1_3
{
public sealed class ReqCheckPromotion2 : IMessage
{
    public const int nMsgID = 159230906;
    /// <summary>
    /// Set before GetLength, Save or Load; all three branch on it and must see the same value for
    /// one message.
    /// </summary>
    private bool bSubMessageFlag;

    public ReqHeader header = new ReqHeader();
    public long memberNo;
    public int gameNo;
    public string gameVersion;
    public int deviceInfo;
    public string deviceId;
    


    public ReqCheckPromotion2()
    {
    this.bSubMessageFlag = false;
    }

    public override int GetID()
    {
        return nMsgID;
    }

    public override string GetName()
    {
        return "ReqCheckPromotion2";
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
        length += Serializer.GetStringLength(gameVersion, "utf-8");
        length += Serializer.GetIntLength(deviceInfo);
        // deviceId is sized with "utf-8", matching the encoding Save and Load use for it.
        length += Serializer.GetStringLength(deviceId, "utf-8");
        
    return length;
    }

    public override void Save(BinaryWriter stream)
    {
    if (!bSubMessageFlag)
    {
        // The identifier is byte-swapped to network order so the reader's NetworkToHostOrder
        // recovers the original value.
        stream.Write(System.Net.IPAddress.HostToNetworkOrder(nMsgID));
    }
    
        Serializer.SaveMessage(stream, header);
        Serializer.SaveLong(stream, memberNo);
        Serializer.SaveInt(stream, gameNo);
        Serializer.SaveString(stream, gameVersion, "utf-8");
        Serializer.SaveInt(stream, deviceInfo);
        Serializer.SaveString(stream, deviceId, "utf-8");
        
    }

    public override void Load(BinaryReader stream)
    {
    if (!bSubMessageFlag)
    {
        // An identifier other than nMsgID, including ReqCheckPromotion's, is rejected with
        // XDRException instead of being parsed with this layout.
        int receivedMsgID = System.Net.IPAddress.NetworkToHostOrder(stream.ReadInt32());
        if (receivedMsgID != nMsgID)
        {
            throw new XDRException("ReqCheckPromotion2.Load() - Invalid message identifier");
        }
    }
    
        Serializer.LoadMessage(stream, header);
        memberNo = Serializer.LoadLong(stream);
        gameNo = Serializer.LoadInt(stream);
        gameVersion = Serializer.LoadString(stream, "utf-8");
        deviceInfo = Serializer.LoadInt(stream);
        // Read last because Save writes it last; any field added later must go after it in all
        // three methods.
        deviceId = Serializer.LoadString(stream, "utf-8");
        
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
