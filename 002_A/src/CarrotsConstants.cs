/// <summary>
/// Named values of the bomber roach's AI: the AI variables it sets and checks, its chase state's
/// name, the bind-vine skill and the hero monsters' AI number.
/// </summary>
public static class CarrotsConstants
{
	public const string NEED_REFRESH_DIRECTION_INTERIOR = "needRefreshDirection";
	public const string NEED_CHANGE_TARGET_INTERIOR = "needChangeTarget";
	public const string CHASE_NAME = "ChaseAround";
	public const int BIND_VINE_SKILL_ID = 0;
	public const int HERO_AI_NUMBER = 0;
}
