using UnityEngine;

/// <summary>
/// Game rule constants shared by client and server. The values are exchanged as plain numbers, so
/// changing any existing value breaks agreement with the other side and with stored data; add new
/// codes instead of renumbering.
/// </summary>
public class SERVERCONSTANTS
{
	/// <summary>
	/// Caps the number of skill conversions at 5 even though the skill itself can reach level 6.
	/// Compare conversion counts against this value, not against the skill level.
	/// </summary>
	public const int MAX_SKILL_TRANS_LEVEL = 5; //스킬 변환 레벨(실제 스킬 레벨은 6레벨이 되지만 변환 갯수는 5개로 제한 한다)
	public const int MAX_FRIEND_NUM = 50;					// 최대 친구 캐릭터 수

	// 아이템
	public const int MAX_ITEM_ENCHANT = 10; // 강화 아이템 최대갯수
	public const int TICKET_CHARGE_GEM = 10; // 티켓당 필요한 젬 10개
	public const int REVIVAL_GEM_NUM = 5; // 부활당 필요한 젬
	/// <summary>
	/// Read as a number of days.
	/// </summary>
	public const int MAIL_LIMIT_KEEP_DAYS = 2;

	// 동료 관련 
    public const int MAX_PARTNER = 2; // 동료 최대갯수
    public const int MAX_PARTNER_COUNT = 30; // 동료 보유 최대갯수
    public const int PARTNER_SLOT_GEM = 5; // 동료슬롯 젬

	// 인벤토리 
    public const int MAX_INVEN_SIZE = 60; // 인벤 최대갯수
    public const int INVENTORY_SLOT_GEM = 5; // 인벤토리슬롯 젬

	// 포션
    public const int MAX_POTION_SLOT = 2; // 포션슬롯 최대갯수
    public const int POTION_SLOT_GEM = 5; // 포션슬롯 젬
	public const int AVAILABLE_POTION_COUNT = 2; // 사용가능 포션 갯수

	// 프로모션
    public const int PROMOTE_SOCIAL_COOLTIME = 90000; // 친구 프로모션 쿨타임 시간
    public const int PROMOTE_SOCIAL_GEM = 5; // 친구 프로모션에 필요한 젬

	// 상점 
	public const int SHOP_GACHA_GOLD = 10000;                   // 뽑기해서 얻은 장비를 밸류로 팔기시 골드
	public const int SHOP_GACHA_GEM = 50;                       // 뽑기창에서 사용하는 지불 수단.
	
	// 뽑기 
	public const int PARTNER_GACHA_GOLD_GROUP_ID = 11;          // 골드로 동료 뽑기시 그룹 아이디
	public const int PARTNER_GACHA_GEM_GROUP_ID = 12;           // 젬으로 동료 뽑기시 그룹 아이디

	// 튜토리얼
	public const int TUTORIAL_WEAPON_ID = 2093; // 튜토리얼 라이플
	public const int TUTORIAL_PART_ID = 3085;   // 로티

	// 상점 카테고리 
	public const int SHOP_CATEGORY_GEM = 1;
	public const int SHOP_CATEGORY_GOLD = 2;
	public const int SHOP_CATEGORY_PEB = 3;
	public const int SHOP_CATEGORY_PARTNER = 4;
	public const int SHOP_CATEGORY_ITEM = 5;
	public const int SHOP_CATEGORY_SPECIAL = 6;
	public const int SHOP_CATEGORY_TICKET = 7; // 2014.11.12 액쓰 코스튬 (합방) 추가
	public const int SHOP_CATEGORY_COSTUME = 8; // 2020.04.28 코스튬 추가

	/// <summary>
	/// Product type codes. The first four line up with the MAIL_ATTACHTYPE codes further down in a
	/// different order: gem 1, gold 2, peb 3, item 4 here, while mail uses item 1, gem 2, coin 3,
	/// peb 4. Map between the two sets explicitly and never cast one to the other.
	/// </summary>
	public const int SHOP_PRODUCT_GEM               = 1;
    public const int SHOP_PRODUCT_GOLD              = 2;
    public const int SHOP_PRODUCT_PEB               = 3;
    public const int SHOP_PRODUCT_ITEM              = 4;
    public const int SHOP_PRODUCT_GACHA             = 5;
    public const int SHOP_PRODUCT_PACKAGE           = 6;
	public const int SHOP_PRODUCT_SPECIAL = 7; // 2014.09.12 추가
	public const int SHOP_PRODUCT_COSTUME = 8; // 2020.06.04 코스튬 추가
	/// <summary>
	/// This has the same value as SHOP_PRODUCT_COSTUME, so a product type of 8 cannot tell the two
	/// apart. Code that switches on product type can list only one of them as a case label.
	/// </summary>
	public const int SHOP_PRODUCT_MYSTERYBOX_ITEM = 8; // 2015.05.19 MYSTERY BOX 전용(xx 아이템 X 개)
	// 특수 상품 2014.09.12 일단 막아 놓음
	public const int SHOP_PRODUCT_INVEN_SLOT = 11;                  // 인벤토리
    public const int SHOP_PRODUCT_POTION_SLOT = 12;                 // 포션 
	public const int SHOP_PRODUCT_PARTNER_SLOT = 13;                // 우정 k ,우정 h ,우정 d 이 있기에 _GRAP이 아닌 SLOT으로 잡았다
    public const int SHOP_PRODUCT_KW_CHARGE = 14;                   // 프로모션 
	public const int SHOP_PRODUCT_PC_REBIRTH = 15;                  // 캐릭터의 환생	
	public const int SHOP_PRODUCT_PARTNER_GACHA = 16;               // 친구 뽑기 (그룹 번호)D,Y
	public const int SHOP_PRODUCT_TICKET = 17;						// 2014.07.23 티켓으로 구매하는 상품 (EX. 프랑스 소녀 보구)
	public const int SHOP_PRODUCT_PARTNER_GACHA_DROP = 18;          // 상품별 드랍되는 동료를 지정하여 뽑기 D,Y
	public const int SHOP_PRODUCT_PARTNER_BOXGACHA = 19;			// 2015.06.04 엠 박스 동료 뽑기(티켓)
	public const int SHOP_PRODUCT_PARTNER_SINGLE = 20;				// 2014.05.12 혼이 봉인 동료 뽑기
	public const int SHOP_PRODUCT_GACHA_WEAPON = 21;		// 2021.06.03 부분장비뽑기_무기
	public const int SHOP_PRODUCT_GACHA_ARMOR = 22;			// 2021.06.03 부분장비뽑기_방어구
	public const int SHOP_PRODUCT_GACHA_ACCESSORY = 23;		// 2021.06.03 부분장비뽑기_악세사리
	public const int SHOP_PRODUCT_ARENABATTLE_TICKET = 24;	// 2021.08.25 아레나 배틀 티켓
	public const int SHOP_PRODUCT_ARENABATTLE_REMATCHING = 25;	// 2021.08.25 아레나 배틀 다시뽑기
	public const int SHOP_PRODUCT_ETERNALBATTLE_TICKET = 26;	// 2021.08.25 이터널 배틀 입장티켓
	public const int SHOP_PRODUCT_BATTLE_BUFF = 27;				// 2021.08.25 이터널 배틀 입장 시 지급되는 piece 아이템
	public const int SHOP_PRODUCT_TIME_TICKET = 28; //30초 시간추가

