/*
 * Drives an actor's animations and skill visuals. MapActionIndex records per-action clip settings
 * in actionDatas. Update watches the playing AnimationState to fire idle and run sounds and to
 * decide when a non-looping or animation-timed action is over. CheckActionFinished then sends the
 * action's finish message, at most once while hasTriggeredActionFinished stays set. Skill visuals
 * go through ShowSkillEffectBody, which starts the SetSkillEffect coroutine. That coroutine waits
 * out a start time scaled by the clip speed, spawns the main effect, may run RunBullet for up to
 * three bullet waves, and then plays an end effect. GetAnimation finds the Animation component
 * lazily, and ClearAnimation forces a fresh lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ActionObject : MonoBehaviour {
	/// <summary>
	/// Matches the showIndex default of ShowPrefabEffect, where any out-of-range index makes it
	/// pick a random prefab.
	/// </summary>
	public const int NULL_SHOW_INDEX = -1;
	const ActionIndex DEFAULT_ACTION_INDEX = default(ActionIndex);
	/// <summary>
	/// These strings name methods for Invoke, CancelInvoke and the string overloads of
	/// StartCoroutine and StopCoroutine, so renaming either method requires changing its string
	/// here.
	/// </summary>
	const string methodCheckActionFinishedByTimer = "CheckActionFinishedByTimer";
	const string METHOD_SetSkillEffect = "SetSkillEffect";

	/// <summary>
	/// Relies on enum declaration order: every member from Action_Skill_1 through Action_Skill_4
	/// counts, plus Action_Extra and Action_Special_Skill.
	/// </summary>
	public static bool IsSpellCast(ActionIndex action) {
		return (action >= ActionIndex.Action_Skill_1 && action <= ActionIndex.Action_Skill_4) || action == ActionIndex.Action_Extra || action == ActionIndex.Action_Special_Skill;
	}
	/// <summary>
	/// Its range runs to Action_Skill_4_Loop rather than Action_Skill_4, so it also covers any
	/// members declared between those two. Unlike IsSpellCast, it leaves out Extra and
	/// Special_Skill.
	/// </summary>
	public static bool IsSpellCasting(ActionIndex action) {
		return action >= ActionIndex.Action_Skill_1 && action <= ActionIndex.Action_Skill_4_Loop;
	}
	public static bool IsNormalAttack(ActionIndex action) {
		return action == ActionIndex.Action_Atk;
	}
	Transform trans;
	public Transform GetActionObjectTransform() {
		return trans;
	}

	/// <summary>
	/// A sound cue placed at a fixed time inside a looping clip; Update checks it once per frame
	/// against the time that has passed since the previous frame.
	/// </summary>
	public class RunSoundData {
		float time;
		string sound;

		public RunSoundData() {
			time = 0f;
			sound = null;
		}

		public RunSoundData(float time, string sound) {
			this.time = time;
			this.sound = sound;
		}

		/// <summary>
		/// Both times are wrapped into one clip length. When the window wraps past the end, both
		/// the head segment and the tail segment are tested. Example: maxTime 2, prevTime 1.9,
		/// curTime 2.1 wraps curTime to 0.1, so cues at 0.05 and at 1.95 both play. The bounds are
		/// inclusive, so a cue sitting exactly on a frame boundary can match on two frames in a
		/// row.
		/// </summary>
		public void CheckPlay(GameObject owner, float prevTime, float curTime, float maxTime) {
			prevTime %= maxTime;
			curTime %= maxTime;
			bool inRange;
			if (prevTime <= curTime) {
				inRange = prevTime <= time && time <= curTime;
			} else {
				inRange = (0f <= time && time <= curTime) || (prevTime <= time && time <= maxTime);
			}
			if (inRange) {
				AbstractSingleton<Sound>.Instance.PlayEffectSound(null, sound);
			}
		}
	}

	public enum PlayMode {
		DONT_CARE = 0,
		CROSS = 1,
		NONE = 2,
		PLAY_ONCE = 3,
		USE_ANIMATION_SPEED = 4,
	}

	/// <summary>
	/// The aliases share numeric values: OK and Change equal ANIMATION_OK, and None equals FAILED.
	/// Comparisons cannot tell them apart, and a switch cannot list both names of one value.
	/// </summary>
	public enum SetActionResult {
		FAILED = 0,
		ANIMATION_OK = 1,
		NO_ANIMATION = 2,
		// names the callers use: a clip started, or nothing was set
		OK = ANIMATION_OK,
		Change = ANIMATION_OK,
		None = FAILED,
		// an attack's after-delay was cancelled and no other action was forced
		CANCEL_NONE_USE = 3,
}

	/// <summary>
	/// Stored by value in actionDatas, so any edit has to be written back into the dictionary, as
	/// SetActionResource and UpdateActionDuration do.
	/// </summary>
	struct ActionInfo {
		public string animName;
		public bool loop;
		public string sound;
		public float soundTime;
		public int skillID;
		public string finishMethod;
		public SceneResources.Prefab[] effectPrefab;
		public Vector3[] effectOffsetPos;
		public bool lightOn;
		public PlayMode playMode;
		public GameDB.ActionDurationType checkEffectDuration;
		public GameDB.SAttackResource[] attackResource;
		public float actionFinishTimer;
		public float baseSpeed;

		public string idleSound;
		public List<RunSoundData> runSounds;

		public ActionInfo(string animName, bool loop, string sound, float soundTime, int skillID, string finishMethod, SceneResources.Prefab[] effectPrefab, Vector3[] effectOffsetPos, bool lightOn,
			PlayMode playMode = PlayMode.DONT_CARE, GameDB.ActionDurationType checkEffectDuration = GameDB.ActionDurationType.DURATION_MIN_TAB, 
			float actionFinishTimer = 0f, float speed = 1f, string idleSound = null, List<RunSoundData> runSounds = null) {
			this.animName = animName;
			this.loop = loop;
			this.sound = sound;
			this.soundTime = soundTime;
			this.skillID = skillID;
			this.finishMethod = finishMethod;
			this.effectPrefab = effectPrefab;
			this.effectOffsetPos = effectOffsetPos;
			this.lightOn = lightOn;
			this.playMode = playMode;
			this.checkEffectDuration = checkEffectDuration;
			// Starts as null. GetAttackResource returns false until SetActionResource stores a
			// one-element array here.
			this.attackResource = null;
			this.actionFinishTimer = actionFinishTimer;
			// A speed of 0 becomes 1, while any other value is kept as given; for example, 0.5
			// stays 0.5.
			this.baseSpeed = speed == 0f ? 1f : speed;
			this.idleSound = idleSound;
			this.runSounds = runSounds;
		}
	}

	/// <summary>
	/// Boxes the struct in a class so that the one-argument string StartCoroutine can carry it.
	/// SetSkillEffect hands this same instance to RunBullet, so both coroutines read one copy of
	/// effectData. The constructor copies the caller's struct.
	/// </summary>
	sealed class CoroutineData {
		public GameDB.SAttackResource effectData;

		public CoroutineData(ref GameDB.SAttackResource effectData) {
			this.effectData = effectData;
		}
	}

	/// <summary>
	/// Remembers a state that PlayMixAnim changed and the bones it added as mixing transforms, so
	/// RemoveAllMixTransform can undo them.
	/// </summary>
	sealed class AnimData {
		public AnimationState state;
		public List<Transform> mixNodes;

		public AnimData(AnimationState state, List<Transform> mixNodes) {
			this.state = state;
			this.mixNodes = mixNodes;
		}
	}

	Dictionary<ActionIndex, ActionInfo> actionDatas = new Dictionary<ActionIndex, ActionInfo>();
	/// <summary>
	/// Filled only for actions Action_Skill_1 to Action_Skill_4 by MapActionIndex. It maps a clip
	/// name back to its action.
	/// </summary>
	Dictionary<string, ActionIndex> animtion2Action = new Dictionary<string, ActionIndex>();
	public ActionIndex currentAction = ActionIndex.Action_Idle;
	/// <summary>
	/// BindActions keeps an entry only when the two indices differ; binding an action to itself
	/// removes its entry.
	/// </summary>
	Dictionary<ActionIndex, ActionIndex> playActionChangeMap = new Dictionary<ActionIndex, ActionIndex>();
	AnimationCullingType normalCullingType = AnimationCullingType.BasedOnRenderers;
	/// <summary>
	/// Static, so it is shared by every ActionObject. GetEffect stores each loaded result here,
	/// including a null one, and so loads each name at most once.
	/// </summary>
	static Dictionary<string, GameObject> cachedEffect = new Dictionary<string, GameObject>();

	AbstractLogic logic;
	Animation _animation;
	public AnimationClip testClip;

	ActionInfo currentActionData;
	AnimationState currentState;
	Dictionary<string, Transform> effectPosition;
	GameObject effectLight;
	bool actionFinished;
	bool animFinished;
	SceneResources scene;
	float lastPlayTime;
	float idleSoundRun;
	float randomIdleSound;
	bool hasCheckAction;
	float prevActionTime;
	/// <summary>
	/// Set by CheckActionFinished so that the finish message is sent only once while the flag stays
	/// true.
	/// </summary>
	bool hasTriggeredActionFinished;
	float pausedSpeed;
	bool isActionPaused;
	float actionStartTime;
	/// <summary>
	/// True only inside PrepareCoroutine. While it is set, RunBullet and SetSkillEffect stop at
	/// their first line.
	/// </summary>
	bool isPreparingCoroutine;
	Dictionary<string, AnimData> userPlayData;
	/// <summary>
	/// logic may be null if no AbstractLogic is attached; SetSkillEffect checks for that before
	/// choosing a sound.
	/// </summary>
	void Awake() {
		trans = transform;
		scene = AbstractSingleton<MainManager>.Instance.sceneResources;
		logic = GetComponent<AbstractLogic>();
	}
	void Start() {
	}

	void Update() {
		if (!animFinished) {
			if (currentAction != ActionIndex.Action_Idle) {
				if (currentState != null) {
					// A struct copy of the current action's settings, read for this frame only.
					ActionInfo data = currentActionData;
					if (data.loop) {
						// For looping actions, idleSound takes precedence: runSounds are checked
						// only when no idle sound is set.
						if (data.idleSound != null) {
							idleSoundRun += Time.deltaTime;
							if (idleSoundRun > randomIdleSound) {
								AbstractSingleton<Sound>.Instance.PlayEffectSound(gameObject, data.idleSound);
								randomGenIdleSound();
							}
						} else if (data.runSounds != null) {
							foreach (var sound in data.runSounds) {
								sound.CheckPlay(gameObject, prevActionTime, currentState.time, currentState.length);
							}
						}
						// Stored every frame for looping actions so the next CheckPlay call tests
						// just the time passed since this frame.
						prevActionTime = currentState.time;
					}
					// A non-looping clip ends when its state time reaches the clip length. The
					// zero value of the duration type finishes the action at once, and
					// DURATION_ANIM_TAB cross-fades to idle. Any other type leaves finishing to
					// someone else, for example SetSkillEffect for DURATION_EFFECT_TAB.
					if (!data.loop && currentState.time >= currentState.clip.length) {
						if (!animFinished) {
							animFinished = true;
							if (data.checkEffectDuration == 0)
								CheckActionFinished();
							else if (data.checkEffectDuration == GameDB.ActionDurationType.DURATION_ANIM_TAB)
								PlayDefaultAnimation();
						}
					} else
					if (data.loop && data.checkEffectDuration == GameDB.ActionDurationType.DURATION_ANIM_TAB) {
						if (currentState.time >= currentState.clip.length && !animFinished) {
							animFinished = true;
							PlayDefaultAnimation ();
						}
					}
				}
			}
		}

		// Editor preview: whenever the current clip differs from testClip, testClip is looped from
		// the start and becomes currentState.
		if (MainManager.Instance.editor) {
			if (_animation != null) {
				if (testClip != null) {
					if (currentState != null && currentState.clip.name != testClip.name) {
						AnimationState state = _animation[testClip.name];
						if (state != null) {
							state.wrapMode = WrapMode.Loop;
							state.speed = 1f;
							state.time = 0f;
							bool playing = _animation.Play(testClip.name);
							currentState = state;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Cross-fades to the Idle clip but leaves currentAction, currentState and currentActionData
	/// unchanged. It does nothing if Idle is unmapped or its clip name is invalid.
	/// </summary>
	void PlayDefaultAnimation() {
		AbstractSingleton<Logger>.Instance.DE_LOG("play default animation");
		ActionInfo actionInfo;
		if (actionDatas.TryGetValue(ActionIndex.Action_Idle, out actionInfo)) {
			GetAnimation();
			if (IsAnimClipNameValid(actionInfo.animName)) {
				AnimationState state = _animation[actionInfo.animName];
				state.wrapMode = actionInfo.loop ? WrapMode.Loop : WrapMode.Once;
				_animation.CrossFade(actionInfo.animName);
			}
		}
	}

	public GameObject GetAnimationObject() {
		if (_animation != null) {
			return _animation.gameObject;
		}
		return null;
	}

	public void SetAnimationCullingType(AnimationCullingType cullingType) {
		if (_animation != null) {
			_animation.cullingType = cullingType;
		}
	}

	public void StopAnimation() {
		GetAnimation();
		if (_animation != null) {
			_animation.Stop();
		}
	}

	/// <summary>
	/// Called by name through Invoke. If a looping action is still current, it requests the same
	/// action again through SetAction rather than finishing it. Otherwise it runs
	/// CheckActionFinished.
	/// </summary>
	void CheckActionFinishedByTimer() {
		AbstractSingleton<Logger>.Instance.DE_LOG("check action finished by timer " + name);
		hasCheckAction = false;
		if (currentAction != ActionIndex.Action_Idle && currentState != null && currentActionData.loop) {
			SetActionResult result = SetAction(currentAction, false, true, 0f, true, 1f, null, 0.25f, 1f);
		} else {
			CheckActionFinished();
		}
	}

	/// <summary>
	/// Cancels the pending Invoke only while hasCheckAction is true. Clearing the flag keeps later
	/// calls from cancelling a second time.
	/// </summary>
	void CancelActionFinishedByTimer() {
		if (hasCheckAction) {
			if (Logger.ENABLE_LOG) {
				AbstractSingleton<Logger>.Instance.DE_LOG("cancel check action finish " + name);
			}
			hasCheckAction = false;
			CancelInvoke(methodCheckActionFinishedByTimer);
		}
	}

	/// <summary>
	/// The pending timer is cancelled first, so it cannot fire after the action has already
	/// finished. An empty finishMethod sends no message, but the flag is still set.
	/// </summary>
	void CheckActionFinished() {
		CancelActionFinishedByTimer();
		if (!hasTriggeredActionFinished) {
			hasTriggeredActionFinished = true;
			if (currentActionData.finishMethod.Length > 0)
				gameObject.SendMessage(currentActionData.finishMethod);
		}
	}
	public ActionIndex GetCurrentAction() {
		return currentAction;
	}
	public bool IsActionFinished() {
		return hasTriggeredActionFinished;
	}

	/// <summary>
	/// When the object is re-enabled, a current looping action is requested again through
	/// SetAction. Non-looping actions are not restarted here.
	/// </summary>
	void OnEnable() {
		if (currentAction != ActionIndex.Action_Idle) {
			if (currentState != null && currentActionData.loop) {
				SetActionResult result = SetAction(currentAction, false, true, 0f, true, 1f, null, 0.25f, 1f);
			}
		}
	}
	/// <summary>
	/// Puts every mixed state back on layer 0 at weight 1, removes its mixing bones, disables it,
	/// and empties userPlayData.
	/// </summary>
	public void RemoveAllMixTransform() {
		if (userPlayData != null) {
			foreach (KeyValuePair<string, AnimData> i in userPlayData) {
				if (i.Value.state != null) {
					i.Value.state.layer = 0;
					i.Value.state.weight = 1f;
					if (i.Value.mixNodes != null) {
						foreach (Transform node in i.Value.mixNodes) {
							i.Value.state.RemoveMixingTransform(node);
						}
					}
					i.Value.state.enabled = false;
				}
			}
			userPlayData.Clear();
		}
	}

	/// <summary>
	/// Plays a clip as a blended layer over other animation. A null nodes list adds no mixing
	/// transforms. Named bones that cannot be found are logged and skipped. Without an
	/// AppearanceObject the list stays empty. It returns true once the state exists, whatever Play
	/// reports. A second call with the same animName replaces the earlier entry in userPlayData.
	/// </summary>
	public bool PlayMixAnim(string animName, int layer, bool loop, float weight, List<string> nodes) {
		GetAnimation();

		AnimationState state = _animation[animName];
		if (state == null) {
			AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Concat("Play user anim missing ", name, " ", animName));
			return false;
		}

		state.weight = weight;
		state.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
		state.layer = layer;
		state.blendMode = AnimationBlendMode.Blend;
		List<Transform> animNodes = null;
		if (nodes != null) {
			animNodes = new List<Transform>();
			AppearanceObject app = GetComponent<AppearanceObject>();
			if (app != null) {
				foreach (string node in nodes) {
					Transform nodeTransform = app.GetBoneByName(node);
					if (nodeTransform != null) {
						animNodes.Add(nodeTransform);
						state.AddMixingTransform(nodeTransform);
					} else {
						AbstractSingleton<Logger>.Instance.LOG_ERROR(string.Concat("missing mix node in mecanim:", name, " ", node));
					}
				}
			}
		}

		state.enabled = true;

		if (userPlayData == null)
			userPlayData = new Dictionary<string, AnimData>();
		userPlayData[animName] = new AnimData(state, animNodes);

		bool isPlaying = _animation.Play(animName);
		return true;
	}

	/// <summary>
	/// Searches only while _animation is null. It looks first under the AppearanceObject's resource
	/// body, then falls back to this object's own children.
	/// </summary>
	void GetAnimation() {
		if (_animation == null) {
			AppearanceObject appearanceObject = GetComponent<AppearanceObject>();
			if (appearanceObject != null && appearanceObject.GetResourceBody() != null) {
				_animation = appearanceObject.GetResourceBody().GetComponentInChildren<Animation>();
			} else {
				_animation = GetComponentInChildren<Animation>();
			}
		}
	}

	public void ClearAnimation() {
		_animation = null;
	}

	#region ProgramControlingSpeed
	/// <summary>
	/// Repeated calls with the same value return early, so a second pause cannot overwrite the
	/// saved speed with 0. If currentState changes while paused, the new state receives the saved
	/// speed on resume.
	/// </summary>
	public void PauseAction(bool on) {
		if (isActionPaused == on)
			return;
		isActionPaused = on;
		if (currentState != null) {
			if (isActionPaused) {
				pausedSpeed = currentState.speed;
				currentState.speed = 0f;
			} else {
				if (currentState != null) {
					currentState.speed = pausedSpeed;
				}
			}
		}
	}
	#endregion ProgramControlingSpeed

	/// <summary>
	/// Binding an action to itself clears any earlier mapping for it.
	/// </summary>
	public void BindActions(ActionIndex actionIndex, ActionIndex newActionIndex) {
		// The former cannot be the same with the latter
		if (actionIndex != newActionIndex) {
			playActionChangeMap[actionIndex] = newActionIndex;
		} else {
			playActionChangeMap.Remove(actionIndex);
		}
	}

	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so the next idle sound comes
	/// after a whole number of seconds from 5 to 9.
	/// </summary>
	void randomGenIdleSound() {
		randomIdleSound = UnityEngine.Random.Range(5, 10);
		idleSoundRun = 0f;
	}

	// from skill
	public float GetActionTotalTime(ActionIndex actionIndex) {
		// Returns 0 when the Animation component has not yet been found. This check runs before
		// GetAnimation, so this method never triggers the lookup.
		if (_animation == null)
			return 0f;
		ActionInfo info;
		if (!actionDatas.TryGetValue(actionIndex, out info)) {
			AbstractSingleton<Logger>.Instance.DE_LOG("Play acition missing!" + actionIndex);
			return 0f;
		}
		GetAnimation();
		if (IsAnimClipNameValid(info.animName)) {
			AnimationState state = _animation[info.animName];
			if (state != null) {
				// This is the raw clip length, not adjusted for playback speed.
				return state.clip.length;
			}
		}
		return 0f;
	}
	public float GetCurrentActionTotalTime() {
		return currentState == null ? 0f : currentState.clip.length;
	}

	public float GetActionTime() {
		// Returns the playback speed of the current state, or 0 when there is none.
		return currentState == null ? 0f : currentState.speed;
	}

	public void ChangeAnimationSpeed(float speed) {
		// Ignored while paused, so PauseAction(false) still restores the speed saved before the
		// pause.
		if (isActionPaused) {
			AbstractSingleton<Logger>.Instance.DE_LOG("not allowed to change pause speed " + gameObject.name);
			return;
		}

		if (currentState != null) {
			currentState.speed = speed;
		}
	}

	/// <summary>
	/// Writes the extra fields into the caller's struct through ref, then copies it into
	/// CoroutineData. Starting by name means StopCoroutine(METHOD_SetSkillEffect) can stop it.
	/// </summary>
	public void ShowSkillEffectBody(ref GameDB.SAttackResource attackData, GameDB.ActionDurationType checkEffectDuration = 0,
		float skillDuration = 0f, GameObject linkTarget = null, List<AbstractLogic> multiTargets = null) {
		attackData.checkEffectDuration = checkEffectDuration;
		attackData.realSkillDuration = skillDuration;
		attackData.linkTarget = linkTarget;
		attackData.multiTargets = multiTargets;

		StartCoroutine(METHOD_SetSkillEffect, new CoroutineData(ref attackData));
	}

	public static float GetDurationForParticleSystem(ParticleSystem ps) {
		// For example, a duration of 1, a start delay of 0.2 and a start lifetime of 0.5 give 1.7
		// seconds.
		return ps.duration + ps.startDelay + ps.startLifetime;
	}

	/// <summary>
	/// Reuses the pooled instance if it has one and instantiates the prefab otherwise. Setting the
	/// parent keeps world placement, so the prefab's local position and rotation are restored
	/// afterwards. With usePosAsLocalPosition, pos and unit scale replace the saved position. With
	/// autoDelete, BoxEffect gets either the given duration or the longest particle system
	/// duration. A pooled object is activated after positioning and then released with Unclaim.
	/// </summary>
	public static GameObject ShowPrefabEffectBody(GameObject target, GameObject prefab,
		bool usePosAsLocalPosition, Vector3 pos, float speed = 1f,
		bool autoDelete = false, bool posOnUIRoot = false, float duration = 0f,
		SceneResources.PoolObject objectInPool = null) {
		GameObject obj = objectInPool != null ? objectInPool.obj : null;
		if (obj == null) {
			obj = Object.Instantiate(prefab) as GameObject;
		}

		Transform tobj = objectInPool != null && objectInPool.transform ? objectInPool.transform : obj.transform;
		Vector3 localPos = tobj.localPosition;
		Quaternion localRot = tobj.localRotation;

		if (target) {
			tobj.parent = target.transform;
		}

		if (usePosAsLocalPosition) {
			tobj.localPosition = pos;
			tobj.localScale = Vector3.one;
		} else {
			tobj.localPosition = localPos;
		}
		tobj.localRotation = localRot;

		if (AbstractSingleton<Preference>.Instance.IsEffectSoundOn) {
			if (obj.audio != null) {
				obj.audio.Play();
			}
		}

		if (posOnUIRoot) {
			GameObject uiRoot = GameObject.Find("UIRoot");
			if (uiRoot) {
				tobj.parent = uiRoot.transform;
			}
		}

		if (objectInPool != null)
			objectInPool.obj.SetActive(true);

		BoxEffect boxEffect = objectInPool != null && objectInPool.boxEffect ? objectInPool.boxEffect : obj.GetComponent<BoxEffect>();
		if (autoDelete) {
			if (boxEffect == null) {
				boxEffect = obj.AddComponent<BoxEffect>();
			}
			if (duration > 0f) {
				boxEffect.durationTime = duration;
			} else {
				float maxDelayed = 0f;
				ParticleSystem[] pss = obj.GetComponentsInChildren<ParticleSystem>();
				foreach (ParticleSystem ps in pss) {
					maxDelayed = Mathf.Max(maxDelayed, GetDurationForParticleSystem(ps));
				}
				boxEffect.durationTime = maxDelayed;
			}
			boxEffect.Start();
		}

		ChangeEffectSpeed(obj, speed);

		if (objectInPool != null) {
			if (boxEffect != null) {
				boxEffect.Start();
			}
			objectInPool.Unclaim();
		}

		return obj;
	}

	public static GameObject ShowPrefabEffect(GameObject target, SceneResources.Prefab[] prefabs, Vector3[] offset,
		out bool isPoolObject, float speed = 1f,
		bool autoDelete = false, bool posOnUIRoot = false, float duration = 0f, int showIndex = -1) {
		isPoolObject = false;
		if (prefabs == null || prefabs.Length == 0)
			return null;

		SceneResources scene = MainManager.Instance.sceneResources;
		if (scene != null) {
			// A showIndex inside the array picks that prefab; anything else, including the default
			// -1, picks one at random.
			int show = showIndex >= 0 && showIndex < prefabs.Length ? showIndex : Random.Range(0, prefabs.Length);
			int prefabIndex = (int)prefabs[show];
			GameObject prefab = scene.resources[prefabIndex];
			if (prefab == null) {
				AbstractSingleton<Logger>.Instance.LOG_ERROR("Can't find prefab: " + prefabs[show]);
				return null;
			}
			// If the offset array is shorter than the chosen index, offset[0] is used. Example:
			// with 3 prefabs, one offset and show 2, offset[0] applies. A non-null but empty array
			// leaves the offset at zero, and because offset is non-null it still becomes the local
			// position.
			Vector3 effectOffset = Vector3.zero;
			if (offset != null && offset.Length > show) {
				effectOffset = offset[show];
			} else if (offset != null && offset.Length > 0) {
				effectOffset = offset[0];
			}

			SceneResources.PoolObject objectInPool = scene.GetPoolObject(prefabs[show], false);
			isPoolObject = objectInPool != null;
			return ShowPrefabEffectBody(target, prefab, offset != null, effectOffset, speed, autoDelete, posOnUIRoot, duration, objectInPool);
		}

		return null;
	}

	/// <summary>
	/// Only true has an effect; false does nothing and sends no message.
	/// </summary>
	void ShowEffectLight(bool on) {
		if (on) {
			if (effectLight != null) {
				effectLight.SendMessage("OnActionLight");
			}
		}
	}

	/// <summary>
	/// Only clip names of Action_Skill_1 to Action_Skill_4 are in the map; any other name yields
	/// Action_Empty.
	/// </summary>
	public ActionIndex GetActionIndexByAnimName(string animName) {
		ActionIndex index = ActionIndex.Action_Empty;
		if (animtion2Action.TryGetValue(animName, out index)) {
			return index;
		}

		return ActionIndex.Action_Empty;
	}

	/// <summary>
	/// Replaces any earlier resource with a one-element array and caches the bones named by both
	/// effect positions. It then queues the effects and sounds for preload. Target effects are
	/// pooled with this object as owner when the skill's TargetEffectMax is above 0.
	/// </summary>
	public bool SetActionResource(ActionIndex actionIndex, GameDB.SAttackResource attackResource) {
		ActionInfo actionInfo;
		if (!actionDatas.TryGetValue(actionIndex, out actionInfo)) {
			AbstractSingleton<Logger>.Instance.DE_LOG("the action is not in the animation list for this actor, actionIndex: " + actionIndex);
			return false;
		}
		actionInfo.attackResource = new GameDB.SAttackResource[1];
		actionInfo.attackResource[0] = attackResource;
		actionDatas[actionIndex] = actionInfo;
		PrepareEffectPosition (attackResource.effectPosition);
		PrepareEffectPosition (attackResource.effectPosition2);
		GameDB.Skills skillData;
		AbstractSingleton<GameDB>.Instance.GetData(actionInfo.skillID, out skillData);

		InsertNewEffectForPreload (scene, ref attackResource, this, skillData.TargetEffectMax > 0);
		return true;
	}

	/// <summary>
	/// Caches one bone by name. Names that cannot be resolved are not stored, and a later call with
	/// the same name overwrites the entry.
	/// </summary>
	void PrepareEffectPosition(string effectPosition) {
		if (!string.IsNullOrEmpty(effectPosition)) {
			if (this.effectPosition == null) {
				this.effectPosition = new Dictionary<string, Transform>();
			}
			Transform node = null;
			AppearanceObject appearObj = GetComponent<AppearanceObject>();
			if (appearObj != null) {
				node = appearObj.GetBoneByName(effectPosition);
			} else {
				node = AppearanceObject.FindBone(effectPosition, GetActionObjectTransform());
			}
			if (node != null) {
				this.effectPosition[effectPosition] = node;
			}
		}
	}

	/// <summary>
	/// Chooses the pool owner for each resource. The main, second, end and bullet effects always
	/// use ownerForPool. Target and first-target effects use it when linked or when allUsePool is
	/// set. Their end effects use it only with allUsePool. The ground target effect never does.
	/// </summary>
	public static void InsertNewEffectForPreload(SceneResources sceneResource, ref GameDB.SAttackResource data, UnityEngine.Object ownerForPool = null, bool allUsePool = false) {
		if (sceneResource != null) {
			sceneResource.InsertNewEffectForPreload(data.effectResource, ownerForPool);
			sceneResource.InsertNewEffectForPreload(data.effectResource2, ownerForPool);
			sceneResource.InsertNewEffectForPreload(data.endEffectResource, ownerForPool);
			sceneResource.AddAudioClipToLoadList(data.sound);
			sceneResource.AddAudioClipToLoadList(data.soundFemale);
			sceneResource.AddAudioClipToLoadList(data.beHitSound);
			if (data.targetEffectLink) {
				sceneResource.InsertNewEffectForPreload(data.targetEffectResource, ownerForPool);
			} else {
				sceneResource.InsertNewEffectForPreload(data.targetEffectResource, allUsePool ? ownerForPool : null);
			}
			sceneResource.InsertNewEffectForPreload(data.targetEndEffectResource, allUsePool ? ownerForPool : null);
			if (data.firstTargetEffectLink) {
				sceneResource.InsertNewEffectForPreload(data.firstTargetEffectResource, ownerForPool);
			} else {
				sceneResource.InsertNewEffectForPreload(data.firstTargetEffectResource, allUsePool ? ownerForPool : null);
			}
			sceneResource.InsertNewEffectForPreload(data.firstTargetEndEffectResource, allUsePool ? ownerForPool : null);
			sceneResource.InsertNewEffectForPreload(data.bulletEffectResource, ownerForPool);
			sceneResource.InsertNewEffectForPreload(data.groundTargetEffectResource, null);
		}
	}

	/// <summary>
	/// Returns Action_Empty and stores nothing when the clip name does not map to a skill action.
	/// </summary>
	public ActionIndex SetActionResource(string animName, GameDB.SAttackResource attackResource) {
		ActionIndex index = GetActionIndexByAnimName(animName);
		if (index != ActionIndex.Action_Empty) {
			SetActionResource(index, attackResource);
		}
		return index;
	}

	/// <summary>
	/// Overwrites any earlier entry for the index, including a stored attackResource. If two skill
	/// actions share a clip name, the later one wins in animtion2Action.
	/// </summary>
	public void MapActionIndex(ActionIndex actionIndex, string animName, bool loop,
		string sound, float soundTime, int skillID, string finishMethod,
		SceneResources.Prefab[] effectPrefabs = null, Vector3[] effectOffsetPos = null,
		bool lightOn = false, PlayMode playMode = PlayMode.DONT_CARE, GameDB.ActionDurationType checkEffectDuration = 0,
		float acionFinishTimer = 0f, float speed = 1f, string idleSound = null, List<RunSoundData> runSounds = null) {
		actionDatas[actionIndex] = new ActionInfo(animName, loop, sound, soundTime, skillID, finishMethod, effectPrefabs, effectOffsetPos,
			lightOn, playMode, checkEffectDuration, acionFinishTimer, speed, idleSound, runSounds);
		if (ActionIndex.Action_Skill_1 <= actionIndex && actionIndex <= ActionIndex.Action_Skill_4) {
			animtion2Action[animName] = actionIndex;
		}
	}

	/// <summary>
	/// Only changes how and when the action finishes; the clip and effect settings stay as they
	/// were.
	/// </summary>
	public void UpdateActionDuration(ActionIndex actionIndex, GameDB.ActionDurationType checkEffectDuration = 0,
		float acionFinishTimer = 0f) {
		ActionInfo actionInfo;
		if (!actionDatas.TryGetValue(actionIndex, out actionInfo)) {
			AbstractSingleton<Logger>.Instance.DE_LOG("the action is not in the animation list for this actor, actionIndex: " + actionIndex);
			return;
		}
		actionInfo.checkEffectDuration = checkEffectDuration;
		actionInfo.actionFinishTimer = acionFinishTimer;
		actionDatas[actionIndex] = actionInfo;
	}

	/// <summary>
	/// Leaves the cached effect bones and playActionChangeMap untouched.
	/// </summary>
	public void ClearActionData() {
		actionDatas.Clear();
		animtion2Action.Clear();
	}

	public bool IsAnimationDictValid() {
		return actionDatas.Count > 0;
	}

	public int GetSkillIDForAction(ActionIndex actionIndex) {
		ActionInfo actionInfo;
		if (!actionDatas.TryGetValue(actionIndex, out actionInfo)) {
			return 0;
		}
		return actionInfo.skillID;
	}

	/// <summary>
	/// Returns the first match in dictionary enumeration order, or Action_Empty when no action uses
	/// the skill.
	/// </summary>
	public ActionIndex GetActionIndexForSkill(int skill) {
		foreach (KeyValuePair<ActionIndex, ActionInfo> us in actionDatas) {
			ActionInfo actionInfo = us.Value;
			if (actionInfo.skillID == skill) {
				return us.Key;
			}
		}
		return ActionIndex.Action_Empty;
	}

	public bool GetAttackResource(ActionIndex actionIndex, ref GameDB.SAttackResource data, float speed = 1f) {
		ActionInfo actionInfo;
		if (!actionDatas.TryGetValue(actionIndex, out actionInfo)) {
			AbstractSingleton<Logger>.Instance.DE_LOG("the action is not in the animation list for this actor, actionIndex: " + actionIndex);
			return false;
		}
		// Only the first stored resource is ever returned.
		if (actionInfo.attackResource == null) {
			return false;
		}
		// data is a copy of the stored resource, so SetSpeedScale does not change the mapped entry.
		data = actionInfo.attackResource[0];
		data.SetSpeedScale(speed);
		return true;
	}

	public bool ActionMapped(ActionIndex actionIndex) {
		ActionInfo actionInfo;
		return actionDatas.TryGetValue(actionIndex, out actionInfo);
	}

	/// <summary>
	/// Pooled effects restart their BoxEffect right away, while new ones get the fadeOut flag
	/// instead. The finish callback and its data are set in both cases. A null effect is ignored.
	/// </summary>
	void ApplyEffectDuration(GameObject effect, float duration, bool fadeOut = true, CallbackHandler finishedEvent = null,
		string bulletFinishedCallbackData = "", SceneResources.PoolObject poolObject = null) {
		if (effect == null)
			return;
		BoxEffect boxEffect = poolObject != null && poolObject.boxEffect != null ? poolObject.boxEffect : effect.GetComponent<BoxEffect>();
		if (boxEffect == null) {
			boxEffect = effect.AddComponent<BoxEffect>();
		}
		boxEffect.durationTime = duration;
		if (poolObject != null) {
			boxEffect.Start();
		} else {
			boxEffect.fadeOut = fadeOut;
		}
		boxEffect.finishedEvent = finishedEvent;
		boxEffect.finishedEventData = bulletFinishedCallbackData;
	}

	/// <summary>
	/// Fires at least one bullet. Bullet i retargets to multiTargets[i] when such an entry exists
	/// and otherwise keeps the last target used. Example: effectCount 3 with two targets sends
	/// bullet 2 at the second target. The caller's linkTarget is restored at the end.
	/// </summary>
	void StartBullet(ref GameDB.SAttackResource effectData, int hitIndex, Vector3 firstPos) {
		if (!string.IsNullOrEmpty(effectData.bulletEffectResource)) {
			int count = Mathf.Max(1, effectData.effectCount);
			GameObject linkTarget = effectData.linkTarget;
			for (int i = 0; i < count; i++) {
				if (effectData.multiTargets != null && effectData.multiTargets.Count > i) {
					effectData.linkTarget = effectData.multiTargets[i].gameObject;
				}
				SceneResources.PoolObject poolObject = null;
				GameObject bullet = SetEffectResource(effectData.bulletEffectResource, ref effectData, out poolObject, i, false, true, hitIndex);
				EffectMove effectMove = bullet.GetComponent<EffectMove>();
				if (effectMove != null && effectData.fixFlyTargetPos) {
					effectMove.SetOffset(firstPos);
				}
				CallbackHandler finishedEvent = string.IsNullOrEmpty(effectData.bulletFinishedCallbackMethod) ? null
					: new CallbackHandler(gameObject, effectData.bulletFinishedCallbackMethod, false);
				ApplyEffectDuration(bullet, (float)effectData.duration, true, finishedEvent, effectData.bulletFinishedCallbackData, poolObject);
				if (poolObject != null) {
					poolObject.Unclaim();
				}
			}
			effectData.linkTarget = linkTarget;
		}
	}

	IEnumerator RunBullet(CoroutineData argu) {
		if (isPreparingCoroutine)
			yield break;

		// The start position is captured once, before the wait, so a fixFlyTargetPos offset
		// ignores any movement of the target during the delay.
		Vector3 firstPos = argu.effectData.linkTarget != null ? argu.effectData.linkTarget.transform.position : GetActionObjectTransform().position;
		float playbackSpeed = argu.effectData.GetPlaybackSpeed();
		float lastTime = AbstractSingleton<MainManager>.Instance.GetTime();
		float waitTime = (float)argu.effectData.bulletStartTime;
		while (true) {
			yield return new WaitForSeconds(0.05f);
			float speedScale = 1f;
			// While the effect's action is still current, elapsed time is scaled by clip speed
			// over the effect's playback speed. Example: bulletStartTime 0.3, playback speed 1 and
			// clip speed 2 use up 0.1 per 0.05-second poll, so the bullets fire after about 0.15
			// seconds. A paused clip (speed 0) holds the countdown.
			if (argu.effectData.currentActionIndex == (int)GetCurrentAction() && currentState != null) {
				speedScale = currentState.speed / playbackSpeed;
			}
			float now = AbstractSingleton<MainManager>.Instance.GetTime();
			waitTime -= (now - lastTime) * speedScale;
			lastTime = now;
			if (waitTime <= 0f)
				break;
		}

		int hitIndex = 0;
		StartBullet(ref argu.effectData, hitIndex++, firstPos);
		// Later waves wait unscaled seconds. A wave fires only if its start time is later than the
		// previous wave's. Example: 0.3, 0.5, 0.4 fires the second wave 0.2 seconds after the
		// first and skips the third.
		double delay = argu.effectData.bulletStartTime2 - argu.effectData.bulletStartTime;
		if (delay > 0) {
			yield return new WaitForSeconds((float)delay);
			StartBullet(ref argu.effectData, hitIndex++, firstPos);
			delay = argu.effectData.bulletStartTime3 - argu.effectData.bulletStartTime2;
			if (delay > 0) {
				yield return new WaitForSeconds((float)delay);
				StartBullet(ref argu.effectData, hitIndex++, firstPos);
			}
		}
	}

	/// <summary>
	/// With the flag set, each coroutine reaches its opening yield break during StartCoroutine, so
	/// it ends before StopCoroutine runs.
	/// </summary>
	public void PrepareCoroutine() {
		isPreparingCoroutine = true;
		GameDB.SAttackResource data = new GameDB.SAttackResource();
		StartCoroutine(METHOD_SetSkillEffect, new CoroutineData(ref data));
		StopCoroutine(METHOD_SetSkillEffect);
		StartCoroutine("RunBullet", new CoroutineData(ref data));
		StopCoroutine("RunBullet");
		isPreparingCoroutine = false;
	}

	IEnumerator SetSkillEffect(CoroutineData argu) {
		if (isPreparingCoroutine)
			yield break;

		float playbackSpeed = argu.effectData.GetPlaybackSpeed();
		string sound = argu.effectData.sound;
		// The female sound is used only when logic exists, reports not male, and a female sound is
		// set.
		if (logic != null && !logic.IsMale() && !string.IsNullOrEmpty(argu.effectData.soundFemale)) {
			sound = argu.effectData.soundFemale;
		}
		if (!string.IsNullOrEmpty(sound)) {
			AbstractSingleton<Sound>.Instance.PlayEffectSound(gameObject, sound, 1f, (float)argu.effectData.soundTime);
		}
		// The bullets run in their own coroutine, so their timer counts down alongside this one.
		if (!string.IsNullOrEmpty(argu.effectData.bulletEffectResource)) {
			StartCoroutine(RunBullet(argu));
		}
		float lastTime = AbstractSingleton<MainManager>.Instance.GetTime();
		float waitTime = (float)argu.effectData.startTime;
		while (true) {
			yield return new WaitForSeconds(0.05f);
			float speedScale = 1f;
			// Uses the same speed-scaled countdown as RunBullet, here against startTime.
			if (argu.effectData.currentActionIndex == (int)GetCurrentAction() && currentState != null) {
				speedScale = currentState.speed / playbackSpeed;
			}
			float now = AbstractSingleton<MainManager>.Instance.GetTime();
			waitTime -= (now - lastTime) * speedScale;
			lastTime = now;
			if (waitTime <= 0f)
				break;
		}

		bool hasEffectPos = false;
		Vector3 effectPos = Vector3.zero;
		SceneResources.PoolObject poolObject = null;
		GameObject effect = SetEffectResource(argu.effectData.effectResource, ref argu.effectData, out poolObject, 0, argu.effectData.effectLink, false, 0);
		float duration = (float)argu.effectData.duration;
		if (effect != null) {
			effectPos = effect.transform.position;
			hasEffectPos = true;
			// A nonzero real skill duration can lengthen a looping effect. Whether an effect loops
			// is cached by resource name in the stage's map after checking its particle systems
			// once. Example: a real duration of 3 with startTime 0.5 gives a looping effect 2.5
			// seconds. Non-looping effects, or a missing stageObject, keep effectData.duration.
			if (argu.effectData.realSkillDuration != 0f) {
				bool isLoop = false;
				if (AbstractSingleton<MainManager>.Instance.stageObject != null) {
					if (!AbstractSingleton<MainManager>.Instance.stageObject.GetLoopEffectMap().TryGetValue(argu.effectData.effectResource, out isLoop)) {
						isLoop = false;
						foreach (ParticleSystem ps in effect.GetComponentsInChildren<ParticleSystem>()) {
							if (ps.loop) {
								isLoop = true;
							}
						}
						AbstractSingleton<MainManager>.Instance.stageObject.GetLoopEffectMap()[argu.effectData.effectResource] = isLoop;
					}
				}
				if (isLoop && argu.effectData.realSkillDuration > (float)argu.effectData.startTime) {
					duration = argu.effectData.realSkillDuration - (float)argu.effectData.startTime;
				}
			}
		}
		// Also called when no effect was spawned; it returns at once, but the coroutine still
		// waits the full duration.
		ApplyEffectDuration(effect, duration, true, null, string.Empty, poolObject);
		if (poolObject != null) {
			poolObject.Unclaim();
		}
		yield return new WaitForSeconds(duration);

		// The end effect appears where the main effect was. Its duration is the longest particle
		// system time divided by the playback speed; for example, 1.7 at speed 2 gives 0.85.
		if (!string.IsNullOrEmpty(argu.effectData.endEffectResource)) {
			SceneResources.PoolObject endPoolObject = null;
			GameObject endEffect = SetEffectResource(argu.effectData.endEffectResource, ref argu.effectData, out endPoolObject, 0, false, false, 0);
			if (endEffect != null) {
				if (hasEffectPos) {
					endEffect.transform.position = effectPos;
				}
				float endDuration = 0f;
				foreach (ParticleSystem ps in endEffect.GetComponentsInChildren<ParticleSystem>()) {
					endDuration = Mathf.Max(endDuration, GetDurationForParticleSystem(ps));
				}
				float endSpeed = argu.effectData.GetPlaybackSpeed();
				if (endSpeed != 1f && endSpeed > 0f) {
					endDuration /= endSpeed;
				}
				ApplyEffectDuration(endEffect, endDuration, true, null, string.Empty, endPoolObject);
				if (endPoolObject != null) {
					endPoolObject.Unclaim();
				}
				yield return new WaitForSeconds(endDuration);
			}
		}

		// Finishing for DURATION_EFFECT_TAB happens only here, after the main effect and any end
		// effect; Update leaves this type alone.
		if (argu.effectData.checkEffectDuration == GameDB.ActionDurationType.DURATION_EFFECT_TAB) {
			CheckActionFinished();
		}
	}

	/// <summary>
	/// Preloaded scene resources are used first. Any other name is loaded once into the static
	/// cache, and a failed load is cached as null and never retried.
	/// </summary>
	public GameObject GetEffect(string effectName) {
		if (scene != null) {
			GameObject effect = scene.GetResource(effectName);
			if (effect != null) {
				return effect;
			}
		}
		if (string.IsNullOrEmpty(effectName)) {
			return null;
		}
		AbstractSingleton<Logger>.Instance.DE_LOG("load effect not preloaded: " + effectName);
		if (!cachedEffect.ContainsKey(effectName)) {
			GameObject obj = AbstractSingleton<ResourceManager>.Instance.Load(effectName, typeof(GameObject), false, null) as GameObject;
			cachedEffect.Add(effectName, obj);
		}
		return cachedEffect[effectName];
	}
}
