/*
 * Drives a partner card-draw screen with six 3D cards, a detail panel that shows a partner's
 * grade, skills and 3D model, and recruit and remove buttons that send shop requests through
 * Network. Callers load slot data with SetSelectPartner and open the screen with
 * SetPartnerGachaUI. EndMovingRootUIBGForShow then prices the next draw, builds or reuses the card
 * prefab, and plays IN. The current ECardAnim held in showECardAnim decides what a card touch
 * does, and SetCardAnimation also turns the buttons and card dimming on or off. Two flags block
 * repeat input: isWaitingRemoveResult while the detail panel tweens, and isWaitingBuyResult while
 * a shop request is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PartnerGachaUIControl : MonoBehaviour
{
	/// <summary>
	/// Card animation states. NONE only records that nothing is playing. Every other value is
	/// mapped to a clip name in Awake. STOP_FEAR reuses the FEAR clip but does not loop it.
	/// </summary>
	private enum ECardAnim
	{
		NONE = 0,
		
		IN,
		FLIP,
		FEAR,
		COLLECT,
		
		SHUFFLE,
		STOP_FEAR,
		STOP_SHUFFLE,
	}
	
	/// <summary>
	/// One of the six cards. It pairs the back and front objects found in the card prefab with a
	/// partner icon placed under the front, and remembers the slot and partner id that SetData last
	/// gave it. A partnerID of 0 means the card lies face down.
	/// </summary>
	private sealed class CardObjClass
	{
		public GameObject backObj;
		public GameObject frontObj;
		public int slot;
		public int partnerID;
		public CommonUIPartnerIcon partnerIcon;
		public string partnerName;
		
		/// <summary>
		/// Creates a fresh partner icon for this card. It parents the icon to the front object,
		/// resets its local transform so it sits at the card's origin, and clears its data so
		/// nothing shows until SetData runs.
		/// </summary>
		public CardObjClass(GameObject backObj, GameObject frontObj)
		{
			this.backObj = backObj;
			this.frontObj = frontObj;
			this.slot = 0;
			this.partnerID = 0;
			
			GameObject iconObj = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PARTNER_ICON, typeof(GameObject))) as GameObject;
			iconObj.transform.parent = frontObj.transform;
			float scale = 1f;
			iconObj.transform.localScale = new Vector3(scale, scale, scale);
			iconObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			iconObj.transform.localRotation = Quaternion.identity;
			
			partnerIcon = iconObj.GetComponent<CommonUIPartnerIcon>();
			partnerIcon.ResetPartnerData(false, 0);
			partnerName = string.Empty;
		}
		
		/// <summary>
		/// Shows the back only when partnerID is 0. Otherwise it shows the front and fills the icon
		/// and name from GameDB. If that lookup fails, the front stays visible with the icon and
		/// name left over from before.
		/// </summary>
		public void SetData(int slot, int partnerID)
		{
			this.slot = slot;
			this.partnerID = partnerID;
			
			if(0 == partnerID)
			{
				backObj.SetActive(true);
				frontObj.SetActive(false);
				return;
			}
			
			backObj.SetActive(false);
			frontObj.SetActive(true);
			
			GameDB.PC_Status pcInfo;
			if(AbstractSingleton<GameDB>.Instance.GetData(partnerID, out pcInfo, true))
			{
				partnerIcon.SetPartnerIcon(pcInfo, false);
				partnerName = pcInfo.GetClassNameColor();
			}
		}
	}
	
	private Transform boxPartnerListTr;
	private Transform boxSelectCardTr;
	private Transform cardRootTr;
	private GameObject boxCardInfoBGObj;
	private UISprite spriteGrade;
	private UILabel labelPartnerName;
	private UILabel labelPartnerClass;
	private Transform modelRootTr;
	private UI_TweenScaleButton btnRecruit;
	private UI_TweenScaleButton btnRemove;
	private UILabel labelNeedCash;
	private UISprite spriteNeedCash;
	
	/// <summary>
	/// Set while a show/hide tween of the list and select boxes is running, and cleared only by the
	/// two EndMoving methods. It is not the visibility flag: IsShown reads the GameObject instead.
	/// </summary>
	private bool isShown = false;
	/// <summary>
	/// The slot and shop id passed to SetSelectPartner. They are handed to the gain popup, and
	/// InvokeBuyRetry uses standardCard as the shop id to buy again.
	/// </summary>
	private int standardSlot;
	private int standardCard;
	
	/// <summary>
	/// The partner model shown in the detail panel. Only one exists at a time, because
	/// ShowPartner3DObject destroys the previous one first.
	/// </summary>
	private GameObject partner3DObj = null;
	private CardObjClass pickCard = null;
	
	/// <summary>
	/// The card prefab instance. It is created once and afterwards only reactivated, so listCardObj
	/// keeps exactly six entries built at that first creation.
	/// </summary>
	private GameObject objAnimationObj = null;
	/// <summary>
	/// The last state passed to SetCardAnimation. TouchPartnerCard, TouchBlockLayer and
	/// OnClickHideBtn branch on it.
	/// </summary>
	private ECardAnim showECardAnim = ECardAnim.NONE;
	private Dictionary<ECardAnim, string> dicAnimStateName = new Dictionary<ECardAnim, string>();
	/// <summary>
	/// Parallel lists filled in pairs by SetSelectPartner, so index i of one always matches index i
	/// of the other.
	/// </summary>
	private List<int> listSlotPartnerID = new List<int>();
	private List<int> listTicketPrice = new List<int>();
	private List<CardObjClass> listCardObj = new List<CardObjClass>();
	/// <summary>
	/// Busy flag for the detail panel. It is set when an open or close tween starts and cleared by
	/// ShowPartner3DObject or HiddenCardInfo. While set, ShowSelectCardInfo and HideCardInfo do
	/// nothing.
	/// </summary>
	private bool isWaitingRemoveResult = false;
	/// <summary>
	/// Busy flag for shop requests. It is set before a remove or recruit request and cleared in the
	/// matching result handler. While set, both buttons are ignored.
	/// </summary>
	private bool isWaitingBuyResult = false;
	
	/// <summary>
	/// Caches child transforms by name and starts with the detail panel hidden. A missing child
	/// makes FindChild return null, and the next member access then throws.
	/// </summary>
	private void Awake()
	{
		this.boxPartnerListTr = transform.FindChild("box_partner_list");
		this.boxSelectCardTr = transform.FindChild("box_select_card");
		this.cardRootTr = transform.FindChild("card_root");
		this.boxCardInfoBGObj = transform.FindChild("box_info_BG").gameObject;
		this.boxCardInfoBGObj.SetActive(false);
		var boxCardInfoTr = boxCardInfoBGObj.transform.FindChild("box_info");
		this.spriteGrade = boxCardInfoTr.FindChild("sprite_grade").GetComponent<UISprite>();
		this.labelPartnerName = boxCardInfoTr.FindChild("label_partner_name").GetComponent<UILabel>();
		this.labelPartnerClass = boxCardInfoTr.FindChild("label_partner_class").GetComponent<UILabel>();
		this.modelRootTr = transform.FindChild("model_root");
		boxPartnerListTr.FindChild("label_title").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(TextForUI.PARTNER_UI_GACHA_CARD_LIST);
		boxSelectCardTr.FindChild("label_title").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(TextForUI.PARTNER_UI_GACHA_SELECT_CARD);
		
		//dictionary for animation-state.
		dicAnimStateName.Add(ECardAnim.IN, CONSTANTS.ANIM_CLIP_CARD_INTRODUCE);
		dicAnimStateName.Add(ECardAnim.FLIP, CONSTANTS.ANIM_CLIP_CARD_FLIP);
		dicAnimStateName.Add(ECardAnim.FEAR, CONSTANTS.ANIM_CLIP_CARD_FEAR);
		dicAnimStateName.Add(ECardAnim.COLLECT, CONSTANTS.ANIM_CLIP_CARD_COLLECT);
		dicAnimStateName.Add(ECardAnim.SHUFFLE, CONSTANTS.ANIM_CLIP_CARD_SHUFFLE);
		dicAnimStateName.Add(ECardAnim.STOP_FEAR, CONSTANTS.ANIM_CLIP_CARD_FEAR);
		dicAnimStateName.Add(ECardAnim.STOP_SHUFFLE, CONSTANTS.ANIM_CLIP_CARD_STOP_SHUFFLE);
	}
	
	/// <summary>
	/// Starts the show or hide tweens. Calls made while an earlier tween is still running are
	/// dropped until an EndMoving method clears isShown. The button and cost widgets are only
	/// looked up here, so SetCurCost and SetCardAnimation need this method to have run at least
	/// once.
	/// </summary>
	public void SetPartnerGachaUI(bool show)
	{
		if(isShown)
			return;
		
		isShown = true;
		
		// Hides the card prefab before the tween. EndMovingRootUIBGForShow turns it back on
		// through UpdateQuestUIControl.
		if(null != objAnimationObj)
			objAnimationObj.SetActive(false);
		boxPartnerListTr.GetComponent<ToggleTweenPosition>().ChangeTo(show, gameObject, show ? TextForCallback.ON_END_MOVING_ROOT_UI_BG_FOR_SHOW : TextForCallback.ON_END_MOVING_ROOT_UI_BG_FOR_HIDE, false);
		boxPartnerListTr.GetComponent<ToggleTweenAlpha>().ChangeTo(show, false, null, false);
		boxSelectCardTr.GetComponent<ToggleTweenPosition>().ChangeTo(show, null, string.Empty, false);
		boxSelectCardTr.GetComponent<ToggleTweenAlpha>().ChangeTo(show, false, null, false);
		
		btnRecruit = boxSelectCardTr.FindChild("btn_recruit").GetComponent<UI_TweenScaleButton>();
		boxSelectCardTr.FindChild("label_recruit").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(TextForUI.PARTNER_UI_GACHA_RECURIT_BUTTON);
		labelNeedCash = boxSelectCardTr.FindChild("label_need_cash").GetComponent<UILabel>();
		spriteNeedCash = boxSelectCardTr.FindChild("sprite_need_cash").GetComponent<UISprite>();
		btnRemove = boxSelectCardTr.FindChild("btn_remove").GetComponent<UI_TweenScaleButton>();
		boxSelectCardTr.FindChild("label_remove").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(TextForUI.PARTNER_UI_GACHA_REMOVE_BUTTON);
	}
	
	/// <summary>
	/// Replaces the slot data with one entry per string. Each string is split on the first
	/// character of the common divisor; field 0 is the slot partner id and field 1 the ticket
	/// price. For example, fields 12 and 300 give listSlotPartnerID [12] and listTicketPrice [300].
	/// A missing divisor or non-numeric text throws.
	/// </summary>
	public void SetSelectPartner(string[] names, int slot = 0, int purchaseID = 0)
	{
		this.standardSlot = slot;
		this.standardCard = purchaseID;
		
		this.listSlotPartnerID.Clear();
		this.listTicketPrice.Clear();
		
		foreach(string data in names)
		{
			var items = data.Split(TextForSetting.SETTING_FUNCTIONAL_COMMON_DIVISOR[0]);
			this.listSlotPartnerID.Add(int.Parse(items[0]));
			this.listTicketPrice.Add(int.Parse(items[1]));
		}
	}
	
	/// <summary>
	/// Prices the next draw from the PARTNER_GACHA shop row for partnerGachaLevel + 1. For example,
	/// level 2 reads row 3. A price type outside the four handled ones leaves the currency sprite
	/// name empty.
	/// </summary>
	public void SetCurCost()
	{
		GameDB.SShopData info = AbstractSingleton<GameDB>.Instance.GetShopData((int)Definitions.EShopData.PARTNER_GACHA, Network.Instance.GetMyInfo().partnerGachaLevel + 1, 0);
		
		this.labelNeedCash.text = info.Price.ToString();
		
		string tex = string.Empty;
		if(info.PriceType == (int)ETypePrice.EVENT)
		{
			tex = CONSTANTS.UI_COMMON_COIN_EVENT;
		}
		else if(info.PriceType == (int)ETypePrice.COIN)
		{
			tex = CONSTANTS.UI_COMMON_COIN;
		}
		else if(info.PriceType == (int)ETypePrice.CREDIT)
		{
			tex = CONSTANTS.UI_COMMON_CASH;
		}
		else if(info.PriceType == (int)ETypePrice.TICKET)
		{
			tex = CONSTANTS.UI_COMMON_TICKET;
		}
		
		this.spriteNeedCash.spriteName = tex;
	}
	
	/// <summary>
	/// Clears the tween guard, then prices and deals the cards. Both steps need the widgets that
	/// SetPartnerGachaUI looked up.
	/// </summary>
	public void EndMovingRootUIBGForShow()
	{
		isShown = false;
		
		SetCurCost();
		
		//start animation.
		UpdateQuestUIControl();
	}
	
	/// <summary>
	/// Clears the tween guard and asks the common GUI to hide this screen and remove its dim layer.
	/// </summary>
	public void EndMovingRootUIBGForHide()
	{
		isShown = false;
		
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowPartnerGachaUI(false);
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().FadeDimLayer(false);
	}
	
	/// <summary>
	/// Builds the six cards on the first call by finding children named back + n and back + n +
	/// front for n from 1 to 6. Later calls only reactivate the prefab. It then deals the slot data
	/// and plays IN.
	/// </summary>
	private void UpdateQuestUIControl()
	{
		Transform parent = transform.FindChild("card_root");
		AbstractSingleton<Logger>.Instance.DE_LOG("card_root.position : " + parent.position + ", localposition : " + parent.localPosition);
		
		if(null != objAnimationObj)
		{
			objAnimationObj.SetActive(true);
		}
		else
		{
			objAnimationObj = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PARTNER_GACHA_3D, typeof(GameObject)) as GameObject) as GameObject;
			objAnimationObj.transform.parent = cardRootTr;
			objAnimationObj.transform.localScale = Vector3.one;
			objAnimationObj.transform.localRotation = Quaternion.identity;
			objAnimationObj.transform.localPosition = Vector3.zero;
			
			objAnimationObj.animation.playAutomatically = false;
			objAnimationObj.animation.cullingType = AnimationCullingType.BasedOnRenderers;
			
			for (int index = 1; index <= 6; index += 1)
			{
				GameObject backCard = objAnimationObj.transform.FindChild(TextForUI.PARTNER_CARD_BACK + index).gameObject;
				GameObject frontCard = objAnimationObj.transform.FindChild(TextForUI.PARTNER_CARD_BACK + index + TextForUI.PARTNER_CARD_FRONT).gameObject;
				
				listCardObj.Add(new CardObjClass(backCard, frontCard));
			}
			
			Transform animTr = listCardObj[0].frontObj.transform;
			AbstractSingleton<Logger>.Instance.DE_LOG("anim.position : " + animTr.position + ", localposition : " + animTr.localPosition);
		}
		
		// Cards past the end of the slot lists are set face down. Entries past the sixth are
		// ignored. The click handler is registered again on every call, and each card passes its
		// own CardObjClass as the callback data.
		for (int index = 0; index < 6; index += 1)
		{
			if(listSlotPartnerID.Count > index)
			{
				listCardObj[index].SetData(listSlotPartnerID[index], listTicketPrice[index]);
			}
			else
			{
				listCardObj[index].SetData(0, 0);
			}
			
			listCardObj[index].partnerIcon.SetOnClickFunctionWithParam(gameObject, TextForCallback.ON_TOUCH_PARTNER_CARD, false, listCardObj[index]);
		}
		
		SetCardAnimation(ECardAnim.IN);
	}
	
	/// <summary>
	/// Routes a card touch by the current animation. In FLIP or STOP_FEAR it opens the detail
	/// panel. In FEAR it remembers the card and asks to confirm removal. In any other state it does
	/// nothing and leaves pickCard null.
	/// </summary>
	public void TouchPartnerCard(object data)
	{
		pickCard = null;
		
		var card = (CardObjClass)data;
		
		switch(showECardAnim)
		{
			case ECardAnim.FLIP:
			case ECardAnim.STOP_FEAR:
			
				ShowSelectCardInfo(card.partnerID);
			break;
			
			case ECardAnim.FEAR:
				
				pickCard = card;
				// Uses the same shop row as SetCurCost (level + 1), so the popup quotes the price
				// shown on screen. Pressing the popup leads to RemoveCardConfirm, which needs
				// pickCard set here.
				var removeInfo = AbstractSingleton<GameDB>.Instance.GetShopData((int)Definitions.EShopData.PARTNER_GACHA, Network.Instance.GetMyInfo().partnerGachaLevel + 1, 0);
				string pickMsg = string.Format(AbstractSingleton<GameDB>.Instance.GetText(TextForUI.PARTNER_REMOVE_TEXT_COST), pickCard.partnerName,
						Definitions.GetPriceText((Currency)removeInfo.PriceType, removeInfo.Price));
				
				AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(AbstractSingleton<GameDB>.Instance.GetText(TextForUI.COMMON_NOTICE), pickMsg, true, gameObject, TextForCallback.CONFIRM_REMOVE_CARD, UIWidget.Pivot.Center, string.Empty, string.Empty, null, false);
			break;
		}
	}
	
	/// <summary>
	/// Fills the detail panel for a partner. If the panel is closed, it opens with a tween and
	/// hands the player data along so the model appears when the tween ends; if it is already open,
	/// the model is swapped at once. Labels and skills are filled either way.
	/// </summary>
	private void ShowSelectCardInfo(int partnerID)
	{
		if(isWaitingRemoveResult)
			return;
		
		var partnerinfo = MainManager.GetAnyPlayerInfo(partnerID, 0, 0, 0, true);
		
		//show card information.
		if(!boxCardInfoBGObj.activeInHierarchy)	//open card info window. and show 3d object.
		{
			isWaitingRemoveResult = true;
			
			boxCardInfoBGObj.SetActive(true);
			boxCardInfoBGObj.GetComponent<ToggleTweenAlpha>().ChangeTo(true, false, null, false);
			boxCardInfoBGObj.GetComponent<ToggleTweenPosition>().ChangeTo(true, new CallbackHandler(gameObject, TextForCallback.TOGGLE_POSISION_END, false), false, partnerinfo);
		}
		else	//show 3d object.
		{
			ShowPartner3DObject(partnerinfo);
		}
		
		GameDB.PC_Status pcInfo;
		if(AbstractSingleton<GameDB>.Instance.GetData(partnerID, out pcInfo, true))
		{
			// Clamps the grade to the icon array. Grade 0 or 1 gives index 0, grade 3 gives index
			// 2, and with five icons grade 7 gives min(6, 4) = 4.
			int idx = Mathf.Min(Mathf.Max(pcInfo.Grade - 1, 0), CONSTANTS.PARTNER_GRADE_ICON.Length-1);
			
			spriteGrade.GetComponent<UISprite>().spriteName = CONSTANTS.PARTNER_GRADE_ICON[idx];
			labelPartnerName.GetComponent<UILabel>().text = pcInfo.GetCharacterName();
			labelPartnerClass.GetComponent<UILabel>().text = pcInfo.GetClassNameColor();
			
			int coolTimeType = 0;
			int upTimeType = 1;
			string[] skillIconName = new string[2];
			string[] skillCost = new string[2];
			string[] skillName = new string[2];
			string[] skillDis = new string[2];
			
			// Sorts skills into two display slots: cooltime goes to slot 0 and uptime to slot 1.
			// Other types are not displayed, and a later skill of the same type overwrites an
			// earlier one. The cost text is the skill's S_Level, a new line, then NextSkillLevel.
			var skillLevel = partnerinfo.GetSkillList(false);
			bool isHaveSkill = true;
			
			if(null != skillLevel)
			{
				for (int index = 0; index < skillLevel.Length; index += 1)
				{
					int assignedType = -1;
					
					GameDB.Skills skill;
					if(AbstractSingleton<GameDB>.Instance.GetData(skillLevel[index], out skill))
					{
						if((int)(SkillType.COOLTIME) == skill.Type2)
						{
							assignedType = coolTimeType;
						}
						else if((int)(SkillType.UPTIME) == skill.Type2)
						{
							assignedType = upTimeType;
						}
						
						int playerSkillLevel = skill.NextSkillLevel(partnerinfo);
						
						if(-1 != assignedType)
						{
							GameDB.Skills playerSkills = skill.NextSkill(partnerinfo);
							
							skillIconName[assignedType] = playerSkills.S_Icon;
							skillCost[assignedType] = playerSkills.S_Level + CONSTANTS.NEW_LINE + playerSkillLevel;
							skillName[assignedType] = AbstractSingleton<GameDB>.Instance.GetText(playerSkills.NameID);
							skillDis[assignedType] = playerSkills.GetDescription();
						}
						
						if(skill.S_Level < playerSkillLevel)
						{
							isHaveSkill = false;
						}
					}
				}
				
				// With both slots filled, it writes skill_1 and skill_2 in order, stopping at the
				// first missing child.
				if(!string.IsNullOrEmpty(skillIconName[coolTimeType]) && !string.IsNullOrEmpty(skillIconName[upTimeType]))
				{
					for (int index = 0; index < skillIconName.Length; index += 1)
					{
						Transform skillTr = boxCardInfoBGObj.transform.FindChild(TextForUI.PARTNER_CARD_SKILL + (index + 1));
						if(null == skillTr)
							break;
						
						skillTr.FindChild(CONSTANTS.UI_COMMON_SPRITE).GetComponent<UISprite>().spriteName = skillIconName[index];
						skillTr.FindChild(CONSTANTS.UI_COMMON_LABEL_COST).GetComponent<UILabel>().text = skillCost[index];
						skillTr.FindChild(CONSTANTS.UI_COMMON_LABEL_SKILL_NAME).GetComponent<UILabel>().text = skillName[index];
						skillTr.FindChild(CONSTANTS.UI_COMMON_LABEL_SKILL_DESCRIPT).GetComponent<UILabel>().text = skillDis[index];
					}
				}
				else
				{
					// With only one slot filled, skill_1's background is hidden and skill_2 gets
					// that skill. With neither filled, skill_2 is written from the empty uptime
					// slot.
					int idx2;
					if(string.IsNullOrEmpty(skillIconName[coolTimeType]))
					{
						idx2 = upTimeType;
					}
					else
					{
						idx2 = coolTimeType;
					}
					
					boxCardInfoBGObj.transform.FindChild("skill_1/bg").gameObject.SetActive(false);
					Transform skillTr = boxCardInfoBGObj.transform.FindChild("skill_2");
					skillTr.FindChild(CONSTANTS.UI_COMMON_SPRITE).GetComponent<UISprite>().spriteName = skillIconName[idx2];
					skillTr.FindChild(CONSTANTS.UI_COMMON_LABEL_COST).GetComponent<UILabel>().text = skillCost[idx2];
					skillTr.FindChild(CONSTANTS.UI_COMMON_LABEL_SKILL_NAME).GetComponent<UILabel>().text = skillName[idx2];
					skillTr.FindChild(CONSTANTS.UI_COMMON_LABEL_SKILL_DESCRIPT).GetComponent<UILabel>().text = skillDis[idx2];
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Clears the panel busy flag, replaces any earlier model with a newly generated one under
	/// modelRootTr, and resets its local transform. Destroy takes effect at the end of the frame,
	/// so the old and new models coexist until then.
	/// </summary>
	public void ShowPartner3DObject(object data)
	{
		isWaitingRemoveResult = false;
		
		var partnerinfo = (Player)data;
		
		if(null != partner3DObj)
		{
			Destroy(partner3DObj);
		}
		
		partner3DObj = MainManager.GenerateCharacter("model_root", partnerinfo, false, false);
		partner3DObj.transform.parent = modelRootTr;
		partner3DObj.transform.localScale = Vector3.one;
		partner3DObj.transform.localPosition = Vector3.zero;
		partner3DObj.transform.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Closes the detail panel. The model is removed at once; the panel fades and slides out, and
	/// HiddenCardInfo finishes the job. It does nothing while a panel tween is running.
	/// </summary>
	public void HideCardInfo()
	{
		if(isWaitingRemoveResult)
			return;
		
		if(null != partner3DObj)
		{
			Destroy(partner3DObj);
		}
		
		if(boxCardInfoBGObj.activeInHierarchy)
		{
			isWaitingRemoveResult = true;
			
			boxCardInfoBGObj.GetComponent<ToggleTweenAlpha>().ChangeTo(false, false, new CallbackHandler(gameObject, TextForCallback.TOGGLE_ALPHA_END, false), false);
			boxCardInfoBGObj.GetComponent<ToggleTweenPosition>().ChangeTo(false, null, string.Empty, false);
		}
	}
	
	/// <summary>
	/// End step of the close tween. It clears the busy flag and deactivates the panel, so the next
	/// ShowSelectCardInfo takes the open-with-tween path.
	/// </summary>
	public void HiddenCardInfo()
	{
		isWaitingRemoveResult = false;
		
		boxCardInfoBGObj.SetActive(false);
	}
	
	/// <summary>
	/// Records the state first, so showECardAnim changes even for NONE or when the clip is missing;
	/// in those cases nothing else happens. Buttons are enabled in FLIP, STOP_FEAR and STOP_SHUFFLE
	/// and disabled in the other states. Cards are dimmed only in FEAR.
	/// </summary>
	private void SetCardAnimation(ECardAnim cardAnim)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("value : ");
		
		showECardAnim = cardAnim;
		if(ECardAnim.NONE == cardAnim)
			return;
		
		AnimationState state = objAnimationObj.animation[dicAnimStateName[cardAnim]];
		
		if(null != state)
		{
			bool isEnableSet = true;
			bool useLoop = false;
			
			switch(cardAnim)
			{
			// Cancels any pending call before rescheduling, so repeated IN leaves only one call to
			// that method, due one second later.
			case ECardAnim.IN:
				CancelInvoke(TextForSfx.SFX_UPDATEGAUGE);
				Invoke(TextForSfx.SFX_UPDATEGAUGE, 1.0f);
				btnRecruit.EnableScaling(false, true);
				btnRemove.EnableScaling(false, true);
			break;
			
			case ECardAnim.FLIP:
				btnRecruit.EnableScaling(true, true);
				btnRemove.EnableScaling(true, true);
			break;
			
			case ECardAnim.FEAR:
				btnRecruit.EnableScaling(false, true);
				btnRemove.EnableScaling(false, true);
				isEnableSet = false;
				useLoop = true;
			break;
			
			case ECardAnim.STOP_FEAR:
				isEnableSet = true;
				useLoop = false;
				btnRecruit.EnableScaling(true, true);
				btnRemove.EnableScaling(true, true);
			break;
			
			case ECardAnim.COLLECT:
				btnRecruit.EnableScaling(false, true);
				btnRemove.EnableScaling(false, true);
			break;
				
			case ECardAnim.SHUFFLE:
				btnRecruit.EnableScaling(false, true);
				btnRemove.EnableScaling(false, true);
				useLoop = true;
			break;
				
			case ECardAnim.STOP_SHUFFLE:
				btnRecruit.EnableScaling(true, true);
				btnRemove.EnableScaling(true, true);
			break;
			}
			
			foreach(var card in listCardObj)
			{
				card.partnerIcon.ShowDimLayer(!isEnableSet);
			}
			
			// FEAR and SHUFFLE loop until another state replaces them. The rest clamp and hold
			// their last frame. Time is reset to 0 so a state that is already playing restarts
			// from the beginning.
			state.wrapMode = useLoop ? WrapMode.Loop : WrapMode.ClampForever;
			state.time = 0;
			bool play = objAnimationObj.animation.Play(dicAnimStateName[cardAnim]);
			AbstractSingleton<Logger>.Instance.DE_LOG("objAnimation.Play(" + cardAnim);
		}
	}
	
	/// <summary>
	/// Plays FLIP. It is a separate parameterless method so it can be scheduled by name.
	/// </summary>
	private void SetFlipForInvoke()
	{
		SetCardAnimation(ECardAnim.FLIP);
	}
	
	/// <summary>
	/// Enters FEAR, the card-picking mode for removal. Ticket prices skip the CanBuy check; other
	/// currencies need CanBuy to pass. Nothing happens while a shop request is pending.
	/// </summary>
	public void TouchRemoveButton()
	{
		if(isWaitingBuyResult)
			return;
		
		var removeInfo = AbstractSingleton<GameDB>.Instance.GetShopData((int)Definitions.EShopData.PARTNER_GACHA, Network.Instance.GetMyInfo().partnerGachaLevel + 1, 0);
		if(removeInfo.PriceType == (int)ETypePrice.TICKET || Network.Instance.CanBuy((Currency)removeInfo.PriceType, removeInfo.Price, true))
			SetCardAnimation(ECardAnim.FEAR);
	}
	
	/// <summary>
	/// On yes, it sends a buy for the level + 1 shop row, using the picked card's slot, and blocks
	/// further requests. On yes or no, it leaves FEAR through STOP_FEAR.
	/// </summary>
	public void RemoveCardConfirm(bool result)
	{
		if(result)
		{
			isWaitingBuyResult = true;
			var gachaInfo = AbstractSingleton<GameDB>.Instance.GetShopData((int)Definitions.EShopData.PARTNER_GACHA, Network.Instance.GetMyInfo().partnerGachaLevel + 1, 0);
			Network.Instance.SendShopBuyItem(gachaInfo.ID, pickCard.slot, new CallbackHandler(gameObject, "NetworkRemoveCardResult", false));
		}
		
		SetCardAnimation(ECardAnim.STOP_FEAR);
	}
	
	//buy.
	public void NetworkRemoveCardResult(object data)
	{
		// Clears the flag before the result check, so a failed removal still unblocks the buttons.
		isWaitingBuyResult = false;
		
		int result = (int)data;
		
		// Any result but ERR_FAIL (a success hands on the shop id) turns the picked card face down.
		// pickCard is set by a touch during FEAR, before the confirm popup.
		if((int)FLASH_ERR.ERR_FAIL != result)
		{
			pickCard.SetData(0, 0);
		}
		
		// Re-reads the cost for the current partnerGachaLevel + 1 after every result.
		SetCurCost();
	}
	
	//gacha.
	public void TouchRecruitButton()
	{
		if(isWaitingBuyResult)
			return;
		
		if(boxCardInfoBGObj.activeInHierarchy)
		{
			HideCardInfo();
		}
		
		isWaitingBuyResult = true;
		CancelInvoke("SetCardAnimShuffleForInvoke");
		
		SetCardAnimation(ECardAnim.COLLECT);
		Invoke("SetCardAnimShuffleForInvoke", 3.5f);
	}
	
	/// <summary>
	/// SHUFFLE loops until NetworkResultRecruit switches to STOP_SHUFFLE.
	/// </summary>
	public void SetCardAnimShuffleForInvoke()
	{
		SetCardAnimation(ECardAnim.SHUFFLE);
		Invoke("SendShopGachaForInvoke", 1.0f);
	}
	
	public void SendShopGachaForInvoke()
	{
		// Requests one partner draw. The reply goes to the ON_RECEIVE_SEND_GACHA_RESULT callback.
		Network.Instance.SendShopGacha((byte)EGachaType.PARTNER, (byte)1, new CallbackHandler(gameObject, TextForCallback.ON_RECEIVE_SEND_GACHA_RESULT, false));
	}
	
	//result recruit
	public void NetworkResultRecruit(object data)
	{
		// A result of 0 means success. Only the first drawn partner is used: it fills the gain
		// popup, and every card is dealt that partner with slot 0. On any result STOP_SHUFFLE
		// runs, which stops the shuffle loop and enables the buttons again.
		isWaitingBuyResult = false;
		
		var gachaResult = (ShopGachaRequestCommand.ShopGachaRequestCommandResult)data;
		
		if(0 == gachaResult.result)
		{
			GameDB.PC_Status slotPick;
			
			bool getPartnerName = AbstractSingleton<GameDB>.Instance.GetData(gachaResult.partnerList[0].byClass, out slotPick, true);
			
			bool showPopup = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGainPartnerPopup(gachaResult.partnerList[0].byClass, false, 
					new CallbackHandler(gameObject, TextForCallback.ON_CLICK_GAIN_PARTNER_GACHA_POPUP_OK_BUTTON, false), false, false,
					standardSlot, standardCard, new CallbackHandler(gameObject, TextForCallback.ON_CLICK_GAIN_PARTNER_GACHA_POPUP_RETRY_BUTTON, false), false);
			
			foreach(var card in listCardObj)
			{
				card.SetData(0, slotPick.ID);
			}
		}
		
		SetCardAnimation(ECardAnim.STOP_SHUFFLE);
	}
	
	/// <summary>
	/// Hides the gain popup and buys the standardCard shop item again with slot 0. A standardCard
	/// of 0 skips the request.
	/// </summary>
	private void InvokeBuyRetry()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("InvokeBuyRetry");
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideGainPartnerPopup();
		
		if(standardCard != 0)
		{
			Network.Instance.SendShopBuyItem(standardCard, 0, new CallbackHandler(gameObject, TextForCallback.ON_RECEIVE_SEND_BUY_PARTNER_GACHA_RESULT, false));
		}
	}
	
	//retry
	public void NetworkBuyPartnerGachaCallback(object data)
	{
		int value;
		if(int.TryParse(data.ToString(), out value))
		{
			CloseGainPartnerPopup(null);
			return;
		}
		
		var strData = (List<string>)data;
		
		GameDB.SShopData shopInfo;
		if(AbstractSingleton<GameDB>.Instance.GetData(standardCard, out shopInfo))
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowPartnerGachaUI(true, strData.ToArray(), shopInfo.ID, shopInfo.NextDiscountID);
		}
	}
	
	/// <summary>
	/// Leaves the screen after the gain popup. It refreshes the partner UI and lobby UI if they
	/// exist and clears gainNewPartner. The hide tween is skipped if a show or hide tween is still
	/// running.
	/// </summary>
	public void CloseGainPartnerPopup(object data)
	{
		AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideGainPartnerPopup();
		
		var partnerUI = AbstractGlobalInstance<PartnerUIControl>.GetGlobalInstance();
		if(null != partnerUI)
		{
			partnerUI.ReloadDataAndShowPartnerUI();
		}
		
		SetPartnerGachaUI(false);
		
		Network.Instance.GetMyInfo().gainNewPartner = false;
		
		var lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if(null != lobbyUI)
		{
			lobbyUI.UpdateLobbyUIControl();
		}
	}
	
	/// <summary>
	/// Reports whether the GameObject is active in the hierarchy. This is not the same as the
	/// isShown field.
	/// </summary>
	public bool IsShown()
	{
		return this.gameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// A tap outside first cancels removal picking. Only if FEAR is not active does it close an
	/// open detail panel. Otherwise it does nothing.
	/// </summary>
	public void TouchBlockLayer()
	{
		if(showECardAnim == ECardAnim.FEAR)
		{
			SetCardAnimation(ECardAnim.STOP_FEAR);
		}
		else if(boxCardInfoBGObj.activeInHierarchy)
		{
			HideCardInfo();
		}
	}
	
	/// <summary>
	/// Behaves the same as TouchBlockLayer: it cancels FEAR first, then closes the detail panel.
	/// </summary>
	public void OnClickHideBtn()
	{
		if(showECardAnim == ECardAnim.FEAR)
		{
			SetCardAnimation(ECardAnim.STOP_FEAR);
		}
		else if(boxCardInfoBGObj.activeInHierarchy)
		{
			HideCardInfo();
		}
	}
}
