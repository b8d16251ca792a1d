/*
 * Runs the chain of reward popups on the dungeon result screen and builds small NGUI label objects
 * for it. The result setters store the finish-command data, call ChangeTo on the fusion info
 * panel's ToggleTweenPosition, hide the stage list button and show the stage result. Popups hand
 * control to each other through callback names: ShowGainPartnerPopupCallback calls
 * ShowGainPartnerPopup, which walks _partnerList and calls ShowRewardPopup once past its end.
 * popupState and isRewardStepStarted are shared flags, and ShowRewardPopup calls SetNextMapData
 * only when no pending message is left and no popup is marked as displayed.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class InGameResultUIControl : MonoBehaviour {

    public void CheckFusionLevelup()
    {
        // The fusion popup gets the old id, the new id and the old ticket count, with a null
        // callback, so nothing here runs after it closes.
        if (this._fusionID != this._oldFusionID)
        {
            MainManager.Instance.GetCommonGUIControl().ShowFusionLevelUpPopup(this._oldFusionID, this._fusionID, this._oldTicketNum, null);
        }
    }

    public void SetDungeonUnlimitedResultData(object data)
    {
        this.dungeonUnlimitedFinishResult = (DungeonUnlimitedFinishCommand.DungeonUnlimitedFinishCommandResult)data;
        this.fusionInfoUI.GetComponent<ToggleTweenPosition>().ChangeTo(true, null, string.Empty, false);
        this.ShowStageListButton(false);
        this.ShowStageResult();
    }

    public void SetArenaBattleResultData(object data)
    {
        this.arenaFinishResult = (ArenaBattleFinishCommand.ArenaBattleFinishCommandResult)data;
        // The arena reward becomes a single item in slot 1. The list is created only when null, so
        // items already collected stay in front of it.
        CommonItem item = new CommonItem();
        item.itemid = this.arenaFinishResult.itemid;
        item.slot = 1;
        if (this._items == null)
        {
            this._items = new List<CommonItem>();
        }
        this._items.Add(item);
        this.pvpTargetPlayer = MainManager.Instance.PvPTarget;
        this.fusionInfoUI.GetComponent<ToggleTweenPosition>().ChangeTo(true, null, string.Empty, false);
        this.ShowStageListButton(false);
        this.ShowStageResult();
    }

    public GameObject CreateLabel(GameObject parent, float x, float y, string initString, int maxLine, UIFont font, UIWidget.Pivot pivot, int depth, Vector3 color, int w = 0, int h = 0, UILabel.Overflow overflowMethod = UILabel.Overflow.ResizeFreely)
    {
        GameObject gameObject = this.CreateBlankObject(parent, 0f, 0f, 0f);
        // Color components come in on a 0–255 scale and are divided into Unity's 0–1 range. For
        // example, (237, 255, 16) becomes about (0.93, 1, 0.063).
        Color color2 = new Color(color.x / 255f, color.y / 255f, color.z / 255f);
        this.AddLabelComponent(gameObject, initString, maxLine, font, pivot, depth, color2, w, h, overflowMethod);
        gameObject.transform.localPosition = new Vector3(x, y, 0f);
        return gameObject;
    }

    public GameObject CreateBlankObject(GameObject parent, float x = 0f, float y = 0f, float z = 0f)
    {
        // Parent is assigned before localScale and localPosition, so both are applied relative to
        // the parent.
        return new GameObject
        {
            transform = 
            {
                parent = parent.transform,
                localScale = Vector3.one,
                localPosition = new Vector3(x, y, z)
            }
        };
    }

    public UILabel AddLabelComponent(GameObject target, string initString, int maxLineCount, UIFont font, UIWidget.Pivot pivot, int depth, Color color, int w, int h, UILabel.Overflow overflowMethod)
    {
        // An existing UILabel is reused, so calling this twice on one object does not add a second
        // label.
        UILabel uILabel = target.GetComponent<UILabel>();
        if (null == uILabel)
        {
            uILabel = target.AddComponent<UILabel>();
        }
        uILabel.text = initString.ToString();
        uILabel.maxLineCount = maxLineCount;
        uILabel.font = font;
        uILabel.pivot = pivot;
        uILabel.depth = depth;
        uILabel.color = color;
        uILabel.width = w;
        uILabel.height = h;
        uILabel.overflowMethod = overflowMethod;
        return uILabel;
    }

    private GameObject CreatePopup3DContents(GameObject model, string text)
    {
        // Builds a root object with a "Model" child placed 40 units left and turned -90° about Y.
        // The passed model is reparented under that child and scaled 90×. The label sits 40 units
        // below the root, top-pivoted, 400 wide, limited to two lines and clamped.
        GameObject gameObject = new GameObject();
        gameObject.name = "Popup3DContents";
        GameObject gameObject2 = new GameObject();
        gameObject2.name = "Model";
        gameObject2.transform.parent = gameObject.transform;
        gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
        gameObject2.transform.localPosition = new Vector3(-40f, 0f, 0f);
        gameObject2.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
        GameObject gameObject3 = model;
        gameObject3.transform.parent = gameObject2.transform;
        gameObject3.transform.localScale = new Vector3(90f, 90f, 90f);
        gameObject3.transform.localPosition = Vector3.zero;
        gameObject3.transform.localRotation = Quaternion.identity;
        this.CreateLabel(gameObject, 0f, -40f, text, 2, this.fontsByName["12t"], UIWidget.Pivot.Top, 2, new Vector3(237f, 255f, 16f), 400, 0, UILabel.Overflow.ClampContent);
        return gameObject;
    }

    public bool ShowGainDoctorPopup(int doctorID)
    {
        // When the common GUI shows the popup, the state is marked as displaying and the chain
        // waits for ShowGainPartnerPopupCallback. Otherwise it moves straight on to the partner
        // list.
        if (MainManager.Instance.GetCommonGUIControl().ShowGainPartnerPopup(doctorID, true, new CallbackHandler(base.gameObject, "ShowGainPartnerPopupCallback", false), true, true, 0, 0, null, true))
        {
            this.popupState = InGameResultUIControl.UIState.P_ONEPOPUPDISPLAY;
            return true;
        }
        this.ShowGainPartnerPopup();
        return false;
    }

    public void ShowGainPartnerPopup()
    {
        // The index is incremented before use, so with it at -1 the first call shows entry 0.
        this.gainPartnerIndex++;
        // A null list, or an index past the last entry, ends the partner step and moves on to the
        // reward step.
        if (this._partnerList == null || (this._partnerList != null && this.gainPartnerIndex >= this._partnerList.Count))
        {
            MainManager.Instance.GetCommonGUIControl().HideGainPartnerPopup();
            this.ShowRewardPopup();
            return;
        }
        Player player = this._partnerList[this.gainPartnerIndex];
        // Only a popup that was actually shown marks popupState. When the call returns false,
        // nothing further is started from here.
        if (MainManager.Instance.GetCommonGUIControl().ShowGainPartnerPopup(player.byClass, false, new CallbackHandler(base.gameObject, "ShowGainPartnerPopupCallback", false), true, true, 0, 0, null, true))
        {
            this.popupState = InGameResultUIControl.UIState.P_ONEPOPUPDISPLAY;
        }
    }

    public void ShowSkillLearnedPopup()
    {
        Logger.Instance.DE_LOG("DungeonCleared Scene");
        if (this._learningSkills != null)
        {
            // Only the first learned skill is announced, and closing that popup calls
            // ShowRewardPopup.
            if (this._learningSkills.Count > 0)
            {
                Logger.Instance.DE_LOG("DungeonCleared Scene" + this._learningSkills.Count);
                this.popupState = InGameResultUIControl.UIState.P_ONEPOPUPDISPLAY;
                string skillName = GameDB.Instance.GetText(this._learningSkills[0].NameID);
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(5017), GameDB.Instance.GetText(5018) + skillName + ".", true, base.gameObject, "ShowRewardPopup", UIWidget.Pivot.Left, string.Empty, string.Empty, null, true);
                return;
            }
        }
        // With no learned skills, the fusion level-up check runs instead.
        this.CheckFusionLevelup();
    }

    public void AddAchievementReward(AchievementRewardCommand.AchievementRewardCommandResult reward)
    {
        this.pendingAchievementRewards.Add(reward);
        // Each reward is queued. The chain is started here only when no popup is showing and the
        // reward step has not begun.
        if (this.popupState == InGameResultUIControl.UIState.P_NONE && !this.isRewardStepStarted)
        {
            this.ShowRewardPopup();
        }
    }

    public void ShowRewardPopup()
    {
        // Setting this flag keeps AddAchievementReward from starting the chain again while this
        // step runs.
        this.isRewardStepStarted = true;
        if (string.IsNullOrEmpty(this.pendingPopupMessage))
        {
            if (this.popupState != InGameResultUIControl.UIState.P_ONEPOPUPDISPLAY)
            {
                this.SetNextMapData();
            }
        }
        else
        {
            // The pending message is shown with ShowGainPartnerPopupCallback as its callback, so
            // closing it advances the partner index once more. Clearing the message afterwards
            // lets the next pass reach SetNextMapData.
            this.isRewardStepStarted = false;
            if (this.popupState != InGameResultUIControl.UIState.P_ONEPOPUPDISPLAY)
            {
                this.popupState = InGameResultUIControl.UIState.P_ONEPOPUPDISPLAY;
            }
            MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(5017), this.pendingPopupMessage, true, base.gameObject, "ShowGainPartnerPopupCallback", UIWidget.Pivot.Left, string.Empty, string.Empty, null, true);
            this.pendingPopupMessage = null;
        }
    }

    public void ShowGainPartnerPopupCallback(bool result)
    {
        // The result is ignored, so every dismissal moves on to the next partner.
        this.ShowGainPartnerPopup();
    }
}