    public const int SHOP_PERIOD_NO = 0;                     // 기간제 상품 아님.
    public const int SHOP_PERIOD_YES = 1;                    // 기간제 상품


    // Achievement
    public const int ACHIEVEMENT_OBJECT_PEB              = 8;
    public const int ACHIEVEMENT_OBJECT_GOLD             = 9;
	public const int ACHIEVEMENT_OBJECT_FULL_CLEAR       = 3;   // 스테이지 클리어
	public const int ACHIEVEMENT_OBJECT_FULL_STAR        = 4;   // 스테이지 3성 클리어
	public const int ACHIEVEMENT_OBJECT_SOCIAL           = 10;    // Social 추천
	public const int ACHIEVEMENT_OBJECT_FP               = 11;    // 우정
	public const int ACHIEVEMENT_OBJECT_WEAPON_ENCHANT   = 12;    // 무기강화
	public const int ACHIEVEMENT_OBJECT_SUIT_ENCHANT     = 13;    // 상의강화
	public const int ACHIEVEMENT_OBJECT_HELMET_ENCHANT   = 14;    // 모자강화
	public const int ACHIEVEMENT_OBJECT_SHOES_ENCHANT    = 15;    // 신발강화
	public const int ACHIEVEMENT_OBJECT_NECKLACE_ENCHANT = 16;    // 목걸이강화
	public const int ACHIEVEMENT_OBJECT_RING_ENCHANT     = 17;    // 반지강화
	public const int ACHIEVEMENT_OBJECT_PROMOTION        = 18;    // 승급
	public const int ACHIEVEMENT_OBJECT_WITH_PARTNER     = 19;    // 친구초대
	public const int ACHIEVEMENT_OBJECT_MONSTER_KILL     = 20;    // 몬스터 사냥 (누적)
	public const int ACHIEVEMENT_OBJECT_DAILY_MONSTER_KILL = 21;  // 몬스터 사냥(일일)
	public const int ACHIEVEMENT_OBJECT_DAILY_GOLD       = 22;    // 금화 획득 (일일)
	public const int ACHIEVEMENT_OBJECT_DAILY_PEB        = 23;    // 엠 획득 (일일)
	public const int ACHIEVEMENT_OBJECT_DAILY_SAVE_HOSTAGE = 24;  // 인질 구출 (일일)
	public const int ACHIEVEMENT_OBJECT_SAVE_HOSTAGE     = 25;    // 인질 구출 (누적)
	// 컬렉션 달성.
	public const int ACHIEVEMENT_OBJECT_WEAPON_COLLECT_SR   = 26;    // 무기 컬렉션(SR)
	public const int ACHIEVEMENT_OBJECT_ARMOR_COLLECT_SR    = 27;    // 방어구 컬렉션(SR)
	public const int ACHIEVEMENT_OBJECT_ACC_COLLECT_SR      = 28;    // 악세사리 컬렉션(SR)
	public const int ACHIEVEMENT_OBJECT_WEAPON_COLLECT_UR   = 29;    // 무기 컬렉션(UR)
	public const int ACHIEVEMENT_OBJECT_ARMOR_COLLECT_UR    = 30;    // 방어구 컬렉션(UR)
	public const int ACHIEVEMENT_OBJECT_ACC_COLLECT_UR      = 31;    // 악세사리 컬렉션(UR)

    public const int ACHIEVEMENT_REWARD_TYPE_NONE        = 0;
    public const int ACHIEVEMENT_REWARD_TYPE_ITEM        = 1;
    public const int ACHIEVEMENT_REWARD_TYPE_GOLD        = 2;
    public const int ACHIEVEMENT_REWARD_TYPE_PEB         = 3;
    public const int ACHIEVEMENT_REWARD_TYPE_TICKET      = 4;
    public const int ACHIEVEMENT_REWARD_TYPE_CASH        = 5;
    public const int ACHIEVEMENT_REWARD_TYPE_FP          = 6;

    public const int ACHIEVEMENT_TYPE_ALL                = 0;
    public const int ACHIEVEMENT_TYPE_NORMAL             = 1;
    public const int ACHIEVEMENT_TYPE_DAILY              = 2;

    /// <summary>
    /// Achievement statuses are bytes. The note on ERROR says an achievement that cannot be found
    /// is reported as 3, with -1 used as the "none" value in the attendance status.
    /// </summary>
    public const byte ACHIEVEMENT_STATUS_ING             = 0; // 진행중
    public const byte ACHIEVEMENT_STATUS_COMPLETE        = 1; // 완료
    public const byte ACHIEVEMENT_STATUS_END             = 2; // 끝. 보상완료.
    public const byte ACHIEVEMENT_STATUS_ERROR           = 3; // 조회되지 않을시(ATTENDANCE_STATUS_NONE=-1)

    public const int PC_CLASS_WARRIOR                    = 1;
    public const int PC_CLASS_SHOOTER                    = 2;
    public const int PC_CLASS_SCIENTIST                  = 3;
    /// <summary>
    /// Classes 4 and 5 are reserved and unused. MAX_PC_CLASS counts only classes 1 to 3, so a loop
    /// from 1 to MAX_PC_CLASS skips them, and it also skips the partner class at 100.
    /// </summary>
    public const int PC_CLASS_NOT1                       = 4; // 사용 ㄴㄴ
    public const int PC_CLASS_NOT2                       = 5; // 사용 ㄴㄴ
    public const int PC_CLASS_PARTNER_CELEBRITY          = 100; // companion 로 바뀜.
    /// <summary>
    /// Playable classes are 1 through this value, inclusive.
    /// </summary>
    public const int MAX_PC_CLASS                        = 3;

