/*
 * Shows a details panel for one selected partner Player: its grade icon, name, AP cost and charge,
 * class level and experience gauge, a generated character preview, and its active and passive
 * skill text. Awake looks up every child widget once by hierarchy path, and the other methods rely
 * on those references. SetSelectedPartnerData is the entry point. A null player goes to Reset.
 * Otherwise it fills the base info, rebuilds the preview, passes the skill ID array through
 * SetSkillInfo to SetSelectSkillInfo, and opens the description bubble. The bubble hides itself
 * five seconds after its show tween finishes, and TouchCloseButton tears the panel down and fires
 * the callback stored by SetCloseCallback.
 */
using UnityEngine;

public class PartnerInfoUIControl : MonoBehaviour
{
	/// <summary>
	/// Name of a method passed as a string to Invoke and CancelInvoke. Renaming
	/// DescriptionHideForInvoke without updating this breaks hiding silently, with no compile
	/// error.
	/// </summary>
	const string HIDE_INVOKE_METHOD = "DescriptionHideForInvoke";
	
	Transform	    baseSet;
	UISprite	    grade;
	UILabel		    name_label;
	UILabel		    ap_label;
	UILabel		    apCharge_label;
	ToggleTweenAlpha    tween_button;
	UISprite            tween_background;
	UILabel             tween_description;
	CallbackHandler     tween_handler;
	
	UISprite	    skillClass_image;
	UILabel		    skillClass_level;
	UILabel		    skillClass_exp;
	UILabel		    skillClass_text;
	UISprite	    skillClass_gauge;

	Transform	    skill_set;
	Transform	    skillDetailInfo_set;
	ToggleTweenAlpha    skillActive_button;
	ToggleTweenAlpha    skillPassive_button;
	UILabel		    skillActive_level;
	UILabel		    skillPassive_level;
	UILabel		    skillName_label;
	UILabel		    skillPower_label;

	Transform	    textRoot;
	Vector3		    detailInfoDefaultPos;
	UILabel		    classExplain;
	UILabel		    classContent;
	UISprite	    classButton;

	/// <summary>
	/// IDs of the active and passive skill found by SetSkillInfo. 0 means no such skill, and
	/// SetSelectSkillInfo stops early when the chosen ID is 0.
	/// </summary>
	ushort		    sActiveSkillID			= 0;
	ushort		    sPassiveSkillID			= 0;
	
	Transform	    iconRoot			= null;
	/// <summary>
	/// Partner currently displayed. A null value makes TouchInfoButton do nothing; the value is
	/// also passed to GenerateCharacter, NextSkillLevel and GetSkillRequireLevelString.
	/// </summary>
	Player		    sTarget				= null;
	/// <summary>
	/// Preview object created by ShowPartnerModel. It is destroyed in Reset, in TouchCloseButton
	/// and before each rebuild, so at most one exists at a time.
	/// </summary>
	GameObject	    sIconShowObject			= null;

	bool		    sActiveSkillSelected		= false;
	ushort		    sCurrentSelectedSkID		= 0;

	CallbackHandler	    sCallbackHandler		= null;
	
