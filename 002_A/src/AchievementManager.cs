/*
 * Tracks the player's achievements in a dictionary keyed by "ObjectType|Reward_Stage", so each key
 * holds one stage of one achievement line. Init fills it from GameDB and then asks the server for
 * the full list, whose reply adds or replaces entries. Progress reports from gameplay
 * (GetAchievement, GetAchievementByItem, Progress) are filtered against this dictionary and sent
 * in one batch. Server replies flow through SetAchievement, which updates status and value, moves
 * DONE entries to their next stage and pushes two object types to leaderboards. Only one caller
 * callback per request kind is held at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour
{
	/// <summary>
	/// Gives keys like "3|2" for type 3, stage 2; every lookup must build keys through GetKey so
	/// they match.
	/// </summary>
	private const string KeyFormat = "{0}|{1}";

	private CallbackHandler getAchievementRewardCallback;
	private CallbackHandler argBurstReportCallback;

	private Dictionary<string, GameDB.Achievement> achievementDic = new Dictionary<string, GameDB.Achievement>();
	
	/// <summary>
	/// Runs on Awake, so GameDB must already hold the achievement list when this component wakes.
	/// </summary>
	private void Awake()
	{
		Init();
	}

	public void Init()
	{
		// Rebuilds from GameDB first so the server reply below has entries to merge into; calling
		// Init again clears local state and refetches.
		UpdateAchievementDic();
		NetworkGetAchievementList((int)(NetworkLibrary.AchievementListType.ALL));
	}

	public bool CheckAchievementAlert()
	{
		foreach( KeyValuePair<string, GameDB.Achievement> achieve in achievementDic )
		{
			// Returns true as soon as one entry is in OK status; an empty dictionary gives false.
			if( achieve.Value.status == (int)Constants.achieve_status.OK )
				return true;
		}
		
		return false;
	}

	public int GetAchievementProgress(int achievementType)
	{
		int accumultavedPoints = 0;

		foreach( KeyValuePair<string, GameDB.Achievement> achieve in achievementDic )
		{
			if( achieve.Value.status == (int)Constants.achieve_status.ACHIEVED )
			{
				// Type 0 counts every achieved entry; e.g. three ACHIEVED entries, one of type 5,
				// give 3 for type 0 and 1 for type 5.
				if (achievementType == 0)
					accumultavedPoints += 1;
				else if (achieve.Value.Achievement_Type == achievementType)
					accumultavedPoints += 1;
			}
		}

		return accumultavedPoints;
	}

	public Dictionary<string, GameDB.Achievement> GetAchievementDic()
	{
		return achievementDic;
	}

	private void UpdateAchievementDic()
	{
		achievementDic.Clear();
		List<GameDB.Achievement> achievementList = AbstractSingleton<GameDB>.Instance.GetAchievementList();
		
		foreach( GameDB.Achievement achievement in achievementList ) 
		{
			// Dictionary.Add throws on a repeated key, so GameDB rows must not share an ObjectType
			// and Reward_Stage pair.
			achievementDic.Add(GetKey(achievement), achievement);
		}
	}

	// Network
	// Achievement list
	private void NetworkGetAchievementList(int listType = 0)
	{
		// The handler names the callback method below as a string, so it must match
		// NetworkGetAchievementListCallback.
		CallbackHandler callback = new CallbackHandler(gameObject, "NetworkGetAchievementListCallback", false);
		Network.Instance.SendAchievementList(listType, callback);
	}

	public void NetworkGetAchievementListCallback(object data)
	{
		AchievementListCommand.AchievementListResult result = (AchievementListCommand.AchievementListResult)data;
		
		if( result.result == (int)Constants.Result.SUCCESS )
		{
			GameDB.PC_Status pcStatus;
			AbstractSingleton<GameDB>.Instance.GetData((byte)Network.Instance.GetMyInfo().byClass, out pcStatus);
			
			foreach( GameDB.Achievement achieve in result.achievementList )
			{
				GameDB.Achievement gAchieve;
				if(AbstractSingleton<GameDB>.Instance.GetAchievement(achieve.ID, out gAchieve))
				{
					// Rows for another class are skipped; Req_Class 0 is accepted for every class.
					if( gAchieve.Req_Class == pcStatus.Class || gAchieve.Req_Class == 0)
					{
						string key = GetKey(gAchieve);

						gAchieve.status = achieve.status;
						gAchieve.value = achieve.value;
						
						if( achievementDic.ContainsKey(key) == true )
						{
							// Within one key the higher or equal rank wins: rank 1 stored and rank
							// 2 received replaces it, while rank 1 received over rank 2 is
							// dropped.
							if( achievementDic[key].Object_Rank <= gAchieve.Object_Rank )
								achievementDic[key] = gAchieve;
						}
						else
						{
							achievementDic.Add(key, gAchieve);
						}
					}
				}
			}
			
			// Re-applies every entry through SetAchievement so value rules and DONE stage advances
			// run on the merged list.
			foreach( KeyValuePair<string, GameDB.Achievement> achieve in achievementDic )
			{
				SetAchievement(achieve.Value.ID, achieve.Value.status, achieve.Value.value);
			}		
		}
	}
	// Achievement list

	// Get AchievementReward
	public static string GetKey(int type, int stepType)
	{
		return string.Format(KeyFormat, type, stepType);
	}

	public string GetKey(GameDB.Achievement achievement)
	{
		return GetKey(achievement.ObjectType, achievement.Reward_Stage);
	}

	public void NetworkGetAchievementReward(int achievementId, CallbackHandler callback = null)
	{
		// A second reward request before the first reply replaces this stored callback.
		getAchievementRewardCallback = callback;

		CallbackHandler networkCallback = new CallbackHandler( gameObject, "NetworkGetAchievementRewardCallback", false );
		Network.Instance.SendAchievementReward((ushort)achievementId, networkCallback);	
	}

	public void NetworkGetAchievementRewardCallback(object data)
	{
		AchievementRewardCommand.AchievementRewardCommandResult result = (AchievementRewardCommand.AchievementRewardCommandResult)data;
		
		if( result.result == (int)Constants.Result.SUCCESS )
		{
			GameDB.Achievement achievement1;
			if (AbstractSingleton<GameDB>.Instance.GetAchievement((int)result.achievement_id, out achievement1))
			{
				// The platform unlock runs only with a non-empty Google id and a logged-in player;
				// HasStep 0 passes Object_Rank, otherwise a plain unlock.
				if (!string.IsNullOrEmpty(achievement1.Google))
				{
					if (AbstractSingleton<MainManager>.Instance.osFunctions.IsLogin())
					{
						if (achievement1.HasStep == 0)
							AbstractSingleton<MainManager>.Instance.osFunctions.UnlockAchievement(achievement1.Google, achievement1.Object_Rank);
						else
							AbstractSingleton<MainManager>.Instance.osFunctions.Unlock(achievement1.Google);
					}
				}
			}
			// A claimed reward leaves the entry INACTIVE, which later progress reports skip.
			SetAchievement(result.achievement_id, (int)Constants.achieve_status.INACTIVE, 0);
		}
		
		// The caller's callback gets the raw result whether or not the claim succeeded, and is
		// then cleared.
		if(getAchievementRewardCallback != null)
			getAchievementRewardCallback.Callback(data);

		getAchievementRewardCallback = null;
	}
	// Get AchievementReward

	// Arg burst report
	public void GetAchievement(int achieveType, int progressValue, int type2 = 0)
	{
		var dicProgress = new Dictionary<string, int>();
		// type2 is the stage half of the key, so the default 0 targets key "achieveType|0".
		dicProgress.Add(GetKey(achieveType, type2), progressValue);
		GetAchievement(dicProgress);
	}

	public void GetAchievement(Dictionary<string, int> dicProgress, CallbackHandler callback = null)
	{
		GameDB.Achievement achieve;
		var achieveIds = new List<ushort>();
		var values = new List<int>();

		foreach( var each in dicProgress )
		{
			// Keys not in the dictionary are ignored, as are ACHIEVED and INACTIVE entries; the
			// rest go out with their progress value at the same index.
			if(achievementDic.TryGetValue(each.Key, out achieve))
			{
				switch( achieve.status )
				{
				case (int)Constants.achieve_status.ACHIEVED :
				case (int)Constants.achieve_status.INACTIVE :
					break;
				default:
					achieveIds.Add((ushort)achieve.ID);
					values.Add(each.Value);
					break;
				}
			}
		}

		SetAchievementProgress(achieveIds.ToArray(), values.ToArray(), callback);
	}
	// Arg burst report

	// Set Achievement progress && complete
	void SetAchievementProgress(ushort[] achievementIDs, int[] addValues, CallbackHandler callback = null)
	{
		// With nothing to send no request goes out and the passed callback is never called.
		if( achievementIDs.Length <= 0 )	return;
		argBurstReportCallback = callback;

		CallbackHandler networkCallback = new CallbackHandler( gameObject, "NetworkSetAchievementProgressCallback", false );
		Network.Instance.SendAchievementProgress(achievementIDs, addValues, networkCallback);
	}

	public void NetworkSetAchievementProgressCallback( object data )
	{
		AchievementProgressCommand.AchievementProgressResult result = ( AchievementProgressCommand.AchievementProgressResult )data;
		
		if( result.result == ( int )Constants.Result.SUCCESS ) 
		{
			foreach( GameDB.Achievement each in result.achievementList )
			{
				SetAchievement(each.ID, each.status, each.value);

				// Only entries the server reports as ACHIEVED show the new-achievement notice,
				// using the title text from GameDB.
				if(each.status == (int)Constants.achieve_status.ACHIEVED)
				{
					GameDB.Achievement achievement;
					if(AbstractSingleton<GameDB>.Instance.GetAchievement(each.ID, out achievement))
						AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowNewAchievement(AbstractSingleton<GameDB>.Instance.GetText(achievement.Object_TitleID));
				}
			}
		}

		// Called after the success branch, or alone on failure, then cleared for the next batch.
		if(argBurstReportCallback != null)
			argBurstReportCallback.Callback(data);

		argBurstReportCallback = null;
	}

	public void SetAchievement(int achievementId, int newStatus, int newValue)
	{
		GameDB.Achievement achievement;
		// IDs unknown to GameDB change nothing and report no score.
		if( AbstractSingleton<GameDB>.Instance.GetAchievement(achievementId, out achievement) == false )	return;

		string key = GetKey(achievement);

		if (achievementDic.ContainsKey(key))
		{
			achievementDic[key].status = newStatus;
			// OK takes the server value, ACHIEVED pins value to the goal Object_Value, INACTIVE
			// keeps it.
			switch( achievementDic[key].status )
			{
			case (int)Constants.achieve_status.OK :
				achievementDic[key].value = newValue;
				break;
			case (int)Constants.achieve_status.ACHIEVED :
				achievementDic[key].value = achievement.Object_Value;
				break;
			case (int)Constants.achieve_status.DONE :
				// A nonzero Next_ObjectID found in GameDB makes the entry take on the next stage's
				// data under the same key; otherwise value is pinned to the goal.
				if(achievementDic[key].Next_ObjectID != 0)
				{
					GameDB.Achievement achievementNext;
					if (AbstractSingleton<GameDB>.Instance.GetAchievement(achievementDic[key].Next_ObjectID, out achievementNext))
						achievementDic[key].Clone(achievementNext);
				}
				else
					achievementDic[key].value = achievement.Object_Value;
				break;
			case (int)Constants.achieve_status.INACTIVE :
				break;
			}
		}

		// Runs even when the key is not in the dictionary; the score is the looked-up value plus
		// prevLvOffsetValue, sent to the leaderboard id in GetOtherData.
		if (achievement.ObjectType == 7)
		{
			int value1 = achievement.value + achievement.prevLvOffsetValue;
			AbstractSingleton<MainManager>.Instance.osFunctions.UpdateScore(AbstractSingleton<GameDB>.Instance.GetOtherData().google_leaderboard_peb, value1);
		}
		else if (achievement.ObjectType == 8)
		{
			int value2 = achievement.value + achievement.prevLvOffsetValue;
			AbstractSingleton<MainManager>.Instance.osFunctions.UpdateScore(AbstractSingleton<GameDB>.Instance.GetOtherData().google_leaderboard_hostage, value2);
		}
	}
	// Set Achievement progress && complete

	// etc
	public static void GetAchievementByItem(CommonItem item)
	{
		// Null items and items missing from GameDB report nothing.
		if (item == null) return;
		
		GameDB.Items itemItem;
		if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemItem))
		{
			if (itemItem.I_Grade == (int)ItemGrade.RARE)
			{
				
				// Equipment reports at stage 0; consumables pick stage 7 or 8 by I_Type2, and
				// other I_Type2 values report nothing.
				if (itemItem.I_Type1 == (int)ItemType1.EQUIP)
				{
					AbstractSingleton<MainManager>.Instance.achievementManager.GetAchievement(
						(int)AchievementType.GET_SPECIAL, 1);
				}
				else
				{
					var type2 = itemItem.I_Type2;
					switch (type2)
					{
						case (int)ItemType2.HURB:
						case (int)ItemType2.BULLETP:
						case (int)ItemType2.ARBULLET:
							AbstractSingleton<MainManager>.Instance.achievementManager.GetAchievement(
								(int)AchievementType.USE_RARE, 1, 7);
							break;
						case (int)ItemType2.EXPLOSIVES:
						case (int)ItemType2.EMP:
							AbstractSingleton<MainManager>.Instance.achievementManager.GetAchievement(
								(int)AchievementType.USE_RARE, 1, 8);
							break;
					}
				}
			}
			else if (itemItem.I_Grade == (int)ItemGrade.EXCEPT)
			{
				// Same routing as the RARE branch, with the unique achievement types.
				if (itemItem.I_Type1 == (int)ItemType1.EQUIP)
				{
					AbstractSingleton<MainManager>.Instance.achievementManager.GetAchievement(
						(int)AchievementType.GET_UNIQUE, 1);
				}
				else
				{
					var type2 = itemItem.I_Type2;
					switch (type2)
					{
						case (int)ItemType2.HURB:
						case (int)ItemType2.BULLETP:
						case (int)ItemType2.ARBULLET:
							AbstractSingleton<MainManager>.Instance.achievementManager.GetAchievement(
								(int)AchievementType.USE_UNIQUE, 1, 7);
							break;
						case (int)ItemType2.EXPLOSIVES:
						case (int)ItemType2.EMP:
							AbstractSingleton<MainManager>.Instance.achievementManager.GetAchievement(
								(int)AchievementType.USE_UNIQUE, 1, 8);
							break;
					}
				}
			}
		}
	}
	// etc

	/// <summary>
	/// Counts the achievements whose reward waits to be claimed (status OK): "Gem" those that reward
	/// gems, any other name those that reward something else.
	/// </summary>
	public int StarAchievementRewardCntInInitData(string rewardName)
	{
		bool gem = rewardName == "Gem";
		int count = 0;
		foreach( KeyValuePair<string, GameDB.Achievement> achieve in achievementDic )
		{
			if( achieve.Value.status != (int)Constants.achieve_status.OK )
				continue;
			// Counts an entry when its cash-reward test equals gem, e.g. a cash reward counts for
			// "Gem" and a non-cash one for any other name.
			if( (achieve.Value.Reward_Type == SERVERCONSTANTS.ACHIEVEMENT_REWARD_TYPE_CASH) == gem )
				count += 1;
		}
		return count;
	}

	/// <summary>
	/// Reports progress of a mission the lab screens advance. The server adds what it is sent, so
	/// the value goes as it is for either act type.
	/// </summary>
	public void Progress(AchievementMission.Definition mission, AchievementMissionActType actType, int value)
	{
		// The mission value is used as the achievement type with stage 0, giving a key of
		// "mission|0".
		GetAchievement((int)mission, value);
	}

	public static string GetKey(AchievementType type, int stepType)
	{
		// Casts the enum and builds the same key as the int overload.
		return GetKey((int)type, stepType);
	}
}
