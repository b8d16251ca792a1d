/*
 * Builds the skill tables from three CSV text assets read in a fixed order: price rows keyed by
 * level, then ability rows grouped by ID, then skill rows that look up both. Each asset is split
 * into lines on the newline character. Row 0 is stored in m_CSV_TEXT as the header, and each later
 * row is split into columns. After every skill is stored, a second pass follows each NextID chain
 * to set MaxLevel. Particle skills are also collected per required class into sorted resource-name
 * lists.
 */
using UnityEngine;
using Fruit;
using System;
using System.Collections.Generic;
using LitJson;
using Facebook;

//! 게임 데이터베이스 클래스.
/*!
 CSV파일에서 읽은 데이터들을 이용해 데이터베이스를 만들어서 관리하는 클래스이다.
 게임 플레이에 필요한 각종 정보들을 조회할 수 있게 되어 있다.
 */
public partial class GameDB : AbstractSingleton<GameDB> {
	//! CSV파일에서의 행 구분자
	const char ROW_SEPERATOR = '\n';
	
	//! 스크립트를 로딩한 후 초기화하는 함수
	void _InitializeData() {
		//
		// 데이터 초기화.
		//
		_tSkills.Clear();
		// The tables are cleared first because they are filled with Add, which throws on a key
		// that is already present if this runs again.
		_tSkillResourceNames.Clear();
		_tSkillsPrice.Clear();
		//
		// 가격정보 로딩.
		//
		TextAsset csv_text_asset_Price = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_SKILL_PRICE, typeof(TextAsset)) as TextAsset;
		string[] lines_Price = csv_text_asset_Price.text.Split(ROW_SEPERATOR);
		m_CSV_TEXT = lines_Price[0].Split(COL_SEPERATOR);
		for(int i = 1; i < lines_Price.Length; ++i)
		{
			string[] row = lines_Price[i].Split(COL_SEPERATOR);
			// Rows with fewer than two columns, such as the empty line after a trailing newline,
			// are skipped.
			if(row.Length < 2)
				continue;
			
			Skill_Price skillPrice = new Skill_Price();
			int j = 0;
			skillPrice.level = Fruit.Util.Convert.toInt(row[j++]);
			skillPrice.Price = Fruit.Util.Convert.toInt(row[j++]);
			skillPrice.PartnerPEB = Fruit.Util.Convert.toInt(row[j++]);
			skillPrice.PartnerGEM = Fruit.Util.Convert.toInt(row[j++]);
			
			// Prices are keyed by skill level, so a repeated level in the file throws from Add.
			_tSkillsPrice.Add(skillPrice.level, skillPrice);
		}
		UnloadScriptAsset(csv_text_asset_Price);
		//
		// 스킬 효과 정보 로딩.
		//
		Dictionary<int, List<Skills_Ability>> table_skill_ability = new Dictionary<int, List<Skills_Ability>>();
		TextAsset csv_text_asset_ability = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_SKILLS_ABILITY, typeof(TextAsset)) as TextAsset;
		// 파일이 몇줄인지 줄바꿈 문자로 구분해서 String배열로 할당한다.
		string[] lines_ability = csv_text_asset_ability.text.Split(ROW_SEPERATOR);
		m_CSV_TEXT = lines_ability[0].Split(COL_SEPERATOR);
		for(int i = 1; i < lines_ability.Length; ++i)
		{
			string[] row = lines_ability[i].Split(COL_SEPERATOR);
			if(row.Length < 10)
			{
				continue;
			}

			int j = 0;
			int ID = Fruit.Util.Convert.toInt(row[j++]);
			string Note = Fruit.Util.Convert.ToString(row[j++]);
			List<Skills_Ability> ability_array = new List<Skills_Ability>();
			// This loop runs once, so each ability row yields at most one Skills_Ability.
			for(int abl = 0; abl < 1; ++abl)
			{
				Skills_Ability ability = new Skills_Ability();
				// The Effect column is checked before it is consumed. An empty Effect still stores
				// the row's ID, but with an empty list.
				bool notEmptyRow = string.IsNullOrEmpty(row[j]) == false;
				ability.Effect = Fruit.Util.Convert.toInt(row[j++]);
				string EffectTarget = Fruit.Util.Convert.ToString(row[j++]);
				int EffectParamLength = 0;
				// Counts the leading non-empty parameter columns among the ten that follow,
				// stopping at the first blank. For example, "5,3,,..." gives a length of 2 and
				// EffectParam {5,3}.
				for(int eff_param = j; eff_param < j+10; eff_param++)
				{
					if(string.IsNullOrEmpty(row[eff_param]))
						break;
					EffectParamLength++;
				}
				if(EffectParamLength > 0)
					ability.EffectParam = new int[EffectParamLength];
				else
					ability.EffectParam = null;
				for(int eff_param = 0; eff_param < EffectParamLength; ++eff_param)
				{
					ability.EffectParam[eff_param] = Fruit.Util.Convert.toInt(row[j++]);
				}
				// Advances j over the remaining parameter columns so that all ten are consumed.
				// Their values are discarded.
				for(int eff_param = EffectParamLength; eff_param < 10; ++eff_param)
				{
					int ZERO = Fruit.Util.Convert.toInt(row[j++]);
				}
				if(notEmptyRow)
				{
					ability_array.Add(ability);
				}	
			}
			// A repeated ability ID throws from Add.
			table_skill_ability.Add(ID, ability_array);
		}
		UnloadScriptAsset(csv_text_asset_ability);


		//
		// 스킬 정보 로딩
		//
		
		Dictionary<int, int> reverseTable_Skill_NextID = new Dictionary<int, int>();
		TextAsset csv_text_asset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_SKILLS, typeof(TextAsset)) as TextAsset;
		string[] lines_skill = csv_text_asset.text.Split(ROW_SEPERATOR);
		m_CSV_TEXT = lines_skill[0].Split(COL_SEPERATOR);
		for(int i = 1; i < lines_skill.Length; ++i)
		{
			string[] row = lines_skill[i].Split(COL_SEPERATOR);
			if(row.Length<10)
			{
				continue;
			}

			int j=0;
			Skills skill = new Skills();
			skill.ID = Fruit.Util.Convert.toInt(row[j++]);
			skill.S_Icon = Fruit.Util.Convert.ToString(row[j++]);
			string S_Icon_Unused1 = null;	//\ref CSV_COMMENT_1 //little hakcy code
			// Column 2 is stepped over without being read.
			j++;
			skill.S_Resource = Fruit.Util.Convert.ToString(row[j++]);
			skill.NameID = Fruit.Util.Convert.toInt(row[j++]);
			skill.DescID = Fruit.Util.Convert.toInt(row[j++]);
			skill.S_Level = Fruit.Util.Convert.toInt(row[j++]);
			skill.Req_Level = Fruit.Util.Convert.toInt(row[j++]);
			skill.Req_Class = Fruit.Util.Convert.toInt(row[j++]);
			skill.Type1 = Fruit.Util.Convert.toInt(row[j++]);
			skill.Type2 = Fruit.Util.Convert.toInt(row[j++]);
			skill.TargetType = Fruit.Util.Convert.toInt(row[j++]);
			skill.TargetEffect = Fruit.Util.Convert.toInt(row[j++]);
			skill.TargetEffectMax = Fruit.Util.Convert.toInt(row[j++]);
			skill.CastType = Fruit.Util.Convert.toInt(row[j++]);
			// Times are scaled by REAL_TIME_TO_SKILL_TIME. Duration keeps its unscaled millisecond
			// value alongside the scaled one.
			skill.CastTime = Fruit.Util.Convert.toInt(row[j++]) * CONSTANTS.REAL_TIME_TO_SKILL_TIME;
			skill.CoolTimeID = Fruit.Util.Convert.toInt(row[j++]);	//\ref CSV_COMMENT_2 //little hakcy code
			skill.CoolTime = Fruit.Util.Convert.toInt(row[j++]) * CONSTANTS.REAL_TIME_TO_SKILL_TIME;
			skill.DurationInMilisec = Fruit.Util.Convert.toInt(row[j++]);
			skill.Duration = skill.DurationInMilisec * CONSTANTS.REAL_TIME_TO_SKILL_TIME;
			skill.Radius = Fruit.Util.Convert.toInt(row[j++]) * CONSTANTS.Unit_Scale;
			skill.Radius_Slv = Fruit.Util.Convert.toInt(row[j++]) * CONSTANTS.Unit_Scale;
			skill.Attribute1 = Fruit.Util.Convert.toInt(row[j++]);
			skill.Attribute2 = Fruit.Util.Convert.toInt(row[j++]);
			skill.Attribute3 = Fruit.Util.Convert.toInt(row[j++]);
			int Ability1 = Fruit.Util.Convert.toInt(row[j++]);
			int Ability2 = Fruit.Util.Convert.toInt(row[j++]);
			int Ability3 = Fruit.Util.Convert.toInt(row[j++]);
			// Only Ability1 is kept on the skill, but all three ability IDs are used to build
			// EffectArray below.
			skill.Ability1 = Ability1;
			skill.Learn_Level = Fruit.Util.Convert.toInt(row[j++]);
			skill.NextID = Fruit.Util.Convert.toInt(row[j++]);	//\ref CSV_COMMENT_3 //little hack code
			// Maps a successor's ID back to this skill so that the successor's row can find it for
			// displayOrder.
			reverseTable_Skill_NextID[skill.NextID] = skill.ID;
			skill.M_Skill_HP = Fruit.Util.Convert.toInt(row[j++]);
			skill.M_Skill_Rate = Fruit.Util.Convert.toInt(row[j++]);
			skill.S_Icon_Back = Fruit.Util.Convert.ToString(row[j++]);
			if(skill.S_Icon_Back == "Empty")
			{
				skill.S_Icon_Back = null;
			}
			skill.S_Icon_Position = Fruit.Util.Convert.toInt(row[j++]);
			// Partner AI columns (times in milliseconds); rows without them read 0.
			skill.ChaseCheckCycle = toInt(row, j++) * CONSTANTS.REAL_TIME_TO_SKILL_TIME;
			skill.RepeatCheckCycle = toInt(row, j++) * CONSTANTS.REAL_TIME_TO_SKILL_TIME;
			skill.NextCheckTime = toInt(row, j++) * CONSTANTS.REAL_TIME_TO_SKILL_TIME;
			skill.IsExpiry = toInt(row, j++);
			skill.PreMovement = toInt(row, j++);
			skill.ChaseType = toInt(row, j++);
			skill.IsNearestTarget = toInt(row, j++);
			skill.GoodCondition = toInt(row, j++);
			skill.ContinueAction = toInt(row, j++);
			skill.Action1ChatKey = toInt(row, j++);
			skill.Action2ChatKey = toInt(row, j++);
			skill.Action3ChatKey = toInt(row, j++);
#region displayOrder
			// Starts as the skill's own level. The maxlevel pass raises it to the last level in
			// the chain.
			skill.MaxLevel = skill.S_Level;
			int prevSkillID;
			// A skill that is some row's NextID copies that row's displayOrder, so a whole chain
			// shares the first skill's Req_Level. For example, ID 100 (Req_Level 5, NextID 101)
			// gives row 101 displayOrder 5. The predecessor must already be in _tSkills, or the
			// indexer throws.
			if(reverseTable_Skill_NextID.TryGetValue(skill.ID, out prevSkillID))
			{
				skill.displayOrder = _tSkills[prevSkillID].displayOrder;
			}
			else
			{
				skill.displayOrder = skill.Req_Level;
			}
#endregion
			// MAX_SKILL_POINT is the price when no price row exists for this S_Level.
			skill.Price = CONSTANTS.MAX_SKILL_POINT;
			Skill_Price price;
			if(_tSkillsPrice.TryGetValue(skill.S_Level, out price))
			{
				skill.Price = price.Price;
			}
			List<Skills_Ability> effecttArray = new List<Skills_Ability>();
			List<Skills_Ability> abl10_array = null;
			// Effects are appended in the order Ability1, Ability2, Ability3. An ID absent from
			// the ability table adds nothing.
			if(table_skill_ability.TryGetValue(Ability1, out abl10_array))
			{
				effecttArray.AddRange(abl10_array);
			}
			if(table_skill_ability.TryGetValue(Ability2, out abl10_array))
			{
				effecttArray.AddRange(abl10_array);
			}
			if(table_skill_ability.TryGetValue(Ability3, out abl10_array))
			{
				effecttArray.AddRange(abl10_array);
			}
			skill.EffectArray = effecttArray.ToArray();
			skill.ParseAttribute();
			_tSkills.Add(skill.ID, skill);
		
			// Only particle skills are grouped by Req_Class for resource names.
			if(skill.Type2 == CONSTANTS.SKILL_TYPE2_PARTICLE) // 파티클
			{
				List<SkillResourceName> classSkillList;
				if(_tSkillResourceNames.TryGetValue(skill.Req_Class, out classSkillList) == false)
				{
					classSkillList = new List<SkillResourceName>();
					_tSkillResourceNames[skill.Req_Class] = classSkillList;
				}
				classSkillList.Add(new SkillResourceName(skill.ID, skill.S_Resource));

				// The list is sorted again after each insert, so it stays ordered by
				// SkillResourceName.Compare at every point.
				classSkillList.Sort(SkillResourceName.Compare);
			}
		}
		UnloadScriptAsset(csv_text_asset);
		AbstractSingleton<Logger>.Instance.DE_LOG ("Skill DB List");
