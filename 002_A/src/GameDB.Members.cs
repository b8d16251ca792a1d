using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Names of the game data that the screens, commands and logics read: the text ids they show,
/// the kinds of items, rewards and costs in the table columns and packets, and the look-ups that
/// answer from the loaded tables.
/// </summary>
public partial class GameDB : AbstractSingleton<GameDB>
{
	#region text ids

	/// <summary>
	/// Text ids of the smelting screen (tbl_DBtext). The grade names follow ITEM_GRADE_NORMAL by
	/// grade (1: Normal …) and the part tab names follow PART_GRIP by part sort type.
	/// </summary>
	public enum Text
	{
		ITEM_GRADE_NORMAL = 0,
		LEVEL = 9201,
		SYSTEM_INFO,
		SYSTEM_SMELTING,
		PLASMA_REFINE_STOP,
		PLASMA_REFINE_STOP_CONFIRM,
		PART_01,
		PART_02,
		PART_03,
		PART_04,
		PART_05,
		PART_06,
		PART_07,
		PART_08,
		PART_09,
		PART_10,
		PART_11,
		PART_12,
		PART_13,
		OPTION_FIX_ERROR_01,
		OPTION_FIX_ERROR_04,
		OPTION_FIX_ERROR_05,
		OPTION_FIX_ERROR_06,
		OPTION_FIX_ERROR_08,
		OPTION_FIX_ERROR_09,
		PART_GRIP = 9240,
	}

	/// <summary>
	/// Text ids of the attendance screen (tbl_DBtext); af_124 is May, the months follow it.
	/// </summary>
	public enum E_Language
	{
		af_002 = 9302,
		af_013 = 9313,
		af_014 = 9314,
		af_015 = 9315,
		af_016 = 9316,
		af_017 = 9317,
		af_018 = 9318,
		af_019 = 9319,
		af_044 = 9344,
		af_124 = 9424,
	}

	public enum E_Month
	{
		JANUARY = 1,
		FEBRUARY,
		MARCH,
		APRIL,
		MAY,
		JUNE,
		JULY,
		AUGUST,
		SEPTEMBER,
		OCTOBER,
		NOVEMBER,
		DECEMBER,
	}

	// Messages of the enchant reply (tbl_DBtext).
	public const int STRING_OPERATION_FAILED = 9501;
	public const int STRING_NOTENOUGH_PEB = 9502;
	public const int STRING_NOTENOUGH_MONEY = 9503;
	public const int STRING_MAX_ENCHANT = 9504;

	// Text categories of GetString (an id base in tbl_DBtext) and the slot label ids of COMMON.
	public const int COMMON = 10000;
	public const int POPUP = 20000;
	public const int ITEM_TYPE = 101;
	public const int TOP_TYPE = 102;
	public const int BOTTOM_TYPE = 103;
	public const int HEADGEAR_TYPE = 104;
	public const int TATOO_TYPE = 105;
	public const int PERSONA_TYPE = 106;
	public const int COSTUMEITEM_TYPE = 107;
	public const int GANGSTERITEM_TYPE = 108;

	/// <summary>
	/// A text of a category: its id within the category's id range.
	/// </summary>
	public string GetString(int category, int id)
	{
		return GetText(category + id);
	}

	/// <summary>
	/// The lines of a text (a set of strings kept as one text, one per line).
	/// </summary>
	public string[] GetStrings(int id)
	{
		return GetText(id).Split('\n');
	}

	/// <summary>
	/// A text made from the format and its arguments.
	/// </summary>
	public static string GetTextFormat(int id, string format, params object[] args)
	{
		return string.Format(format, args);
	}

	/// <summary>
	/// The "NEW!" mark shown over a new best combo.
	/// </summary>
	public static string GetComboNewText()
	{
		return GetLocalizedString("label_COMBO_NEW");
	}

	#endregion

	#region kinds of the table columns and packets

	// Yes/no cells (cash mark, sale mark).
	public const int NO = 0;
	public const int YES = 1;

	// Currencies of a purchase reply.
	public const int GOLD = (int)Currency.GOLD;
	public const int FP = (int)Currency.FP;
	public const int CASH = (int)Currency.CASH;
	public const int PEB = (int)Currency.PEB;

