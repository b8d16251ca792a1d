/*
 * Drives an inventory popup that lists a player's active and passive skills as icon slots, shows
 * the details of one selected skill, and offers a level-up button. SetData fills the slots from
 * GameDB, then picks a selection through TouchActiveSkill or TouchPassiveSkill, which both call
 * SetSelectedSkill to fill the detail panel and the upgrade section. Awake must run first, since
 * it caches by name every child widget the other methods use. Selecting an active skill starts a
 * looping PlaySkillAnimation coroutine on the preview character, and TouchClose or OnDisable stop
 * it and restore the character's animation. TransitionPopupUI slides the panel in or out with a
 * TweenPosition and reports the end through a stored callback.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class InventoryPopupSkillInfoUI : MonoBehaviour {

	/// <summary>
	/// These counts size the slot arrays and set how many children named "0", "1", … Awake looks up
	/// under each icon group.
	/// </summary>
	const int ACTIVE_SKILL_SLOT_COUNT = 5;
	const int PASSIVE_SKILL_SLOT_COUNT = 6;

	/// <summary>
	/// Seconds between replays of the skill animation in PlaySkillAnimation.
	/// </summary>
	const float SKILL_ANIMATION_DURATION = 5;

	/// <summary>
	/// Selection highlight effects; each is reparented under the selected icon's "bg" child when a
	/// slot is touched.
	/// </summary>
	Transform ActiveSkillFX;
	Transform PassiveSkillFx;

	/// <summary>
	/// The skill shown in the detail panel; SetData, TouchLevelUP and RefreshPEB read it after
	/// selection.
	/// </summary>
	GameDB.Skills SelectedSkillData;

	// Skill Info
	Transform SkillIcon;
	UISprite SkillBackground;
	UISprite Sprite_SkillBigIcon;
	UILabel CurrentSkillLevelLabel;
	UILabel SkillNameLabel;
	UILabel SkillLevelLabel;
	UILabel SkillInfoLabel;
	UI_TweenScaleButton LevelUpBtn;
	GameObject UpgradeCostObj;
	UILabel UpgradeReqLvLabel;
	UILabel UpgradePriceLabel;
	UILabel UpgradeCostLabel;

	TweenPosition TweenPos;
	Player TargetPlayer;

	/// <summary>
	/// A slot object's name equals its index, which TouchActiveSkill and TouchPassiveSkill parse
	/// back with int.Parse.
	/// </summary>
	GameObject[] ActiveSkillIconObjects = new GameObject[ACTIVE_SKILL_SLOT_COUNT];
	GameObject[] PassiveSkillIconObjects = new GameObject[PASSIVE_SKILL_SLOT_COUNT];

	/// <summary>
	/// Parallel to the icon arrays: entry i holds the data shown in slot i.
	/// </summary>
	GameDB.Skills[] ActiveSkillList = new GameDB.Skills[ACTIVE_SKILL_SLOT_COUNT];
	GameDB.Skills[] PassiveSkillList = new GameDB.Skills[PASSIVE_SKILL_SLOT_COUNT];

	/// <summary>
	/// Stays null until the first selection; after that SetData reselects this slot instead of
	/// choosing a default.
	/// </summary>
	GameObject SelectedSkillObject = null;

	// 이동 관련 정보.
    Vector3 ShowUIPos;
    /// <summary>
    /// Endpoints set by SetTransitionPos and used by TransitionPopupUI for the slide tween.
    /// </summary>
    Vector3 HideUIPos;
    CallbackHandler MovingUICallback;
    bool IsShowUI;

	void Awake() {
		TweenPos = gameObject.GetComponent< TweenPosition >();
		// 게임 오브젝트.
		ActiveSkillFX = transform.FindChild("ActiveSkill_FX");
		// Both effects stay hidden until a slot is selected.
		ActiveSkillFX.gameObject.SetActive(false);

		PassiveSkillFx = transform.FindChild("PassiveSkill_FX");
		PassiveSkillFx.gameObject.SetActive(false);

		// Skill Icon 초기화.
		Transform Icons = transform.FindChild("ActiveSkill");
		// Every slot starts hidden; SetData shows only the slots it fills.
		for(int i=0; i<ACTIVE_SKILL_SLOT_COUNT; i+=1) {
			GameObject obj = Icons.FindChild(i.ToString()).gameObject;
			obj.SetActive(false);
			ActiveSkillIconObjects[i] = obj;
		}

		Transform PassiveIcons = transform.FindChild("PassiveSkill");
		for(int i=0; i<PASSIVE_SKILL_SLOT_COUNT; i+=1) {
			GameObject obj = PassiveIcons.FindChild(i.ToString()).gameObject;
			obj.SetActive(false);
			PassiveSkillIconObjects[i] = obj;
		}

		// 스킬 정보.
		SkillIcon = transform.FindChild("SkillInfo");
		SkillBackground = SkillIcon.FindChild("Background").GetComponent<UISprite>();
		Sprite_SkillBigIcon = SkillIcon.FindChild("Icon").GetComponent<UISprite>();
		CurrentSkillLevelLabel = SkillIcon.FindChild("Level").GetComponent< UILabel >();

		SkillNameLabel = SkillIcon.FindChild("SkillName").GetComponent< UILabel >();
		SkillLevelLabel = SkillIcon.FindChild("Level").GetComponent< UILabel >();
		SkillInfoLabel = SkillIcon.FindChild("Explain").GetComponent< UILabel >();

		// Upgrade-section widgets, switched on and off by SetSelectedSkill and RefreshPEB.
		LevelUpBtn = transform.FindChild("LevelUp").GetComponent< UI_TweenScaleButton >();
		UpgradeCostObj = transform.FindChild("UpgradeCost").gameObject;
		UpgradeReqLvLabel = transform.FindChild("lbLevel").GetComponent<UILabel>();
		UpgradePriceLabel = transform.FindChild("lbPrice").GetComponent<UILabel>();
		UpgradeCostLabel = transform.FindChild("PEB").GetComponent<UILabel>();
	}

	public void SetData(Player player) {
		// The player is stored even on the early return, so later calls such as ShowNewIcon and
		// RefreshPEB use it.
		TargetPlayer = player;

		if(player == null || player.skillIDs == null) {
			return;
		}


		// Each counter is the next free slot of its kind, so skills fill slots in the order of
		// player.skillIDs.
		int activeCount = 0;
		int passiveCount = 0;

		// Index of the first slot whose new marker is shown; -1 means none was found.
		int newActiveContentIndex = -1;
		int newPassiveContentIndex = -1;


		List<UInt16> newSkillIDList = player.GetNewLearnSkillIDs();
		foreach(UInt16 skillID in player.skillIDs) {
			GameDB.Skills skillData;
			// Skills missing from GameDB or above the player's level are skipped and take no slot.
			if(AbstractSingleton<GameDB>.Instance.GetData(skillID, out skillData) &&
			   skillData.Req_Level <= player.level) {

				GameObject GO;
				// 여기서 넘어오는 skillData는 스킬이 늘어날 때마다 데이터를 구해서 사용해야한다. (참조형이라서 클래스로 추가해서 라인 아이템으로 관리하지 않고있어서 이렇게함)
				if(skillData.Type2 == 0) {
					GO = ActiveSkillIconObjects[activeCount];
					ActiveSkillList[activeCount] = skillData;
					// Only the first slot with a shown marker is remembered, so it can become the
					// default selection below.
					if(ShowNewIcon(GO, skillData) && newActiveContentIndex == -1) {
						newActiveContentIndex = activeCount;
					} else if(newSkillIDList.Contains(skillID)) {
						ShowNewIcon(GO, skillData);
					}
					activeCount += 1;
				} else {
					GO = PassiveSkillIconObjects[passiveCount];
					PassiveSkillList[passiveCount] = skillData;
					if(ShowNewIcon(GO, skillData) && newPassiveContentIndex == -1) {
						newPassiveContentIndex = passiveCount;
					} else if(newSkillIDList.Contains(skillID)) {
						ShowNewIcon(GO, skillData);
					}			
					passiveCount += 1;
				}

				GO.SetActive(true);

				string bg;
				if(string.IsNullOrEmpty(skillData.S_Icon_Back)) {
					// The default background is picked by S_Level clamped into the table: level 0
					// or 1 gives index 0, level 3 gives index 2, and a level past the end gives
					// the last entry.
					bg = CONSTANTS.ACTIVE_SKILL_BACKGROUND[Mathf.Min(Mathf.Max(skillData.S_Level - 1, 0), CONSTANTS.ACTIVE_SKILL_BACKGROUND.Length - 1)];
				} else {
					bg = skillData.S_Icon_Back;
				}
				string icon = skillData.S_Icon;

				// Passive skills always take the passive table, replacing even a custom
				// S_Icon_Back.
				if (skillData.Type2 == 1)
				{
					//패시브 스킬일 경우 배경텍스쳐리이름은 패시브용으로 봐야한다.
					bg = CONSTANTS.PASSIVE_SKILL_BACKGROUND[Mathf.Min(Mathf.Max(skillData.S_Level - 1, 0), CONSTANTS.PASSIVE_SKILL_BACKGROUND.Length - 1)];
				}

				// For these icon names, the icon sprite itself becomes the background and the
				// foreground icon is cleared.
				if(skillData.S_Icon == CONSTANTS.ROBMON_INFINITY ||
				   skillData.S_Icon == CONSTANTS.ROBMON_CYLINDER ||
				   skillData.S_Icon == CONSTANTS.ROBMON_PISTON ||
				   skillData.S_Icon == CONSTANTS.ROBMON_ROBORORO ||
				   skillData.S_Icon == CONSTANTS.ROBMON_TIRE ||
				   skillData.S_Icon == CONSTANTS.ROBMON_MASK) {
					bg = skillData.S_Icon;
					icon = string.Empty;
				}

				GO.transform.FindChild("bg").GetComponent<UISprite>().spriteName = bg;
				GO.transform.FindChild("icon").GetComponent<UISprite>().spriteName = icon;

				SetSkillLevelNum(GO, skillData.S_Level);
			}
		}

		// Default order: first active slot with a new marker, then first such passive slot, else
		// active slot 0.
		if(SelectedSkillObject == null) {
			// 기본 선택 스킬 정해줘야함.
			if(newActiveContentIndex != -1) {
				TouchActiveSkill( ActiveSkillIconObjects [newActiveContentIndex] );
			} else if(newPassiveContentIndex != -1) {
				TouchPassiveSkill( PassiveSkillIconObjects [newPassiveContentIndex] );
			} else {
				TouchActiveSkill( ActiveSkillIconObjects[0] );
			}
		} else {
			// Reselecting by slot makes the handler read the refreshed list entry for that slot,
			// so the panel shows updated data after a level-up.
			if(SelectedSkillData.Type2 == 0) {
				TouchActiveSkill(SelectedSkillObject);
			} else {
				TouchPassiveSkill(SelectedSkillObject);
			}
		}
	}

	public void SetSkillLevelNum(GameObject iconParent, int skillLevel) {
		iconParent.transform.FindChild("level").GetComponent<UILabel>().text = skillLevel.ToString();
	}

	/// <summary>
	/// With force the marker is hidden and false returned without asking the player; otherwise the
	/// marker shows when GetNotLearnSkillNum is above zero.
	/// </summary>
	public bool ShowNewIcon(GameObject iconParent, GameDB.Skills skillData, bool force = false) {
		if(force) {
			iconParent.transform.FindChild("new_icon").gameObject.SetActive (false);
			return false;
		}
		bool result = false;
		// LearningLevel에 새로 배울 수 있는 스킬로 나타나는 거먼 new 표시
		int curLearningLevel = TargetPlayer.GetNotLearnSkillNum ((UInt16)skillData.ID);
		if (curLearningLevel > 0)
			result = true;
		else
			result = false;
		iconParent.transform.FindChild ("new_icon").gameObject.SetActive (result);
		return result;
	}

	public void TouchActiveSkill(GameObject sender) {
		// The slot index comes from the object name set up in Awake.
		int idx = int.Parse (sender.name);
		SelectedSkillObject = ActiveSkillIconObjects [idx];
		SetSelectedSkill(ActiveSkillList[idx]);

		PassiveSkillFx.gameObject.SetActive(false);
		ActiveSkillFX.gameObject.SetActive(true);
		// Parenting the effect to the slot's "bg" and zeroing its local position centres it on the
		// selected icon.
		ActiveSkillFX.parent = SelectedSkillObject.transform.FindChild("bg");
		ActiveSkillFX.localPosition = Vector3.zero;

		// Stopping first keeps a single animation loop; the string form of StartCoroutine is what
		// lets StopCoroutine find it by name.
		StopCoroutine("PlaySkillAnimation");
		Coroutine coroutine = StartCoroutine("PlaySkillAnimation", ActiveSkillList[idx].ID);
	}

	public void TouchPassiveSkill(GameObject sender) {
		int idx = int.Parse(sender.name);
		SelectedSkillObject = PassiveSkillIconObjects [idx];
		SetSelectedSkill(PassiveSkillList[idx]);

		ActiveSkillFX.gameObject.SetActive(false);
		PassiveSkillFx.gameObject.SetActive(true);
		PassiveSkillFx.parent = SelectedSkillObject.transform.FindChild("bg");
		PassiveSkillFx.localPosition = Vector3.zero;

		// A passive selection starts no preview; it only stops a running one.
		StopCoroutine ("PlaySkillAnimation");
	}

	public void SetSelectedSkill(GameDB.Skills skillData) {
		// The background rules below match those in SetData, but the large icon always uses
		// S_Icon.
		SelectedSkillData = skillData;

		// 스킬 정보.
		// 스킬 배경 바꿔야함.
		string bg;
		if(string.IsNullOrEmpty(skillData.S_Icon_Back)) {
			bg = CONSTANTS.ACTIVE_SKILL_BACKGROUND[Mathf.Min(Mathf.Max(skillData.S_Level - 1, 0), CONSTANTS.ACTIVE_SKILL_BACKGROUND.Length - 1)];
		} else {
			bg = skillData.S_Icon_Back;
		}
		string icon = skillData.S_Icon;

		if (skillData.Type2 == 1)
		{
			//패시브 스킬일 경우 배경텍스쳐리이름은 패시브용으로 봐야한다.
			bg = CONSTANTS.PASSIVE_SKILL_BACKGROUND[Mathf.Min(Mathf.Max(skillData.S_Level - 1, 0), CONSTANTS.PASSIVE_SKILL_BACKGROUND.Length - 1)];
		}

		if(skillData.S_Icon == CONSTANTS.ROBMON_INFINITY ||
		   skillData.S_Icon == CONSTANTS.ROBMON_CYLINDER ||
		   skillData.S_Icon == CONSTANTS.ROBMON_PISTON ||
		   skillData.S_Icon == CONSTANTS.ROBMON_ROBORORO ||
		   skillData.S_Icon == CONSTANTS.ROBMON_TIRE ||
		   skillData.S_Icon == CONSTANTS.ROBMON_MASK) {
			bg = skillData.S_Icon;
			icon = string.Empty;
		}

		SkillBackground.spriteName = bg;
		Sprite_SkillBigIcon.spriteName = skillData.S_Icon;
		SkillNameLabel.text = AbstractSingleton<GameDB>.Instance.GetText(skillData.NameID);

		SkillLevelLabel.text = CONSTANTS.STR_SKILL_LEVEL + " " + skillData.S_Level + " / " + skillData.MaxLevel + AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STR_TIME);		// 아직 최대 레벨 데이터가 안들어가면 이렇게 표시
		CurrentSkillLevelLabel.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText( CONSTANTS.STR_COOLTIME ), skillData.CoolTime.ToString());
		SkillInfoLabel.text = skillData.GetDescription();

		// 레벨업 스킬 세팅
		GameDB.Skills nextData;
		// No entry for NextID means the skill is at its last level, so both the button and the
		// cost object are hidden.
		if(AbstractSingleton<GameDB>.Instance.GetData(skillData.NextID, out nextData)) {
			// Example: with Price 500 and PEB 300 the price turns red and the button shows the
			// lack-of-PEB message; with PEB 600 it stays white and calls TouchLevelUP.
			if(nextData.Req_Level > TargetPlayer.level) {
				// 레벨 제한에 걸림 표시
				LevelUpBtn.gameObject.SetActive(false);
				UpgradeCostObj.SetActive(true);
				UpgradeReqLvLabel.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STR_LEVEL_LIMIT), nextData.Req_Level);
			} else {
				// 제한에 걸리지 않음
				LevelUpBtn.gameObject.SetActive(true);
				UpgradeCostObj.SetActive(false);
				UpgradePriceLabel.text = skillData.Price.ToString();
				if(TargetPlayer.PEB < skillData.Price) {
					// 돈이 부족함
					UpgradeCostLabel.color = Color.red;
					UpgradePriceLabel.color = Color.red;
					LevelUpBtn.SetOnClickFunction(gameObject, "ShowMessageLackGold");
				}else {
					// 돈이 충분함
					UpgradeCostLabel.color = Color.white;
					UpgradePriceLabel.color = Color.white;
					LevelUpBtn.SetOnClickFunction(gameObject, "TouchLevelUP");
				}
			}
		} else {
			// 최대 레벨.
			LevelUpBtn.gameObject.SetActive(false);
			UpgradeCostObj.SetActive(false);
		}
	}

	public void TouchClose(GameObject sender) {
		bool isClose = InventoryUIControl.GetGlobalInstance().CloseRightPopup();

		if(TargetPlayer != null) {
			// Clearing learningList and restoring the animation happen whatever CloseRightPopup
			// returns.
			TargetPlayer.learningList = null;
		}
		RestoreCharacterAnimation ();
	}

	void RestoreCharacterAnimation() {
		// Ends the preview loop, then turns the override off with the parameterless call that
		// PlaySkillAnimation made with true; both lookups are null-checked.
		StopCoroutine("PlaySkillAnimation");
		InventoryUIControl instance = InventoryUIControl.GetGlobalInstance();
		if (instance != null) {
			GameObject myPlayer = instance.MyPlayer;
			if (myPlayer != null) {
				myPlayer.GetComponent<AbstractLogic> ().SetActivateOverrideAnimation ();
			}
		}
	}

	public void ShowMessageLackGold() {
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STR_NOT_ENOUGH_PEB), true,  CommonGUIControl.MessageBox.TOP_CENTER, null);
	}

	public void TouchLevelUP() {
		// This check reads the PEB from Network's own player info, separate from the TargetPlayer
		// value used to pick the button handler.
		if(Network.Instance.GetMyInfo().PEB < SelectedSkillData.Price) {
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STR_NOT_ENOUGH_PEB), true, CommonGUIControl.MessageBox.TOP_CENTER, null);
			return;
		}
		// RefreshSkillData runs when the server answers; the sound below plays at once, before
		// that answer.
		CallbackHandler callback = new CallbackHandler(gameObject, "RefreshSkillData", true);
		Network.Instance.SendSkillUpgrade( (UInt16)SelectedSkillData.ID, callback);
		// 임시로 로그메세지.
		AbstractSingleton<Logger>.Instance.DE_LOG( "TouchLevelUP" );
		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_SKILL_LEVEL_UP, 1.0f, 1.0f);
	}

	void RefreshSkillData(object value = null) {
		// Rebuilds the slots from the same player, and SelectedSkillObject keeps the current
		// selection.
		SetData(TargetPlayer);
		InventoryUIControl.GetGlobalInstance().RefreshPlayerInfo();
	}

	/// <summary>
	/// The override is switched on before looping and stays on until RestoreCharacterAnimation
	/// turns it off.
	/// </summary>
	IEnumerator PlaySkillAnimation(int skillID) {
		GameObject targetPlayer = InventoryUIControl.GetGlobalInstance().MyPlayer;
		if(null != targetPlayer && targetPlayer.activeInHierarchy) {
			targetPlayer.GetComponent<AbstractLogic>().SetActivateOverrideAnimation(true);
			ActionIndex action = targetPlayer.GetComponent<ActionObject>().GetActionIndex(skillID);
			// A destroyed GameObject compares equal to null in Unity, which ends the loop;
			// otherwise it runs until stopped by name.
			while(targetPlayer != null) {
				targetPlayer.GetComponent<AbstractLogic>().OnAnimation(action, true);
				yield return new WaitForSeconds(SKILL_ANIMATION_DURATION);
			}
		}
	}

	public void OnDisable() {
		// Keeps the character from staying in override mode while the popup is disabled.
		RestoreCharacterAnimation ();
	}

	public void SetTransitionPos(Vector3 showPos, Vector3 hidePos) {
		ShowUIPos = showPos;
		HideUIPos = hidePos;
	}

    /// <summary>
    /// Showing moves from HideUIPos to ShowUIPos and hiding the reverse; the position is snapped to
    /// the start first, so the tween always covers the full path.
    /// </summary>
    public void TransitionPopupUI(bool show, CallbackHandler endMovingCallback)
    {
        MovingUICallback    = endMovingCallback;
        IsShowUI            = show;

		float moveDuration = 0.5f;
		TweenPos.Reset();
		transform.localPosition = (show) ? HideUIPos : ShowUIPos;
		TweenPos.from = (show) ? HideUIPos : ShowUIPos;
		TweenPos.to = (show) ? ShowUIPos : HideUIPos;
		TweenPos.duration = moveDuration;
        TweenPos.eventReceiver = gameObject;
        // The finish handler chosen here decides whether the panel is parked at UI_HIDE_POS
        // afterwards.
        TweenPos.callWhenFinished = (show) ? "EndMovingRootUIForShow" : "EndMovingRootUIForHide";
		TweenPos.Play();

		PartnerUIControl.SetAlphaTweenForShowAndHide(show, gameObject);
    }

    public void EndMovingRootUIForShow()
    {
        if (MovingUICallback != null)
            MovingUICallback.Callback( gameObject );
    }

    public void EndMovingRootUIForHide()
    {
        if (MovingUICallback != null)
            MovingUICallback.Callback( gameObject );

        // Only the hide path parks the panel, and it does so after the callback has run.
        RightHidePopupUI();
    }

    public bool IsShown()
    {
         // Reflects the last requested state, set when the tween starts rather than when it ends.
         return IsShowUI;
    }

    public void RightHidePopupUI()
    {
        transform.localPosition = InGameUIControl.UI_HIDE_POS;
    }

	/// <summary>
	/// Repeats the upgrade-section logic of SetSelectedSkill for the current selection, so PEB or
	/// level changes update it without rebuilding the detail panel; at the last level it changes
	/// nothing.
	/// </summary>
	public void RefreshPEB() {
		GameDB.Skills nextData;
		if(AbstractSingleton<GameDB>.Instance.GetData(SelectedSkillData.NextID, out nextData)) {
			if(nextData.Req_Level > TargetPlayer.level) {
				// 레벨 제한에 걸림 표시
				LevelUpBtn.gameObject.SetActive(false);
				UpgradeCostObj.SetActive(true);
				UpgradeReqLvLabel.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.STR_LEVEL_LIMIT), nextData.Req_Level);
			} else {
				// 제한에 걸리지 않음
				LevelUpBtn.gameObject.SetActive(true);
				UpgradeCostObj.SetActive(false);
				UpgradePriceLabel.text = SelectedSkillData.Price.ToString();
				if(TargetPlayer.PEB < SelectedSkillData.Price) {
					// 돈이 부족함
					UpgradeCostLabel.color = Color.red;
					UpgradePriceLabel.color = Color.red;
					LevelUpBtn.SetOnClickFunction(gameObject, "ShowMessageLackGold");
				}else {
					// 돈이 충분함
					UpgradeCostLabel.color = Color.white;
					UpgradePriceLabel.color = Color.white;
					LevelUpBtn.SetOnClickFunction(gameObject, "TouchLevelUP");
				}
			}
		}
	}
}
