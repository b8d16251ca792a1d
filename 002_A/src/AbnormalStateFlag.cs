/// <summary>
/// The abnormal states a character can be immune to: each is its bit of Parameter.immuneFlag.
/// </summary>
public enum AbnormalStateFlag
{
	KnockBack = Parameter.IMMUNE_PUSH_PULL,
	Stun = Parameter.IMMUNE_STUN,
	Slow = Parameter.IMMUNE_SLOW,
	Taming = Parameter.IMMUNE_TAMING,
	KnockDown = Parameter.IMMUNE_KNOCK_DOWN,
	Fear = Parameter.IMMUNE_FEAR,
}
