/// <summary>
/// Handles the potion-slot reply. On RESULT_OK it applies the new cash and potion slot through
/// Network, then reports the result. On failure it logs a warning and shows the network error
/// message, and no callback is sent.
/// </summary>
public class PotionAddSlotCommand : Command
{
    public override void Request (ZPacketOut _data)
    {
        _data.StartPacket (true);
        int result = _data.popInt();
        if (result == Network.RESULT_OK)
        {
            // The count and code are popped only to keep the reads in step, since the cash int
            // follows them.
            byte obj_count = _data.popByte();
            byte slot = _data.popByte();
            int code = _data.popInt();
            int cash = _data.popInt();

            AbstractSingleton<Logger>.Instance.DE_LOG(ToString() + " code: " + slot + " / cash: " + cash);
            Network.Instance.SetPlayerCash(cash, true, true);

            Network.Instance.SetPlayerPotionSlot(slot);

            Network.Instance.CallbackServerResponse ((PROTOCOL)_data.Protocol, result);
        }else
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING(ToString() + " Result Error. " + result);

            bool isLog = Network.ShowNetworkErrorMessage(result, true);
        }
    }
}
