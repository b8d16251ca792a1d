/// <summary>
/// Names under which the AI states, commands and transitions keep their values on a logic.
/// </summary>
public static class BBKeyInGame
{
	public const string VAR_BB_IDLE_POS = "IdlePos";
	public const string VAR_BB_CURRENT_SKILL = "CurrentSkill";
}

public static class CommonParam
{
	public const string COMPANION_FIGHT_STANCE = "CompanionFightStance";
}

public static class AISharedVariableName
{
	public const string TIME_TO_HOLE = "TimeToHole";
	public const string KNOCKDOWN_TIME = "KnockdownTime";
}
