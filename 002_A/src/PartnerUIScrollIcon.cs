/*
 * Drives one slot in a partner icon scroll list, which is either an add-slot or empty button or a
 * partner icon. Both SetData overloads create a CommonUIPartnerIcon child from a prefab on the
 * first call and reuse it on later calls. The partner overload stores its arguments so
 * RefreshPartnerIconData can run it again. TouchIcon clears the partner's new flag and redraws,
 * then passes the touch to the list manager. Selection and status queries are read from the child
 * icon.
 */
using System;
using UnityEngine;

public class PartnerUIScrollIcon : MonoBehaviour
{
    private const string PARTNER_ICON_BACKGROUND_NORMAL = "gui_partner_icon_bg_normal";
    private const string PARTNER_ICON_BACKGROUND_LEFT = "gui_partner_icon_bg_left";
    private const string PARTNER_ICON_BACKGROUND_RIGHT = "gui_partner_icon_bg_right";
    public UISprite background;
    public UISprite partnerIcon;
    public GameObject joinBG;
    public GameObject receiveSkillBG;
    public UILabel joinLabel;
    public UILabel remainTimeLabel;
    public Player partnerInfo;
    private long mPartnerAge;
    private PartnerUIScrollIconListManager mScrollIconListManager;
    private CommonUIPartnerIcon mPartnerIconInfo;
    private bool mIsAddSlotButton;
    /// <summary>
    /// This field and the ones that follow are set only by the partner overload of SetData and are
    /// what RefreshPartnerIconData replays.
    /// </summary>
    private int mSelectedIndex;
    private bool mCheckNewSkill;
    private readonly Color BACKGROUND_COLOR_NORMAL = new Color(0.41960785f, 0.35686275f, 0.36862746f, 1f);
    private readonly Color BACKGROUND_COLOR_HIGHLIGHT = new Color(0.65882355f, 0.3882353f, 0.1764706f, 1f);
    private Vector3 mPartnerIconPos = Vector3.zero;
    /// <summary>
    /// Clears partnerInfo, so a touch on this slot goes to TouchAddSlotButton when isAddButton is
    /// true and is otherwise ignored.
    /// </summary>
    public void SetData(PartnerUIScrollIconListManager manager, Vector3 partnerIconPos, bool isAddButton = false)
    {
        base.gameObject.name = "cross button";
        this.mScrollIconListManager = manager;
        this.mIsAddSlotButton = isAddButton;
        this.partnerInfo = null;
        // partnerIconPos applies only when the child is created; later calls leave an existing
        // child where it is.
        if (null == this.mPartnerIconInfo)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PARTNER_ICON, typeof(GameObject), false, null) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            gameObject.transform.parent = base.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = partnerIconPos;
            this.mPartnerIconInfo = gameObject.GetComponent<CommonUIPartnerIcon>();
        }
        if (isAddButton)
        {
            this.mPartnerIconInfo.ResetToLvUpState();
        }
        else
        {
            this.mPartnerIconInfo.ResetPartnerData(false, 0);
        }
        this.mPartnerIconInfo.ShowSelectedMark(false);
        // Refits this object's NGUI collider to its widgets after the icon content has changed.
        NGUITools.UpdateWidgetCollider(base.gameObject);
    }
    public void SetData(Player info, int selectedIndex, PartnerUIScrollIconListManager manager, Vector3 partnerIconPos, bool checkNewSkill)
    {
        base.gameObject.name = info.byClass.ToString();
        this.mIsAddSlotButton = false;
        this.partnerInfo = info;
        this.mScrollIconListManager = manager;
        this.mSelectedIndex = selectedIndex;
        this.mPartnerIconPos = partnerIconPos;
        this.mCheckNewSkill = checkNewSkill;
        if (null == this.mPartnerIconInfo)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PARTNER_ICON, typeof(GameObject), false, null) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            gameObject.transform.parent = base.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = partnerIconPos;
            this.mPartnerIconInfo = gameObject.GetComponent<CommonUIPartnerIcon>();
        }
        // The new-partner marker shows when the flag is set or, with checkNewSkill, when any skill
        // passes CheckNextSkillNotLearn. For skills {a, b} where only b passes, the loop sets true
        // at b and stops. An empty skill array leaves the flag false.
        bool isNewPartner = info.isNewPartner;
        if (checkNewSkill && !isNewPartner)
        {
            ushort[] skillIDs = info.skillIDs;
            for (int i = 0; i < skillIDs.Length; i++)
            {
                ushort id = skillIDs[i];
                if (info.CheckNextSkillNotLearn(id))
                {
                    isNewPartner = true;
                    break;
                }
            }
        }
        // This is true only when a PartnerUIControl global instance exists and reports
        // IsMyPartnerUI; otherwise it stays false.
        bool showBothEndStar = false;
        PartnerUIControl partnerUIControl = AbstractGlobalInstance<PartnerUIControl>.GetGlobalInstance();
        if (null != partnerUIControl)
        {
            showBothEndStar = partnerUIControl.IsMyPartnerUI();
        }
        this.mPartnerIconInfo.Refresh(info, selectedIndex, false, isNewPartner, showBothEndStar);
        NGUITools.UpdateWidgetCollider(base.gameObject);
    }
    public void RefreshPartnerIconData()
    {
        // Depends on the partner overload having run before, because it reuses the stored partner,
        // index, manager, position and skill check.
        this.SetData(this.partnerInfo, this.mSelectedIndex, this.mScrollIconListManager, this.mPartnerIconPos, this.mCheckNewSkill);
    }
    public void TouchIcon(GameObject sender)
    {
        // The flag is cleared before the redraw, so the marker disappears. If mCheckNewSkill finds
        // an unlearned skill, the redraw sets the marker again anyway.
        if (this.partnerInfo != null && this.partnerInfo.isNewPartner)
        {
            this.partnerInfo.isNewPartner = false;
            this.RefreshPartnerIconData();
        }
        // Without a manager, the touch only clears the flag.
        if (null == this.mScrollIconListManager)
        {
            return;
        }
        // An add-slot button takes priority; an empty slot with no partner forwards nothing.
        if (this.mIsAddSlotButton)
        {
            this.mScrollIconListManager.TouchAddSlotButton();
        }
        else if (this.partnerInfo != null)
        {
            this.mScrollIconListManager.TouchPartnerIcon(this);
        }
    }
    public void ShowSelectedMark(bool show)
    {
        // Unlike IsSelected and GetStatusData, which need a SetData call first, this method does
        // nothing if the child icon has not been created yet.
        if (null != this.mPartnerIconInfo)
        {
            this.mPartnerIconInfo.ShowSelectedMark(show);
        }
    }
    public bool IsSelected()
    {
        return this.mPartnerIconInfo.IsSelected();
    }
    public GameDB.PC_Status GetStatusData()
    {
        return this.mPartnerIconInfo.statusData;
    }
}
