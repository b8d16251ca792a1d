/*
 * Drives one partner slot in an NGUI list, showing a partner's portrait and grade frame, a combat
 * or action-point badge, level or charge text, and a per-second countdown for skill transmission,
 * battle recharge or training. Refresh(Player, ...) is the main path: it calls SetPartnerIcon,
 * which clears every overlay and stores the status record the level check reads later, then layers
 * badges on top. The countdown coroutine is started and stopped by name; it decrements transTime
 * each second and, at zero, returns the partner to normal through ResetRemainTimeData and redraws.
 * Empty slots go through SetEmptyPartner instead. Taps are forwarded through a lazily added
 * UI_TweenScaleButton, and SetIconString reuses the icon sprite for mail sender portraits.
 */
using UnityEngine;
using System.Collections;

public class CommonUIPartnerIcon : MonoBehaviour {
    #region  public properties
    private const string     PARTNER_COMBAT_SLOT_BG = "gui_partner_list_transmission_00";
    private const string     PARTNER_CHARGE_SLOT_BG = "gui_partner_list_charge_00";
    private const string     PARTNER_NORMAL_SLOT_BG = "gui_partner_btn_slot";
    private const string     NORMAL_ICON_BG = "gui_partner_icon_bg_normal";
    private const string     SPECIAL_ICON_BG_LEFT = "gui_partner_icon_bg_left";
    private const string     SPECIAL_ICON_BG_RIGHT = "gui_partner_icon_bg_right";
    private const string     SHOW_REMAIN_TIME = "ShowRemainTime";
    /// <summary>
    /// Byte RGB values are divided by 255 because Unity colours use a 0 to 1 range; this orange
    /// marks the leader slot's combat label.
    /// </summary>
    private readonly Color SPECIAL_ICON_COLOR_ORANGE = new Color(241.0f / 255.0f, 160.0f / 255.0f, 65.0f / 255.0f);
    private readonly Color SPECIAL_ICON_COLOR_GREEN = new Color(167.0f / 255.0f, 241.0f / 255.0f, 147.0f / 255.0f);

    /// <summary>
    /// Indexed by the age argument of ResetPartnerData: 0 gives the normal slot, 1 the combat slot
    /// and 2 the charge slot, so callers must pass 0 to 2.
    /// </summary>
    private string       [] ITEM_BG_IMG = new string [] {
        PARTNER_NORMAL_SLOT_BG,
        PARTNER_COMBAT_SLOT_BG,
        PARTNER_CHARGE_SLOT_BG
    };
    
    public  UISprite        backSlot;
    public  UISprite        bgSprite;
    public  UISprite        iconSprite;
    public  GameObject      actionPointBG;
    public  UILabel         actionPointLabel;	
    public  GameObject      combatBG;
	public  UILabel 		combatLabel;
	public  GameObject		levelBG;
	public	UILabel			levelLabel;
    public  UISprite        receiveSkillBG;
    public  UILabel         receiveSkillLabel;
    public  UILabel         addSlotLabel;
    public  GameObject      newIcon;
    public  GameObject      removeIcon;
    public  GameObject      dimLayer;
    public  GameObject      selectedMark;

    public  Player          partner     = null;         
    public  GameDB.PC_Status statusData;
    
    private bool            showBackSlot = false;
    /// <summary>
    /// Stays at -1 until Refresh stores the caller's slot type; -1 matches neither the leader nor
    /// the join-combat comparison, so it gets the normal background and white label.
    /// </summary>
    private int             slotType = -1;
    
    /// <summary>
    /// Seconds left on the partner's timer. ShowRemainTime decrements it once per second, and a
    /// value of zero or less means no countdown is running.
    /// </summary>
    private long            transTime = 0;
    
    /// <summary>
    /// Class id given to SetEmptyPartner; GetPartnerClass and OnEnable fall back to it while no
    /// partner is assigned.
    /// </summary>
    private int             lvUpSlot = 0;
    /// <summary>
    /// Only SetEmptyPartner sets this, and nothing in the class clears it, so once a slot has been
    /// shown empty, OnEnable redraws it instead of adding a collider.
    /// </summary>
    private bool            isDisableTouchEvent = false;
    
    private UI_TweenScaleButton touchBtn = null;
    
    /// <summary>
    /// These three are filled only by SetOnClickFunctionWithParam and read by TouchIcon when a tap
    /// is forwarded.
    /// </summary>
    private object          eventParam = null;
    private GameObject      eventReceiver = null;
    private string          eventFuncName = null;
    #endregion

