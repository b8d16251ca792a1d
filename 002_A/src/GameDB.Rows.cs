using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the screens and logics read off single table rows: texts of a class, a doctor, a shop
/// product, the formula rows they name, and the kinds of the day bonus rows.
/// </summary>
public partial class GameDB : AbstractSingleton<GameDB>
{
	public partial struct PC_Status
	{
		/// <summary>
		/// The class name.
		/// </summary>
		public string GetClassNameText()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(ClassNameID);
		}

		/// <summary>
		/// The name a partner of this class is shown under.
		/// </summary>
		public string GetUIName()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(NameID);
		}

		/// <summary>
		/// The partner's name in the first language of the text table (Korean).
		/// </summary>
		public string GetKorName()
		{
			STextData data;
			if (AbstractSingleton<GameDB>.Instance._tTextData.TryGetValue(NameID, out data) && data.text != null && data.text.Length > 0)
				return data.text[0];
			return string.Empty;
		}

		/// <summary>
		/// The grade name of the class (grade texts are the text ids from 1).
		/// </summary>
		public string GetGradeText()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(Grade);
		}

		/// <summary>
		/// The grade as the chat shows it beside the class name.
		/// </summary>
		public string GetLevelString()
		{
			return "Lv." + Grade;
		}

		/// <summary>
		/// The description of the class.
		/// </summary>
		public string GetInfoString()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(ClassDescID);
		}

		/// <summary>
		/// How a partner of this class is got (its partner description).
		/// </summary>
		public string GetCountReachCondition()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(PartnerDescID);
		}

		/// <summary>
		/// The PEB that handing on a partner's skill costs.
		/// </summary>
		public string GetPartnerSPCostText()
		{
			return Trans_Price_PEB.ToString();
		}
	}

	public partial struct Plasma_Doctor
	{
		/// <summary>
		/// The layer of the doctors' objects (Unity's default layer).
		/// </summary>
		public const int Layer = 0;

		// Seconds between the doctor's idle actions, and of its looks at the chair.
		public int ActionMinTime;
		public int ActionMaxTime;
		public int ActionLookChaiMinTime;
		public int ActionLookChaiMaxTime;
		/// <summary>
		/// The resource of the upgraded doctor; empty when it keeps its own.
		/// </summary>
		public string NewResource;

		public bool HasUpdatedResource()
		{
			return !string.IsNullOrEmpty(NewResource);
		}

		public bool GetUpdatedAppearanceFlag()
		{
			return HasUpdatedResource();
		}

		/// <summary>
		/// The highest item grade this doctor takes, at most the given one.
		/// </summary>
		public int GetGradeAvailableUpTo(int grade)
		{
			return Mathf.Min(grade, D_Level);
		}

		public string GetDisplayNameText()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(textID);
		}

		/// <summary>
		/// The grade name of the items this doctor treats.
		/// </summary>
		public string GetDoctorGradeString()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(D_Level);
		}

		/// <summary>
		/// The grades this doctor repairs: from the lowest up to its own.
		/// </summary>
		public string GetDoctorRepairRangeString()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(ITEM_GRADE_NORMAL) + " ~ " + GetDoctorGradeString();
		}

		/// <summary>
		/// The highest grade the doctor smelts.
		/// </summary>
		public string GetSmeltLimitText()
		{
			return GetDoctorGradeString();
		}

		/// <summary>
		/// The doctor's reward value as a rate.
		/// </summary>
		public string GetDoctorDamagedRateString()
		{
			return RewardValue + "%";
		}

		/// <summary>
		/// The doctor's upgrade step out of its last.
		/// </summary>
		public string GetLocalDoctorUpgradeCountText()
		{
			return P_Level + "/" + MaxLevel;
		}
	}

	public partial struct Plasma_Fusion
	{
		/// <summary>
		/// The PEB spent to reach a force within this level: the levels before plus the force.
		/// </summary>
		public int GetUsedPEB(int force)
		{
			return Total_Prev_PEB + force;
		}
	}

	public partial struct DayBonus
	{
		// Kinds of a day's bonus (itemType): the currencies as in the shop, then the others.
		public const int TYPE_GOLD = (int)Currency.GOLD;
		public const int TYPE_JEWEL = (int)Currency.CASH;
		public const int TYPE_ITEM = 5;
		public const int TYPE_EXP = 6;
		public const int TYPE_TICKET_CRYSTAL = 7;
		public const int TYPE_TICKET_BUFF = 8;
	}

	public partial struct Mobs
	{
		/// <summary>
		/// The monster's id (the table index it is spawned by).
		/// </summary>
		public int index { get { return ID; } }

		/// <summary>
		/// The monster's grade (2: elite, 3: boss, 4: raid boss).
		/// </summary>
		public int isBossmob { get { return Grade; } }
	}

	public partial class MapItemDrop
	{
		/// <summary>
		/// The drop pool the item comes from; items of one pool are one choice.
		/// </summary>
		public int groupID;
		/// <summary>
		/// The chance of the drop, in basis points of the pool.
		/// </summary>
		public int ItemRate;
	}

	public partial struct Items_Area
	{
		/// <summary>
		/// The area of the player's last stage.
		/// </summary>
		public static int GetStageIDForArea(int lastStage)
		{
			Maps map;
			if (AbstractSingleton<GameDB>.Instance.GetData(lastStage, out map))
				return map.AreaNumber;
			return 0;
		}

		/// <summary>
		/// The area's items that a class may get (class 0: any) and of the given kind (0: any).
		/// </summary>
		public List<int> GetItemListBy(int classID, int itemType)
		{
			List<int> list = new List<int>();
			if (items == null)
				return list;
			foreach (int id in items)
			{
				Items item;
				if (!AbstractSingleton<GameDB>.Instance.GetData(id, out item))
					continue;
				if (classID != 0 && item.Req_Class != 0 && item.Req_Class != classID)
					continue;
				if (itemType != 0 && item.I_Type1 != itemType)
					continue;
				list.Add(id);
			}
			return list;
		}
	}

	public partial struct Maps
	{
		/// <summary>
		/// Whether this map opens the given one (it is the next stage after this).
		/// </summary>
		public bool IsOpenedBy(int mapID)
		{
			return NextID == mapID;
		}

		/// <summary>
		/// The reward grade of an accumulated score: its stars.
		/// </summary>
		public int GetRewardGrade(int score)
		{
			return GetStar(score);
		}

		/// <summary>
		/// Whether the stage shows its first-room clear mission (it has a main mission).
		/// </summary>
		public bool ShowFirstRoomClearMission()
		{
			return missionList != null && missionList.Exists(mission => mission.isMain);
		}
	}

	public partial class SShopData
	{
		/// <summary>
		/// The product's value without the finish bonus.
		/// </summary>
		public int GetOriginalItemValue()
		{
			return GetItemValue(false);
		}

		/// <summary>
		/// A product on sale at all times (it has no sale period), as the server's list sells it;
		/// one with a period is an event product, which the shop takes from the table.
		/// </summary>
		public bool IsTimeIncluded()
		{
			return Period <= 0;
		}

		/// <summary>
		/// Whether the product can still be bought today: no limit, or some left.
		/// </summary>
		public bool CheckBuyState()
		{
			return BuyMax <= 0 || remainBuyNum > 0;
		}

		/// <summary>
		/// A product on sale is news in the shop.
		/// </summary>
		public bool IsNewShopSale()
		{
			return Discount > 0;
		}

		/// <summary>
		/// A product whose item the player may use for the first time at this level.
		/// </summary>
		public bool IsNewItem()
		{
			return IsVendingMachineProduct();
		}
	}

	public partial struct Formula
	{
		// Rows of the formula table that the arena, dungeon, friends and profile screens read.
		public const int ID_FORMULA_FRIEND_MAX_SIZE = 16;
		public const int ID_FORMULA_ARENA_BATTLE_COUNTER_ITEM = 17;
		public const int ID_FORMULA_ARENA_FORCE_REFRESH_SHOP = 18;
		public const int ID_FORMULA_ARENA_LEVEL_BONUS = 19;
		public const int ID_FORMULA_PLAY_LIMITED_LEVEL = 20;
		public const int ID_FORMULA_ARENA_TOP_RANKING_COUNT = 21;
		public const int ID_FORMULA_BUFF_MAX_RANK_LEVEL = 22;
		public const int ID_FORMULA_DUNGEON_BASE_RANKING = 23;
		public const int ID_FORMULA_PORTAL_COOLDOWN = 24;
		public const int ID_FORMULA_START_STAT = 30;
		public const int ID_FORMULA_TICKET_BOOSTER_PRICE = 26;
		public const int ID_FORMULA_PROFILE_UNLOCK_LEVEL = 27;

		static Formula Row(int id)
		{
			Formula data;
			AbstractSingleton<GameDB>.Instance.GetData(id, out data);
			return data;
		}

		public static int FriendMaxSizeUp() { return Row(ID_FORMULA_FRIEND_MAX_SIZE).F_Value1; }
		public static int GetArenaForceRefreshShopID() { return Row(ID_FORMULA_ARENA_FORCE_REFRESH_SHOP).F_Value1; }
		public static int GetArenaPlayLimitedLevel() { return Row(ID_FORMULA_PLAY_LIMITED_LEVEL).F_Value1; }
		public static int GetWorldPlayLimitedLevel() { return Row(ID_FORMULA_PLAY_LIMITED_LEVEL).F_Value2; }
		public static int GetArenaTopRankingCount() { return Row(ID_FORMULA_ARENA_TOP_RANKING_COUNT).F_Value1; }
		public static int GetDungeonBaseRanking() { return Row(ID_FORMULA_DUNGEON_BASE_RANKING).F_Value1; }
		public static float GetPortalCoolDownTime() { return Row(ID_FORMULA_PORTAL_COOLDOWN).F_Value1; }
		public static int PROFILE_IMAGE_CHANGE_UNLOCK_LEVEL() { return Row(ID_FORMULA_PROFILE_UNLOCK_LEVEL).F_Value1; }
		public static int TAP_GUIDE_PROFILE_UNLOCK_LEVEL() { return Row(ID_FORMULA_PROFILE_UNLOCK_LEVEL).F_Value2; }

		static void Three(int id, out int a, out int b, out int c)
		{
			Formula data = Row(id);
			a = data.F_Value1;
			b = data.F_Value2;
			c = data.F_Value3;
		}

		public static void GetArenaBattleCounterItem(out int a, out int b, out int c) { Three(ID_FORMULA_ARENA_BATTLE_COUNTER_ITEM, out a, out b, out c); }
		public static void GetArenaLevelBonus(out int a, out int b, out int c) { Three(ID_FORMULA_ARENA_LEVEL_BONUS, out a, out b, out c); }
		public static void GetBuffMaxRankLevels(out int a, out int b, out int c) { Three(ID_FORMULA_BUFF_MAX_RANK_LEVEL, out a, out b, out c); }
		public static void GetTicketBoosterPrice(out int a, out int b, out int c) { Three(ID_FORMULA_TICKET_BOOSTER_PRICE, out a, out b, out c); }

		/// <summary>
		/// The two starting values of a new character of a class (the formula row
		/// ID_FORMULA_START_STAT + class); false when the table has no row for it.
		/// </summary>
		public static bool GetStartStat(int classID, out int first, out int second)
		{
			Formula data;
			bool found = AbstractSingleton<GameDB>.Instance.GetData(ID_FORMULA_START_STAT + classID, out data);
			first = data.F_Value1;
			second = data.F_Value2;
			return found;
		}
	}
	public partial struct Items
	{
		/// <summary>
		/// Whether the item carries an option row.
		/// </summary>
		public bool HasOption()
		{
			return I_OptionID != 0;
		}

		/// <summary>
		/// Weapons and armour: the items that are worn and count in the combat power.
		/// </summary>
		public bool IsEquipType()
		{
			return I_Type1 == (int)ITEM_TYPE_1.WEAPON || I_Type1 == (int)ITEM_TYPE_1.EQUIPMENT;
		}
	}
	public partial struct SAttackResource
	{
		/// <summary>
		/// The damage the attack deals to a prop.
		/// </summary>
		public int damage;
		/// <summary>
		/// The scale of the attack's range for this use of the skill.
		/// </summary>
		public float attackRate;

		public void SetAttackRate(float rate)
		{
			attackRate = rate;
		}
	}
}
