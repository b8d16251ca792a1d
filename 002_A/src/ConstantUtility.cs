/// <summary>
/// Named values of the partner's skill AI (PartnerLogic): state names, the chase distance as a share
/// of the skill's range, and the waits of its timers in seconds.
/// </summary>
public static class ConstantUtility
{
	public const string AIStateNameChase = "Chase";
	public const string AIStateNameAttack = "Attack";
	public const float AIStateChaseSkillDistanceRatioDefault = 0.8f;
	public const float CycleTypicalSkillActionLogicIntervalDuration = 1f;
	public const float AIStateWaitOnAttackReadyTimeMax = 1f;
	public const float AIStateWaitOnAttackUnableTimeMax = 3f;
}
