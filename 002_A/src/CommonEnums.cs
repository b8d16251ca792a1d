/// <summary>
/// Integer codes used across the game for object kinds, hit results, navigation modes, equipment
/// slots, in-game items, stage goals, animation actions and types, game modes and network data
/// keys. Most enums list their core members first and then alias names that reuse an existing
/// value, so two names can compare equal and Enum.ToString may return either one. A member without
/// an explicit value counts up from the member declared just before it, alias or not. That is why
/// several lists restart their numbering with an explicit value after a run of aliases.
/// </summary>
public enum ComponentType : int
{
	PLAYER_PARTY		= -1,

	MONSTER				= 0,
	NPC					= 1,
	PROP				= 2,
	PLAYER				= 3,
	JAIL				= 4,
	BARRICADE			= 5,
	PARTNER				= 6,
	DOCTOR				= 7,
	AIR_ROOM			= 8,

	LAST,

	// names the callers use
	NONE				= LAST + 1,
	All,
	// the player's character (the role), that the monsters' distance checks look for
	ROLE				= PLAYER,
	MOB					= MONSTER,
	Monster				= MONSTER,
	CT_Monster			= MONSTER,
	Enemy				= MONSTER,
	Boss				= MONSTER,
	Player				= PLAYER,
	Ally				= PARTNER,
	Prop				= PROP,
	Jail				= JAIL,
	Barricade			= BARRICADE,
	None				= NONE,
	CT_OVERLAP			= All + 2
}

public enum HitType : int
{
	HIT					= 0,
	CRITICAL			= 1,
	EVADE				= 2,
	HIT_NO_MOVE			= 3,
	CRITICAL_NO_MOVE	= 4,
	HIT_KNOCK_DOWN		= 5,
	HIT_KNOCK_BACK		= 6,
	HIT_STUN			= 7,
	HIT_STUN_KNOCK_DOWN	= 8,
	HIT_STUN_KNOCK_BACK	= 9,
	HIT_FEAR			= 10,
	// names the callers use
	DEFAULT				= HIT,
	Normal				= HIT,
	NORMAL				= HIT,
	normal				= HIT,
	Critical			= CRITICAL,
	Evade				= EVADE,
	Evasion				= EVADE,
	MISS				= EVADE,
	MISSED				= EVADE,
	KNOCKDOWN			= HIT_KNOCK_DOWN,
	KNOCKBACK			= HIT_KNOCK_BACK,
	KNOCKDOWN_KNOCKDOWN	= HIT_STUN_KNOCK_DOWN,
	KNOCKDOWN_KNOCKBACK	= HIT_STUN_KNOCK_BACK,
	FEAR				= HIT_FEAR,
	/// <summary>
	/// Explicit 11 continues just past HIT_FEAR (10), so DEFENSE through FULL_HIT take 12 to 26.
	/// </summary>
	NONE				= 11,
	DEFENSE,
	InGuard,
	NoShake_Normal,
	NoShake_Critical,
	SuperShort,
	MovingHited,
	MovingGlobalEffect,
	HitActioned,
	SKILL_WEAPON,
	PARTIAL,
	DEFLECTION,
	NO_PENETRATION,
	BORED,
	BLOCKED,
	FULL_HIT
}

public enum NavMeshType : int
{
	NONE				= 0,
	NORMAL				= 1,
	ONLY_CALC			= 2,
	ONLY_CALC_PLAYER	= 3,
	AGENT				= 4,
	AGENT_BY_MAINMANAGER = 5
}

public enum ItemPart : int
{
	NONE		= -1,
	/// <summary>
	/// Slot values are not in declaration order: BACK, AVATAR and VEHICLE below fill 1 to 3 between
	/// WEAPON and SHOES.
	/// </summary>
	WEAPON		= 0, 
	SHOES		= 4,
	NECK		= 5,
	BRACER		= 6,
	RING		= 7,
	HELMET		= 8,
	SUIT		= 9, 

	BACK		= 1,
	AVATAR		= 2, 
	VEHICLE		= 3,

	// equip 
	SHEILD		= 95,
	GOGGLES		= 96,
	BELT			= 97, 

	// weapon-parts
	WEAPON_PART1		= 98, 
	WEAPON_PART2		= 99,		
	WEAPON_PART3		= 100, 