    #region Refresh
    /// <summary>
    /// Returns the class of the shown partner or, for an empty slot, the class stored by
    /// SetEmptyPartner (0 if none was set).
    /// </summary>
    public int GetPartnerClass() {
        if (null != partner) {
            return partner.byClass;
        }
        return lvUpSlot;
    }
    /// <summary>
    /// Clears the slot to a blank state and stops any countdown; age picks the back-slot sprite
    /// from ITEM_BG_IMG. The icon, grade frame, badges and dim layer are all emptied or hidden.
    /// </summary>
    public void ResetPartnerData (bool showBack = false, int age = 0)
    {
        partner = null;
        showBackSlot = showBack;
        slotType = (int)PARTNER_SLOT_TYPE.SLOT_NORMAL;
        transTime = (long)MST_TIMER.TIMER_DISABLE;
        backSlot.spriteName = ITEM_BG_IMG[age];
        backSlot.gameObject.SetActive (showBack); 
        bgSprite.spriteName = string.Empty;   
        iconSprite.spriteName = string.Empty;
        
        actionPointBG.SetActive (false);
        combatBG.SetActive (false);
        levelBG.SetActive (false);
        levelLabel.text = string.Empty;  
        actionPointLabel.text = string.Empty;
        

        receiveSkillBG.gameObject.SetActive (false);
        receiveSkillLabel.text = string.Empty;
        addSlotLabel.text = string.Empty;

        newIcon.SetActive(false);
        ShowDimLayer(false);
        //Reset UI update
        StopCoroutine ("ShowRemainTime");
    }
    
    /// <summary>
    /// Resets the slot with the normal sprite, then swaps in the charge background and forces it
    /// visible so the slot reads as a level-up placeholder with its localized hint.
    /// </summary>
    public void ResetToLvUpState() {
        ResetPartnerData(true, 0);
        backSlot.spriteName = PARTNER_CHARGE_SLOT_BG;
        backSlot.gameObject.SetActive(true);
        addSlotLabel.text = AbstractSingleton<GameDB>.Instance.GetText(LocaleID.PARTNER_LV_UP_STATE);
    }

    /// <summary>
    /// An empty slot set up by SetEmptyPartner redraws when re-enabled. Other slots gain a collider
    /// so NGUI can receive taps, and a partner's running countdown starts again.
    /// </summary>
    void OnEnable() {
        // isDisableTouchEvent marks a slot prepared by SetEmptyPartner, which gets redrawn instead
        // of being given a collider.
        if (isDisableTouchEvent) {
            if (null == partner) {
                SetEmptyPartner(lvUpSlot, showBackSlot);
            }
            else {
                Refresh();
            }
        }
        else {
		    NGUITools.AddWidgetCollider(gameObject);
            // A running countdown is lost when the object is disabled (OnDisable stops it, and
            // Refresh cannot start it while inactive), so re-enabling recomputes the remaining
            // time from the stored timestamps.
            if (null != partner && transTime > 0) {
                Refresh();
            }
        }
    }

    void OnDisable() {
        StopCoroutine ("ShowRemainTime");
    }

