using System;
using System.Collections.Generic;
using LitJson;
#if !UNITY_EDITOR
using UnityEngine;
#endif
#if !NO_EXTERNAL_CALL_MODE
#endif


public partial class GameDB : AbstractSingleton<GameDB>
{
	public partial struct Skills
	{
		public enum FlagTarget
		{
			TO_ME = 0,
			TO_OTHER = 1,
			TO_OWNER = 2,
			TO_ALL = 3,
			// 스킬 대상 비트 (TargetEffect 열)
			NONE = 0,
			Target = 4,
			TargetOnly = 8,
			Target_Self = 16,
			EXCEPT_ME = 32,
			WHOLE_PARTY = 64,
			CHAIN_TARGET = 128,
			Available = 256,
			BIT_SELF = 512,
			BitInvalidFlagIndex = 1024,
			FlyingTarget = 2048,
			FlyingTargetNoRot = 4096,
			FlyingWall = 8192,
			FlyingNextWall = 16384,
			// 상태 플래그 (hasFlags)
			stun = FLAG_STUN,
			slow = FLAG_SLOW,
		}
		
		public static int Compare(UInt16 left, UInt16 right)
		{
			Skills lft;
			Skills rgh;
			AbstractSingleton<GameDB>.Instance.GetData(left, out lft);
			AbstractSingleton<GameDB>.Instance.GetData(right, out rgh);
			if(lft.displayOrder > rgh.displayOrder)
				return 1;
			else if(lft.displayOrder < rgh.displayOrder)
				return -1;
			else
			{
				if(left > right)
					return 1;
				else if(left < right)
					return -1;
				else
					return 0;
			}
		}
		
		public bool NextLearnable(Player pc, out int req_peb, out int req_gem)
		{
			// 아이템 가격
			req_peb = 99;
			req_gem = 99;
			
			// 어느 스킬에도 연결되어 있지 않은 경우
			if (NextID == 0 || pc == null)
			{
				return false;
			}
			
			Skills nextSkill;
			// 다음 스킬 아이템을 찾지 못한 경우
			if(!GameDB.Instance.GetData(NextID, out nextSkill))
			{
				return false;	
			}
			
			GameDB.PC_Status classDB;
			if (!GameDB.Instance.GetData(pc.byClass, out classDB, false))
			{
				return false;
			}	
			
			if (nextSkill.Req_Level > classDB.PartnerMaxLevel)
			{
				return false;
			}
			
			Skill_Price spdb;
			if(!GameDB.Instance.GetData(S_Level, out spdb))
			{
				return false;
			}
			req_gem = spdb.PartnerGEM;
				
			if(pc.level >= nextSkill.Req_Level)
			{
				req_peb = spdb.PartnerPEB;
				return true;
			}
			
			return false;
		}
		
		public int NextSkillLevel(Player pc)
		{
			if (NextID == 0 || pc == null)
			{
				return S_Level;
			}
			
			GameDB.PC_Status classDB;
			if (!GameDB.Instance.GetData(pc.byClass, out classDB, false))
			{
				return S_Level;
			}
			
			int nLevel = S_Level;
			int nID = NextID;
			
			do
			{
				Skills nextSkill;
				if(!GameDB.Instance.GetData(nID, out nextSkill))
				{
					return nLevel;
				}
				
				if (nextSkill.Req_Level > classDB.PartnerMaxLevel)
				{
					return nLevel;
				}
				
				nLevel = nextSkill.S_Level;
				nID = nextSkill.NextID;
				
			}
			while(nID != 0);
			
			return nLevel;
		}
		
		public Skills NextSkill(Player pc)
		{
			if (NextID == 0 || pc == null)
			{
				return this;
			}
			
			GameDB.PC_Status classDB;
			if (!GameDB.Instance.GetData(pc.byClass, out classDB, false))
			{
				return this;
			}
			
			Skills retSkill = this;
			int nID = NextID;
			
			do
			{
				Skills nextSkill;
				if(!GameDB.Instance.GetData(nID, out nextSkill))
				{
					return retSkill;
				}
				
				if (nextSkill.Req_Level > classDB.PartnerMaxLevel)
				{
					return retSkill;
				}
				
				retSkill = nextSkill;
				nID = nextSkill.NextID;
				
			}
			while(nID != 0);
			
			return retSkill;
		}
		
		public int GetEffectValue(int effectType)
		{
			if(EffectArray != null)
			{
				for(int i = 0; i < EffectArray.Length; i++)
				{
					Skills_Ability ability = EffectArray[i];
					if(ability.Effect == effectType)
					{
						return ability.EffectParam[0] + ability.EffectParam[1]*S_Level;
					}
				}
			}
			return 0;
		}
		
