using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Playing an action: its clip, sound and finish; the kinds of action the logics ask about; the
/// effect objects an attack shows.
/// </summary>
public partial class ActionObject : MonoBehaviour {
	// Argument values of SetAction.
	public const bool IS_LOOP = true;
	public const bool DONT_LOOP = false;
	public const bool DONT_NOTIFY_IDLE = false;
	public const bool SET_ACTION_OPTION_CHANGE_TIME = true;
	public const bool SET_ACTION_OPTION_IGNORE_TIME = false;
	public const bool USE_ATTACK_TIME = true;
	public const float ATTACKED_TYPE_NORMAL = 0f;
	public const float FIX_CLIP_INDEX_INVALID = -1f;
	public const float INVALID_ACTION_TIME = -1f;
	public const float ENABLE_FORCE = 0f;
	public const float DEFAULT_NORMALIZED_TIME = 0f;
	public const float DAMAGE_LEVEL_0 = 0f;
	public const float EXEC_ACTION_ANYHOW = 0f;
	public const int ATTACK_EFFECT_INDEX = 0;

	/// <summary>
	/// Plays an action: its clip from the start (cross-faded over fadeLength, at speed times the
	/// action's own speed), its sound, and schedules its finish. loop keeps a one-shot clip
	/// looping. A target turns the object toward it first. Returns FAILED for an action that is
	/// not mapped, NO_ANIMATION when the action has no clip.
	/// </summary>
	public SetActionResult SetAction(ActionIndex action, bool loop = false, bool notifyIdle = true, float rotateTime = 0f,
		bool force = true, float speed = 1f, GameObject target = null, float fadeLength = 0.25f, float castTime = 1f,
		int skillNo = 0, List<AbstractLogic> targets = null, float delay = 0f) {
		ActionIndex changed;
		if (playActionChangeMap.TryGetValue(action, out changed)) {
			action = changed;
		}
		ActionInfo info;
		if (!actionDatas.TryGetValue(action, out info)) {
			return SetActionResult.FAILED;
		}
		CancelActionFinishedByTimer();
		if (target != null) {
			Vector3 dir = target.transform.position - transform.position;
			dir.y = 0f;
			if (dir.sqrMagnitude > 0f) {
				transform.forward = dir.normalized;
			}
		}
		currentAction = action;
		currentActionData = info;
		currentActionData.loop = loop || info.loop;
		actionFinished = false;
		animFinished = false;
		hasTriggeredActionFinished = false;
		prevActionTime = 0f;
		actionStartTime = AbstractSingleton<MainManager>.Instance.GetTime();
		matDelay = delay;
		if (!string.IsNullOrEmpty(info.sound)) {
			AbstractSingleton<Sound>.Instance.PlayEffectSound(gameObject, info.sound);
		}
		GetAnimation();
		SetActionResult result = SetActionResult.NO_ANIMATION;
		currentState = null;
		if (_animation != null && IsAnimClipNameValid(info.animName)) {
			AnimationState state = _animation[info.animName];
			state.wrapMode = currentActionData.loop ? WrapMode.Loop : WrapMode.Once;
			state.speed = info.baseSpeed * speed;
			state.time = 0f;
			if (fadeLength > 0f) {
				_animation.CrossFade(info.animName);
			} else {
				_animation.Play(info.animName);
			}
			currentState = state;
			lastPlayTime = actionStartTime;
			result = SetActionResult.ANIMATION_OK;
		}
		if (info.actionFinishTimer > 0f) {
			hasCheckAction = true;
			Invoke(methodCheckActionFinishedByTimer, info.actionFinishTimer);
		} else if (currentState == null && !currentActionData.loop) {
			CheckActionFinished();
		}
		return result;
	}

	bool IsAnimClipNameValid(string animName) {
		return !string.IsNullOrEmpty(animName) && _animation != null && _animation[animName] != null;
	}

	public ActionIndex GetCurrentActionIndex() {
		return currentAction;
	}

	public void SetAnimationSpeed(float speed) {
		ChangeAnimationSpeed(speed);
	}

	public float GetAnimationTime() {
		return currentState != null ? currentState.time : 0f;
	}

	/// <summary>
	/// Sets the play speed of every particle system of an effect.
	/// </summary>
	public static void ChangeEffectSpeed(GameObject obj, float speed) {
		if (obj == null) {
			return;
		}
		foreach (ParticleSystem ps in obj.GetComponentsInChildren<ParticleSystem>()) {
			ps.playbackSpeed = speed;
		}
	}

