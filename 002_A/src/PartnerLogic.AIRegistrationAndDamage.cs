using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state the pieces of PartnerLogic keep, under the names they use.
/// </summary>
public partial class PartnerLogic : CharacterLogic
{
	public List<AbstractLogic> autoSkillTargetList;
	protected int detectGoodCount;
	protected int keyChargeLevel;
	protected List<string> failedChatTexts;
	protected float buffRewardRatio;
	protected int failedChatIndex;
	protected int bombChargeLevel;
	protected AIStateGroup partnerRootGroup;
	protected Dictionary<GameObject, NetworkObject> selectionTargets;
	protected ActionIndex pendingSelectionAction;
	protected PlayerLogic ownerPlayerLogic;
	protected Parameter.ParameterForAttack defaultAttackParameter;
	protected int normalAttackRepeatCount;
	protected bool cd37e75db7726ec7f0e1c90fc6422dc37;
	protected int ownerCopyParameter;
	protected float skillRewardRatio;
	protected int partnerSkillEffectFlags;
	public int combatLogicType;
	public bool exCombatState;
	public string gorillageName;
	public int partnerIndex;

	// The owner and the partner's own objects under the names the pieces give them.
	protected Player gameDB { get { return GetPlayerData(); } }
	public int gameDB_ID { get { return GetPlayerData() != null ? GetPlayerData().byClass : 0; } }

	/// <summary>
	/// The AI of each skill, by the skill's action: SetBackupAI switches to it.
	/// </summary>
	protected Dictionary<ActionIndex, BackupAIData> backupAIDataMap = new Dictionary<ActionIndex, BackupAIData>();

	/// <summary>
	/// A skill's AI and the skill effects whose targets the player picks before it runs.
	/// </summary>
	public class BackupAIData
	{
		public AIStateGroup ai;
		public int skillEffectFlagForSelection;

		public BackupAIData(AIStateGroup ai, int skillEffectFlagForSelection)
		{
			this.ai = ai;
			this.skillEffectFlagForSelection = skillEffectFlagForSelection;
		}
	}

	/// <summary>
	/// Which of the unlock checks the partner's skills ask for (ClanSkillDB.UnlockType bits).
	/// </summary>
	protected int _unlockMask;

	/// <summary>
	/// The index of the partner in the stage's objects.
	/// </summary>
	public int objectIndex;

	/// <summary>
	/// The names of the state variables and states of the partner's AI.
	/// </summary>
	public static class PARTNER
	{
		public const string PARAM_KILLMOB_TARGET = "killmob_target";
		public const string PARAM_UNLOCK_TARGET = "unlock_target";
		public const string PARAM_TRAIN_TARGET = "train_target";
		public const string STATE_CHASE_TARGET = "ChaseTarget";
		public const string STATE_CHASE_TRAINER = "ChaseTrainer";
		public const string STATE_PROCESS_ACTION = "ProcessAction";
		public const string STATE_PROCESS_ATTACK = "ProcessAttack";
		public const string STATE_PROCESS_TRAIN = "ProcessTrain";
		public const string STATE_PROCESS_UNLOCK = "ProcessUnlock";
		public const string STATE_TRAINER_ACTION = "TrainerAction";
		public const string STATE_UNLOCK_COMMAND = "UnlockCommand";
	}

	/// <summary>
	/// The unlock checks a partner skill can ask for: HAS_LESS compares the barricade with the nearest
	/// jail (AIStateTransitionCheckUnlock.CheckOther.JAIL), HAS_MORE with the nearest prop (PROP).
	/// </summary>
	public static class ClanSkillDB
	{
		public enum UnlockType
		{
			HAS_LESS = 1 << 0,
			HAS_MORE = 1 << 1,
		}
	}

	/// <summary>
	/// The actions the partner's AI plays by name.
	/// </summary>
	public static class AICharacterLogic
	{
		public const ActionIndex ACTION_SKILLCANCEL = ActionIndex.SKILL_TO_MOVE_CANCEL;
	}