	FACE			= 101,
	HAIR			= 102,

	HEAL_POTION = 103, 
    BUFF_POTION = 104, 

	// Plasma 플라즈마
	BASE	= 1000,								// 플라즈마 프레임
	INNERWARE	= 1001,							// 플라즈마 내장부
	EFFECT	= 1002,								// 플라즈마 내부 효과

	// Plasma Fusion 부품
	PLASMA_BASE = 2000,							// 본체 (프레임)
	PLASMA_CAP = 2001,							// 머리 (프레임)
	PLASMA_CORE = 2002,							// 코어 (내장부)
	PLASMA_PILLAR = 2003,						// 기둥 (내장부)
	PLASMA_PISTON = 2004,						// 연결부 (내장부)

	LAST,
	// names the callers use
	WEAPON1		= WEAPON_PART1,
	WEAPON2		= WEAPON_PART2,
	WEAPON3		= WEAPON_PART3,
	SHIELD		= SHEILD,
	GOOGLE		= GOGGLES,
	LEFT_EQUIP	= SHEILD,
	HEAD		= HELMET,
	Head		= HELMET,
	HUD			= HELMET,
	ARMOR		= SUIT,
	BODY		= SUIT,
	Face		= FACE,
	PART_FACE	= FACE,
	PART_HAIR	= HAIR,
	Mask		= GOGGLES,
	WEAPON_RIGHT = WEAPON,
	RWEAPON		= WEAPON,
	WEAPONS		= WEAPON,
	MAX			= LAST,
	/// <summary>
	/// PANTS jumps to 3000, so GUARD through SHIRTS take 3001 to 3007, clear of MAX.
	/// </summary>
	PANTS		= 3000,
	GUARD,
	GRIP,
	Tool,
	sword,
	staff,
	warhammer,
	SHIRTS
}

public enum InGameItemType : int
{
	NONE = 0,
	KEY,
	BOMB,

	MISSION_ITEM,								// 미션 아이템
	REVIVAL = 4,								// 부활
	CLEAN_DEBUFF,								// 디버프 회복
	// names the callers use
	NORMAL						= NONE,
	IT_REVIVE_POTION			= REVIVAL,
	IT_REBIRTH_POTION			= REVIVAL,
	CLEAN						= CLEAN_DEBUFF,
	KEY_BARRICADE_A				= KEY,
	/// <summary>
	/// The explicit 6 is needed because the next member would otherwise follow the alias
	/// KEY_BARRICADE_A (1) and take 2, the value of BOMB. From here the list runs up to 13.
	/// </summary>
	KEY_BARRICADE_B				= 6,
	BARRICADE_SKILL_LEVEL_1,
	BARRICADE_SKILL_LEVEL_2,
	SPECIAL,
	MEMORIAL_ITEM,
	EYEPATCH,
	GAGAKOTOIRE,
	InGame_Item_Empty_Revive_LV1
}

public enum CompleteType : int
{
	/// <summary>
	/// DEFAULT, not NONE, is the zero value and so the value of an unset field; NONE below counts
	/// on from kill and gather to 107.
	/// </summary>
	DEFAULT						= 0,
	BOSS_CLEAR					= 1,
	DESTROY_ALL,
	SAVE_ALL_NPC,
	TIME_LIMIT,
	COLLECT_ITEMS,
	DESTROY_OBJECTS,
	GUARD_NPC,
	AIR_LIMIT,
	COLD_LIMIT,
	WATER_LIMIT,
	DUNGEON_WAVE                 = 11,

	/// <summary>
	/// Explicit 100 leaves a gap after DUNGEON_WAVE (11), and the entries after it count from 101
	/// up to 133.
	/// </summary>
	PLAYER_KILL					= 100,
	USE_KEY,
	USE_BOMB,
	DESTROY_MOBS_FOR_BARRICADE,
	ALL_MISSION_CLEAR,
	// the types of StageInfo.cs
	kill,
	gather,

