using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What the screens read of the item and map rows: who may wear or improve an item, its kind and
/// value texts, a map's heroes, monsters and clear-time goal, the create screen's bloodline items,
/// and the slot ranges and part kinds of the weapon production screen.
/// </summary>
public partial class GameDB : AbstractSingleton<GameDB>
{
	/// <summary>The inventory's slot ranges: the worn slots from MIN_SLOT, the weapons' from WEAPON_MIN_SLOT.</summary>
	public enum INVENTORY
	{
		MIN_SLOT = 0,
		WEAPON_MIN_SLOT = CONSTANTS.INVENTORY_EQUIPMENT_ITEM_END,
		WEAPON_MAX_SLOT = CONSTANTS.ITEM_SLOT_START_INDEX,
		MAX_SLOT = byte.MaxValue,
	}

	/// <summary>An item id of 0 is no item (an empty slot or part).</summary>
	public enum ITEM_INVALID_ID
	{
		INVALID = 0,
	}

	public enum ITEM_TYPE1_ID
	{
		WEAPON = ITEM_TYPE_1.WEAPON,
	}

	/// <summary>A weapon part's kind by its I_Type2, as the part list sorts them.</summary>
	public enum ITEM_TYPE2_ID
	{
		GUARD = 1,
		GRIP = 2,
		EFFECT = 3,
	}

	/// <summary>
	/// A bloodline's items for the create screen: the seed in slot 0 stays, the slots after it take
	/// consecutive item ids from firstItemID.
	/// </summary>
	public int[] GetBloodLineItems(int[] bloodLine, int firstItemID)
	{
		for (int i = 1; i < bloodLine.Length; ++i)
		{
			bloodLine[i] = firstItemID + i - 1;
		}
		return bloodLine;
	}

	/// <summary>
	/// A map's clear-time goal in the three parts the ready screen joins: the stage's name, a
	/// separator and the goal's seconds (ClearTime); empty parts for a map the table lacks.
	/// </summary>
	public string[] GetClearText(int mapID)
	{
		Maps map;
		if (!GetData(mapID, out map))
			return new string[] { string.Empty, string.Empty, string.Empty };
		return new string[] { GetText(map.StageNameID), " ", map.ClearTime.ToString() };
	}

	public partial struct Items
	{
		/// <summary>Gear that the player's own character may wear (its class or any class).</summary>
		public bool IsMainPlayerEquipment()
		{
			PC_Status status;
			AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().byClass, out status);
			return IsEquipType() && (Req_Class == (int)Definitions.PC_CLASS.ALL || Req_Class == status.Class);
		}

		/// <summary>The item's kind as the inventory names its categories: equipment, or a gem.</summary>
		public string GetTypeName()
		{
			return AbstractSingleton<GameDB>.Instance.GetText(IsEquipType() ? CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT : CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM);
		}

		/// <summary>A scroll's kind: the name of the skill it teaches (empty when the skill is missing).</summary>
		public string GetScrollTypeString()
		{
			Skills skill;
			if (AbstractSingleton<GameDB>.Instance.GetData(I_Skill1ID, out skill))
				return AbstractSingleton<GameDB>.Instance.GetText(skill.NameID);
			return string.Empty;
		}

		/// <summary>How much of its stats gear brings, from the lowest rank to the highest, in percent.</summary>
		public string GetStatPercrntRangeString()
		{
			int min = Mathf.RoundToInt(Item_Enchant.GetEquipmentAbilityRate(CONSTANTS.ITEM_INIT_RANK) * 100f);
			int max = Mathf.RoundToInt(Item_Enchant.GetEquipmentAbilityRate(CONSTANTS.ITEM_ENCHANT_MAX_LEVEL) * 100f);
			return string.Format("{0}%~{1}%", min, max);
		}

		/// <summary>Gear can be enhanced until its rank reaches the top (an unowned item from the start).</summary>
		public bool CanEnhanceByMyItemSlot(CommonItem item)
		{
			return IsEquipType() && (item == null || item.rank < CONSTANTS.ITEM_ENCHANT_MAX_LEVEL);
		}

		/// <summary>An owned item can be promoted when it may still merge into its next item.</summary>
		public bool CanPromotionByMyItemSlot(CommonItem item)
		{
			return item != null && IsEquipmentMix(item);
		}

		/// <summary>Gear whose option row is missing has no stats to show.</summary>
		public bool IsEquipmentUndefined()
		{
			return IsEquipType();
		}

		/// <summary>The value the item gives, as its skill's text tells it (a potion's heal).</summary>
		public string GetMinMaxValue()
		{
			return GetSkillText();
		}

		/// <summary>A consumable works for a limited time when its row gives one (Cooltime, in seconds).</summary>
		public bool HasLimitedTime()
		{
			return I_Type1 == (int)ITEM_TYPE_1.CONSUMABLES && Cooltime > 0f;
		}

		/// <summary>The item's time limit in whole hours, rounded up.</summary>
		public int GetHourSeconds()
		{
			return Mathf.CeilToInt(Cooltime / 3600f);
		}

		/// <summary>An item not tied to one area (Item_Area 0) is sold in every area.</summary>
		public bool IsAbroadPurchaseEnabled()
		{
			return Item_Area == 0;
		}

		/// <summary>The character may use the item: its class fits and the player's level reaches the item's.</summary>
		public bool IsAvailableByPlayerStatus(ref PC_Status status)
		{
			return (Req_Class == (int)Definitions.PC_CLASS.ALL || Req_Class == status.Class)
				&& I_Req_Level <= Network.Instance.GetMyInfo().level;
		}
	}

	public partial struct Maps
	{
		/// <summary>The heroes of the stage: the player's class, then the partners its missions name.</summary>
		public int[] GetHeroList(int myClass)
		{
			List<int> heroes = new List<int>();
			heroes.Add(myClass);
			if (missionList != null)
			{
				foreach (Maps_Mission mission in missionList)
				{
					if (mission.M_PartnerID != 0 && !heroes.Contains(mission.M_PartnerID))
						heroes.Add(mission.M_PartnerID);
				}
			}
			return heroes.ToArray();
		}

		/// <summary>The monsters the stage's missions name, each once.</summary>
		public int[] GetMeonList()
		{
			List<int> monsters = new List<int>();
			if (missionList != null)
			{
				foreach (Maps_Mission mission in missionList)
				{
					if (mission.M_MonsterID != 0 && !monsters.Contains(mission.M_MonsterID))
						monsters.Add(mission.M_MonsterID);
				}
			}
			return monsters.ToArray();
		}
	}
}