	/// <summary>
	/// The starting values of the partner skill effects, before the skills change them.
	/// </summary>
	public static class SkillDataManager
	{
		public const int INGAME_SKILL_EFFECT_KEY_CHARGE_LEVEL_DEFAULT = 1;
		public const int INGAME_SKILL_EFFECT_BOMB_CHARGE_LEVEL_DEFAULT = 1;
		public const int INGAME_SKILL_EFFECT_HEAL_CRITERIA_PERCENT_DEFAULT = 0;
		public const float INGAME_SKILL_EFFECT_HEAL_HP_RATIO_DEFAULT = 0f;
		public const int INGAME_SKILL_EFFECT_DETECT_GOOD_O_DEFAULT = 0;
		public const float INGAME_SKILL_EFFECT_WEAKNESS_DAMAGE_RATIO_DEFAULT = 1f;
		public const float INGAME_SKILL_EFFECT_CHARGE_GOLD_RATIO_DEFAULT = 0f;
		public const float INGAME_SKILL_EFFECT_CHARGE_PEB_RATIO_DEFAULT = 0f;
	}

	// The option bits of a partner skill's AI: each one a bit of the skill's selection value.
	protected const int FLAG_ATTACK_ONLY_ATTACKED = 1 << 0;
	protected const int FLAG_ATTACK_HAS_CONDITION_AFTER_ATTACK = 1 << 1;
	protected const int FLAG_ATTACK_NO_TRANSITION_END = 1 << 2;
	protected const int FLAG_CHASE_NO_SIDE_MOVE = 1 << 3;
	protected const int FLAG_ATTACK_NO_TARGET = 1 << 4;
	protected const int FLAG_ATTACK_NO_COST = 1 << 5;
	protected const int FLAG_ATTACK_REALLY_NO_COST = 1 << 6;
	protected const int FLAG_REACTION_PLAY_NO_STAND_UP = 1 << 7;
	protected const int FLAG_TRANSITION_DISTANCE_REVERSE = 1 << 8;
	protected const int FLAG_TRANSITION_DISTANCE_CYCLE = 1 << 9;
	protected const int FLAG_LINK_CHECK_CONDITION_NOW = 1 << 10;
	protected const int FLAG_LINK_NO_DEACTIVATE = 1 << 11;
	protected const int FLAG_TRANSITION_DISTANCE_REVERSE2 = 1 << 12;
	protected const int FLAG_TRANSITION_DISTANCE_CYCLE2 = 1 << 13;
	protected const int FLAG_LINK_CHECK_CONDITION_NOW2 = 1 << 14;
	protected const int FLAG_LINK_NO_DEACTIVATE2 = 1 << 15;
	protected const int FLAG_TIME_TRANSITION_REVERSE = 1 << 16;
	protected const int FLAG_TIME_TRANSITION_NO_DEACTIVATE = 1 << 17;
	protected const int FLAG_RELEASE_TIME_TRANSITION_REVERSE = 1 << 18;
	protected const int FLAG_RELEASE_TIME_TRANSITION_NO_DEACTIVATE = 1 << 19;
	protected const int FLAG_AI_RETURN_TRANSITION_REVERSE = 1 << 20;
	protected const int FLAG_AI_RETURN_TRANSITION_NO_DEACTIVATE = 1 << 21;
	protected const int FLAG_AI_RETURN_TARGET_IS_OWNER = 1 << 22;
	protected const int FLAG_AI_RETURN_ON_BATTLE = 1 << 23;
	protected const int FLAG_USE_RESERVED_PARAMETER = 1 << 24;
	protected const int FLAG_COPY_OWNER_PARAMETER = 1 << 25;
	/// <summary>
	/// The two bits of the selection value that give the chase type.
	/// </summary>
	protected const int FLAG_CHASE_TYPE = (1 << 26) | (1 << 27);
	/// <summary>
	/// The parameter bits of the selection value.
	/// </summary>
	protected const int FLAG_ATTACK_PARAMETER = FLAG_USE_RESERVED_PARAMETER | FLAG_COPY_OWNER_PARAMETER;
	/// <summary>
	/// The skill effect whose end returns the partner from its skill AI: the taunt.
	/// </summary>
	protected const int FLAG_AI_RETURN_IDENTIFIER = SKILL_EFFECT_TAUNT.FLAG;

