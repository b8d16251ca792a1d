using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the AI states, the stages, the screens and the world objects ask of a character, under
/// the names they ask it by.
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>No action is chosen.</summary>
	public const ActionIndex NO_ACTION = ActionIndex.CANT_USE;
	/// <summary>A hit flashes from this colour back to the body's own.</summary>
	public static readonly Color DEFAULT_DAMAGE_COLOR = new Color(1f, 0.3f, 0.3f, 1f);
	public const float DEFAULT_DAMAGE_TIME = 0.25f;
	public static readonly Color DamageColor = DEFAULT_DAMAGE_COLOR;
	public static readonly Color DefaultColor = Color.white;

	private Dictionary<int, bool> aiFlags;
	private bool isLogicActive = true;
	private bool isInCombat;
	private bool dontAlert;
	private float alertEndTime;
	private bool continueObjectMode;
	private bool isMine;

	#region Shared variables

	// The AI states keep their values in the shared variables (SetStateVariable), under these
	// names.
	public object GetVariable(string key) { return GetStateVariable(key); }

	public bool SetVariable(string key, object value) { return SetStateVariable(key, value); }

	public bool ResetVariable(string key) { return RemoveStateVariable(key); }

	public object GetDictionaryObject(string key) { return GetStateVariable(key); }

	public bool SetDictionaryObjectWithComparison(string key, object value) { return SetStateVariable(key, value); }

	public object GetMindObject(string key) { return GetStateVariable(key); }

	public bool SetMindObject(string key, object value) { return SetStateVariable(key, value); }

	public object GetPublicVariable(string key) { return GetStateVariable(key); }

	public object ParamValue(string key) { return GetStateVariable(key); }

	public bool SetValue(object key, object value) { return SetStateVariable(key.ToString(), value); }

	#endregion

	#region Targets

	public AbstractLogic GetEnemyTarget() { return attackTarget; }

	public AbstractLogic GetTargetEnemy() { return attackTarget; }

	public AbstractLogic GetAggroTarget() { return attackTarget; }

	/// <summary>
	/// The target of the one this character belongs to; a character that belongs to no one is its
	/// own owner (as its owner's attack range is its own), so its own target.
	/// </summary>
	public AbstractLogic GetOwnerTarget() { return ownerLogic != null ? ownerLogic.attackTarget : attackTarget; }

	public float GetOwnerAttackRange() { return ownerLogic != null ? ownerLogic.GetAttackRange() : GetAttackRange(); }

	public float GetAttackRange() { return getAttckDistance(); }

	public void SetAttackDistance(float distance) { setAttackDistance(distance); }

	public void RemoveAttackerTarget() { ClearTarget(true); }

	/// <summary>
	/// The nearest attackable character in the search range, which becomes the target.
	/// </summary>
	public AbstractLogic FindTarget()
	{
		NetworkObject target = AIStateFindEnemyForPlayer.GetTarget(networkObject, attackSearchRange, attackTarget, null, CAMERA_ANGLE_SEARCH_ATTACK, false, false);
		if (target != null)
		{
			attackTarget = target.GetLogic();
		}
		return attackTarget;
	}

	public bool IsMonster() { return networkObject != null && networkObject.classType == ComponentType.MONSTER; }

	#endregion

	#region State

	public bool CheckState(LogicState logicState) { return state == logicState; }

	public bool CheckCurrentMode(LogicState logicState) { return state == logicState; }

	public LogicState GetNetworkState() { return state; }

	/// <summary>
	/// A character whose logic is switched off (SetLogicActive); the searches pass it by.
	/// </summary>
	public bool IsBrainDead() { return !isLogicActive; }

	public bool IsReadyToRevive() { return IsDead(); }

	public bool IsPlayingAction() { return actionObject != null && !actionObject.IsActionFinished(); }

	public bool IsCancelableNow(bool byInput) { return CanCancelByInput() || CanCancelSkill(); }

	public void SetAIFlag(int index)
	{
		if (aiFlags == null)
		{
			aiFlags = new Dictionary<int, bool>();
		}
		aiFlags[index] = true;
	}

	public void ResetAIFlag(int index)
	{
		if (aiFlags != null)
		{
			aiFlags.Remove(index);
		}
	}

	public bool HasAIFlag(int index) { return aiFlags != null && aiFlags.ContainsKey(index); }

	/// <summary>
	/// The default AI runs (true) or stops (false).
	/// </summary>
	public void ActivateAI(bool on) { SetAIStateMachine(on ? defaultAIStateGroup : null); }

	public void SetLogicActive(bool on) { isLogicActive = on; }

	/// <summary>
	/// The logic's AI reaction is switched on or off (an AI state's active flag); the object stays.
	/// </summary>
	public void SetActive(bool on) { SetLogicActive(on); }

	public void SetInCombat(bool on) { isInCombat = on; }

	public void SetDontAlert(bool on) { dontAlert = on; }

	public bool IsInAlert() { return time.Current < alertEndTime; }

	public void InvincibleMode(bool on) { isInvincible = on; }

	public void SetContinueObjectMode(bool on) { continueObjectMode = on; }

	public bool IsContinueObjectMode() { return continueObjectMode; }

	public void setIsMine(bool mine) { isMine = mine; }

	public void ReadyToDestory() { SetInteractable(false); }

	public void OnDead() { BeDead(); }

	#endregion

	#region Body and moving

	public Transform GetMotor() { return transform; }

	public Transform GetHeart() { return GetPivotBone(); }

	public Transform GetTopChildTransform() { return transform; }

	public Vector3 GetPosition() { return transform.position; }

	public float GetHeightHalfScale() { return GetObjectHeight() * 0.5f; }

	public float GetHatchHeight() { return GetObjectHeight(); }

	public MovableObject GetMovableObejct() { return movableObject; }

	public NavMeshObstacle GetNavMeshObstcle() { return GetComponent<NavMeshObstacle>(); }

	public Parameter GetStat() { return parameter; }

	public Parameter GetStatus() { return parameter; }

	public Parameter GetMindingParameter() { return parameter; }

	public static AbstractLogic GetAbstractLogic(GameObject go) { return go != null ? go.GetComponent<AbstractLogic>() : null; }

	public T AddObjectComponent<T>(bool onlyIfMissing) where T : Component
	{
		T component = GetComponent<T>();
		if (component == null || !onlyIfMissing)
		{
			component = gameObject.AddComponent<T>();
		}
		return component;
	}

	public void CollisionActive(bool on) { SetInteractable(on); }

	public void EnableCollisionAction(bool on) { SetInteractable(on); }

	public void SetControllable(bool on)
	{
		if (controllableObject != null)
		{
			controllableObject.enabled = on;
		}
	}

	public void EnableActorInput(bool on) { SetControllable(on); }

	public bool MoveToDestination(Vector3 position, bool isRun, float speed, bool checkPath) { return MoveTo(position, isRun, speed, checkPath); }

	public bool UpdateMoving(Vector3 position, bool isRun, float speed, bool checkPath) { return MoveTo(position, isRun, speed, checkPath); }

	public bool CheckAndSetTargetPosition(Vector3 position, bool isRun, float speed, bool checkPath) { return MoveTo(position, isRun, speed, checkPath); }

	public bool FollowTarget(Vector3 position, bool isRun, float speed, bool checkPath = true) { return MoveTo(position, isRun, speed, checkPath); }

	public void StopRun() { StopMoving(false); }

	public void Stop() { StopMoving(true); }

	public void StopAttack() { CancelAttack(true); }

	/// <summary>
	/// Where the mover arrived: the walk ends and the character stands.
	/// </summary>
	public virtual void OnArrive()
	{
		if (state == LogicState.WALK || state == LogicState.RUN || state == LogicState.Move || state == LogicState.move)
		{
			ToIdle();
		}
	}

	public virtual void OnChangeDest(Vector3 destination) { moveTargetPosition = destination; }

	public virtual void OnEndConnect() { OnArrive(); }

	#endregion

	#region Actions

	public ActionIndex CurrentAction { get { return actionObject != null ? actionObject.GetCurrentActionIndex() : ActionIndex.CANT_USE; } }

	public ActionIndex GetCurActionID() { return CurrentAction; }

	public ActionObject GetResultActionObject() { return actionObject; }

	/// <summary>
	/// Plays an action: loop keeps it playing, and the character goes back to idle after it unless
	/// it loops.
	/// </summary>
	public void PlayAnimation(bool loop, ActionIndex action, bool notifyIdle)
	{
		if (actionObject != null)
		{
			actionObject.SetAction(action, loop, notifyIdle);
		}
	}

	public void OnAnimation(ActionIndex action, bool loop) { PlayAnimation(loop, action, !loop); }

	public void EnableAction(ActionIndex action, bool notifyIdle) { PlayAnimation(false, action, notifyIdle); }

	public void Move(bool loop, ActionIndex action, bool notifyIdle) { PlayAnimation(loop, action, notifyIdle); }

	public void SetNavigationMoveAnimation(bool on, ActionIndex idleAction, bool loop)
	{
		if (!on)
		{
			PlayAnimation(loop, idleAction, false);
		}
	}

	/// <summary>
	/// The message is sent to this character after the delay.
	/// </summary>
	public void InvokeMessage(string methodName, float delay) { Invoke(methodName, delay); }

	public void ResetSkillTime(ActionIndex action)
	{
		if (actionCooldowns != null)
		{
			actionCooldowns.Remove(action);
		}
	}

	public int GetItemCount(InGameItemType itemType)
	{
		int count;
		return itemCounts != null && itemCounts.TryGetValue(itemType, out count) ? count : 0;
	}

	/// <summary>
	/// The AI's attack command: an attack on the selected target starts unless one is under way.
	/// </summary>
	public void SetStateAttack()
	{
		if (!WillDoAttackTiming())
		{
			StartSkillEffect(true);
		}
	}

	public void SetStateRepeatAttack(bool on)
	{
		if (on)
		{
			ChangeState(LogicState.ATTACK);
		}
	}

	public void TriggerAttackButton(AttackButtonMode mode)
	{
		SetAttackButtonMode(mode);
		PressAttackButton(mode != AttackButtonMode.NONE);
	}

	/// <summary>
	/// A speech balloon over the character with the message.
	/// </summary>
	public GameObject ShowChatBalloonEx(string message, bool showAlways) { return ShowSpeechBubble(message, showAlways); }

	public void SetTypeInfo(bool useHPBar, ApperaType appearType, ActionIndex appearAction)
	{
		isShowHpBar = useHPBar;
		StartCoroutine(AppearBody(0f, appearType, appearAction));
	}

	public void SetAppearMode(ApperaType appearType, ActionIndex appearAction)
	{
		StartCoroutine(AppearBody(appearWaitTime, appearType, appearAction));
	}

	#endregion

	/// <summary>
	/// The parameters that go with an action, on top of the stats a refresh has just worked out:
	/// the stat changes its skill makes to the character (none for an action without a skill) and
	/// the attack range it reaches. The refresh bodies end with it, so it starts no refresh.
	/// </summary>
	public void RefreshParameter(ActionIndex action)
	{
		GameDB.Skills skill;
		if (parameter != null && TryGetSkill(actionSkillMap.GetSkillIndexFromAction(action), out skill))
		{
			parameter.SetSkillData(ref skill, GameDB.Skills.FlagTarget.TO_ME);
		}
		setAttackDistance(action);
	}

	#region Asked by one caller each

	/// <summary>
	/// A tamed character has a taming owner.
	/// </summary>
	public bool IsTaming() { return GetStateVariable(LOGIC_TAMING_OWNER) != null; }

	/// <summary>
	/// A monster whose logic the network has put to sleep.
	/// </summary>
	public bool IsNetworkSleepMonster() { return IsMonster() && !isLogicActive; }

	/// <summary>
	/// The jail (castle) this character is breaking: its attack target.
	/// </summary>
	public AbstractLogic GetCastleObject() { return attackTarget; }

	/// <summary>
	/// The character leaves the field jail it was attacking.
	/// </summary>
	public void TryEscapeFieldJailEnemy(bool notify) { ClearTarget(notify); }

	/// <summary>
	/// What the partner carries: its train target.
	/// </summary>
	public AbstractLogic GetCarryingObject() { return GetStateVariable(LOGIC_TRAIN_TARGET) as AbstractLogic; }

	public bool isByPath() { return movableObject != null && movableObject.enabled; }

	/// <summary>
	/// Goes to the attack state with the skill of the given index queued.
	/// </summary>
	public bool StateGoto(string stateName, int actionIndex)
	{
		actionQueue.Enqueue((ActionIndex)actionIndex);
		return ChangeState(LogicState.ATTACK);
	}

	public void LimitSwingTime() { SwingEffect(false); }

	public void PlayHappyEffect() { PlayAnimation(false, ActionIndex.HAPPY, true); }

	public void SetAlphaRate(float rate) { SetMeshTransparentAlpha(rate); }

	public void SetModelLocalScaleNonEffective(float scale)
	{
		GameObject model = GetAnimationChild();
		if (model != null)
		{
			model.transform.localScale = Vector3.one * scale;
		}
	}

	#endregion
}
