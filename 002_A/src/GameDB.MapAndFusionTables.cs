using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;


/// GameDB\CSharp

public partial class GameDB : AbstractSingleton<GameDB>
{
	public partial struct Maps
	{
		/// <summary>
		/// The returned bool is only meaningful on the non-mandatory path, where it tells whether a
		/// random mission was picked; the mandatory path always returns false, even after filling
		/// the list. missionListOut is never null on return.
		/// </summary>
		public bool IsMissionIncludeMandatory(bool bIncludeMandatory, out List<Maps_Mission> missionListOut)
		{	// 반환값 : 필수 확률 체크가 있어서 반드시 나와야 하는게 나타났는지...
			missionListOut	= new List<Maps_Mission>();
	
			if(bIncludeMandatory)
			{	// 필수 확률 체크가 있어서 반드시 나와야 하는 미션
				if(missionList != null)
				{	// 체크된 미션들 넣기
					bool bCheckDown		= true;
					// A single main SURVIVE mission is enough to add the time-limit clear mission
					// at the end.
					bool bSurviveAtLast	= true;	 					// 생존 미션은 무조건 false
			
					foreach(Maps_Mission it in missionList)
					{
						if(it.isMain)
						{
							if(it.missionType == CompleteType.SURVIVE)
							{	// 생존은 무조건 false;
								bSurviveAtLast	= false;
							}

							// Any main section-break mission turns off the minimum-count padding
							// below, so a map with one of these missions can end up with a single
							// mission.
							if(	it.missionType == CompleteType.LIMIT_SECTION
							 || it.missionType == CompleteType.BREAK_SECTION
							 || it.missionType == CompleteType.TIME_OVER_SECTION
							 || it.missionType == CompleteType.CRITICAL_SECTION
							 || it.missionType == CompleteType.SITUATION_SECTION)
							{	// 구간 돌파 미션 일때
								bCheckDown	= false;	// 미션 0개 방지 다운 안함 상황
							}
			
							Maps_Mission thisMission	= it;
							CheckHiddenMission(ref thisMission);
							missionListOut.Add(thisMission);
						}
					}

					// The default destroy mission is added only when exactly one main mission was
					// collected; zero or several are left unchanged.
					if(bCheckDown)
					{	// 원소맵 최소 갯수 보장
						if(	missionListOut.Count ==1 )
						{	// 최소 2개 보장 
							Maps_Mission mission	= new Maps_Mission();
							mission.MapID			= ID;
							mission.missionType		= CompleteType.OBJECT;
							mission.missionNameID	= 63;  // 기본 파괴
							mission.isMain			= true;
							mission.isHiddenMission	= false;
							CheckHiddenMission(ref mission);
							missionListOut.Add(mission);
						}
					}

					// The time-limit mission is added only when the map has a positive Time_Limit,
					// and it skips CheckHiddenMission, so it is never marked hidden.
					if( bSurviveAtLast == false )
					{	// 제한 시간 구간 보조 미션에서
						if( Time_Limit > 0)
						{
							Maps_Mission mission	= new Maps_Mission();
							mission.MapID			= ID;
							mission.missionType		= CompleteType.TIME_OVER;
							mission.missionNameID	= 64; // 제한시간 클리어
							mission.isMain			= true;
							mission.M_FirstTime		= Time_Limit;
							mission.isHiddenMission	= false;
							missionListOut.Add(mission);
						}				
					}
				}
			}
			else
			{	// 데코에 없으므로 그냥 아무거나 하나 쿨~~~~하게 넣자

				if(missionList != null)
				{
					// Only main missions with MapM_Use equal to 1 are eligible for the random
					// pick; when none qualify the output list stays empty.
					List<Maps_Mission> listItem = missionList.FindAll(detail => detail.isMain && detail.MapM_Use == 1);
					if(listItem.Count == 0)
					{	
						return false;   // 갯수가 없으면 false를 주자
					}

					int iRand				= UnityEngine.Random.Range(0, listItem.Count);
					Maps_Mission mission	= listItem[iRand];

					CheckHiddenMission(ref mission);
					missionListOut.Add(mission);

					return true;
				}
			}

			return false;
		}