	// 상점 
	public const int ITEM_TYPE_NONE							= 0;
	public const int ITEM_TYPE_WEAPONS						= 1;		// 3D 웨이폰
	public const int ITEM_TYPE_ARMORS						= 2;		// 3D 아머
	public const int ITEM_TYPE_ACCESSARY					= 3;		// 3D 악세사리
	public const int ITEM_TYPE_CONSUMABLE					= 4;		// 2D 아이템
	public const int ITEM_TYPE_GEM							= 5;		// 보석
	public const int ITEM_TYPE_APPEARANCE					= 6;		// 맴버 고유 개별 구매 품목
	public const int ITEM_TYPE_COSTUME						= 7;		// 일반 코스튬
	public const int ITEM_TYPE_GACHABOX						= 8;        // 가챠
	public const int ITEM_TYPE_PARTNER						= 9;		// 동료 물품(얼굴,머리)
	public const int ITEM_TYPE_UPGRADE_STONE				= 10;       // 강화 재료(고급 강화석,초월 강화석 등)
	public const int ITEM_TYPE_COSTUME2						= 11;		// 액쓰 코스튬
	
	// 아이템 타입.
	public const int ITEM_TYPE2_NONE						= 0;
   
	public const int ITEM_TYPE2_ONEHANDWEAPON				= 1;		// 한손 무기
	public const int ITEM_TYPE2_TWOHANDWEAPON				= 2;		// 양손 무기
	public const int ITEM_TYPE2_SHIELD						= 3;		// 방패
    public const int ITEM_TYPE2_GOGGLES                     = 4;        // 안경류(ex.선글라스,오타쿠 안경) *현재 미사용*
	public const int ITEM_TYPE2_BELT						= 5;		// 벨트
    public const int ITEM_TYPE2_SHOES                       = 6;        // 신발
    public const int ITEM_TYPE2_NECK                        = 7;        // 목걸이
    public const int ITEM_TYPE2_BRACER                      = 8;        // 팔찌
    public const int ITEM_TYPE2_RING                        = 9;        // 반지
	public const int ITEM_TYPE2_PART1						= 10;		// 얼굴
	public const int ITEM_TYPE2_PART2						= 11;		// 눈장식
	public const int ITEM_TYPE2_PART3						= 12;		// 입 장식
    public const int ITEM_TYPE2_HELMET                      = 13;       // 헬멧
    public const int ITEM_TYPE2_SUIT                        = 14;       // 수트
	public const int ITEM_TYPE2_GACHA_PARTNER				= 15;		// 가챠 상자
	public const int ITEM_TYPE2_GACHA_WEAPON				= 16;		// 부품 뽑기 상자
	public const int ITEM_TYPE2_GACHA_ARMOR					= 17;		// 부품 뽑기 방어구 상자
	public const int ITEM_TYPE2_GACHA_ACCESORY				= 18;		// 부품 뽑기 악세사리 상자
    public const int ITEM_TYPE2_BACK                        = 19;       // 등
    public const int ITEM_TYPE2_AVATAR                      = 20;       // 코스튬 아바타
    public const int ITEM_TYPE2_VEHICLE                     = 21;       // 코스튬 탈것
	/// <summary>
	/// Partner face and hair parts use 101 and 102, which keeps them apart from the equipment
	/// subtypes numbered 1 to 21.
	/// </summary>
	public const int ITEM_TYPE2_FACE						= 101;
	public const int ITEM_TYPE2_HAIR						= 102;

	// 아이템 성급 
	public const int ITEM_GRADE_NONE                        = 0;
	public const int ITEM_GRADE_NORMAL						= 1;
	public const int ITEM_GRADE_RARE						= 2;
	public const int ITEM_GRADE_SUPERRARE					= 3;
    public const int ITEM_GRADE_ULTRARARE					= 4;
    public const int ITEM_GRADE_ULTRARAREPLUS				= 5;

    // 가격 타입.
    public const int PRICE_TYPE_NONE						= 0;
    public const int PRICE_TYPE_GOLD						= 1;
    public const int PRICE_TYPE_FP							= 2;
    public const int PRICE_TYPE_CASH						= 3;
	public const int PRICE_TYPE_PEB							= 4;
	public const int PRICE_TYPE_REAL_MONEY					= 100;

	// 아이템세트6
	public const int ITEM_SET6_WOMAN						= -2;		 // 여성
	public const int ITEM_SET6_MAN							= -1;
	public const int ITEM_SET6_NONE							= 0;   
	public const int ITEM_SET6_WARRIOR						= 1;
	public const int ITEM_SET6_SHOOTER						= 2;
	public const int ITEM_SET6_SCIENTIST					= 3;

	// 장비 슬롯.
	public const int EQUIPMENT_MAIL							= -2;
	public const int EQUIPMENT_NOT							= -1;
	public const int EQUIPMENT_WEAPON						= 0;
	public const int EQUIPMENT_BACK							= 1;
	public const int EQUIPMENT_AVATAR						= 2;
	public const int EQUIPMENT_VEHICLE						= 3;
	public const int EQUIPMENT_SHOES						= 4;
	public const int EQUIPMENT_NECK							= 5;
	public const int EQUIPMENT_BRACER						= 6;
	public const int EQUIPMENT_RING							= 7;
	public const int EQUIPMENT_HELMET						= 8;
	public const int EQUIPMENT_SUIT							= 9;
	/// <summary>
	/// This is an exclusive upper bound for the equipped slots, so an array of this length holds
	/// all of them.
	/// </summary>
	public const int EQUIPMENT_END							= 10;
	/// <summary>
	/// The first inventory slot is 20. With MAX_INVEN_SIZE at 60, the inventory runs from slot 20
	/// to slot 79.
	/// </summary>
	public const int INVEN_SLOT_START						= 20;

	public const byte PARTNER_STATUS_DESELECTED = 0; // 미구성
    public const byte PARTNER_STATUS_SELECTED = 1; // 구성
    public const byte PARTNER_STATUS_UPGRADING_SKILL = 2; // 동료스킬 변환 조사 중
    public const byte PARTNER_STATUS_CHARGING = 3; // 충전 중
    public const byte PARTNER_STATUS_DISABLED = 4; // 보유 해제

	// 몬스터 타입.
	public const int MOBS_SET1_NONE							= 0;
	public const int MOBS_SET1_NORMAL						= 1;    // 일반
	public const int MOBS_SET1_ELITE						= 2;    // 중보스
	public const int MOBS_SET1_BOSS							= 3;    // 보스
	public const int MOBS_SET1_AREA_BOSS				    = 4;    // 지역보스(스테이지 클리어 후에 등장)

	public const int MOBS_SET2_NONE							= 0;
	public const int MOBS_SET2_NEUTRAL						= 1;    // 먼저 공격 안함.
	public const int MOBS_SET2_AGGRESSIVE					= 2;    // 먼저 공격 시작.
	public const int MOBS_SET2_FRIENDLY						= 3;    // 상호공격.

	public const int MOBS_SET3_NONE							= 0;
	public const int MOBS_SET3_MELEE						= 1;    // 근접 공격
    public const int MOBS_SET3_RANGED						= 2;    // 원거리 공격
    public const int MOBS_SET3_SPELL						= 3;    // 마법 공격