	// names the callers use
	NONE,
	NORMAL,
	BARRICADE_NORMAL,
	BREAK_SECTION,
	CAN_INTERACT,
	CITY_STAGE,
	COLLECT,
	CRITICAL_SECTION,
	Complete,
	GameOver,
	INTERACT_NON,
	IS_NON_COMPLETE,
	Incomplete,
	LIMIT_SECTION,
	MONSTER_BY_TYPE_OUT,
	OBJECT,
	REACH_AREA_CONDITION,
	SCORE,
	SITUATION_SECTION,
	SPECIAL,
	STEP_OUT,
	SURVIVE,
	TARGET_OBJECT_ON_ATTACK,
	TIME_OVER,
	TIME_OVER_SECTION,
	TOWN_JAIL_USE,
	TOWN_NPC_FILED_MONSTER_KILL_ALL,

	// what the stage reports under one name and the tables under another
	ITEM_OUT = COLLECT_ITEMS,
	MONSTER_BY_NETID_OUT = DESTROY_ALL,
}

public enum ActionIndex : int
{
	IDLE						= 0,
	WALK,
	RUN,
	ATTACK_MODE,
	ATTACK1,
	ATTACK2,
	ATTACK3,
	ATTACK4,
	ATTACK5,
	SKILL1,
	SKILL2,
	SKILL3,
	SKILL4,
	SKILL5,
	BEHIT1,
	BEHIT2,
	VICTORY,
	DEFEATED,						// 17
	JAIL_IDLE,
	HAPPY,
	DASH,
	DEATH,
	KNOCKOUT,
	ENEMY_ALARM,
	CLIMB_UP,
	CLIMB_DOWN,
	TELEPORT_IN,
	TELEPORT_OUT,
	LOBBY1,						// 28
	LOBBY2,
	POTION1,						// 30
	ROPE_CROSS,					// 31
	CHAIR1/*SIT*/,				// 32
	CHAIR2,
	CHAIR3,
	POTION2,						// 35
	DIG,
	UNLOCK,
	TRAIN1,
	TRAIN2,
	REVIVE,
	END_CALL,
	END_HAPPY,
	JAIL_EVENT,					// 43
	CHAIR4,
	CHAIR5,
	SUCCESS,
	FAILURE,
	APPEAR,
	SLIDING,
	DISAPPEAR,
	TALK,
	SICK,
	ROLL,
	BARK,
	SUDDEN_ATTACK,						// 회심의 일격 - 로보 큐브
	IN,
	OUT,