	// Reward kinds of a payment reply.
	public const int REWARD_GOLD = (int)Currency.GOLD;
	public const int REWARD_CASH = (int)Currency.CASH;
	public const int REWARD_PEB = (int)Currency.PEB;
	public const int REWARD_ITEM = 5;

	/// <summary>
	/// What a new class was paid with.
	/// </summary>
	public static class COSTTYPE
	{
		public const int CASH = (int)Currency.CASH;
		public const int PEB = (int)Currency.PEB;
	}

	/// <summary>
	/// Who a plasma fusion upgrade reply is for.
	/// </summary>
	public static class RESULT_TYPE
	{
		public const int DOCTOR = 1;
		public const int SASABI = 2;
	}

	/// <summary>
	/// Game settings the fusion reply falls back on.
	/// </summary>
	public static class GAMECONFIGID
	{
		/// <summary>
		/// Seconds of the fusion cooldown when the reply gives less (the doctors' reward cycle).
		/// </summary>
		public const long FUSION_DEFAULT_COOLTIME = 3600;
	}

	/// <summary>
	/// Item kinds (Items.I_Type1), as the server's shop kinds.
	/// </summary>
	public enum ITEM_TYPE_1
	{
		WEAPON = SERVERCONSTANTS.ITEM_TYPE_WEAPONS,
		EQUIPMENT = SERVERCONSTANTS.ITEM_TYPE_ARMORS,
		PART = SERVERCONSTANTS.ITEM_TYPE_ACCESSARY,
		CONSUMABLES = SERVERCONSTANTS.ITEM_TYPE_CONSUMABLE,
		MISC = SERVERCONSTANTS.ITEM_TYPE_UPGRADE_STONE,
	}

	/// <summary>
	/// Item sub kinds (Items.I_Type2) of the detail popup.
	/// </summary>
	public enum ITEM_TYPE_2
	{
		EQUIP = 1,
		RELATED,
	}

	/// <summary>
	/// Item kinds of the item slot (Items.I_Type1 and I_Type2).
	/// </summary>
	public static class Item
	{
		public const int TYPE1_ITEM = SERVERCONSTANTS.ITEM_TYPE_CONSUMABLE;
		public const int TYPE1_SCROLL = 12;
		public const int TYPE1_SP_SKILL = 13;
		public const int TYPE1_ACTIVE_SKILL = 14;
		public const int TYPE1_PASSIVE_SKILL = 15;
		public const int TYPE2_LEFT = SERVERCONSTANTS.ITEM_TYPE2_SHIELD;
		public const int TYPE2_RIGHT = SERVERCONSTANTS.ITEM_TYPE2_ONEHANDWEAPON;
	}

	/// <summary>
	/// Gacha tickets that the result screen offers.
	/// </summary>
	public enum GachaTicketType
	{
		BLUE = 1,
		MIRACLE_SHUFFLE,
		PLASMA_GACHA,
	}

	/// <summary>
	/// Purchase kinds of a shop product (SShopData.ItemType): normal and special.
	/// </summary>
	public static class EShopType
	{
		public const int N = 1;
		public const int S = 2;
	}

	public enum EUnitClass
	{
		EUC_1 = 1,
		EUC_2,
		EUC_3,
	}

	/// <summary>
	/// Tutorials kept in the player's tutorial list; a new character's tutorial has no doctor.
	/// </summary>
	public static class TutorialType
	{
		public const int NEW_CHAR_TUTO = 0;
	}

	/// <summary>
	/// Attack kinds of a skill (Skills.Attribute1).
	/// </summary>
	public enum ECellType
	{
		SWING = 1,
		BUFF_SWING,
		BLOW,
		SHOOT,
		MAGIC,
		THROW,
	}

	/// <summary>
	/// An action played with no time tag.
	/// </summary>
	public const int ACTION_TIME_TAG_INVALID = -1;

