/// <summary>
/// Named values of the distance transitions: the AI variable that holds when the attackable
/// target was lost, and how long a unit may stand within a small spot before it counts as held
/// up by an enemy.
/// </summary>
public static class MacroDefine
{
	public const string ROLE_LOGIC_ATTACKABLE_LOST_TIMER = "RoleLogicAttackableLostTimer";

	// Squared distance and seconds.
	public const int MAX_VECTOR_DIS_CHECK_ATTACK_TARGET = 1;
	public const int CHECK_ATTACK_TIMER_MAX = 3;
}