	/// <summary>
	/// The range of a search that reaches every object.
	/// </summary>
	protected const float GAMEDB_RANGE_INFINITY = float.MaxValue;
	protected const float DISAPPEAR_DELAY_2 = 2f;

	public PlayerLogic GetOwner()
	{
		return ownerPlayerLogic;
	}

	/// <summary>
	/// The partner's skill effects: the passive effect bits of its skills.
	/// </summary>
	public int GetSkillEffectFlags()
	{
		return partnerSkillEffectFlags;
	}

	/// <summary>
	/// How much the partner adds to the owner's buff potion rate: its skills' added PEB ratio.
	/// </summary>
	public float GetBuffRewardRatio()
	{
		return buffRewardRatio;
	}

	/// <summary>
	/// How much the partner adds to the owner's skill potion rate: its skills' added gold ratio.
	/// </summary>
	public float GetSkillRewardRatio()
	{
		return skillRewardRatio;
	}

	/// <summary>
	/// How many of the item the partner holds.
	/// </summary>
	public int GetEffectCount(InGameItemType itemType)
	{
		int count;
		return itemCounts != null && itemCounts.TryGetValue(itemType, out count) ? count : 0;
	}

	public int GetItemCount(InGameItemType itemType)
	{
		return GetEffectCount(itemType);
	}

	/// <summary>
	/// The owner's partner skills count for the partner as soon as it is set up.
	/// </summary>
	public void ReserveUpdateBufSkillData()
	{
		RefreshParameterBody();
	}

	/// <summary>
	/// Runs only the idle AI, or goes back to the partner's own AI.
	/// </summary>
	public void CreateIdleAIOnly(bool idleOnly)
	{
		if (!idleOnly)
		{
			RestoreAI();
			return;
		}
		AIStateGroup idleRoot = new AIStateGroup(this, "IdleOnly");
		idleRoot.AddState(new AIStateIdle(this, "Idle", true, ActionIndex.IDLE, false));
		SetAI(idleRoot);
	}

	/// <summary>
	/// The partner's place in the owner's formation.
	/// </summary>
	public int GetMyIndex()
	{
		return partnerIndex;
	}

	public PlayerLogic GetPartnerStageLogic()
	{
		return ownerPlayerLogic;
	}

	public AbstractLogic GetParentLogic()
	{
		return ownerPlayerLogic;
	}

	public GameObject GetMasterObject()
	{
		return ownerPlayerLogic != null ? ownerPlayerLogic.gameObject : null;
	}

	/// <summary>
	/// Whether the partner is still alive in the stage.
	/// </summary>
	public bool isAlivePuppet()
	{
		return !IsDead() && gameObject.activeInHierarchy;
	}

	/// <summary>
	/// The action of a skill: the skill button's action.
	/// </summary>
	private ActionIndex CheckAction(int skillID)
	{
		return SkillLogic.GetActionIndexFromSkillDB(skillID);
	}

	/// <summary>
	/// A skill's AI is ready: its button is added.
	/// </summary>
	private void CreateAIGenericSkill(ref GameDB.Skills skillData, ActionIndex actionIndex, int inputIndex)
	{
		if (AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance() != null)
		{
			OnSkillReady(ref skillData, actionIndex, inputIndex);
		}
	}