	// ETCs
	LAST,
	// names the callers use
	NONE						= -1,
	None						= NONE,
	Null						= NONE,
	action_none					= NONE,
	Action_Empty				= NONE,
	Idle						= IDLE,
	Action_Idle					= IDLE,
	STAND						= IDLE,
	STAND_IDLE					= IDLE,
	IDLE_NORMAL					= IDLE,
	Play_Normal_Idle			= IDLE,
	IDLE_BATTLE					= ATTACK_MODE,
	action_combatidle			= ATTACK_MODE,
	Walk						= WALK,
	MOVING						= WALK,
	action_moving				= WALK,
	Run							= RUN,
	kRun						= RUN,
	ATTACK						= ATTACK1,
	Action_Atk					= ATTACK1,
	Skill_NormalAttack_0		= ATTACK1,
	S_1							= SKILL1,
	S_2							= SKILL2,
	Action_Skill_1				= SKILL1,
	Action_Skill_4				= SKILL4,
	Potion						= POTION1,
	Potion2						= POTION2,
	BE_ATTACK					= BEHIT1,
	Damage						= BEHIT1,
	Victory						= VICTORY,
	DEAD						= DEATH,
	Appear						= APPEAR,
	APPEARANCE					= APPEAR,
	Vanish						= DISAPPEAR,
	/// <summary>
	/// MOVE restarts at LAST + 1 = 59, and the names after it count on from 60, so none of them
	/// equals an entry below LAST.
	/// </summary>
	MOVE						= LAST + 1,
	MOVEMENT,
	INVALID,
	CANT_USE,
	R001,
	N001,
	SpecialAttack,
	LEFTSIDEMOVING,
	ToyHand,
	ToySingle,
	ToyQueue,
	kSuccess,
	kWallow,
	kNormal,
	WINK01,
	UPPER_SKILL,
	SKILL,
	SELECT_GOOD,
	SELECT_SPECIAL,
	RIVAIL,
	PVP_RESULT,
	PARTNER_SKILL,
	LookAroundFront,
	LookAroundLeft,
	LookAroundChair,
	LookAroundBackChair,
	Failed,
	DANCE,
	idx,
	actionID,
	Watch,
	Wait,
	WAIT,
	USE_ITEM,
	UP_15,
	Tutorial,
	Transition,
	Tag,
	Stop,
	Skill_Dodging,
	SkillFaint,
	SadHang,
	STANDBY,
	SKILL_TO_MOVE_CANCEL,
	SKILL_STRONG,
	SKILL_RUSH,
	SKILL_ILLUSION_LAST_ATTACK,
	SKILL_FOG,
	SKILL_DRAG,
	SKILL_DEATH_SENTENCE,
	SKILL_BLOCK_MOVE,
	SKILL_BASIC,
	SKILL_A,
	RunToStop,
	Right,
	Rest,
	REFUSE,
	RANGE_ATTACK,
	MaxSkill,
	MOVE_TO_ORIGINAL_POSITION,
	MOVE_RANDOM,
	MAX_BUILTIN_STATE,
	MATSKILL,
	Left,
	LOBBY,
	LEVITATE,
	KNOCK_DOWN_STATE,
	HappyClap,
	HIT,
	GUARD,
	Flinch,
	ENERGY,
	DETECT_JAIL_WITH_FRIENDS,
	DETECT_JAIL,
	DEFEND,
	DAMAGED_L,
	CommonSkill1,
	CommonSkill2,
	BATTLE_MOVE_X4,
	AttackMelee,
	AttackMagic,
	AttackJump,
	Action_Special_Skill,
	Action_Skill_4_Loop,
	Action_Extra,
	ADULT,
	ACTION_INDEX_1,
	ACTION_01,
	ACTION1,
	ACTION_1,
	ACTION_2,
	ACTION_3,
	ACTION_4,
	ACTION_5,
	ACTION_6,
	ACTION_7,
	ACTION_8,
	ACTION_9
}

public enum AnimationType : int
{
	/// <summary>
	/// Values count from 0 with no gaps, so LAST equals 23, the number of entries before it.
	/// </summary>
	NONE						= 0,
	PLAYER,
	MONSTER,
	PET,
	PARTNER,
	DOCTOR,
	DOG,
	CAT,
	PARTNER_NURSE,
	PARTNER_DOCTOR,
	E_COLLECTOR,
	ROBO,
	PARTNER_SHIELD,
	PARTNER_KEY,
	PARTNER_BOMB,
	PARTNER_TRAINER,					// 15
	THIEF,							// 16
	PARTNER_GAS,
	PARTNER_CLEANER,
	PARTNER_STUN,
	PARTNER_BLIND,
	PARTNER_TAMING,
	NPC_SANTA,
	


	// ETCs
	LAST
}

public enum GameMode : int
{
	NORMAL						= 0,
	NPC							= 1,
	MONSTER						= 2,
	PVP							= 3,						// 파트너 게임 모드

	// ETCs
	LAST,
	// names the callers use
	NONE						= -1,
	PVE							= NORMAL,
	COMMON_STAGE				= NORMAL,
	/// <summary>
	/// Multi_Normal restarts at LAST + 1 = 5, giving 5 to 15 through Lobby.
	/// </summary>
	Multi_Normal				= LAST + 1,
	Multi_Disable,
	Multi_BossRaid,
	RAID,
	RAID_DUNGEON,
	PVE_EVENT,
	ISLAND,
	TUTORIAL1,
	TUTORIAL2,
	Login,
	Lobby,
	ARENA						= PVP,
	SinglePlay					= NORMAL,
	/// <summary>
	/// Explicit Lobby + 1 = 16 is needed because after the alias SinglePlay (0) the next implicit
	/// value would be 1, the same as NPC. TerritoryBattle and DUNGEON follow as 17 and 18.
	/// </summary>
	TeamDeathMatch				= Lobby + 1,
	TerritoryBattle,
	DUNGEON
}

public enum CommonNetworkIntData : int
{
	LOOK_TO = 100000,
	ACTION = 100001,
	SET_VAR = 100002,
	USE_JUMPPAD = 100003
}