    /// <summary>
    /// With a null partner the slot is blanked with the normal back sprite and stored fields are
    /// left untouched. Otherwise the partner, slot type and back-slot flag are stored so the
    /// no-argument Refresh can repeat this call.
    /// </summary>
    public void Refresh(Player partner, int slotType = -1, bool showBackSlot = false, bool checkConditon = false, bool updateLeader = false) {
        if (null == partner) {
            ResetPartnerData(showBackSlot, (int)(PARTNER_SLOT_TYPE.SLOT_NORMAL));
            return;
        }
        this.partner = partner;
        this.showBackSlot = showBackSlot;
        this.slotType = slotType;
        
        GameDB.PC_Status pcStatus;
        bool containPCDB = AbstractSingleton<GameDB>.Instance.GetData(partner.byClass, out pcStatus, true);
        // Must run before the level check below, because SetPartnerIcon stores pcStatus in
        // statusData, which that check reads.
        SetPartnerIcon (pcStatus, showBackSlot);
        // Remaining action points are the class maximum minus the partner's used points; for
        // example 5 - 2 shows 3. Both labels start with this text, and the branches below may
        // replace the combat label.
        int apDiff = pcStatus.Partner_AP - partner.partnerAP;
        string apString = string.Format (AbstractSingleton<GameDB>.Instance.GetText(LocaleID.GUI_ACTION_POINT), apDiff.ToString ());
        combatLabel.text = apString;
        actionPointLabel.text = apString;

        // With updateLeader the combat label's text is replaced by the localized combat word;
        // without it, the label keeps the action-point string.
        if (true == updateLeader) {
            if (PartnerUIControl.IsJoinCombatPartner(partner)) {
                combatBG.SetActive(true);
                actionPointBG.SetActive(false);
                combatLabel.text = AbstractSingleton<GameDB>.Instance.GetText(LocaleID.UI_COMBAT);
                // The leader slot gets the combat background, a join-combat slot gets the charge
                // background, and any other slot type gets the normal one.
                backSlot.spriteName = (slotType == (int)(PARTNER_SLOT_TYPE.SLOT_LEADER)) ? PARTNER_COMBAT_SLOT_BG : (slotType == (int)(PARTNER_SLOT_TYPE.SLOT_JOIN_COMBAT)) ? PARTNER_CHARGE_SLOT_BG : PARTNER_NORMAL_SLOT_BG;
                // The label colour follows the same choice: orange for the leader, green for
                // join-combat, white otherwise.
                combatLabel.color = (slotType == (int)(PARTNER_SLOT_TYPE.SLOT_LEADER)) ? SPECIAL_ICON_COLOR_ORANGE : (slotType == (int)(PARTNER_SLOT_TYPE.SLOT_JOIN_COMBAT)) ? SPECIAL_ICON_COLOR_GREEN : Color.white;
            }
            else {
                combatBG.SetActive(false);
                actionPointBG.SetActive(false);
            }
        }
        else {
            if (PartnerUIControl.IsJoinCombatPartner(partner)) {
                combatBG.SetActive(true);
                actionPointBG.SetActive(false);
                backSlot.spriteName = (slotType == (int)(PARTNER_SLOT_TYPE.SLOT_LEADER)) ? PARTNER_COMBAT_SLOT_BG : (slotType == (int)(PARTNER_SLOT_TYPE.SLOT_JOIN_COMBAT)) ? PARTNER_CHARGE_SLOT_BG : PARTNER_NORMAL_SLOT_BG;
                combatLabel.color = (slotType == (int)(PARTNER_SLOT_TYPE.SLOT_LEADER)) ? SPECIAL_ICON_COLOR_ORANGE : (slotType == (int)(PARTNER_SLOT_TYPE.SLOT_JOIN_COMBAT)) ? SPECIAL_ICON_COLOR_GREEN : Color.white;
            }
            else {
                // A partner that is not in combat also gets its action-point colour and back
                // sprite reset here, so leftovers from an earlier combat state don't remain.
                combatBG.SetActive(false);
                actionPointBG.SetActive(false);
                actionPointLabel.color = Color.white;
                backSlot.spriteName = PARTNER_NORMAL_SLOT_BG;
            }
        }

        backSlot.gameObject.SetActive (showBackSlot);
        
        // Below the class's max level the label shows the charge text; at max level it shows the
        // partner's level number.
        bool canLevelUp = partner.level < statusData.PartnerMaxLevel ? true : false;
        levelBG.SetActive(true);
        // Below max level the label holds the keyed text of "UI_CHARGE", not a number.
        levelLabel.text = (canLevelUp)? GameDB.GetLocalizedString("UI_CHARGE") : PartnerUIControl.GetPartnerLevelNum(partner).ToString();

        //Skill transmission
        transTime = (long)MST_TIMER.TIMER_DISABLE;
        // The local player's server time offset shifts the device clock before the end timestamp
        // is compared.
        Player mp = Network.Instance.GetMyInfo();
        if (partner.status == (sbyte)(PARTNER_STATUS.SKILL_TRANSMISSION) && partner.skillTransCompleteTime > 0) {
            receiveSkillBG.spriteName = Definitions.SPRITE_NAME.PARTNER_LIST_TRANSMISSION_TEXT_01;
            // Milliseconds left are divided by 1000 to get seconds; for example, an end time
            // 90,500 ms past the adjusted now gives 90, and a passed end time gives zero or less.
            transTime = (partner.skillTransCompleteTime - (Definitions.ElapsedMillisecondsFromEpochToNow()  + mp.offsetservertime)) / 1000;
        }
        else if (partner.status == (sbyte)(PARTNER_STATUS.USE_PARTNERS_BATTLE) && partner.RefreshTime > 0) {
            receiveSkillBG.spriteName = Definitions.SPRITE_NAME.PARTNER_LIST_RECHARGE_TEXT_01;
            transTime = (partner.RefreshTime - (Definitions.ElapsedMillisecondsFromEpochToNow() + mp.offsetservertime)) / 1000;
            AbstractSingleton<Logger>.Instance.LOG_WARNING("[" +  partner.uuiddb + "] - RefreshTime : " + partner.RefreshTime + " - isTransTime : " + transTime);
        }
        else if (partner.status == (sbyte)(PARTNER_STATUS.TRAINING)) {
            // Training has no end timestamp, so this very large value forces the running-timer
            // branch below and keeps the badge and countdown active.
            transTime = int.MaxValue;
            combatLabel.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(LocaleID.OUTLAY), AbstractSingleton<GameDB>.Instance.GetText(LocaleID.NURTURE));
        }

