/// <summary>
/// Text ids of the skill upgrade messages.
/// </summary>
public enum E_TEXT
{
	skill_upgrade_skill_point = 91101,
	skill_upgrade_gold = 91102,
	skill_upgrage_sky = 91103,
	network_level_result = 91104,
}
