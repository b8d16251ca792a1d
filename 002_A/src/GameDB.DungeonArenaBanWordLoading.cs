/*
 * Loads the dungeon stage, dungeon mob, dungeon ranking reward, arena reward and ban word tables
 * from text assets into GameDB's collections. Each loader clears its target collections and loads
 * the asset through ResourceManager. It treats the first line as the header and parses each later
 * line column by column with toInt, toFloat or toStr. The column counter advances one field per
 * assignment, so the order of columns in each table must match the order of assignments. Each
 * asset is unloaded only after all its rows have been parsed.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameDB : AbstractSingleton<GameDB>
{
	#region Dungeon
	private void LoadDungeonDB()
	{
		_dicDungeonUnlimited.Clear();
		
		var textAsets = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_DUNGEON, typeof(TextAsset)) as TextAsset;
		var arrText = textAsets.text.Split('\n');
		// The header row is only stored and is not used to map columns. Every table overwrites the
		// shared m_splitColumns, so after this method it holds the reward table's header.
		m_splitColumns = arrText[0].Split(m_splitSeperator);
		
		for (int i = 1; i < arrText.Length; ++i)
		{
			string strRow = arrText[i];
			string[] arrRow = strRow.Split(m_splitSeperator);
			
			if (arrRow.Length <= 0)
				continue;
			
			int column = 0;
			
			var addItem = new DungeonUnlimitedData();
			addItem.StageID = toInt(arrRow, column++);
			addItem.mapID = toInt(arrRow, column++);
			addItem.WaveID = toInt(arrRow, column++);
			addItem.StageNameID = toInt(arrRow, column++);
			addItem.StageDescID = toInt(arrRow, column++);
			addItem.NextID = toInt(arrRow, column++);
			addItem.PriceType = toInt(arrRow, column++);
			addItem.PriceAmount = toInt(arrRow, column++);
			// Dictionary.Add throws if two rows share a StageID, so stage IDs in this table must
			// be unique.
			_dicDungeonUnlimited.Add(addItem.StageID, addItem);
			
			// Reading stops after the first stage whose NextID is 0, and any rows after it are
			// ignored. For rows with NextIDs 2, 3, 0, 5, only the first three are stored.
			if( addItem.NextID == 0 )
				break;
		}
		
		Resources.UnloadAsset(textAsets);
		
		
		
		// Mobs 정보
		_dicDungeonUnlimitedMob.Clear();
		
		var textAsets1 = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_DUNGEON_MOB, typeof(TextAsset)) as TextAsset;
		var arrText1 = textAsets1.text.Split('\n');
		m_splitColumns = arrText1[0].Split(m_splitSeperator);
		
		for (int i = 1; i < arrText1.Length; ++i)
		{
			string strRow = arrText1[i];
			string[] arrRow = strRow.Split(m_splitSeperator);
			
			if (arrRow.Length <= 0)
				continue;
			
			int column = 0;
			
			var addItem = new DungeonMobs();
			addItem.StageID = toInt(arrRow, column++);
			addItem.MobsID = toInt(arrRow, column++);
			addItem.Portal = toInt(arrRow, column++);
			addItem.Score_Max = toInt(arrRow, column++);
			addItem.Score_Min = toInt(arrRow, column++);
			// The table gives seconds, as the dungeon's clock counts them; the same applies to
			// ClearTime and MonsterTime.
			addItem.AppearTime = toInt(arrRow, column++);
			addItem.ClearTime = toInt(arrRow, column++);
			addItem.MonsterCount = toInt(arrRow, column++);
			addItem.MonsterTime = toInt(arrRow, column++);
			addItem.AddDPS = toInt(arrRow, column++);
			addItem.AddMHP = toInt(arrRow, column++);
			addItem.PriceAmount_Each = toInt(arrRow, column++);
			
			addItem.MonsterScale = toFloat(arrRow, column++);
			addItem.Battle_ID = toInt(arrRow, column++);

			// Mob rows are grouped into one list per StageID, kept in file order. Rows for a stage
			// need not be adjacent, and a stage with no mob rows gets no entry.
			List<DungeonMobs> curWave;
			if (!_dicDungeonUnlimitedMob.TryGetValue(addItem.StageID, out curWave))
			{
				curWave = new List<DungeonMobs>();
				_dicDungeonUnlimitedMob[addItem.StageID] = curWave;
			}
			
			curWave.Add(addItem);
		}
		
		Resources.UnloadAsset(textAsets1);
		
		
		// 보상 정보
		m_RankingReward1st.Clear();
		
		var textAsets2 = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_DUNGEON_REWARD, typeof(TextAsset)) as TextAsset;
		var arrText2 = textAsets2.text.Split('\n');
		m_splitColumns = arrText2[0].Split(m_splitSeperator);
		
		for (int i = 1; i < arrText2.Length; ++i)
		{
			string strRow = arrText2[i];
			string[] arrRow = strRow.Split(m_splitSeperator);
			
			if (arrRow.Length <= 0)
				continue;
			
			int column = 0;
			
			var addItem = new RankingReward();
			addItem.RankingType = toInt(arrRow, column++);
			addItem.RankingMin = toInt(arrRow, column++);
			addItem.RankingMax = toInt(arrRow, column++);
			addItem.ItemType = toInt(arrRow, column++);
			addItem.ItemValue = toInt(arrRow, column++);
			addItem.ItemID = toInt(arrRow, column++);
			// Rewards are kept as a flat list in file order. Nothing here checks that RankingMin
			// is at most RankingMax or that ranges do not overlap.
			m_RankingReward1st.Add(addItem);
		}
		
		Resources.UnloadAsset(textAsets2);
	}
	
	#endregion
	#region PVP
	private void LoadArenaRewardDB()
	{
		m_ArenaRewards.Clear();
		
		var textAsets = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_ARENA_REWARD, typeof(TextAsset)) as TextAsset;
		var arrText = textAsets.text.Split('\n');
		m_splitColumns = arrText[0].Split(m_splitSeperator);
		
		for (int i = 1; i < arrText.Length; ++i)
		{
			string strRow = arrText[i];
			string[] arrRow = strRow.Split(m_splitSeperator);
			
			if (arrRow.Length <= 0)
				continue;
			
			int column = 0;
			
			// This uses the same six-column layout as the dungeon reward table, but fills
			// m_ArenaRewards instead.
			var addItem = new RankingReward();
			addItem.RankingType = toInt(arrRow, column++);
			addItem.RankingMin = toInt(arrRow, column++);
			addItem.RankingMax = toInt(arrRow, column++);
			addItem.ItemType = toInt(arrRow, column++);
			addItem.ItemValue = toInt(arrRow, column++);
			addItem.ItemID = toInt(arrRow, column++);
			m_ArenaRewards.Add(addItem);
		}
		
		Resources.UnloadAsset(textAsets);
	}
	#endregion
	#region BanWord
	private void LoadBanWord()
	{
		_tFilterData.Clear();
		m_BanWord_RP.Clear();
		m_BanWord_chat.Clear();
		
		var textAsets = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_BAN_WORD, typeof(TextAsset)) as TextAsset;
		var arrText = textAsets.text.Split('\n');
		m_splitColumns = arrText[0].Split(m_splitSeperator);
		
		for (int i = 1; i < arrText.Length; ++i)
		{
			var strRow = arrText[i];
			var arrRow = strRow.Split(m_splitSeperator);
			
			if (arrRow.Length <= 0)
				continue;
			
			int column = 0;
			
			// The first column is the word itself.
			string strWord= toStr(arrRow, column++);
			
			int profanity_Chat = 0;
			int profanity_check = 0;
			int profanity_uicheck = 0;
			// A row holding only the word keeps all three flags at 0, so the word is stored in
			// none of the sets.
			if( arrRow.Length > 1 )
			{
				profanity_Chat = toInt(arrRow, column++);
				profanity_check = toInt(arrRow, column++);
				profanity_uicheck = toInt(arrRow, column++);
			}
			
			// Keys are lowercased and set through the indexer, so duplicate or differently cased
			// rows overwrite one entry instead of throwing.
			if (!string.IsNullOrEmpty(strWord))
			{
				// With profanity_check set, the chat flag picks either the chat set or
				// _tFilterData, never both. The UI flag is checked on its own, so a word with
				// flags 1,1,1 lands in both m_BanWord_chat and m_BanWord_RP.
				if (profanity_check == 1)
				{
					if (profanity_Chat == 1)
						m_BanWord_chat[strWord.ToLower()] = true;
					else
						_tFilterData[strWord.ToLower()] = true;
				}
				
				if (profanity_uicheck == 1)
				{
					m_BanWord_RP[strWord.ToLower()] = true;
				}
			}
		}
		
		Resources.UnloadAsset(textAsets);
		
		// The three counts share one label and are logged in the order chat, UI, filter.
		Logger.Instance.DE_LOG("ban word count : " + m_BanWord_chat.Count);
		Logger.Instance.DE_LOG("ban word count : " + m_BanWord_RP.Count);
		Logger.Instance.DE_LOG("ban word count : " + _tFilterData.Count);
	}
	#endregion
}