	/// <summary>
	/// Keeps the skill's parameter bits, which RefreshParameterBody reads, and readies the skill.
	/// </summary>
	private void CreateAIWithParameterInfo(ref GameDB.Skills skillData, ActionIndex actionIndex, int parameterFlags)
	{
		partnerSkillEffectFlags |= parameterFlags;
		CreateAIGenericSkill(ref skillData, actionIndex, 0);
	}

	/// <summary>
	/// The partner's move AI takes the owner as its target; false: the partner walks and does
	/// not jump.
	/// </summary>
	private bool InitializeAIState(string targetVariable, PlayerLogic owner)
	{
		SetStateVariable(targetVariable, owner);
		return false;
	}

	private void SetRootAIState(AIStateGroup root)
	{
		SetAIStateMachine(root);
	}

	private void ResetAIState()
	{
		SetAIStateMachine(null);
	}

	/// <summary>
	/// A passive skill: its effects go on the partner.
	/// </summary>
	private void RegisterPassiveEffect(ref GameDB.Skills skillData)
	{
		parameter.SetSkillData(ref skillData, GameDB.Skills.FlagTarget.TO_ME);
	}

	/// <summary>
	/// A skill whose effects go on the owner.
	/// </summary>
	private void RegisterOwnerEffect(ref GameDB.Skills skillData)
	{
		if (ownerPlayerLogic != null)
		{
			ownerPlayerLogic.GetComponent<Parameter>().SetSkillData(ref skillData, GameDB.Skills.FlagTarget.TO_OWNER);
		}
	}

	private void RegisterHPDetectEnemy(ref GameDB.Skills skillData) { RegisterPassiveEffect(ref skillData); }
	private void RegisterHitTanker(ref GameDB.Skills skillData) { RegisterPassiveEffect(ref skillData); }
	private void RegisterAttackAssistant(AIStateGroup group, ref GameDB.Skills skillData) { RegisterOwnerEffect(ref skillData); }
	private void RegisterHealItem(AIStateGroup group, ref GameDB.Skills skillData, InGameItemType itemType) { RegisterOwnerEffect(ref skillData); }
	private void RegisterHealPEB(AIStateGroup group, ref GameDB.Skills skillData) { RegisterOwnerEffect(ref skillData); }
	private void RegisterIncreaseAttack(AIStateGroup group, ref GameDB.Skills skillData) { RegisterPassiveEffect(ref skillData); }
	private void RegisterIncreaseDefence(ref GameDB.Skills skillData) { RegisterPassiveEffect(ref skillData); }
	private void RegisterDetectEnemy(ref GameDB.Skills skillData) { RegisterPassiveEffect(ref skillData); }
	private void RegisterDetectTrap(AIStateGroup group, ref GameDB.Skills skillData) { RegisterPassiveEffect(ref skillData); }
	private void RegisterDetectGood(AIStateGroup group, ref GameDB.Skills skillData) { RegisterPassiveEffect(ref skillData); }

	/// <summary>
	/// Heals the owner by the ratio of its HP once it falls to the skill's HP condition.
	/// </summary>
	private void RegisterPartnerHealHP(AIStateGroup group, ref GameDB.Skills skillData, float healHPRatio, int revivalSkillID)
	{
		partnerHealHPRatio = healHPRatio;
		partnerHealConditionPercent = skillData.HealConditionPercentage;
	}

	private float partnerHealHPRatio;
	private int partnerHealConditionPercent;
	private MonsterLogic.MobType extraDamageMobType = MonsterLogic.MobType.None;
	private float extraDamageRatio = 1f;

	/// <summary>
	/// The partner's hits on monsters of the type do the ratio of their damage.
	/// </summary>
	private void RegisterExtraDamageRatio(AIStateGroup group, MonsterLogic.MobType mobType, float ratio)
	{
		extraDamageMobType = mobType;
		extraDamageRatio = ratio;
	}

	/// <summary>
	/// The range the partner attacks from.
	/// </summary>
	private float GetRange()
	{
		return getAttckDistance();
	}

