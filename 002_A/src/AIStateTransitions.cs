/*
 * Gives the AI state machine its transition conditions, each reading the owning logic through
 * GetParent().GetParent(). One checks attack spacing, using the fan test and distance tests from
 * other states. Others check whether a target or public variable is present and alive, or whether
 * a nearby enemy can be found. The attack-spacing and enemy checks are throttled by a time
 * interval, and their clock is reset when they start.
 */
using UnityEngine;

public class AIStateTransitionProperAttackPosition : AIStateTransition
{
	private float interval;
	/// <summary>
	/// Time of the last evaluated check, and 0 after OnStart.
	/// </summary>
	private float lastTime;

	private ComponentType compType;
	private float enemyCheckDistance;
	private float fanRad;
	private float cosFan;
	private float minDist;
	private float lastAttackDistance;

	public AIStateTransitionProperAttackPosition(float interval, ComponentType compType, float enemyCheckDistance, float fanRad, float minDist, float lastAttackDistance = 0)
	{
		this.interval = interval;
		this.lastTime = 0;

		this.compType = compType;
		this.enemyCheckDistance = enemyCheckDistance;
		this.fanRad = fanRad;
		this.minDist = minDist;
		this.cosFan = Mathf.Cos(((float) Mathf.PI) * fanRad);
		this.lastAttackDistance = lastAttackDistance;
	}

	/// <summary>
	/// Updates the minimum distance the owner must keep from the target before the spacing check
	/// runs, and logs the old and new values when logging is on.
	/// </summary>
	public void SetLastAttackerDistance(float lastAttackDistance) {
		if(Logger.ENABLE_LOG) {
			Logger.Instance.DE_LOG(StringManager.AI_STATE_TRANSITION_LAST_ATTACK_DISTANCE_SET + GetParent().GetParent().name + StringManager.SPACE + this.lastAttackDistance + StringManager.AI_STATE_TRANSITION_LAST_ATTACK_DISTANCE_SET_TO + lastAttackDistance);
		}
		this.lastAttackDistance = lastAttackDistance;
	}

	public override void OnStart()
	{
		base.OnStart();
		// Resetting the clock lets the first check run as soon as the current time exceeds
		// interval.
		lastTime = 0;
	}

	protected override bool CanTransition()
	{
		float currentTime = MainManager.Instance.GetTime();
		// Between intervals this returns false without evaluating anything.
		if((currentTime - lastTime) > interval) {
			lastTime = currentTime;
			// The owner must be farther than lastAttackDistance and nearer than minDist before the
			// fan test runs, with no angle data requested.
			if(!AIStateTransitionDistance.InBiggerDistanceThen(GetParent().GetParent(), lastAttackDistance)) {
				return false;
			}
			if(AIStateTransitionDistance.InSmallerDistanceThen(GetParent().GetParent(), minDist)) {
				int index;
				AIStateFindAttackPosition._SAngles[] angle = null;
				bool fan = AIStateFindAttackPosition.IsInFan(GetParent().GetParent(), compType, enemyCheckDistance, fanRad, minDist, false, out angle, out index);
				return fan;
			}
		}
		return false;
	}
}

public class AIStateTransitionCheckTarget : AIStateTransition
{
	private bool targetShouldBe;
	private bool checkBehaviors;
	private float distanceToAdditionalCheck;

	public AIStateTransitionCheckTarget(bool targetShouldBe, bool checkBehaviors = false, float distanceToAdditionalCheck = 0)
	{
		this.targetShouldBe = targetShouldBe;
		this.checkBehaviors = checkBehaviors;
		this.distanceToAdditionalCheck = distanceToAdditionalCheck;
	}