	// 스킬
	public const int SKILL_SET1_NONE						= 0;

	public const int SKILL_SET2_NONE						= 0;    // 아무 기능이 없는 스킬
	public const int SKILL_SET2_GOOD						= 1;    // 걸면 이로운 스킬.
	public const int SKILL_SET2_BAD							= 2;    // 걸면 해로운 스킬.

	public const int SKILL_SET3_NONE						    = 0;
	public const int SKILL_SET3_PASSIVE					    = 1;    // 패시브(레벨업 및 밸런싱을 위한 연결 데이터)
	public const int SKILL_SET3_ACTIVE						= 2;    // 액티브(버튼을 눌러 온전한 한개의 스킬 실행)
	/// <summary>
	/// General skills are sub-skills used for animation. They are not complete skills and must not
	/// be executed directly.
	/// </summary>
	public const int SKILL_SET3_GENERAL						= 3;    // 일반(애니메이션용 하위 스킬, 온전한 내용이 아니므로 직접 실행 금지)
	public const int SKILL_SET3_ITEM						= 4;    // 아이템 스킬(전용 스킬, 전용 버튼을 통해 실행)

	public const int SKILL_SET5_NONE						= 0;
	public const int SKILL_SET5_SELF						= 1;    // 자기 자신만
	public const int SKILL_SET5_POINT_BLANK_PARTY			= 2;    // 근접리치 모두
	public const int SKILL_SET5_POINT_BLANK_ENEMY			= 3;    // 근접리치 중 적
	public const int SKILL_SET5_LAST_NEAR_ENEMY				= 4;    // 멀리서 가까운 적 한 명
	public const int SKILL_SET5_LAST_NEAR_POINT_BLANK		= 5;    // 멀리서 가까운 근접리치 안의 임의의 한 명
	public const int SKILL_SET5_LAST_NEAR_ENEMY_PROP		= 6;    // 멀리서 가까운 적 한 명 + 화염병 속성도 해당
	public const int SKILL_SET5_POINT_BLANK_ENEMY_SKILL		= 7;    // 근접리치 전부 + 스킬 속성에 해당되면 일부 해제
	public const int SKILL_SET5_LAST_NEAR_ENEMY_SKILL		= 8;    // 가까운 적 한 명(범위보다 약 0.1m 멀리) + 스킬 속성에 해당되면 일부 해제
	public const int SKILL_SET5_LAST_NEAR_POINT_BLANK_SKILL = 9;    // 멀리서 가까운 근접리치 안의 임의의 한 명 + 스킬 속성에 해당되면 일부 해제
	public const int SKILL_SET5_POINT_BLANK_ONLY_ENEMY		= 10;   // 근접리치 모두 안의 적
	public const int SKILL_SET5_POINT_BLANK_ONLY_ENEMY_SKILL = 11;   // 근접리치 모두 안의 적 + 스킬 속성에 해당되면 일부 해제

	public const int SKILL_SET6_NONE						= 0;
	public const int SKILL_SET6_INSTANT						= 1;    // 즉시 발동
	public const int SKILL_SET6_CAST						= 2;    // 연출 후 처리 (애니메이션 연출)
	public const int SKILL_SET6_FOCUS						= 3;    // 연출 처리 후, 마법진의 유무로 치환(유지되는 인채팅)
	public const int SKILL_SET6_MOVABLE						= 4;    // 연출 처리 후, 마법진의 유무로 치환 + 활성 상태 동안 이동 가능 비트 추가(아이스월드)

	/// <summary>
	/// A value of -1 marks skills used by the scientist class, which sits apart from the element
	/// values 1 to 6.
	/// </summary>
	public const int SKILL_SET7_SCIENTIST					= -1; //과학자가 쓰는 스킬의 분류.
	public const int SKILL_SET7_NONE						= 0;
	public const int SKILL_SET7_FIRE						= 1;    // 속성 - 불
	public const int SKILL_SET7_ELECTRIC					= 2;    // 속성 - 전기
	public const int SKILL_SET7_ICE							= 3;    // 속성 - 얼음
	public const int SKILL_SET7_POISON						= 4;    // 속성 - 독
	public const int SKILL_SET7_RADIOACTIVITY				= 5;    // 속성 - 방사능
	public const int SKILL_SET7_DARK						= 6;    // 속성 - 암흑

	public const int SKILL_SET8_NONE						= 0;    // 미지정
	public const int SKILL_SET8_MELEE						= 1;    // 근접
	public const int SKILL_SET8_RANGED						= 2;    // 원거리
	public const int SKILL_SET8_MAGIC						= 3;    // 마법

	public const int SKILL_SET9_NONE						= 0;    // 미지정

	// 스킬 효과 분류.
	public const int SKILL_EFFECT_OWN_INCREASE_ATTACK		= 1;    // 자신에게 공격력 증가
	public const int SKILL_EFFECT_OWN_INCREASE_ATTACKSPD	= 2;    // 자신에게 공격속도 증가
	public const int SKILL_EFFECT_OWN_INCREASE_MAXHP		= 3;    // 지정 대상에게 최대생명력 증가
	public const int SKILL_EFFECT_OWN_INCREASE_CRITICAL		= 4;    // 자신에게 치명타율 증가
	public const int SKILL_EFFECT_OWN_INCREASE_EVADE		= 5;    // 자신에게 회피율 증가
	public const int SKILL_EFFECT_OWN_INCREASE_HIT			= 6;    // 자신에게 명중률 증가

	public const int SKILL_EFFECT_TARGET_DPS_DAMAGE			= 7;    // 지정 대상에게 초당생명력 감소(일정 시간동안 총합)
	public const int SKILL_EFFECT_TARGET_KNOCKDOWN			= 8;    // 지정 대상에게 넉다운

	public const int SKILL_EFFECT_SELF_INCREASE_DEFENCE		= 9;    // 자신에게 방어력 증가

	public const int SKILL_EFFECT_POINT_BLANK_KB			= 10;   // 근접리치 내 모두에게 넉백
	public const int SKILL_EFFECT_POINT_BLANK_DPS_DAMAGE	= 11;   // 근접리치 내 모두에게 초당 생명력 감소(일정 시간동안 총합)
	public const int SKILL_EFFECT_POINT_BLANK_DOT			= 12;   // 근접리치 내 모두에게 초당 생명력 감소(도트뎀)

	public const int SKILL_EFFECT_SELF_SHIELD				= 13;   // 자신을 지정 생명력만큼 보호

	public const int SKILL_EFFECT_SELF_HOT					= 14;   // 자신에게 시간당 생명력 회복