	private bool StartMoveTo(Vector3 position, bool isRun, float speed, bool checkPath)
	{
		return MoveTo(position, isRun, speed, checkPath);
	}

	/// <summary>
	/// The traps the partner holds.
	/// </summary>
	private int GetTrapCount()
	{
		return GetEffectCount(InGameItemType.BOMB);
	}

	/// <summary>
	/// The partner's traps hurt what the owner hurts: the owner's target becomes the partner's.
	/// </summary>
	private void ConnectTrapDamageWithPlayer(PlayerLogic owner)
	{
		if (owner != null && owner.attackTarget != null)
		{
			SelectTargetObject(owner.attackTarget, true);
		}
	}

	/// <summary>
	/// Shows or hides the partner's body.
	/// </summary>
	private void SetVisible(bool visible)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			r.enabled = visible;
		}
	}

	/// <summary>
	/// How a hit on the partner is shown.
	/// </summary>
	public enum DamageType
	{
		Standard,
		Critical,
		Evasion,
	}

	/// <summary>
	/// The kinds of skill whose targets the player picks.
	/// </summary>
	public enum COMBAT_TYPE
	{
		TAMING = 1 << 0,
	}

	/// <summary>
	/// The character classes that the partner's combination counts apart.
	/// </summary>
	public static class CombatLogic
	{
		public static class CharacterClass
		{
			/// <summary>
			/// A class that builds instead of fighting; no class of this game does (-1).
			/// </summary>
			public const int Builder = -1;
		}
	}

	/// <summary>
	/// The partner's class row.
	/// </summary>
	protected GameDB.PC_Status otherParameter
	{
		get
		{
			GameDB.PC_Status status = new GameDB.PC_Status();
			if (GetPlayerData() != null)
			{
				bool found = AbstractSingleton<GameDB>.Instance.GetData(GetPlayerData().byClass, out status, false);
			}
			return status;
		}
	}

	/// <summary>
	/// Where the partner's hit marks are shown: over the partner.
	/// </summary>
	protected Transform damageUIDisplayer { get { return GetTransform(); } }

	// The skill effects that harm their target; the others help it.
	private const int BAD_SKILL_EFFECTS = SKILL_EFFECT_ATTACK_DOWN.FLAG | SKILL_EFFECT_DEFENSE_DOWN.FLAG | SKILL_EFFECT_DEVIL_MARK.FLAG
		| SKILL_EFFECT_TAUNT.FLAG | SKILL_EFFECT_POISONED.FLAG | SKILL_EFFECT_STUNED.FLAG | SKILL_EFFECT_SILENCE.FLAG
		| SKILL_EFFECT_SLEEP.FLAG | SKILL_EFFECT_BLIND.FLAG;

	private bool IsGoodEffect(int targetEffect)
	{
		return (targetEffect & BAD_SKILL_EFFECTS) == 0;
	}

	/// <summary>
	/// Shows the mark of a hit over the displayer: a miss for an evasion, a critical mark for a
	/// critical.
	/// </summary>
	private void DisplayDamage(DamageType damageType, Transform displayer)
	{
		SceneResources resources = AbstractGlobalInstance<SceneResources>.GetGlobalInstance();
		if (resources == null || displayer == null)
		{
			return;
		}
		SceneResources.Prefab prefab;
		if (damageType == DamageType.Evasion)
		{
			prefab = SceneResources.Prefab.ATTACK_MISS_PC;
		}
		else if (damageType == DamageType.Critical)
		{
			prefab = SceneResources.Prefab.CRITICAL_PC;
		}
		else
		{
			return;
		}
		if (resources.resources[(int)prefab] != null)
		{
			GameObject mark = (GameObject)Instantiate(resources.resources[(int)prefab]);
			mark.transform.position = displayer.position;
			Destroy(mark, 1.5f);
		}
	}

	/// <summary>
	/// The damage the partner takes: less by its damage reduction, which a dodging skill gets
	/// through.
	/// </summary>
	private int GetRealDamage(int damage, AbstractLogic attacker, bool dodging)
	{
		if (!dodging && parameter.hasDamageReductRate)
		{
			damage = Mathf.RoundToInt(damage * (1f - parameter.DamageReductRate));
		}
		return Mathf.Max(0, damage);
	}

	private void GetDamageUIType(ActionIndex attackAction, HitType hit, out DamageType damageType, ref SFullSkillData fullSkillData)
	{
		if (hit == HitType.Evasion)
		{
			damageType = DamageType.Evasion;
		}
		else if (Definitions.IsCritical(hit))
		{
			damageType = DamageType.Critical;
		}
		else
		{
			damageType = DamageType.Standard;
		}
	}

	/// <summary>
	/// Takes the real damage from the partner's HP; the number is shown unless showUI is off.
	/// </summary>
	private void ReceiveDamage(int realDamage, int damage, DamageType damageType, bool isServer, bool showUI)
	{
		if (damageType != DamageType.Standard)
		{
			DisplayDamage(damageType, damageUIDisplayer);
		}
		ReceiveDamage(parameter.GetHP() - realDamage, showUI ? realDamage : 0, null, 0, 0f);
	}

	/// <summary>
	/// A partner with no target fights back at whoever hit it.
	/// </summary>
	private void OnBeenAttacked(AbstractLogic attacker, ActionIndex attackAction, ref SFullSkillData fullSkillData, HitType hit, bool isServer)
	{
		if (attacker != null && attackTarget == null && !attacker.IsDead() && !IsDead())
		{
			SelectTargetObject(attacker, true);
		}
	}

	/// <summary>
	/// A point near the position to walk to: the position itself on the partner's height.
	/// </summary>
	private Vector3 GetPatrolPoint(Vector3 worldPos)
	{
		worldPos.y = GetTransform().position.y;
		return worldPos;
	}

	// Retreat and defence modes the AI's commands turn on and off.
	private bool isRetreat;
	private bool isDefence;

	public void SetRetreat(bool retreat)
	{
		isRetreat = retreat;
	}

	public void SetDefence(bool defence)
	{
		isDefence = defence;
	}

	/// <summary>
	/// The clean-debuff skill is over: the partner's own AI comes back.
	/// </summary>
	public void EndCleanDebuff()
	{
		RestoreAI();
	}

	/// <summary>
	/// The partner's skill goes on cooldown on its skill button.
	/// </summary>
	public void SetCurrentCoolDown()
	{
		InGameUIControl ui = InGameUIControl.GetGlobalInstance();
		if (ui != null && ui.SkillManager != null)
		{
			ui.SkillManager.StartPartnerSkillCoolDown(this);
		}
	}

	public void CancelCoolDown()
	{
		InGameUIControl ui = InGameUIControl.GetGlobalInstance();
		if (ui != null && ui.SkillManager != null)
		{
			ui.SkillManager.CancelPartnerSkillCoolDown(this);
		}
	}

	/// <summary>
	/// The partner calls out what it found: the scene's detect sound plays where it stands.
	/// </summary>
	public void PlayDetectVoice(AbstractLogic target)
	{
		SceneResources sceneResources = AbstractGlobalInstance<SceneResources>.GetGlobalInstance();
		if (sceneResources != null && sceneResources.resources[SceneResources.INDEX_JAIL_DETECT_WITH_FRIENDS] != null)
		{
			GameObject voice = (GameObject)GameObject.Instantiate(sceneResources.resources[SceneResources.INDEX_JAIL_DETECT_WITH_FRIENDS]);
			voice.transform.position = GetTransform().position;
		}
	}

	/// <summary>
	/// The unit a partner's attack is credited to: its owner (itself while it has none).
	/// </summary>
	public AbstractLogic GetOwnerOrSelf()
	{
		return ownerPlayerLogic != null ? (AbstractLogic)ownerPlayerLogic : this;
	}
}