	/// <summary>
	/// Shows an attack's effect: under this object when it is linked, else at its place, facing
	/// its way; a bullet starts at this object and flies to the link target.
	/// </summary>
	GameObject SetEffectResource(string resource, ref GameDB.SAttackResource effectData, out SceneResources.PoolObject poolObject,
		int index, bool effectLink, bool isBullet, int hitIndex) {
		poolObject = null;
		GameObject prefab = GetEffect(resource);
		if (prefab == null) {
			return null;
		}
		GameObject obj = ShowPrefabEffectBody(effectLink ? gameObject : null, prefab, effectLink, Vector3.zero, effectData.GetPlaybackSpeed());
		if (!effectLink) {
			obj.transform.position = GetActionObjectTransform().position;
			obj.transform.rotation = GetActionObjectTransform().rotation;
		}
		if (isBullet && effectData.linkTarget != null) {
			obj.transform.LookAt(effectData.linkTarget.transform.position);
		}
		return obj;
	}

	// The kinds of action.
	public static bool IsAttackAction(ActionIndex action) {
		return (action >= ActionIndex.ATTACK1 && action <= ActionIndex.ATTACK5) || IsUsingSkill(action);
	}

	public static bool IsUsingSkill(ActionIndex action) {
		return (action >= ActionIndex.SKILL1 && action <= ActionIndex.SKILL5) || action == ActionIndex.POTION1 || action == ActionIndex.POTION2;
	}

	public static bool IsSkillAttack(ActionIndex action) {
		return action >= ActionIndex.SKILL1 && action <= ActionIndex.SKILL5;
	}

	public static bool IsSkill(ActionIndex action) {
		return IsSkillAttack(action);
	}

	/// <summary>
	/// The actions of the player's buttons: attacks, skills and potions (the skill slots' buttons
	/// play actions 16 to 20, as CharacterLogic.AfterCharacterCreated maps them).
	/// </summary>
	public static bool IsPlayerActionIndex(ActionIndex action) {
		return IsAttackAction(action) || ((int)action >= 16 && (int)action < 16 + 5);
	}

	public static bool IsAvailableDoAction(ActionIndex action) {
		return action >= ActionIndex.IDLE && action < ActionIndex.LAST;
	}

	public static bool isAction(ActionIndex action) {
		return IsAvailableDoAction(action);
	}

	public static bool IsSkillActionIndexForCheckTarget(ActionIndex action) {
		return IsSkillAttack(action);
	}

	public static bool IsComboActionIndex(ActionIndex action) {
		return action >= ActionIndex.ATTACK1 && action <= ActionIndex.ATTACK5;
	}

	public static bool IsCancelableAction(ActionIndex action) {
		return !IsUsingSkill(action);
	}

	public static bool IsRepeatAttackStyle(ActionIndex action) {
		return IsComboActionIndex(action);
	}
	// The skill of an action under the names its callers use.
	public int getSkillID(ActionIndex action) { return GetSkillIDForAction(action); }
	public int GetSkillIDbyAction(ActionIndex action) { return GetSkillIDForAction(action); }
	public int GetSkillIndex(ActionIndex action) { return GetSkillIDForAction(action); }
	public int GetGameSkillNO(ActionIndex action) { return GetSkillIDForAction(action); }
	public int GetDatasheetid(ActionIndex action) { return GetSkillIDForAction(action); }
	public int GetSkillIDWithoutFX(ActionIndex action) { return GetSkillIDForAction(action); }
	public int GetCurrentID(ActionIndex action) { return GetSkillIDForAction(action); }
	public int GetNumberData(ActionIndex action) { return GetSkillIDForAction(action); }

	// The action playing, and the action of a skill.
	public ActionIndex GetActionIndex() { return GetCurrentActionIndex(); }
	public ActionIndex GetMovingAction() { return GetCurrentActionIndex(); }
	public ActionIndex GetActionIndex(int skillID) { return GetActionIndexForSkill(skillID); }

	// Playing an action under the names its callers use.
	public SetActionResult PlayAction(ActionIndex action, bool loop = false, bool notifyIdle = true, float rotateTime = 0f,
		bool force = true, float speed = 1f, GameObject target = null, float fadeLength = 0.25f, float castTime = 1f,
		int skillNo = 0, List<AbstractLogic> targets = null, float delay = 0f) {
		return SetAction(action, loop, notifyIdle, rotateTime, force, speed, target, fadeLength, castTime, skillNo, targets, delay);
	}

