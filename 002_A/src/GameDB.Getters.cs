using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Look-ups of the loaded tables. Each returns false (or an empty text) for an id that the table
/// does not hold, and logs it.
/// </summary>
public partial class GameDB : AbstractSingleton<GameDB>
{
	// Shop categories of the vending machine products.
	public const int SHOP_SLOT_EDUCATION = 8;
	public const int SHOP_SLOT_LOCKING = 9;

	// Slots of the PvP ticket boosters.
	public const int PVP_BOOSTER_INDEX_SHORT = 0;
	public const int PVP_BOOSTER_INDEX_MIDDLE = 1;
	public const int PVP_BOOSTER_INDEX_LONG = 2;
	public const int PVP_BOOSTER_INDEX_MAX = 3;

	// Friend recommendation kinds and the cost when there is none.
	public const int COST_INVALID = -1;
	public const int FREINDRECCOMEND_TYPE_INT = 0;
	public const int BULK_FREINDRECCOMEND_TYPE_INT = 1;
	/// <summary>
	/// Tickets used by one continuous battle when the formula table has no row for it.
	/// </summary>
	public const int ARENA_BATTLE_TICKET_DUNGEON_COST = 1;

	#region text

	/// <summary>
	/// The text of an id in the current language, from the game text table, else from the text
	/// table loaded before it. A language without a translation gives the first language; an id
	/// neither table holds gives an empty string.
	/// </summary>
	public string GetText(int id)
	{
		STextData data;
		if (_tTextData.TryGetValue(id, out data) || s_tTextData.TryGetValue(id, out data))
		{
			return SelectLanguage(data);
		}

		AbstractSingleton<Logger>.Instance.LOG_WARNING("GameDB.GetText() - Not exist text. ID : " + id);
		return string.Empty;
	}

	/// <summary>
	/// A text of the loading screens, which are shown before the game text table is read.
	/// </summary>
	public static string GetTerm(Term term)
	{
		STextData data;
		if (s_tTextData.TryGetValue((int)term, out data))
		{
			return SelectLanguage(data);
		}
		return string.Empty;
	}

	static string SelectLanguage(STextData data)
	{
		int index = (int)lang;
		if (data.text == null || data.text.Length == 0)
			return string.Empty;
		if (index < 0 || index >= data.text.Length || string.IsNullOrEmpty(data.text[index]))
			return data.text[0];
		return data.text[index];
	}

	#endregion

	#region tables by id

