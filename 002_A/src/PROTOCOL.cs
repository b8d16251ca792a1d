/// <summary>
/// C# accepts duplicate enum values without error, and codes are not grouped by number, so search
/// the whole enum before adding one. The highest used are 1148 in the 1100s and 3043 in the 3000s.
/// </summary>
public enum PROTOCOL : int
{
	//common
	VERSION			= 9999,
	HEARTBEAT		= 9998,							// msg : retString
    ADMIN_MAKEITEM  = 9997,             //잠시사용
    CLIENT_LOG      = 9996,             // client log recv protocol

	//login
	LOGIN			= 1111,

	//account creation
	CHAR_CREATE_CLASS = 1113,
	CHAR_CREATE_FIRST = 1114,

	/// <summary>
	/// This run stops at 1118 because 1119 to 1125 belong to the shop and achievement codes below.
	/// </summary>
	CHAR_LIST		= 1115,
	CHAR_LOGIN 		= 1116, 
	CHAR_DELETE		= 1117,
	TICKET_CHARGE_ALL = 1118,
	COUPON_REGISTER = 1126,
	EVENT_ATTENDANCE= 1127,								//출석

    ACCOUNT_INFO_CHANGE             =   1128,           // 계정 정보 요청(교육도중 변경 가능)
    DUNGEON_UNLIMITED_READY         =   1129,           // 무한던전 레벨 선택 요청(던전시작전)
    DUNGEON_UNLIMITED_START         =   1130,           // 무한던전 게임 시작 요청(던전시작시)
    DUNGEON_UNLIMITED_CHECK         =   1131,           // 무한던전 게임 체크 요청(몹처치, 또는 던전내 체크포인트)
    DUNGEON_UNLIMITED_FINISH        =   1132,           // 무한던전 게임 종료 요청(던전을 도더(또는 사망시))
    DUNGEON_UNLIMITED_RANKING       =   1133,           // 무한던전 랭킹(최대기록 갱신시)
    DUNGEON_UNLIMITED_REWARD        =   1134,           // 무한던전 보상 요청(보상)

    NOTICE_LIST = 1135,                     // 공지사항 리스트 요청
    LANGUAGE_CHANGE = 1136,             // 설정 / 언어 변경 요청
    PUSH_CHANGE = 1137,             // 설정 / 푸쉬 변경 요청

    EVENT_ACTIVE_LIST       =   1138,       // 이벤트 페이지 활성화 요청(활성화 이벤트 리스트 요청)

    ARENA_BATTLE_FIND_OPPONENT = 1139,    // 경쟁시스템 - 매칭상대 찾기 요청
    ARENA_BATTLE_FINISH      = 1140,      // 경쟁시스템 - 경기 완료
    ARENA_BATTLE_RANKING     = 1141,      // 경쟁시스템 - 랭킹 정보 요청
    ARENA_BATTLE_READY      =   1142,   // 경쟁시스템 - 난이도 선택
    ARENA_BATTLE_REWARD     =   1143,   // 경쟁시스템 - 보상 정보 요청
    ARENA_BATTLE_START      =   1144,   // 경쟁시스템 - 경기 시작

    RETENTION_FINISH        =   1145,   // 잔존율 조사 (Anayltics)
    
    /// <summary>
    /// Partner codes also sit at 3006, 3007, 3023, 3024, 3034 and 3036.
    /// </summary>
    PARTNER_SKILL_UPGRADE   =   1146,   // 파트너 스킬 강화
    PARTNER_GRADE_UPGRADE   =   1147,   // 파트너 등급 업그레이드
    PARTNER_TRANSFER_EXP    =   1148,   // 파트너 경험치 전이
    
	// lobby
	LOBBY_PLAYER_INFO = 3038,
	LOBBY_PLAYER_PARTNER = 3039,
	LOBBY_CHEAT_INFO = 3040,
    TUTORIAL_REQUEST = 3041,

	// shop
    SHOP_GACHA_REQUEST = 1119,
    RENRELIA_PAYMENT_GEM = 1123,
    SHOP_OPEN = 1124,
    SHOP_BUY_ITEM = 1125,

    //Achievement 업적
    ACHIEVEMENT_REWARD = 1120,
    ACHIEVEMENT_LIST = 1121,
    ACHIEVEMENT_PROGRESS = 1122,