		public bool FindMissionMain(int index, out Maps_Mission missionOut)
		{
			if(missionList != null)
			{
				// When several missions share the id, the first match in missionList is used.
				List<Maps_Mission> listItem = missionList.FindAll(detail => detail.MissionID == index);
				if(listItem.Count == 0)
				{
					missionOut 	= new Maps_Mission();
					return false;
				}

				missionOut		= listItem[0];

				CheckHiddenMission(ref missionOut);
				return true;
			}

			missionOut	= new Maps_Mission();

			return false;
		}

		public bool isHardEvent()
		{
			switch(StageIndex)
			{
			case 98:
			case 99:
				return true;
			default:
				return false;
			}
		}
		
		public int getItemDropType(int nIndex)
		{
			PC_Status pcTable;
			if( AbstractSingleton<GameDB>.Instance.GetData(nIndex, out pcTable) )
			{
				switch(pcTable.Class)
				{
				default:
					AbstractSingleton<Logger>.Instance.LOG_ERROR("ERROR! getItemDropType pcTable.Class is default : " + nIndex + " / Map ID : " + ID);
					return 0;
				case 1:
					return DropItemDisplay1;
				case 2:
					return DropItemDisplay2;
				case 3:
					return DropItemDisplay3;
				}
			}

			return 0;
		}
		
		public int GetStar(int score)
		{
			// A zero or negative score never earns a star, even when BestScore is zero or below.
			if( score <= 0 )
			{
				return 0;
			}
			
			// Star thresholds step down by RatioScore from BestScore: with BestScore 1000 and
			// RatioScore 200, a score of 1000 or more gives 3 stars, 800 to 999 gives 2, 600 to
			// 799 gives 1, and anything lower gives 0.
			if( score >= BestScore )
			{
				return 3;
			}

			if( score >= (BestScore - RatioScore * 1) )
			{
				return 2;
			}

			if( score >= (BestScore - RatioScore *2) )
			{
				return 1;
			}

			// Scores between the one-star and three-ratio thresholds return 0, the same result as
			// the fall-through below.
			if( score >= (BestScore - RatioScore *3) )
			{
				return 0;
			}

			return 0;
		}

		public
		bool IsArenaType()
		{
			return AreaType == 1;
		}
		
		public
		bool isRaidType()
		{
			return AreaType == 2;
		}
		
		public
		bool isSingleBattle()
		{
			return AreaType == 3;
		}

		public static int GetMapID (int nAreaNumber, int nStageIndex)
		{
			// Area 3 with stage 12 gives 30012, so stage indexes must stay below 10000 to keep ids
			// unique.
			return nAreaNumber * 10000 + nStageIndex;
		}
		/**
		 *	각각의 다른 스테이지들과 비교
		 */
		public bool LagerThan (int mapID)
		{
			// Map id 0 never counts as smaller, so this returns false for it.
			if (mapID == 0)
            {   // 튜토리얼 맵.. 비교 대상 안됨... 뒤에 맵들이 더 크다고 알려줌.
                return false;
            }
			
			GameDB.Maps targetMap;
			// isValid is not checked, so when the lookup fails the comparison runs against
			// whatever GetMapInfo left in targetMap.
			bool isValid = AbstractSingleton<GameDB>.Instance.GetData (mapID, out targetMap);

            // The order of comparison is HardLevel first, then AreaNumber, then StageIndex; a map
            // equal on all three is not larger.
            if (HardLevel < targetMap.HardLevel)
            {   // 하드 레벨이 낮으면.
                return false;
            }
            else if (HardLevel > targetMap.HardLevel)
            {   // 하드 레벨이 더 크면... 뒤다.
                return true;
            }

			// 하드 레벨이 같다면 
			// 이번달 현재 지역(에리어 : 숫자 높은게 더 과거임)
			if(AreaNumber < targetMap.AreaNumber)
			{   // 작다면 엠팅~
				return false;
			}
			else if (AreaNumber > targetMap.AreaNumber)
			{   // 크다면 이번엔 다름.
			    return true;
			}

			// 지역은 같네... 스테이지는 뭐야				
			return (StageIndex > targetMap.StageIndex);				
		}

		public List<MapItemDrop> GetItemList (int nClass)
		{
			List<MapItemDrop> list = new List<MapItemDrop>();
            if (ItemDropList != null)
            {
                for (int i = 0; i < ItemDropList.Count; ++i)
                {
                    // ClassType 0 entries are shared drops that go to every class; entries with
                    // ItemID 0 are left out.
                    if (ItemDropList[i].ClassType == nClass || ItemDropList[i].ClassType == 0) // base drop
                    {
                        if (ItemDropList[i].ItemID != 0)
                        {
                            list.Add(ItemDropList[i]);
                        }
                    }
                }
            }
            
            return list;
		}

