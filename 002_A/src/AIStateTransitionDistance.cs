/*
 * Decides an AI state transition from distance. At most once per checkTime, CanTransition measures
 * whether the owner is within transitionDistance of a target picked by distType, and returns true
 * when that result differs from farther. Each constructor fixes one distType along with the fields
 * it reads: a component type, the owner's target, a named variable, a fallback logic or the attack
 * range. The static helpers serve the attack range check and outside callers. HasEnemy and
 * RefreshTimer share a remembered position and time.
 */
using UnityEngine;

public class AIStateTransitionDistance : AIStateTransition {
    public enum DistanceType
    {
        COMPONENT,
        ATTACK_TARGET,
        ATTACK_RANGE,
        VAR_TARGET,
        OWNER_ATTACK_TARGET,                            //待机状态转战斗状态时，战斗状态的部分计算因主战role为0而未执行，此时应使用主role计算
        CHECK_ENEMY_BY_MONSTER,
        CHECK_ACTIVE_BY_MONSTER,
        // names the monster builders use: something of the component type within the distance,
        // and the attack target farther than it
        WITHIN = COMPONENT,
        Longer = ATTACK_TARGET,
    };

	/// <summary>
	/// Searches for any networked object of the given type near the owner; isMyOwner is passed
	/// through to that search.
	/// </summary>
	public AIStateTransitionDistance(ComponentType type, float dist, bool farther, float checkTime, bool isMyOwner)
	{
		this.componentType = type;
		this.transitionDistance = dist;
		this.farther = farther;
		this.checkTime = checkTime;
		this.lastCheckTime = 0f;
		this.distType = AIStateTransitionDistance.DistanceType.COMPONENT;
		this.isMyOwner = isMyOwner;
	}

	/// <summary>
	/// Measures to the owner's live target. With checkPath set, a target that is in range but
	/// unreachable on the navmesh counts as out of range.
	/// </summary>
	public AIStateTransitionDistance(float dist, bool farther, float checkTime, bool checkPath = false)
	{
		this.componentType = ComponentType.ROLE;
		this.destitanceSqrVector = Vector3.zero;
		this.transitionDistance = dist;
		this.farther = farther;
		this.checkTime = checkTime;
		this.lastCheckTime = 0f;
		this.distType = AIStateTransitionDistance.DistanceType.ATTACK_TARGET;
		this.checkPath = checkPath;
	}

	/// <summary>
	/// Attack range form: the distance is unused, and checkInterval, which defaults to 0, decides
	/// whether the check can pass at all.
	/// </summary>
	public AIStateTransitionDistance(bool farther, float checkTime, float checkInterval = 0f)
	{
		this.componentType = ComponentType.ROLE;
		this.destitanceSqrVector = Vector3.zero;
		this.transitionDistance = 0f;
		this.farther = farther;
		this.checkTime = checkTime;
		this.lastCheckTime = 0f;
		this.distType = AIStateTransitionDistance.DistanceType.ATTACK_RANGE;
		this.checkInterval = checkInterval;
	}

	/// <summary>
	/// Measures to the logic stored under varName in the owner's variables.
	/// </summary>
	public AIStateTransitionDistance(string varName, float dist, bool farther, float checkTime)
	{
		this.componentType = ComponentType.ROLE;
		this.destitanceSqrVector = Vector3.zero;
		this.transitionDistance = dist;
		this.farther = farther;
		this.checkTime = checkTime;
		this.lastCheckTime = 0f;
		this.distType = AIStateTransitionDistance.DistanceType.VAR_TARGET;
		this.varName = varName;
	}

	/// <summary>
	/// reqLogic supplies a target when the owner has none.
	/// </summary>
	public AIStateTransitionDistance(float dist, bool farther, float checkTime, AbstractLogic reqLogic)
	{
		this.componentType = ComponentType.ROLE;
		this.destitanceSqrVector = Vector3.zero;
		this.transitionDistance = dist;
		this.farther = farther;
		this.checkTime = checkTime;
		this.lastCheckTime = 0f;
		this.distType = AIStateTransitionDistance.DistanceType.OWNER_ATTACK_TARGET;
		this.reqLogic = reqLogic;
	}

