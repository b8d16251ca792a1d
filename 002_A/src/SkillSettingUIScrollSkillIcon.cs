/*
 * Shows one skill slot in the skill setting scroll list. Awake finds its icon, frame, level label
 * and three marks by child name, and hides the marks by scaling them to zero. SetData looks the
 * skill up in GameDB and the player's info. It then shows the icon, frame and "level/max" text
 * with an upgrade or new mark, or it falls back to NoSkill. NoSkill clears the slot and resets
 * skillID to 0. Touch hands this slot to the global SkillSettingUIControl, and the manager sets
 * the selection mark from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSettingUIScrollSkillIcon : MonoBehaviour 
{
	UISprite _skillIcon;
	UISprite _skillFrame;

	Transform _selectedMark;
	Transform _newMark;
	Transform _requireLevelMark;

	UILabel _levelText;
	GameDB.Skills _skill;

	int _skillID;

	public int skillID
	{
		get{
			return _skillID;
		}
	}

	void Awake(){
		_skillIcon = transform.FindChild("IMG_SkillIcon").GetComponent<UISprite>();
		_skillFrame = transform.FindChild("IMG_BarFrame").GetComponent<UISprite>();
		_selectedMark = transform.FindChild("SelectedMark");
		_newMark = transform.FindChild("NewMark");
		_requireLevelMark = transform.FindChild("RequireLevelMark");

		_levelText = transform.FindChild("TXT_LevelText").GetComponent<UILabel>();

		_selectedMark.localScale = Vector3.zero;
		_newMark.localScale = Vector3.zero;
		_requireLevelMark.localScale = Vector3.zero;
	}

	public void SetData(int skillID )
	{	
		// 스킬 데이터
		_skillID = skillID;

		// ID 0 stands for an empty slot.
		if( 0 == skillID ) {
			NoSkill();			
		}else {
			// A reused slot may have been hidden or marked by an earlier call, so visibility is
			// reset first.
			_skillIcon.transform.localScale = Vector3.one;
			_skillFrame.transform.localScale = Vector3.one;
			_requireLevelMark.localScale = Vector3.zero;
			_newMark.localScale = Vector3.zero;
			
			GameDB.Skills skill;
			if(AbstractSingleton<GameDB>.Instance.GetData ( skillID, out skill)) 
			{
				Player player = Network.Instance.GetMyInfo();
				// 스킬 활성화 레벨 제한
				if( skill.Req_Level > player.level ) {
					// A locked skill leaves the slot empty with skillID 0 and shows only the
					// required level. For example, Req_Level 15 shows "Lv 15".
					NoSkill( string.Format("Lv {0}", skill.Req_Level) );
					return;
				}
				
				// 스킬 아이콘 변경
				_skillIcon.spriteName = skill.S_Icon;
				_skillFrame.spriteName = skill.S_Icon_Back;
				
				// For example, S_Level 2 and MaxLevel 5 show "2/5".
				_levelText.text = string.Format("{0}/{1}", skill.S_Level, skill.MaxLevel);
				
				// 스킬 강화 레벨 제한
				GameDB.Skills nextSkill;
				// The upgrade mark needs a next-level record whose Req_Level is at most the
				// player's level. When that mark is shown, the new mark is not checked.
				if( AbstractSingleton<GameDB>.Instance.GetData( skill.NextID, out nextSkill) 
					&& nextSkill.Req_Level <= player.level
					) 
				{
					_requireLevelMark.localScale = Vector3.one;
				}else {
					// New 스킬
					List<ushort> newLearnSkillIDs = Network.Instance.GetMyInfo().GetNewLearnSkillIDs();
					// Find returns 0, the ushort default, when nothing matches. The check below
					// treats 0 as not found.
					ushort newSkillId = newLearnSkillIDs.Find( obj => {
						return obj == (ushort)skillID;
					});
					if( 0 != newSkillId && newSkillId == _skillID ) {
						_newMark.localScale = Vector3.one;
					}
				}
			}else {
				NoSkill();
			}
		}
	}

	public void NoSkill( string levelString = "") 
	{
		// With skillID at 0, the manager's selection test never marks this slot.
		_skillID = 0;
		_skillIcon.transform.localScale = Vector3.zero;
		_skillFrame.transform.localScale = Vector3.zero;
		_levelText.text = levelString;
		
		_selectedMark.localScale = Vector3.zero;
		
		_requireLevelMark.localScale = Vector3.zero;
		_newMark.localScale = Vector3.zero;

	}

	public void Touch( GameObject sender)
	{
		SkillSettingUIControl skillSettingControl = AbstractGlobalInstance<SkillSettingUIControl>.GetGlobalInstance();
		
		if( null != skillSettingControl) {
			skillSettingControl.TouchBottomSkillSlot( this );
		}
	}

	public void ShowSelectedMark( bool show)
	{
		_selectedMark.localScale = (show) ? Vector3.one : Vector3.zero;
	}
}