	/// <summary>
	/// Settings of the AI commands.
	/// </summary>
	public static class DefinedVariable
	{
		/// <summary>
		/// Distance beside the target where a revived character is put.
		/// </summary>
		public const float REVIVE_POSITION_OFFSET = 1f;
		/// <summary>
		/// Frames an appearing monster waits before it acts.
		/// </summary>
		public const int APPEAR_COUNTER = 30;
		/// <summary>
		/// Non-zero: a monster coming out of a hole moves on a safe path.
		/// </summary>
		public const int APPEAR_HOLE_SAFE_MOVE = 1;
		/// <summary>
		/// Non-zero: a back step that changes direction ends on a time-out.
		/// </summary>
		public const int CHANGE_DIRECTION_WITH_BACKSTEP_TIMECOUT = 1;
		/// <summary>
		/// The character resource row that holds the skills every character shares.
		/// </summary>
		public const string COMMON_SKILLS = "common_skills";
	}

	/// <summary>
	/// Kinds of the skills' Type1 column that the hit motion follows.
	/// </summary>
	public static class Global
	{
		public enum CASTABLE_TYPE
		{
			AttackHitMat = 1,
			Passive,
			Throw,
		}
	}

	#endregion

	#region look-ups

	/// <summary>
	/// The name of an item id; empty when the table has no such item.
	/// </summary>
	public string GetItemName(int itemID)
	{
		Items item;
		if (GetData(itemID, out item))
			return item.GetItemName();
		return string.Empty;
	}

	/// <summary>
	/// The name of a plasma doctor id; empty when the table has no such doctor.
	/// </summary>
	public string GetDoctorNameByID(int doctorID)
	{
		Plasma_Doctor doctor;
		if (GetData(doctorID, out doctor))
			return GetText(doctor.textID);
		return string.Empty;
	}

	/// <summary>
	/// The text id of a class's name (from its first status row); 0 for a class with none.
	/// </summary>
	public int GetClassNameStringIndex(int classID)
	{
		int textID;
		dicClassNameIndexID.TryGetValue(classID, out textID);
		return textID;
	}

	/// <summary>
	/// A map's name and description; null for a map the table lacks.
	/// </summary>
	public string[] GetMapName(int mapID)
	{
		Maps map;
		if (!_tMaps.TryGetValue(mapID, out map))
			return null;
		return new string[] { GetText(map.StageNameID), GetText(map.StageDescID) };
	}

	/// <summary>
	/// The ids of every map up to the given one (those not after it), which the world map opens.
	/// </summary>
	public int[] GetPlane(int lastStageID)
	{
		List<int> ids = new List<int>();
		foreach (Maps map in _tMaps.Values)
		{
			if (!map.LagerThan(lastStageID))
				ids.Add(map.ID);
		}
		return ids.ToArray();
	}

	/// <summary>
	/// The maps that open at a plasma fusion level, by id; null when none does.
	/// </summary>
	public Dictionary<int, Maps> GetCheckUnlockMaps(int plasmaLevel)
	{
		Dictionary<int, Maps> maps = null;
		foreach (Maps map in _tMaps.Values)
		{
			if (map.Plasma_Level != plasmaLevel)
				continue;
			if (maps == null)
				maps = new Dictionary<int, Maps>();
			maps[map.ID] = map;
		}
		return maps;
	}

	/// <summary>
	/// The names of the items a map shows as its drops; empty for a map the table lacks.
	/// </summary>
	public string[] FindRewardByMapId(int mapID)
	{
		Maps map;
		if (!_tMaps.TryGetValue(mapID, out map))
			return new string[0];
		return new string[] { GetItemName(map.DropItemDisplay1), GetItemName(map.DropItemDisplay2), GetItemName(map.DropItemDisplay3) };
	}

	/// <summary>
	/// The map of a stage type: the unlimited dungeon's is the first of its stages that the map
	/// table holds. False for a type with no map.
	/// </summary>
	public bool GetMapForStageType(int stageType, out Maps mapData)
	{
		if (stageType == CONSTANTS.STAGE_TYPE_DUNGEON_UNLIMITED)
		{
			foreach (int stageID in _dicDungeonUnlimited.Keys)
			{
				if (_tMaps.TryGetValue(stageID, out mapData))
					return true;
			}
		}
		mapData = new Maps();
		return false;
	}

	/// <summary>
	/// A map's main mission row as texts: id, map, name, description; null for a map with none.
	/// </summary>
	public string[] GetMissionData(int mapID)
	{
		foreach (Maps_Mission mission in _tMaps_Mission.Values)
		{
			if (mission.MapID == mapID && mission.isMain)
				return new string[] { mission.MissionID.ToString(), mission.MapID.ToString(), GetText(mission.missionNameID), GetText(mission.missionNameID + 1) };
		}
		return null;
	}

