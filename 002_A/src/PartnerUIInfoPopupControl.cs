/*
 * Shows one partner in a popup, with its 3D model, grade, skill slots and action buttons, all
 * filled from the partner's status and the game database. Awake localizes the fixed labels and
 * caches the widgets. SetPartnerData then binds each button's click handler by method name
 * according to the partner's status, and may start a once-per-second countdown for a skill upgrade
 * or AP recharge. When the countdown ends, or a pay-to-finish request succeeds,
 * ResetRemainTimeData clears the timed status and Refresh reloads the partner and calls
 * SetPartnerData again. The enchant and dispatch popups hide this window until their callbacks
 * restore or close it.
 */
using UnityEngine;
using System.Collections;

public class PartnerUIInfoPopupControl : MonoBehaviour {
	/// <summary>
	/// Sprite names for the timer icon: the transmission sprite is used while a skill upgrades and
	/// the charge sprite while AP recharges.
	/// </summary>
	private const string SpriteTransmission = "gui_partner_bg_transmission_00";
	private const string SpriteCharge = "gui_partner_bg_charge_00";
	/// <summary>
	/// The countdown is started and stopped by this name, because StopCoroutine(string) only stops
	/// coroutines that were started with the string form.
	/// </summary>
	private const string ShowRemainTimeCoroutine = "ShowRemainTime";

	/// <summary>
	/// The partner being shown. Refresh replaces it with the entry from the player's partner list
	/// that has the same uuiddb, and ResetRemainTimeData changes its fields in place.
	/// </summary>
	Player m_PartnerInfo;

	Transform m_tModelParent;

	/// <summary>
	/// Pay-to-finish button. Awake hides it and every status branch keeps it hidden, but the
	/// upgrade and charge branches still bind its handler and write its price label.
	/// </summary>
	UI_TweenScaleButton m_cBtn;
	UI_TweenScaleButton m_cBtnGem;
	UI_TweenScaleButton m_cBtnJoinCombat;

	UILabel m_cLabelGemCount;

	UISprite m_cSupportTimeOut;
	UILabel m_cTextSupportTimeOut;
	UILabel m_cLabelRemainTime;
	UILabel m_cLabelTransGem;

	CallbackHandler m_cCbClose = null;

	/// <summary>
	/// When false, SetPartnerData hides the lock window, the transmission and dispatch buttons and
	/// the join button.
	/// </summary>
	bool m_bShowButton = true;
	/// <summary>
	/// Controls whether ShowAllUI may turn the dim layer back on; when false, ShowAllUI always
	/// keeps the dim layer off.
	/// </summary>
	bool dimLayerShow = true;

	/// <summary>
	/// Whole seconds left on the current upgrade or charge. ShowRemainTime counts it down, and a
	/// value of zero or less means no timer.
	/// </summary>
	long m_lRemainTime = 0;

	GameObject m_cModelObject = null;

	/// <summary>
	/// Row looked up by the partner's class. It supplies the maximum AP, both cash prices, the
	/// grade and the maximum level.
	/// </summary>
	GameDB.PC_Status m_cPartnerPC_Status;