	public bool GetData(int _nSkillID, out Skills _dataSkill)
	{
		bool bResult = _tSkills.TryGetValue(_nSkillID, out _dataSkill);
		if (bResult == false && _nSkillID > 0)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("GameDB에 해당 스킬이 정의되어 있지 않음 ID : " + _nSkillID);
		}
		return bResult;
	}

	public bool GetData(int _nLevel, out Skill_Price _dataSkill_Price)
	{
		return _tSkillsPrice.TryGetValue(_nLevel, out _dataSkill_Price);
	}

	public bool GetData(int _nMapID, out Maps _dataMaps)
	{
		bool bResult = _tMaps.TryGetValue(_nMapID, out _dataMaps);
		if (bResult == false)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("Maps 데이터에 해당 ID가 존재하지 않음 : " + _nMapID);
		}
		return bResult;
	}

	/// <summary>
	/// A mission of a loaded map, or one whose map is not in the map table.
	/// </summary>
	public bool GetData(int _nMissionID, out Maps_Mission _dataMission)
	{
		foreach (Maps map in _tMaps.Values)
		{
			if (map.missionList == null)
				continue;
			foreach (Maps_Mission mission in map.missionList)
			{
				if (mission.MissionID == _nMissionID)
				{
					_dataMission = mission;
					return true;
				}
			}
		}

		if (_tMaps_Mission.TryGetValue(_nMissionID, out _dataMission))
			return true;

		AbstractSingleton<Logger>.Instance.LOG_ERROR("Maps_Mission 데이터에 해당 ID가 존재하지 않음 : " + _nMissionID);
		return false;
	}

	public bool GetData(int _nFormulaID, out Formula _dataFormula)
	{
		bool bResult = _tFormula.TryGetValue(_nFormulaID, out _dataFormula);
		if (bResult == false)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("Formula 데이터에 해당 ID가 존재하지 않음 : " + _nFormulaID);
		}
		return bResult;
	}

	public bool GetData(int _nShopID, out SShopData _dataShop)
	{
		bool bResult = _tShopData.TryGetValue(_nShopID, out _dataShop);
		if (bResult == false)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("Shop 데이터에 해당 ID가 존재하지 않음 : " + _nShopID);
		}
		return bResult;
	}

	public bool GetData(int _nDoctorID, out Plasma_Doctor _dataDoctor)
	{
		bool bResult = _tPlasma_Doctor.TryGetValue(_nDoctorID, out _dataDoctor);
		if (bResult == false)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("Plasma_Doctor 데이터에 해당 ID가 존재하지 않음 : " + _nDoctorID);
		}
		return bResult;
	}

	public bool GetData(int _nFusionID, out Plasma_Fusion _dataFusion)
	{
		bool bResult = _tPlasma_Fusion.TryGetValue(_nFusionID, out _dataFusion);
		if (bResult == false)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("Plasma_Fusion 데이터에 해당 ID가 존재하지 않음 : " + _nFusionID);
		}
		return bResult;
	}

	public bool GetData(int _nStageID, out DungeonUnlimitedData _dataDungeon)
	{
		bool bResult = _dicDungeonUnlimited.TryGetValue(_nStageID, out _dataDungeon);
		if (bResult == false)
		{
			AbstractSingleton<Logger>.Instance.LOG_ERROR("DungeonUnlimited 데이터에 해당 ID가 존재하지 않음 : " + _nStageID);
		}
		return bResult;
	}

	public bool GetData(string _strName, out SCharacterResourceData _dataResource)
	{
		return _tCharacterResource.TryGetValue(_strName, out _dataResource);
	}

	public bool GetData(string _strName, out SAppearancePart _dataPart)
	{
		return _tCharacterAppearance.TryGetValue(_strName, out _dataPart);
	}

	/// <summary>
	/// The map at a stage of an area at one difficulty; 0 when the map table has none there.
	/// </summary>
	public int GetMapID(int nAreaNumber, int nStageIndex, int nHardLevel)
	{
		Dictionary<int, int> stages;
		int mapID;
		if (mJsonMapList.TryGetValue(Maps.GetMapDroListCheckSum(nAreaNumber, nHardLevel), out stages) && stages.TryGetValue(nStageIndex, out mapID))
			return mapID;
		return 0;
	}

	/// <summary>
	/// The monster waves of an unlimited dungeon stage, in table order; null for a stage with none.
	/// </summary>
	public List<DungeonMobs> GetDungeonMobs(int _nStageID)
	{
		List<DungeonMobs> listMobs;
		_dicDungeonUnlimitedMob.TryGetValue(_nStageID, out listMobs);
		return listMobs;
	}

	public List<RankingReward> GetDungeonUnlimitedRankingRewardList()
	{
		return m_RankingReward1st;
	}

	public List<RankingReward> GetRankingRewardList()
	{
		return m_ArenaRewards;
	}

	#endregion

	public partial struct Maps
	{
		/// <summary>
		/// Key of the stages of one area at one difficulty.
		/// </summary>
		public static int GetMapDroListCheckSum(int nAreaNumber, int nHardLevel)
		{
			return nHardLevel * 10000 + nAreaNumber;
		}

		/// <summary>
		/// A stage opened by a plasma doctor, shared by every difficulty of its resource.
		/// </summary>
		public bool isPlasmaStage()
		{
			return Plasma_Doctor_ID != 0;
		}
	}

	public partial struct Skills
	{
		/// <summary>
		/// Sets the level-scaled range of a skill read from the table. The other derived fields
		/// come from AdjustSkillParam, whose effect loop reads the hidden MagicConstTable values.
		/// </summary>
		public void ParseAttribute()
		{
			AR = this.Radius + this.Radius_Slv * S_Level;
			AR2 = AR;
		}

		public int GetSkillID() { return ID; }
	}

	public partial struct Maps_Mission
	{
		public const CompleteType TYPE_ALLKILL = CompleteType.DESTROY_ALL;
		public const CompleteType TYPE_ALLGET = CompleteType.COLLECT_ITEMS;
		public const CompleteType TYPE_ALLTAKE = CompleteType.SAVE_ALL_NPC;
	}

	public partial struct Formula
	{
		// Row ids of the formula table.
		public const int ID_FORMULA_TICKET = 1;
		public const int ID_FORMULA_STAMINA_RECOVERY_COST = 2;
		public const int ID_FORMULA_COMPOSITION_COUNT = 3;
		public const int ID_FORMULA_COMPOSITION_PROBABILITY_TO_UPGRADE_AFTER_FAILURE = 4;
		public const int ID_FORMULA_COMPOSITION_DROP_PROBABILITY = 5;
		public const int ID_FORMULA_COMPOSITION_NORMAL_PREMIUM_SEAL_PROBABILITY = 6;
		public const int ID_FORMULA_BATTLE_BONUS_USE_EXHAUSTION_NUM = 7;
		public const int ID_FORMULA_PVP_BONUS_MAX_NUM = 8;
		public const int ID_FORMULA_ARENA_BONUS_MAX_NUM = 9;
		public const int ID_FORMULA_DUNGEON_BONUS_MAX_NUM = 10;
		public const int ID_FORMULA_PVP_BOOSTER_VALUE = 11;
		public const int ID_FORMULA_PVP_BOOSTER_LEVEL = 12;
		public const int ID_FORMULA_MAX_LEVEL = 13;
		public const int ID_FORMULA_DUNGEON_UNLIMITED_PLAY_NUM = 14;
		public const int ID_FORMULA_MAX_DELETE_FRIEND_COUNT_OF_DAY = 15;

		/// <summary>
		/// The highest character level.
		/// </summary>
		public static int GetMaxLevel()
		{
			Formula data;
			GameDB.Instance.GetData(Formula.ID_FORMULA_MAX_LEVEL, out data);
			return data.F_Value1;
		}

		/// <summary>
		/// Plays of the unlimited dungeon a day.
		/// </summary>
		public static int GetDungeonUnlimitedPlayNum()
		{
			Formula data;
			GameDB.Instance.GetData(Formula.ID_FORMULA_DUNGEON_UNLIMITED_PLAY_NUM, out data);
			return data.F_Value1;
		}

		/// <summary>
		/// Friends the player may delete in one day.
		/// </summary>
		public static int GetMaxDeleteFriendCountOfDay()
		{
			Formula data;
			GameDB.Instance.GetData(Formula.ID_FORMULA_MAX_DELETE_FRIEND_COUNT_OF_DAY, out data);
			return data.F_Value1;
		}
	}

	public partial class Achievement
	{
		public const int STATUS_INCOMPLETED = 0;
		public const int STATUS_COMPLETED = 1;

		public enum ACHIEVEMENT_OBJECT_RANK
		{
			ACHIEVEMENT_OBJECT_ACTIVATE = 1
		}
	}

	public partial struct Items
	{
		/// <summary>
		/// Whether the player wears this item.
		/// </summary>
		public bool IsItemEquiped()
		{
			CommonItem[] equipped = Network.Instance.GetMyInfo().items;
			if (equipped == null)
				return false;
			foreach (CommonItem item in equipped)
			{
				if (item != null && item.itemid == ID)
					return true;
			}
			return false;
		}

		/// <summary>
		/// An item that picks up PEB by itself.
		/// </summary>
		public bool isAutoItem()
		{
			return I_Type2 == CONSTANTS.ITEM_TYPE2_PEB_PICK;
		}

		/// <summary>
		/// An item the weapon doctor (Const.RIGHT_HAND) works on: one of the weapon-hand kinds, of
		/// a rank it can still be raised from.
		/// </summary>
		public bool calculateDoctorRight44_Validty(CommonItem item)
		{
			bool weaponHand = I_Type1 == Const.RIGHT_HAND_WEAPON_KNIFE || I_Type1 == Const.RIGHT_HAND_WEAPON_ARMOR
				|| I_Type1 == Const.RIGHT_HAND_WEAPON_GUN || I_Type1 == Const.RIGHT_HAND_WEAPON_STAFF
				|| I_Type1 == Const.RIGHT_HAND_WEAPON_XBOW || I_Type1 == Const.RIGHT_HAND_PIELD;
			return weaponHand && item.rank < CONSTANTS.ITEM_SYSTEM.MAX_RANK;
		}

		/// <summary>
		/// An item the smelting doctor takes: one with options to smelt.
		/// </summary>
		public bool checkDoctorSmeltValidty(CommonItem item)
		{
			return HasOption();
		}

		/// <summary>
		/// A star item: one of the highest grade.
		/// </summary>
		public bool isItemStar()
		{
			return I_Grade >= CONSTANTS.ITEM_SYSTEM.UR;
		}

		/// <summary>
		/// A usable item that casts a buff: it carries a skill (I_Skill1ID) without being a
		/// skill-type item.
		/// </summary>
		public bool IsUsableItemBuffType()
		{
			return !IsItemTypeSkill() && I_Skill1ID != 0;
		}
	}
}

/// <summary>
/// Texts of the loading screens, by their id in the text table.
/// </summary>
public enum Term
{
	LOADING = 1,
	COMMON_OK,
	COMMON_CANCEL,
	DSAVE_POPUP_COMMENT,
	MSG_LOAD_ERROR,
	MSG_LOAD_ERROR_RETRY,
	COMMON_IMAGE_GET,
	COMMON_IMAGE_GET_MSG_01
}
