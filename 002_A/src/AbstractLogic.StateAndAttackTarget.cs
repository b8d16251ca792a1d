using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state, target, action and skill steps the pieces call on a character, under the names they
/// call them.
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>
	/// The game clock the logs stamp with.
	/// </summary>
	protected static class time
	{
		public static float Current { get { return AbstractSingleton<MainManager>.Instance.GetTime(); } }
	}

	#region State

	/// <summary>
	/// A dead character changes state only to come back (appear, idle or normal); any other change
	/// is taken.
	/// </summary>
	public virtual bool CanChangeState(LogicState newState)
	{
		if (IsDead())
		{
			return newState == LogicState.APPEAR || newState == LogicState.IDLE || newState == LogicState.NORMAL;
		}
		return true;
	}

	/// <summary>
	/// Moves to newState (NORMAL when none is given); false when the change is not allowed.
	/// </summary>
	public virtual bool ChangeState(LogicState newState = LogicState.NORMAL)
	{
		if (!CanChangeState(newState))
		{
			return false;
		}
		state = newState;
		return true;
	}

	public bool SetState(LogicState newState) { return ChangeState(newState); }

	public bool SetNetworkLogic(LogicState newState) { return ChangeState(newState); }

	public bool IsState(LogicState logicState) { return state == logicState; }

	public LogicState GetCurrentState() { return state; }

	public bool IsInLogicState(LogicState logicState) { return state == logicState; }

	protected bool checkLogicState(LogicState logicState) { return state == logicState; }

	/// <summary>
	/// Whether the character may go into the given state now.
	/// </summary>
	protected bool IsLogicStateEnable(LogicState logicState) { return CanChangeState(logicState); }

	protected bool IsLogicStateChangeable(LogicState logicState) { return CanChangeState(logicState); }

	protected bool IsUsableState(LogicState logicState) { return CanChangeState(logicState); }

	/// <summary>
	/// States the logic steps handle themselves; the others are resent to the network.
	/// </summary>
	protected bool IsStateHandled(LogicState logicState)
	{
		return logicState == LogicState.IDLE || logicState == LogicState.NORMAL || logicState == LogicState.ATTACK || logicState == LogicState.SKILL;
	}

	protected bool CheckStateToDead(LogicState logicState)
	{
		return logicState == LogicState.DEATH || logicState == LogicState.DEAD;
	}

	public bool IsAlive() { return !IsDead(); }

	/// <summary>
	/// Back to idle: the attack is reset, the move stopped and the idle action played.
	/// </summary>
	public virtual void ToIdle()
	{
		ResetAttack();
		StopMoving();
		if (ChangeState(LogicState.IDLE) && actionObject != null)
		{
			actionObject.SetAction(ActionIndex.IDLE, true);
		}
	}

	/// <summary>
	/// The logic step of each frame: an attack or skill whose action has played out goes back to
	/// idle. While the character holds a live attack target, the AI's attackable-lost timer reads
	/// now, so once the target is lost it keeps the moment it was lost (the attack-range
	/// transitions look within their interval of it).
	/// </summary>
	protected virtual void UpdateLogicState()
	{
		if ((state == LogicState.ATTACK || state == LogicState.SKILL) && actionObject != null && actionObject.IsActionFinished())
		{
			currentSkillAction = ActionIndex.CANT_USE;
			ChangeState(LogicState.IDLE);
		}
		if (attackTarget != null && !attackTarget.IsDead())
		{
			SetVariable(MacroDefine.ROLE_LOGIC_ATTACKABLE_LOST_TIMER, MainManager.Instance.GetTime());
		}
	}

	#endregion

	#region Targets and attack

	public AbstractLogic GetTarget() { return attackTarget; }

	public AbstractLogic GetAttackTarget() { return attackTarget; }

	/// <summary>
	/// Drops the attack target; with notify the target no longer counts this character among its
	/// attackers.
	/// </summary>
	public void ClearTarget(bool notify)
	{
		if (notify && attackTarget != null && attackTarget.addedAttackTargetedFromObjectist != null)
		{
			attackTarget.addedAttackTargetedFromObjectist.Remove(this);
		}
		previousTarget = attackTarget;
		attackTarget = null;
		targetLocked = false;
	}

	protected void ResetAttackTarget(bool notify) { ClearTarget(notify); }

	/// <summary>
	/// The attack in progress is dropped: the combo starts over and no action is queued.
	/// </summary>
	protected void ResetAttack()
	{
		attackComboIndex = 0;
		currentSkillAction = ActionIndex.CANT_USE;
		actionQueue.Clear();
		isHoldingSkill = false;
	}

	protected void ResetAttackState() { ResetAttack(); }

	protected void CancelAttack(bool stopAction)
	{
		ResetAttack();
		if (stopAction)
		{
			StopActionObject();
		}
	}

	protected void StopActionObject()
	{
		if (actionObject != null)
		{
			actionObject.StopAnimation();
		}
	}

	/// <summary>
	/// The action the player asked for last, CANT_USE when none waits.
	/// </summary>
	protected ActionIndex GetRequestedAction() { return pendingAction; }

	protected void ClearPendingInput()
	{
		pendingAction = ActionIndex.CANT_USE;
		hasPendingSkill = false;
	}

	protected virtual void OnActionCanceledByInput()
	{
		currentSkillAction = ActionIndex.CANT_USE;
	}

	protected virtual void OnMoveFailed(Vector3 position)
	{
		if (Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG(name + " can't move to " + position);
		}
	}

	/// <summary>
	/// Plays the action now: an attack or skill goes through Attack, anything else is played as
	/// it is.
	/// </summary>
	protected bool DoAction(ActionIndex action, bool byInput)
	{
		lastAction = action;
		if (ActionObject.IsAttackAction(action) || ActionObject.IsSkill(action))
		{
			actionQueue.Clear();
			actionQueue.Enqueue(action);
			return Attack(byInput, targetList);
		}
		if (actionObject == null)
		{
			return false;
		}
		actionObject.SetAction(action);
		return true;
	}

	protected void SetActionIndex(ActionIndex action)
	{
		currentActionIndex = action;
		lastAction = action;
	}

	/// <summary>
	/// The action kept for later (reservedAction) is played.
	/// </summary>
	protected bool ExecuteReservedAction(bool byInput, List<AbstractLogic> targets)
	{
		ActionIndex action = reservedAction;
		if (targets != null)
		{
			targetList = targets;
		}
		return DoAction(action, byInput);
	}

	/// <summary>
	/// Decides the next action: the given one goes to the end of the queue unless it is idle.
	/// </summary>
	protected void DecideAction(ActionIndex action)
	{
		if (action != ActionIndex.IDLE && action != ActionIndex.CANT_USE)
		{
			actionQueue.Enqueue(action);
		}
		pendingAction = actionQueue.Count > 0 ? actionQueue.Peek() : ActionIndex.CANT_USE;
	}

	protected void PrepareAttackInput()
	{
		ClearPendingInput();
		attackComboIndex = 0;
	}

	/// <summary>
	/// The next skill of a continuous chain: the skills follow one another and the last goes back
	/// to the first attack.
	/// </summary>
	protected ActionIndex UpdateContinuousSkillIndex(ActionIndex current)
	{
		if (current >= ActionIndex.ATTACK1 && current < ActionIndex.ATTACK5)
		{
			return current + 1;
		}
		return ActionIndex.ATTACK1;
	}

	public bool IsAttackableTarget(AbstractLogic target)
	{
		return target != null && target != this && !target.IsDead() && target.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Within the skill's attack range (AR) of the current action, or the attack search range.
	/// </summary>
	public bool IsInAttackRange(AbstractLogic target)
	{
		if (target == null)
		{
			return false;
		}
		float range = attackSearchRange;
		if (fullSkillData.skillData.AR > 0)
		{
			range = fullSkillData.skillData.AR;
		}
		range += GetObjectRadius() + target.GetObjectRadius();
		return (target.transform.position - transform.position).sqrMagnitude <= range * range;
	}

	protected bool checkOutOfAttackRange(AbstractLogic target) { return !IsInAttackRange(target); }

	protected bool UpdateAttackableState(AbstractLogic target)
	{
		return IsAttackableTarget(target) && IsInAttackRange(target);
	}

	protected void UpdateAttackTargetDirection()
	{
		if (attackTarget != null && movableObject != null)
		{
			movableObject.LookAtPos(attackTarget.transform.position);
		}
	}

	protected void UpdateNavAttackRange(float range)
	{
		attackSearchRange = range;
	}

	protected virtual void PreAttackTargetFailCallback()
	{
		preAttackTarget = null;
	}

	/// <summary>
	/// The target another order took over: the running attack is dropped and the new target
	/// chosen.
	/// </summary>
	protected void CancelByForceOverride(AbstractLogic target)
	{
		CancelAttack(false);
		attackTarget = target;
	}

	protected void AttackedTarget(bool keepTarget)
	{
		if (!keepTarget)
		{
			ClearTarget(false);
		}
		ResetAttack();
	}

	protected void ChangeAttackButtonMode(AttackButtonMode mode) { SetAttackButtonMode(mode); }

	/// <summary>
	/// The auto attack goes on with the next attack of the combo.
	/// </summary>
	protected ActionIndex GetAutoAttackIndex(ActionIndex lastIndex) { return UpdateContinuousSkillIndex(lastIndex); }

	/// <summary>
	/// Goes to the position the attack is made from.
	/// </summary>
	protected bool MoveToAttackPosition(Vector3 position, bool isRun, float speed, bool checkPath)
	{
		return MoveTo(position, isRun, speed, checkPath);
	}

	protected bool TryMoveTo(Vector3 position, bool isRun, float speed, bool checkPath)
	{
		return MoveTo(position, isRun, speed, checkPath);
	}

	protected bool HasPartner()
	{
		return summonedLogics != null && summonedLogics.Count > 0;
	}

	#endregion

	#region Skills

	public bool TryGetSkill(int skillID, out GameDB.Skills skill)
	{
		return AbstractSingleton<GameDB>.Instance.GetData(skillID, out skill);
	}

	public bool GetSkillData(int skillID, out GameDB.Skills skill) { return TryGetSkill(skillID, out skill); }

	protected bool findSkillById(int skillID, out GameDB.Skills skill) { return TryGetSkill(skillID, out skill); }

	protected bool IsSelfOnlySkill(ref GameDB.Skills skillData)
	{
		return skillData.TargetEffect == (int)GameDB.Skills.FlagTarget.BIT_SELF;
	}

	protected void ShowHardCancelTime(ActionIndex action)
	{
		if (Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG(name + " hard cancel " + action + " at " + time.Current);
		}
	}

	protected void TraceAction(string where, int action)
	{
		if (Logger.ENABLE_LOG)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG(name + " " + where + " " + (ActionIndex)action);
		}
	}

	/// <summary>
	/// The attack input is sent again to the network when the state did not take it.
	/// </summary>
	protected void NetworkInputResend()
	{
		if (networkObject != null && networkObject.IsMyCharacter())
		{
			SetNetworkState((int)state, parameter != null ? parameter.GetHP() : 0);
		}
	}

	#endregion

	#region Body

	public Transform GetSelfTransform() { return transform; }

	public Transform caratransform() { return transform; }

	public Transform getTransform() { return transform; }

	public Transform CharacterPosition() { return transform; }

	public Transform GetCenterPosition() { return transform; }

	public Transform GetCollisionTransform() { return transform; }

	public Transform GetPivotBone() { return transform; }

	public float GetHeight() { return GetObjectHeight(); }

	public float GetCharacterHeight() { return GetObjectHeight(); }

	/// <summary>
	/// The collider takes hits and touches only while the character is interactable.
	/// </summary>
	public void SetInteractable(bool interactable)
	{
		if (collider != null)
		{
			collider.enabled = interactable;
		}
	}

	public void SetColliderEnabled(bool enabled) { SetInteractable(enabled); }

	public Renderer[] GetRenderers()
	{
		if (cachedMeshRenderers == null || cachedMeshRenderers.Length == 0)
		{
			cachedMeshRenderers = GetComponentsInChildren<Renderer>();
		}
		return cachedMeshRenderers;
	}

	protected static bool IsTransparentShader(string shaderName)
	{
		return shaderName != null && (shaderName.Contains("Transparent") || shaderName.Contains("Alpha"));
	}

	#endregion
}