	public const int SKILL_EFFECT_TARGET_KB					= 15;   // 지정 대상에게 넉백

	public const int SKILL_EFFECT_TARGET_POINT_BLANK_DPS_DAMAGE = 16;   // 지정 대상의 근접리치 내 모두에게 초당 생명력 감소(일정 시간동안 총합)

	public const int SKILL_EFFECT_SELF_STEALTH				= 17;   // 자신을 투명하게 함

	public const int SKILL_EFFECT_POINT_BLANK_DECREASE_DEFENCE	= 18;   // 근접리치 내 모두에게 방어력 감소

	public const int SKILL_EFFECT_TARGET_STUN				= 19;	// 지정 대상 기절
	public const int SKILL_EFFECT_TARGET_POINT_BLANK_DOT	= 20;	// 지정 대상 주위에 도트뎀

	public const int SKILL_EFFECT_CONTINUOUS_ATTACK			= 21;	// 1방이 아닌 검기 3연속 등
	public const int SKILL_EFFECT_SELF_HEAL					= 22;	// 자힐(퍼센트 또는 고정값)
	
	public const int SKILL_EFFECT_SLOW						= 23;	// 슬로우(1초)
	public const int SKILL_EFFECT_MISSILE					= 24;	// 다른 사람 옆으로

	public const int SKILL_EFFECT_BARRIER					= 25;	// 해당 위치에 장벽 생성
	public const int SKILL_EFFECT_HEAL_FIXED_VALUE			= 26;	// 고정값으로 HP 회복

	public const int SKILL_EFFECT_INCREASE_ATTACK_RATIO		= 27;	// (퍼센트 단위)자신에게 물리 파워 증가
	public const int SKILL_EFFECT_INCREASE_DEFENCE_RATIO	= 28;	// (퍼센트 단위)자신에게 체력 증가

	public const int SKILL_EFFECT_TARGET_HEAL				= 29;	// 단일 대상 힐
	public const int SKILL_EFFECT_HEAL_CONDITION			= 30;	// 조건부 회복

	public const int SKILL_EFFECT_TARGET_INCREASE_DEFENCE	= 31;	// 자신이 아닌 단일 대상에게 방어력 증가

	public const int SKILL_EFFECT_INCREASE_GOLD				= 32;	// 골드 획득량 증가
	public const int SKILL_EFFECT_INCREASE_PEB				= 33;	// PEB 획득량 증가

	public const int SKILL_EFFECT_UNLOCK_DOOR				= 34;	// 문 잠금 해제
	public const int SKILL_EFFECT_DESTROY_ROCK				= 35;	// 암석 제거

	public const int SKILL_EFFECT_INCREASE_EXP				= 36;	// 경험치
	public const int SKILL_EFFECT_REVIVAL					= 37;	// 부활
	public const int SKILL_EFFECT_REVIVAL_HP				= 38;	// 부활 시 회복되는 HP
    public const int SKILL_EFFECT_DETECT_GOOD               = 39;   // 아이템 획득범위(30m)
    public const int SKILL_EFFECT_AGGRO = 40; // 생명력을 추가로 획득할 수 있는 어그로 스킬
    
	public const int SKILL_EFFECT_TARGET_POINT_BLANK_SLOW   = 41; // 지정 대상의 주위를 슬로우

	public const int SKILL_EFFECT_CLEAN_DEBUFF				= 42; // 자신의 디버프 청소

	public const int SKILL_EFFECT_TARGET_POINT_BLANK_STUN	= 43; // 광역 기절

	public const int SKILL_EFFECT_TAMING					= 44; // 몬스터 길들이기

	public const int SKILL_EFFECT_ROLL_ESCAPE				= 45; // 회피 (시전시 200씩 회피 1회 부여)

	public const int SKILL_EFFECT_FEAR						= 46; // 공포 디버프

	public const int SKILL_EFFECT_RESCUE					= 47; // 인질 구출

	public const int SKILL_EFFECT_UNLOCK_PROP				= 48; // 해당 타일 이나 물체 주변 타일에서 물건을 없앰

	public const int SKILL_EFFECT_INCREASE_FUSION_EXP		= 49; // 일반 동료가 획득하는 경험치 증가

	public const int SKILL_EFFECT_TARGET_POINT_BLANK_FREEZE = 50; // 해당 타일 주위에 얼림 (시전 주체 보호)

	public const int SKILL_EFFECT_OWNER_INCREASE_HP			= 51; // 소유주 생명력 최대치 증가
	public const int SKILL_EFFECT_OWNER_INCREASE_DEF		= 52; // 소유주 방어력 증가
	public const int SKILL_EFFECT_OWNER_INCREASE_ATK		= 53; // 소유주 공격력 증가
	public const int SKILL_EFFECT_OWNER_INCREASE_SLOW_RESIST = 54; // 소유주 둔화 감소

	public const int SKILL_EFFECT_OWNER_INCREASE_MY_STUN_TIME		= 55; // (패시브)자신에게 거는 기절 시간 증가(증가됐을 시 원본 지속시간의 %비율만큼 증가)
	public const int SKILL_EFFECT_OWNER_DECREASE_ELEMENT_TIME		= 56; // (패시브)소유자에게 걸리는 상태이상 감소(감소 시 원본 지속시간의 %비율만큼 감소)
	public const int SKILL_EFFECT_OWNER_DECREASE_ENEMY_STUN_TIME	= 57; // (패시브)소유자에게 걸리는 기절 감소(감소 시 원본 지속시간의 %비율만큼 감소)
	public const int SKILL_EFFECT_ATTACK_KEY_MOB					= 58; // (캐스팅)마나몬 공격(몹을 밀쳐 냄)
	public const int SKILL_EFFECT_ATTACK_BOMB_MOB					= 59; // (캐스팅)마나몬 공격(폭탄 던지는 공격)

	// 2014.06.26 이동속도 증가 타입(기존)
	// 2014.06.26 시전진행시에도 이동속도 증가 타입(아이템<지팡이,망토>효과. 담경추,흑마법사)
	public const int SKILL_EFFECT_OWNER_INCREASE_MOVE_SPEED = 60;

	// 2014.07.09 증가효과 추가. 장비 스킬에 의한 증가 타입이 추가됨.
	public const int SKILL_EFFECT_INCREASE_MAXHP_RATIO		= 67;	// 소유주 생명력 증가(%)

