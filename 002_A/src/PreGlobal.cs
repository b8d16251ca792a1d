/// <summary>
/// Named values of the skill step of AbstractLogic (ReceiveAttack): the defaults it passes to the
/// action, mover and repeat checks.
/// </summary>
public static class PreGlobal
{
	/// <summary>
	/// An AR of 0 in the table means the skill takes the character's attack rate.
	/// </summary>
	public const float SKILL_ATTACKRATE_DEFAULT = 0f;
	public const float SKILL_ATTACKRATE_STATICNUMBER = 0f;
	public const int SKILL_ATTRIBUTE_MONSTER_BUG_FIXED = 0;
	public const float SKILL_ATTACK_DISTANCERATE_DEFAULT = 1f;
	public const float SKILL_ATTACK_DISTANCERATE_MAX = 1f;
	public const float SKILL_ATTACK_DISTANCERATE_VALUE = 1f;
	public const float SKILL_ANIMATION_DELAY_DEFAULT = 0f;
	public const float SKILL_DURATION_DEFAULT = 0f;
	public const int SKILL_EFFECT_ADD_DEFAULT = 0;

	// ActionObject.SetAction: not looping, notifying idle, no turn, forced, no cast time, no skill.
	public const bool ACTIONOBJECT_SETACTION_AVAILABLE_DEFAULT = false;
	public const bool ACTIONOBJECT_SETACTION_INVALID_DEFAULT = true;
	public const float ACTIONOBJECT_SETACTION_ROTATETIME_DEFAULT = 0f;
	public const bool ACTIONOBJECT_SETACTION_STUN_DEFAULT = true;
	public const float ACTIONOBJECT_SETACTION_CASTTIME_DEFAULT = 0f;
	public const int ACTIONOBJECT_SETACTION_SKILLNO_DEFAULT = 0;

	/// <summary>
	/// Targets are counted from index 0, one hit each.
	/// </summary>
	public const int ACTIONINDEX_NONE = 0;
	public const int ACTIONOBJECT_HITCOUNT_DEFAULT = 1;

	public const int LOGIC_SKILL_ATTACK_REPEAT_COUNT_MIN = 1;
	public const float LOGIC_SKILL_DISTANCE_INVALID_DEFAULT = 0f;
	public const float LOGIC_SKILL_ATTACKDATAFROM_TIME_DEFAULT = 0f;
	public const float LOGIC_SKILL_ATTACK_REPEAT_DELAY_DEFAULT = 0f;
	public const float LOGIC_RECEIVEATTACK_INVOKE_DELAY_DEFAULT = 0f;
	public const float LOGIC_TIME_THRESHOLD_DEFAULT = 0f;
	public const string FUNCTION_NAME_LOGIC_CHECKATTACKREPEATCOUNT = "CheckAttackRepeatCount";

	public const float MAXLIMIT_PERCENTAGE = 1f;
	public const bool MOVABLEOBJECT_TELEPORTABLE_DEFAULT = true;
	public const bool MOVABLEOBJECT_TELEPORT_TARGET_DEFAULT = false;
	public const float MMO_MOVE_MOTION_THRESHOLD = 1f;
	public const bool MOVABLEOBJECT_BACKOFF_ATTACK_DEFAULT = false;
	public const bool MOVABLEOBJECT_BLINK_DEFAULT = false;

	public const bool USE_ROTATE_TRUE = true;
	public const bool USE_ROTATE_SPEED_TRUE = true;
	public const int FLAG_SKILL_DATA_CASTTYPE_CLICK_HOLD = 3;
	public const float AIStae_MOVINGATTACK_INTERVAL_MAX = 1f;
	public const bool CALL_COMMANDMETHOD_TRUE = true;
	public const bool CALL_COMMANDMETHOD_FALSE = false;
	public const bool IS_PLAY_SET_FALSE = false;

	public static class AnimationName
	{
		public const string SKILL_SGD = "skill_sgd";
	}
}
