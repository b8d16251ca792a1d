public enum Currency
{
	NONE = 0,

	GOLD = 1,
	CASH = 3,
	FP = 2,
	PEB = 4,
	GAS = 5,
	TIME = 6,
}
/// <summary>
/// KO is 0 and LAST is 11, the language count.
/// </summary>
public enum Language : int
{
	NONE = -1,

	KO,
	EN,
	DE,
	JA,
	SC,
	TC,
	ES,
	PT,
	FR,
	IT,
	RU,

	LAST
}
public enum SkillTransResult : int
{
	NO_CHANGE	    = 0,
	CAN_LEVEL_UP,
	LEARN_NEW,
	DELETE_OLD_LEARN_NEW,
	
}