	// Use this for initialization
	void Awake () 
	{
		// Localize
		UILabel label;

		// Upgrading ( Back )
		label = transform.FindChild("Mask_0/GameObject_LabelFocus_0").GetComponent<UILabel>();
		// These labels are set once here. SetPartnerData later overwrites the LabelFocus_2 text
		// for the IDLE, 0, upgrade and charge statuses.
		label.text = AbstractSingleton<GameDB>.Instance.GetText(Script_String.STR_PARTNER_UPGRADING);

		// SkillName
		label = transform.FindChild("Mask_0/GameObject_LabelFocus_1").GetComponent<UILabel>();
		label.text = AbstractSingleton<GameDB>.Instance.GetText(Script_String.STR_SKILL_NAME);

		// Transmission
		label = transform.FindChild("Mask_0/GameObject_LabelFocus_2").GetComponent<UILabel>();
		label.text = AbstractSingleton<GameDB>.Instance.GetText(Script_String.STR_SKILL_TRANS);

		// Refresh
		label = transform.FindChild("Mask_0/GameObject_LabelFocus_3").GetComponent<UILabel>();
		label.text = AbstractSingleton<GameDB>.Instance.GetText(Script_String.STR_BTN_SKILL_REFRESH);
		// Localize


		m_tModelParent = transform.FindChild("GameObject_ModelParent");

		m_cBtnJoinCombat = transform.FindChild("GameObject_Button_Trans").GetComponent<UI_TweenScaleButton>();
		m_cBtn = transform.FindChild("GameObject_Button_Close").GetComponent<UI_TweenScaleButton>();
		// First UILabel found on the close button or its children; it shows the gem cost in the
		// upgrade and charge branches.
		m_cLabelGemCount = m_cBtn.GetComponentInChildren<UILabel>();
		m_cBtn.gameObject.SetActive(false);
		m_cBtnGem = transform.FindChild("GameObject_Button_Dispatch").GetComponent<UI_TweenScaleButton>();

		m_cSupportTimeOut = transform.FindChild("GameObject_Icon_3Hr").GetComponent<UISprite>();
		m_cTextSupportTimeOut = transform.FindChild("GameObject_Window").GetComponent<UILabel>();
		m_cLabelRemainTime = transform.FindChild("GameObject_LabelInfoCooldown_Count").GetComponent<UILabel>();
		m_cLabelTransGem = transform.FindChild("GameObject_LabelInfoGemNum").GetComponent<UILabel>();
	}
	
	public void SetCloseCallback(CallbackHandler closeCallback)
	{
		m_cCbClose = closeCallback;
	}

	public void SetShowButtonFlag(bool flag)
	{
		m_bShowButton = flag;
	}

	/// <summary>
	/// Only hides the dim layer. Passing true does not show it again; ShowAllUI(true) does that
	/// later.
	/// </summary>
	public void SetDimLayerShowFlag(bool show)
	{
		dimLayerShow = show;

		if (!dimLayerShow)
		{
			if (transform.FindChild ("GameObject_Dim").gameObject.activeInHierarchy)
			{
				transform.FindChild ("GameObject_Dim").gameObject.SetActive (false);	
			}
		}
	}

	public void SetTopUICamera( Camera cam )
	{
		transform.FindChild( "Root" ).GetComponent<UIAnchor>().uiCamera = cam;
	}

	public void SetPartnerData ( Player partnerInfo )
	{
		m_PartnerInfo = partnerInfo;

		{
			bool ret;

			ret = AbstractSingleton<GameDB>.Instance.GetData( partnerInfo.byClass, out m_cPartnerPC_Status );

			// Hidden before the status branches, so it stays hidden whichever status applies.
			m_cBtn.gameObject.SetActive( false );


			int partnerMaxAP = m_cPartnerPC_Status.Partner_AP;
			// AP still missing from the maximum. For example, a maximum of 10 and a current AP of
			// 3 shows 7.
			int partnerRemainAP =  partnerMaxAP - partnerInfo.partnerAP;

			m_cLabelTransGem.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_INFO_GEM_USE ),
				partnerRemainAP );

			// Cleared so that only the upgrade and charge branches can set a timer; every other
			// status reaches the no-timer path below.
			m_lRemainTime = 0;

			// The default gem action opens the enchant popup. The upgrade and charge branches
			// rebind it, and the max-level check further down can rebind it again.
			m_cBtnGem.SetOnClickFunction(this.gameObject, "TouchSkillReceive");
			m_cBtnGem.SetDimmed(false);
			m_cBtnGem.EnableScaling(false, true);

			if( STATUS_ID.IDLE == partnerInfo.status )
			{	// IDLE
				transform.FindChild("Mask_0/GameObject_LabelFocus_2").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_PARTNER_JOIN );
				
