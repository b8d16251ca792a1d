/*
 * Rebuilds the map tables from five tab-separated text assets loaded in a fixed order. Map drop
 * rows give each map its partner drops and first partner, drop-pool rows group item drops by pool,
 * item-drop rows append those pool items to each map's list, map rows become Maps entries that
 * carry that list and are indexed by resource name and by area and difficulty, and mission rows
 * are then attached to their map or kept apart. Local dictionaries carry data between the passes,
 * so the map pass must follow the three drop passes and the mission pass must follow the map pass.
 * Each pass reuses TableData and the shared strDelemiters field, which ends up holding the header
 * of the last table loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GameDB : AbstractSingleton<GameDB>
{
	/// <summary>
	/// The shared lists are cleared first so that calling this again rebuilds them. Without this,
	/// _tMaps.Add would throw on IDs that are already present.
	/// </summary>
	void Reset()
	{
		_tMaps.Clear();
		mJsonList.Clear();
		mJsonMapList.Clear();
		_tMaps_Mission.Clear();

		// MapItemDrops maps a map ID to its first partner ID, and Maps2ItemDrops collects each
		// map's drop list. ItemPoolDrops acts as a per-map set of partner drop IDs, where only the
		// presence of a key matters and the bool values carry nothing.
		var MapItemDrops = new Dictionary<int, int>();
		var Maps2ItemDrops = new Dictionary<int, List<MapItemDrop>>();
		var ItemPoolDrops = new Dictionary<int, Dictionary<int, bool>>();

		TextAsset TableData = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_MAP_DROP, typeof(TextAsset)) as TextAsset;

		string[] strLines = TableData.text.Split('\r');
		strDelemiters = strLines[0].Split('\t');

		// Entry 0 is the header, and after it only entries 1, 3, 5 and so on are read. An entry
		// with at most one tab-separated field is skipped, and all five loading loops here step
		// the same way.
		for (int i = 1; i < strLines.Length; i += 2)
		{
			string strLine = strLines[i];

			string[] strRowValues = strLine.Split('\t');

			if (strRowValues.Length <= 1)
				continue;

			int Idx = 0;

			int MapID = int.Parse(strRowValues[Idx++]);
			int PartnerID = int.Parse(strRowValues[Idx++]);
			int ItemDropID = int.Parse(strRowValues[Idx++]);
			int PoolID = int.Parse(strRowValues[Idx++]);
			int FirstPartnerID = int.Parse(strRowValues[Idx++]);
			int Liner = int.Parse(strRowValues[Idx++]);

			// Idx is 6 here, so j takes 6, 8, …, 16. That gives six passes, each reading the next
			// column, so columns 6 through 11 are read in turn. Zero IDs are ignored, and a
			// repeated ID for the same map collapses into one key.
			for (int j = Idx; j < 17; j += 2)
			{
				int ItemPoolDropID = int.Parse(strRowValues[Idx++]);
				if (ItemPoolDropID != 0)
				{
					Dictionary<int, bool> linkDrops;
					if (!ItemPoolDrops.TryGetValue(MapID, out linkDrops))
					{
						linkDrops = new Dictionary<int, bool>();
						ItemPoolDrops[MapID] = linkDrops;
					}
					linkDrops[ItemPoolDropID] = true;
				}
			}

			// A zero first partner is not stored, and if several rows name the same map, the last
			// nonzero value wins.
			if (FirstPartnerID != 0)
			{
				MapItemDrops[MapID] = FirstPartnerID;
            }
		}

		UnloadScriptAsset(TableData);

		// Each distinct partner drop ID becomes a MapItemDrop with only PartnerID set. These
		// entries come before any pool items that the item-drop pass appends.
		foreach (var MapItemPoolDrop in ItemPoolDrops)
		{
			List<MapItemDrop> DestMapItemDrop;
						
			if (!Maps2ItemDrops.TryGetValue(MapItemPoolDrop.Key, out DestMapItemDrop))
			{
				DestMapItemDrop = new List<MapItemDrop>();
				Maps2ItemDrops[MapItemPoolDrop.Key] = DestMapItemDrop;
			}

			foreach (var ItemDropPool in MapItemPoolDrop.Value)
			{
				MapItemDrop Item = new MapItemDrop();
				Item.PartnerID = ItemDropPool.Key;
				DestMapItemDrop.Add(Item);
			}			
		}
		

		var Drops2Pools = new Dictionary<int, List<MapItemDrop>>();

		TableData = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_ITEM_DROP_POOL, typeof(TextAsset)) as TextAsset;

		strLines = TableData.text.Split('\r');
		strDelemiters = strLines[0].Split('\t');


		for (int i = 1; i < strLines.Length; i += 2)
		{
			string strLine = strLines[i];
			string[] strRowValues = strLine.Split('\t');

			if (strRowValues.Length <= 1)
				continue;

			int Idx = 0;

			int PoolID = int.Parse(strRowValues[Idx++]);

			MapItemDrop ItemDrop = new MapItemDrop();
			ItemDrop.ClassType = int.Parse(strRowValues[Idx++]);
			ItemDrop.ItemID = int.Parse(strRowValues[Idx++]);
			ItemDrop.Count = int.Parse(strRowValues[Idx++]);

			// Entries with a count of zero or less are discarded. The rest keep their table order
			// within their pool.
			if (ItemDrop.Count > 0)
			{
				List<MapItemDrop> LinkPool;

				if (!Drops2Pools.TryGetValue(PoolID, out LinkPool))
				{
					LinkPool = new List<MapItemDrop>();
					Drops2Pools[PoolID] = LinkPool;
				}
				LinkPool.Add(ItemDrop);
			}						
		}

		UnloadScriptAsset(TableData);

		var uniqDropedPools = new Dictionary<int, bool>();

		TableData = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_ITEM_DROP, typeof(TextAsset)) as TextAsset;

		strLines = TableData.text.Split('\r');
		strDelemiters = strLines[0].Split('\t');


		for (int i = 1; i < strLines.Length; i += 2)
		{
			string strLine = strLines[i];
			string[] strRowValues = strLine.Split('\t');

			if (strRowValues.Length <= 1)
				continue;

			int Idx = 0;

			int MapID = int.Parse(strRowValues[Idx++]);
			int DropPool;
			// Every column after the map ID is a pool ID. For example, the row 5, 7, 7, 0, 9
			// appends pool 7's items once and pool 9's once, skipping the 0 and the repeated 7. A
			// pool with no stored items adds nothing.
			while(Idx < strRowValues.Length)
			{
				DropPool = int.Parse(strRowValues[Idx++]);

				if (DropPool > 0)
				{
					if (uniqDropedPools.ContainsKey(DropPool))
						continue;

					uniqDropedPools[DropPool] = true;
					
					List<MapItemDrop> LinkPool;
                    if (Drops2Pools.TryGetValue(DropPool, out LinkPool))
					{
						List<MapItemDrop> LinkPools2;
						if(!Maps2ItemDrops.TryGetValue(MapID, out LinkPools2))
						{
							LinkPools2 = new List<MapItemDrop>();
							Maps2ItemDrops[MapID] = LinkPools2;
                        }
						LinkPools2.AddRange(LinkPool);
					}					
				}
			}
			// The duplicate check covers one row only, so the same pool listed in two rows for one
			// map is appended twice.
			uniqDropedPools.Clear();
		}
		UnloadScriptAsset(TableData);


        TableData = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_MAPS, typeof(TextAsset)) as TextAsset;

		strLines = TableData.text.Split('\r');
		strDelemiters = strLines[0].Split('\t');


		for (int i = 1; i < strLines.Length; i += 2)
		{
			string strLine = strLines[i];
			string[] strRowValues = strLine.Split('\t');

			if (strRowValues.Length <= 1)
				continue;

			int strIndex = 0;

			Maps Table = new Maps();

            Table.ID = int.Parse(strRowValues[strIndex++]);
			Table.AreaNumber = int.Parse(strRowValues[strIndex++]);
			Table.StageIndex = int.Parse(strRowValues[strIndex++]);
			Table.HardLevel = int.Parse(strRowValues[strIndex++]);
			Table.BattleLevel = int.Parse(strRowValues[strIndex++]);
			Table.AreaType = int.Parse(strRowValues[strIndex++]);
			Table.FieldType = int.Parse(strRowValues[strIndex++]);
			Table.Stage_Name = strRowValues[strIndex++];
			Table.StageNameID = int.Parse(strRowValues[strIndex++]);
			Table.StageDescID = int.Parse(strRowValues[strIndex++]);
			Table.Resource_Name = strRowValues[strIndex++];
			Table.NextID = int.Parse(strRowValues[strIndex++]);
			Table.Recommend_Level = int.Parse(strRowValues[strIndex++]);
			Table.Plasma_Doctor_ID = int.Parse(strRowValues[strIndex++]);
			Table.ItemDrop_ID1 = int.Parse(strRowValues[strIndex++]);
			Table.Stage_Purification = int.Parse(strRowValues[strIndex++]);
			Table.ClearTime = int.Parse(strRowValues[strIndex++]);
			Table.Plasma_Level = int.Parse(strRowValues[strIndex++]);
			Table.DropItemDisplay1 = int.Parse(strRowValues[strIndex++]);
			Table.DropItemDisplay2 = int.Parse(strRowValues[strIndex++]);
			Table.DropItemDisplay3 = int.Parse(strRowValues[strIndex++]);
			Table.Ticket = int.Parse(strRowValues[strIndex++]);
			Table.BestScore = int.Parse(strRowValues[strIndex++]);
			// The value is read as a float and truncated, so 2.7 becomes 2.
			Table.RatioScore = (int)float.Parse(strRowValues[strIndex++]);
			
			Table.Time_Limit = int.Parse(strRowValues[strIndex++]);
			// Only a 1 marks the map as opened, and any other number leaves it closed.
			Table.isOpened = int.Parse(strRowValues[strIndex++]) == 1 ? true : false;
			Table.AreaItemLevel = int.Parse(strRowValues[strIndex++]);
			Table.ReqATK = float.Parse(strRowValues[strIndex++]);
			Table.ReqHP = float.Parse(strRowValues[strIndex++]);			
			Table.ReqDEF = float.Parse(strRowValues[strIndex++]);
			Table.ReqAtt1 = int.Parse(strRowValues[strIndex++]);
			Table.ReqAtt2 = int.Parse(strRowValues[strIndex++]);
			Table.RatioEP = float.Parse(strRowValues[strIndex++]);
			Table.ClearExp = int.Parse(strRowValues[strIndex++]);
			Table.ClearPEB = int.Parse(strRowValues[strIndex++]);

			// A map without drops gets a null ItemDropList. A map without a first partner gets 0
			// from TryGetValue, which replaces the value set on the line below.
			bool isExist = Maps2ItemDrops.TryGetValue(Table.ID, out Table.ItemDropList);

			Table.FirstPartner = 0;
			isExist = MapItemDrops.TryGetValue(Table.ID, out Table.FirstPartner);

			_tMaps.Add(Table.ID, Table);

			// mJsonList groups maps by Resource_Name and then by HardLevel. A later map with the
			// same pair replaces the earlier ID.
			Dictionary<int, int> stageList;
			if (!mJsonList.TryGetValue(Table.Resource_Name, out stageList))
			{
				stageList = new Dictionary<int, int>();
				mJsonList[Table.Resource_Name] = stageList;
			}
			stageList[Table.HardLevel] = Table.ID;

			// A plasma stage also claims every level key from SJSON.HARD through SJSON.BATTLE
			// inclusive for its resource, overwriting any map stored there earlier.
			if (Table.isPlasmaStage())
			{
				for(int jsonIdx = (int)SJSON.HARD; jsonIdx <= (int)SJSON.BATTLE; ++jsonIdx)
				{
					stageList[jsonIdx] = Table.ID;
				}
			}
			Dictionary<int, int> stageJsonList;

			// mJsonMapList is keyed by the checksum of area and hard level, and then by
			// StageIndex. This lets the stages of an area at a given difficulty be looked up by
			// their index.
			int checkKey = Maps.GetMapDroListCheckSum(Table.AreaNumber, Table.HardLevel);

			if (!mJsonMapList.TryGetValue(checkKey, out stageJsonList))
			{
				stageJsonList = new Dictionary<int, int>();
				mJsonMapList[checkKey] = stageJsonList;
			}
			stageJsonList[Table.StageIndex] = Table.ID;
		}

		UnloadScriptAsset(TableData);

		// This is the only table allowed to be absent. A null result, which the as cast also gives
		// for a non-TextAsset, skips the mission pass and leaves _tMaps_Mission empty.
		TableData = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_MAPS_MISSION, typeof(TextAsset)) as TextAsset;

		if (TableData != null)
		{
			strLines = TableData.text.Split('\r');
			strDelemiters = strLines[0].Split('\t');


			for (int i = 1; i < strLines.Length; i += 2)
			{
				string strLine = strLines[i];
				string[] strRowValues = strLine.Split('\t');

				if (strRowValues.Length <= 1)
					continue;

				int strIndex = 0;

				Maps_Mission Table = new Maps_Mission();
				Table.isHiddenMission = false;
				Table.MissionID = int.Parse(strRowValues[strIndex++]);
				Table.MapID = int.Parse(strRowValues[strIndex++]);
				Table.MapM_Use = int.Parse(strRowValues[strIndex++]);

				int missionType = int.Parse(strRowValues[strIndex++]);
                int mainType = int.Parse(strRowValues[strIndex++]);
				// A mainType of 2 marks a non-main mission, and every other value, including 0,
				// counts as main. The mission type is cast the same way in both branches.
				if (mainType == 2)
				{
					Table.missionType = (CompleteType)missionType;
					Table.isMain = false;
				}
				else
				{
					Table.missionType = (CompleteType)missionType;
					Table.isMain = true;
				}
				
				Table.missionNameID = int.Parse(strRowValues[strIndex++]);
				Table.ClearExp = int.Parse(strRowValues[strIndex++]);
				Table.ClearExtendGold = int.Parse(strRowValues[strIndex++]);
				Table.ClearExtendChip = int.Parse(strRowValues[strIndex++]);
				// The time columns use integer division by 1000, so 2500 becomes 2 and anything
				// under 1000 becomes 0.
				Table.M_FirstTime = int.Parse(strRowValues[strIndex++]) / 1000;
				Table.M_ExtendTime1 = int.Parse(strRowValues[strIndex++]) / 1000;
				Table.M_ExtendTime2 = int.Parse(strRowValues[strIndex++]) / 1000;
				Table.M_MonsterID = int.Parse(strRowValues[strIndex++]);
				Table.M_ReTime = int.Parse(strRowValues[strIndex++]) / 1000;
				Table.M_ItemName = int.Parse(strRowValues[strIndex++]);
				Table.M_Drop = int.Parse(strRowValues[strIndex++]);
				Table.M_ItemCount = int.Parse(strRowValues[strIndex++]);
				Table.M_PartnerID = int.Parse(strRowValues[strIndex++]);
				// Both air values are scaled by 20, so a 3 in the table becomes 60.
				Table.M_FirstAir = int.Parse(strRowValues[strIndex++]) * 20;
				Table.M_DecAirPerSec = int.Parse(strRowValues[strIndex++]) * 20;
				Table.M_SkillID = int.Parse(strRowValues[strIndex++]);
                Table.M_PropsID = int.Parse(strRowValues[strIndex++]);
				Table.M_PropsGet = int.Parse(strRowValues[strIndex++]) / 1000;
				Table.M_PropsReTime = int.Parse(strRowValues[strIndex++]) / 1000;
				Table.M_KillPercent = int.Parse(strRowValues[strIndex++]);

				// A kill percent of 0 falls back to 30.
				if (Table.M_KillPercent == 0)
					Table.M_KillPercent = 30;

				Maps value;
				// A mission for a loaded map goes into that map's missionList, which is created on
				// first use. Writing value back keeps the change even if Maps is a value type. A
				// mission whose map ID is unknown is kept by MissionID, and a later duplicate
				// replaces the earlier one.
				if (_tMaps.TryGetValue(Table.MapID, out value))
				{
					if (value.missionList == null)
						value.missionList = new List<Maps_Mission>();
					value.missionList.Add(Table);
					_tMaps[Table.MapID] = value;
				}
				else
				{
					_tMaps_Mission[Table.MissionID] = Table;
				}
			}

			UnloadScriptAsset(TableData);
		}
	}

}
