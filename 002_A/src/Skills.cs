public partial class GameDB
{
    public partial struct Skills
    {
        // 스킬이 사용한 버프 종류
        public const int FLAG_STUN = 1;                     // 기절
        public const int FLAG_STEALTH = 2;                  // 은신
        public const int FLAG_REPEAT_ACTION = 4;            // 반복 동작.
        public const int FLAG_SLOW = 8;                     // 30% 바인드 
        public const int FLAG_DEFENCE_UP = 16;              // 방어력 증가
        public const int FLAG_DAMAGE_LOOP = 32;             // 몇초마다 대상을 다치게한다.
        public const int FLAG_SHIELD = 64;                  // 아머를 만들고 순간 데미지를 흡수한다.
        public const int FLAG_HEAL = 128;                   // 몇초마다 체력을 힐한다.
        public const int FLAG_ATTACK_UP = 256;              // 공격력 증가
        public const int FLAG_DEFENCE_DOWN = 512;           // 방어력 감소
        public const int FLAG_BLOODSUCKING_HEAL = 1024;     // 흡혈성능을 가짐. 연결된 몬스터의 흡혈 수치를 올려줌. 
        public const int FLAG_REFLECT_DAMAGE = 2048;        // 처맞으면 닥쳐온 피해량% (2048)  DamageRatio
        public const int FLAG_IGNORE_RANGED_ATTACK = 4096;  // 원거리공격 하지 않기
        public const int FLAG_LACK_AIR = 8192;              // 공기부족 (쉴드 데미지 없이)
        public const int FLAG_POISON = 16384;   // 중독 (연기, 폭발, 폭사 등) 16384
        public const int FLAG_BIND_FOOT = 32768;   // 신발파괴
        public const int FLAG_INVINCIBLE = 65536; // 무적
        public const int FLAG_MULTI_TARGET = 131072; // 다중 타겟 지정 
        public const int FLAG_TAMING = 262144; // 몬스터 테이밍
        public const int FLAG_CHANGE_TO_ATTACK_STATE = 524288; // 스킬에 부작용으로 몬스터에 공격상태를 바꿔주기
        public const int FLAG_FEAR = 1048576; // 공포
        public const int FLAG_COMBINE_ANIM = 2097152; // 차징 모션완료시 바로 몬스터 소멸
        public const int FLAG_FREEZE = 4194304; // 얼림 공격방식과 관계없이 방어되지 않는다. stun과 비슷 FreezePeriod
        public const int FLAG_IS_IGNORE_ROLL_DAMAGE = 8388608; // 구르기 무시
        /// <summary>
        /// The hex values carry on the same bit sequence; 0x01000000 is 16777216, the next bit
        /// after 8388608.
        /// </summary>
        public const int FLAG_ELECT_STORM = 0x01000000; // ElectStorm
        public const int FLAG_BARRIER = 0x02000000; // Barrier
        public const int FLAG_ATTACK_SPEED_UP = 0x04000000; // AttackSpeedUP
        
        /// <summary>
        /// These are the flags treated as harmful. STEALTH, SHIELD and the other buff flags are
        /// left out, so a test against this mask only matches negative states.
        /// </summary>
        public const int DEBUFF_FLAGS = FLAG_STUN | FLAG_SLOW | FLAG_DEFENCE_DOWN | FLAG_POISON | FLAG_BIND_FOOT | FLAG_TAMING | FLAG_FEAR | FLAG_FREEZE;

        // 사용했을때 이펙트 타입
        public const int EFFECT_HEAL_PC = 1;        // 회복팩
        public const int EFFECT_DEFENCE_PC = 2;     // 방어팩
        public const int EFFECT_GOLD_UP = 4;        // 골드버프
        public const int EFFECT_PEB_UP = 8;         // 레어버프
        public const int EFFECT_UNLOCK = 16;        // 열쇠사용
        public const int EFFECT_BOMB = 32;          // 폭탄   
        public const int EFFECT_EXP_UP = 64;        // 경험치 버프
        public const int EFFECT_REVIVAL = 128;      // 구원(리//스폰)~
        public const int EFFECT_TARGET_PULL = 256;  // 몹을 잡아댕김
        public const int EFFECT_TARGET_PUSH = 512;  // 몹을 밀어냄~
        /// <summary>
        /// The value 1024 is not used in this set, so the flags stay distinct single bits.
        /// </summary>
        public const int EFFECT_TARGET_SLOW = 2048; // 타겟 느리게
        public const int EFFECT_WARP = 4096;        // 플레이어 순간이동

		/// <summary>
		/// This set starts again at 0x2000, which is 8192, after EFFECT_WARP at 4096. Each value
		/// must stay a distinct bit so they can be combined with |.
		/// </summary>
		public const int EFFECT_DAMAGE_ATTACK = 0x00002000;
        public const int EFFECT_DETECT_GOOD = 0x00004000;        // 착한 몹 확인

        public const int EFFECT_WAVE = 0x00008000;        // 파도로 몬스터 한방에 잡기

        public const int EFFECT_WIPER = 0x00010000;        // 와이퍼

		public const int EFFECT_CLEAN_DEBUFF = 0x00020000;  // 도트뎀 디버프 해제.

        public const int EFFECT_TARGET_STUN       = 0x00040000;  // 몬스터 기절
        public const int EFFECT_TAMING            = 0x00080000;
        public const int EFFECT_FEAR              = 0x00100000;  // 몬스터 공포
        public const int EFFECT_RESCUE            = 0x00200000;  // 몬스터 구조
        public const int EFFECT_UNLOCK_PROP       = 0x00400000;  // 유닛 프랍 언락 이펙트
		public const int EFFECT_TARGET_FREEZE     = 0x00800000;  // 몬스터 얼림.

        /// <summary>
        /// This is a plain count, not a bit flag.
        /// </summary>
        private const int INTERNAL_FLAGS = 40;
		
        public int ID;
        public string S_Icon;
        public int NameID;
        public int DescID;
        public string S_Resource;
        public int S_Level;
        public int Req_Level;
        public int Req_Class;
        public int Type1;                   // 1:Activite Skill 2: Passive Skill 3: Throw Skill
        public int Type2;                   // 1:Activite Target
        public int TargetType; // 몬스터 타겟 타입
        public int TargetEffect;        //이펙트 적용 타겟
        public int TargetEffectMax;      //이펙트 최대 갯수
        public int CastType;                // 1:Hold , 2: First Click -> Second Click
        public float CastTime;
        public int CoolTimeID;
        public float CoolTime;
        public float Duration;              //지속시간
        public int DurationInMilisec;
        public float Radius;                //범위 
        public float Radius_Slv;            //범위 Lv 증가
        public int Attribute1;
        public int Attribute2;
        public int Attribute3;
        public int Ability1;            //Desecription/Effect Ability 1
        public Skills_Ability[] EffectArray;
        public int Learn_Level;
        public int NextID;
        public float M_Skill_HP;        //조건
        public float M_Skill_Rate;      //발생률
        public string S_Icon_Back;
        public int S_Icon_Position;

        public int MaxLevel;
        public int displayOrder;
        public int Price;

        //세부 데이터
        public float AR;
        public float AR2;
        public float DamageRatio;
        public float SecondDamageRatio; // 2
        public bool KnockBack;
        public bool KnockDown;
        public bool doNotAttack;
        public bool ChangeParameterToMe;
        public bool ChangeParameterToOther;

        public float EffectPeriod;
        public int RepeatCount;

        public float HealRatio;
        public float ElementDamageRatio;

        public int HealValue; // 고정량 회복
        public int DisplayFlagToMe;
        public int DisplayFlagToOther;
        public int AttackRepeatCount; // 공격 액션 할때 동작 
        public int missileCount;    // 원거리 공격 미사일 갯수, 체인 라이트닝 체인 갯수, 
        public int barrierHP;       // 배리어 체력 (FY 특 부흥) 

        public int HealConditionPercentage;     // 설정된 확률보다 낮은 체력에서 스킬에 자동 자동 반응하도록 하도록
        public int skillEffectFlags; // 이펙트 애니에 방향, 벡터 설정

        /// <summary>
        /// Returns true if any entry in EffectArray has this Effect value. A null array returns
        /// false. This checks equality against entries, not a bit mask.
        /// </summary>
        public bool HasEffectType(int effectType)
        {
            if (EffectArray != null)
            {
                foreach (var each in EffectArray)
                {
                    if (effectType == each.Effect)
                        return true;
                }
            }

            return false;
        }

        #region 속성 추가

        public int RevivalCount;                    // 부활 횟수
        public float RevivalHPRatio;                // 부활시 회복 비율
        public float addedGoldRatio;                // 획득 골드 증폭
        public float addedPEBRatio;                 // 획득 펨법 증폭. 
        public float EXPRatio;                      // 경험치 획득 증감. 
        public int keyCount;                        // 열쇠 갯수. 
        public int bombCount;                       // 폭탄 갯수
        public float pushDistance;                  // 밀어내기 거리 
        public int summonMobID;                     // 스폰 몹 ID
        public int summonMobCount;                  // 스폰 몹 카운트
        public float groundTargetDistance;          // 지면 타겟 설정 거리 
        public int attackGroundCount;               // 지면 타겟 공격 횟수
        public int DetectGoodCount;

        public bool isPhysicalDamage;
        public float AttackProb;
        public float attackAngleCosine;

        // 부작용 처리.
        public float SideEffectDuration;
        public float ToMeEffectDuration;

        public float attackStartAngle;
        public float attackEndAngle;
        
        public int illusionCount; // 환영의 망또
        public int DefenceHP;
        public int CleanCount;
        public float WiperDuration;

        public bool randomGround; // 랜덤 땅.
        public float RectDamageWidth; // 사각 넓이.
        public float totalSkillDuration;
        #endregion

        /// <summary>
        /// Mixes FLAG_ values with an EFFECT_ value and the SE_ bits. EFFECT_BOMB (32) has the same number as
        /// FLAG_DAMAGE_LOOP, so a lookup by value alone cannot tell them apart.
        /// </summary>
        public static readonly int[] ALL_PARTNER_EFFECTS = new int[]
        {
            //DurationEffect
            FLAG_STUN, FLAG_STEALTH, FLAG_REPEAT_ACTION, FLAG_SLOW, FLAG_DEFENCE_DOWN, FLAG_BIND_FOOT, FLAG_POISON, FLAG_DAMAGE_LOOP, FLAG_LACK_AIR, FLAG_IGNORE_RANGED_ATTACK,
            //DamageEffect
            EFFECT_BOMB,
            //PartnerSkillEffect
            SE_HP_DETECT_ENEMY, SE_HIT_TANK, SE_ATTACK_TANKER_PLUS, SE_HEAL_KEY, SE_HEAL_BOMB, SE_HEAL_PEB, SE_HP_POTION_USE, SE_POTENTIAL_UP, SE_SORC_ATK_UP,
            SE_SASSIN_AVOID, SE_TANKER_DEF_UP, SE_STAT_UP_1, SE_STAT_UP_2, SE_STAT_UP_3, SE_DETECT_ENEMY, SE_DETECT_TRAP, SE_DETECT_GOOD,
        };
        // 해당 타겟용 표시 플래그 필요 
        public int GetDisplayFlag(GameDB.Skills.FlagTarget target)
        {
            // Any target other than ME or OTHER gets both display flags combined with |.
            switch (target)
            {
                case FlagTarget.TO_ME:
                    return DisplayFlagToMe;
                    
                case FlagTarget.TO_OTHER:
                    return DisplayFlagToOther;
            }
            return DisplayFlagToMe | DisplayFlagToOther;
        }

        public bool HasPeriodicDuration()
        {
            // Both values must be positive for periodic ticks. A zero EffectPeriod would otherwise
            // mean a tick with no interval.
            return Duration > 0f && EffectPeriod > 0;
        }
        
		// get mob type
		public MonsterLogic.MobType GetMobType()
		{
			// The first PULL or PUSH entry in array order decides the result. With no such entry,
			// or a null array, the result is Bad.
			if (EffectArray != null)
			{
				for(int i=0; i<EffectArray.Length; ++i)
				{
					var each = EffectArray[i];
					if( each.Effect == GameDB.Skills.EFFECT_TARGET_PULL )
					{
						return MonsterLogic.MobType.Good;
					}
					else if( each.Effect == GameDB.Skills.EFFECT_TARGET_PUSH )
					{
						return MonsterLogic.MobType.Guardian;
					}
				}
            }

            return MonsterLogic.MobType.Bad;
		}

        #region partner AI columns and target flags

        // 파트너 AI 주기 (tbl_Skills 의 뒤쪽 열, 초 단위)
        public float ChaseCheckCycle;       // 추적 중 대상 확인 주기
        public float RepeatCheckCycle;      // 도착/만료 확인 주기
        public float NextCheckTime;         // 다음 대상 찾기까지의 시간
        public int IsExpiry;                // 시간이 지나면 다시 대상을 찾는다
        public int PreMovement;             // 대상 앞쪽으로 미리 이동
        public int ChaseType;               // AIStateChaseTarget.ChaseType
        public int IsNearestTarget;         // 가장 가까운 대상
        public int GoodCondition;           // 착한 몹 조건
        public int ContinueAction;          // 동작 반복
        public int Action1ChatKey;          // 파트너 대사 텍스트 ID
        public int Action2ChatKey;
        public int Action3ChatKey;

        /// <summary>
        /// Values of the Type2 column.
        /// </summary>
        public enum TYPE_2
        {
            ACTIVE_TARGET = 1,
            IMMEDIATE,
            PARTNER_SKILL,
        }

        /// <summary>
        /// Values of the CastType column (1: hold, 2: first click then second click).
        /// </summary>
        public static class eCastType
        {
            public const int Hold = 1;
            public const int Click = 2;
            public const int Duration = 3;
        }

        /// <summary>
        /// Partner effect flags that change the potion rewards and the time before death.
        /// </summary>
        public enum EffectFlag
        {
            INCREASE_BUFF_REWARD_DELAY = 1,
            DECREASE_BUFF_GENERATION_DELAY = 2,
            INCREASE_REWARD_DELAY = 4,
            DECREASE_GENERATION_DELAY = 8,
            INCREASE_ACTION_DURATION_BEFORE_DEATH = 16,
        }

        // 파트너 패시브 스킬 이펙트 비트 (skillEffectFlags)
        public const int SE_HP_DETECT_ENEMY = 0x0001;
        public const int SE_HIT_TANK = 0x0002;
        public const int SE_ATTACK_TANKER_PLUS = 0x0004;
        public const int SE_HEAL_KEY = 0x0008;
        public const int SE_HEAL_BOMB = 0x0010;
        public const int SE_HEAL_PEB = 0x0020;
        public const int SE_HP_POTION_USE = 0x0040;
        public const int SE_POTENTIAL_UP = 0x0080;
        public const int SE_SORC_ATK_UP = 0x0100;
        public const int SE_SASSIN_AVOID = 0x0200;
        public const int SE_TANKER_DEF_UP = 0x0400;
        public const int SE_STAT_UP_1 = 0x0800;
        public const int SE_STAT_UP_2 = 0x1000;
        public const int SE_STAT_UP_3 = 0x2000;
        public const int SE_DETECT_ENEMY = 0x4000;
        public const int SE_DETECT_TRAP = 0x8000;
        public const int SE_DETECT_GOOD = 0x10000;

        // 동물 소환 이펙트 (EFFECT_TARGET_FREEZE 다음 비트)
        public const int EFFECT_NULL = 0;
        public const int EFFECT_DOG = 0x01000000;
        public const int EFFECT_CAT = 0x02000000;
        public const int EFFECT_COW = 0x04000000;

        /// <summary>
        /// A check bit of GetEffectCheckFlagBits: the effect lasts and is kept on the target.
        /// </summary>
        public const int EFFECT_CHECK_BIT_KEEP = 1;

        /// <summary>
        /// The skill's target bits (the TargetEffect column) within the given mask.
        /// </summary>
        public FlagTarget GetFlagTarget(FlagTarget mask)
        {
            return (FlagTarget)TargetEffect & mask;
        }

        /// <summary>
        /// Whether the skill shows an effect flag on the given target.
        /// </summary>
        public bool IsTarget(FlagTarget targetMode)
        {
            return GetDisplayFlag(targetMode) != 0;
        }

        /// <summary>
        /// The check bits of an effect added in the given mode: a skill with a duration and
        /// effects keeps them on the target.
        /// </summary>
        public int GetEffectCheckFlagBits(FlagTarget targetMode)
        {
            int bits = 0;
            if (Duration > 0f && EffectArray != null && EffectArray.Length > 0)
            {
                bits |= EFFECT_CHECK_BIT_KEEP;
            }
            return bits;
        }

        /// <summary>
        /// Whether the skill puts the given state flag (FLAG_STUN, FLAG_SLOW, …) on anyone.
        /// </summary>
        public bool hasFlags(FlagTarget flag)
        {
            return ((DisplayFlagToMe | DisplayFlagToOther) & (int)flag) != 0;
        }

        /// <summary>
        /// The kind of monster the active skill acts on: pulled ones are good, pushed ones
        /// guardians; a skill that does neither names none.
        /// </summary>
        public MonsterLogic.MobType AffectedEnemyType()
        {
            if (EffectArray != null)
            {
                for (int i = 0; i < EffectArray.Length; ++i)
                {
                    if (EffectArray[i].Effect == EFFECT_TARGET_PULL)
                        return MonsterLogic.MobType.Good;
                    if (EffectArray[i].Effect == EFFECT_TARGET_PUSH)
                        return MonsterLogic.MobType.Guardian;
                }
            }
            return MonsterLogic.MobType.None;
        }

        /// <summary>
        /// Active skills go to the chosen (equippable) list, the others to the passive list.
        /// </summary>
        public bool IsChosenListSkill()
        {
            return Type1 == 1;
        }

        /// <summary>
        /// The effect text of the skill (its description).
        /// </summary>
        public string GetEffect()
        {
            return AbstractSingleton<GameDB>.Instance.GetText(DescID);
        }

        /// <summary>
        /// The text under a partner skill slot: its description.
        /// </summary>
        public string GetSkillDisableStr()
        {
            return AbstractSingleton<GameDB>.Instance.GetText(DescID);
        }

        /// <summary>
        /// The skill point cost of learning this level.
        /// </summary>
        public string GetSPCostToString()
        {
            return Price.ToString();
        }

        /// <summary>
        /// Orders skill ids by the level at which they are acquired, then by id.
        /// </summary>
        public static int SortByAcquisitionLevel(ushort left, ushort right)
        {
            Skills lft;
            Skills rgh;
            AbstractSingleton<GameDB>.Instance.GetData(left, out lft);
            AbstractSingleton<GameDB>.Instance.GetData(right, out rgh);
            if (lft.Req_Level != rgh.Req_Level)
                return lft.Req_Level.CompareTo(rgh.Req_Level);
            return left.CompareTo(right);
        }

        #endregion
    }
}
