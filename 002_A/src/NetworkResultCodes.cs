/// <summary>
/// Reply codes and list ends that the command decoders read under their own names. Every name for
/// success is NetworkResult.SUCCESS, every "no error" name is 0; the other codes are numbered clear of
/// NetworkResult.
/// </summary>
public static class ResultCode
{
	public const int NONE = 0;
	public const int SUCCESS = NetworkResult.SUCCESS;
}

public static class NResult
{
	public const int NONE = 0;
	public const int SUCCESS = NetworkResult.SUCCESS;
}

public static class ERROR_CODE
{
	public const int SUCCESS = NetworkResult.SUCCESS;
}

public static class eERROR
{
	public const int OK = NetworkResult.SUCCESS;
}

public static class ErrCode
{
	public const int NONE_ERROR = 0;
}

public enum eNET_ERROR
{
	ERROR_NONE = 0,
	ERROR_NOT_ENOUGH_MONEY = 80001,
	ERROR_NOT_ENOUGH_PEB = 80002,
	ERROR_MAX_LEVEL = 80003,
}

public static class E_SERVER_RESULT
{
	public const int SUCC = NetworkResult.SUCCESS;
	public const int SKILL_UPGRADE_FAIL_ENOUGH_MONEY = 80011;
	public const int SKILL_UPGRADE_FAIL_ENOUGH_SKILL_POINT = 80012;
	public const int SKILL_UPGRADE_FAIL_ENOUGH_CANDY = 80013;
}

public enum FLASH_ERR
{
	ERR_NONE = 0,
	ERR_FAIL = 80021,
	ERR_FAIL_NOT_ENOUGHT_INVEN_SPACE = 80022,
}

// Codes, list ends and "unchanged" flags of the dungeon, event and friend replies.
public static class NetworkAppShell
{
	public const int RESULT_OK = NetworkResult.SUCCESS;
	public const int RESULT_NOT_ENOUGH_STAMINA = 80031;
	public const int PROTOBUF_END_FLAG = 0;
	public const int STAGETICKET_NONE = 0;
	public const int PREV_CASH_NONE = 0;
	public const int PREV_PEB_NONE = 0;
	public const int gToneType_DiamondGold = 0;
}

// Begin and end marks of the shop and skill slot lists.
public enum E_INDEX
{
	INDEX_BEGIN = 254,
	INDEX_END = 255,
}