	public SetActionResult DoAction(ActionIndex action, bool loop = false, bool notifyIdle = true, float rotateTime = 0f,
		bool force = true, float speed = 1f, GameObject target = null, float fadeLength = 0.25f, float castTime = 1f,
		int skillNo = 0, List<AbstractLogic> targets = null, float delay = 0f) {
		return SetAction(action, loop, notifyIdle, rotateTime, force, speed, target, fadeLength, castTime, skillNo, targets, delay);
	}

	public SetActionResult OnAction(ActionIndex action, bool loop = false, bool notifyIdle = true, float rotateTime = 0f,
		bool force = true, float speed = 1f, GameObject target = null, float fadeLength = 0.25f, float castTime = 1f,
		int skillNo = 0, List<AbstractLogic> targets = null, float delay = 0f) {
		return SetAction(action, loop, notifyIdle, rotateTime, force, speed, target, fadeLength, castTime, skillNo, targets, delay);
	}

	/// <summary>
	/// The delay the last action was set with: its hits come that late.
	/// </summary>
	public float GetMatDelay() {
		return matDelay;
	}

	float matDelay;

	/// <summary>
	/// The attack resource of an action (GetAttackResource at normal speed).
	/// </summary>
	public bool GetAttackData(ActionIndex action, ref GameDB.SAttackResource data, float delay = 0f) {
		return GetAttackResource(action, ref data);
	}

	// Mapping an action and its effect, as the appearance sets them up.
	public void SetupAction(ActionIndex actionIndex, string animName, bool loop,
		string sound, float soundTime, int skillID, string finishMethod,
		SceneResources.Prefab[] effectPrefabs = null, Vector3[] effectOffsetPos = null,
		bool lightOn = false, PlayMode playMode = PlayMode.DONT_CARE, GameDB.ActionDurationType checkEffectDuration = 0,
		float acionFinishTimer = 0f, float speed = 1f, string idleSound = null, List<RunSoundData> runSounds = null) {
		MapActionIndex(actionIndex, animName, loop, sound, soundTime, skillID, finishMethod, effectPrefabs, effectOffsetPos,
			lightOn, playMode, checkEffectDuration, acionFinishTimer, speed, idleSound, runSounds);
	}

	public bool SetupActionEffectInformation(ActionIndex actionIndex, GameDB.SAttackResource attackResource) {
		return SetActionResource(actionIndex, attackResource);
	}

	/// <summary>
	/// The body changed: its clip holder and the effect bones are looked up again.
	/// </summary>
	public void InitSkillEffect() {
		ClearAnimation();
		effectPosition = null;
	}

	public void SetFreeze(bool on) {
		PauseAction(on);
	}

	public void SetCullingType(AnimationCullingType cullingType) {
		SetAnimationCullingType(cullingType);
	}

	/// <summary>
	/// The object holding the clips (the body), or this object when there is none.
	/// </summary>
	public GameObject GetModelObject() {
		GetAnimation();
		GameObject obj = GetAnimationObject();
		return obj != null ? obj : gameObject;
	}

	public GameObject GetModel() { return GetModelObject(); }
	public GameObject GetObject() { return GetModelObject(); }

	/// <summary>
	/// Sets an action's play speed so that its clip lasts duration seconds.
	/// </summary>
	public void SetMotionSpeed(ActionIndex actionIndex, GameDB.ActionDurationType type, float duration) {
		ActionInfo info;
		if (!actionDatas.TryGetValue(actionIndex, out info)) {
			return;
		}
		GetAnimation();
		if (duration > 0f && IsAnimClipNameValid(info.animName)) {
			info.baseSpeed = _animation[info.animName].clip.length / duration;
			actionDatas[actionIndex] = info;
		}
	}

	public static bool IsSkillAction(ActionIndex action) { return IsSkill(action); }
	public static bool IsAction(ActionIndex action) { return isAction(action); }
	public static bool CheckAttackingAction(ActionIndex action) { return IsAttackAction(action); }
	/// <summary>
	/// An attack class picked for an auto attack: one of the combo attacks (0 for ATTACK1).
	/// </summary>
	public static bool IsValid_AttackClassIndex(int attackClassIndex) {
		return attackClassIndex >= 0 && attackClassIndex <= (int)ActionIndex.ATTACK5 - (int)ActionIndex.ATTACK1;
	}

	/// <summary>
	/// Whether the action is one whose hits are under way (an attack or a skill).
	/// </summary>
	public static bool IsActionActivationTiming(ActionIndex action) {
		return IsAttackAction(action);
	}