	/// <summary>
	/// The name of a map's main mission; empty for a map with none.
	/// </summary>
	public string GetMissionName(int mapID)
	{
		string[] mission = GetMissionData(mapID);
		return mission == null ? string.Empty : mission[2];
	}

	/// <summary>
	/// Whether a character resource row of that name is loaded.
	/// </summary>
	public bool HasResource(string resourceName)
	{
		return resourceName != null && _tCharacterResource.ContainsKey(resourceName);
	}

	/// <summary>
	/// The skills of a class learnt between two levels (above the old, up to the new), in table
	/// order; true when one of them is an active skill.
	/// </summary>
	public bool GetLearningSkillList(int classID, int oldLevel, int newLevel, out List<Skills> learningSkills)
	{
		learningSkills = new List<Skills>();
		bool hasActive = false;
		foreach (Skills skill in _tSkills.Values)
		{
			if (skill.Req_Class != classID || skill.Req_Level <= oldLevel || skill.Req_Level > newLevel)
				continue;
			learningSkills.Add(skill);
			if (skill.IsChosenListSkill())
				hasActive = true;
		}
		return hasActive;
	}

	/// <summary>
	/// A value of the formula table: column index (0 to 3) of the row id; 0 for a missing row.
	/// </summary>
	public int GetConstant(int formulaID, int index)
	{
		Formula formula;
		if (!_tFormula.TryGetValue(formulaID, out formula))
			return 0;
		switch (index)
		{
			case 0: return formula.F_Value1;
			case 1: return formula.F_Value2;
			case 2: return formula.F_Value3;
			case 3: return formula.F_Value4;
		}
		return 0;
	}

	/// <summary>
	/// The ids of the items that go in any of the given slot types and that a character of the
	/// given class can wear (class 0: any), in table order.
	/// </summary>
	public int[] CalculateColumn(int[] slotTypes, int classID)
	{
		List<int> ids = new List<int>();
		foreach (Items item in _tItems.Values)
		{
			if (System.Array.IndexOf(slotTypes, item.I_Slot_Type) < 0)
				continue;
			if (classID != 0 && item.Req_Class != 0 && item.Req_Class != classID)
				continue;
			ids.Add(item.ID);
		}
		return ids.ToArray();
	}

	/// <summary>
	/// Whether a text holds a banned word: the UI list for names, else the chat list.
	/// </summary>
	public bool IsBadSentence(bool isName, string sentence)
	{
		if (string.IsNullOrEmpty(sentence))
			return false;
		string lower = sentence.ToLower();
		foreach (string word in (isName ? m_BanWord_RP : m_BanWord_chat).Keys)
		{
			if (lower.Contains(word))
				return true;
		}
		return false;
	}

	/// <summary>
	/// The promotion points an item gives, by its grade (promotion table); 0 for a missing row.
	/// </summary>
	public int GetItemCurrentPromotePoint(ref Items item)
	{
		Item_Promotion promotion;
		if (!_tItemPromotion.TryGetValue(item.ID, out promotion))
			return 0;
		switch (item.I_Grade)
		{
			case (int)ITEM_GRADE.GRADE_NORMAL: return promotion.Generating_N;
			case (int)ITEM_GRADE.GRADE_RARE: return promotion.Generating_R;
			case (int)ITEM_GRADE.GRADE_SUPERRARE: return promotion.Generating_SR;
		}
		return 0;
	}

	/// <summary>
	/// The promotion points an item needs, by its grade (promotion table); 0 for a missing row.
	/// </summary>
	public int GetRemainPromotionValue(ref Items item)
	{
		Item_Promotion promotion;
		if (!_tItemPromotion.TryGetValue(item.ID, out promotion))
			return 0;
		switch (item.I_Grade)
		{
			case (int)ITEM_GRADE.GRADE_NORMAL: return promotion.Price_N;
			case (int)ITEM_GRADE.GRADE_RARE: return promotion.Price_R;
			case (int)ITEM_GRADE.GRADE_SUPERRARE: return promotion.Price_SR;
		}
		return 0;
	}