	void Awake()
	{
		// Every lookup below goes by a fixed path. If a path no longer matches the prefab,
		// FindChild returns null and the chained GetComponent call throws here.
		Transform baseSetTransform		= transform.FindChild("Base Set");
		baseSet				= baseSetTransform.FindChild("info_group_set/info_icon_root");

		grade				= baseSetTransform.FindChild("info_group_set/grade_set/info_grade").
								   GetComponent<UISprite>();
		name_label			= baseSetTransform.FindChild("info_group_set/grade_set/info_name").
								   GetComponent<UILabel>();
		ap_label			= baseSetTransform.FindChild("info_group_set/info_apCost/Value").
								   GetComponent<UILabel>();
		apCharge_label			= baseSetTransform.FindChild("info_group_set/info_apCost/Timespan").
								   GetComponent<UILabel>();
		tween_button			= baseSetTransform.FindChild("info_group_set/info_description/info_btn").
								   GetComponent<ToggleTweenAlpha>();
		tween_background		= baseSetTransform.FindChild("info_group_set/info_description/background").
								   GetComponent<UISprite>();
		tween_description		= baseSetTransform.FindChild("info_group_set/info_description/indicator/Label").
								   GetComponent<UILabel>();
		// The description, once shown, starts its own hide timer (DescriptionShown).
		tween_handler			= new CallbackHandler(gameObject, 
									      "DescriptionShown", 
									      false);

		skillClass_image		= baseSetTransform.FindChild("skill_class_exp/class_texture").
								   GetComponent<UISprite>();
		skillClass_level		= baseSetTransform.FindChild("skill_class_exp/num_text1").
								   GetComponent<UILabel>();
		skillClass_exp			= baseSetTransform.FindChild("skill_class_exp/num_text2").
								   GetComponent<UILabel>();
		skillClass_text			= baseSetTransform.FindChild("skill_class_exp/fill_text").
									GetComponent<UILabel>();
		skillClass_gauge		= baseSetTransform.FindChild("skill_class_exp/class_gauge").
									GetComponent<UISprite>();

		Transform infomation_set	= baseSetTransform.FindChild("info_set");
		skill_set			= infomation_set.FindChild("skill_set");
		skillDetailInfo_set		= infomation_set.FindChild("skillInfo_set");
		skillActive_button		= infomation_set.FindChild("Skill_Icon/togglebutton").GetComponent<ToggleTweenAlpha>();
		skillPassive_button		= infomation_set.FindChild("Skill_Icon2/togglebutton").GetComponent<ToggleTweenAlpha>();
		skillActive_level		= infomation_set.FindChild("Skill_Icon/text_lvh_Active").
								       GetComponent<UILabel>();
		skillPassive_level		= infomation_set.FindChild("Skill_Icon2/text_lvh_Passive").
								       GetComponent<UILabel>();
		skillName_label			= infomation_set.FindChild("Skill_name_Label").
								       GetComponent<UILabel>();
		skillPower_label		= infomation_set.FindChild("text_power").GetComponent<UILabel>();

		UI_TweenScaleButton activeButton	= baseSetTransform.FindChild("info_group_set/skill_btns/skillActive_info").
											  GetComponent<UI_TweenScaleButton>();
		UI_TweenScaleButton passiveButton   = baseSetTransform.FindChild("info_group_set/skill_btns/skillPassive_info").
											  GetComponent<UI_TweenScaleButton>();

		// The skill button group is parked at UI_HIDE_POS rather than deactivated. Both buttons
		// are still left undimmed and touchable.
		baseSetTransform.FindChild("info_group_set/skill_btns").localPosition = InGameUIControl.UI_HIDE_POS;

		activeButton.SetDimmed(false);
		activeButton.EnableTouch(true);
		passiveButton.SetDimmed(false);
		passiveButton.EnableTouch(true);

		Transform subDescriptionTransform	= transform.FindChild("SubDescription");
		classExplain   = subDescriptionTransform.FindChild("Skll_class_name").GetComponent<UILabel>();
		classContent   = subDescriptionTransform.FindChild("SkillDescription").GetComponent<UILabel>();
		classButton	   = subDescriptionTransform.FindChild("background").GetComponent<UISprite>();
		textRoot	   = subDescriptionTransform.FindChild("Text");

		// Remembered so SetSelectSkillInfo can snap the scrolled text back to its start each time
		// a skill is shown.
		detailInfoDefaultPos = textRoot.localPosition;
		iconRoot = baseSetTransform.FindChild("icon_root");

		baseSetTransform.FindChild("acquire_text").GetComponent<UILabel>().text	= GameDB.Instance.GetText(64100);
		baseSetTransform.FindChild("upgrade_text").GetComponent<UILabel>().text	= GameDB.Instance.GetText(64101);
		baseSetTransform.FindChild("gil_cost_text").GetComponent<UILabel>().text	= GameDB.Instance.GetText(40056);
		baseSetTransform.FindChild("exp_cost_text").GetComponent<UILabel>().text	= GameDB.Instance.GetText(26019);
	}