	/// <summary>
	/// Compares target presence with targetShouldBe.
	/// </summary>
	protected override bool CanTransition()
	{
		AbstractLogic target = (AbstractLogic) GetParent().GetParent().GetPublicVariable(StringManager.TARGET_VAR_NAME);
		// With checkBehaviors set, nothing can pass unless the owner itself is DEAD.
		if(checkBehaviors) {
			if(!GetParent().GetParent().IsInLogicState(AbstractLogic.LogicState.DEAD)) {
				return false;
			}
		}
		bool isTarget = target != null;
		if(isTarget) {
			// A target beyond distanceToAdditionalCheck counts as absent. Squared lengths are
			// compared, so a limit of 10 is checked against 100.
			if(distanceToAdditionalCheck > 0) {
				if((target.GetTransform().position - GetParent().GetParent().GetTransform().position).sqrMagnitude > (distanceToAdditionalCheck * distanceToAdditionalCheck)) {
					isTarget = false;
				}
			}
		}
		return isTarget == targetShouldBe;
	}
}

public class AIStateTransitionCheckVariable : AIStateTransition
{
	private string varName;
	private bool varShouldBe;
	private bool checkLogicState;

	public AIStateTransitionCheckVariable(string varName, bool varShouldBe, bool checkLogicState = true)
	{
		this.varName = varName;
		this.varShouldBe = varShouldBe;
		this.checkLogicState = checkLogicState;
	}

	/// <summary>
	/// A non-null variable counts as present. When checkLogicState is set, it must hold an
	/// AbstractLogic or the cast throws, and a DEAD logic counts as absent. The result is whether
	/// presence matches varShouldBe.
	/// </summary>
	protected override bool CanTransition()
	{
		object var = GetParent().GetParent().GetPublicVariable(varName);
		bool varExists = var != null;
		if(varExists) {
			if(checkLogicState) {
				AbstractLogic varAsLogic = (AbstractLogic) var;
				if(varAsLogic.IsInLogicState(AbstractLogic.LogicState.DEAD)) {
					varExists = false;
				}
			}
		}
		return varExists == varShouldBe;
	}
}

public class AIStateTransitionCheckEnemy : AIStateTransition
{
	private float interval;
	private float lastTime;
	private NetworkObject customRoot;
	private float enemyCheckDistance;
	private bool isEnemy;
	private bool includePlayer;

	public AIStateTransitionCheckEnemy(float interval, float enemyCheckDistance, NetworkObject customRoot, bool isEnemy, bool includePlayer = false)
	{
		this.interval = interval;
		this.lastTime = 0;
		this.customRoot = customRoot;
		this.enemyCheckDistance = enemyCheckDistance;
		this.isEnemy = isEnemy;
		this.includePlayer = includePlayer;
	}

	public override void OnStart()
	{
		base.OnStart();
		lastTime = 0;
	}

	protected override bool CanTransition()
	{
		float currentTime = MainManager.Instance.GetTime();
		// The search runs at most once per interval, and calls in between return false.
		if((currentTime - lastTime) > interval) {
			lastTime = currentTime;
			AbstractLogic target = GetParent().GetParent().GetPublicVariable(StringManager.TARGET_VAR_NAME) as AbstractLogic;
			if(target != null) {
				if(!target.IsInLogicState(AbstractLogic.LogicState.DEAD)) {
					// A living target while the owner is on alert passes straight away, whatever
					// isEnemy asks for.
					if(GetParent().GetParent().IsInAlert()) {
						return true;
					}
				}
			}
			// The current target, which may be null or dead here, and customRoot are passed to the
			// shared enemy search.
			NetworkObject enemy = AIStateFindEnemyForPlayer.GetTarget(GetParent().GetParent().GetComponent<NetworkObject>(), enemyCheckDistance, target, customRoot, StringManager.CHECK_DAMAGEABLE, true, true);
			bool hasEnemy = enemy != null;
			// Passes when finding an enemy matches isEnemy, so false asks for no enemy nearby.
			bool transition = hasEnemy == isEnemy;
			if(transition) {
				Logger.Instance.DE_LOG(StringManager.AI_STATE_TRANSITION_FOUND_TARGET, "red");
			}
			return transition;
		}
		return false;
	}
}
