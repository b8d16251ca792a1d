using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The load chain of the tables: Reload() runs every table loader of the other pieces, and this
/// piece holds the stores, cell separators and cell readers that the loaders share.
/// </summary>
public partial class GameDB : AbstractSingleton<GameDB>
{
	// Cell separators of the table files, one name per loader piece.
	const char CHAR_MARKER = '\t';
	const char COL_SEPERATOR = ',';
	const char DELIMITER_TAB = '\t';
	const char m_splitSeperator = '\t';
	const char separator = '\t';
	const char CSV_SPLITE = ',';
	const char seperator = ',';
	/// <summary>
	/// A row needs more cells than this to be read; a blank line splits to one cell.
	/// </summary>
	const int COL_INDEX = 1;

	// Header rows, kept by each loader as it reads its table.
	string[] words;
	string[] m_CSV_TEXT;
	string[] categoryList;
	string[] m_splitColumns;
	string[] _beforeAbuse;
	string[] strDelemiters;
	string[] split_for_size;
	string[] _splitter;
	string[] ColumnName;
	string[] headerTextArray;
	bool _verboseLog = false;

	/// <summary>
	/// Level to class name text, from the first status row of each class.
	/// </summary>
	private Dictionary<int, int> dicClassNameIndexID = new Dictionary<int, int>();
	private Dictionary<int, CombineGroupData> ScriptDataItemCombine = new Dictionary<int, CombineGroupData>();
	private Dictionary<int, CombineGroupData> ScriptDataItemCombineByOption = new Dictionary<int, CombineGroupData>();
	private Dictionary<int, List<CombineGroupData>> ScriptDataCombines = new Dictionary<int, List<CombineGroupData>>();
	private List<RankingReward> m_RankingReward1st = new List<RankingReward>();
	private List<RankingReward> m_ArenaRewards = new List<RankingReward>();
	private Dictionary<string, bool> m_BanWord_chat = new Dictionary<string, bool>();
	private Dictionary<string, bool> m_BanWord_RP = new Dictionary<string, bool>();
	private Dictionary<string, Dictionary<int, int>> mJsonList = new Dictionary<string, Dictionary<int, int>>();
	private Dictionary<int, Dictionary<int, int>> mJsonMapList = new Dictionary<int, Dictionary<int, int>>();
	/// <summary>
	/// Achievements by the stage that rewards them, in table order.
	/// </summary>
	private Dictionary<int, List<Achievement>> _achievementMainMap = new Dictionary<int, List<Achievement>>();

	/// <summary>
	/// Difficulty slots of a stage resource (Maps.HardLevel).
	/// </summary>
	public enum SJSON
	{
		NORMAL,
		NORMAL_HARD,
		HARD,
		VERYHARD,
		INFERNAL,
		EPIC,
		BATTLE
	}

	/// <summary>
	/// Reads every table again from its text asset.
	/// </summary>
	public void Reload()
	{
		LoadText(null);
		ReadLocalDB();
		LoadLocalizedText();
		LoadOtherData();
		LoadCharacterAssets();
		LoadPC_Status();
		LoadPC_EXP();
		_InitializeData();
		LoadProp();
		LoadDayBonus();
		LoadShopPackage();
		LoadDungeonDB();
		LoadArenaRewardDB();
		LoadBanWord();
		ReadAchievement();
		ReadShopData();
		ReadFormula();
		ReadGachaBox();
		ReadItemsScript();
		ReadItemOptionsScript();
		ReadItemCombineScript();
		ReadMaxCombineScript();
		ReadItemCombinePrice();
		ReadItemEnchantScript();
		ReadItemPromotionScript();
		ReadItemAreaScript();
		BuildMob();
		BuildMobs();
		Reset();
		LoadTalk();
		LoadPlasma_Fusion();
	}

	/// <summary>
	/// The tables keep no byte arrays between loads.
	/// </summary>
	void ReleaseByteArray()
	{
	}

	#region cell readers

	static int toInt(string[] row, int column)
	{
		return column < row.Length ? _StrToInt(row[column]) : 0;
	}

	static float toFloat(string[] row, int column)
	{
		return column < row.Length ? convertToFloat(row[column]) : 0f;
	}

	static string toStr(string[] row, int column)
	{
		return column < row.Length ? _StrToStr(row[column]) : string.Empty;
	}

	int GetIntData(string[] data, int index)
	{
		return index < data.Length ? _StrToInt(data[index]) : 0;
	}

	float GetFloatData(string[] data, int index)
	{
		return index < data.Length ? convertToFloat(data[index]) : 0f;
	}

	string GetStringData(string[] data, int index)
	{
		return index < data.Length ? _StrToStr(data[index]) : string.Empty;
	}

	/// <summary>
	/// An empty or non-numeric cell gives 0; a decimal cell is truncated.
	/// </summary>
	static int _StrToInt(string cell)
	{
		return (int)convertToFloat(cell);
	}

	static string _StrToStr(string cell)
	{
		return cell == null ? string.Empty : cell.Trim();
	}

	static int convertToInt(string cell)
	{
		return _StrToInt(cell);
	}

	static string convertToString(string cell)
	{
		return _StrToStr(cell);
	}

	static float convertToFloat(string cell)
	{
		float value;
		if (float.TryParse(_StrToStr(cell), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return value;
		return 0f;
	}

	static float convertTo2PointFloat(string cell)
	{
		return (float)Math.Round(convertToFloat(cell), 2);
	}

	static float convertTo4PointFloat(string cell)
	{
		return (float)Math.Round(convertToFloat(cell), 4);
	}

	#endregion

	/// <summary>
	/// Scale of the rates in the monster tables: they are given in basis points, and the game reads
	/// them as fractions (a damage reduction of 1000 is 0.1, a probability of 10000 is 1).
	/// </summary>
	static class DataController
	{
		public static class Define
		{
			public const float BasisPoint = 0.0001f;
		}
	}

	/// <summary>
	/// Item kinds (Items.I_Type1).
	/// </summary>
	public enum ITEM
	{
		NONE = 0,
		WEAPON = 1,
		HAT = 2,
		OUTER = 3,
		SHOES = 4,
		GLOVES = 5,
		MATERIAL = 6,
		UI = 7
	}

	/// <summary>
	/// Sub kinds of the UI items (Items.I_Type2).
	/// </summary>
	public enum ITEM_SUB_TYPE
	{
		UI_TYPE2_SLOT_PARTS = 1
	}

	/// <summary>
	/// Item grades (Items.I_Grade), from 1 as in the grade colour tables.
	/// </summary>
	public enum ITEM_GRADE
	{
		GRADE_NORMAL = 1,
		GRADE_RARE = 2,
		GRADE_SUPERRARE = 3,
		GRADE_ULTRARARE = 4
	}

	/// <summary>
	/// Equipment slots (Items.I_Slot_Type); the enchant bonus counts grades from the weapon slot.
	/// </summary>
	public enum ITEM_SLOT_TYPE
	{
		SLOT_SWORD_WEAPON = 1,
		SLOT_HAT = 2,
		SLOT_OUTER = 3,
		SLOT_SHOES = 4
	}

	/// <summary>
	/// Bonus of an item set; the item tables read no set bonus yet.
	/// </summary>
	public struct ItemOption_SetBonus
	{
	}
}

namespace UtilityExtension
{
	public static class StringExtension
	{
		/// <summary>
		/// Table cell to int: an empty or non-numeric cell gives 0.
		/// </summary>
		public static int ToInt(this string cell)
		{
			int value;
			if (int.TryParse(cell == null ? null : cell.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				return value;
			return 0;
		}
	}
}
