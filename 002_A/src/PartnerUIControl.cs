/*
 * Drives the partner management screen, which has three parts: a row of two battle-slot icons, a
 * scrolling list of the owner's other partners, and a detail panel for the selected partner. The
 * detail panel shows class, level, experience, skills and the action buttons.
 * ReloadDataAndShowPartnerUI rebuilds the icons from the owner's partner array and chooses a
 * selection. SetSelectedPartnerData then passes that selection to the status buttons, the level
 * gauge, the 3D model, the skill panel and a countdown coroutine. Touch handlers open charging,
 * enchant, dispatch or recruit popups, and their confirm callbacks send network requests, some of
 * whose results reload the screen. The shared fields (m_selectedPartnerInfo, the joined skill IDs,
 * m_makeEnchantBusy) link these steps, and static helpers for joining or detaching a team,
 * formatting time and alpha tweens work without an instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Global screen controller reached through AbstractGlobalInstance. Many of its methods are called
/// by name as strings, through Invoke, SendMessage, CallbackHandler and widget click hookups.
/// Renaming a method therefore breaks its flow without any compile error.
/// </summary>
public class PartnerUIControl : AbstractGlobalInstance<PartnerUIControl>
{
	/// <summary>
	/// Method names for Invoke and CancelInvoke. They must stay equal to DescriptionHideForInvoke
	/// and SetPartnerDataForInvoke below, because Unity looks the methods up by string.
	/// </summary>
	private const string DESCRIPTION_HIDE_FOR_INVOKE 	= "DescriptionHideForInvoke";
	private const string SET_PARTNER_DATA_FOR_INVOKE 	= "SetPartnerDataForInvoke";
	
	/// <summary>
	/// Tween on the InfoUIPosition object. TouchCloseRootBackgroundPosition enables it and moves
	/// its transform to y 0 to show the screen or y 400 to hide it.
	/// </summary>
	TweenPosition			m_rootUIBackgroundTweenPosition;
	
	/// <summary>
	/// Panel with the selected partner's details. ShowEmptyList parks it at
	/// InGameUIControl.UI_HIDE_POS, and SetSelectedPartnerData moves it back to the origin.
	/// </summary>
	Transform  				m_infoUITransform				= null;
	
	// PC Grade.
	UISprite				m_infoUIPCGradeIconSprite		= null;
	UILabel					m_infoUITotalGradeLabel  		= null;
	UILabel					m_infoUIHowToGetLabel			= null;
	UILabel					m_infoUINeedPEBLabel			= null;
	
	// Battle join / recruit.
	UI_TweenScaleButton		m_infoUIJoinCombatButton		= null;
	/// <summary>
	/// ShowPartnerStatus shows or hides join, detach and recruit by moving them between the origin
	/// and UI_HIDE_POS; it does not deactivate them. RootUIShown only ever activates them.
	/// </summary>
	UI_TweenScaleButton		m_infoUIRecruitButton			= null;
	/// <summary>
	/// Shows the Refresh_Cash price of the selected partner's class, the same amount
	/// TouchChargeAPButton checks with CanBuy.
	/// </summary>
	UILabel					m_infoUIRecruitTimeLabel		= null;
	Transform				m_infoUIDetachCombatTransform	= null;
	
	// Class Description.
	ToggleTweenAlpha		m_infoUIClassInfoButtonTweenAlpha		= null;
	/// <summary>
	/// SetClassInfoData resizes this mask to the printed height of the description label.
	/// </summary>
	UISprite				m_classInfoDescriptionBackgroundMask	= null;
	UILabel					m_classInfoDescriptionLabel				= null;
	
	// Remain time.
	Transform				m_infoUIRemainTimeTransform				= null;
	/// <summary>
	/// ShowRemainTime rewrites this label once per second while the countdown runs.
	/// </summary>
	UILabel					m_infoUIRemainTimeLabel					= null;
	
	// Level Description.
	UISprite				m_infoUIPartnerIconSprite				= null;
	UILabel					m_infoUILevelLabel						= null;
	UILabel					m_infoUIExperienceLabel					= null;
	UILabel					m_infoUIExperienceGaugeLabel			= null;
	UISprite				m_infoUIExperienceGaugeFilledSprite		= null;
	/// <summary>
	/// World anchor near the model. ExpGaugeUP projects it through the close-up camera to place the
	/// level-up effect.
	/// </summary>
	Transform				m_classChangeModelTargetPosition		= null;
	
	/// <summary>
	/// The close-up camera maps the model anchor to viewport space, and the orthographic camera
	/// maps that point back to a world position for the effect.
	/// </summary>
	Camera					m_closeUpCamera							= null;
	Camera					m_orthographicCamera					= null;
	
	// Skill.
	Transform				m_skill01PositionTransform				= null;
	Transform 				m_skill02PositionTransform				= null;
	/// <summary>
	/// Highlights for the two skill tabs. ChangeToShow(false) hides the tab of a skill slot that
	/// has no skill.
	/// </summary>
	ToggleTweenAlpha		m_skill01TweenAlpha						= null;
	ToggleTweenAlpha		m_skill02TweenAlpha						= null;
	UILabel					m_skill01LevelLabel						= null;
	UILabel					m_skill02LevelLabel						= null;
	/// <summary>
	/// "Not learned" marks. SetSkillListData sets them from Player.CheckNextSkillNotLearn for the
	/// skill found on each tab.
	/// </summary>
	GameObject				m_skill01NotLearnMark					= null;
	GameObject				m_skill02NotLearnMark					= null;
	UILabel					m_skillNameLabel						= null;
	UILabel					m_skillTypeLabel						= null;
	
	// Grade up, enchant and skill up.
	UI_TweenScaleButton		m_infoUIGradeUPButton			= null;
	UI_TweenScaleButton		m_infoUIEnchantButton			= null;
	UI_TweenScaleButton		m_infoUISkillUPButton			= null;
	/// <summary>
	/// Grade-up and enchant share one spot. When they are repositioned, one goes to the origin and
	/// the other to UI_HIDE_POS.
	/// </summary>
	Transform				m_infoUIGradeUPButtonTransform	= null;
	Transform				m_infoUIEnchantButtonTransform	= null;
	
	// Skill info.
	Transform				m_skillListTransform				= null;
	/// <summary>
	/// Scroll position captured in Awake. SetSelectSkillInfo snaps the skill list back to it each
	/// time a skill is shown.
	/// </summary>
	Vector3					m_skillListDefaultPosition			= Vector3.zero;
	UILabel					m_skillInfoNowLabel					= null;
	UILabel					m_skillInfoUpgradeLabel				= null;
	Transform				m_skillInfoUpgradeTitleTransform	= null;
	UISprite				m_skillInfoBackgroundSprite			= null;
	
	/// <summary>
	/// The two battle-slot icons built in Awake. Index 0 shows the slot 01 partner and index 1 the
	/// slot 02 partner.
	/// </summary>
	CommonUIPartnerIcon[]	m_partnerIconList				= null;
	
	// Used skill index.
	ushort					m_joinedSkillIndex01			= 0;
	ushort					m_joinedSkillIndex02			= 0;
	
	/// <summary>
	/// The partner shown in the detail panel. A reload swaps it for the object with the same uuiddb
	/// in the owner's array, so the panel reads that array's current object. DispatchPopupCallback
	/// sets it to null.
	/// </summary>
	Player					m_selectedPartnerInfo			= null;
	
	Transform				m_partnerModelParentTransform	= null;
	
	/// <summary>
	/// Model built by ShowPartnerModel. It is destroyed before each rebuild and in ShowEmptyList.
	/// </summary>
	GameObject				m_partnerModelObject			= null;
	
	/// <summary>
	/// Fired when the class description tween finishes. It routes to DescriptionShown, which
	/// schedules the auto-hide.
	/// </summary>
	CallbackHandler			m_cbhDescriptionShown			= null;
	
	PartnerUIScrollIconListManager	m_partnerIconManager			= null;
	
	PartnerSkillSenderUIControl		m_skillUpPartnerListUIControl	= null;
	
	Transform			m_skillSenderUIParentTransform	= null;
	
	/// <summary>
	/// Owner whose partners are listed. ReloadDataAndShowPartnerUI reads it and needs
	/// SetOwnerPlayer to have run first. It may be another player, in which case slot expansion is
	/// never offered.
	/// </summary>
	Player 			m_ownerPlayerInfo			= null;
	
	/// <summary>
	/// Rebuilt on each reload with the slot 01 and slot 02 partners in that order. An entry is null
	/// when its slot is empty.
	/// </summary>
	List<Player>	m_partnerList;
	
	/// <summary>
	/// Set when an enchant request is sent. Cleared by a failed reply or at the end of ExpGaugeUP.
	/// While set, ReloadDataAndShowPartnerUI and EnchantPartner do nothing, so the gauge animation
	/// is not overwritten.
	/// </summary>
	bool 			m_makeEnchantBusy			= false;
	
	/// <summary>
	/// Seconds left on the selected partner's refresh timer. StartOrStopShowingTime computes it and
	/// ShowRemainTime counts it down.
	/// </summary>
	long 			m_refreshRemainTime			= 0;
	
	/// <summary>
	/// Which skill tab was last shown. ReloadDataAndShowPartnerUI restores it after a refresh.
	/// Starts as true (the first tab).
	/// </summary>
	bool			m_isFirstSkillSelected		= false;
	
	/// <summary>
	/// Skill ID that skill-up acts on, recorded by SetSelectSkillInfo. It can be 0 when the chosen
	/// tab is empty, and then the GetData lookups in the skill-up handlers decide what happens.
	/// </summary>
	ushort			m_selectedSkillIndex		= 0;

	/// <summary>
	/// Experience and level saved just before an enchant request. ExpGaugeUP starts its animation
	/// from them.
	/// </summary>
	int				m_beforeExp					= 0;

	int				m_beforeLevel				= 0;

	/// <summary>
	/// Called with true by EndMovingRootUIBGForHide, then cleared, so it fires at most once per
	/// close.
	/// </summary>
	CallbackHandler	m_cbhCloseUICloseCallback		= null;

	/// <summary>
	/// Called by CloseSkillSenderList. Stored by ShowEnchantPartnerPopup.
	/// </summary>
	CallbackHandler m_cbhEnchantPopupCloseCallback	= null;

	/// <summary>
	/// Called at the end of JoinCombatPartner after the reload.
	/// </summary>
	CallbackHandler	m_cbhJoinOrDetachCallback		= null;

	/// <summary>
	/// Scroll-list index of the partner last opened in the dispatch popup. The next reload selects
	/// the icon now at that index and then resets the field to 0. Because 0 also means "nothing
	/// pending", index 0 is never acted on.
	/// </summary>
	int				m_dispatchedPartnerIconIndex	= 0;

	/// <summary>
	/// True from the start of a slide until its end handler runs. TouchCloseRootBackgroundPosition
	/// ignores calls while it is set.
	/// </summary>
	bool			m_isMovingRootUI				= false;

	/// <summary>
	/// Only plain field setup happens here; scene lookups wait for Awake. The first skill tab
	/// starts as the remembered one.
	/// </summary>
	public PartnerUIControl()
	{
		m_partnerList 			= new List<Player>();
		m_isFirstSkillSelected	= true;
	}
	
	/// <summary>
	/// Caches every widget by child name. FindChild returns null for a missing name and the chained
	/// GetComponent then throws, so these names must match the prefab hierarchy exactly. Awake ends
	/// with ShowEmptyList, so the screen starts blank until a reload.
	/// </summary>
	void Awake()
	{
		m_closeUpCamera								= transform.FindChild("CloseUpCamera").GetComponent<Camera>();
		m_orthographicCamera						= transform.FindChild("OrthographicCamera").GetComponent<Camera>();
		
		Transform infoUIPositionTransform			= transform.FindChild("InfoUIPosition");
		m_rootUIBackgroundTweenPosition				= infoUIPositionTransform.GetComponent<TweenPosition>();
		
		m_infoUITransform							= infoUIPositionTransform.FindChild("InfoUI_PC");
		
		// PC Grade.
		m_infoUIPCGradeIconSprite 					= infoUIPositionTransform.FindChild("PCGradeIconSprite").GetComponent<UISprite>();
		m_infoUITotalGradeLabel 					= infoUIPositionTransform.FindChild("TotalGradeLabel").GetComponent<UILabel>();
		m_infoUIHowToGetLabel 						= infoUIPositionTransform.FindChild("HowToGetLabel").GetComponent<UILabel>();
		m_infoUINeedPEBLabel						= infoUIPositionTransform.FindChild("NeedPEBLabel").GetComponent<UILabel>();
		m_infoUIJoinCombatButton					= infoUIPositionTransform.FindChild("JoinCombatButton").GetComponent<UI_TweenScaleButton>();
		
		m_infoUIDetachCombatTransform				= infoUIPositionTransform.FindChild("DetachCombatButton");
		
		m_infoUIRecruitButton 						= infoUIPositionTransform.FindChild("RecruitButton").GetComponent<UI_TweenScaleButton>();
		m_infoUIRecruitTimeLabel					= infoUIPositionTransform.FindChild("RecruitTimeLabel").GetComponent<UILabel>();
		
		// Class Description.
		m_infoUIClassInfoButtonTweenAlpha			= infoUIPositionTransform.FindChild("ClassInfoButton").GetComponent<ToggleTweenAlpha>();
		m_classInfoDescriptionBackgroundMask		= infoUIPositionTransform.FindChild("BackgroundMaskSprite").GetComponent<UISprite>();
		m_classInfoDescriptionLabel					= infoUIPositionTransform.FindChild("ClassDescriptionLabel").GetComponent<UILabel>();
		
		m_cbhDescriptionShown						= new CallbackHandler(this.gameObject, "DescriptionShown", true);
		// Static label text. It is set once here and not touched again.
		infoUIPositionTransform.FindChild("ClassBenefitsContentLabel").GetComponent<UILabel>().text = GameDB.Instance.GetText(02010118);
		
		// Remain time.
		m_infoUIRemainTimeTransform					= infoUIPositionTransform.FindChild("RemainTimePosition");
		m_infoUIRemainTimeLabel						= infoUIPositionTransform.FindChild("RemainTimeLabel").GetComponent<UILabel>();
		
		// Level Description.
		m_infoUIPartnerIconSprite 					= infoUIPositionTransform.FindChild("ClassInfoIconSprite").GetComponent<UISprite>();
		m_infoUILevelLabel 							= infoUIPositionTransform.FindChild("LevelLabel").GetComponent<UILabel>();
		m_infoUIExperienceLabel 					= infoUIPositionTransform.FindChild("ExperientieUPLabel").GetComponent<UILabel>();
		m_infoUIExperienceGaugeLabel				= infoUIPositionTransform.FindChild("ExperientieGaugeLabel").GetComponent<UILabel>();
		m_infoUIExperienceGaugeFilledSprite			= infoUIPositionTransform.FindChild("ExperienceGaugeFilledSprite").GetComponent<UISprite>();
		m_classChangeModelTargetPosition			= infoUIPositionTransform.FindChild("ModelTargetPosition");
		
		// Skill.
		Transform skillPositionTransform			= infoUIPositionTransform.FindChild("UISkillPosition");
		m_skill01PositionTransform					= skillPositionTransform.FindChild("Skill01Position");
		m_skill02PositionTransform					= skillPositionTransform.FindChild("Skill02Position");
		m_skill01TweenAlpha							= skillPositionTransform.FindChild("Skill01Button").GetComponent<ToggleTweenAlpha>();
		m_skill02TweenAlpha							= skillPositionTransform.FindChild("Skill02Button").GetComponent<ToggleTweenAlpha>();
		m_skill01LevelLabel							= skillPositionTransform.FindChild("Skill01LevelLabel").GetComponent<UILabel>();
		m_skill02LevelLabel							= skillPositionTransform.FindChild("Skill02LevelLabel").GetComponent<UILabel>();
		m_skill01NotLearnMark						= skillPositionTransform.FindChild("Skill01NotLearnMark").gameObject;
		m_skill02NotLearnMark						= skillPositionTransform.FindChild("Skill02NotLearnMark").gameObject;
		m_skillNameLabel							= skillPositionTransform.FindChild("SkillNameLabel").GetComponent<UILabel>();
		m_skillTypeLabel							= skillPositionTransform.FindChild("SkillTypeLabel").GetComponent<UILabel>();
		
		// Skill info.
		Transform skillInfoTransform				= transform.FindChild("SkillInfoPosition");
		m_skillInfoNowLabel							= skillInfoTransform.FindChild("BenefitsContentLabel_Now").GetComponent<UILabel>();
		m_skillInfoUpgradeLabel						= skillInfoTransform.FindChild("BenefitsContentLabel_Upgrade").GetComponent<UILabel>();
		// The upgrade title is scaled to zero until SetSelectSkillInfo has upgrade text to show.
		m_skillInfoUpgradeTitleTransform			= m_skillInfoUpgradeLabel.transform.FindChild("UpgradeLabel");
		m_skillInfoUpgradeTitleTransform.localScale	= Vector3.zero;
		m_skillInfoBackgroundSprite					= skillInfoTransform.FindChild("BackgroundSprite").GetComponent<UISprite>();
		m_skillListTransform						= skillInfoTransform.FindChild("SkillList");
		m_skillListDefaultPosition					= m_skillListTransform.localPosition;
		
		// Grade up, enchant and skill up.
		m_infoUIGradeUPButton						= infoUIPositionTransform.FindChild("GradeUpButton").GetComponent<UI_TweenScaleButton>();
		m_infoUIEnchantButton						= infoUIPositionTransform.FindChild("EnchantButton").GetComponent<UI_TweenScaleButton>();
		m_infoUISkillUPButton						= infoUIPositionTransform.FindChild("SkillUpButton").GetComponent<UI_TweenScaleButton>();
		m_infoUIGradeUPButtonTransform				= m_infoUIGradeUPButton.transform;
		m_infoUIEnchantButtonTransform				= m_infoUIEnchantButton.transform;
		
		// Battle slot icons.
		m_partnerIconList							= new CommonUIPartnerIcon[2];
		// Icons sit at local x 35 + i * 25 (35 and 60) and y 7 under PartnerIconList.
		float firstIconPosX							= 35.0f;
		float iconPosXGap							= 25.0f;
		float iconPosY								= 7.0f;
		for(int i = 0; i < m_partnerIconList.Length; i += 1)
		{
			GameObject iconObject	= Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_PARTNER_ICON, typeof(GameObject), true, null)) as GameObject;
			iconObject.transform.parent		= infoUIPositionTransform.FindChild("PartnerIconList");
			iconObject.transform.localScale	= Vector3.one;
			iconObject.transform.localPosition	= new Vector3(firstIconPosX + i * iconPosXGap, iconPosY, 0.0f);
			
			m_partnerIconList[i]			= iconObject.GetComponent<CommonUIPartnerIcon>();
			// Each icon starts empty and reports taps to TouchJoinPartner by name.
			m_partnerIconList[i].ResetPartnerData(false, 0);
			m_partnerIconList[i].SetOnClickFunction(this.gameObject, "TouchJoinPartner", true);
		}
		
		m_partnerModelParentTransform				= infoUIPositionTransform.FindChild("EffectParent");
		
		m_partnerIconManager						= transform.FindChild("PartnerIconListManager").GetComponent<PartnerUIScrollIconListManager>();
		// Taps on scroll-list icons come back to TouchScrollIcon with the tapped icon.
		m_partnerIconManager.SetTouchIconHandler(new CallbackHandler(this.gameObject, "TouchScrollIcon", true));
		
		m_skillSenderUIParentTransform				= transform.FindChild("PartnerSkillSenderUIParent");
		// The skill-sender UI serves as the enchant popup. ShowEnchantPartnerPopup activates it,
		// and CloseSkillSenderList or the back key hides it.
		m_skillUpPartnerListUIControl				= transform.FindChild("PartnerSkillSenderUI").GetComponent<PartnerSkillSenderUIControl>();
		
		infoUIPositionTransform.FindChild("ClassIDDesc").GetComponent<UILabel>().text 				= GameDB.Instance.GetText(02010115);
		infoUIPositionTransform.FindChild("PCLevelLabel").GetComponent<UILabel>().text 				= GameDB.Instance.GetText(3016); 
		infoUIPositionTransform.FindChild("ExperientieUPLabel_Desc").GetComponent<UILabel>().text	= GameDB.Instance.GetText(02010119);
		infoUIPositionTransform.FindChild("NowLevelLabel_Desc").GetComponent<UILabel>().text		= GameDB.Instance.GetText(02010120);
		infoUIPositionTransform.FindChild("SkillLevelLabelDesc").GetComponent<UILabel>().text		= GameDB.Instance.GetText(02010121);
		infoUIPositionTransform.FindChild("SkillChargingTimeDesc").GetComponent<UILabel>().text		= GameDB.Instance.GetText(02010122);
		infoUIPositionTransform.FindChild("BenefitsLabel").GetComponent<UILabel>().text				= GameDB.Instance.GetText(02010123);
		infoUIPositionTransform.FindChild("UpgradeLabel").GetComponent<UILabel>().text				= GameDB.Instance.GetText(02010124);
		infoUIPositionTransform.FindChild("EnchantLabel").GetComponent<UILabel>().text				= GameDB.Instance.GetText(02010125);
		
		ShowEmptyList();
	}
	
	/// <summary>
	/// Sets the owner of the shown partners.
	/// </summary>
	/// <param name="ownerPlayerInfo">Owner player info.</param>
	public void SetOwnerPlayer(Player ownerPlayerInfo)
	{
		m_ownerPlayerInfo = ownerPlayerInfo;
		
		// In the main game scene the root is parked at UI_HIDE_POS. Elsewhere it sits 100 units
		// below centre. Either way RootUIShown and the slide handlers bring the screen in later.
		if(Application.loadedLevelName == CONSTANTS.SCENE_GAME_MAIN)
		{
			transform.FindChild("RootUIPosition").localPosition = InGameUIControl.UI_HIDE_POS;
		}
		else
		{
			transform.FindChild("RootUIPosition").localPosition = new Vector3(0, -100.0f, 0);
		}
	}
	
	/// <summary>
	/// Reloads the data and shows partner UI.
	/// </summary>
	public void ReloadDataAndShowPartnerUI()
	{
		// Returns while an enchant is in flight. ExpGaugeUP calls this again once its animation
		// ends and the flag is cleared.
		if(m_makeEnchantBusy)
			return;
		
		Player tmpOwnerPlayer = Network.Instance.GetMyInfo();
		// Shop entry for the slot level above the local player's current one. An ID of 0 means no
		// further expansion is sold.
		GameDB.SShopData nextSlotShopData = GameDB.Instance.GetShopData(0, tmpOwnerPlayer.partnerSlotLevel + 1, 0);
	
		bool canExpandSlot = false;
		// Expansion is offered only when the owner's uuid matches the local player's, so it is
		// never offered on another player's screen.
		if(tmpOwnerPlayer.uuid == m_ownerPlayerInfo.uuid)
		{
			canExpandSlot = nextSlotShopData.ID != 0;
		}
		else // Friend UI.
		{
			canExpandSlot = false;
		}
		
		m_partnerIconManager.InitViewPosition();
		m_partnerIconManager.SetTotalItemNum(0);
		
		// Set partner icon.
		Player partnerInfo1		= m_ownerPlayerInfo.GetSlotPartner(CONSTANTS.PARTNER_BATTLE_SLOT_NO_01);
		Player partnerInfo2		= m_ownerPlayerInfo.GetSlotPartner(CONSTANTS.PARTNER_BATTLE_SLOT_NO_02);
		// Empty placeholders fill the owner's remaining slots. For example, partnerMaxslot 10 with
		// both battle slots filled passes 8, and with only slot 01 filled passes 9.
		int otherOpenSlotNum = m_ownerPlayerInfo.partnerMaxslot;

		if(partnerInfo1 != null)
			otherOpenSlotNum -= 1;
		
		if(partnerInfo2 != null)
			otherOpenSlotNum -= 1;
		
		m_partnerIconManager.SetEmptyItemNum(otherOpenSlotNum, canExpandSlot);
		
		// Both values are captured before the selection changes. SetSelectedPartnerData rewrites
		// m_isFirstSkillSelected through SetSkillListData.
		bool isRefresh					= m_selectedPartnerInfo != null;
		bool wasFirstSkillSelected		= m_isFirstSkillSelected;
		
		// Init partner icons.
		if(m_ownerPlayerInfo.partners != null && m_ownerPlayerInfo.partners.Length > 0)
		{
			// Refresh selected partner.
			if(m_selectedPartnerInfo != null)
			{
				// Swaps the held selection for the object with the same uuiddb in the owner's
				// current array. If none matches, the old object stays selected.
				foreach(Player player in m_ownerPlayerInfo.partners)
				{
					if(player.uuiddb == m_selectedPartnerInfo.uuiddb)
					{
						m_selectedPartnerInfo = player;
						break;
					}
				}
			}
			
			m_partnerList = new List<Player>();
			
			if(partnerInfo1 != null)
			{
				m_partnerIconList[0].Refresh(partnerInfo1, 0, true, true, false);
			}
			else
			{
				m_partnerIconList[0].ResetPartnerData(false, 0);
			}
			
			if(partnerInfo2 != null)
			{
				m_partnerIconList[1].Refresh(partnerInfo2, 1, true, true, false);
			}
			else
			{
				m_partnerIconList[1].ResetPartnerData(false, 0);
			}
			
			List<Player> sortedPartnerList	= SortedPartnerList(m_ownerPlayerInfo.partners);

			m_partnerList.Add(partnerInfo1);
			// Fallback order when nothing was selected: the slot 01 partner, then the slot 02
			// partner, then the highest class in the sorted list.
			if(partnerInfo1 != null && m_selectedPartnerInfo == null)
			{
				m_selectedPartnerInfo = partnerInfo1;
			}

			m_partnerList.Add(partnerInfo2);
			
			if(partnerInfo2 != null && m_selectedPartnerInfo == null)
			{
				m_selectedPartnerInfo = partnerInfo2;
			}
			
			if(m_selectedPartnerInfo == null)
			{
				if(sortedPartnerList.Count > 0)
				{
					m_selectedPartnerInfo = sortedPartnerList[0];
				}
			}
			
			// Loop for partner icons.
			foreach(Player partnerInfo in sortedPartnerList)
			{
				if(partnerInfo1 == null || partnerInfo.uuiddb != partnerInfo1.uuiddb)
				{
					if(partnerInfo2 == null || partnerInfo.uuiddb != partnerInfo2.uuiddb)
					{
						m_partnerIconManager.AddPartnerData(partnerInfo, false);
					}
				}
			}
		}
		
		m_partnerIconManager.SetTotalItemNum(0);
		
		// Select the partner next to the dispatched one.
		if(m_dispatchedPartnerIconIndex != 0)
		{
			List<Player> visibleIconList	= m_partnerIconManager.GetPartnerList();
			if(visibleIconList != null)
			{
				m_dispatchedPartnerIconIndex	= Mathf.Max(0, visibleIconList.Count > m_dispatchedPartnerIconIndex ? m_dispatchedPartnerIconIndex : visibleIconList.Count - 1);
				m_selectedPartnerInfo			= visibleIconList[m_dispatchedPartnerIconIndex];
				m_dispatchedPartnerIconIndex	= 0;
			}
		}
		
		// A null selection here means the owner has no partners, and SetSelectedPartnerData then
		// shows the empty layout.
		SetSelectedPartnerData(m_selectedPartnerInfo);
		
		// SetSkillListData has just switched to the first tab whenever one exists. Only a refresh
		// restores the earlier tab, so a fresh open starts on the first skill.
		if(isRefresh)
		{
			SetSelectSkillInfo(wasFirstSkillSelected);
		}
	}
	
	/// <summary>
	/// Copies into a new list so the owner's array order is untouched. A null array gives an empty
	/// list. List.Sort is not stable, so partners of equal class can come out in any order.
	/// </summary>
	List<Player> SortedPartnerList(Player[] rawPartnerList)
	{
		List<Player> sortedPartnerList	= new List<Player>();
		if(rawPartnerList != null)
		{
			foreach(Player partnerInfo in rawPartnerList)
				sortedPartnerList.Add(partnerInfo);
			
			sortedPartnerList.Sort(CompareGrade);
		}
		return sortedPartnerList;
	}
	
	/// <summary>
	/// Sorts in descending Class order. With classes 3 and 5, comparing 3 against 5 returns 1, so 5
	/// comes first. Equal classes return 0.
	/// </summary>
	int CompareGrade(Player left, Player right)
	{
		GameDB.PC_Status leftPCStatus;
		bool isLeftUsable				= GameDB.Instance.GetData(left.byClass, out leftPCStatus, true);
		GameDB.PC_Status rightPCStatus;
		bool isRightUsable				= GameDB.Instance.GetData(right.byClass, out rightPCStatus, true);
		
		if(leftPCStatus.Class < rightPCStatus.Class)
			return 1;
		else if(leftPCStatus.Class > rightPCStatus.Class)
			return -1;
		
		return 0;
	}
	
	public void TouchScrollIcon(PartnerUIScrollIcon scrollIcon)
	{
		// Selecting a scroll icon goes through the same full refresh as any other selection.
		SetSelectedPartnerData(scrollIcon.partnerInfo);
	}
	
	public void TouchJoinPartner(GameObject sender)
	{
		// Selects the partner on a tapped battle-slot icon. Taps on an empty slot or on an object
		// without CommonUIPartnerIcon do nothing.
		CommonUIPartnerIcon	selectedIcon	= sender.GetComponent<CommonUIPartnerIcon>();
		if(null != selectedIcon)
		{
			if(selectedIcon.partner != null)
			{
				SetSelectedPartnerData(selectedIcon.partner);
			}
		}
	}
	
	/// <summary>
	/// Shows the selected partner mark.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void ShowSelectedPartnerMark(bool show)
	{
		// The show flag only affects the scroll-list icon. A slot icon gets its mark whenever it
		// holds the selected partner, and loses it otherwise. The scroll list is searched only
		// when neither slot icon matched.
		bool foundInSlotIcons	= false;
		// Check in battle slot icons.
		foreach (CommonUIPartnerIcon partnerIconControl in m_partnerIconList)
		{
			Player iconInfo	= partnerIconControl.partner;
			if(null != iconInfo && m_selectedPartnerInfo != null)
			{
				if(iconInfo.uuiddb == m_selectedPartnerInfo.uuiddb)
				{
					partnerIconControl.ShowSelectedMark(true);
					foundInSlotIcons	= true;
					continue;
				}
			}
			partnerIconControl.ShowSelectedMark(false);
		}
		
		// Check in scroll icon list.
		if(!foundInSlotIcons && m_selectedPartnerInfo != null)
		{
			PartnerUIScrollIcon selectedPartnerIcon	= m_partnerIconManager.GetPartnerUIScrollIcon(m_selectedPartnerInfo.uuiddb);
			if(null != selectedPartnerIcon)
			{
				selectedPartnerIcon.ShowSelectedMark(show);
			}
		}
	}
	
	public void ShowEmptyList()
	{
		// Resets the detail panel to its blank state: skill tabs hidden, labels cleared, buttons
		// disabled, timer and info panel moved to UI_HIDE_POS, and the model destroyed.
		m_skill01PositionTransform.localPosition		= InGameUIControl.UI_HIDE_POS;
		m_skill02PositionTransform.localPosition		= InGameUIControl.UI_HIDE_POS;
		m_skill01TweenAlpha.ChangeToShow(false);
		m_skill02TweenAlpha.ChangeToShow(false);
		
		// SetActive is called only when the mark is actually visible.
		if(m_skill01NotLearnMark.activeInHierarchy)
			m_skill01NotLearnMark.SetActive(false);
		
		if(m_skill02NotLearnMark.activeInHierarchy)
			m_skill02NotLearnMark.SetActive(false);
		
		m_infoUIPartnerIconSprite.spriteName 			= string.Empty;
		m_infoUIExperienceGaugeFilledSprite.fillAmount	= 0.0f;
		
		m_infoUIExperienceGaugeLabel.text 				= string.Empty;
		m_infoUIExperienceLabel.text 					= string.Empty;
		m_infoUIHowToGetLabel.text						= string.Empty;
		m_skillInfoNowLabel.text						= string.Empty;
		m_skillInfoUpgradeLabel.text					= string.Empty;
		m_skillNameLabel.text 							= string.Empty;
		m_skillTypeLabel.text							= string.Empty;
		m_skill01LevelLabel.text						= string.Empty;
		m_skill02LevelLabel.text						= string.Empty;
		
		// The placeholder class text resizes the description mask like any other text.
		SetClassInfoData(GameDB.Instance.GetText(02010117));
		
		m_infoUITransform.localPosition					= InGameUIControl.UI_HIDE_POS;
		
		m_infoUIGradeUPButton.SetDimmed(false);
		m_infoUIGradeUPButton.EnableTouch(false);
		
		m_infoUISkillUPButton.SetDimmed(false);
		m_infoUISkillUPButton.EnableTouch(false);
		
		m_infoUIEnchantButtonTransform.localPosition	= InGameUIControl.UI_HIDE_POS;
		m_infoUIEnchantButton.SetDimmed(false);
		m_infoUIEnchantButton.EnableTouch(false);
		
		// uuiddb 0 clears the scroll list's selection mark.
		m_partnerIconManager.SetSelectedMarkShowUuiddb(0);

		m_infoUIRemainTimeTransform.localPosition		= InGameUIControl.UI_HIDE_POS;

		if(null != m_partnerModelObject)
			Destroy(m_partnerModelObject);
	}
	
	public void SetSelectedPartnerData(Player info)
	{
		// Clears the old selection's mark before the field changes, because
		// ShowSelectedPartnerMark reads m_selectedPartnerInfo.
		ShowSelectedPartnerMark(false);
		m_selectedPartnerInfo			= info;
		
		// If info is null, show empty list.
		if (null == info)
		{
			ShowEmptyList();
			return;
		}
		
		m_infoUITransform.localPosition = new Vector3(0, 0, 0);
		
		m_partnerIconManager.SetSelectedMarkShowUuiddb(m_selectedPartnerInfo.uuiddb);
		ShowSelectedPartnerMark(true);
		
		// ShowPartnerStatus resets all three action buttons to enabled, and the PC status block
		// below narrows them. Calling it first keeps that order.
		ShowPartnerStatus(info.status);
		
		bool isMaxLevel	= false;
		
		GameDB.PC_Status	pcStatus;
		if(GameDB.Instance.GetData(info.byClass, out pcStatus, true))
		{
			isMaxLevel	= info.level >= pcStatus.PartnerMaxLevel;
			// Grade maps to an icon index, clamped to the array. Grade 1 gives index 0, grade 0
			// also gives 0, and a grade past the end uses the last icon.
			m_infoUIPCGradeIconSprite.spriteName			= CONSTANTS.PARTNER_GRADE_ICON[Mathf.Min(Mathf.Max(pcStatus.Grade - 1, 0), CONSTANTS.PARTNER_GRADE_ICON.Length - 1)];

			m_infoUITotalGradeLabel.text					= pcStatus.GetInfoString();
			m_infoUIHowToGetLabel.text						= pcStatus.GetCountReachCondition();
			// AP still needed for the next grade. For example, Partner_AP 500 and partnerAP 320
			// give 180. This can go negative once the partner holds more than the requirement.
			int needPEBForNextPCGrade						= pcStatus.Partner_AP - info.partnerAP;
			m_infoUINeedPEBLabel.text						= string.Format(GameDB.Instance.GetText(5180), needPEBForNextPCGrade);
			
			SetClassInfoData(GameDB.Instance.GetText(pcStatus.ClassDescID));
			
			m_infoUIPartnerIconSprite.spriteName			= pcStatus.PartnerIconID;
			
			// A status of 3 keeps the button placement set earlier; only other statuses
			// reposition the grade-up and enchant buttons.
			if(info.status != 3)
			{
				bool canGradeUp	= pcStatus.CanTransEvolve(info);
				
				// When the partner can grade up or is at max level, grade-up takes the shared spot
				// and enchant is hidden; otherwise enchant shows.
				m_infoUIGradeUPButtonTransform.localPosition	= canGradeUp || isMaxLevel ?
					new Vector3(0, 0, 0) : 
					InGameUIControl.UI_HIDE_POS;

				m_infoUIEnchantButtonTransform.localPosition	= canGradeUp || isMaxLevel ?
					InGameUIControl.UI_HIDE_POS : 
					new Vector3(0, 0, 0);
				
				// Grade-up is undimmed and touchable only when CanTransEvolve allows it. Enchant
				// gets the opposite state.
				m_infoUIGradeUPButton.SetDimmed(canGradeUp ? false : true);
				m_infoUIGradeUPButton.EnableTouch(canGradeUp);
				
				m_infoUIEnchantButton.SetDimmed(canGradeUp);
				m_infoUIEnchantButton.EnableTouch(canGradeUp ? false : true);
			}
			
			m_infoUIRecruitTimeLabel.text						= string.Format("{0}", pcStatus.Refresh_Cash);
		}
		
		// At max level, dim the enchant button.
		if(isMaxLevel)
		{
			m_infoUIEnchantButton.SetDimmed(true);
			m_infoUIEnchantButton.EnableTouch(true);
		}
		
		// At max level the level text shows CONSTANTS.FLAG_STRING_NEED_GRADE_UP instead of a
		// number.
		m_infoUILevelLabel.text 						= isMaxLevel ?
			string.Format(GameDB.Instance.GetText(3016), CONSTANTS.FLAG_STRING_NEED_GRADE_UP) :
			string.Format(GameDB.Instance.GetText(3016), info.level);
		
		// SetLevelInfoData turns the next-level need and the total need into the label and gauge
		// ratio.
		SetLevelInfoData(InGameUIControl.GetPlayerLevelUpNextNeedExp(true, info.level, info.exp), InGameUIControl.GetPlayerLevelUpNeedExp(true, info.level), isMaxLevel);
		
		ShowPartnerModel();
		
		SetSkillListData(info.skillIDs);
		
		// Runs last because it reads m_selectedPartnerInfo and repositions the timer panel.
		StartOrStopShowingTime();
	}

	void SetClassInfoData(string classinfoData)
	{
		m_classInfoDescriptionLabel.text 							= classinfoData;
		// The mask is 80 units taller than the printed text. For example, a label printing 120
		// high gives a mask height of 200.
		m_classInfoDescriptionBackgroundMask.height 				= 80 + (int)m_classInfoDescriptionLabel.printedSize.y;
	}
	
	void StartOrStopShowingTime()
	{
		// A coroutine started by string name is stopped here, so a selection change never leaves
		// two countdowns running.
		StopCoroutine("ShowRemainTime");
		
		m_refreshRemainTime 									= 0;
		
		Player myInfo											= Network.Instance.GetMyInfo();
		if(m_selectedPartnerInfo.RefreshTime > 0)
		{
			// Ticks left until RefreshTime, divided by TimeSpan.TicksPerSecond (10,000,000). For
			// example, 600,000,000 ticks left gives 60 seconds. The local player's server-time
			// offset is added to the current server tick.
			m_refreshRemainTime									= (m_selectedPartnerInfo.RefreshTime - (Definitions.GetServerCurrentTimeTick() + myInfo.offsetservertime)) / TimeSpan.TicksPerSecond;
		}
		
		if(m_refreshRemainTime > 0)
		{
			m_infoUIRemainTimeTransform.localPosition			= new Vector3(0, 0, 0);
			
			// Unity cannot start a coroutine on an inactive object. In that case the panel is
			// shown without a countdown.
			if(gameObject.activeInHierarchy)
				StartCoroutine("ShowRemainTime");
		}
		else
		{
			// An expired or absent timer resets the partner's local status before the panel is
			// hidden.
			ResetRemainTimeData();
			
			m_infoUIRemainTimeTransform.localPosition			= InGameUIControl.UI_HIDE_POS;
		}
	}
	
	IEnumerator ShowRemainTime()
	{
		// Remembers which partner it counts for. The loop stops once the selection changes,
		// becomes null or reaches 0.
		if(null == m_selectedPartnerInfo)
			yield break;
		
		long selectedPartnerUuiddb					= m_selectedPartnerInfo.uuiddb;
		
		m_infoUIRemainTimeLabel.text				= string.Empty;
		
		while (m_selectedPartnerInfo != null && selectedPartnerUuiddb == m_selectedPartnerInfo.uuiddb && m_refreshRemainTime > 0)
		{
			// Seconds are formatted as mm:ss, or hh:mm:ss from one hour up. For example, 65 shows
			// 01:05.
			m_infoUIRemainTimeLabel.text			= GetRemainTimeFormatString(m_refreshRemainTime, string.Empty);
			m_refreshRemainTime						-= 1;
			yield return new WaitForSeconds(1.0f);
		}
		
		if (null != m_selectedPartnerInfo)
		{
			// Only when the countdown ran out for the same partner are the list cleared, the
			// status reset and the screen reloaded. A changed selection just ends the coroutine.
			if(selectedPartnerUuiddb == m_selectedPartnerInfo.uuiddb)
			{
				ResetAllUI();
				ResetRemainTimeData();
				ReloadDataAndShowPartnerUI();
			}
		}
	}
	
	public void ResetRemainTimeData()
	{		
		// Local-only status reset; nothing is sent to the server here. A GOING partner loses
		// skillTransCompleteTime and a SKILL_TRANS partner loses RefreshTime. Both become FREE
		// with battleslot 0, and other statuses are left as they are.
		if (null == m_selectedPartnerInfo)
		{
			return;
		}
		
		if (m_selectedPartnerInfo.status == CONSTANTS.PARTNER_STATUS_GOING)
		{
			m_selectedPartnerInfo.status					= CONSTANTS.PARTNER_STATUS_FREE;
			m_selectedPartnerInfo.battleslot				= 0;
			m_selectedPartnerInfo.skillTransCompleteTime	= 0;
		}
		else if (m_selectedPartnerInfo.status == CONSTANTS.PARTNER_STATUS_SKILL_TRANS)
		{
			m_selectedPartnerInfo.status 					= CONSTANTS.PARTNER_STATUS_FREE;
			m_selectedPartnerInfo.battleslot				= 0;
			m_selectedPartnerInfo.RefreshTime				= 0;
		}
	}
	
	void ShowPartnerStatus(byte buddyStatus)
	{
		// Every action button starts enabled. Each case then decides which of join, detach and
		// recruit is placed. Statuses outside 0–4 keep the previous button placement.
		m_infoUIEnchantButton.SetDimmed(false);
		m_infoUIEnchantButton.EnableTouch(true);
		
		m_infoUIGradeUPButton.SetDimmed(false);
		m_infoUIGradeUPButton.EnableTouch(true);
		
		m_infoUISkillUPButton.SetDimmed(false);
		m_infoUISkillUPButton.EnableTouch(true);
		
		Vector3 defaultPos = new Vector3(0, 0, 0);
		
		switch (buddyStatus)
		{
		// Status 1 shows only the detach button.
		case 1:
			m_infoUIDetachCombatTransform.localPosition			= defaultPos;
			m_infoUIJoinCombatButton.transform.localPosition	= InGameUIControl.UI_HIDE_POS;
			m_infoUIRecruitButton.transform.localPosition		= InGameUIControl.UI_HIDE_POS;
			break;
			
		// Status 0 shows an enabled join button.
		case 0:
			m_infoUIJoinCombatButton.SetDimmed(false);
			m_infoUIJoinCombatButton.EnableTouch(true);
			m_infoUIJoinCombatButton.transform.localPosition	= defaultPos;
			m_infoUIDetachCombatTransform.localPosition			= InGameUIControl.UI_HIDE_POS;
			m_infoUIRecruitButton.transform.localPosition		= InGameUIControl.UI_HIDE_POS;
			break;
			
		// Status 4 shows the join button dimmed and untouchable.
		case 4:
			m_infoUIJoinCombatButton.SetDimmed(true);
			m_infoUIJoinCombatButton.EnableTouch(false);
			m_infoUIJoinCombatButton.transform.localPosition	= defaultPos;
			m_infoUIDetachCombatTransform.localPosition			= InGameUIControl.UI_HIDE_POS;
			m_infoUIRecruitButton.transform.localPosition		= InGameUIControl.UI_HIDE_POS;
			break;
			
		// Status 2 shows a dimmed join button beside the recruit button.
		case 2:
			m_infoUIJoinCombatButton.SetDimmed(true);
			m_infoUIJoinCombatButton.EnableTouch(false);
			m_infoUIJoinCombatButton.transform.localPosition	= defaultPos;
			m_infoUIDetachCombatTransform.localPosition			= InGameUIControl.UI_HIDE_POS;
			m_infoUIRecruitButton.transform.localPosition		= defaultPos;
			break;
			
		// Status 3 shows only recruit. showGradeUPButton is always false, so the enchant spot is
		// used, and all three action buttons are dimmed and untouchable.
		case 3:
			m_infoUIJoinCombatButton.transform.localPosition	= InGameUIControl.UI_HIDE_POS;
			m_infoUIDetachCombatTransform.localPosition			= InGameUIControl.UI_HIDE_POS;
			m_infoUIRecruitButton.transform.localPosition		= defaultPos;
			
			bool showGradeUPButton	= false;
			m_infoUIGradeUPButtonTransform.localPosition		= showGradeUPButton ?
				new Vector3(0, 0, 0) :
				InGameUIControl.UI_HIDE_POS;
			m_infoUIEnchantButtonTransform.localPosition		= showGradeUPButton ?
				InGameUIControl.UI_HIDE_POS :
				new Vector3(0, 0, 0);
			
			m_infoUIEnchantButton.SetDimmed(true);
			m_infoUIEnchantButton.EnableTouch(false);
			m_infoUIGradeUPButton.SetDimmed(true);
			m_infoUIGradeUPButton.EnableTouch(false);
			m_infoUISkillUPButton.SetDimmed(true);
			m_infoUISkillUPButton.EnableTouch(false);
			break;
		}
	}
	
	void ShowPartnerModel()
	{
		// Destroy is deferred by Unity, so the old model can stay visible until the frame ends
		// while the new one is already parented.
		if (null != m_partnerModelObject)
		{
			Destroy(m_partnerModelObject);
		}
		
		// The model is parented to EffectParent, and its local transform is reset so it sits
		// exactly on that anchor.
		m_partnerModelObject = MainManager.GenerateCharacter("PlayerModelToInfo", m_selectedPartnerInfo, true, false);
		m_partnerModelObject.transform.parent = m_partnerModelParentTransform;
		m_partnerModelObject.transform.localPosition = Vector3.zero;
		m_partnerModelObject.transform.localRotation = Quaternion.identity;
		m_partnerModelObject.transform.localScale = Vector3.one;
	}
	
	void SetSkillListData(ushort[] skillIDs)
	{
		// Returns with the previous skill widgets untouched when the partner has no skills.
		if(skillIDs == null || skillIDs.Length <= 0)
			return;
		
		m_joinedSkillIndex01			= 0;
		m_joinedSkillIndex02			= 0;
		
		string strLevel = GameDB.Instance.GetText(3002);
		m_skill01LevelLabel.text 		= string.Format(strLevel, "-");
		m_skill02LevelLabel.text 		= string.Format(strLevel, "-");
		
		bool showSkill01NotLearnMark	= true;
		bool showSkill02NotLearnMark	= true;
		m_skill01NotLearnMark.SetActive(true);
		m_skill02NotLearnMark.SetActive(true);
		
		// Each skill goes to a tab by its Type2. If two skills share a tab, the later one in the
		// array wins.
		foreach(ushort skillIndex in skillIDs)
		{
			GameDB.Skills	partnerSkillData;
			if(GameDB.Instance.GetData(skillIndex, out partnerSkillData))
			{
				if(partnerSkillData.Type2	== (byte)GameDB.SkillTabType.FIRST_SKILL)
				{
					m_joinedSkillIndex01					= skillIndex;
					m_skill01LevelLabel.text				= string.Format(strLevel, partnerSkillData.S_Level);
					showSkill01NotLearnMark					= m_selectedPartnerInfo.CheckNextSkillNotLearn(skillIndex);
				}
				else if(partnerSkillData.Type2	== (byte)GameDB.SkillTabType.SECOND_SKILL)
				{
					m_joinedSkillIndex02					= skillIndex;
					m_skill02LevelLabel.text				= string.Format(strLevel, partnerSkillData.S_Level);
					showSkill02NotLearnMark					= m_selectedPartnerInfo.CheckNextSkillNotLearn(skillIndex);
				}
			}
		}

		// activeInHierarchy is compared so SetActive only runs on a change. The marks were already
		// set active above.
		if(m_skill01NotLearnMark.activeInHierarchy != showSkill01NotLearnMark)
			m_skill01NotLearnMark.SetActive(showSkill01NotLearnMark);

		if(m_skill02NotLearnMark.activeInHierarchy != showSkill02NotLearnMark)
			m_skill02NotLearnMark.SetActive(showSkill02NotLearnMark);
		
		bool hasSkill01		= m_joinedSkillIndex01 != 0;
		bool hasSkill02		= m_joinedSkillIndex02 != 0;
		m_skill01TweenAlpha.ChangeToShow(hasSkill01);
		m_skill02TweenAlpha.ChangeToShow(hasSkill02);
		
		// Opens the first tab if it has a skill, otherwise the second. For example, with only a
		// second-tab skill this calls SetSelectSkillInfo(false).
		if(hasSkill01 || hasSkill02)
			SetSelectSkillInfo(hasSkill01);
	}
	
	/// <summary>
	/// Gets the required level text of a skill.
	/// </summary>
	public static string GetSkillRequireLevelString(ref GameDB.Skills skillInfo, Player partner, bool withText = true)
	{
		// Wraps the requirement in NGUI colour tags: red [ff0000] when the partner's level is
		// below Req_Level, white otherwise. For example, Req_Level 20 with level 15 gives red.
		// With withText false, only the empty tag pair is returned.
		if(partner == null)
			return string.Empty;
		
		string requireLevelString	= withText ?
			string.Concat(new string[] { "\n(", GameDB.Instance.GetText(3016), " ", skillInfo.Req_Level.ToString(), ")" }) :
			string.Empty;
		
		if(partner.level < skillInfo.Req_Level)
			requireLevelString		= "[ff0000]" + requireLevelString + "[-]";
		else
			requireLevelString		= "[ffffff]" + requireLevelString + "[-]";
		
		return requireLevelString;
	}
	
	void SetSelectSkillInfo(bool isActive)
	{
		// The flag and index are stored even when the tab has no skill, so TouchSkillUPButton then
		// works on ID 0.
		m_isFirstSkillSelected		= isActive;
		
		ushort skillIndex			= isActive ? m_joinedSkillIndex01 : m_joinedSkillIndex02;
		m_selectedSkillIndex		= skillIndex;
		if(skillIndex == 0)
			return;
		
		// Moves each tab's highlight to its position or to UI_HIDE_POS, following the chosen tab.
		m_skill01PositionTransform.localPosition	= isActive ? Vector3.zero : InGameUIControl.UI_HIDE_POS;
		m_skill02PositionTransform.localPosition	= isActive ? InGameUIControl.UI_HIDE_POS : Vector3.zero;
		
		string nowSkillInfo			= string.Empty;
		string upgradeSkillInfo		= string.Empty;
		GameDB.Skills skillInfo;
		string nowFormat			= GameDB.Instance.GetText(02010121);
		string upgradeFormat		= GameDB.Instance.GetText(02010124);
		string coolTimeFormat		= string.Concat("[ffcc00]", GameDB.Instance.GetText(02010122), "[-]");
		
		if(GameDB.Instance.GetData(skillIndex, out skillInfo))
		{
			m_skillNameLabel.text	= GameDB.Instance.GetText(skillInfo.NameID);
			m_skillTypeLabel.text	= isActive ? GameDB.Instance.GetText(2001) : GameDB.Instance.GetText(2002);
			
			// The current text shows S_Level against the level cap from NextSkillLevel. Cooldown
			// text is added only for first-tab skills, followed by the level requirement and the
			// description.
			int maxSkillLevel		= skillInfo.NextSkillLevel(m_selectedPartnerInfo);
			nowSkillInfo			= string.Format(nowFormat, skillInfo.S_Level, maxSkillLevel);
			if(skillInfo.Type2 == (byte)GameDB.SkillTabType.FIRST_SKILL)
				nowSkillInfo		= string.Concat(nowSkillInfo, "\n", string.Format(coolTimeFormat, skillInfo.CoolTime));
			
			nowSkillInfo			+= GetSkillRequireLevelString(ref skillInfo, m_selectedPartnerInfo, true);
			nowSkillInfo			= string.Concat(nowSkillInfo, "\n", skillInfo.GetDescription());
			
			// Upgrade text appears only when the cap is above the current level and the NextID
			// skill exists. Otherwise it stays empty and its title is hidden below.
			if(maxSkillLevel > skillInfo.S_Level)
			{
				GameDB.Skills nextSkillInfo;
				if(GameDB.Instance.GetData(skillInfo.NextID, out nextSkillInfo))
				{
					upgradeSkillInfo	= string.Format(upgradeFormat, nextSkillInfo.S_Level, maxSkillLevel);
					if(skillInfo.Type2 == (byte)GameDB.SkillTabType.FIRST_SKILL)
						upgradeSkillInfo	= string.Concat(upgradeSkillInfo, "\n", string.Format(coolTimeFormat, nextSkillInfo.CoolTime));
					
					upgradeSkillInfo	+= GetSkillRequireLevelString(ref nextSkillInfo, m_selectedPartnerInfo, true);
					upgradeSkillInfo	= string.Concat(upgradeSkillInfo, "\n", nextSkillInfo.GetDescription());
				}
			}
			
			int needPEBForSkillUp;
			int needGEMForSkillUp;
			bool canSkillUp;
			// Skill-up is offered when the next level is learnable, or when it is not but a gem
			// price above 0 exists.
			if(!skillInfo.NextLearnable(m_selectedPartnerInfo, out needPEBForSkillUp, out needGEMForSkillUp))
				canSkillUp			= needGEMForSkillUp > 0;
			else
				canSkillUp			= true;
			
			m_infoUISkillUPButton.SetDimmed(canSkillUp ? false : true);
			m_infoUISkillUPButton.EnableTouch(canSkillUp);
		}
		
		UIDraggableCamera draggableCameraScript 	= m_skillListTransform.GetComponent<UIDraggableCamera>();
		SpringPosition	springPositionScript 		= m_skillListTransform.GetComponent<SpringPosition>();
		// The drag and spring scripts are disabled while the list position is reset, so they do
		// not pull it back mid-change.
		if(null != draggableCameraScript)
			draggableCameraScript.enabled				= false;
		
		if(null != springPositionScript)
			springPositionScript.enabled				= false;
		
		m_skillInfoNowLabel.text					= nowSkillInfo;
		m_skillInfoUpgradeLabel.text				= upgradeSkillInfo;
		// Places the upgrade text 10 units below the printed current text. For example, a 150-high
		// current text puts it at y -160.
		m_skillInfoUpgradeLabel.transform.localPosition	= new Vector3(0.0f, -(m_skillInfoNowLabel.printedSize.y + 10.0f), 0.0f);
		m_skillInfoUpgradeTitleTransform.localScale	= string.IsNullOrEmpty(upgradeSkillInfo) ? Vector3.zero : Vector3.one;
		
		m_skillListTransform.localPosition = m_skillListDefaultPosition;
		if(null != draggableCameraScript)
			draggableCameraScript.enabled	= true;
		
		if(null != springPositionScript)
			springPositionScript.enabled	= true;
	}
	
	void SetLevelInfoData(int currentValue, int maxValue, bool isMax)
	{
		// At max the label shows the grade-up flag and the gauge is full.
		m_infoUIExperienceLabel.text = isMax ? CONSTANTS.FLAG_STRING_NEED_GRADE_UP : string.Format("{0}/{1}", currentValue, maxValue);
		
		// The ratio is clamped to 0–1, for example 30/120 gives 0.25 and "25%". Division by zero
		// gives 0 for 0/0 (NaN) and 1 for positive/0. CeilToInt makes any tiny progress show as at
		// least 1%.
		float remainPercentage = isMax ? 1.0f : Mathf.Min(1.0f, Mathf.Max(0.0f, (float)currentValue / (float)maxValue));
		if(float.IsNaN(remainPercentage))
			remainPercentage = 0.0f;
		
		m_infoUIExperienceGaugeLabel.text = string.Format("{0}%", Mathf.CeilToInt(remainPercentage * 100));
		
		m_infoUIExperienceGaugeFilledSprite.fillAmount = remainPercentage;
	}
	
	/// <summary>
	/// Touchs the info button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchInfoButton(GameObject sender)
	{
		if(m_selectedPartnerInfo == null)
			return;
		
		// Cancels any pending hide so each tap restarts the 3-second display.
		CancelInvoke(DESCRIPTION_HIDE_FOR_INVOKE);

		m_infoUIClassInfoButtonTweenAlpha.ChangeTo(true, true, m_cbhDescriptionShown, false);
	}
	
	public void DescriptionShown(object data)
	{
		// Schedules the auto-hide 3 seconds after the description finishes appearing.
		// EndMovingRootUIBGForShow also calls this directly.
		Invoke(DESCRIPTION_HIDE_FOR_INVOKE, 3.0f);
	}
	
	public void DescriptionHideForInvoke()
	{
		m_infoUIClassInfoButtonTweenAlpha.ChangeTo(false, true, null, false);
	}

	/// <summary>
	/// Touchs the dictionary button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchDictionaryButton(GameObject sender)
	{
		// Opens the shared list popup with every partner ID in the dictionary data.
		MainManager.Instance.GetCommonGUIControl().ShowItemOrPartnerListUI
			(
				GameDB.Instance.GetOtherData().partnerDictionaryIDs, 
				false, true,
				GameDB.Instance.GetText(64005),
				false, 
				false
			);
	}
	
	/// <summary>
	/// Touchs the recruit button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchRecruitButton(GameObject sender)
	{
		MainManager.Instance.GetCommonGUIControl().CreatePartnerRecruitPopup(false, 0);
	}
	
	/// <summary>
	/// Touchs the skill button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchSkillButton(GameObject sender)
	{
		// Only a sender named exactly Skill01Button selects the first tab. Any other sender
		// selects the second.
		SetSelectSkillInfo(sender.name == "Skill01Button");
	}
	
	/// <summary>
	/// Touchs the dispatch button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchDispatchButton(GameObject sender)
	{
		// ShowDispatchPopup returns at once when nothing is selected.
		ShowDispatchPopup(m_selectedPartnerInfo, null);
	}

	public void TouchJoinCombatButton(GameObject sender)
	{
		// Join and detach both pass slot 0. JoinCombatPartnerBody chooses join for a free partner
		// and detach for any other status.
		JoinCombatPartner(m_selectedPartnerInfo, null, 0);
	}
	
	public void TouchDetachCombat(GameObject sender)
	{
		JoinCombatPartner(m_selectedPartnerInfo, null, 0);
	}

	/// <summary>
	/// Touchs the charging AP button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchChargeAPButton(GameObject sender)
	{
		// Buys a refresh of the partner's timer for Refresh_Cash. Nothing is sent when CanBuy
		// refuses.
		if(m_selectedPartnerInfo == null)
			return;
		
		GameDB.PC_Status	pcStatus;
		if(GameDB.Instance.GetData(m_selectedPartnerInfo.byClass, out pcStatus, true))
		{
			if (Network.Instance.CanBuy(Currency.CASH, pcStatus.Refresh_Cash, true))
			{
				CallbackHandler	networkCallbackHandler	= new CallbackHandler(this.gameObject, "ChargingAPCompletedResult", true);
				Network.Instance.SendPartnerChargeAP(m_selectedPartnerInfo.uuiddb, networkCallbackHandler);
			}	
		}
	}
	
	void ChargingAPCompletedResult(object data)
	{
		// Only a reply of 1 resets the local status and reloads. Any other reply leaves the screen
		// as it was.
		int isOK		= (int)data;
		if(isOK == 1) // OK
		{
			ResetRemainTimeData();
			ReloadDataAndShowPartnerUI();
		}
	}
	
	/// <summary>
	/// Touchs the grade up button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchGradeUPButton(GameObject sender)
	{
		// CanTransEvolve is checked again, so a stale button tap cannot open the popup.
		GameDB.PC_Status	pcStatus;
		if(GameDB.Instance.GetData(m_selectedPartnerInfo.byClass, out pcStatus, true))
		{
			if(!pcStatus.CanTransEvolve(m_selectedPartnerInfo))
				return;

			MainManager.Instance.GetCommonGUIControl().ShowChargingPopup(
				GameDB.Instance.GetText(64008),
				GameDB.Instance.GetText(64009),
				pcStatus.NeedPEB,
				pcStatus.NeedGEM,
				this.gameObject,
				"GradeUPConfirm",
				GameDB.Instance.GetText(64010),
				GameDB.Instance.GetText(64011),
				UIWidget.Pivot.Top,
				null,
				false
			);
		}
	}
	
	/// <summary>
	/// Gradeups the confirm.
	/// </summary>
	/// <param name="data">Data.</param>
	public void GradeUPConfirm(object data)
	{
		// The popup returns a boxed Currency. Unboxing through int is valid because int is the
		// enum's underlying type. CASH is checked against NeedGEM and PEB against NeedPEB, and the
		// request sends 0 for PEB and 1 for CASH.
		if (data.GetType() == typeof(Currency))
		{
			Currency	enumCurrency	= (Currency)((int)data);
			if (enumCurrency == Currency.CASH || enumCurrency == Currency.PEB)
			{
				GameDB.PC_Status	pcStatus;
				if(GameDB.Instance.GetData(m_selectedPartnerInfo.byClass, out pcStatus, true))
				{
					if((enumCurrency == Currency.CASH && Network.Instance.CanBuy(enumCurrency, pcStatus.NeedGEM, true)) || (enumCurrency == Currency.PEB && Network.Instance.CanBuy(enumCurrency, pcStatus.NeedPEB, true)))
					{
						Network.Instance.SendPartnerGradeUpgrade(m_selectedPartnerInfo.uuiddb, (byte)(enumCurrency == Currency.PEB ? 0 : 1), new CallbackHandler(gameObject, "NetworkGradeUPResult", true));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Networks the grade up result.
	/// </summary>
	/// <param name="result">Result.</param>
	public void NetworkGradeUPResult(object result)
	{
		// A positive reply is the new class number and opens the class conversion popup. 0 or less
		// does nothing.
		int newPartnerClass	= (int)result;
		
		if(newPartnerClass > 0)
		{
			MainManager.Instance.GetCommonGUIControl().ShowGainPartnerPopup(newPartnerClass, true, null, true, true, PartnerPopupPannel.PANNEL_LABEL_CLASS_CONVERSION, PartnerPopupPannel.PANNEL_COMMENT_CLASS_CONVERSION, null, false);
		}
	}
	
	/// <summary>
	/// Touchs the enchant button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchEnchantButton(GameObject sender)
	{
		// The enchant flow runs through the skill-sender UI with no close callback.
		ShowEnchantPartnerPopup(m_selectedPartnerInfo, null);
	}
	
	/// <summary>
	/// Enchants the partner.
	/// </summary>
	/// <param name="selectedEnchantFood">Selected enchant food.</param>
	/// <param name="currencyType">Currency type.</param>
	public void EnchantPartner(Player selectedEnchantFood, byte currencyType)
	{
		// currencyType 0 means PEB and any other value means CASH, matching the byte sent to the
		// server. The caller must pass a non-null enchant food, because its uuiddb is read.
		if (false == m_makeEnchantBusy)
		{
			if (m_selectedPartnerInfo != null)
			{
				GameDB.PC_Status	pcStatus;
				if(GameDB.Instance.GetData(m_selectedPartnerInfo.byClass, out pcStatus, true))
				{
					Currency	enumCurrency	= (Currency)(currencyType == 0 ? Currency.PEB : Currency.CASH);
							
					int	needPEBForEnchant	= 0;
					int	needGEMForEnchant	= 0;
				
					bool isEnchantableGrade	= GameDB.Partner_Enchant.GetCost(ref pcStatus, out needPEBForEnchant, out needGEMForEnchant);
					if (Network.Instance.CanBuy(enumCurrency, (enumCurrency == Currency.PEB ? needPEBForEnchant : needGEMForEnchant), true))
					{
						// Setting the busy flag and saving the level and experience must happen
						// before the send, so ExpGaugeUP can animate from the old values.
						m_makeEnchantBusy						= true;
						
						// Keep the values before enchant.
						m_beforeExp								= m_selectedPartnerInfo.exp;
						m_beforeLevel							= m_selectedPartnerInfo.level;
						
						Network.Instance.SendPartnerEnchant(m_selectedPartnerInfo.uuiddb, selectedEnchantFood.uuiddb, currencyType, new CallbackHandler(this.gameObject, "NetworkEnchantPartnerCallback", true));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Networks the enchant partner callback.
	/// </summary>
	/// <param name="result">Result.</param>
	public void NetworkEnchantPartnerCallback(object result)
	{
		// Success restarts the gauge animation, which clears the busy flag at its end. Failure
		// clears the flag at once.
		int	networkResult	= (int)result;
		if(networkResult == 1)
		{
			StopCoroutine("ExpGaugeUP");
			StartCoroutine("ExpGaugeUP");
		}
		else
		{
			m_makeEnchantBusy	= false;
		}
	}
	
	/// <summary>
	/// Fills the experience gauge up to the new level and experience.
	/// </summary>
	IEnumerator ExpGaugeUP()
	{
		// Finds the selected partner's updated object by uuiddb in the local player's array, so
		// the new level and experience are read.
		Player myInfo = Network.Instance.GetMyInfo();
		foreach(Player tmpPartnerInfo in myInfo.partners)
		{
			if(tmpPartnerInfo.uuiddb == m_selectedPartnerInfo.uuiddb)
			{
				m_selectedPartnerInfo	= tmpPartnerInfo;
				break;
			}
		}
		
		float beforeExpRate					= InGameUIControl.GetPlayerLevelUpPercent(true, m_beforeLevel, m_beforeExp);
		float afterExpRate					= InGameUIControl.GetPlayerLevelUpPercent(true, m_selectedPartnerInfo.level, m_selectedPartnerInfo.exp);
		// Each step covers one twentieth of the total progress. For example, going from level 5 at
		// 0.4 to level 6 at 0.2 gives (1 + 0.2 - 0.4) / 20 = 0.04 per step.
		float intervalExp					= (m_selectedPartnerInfo.level - m_beforeLevel + afterExpRate - beforeExpRate) / 20.0f;
		float nowPer						= beforeExpRate;
		
		m_infoUIExperienceGaugeFilledSprite.fillAmount = nowPer;
		
		bool isFirstStep					= true;
		int beforeLevel						= m_beforeLevel;
		
		while(beforeLevel <= m_selectedPartnerInfo.level)
		{
			// Levels passed through fill to 1.0, and the final level fills to its new ratio. In
			// the example, level 5 climbs from 0.4 to 1.0 in 15 steps and level 6 from 0 to 0.2 in
			// 5.
			float maxPer 					= beforeLevel < m_selectedPartnerInfo.level ? 1.0f : afterExpRate;
			
			m_infoUILevelLabel.text			= string.Format(GameDB.Instance.GetText(3016), beforeLevel);
			
			while(nowPer < maxPer)
			{
				// The first pass shows the start value for 0.5 s without advancing. Later passes
				// advance one step every 0.03 s.
				if(!isFirstStep)
					nowPer					= Mathf.Min(maxPer, nowPer + intervalExp);
				
				m_infoUIExperienceGaugeFilledSprite.fillAmount = nowPer;
				m_infoUIExperienceGaugeLabel.text	= string.Format("{0}%", Mathf.FloorToInt(nowPer * 100));
				
				yield return new WaitForSeconds(isFirstStep ? 0.5f : 0.03f);
				
				isFirstStep					= false;
				
				// Mathf.Min clamps to maxPer, so the equality is reached exactly when an
				// intermediate level fills. That triggers the level-up sound and effect once per
				// level gained.
				if(beforeLevel < m_selectedPartnerInfo.level && nowPer == maxPer)
				{
					AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_EXP_LEVEL_UP, 1.0f, 1.0f);
					
					GameObject effectLvUpObjAsset	= AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.EFFECT_INGAME_RESULT_PARTNER_LV_UP, typeof(GameObject), true, null) as GameObject;
					if (effectLvUpObjAsset != null)
					{
						Transform modelLookAtTarget = m_classChangeModelTargetPosition;

						Vector3 targetViewportPoint = m_closeUpCamera.WorldToViewportPoint(modelLookAtTarget.position);
						// The effect is placed at depth 15 in front of the orthographic camera, at
						// the model anchor's viewport position.
						targetViewportPoint.z		= 15.0f;
						GameObject newBoxEffect		= Instantiate(effectLvUpObjAsset) as GameObject;
						newBoxEffect.transform.position = m_orthographicCamera.ViewportToWorldPoint(targetViewportPoint);
						
						newBoxEffect.AddComponent<BoxEffect>().durationTime = 1.0f;
					}
				}
			}
			
			// Each new level's gauge starts from empty.
			nowPer 							= 0.0f;
			beforeLevel++;
		}
		
		// The busy flag is cleared before the reload, because ReloadDataAndShowPartnerUI returns
		// while it is set.
		m_makeEnchantBusy		= false;
		ReloadDataAndShowPartnerUI();
	}
	
	/// <summary>
	/// Touchs the skill UP button.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void TouchSkillUPButton(GameObject sender)
	{
		GameDB.Skills	skillInfo;
		if(GameDB.Instance.GetData(m_selectedSkillIndex, out skillInfo))
		{
			int needPEBForSkillUp		= 0;
			int needGEMForSkillUp		= 0;
			
			bool isPartnerSkillUp		= skillInfo.NextLearnable(m_selectedPartnerInfo, out needPEBForSkillUp, out needGEMForSkillUp);
			
			// Returns when neither a normal upgrade nor a gem purchase is possible. When only the
			// gem route exists, the PEB price is shown as 0.
			if(!isPartnerSkillUp && needGEMForSkillUp <= 0)
				return; 
			
			needPEBForSkillUp			= isPartnerSkillUp ? needPEBForSkillUp : 0;
			
			MainManager.Instance.GetCommonGUIControl().ShowChargingPopup(
				GameDB.Instance.GetText(2006),
				GameDB.Instance.GetText(2007),
				needPEBForSkillUp,
				needGEMForSkillUp,
				this.gameObject,
				"SkillUPConfirm",
				GameDB.Instance.GetText(64010),
				GameDB.Instance.GetText(64011),
				UIWidget.Pivot.Top,
				null,
				false
			);
		}
	}
	
	/// <summary>
	/// Skills the UP confirm.
	/// </summary>
	/// <param name="data">Data.</param>
	public void SkillUPConfirm(object data)
	{		
		if (data.GetType() == typeof(Currency))
		{
			Currency	enumCurrency	= (Currency)((int)data);
			if(enumCurrency == Currency.CASH || enumCurrency == Currency.PEB)
			{
				GameDB.Skills	skillInfo;
				if(GameDB.Instance.GetData(m_selectedSkillIndex, out skillInfo))
				{
					int needPEBForSkillUp		= 0;
					int	needGEMForSkillUp		= 0;
					
					// Prices are recomputed when the popup is confirmed rather than taken from the
					// popup. The tab byte sent is 0 for a first-tab skill and 1 otherwise.
					bool isPartnerSkillUp		= skillInfo.NextLearnable(m_selectedPartnerInfo, out needPEBForSkillUp, out needGEMForSkillUp);
					
					if ((enumCurrency == Currency.CASH && Network.Instance.CanBuy(enumCurrency, needGEMForSkillUp, true)) || 
					    (enumCurrency == Currency.PEB && Network.Instance.CanBuy(enumCurrency, needPEBForSkillUp, true)))
					{
						Network.Instance.SendPartnerSkillUpgrade(m_selectedPartnerInfo.uuiddb, m_selectedSkillIndex, (byte)(enumCurrency == Currency.PEB ? 0 : 1), (byte)(skillInfo.Type2 == (byte)GameDB.SkillTabType.FIRST_SKILL ? 0 : 1), new CallbackHandler(this.gameObject, "NetworkSkillUPResult", true));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Networks the skill UP result.
	/// </summary>
	/// <param name="data">Data.</param>
	void NetworkSkillUPResult(object data)
	{
		// A reply of 1 only plays a sound; the screen is not reloaded here.
		int	isOK	= (int)data;
		if(isOK == 1) // OK
		{
			AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_GOLD, 1.0f, 1.0f);
		}
	}

	public void TouchCloseSkillUP(GameObject sender)
	{
	}
	
	public void CloseSkillSenderList()
	{
		// Runs the close callback before hiding the sender UI.
		if(null != m_cbhEnchantPopupCloseCallback)
			m_cbhEnchantPopupCloseCallback.Callback(null);
			
		m_skillUpPartnerListUIControl.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Sets the close callback handler.
	/// </summary>
	/// <param name="closeCallback">Close callback.</param>
	public void SetCloseCallbackHandler(CallbackHandler closeCallback)
	{
		m_cbhCloseUICloseCallback		= closeCallback;
	}

	public void ResetAllUI()
	{
		m_partnerIconManager.ClearList();
	}
	
	/// <summary>
	/// Shows the enchant partner popup.
	/// </summary>
	/// <param name="selectedPartner">Selected partner.</param>
	/// <param name="closeCallback">Close callback.</param>
	public void ShowEnchantPartnerPopup(Player selectedPartner, CallbackHandler closeCallback)
	{
		// Stores the close callback, activates the sender UI and hands it the partner. A null
		// partner is only logged.
		if(null == selectedPartner)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("No partner for show partner skill popup.");
			return;
		}
		
		m_cbhEnchantPopupCloseCallback	= closeCallback;
		m_skillUpPartnerListUIControl.gameObject.SetActive(true);
		m_skillUpPartnerListUIControl.SetSkillReceiver(selectedPartner);
	}
	
	/// <summary>
	/// Joins or detaches the partner.
	/// </summary>
	/// <param name="partner">Partner.</param>
	/// <param name="callback">Callback.</param>
	/// <param name="battleSlot">Battle slot.</param>
	public void JoinCombatPartner(Player partner, CallbackHandler callback, byte battleSlot = 0)
	{
		// Does nothing when the body refuses, for example a non-free partner given an explicit
		// slot.
		if(!JoinCombatPartnerBody(partner, battleSlot, true))
			return;
		
		ResetAllUI();
		
		m_cbhJoinOrDetachCallback			= callback;
		LobbyUIControl lobbyUIControl	= AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		// Unity's bool conversion is false for a missing or destroyed LobbyUIControl.
		if((bool)lobbyUIControl)
		{
			lobbyUIControl.SetPartnerOnHomeFilld();
		}
		
		ReloadDataAndShowPartnerUI();
		
		if(null != m_cbhJoinOrDetachCallback)
			m_cbhJoinOrDetachCallback.Callback(null);
		
		// JoinCombatPartnerBody only rewrites free and battle-join statuses, so this matches a
		// partner that already had SKILL_TRANS. The message uses the second-tab skill of the
		// selection chosen by the reload above.
		if (partner.status == CONSTANTS.PARTNER_STATUS_SKILL_TRANS)
		{
			GameDB.Skills skillInfo;
			if (GameDB.Instance.GetData(m_joinedSkillIndex02, out skillInfo))
			{
				MainManager.Instance.GetCommonGUIControl().ShowMessageBox(skillInfo.GetDescription(), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
			}
		}
	}
	
	/// <summary>
	/// Shows the dispatch popup.
	/// </summary>
	/// <param name="selectedPartner">Selected partner.</param>
	/// <param name="closeCallback">Close callback.</param>
	public void ShowDispatchPopup(Player selectedPartner, CallbackHandler closeCallback)
	{
		if(null == selectedPartner)
			return;
		
		// Saves the selected partner's scroll index. After the dispatch, the next reload uses it
		// to select a neighbouring partner.
		m_dispatchedPartnerIconIndex	= m_partnerIconManager.GetPartnerIndex(m_selectedPartnerInfo);
		
		GameObject dispatchPopup		= Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_POPUP_DISPATCH, typeof(GameObject), true, null), Vector3.zero, Quaternion.identity) as GameObject;
		
		GameDB.PC_Status pcStatus;
		bool isUsePCStatus				= GameDB.Instance.GetData(selectedPartner.byClass, out pcStatus, true);
		// Uses the same grade-to-icon clamp as SetSelectedPartnerData.
		int gradeIconIndex				= Mathf.Min(Mathf.Max(pcStatus.Grade - 1, 0), CONSTANTS.PARTNER_GRADE_ICON.Length - 1);
		dispatchPopup.transform.FindChild("GradeIconSprite").GetComponent<UISprite>().spriteName	= CONSTANTS.PARTNER_GRADE_ICON[gradeIconIndex];
		
		string partnerName				= selectedPartner.playername;
		// When a partner has no name of its own, the class name text is used.
		if(string.IsNullOrEmpty(partnerName))
			partnerName					= GameDB.Instance.GetText(pcStatus.NameID);
		
		dispatchPopup.transform.FindChild("NameLabel").GetComponent<UILabel>().text		= partnerName;
		dispatchPopup.transform.FindChild("LevelLabel").GetComponent<UILabel>().text	= GetPartnerLevelNum(selectedPartner).ToString();
		dispatchPopup.transform.FindChild("DescLabel01").GetComponent<UILabel>().text	= GameDB.Instance.GetText(83031);
		dispatchPopup.transform.FindChild("DescLabel02").GetComponent<UILabel>().text	= GameDB.Instance.GetText(83032);
		dispatchPopup.transform.FindChild("DescLabel03").GetComponent<UILabel>().text	= GameDB.Instance.GetText(83033);
		
		Transform modelParent			= dispatchPopup.transform.FindChild("ModelParent");
		GameObject partnerModel			= MainManager.GenerateCharacter("PlayerModelToInfo", selectedPartner, true, false);
		partnerModel.transform.parent			= modelParent;
		partnerModel.transform.localPosition	= Vector3.zero;
		partnerModel.transform.localRotation	= Quaternion.identity;
		// The popup model is scaled to 0.8 of the panel model.
		partnerModel.transform.localScale		= Vector3.one * 0.8f;
		
		MainManager.Instance.GetCommonGUIControl().ShowMessagePopup(
			GameDB.Instance.GetText(83030),
			0, dispatchPopup.transform, this.gameObject,
			"DispatchPopupCallback", 
			true, 
			string.Empty,
			Currency.TIME);
	}

	public void DispatchPopupCallback(bool result)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("DispatchPopupCallback result : " + result.ToString());
		// Only a confirmed popup sends the explore request. Clearing the selection afterwards lets
		// the next reload choose again.
		if(result)
		{
			ResetAllUI();
			
			CallbackHandler networkCallbackHandler	= new CallbackHandler(this.gameObject, "NetworkPartnerExploreResult", true);
			Network.Instance.SendPartnerExplore(m_selectedPartnerInfo.uuiddb, networkCallbackHandler);
			
			GameDB.PC_Status pcStatus;
			if(GameDB.Instance.GetData(m_selectedPartnerInfo.byClass, out pcStatus, true))
			{
				UpsightControl.TrackPartnerDispatch(pcStatus.Class, pcStatus.Grade);
			}
			
			m_selectedPartnerInfo	= null;
		}
	}
	
	/// <summary>
	/// Networks the partner explore result.
	/// </summary>
	/// <param name="data">Data.</param>
	void NetworkPartnerExploreResult(object data)
	{
		// Only logs the reply. The screen is not reloaded here.
		int isResultOK		=  (int)data;
		AbstractSingleton<Logger>.Instance.DE_LOG("isResultOK : " + isResultOK);
	}

	public bool ShowFingerGuidePartnerIcon(int partnerDbID)
	{
		// Returns false when no scroll icon with that uuiddb exists in the list.
		PartnerUIScrollIcon partnerIcon = m_partnerIconManager.GetPartnerUIScrollIcon(partnerDbID); Transform partnerIconTransform = null != partnerIcon ? partnerIcon.transform : null;
		if(null != partnerIconTransform)
		{
			MainManager.Instance.GetCommonGUIControl().ShowGuidePoint(true, partnerIconTransform, true);
			return true;
		}
		return false;
	}
	
	public bool ShowFingerGuideJoinCombat()
	{
		// True whenever Awake found the button, whether or not it is currently placed on screen.
		if(null != m_infoUIJoinCombatButton)
		{
			MainManager.Instance.GetCommonGUIControl().ShowGuidePoint(true, m_infoUIJoinCombatButton.transform, true);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the class ID of the selected partner.
	/// </summary>
	/// <returns>The selected partner class ID.</returns>
	public int GetSelectedPartnerClassID()
	{
		// Returns 0 when nothing is selected or the class lookup fails.
		if(null != m_selectedPartnerInfo)
		{
			GameDB.PC_Status pcStatus;
			if(GameDB.Instance.GetData(m_selectedPartnerInfo.byClass, out pcStatus, true))
			{
				return (int)pcStatus.Class;
			}
		}
		return 0;
	}
	
	public void TouchRootUICloseButton(GameObject sender)
	{
		TouchCloseRootBackgroundPosition(true);
	}
	
	public void RootUIShown()
	{
		// Activates the own-partner buttons only for the local player's screen, then slides the
		// root in.
		bool isMyPartnerUI	= IsMyPartnerUI();
		if(isMyPartnerUI)
		{
			transform.FindChild("MyPartnerButtons").gameObject.SetActive(true);
			m_infoUIRecruitButton.gameObject.SetActive(true);
			m_infoUIDetachCombatTransform.gameObject.SetActive(true);
			m_infoUIJoinCombatButton.gameObject.SetActive(true);
			m_infoUIEnchantButton.gameObject.SetActive(true);
			m_infoUIGradeUPButton.gameObject.SetActive(true);
			m_infoUISkillUPButton.gameObject.SetActive(true);
		}
		
		TouchCloseRootBackgroundPosition(false);
	}
	
	public bool IsMyPartnerUI()
	{
		// Compares by ==, while ReloadDataAndShowPartnerUI compares uuid values.
		return m_ownerPlayerInfo != null && m_ownerPlayerInfo == Network.Instance.GetMyInfo();
	}

	public void TouchCloseRootBackgroundPosition(bool isHide)
	{
		if(m_isMovingRootUI)
			return;

		m_isMovingRootUI					= true;
		
		float uiRootShowY					= 0.0f;
		float uiRootHideY					= 400.0f;
		
		// y 400 hides the screen and y 0 shows it. The position is set directly on the tween's
		// transform.
		Vector3 rootBackgroundPos			= new Vector3(0.0f, isHide ? uiRootHideY : uiRootShowY, 0.0f);
		
		m_rootUIBackgroundTweenPosition.enabled				= true;
		m_rootUIBackgroundTweenPosition.transform.localPosition	= rootBackgroundPos;
		
		// SendMessage calls the end handler synchronously, so the moving flag is cleared before
		// this method returns.
		gameObject.SendMessage(isHide ? "EndMovingRootUIBGForHide" : "EndMovingRootUIBGForShow");
	}
	
	public void EndMovingRootUIBGForShow()
	{
		m_isMovingRootUI		= false;

		// Invoke waits in scaled time and would not fire while timeScale is 0, so the data is set
		// immediately in that case.
		if(Time.timeScale > 0.0f)
			Invoke(SET_PARTNER_DATA_FOR_INVOKE, 0.3f);
		else
			SetPartnerDataForInvoke(); 
		
		DescriptionShown(true);
	}
	
	public void EndMovingRootUIBGForHide()
	{
		m_isMovingRootUI					= false;
		
		// Save last partners.
		Player myPlayer						= Network.Instance.GetMyInfo();
		// Marks all partners as no longer new and saves a copy of the array as oldPartners before
		// the screen closes.
		if(myPlayer != null && myPlayer.partners != null)
		{
			myPlayer.oldPartners			= null;
			myPlayer.oldPartners			= new Player[myPlayer.partners.Length];
			foreach(Player partnerInfo in myPlayer.partners)
			{
				partnerInfo.isNewPartner	= false;
			}
			System.Array.Copy(myPlayer.partners, myPlayer.oldPartners, myPlayer.partners.Length);
		}

		LobbyUIControl lobbyUIControl		= AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if(lobbyUIControl)
		{
			// Tells an active lobby to close the partner UI.
			if(lobbyUIControl.gameObject.activeInHierarchy)
				lobbyUIControl.TouchCloseRenewalPartnerUI(false);
		}

		if(m_cbhCloseUICloseCallback != null)
			m_cbhCloseUICloseCallback.Callback(true);
		
		m_cbhCloseUICloseCallback			= null;
		gameObject.SetActive(false);
	}
	
	private void SetPartnerDataForInvoke()
	{
		m_partnerIconManager.gameObject.SetActive(true);
		// Reloads only when Network.loginResult is 1, after clearing the gainNewPartner flag.
		if(Network.Instance.loginResult == 1)
		{
			Network.Instance.GetMyInfo().gainNewPartner	= false;
			ReloadDataAndShowPartnerUI();
		}
	}
	
	/// <summary>
	/// Gets the remain time format string.
	/// </summary>
	/// <returns>The remain time format string.</returns>
	/// <param name="remainTime">Remain time in seconds.</param>
	/// <param name="timeFormat">Time format.</param>
	public static string GetRemainTimeFormatString(long remainTime, string	timeFormat = "")
	{
		string	remainTimeString 		= string.Empty;
	
		// Splits seconds into hours, minutes and seconds. For example, 3725 gives 1, 2, 5 and
		// "01:02:05", while 125 gives "02:05" because the short format skips argument 0. A custom
		// format gets hours, minutes and seconds as arguments 0, 1 and 2.
		int	remainTimeGap				= Mathf.FloorToInt((float)(remainTime	/ 3600));
		int	remainTimeGap_Min			= Mathf.FloorToInt((float)((remainTime	- remainTimeGap * 3600) / 60));
		int	remainTimeGap_Sec			= Mathf.FloorToInt((float)(remainTime	- remainTimeGap * 3600 - remainTimeGap_Min * 60));
		
		if(string.IsNullOrEmpty(timeFormat))
		{
			if(remainTimeGap > 0)
			{
				remainTimeString			= string.Format("{0:D2}:{1:D2}:{2:D2}", remainTimeGap, remainTimeGap_Min, remainTimeGap_Sec);
			}
			else
			{
				remainTimeString			= string.Format("{1:D2}:{2:D2}", remainTimeGap, remainTimeGap_Min, remainTimeGap_Sec);
			}
		}
		else
		{
			remainTimeString			= string.Format(timeFormat, remainTimeGap, remainTimeGap_Min, remainTimeGap_Sec);
		}
		return remainTimeString;
	}
	
	/// <summary>
	/// Gets the text of a skill transfer result.
	/// </summary>
	/// <returns>The skill transfer result text.</returns>
	/// <param name="transResult">Skill transfer result.</param>
	public static string GetSkillTransResultString(SkillTransResult transResult)
	{
		string transferResult = string.Empty;
		
		// Enum values without a case give an empty string.
		switch(transResult)
		{
		case SkillTransResult.NO_CHANGE:			transferResult	= "No change";			break;
		case SkillTransResult.CAN_LEVEL_UP:			transferResult	= "Level up";			break;
		case SkillTransResult.LEARN_NEW:			transferResult	= "Learn new";			break;
		case SkillTransResult.DELETE_OLD_LEARN_NEW:	transferResult	= "Replace";			break;
		}
		return	transferResult;
	}
	
	/// <summary>
	/// Joins or detaches the partner and sends the team to the server.
	/// </summary>
	/// <returns><c>true</c>, if the partner was joined or detached, <c>false</c> otherwise.</returns>
	/// <param name="partner">Partner.</param>
	/// <param name="battleSlot">Battle slot.</param>
	/// <param name="syncServer">Send the team to the server.</param>
	public static bool JoinCombatPartnerBody(Player partner,  byte battleSlot, bool syncServer = true)
	{
		// A non-free partner with an explicit slot is refused. A free partner joins; with slot 0,
		// a non-free partner is detached.
		if(partner == null)
			return false;
		
		// Status check.
		if(partner.status != CONSTANTS.PARTNER_STATUS_FREE && battleSlot != 0)
			return false;
		
		Player myPlayer					= Network.Instance.GetMyInfo();
		// No slot given, find one.
		if(partner.status == CONSTANTS.PARTNER_STATUS_FREE && battleSlot == 0)
		{
			GameDB.PC_Status	parnerPCStatus01;
			bool isUsePCStatus01			= GameDB.Instance.GetData(partner.byClass, out parnerPCStatus01, true);
			
			bool isJoin						= false;

			Player battleSlot01Partner		= myPlayer.GetSlotPartner(CONSTANTS.PARTNER_BATTLE_SLOT_NO_01);
			if(battleSlot01Partner != null)
			{
				GameDB.PC_Status	parnerPCStatus02;
				bool isUsePCStatus02			= GameDB.Instance.GetData(battleSlot01Partner.byClass, out parnerPCStatus02, true);
				if(parnerPCStatus02.Class == parnerPCStatus01.Class)
				{
					battleSlot					= CONSTANTS.PARTNER_BATTLE_SLOT_NO_01;
					isJoin						= true;
				}
			}
			
			if(!isJoin)
			{
				Player battleSlot02Partner		= myPlayer.GetSlotPartner(CONSTANTS.PARTNER_BATTLE_SLOT_NO_02);
				if(battleSlot02Partner != null)
				{
					GameDB.PC_Status			parnerPCStatus03;
					bool isUsePCStatus03			= GameDB.Instance.GetData(battleSlot02Partner.byClass, out parnerPCStatus03, true);
					
					if(parnerPCStatus03.Class == parnerPCStatus01.Class)
					{
						battleSlot					= CONSTANTS.PARTNER_BATTLE_SLOT_NO_02;
						isJoin						= true;
					}
				}
			}
			if(!isJoin)
			{
				if(battleSlot01Partner == null)
					battleSlot					= CONSTANTS.PARTNER_BATTLE_SLOT_NO_01;
				else
					battleSlot					= CONSTANTS.PARTNER_BATTLE_SLOT_NO_02;
			}
		}

		List<Player> targetPlayerList		= new List<Player>();
		// Join: release the partner in the target slot.
		if(partner.status == CONSTANTS.PARTNER_STATUS_FREE)
		{
			// The previous occupant of the slot is moved out, and set to free only if it was
			// battle-joined. Every changed partner goes into one list for a single server update.
			Player beforeJoinUnit			= myPlayer.GetSlotPartner(battleSlot);
			if(beforeJoinUnit != null)
			{
				beforeJoinUnit.battleslot	= CONSTANTS.PARTNER_BATTLE_SLOT_NONE;
				if(beforeJoinUnit.status == CONSTANTS.PARTNER_STATUS_BATTLE_JOIN)
				{
					beforeJoinUnit.status	= CONSTANTS.PARTNER_STATUS_FREE;
				}
				
				targetPlayerList.Add(beforeJoinUnit);
			}
			
			partner.status					= CONSTANTS.PARTNER_STATUS_BATTLE_JOIN;
			partner.battleslot				= battleSlot;
			targetPlayerList.Add(partner);
			
			// Any other partner still holding the same slot is logged as an error and released the
			// same way, so each slot ends up with one partner.
			foreach(Player tempPlayerInfo in myPlayer.partners)
			{
				if(tempPlayerInfo.uuiddb != partner.uuiddb && tempPlayerInfo.battleslot == partner.battleslot)
				{
					AbstractSingleton<Logger>.Instance.LOG_ERROR("Partner : " + partner.battleslot + "/" + tempPlayerInfo.uuiddb);
					if(tempPlayerInfo.status == CONSTANTS.PARTNER_STATUS_BATTLE_JOIN)
					{
						tempPlayerInfo.status		= CONSTANTS.PARTNER_STATUS_FREE;
					}
					tempPlayerInfo.battleslot	= CONSTANTS.PARTNER_BATTLE_SLOT_NONE;
					targetPlayerList.Add(tempPlayerInfo);
				}
			}
		}
		else if(battleSlot == 0)
		{
			// Detach clears the battle slot. Only a battle-joined status becomes free; other
			// statuses stay.
			if(partner.status == CONSTANTS.PARTNER_STATUS_BATTLE_JOIN)
			{
				partner.status			= CONSTANTS.PARTNER_STATUS_FREE;
			}
			partner.battleslot				= battleSlot;
			targetPlayerList.Add(partner);
		}
		
		// Changes are made directly on the local player's objects. With syncServer false they are
		// never sent.
		if(syncServer)
			Network.Instance.SendPartnerTeam(targetPlayerList);
		
		return true;
	}
	
	/// <summary>
	/// Determines whether the specified partner has joined combat.
	/// </summary>
	/// <returns><c>true</c> if the partner has joined combat; otherwise, <c>false</c>.</returns>
	/// <param name="partnerInfo">Partner info.</param>
	public static bool IsJoinCombatPartner(Player partnerInfo)
	{
		return partnerInfo.status == CONSTANTS.PARTNER_STATUS_BATTLE_JOIN;
	}
	
	public static int GetPartnerLevelNum(Player playerInfo)
	{
		return playerInfo.level;
	}
	
	/// <summary>
	/// Sets the alpha tween of all sprites and labels under the target.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	/// <param name="target">Target.</param>
	public static void SetAlphaTweenForShowAndHideInChildren(bool isShow, GameObject target)
	{
		// GetComponentsInChildren without an argument skips inactive objects, so hidden widgets
		// get no tween.
		foreach(UISprite sprite in target.GetComponentsInChildren<UISprite>())
		{
			SetAlphaTweenForShowAndHide(isShow, sprite.gameObject);
		}
		
		foreach(UILabel label in target.GetComponentsInChildren<UILabel>())
		{
			SetAlphaTweenForShowAndHide(isShow, label.gameObject);
		}
	}
	
	/// <summary>
	/// Sets the alpha tween for show and hide.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	/// <param name="target">Target.</param>
	public static void SetAlphaTweenForShowAndHide(bool isShow, GameObject target)
	{
		// Widgets with these names keep their alpha untouched.
		if(target.name == "ItemLabel"
		   || target.name == "SkillNameLabel"
		   || target.name == "ItemGradeLabel"
		   || target.name == "ItemClassLabel"
		   || target.name == "ItemPriceLabel"
		   || target.name == "GradeConditionLabel"
		   || target.name == "LevelLabel"
		   || target.name == "PartnerSkillNeedLabel"
		   || target.name == "SkillInfoLabel")
			return;
		
		float notVisibleLevel				= 0.0f;
		float visibleLevel					= 1.0f;
		float visibleSpeed					= 0.3f;
		
		TweenAlpha tweenAlpha				= target.GetComponent<TweenAlpha>();
		if(null == tweenAlpha)
			tweenAlpha						= target.gameObject.AddComponent<TweenAlpha>();
		
		// Reset comes before the values change. With isShow true the tween runs from alpha 1 to 0,
		// and with false from 0 to 1, over 0.3 seconds.
		tweenAlpha.Reset();
		tweenAlpha.alpha					= isShow ? visibleLevel : notVisibleLevel;
		tweenAlpha.from						= tweenAlpha.alpha;
		tweenAlpha.to						= isShow ? notVisibleLevel : visibleLevel;
		tweenAlpha.duration					= visibleSpeed;
		tweenAlpha.Play();
	}

	public override bool BackKeyFunction()
	{
		// When CheckDontExecFunction is true the back key is consumed and nothing else runs.
		if(CheckDontExecFunction())
			return true;

		if(null != m_skillUpPartnerListUIControl)
		{
			// An open sender UI is closed first, and the key is consumed so the screen stays open.
			if(m_skillUpPartnerListUIControl.gameObject.activeInHierarchy)
			{
					m_skillUpPartnerListUIControl.TouchClose(null);

				return true;
			}
		}

		AbstractSingleton<Logger>.Instance.DE_LOG("Close partner UI by root object touch.");
		
		return base.BackKeyFunction();
	}
	
	void Update()
	{
	}

	/// <summary>
	/// A layer sliding out stops its text fields from taking input; shown, they take it again.
	/// </summary>
	public static void SetEnableInputFieldForHideLayer(bool enable, GameObject layer)
	{
		// Passing true includes inactive children, so fields under hidden objects are switched as
		// well.
		foreach(UIInput input in layer.GetComponentsInChildren<UIInput>(true))
		{
			input.enabled = enable;
		}
	}

	/// <summary>
	/// True while the root window slides in or out.
	/// </summary>
	public bool IsUnitAnim()
	{
		return m_isMovingRootUI;
	}

	/// <summary>
	/// Points the guide finger at the owner's partner of the given class, for the player to choose;
	/// false when the owner has no partner of that class or its icon is not in the list's view.
	/// </summary>
	public bool SelectPartner(int partnerClassID)
	{
		// Uses the first owned partner whose class matches. The uuiddb is cast to int for the icon
		// lookup.
		if(m_ownerPlayerInfo == null || m_ownerPlayerInfo.partners == null)
			return false;

		foreach(Player partnerInfo in m_ownerPlayerInfo.partners)
		{
			GameDB.PC_Status pcStatus;
			if(partnerInfo != null && GameDB.Instance.GetData(partnerInfo.byClass, out pcStatus, true) && (int)pcStatus.Class == partnerClassID)
			{
				return ShowFingerGuidePartnerIcon((int)partnerInfo.uuiddb);
			}
		}
		return false;
	}

	/// <summary>
	/// A stage clear's popup draws all its sprites while it shows, none while it hides.
	/// </summary>
	public static void OnAllSpriteForStageClear(bool isShow, GameObject target)
	{
		// Passing true includes inactive children, so every sprite under the target is switched.
		foreach (UISprite sprite in target.GetComponentsInChildren<UISprite>(true))
		{
			sprite.enabled = isShow;
		}
	}
}
