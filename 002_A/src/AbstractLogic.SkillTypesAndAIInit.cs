using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skill, effect and item records the other pieces use, the hit step that hands an attack to
/// its target, and the names under which the pieces reach this character's components.
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>
	/// A skill's table row together with the attack resource (animation, hit frames, effects)
	/// that plays it.
	/// </summary>
	public struct SFullSkillData
	{
		public GameDB.Skills skillData;
		public GameDB.SAttackResource attackData;
	}

	/// <summary>
	/// One skill effect on this character: it lasts the skill's Duration from the moment it is
	/// added; a Duration of 0 or less keeps it until it is removed.
	/// </summary>
	public class SkillEffect
	{
		public GameDB.Skills skillData;
		public GameDB.Skills.FlagTarget targetMode;
		public float startTime;
		public float duration;
		private int tempImmuneFlag;

		public SkillEffect(ref GameDB.Skills skillData, GameDB.Skills.FlagTarget targetMode, int tempImmuneFlag)
		{
			this.skillData = skillData;
			this.targetMode = targetMode;
			this.tempImmuneFlag = tempImmuneFlag;
			startTime = AbstractSingleton<MainManager>.Instance.GetTime();
			duration = skillData.Duration;
		}

		public GameDB.Skills data
		{
			get { return skillData; }
		}

		public bool IsFinished()
		{
			return duration > 0f && AbstractSingleton<MainManager>.Instance.GetTime() - startTime >= duration;
		}

		public bool HasImmune(int targetMode)
		{
			return (tempImmuneFlag & targetMode) != 0;
		}
	}

	/// <summary>
	/// A potion slot of the stage: count is how many were used, availableCount how many the slot
	/// held at the start.
	/// </summary>
	public class UsedItemData
	{
		public CommonItem item;
		public int count;
		public int availableCount;
		public int potionSlot;

		public UsedItemData(CommonItem item, int availableCount, int potionSlot)
		{
			this.item = item;
			this.availableCount = availableCount;
			this.potionSlot = potionSlot;
		}
	}

	/// <summary>
	/// The status icon shown over the character for one skill effect flag.
	/// </summary>
	public class SkillEffectInfo
	{
		public SceneResources.Prefab prefab;
		public Vector3 offsetPos;

		public SkillEffectInfo(SceneResources.Prefab prefab, Vector3 offsetPos)
		{
			this.prefab = prefab;
			this.offsetPos = offsetPos;
		}
	}

	/// <summary>
	/// The effect object shown for one skill effect flag.
	/// </summary>
	public class SkillEffectObject
	{
		public GameObject effect;
		public bool isPoolObject;

		public SkillEffectObject(GameObject effect, bool isPoolObject)
		{
			this.effect = effect;
			this.isPoolObject = isPoolObject;
		}
	}

	/// <summary>
	/// A global effect in force on this character (air, cold, water, showers): the skill that
	/// gives it; CleanupData ends its hits.
	/// </summary>
	public class GlobalEffectData
	{
		public int skillID;
		public GlobalEffect effectType;
		public bool cleaned;

		public GlobalEffectData(int skillID, GlobalEffect effectType)
		{
			this.skillID = skillID;
			this.effectType = effectType;
		}

		public void CleanupData()
		{
			cleaned = true;
		}
	}

	/// <summary>
	/// A material's shader, colours and render queue before an effect changed them.
	/// </summary>
	public class CachedMaterial
	{
		public Shader shader;
		public Color color;
		public Color color2;
		public int renderQueue;

		public CachedMaterial(Shader shader, Color color, Color color2, int renderQueue)
		{
			this.shader = shader;
			this.color = color;
			this.color2 = color2;
			this.renderQueue = renderQueue;
		}
	}

	/// <summary>
	/// One hit of an attack on one target, waited for and handed over by RunDestroyProcess.
	/// </summary>
	public class RunDestroyProcessParam
	{
		public int hitIndex;
		public GameObject targetObject;
		public ActionIndex actionIndex;
		public SFullSkillData fullSkillData;
		public HitType hitType;
		public GameObject mainTarget;
		public object data;

		public RunDestroyProcessParam(int hitIndex, GameObject targetObject, ActionIndex actionIndex, ref SFullSkillData fullSkillData,
			HitType hitType, GameObject mainTarget, object data)
		{
			this.hitIndex = hitIndex;
			this.targetObject = targetObject;
			this.actionIndex = actionIndex;
			this.fullSkillData = fullSkillData;
			this.hitType = hitType;
			this.mainTarget = mainTarget;
			this.data = data;
		}
	}

	public class AttackUpdateParam
	{
	}

	public class BlinkEffectParam
	{
		public Color color;
		public Color color2;
		public float duration;
		public float startTime;
	}

	public class DamageEffectParam
	{
		public Color color;
		public Color destColor;
		public float duration;
		public List<Material> materials;

		public DamageEffectParam(Color color, Color destColor, float duration, List<Material> materials)
		{
			this.color = color;
			this.destColor = destColor;
			this.duration = duration;
			this.materials = materials;
		}
	}

	public class FlashActionParam
	{
		public Color color;
		public float period;

		public FlashActionParam(Color color, float period)
		{
			this.color = color;
			this.period = period;
		}
	}

	public class ShakeActionParam
	{
		public float duration;
		public float distance;
		public int repeatCount;
		public GameObject target;
		public bool isWorld;

		public ShakeActionParam(float duration, float distance, int repeatCount, GameObject target, bool isWorld)
		{
			this.duration = duration;
			this.distance = distance;
			this.repeatCount = repeatCount;
			this.target = target;
			this.isWorld = isWorld;
		}
	}

	public class BlinkSettings
	{
		public float oneBlinkPeriod;
		public float blinkDuration;
	}

	public class HitRecord
	{
	}

	public class StatusEffectEntry
	{
	}

	public class MaterialState
	{
	}

	public class BlinkState
	{
	}

	public bool IsDead()
	{
		return isDead || state == LogicState.DEATH || state == LogicState.DEAD;
	}

	public Transform GetTransform()
	{
		return transform;
	}

	/// <summary>
	/// The attacker's parameters, whose formulas give the damage a hit does.
	/// </summary>
	public Parameter GetEffectSource()
	{
		return parameter;
	}

	public Dictionary<ActionIndex, UsedItemData> GetUsedItem()
	{
		return usedItems;
	}

	/// <summary>
	/// A skill button: the action goes to the head of the queue, where the attack takes it from.
	/// The player keeps its pressed buttons as well (its override), so its semi-auto attack starts.
	/// </summary>
	public virtual void PressSkillButton(ActionIndex actionIndex, bool pressed = true)
	{
		if (!pressed)
		{
			return;
		}
		actionQueue.Clear();
		actionQueue.Enqueue(actionIndex);
		SetActionFromInput(actionIndex, true);
	}

	protected bool UseAttackSkill(bool skillDataIsMine, List<AbstractLogic> targets)
	{
		return Attack(true, targets);
	}

	/// <summary>
	/// The next action: the queued one, else the first attack.
	/// </summary>
	protected virtual ActionIndex DequeueAction(ref List<AbstractLogic> targets)
	{
		if (actionQueue.Count > 0)
		{
			return actionQueue.Dequeue();
		}
		return ActionIndex.ATTACK1;
	}

	/// <summary>
	/// Waits for the attack's hit time, then hands the hit to the target (the attack target when
	/// none is given), which takes its damage in BeAttacked.
	/// </summary>
	protected IEnumerator RunDestroyProcess(RunDestroyProcessParam param)
	{
		float hitTime = (float)param.fullSkillData.attackData.hitFrame;
		if (hitTime > 0f)
		{
			yield return new WaitForSeconds(hitTime);
		}
		GameObject targetObject = param.targetObject;
		if (targetObject == null && attackTarget != null)
		{
			targetObject = attackTarget.gameObject;
		}
		if (targetObject == null)
		{
			yield break;
		}
		AbstractLogic target = targetObject.GetComponent<AbstractLogic>();
		if (target == null || target.IsDead())
		{
			yield break;
		}
		target.BeAttacked(this, param.actionIndex, ref param.fullSkillData, param.hitType);
	}

	/// <summary>
	/// Hands every hit of the skill (its first hit frame and the delays after it) to the target;
	/// a global effect's hits stop once it is cleaned up.
	/// </summary>
	protected IEnumerator MultipleHitExec(GameObject targetObject, ActionIndex actionIndex, ref SFullSkillData fullSkillData,
		HitType hitType, AbstractLogic attacker, GlobalEffectData globalEffectData)
	{
		List<float> hitDelays = new List<float>();
		CreateFullSkillData(hitDelays, ref fullSkillData);
		if (hitDelays.Count == 0)
		{
			hitDelays.Add(0f);
		}
		RunDestroyProcessParam param = new RunDestroyProcessParam(0, targetObject, actionIndex, ref fullSkillData, hitType, null, globalEffectData);
		return MultipleHitExecBody(param, hitDelays, attacker != null ? attacker : this, globalEffectData);
	}

	private IEnumerator MultipleHitExecBody(RunDestroyProcessParam param, List<float> hitDelays, AbstractLogic attacker, GlobalEffectData globalEffectData)
	{
		float hitTime = (float)param.fullSkillData.attackData.hitFrame;
		if (hitTime > 0f)
		{
			yield return new WaitForSeconds(hitTime);
		}
		float elapsed = 0f;
		for (int i = 0; i < hitDelays.Count; i++)
		{
			if (hitDelays[i] > elapsed)
			{
				yield return new WaitForSeconds(hitDelays[i] - elapsed);
				elapsed = hitDelays[i];
			}
			if (param.targetObject == null || (globalEffectData != null && globalEffectData.cleaned))
			{
				yield break;
			}
			AbstractLogic target = param.targetObject.GetComponent<AbstractLogic>();
			if (target == null || target.IsDead())
			{
				yield break;
			}
			target.BeAttacked(attacker, param.actionIndex, ref param.fullSkillData, param.hitType);
		}
	}

	// The names under which the pieces reach this character's components and stores.
	protected ActionObject _actionObject { get { return actionObject; } set { actionObject = value; } }

	/// <summary>
	/// Takes this character's components; Awake calls it.
	/// </summary>
	protected void CacheComponents()
	{
		cachedTransform = transform;
		networkObject = GetComponent<NetworkObject>();
		movableObject = GetComponent<MovableObject>();
		actionObject = GetComponent<ActionObject>();
		parameter = GetComponent<Parameter>();
		appearanceObject = GetComponent<AppearanceObject>();
		controllableObject = GetComponent<ControllableObject>();
	}

	/// <summary>
	/// Makes root the running AI: the one running before is finished and root starts; UpdateAI
	/// ticks it every frame from then on.
	/// </summary>
	public void SetAIStateMachine(AIStateGroup root)
	{
		if (aiStateGroup != null)
		{
			aiStateGroup.Finish();
		}
		aiStateGroup = root;
		if (aiStateGroup != null)
		{
			aiStateGroup.Start();
		}
	}

	public void SetAI(AIStateGroup root)
	{
		SetAIStateMachine(root);
	}

	public void InitLogic(AIStateGroup root)
	{
		SetAIStateMachine(root);
	}

	public void AddAIStateGroup(AIStateGroup group)
	{
		SetAIStateMachine(group);
	}

	/// <summary>
	/// The AI the character falls back to: it is kept and runs at once.
	/// </summary>
	public void AddNextDefaultStateGroup(AIStateGroup root)
	{
		defaultAIStateGroup = root;
		SetAIStateMachine(root);
	}

	public AIStateGroup GetAIStateMachine()
	{
		return aiStateGroup;
	}

	protected void UpdateAIStateGroup()
	{
		if (aiStateGroup != null)
		{
			aiStateGroup.Update();
		}
	}

	/// <summary>
	/// Gives the character its network ID when the stage places it; the subclasses then build
	/// their AI.
	/// </summary>
	public virtual void Init(NUID nuID)
	{
		if (networkObject != null)
		{
			networkObject.networkID = nuID;
		}
		isInitialized = true;
	}

	public bool IsInState(LogicState logicState)
	{
		return state == logicState;
	}
}