	/// <summary>
	/// Hides the skill panels and the base info, clears the labels, puts back the default class
	/// description, and resizes its background through SetPartnerClassDescription. Finally it
	/// destroys any preview object.
	/// </summary>
	public void Reset()
	{
		skill_set.localPosition						= InGameUIControl.UI_HIDE_POS;
		skillDetailInfo_set.localPosition			= InGameUIControl.UI_HIDE_POS;
		skillActive_button.ChangeToShow(false);
		skillPassive_button.ChangeToShow(false);

		skillClass_image.spriteName					= string.Empty;
		skillClass_gauge.fillAmount					= 0.0f;
		skillClass_text.text						= string.Empty;
		skillClass_exp.text							= string.Empty;
		ap_label.text								= string.Empty;
		classExplain.text							= string.Empty;
		classContent.text							= string.Empty;
		skillName_label.text						= string.Empty;
		skillPower_label.text						= string.Empty;

		SetPartnerClassDescription(GameDB.Instance.GetText(64007));

		baseSet.localPosition						= InGameUIControl.UI_HIDE_POS;

		if (null != sIconShowObject)
			Destroy(sIconShowObject);
	}
	
	public void TouchInfoButton(GameObject sender)
	{
		if (null == sTarget)
			return;

		// A pending hide is cancelled first. A repeat tap therefore restarts the full five-second
		// display, and an older timer cannot close the new bubble early.
		CancelInvoke(HIDE_INVOKE_METHOD);

		tween_button.ChangeTo(true, 
				      false, 
				      tween_handler, 
				      false);
	}

	/// <summary>
	/// Runs through tween_handler once the show tween completes, and starts the five-second hide
	/// timer. The data argument is ignored.
	/// </summary>
	public void DescriptionShown(object data)
	{
		Invoke(HIDE_INVOKE_METHOD, 5.0f);
	}

	public void DescriptionHideForInvoke()
	{
		tween_button.ChangeTo(false, 
				      false, 
				      null, 
				      false);
	}
	
	public void TouchSkillButton(GameObject sender)
	{
		// Only the exact name "skillActive_info" selects the active skill. Any other sender name
		// selects the passive one.
		SetSelectSkillInfo((sender.name == "skillActive_info"));
	}
	
	public void SetSelectedPartnerData(Player info)
	{
		// The target is stored before the null check, so a null call also clears sTarget. Later
		// info taps are then ignored.
		sTarget				= info;

		if (info == null)
		{
			Reset();
			return;
		}

		baseSet.localPosition		= new Vector3(0.0f,
					      0.0f,
					      0.0f);

		GameDB.PC_Status currentTargetStats;

		if (GameDB.Instance.GetData(info.byClass, out currentTargetStats, false))
		{
			// The grade is turned into a clamped index. For example, Grade 0 gives max(-1, 0) = 0,
			// Grade 3 gives index 2, and a grade past the array length gives the last index.
			int iconIDX = Mathf.Min(Mathf.Max(currentTargetStats.Grade - 1, 0), 
						CONSTANTS.PARTNER_GRADE_ICON.Length - 1);

			grade.spriteName			= CONSTANTS.PARTNER_GRADE_ICON[iconIDX];

			name_label.text				= currentTargetStats.GetCharacterName();

			ap_label.text				= currentTargetStats.GetPartnerSPCostText();

			// The AP still available is the stat's Partner_AP minus the player's partnerAP. For
			// example, 10 - 3 = 7, which is formatted into text 64050.
			int availableAPMount		= currentTargetStats.Partner_AP - info.partnerAP;

			apCharge_label.text			= string.Format(GameDB.Instance.GetText(64050), availableAPMount);

			SetPartnerClassDescription(GameDB.Instance.GetText(currentTargetStats.ClassDescID));

			skillClass_image.spriteName = currentTargetStats.PartnerIconID;

			info.level					= currentTargetStats.PartnerMaxLevel;
		}

		bool skillExpNotMaxed	= info.level < currentTargetStats.PartnerMaxLevel;

		skillClass_level.text			= string.Format("Lv.{0}", info.level);

		PartnerClassExpControl(InGameUIControl.GetPlayerLevelUpNextNeedExp(false, info.level, info.exp),
				   InGameUIControl.GetPlayerLevelUpNeedExp(false, info.level),
				   !skillExpNotMaxed);
		
		ShowPartnerModel();

		SetSkillInfo(info.skillIDs);

		// Opens the description bubble as if the info button were tapped. The sender is not used,
		// so null is fine.
		TouchInfoButton(null);
	}

