using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The effect, skill, network and appearance steps the pieces call, and their named values.
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>
	/// The network object classes under the names the logics compare them by.
	/// </summary>
	public static class ClassType
	{
		public const ComponentType NONE = ComponentType.NONE;
		public const ComponentType PLAYER = ComponentType.PLAYER;
		public const ComponentType Player = ComponentType.PLAYER;
		public const ComponentType ENEMY = ComponentType.MONSTER;
		public const ComponentType MONSTER = ComponentType.MONSTER;
		public const ComponentType Monster = ComponentType.MONSTER;
		public const ComponentType NPC = ComponentType.NPC;
		public const ComponentType PROP = ComponentType.PROP;
		public const ComponentType BARRICADE = ComponentType.BARRICADE;
		public const ComponentType GATE = ComponentType.JAIL;
	}

	/// <summary>
	/// The object kinds of the appearance (GetObjectType); NULL is none.
	/// </summary>
	public static class OBJECT_TYPE
	{
		public const int NULL = 0;
	}

	public enum BOSS_AUTO_ATTACK_OBJ
	{
		BEAR_ATTACK,
	}

	/// <summary>
	/// Where a character stands in a battle round.
	/// </summary>
	public enum BattleStatus
	{
		NONE,
		FIGHTING,
		DEAD,
		OUT_OF_CIRCLE,
		TIME_OVER,
		WIN,
	}

	/// <summary>
	/// The state names a remote logic message carries.
	/// </summary>
	public static class PRESET_STATE
	{
		public const string HIT = "HIT";
		public const string BE_DEAD = "BE_DEAD";
	}

	/// <summary>
	/// The names of the AI groups a logic builds for itself.
	/// </summary>
	public static class AIStateIndex
	{
		public const string CheckMovingSkillAttack = "CheckMovingSkillAttack";
		public const string RepeatMovingSkillAttack = "RepeatMovingSkillAttack";
	}

	/// <summary>
	/// The colours and times of an outline flash.
	/// </summary>
	public class ca546508a77af8dfc092888240b8b1a88
	{
		public Color color;
		public Color color2;
		public float duration;
		public float startTime;

		public ca546508a77af8dfc092888240b8b1a88(Color color, Color color2, float duration, float startTime)
		{
			this.color = color;
			this.color2 = color2;
			this.duration = duration;
			this.startTime = startTime;
		}
	}

	/// <summary>
	/// Reaches the action object's skill of an action.
	/// </summary>
	protected class ActionSkillMap
	{
		private AbstractLogic owner;

		public ActionSkillMap(AbstractLogic owner)
		{
			this.owner = owner;
		}

		public int GetSkillIndexFromAction(ActionIndex action)
		{
			return owner.actionObject != null ? owner.actionObject.GetSkillIDForAction(action) : 0;
		}
	}

	/// <summary>
	/// A piece of the character's UI that is redrawn by one step of the logic.
	/// </summary>
	protected class LogicUIControl
	{
		private System.Action refresh;

		public LogicUIControl(System.Action refresh)
		{
			this.refresh = refresh;
		}

		public void Refresh()
		{
			refresh();
		}
	}

	private ActionSkillMap _actionSkillMap;
	protected ActionSkillMap actionSkillMap { get { return _actionSkillMap ?? (_actionSkillMap = new ActionSkillMap(this)); } }

	private LogicUIControl _hpBarUIControl;
	protected LogicUIControl hpBarUIControl { get { return hpBar == null ? null : (_hpBarUIControl ?? (_hpBarUIControl = new LogicUIControl(RefreshHPBar))); } }

	private LogicUIControl _actionUIControl;
	protected LogicUIControl actionUIControl { get { return _actionUIControl ?? (_actionUIControl = new LogicUIControl(() => RefreshStateObject(false))); } }

	/// <summary>
	/// The battle talk of this character.
	/// </summary>
	protected CommandsController commandsController
	{
		get
		{
			CommandsController controller = GetComponent<CommandsController>();
			if (controller == null)
			{
				controller = gameObject.AddComponent<CommandsController>();
			}
			return controller;
		}
	}

	protected AppearanceObject _BaseScript { get { return appearanceObject; } }

	private bool canNotUseSkill;
	private bool isBlind;
	private bool isSkeletonWarriorInvincible;
	private int barrierHP;
	private float appearWaitTime;
	private BattleStatus battleStatus = BattleStatus.FIGHTING;
	private Dictionary<BOSS_AUTO_ATTACK_OBJ, float> autoAttackObjects;

	#region Skill effects

	protected void SetAllSkillCoolToMax(bool on)
	{
		if (!on)
		{
			return;
		}
		if (actionCooldowns == null)
		{
			actionCooldowns = new Dictionary<ActionIndex, float>();
		}
		float now = time.Current;
		foreach (ActionIndex action in new List<ActionIndex>(actionCooldowns.Keys))
		{
			actionCooldowns[action] = now;
		}
	}

	protected void SetCanNotUsingSkill(bool on) { canNotUseSkill = on; }

	protected void SetIsBlind(bool on) { isBlind = on; }

	protected void SetIsInvinicible(bool on) { isInvincible = on; }

	protected void SetIsSkeletonWarriorInvinicible(bool on) { isSkeletonWarriorInvincible = on; }

	/// <summary>
	/// The mover may walk again once a stun or poison lock ends.
	/// </summary>
	protected void RestoreMoveState()
	{
		if (movableObject != null)
		{
			movableObject.Enable(true);
			movableObject.SetCanNotMove(false);
		}
	}

	/// <summary>
	/// A boss's auto attack object runs for its duration; removing it ends it.
	/// </summary>
	protected void AddAutoAttackObject(bool add, BOSS_AUTO_ATTACK_OBJ obj, float duration)
	{
		if (autoAttackObjects == null)
		{
			autoAttackObjects = new Dictionary<BOSS_AUTO_ATTACK_OBJ, float>();
		}
		if (add)
		{
			autoAttackObjects[obj] = time.Current + duration;
		}
		else
		{
			autoAttackObjects.Remove(obj);
		}
	}

	public void RecalcAllSkillEffectParameter(bool isHpRecalc) { RefreshParameter(isHpRecalc); }

	protected void UpdateDisplaySkillEffect() { RecalcSkillEffectParameter(true); }

	/// <summary>
	/// A barrier skill on oneself: its HP takes hits before the character does.
	/// </summary>
	protected void UpdateBarrier(int barrierHP) { this.barrierHP = barrierHP; }

	/// <summary>
	/// Auto aim is on while the stage attacks by itself.
	/// </summary>
	protected bool EnableAutoAim() { return stageObject != null && stageObject.isAutoAttack; }

	protected void ApplyVarString(string key, object value)
	{
		if (dicShareVariables == null)
		{
			dicShareVariables = new Dictionary<string, object>();
		}
		SetStateVariable(key, value);
	}

	protected void RemoveApplyVarString(string key)
	{
		if (dicShareVariables != null)
		{
			RemoveStateVariable(key);
		}
	}

	/// <summary>
	/// The selected target is attacked.
	/// </summary>
	protected virtual void OnAttackCommand()
	{
		if (attackTarget != null)
		{
			Attack(true, new List<AbstractLogic> { attackTarget });
		}
	}

	/// <summary>
	/// How far the current skill reaches: its attack range, else the attack search range.
	/// </summary>
	protected float GetEffectRadius()
	{
		return fullSkillData.skillData.AR > 0 ? fullSkillData.skillData.AR : attackSearchRange;
	}

	/// <summary>
	/// The attack on the selected target starts when it is in reach; false when it is not.
	/// </summary>
	protected bool StartSkillEffect(bool changeState)
	{
		if (attackTarget == null || !IsInAttackRange(attackTarget))
		{
			return false;
		}
		if (changeState && !ChangeState(LogicState.ATTACK))
		{
			return false;
		}
		return Attack(false, new List<AbstractLogic> { attackTarget });
	}

	protected void StopSkillEffect(bool stopAction)
	{
		CancelAttack(stopAction);
		if (state == LogicState.ATTACK || state == LogicState.SKILL)
		{
			ChangeState(LogicState.IDLE);
		}
	}

	/// <summary>
	/// An effect that does not stack: a buff or debuff bit.
	/// </summary>
	protected bool IsEffectDuplicate(int targetEffect)
	{
		return IsBuffTargetEffect(targetEffect) || IsDebuffTargetEffect(targetEffect);
	}

	public static bool IsBuffTargetEffect(int targetEffect)
	{
		return (targetEffect & (SKILL_EFFECT_ATTACK_UP.FLAG | SKILL_EFFECT_DEFENSE_UP.FLAG | SKILL_EFFECT_SHIELD.FLAG)) != 0;
	}

	public static bool IsDebuffTargetEffect(int targetEffect)
	{
		return (targetEffect & (SKILL_EFFECT_ATTACK_DOWN.FLAG | SKILL_EFFECT_DEFENSE_DOWN.FLAG | SKILL_EFFECT_POISONED.FLAG | SKILL_EFFECT_STUNED.FLAG | SKILL_EFFECT_SILENCE.FLAG)) != 0;
	}

	public static bool IsBuffPairTargetEffect(int targetEffect)
	{
		return IsBuffTargetEffect(targetEffect) && IsDebuffTargetEffect(targetEffect);
	}

	protected bool CheckAvailableStatusEffect(ref GameDB.Skills skillData)
	{
		return skillData.Duration > 0f && !IsDead();
	}

	protected bool PlayStatusEffect(LogicState statusState)
	{
		return ChangeState(statusState);
	}

	/// <summary>
	/// The skill's cast animation plays from the given time.
	/// </summary>
	protected bool PlaySkillEffect(string animationName, float startTime)
	{
		if (actionObject == null)
		{
			return false;
		}
		ActionIndex action = actionObject.GetActionIndexByAnimName(animationName);
		mSetTime = startTime;
		actionObject.SetAction(action);
		return true;
	}

	/// <summary>
	/// A new skill starts: its hold and cancel state start over.
	/// </summary>
	protected void ReadySkill()
	{
		isSkillCancel = false;
		isHoldingSkill = false;
		mShootingSkillData = lastSkillData;
	}

	/// <summary>
	/// A combo goes on while attacks are queued.
	/// </summary>
	protected bool CheckUseComboSkill() { return actionQueue.Count > 0; }

	protected void _UseComboSkill()
	{
		attackComboIndex += 1;
		Attack(false, targetList);
	}

	protected int GetSubHits(ref GameDB.Skills skillData)
	{
		return skillData.AttackRepeatCount;
	}

	/// <summary>
	/// The attack resource is placed at the attack's start: the shooting skill's resource is
	/// copied in.
	/// </summary>
	protected void SetSAttackResourceTemp(ref GameDB.SAttackResource attackResource, ref SFullSkillData fullSkillData)
	{
		attackResource = fullSkillData.attackData;
	}

	protected void getFinalSkillProperty(ActionIndex action, ref GameDB.Skills skillData)
	{
		if (parameter != null && skillData.AR <= 0)
		{
			skillData.AR = parameter.AR;
		}
	}

	#endregion

	#region Network

	public bool SetNetworkLogic(string stateString, AbstractLogic target = null)
	{
		if (stateString == PRESET_STATE.BE_DEAD)
		{
			return BeDead();
		}
		if (target != null)
		{
			attackTarget = target;
		}
		return ChangeState(LogicState.DAMAGE);
	}

	/// <summary>
	/// The status a remote sends ("battle status" as its number).
	/// </summary>
	protected void SetStatus(string status, bool isMine)
	{
		int value;
		if (int.TryParse(status, out value))
		{
			battleStatus = (BattleStatus)value;
		}
	}

	public BattleStatus GetBattleStatus() { return battleStatus; }

	public bool IsOutOfBattle()
	{
		return battleStatus == BattleStatus.DEAD || battleStatus == BattleStatus.OUT_OF_CIRCLE || battleStatus == BattleStatus.TIME_OVER;
	}

	/// <summary>
	/// Avoidance with the other walkers is on while the character is not locked.
	/// </summary>
	protected void SetRVO(bool on)
	{
		if (movableObject != null)
		{
			movableObject.EnableNavMesh(on);
		}
	}

	protected bool SetAttackActionAndUpdateLastAction(bool byInput)
	{
		ActionIndex action = actionQueue.Count > 0 ? actionQueue.Peek() : ActionIndex.ATTACK1;
		lastAction = action;
		return Attack(byInput, targetList);
	}

	protected void AfterAttack(bool keepTarget)
	{
		if (!keepTarget)
		{
			ClearTarget(false);
		}
		AfterAttack();
	}

	public bool isWillDestroy() { return IsDead() || !gameObject.activeInHierarchy; }

	protected bool runAI(bool force, object data)
	{
		if (aiStateGroup == null)
		{
			return false;
		}
		UpdateAIStateGroup();
		return true;
	}

	protected bool WillDoAttackTiming()
	{
		return state == LogicState.ATTACK && actionObject != null && !actionObject.IsActionFinished();
	}

	protected bool CheckAndSetRevice(Vector3 position)
	{
		if (!IsDead())
		{
			return true;
		}
		resurrectionPosition = position;
		Revive();
		return !IsDead();
	}

	protected bool StateControl(Vector3 position, bool isRun, float speed, bool receiveEvent)
	{
		return MoveTo(position, isRun, speed, true);
	}

	#endregion

	#region Numbers and UI

	/// <summary>
	/// A number over the head in the colour of its kind.
	/// </summary>
	public void ShowNumberAboveHead(int value, NUMBER_TYPE type, Vector3 offset, int element = 0, float elementResistance = 0f)
	{
		ShowDamage(value, type, offset);
	}

	/// <summary>
	/// The energy a hit drew in shows as a heal.
	/// </summary>
	protected void ShowEnergyAbsorbBody(int amount, Vector3 bulletPosition, bool isReceiveSkill)
	{
		ShowNumberAboveHead(amount, NUMBER_TYPE.RECOVER, Vector3.zero);
	}

	protected Vector3 GetGUISkillPosition(Vector3 worldPosition) { return GetScreenPosition(worldPosition); }

	/// <summary>
	/// The height of the stage GUI over this character: its height.
	/// </summary>
	protected float GetGuiMonsterToGuiStageObjectPosition() { return GetObjectHeight(); }

	protected float GetHPBarHeight() { return GetObjectHeight() + 0.1f; }

	protected Transform GetLogicTransform() { return transform; }

	protected Renderer[] GetOutlineRenderers() { return GetRenderers(); }

	/// <summary>
	/// The attacker becomes the target when none is chosen yet.
	/// </summary>
	protected bool SetAttackerAsTarget(string reason, AbstractLogic attacker)
	{
		if (attackTarget == null && attacker != null)
		{
			attackTarget = attacker;
			return true;
		}
		return false;
	}

	protected bool HasAttackTarget(string reason) { return attackTarget != null; }

	protected void UnlockTarget() { targetLocked = false; }

	protected void SetShowHPBar(bool on)
	{
		isShowHpBar = on;
		RefreshHPBar();
	}

	protected void ShakeCamera(float duration, float distance)
	{
		if (Camera.main != null)
		{
			StartCoroutine("DoAttackAction", new ShakeActionParam(duration, distance, 1, Camera.main.gameObject, true));
		}
	}

	#endregion

	#region Appearance

	protected void Activate(bool on) { gameObject.SetActive(on); }

	protected GameObject GetAnimationChild()
	{
		return actionObject != null ? actionObject.GetAnimationObject() : gameObject;
	}

	public Transform LionPositionObject() { return transform; }

	/// <summary>
	/// The blink's place along the body (0 to 1) goes to every material.
	/// </summary>
	protected void SetMaterialTargetPosition(float position)
	{
		foreach (Renderer renderer in GetRenderers())
		{
			if (renderer == null)
			{
				continue;
			}
			foreach (Material material in renderer.materials)
			{
				material.SetFloat(PathCoordinateVariableName, position);
			}
		}
	}

	/// <summary>
	/// The swing shake of a hit; afterAction is the action the hit returns to, which the action
	/// object plays when the damage action ends.
	/// </summary>
	protected void SwingEffect(bool on, float duration, float distance, ActionIndex afterAction)
	{
		SwingEffect(on, duration, distance);
	}

	/// <summary>
	/// Whether the target may be given the effect of the action: INVALID when it may not.
	/// </summary>
	public LogicState CanGiveTargetEffect(NetworkObject target, ActionIndex action)
	{
		return CanGiveTargetEffect(target, 0) == 0 ? LogicState.NORMAL : LogicState.INVALID;
	}

	protected bool CheckStateAppearReady(LogicState appearState) { return state != appearState; }

	/// <summary>
	/// After the delay the character becomes visible, plays its appearing action and goes to idle.
	/// </summary>
	protected IEnumerator AppearBody(float delay, ApperaType appearType, ActionIndex anim)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		if (appearanceObject != null && appearanceObject.GetResourceBody() != null)
		{
			appearanceObject.GetResourceBody().SetActive(true);
		}
		if (actionObject != null && appearType != ApperaType.IMMEDIATELY)
		{
			actionObject.SetAction(anim);
		}
		ChangeState(LogicState.IDLE);
	}

	protected void SetAppearWaitTime(float waitTime) { appearWaitTime = waitTime; }

	/// <summary>
	/// The appear action has begun (true) or ended (false): the character takes no input while it
	/// plays.
	/// </summary>
	protected void NESCallbackAction(bool begin)
	{
		if (controllableObject != null)
		{
			controllableObject.enabled = !begin;
		}
	}

	protected void DisappearActors()
	{
		if (appearanceObject != null && appearanceObject.GetResourceBody() != null)
		{
			appearanceObject.GetResourceBody().SetActive(false);
		}
	}

	#endregion

	#region Moving

	/// <summary>
	/// The walk on ice or slowed ground is slow while a slowing effect is on.
	/// </summary>
	protected bool IsSlow() { return (skillEffectFlag & SKILL_EFFECT_POISONED.FLAG) != 0; }

	/// <summary>
	/// The trigger the character stands in (by name) is kept for the moving steps.
	/// </summary>
	protected void UpdateTriggerAndTarget(string triggerName, bool enter)
	{
		SetStateVariable(CHAR_VAR_STRING_TARGET, enter ? triggerName : null);
	}

	protected void EnableMove_AttackDistanceForSkill(bool enable, bool immediately)
	{
		if (movableObject != null)
		{
			movableObject.Enable(enable);
		}
	}

	/// <summary>
	/// MP kept in the shared variables under key is spent; false when there is not enough.
	/// </summary>
	protected bool consumeCurrentMP(string key, int amount)
	{
		object current = GetStateVariable(key);
		if (current == null)
		{
			return true;
		}
		int mp = (int)current;
		if (mp < amount)
		{
			return false;
		}
		SetStateVariable(key, mp - amount);
		return true;
	}

	protected bool checkDefenseHitType(ref GameDB.Skills skillData) { return true; }

	#endregion

	#region Overridden steps

	/// <summary>
	/// Where hits on this character are shown.
	/// </summary>
	public Transform GetHitEffectPosition() { return GetPivotBone(); }

	/// <summary>
	/// The box collider follows the position the character is about to move to.
	/// </summary>
	protected virtual void UpdateTransformOfBoxCollider(Vector3 plannedPosition, bool isPathFound, float realTurnInterpolation)
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null && isPathFound)
		{
			box.center = transform.InverseTransformPoint(plannedPosition);
		}
	}

	/// <summary>
	/// How long an action plays; the animation's own length.
	/// </summary>
	protected virtual float GetActionLength(ActionIndex actionIndex, float animationLength) { return animationLength; }

	/// <summary>
	/// The attack a combo input goes on with.
	/// </summary>
	protected virtual ActionIndex GetActionByComboInput(ActionIndex currentAttackType) { return UpdateContinuousSkillIndex(currentAttackType); }

	#endregion
}