		public List<MapItemDrop> GetDungeonList()
		{	// 던전들만 리턴한다.
			List<MapItemDrop> list = new List<MapItemDrop>();
			if( ItemDropList != null)
			{
				for(int i = 0; i < ItemDropList.Count; ++i)
				{
					// Only entries with a nonzero PartnerID are returned.
					if(ItemDropList[i].PartnerID != 0)
					{
						list.Add(ItemDropList[i]);
					}
				}
			}

			return list;
		}
	}

	public partial struct Plasma_Fusion
	{
		public int 		ID;
		public int 		P_Level;
		public string 	Resource;
		public int 		Req_Level;
		public int 		Req_PEB;
		public int 		Req_Cash;
		public int 		NextID;
		public int		MaxLevel;
		public int  	Total_Prev_PEB;
        public string	icon;

		public float GetPercent(int uid)
		{
			// 백분율 값
			float result 	= (float)uid / (float)Req_PEB;
			float percent	= Mathf.Max(0.0f, Mathf.Min(1.0f, result));
			return percent;
		}
	};
	
    public partial struct Plasma_Doctor
    {
		public const int ITEM_GRADE_NONE		= 0;
		public const int ITEM_GRADE_NORMAL		= 1;
		public const int ITEM_GRADE_RARE		= 2;
		public const int ITEM_GRADE_SUPERRARE	= 3;
		public const int ITEM_GRADE_ULTRARARE	= 4;
		public const int ITEM_GRADE_ULTRARAREPLUS	= 5;

		public int ID;
        public string Resource;
        public int textID; // 치료 행동 표현 텍스트
        public int Position; // 진료실 종류
        public int D_Level; // 진료실 아이템 매칭 단계
        public int P_Level; // 진료실 강화 단계
        public int Req_PEB; // 진료 재화
        public int NextID;
        public int DoctorDescID;
        public int MaxLevel;
        public byte RewardType; // 보상 방식
        public int RewardCooltime; // 보상 쿨타임 (초)
        public int RewardItemid; // 보상 아이템ID
        public int RewardValue; // 진료실별 다른 값 (시간형:초, 횟수형:수량)

        public List<Plasma_Item> itemList;
        public List<Plasma_Item> itemListForTutorial;
        
        public bool IsCanUseItem (ref GameDB.Items item)
        {
            if (Position == 0)  // 투명 진료실
            {
                return false;
            }

			int targetLv = GetTargetLv (item.I_Grade);
			
			if (D_Level < targetLv)
			{
				return false;
			}
            return true;
        }
        
        public int GetTargetLv (int itemGrade)
        {
        	// A grade needs a room one D_Level above it, and grades from SUPERRARE up all need
        	// ULTRARARE; for example, a RARE item needs D_Level 3 or higher.
        	int targetLv = itemGrade;
			switch(targetLv)
			{
			case ITEM_GRADE_NONE:
				return ITEM_GRADE_NORMAL;
			case ITEM_GRADE_NORMAL:
				return ITEM_GRADE_RARE;
			case ITEM_GRADE_RARE:
				return ITEM_GRADE_SUPERRARE;
			case ITEM_GRADE_SUPERRARE:
				return ITEM_GRADE_ULTRARARE;
			default:
				return ITEM_GRADE_ULTRARARE;
			}
        }

        public string GetTargetNeedName()
        {
			// D_Level is the index into ITEM_GRADE_COLOR_FORMAT, and the grade name string id is
			// offset by 633.
			return string.Format(CONSTANTS.ITEM_GRADE_COLOR_FORMAT[D_Level], AbstractSingleton<GameDB>.Instance.GetText (D_Level + 633));
        }

        public string GetName()
        {
			return string.Format(CONSTANTS.ITEM_GRADE_COLOR_FORMAT[D_Level], AbstractSingleton<GameDB>.Instance.GetText (D_Level + 633));
        }

        public bool IsConnectItem (ref GameDB.Items item)
        {
            if (Position == 0)  // 투명 진료실
            {
                return false;
            }

            // Unlike IsCanUseItem, this check also requires the item to be equipped.
            if (item.IsItemEquiped() == false) // 장착해야함.
            {
                return false;
            }
            
			int targetLv = GetTargetLv (item.I_Grade);
			if (D_Level < targetLv)
			{
				return false;
			}
            return true;
        }