	/// <summary>
	/// Fills the class experience label, percentage and gauge. For example, current 30 and max 120
	/// give 0.25, "30/120" and "25%". CeilToInt rounds up, so 0.251 shows as "26%". When isMax is
	/// set, the label shows "-" and the gauge is full.
	/// </summary>
	void PartnerClassExpControl(int current, int max, bool isMax)
	{
		skillClass_exp.text				= (isMax) ? "-" : string.Format("{0}/{1}", current, max);

		float amount					= (isMax) ? 1.0f :
			Mathf.Min(1.0f, Mathf.Max(0.0f, current / (float)max));

		// When current and max are both 0, 0/0 is NaN. Mathf.Min and Mathf.Max pass NaN through,
		// so it must be replaced here. A positive current with max 0 gives infinity, which the
		// clamp already turns into 1.
		if (float.IsNaN(amount))
			amount							= 0.0f;

		skillClass_text.text			= string.Format("{0}%", Mathf.CeilToInt(amount * 100.0f));

		skillClass_gauge.fillAmount		= amount;
	}

	void SetPartnerClassDescription(string text)
	{
		tween_description.text			= text;
		// The bubble background grows with the text: 54 plus the printed height of the label, read
		// right after the new text is set.
		tween_background.height			= 54 + (int) tween_description.printedSize.y;
	}
	
	void ShowPartnerModel()
	{
		if (null != sIconShowObject)
			Destroy(sIconShowObject);

		// The preview is parented to iconRoot with identity local position, rotation and scale, so
		// it sits at the root's origin and takes on the root's scale.
		sIconShowObject						= MainManager.GenerateCharacter("icon_set", sTarget, true, true);
		sIconShowObject.transform.parent	= iconRoot;
		sIconShowObject.transform.localPosition	= Vector3.zero;
		sIconShowObject.transform.localRotation	= Quaternion.identity;
		sIconShowObject.transform.localScale	= Vector3.one;
	}

	void SetSkillInfo(ushort[] info)
	{
		// With a null array or fewer than two entries it returns without touching anything. The
		// earlier skill IDs, labels and buttons stay as they were.
		if (null == info || 2 > info.Length)
			return;

		sActiveSkillID					= 0;
		sPassiveSkillID					= 0;

		string levelText				= GameDB.Instance.GetText(64102);
		skillActive_level.text			= string.Format(levelText, "-");
		skillPassive_level.text			= string.Format(levelText, "-");

		// Each ID is looked up. Type2 1 counts as active and Type2 2 as passive; other types and
		// unknown IDs are skipped. A later match of the same type overwrites an earlier one.
		for (int counter = 0; counter < info.Length; ++counter)
		{
			ushort targetID				= info[counter];
			
			GameDB.Skills data;
			
			if (GameDB.Instance.GetData(targetID, out data))
			{
				int currentLevel		= data.NextSkillLevel(sTarget);
				
				if (data.Type2 == 1)
				{
					sActiveSkillID		= targetID;
					skillActive_level.text	= string.Format(levelText, currentLevel);
				}
				else if (data.Type2 == 2)
				{
					sPassiveSkillID		= targetID;
					skillPassive_level.text	= string.Format(levelText, currentLevel);
				}
			}
		}
		
		bool isActiveExist				= sActiveSkillID != 0;
		bool isPassiveExist				= sPassiveSkillID != 0;

		skillActive_button.ChangeToShow(isActiveExist);

		skillPassive_button.ChangeToShow(isPassiveExist);

		// The active skill is preferred when both exist. When neither exists, no selection is made
		// and the panels keep their previous positions.
		if (isActiveExist || isPassiveExist)
			SetSelectSkillInfo(isActiveExist);
	}
	