	/// <summary>
	/// None before any action is mapped; Playing while a one-shot action runs; Ready once it has
	/// finished or while a looping one plays, when another action may start.
	/// </summary>
	public ActionState GetActionState() {
		if (!IsAnimationDictValid()) {
			return ActionState.None;
		}
		if (!actionFinished && !currentActionData.loop && actionDatas.ContainsKey(currentAction)) {
			return ActionState.Playing;
		}
		return ActionState.Ready;
	}

	/// <summary>
	/// Plays the action only when it is mapped; otherwise the current one goes on (FAILED).
	/// </summary>
	public SetActionResult SetActionIfSuccess(ActionIndex action, bool loop, bool notifyIdle, float rotateTime, bool force,
		float speed, GameObject target, float fadeLength, ActionChannel channel, bool useAttackTime, List<AbstractLogic> targets) {
		if (!ActionMapped(action)) {
			return SetActionResult.FAILED;
		}
		return SetAction(action, loop, notifyIdle, rotateTime, force, speed, target, fadeLength, 1f, 0, targets);
	}

	/// <summary>
	/// A move or idle pose: played unless it is already the one playing.
	/// </summary>
	public SetActionResult RequestMoving(ActionIndex action, bool loop, bool notifyIdle, ActionPriority priority, bool force, ActionPriority nextPriority) {
		if (currentAction == action && !actionFinished) {
			return SetActionResult.ANIMATION_OK;
		}
		return SetAction(action, loop, notifyIdle, 0f, force);
	}

	// Who asked for a skill action.
	public enum CommandFrom {
		NONE = 0,
		USER = 1,
		AI = 2,
	}

	/// <summary>
	/// Plays a skill's action (the lobby pose among them); skillNo names the skill the action plays.
	/// The action's own sound plays with its clip.
	/// </summary>
	public SetActionResult SetSkillAction(ActionIndex action, bool loop, bool notifyIdle, AttackResult attackResult, bool force, SE sound,
		GameObject target, bool playSound, bool sendSignal, int skillNo, List<AbstractLogic> targets, CommandFrom from) {
		return SetAction(action, loop, notifyIdle, 0f, force, 1f, target, 0.25f, 1f, skillNo, targets);
	}

	// The names other logics give the mapping and look-ups above.
	public void AddActionAndAnimation(ActionIndex actionIndex, string animName, bool loop,
		string sound, float soundTime, int skillID, string finishMethod,
		SceneResources.Prefab[] effectPrefabs = null, Vector3[] effectOffsetPos = null,
		bool lightOn = false, PlayMode playMode = PlayMode.DONT_CARE, GameDB.ActionDurationType checkEffectDuration = 0,
		float acionFinishTimer = 0f, float speed = 1f, string idleSound = null, List<RunSoundData> runSounds = null) {
		MapActionIndex(actionIndex, animName, loop, sound, soundTime, skillID, finishMethod, effectPrefabs, effectOffsetPos, lightOn,
			playMode, checkEffectDuration, acionFinishTimer, speed, idleSound, runSounds);
	}
	public bool GetActionResourceData(ActionIndex actionIndex, ref GameDB.SAttackResource data, float speed = 1f) { return GetAttackResource(actionIndex, ref data, speed); }
	public float GetSkillAnimationLength(ActionIndex actionIndex) { return GetActionTotalTime(actionIndex); }
	public int GetGLSkillID(ActionIndex action) { return GetSkillIDForAction(action); }

	/// <summary>
	/// The action plays the given clip (a server-sent skill's animation).
	/// </summary>
	public void SetActionAnimation(ActionIndex actionIndex, string animName) {
		MapActionIndex(actionIndex, animName, false, null, 0f, GetSkillIDForAction(actionIndex), string.Empty);
	}

	/// <summary>
	/// A shown effect tinted by an attack element: it plays as any other prefab effect.
	/// </summary>
	public static GameObject ShowPrefabEffect(GameObject target, SceneResources.Prefab[] prefabs, Vector3[] offset,
		out bool isPoolObject, float speed, bool autoDelete, bool posOnUIRoot, AttackInGameData.ATTACK_ELEMENT element, int showIndex) {
		return ShowPrefabEffect(target, prefabs, offset, out isPoolObject, speed, autoDelete, posOnUIRoot, 0f, showIndex);
	}

	/// <summary>Plays the motion of an action by its index.</summary>
	public void PlayMotion(int motion) { SetAction((ActionIndex)motion); }
}