	/// <summary>
	/// Effect codes are grouped by range: 1 to 67 for general effects, 401 to 424 for monster and
	/// boss patterns, and 1001 and up for vehicle-only and monster-only effects.
	/// </summary>
	public const int SKILL_EFFECT_TARGET_PULL				= 401; // 당기기
	public const int SKILL_EFFECT_TARGET_PUSH				= 402; // 밀어내기
	public const int SKILL_EFFECT_TARGET_BIND_FOOT			= 403; // 발목 잡기
	public const int SKILL_EFFECT_SUMMON_MONSTERS			= 404; // 설정된 스테이지에 맞는 몬스터 소환
	public const int SKILL_EFFECT_TARGET_SPEED_DOWN			= 405; // 스피드 다운 디버프
	public const int SKILL_EFFECT_WARP						= 406; // 워프
	public const int SKILL_EFFECT_IGNORE_RANGED_ATTACK		= 407; // 원거리 공격 무시
	public const int SKILL_EFFECT_BLOODSUCKING_HEAL			= 408; // 공격 시 데미지의 %만큼 회복
	public const int SKILL_EFFECT_REFLECT_DAMAGE			= 409; // 몬스터 공격 시 데미지 %만큼 몬스터에게 되돌려줌
	public const int SKILL_EFFECT_POISON_DOT				= 410; // 중독(도트뎀)
	public const int SKILL_EFFECT_POISON_GROUND				= 411; // 중독 장판
	public const int SKILL_EFFECT_FOCUS_POISON_GROUND		= 412; // 중독 장판(마나 몬용)
	public const int SKILL_EFFECT_PHYSICAL_DAMAGE			= 413; // 피지컬 데미지(데미지)
	public const int SKILL_EFFECT_ICE_WAVE					= 414; // 빙하 장판
	public const int SKILL_EFFECT_ICICLE					= 415; // 고드름 장판
	public const int SKILL_EFFECT_LASER						= 416; // 레이저
	public const int SKILL_EFFECT_ILLUSION					= 417; // 환영 소환

	public const int SKILL_EFFECT_BOSS5_FIRE						= 418; // 화염폭풍(도트뎀)
	public const int SKILL_EFFECT_BOSS5_IGNORE_RANGED_ATTACK		= 419; // 원거리 공격 무시
	public const int SKILL_EFFECT_BOSS5_IGNORE_MELEE_ATTACK			= 420; // 근접 공격 무시
	public const int SKILL_EFFECT_BOSS5_IGNORE_ALL_ATTACK			= 421; // 모든 공격 무시
	public const int SKILL_EFFECT_TARGET_FREEZE						= 422; // 하이 아이스 월드(빙결) 패턴
	public const int SKILL_EFFECT_RECT_RANGE_DAMAGE					= 423; // 사각형 범위 내 데미지 스킬
	public const int SKILL_EFFECT_IGNORE_ROLL						= 424; // 회피 무시. 보스6 단선 1회용

	public const int SKILL_EFFECT_AIR_LIMIT					= 1001; // 에어리밋(탈 것 전용 스킬)
	public const int SKILL_EFFECT_SELF_INVINCIBLE			= 1002; // 무적(탈 것 전용 스킬)
	public const int SKILL_EFFECT_LAVA						= 1003; // 용암(몬스터 전용 스킬)
	
	public const int PROP_SET1_NONE							= 0;
	public const int PROP_SET1_GAIN_REWARD					= 1;    // 습득 보상
	public const int PROP_SET1_EFFECTIVE					= 2;    // 상시 효과
	public const int PROP_SET1_ZONELOCK						= 3;    // 진행 불가 지역(1회용 부수면 진행 가능)
	public const int PROP_SET1_KEY							= 4;	//열쇠
	public const int PROP_SET2_NONE							= 0;
	public const int PROP_SET2_HP							= 1;    // HP 보상
	public const int PROP_SET2_ATTACK_UP					= 2;    // 공격력 증가
	public const int PROP_SET2_DEFENCE_UP					= 3;    // 방어력 증가
	
	// 닥터 위치.
	public const int DOCTOR_HEAL_POSITION					= 1; // 치료
	public const int DOCTOR_ENCHANT_POSITION				= 2; // 강화
	public const int DOCTOR_SMELT_POSITION					= 3; // 분해
	public const int DOCTOR_PROMOTION_POSITION				= 4; // 승급
	public const int DOCTOR_GACHA_POSITION					= 5; // 구슬? 구매

	// 2014.06.03 보석 조합 옵션 타입 추가(신규)
	public const int COMBINE_OPTION_RATIO_HIT				= 1;	// 명중 확률 증가(%)
	public const int COMBINE_OPTION_RATIO_CRITICAL			= 2;	// 치명타 확률 증가(%)
	public const int COMBINE_OPTION_ADDDEFENSE				= 3;	// 방어력 증가(%)
	/// <summary>
	/// Options 4 and 5 add a fixed amount. The other combine options are percentages.
	/// </summary>
	public const int COMBINE_OPTION_ADDMAXHP				= 4;	// 체력 증가(고정)
	public const int COMBINE_OPTION_ADDATTACKPOWER			= 5;	// 공격력(물리파워) 증가(고정)
	public const int COMBINE_OPTION_RATIO_WPNPOWER			= 6;	// 무기 파워 증가(%)
	public const int COMBINE_OPTION_RATIO_MAXHP				= 7;	// 최대 체력 증가(%)
	//2020.10 7개 항목 추가
	public const int COMBINE_OPTION_RATIO_RESIST_F			= 8;	// 저항력-불(%)
	public const int COMBINE_OPTION_RATIO_RESIST_E			= 9;	// 저항력-전기(%)
	public const int COMBINE_OPTION_RATIO_RESIST_I			= 10;	// 저항력-얼음(%)
	public const int COMBINE_OPTION_RATIO_RESIST_P			= 11;	// 저항력-독(%)
	public const int COMBINE_OPTION_RATIO_RESIST_R			= 12;	// 저항력-방사능(%)
	public const int COMBINE_OPTION_RATIO_RESIST_D			= 13;	// 저항력-암흑(%)
	public const int COMBINE_OPTION_RATIO_ANITI_CRITICAL	= 14;	// 치명타 저항(%)

	// 스킬 변환 타입 추가(2014.06.11 : 당분간 PEB 만 사용하나 추후 유료 펭귄 사용으로 변경 혹은 추
	public const byte SKILL_TRANS_TYPE_PEB					= 0;
	public const byte SKILL_TRANS_TYPE_CASH					= 1;

	// 업그레이드의 종류(합성 또는 스킬 변환)
	public const byte UPGRADE_TYPE_FUSION					= 0;//합성  닥터우정스킬변경(금액)
	public const byte UPGRADE_TYPE_DOCTOR					= 1;//닥터  닥터우점스킬변경(fp)


	// 닥터 레벨업 성공
	public const int UPGRADE_RESULT_LEVEL_UP						= 2;

