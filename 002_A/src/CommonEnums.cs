/// <summary>
/// LAST is 9, one past AIR_ROOM; PLAYER_PARTY at -1 lies outside 0 to LAST.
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

	LAST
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
	HIT_FEAR			= 10
}

public enum NavMeshType : int
{
	NONE				= 0,
	NORMAL				= 1,
	ONLY_CALC			= 2,
	ONLY_CALC_PLAYER	= 3
}

/// <summary>
/// Source order differs from value order: BACK, AVATAR and VEHICLE are 1 to 3. LAST is 2005, one
/// past PLASMA_PISTON, so it is not a count.
/// </summary>
public enum ItemPart : int
{
	NONE		= -1,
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

	// parts a screen or a doctor's item list asks for by kind
	ARMOR,
	SHIRTS,
	PANTS,
	GRIP,
	GUARD,
	BODY,
	Mask,
	Tool,
	LEFT_EQUIP,
	HUD,
}

public enum InGameItemType : int
{
	NONE = 0,
	KEY,
	BOMB,

	MISSION_ITEM,								// 미션 아이템
	/// <summary>
	/// Pinned to 4, which equals the implicit value; adding an entry above would give two names the
	/// value 4.
	/// </summary>
	REVIVAL = 4,								// 부활
	CLEAN_DEBUFF,								// 디버프 회복
}

public enum CompleteType : int
{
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
	/// <summary>
	/// Equal to the implicit value after WATER_LIMIT; inserting above it would duplicate 11.
	/// </summary>
	DUNGEON_WAVE                 = 11,

	PLAYER_KILL					= 100,
	USE_KEY,
	USE_BOMB,
	DESTROY_MOBS_FOR_BARRICADE,
	ALL_MISSION_CLEAR,
    
}

/// <summary>
/// All values are implicit: an entry inserted mid-list shifts every later value and the index
/// comments. LAST is 58.
/// </summary>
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
	LAST
}

public enum AnimationType : int
{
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
	LAST
}

public enum CommonNetworkIntData : int
{
	LOOK_TO = 100000,
	ACTION = 100001,
	SET_VAR = 100002,
	USE_JUMPPAD = 100003
}
