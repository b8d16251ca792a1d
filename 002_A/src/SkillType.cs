/// <summary>
/// How a skill's time reads (GameDB.Skills.Type2): a cool time or an up time.
/// </summary>
public enum SkillType
{
	NONE = 0,
	COOLTIME = 1,
	UPTIME = 2,
}
