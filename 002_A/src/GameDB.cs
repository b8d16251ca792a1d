/*
 * Lookup methods over in-memory game data tables held by the GameDB singleton, mostly dictionaries
 * keyed by integer IDs. This part covers dialog scenes, achievements, nickname word filtering,
 * daily bonuses and shop packages. The lookups here only read the tables, so the tables must be
 * filled before any lookup is called. Most lookups return a bool with an out value and log through
 * the Logger singleton when a key is missing. The filter methods work on a lowercased copy of the
 * nickname, so filter keys match only if they are stored in lowercase.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public partial class GameDB : AbstractSingleton<GameDB>
{
	const string SPLIT_TAB = "\t";
	
	public const int RANGE_ATTACK_TYPE_TARGET_MISSILE = 2;	///< 지정 대상에게 미사일을 발사하는 원거리 공격
	
	public const int PROP_TYPE_AUTO_OPEN	= 2;
	private const int RESOURCE_NAME_ORDER_VERSION = 2;
	private OtherData _tOtherData;
	private List<SShopData> m_lstCashShop = null;
	private string[] _szBlackList = null;
	private bool _blackListInitC = false;
	
	private readonly string _strCharacterResourceDataPath = CONSTANTS.CHARACTER_RESOURCE_DATA_PATH;
	private readonly string _strCharacterAppearanceDataPath = CONSTANTS.CHARACTER_APPEARANCE_DATA_PATH;
	
	public int MAX_RESISTANCE = 100000;
	
	/// <summary>
	/// Evaluates to the single character '|', taken from a one-character string.
	/// </summary>
	private static char sSplitChar = "|".ToCharArray()[0];
	
	public static Language lang = Language.EN;
	
	private Dictionary<int, int> _dicItemDTCMax = new Dictionary<int, int>();//<PROP_TYPE, UseMax>
	private Dictionary<int, PC_Status> _tPC_Status = new Dictionary<int, PC_Status>();	
	private Dictionary<int, PC_Exp> _tPC_Exp = new Dictionary<int, PC_Exp>();	
	private Dictionary<int, Items> _tItems = new Dictionary<int, Items>();
	private Dictionary<int, ItemOption> _tItemOpt = new Dictionary<int, ItemOption>();
	private Dictionary<int, ItemOption_SetBonus> _tItemOpt_SetBonus_ItemSet = new Dictionary<int, ItemOption_SetBonus>();
	private Dictionary<int, ItemOption_SetBonus> _tItemOpt_SetBonus = new Dictionary<int, ItemOption_SetBonus>();
	private Dictionary<int, List<ItemOption_SetBonus>> _tItemOpt_SetBonus_Group = new Dictionary<int, List<ItemOption_SetBonus>>();
	private Dictionary<int, Item_Enchant> _tItemEnchant = new Dictionary<int, Item_Enchant>();
	private Dictionary<int, Partner_Enchant> _tPartnerEnchant = new Dictionary<int, Partner_Enchant>();
	private Dictionary<int, Item_Promotion> _tItemPromotion = new Dictionary<int, Item_Promotion>();
	private Dictionary<int, Items_Area> _tItemArea = new Dictionary<int, Items_Area>();
	private Dictionary<int, Mobs> _tMob = new Dictionary<int, Mobs>();
	private Dictionary<int, Mobs_Battle> _tMobBattle = new Dictionary<int, Mobs_Battle>();
	private Dictionary<int, Skills> _tSkills = new Dictionary<int, Skills>();
	private Dictionary<int, Skill_Price> _tSkillsPrice = new Dictionary<int, Skill_Price>();
	private Dictionary<int, Maps> _tMaps = new Dictionary<int, Maps>();
	private Dictionary<int, Maps_Mission> _tMaps_Mission = new Dictionary<int, Maps_Mission>();
	private Dictionary<string,Dictionary<int, int>> _tLimitedCashShopCount = new Dictionary<string, Dictionary<int, int>>();
	
	
	private Dictionary<int, DungeonUnlimitedData> _dicDungeonUnlimited = new Dictionary<int, DungeonUnlimitedData>();
	private Dictionary<int, List<DungeonMobs>> _dicDungeonUnlimitedMob = new Dictionary<int, List<DungeonMobs>>();
	private List<RankingReward> _lstRankingReward_PC = new List<RankingReward>();
	private List<RankingReward> _lstRankingReward_Dragon = new List<RankingReward>();
	private Dictionary<int, Dictionary<int, int>> _tResurrectionZone = new Dictionary<int, Dictionary<int, int>>();
	private Dictionary<int, Props> _tItemPROP = new Dictionary<int, Props>();
	private Dictionary<int, Combine_Data> _tMaterial_Data = new Dictionary<int, Combine_Data>();
	private Dictionary<int, Combine_Price> _tMaterial_Price = new Dictionary<int, Combine_Price>();
	private Dictionary<int, Plasma_Fusion> _tPlasma_Fusion = new Dictionary<int, Plasma_Fusion>();
	private Dictionary<int, Plasma_Doctor> _tPlasma_Doctor = new Dictionary<int, Plasma_Doctor>();
	private Dictionary<int, STextData> _tTextData = new Dictionary<int, STextData>();
	/// <summary>
	/// Static, so it is shared across the whole program, unlike the per-instance _tTextData above
	/// it.
	/// </summary>
	private static Dictionary<int, STextData> s_tTextData = new Dictionary<int, STextData>();
	private Dictionary<string, SAppearancePart> _tCharacterAppearance = new Dictionary<string, SAppearancePart>();
	private Dictionary<string, SCharacterResourceData> _tCharacterResource = new Dictionary<string, SCharacterResourceData>();
	/// <summary>
	/// Keyed by scene ID. GetNextScene and GetDTalkTextList read only element 0 of each list, so
	/// that first line must carry the scene's DoctorPosition, SceneType and Scene values.
	/// </summary>
	private Dictionary<int, List<STalkText>> _tDialog = new Dictionary<int, List<STalkText>>();	
	private Dictionary<int, Achievement> _tAchievement = new Dictionary<int, Achievement>();
	//<Object_Type, Achievement> 같은 오브젝트 타입끼리는 갯수 순으로 정렬되어 있다. 클라이언트에선 활성 업적을 알고 싶은 것이므로 한번 정렬해서 놔둔다
	private Dictionary<int, List<Achievement>> _tAchievementByObjectType = new Dictionary<int, List<Achievement>>();
	private Dictionary<int, List<Gacha_Box>> _tGachaBox = new Dictionary<int, List<Gacha_Box>>();
	
	private	Dictionary<int, SShopData> _tShopData = new Dictionary<int, SShopData>();
	
	private Dictionary<int, Formula> _tFormula = new Dictionary<int, Formula>();
	
	private Dictionary<int, Dictionary<int, DayBonus>> _tDayBonus = new Dictionary<int, Dictionary<int, DayBonus>>();
	
	private Dictionary<int, List<ShopPackage>> _tShopPackage = new Dictionary<int, List<ShopPackage>>();
	
	/// <summary>
	/// Key is a filter word and the value is not read here. Keys are matched as substrings of the
	/// lowercased nickname, so an uppercase key can never match.
	/// </summary>
	private Dictionary<string,bool> _tFilterData = new Dictionary<string, bool>();
	private Dictionary<string,bool> _tJapaneseFilterData = new Dictionary<string, bool>();
	/// <summary>
	/// Read only in Japanese mode, and only as an exact match against the whole lowercased
	/// nickname.
	/// </summary>
	private Dictionary<string,bool> _tKoreanFilterData = new Dictionary<string, bool>();
	
	private Dictionary<int, List<SkillResourceName>> _tSkillResourceNames = new Dictionary<int, List<SkillResourceName>>();

	public OtherData GetOtherData() { return _tOtherData; }
	public bool GetDTalkText(int nSceneID, out List<STalkText> stTextData)
	{
		// On a miss the out list is null and the method returns false after logging.
		if( false == _tDialog.TryGetValue( nSceneID, out stTextData ) )
		{
			AbstractSingleton<Logger>.Instance.DE_LOG( "GameDB.GetDTalkText() - Not exist NPCTalk. NpcTalk.txt columnID : " + nSceneID );
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// 조건에 의해서 다음 장면을 알아낸다.
	/// </summary>
	/// <returns>The next scene.</returns>
	/// <param name="nNPCPosition">NPC 위치</param>
	/// <param name="nSceneType">Scene type.</param>
	public int GetNextScene( int nNPCPosition, int nSceneType )
	{
		//같은 NPC이고 SceneType도 같은 장면을 찾는다
		foreach( KeyValuePair<int, List<STalkText>> data in _tDialog )
		{
			// Null or empty scene lists are skipped, so the element-0 read below cannot throw.
			if( null == data.Value )
			{
				continue;
			}

			if( data.Value.Count <= 0 )
			{
				continue;
			}

			STalkText stTemp = data.Value[0];
						
			if( stTemp.DoctorPosition == nNPCPosition && stTemp.SceneType == nSceneType )
			{
				return stTemp.Scene;
			}
		}
		
		// 0 is the "no matching scene" result, so callers must not treat 0 as a real scene ID.
		return 0;
	}
	
	/// <summary>
	/// Returns a new list holding the first line of every scene of the given type, or an empty list
	/// when none match.
	/// </summary>
	public List<STalkText> GetDTalkTextList( int nSceneType )
	{
		List<STalkText> tList = new List<STalkText>();

		foreach (KeyValuePair<int, List<STalkText>> item in _tDialog)
		{			
			if( null == item.Value )
			{
				continue;
			}
			
			if( item.Value.Count <= 0 )
			{
				continue;
			}
			
			STalkText temp = item.Value[0];
			
			if( temp.SceneType == nSceneType )
			{
				tList.Add( temp );
			}
		}
			
		return tList;
	}
	
	public bool GetAchievement( int nUID, out Achievement stAchievement )
	{
		if( false == _tAchievement.TryGetValue( nUID, out stAchievement ) )
		{
			AbstractSingleton<Logger>.Instance.DE_LOG ("Achievement - GetAchievement() Not Exist Achievement ID : " + nUID);
			return false;
		}
				
		return true;
	}
	public List<Achievement> GetAchievementList()
	{
		List<Achievement> tAchievement = new List<Achievement>();
		int nClass = (int) CONSTANTS.PLAYER_CLASS_DEFAULT;
		PC_Status stTBPC;
		// The player's class byte is the key into the PC_Status table, and that row's Class field
		// decides which achievements qualify.
		GetData( Network.Instance.GetMyInfo().byClass, out stTBPC );
		nClass = stTBPC.Class;
		
		foreach( KeyValuePair<int, Achievement> item in _tAchievement )
		{
			// Only activated-rank achievements are returned. A Req_Class of 0 means the
			// achievement applies to every class.
			if( item.Value.Object_Rank == (int) Achievement.ACHIEVEMENT_OBJECT_RANK.ACHIEVEMENT_OBJECT_ACTIVATE)
			{
					//직업조건도 맞다
					if( item.Value.Req_Class == nClass || item.Value.Req_Class == 0)
					{					
					tAchievement.Add( item.Value );
				}					
			}
		}
		
		
		return tAchievement;
	}

	/// <summary>
	/// Looks up the achievement of the given object type whose count (Object_Value) equals
	/// nObjectCount, limited to the player's class or class 0. It still returns true when the type
	/// exists but nothing matches, logging a warning and leaving a new empty Achievement in the out
	/// value.
	/// </summary>
	public bool GetAchievement( int nObjectType, int nClass, int nObjectCount, out Achievement stAchievement )
	{
		// Assigned up front because an out parameter must be set on every path, including the
		// not-found paths below.
		stAchievement = new Achievement();
		List<Achievement> tAchivements;
		if (_tAchievementByObjectType.TryGetValue (nObjectType, out tAchivements))
		{
			foreach (Achievement tAchivement in tAchivements)
			{
				if (tAchivement.Object_Value == nObjectCount )
				{
					if (tAchivement.Req_Class == nClass || tAchivement.Req_Class == 0)
					{
						stAchievement = tAchivement;
						return true;
					}
				}
			}
			// The object type exists but no count and class match, so this is only a warning and
			// the result is still true.
			AbstractSingleton<Logger>.Instance.LOG_WARNING (string.Concat ("[GameDB] GetAchievement nObjectType : ", nObjectType, ", ", nClass, ", ", nObjectCount));
			return true;
		}
		else
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING ("[GameDB] GetAchievement nObjectType : " + nObjectType);
			return false;
		}
	}

	/// <summary>
	/// True selects the Japanese table; any other value selects the general table.
	/// </summary>
	public Dictionary<string, bool> GetFilterData(bool bIsJp)
	{
		Dictionary<string, bool> dicFilterData;
		if( bIsJp )
		{
			dicFilterData = _tJapaneseFilterData;
		}
		else
		{
			dicFilterData = _tFilterData;
		}
		return dicFilterData;
	}
	/// <summary>
	/// Masks the first filter word found in the nickname and recurses to mask any others. For
	/// example, with key "bad", "AbcBadX" is lowercased to "abcbadx" and the match is found at
	/// index 3. The loop appends "Abc", then "***", moves nStart to 6, finds no more matches and
	/// appends "X", giving "Abc***X". The match is found on the lowercase copy but text is copied
	/// from the original, so the original casing survives. Returns true if anything was masked.
	/// </summary>
	public bool IsReplacedbyFilter(bool bIsJp, string strNickName, out string strReplacedNickName, int nIterateCount = 0)
	{
		strReplacedNickName = strNickName;
		// A null or empty nickname counts as filtered and is handed back unchanged.
		if(string.IsNullOrEmpty(strNickName) ) return true;
		// Each recursion level handles one filter word, so this cap stops the recursion at a depth
		// of 1000.
		if( nIterateCount >= 1000 )
		{
			AbstractSingleton<Logger>.Instance.DE_LOG( "GameDB - IsExistbyFilter : BadIterate, NickName : " + strNickName );
			return true;
		}

		var dicFilterData = GetFilterData(bIsJp);
		string strPattern = strNickName.ToLower();
		foreach( var item in dicFilterData )
		{
			if( false == strPattern.Contains( item.Key ) )
			{
				continue;
			}

			// 필터링 단어는 '*'로 바꾸고 앞뒤의 내용은 그대로 살린다.
			strReplacedNickName = string.Empty;
			int nStart = 0;
			while( true )
			{
				// Searches from nStart so that text already masked or already copied is not
				// scanned again.
				int nIndex = strPattern.IndexOf( item.Key, nStart );
				if( -1 == nIndex )
				{
					strReplacedNickName += strNickName.Substring( nStart );
					break;
				}

				if( nIndex - nStart > 0 )
				{
					strReplacedNickName += strNickName.Substring( nStart, nIndex - nStart );
				}

				for( int i = 0; i < item.Key.Length; ++i )
				{
					strReplacedNickName += "*";
				}

				// Skips past the whole match, so overlapping occurrences are not masked twice.
				nStart = nIndex + item.Key.Length;
			}

			string strResult = string.Empty;
			// The recursion runs on the masked string, whose asterisks no longer match the word
			// just handled, so it can only find other filter words. Its bool result is ignored and
			// only the string is kept.
			IsReplacedbyFilter( bIsJp, strReplacedNickName, out strResult, nIterateCount+1 );
			strReplacedNickName = strResult;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Check-only variant that masks nothing. It returns true on the first filter word found as a
	/// substring.
	/// </summary>
	public bool IsReplacedbyFilter(bool bIsJp, string strNickName)
	{
		if( string.IsNullOrEmpty( strNickName ) ) return true;

		var dicFilterData = GetFilterData(bIsJp);
		string strPattern = strNickName.ToLower();
		// In Japanese mode the Korean table is also checked, but only as a whole-name match,
		// before the substring scan.
		if( bIsJp )
		{
			if( _tKoreanFilterData.ContainsKey( strPattern ) )
			{
				return true;
			}
		}

		foreach( var item in dicFilterData )
		{
			if( strPattern.Contains( item.Key ) )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns null after logging when the ID is missing, so callers must check for null before
	/// using the result.
	/// </summary>
	public Dictionary<int, DayBonus> GetDayBonus( int nID )
	{
		Dictionary<int, DayBonus> dicDayBonus;
		if( false == _tDayBonus.TryGetValue( nID, out dicDayBonus ) )
		{
			AbstractSingleton<Logger>.Instance.DE_LOG( "GameDB.GetDayBonus() - Not exist DayBonus. ID : " + nID );
		}
		return dicDayBonus;
	}

	/// <summary>
	/// Follows the same pattern as the other lookups: on a miss it returns false with a null list
	/// and logs the package ID.
	/// </summary>
	public bool GetShopPackage( int nPackageID, out List<ShopPackage> lstShopPackage )
	{
		if( false == _tShopPackage.TryGetValue( nPackageID, out lstShopPackage ) )
		{
			AbstractSingleton<Logger>.Instance.DE_LOG( "GameDB.GetShopPackage() - Not exist ShopPackage. ID : " + nPackageID );
			return false;
		}

		return true;
	}
}
