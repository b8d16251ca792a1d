/*
 * Drives the plasma doctor retention widget: a panel with a reward icon and a complete button, a
 * cooldown view with a fill sprite and countdown label, and a reward pop-up. SetPlasmaBonus is the
 * central step, run from outside, from OnEnable, when the countdown ends and after a successful
 * finish reply. It picks the icon and then either starts the one-second countdown coroutine with
 * the cooldown view shown, or opens the panel. Once the countdown is over, TouchCompleteButton
 * sends a finish request, and its reply restarts the cycle with the server's new cooldown and
 * plays the pop-up. Most hiding moves views to InGameUIControl.UI_HIDE_POS rather than
 * deactivating them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlasmaDoctorRetention : MonoBehaviour
{
    /// <summary>
    /// The coroutine is started and stopped by this name so StopCoroutine(string) can end it, and
    /// it has to match ShowRemainTimeBody's name.
    /// </summary>
    const string ShowRemainTimeCoroutine = "ShowRemainTimeBody";

    private TweenPosition m_cTweenPosPlasmaRetention;
    private TweenPosition m_cTweenPosReward;
    private ToggleTweenAlpha m_cToggleTweenAlphaLight;
    private UISprite m_cFasmaRetentionCompleteRewardIcon;
    private UILabel m_cFasmaRetentionCompleteRewardMsg;

    private BoxCollider m_cBoxColiderCompleteButton;

    private UISprite m_cPlasmaRetensionIconIcon;

    private Transform m_cRetensionCoolTime;
    private UISprite m_cPlasmaRetensionicon;
    private UILabel m_cPlasmaRetensionCoolTime;

    private ToggleTweenAlpha m_cTweenAlphaCompleteEffect;
    /// <summary>
    /// Seconds left in the countdown: set from the end time in SetPlasmaBonus and then decremented
    /// once per coroutine loop. Zero or less lets the complete button send.
    /// </summary>
    private long m_lRemainTime;
    /// <summary>
    /// The value last given to SetPlasmaBonus, which GetRemainTimeForEndTime reads as an end time.
    /// Zero switches retention off and makes IsPlasmaRetentionCountEnable turn the widget off.
    /// </summary>
    private long m_lCoolTime;
    private GameDB.Plasma_Doctor m_cPlasmaBonus;
    private bool m_bEnable;    
    /// <summary>
    /// Set while a finish request waits for its reply, so repeated taps send only one. The reply
    /// and SetPlasmaBonus clear it.
    /// </summary>
    private bool m_bRelayComplete;

    public PlasmaDoctorRetention()
    {
        // Touches are accepted from the start until EnableTouch(false).
        m_bEnable = 0 != 1;
    }

    void Awake()
    {
        m_cTweenAlphaCompleteEffect = gameObject.GetComponent<ToggleTweenAlpha>();

        m_cTweenPosPlasmaRetention = transform.FindChild("Plasma_Retention").GetComponent<TweenPosition>();
        m_cBoxColiderCompleteButton = m_cTweenPosPlasmaRetention.GetComponent<BoxCollider>();
        m_cPlasmaRetensionIconIcon = m_cTweenPosPlasmaRetention.transform.FindChild("Icon").GetComponent<UISprite>();

        m_cTweenPosReward = transform.FindChild("Reward").GetComponent<TweenPosition>();
        m_cToggleTweenAlphaLight = transform.FindChild("Reward").GetComponent<ToggleTweenAlpha>();
        m_cFasmaRetentionCompleteRewardIcon = transform.FindChild("Sprite_RewardIcon").GetComponent<UISprite>();
        m_cFasmaRetentionCompleteRewardMsg = transform.FindChild("RewardMsg").GetComponent<UILabel>();

        // Needs m_cTweenPosReward, found above, and parks the reward pop-up at the hide position.
        CompleteEffectTweenFinished(null);

        m_cRetensionCoolTime = transform.FindChild ("Retention_Cooltime");
        m_cPlasmaRetensionicon = m_cRetensionCoolTime.FindChild("Sprite_CoolTime").GetComponent<UISprite>();
        m_cPlasmaRetensionicon.fillAmount = 1.0f;
        m_cPlasmaRetensionCoolTime = m_cRetensionCoolTime.FindChild("CoolTime").GetComponent<UILabel>();

        m_cTweenPosPlasmaRetention.enabled = false;
        m_cTweenPosPlasmaRetention.transform.localPosition = InGameUIControl.UI_HIDE_POS;

        m_cRetensionCoolTime.localPosition = InGameUIControl.UI_HIDE_POS;

        m_cRetensionCoolTime.FindChild("Body/HeaderWindow/Text_Title").GetComponent<UILabel>().text = GameDB.Instance.GetText(150007);// 플라즈마 박사 보상 리텐션
    }

    public void SetPlasmaBonus(GameDB.Plasma_Doctor cPlasmaBonus, long nRetentionCoolTime)
    {
        // Stops any running countdown first, so a repeated call never leaves two loops
        // decrementing the same counter.
        StopCoroutine(ShowRemainTimeCoroutine);
        m_bRelayComplete = 0 != 0;
        m_lCoolTime = nRetentionCoolTime;

        m_cPlasmaBonus = cPlasmaBonus;

        // An ID of 0 means no bonus, so only the stored values change.
        if (cPlasmaBonus.ID == 0)
            return;
        // With a zero cooldown this also turns the widget off through
        // EnablePlasmaRetention(false).
        if (!IsPlasmaRetentionCountEnable())
            return;

        string icon = string.Empty;
        // Types 0 and 6 look their icon up in GameDB by RewardItemid, and the others use fixed
        // sprites. An unlisted type leaves the icon empty.
        switch (cPlasmaBonus.RewardType)
        {
            case 0x00:
                {
                    GameDB.Items cGameDBItems;
                    bool bGetItem = GameDB.Instance.GetData(cPlasmaBonus.RewardItemid, out cGameDBItems, 0 != 0);
                    icon = cGameDBItems.I_Icon;
                }
                break;
            case 0x01:
                icon = Defind.SPRITE_ICON_GOLD;
                break;
            case 0x02:
                icon = Defind.SPRITE_ICON_STONE;
                break;
            case 0x03:
                icon = Defind.SPRITE_ICON_RING;
                break;
            case 0x04:
                icon = Defind.SPRITE_ICON_BLUEPOSTSMALL;
                break;
            case 0x05:
                icon = Defind.SPRITE_ICON_CHARACTERKEY;
                break;
            case 0x06:
                {
                    GameDB.PC_Status cGameDBPartner;
                    bool bGetItem = GameDB.Instance.GetData(cPlasmaBonus.RewardItemid, out cGameDBPartner, 0 != 0);
                    icon = cGameDBPartner.PartnerIconID;
                }
                break;
            case 0x07:
                icon = Defind.SPRITE_PLASMA_ICON;
                break;
        }

        m_cPlasmaRetensionIconIcon.spriteName = icon;

        // The cooldown argument is read as an end time. A positive remainder starts the countdown
        // and shows the cooldown view; otherwise the panel opens so the reward can be collected.
        m_lRemainTime = HomeUIEventTag.GetRemainTimeForEndTime(nRetentionCoolTime);
        if (m_lRemainTime > 0)
        {
            ShowRemainTime();
            SetPlasmaRetentionState(0 != 0);
        }
        else
            SetPlasmaRetentionState(1 != 0);

        CommonUITopBar topBar = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
        if (null != topBar)
            topBar.RefreshTopBarUI();
    }

    /// <summary>
    /// Re-runs setup with the stored values so the countdown, which stops when the object is
    /// disabled, resumes from the current clock.
    /// </summary>
    public void OnEnable()
    {
        SetPlasmaBonus(m_cPlasmaBonus, m_lCoolTime);
    }

    void OnDisable()
    {
        StopCoroutine(ShowRemainTimeCoroutine);
    }

    /// <summary>
    /// Open enables the panel's tween, hides any running reward pop-up and parks the cooldown view.
    /// Closed parks the panel and places the cooldown view at the origin.
    /// </summary>
    public void SetPlasmaRetentionState(bool isOpen)
    {
        if (!IsPlasmaRetentionCountEnable())
            return;

        if (isOpen)
        {
            if (m_cTweenPosReward.enabled)
                CompleteEffectTweenFinished(null);
        }

        if (m_cTweenPosPlasmaRetention.enabled != isOpen)
            m_cTweenPosPlasmaRetention.enabled = isOpen;

        // When opening, the panel's position is left to the enabled tween.
        m_cTweenPosPlasmaRetention.transform.localPosition = isOpen ?
            m_cTweenPosPlasmaRetention.transform.localPosition : InGameUIControl.UI_HIDE_POS;

        m_cRetensionCoolTime.localPosition = isOpen ?
            InGameUIControl.UI_HIDE_POS : Vector3.zero;
    }

    /// <summary>
    /// Returns false for a zero cooldown and, as a side effect, turns the widget off.
    /// </summary>
    public bool IsPlasmaRetentionCountEnable()
    {
        if (m_lCoolTime == 0)
        {
            EnablePlasmaRetention(0 != 0);

            return 0 != 0;
        }

        return 0 == 0;
    }

    /// <summary>
    /// Gates TouchCompleteButton only; EnablePlasmaRetention sets the collider separately.
    /// </summary>
    public void EnableTouch( bool enable )
    {
        m_bEnable = enable;
    }

    public void EnablePlasmaRetention(bool enable)
    {
        // The same zero checks apply here: a bonus that is absent is left alone, and one that is
        // switched off is only ever turned off here, never on.
        if (m_cPlasmaBonus.ID == 0)
            return;
        if (enable && m_lCoolTime == 0)
            return;

        // The object is activated in both directions. Disabling fades the effect out and blocks
        // the collider but keeps the object active.
        gameObject.SetActive(0 == 0);

        m_cTweenAlphaCompleteEffect.ChangeTo(enable, 0 == 0, null, 0 == 0);

        m_cBoxColiderCompleteButton.enabled = enable;

        if (!enable)
            CompleteEffectTweenFinished(null);
    }

    void ShowRemainTime()
    {
        StopCoroutine(ShowRemainTimeCoroutine);
        // StartCoroutine cannot run on an inactive object; OnEnable starts the countdown again
        // later.
        if (!gameObject.activeInHierarchy)
            return;

        Coroutine coroutine = StartCoroutine(ShowRemainTimeCoroutine);
    }

    IEnumerator ShowRemainTimeBody()
    {
        while (m_lRemainTime > 0)
        {                                    
            // The remaining seconds are scaled against the configured cooldown in seconds. For
            // example, a cooldown of 3600 with 1800 remaining gives a fill of 0.5.
            float fFillAmount = 1.0f - ((float)m_lRemainTime / (float)(m_cPlasmaBonus.RewardCooltime));
            m_cPlasmaRetensionicon.fillAmount = fFillAmount;
            // The label shows the value before this loop's decrement, in three two-digit fields.
            m_cPlasmaRetensionCoolTime.text = PartnerUIControl.GetRemainTimeFormatString(m_lRemainTime, "{0:00}:{1:00}:{2:00}");

            // The count is kept locally across WaitForSeconds, which follows scaled time. It is
            // read back from the clock only when the loop ends.
            m_lRemainTime -= 1;

            yield return new WaitForSeconds(1.0f);
        }

        // Recomputes the remainder from the end time: if it is still positive the countdown
        // restarts, otherwise the panel opens.
        SetPlasmaBonus(m_cPlasmaBonus, m_lCoolTime);
    }

    public void TouchCompleteButton(GameObject sender)
    {
        if (!m_bEnable)
            return;

        // Sending needs the countdown to be over and no request in flight. The flag is set before
        // sending so a second tap before the reply is ignored.
        if (!m_bRelayComplete && m_lRemainTime <= 0)
        {
            m_bRelayComplete = 0 == 0;
            // The reply is delivered by method name, so renaming RetentionFinishCallback breaks
            // it.
            Network.Instance.SendRetentionFinish((short)m_cPlasmaBonus.ID, new CallbackHandler(this.gameObject, "RetentionFinishCallback", 0 != 0));
        }
    }

    public void RetentionFinishCallback(object data)
    {
        // Cleared before the result is checked, so after a failure the button can send again.
        m_bRelayComplete = 0 != 0;
        RetentionFinishCommand.RetentionFinishResult cRetentionFinishResult = (RetentionFinishCommand.RetentionFinishResult)(data);

        if (cRetentionFinishResult.result == NetworkResult.SUCCESS)
        {
            int nReward_Type = 0;
            int rDragonicledgie = cRetentionFinishResult.amount;

            // The server's new cooldown restarts the countdown before the pop-up plays.
            SetPlasmaBonus(m_cPlasmaBonus, cRetentionFinishResult.cooltime);

            switch (cRetentionFinishResult.rewardType)
            {
                case 0x00:
                    nReward_Type = (25);
                    break;
                case 0x01:
                    nReward_Type = (5);
                    break;
                case 0x02:
                    break;
                case 0x03:
                    nReward_Type = (7);
                    break;
                case 0x04:
                    nReward_Type = (9);
                    break;
                case 0x05:
                    nReward_Type = (11);
                    break;
                case 0x06:
                    nReward_Type = (21);
                    break;
                case 0x07:
                    nReward_Type = (28);
                    break;
            }

            // Only the reward amount is shown, formatted into text 32100.
            m_cFasmaRetentionCompleteRewardMsg.text = string.Format
                (
                GameDB.Instance.GetText(32100),
                rDragonicledgie
                );

            ShowCompleteEffect();
        }

    }

    public void ShowCompleteEffect()
    {
        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_DOCTOR_RETENTION_GET, 1f, 0);

        // The pop-up reuses the panel icon that SetPlasmaBonus set.
        m_cFasmaRetentionCompleteRewardIcon.spriteName = m_cPlasmaRetensionIconIcon.spriteName;
        m_cTweenPosReward.transform.localPosition = Vector3.one;

        m_cTweenPosReward.enabled = 0 == 0;

        // Reset before Play restarts the move from its start. The finish callback set below then
        // hides the pop-up again.
        m_cTweenPosReward.Reset();
        m_cTweenPosReward.Play();

        m_cTweenPosReward.eventReceiver = gameObject;
        m_cTweenPosReward.callWhenFinished = "CompleteEffectTweenFinished";

        m_cToggleTweenAlphaLight.ChangeToShow(0 == 0);
        m_cToggleTweenAlphaLight.ChangeTo(0 == 0, 0 != 0, null, 0 != 0);
    }

    /// <summary>
    /// The unused argument lets this serve as the tween's finish callback. It is also called
    /// directly to hide the pop-up.
    /// </summary>
    public void CompleteEffectTweenFinished(object data)
    {
        m_cTweenPosReward.enabled = 0 != 0;
        m_cTweenPosReward.transform.localPosition = InGameUIControl.UI_HIDE_POS;        
    }

    void Update()
    {

    }

    /// <summary>
    /// True while the retention panel with its complete button is open (SetPlasmaRetentionState).
    /// </summary>
    public bool IsShownCompleteButton()
    {
        return m_cTweenPosPlasmaRetention.enabled;
    }

    /// <summary>
    /// Shows or hides the retention's remaining time (its cooldown view), as the lab's doctor name
    /// tags are shown or hidden (PlasmaFusion.ShowDoctorNameTag/HideDoctorNameTag).
    /// </summary>
    public void ChangeShowLifeTimeLimit(bool show)
    {
        // This toggles activity, separate from the position-based hiding in
        // SetPlasmaRetentionState, so both must allow the view for it to appear.
        m_cRetensionCoolTime.gameObject.SetActive(show);
    }
}
