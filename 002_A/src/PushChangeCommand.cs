/*
 * Reads a push-change reply: on RESULT_OK it pops and logs the push type byte, otherwise it logs
 * the error code; nothing else is updated.
 */
using UnityEngine;
using System;

public class PushChangeCommand : Command
{
    public override void Request (ZPacketOut _data)
    {
        _data.StartPacket (true);
        int result = _data.popInt();
        if (result == Network.RESULT_OK)
        {
            byte push_type = _data.popByte();
            AbstractSingleton<Logger>.Instance.DE_LOG(ToString() + " Push Type: " + push_type);
        }else
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + " Result Error. " + result);
        }
    }
}
