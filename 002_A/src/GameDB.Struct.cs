/*
 * Holds the nested table-row types of GameDB together with the logic that reads them. Formula's
 * static getters each fetch one Formula row by a fixed ID through GameDB.Instance.GetData and
 * return one or more of its four integer columns, sometimes scaled or combined with the player's
 * data from Network.Instance.GetMyInfo(). Achievement pairs table columns with runtime progress
 * fields that Progress and IsInProgress turn into a completion ratio. SObjectShown builds a
 * compact transform array in its constructor, and its Exporter writes JSON that leaves out fields
 * still at their defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public partial class GameDB : AbstractSingleton<GameDB>
{
	public partial class SShopData
	{
		/// <summary>
		/// Returns true only for shop rows in the education or locking slot category whose item
		/// exists, whose required level the player has reached, and which Preference reports as new
		/// for this category and class. Every other category returns false without a lookup.
		/// </summary>
		public  bool IsVendingMachineProduct()
		{
			if (Category == GameDB.SHOP_SLOT_EDUCATION || Category == GameDB.SHOP_SLOT_LOCKING)
			{
				Player player = Network.Instance.GetMyInfo();
				Items item;
				// The && chain short-circuits, so item is read only after GetData has filled it.
				// For example, a player at level 30 passes the level test for an item with
				// I_Req_Level 25 but fails it for one with 31.
				if (AbstractSingleton<GameDB>.Instance.GetData(ItemID, out item) && item.I_Req_Level <= player.level &&
				    Preference.IsItemLevelNew(Category, player.byClass, item.I_Req_Level))
				{
					return true;
				}
			}
			
			return false;
		}


	}

	public partial class Achievement
	{
		public int ID;
		public int ObjectType; //	1	업적 타입 1: 캐릭터 레벨, 2 : 장비 종류, 3 : 장비 강화 단계, 4 : 던전 완료 (스테이지 에서 일반 보스 몬스터 kill)
		// 5 : PVP 승리	6 : 길드 가입	7 : 퀘스트 완료	8 : 전용 장비 아이템	9 : 장비 Lv	10 : 장비 제작법	11 : 장비 초월 단계
		//12 : 펫 생성	13 : 펫 Life 성장	(펫 획득, 펫 현재 라이프가 펫리스트의 최대 라이프보다 클 때 조건 체크하여 업적 클리어된 횟수 증가)	14 : 친밀도 보스 무찌르기	15 : 보스 토벌전 입장
		//16 : 친밀도 수호신에게 도전하기	(일반 던전당 1번씩 리셋)	17 : 수호신 소환하기		18 : 친밀도 여신 전투		19 : 학생부 보스 1회 토벌	20 : 장비 내구성
		//21 : 친밀도 여신에게 도전하기		(일반 던전당 1번씩 리셋)	22 : PVP 패배			23 : PVP 수호신 토벌			24 : 자물쇠 해제		//chapter change to sin up everytime on logic
		//25: 보스 친밀도 Max 달성		26: 펫 친밀도 Max 달성			27: 여신 친밀도 Max 달성	28: 수호신 친밀도 Max 달성	29: 함정카드 소유
		//30: 최적화카드 소유			31: 격려카드 소유				32: 함정카드 장착			33: 최적화 카드 장착
		//34: 격려 카드 소유			35: 친밀도 EXP EVENT (same as 17)	36: 보스 친밀도 EXP EVENT	37: 펫 멘토링 종료		38: 수호신 소환하기
		//39: 자물쇠 해제 획득			40: 여신의 축복을 느끼다(NPC연결: 같은 업적에서 원래 하던대로 하고 버튼누르면 각성석 상자가 보상으로 나온다)
		//2019.03.07 추가
		//41: 질풍일격 over max rank
		//Group ID 42: 얼음총 ~ 99: 작살 	100종 추가
		public int Object_Rank;			//	1	업적 타입 하에 단계 설정, 아래 모든 단계가 완료되었을 시 업적 완료 리스트에 뜸
		public int Object_TitleID;		//	2	업적의 이름표
		public int Object_DescID;		//	3	업적 type 에 관한 설명문의 스트링 index
		public int Object_Value;		//	4	업적 내용 수치
		public int Reward_Type;		//	5	1 : Knis Point 2: Med Pack 3 : Meso	4 : 유니크 Pill 5 : Crystal 6 : 각성석	7 : 강화석	8 : 강화업 10 : 아이템

		public int Reward_Value;		//	6
		public int Reward_ItemID;		//	7

		public int Next_ObjectID;		//	8	(DESIGN)완수한 업적 버튼을 누르면 나와야 하는 다음 업적 id
		public int DisplayType;		//	9	(DESIGN)완료업적에 나열했을 때 순서	,
		public int Req_Class;			//	10	(DESIGN)요구 직업
		public int Reward_Stage;		//	13
		public int Achievement_Type;	//  14			"NONE"
		public string Google;			// 15		정구글 ID

		/// <summary>
		/// HasStep, value, status and prevLvOffsetValue are runtime progress state rather than
		/// table columns; value, status and prevLvOffsetValue drive Progress and IsInProgress.
		/// </summary>
		public int HasStep;
		public int value;
		public int status;
		public int prevLvOffsetValue;

		public Achievement()
		{

		}
		/// <summary>
		/// Copies every one of the nineteen fields from src, runtime progress included, so the copy
		/// reports the same progress and status as the source.
		/// </summary>
		public void Clone(Achievement src)
		{
			ID = src.ID;
			ObjectType = src.ObjectType;
			Object_Rank = src.Object_Rank;
			Object_TitleID = src.Object_TitleID;
			Object_DescID = src.Object_DescID;
			Object_Value = src.Object_Value;
			Reward_Type = src.Reward_Type;
			Reward_Value = src.Reward_Value;
			Reward_ItemID = src.Reward_ItemID;
			Next_ObjectID = src.Next_ObjectID;
			DisplayType = src.DisplayType;
			Req_Class = src.Req_Class;
			Reward_Stage = src.Reward_Stage;
			Achievement_Type = src.Achievement_Type;
			Google = src.Google;
			HasStep = src.HasStep;
			value = src.value;
			status = src.status;
			prevLvOffsetValue = src.prevLvOffsetValue;
		}

		/// <summary>
		/// Adds prevLvOffsetValue to both the current value and the goal, so the offset counts as
		/// progress already made. For example, value 3, offset 10 and Object_Value 5 give 13/15,
		/// about 0.867.
		/// </summary>
		public float Progress(out int currentValue, out int totalValue)
		{
			currentValue = value + prevLvOffsetValue;
			totalValue = Object_Value + prevLvOffsetValue;
			// A zero total would divide by zero, so it yields 0 instead.
			if (totalValue == 0)
				return 0f;

			return (float)currentValue/(float)totalValue;
		}

		public bool IsCompleted()
		{
			return this.status == STATUS_COMPLETED;
		}

		/// <summary>
		/// Completed achievements return true with curRatio 0. Incomplete ones return true only
		/// when their progress ratio has reached the threshold; for example, a threshold of 0.5
		/// with progress 0.6 gives true. Any other status returns false with curRatio 0.
		/// </summary>
		public bool IsInProgress(float ratio, out float curRatio)
		{
			curRatio = 0f;
			if (IsCompleted())
			{
				curRatio = 0f;
				return true;
			}
			
			if (this.status == STATUS_INCOMPLETED)
			{
				int cur, total;
				curRatio = Progress(out cur, out total);
				return ratio <= curRatio;
			}
			return false;
		}
	}
	
	public partial struct Formula
	{
		private const int SHOP_SLOT_MAX = 15;

		public int ID;
		
		public int F_Value1;
		public int F_Value2;
		public int F_Value3;
		public int F_Value4;

		/// <summary>
		/// Every getter below looks up one Formula row by a constant ID and reads a fixed column.
		/// Several share a row and differ only in which column they read.
		/// </summary>
		public static int GetCompositionCount()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_COMPOSITION_COUNT, out data);
			Debug.Assert(bFind);
			return data.F_Value1;
		}

		public static float GetCompositionProbabilityToUpgradeAfterFailure()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_COMPOSITION_PROBABILITY_TO_UPGRADE_AFTER_FAILURE, out data);
			Debug.Assert(bFind);
			// The table stores a percentage, so a value of 25 becomes 0.25.
			return data.F_Value1 * 0.01f;
		}

		public static int GetCompositionDropProbability()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_COMPOSITION_DROP_PROBABILITY, out data);
			Debug.Assert(bFind);
			return data.F_Value1;
		}

		public static int GetCompositionNormalSynthesisPremiumSealProbability2()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_COMPOSITION_NORMAL_PREMIUM_SEAL_PROBABILITY, out data);
			Debug.Assert(bFind);
			return data.F_Value2;
		}

		public static int GetCompositionNormalSynthesisPremiumSealProbability1()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_COMPOSITION_NORMAL_PREMIUM_SEAL_PROBABILITY, out data);
			Debug.Assert(bFind);
			return data.F_Value1;
		}

		/// <summary>
		/// The charge duration is F_Value2 divided by 60 in integer division, so 600 gives 10 and
		/// 90 gives 1. The maximum grows linearly with fusion_id; for example, F_Value1 20,
		/// fusion_id 2 and F_Value3 5 give 30.
		/// </summary>
		public static int GetMaxTicket(out int ticketChargeDuration)
		{
			int connectByFusion = Network.Instance.GetMyInfo().fusion_id;
			
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_TICKET, out data);
			Debug.Assert(bFind);

			ticketChargeDuration = data.F_Value2 / 60;
			
			return data.F_Value1 + connectByFusion * data.F_Value3;
		}

		/// <summary>
		/// Uses the same row and formula as GetMaxTicket, with the caller's level in place of
		/// fusion_id.
		/// </summary>
		public static int GetMaxTicketNum(int level)
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_TICKET, out data);
			Debug.Assert(bFind);

			return data.F_Value1 + level * data.F_Value3;
		}

		/// <summary>
		/// Unlike the other getters, a missing row is tolerated here:
		/// ARENA_BATTLE_TICKET_DUNGEON_COST is returned instead.
		/// </summary>
		public static int GetContinuousBattleMaxTicket()
		{
			int useExhaustionNum = ARENA_BATTLE_TICKET_DUNGEON_COST;
			Formula data;
			bool isExist = GameDB.Instance.GetData(Formula.ID_FORMULA_BATTLE_BONUS_USE_EXHAUSTION_NUM, out data);
			if (isExist)
			{
				useExhaustionNum = data.F_Value1;
			}
			
			return useExhaustionNum;
		}

		public static int GetDivisionMatchMaxTicket()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_PVP_BONUS_MAX_NUM, out data);
			Debug.Assert(bFind);

			return data.F_Value1;
		}

		/// <summary>
		/// GetArenaMaxTicket, GetArenaResetCost, GetArenaResetNum, GetArenaBattlePlayNumShopID and
		/// GetArenaBattleCanResetPlayNum all read the same arena row. The first and fourth both
		/// return column two.
		/// </summary>
		public static int GetArenaMaxTicket()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_ARENA_BONUS_MAX_NUM, out data);
			Debug.Assert(bFind);

			return data.F_Value2;
		}

		public static int GetArenaResetCost()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_ARENA_BONUS_MAX_NUM, out data);
			Debug.Assert(bFind);
			return data.F_Value3;
		}

		public static int GetArenaResetNum()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_ARENA_BONUS_MAX_NUM, out data);
			Debug.Assert(bFind);
			return data.F_Value4;
		}

		public static int GetArenaBattlePlayNumShopID()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_ARENA_BONUS_MAX_NUM, out data);
			Debug.Assert(bFind);
			return data.F_Value2;
		}

		public static int GetArenaBattleCanResetPlayNum()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_ARENA_BONUS_MAX_NUM, out data);
			Debug.Assert(bFind);
			return data.F_Value1;
		}

		public static int GetDungeonUnlimitedPlayNumShopID()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_DUNGEON_BONUS_MAX_NUM, out data);
			Debug.Assert(bFind);
			return data.F_Value2;
		}

		public static int GetDungeonUnlimitedCanResetPlayNum()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_DUNGEON_BONUS_MAX_NUM, out data);
			Debug.Assert(bFind);
			return data.F_Value1;
		}

		/// <summary>
		/// GetTicketChargeLevel, GetStaminaPotionLevel, GetStaminaMaxLevel and
		/// GetSourcecellMergeMaxLevel all read the ticket row, each exposing different columns
		/// under its own names.
		/// </summary>
		public static void GetTicketChargeLevel(out int maxLevel, out int requiredTimeSeconds, out int remainTime)
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_TICKET, out data);
			Debug.Assert(bFind);
			maxLevel = data.F_Value1;
			requiredTimeSeconds = data.F_Value2;
			remainTime = data.F_Value3;
		}

		public static void GetStaminaPotionLevel(out int additionalPotionLevel, out int potionRecoveryMin, out int potionRecoveryMax)
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_TICKET, out data);
			Debug.Assert(bFind);
			additionalPotionLevel = data.F_Value2;
			potionRecoveryMin = data.F_Value3;
			potionRecoveryMax = data.F_Value4;
		}

		public static int GetStaminaMaxLevel()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_TICKET, out data);
			Debug.Assert(bFind);
			return data.F_Value2;
		}

		public static int GetSourcecellMergeMaxLevel()
		{
			Formula data;
			bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_TICKET, out data);
			Debug.Assert(bFind);
			return data.F_Value1;
		}

		/// <summary>
		/// Both arrays have PVP_BOOSTER_INDEX_MAX entries. The short, middle and long slots take
		/// columns one to three of the level row and of the value row respectively.
		/// </summary>
		public static void GetTicketBoosterData(out int[] boosterLevels, out int[] boosterValues)
		{
			boosterLevels = new int[GameDB.PVP_BOOSTER_INDEX_MAX];
			boosterValues = new int[GameDB.PVP_BOOSTER_INDEX_MAX];

			Formula dataValue, dataLevel;
			bool bFindValue = GameDB.Instance.GetData(Formula.ID_FORMULA_PVP_BOOSTER_VALUE, out dataValue);
			bool bFindLevel = GameDB.Instance.GetData(Formula.ID_FORMULA_PVP_BOOSTER_LEVEL, out dataLevel);
			Debug.Assert(bFindLevel);
			Debug.Assert(bFindValue);

			boosterLevels[GameDB.PVP_BOOSTER_INDEX_SHORT] = dataLevel.F_Value1;
			boosterLevels[GameDB.PVP_BOOSTER_INDEX_MIDDLE] = dataLevel.F_Value2;
			boosterLevels[GameDB.PVP_BOOSTER_INDEX_LONG] = dataLevel.F_Value3;

			boosterValues[GameDB.PVP_BOOSTER_INDEX_SHORT] = dataValue.F_Value1;
			boosterValues[GameDB.PVP_BOOSTER_INDEX_MIDDLE] = dataValue.F_Value2;
			boosterValues[GameDB.PVP_BOOSTER_INDEX_LONG] = dataValue.F_Value3;
		}

		/// <summary>
		/// Both supported types read the same stamina recovery row. Column one is a shop ID whose
		/// Price becomes medpackCost, while recommendCost comes from column two for single and
		/// column three for bulk. Any other type returns false with both costs left at
		/// COST_INVALID.
		/// </summary>
		public static bool GetCostFriendRecommendAndMedpack(int type, out int recommendCost, out int medpackCost)
		{
			recommendCost = COST_INVALID;
			medpackCost = COST_INVALID;

			if (type == FREINDRECCOMEND_TYPE_INT )
			{
				Formula data;
				bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_STAMINA_RECOVERY_COST, out data);
				Debug.Assert(bFind);
				recommendCost = data.F_Value2;
			
				SShopData shopData;
				bFind =  GameDB.Instance.GetData(data.F_Value1, out shopData);
				medpackCost = shopData.Price;
			}
			else if (type == BULK_FREINDRECCOMEND_TYPE_INT)
			{
				Formula data;
				bool bFind = GameDB.Instance.GetData(Formula.ID_FORMULA_STAMINA_RECOVERY_COST, out data);
				Debug.Assert(bFind);
				recommendCost = data.F_Value3;

				SShopData shopData;
				bFind =  GameDB.Instance.GetData(data.F_Value1, out shopData);
				medpackCost = shopData.Price;
			}
			else
			{
				return false;
			}
			return true;
		}
	}

	public struct JsonColor
	{
		public double r;
		public double g;
		public double b;
		public double a;


		/// <summary>
		/// Converts each double component to float, so a JSON-read colour can be assigned straight
		/// to a Color.
		/// </summary>
		public static implicit operator Color(JsonColor jsonColor)
		{
			return new Color((float) jsonColor.r, (float) jsonColor.g, (float) jsonColor.b, (float) jsonColor.a);
		}
	}
	
	
	public class SetItemData
	{
		public int classType;
		public string effect;
		public string node;
		public List<int> itemIDs;
	}

	public struct SObjectShown
	{
		public string resourcePath;
		public Dictionary<string, bool> childShown;
		public bool shown;
		public bool offsetPosition;
		public double[] positions;
		public bool skinning;
		public string attachPoint;
		public string defaultAnimation;
		public bool createAttachPoint;
		public double[] attachPointPositions;
		public Dictionary<string, string> textureChangeMap;

		/// <summary>
		/// An identity transform (zero position, zero rotation, unit scale) stores no offset.
		/// Anything else stores nine doubles in position, rotation, scale order; for example,
		/// position (1,0,0) with no rotation and unit scale gives 1,0,0,0,0,0,1,1,1.
		/// </summary>
		public SObjectShown(string path, Dictionary<string, bool> childs, bool on, Vector3 pos, Vector3 rot, Vector3 sca, bool skin = false, string point = null, string defaultAnimation = null)
		{
			this.resourcePath = path;
			this.shown = on;
			this.childShown = childs;

			if (pos == Vector3.zero && rot == Vector3.zero && sca == Vector3.one)
			{
				offsetPosition = false;
				positions = null;
			}
			else
			{
				offsetPosition = true;
				positions = new double[] { pos.x, pos.y, pos.z, rot.x, rot.y, rot.z, sca.x, sca.y, sca.z };
			}

			this.skinning = skin;
			this.attachPoint = point;
			// Attach point creation, its positions and texture changes always start off here and
			// must be set on the struct afterwards.
			this.createAttachPoint = false;
			this.attachPointPositions = null;
			this.defaultAnimation = defaultAnimation;
			this.textureChangeMap = null;
		}

		/// <summary>
		/// The signature matches a LitJson exporter for SObjectShown. resourcePath and shown are
		/// always written, and every other field only when it differs from its default, which keeps
		/// the JSON short.
		/// </summary>
		public static void Exporter(GameDB.SObjectShown value, JsonWriter writer)
		{
			writer.WriteObjectStart();
			writer.WritePropertyName("resourcePath");
			writer.Write(value.resourcePath);

			// A null or empty child map writes no childShown property at all.
			if (value.childShown != null && value.childShown.Count != 0)
			{
				writer.WritePropertyName("childShown");
				JsonMapper.ToJson(value.childShown, writer);
			}

			writer.WritePropertyName("shown");
			writer.Write(value.shown);

			if (value.offsetPosition)
			{
				writer.WritePropertyName("offsetPosition");
				writer.Write(value.offsetPosition);

				writer.WritePropertyName("positions");
				JsonMapper.ToJson(value.positions, writer);
			}

			if (value.skinning)
			{
				writer.WritePropertyName("skinning");
				writer.Write(value.skinning);
			}

			if (!string.IsNullOrEmpty(value.attachPoint))
			{
				writer.WritePropertyName("attachPoint");
				writer.Write(value.attachPoint);
			}

			if (!string.IsNullOrEmpty(value.defaultAnimation))
			{
				writer.WritePropertyName("defaultAnimation");
				writer.Write(value.defaultAnimation);
			}

			if (value.createAttachPoint)
			{
				writer.WritePropertyName("createAttachPoint");
				writer.Write(value.createAttachPoint);
				// attachPointPositions is written only inside the createAttachPoint branch, so
				// positions present while that flag is false are dropped.
				if (value.attachPointPositions != null && value.attachPointPositions.Length > 0)
				{
					writer.WritePropertyName("attachPointPositions");
					JsonMapper.ToJson(value.attachPointPositions, writer);
				}
			}

			if (value.textureChangeMap != null)
			{
				writer.WritePropertyName("textureChangeMap");
				JsonMapper.ToJson(value.textureChangeMap, writer);
			}

			writer.WriteObjectEnd();
		}
	}

	public partial struct SAppearancePart
	{
		public string name;
		public string partName;
		public string baseModel;
		public List<SObjectShown> resourceList;
		public string animPrefix;
		public string attackPrefix;
		public bool resetChildTransform;
		public string[] effectResource;
		public string[] effectPosition;
		
		/// <summary>
		/// Resets every field. name and partName become empty strings rather than null, and all the
		/// others become null or false.
		/// </summary>
		public void SetDefault()
		{
			name = string.Empty;
			partName = string.Empty;
			baseModel = null;
			resourceList = null;
			animPrefix = null;
			attackPrefix = null;
			resetChildTransform = false;
			effectResource = null;
			effectPosition = null;
		}
	}
}