	/// <summary>
	/// The PEB that smelting an item costs: the melt price of its grade; 0 for a missing item.
	/// </summary>
	public int GetSmeltingCost(int doctorNo, int itemID)
	{
		Items item;
		if (!GetData(itemID, out item))
			return 0;
		List<int> prices = GetOtherData().requiredMeltPEBPerGrade;
		if (prices == null || item.I_Grade < 0 || item.I_Grade >= prices.Count)
			return 0;
		return prices[item.I_Grade];
	}

	/// <summary>
	/// The help lines of an option of an item: its text and its range text.
	/// </summary>
	public List<string> GetSmeltOptionShowHelp(CommonItem item, int optionIndex)
	{
		List<string> lines = new List<string>();
		Items itemData;
		if (item == null || !GetData(item.itemid, out itemData))
			return lines;
		CombineGroupData group;
		if (ScriptDataItemCombine.TryGetValue(itemData.I_OptionID + optionIndex, out group))
		{
			lines.Add(GetText(group.textID));
			lines.Add(GetText(group.rangeTextID));
		}
		return lines;
	}

	/// <summary>
	/// The option texts of a robot part: one per option of the part's combine group, up to the
	/// given rank.
	/// </summary>
	public List<string> GetRobotPartDescription(CommonItem item, int maxRank)
	{
		List<string> lines = new List<string>();
		Items itemData;
		if (item == null || !GetData(item.itemid, out itemData))
			return lines;
		List<CombineGroupData> groups;
		if (ScriptDataCombines.TryGetValue(itemData.Comebine_Group, out groups))
		{
			for (int i = 0; i < groups.Count && i < maxRank; i++)
				lines.Add(GetText(groups[i].textID));
		}
		return lines;
	}

	/// <summary>
	/// The time-limited shop products (those with a period), in table order.
	/// </summary>
	public List<SShopData> GetAllEventProductData(bool withExceedLevel)
	{
		List<SShopData> list = new List<SShopData>();
		foreach (SShopData data in _tShopData.Values)
		{
			if (data.Period <= 0)
				continue;
			if (!withExceedLevel && data.IsExceedLevel())
				continue;
			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// The shop products with a buy limit, shown beside the server's list when the store uses the
	/// counts kept here; null when it does not.
	/// </summary>
	public List<SShopData> GetExShopData(bool useCumulativeShopData)
	{
		if (!useCumulativeShopData)
			return null;
		List<SShopData> list = new List<SShopData>();
		foreach (SShopData data in _tShopData.Values)
		{
			if (data.BuyMax > 0)
				list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// Forgets what the tables keep of the signed-in character: the shop buy counts.
	/// </summary>
	public void ClearCharacterData()
	{
		_tLimitedCashShopCount.Clear();
	}

	/// <summary>
	/// The client knows no chat commands: the message goes out as typed.
	/// </summary>
	public bool ProcessClientCommand(bool inGame, string message, out string resultingMessage)
	{
		resultingMessage = message;
		return false;
	}

	/// <summary>
	/// Makes the skill's effect reach the targets its table row names: the row's target count
	/// becomes at least one.
	/// </summary>
	public void ModifySkillTargetEffectForSkill(int skillID)
	{
		Skills skill;
		if (_tSkills.TryGetValue(skillID, out skill) && skill.TargetEffectMax <= 0)
		{
			skill.TargetEffectMax = 1;
			_tSkills[skillID] = skill;
		}
	}

	#endregion

	/// <summary>
	/// Kinds of character (NetworkObject.classType) by how their attacks go: a player character
	/// may swing a skill into empty space when no in-game screen drives it (Skill), and the host
	/// does not send the attacks of players for them (DESIRE_WAIT).
	/// </summary>
	public static class MotionType
	{
		public const ComponentType Skill = ComponentType.PLAYER;
		public const ComponentType DESIRE_WAIT = ComponentType.PLAYER;
	}

	/// <summary>
	/// The action an AI's attack range is taken from again after a special skill: LAST, which
	/// AbstractLogic.setAttackDistance reads as the next queued action (or the body's own range).
	/// </summary>
	public static class ActionActionIndex
	{
		public const ActionIndex REFRESH_RANGE = ActionIndex.LAST;
	}
}
