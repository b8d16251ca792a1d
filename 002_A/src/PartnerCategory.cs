/// <summary>
/// A partner skill's kind (GameDB.Skills.Type2), as the skill transfer screen reads it.
/// </summary>
public enum PartnerCategory
{
	Active = ENUM_SKILL_UI_CATEGORY_TYPE.PARTNER_ACTIVE,
	Passive = ENUM_SKILL_UI_CATEGORY_TYPE.PARTNER_PASSIVE,
}
