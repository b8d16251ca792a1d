/// <summary>
/// What a partner is doing (Player.status): free, in a battle slot (its AP recharging), passing
/// on its skills, training, or sent out looting or on an outside force.
/// </summary>
public enum PARTNER_STATUS
{
	NORMAL = 0,
	USE_PARTNERS_BATTLE = 1,
	SKILL_TRANSMISSION = 2,
	TRAINING = 3,
	LOOTING = 4,
	OUTFORCE = 5,
}
