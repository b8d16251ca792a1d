/// <summary>
/// Enums for currency kinds, languages and skill transfer results, where many later names are
/// aliases that share an earlier member's value.
/// </summary>
public enum Currency
{
	NONE = 0,

	GOLD = 1,
	CASH = 3,
	FP = 2,
	PEB = 4,
	// names the callers use
	None = NONE,
	Gold = GOLD,
	gold = GOLD,
	Cash = CASH,
	GEM = CASH,
	Jewel = CASH,
	RUBY = CASH,
	PEBBLE = PEB,
	FREE = 5,
	TICKET,
	GAS,
	CostumeCard,
	TIME,
	FRAGMENT,
	COIN,
	CURRENCY_GEM0,
	CURRENCY_GEM1,
	CURRENCY_GEM2,
	CURRENCY_GEM3,
}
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

	LAST,
	// names the callers use
	AUTO = NONE,
	KOREAN = KO,
	ENGLISH = EN,
	LANGUAGE_ENGLISH = EN,
	GERMAN = DE,
	JAPANESE = JA,
	CHINA = SC,
	SPANISH = ES,
	BRAZIL = PT,
	FRENCH = FR,
	ITALIAN = IT,
	THAI = LAST + 1,
	VIETNAM,
}
public enum SkillTransResult : int
{
	NO_CHANGE	    = 0,
	CAN_LEVEL_UP,
	LEARN_NEW,
	DELETE_OLD_LEARN_NEW,
	// names the callers use
	Success = CAN_LEVEL_UP,
	NewSkill = LEARN_NEW,
	/// <summary>
	/// Explicit 4 is needed because after the alias NewSkill (2) the next implicit value would be
	/// 3, the same as DELETE_OLD_LEARN_NEW.
	/// </summary>
	END = 4,
	MaxLevel,
	NoneGuruSkill,
	NoSkillClass,
	DiffType,
}