				m_cBtnJoinCombat.SetOnClickFunction(this.gameObject, "TouchJoinCombat");
				m_cBtnJoinCombat.gameObject.SetActive( true );
				m_cBtnJoinCombat.SetDimmed( false );
				m_cBtnJoinCombat.EnableScaling( true, true );
			}
			else if( 0 == partnerInfo.status )
			{	//	TRAINING
				transform.FindChild("Mask_0/GameObject_LabelFocus_2").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_PARTNER_JOIN );

				m_cBtnJoinCombat.SetOnClickFunction(this.gameObject, "TouchJoinCombat");
				m_cBtnJoinCombat.gameObject.SetActive( true );
				m_cBtnJoinCombat.SetDimmed( false );
				m_cBtnJoinCombat.EnableScaling( true, true );
			}
			else if( STATUS_ID.STRENGTHEN_SKILL == partnerInfo.status )
			{				
				transform.FindChild("Mask_0/GameObject_LabelFocus_2").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_PARTNER_JOIN_DIS );
				
				m_cBtnJoinCombat.SetOnClickFunction(this.gameObject, "ShowMessageIsDisabled");
				m_cBtnJoinCombat.SetDimmed( true );
				m_cBtnJoinCombat.EnableScaling( false, false );

				m_cBtnJoinCombat.gameObject.SetActive( false );
				m_cBtn.gameObject.SetActive( false );

				m_cBtn.SetOnClickFunction(this.gameObject, "UpgradingSkillCompletedImmediately");

				if (m_cLabelGemCount != null )
				{
					m_cLabelGemCount.text = m_cPartnerPC_Status.Trans_Cash.ToString() +" "+ AbstractSingleton<GameDB>.Instance.GetText(Script_String.STR_BTN_INFO_DESCRIBE_TRANSMISSION_COMPLETE);
				}

				m_cBtnGem.SetOnClickFunction(this.gameObject, "ShowMessageAlreadyUpgrading");
				m_cBtnGem.SetDimmed( true );
				m_cBtnGem.EnableScaling( false, false );
				m_cSupportTimeOut.GetComponent<UISprite>().spriteName = SpriteTransmission;
				m_cTextSupportTimeOut.text = AbstractSingleton<GameDB>.Instance.GetText(Script_String.STR_INFO_UPGRADE);

				if (partnerInfo.skillTransCompleteTime > 0) {
					// Remaining milliseconds are the completion time minus the server-adjusted
					// now, divided by 1000 to get seconds. A completion 65,000 ms ahead gives 65.
					// A time already past gives zero or less, which takes the no-timer path.
					m_lRemainTime = (long)((partnerInfo.skillTransCompleteTime - (Definitions.ElapsedMillisecondsFromEpochToNow() + Network.Instance.GetMyInfo().offsetservertime)) / 1000);
				} 
			}
			else if( STATUS_ID.CHARGE_AP == partnerInfo.status )
			{				
				transform.FindChild("Mask_0/GameObject_LabelFocus_2").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_PARTNER_JOIN_DIS );
				
				m_cBtnJoinCombat.SetOnClickFunction(this.gameObject, "ShowMessageIsDisabled");
				m_cBtnJoinCombat.SetDimmed( true );
				m_cBtnJoinCombat.EnableScaling( false, false );
				

				m_cBtnJoinCombat.gameObject.SetActive( false );
				m_cBtn.gameObject.SetActive( false );

				m_cBtn.SetOnClickFunction(this.gameObject, "ChargingAPCompletedImmediately");

				if (m_cLabelGemCount != null )
				{
					m_cLabelGemCount.text = m_cPartnerPC_Status.Refresh_Cash.ToString() +" "+ AbstractSingleton<GameDB>.Instance.GetText(Script_String.STR_BTN_INFO_DESCRIBE_TRANSMISSION_COMPLETE);
				}
				
				m_cBtnGem.SetOnClickFunction(this.gameObject, "ShowMessageIsDisabled");
				m_cBtnGem.SetDimmed( true );
				m_cBtnGem.EnableScaling( false, false );
				m_cSupportTimeOut.GetComponent<UISprite>().spriteName = SpriteCharge;
				m_cTextSupportTimeOut.GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(Script_String.STR_INFO_CHARGE);
				// Replaces the gem-use text written above with the AP-charge text.
				m_cLabelTransGem.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_INFO_CHARGE_AP ), Constant.PARTNER_AP_CHARGE );

				if (partnerInfo.RefreshTime > 0)
				{
					m_lRemainTime = (long)((partnerInfo.RefreshTime - (Definitions.ElapsedMillisecondsFromEpochToNow() + Network.Instance.GetMyInfo().offsetservertime)) / 1000);
				}
			}
			else if( STATUS_ID.SUPPORT == partnerInfo.status )
			{
				// SUPPORT sets no timer and leaves the label unchanged; the join button stays
				// visible but dimmed.
				m_cBtnJoinCombat.SetOnClickFunction(this.gameObject, "ShowMessageIsDisabled");
				m_cBtnJoinCombat.SetDimmed( true );
				m_cBtnJoinCombat.EnableScaling( false, false );
			}
			
			if ( m_lRemainTime <= 0 )
			{
				// With no time left, a partner still marked as upgrading or charging is reset to
				// status 0 here.
				ResetRemainTimeData();
				m_cSupportTimeOut.gameObject.SetActive(false);
			}
			else
			{
				m_cSupportTimeOut.gameObject.SetActive(true);

				// Stopping first keeps a second SetPartnerData call from running two countdowns
				// that would both decrement m_lRemainTime.
				StopCoroutine(ShowRemainTimeCoroutine);

				// Unity cannot start a coroutine on an inactive object. If the object is inactive,
				// no countdown starts and the time label keeps its old text.
				if( gameObject.activeInHierarchy )
				{
					StartCoroutine(ShowRemainTimeCoroutine);
				}
			}
		}
		
		
		if(null != m_cModelObject)
		{
			// The previous model is destroyed so that repeated calls do not stack models under the
			// parent.
			Destroy(m_cModelObject);
		}
		
		m_cModelObject = MainManager.GenerateCharacter("UnitCommon", partnerInfo, true, true );
		m_cModelObject.transform.parent		= m_tModelParent;
		// After reparenting, scale, position and rotation are reset so the model sits exactly at
		// the parent's origin.
		m_cModelObject.transform.localScale = Vector3.one;
		m_cModelObject.transform.localPosition = Vector3.zero;
		m_cModelObject.transform.localRotation = Quaternion.identity;

		{
			// Grade minus one, clamped into the icon table. Grade 0 gives index 0, grade 3 gives
			// index 2, and a grade beyond the table gives its last index.
			int grade = Mathf.Min( Mathf.Max(m_cPartnerPC_Status.Grade-1, 0), CONSTANTS.PARTNER_GRADE_ICON.Length-1 );
			transform.FindChild("Partner_GradeIcon").GetComponent<UISprite>().spriteName = CONSTANTS.PARTNER_GRADE_ICON[grade];	
			transform.FindChild("Label_PartnerLevel").GetComponent<UILabel>().text = "";
			transform.FindChild("Label_PartnerPower").GetComponent<UILabel>().text = "Lv."+ m_cPartnerPC_Status.PartnerMaxLevel.ToString() + " " + m_cPartnerPC_Status.GetGradeColor();
		}

		{
			// Active and passive skills each write to one fixed slot index, so if several skills
			// of one kind exist, only the last one found is shown.
			int activeSkillSlotNum = Constant.PARTNER_ACTIVESKILL_SLOT_DEF;
			int passiveSkillSlotNum = Constant.PARTNER_PASSIVESKILL_SLOT_DEF;
			
			string[] iconAtlas = new string[Constant.PARTNER_ALLSKILL_SLOT];
			string[] skillLevelStr = new string[Constant.PARTNER_ALLSKILL_SLOT];
			string[] skillName = new string[Constant.PARTNER_ALLSKILL_SLOT];
			string[] skillDisable = new string[Constant.PARTNER_ALLSKILL_SLOT];
			
			ushort[] array =  partnerInfo.GetSkillList();
			
			bool isUpgradeable = false;
			
			if( array != null )
			{
				// Only every Constant.SHORT_SIZE-th element of the list is read as a skill id.
				for(int i=0;i<array.Length;i+=Constant.SHORT_SIZE)
				{
					// Stays at this marker for skills that are neither active nor passive. Such
					// skills are not displayed but still count toward isUpgradeable.
					int slotIdx = Constant.PARTNER_UNLOCK_SLOT;
					
					GameDB.Skills skillDB;
					
					if( AbstractSingleton<GameDB>.Instance.GetData(array[i], out skillDB) )
					{
						if( skillDB.Type2 == ENUM_SKILL_UI_CATEGORY_TYPE.PARTNER_ACTIVE )
						{
							slotIdx = activeSkillSlotNum;
						}
						else if( skillDB.Type2 == ENUM_SKILL_UI_CATEGORY_TYPE.PARTNER_PASSIVE )
						{
							slotIdx = passiveSkillSlotNum;
						}
						
						int maxLevel = skillDB.NextSkillLevel(partnerInfo);
						
						
						if( slotIdx != Constant.PARTNER_UNLOCK_SLOT )
						{
							// The slot shows the next skill's icon, name and description, with a
							// level text like "3 / 5" against the maximum level.
							GameDB.Skills _skillDB = skillDB.NextSkill( partnerInfo );
							
							iconAtlas[slotIdx] = _skillDB.S_Icon;
							skillLevelStr[slotIdx] = _skillDB.S_Level.ToString() +" / "+ maxLevel;
							skillName[slotIdx] = AbstractSingleton<GameDB>.Instance.GetText( _skillDB.NameID );
							skillDisable[slotIdx] = _skillDB.GetSkillDisableStr();
						}
						
						// A single skill below its maximum level is enough to keep the enchant
						// action available.
						if( skillDB.S_Level < maxLevel )
						{
							isUpgradeable = true;
						}
					}
				}
				
				// The gem button's handler is chosen in this order: the skill screen by default,
				// then the message handler while upgrading, then the max-level message when no
				// skill can still level. This last step runs after the status branches, so it
				// overrides the dimmed state set for an upgrade or recharge too.
				if( !isUpgradeable )
				{
					m_cBtnGem.SetOnClickFunction(this.gameObject, "ShowMessageMaxSkillLevel");
					m_cBtnGem.SetDimmed( false );
					m_cBtnGem.EnableScaling( true, true );
				}
				
				// When both kinds are present, the slots are filled by index into children Slot01,
				// Slot02 and so on, stopping at the first child that is missing.
				if (string.IsNullOrEmpty(iconAtlas[activeSkillSlotNum]) == false && string.IsNullOrEmpty(iconAtlas[passiveSkillSlotNum]) == false)
				{
					for(int i=0; i<iconAtlas.Length; i++)
					{
						Transform _transform = transform.FindChild("Window/GameObject_SkillSlot_Slot0" + (i+1));
						
						if( null == _transform ) break;
						if(!_transform.gameObject.activeSelf)
						{
							_transform.gameObject.SetActive(true);
						}
						
						_transform.FindChild("Sprite_Icon").GetComponent<UISprite>().spriteName = iconAtlas[i];
						_transform.FindChild("Label_Level").GetComponent<UILabel>().text = skillLevelStr[i];
						_transform.FindChild("Label_Title").GetComponent<UILabel>().text = skillName[i];
						_transform.FindChild("Label_Target").GetComponent<UILabel>().text = skillDisable[i];
					}
				}
				else
				{
					// When only one kind is present, Slot00 is hidden and Slot02 shows that skill.
					// If neither kind is present, the passive index is used and its strings are
					// null.
					int activeSkill;
					
					if( string.IsNullOrEmpty(iconAtlas[activeSkillSlotNum]) == false)
					{
						activeSkill = activeSkillSlotNum;
					}
					else
					{	// Passive
						activeSkill = passiveSkillSlotNum;
					}
					
					transform.FindChild("Window/GameObject_SkillSlot_Slot00").gameObject.SetActive(false);
					
					Transform skillTransform = transform.FindChild("Window/GameObject_SkillSlot_Slot02");
					
					skillTransform.FindChild("Sprite_Icon").GetComponent<UISprite>().spriteName = iconAtlas[activeSkill];
					skillTransform.FindChild("Label_Level").GetComponent<UILabel>().text = skillLevelStr[activeSkill];
					skillTransform.FindChild("Label_Title").GetComponent<UILabel>().text = skillName[activeSkill];
					skillTransform.FindChild("Label_Target").GetComponent<UILabel>().text = skillDisable[activeSkill];
				}
			}
		}

		LobbyUIControl lobbyUIControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();

		// In a friend's lobby, or when the show-button flag is false, every action control is
		// hidden, whatever the status branches set.
		if ((null != lobbyUIControl && lobbyUIControl.isFriendLobby) || !m_bShowButton)
		{
			transform.FindChild("GameObject_Window_Lock").gameObject.SetActive (false);
			
			transform.FindChild("GameObject_Button_Trans").gameObject.SetActive(false);
			transform.FindChild("GameObject_Button_Dispatch").gameObject.SetActive(false);

			if( null != m_cBtnJoinCombat )
			{
				m_cBtnJoinCombat.gameObject.SetActive(false);
			}
		}
	}
	
	
	
	/// <summary>
	/// Undoes a finished upgrade or charge on the held Player object: status becomes 0, battleslot
	/// becomes 255 and the matching timestamp is cleared. Other statuses are left alone.
	/// </summary>
	public void ResetRemainTimeData()
	{
		if (m_PartnerInfo == null)
			return;

		if (m_PartnerInfo.status == STATUS_ID.STRENGTHEN_SKILL)
		{
			m_PartnerInfo.status = 0;
			m_PartnerInfo.battleslot = 255;
			m_PartnerInfo.skillTransCompleteTime = 0;
		}
		else if (m_PartnerInfo.status == STATUS_ID.CHARGE_AP)
		{
			m_PartnerInfo.status = 0;
			m_PartnerInfo.battleslot = 255;
			m_PartnerInfo.RefreshTime = 0;
		}
	}

	IEnumerator ShowRemainTime()
	{
		m_cLabelRemainTime.text = string.Empty;

		// Each pass shows the current value, decrements it and then waits one second. A start of 3
		// shows 3, 2 and 1, then after about three seconds falls through to the reset.
		// StopCoroutine ends the loop without reaching the reset.
		while (m_lRemainTime > 0)
		{
			m_cLabelRemainTime.text = PartnerUIControl.GetRemainTimeFormatString(m_lRemainTime, string.Empty);

			m_lRemainTime--;

			yield return new WaitForSeconds(1);
		}

		ResetRemainTimeData();
		// Refresh runs SetPartnerData again. With the status reset and the times at 0, no new
		// countdown starts.
		Refresh();
	}

	public void UpgradingSkillCompletedImmediately()
	{
		// No request is sent unless the player can pay the upgrade price in cash.
		if (Network.Instance.CanBuy(Currency.CASH, m_cPartnerPC_Status.Trans_Cash))
		{
			CallbackHandler cCallback = new CallbackHandler(this.gameObject, "UpgradingSkillCompletedResult", true);

			Network.Instance.SendPartnerSkillTrans((byte)1, m_PartnerInfo.uuiddb, 0,  cCallback);
		}
	}
	
	void UpgradingSkillCompletedResult(object data)
	{
		// The callback data is taken as an int result code; only success resets the timer and
		// reloads the view.
		int ret = (int)data;
		if( ret == NetworkResult.SUCCESS)
		{
			ResetRemainTimeData();
			Refresh();
		}
	}
	
	public void ChargingAPCompletedImmediately()
	{
		// No request is sent unless the player can pay the recharge price in cash.
		if (Network.Instance.CanBuy(Currency.CASH, m_cPartnerPC_Status.Refresh_Cash))
		{
			CallbackHandler cCallback = new CallbackHandler(this.gameObject, "ChargingAPCompletedResult", true);
			
			Network.Instance.SendPartnerChargeAP(m_PartnerInfo.uuiddb, cCallback);
		}
	}
	
	void ChargingAPCompletedResult(object data)
	{
		int ret = (int)data;
		if( ret == NetworkResult.SUCCESS)
		{
			ResetRemainTimeData();
			Refresh();
		}
	}

	public void ShowMessageIsDisabled( GameObject sender )
	{
	}

	public void ShowMessageAlreadyUpgrading( GameObject sender )
	{
		MainManager.Instance.GetCommonGUIControl().ShowMessageBox( AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_PARTNER_ALREADY_UPGRADING ), false, CommonGUIControl.MessageBox.TOP_CENTER, null );
	}

	public void ShowMessageMaxSkillLevel( GameObject sender )
	{
		MainManager.Instance.GetCommonGUIControl().ShowMessageBox( AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_PARTNER_MAX_SKILL_LEVEL ), false, CommonGUIControl.MessageBox.TOP_CENTER, null );
	}

	public void ShowMessageCanNotJoinCombat( GameObject sender )
	{
		MainManager.Instance.GetCommonGUIControl().ShowMessageBox( AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_PARTNER_CAN_NOT_JOIN_COMBAT ), false, CommonGUIControl.MessageBox.TOP_CENTER, null );
	}

	public void ShowMessageIsCharging( GameObject sender )
	{
		MainManager.Instance.GetCommonGUIControl().ShowMessageBox( AbstractSingleton<GameDB>.Instance.GetText( Script_String.STR_PARTNER_CHARGING ), false, CommonGUIControl.MessageBox.TOP_CENTER, null );
	}

	// UI에서 X버튼(닫기)
	public void TouchCloseButton(GameObject sender)
	{
		// The model is destroyed before the owner's close callback runs with true.
		if(null != m_cModelObject)
		{
			Destroy(m_cModelObject);
		}
		
		if (m_cCbClose != null)
		{
			m_cCbClose.Callback(true);
		}
	}

	public void TouchJoinCombat( GameObject sender )
	{
		CallbackHandler localCallback = new CallbackHandler(this.gameObject, "JoinCombatCallback", false);

		// PartnerUIControl performs the join and then calls JoinCombatCallback, which closes this
		// popup.
		AbstractGlobalInstance<PartnerUIControl>.GetGlobalInstance().JoinCombatPartner( m_PartnerInfo, localCallback, (byte)Constant.PARTNER_JOIN_COMBAT );

	}

	// 파트너 교체 콜백
	public void JoinCombatCallback()
	{		
		TouchCloseButton(null);
	}

	public void TouchDispatch(GameObject sender)
	{
		CallbackHandler localCallback = new CallbackHandler(this.gameObject, "DispatchCallback", false);

		AbstractGlobalInstance<PartnerUIControl>.GetGlobalInstance().ShowDispatchPopup( m_PartnerInfo, localCallback );

		// The window is hidden while the dispatch popup is open. DispatchCallback then closes this
		// popup on true or shows it again on false.
		ShowAllUI( false );
	}

	public void DispatchCallback(bool result)
	{
		if (result == true)
		{
			TouchCloseButton(null);
		}
		else
		{
			ShowAllUI( true );
		}
	}

	public void ShowAllUI( bool show )
	{
		// The dim layer follows show only when dimLayerShow is set; otherwise it is kept off. The
		// Window child follows show either way.
		if (dimLayerShow)
		{
			if (this.transform.FindChild ("GameObject_Dim").gameObject.activeInHierarchy != show)
			{
				this.transform.FindChild ("GameObject_Dim").gameObject.SetActive (show);	
			}
		}
		else
		{
			if (this.transform.FindChild ("GameObject_Dim").gameObject.activeInHierarchy == true)
			{
				this.transform.FindChild ("GameObject_Dim").gameObject.SetActive (false);	
			}
		}

		if (this.transform.FindChild ("Window").gameObject.activeInHierarchy != show) 
		{
			this.transform.FindChild ("Window").gameObject.SetActive (show);
		}
	}

	public void TouchSkillReceive(GameObject sender)
	{
		CallbackHandler localCallback = new CallbackHandler(this.gameObject, "SkillReceiveCallback", false);

		AbstractGlobalInstance<PartnerUIControl>.GetGlobalInstance().ShowEnchantPartnerPopup( m_PartnerInfo, localCallback );

		ShowAllUI( false );
	}

	void Refresh( bool refreshList = true )
	{
		// Shown again first, because the enchant and dispatch flows hide it before this callback
		// path runs.
		ShowAllUI( true );

		// 새로고침
		foreach(Player partner in Network.Instance.GetMyInfo().partners)
		{
			// Picks up the player's current entry for this partner by uuiddb. If there is no
			// match, the held object is reused.
			if(partner.uuiddb == m_PartnerInfo.uuiddb)
			{		
				m_PartnerInfo = partner;
				break;
			}
		}
		
		SetPartnerData(m_PartnerInfo);
		
		PartnerUIControl partnerUIControl = AbstractGlobalInstance<PartnerUIControl>.GetGlobalInstance();
		
		if(null != partnerUIControl)
		{		
			partnerUIControl.ReloadDataAndShowPartnerUI();

			if( refreshList )
			{
				partnerUIControl.ReloadDataAndShowPartnerUI();
			}
		}
	}

	public void SkillReceiveCallback()
	{
		// Called when the enchant popup finishes; it restores the hidden window and reloads the
		// data.
		Refresh();
	}

	/************************************************************************/
	/* Finger Guide															*/
	/************************************************************************/

	public void ShowFingerGuideJoinCombat()
	{
		// Points the guide marker at the join-combat button.
		GameObject guide = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint( true,  m_cBtnJoinCombat.transform, false );
	}
}