#region maxlevel
		// Iterates over a copy because entries of _tSkills are reassigned inside the loop,
		// which would invalidate an enumerator over the live dictionary.
		Dictionary<int, Skills> tempTable = new Dictionary<int, Skills>(_tSkills);
		foreach(KeyValuePair<int, Skills> keyValue in tempTable)
		{
			Skills skill = keyValue.Value;
			// Every skill in a chain gets the same result, the S_Level of the chain's last entry.
			int maxLevel = GetMaxLevelRecursive(ref skill);
			if(maxLevel != skill.MaxLevel)
			{
				skill.MaxLevel = maxLevel;
				// The updated value is written back under the same key.
				_tSkills[keyValue.Key] = skill;
			}
		}
#endregion
		AbstractSingleton<Logger>.Instance.DE_LOG("Table_Skill_Change\t");
	}
	
	/// <summary>
	/// Follows NextID through _tSkills until it reaches 0, and returns that skill's S_Level. For
	/// example, 100 (level 1) → 101 (level 2) → 102 (level 3, NextID 0) returns 3 when starting
	/// from any of them. A NextID missing from _tSkills throws KeyNotFoundException.
	/// </summary>
	private int GetMaxLevelRecursive(ref Skills skill)
	{
		if(skill.NextID == 0)
		{
			return skill.S_Level;
		}
		else
		{
			Skills nextSkill = _tSkills[skill.NextID];
			return GetMaxLevelRecursive(ref nextSkill);
		}
	}
}