	// mail
	MAIL_GET_LIST = 2001,
	MAIL_GET_ATTACHITEM = 2002,

	// inventory
	INVEN_EQUIP	= 3001,
	INVEN_ITEM_SELL = 3002,
	INVEN_REFRESH = 3003,
	INVEN_WEAPON_ATTACH_PARTS = 3004,

	// skill
	SKILL_UPGRADE = 3005,
    SKILL_SLOT_CHANGE = 3042,

	// partner 파트너
	PARTNER_REFRESH_LIST = 3006,
	PARTNER_TEAM = 3007,
	
	// select stage 스테이지 선택
	LOBBY_AREA_STAGE_LIST = 3008,

	// chat 채팅
    CHAT_CHANGE_CHANNEL     =   3009,
    CHAT_MESSAGE            =   3010,
    CHAT_WHISPER_RESULT     =   3011,

	// plasmafusion 플라즈마 퓨전
    PLASMAFUSION_INFO       =   3012,
    PLASMAFUSION_UPGRADE    =   3013,
	PLASMAFUSION_ITEM_MAKE	=	3014,
	PLASMAFUSION_PARTS_SMELT	=	3015,
	PLASMAFUSION_PARTS_SMELT_FINAL	= 3027,
	PLASMAFUSION_ITEM_ANALYZE	=	3028,
    PLASMAFUSION_ITEM_PROMOTE = 3032,

	// friend - New
	FRIEND_LIST					= 3016,
	FRIEND_REQUESTED_LIST		= 3017,
	FRIEND_RECOMMEND_LIST		= 3018,
	FRIEND_REQUEST_ADD			= 3019,
	FRIEND_REQUEST_ACCEPT		= 3020,
	FRIEND_REQUEST_DELETE		= 3021,
	FRIEND_SEND_PRESENT			= 3022,
    PARTNER_SKILL_TRANS         = 3023,
    PARTNER_EXPLORE             = 3024,
	FRINED_FIND_CHARACTER 		= 3025,
    ITEM_ENCHANT_REQUEST         = 3026,
	FRIEND_VISIT_ROOM			= 3029,
	FRIEND_VISIT_PARTNER		= 3030,
	FRIEND_VISIT_OPEN_GACHABOX	= 3031,
	FRIEND_CHARGE_PROMOTE_TIME	= 3037,

    /// <summary>
    /// 3034 to 3037 are split across partner, potion and friend codes.
    /// </summary>
    PARTNER_ADD_SLOT            = 3034,
    PARTNER_CHARGE_AP           = 3036,

    POTION_ADD_SLOT             = 3035,

	// stage start  스테이지 시작/종료
    STAGE_START = 1112,
	/// <summary>
	/// STAGE_FINISH is 40012, far from STAGE_START at 1112, so number ranges cannot be used to pair
	/// requests.
	/// </summary>
	STAGE_FINISH = 40012,
    STAGE_REVIVAL = 3033,

	// client to server 스트림
	PLAYER_IN		= 1001,							// msg: NetPlayerInfo
	PLAYER_MOVE		= 1002,							// msg: NetMovementData
	ATTACK			= 1003,							// msg: NetAttackData
	STOP			= 1004,							// msg: NetPlayerInfo(cch)
	PLAYER_OUT		= 1005,							// msg: NetPlayerInfo(n)
	PLAYER_REQUEST_HOSTCHANGE = 1006,				// msg: NetPlayerInfo
    
    CHECK_MISSION = 3043, 
	COMMON 			= 10001,

	// server to client 
	COMPONENT_IN	= 1101,							// msg: NetComponentInfo
	COMPONENT_OUT	= 1102,							// msg: NetComponentInfo
	COMPONENT_MOVE	= 1103,							// msg: NetMovementData
	COMPONENT_STOP	= 1104,							// msg: NetComponentInfo(cc)
	COMPONENT_DAMAGE	= 1105,						// msg: NetComponentInfo
	COMPONENT_KNOCKOUT = 1106,						// msg: NetComponentInfo
	COMPONENT_ATTACK	= 1107,						// msg: NetAttackData
	COMPONENT_STATE	= 1108,							// msg: NetPlayerState
	REWARD_HUNT 	= 1109,
	PLAYER_LEVELUP 	= 1110,
}