	// 친구 추가 요청 (합방)
	public const int ACCEPT_FRIEND_REQUEST_RESULT_REJECT_OK			= 2;	// 거절(상대방에게 메일 보냄)
	public const int ACCEPT_FRIEND_REQUEST_RESULT_CHARACTER_NOT_FOUND = 4;	// 친구를 찾지 못함
	public const int ACCEPT_FRIEND_REQUEST_RESULT_NOT_FOUND			= 5;	// 요청 정보를 찾지 못함

	// 스테이지.
	public const int STAGE_TYPE_SINGLE				= 0;
	public const int STAGE_TYPE_MULTI				= 1;
	public const int STAGE_START_NORMAL				= 0;
	public const int STAGE_START_NPC				= 1;
	public const int STAGE_START_MONSTER			= 2;
	public const int STAGE_START_PVP				= 3;

	// MAIL(우편) 관련.
	public const byte MAIL_TYPE_NONE = 0;
	public const byte MAIL_TYPE_EVENT_PRESENT = 1;		// 이벤트 선물
    public const byte MAIL_TYPE_REWARD_ACCHIVEMENT = 2;	// 퀘스트 보상
    public const byte MAIL_TYPE_REWARD_ADMIN = 3;	    // 관리자 직접 보상
    public const byte MAIL_TYPE_REWARD_PARTNER = 4;		// 동료에 의한 보상 : 미구현 : 미정
    public const byte MAIL_TYPE_REWARD_FP_BY_FRIEND = 5;// 동료 획득에 대한 보상
    public const byte MAIL_TYPE_REWARD_ATTENDANCE = 6;	// 출석체크
    public const byte MAIL_TYPE_REWARD_LOGINEVENT = 7;	// 24시간 연속 로그인 이벤트
    public const byte MAIL_TYPE_REWARD_MYSTERYBOX_COUPON = 8; // 미스터리 박스 추첨
	public const byte MAIL_TYPE_REWARD_DOCTOR_PRESENT = 9; // 닥터의 조언(fp 선물) : 구현 예정
	public const byte MAIL_TYPE_REWARD_ARENABATTLE_WIN_PRESENT = 10; // 아레나 배틀 승리 보상
	public const byte MAIL_TYPE_REWARD_COUPPON = 11; // 쿠폰 보상
	/// <summary>
	/// Mail type is a byte, so every code must stay within 0 to 255. The note says stored
	/// procedures that treat it as a byte reject values that overflow.
	/// </summary>
	public const byte MAIL_TYPE_PACKAGE_SHOP = 12; // 패키지/팩밀?교환 보상2016.11.1. 아이템 타입 추가 250->120으로(DB의 byte 타입으로 처리 시 SP에서 오버플로우 체크하여 에러 뿜음
	public const byte MAIL_TYPE_REWARD_MISSION_SUCCESS = 13; // 미션 성공 보상 추가

	// 플라즈마 아이템 가격 2015.04.08 추가
	public const int PLASMA_ITEM_PRICE_PEB					= 1; // 1 MP
	public const int PLASMA_ITEM_PRICE_GEM					= 3; // 3 젬

	// 첨부물의 타입.
	public const byte MAIL_ATTACHTYPE_ITEM = 1;	// 아이템		(SHOP_PRODUCT_ITEM = 4과 동일)
	public const byte MAIL_ATTACHTYPE_GEM = 2;	// 캐시			(SHOP_PRODUCT_GEM = 1과 동일)
	public const byte MAIL_ATTACHTYPE_COIN = 3;	// 코인			(SHOP_PRODUCT_GOLD = 2과 동일)
    public const byte MAIL_ATTACHTYPE_PEB = 4;	// peb			(SHOP_PRODUCT_PEB = 3과 동일)
    public const byte MAIL_ATTACHTYPE_TICKET = 5;	// 티켓			(SHOP_PRODUCT_TICKET = 17과 동일)
    public const byte MAIL_ATTACHTYPE_FP = 6;	// 우정			
	public const byte MAIL_ATTACHTYPE_PARTNER = 7; // 프랜드(동료)	(SHOP_PRODUCT_PARTNER_SINGLE = 20과 동일)
	public const byte MAIL_ATTACHTYPE_GACHA = 8; // 가챠			(ServerConstants.ITEM_TYPE_GACHABOX = 8 과 동일)

	public const byte MAIL_STATUS_UNREAD					= 1;
	public const byte MAIL_STATUS_READ						= 2;

	// 가챠 종류(타입)
	public const int GACHABOX_TYPE_NONE						= 0;
	public const int GACHABOX_TYPE_ITEM						= 1;
	public const int GACHABOX_TYPE_GOLD						= 2;
	public const int GACHABOX_TYPE_PEB						= 3;
	public const int GACHABOX_TYPE_FP						= 4;
	public const int GACHABOX_TYPE_TICKET					= 5;
	public const int GACHABOX_TYPE_GEM						= 6;
	public const int GACHABOX_TYPE_PARTNER					= 7;

	// 스테이지 성과.
	// 스테이지 종료 사유 : 클라에게 기대해볼 수 있는 경우는 클리어 또는 도중 종료뿐이므로 실패에 대한 정보는 없음
	public const int STAGE_FINISH_WIN						= 1;
	public const int STAGE_FINISH_LOSE						= 2;
    public const int STAGE_FINISH_SKIP                      = 0;

	public const byte PARTNER_SLOT_NONE						= 0;
	public const byte PARTNER_SLOT_LEFT						= 1;
	public const byte PARTNER_SLOT_RIGHT					= 2;

	// 채팅. 2014.08.25 PLACE_TYPE_NPC_CHAT 비우발행 소스 추가.
	public const int CHAT_FROMSOURCE_TYPE_ADMIN = 1;		// 관리자 채팅
	public const int CHAT_FROMSOURCE_TYPE_UPGRADE = 2;		// 교환 완료 채팅
	public const int CHAT_FROMSOURCE_TYPE_SHOP = 3;			// 유료 상점 교환 완료 채팅
	public const int CHAT_FROMSOURCE_TYPE_ITEM = 4;			// 유료 아이템 교환 완료 채팅

	public const int CHAT_FROMSOURCE_TYPE_EVENT = 100;			// 이벤트 안내
	public const int CHAT_FROMSOURCE_TYPE_EVENT_LOGIN = 101;	// 로그인 이벤트 안내

	// 스테이지 난이도 레벨. 2013.11.02 보석/특수/치유동료/보스독(샤인츠) 테이블에 난이도에 따른 레벨별 보상추가
	public const byte STAGE_LEVEL_NORMAL					= 0;
	public const byte STAGE_LEVEL_HARD						= 1; // 2013.07.26 난이도 3단계 추가
	public const byte STAGE_LEVEL_VERY_HARD					= 2; // 2013.11.21 난이도 4단계 추가
	public const byte STAGE_LEVEL_HELL						= 3;
	/// <summary>
	/// Use this as an exclusive bound when sizing arrays indexed by difficulty.
	/// </summary>
	public const byte STAGE_LEVEL_LAST						= 4; // 2014.02.20 난이도 최종단계 추가 - 통계용으로 사용 됨.

