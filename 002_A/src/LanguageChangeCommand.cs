/*
 * Handles the language change reply: reads a result code and, on success, one language byte that
 * is only logged; on failure the code is logged as an error.
 */
using ZepetoEnum;

public class LanguageChangeCommand : Command
{
    public LanguageChangeCommand()
        : base()
    {
    }

    public override void Request(ZPacketOut _data)
    {
        _data.StartPacket(true);
        Received(_data);
    }

    public override void Received(ZPacketOut _data)
    {
        int result = 0;
        result = _data.popInt();

        if (result == (int)eNET_ERROR.ERROR_NONE)
        {
            byte language = _data.popByte();       // 국가코드
            AbstractSingleton<Logger>.Instance.DE_LOG(ToString() + " result " + language);
        }
        else
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR(ToString() + " result " + result);
        }
    }
}
