/// <summary>
/// Ids and codes that the network layer names and that nothing else held. Where no value was implied
/// the numbers are chosen clear of the others.
/// </summary>

// Realtime co-op packets. The client sends 0x10006..0x10010 itself (Network.StageCommands); the ids it receives
// are numbered from 0x10100.
public enum ZNET : int
{
	L_REQ_LOGIN = 0x10100,
	R_LOGIN_OK,
	R_CHARACTER_LIST_ACK,
	R_CHARACTER_OUT,
	R_START_MOVE,
	R_MOVE,
	S_MOVE,
	R_OUT_FROM_SERVER,
	R_STOP,
	R_RUN,
	R_ATTACK,
	R_BUFF_ME,
	R_START_PHASE,

	// List ends (a uuid that no player has) and the slot of an item that is not worn.
	R_CHARACTER_LIST_ACK_OK = -1,
	S_MOVE_OK = -1,
	M_OFF = 255,
}

public enum PACKETRESULT
{
	FAIL = -1,
}

public static class CacheProtocol
{
	public const int TRUE = 1;
}

public static class UPACKAGE
{
	public const byte NONE = 0;
}

public class RequestTimer
{
}

// Where the player is; the partner statuses of SERVERCONSTANTS take 0 to 4.
public enum PlayerLocation : byte
{
	FUSION = 5,
}

// Skill target kinds, compared with the skill table's TargetEffect; numbered in the order Network
// names them, as no table is here to show the values.
public static class SkillTargetType
{
	public const int SELF = 1;
	public const int ENEMY_SINGLE = 2;
	public const int PARTY_SINGLE = 3;
	public const int ENEMY_AUTO_SINGLE = 4;
	public const int ENEMY_MULTI = 5;
	public const int ENEMY_RANDOM_MULTI = 6;
	public const int PARTY_MULTI = 7;
	public const int ENEMY_AUTO_MULTI = 8;
	public const int ENEMY_NA_MULTI = 9;
	public const int ENEMY_AREA = 10;
	public const int ENEMY_AUTO_AREA = 11;
}

// Screens that GoToHome opens and the shop menus of the currency popup.
public enum MAIN_UI_GROUP
{
	SHOP_UI,
}

public enum MenuState
{
	MenuShop,
	MenuShopBling,
	MenuGoldShop,
	MenuPEBShop,
}

// What a potion slot holds when no potion is set.
public enum BattleAgentPotion : byte
{
	Empty = 0,
}
