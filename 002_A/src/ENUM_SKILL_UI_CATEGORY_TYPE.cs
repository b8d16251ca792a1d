/// <summary>
/// Skill kinds (GameDB.Skills.Type2) of a partner's active and passive skill.
/// </summary>
public static class ENUM_SKILL_UI_CATEGORY_TYPE
{
	public const int PARTNER_ACTIVE = 1;
	public const int PARTNER_PASSIVE = 2;
}