        ShowDimLayer(partner.status == (sbyte)(PARTNER_STATUS.SKILL_TRANSMISSION));

        // A time of zero or less means any transmission or recharge has finished, so the partner's
        // state is reset before the badge is hidden.
        if (transTime <= 0) {
            ResetRemainTimeData();
            this.receiveSkillBG.gameObject.SetActive(false);
        }
        else {
            this.receiveSkillBG.gameObject.SetActive(true);
            this.actionPointBG.SetActive(false);
            // Stopping first prevents two countdowns from decrementing transTime together, and the
            // coroutine starts only when the object is active because Unity cannot run one on an
            // inactive object.
            StopCoroutine ("ShowRemainTime");
            if (gameObject.activeInHierarchy) {
                StartCoroutine("ShowRemainTime");
            }
        }
        // checkConditon controls the "new" badge, which the earlier SetPartnerIcon call had
        // hidden.
        newIcon.SetActive(checkConditon);
    }

   

    /// <summary>
    /// Mutates the shared Player record: a finished skill transmission or battle recharge gets its
    /// AP cleared, its status and battle slot set back to normal, and its matching timestamp
    /// zeroed. Any other status, training included, is left as it is.
    /// </summary>
    private void ResetRemainTimeData() {
        if (null == partner) {
            return;
        }
        if (partner.status == (sbyte)(PARTNER_STATUS.SKILL_TRANSMISSION)) {
            partner.partnerAP = 0;
            partner.status = (byte)(PARTNER_STATUS.NORMAL);
            partner.battleslot = (byte)(PARTNER_SLOT_TYPE.SLOT_NORMAL);
            partner.skillTransCompleteTime = 0;
        }
        else if (partner.status == (sbyte)(PARTNER_STATUS.USE_PARTNERS_BATTLE)) {
            // clear battle ap count 
            partner.partnerAP = 0;
            partner.status = (byte)(PARTNER_STATUS.NORMAL);
            partner.battleslot = (byte)(PARTNER_SLOT_TYPE.SLOT_NORMAL);
            partner.RefreshTime = 0;
        }
    }

    /// <summary>
    /// Shows only the portrait and grade frame for a class the player has no partner of, and
    /// remembers that class for GetPartnerClass and OnEnable.
    /// </summary>
    public void SetEmptyPartner (int aClass, bool showBack = false) {
        GameDB.PC_Status pcStatus;
        bool containPCDB = AbstractSingleton<GameDB>.Instance.GetData(aClass, out pcStatus);

        SetPartnerIcon (pcStatus, showBack);
        this.lvUpSlot = aClass;
        isDisableTouchEvent = true;

    }

    /// <summary>
    /// Clears every badge, label and countdown while leaving the dim layer and selection mark as
    /// they are, then draws the class portrait and grade frame. The record is stored in statusData
    /// for Refresh's level check.
    /// </summary>
    public void SetPartnerIcon (GameDB.PC_Status statusData, bool showBackSlot = false) {
        this.showBackSlot = showBackSlot;
        transTime = (long)MST_TIMER.TIMER_DISABLE;
        backSlot.spriteName = PARTNER_NORMAL_SLOT_BG;
        backSlot.gameObject.SetActive (showBackSlot);
        actionPointBG.SetActive (false);
        combatBG.SetActive (false);
        levelBG.SetActive (false);
        levelLabel.text = string.Empty;  
        actionPointLabel.text = string.Empty;

        receiveSkillBG.gameObject.SetActive (false);
        receiveSkillLabel.text = string.Empty;
        addSlotLabel.text = string.Empty;
        
        newIcon.SetActive(false);
        //Reset UI update
        StopCoroutine ("ShowRemainTime");
                
        this.statusData = statusData;

        iconSprite.spriteName = statusData.PartnerIconID;
        
        // Grade is clamped into the background table; with a five-entry table, a grade of -1 uses
        // entry 0 and a grade of 7 uses entry 4.
        int bgIndex = UnityEngine.Mathf.Min(CONSTANTS.ITEM_BACKGROUND.Length - 1, UnityEngine.Mathf.Max(0, statusData.Grade));
        bgSprite.spriteName = CONSTANTS.ITEM_BACKGROUND[bgIndex];
    }

    /// <summary>
    /// Shows the remaining time, then waits a second before decrementing, so a value of 3 is
    /// displayed as 3, 2 and 1 over three seconds. At the end the partner's state is reset and the
    /// slot is redrawn from the updated record.
    /// </summary>
    IEnumerator ShowRemainTime () {
        receiveSkillLabel.text = string.Empty;
        while (0 < transTime) {
            receiveSkillLabel.text = PartnerUIControl.GetRemainTimeFormatString(transTime);
            transTime--;
            yield return new WaitForSeconds (1f);
        }
        ResetRemainTimeData();
        Refresh();
    }

    /// <summary>
    /// Repeats the last full Refresh from stored fields; the "new" badge is kept only if it is
    /// currently active in the hierarchy.
    /// </summary>
    public void Refresh() {
        if (null == partner) {
            ResetPartnerData(showBackSlot);
            return;
        }
        Refresh (partner, slotType, showBackSlot, newIcon.activeInHierarchy);
    }

    /// <summary>
    /// Adds the tween button only on the first call and reuses it afterwards; taps go straight to
    /// the receiver's function.
    /// </summary>
    public void SetOnClickFunction (GameObject receiver, string functionName, bool isScalingBtn = true) {
        if (null == touchBtn) {
            touchBtn = gameObject.AddComponent <UI_TweenScaleButton> ();
        }
        touchBtn.SetOnClickFunction (receiver, functionName);
        touchBtn.EnableScaling (isScalingBtn, true);
    }
    
    /// <summary>
    /// Taps are routed to this icon's own TouchIcon, which adds the stored parameter that the
    /// button itself does not pass on.
    /// </summary>
    public void SetOnClickFunctionWithParam (GameObject receiver, string functionName, bool isScalingBtn = true, object param = null) {
        eventReceiver = receiver;
        eventFuncName = functionName;
        eventParam = param;
        if (null == touchBtn) {
            touchBtn = gameObject.AddComponent <UI_TweenScaleButton> ();
        }
        touchBtn.SetOnClickFunction (gameObject, "TouchIcon");
        touchBtn.EnableScaling (isScalingBtn, false);
    }
    
    public void TouchIcon (GameObject sender) {
        if (null != eventReceiver) {
            if (!string.IsNullOrEmpty(eventFuncName)) {
                // DontRequireReceiver lets the message go unanswered without Unity raising an
                // error when the receiver has no such method.
                eventReceiver.SendMessage (eventFuncName, eventParam, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    public void EnableRemoveIcon (bool enable) {        
        removeIcon.SetActive (enable);
        // A collider is added here too, so a slot can take removal taps.
        NGUITools.AddWidgetCollider(gameObject);
    }
    
    public void ShowDimLayer(bool isShow) {
        // The dim layer is toggled only when its own active flag differs from the request.
        if(dimLayer.activeSelf != isShow) dimLayer.SetActive(isShow);
    }
    
    public void ShowSelectedMark(bool show) {
        if (null != selectedMark) {
            selectedMark.SetActive(show);
        }
    }
    
    public bool IsSelected() {
        // Uses activeInHierarchy, so this returns false while the whole icon is inactive, even if
        // the mark's own flag is on.
        return selectedMark.activeInHierarchy;
    }
    #endregion

    // The portraits of a mail's senders (enSenderType WARRIOR to YURISSA), in that order.
    public const string ICON1_NAME = MailBoxScrollItem.SENDER_ICON_WARRIOR;
    public const string ICON2_NAME = MailBoxScrollItem.SENDER_ICON_SHOOTER;
    public const string ICON3_NAME = MailBoxScrollItem.SENDER_ICON_SCIENTIST;
    public const string ICON4_NAME = "gui_icon_class_battlescars";
    public const string ICON5_NAME = "gui_icon_class_yurissa";

    /// <summary>
    /// Shows the portrait of a mail's sender type; a sender with no portrait (none, the
    /// administrator) leaves the icon blank.
    /// </summary>
    public void SetIconString(int sender) {
        string[] icons = { ICON1_NAME, ICON2_NAME, ICON3_NAME, ICON4_NAME, ICON5_NAME };
        // Sender types are offset from WARRIOR, so WARRIOR maps to index 0; anything outside the
        // five entries clears the sprite.
        int index = sender - (int)enSenderType.WARRIOR;
        iconSprite.spriteName = (0 <= index && index < icons.Length) ? icons[index] : string.Empty;
    }
}