	void SetSelectSkillInfo(bool isActive)
	{
		// The selection is recorded even when the chosen ID is 0. The method then returns before
		// changing the panels or the text.
		sActiveSkillSelected			= isActive;

		ushort currentID				= (isActive ? sActiveSkillID : sPassiveSkillID);
		
		sCurrentSelectedSkID			= currentID;
		
		if (currentID == 0)
			return;
		
		// Choosing the active skill shows skill_set and hides skillDetailInfo_set; choosing the
		// passive skill does the reverse.
		skill_set.localPosition			= (isActive ? Vector3.zero : InGameUIControl.UI_HIDE_POS);
		
		skillDetailInfo_set.localPosition	= (isActive ? InGameUIControl.UI_HIDE_POS : Vector3.zero);
		
		string str						= string.Empty;
		string explainText				= string.Empty;
		
		GameDB.Skills targetSkill;
		
		string levelText				= "Lv.{0}/{1}";
		string coolTimeText				= string.Concat("\n", GameDB.Instance.GetText(26124), " {0}");

		if (GameDB.Instance.GetData(currentID, out targetSkill))
		{
			skillName_label.text		= GameDB.Instance.GetText(targetSkill.NameID);

			skillPower_label.text		= GameDB.Instance.GetText((isActive) ? 64103 : 64104);

			int currentLevel			= targetSkill.NextSkillLevel(sTarget);

			str							= string.Format(levelText, targetSkill.S_Level, currentLevel);

			if (targetSkill.Type2 == 1)
				str						+= string.Format(coolTimeText, targetSkill.CoolTime);

			str							+= PartnerUIControl.GetSkillRequireLevelString(ref targetSkill, 
												   sTarget, 
					                                           false);

			str							= string.Concat(str, "\n", targetSkill.GetSPCostToString());

			// Appends one block per further level by following NextID until S_Level reaches
			// currentLevel or the next entry is missing. For example, S_Level 1 with currentLevel
			// 3 and a chain 1 → 2 → 3 adds two blocks, each after "\n-\n". The cooldown line
			// checks the Type2 of the previous step.
			while (currentLevel > targetSkill.S_Level)
			{
				GameDB.Skills nextSkill;
				
				if (GameDB.Instance.GetData(targetSkill.NextID, out nextSkill))
				{
					explainText				= string.Format(levelText, nextSkill.S_Level, currentLevel);

					if (targetSkill.Type2 == 1)
						explainText			+= string.Format(coolTimeText, nextSkill.CoolTime);

					explainText				+= PartnerUIControl.GetSkillRequireLevelString(ref nextSkill, 
													   sTarget, 
													   false);

					explainText				= string.Concat(explainText, "\n", nextSkill.GetSPCostToString());

					str						= string.Concat(str, "\n-\n", explainText);

					targetSkill				= nextSkill;
				}
				else
				{
					break;
				}
			}
		}

		// Both components are switched off while the text is replaced and textRoot snaps back to
		// detailInfoDefaultPos. They are switched on again afterwards, each only if it is present.
		UIDraggableCamera draggableCamera = textRoot.GetComponent<UIDraggableCamera>();
		
		SpringPosition springPos = textRoot.GetComponent<SpringPosition>();
		
		if (null != draggableCamera)
			draggableCamera.enabled = false;

		if (null != springPos)
			springPos.enabled = false;
		
		classExplain.text				= str;
		textRoot.localPosition			= detailInfoDefaultPos;
		
		if (null != draggableCamera)
			draggableCamera.enabled = true;
		
		if (null != springPos)
			springPos.enabled = true;
	}
	
	public void SetCloseCallback(CallbackHandler closeCallback)
	{
		// Stored here and called with true by TouchCloseButton. It stays null, and no callback is
		// fired, until this is set.
		sCallbackHandler				= closeCallback;
	}
	
	public void TouchCloseButton(GameObject sender)
	{
		// The preview is destroyed before the panel is deactivated, so it does not carry over to
		// the next partner shown.
		if (null != sIconShowObject)
			Destroy(sIconShowObject);

		if (sCallbackHandler != null)
			sCallbackHandler.Callback(true);

		gameObject.SetActive(false);
	}
	
	public bool IsShown()
	{
		// activeInHierarchy is false when this object or any of its parents is inactive.
		return gameObject.activeInHierarchy;
	}
}
