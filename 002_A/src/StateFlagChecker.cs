/// <summary>
/// The values a character's network state is compared with.
/// </summary>
public static class StateFlagChecker
{
	/// <summary>
	/// The network state of a character that is using a skill.
	/// </summary>
	public const int NETWORK_SKILL_USE_MASK = (int)AbstractLogic.LogicState.SKILL;
}