        public int GetImageIndex(int nLevel)
        {
			// Unlike GetTargetLv, grades above SUPERRARE map to ULTRARAREPLUS here, so the image
			// index can reach 5.
			int targetLv = nLevel;
			switch(targetLv)
			{
			case ITEM_GRADE_NONE:
				return ITEM_GRADE_NORMAL;
			case ITEM_GRADE_NORMAL:
				return ITEM_GRADE_RARE;
			case ITEM_GRADE_RARE:
				return ITEM_GRADE_SUPERRARE;
			case ITEM_GRADE_SUPERRARE:
				return ITEM_GRADE_ULTRARARE;
			default:
				return ITEM_GRADE_ULTRARAREPLUS;
			}
        }

        public bool IsShowTextID()
        {
            // The special text is shown only for Position 2 while special event 12 is allowed and
            // the player's lastStage is 23 or lower.
            if (Position == 2 && SceneDialogue.CanShowSpecialEvent(12, 1))
            {
                return (Network.Instance.GetMyInfo().lastStage <= 23);
            }
            return false;
        }

        public string GetTextID()
        {
            int targetTextID = textID;
            if (IsShowTextID())
            {
                targetTextID = 3893;    // 스페셜 텍스트...
            }
            
        	return AbstractSingleton<GameDB>.Instance.GetText (targetTextID);
        }
    }

	
	public partial class SShopData
	{
        public int ID;
        public string ProductID;
        public int NameID;
        public int DescID;
        public int Category; // 탭 분류 (1:젬, 2:캐쉬, 3:박스, 4:패키지, 5:행운의 상자, 6:PEB젬, 7:보석, 8:장비, 9:소모품, 10:진료실, 11:미션상품, 12:체험, 13:도전권, 14:초특가)
        public int DisplayNum; // 표시 순서. 큰 숫자가 먼저 나온다.
        public int ItemType; // 아이템 종류
        public int ItemValue; // 아이템 값
        public int ItemID; // 아이템 ID
        public int PriceType; // 가격 종류 (0:원화, 1:청젬, 2:PEB젬, 3:플라즈마석, 4:PEB, 5:소울젬, 6:치료된PEB, 7:찯2(원)EBP, 8:시드, 9:펜타곤, 10:건전캐시, 11:진료실 12:광고보기, 13:미션 14:멀티진행상품)
        public int Price; // 가격
        public int Period; // 기간
        public string ItemIcon; // 아이템 아이콘
        public int Bonus; // 보너스 

		/// 스크립트를 위한 캐싱변수
		public string PriceText;
        public int NextID; // 다음 단계 id 
        public int Class; // 설치할 수 있는 클래스 종류
        public int Level;	// 강화 정도
		public int BuyMax; // 구매 가능 수량

		public int Discount; // 할인율

        public int UseClass; //1 전사 2 아처 3 메이지

        public int originalBonus; // #피니시 혜택

        public int NextDiscountID;	/// 다음 할인 id

		/// 가챠 시스템의 등급
		public int GachaGrade;
		public int remainBuyNum = 0;  // #상품 하루제한.

        public int GetItemValue(bool withBonus = true)
        {
            // The bonus is chosen, not stacked: the result is either ItemValue plus Bonus or
            // ItemValue plus originalBonus.
            if (withBonus)
            {
                return ItemValue + Bonus;
            }
            return ItemValue + originalBonus;
        }
        
        public bool IsExceedLevel()
        {
        	if(Category == 2 || Category == 3)
			{
				// For categories 2 and 3 the check depends only on the product ID, not on the
				// player's level.
				return ID < 202;
			}
			else
			{
				return IsExceedLevelFor_ItemID();
			}
        }
        
       	public
        bool IsExceedLevelFor_ItemID()
        {
			// Only equipment and consumable categories are checked against I_Req_Level; if the
			// item lookup fails, the result is false.
			if(Category == 8 || Category == 9)
			{
				GameDB.Items table;
				if(AbstractSingleton<GameDB>.Instance.GetData(ItemID, out table))
				{
					if(table.I_Req_Level > Network.Instance.GetMyInfo().level)
					{
						return true;
					}
				}
			} 
			
			return false;
        }
    }
	
}