	/// <summary>
	/// Lets the caller pick any distType, including the two monster checks. componentType stays
	/// ROLE, so a COMPONENT check built here searches for roles.
	/// </summary>
	public AIStateTransitionDistance(AIStateTransitionDistance.DistanceType distType, float dist, bool farther, float checkTime, bool isMyOwner)
	{
		this.componentType = ComponentType.ROLE;
		this.destitanceSqrVector = Vector3.zero;
		this.transitionDistance = dist;
		this.farther = farther;
		this.checkTime = checkTime;
		this.lastCheckTime = 0f;
		this.distType = distType;
		this.isMyOwner = isMyOwner;
	}

	/// <summary>
	/// The partner's skill builders ask for a cyclic check instead of a check time: a cyclic one
	/// polls once per typical skill logic interval, the other every frame.
	/// </summary>
	public AIStateTransitionDistance(string varName, float dist, bool farther, bool cycle)
		: this(varName, dist, farther, cycle ? ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration : 0f)
	{
	}

	/// <summary>
	/// Cyclic form of the reqLogic constructor, with the same interval rule as the one above.
	/// </summary>
	public AIStateTransitionDistance(float dist, bool farther, bool cycle, AbstractLogic reqLogic)
		: this(dist, farther, cycle ? ConstantUtility.CycleTypicalSkillActionLogicIntervalDuration : 0f, reqLogic)
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		// Zeroing the throttle lets the first CanTransition after a start measure at once, as long
		// as game time already exceeds checkTime.
		this.lastCheckTime = 0f;
	}

	/// <summary>
	/// Changes only checkInterval, which the ATTACK_RANGE branch reads; the checkTime throttle is
	/// untouched. It logs the parent state's owner name, so parentState must be set.
	/// </summary>
	public void ChangeCheckInterval(float checkInterval)
	{
		Logger.Instance.DE_LOG(string.Concat(new object[]
		{
			"AIStateTransitionDistance: Parent - ",
			base.parentState.GetOwner().name,
			" Last Check Interval - ",
			this.checkInterval,
			" New Check Interval - ",
			checkInterval
		}));
		this.checkInterval = checkInterval;
	}

	/// <summary>
	/// True only when checkInterval is positive, the lost timer variable exists, and less than
	/// checkInterval has passed since the time it stores. For example, stored 10, now 12 and
	/// interval 3 give 2 &lt; 3, so true. The variable must hold a boxed float or the cast throws.
	/// </summary>
	public static bool IsAttackableBetweenTargets(AbstractLogic reqLogic, float checkInterval)
	{
		if (checkInterval > 0f)
		{
			object variable = reqLogic.GetVariable(MacroDefine.ROLE_LOGIC_ATTACKABLE_LOST_TIMER);
			if (variable != null)
			{
				float owner_AttackableBackupTime = (float)variable;
				float num = MainManager.Instance.GetTime() - owner_AttackableBackupTime;
				if (checkInterval > num)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True when there is no live target or the target lies strictly beyond the owner attack range;
	/// range 2 and distance 3 give 9 &gt; 4, so true.
	/// </summary>
	public static bool IsAttackableOwnerTargetEnableAttack(AbstractLogic reqLogic)
	{
		if (reqLogic.GetOwnerTarget() != null && !reqLogic.GetOwnerTarget().IsDead())
		{
			float num = reqLogic.GetOwnerAttackRange();
			Vector3 position = reqLogic.GetTransform().position;
			Vector3 position2 = reqLogic.GetOwnerTarget().GetTransform().position;
			return (position - position2).sqrMagnitude > num * num;
		}
		return true;
	}

	/// <summary>
	/// Compares sqrMagnitude directly against MAX_VECTOR_DIS_CHECK_ATTACK_TARGET, so that constant
	/// acts as a squared distance. Moving past it re-anchors position and time and answers false.
	/// Staying put answers true once more than CHECK_ATTACK_TIMER_MAX has passed since the anchor.
	/// </summary>
	private bool HasEnemy(Vector3 curPos)
	{
		if ((this.destitanceSqrVector - curPos).sqrMagnitude > (float)MacroDefine.MAX_VECTOR_DIS_CHECK_ATTACK_TARGET)
		{
			this.RefreshTimer();
		}
		else if (MainManager.Instance.GetTime() - this.checkTimer > (float)MacroDefine.CHECK_ATTACK_TIMER_MAX)
		{
			return true;
		}
		return false;
	}

	private void RefreshTimer()
	{
		// Anchors on the owner's own position, not on the curPos given to HasEnemy.
		this.destitanceSqrVector = base.parentState.GetOwner().GetTransform().position;
		this.checkTimer = MainManager.Instance.GetTime();
	}

	protected override bool CanTransition()
	{
		float curUTCTimer = MainManager.Instance.GetTime();
		if (curUTCTimer - this.lastCheckTime > this.checkTime)
		{
			this.lastCheckTime = curUTCTimer;
			// flag starts equal to farther, so any branch that leaves it alone, such as one with a
			// missing or dead target, makes the final comparison false.
			bool flag = this.farther;
			if (this.distType == AIStateTransitionDistance.DistanceType.ATTACK_TARGET)
			{
				if (base.parentState.GetOwner().GetOwnerTarget() != null)
				{
					if (!base.parentState.GetOwner().GetOwnerTarget().IsDead())
					{
						Vector3 position = base.parentState.GetOwner().GetTransform().position;
						Vector3 position2 = base.parentState.GetOwner().GetOwnerTarget().GetTransform().position;
						// Squared lengths avoid a square root; distance 5 and a target 3 away give
						// 9 <= 25, so flag is true.
						flag = ((position - position2).sqrMagnitude <= this.transitionDistance * this.transitionDistance);
						if (this.checkPath && flag)
						{
							MovableObject component = base.parentState.GetOwner().GetComponent<MovableObject>();
							if (component)
							{
								NavMeshPath navMeshPath = new NavMeshPath();
								// A fresh path is built on each check, and failing to find one
								// overrides the in-range result. Owners without MovableObject skip
								// this test.
								if (!component.CalculatePath(position2, ref navMeshPath, false))
								{
									flag = false;
								}
							}
						}
					}
				}
			}
			else if (this.distType == AIStateTransitionDistance.DistanceType.COMPONENT)
			{
				NetworkObject networkObject = Network.Instance.IsIn(base.parentState.GetOwner().GetTransform().position, this.transitionDistance, this.componentType, this.isMyOwner, false);
				flag = (networkObject != null);
			}
			else if (this.distType == AIStateTransitionDistance.DistanceType.CHECK_ENEMY_BY_MONSTER)
			{
				// Monster owners look for monsters; all others look for roles.
				ComponentType type;
				if (base.parentState.GetOwner().IsMonster())
				{
					type = ComponentType.MONSTER;
				}
				else
				{
					type = ComponentType.ROLE;
				}
				NetworkObject networkObject2 = Network.Instance.IsIn(base.parentState.GetOwner().GetTransform().position, this.transitionDistance, type, this.isMyOwner, false);
				flag = (networkObject2 != null);
			}
			else if (this.distType == AIStateTransitionDistance.DistanceType.CHECK_ACTIVE_BY_MONSTER)
			{
				if (base.parentState.GetOwner().IsMonster())
				{
					// A monster never counts as within, so this check returns farther itself.
					flag = false;
				}
				else
				{
					ComponentType type2 = ComponentType.ROLE;
					NetworkObject networkObject3 = Network.Instance.IsIn(base.parentState.GetOwner().GetTransform().position, this.transitionDistance, type2, this.isMyOwner, false);
					flag = (networkObject3 != null);
				}
			}
			else if (this.distType == AIStateTransitionDistance.DistanceType.ATTACK_RANGE)
			{
				if (!AIStateTransitionDistance.IsAttackableBetweenTargets(base.parentState.GetOwner(), this.checkInterval))
				{
					// Returns false whatever farther is while the lost timer check fails, and that
					// includes any checkInterval of 0 or below.
					return false;
				}
				// Here flag true means out of attack range or no live target, not within distance.
				flag = AIStateTransitionDistance.IsAttackableOwnerTargetEnableAttack(base.parentState.GetOwner());
			}
			else if (this.distType == AIStateTransitionDistance.DistanceType.VAR_TARGET)
			{
				AbstractLogic abstractLogic;
				if (this.reqLogic != null)
				{
					abstractLogic = this.reqLogic;
				}
				else
				{
					abstractLogic = base.parentState.GetOwner();
				}
				object variable = abstractLogic.GetVariable(this.varName);
				if (variable != null)
				{
					// The variable must hold an AbstractLogic or the cast throws.
					AbstractLogic abstractLogic2 = (AbstractLogic)variable;
					Vector3 position3 = base.parentState.GetOwner().GetTransform().position;
					Vector3 position4 = abstractLogic2.GetTransform().position;
					flag = ((position3 - position4).sqrMagnitude <= this.transitionDistance * this.transitionDistance);
				}
				else
				{
					// A missing variable blocks the transition regardless of farther.
					return false;
				}
			}
			else if (this.distType == AIStateTransitionDistance.DistanceType.OWNER_ATTACK_TARGET)
			{
				// Fallback order: the owner's target, then reqLogic's owner target, then
				// reqLogic's attack target. reqLogic must be set whenever the owner has no target.
				AbstractLogic abstractLogic3 = base.parentState.GetOwner().GetOwnerTarget();
				if (abstractLogic3 == null)
				{
					abstractLogic3 = this.reqLogic.GetOwnerTarget();
				}
				if (abstractLogic3 == null)
				{
					abstractLogic3 = this.reqLogic.GetAttackTarget();
				}
				if (abstractLogic3 != null)
				{
					Vector3 position5 = base.parentState.GetOwner().GetTransform().position;
					Vector3 position6 = abstractLogic3.GetTransform().position;
					flag = ((position5 - position6).sqrMagnitude <= this.transitionDistance * this.transitionDistance);
				}
			}
			// within != farther: with farther false it fires when within, and with farther true
			// when beyond.
			return flag != this.farther;
		}
		// Inside the throttle window the answer is false, not the last result.
		return false;
	}

	/// <summary>
	/// Compared squared against owner-to-target distances.
	/// </summary>
	private float transitionDistance;

	private bool farther;

	/// <summary>
	/// Time between measurements; with 0, a call measures whenever time has advanced since the last
	/// one.
	/// </summary>
	private float checkTime = 0f;

	private float lastCheckTime = 0f;

	private DistanceType distType;

	private string varName;

	private bool checkPath = false;

	private float checkTimer = 0f;

	private bool isMyOwner;

	private float checkInterval = 0f;

	/// <summary>
	/// Set only by the OWNER_ATTACK_TARGET constructor.
	/// </summary>
	private AbstractLogic reqLogic;

	private ComponentType componentType = ComponentType.ROLE;

	private Vector3 destitanceSqrVector = Vector3.zero;

	// The check interval under the names its callers use.
	public void ChangeValue(float checkInterval) { ChangeCheckInterval(checkInterval); }
	public void SetCommonPassTimeRate(float checkInterval) { ChangeCheckInterval(checkInterval); }

	/// <summary>
	/// Whether the logic's target is farther than distance; with no live target it is.
	/// </summary>
	public static bool InBiggerDistanceThen(AbstractLogic logic, float distance)
	{
		AbstractLogic target = logic.GetOwnerTarget();
		if (target == null || target.IsDead())
		{
			return true;
		}
		return (logic.GetTransform().position - target.GetTransform().position).sqrMagnitude > distance * distance;
	}

	/// <summary>
	/// Whether the logic's live target is nearer than distance.
	/// </summary>
	public static bool InSmallerDistanceThen(AbstractLogic logic, float distance)
	{
		AbstractLogic target = logic.GetOwnerTarget();
		if (target == null || target.IsDead())
		{
			return false;
		}
		// At exactly distance both helpers give false: distance 4 and a target 4 away give 16,
		// which is neither above nor below 16.
		return (logic.GetTransform().position - target.GetTransform().position).sqrMagnitude < distance * distance;
	}
}