	// 이벤트 종류 추가. 2013.10.31 엠 상점 특별 행사. 출석 이벤트 등.(스테이지 스피드런 측정. 튜토리얼 스피드런 측정.)
	public const int EVENT_TYPE_DEFAULT						= 0;
	public const int EVENT_TYPE_LOGIN						= 1;			// 로그인 보상 이벤트
	public const int EVENT_TYPE_ATTENDANCE					= 2;			// 출석 이벤트
	public const int EVENT_TYPE_LIMIT_GEM_DELETE			= 3;			// 차감 엠 기간제 이벤트. 2015.06.02
	public const int EVENT_TYPE_LIMIT_PACKAGE_DELETE		= 4;			// 지급 패키지 기간제 이벤트. 2015.06.03

	// 이벤트로 주어질 수 있는 보상의 종류 추가. 2013.10.31. 2014.10.15 펭귄 클리어보상 펭귄이벤트로 이전
	public const int EVENT_REWARD_TYPE_GEM					= 1;			// 엠 갯수 증가(잡생물)
	public const int EVENT_REWARD_TYPE_GEM_PERCENT			= 2;			// 엠 증가율(금화 획득, 경험치 획득)
	public const int EVENT_REWARD_TYPE_PEB					= 3;			// PEB 갯수 증가(스테이지 클리어)
	public const int EVENT_REWARD_TYPE_PEB_PERCENT			= 4;			// PEB 증가율(스테이지 클리어, 웨이브 클리어), 예외(장비획득(펭귄-스위치차원 유입 이벤트))
	public const int EVENT_REWARD_TYPE_EXP_PERCENT			= 5;			// 경험치 증가량(시간 단축) + 2015.06.02 펭귄 클리어 보상 숨김 처리 하기 위해 유료상점으로 변경
	public const int EVENT_REWARD_TYPE_SHOP_BONUS			= 6;			// 판매물품 일정량 추가 지급.
	public const int EVENT_REWARD_TYPE_SHOP_BONUS_PERCENT	= 7;			// 판매물품 일정 비율 추가 지급.
	public const int EVENT_REWARD_TYPE_SHOP_LIMIT			= 8;			// 한정 판매(+amount가 최대 갯수가 됨.)
	public const int EVENT_REWARD_TYPE_ITEM					= 9;			// 아이템 지급
	public const int EVENT_REWARD_TYPE_ITEM_GACHA			= 10;			// 2015.04.30 아이템 지급(가챠)
	public const int EVENT_REWARD_TYPE_ITEM_GACHA_PROBABILITY = 11;			// 2015.06.24 아이템 지급(가챠 상자)
	public const int EVENT_REWARD_TYPE_PARTNER				= 12;			// 동료 지급
	public const int EVENT_REWARD_TYPE_PARTNER_GACHA		= 13;			// 2015.04.30 동료 지급(가챠)
	public const int EVENT_REWARD_TYPE_PARTNER_GACHA_PROBABILITY = 14;		// 2015.06.24 동료 지급(가챠 상자)

	// 2014.11.18 헬게이트 정보 GET(클라이언트 -> 서버) & SET(서버 -> 클라이언트) 추가 이벤트 타입 : 비이벤트 타입, 녹턴 이벤트 타입
	public const int EVENT_PLACE_TYPE_DEFAULT				= 0;
	public const int EVENT_PLACE_TYPE_STAGE_NORMAL			= 1;
	public const int EVENT_PLACE_TYPE_STAGE_SPECIAL			= 2;
	public const int EVENT_PLACE_TYPE_ETERNAL_BATTLE		= 3;
	public const int EVENT_PLACE_TYPE_ARENA_BATTLE			= 4;
	public const int EVENT_PLACE_TYPE_PAYMENT				= 5;
	public const int EVENT_PLACE_TYPE_SHOP					= 6;

	// 2015.02.05 언어 추가.
	public const byte LANGUAGE_KO = 0;	// 한국어
	public const byte LANGUAGE_EN = 1;	// 영어
	public const byte LANGUAGE_DE = 2;	// 독일어
	public const byte LANGUAGE_JA = 3;	// 일본어
	public const byte LANGUAGE_SC = 4;	// 중국어(간체)
	public const byte LANGUAGE_TC = 5;	// 중국어(번체)
	public const byte LANGUAGE_ES = 6;	// 스페인어
	public const byte LANGUAGE_PT = 7;	// 포루투갈어
	public const byte LANGUAGE_FR = 8;	// 프랑스어
	public const byte LANGUAGE_IT = 9;	// 이탈리아어
	public const byte LANGUAGE_RU = 10;	// 러시아어

	// 2015.02.05 운영체제 추가.
	public const byte OS_NONE    			= 0;	// 0 : 없음
	public const byte OS_ANDROID 			= 1;	// 1 : 안드로이드
	public const byte OS_IOS     			= 2;	// 2 : IOS

	// 2015.07.28 User Event 분류
	public const int SHOOTER_TUTORIAL		= 91;	// 슈터 보충 튜토리얼(왕국 지역 펭귄 보모에게 무기 받을 때)

	public const int NPC_SANTA_ID = 1225; // 파티에서 수유시 펭귄에게 주는 아이템 id

	//17.09.05 장소 타입 추가.
	public const int PLACETYPE_EVENT            = 1000;    // 이벤트
	public const int PLACETYPE_EVENT_LOGIN      = 1100;    // 이벤트 로그인
	public const int PLACETYPE_PROMOTE          = 2100;    // 승급 연출하기.
	public const int PLACETYPE_SHOP             = 2200;    // 상점(원래?)
	public const int PLACETYPE_GACHA            = 2300;    // 뽑기.
	public const int PLACETYPE_GACHA_SHOP       = 2400;    // 뽑기 상점.

	/// <summary>
	/// These reuse the values of SKILL_SET3_PASSIVE (1) and SKILL_SET3_ACTIVE (2), but as bytes.
	/// </summary>
	public const byte SKILL_TYPE_PASSIVE		= 1; //2020.05.11 스킬 캐릭터창에 갯수처리 하기 위해 추가
	public const byte SKILL_TYPE_ACTIVE			= 2; //2020.05.11 스킬 캐릭터창에 갯수처리 하기 위해 추가

	// A doctor sent by mail; numbered after MAIL_ATTACHTYPE_GACHA.
	public const byte MAIL_ATTACHTYPE_DOCTOR = 9;
}