		public string GetDescription()
		{
			string desc = GameDB.Instance.GetText(DescID);
			if(DescID == 0)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 1)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 2)
			{
				return String.Format(desc, GetEffectValue(1),Duration);
			}
			else if(DescID == 3)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 4)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 5)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 6)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 7)
			{
				return String.Format(desc, Duration, GetEffectValue(1));
			}
			else if(DescID == 8)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 9)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 10)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 14 || DescID == 41)
			{
				return String.Format(desc, TargetEffectMax,Duration);
			}
			else if(DescID == 15)
			{
				return String.Format(desc, (GetEffectValue(1)*100f));
			}
			else if(DescID == 16)
			{
				return String.Format(desc, Duration);
			}
			else if(DescID == 17)
			{
				return String.Format(desc, (GetEffectValue(1)*100f));
			}
			else if(DescID == 18)
			{
				return String.Format(desc, DefenceHP);
			}
			else if(DescID == 19)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 20)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 21)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 22)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 23)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 24)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 25)
			{
				return String.Format(desc, GetEffectValue(1),Duration);
			}
			else if(DescID == 26)
			{
				return String.Format(desc, TargetEffectMax, Duration, GetEffectValue(1));
			}
			else if(DescID == 27)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 29)
			{
				return String.Format(desc, GetEffectValue(1),Duration);
			}
			else if(DescID == 30)
			{
				return String.Format(desc, Duration,GetEffectValue(1));
			}
			else if(DescID == 31)
			{
				return String.Format(desc, GetEffectValue(1),Duration);
			}
			else if(DescID == 33)
			{
				return String.Format(desc, GetEffectValue(1),Duration);
			}
			else if(DescID == 36)
			{
				return String.Format(desc, GetEffectValue(1),TargetEffectMax);
			}
			else if(DescID == 37)
			{
				string s = string.Format(desc,AR2,TargetEffectMax,GetEffectValue(1),Duration);
				return s;
			}
			else if(DescID == 38)
			{
				return String.Format(desc, Duration);
			}
			else if(DescID == 39)
			{
				return String.Format(desc, TargetEffectMax,GetEffectValue(1));
			}
			else if(DescID == 40)
			{
				return String.Format(desc, TargetEffectMax,Duration);
			}
			else if(DescID == 43)
			{
				return String.Format(desc, Duration);
			}
			else if(DescID == 44)
			{
				return String.Format(desc, TargetEffectMax,GetEffectValue(1));
			}
			else if(DescID == 46)
			{
				return String.Format(desc, GetEffectValue(1));
			}
			else if(DescID == 47)
			{
				return String.Format(desc, TargetEffectMax,GetEffectValue(1));
			}
			return desc;
		}
		
		public bool IsBossAbility()
		{
			return Type2 == 99;
		}
	}
	
	/// <summary>
	/// 스테이지 정보의 드랍 아이템 피일드 구조체
	/// </summary>
	public partial class MapItemDrop
	{
		public int		ItemID;			// Index가 드랍되는 아이템
		public int		ClassType;		// 클래스
		public int		Count;			// 드랍 수량
		public int		PartnerID;
		
		public MapItemDrop()
		{
			ItemID = 0;
			ClassType = 0;
			Count = 0;
            PartnerID = 0;
		}
	}
	
	public partial struct Maps
	{
		public int		ID;
		public int      AreaNumber;		// No.1 에리어 또는 방
		public int		StageIndex;		// No.1 홈, No.2 퀘스트, No.3 신전
		public int		HardLevel;		// 난이도 (NORMAL, NORMAL_HARD, HARD, VERYHARD, INFERNAL, EPIC)
		public int		BattleLevel;	// 추천 레벨과는 별개로 전투 강도를 지정한다.
		public int      AreaType;       // 0:일반, 1:엘리트, 2:보스
        public int      FieldType;      // 0:CLASSIC, 1:MIRAGE.
		public string	Stage_Name;		// 일반 노멀
		public int      StageNameID;	// 일반 노멀
		public int		StageDescID;	// 몬스터들이 자꾸 습격해옵니다!
		public string	Resource_Name;	// id_0000_Classic_Normal
		public int		NextID;			// 다음 에리어 ID : 0이면 다음이 없는것
		public int		Recommend_Level;// 추천 레벨
		public int		Plasma_Doctor_ID;// 필요한 닥터 ID
		public int		ItemDrop_ID1;	// 드랍 아이템1
		public int 		Stage_Purification;	// 에리어 정화도
		public int		ClearTime;		// 명예의 전당 기준 시간(정)
		public int      Plasma_Level;	// 필요한 닥터 레벨
		public int      DropItemDisplay1;	// 드렍 아이템1 : 기본 아이템
		public int      DropItemDisplay2;	// 드렍 아이템2 : 깊은 드랍율의 랜덤 보상
		public int      DropItemDisplay3;	// 드렍 아이템3 : 행복을 주는 랜덤 보상
		public int      Ticket;         	// 입장시 소비할 티켓 개수
		public int      BestScore;      	// 명예의 전당 용 : 최고 기록 점수
		public int      RatioScore;     	// 명예의 전당 용 : Bronze, Sliver, Gold 점수 비율
		public int      Time_Limit;     	// 명예의 전당 용 : 제한 시간
		public int      FirstPartner;     	// 필요한 첫번째  주인공 / 시간의 방 오픈할때 null : 조건없이 진입가능
		public bool		isOpened;
		public const int MAX_STAR = 5;	// 모든 맵이 5개 단위이므로 일단 MAX_STAR는 상수로 처리

		// 필요레벨
		public int		AreaItemLevel;
		public float    ReqATK;			// 요구 공격력.
		public float    ReqHP;			// 요구 체력.
		public float    ReqDEF;			// 요구 방어력.
		public int      ReqAtt1;		// 필요한 속성.
		public int      ReqAtt2;		// 필요한 속성.
		
		public int		ClearExp;		// 클리어 경험치
		public int      ClearPEB;       // 클리어 후 PEB 획득량(에리어 가치)
		
		public float	RatioEP;		// 과금 요소
		
		// 맵별  미션정보
		public List<Maps_Mission> missionList;
		
		public List<MapItemDrop> ItemDropList;
		
		public void CheckHiddenMission(ref Maps_Mission m)
		{
			if(m.missionType != Maps_Mission.TYPE_ALLKILL && 
				m.missionType != Maps_Mission.TYPE_ALLGET &&
				m.missionType != Maps_Mission.TYPE_ALLTAKE)
			{
				m.isHiddenMission = false;
			}
		}
	}
}
