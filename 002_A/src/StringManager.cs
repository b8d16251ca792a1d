/// <summary>
/// Names and log texts of the AI states: the public variable that holds the attack target, and the
/// target effect of a search for something to damage (an enemy).
/// </summary>
public static class StringManager
{
	public const string TARGET_VAR_NAME = "target";
	public const string SPACE = " ";
	public const int CHECK_DAMAGEABLE = CommonDefine.TargetEffectTypeCode.ENEMY;
	public const string AI_STATE_TRANSITION_LAST_ATTACK_DISTANCE_SET = "last attack distance set: ";
	public const string AI_STATE_TRANSITION_LAST_ATTACK_DISTANCE_SET_TO = " to ";
	public const string AI_STATE_TRANSITION_FOUND_TARGET = "found target";
	public const string AI_FAN_CENTER_NOT_FOUND_OR_NO_ACTION_FOUND = "fan center not found or no action found";
}
