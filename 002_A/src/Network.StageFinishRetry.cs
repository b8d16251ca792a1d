/*
 * Resends a pending stage-finish packet on a timer and, once the retry budget runs out, shows a
 * paused popup asking whether to try again. CheckRetryStageFinishPacket does the timed resends and
 * raises the popup only once. NetworkRetryToSendStageFinishPacket takes a yes/no result, clears
 * the popup flag, then either restarts the retry cycle or resets the packet. It unpauses the game
 * in both cases. Both methods share the packet, its retry count, the last send time and the popup
 * flag.
 */
using UnityEngine;

public partial class Network : ZTCPPacket
{
    private sealed partial class _RetryForStageFinish
    {
        public void CheckRetryStageFinishPacket()
        {
            if (this.retryStageFinishPacket != null)
            {

                // Only two timed resends are made; once the count reaches 2, the next call goes
                // straight to the popup branch without waiting another 0.3 s.
                if (this.retryStageFinishCount < 2)
                {
                    float fCurrentTime = MainManager.Instance.GetTime();

                    // The gap is measured from the last send, so after a send at 10.0 s the first
                    // retry goes out on the first call after 10.3 s, and the second about 0.3 s
                    // later.
                    if (fCurrentTime - this.timeStageFinishPacket > 0.3f)
                    {
                        this.retryStageFinishCount++;
                        this.timeStageFinishPacket = fCurrentTime;
                        Logger.Instance.DE_LOG("retry SendPacket:" + this.retryStageFinishCount);

                        bool success = Network.Instance.SendPacket(this.retryStageFinishPacket, true);
                    }

                }
                else
                {
                    // The flag stops the popup and pause from repeating on every call while the
                    // answer is pending.
                    if (this.retryMsgBoxShown == false)
                    {
                        this.retryMsgBoxShown = true;
                        MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, GameDB.GetLocalizedString("DISCONNECTED_DUE_TO_UNSTABLE_NETWORK"), true, this.gameObject, this.callbackMethod,
                                                                                             UIWidget.Pivot.Center, GameDB.GetLocalizedString("RETRY"), string.Empty, null, true);

                        MainManager.Instance.PauseGame(true);
                    }
                }
            }
        }

        public void NetworkRetryToSendStageFinishPacket(bool result)
        {
            this.retryMsgBoxShown = false;
            Logger.Instance.DE_LOG("NetworkRetryToSendStageFinishPacket:" + result);
            if (result)
            {
                if (this.retryStageFinishPacket != null)
                {
                    this.timeStageFinishPacket = MainManager.Instance.GetTime();
                    // Restarting the count at 0 gives two more timed retries before the popup can
                    // return.
                    this.retryStageFinishCount = 0;
                    bool success = Network.Instance.SendPacket(this.retryStageFinishPacket, true);
                }
            }
            else
            {
                ResetStageFinishPacket();
            }
            // The game is unpaused for either answer, undoing the pause taken when the popup was
            // shown.
            MainManager.Instance.PauseGame(false);

        }
    }

}
