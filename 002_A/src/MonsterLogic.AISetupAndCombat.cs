using System.Collections.Generic;
using UnityEngine;
using static GameDB;

/// <summary>
/// The state the pieces of MonsterLogic keep, under the names they use.
/// </summary>
public partial class MonsterLogic : AbstractLogic
{
	public AIStateTransitionTime attackIntervalTransition;
	protected AIStateTransitionDistance nearerDistanceTransition;
	protected Vector3 initialPosition;
	protected GameObject danceStateEffect;
	protected AIStateCommandResetAttackTime resetInitAttackTimeCommand;
	protected List<float> damageDisplayFrames;
	protected int bonusAddHP;
	protected AIStateGroup monsterRootGroup;
	protected int mobOptionInfo;
	protected List<GameObject> spawnHoles;
	protected int bonusAddDPS;
	protected AIStateTransitionTime afterAttackDelayTransition;
	protected AIStateTransitionDistance fartherDistanceTransition;
	protected AbstractLogic lastSharedAttackTarget;
	public int hpRemained;
	public int mGroupIndex;
	public int mPlayerState;
	public float mPlayerStateTime;
	public float mSearchTargetUpdateTime;
	public AIStateTransitionProperAttackPosition properAttackPositionTransition;
	public AIStateCommandResetAttackTime resetAttackTimeCommand;
	public AIStateGroup rootStateGroup;
	protected Parameter _status { get { return parameter; } set { parameter = value; } }

	// The monster's table row, parameters and placement under the names the pieces give them.
	protected Mobs mMobData { get { return mobData; } }
	protected Parameter cached { get { return parameter; } }
	protected Parameter AIParamKey { get { return parameter; } }
	protected float sightVal { get { return parameter.SIGHT; } }
	protected float AS { get { return parameter.AS; } }

	/// <summary>
	/// The wall that holds the monster, when one does; with none, a push into a wall kills the
	/// whole group.
	/// </summary>
	protected GameObject holdingWall;

	/// <summary>
	/// The target picked by the illusion skill.
	/// </summary>
	protected NetworkObject indexOfSelectedTarget_;

	/// <summary>
	/// The points a summoning monster places its summons at, and the ones it summoned.
	/// </summary>
	protected List<GameObject> mSummonPositions;
	protected List<GameObject> mSummonPoints;
	protected int mCreatedActionIndex = (int)ActionIndex.APPEAR;

	/// <summary>
	/// The boss this monster was summoned by.
	/// </summary>
	protected MonsterLogic boss;

	private bool isTargetable = true;
	private bool showMobInfoInHPBar;
	private bool hpBarVisible = true;
	private DungeonUnlimitedStage spawnManager;
	private DamageSwitch damageSwitch = new DamageSwitch();


	/// <summary>
	/// Whether the monster's attacks do damage and play their sound.
	/// </summary>
	protected class DamageSwitch
	{
		public bool damageEnabled = true;
		public bool attackSoundEnabled = true;

		public void EnableDamage(bool enable)
		{
			damageEnabled = enable;
		}

		public void EnableAttackSound(bool enable)
		{
			attackSoundEnabled = enable;
		}
	}

	/// <summary>
	/// The kinds of currency a monster drops.
	/// </summary>
	public static class DropItem
	{
		public enum ItemType
		{
			GOODS = Currency.GOLD,
			EVENT_ITEM = Currency.PEB,
		}
	}

	/// <summary>
	/// The model names of the monsters that are kinds of their own.
	/// </summary>
	public static class ResourceName
	{
		public const string TREASURE_MOB = "treasure_mob";
		public const string EVENT_MOB = "event_mob";
	}

	public static class Layer
	{
		/// <summary>
		/// The monsters' layer, the one after the player's.
		/// </summary>
		public const int MONSTER = (int)Definitions.LAYER.PLAYER + 1;
	}

	public static class Tags
	{
		public const string MONSTER = "Monster";
	}

	/// <summary>
	/// The kinds of stage, by the value GetStageType gives.
	/// </summary>
	public enum StageType
	{
		OUTDOOR = 0,
		INDOOR = 1,
	}

	/// <summary>
	/// The footstep sounds of the stage kinds.
	/// </summary>
	public static class SoundName
	{
		public const string FOOTSTEP_OUTDOOR = "footstep_outdoor";
		public const string FOOTSTEP_INDOOR = "footstep_indoor";
	}

	/// <summary>
	/// A monster's grade in its table row: normal, the three tinted grades and the boss.
	/// </summary>
	public enum MobGrade
	{
		NORMAL = 0,
		ELITE = 1,
		RARE = 2,
		LEGEND = 3,
		BOSS = 4,
	}

	/// <summary>
	/// The order in which the monster's transitions are checked.
	/// </summary>
	public enum TRANSITION_PRIORITY
	{
		SKILL = 0,
		STATE = 1,
		TIME_ELAPES = 2,
	}

	/// <summary>
	/// The component of the type, added when the monster has none.
	/// </summary>
	public T GetOrAddComponent<T>(bool cache) where T : Component
	{
		T component = GetComponent<T>();
		if (component == null)
		{
			component = gameObject.AddComponent<T>();
		}
		if (cache)
		{
			CacheComponents();
		}
		return component;
	}

	private void SetTargetable(bool targetable)
	{
		isTargetable = targetable;
		if (collider != null)
		{
			collider.enabled = targetable;
		}
	}

	/// <summary>
	/// The group the monster waits in until its AI takes over.
	/// </summary>
	private void CreateAIStates()
	{
		idleStateGroup = new AIStateGroup(this, "IdleState");
		idleStateGroup.AddState(new AIStateIdle(this, "Idle", true, ActionIndex.IDLE, false));
	}

	/// <summary>
	/// The monster's default AI: it waits, and attacks at once whatever comes within its sight.
	/// </summary>
	private void CreateAITransitions()
	{
		AIstateMakeSetDefault();
	}

	/// <summary>
	/// An ambush monster waits hidden in its own group until a target comes near.
	/// </summary>
	private void ReadySuddenAttack()
	{
		SetStateGroup(defaultAIStateGroup != null ? defaultAIStateGroup : idleStateGroup);
	}

	private void SetStateGroup(AIStateGroup group)
	{
		SetAIStateMachine(group);
	}

	/// <summary>
	/// The spawn position is kept: the monster returns there.
	/// </summary>
	private void FinishSetup()
	{
		spawnPosition = GetTransform().position;
		// The monster's stats from its table row and the stage, with full HP.
		RefreshParameter(true);
	}

	public bool IsBoss()
	{
		return mobData.Grade == (int)MobGrade.BOSS;
	}

	private bool IsBossMonster()
	{
		return IsBoss();
	}

	private bool IsNamedMonster()
	{
		return mobData.Grade == (int)MobGrade.LEGEND;
	}

	/// <summary>
	/// Monsters that fight on the player's side: those whose table row says they never attack
	/// the player.
	/// </summary>
	private bool IsFriendly()
	{
		return mobData.Attackable == 0;
	}

	private Transform GetBodyTransform()
	{
		return GetTransform();
	}

	private Transform GetRootObject()
	{
		return GetTransform();
	}

	/// <summary>
	/// Bosses keep their HP bar hidden over the body: theirs is the gauge of the screen.
	/// </summary>
	private bool HideHPBarAlways()
	{
		return IsBoss();
	}

	private void SetHPBarVisible(bool visible)
	{
		hpBarVisible = visible;
		if (hpBar != null)
		{
			hpBar.gameObject.SetActive(visible);
		}
	}

	private void SetHPBarActive(bool active)
	{
		SetHPBarVisible(active);
	}

	/// <summary>
	/// Shows the HP bar at the monster's current HP.
	/// </summary>
	private void ShowHP()
	{
		if (hpBar != null && hpBarVisible)
		{
			hpBar.gameObject.SetActive(true);
			hpBar.SetValue(parameter.GetHPRatio());
		}
	}

	/// <summary>
	/// Makes the monster's HP bar from the prefab, over the monster.
	/// </summary>
	private GameObject CreateHPBar(GameObject prefab)
	{
		if (prefab == null)
		{
			return null;
		}
		GameObject bar = (GameObject)Instantiate(prefab);
		bar.transform.parent = GetTransform();
		bar.transform.localPosition = Vector3.up * GetNameHeight();
		hpBar = bar.GetComponent<InGameHPBar>();
		return bar;
	}

	/// <summary>
	/// How high over the feet the name and HP bar sit: the body's height.
	/// </summary>
	private float GetNameHeight()
	{
		return movableObject != null ? movableObject.GetNowHeight() : 2f;
	}

	/// <summary>
	/// Plays the appear action the way the type says and marks the monster appearing.
	/// </summary>
	private void SetAppear(string eventName, ApperaType appearType, ActionIndex appearAction)
	{
		state = LogicState.APPEAR;
		if (actionObject != null)
		{
			ActionObject.SetActionResult result = actionObject.SetAction(appearAction, false, true, 0f, true, 1f, null, 0.25f, 1f, 0, null, 0f);
		}
	}

	public void InitAppearance(int index, ApperaType appearType, ActionIndex appearAction)
	{
		SetAppear("Appear", appearType, appearAction);
	}

	private void PlayAppear(float delay, ApperaType appearType, ActionIndex appearAction)
	{
		SetAppear("Appear", appearType, appearAction);
	}

	private void PlayAction(ActionIndex action, bool force)
	{
		if (actionObject != null)
		{
			ActionObject.SetActionResult result = actionObject.SetAction(action, false, true, 0f, force, 1f, null, 0.25f, 1f, 0, null, 0f);
		}
	}

	/// <summary>
	/// Stops the monster where it is and forgets its queued actions.
	/// </summary>
	private void ClearRuningState(bool stopMove)
	{
		actionQueue.Clear();
		if (stopMove && movableObject != null)
		{
			movableObject.CancelMove(GetTransform().position, 0f, true);
		}
	}

	/// <summary>
	/// The camera is done with the monster's close-up and follows the player again.
	/// </summary>
	private void CameraDependency(AbstractLogic logic)
	{
		CameraSmoothRotate camera = Camera.main != null ? Camera.main.GetComponent<CameraSmoothRotate>() : null;
		if (camera != null)
		{
			camera.CloseUpToBoss(false, logic.gameObject, 0f);
		}
	}

	/// <summary>
	/// Walks back to where the monster was spawned.
	/// </summary>
	private void MonsterReturnToOriginPosition()
	{
		bool moved = MoveTo(spawnPosition, false, 0f, true);
	}

	/// <summary>
	/// The special AI of the hole-spawning boss.
	/// </summary>
	private void InitAlexanderAI()
	{
		InitLogic();
		rootStateGroup = monsterRootGroup;
	}

	/// <summary>
	/// The AI of a monster that rests and then strikes at what comes near.
	/// </summary>
	private void InitCutAndWalkAI()
	{
		AIstateMakeSetDefault2();
		rootStateGroup = monsterRootGroup;
		SetAIStateMachine(rootStateGroup);
	}

	public Parameter GetStatus()
	{
		return parameter;
	}

	public bool IsHavingStatus()
	{
		return parameter != null && !IsDead();
	}

	public bool IsInvincible()
	{
		GameDB.Skills none = new GameDB.Skills();
		return parameter != null && parameter.IsInvincible(ref none);
	}

	public bool IsShowMagicalGauge(bool checkBoss)
	{
		return !checkBoss || IsBoss();
	}

	/// <summary>
	/// Whether the monster shows as a danger on the map: it is alive and has a target.
	/// </summary>
	public bool IsAlram(bool inWorld)
	{
		return !IsDead() && attackTarget != null;
	}

	/// <summary>
	/// A monster of a dungeon wave: one that a spawner released.
	/// </summary>
	public bool IsWaveMonster()
	{
		return spawnManager != null;
	}

	public void SetSpawnManager(DungeonUnlimitedStage spawner)
	{
		spawnManager = spawner;
	}

	/// <summary>
	/// The PEB and gold the monster drops.
	/// </summary>
	public void SetDropPrice(int peb, int gold)
	{
		SetDropCurrency(peb, gold);
	}

	/// <summary>
	/// The combat row of the dungeon's monster, with the dungeon's added damage and HP.
	/// </summary>
	public void SetMonsterData(int battleID, int addDPS, int addMHP)
	{
		bool found = AbstractSingleton<GameDB>.Instance.GetData(battleID, out mobBattleData);
		parameter.WpnDPS += addDPS;
		parameter.ADD_MHP += addMHP;
	}

	public void ShowMobInfoInHPBar(bool show)
	{
		showMobInfoInHPBar = show;
	}

	/// <summary>
	/// Knocked back by the attacker: the monster turns to it and plays the knock-out action.
	/// </summary>
	public void SetKnockback(AbstractLogic attacker, int damage)
	{
		if (attacker != null)
		{
			LookAtTarget(attacker.gameObject);
		}
		PlayAction(ActionIndex.KNOCKOUT, true);
	}

	/// <summary>
	/// A neighbour was hit: the monster takes on the attacker as its target.
	/// </summary>
	public void ShareAttackTarget(ref Vector3 basePosition, AbstractLogic target)
	{
		if (target != null && attackTarget == null && !IsDead())
		{
			SelectTargetObject(target, true);
		}
	}

	public void SuddenAttack()
	{
		TrySuddenAttack();
	}

	/// <summary>
	/// The illusion skill: the monster appears at the distance from its target, facing it.
	/// </summary>
	public void Illusion(float distance)
	{
		if (attackTarget == null)
		{
			return;
		}
		Vector2 circle = Random.insideUnitCircle;
		Vector3 direction = new Vector3(circle.x, 0f, circle.y).normalized;
		Vector3 position = attackTarget.GetTransform().position + direction * distance;
		GetTransform().position = position;
		LookAtTarget(attackTarget.gameObject);
	}

	/// <summary>
	/// The logic that let this monster out and counts it in its group (a jail).
	/// </summary>
	private AbstractLogic groupHolder;

	public void SetGroupHolder(AbstractLogic holder)
	{
		groupHolder = holder;
	}

	/// <summary>
	/// A dead monster leaves the group of the logic that let it out, and the stage hears of it:
	/// the monster leaves the stage's counts (its missions), and the spawner of a wave scores it.
	/// </summary>
	public override bool BeDead()
	{
		bool dead = base.BeDead();
		if (dead && groupHolder != null && networkObject != null)
		{
			groupHolder.RemovePlayerLogic(networkObject.networkID);
			groupHolder = null;
		}
		if (stageObject != null && networkObject != null)
		{
			stageObject.SetObjectActive(networkObject, false, true);
		}
		if (spawnManager != null && networkObject != null)
		{
			spawnManager.NotifyDestroy(networkObject.networkID);
		}
		return dead;
	}

	/// <summary>
	/// The values the monster's AI stores under its keys.
	/// </summary>
	public static class UtilUnityMono
	{
		public static class SkillActionKey
		{
			public const ActionIndex ATTACK = ActionIndex.ATTACK;
		}
	}

	/// <summary>
	/// The HP rate of the monsters this monster summons.
	/// </summary>
	protected class GameOption
	{
		public float hpRate = 1f;

		public float GetHPRate()
		{
			return hpRate;
		}
	}

	protected GameOption gameOption = new GameOption();

	protected MonsterLogic _effectManager { get { return this; } }

	/// <summary>
	/// Initialises the monster again under its own network ID.
	/// </summary>
	public void Init()
	{
		Init(networkObject != null ? networkObject.networkID : null);
	}

	/// <summary>
	/// The HP the monster has left after the damage, which hpRemained keeps too; an invincible
	/// monster takes none unless the barrier is ignored.
	/// </summary>
	private int CalculateDamage(int damage, AbstractLogic attacker, bool ignoreBarrier)
	{
		if (attacker != null)
		{
			lastAttacker = attacker;
		}
		if (!ignoreBarrier && IsInvincible())
		{
			damage = 0;
		}
		hpRemained = Mathf.Max(0, parameter.GetHP() - Mathf.Max(0, damage));
		return hpRemained;
	}

	/// <summary>
	/// The skill of the hit puts its effects on the monster.
	/// </summary>
	private void AddEffectToLogic(List<float> displayFrames, ref SFullSkillData fullSkillData)
	{
		AddSkillEffect(ref fullSkillData.skillData, GameDB.Skills.FlagTarget.TO_OTHER, 0);
	}

	/// <summary>
	/// Whether this hit knocks the monster down: its table's knock-down chance.
	/// </summary>
	private bool IsReadyToBeKnockDown(ActionIndex attackAction)
	{
		return Random.value < mobData.KD_Prob;
	}

	/// <summary>
	/// Stops the effects shown on the monster.
	/// </summary>
	public void StopEffects(bool keepDanceEffect, bool keepSuddenAttackEffect, bool immediately, bool destroy)
	{
		if (!keepSuddenAttackEffect)
		{
			HideEffects();
		}
		if (!keepDanceEffect && danceStateEffect != null)
		{
			danceStateEffect.SetActive(false);
		}
	}

	private void AddKnockResult(GameObject attacker)
	{
		SetKnockback(attacker.GetComponent<AbstractLogic>(), 0);
	}

	/// <summary>
	/// A hit the monster stands: it turns to the attacker.
	/// </summary>
	private void AddDefenceResult(GameObject attacker, ActionIndex attackAction, ref SFullSkillData fullSkillData, HitType hit, float reactionTime)
	{
		LookAtTarget(attacker);
	}

	/// <summary>
	/// The skill number the hit reaction plays for: the skill's ID.
	/// </summary>
	private int GetTimeForAttack(ref Skills skillData)
	{
		return skillData.ID;
	}

	private void ForceToJumpBackWithEffect()
	{
		PlayAction(ActionIndex.KNOCKOUT, true);
	}

	/// <summary>
	/// The dead monster's attached effects go away.
	/// </summary>
	private void RestoreAccessories(List<float> displayFrames)
	{
		StopEffects(false, false, true, false);
	}

	/// <summary>
	/// Whether a wall stands right behind the monster, within the distance.
	/// </summary>
	private bool IsPushedInWall(float distance)
	{
		RaycastHit hit;
		return Physics.Raycast(GetTransform().position, -GetTransform().forward, out hit, distance, 1 << (int)Definitions.LAYER.DEFAULT);
	}

	/// <summary>
	/// Whether the monster is in the middle of a skill.
	/// </summary>
	private bool IsSkillContinuous()
	{
		return actionObject != null && ActionObject.IsSkill(currentActionIndex);
	}

	/// <summary>
	/// The attacker becomes the monster's target when it has none.
	/// </summary>
	private void AddItCurrentAttackTarget(AbstractLogic attacker)
	{
		lastAttacker = attacker;
		if (attackTarget == null && attacker != null && !attacker.IsDead())
		{
			SelectTargetObject(attacker, true);
		}
	}

	/// <summary>
	/// A weapon skill hit the monster: its weapon effect shows as a hit flash.
	/// </summary>
	private void ApplyWeaponEffect()
	{
		SetDamageEffect(true, AbstractLogic.DamageColor, AbstractLogic.DefaultColor, 0f);
	}

	/// <summary>
	/// Crowd control (stuns, knock-backs) does not work on bosses or the dead.
	/// </summary>
	private bool CanApplyCrowdControl()
	{
		return !IsBoss() && !IsDead();
	}

	/// <summary>
	/// The effects the monster shows: its HP bar at its current HP.
	/// </summary>
	protected class ObjectEffect
	{
		private MonsterLogic owner;

		public ObjectEffect(MonsterLogic owner)
		{
			this.owner = owner;
		}

		public void Apply()
		{
			owner.RefreshHPBar();
		}
	}

	private ObjectEffect objectEffect;

	protected ObjectEffect _objectEffect { get { return objectEffect ?? (objectEffect = new ObjectEffect(this)); } }

	/// <summary>
	/// The monster's HP bar shows as soon as a target is set.
	/// </summary>
	private void ApplyTargetEffect()
	{
		if (attackTarget != null && !HideHPBarAlways())
		{
			ShowHP();
		}
	}

	/// <summary>
	/// The monster's ailment, as a dance state code (0 for none).
	/// </summary>
	private int GetCurrentDanceState()
	{
		if ((skillEffectFlag & SKILL_EFFECT_POISONED.FLAG) != 0)
		{
			return CONSTANTS.DANCE_STATE_CODE_POISON;
		}
		return 0;
	}

	/// <summary>
	/// A skill whose use waits until the monster's HP falls to the skill's HP condition.
	/// </summary>
	private bool IsSkipSkillByHPRatio(ref Skills skillData)
	{
		return skillData.M_Skill_HP > 0f && parameter.GetHPRatio() * 100f > skillData.M_Skill_HP;
	}

	/// <summary>
	/// Skills that keep attacking as the monster walks: those that repeat their attack.
	/// </summary>
	private bool cutSkillOrWalk(ref Skills skillData)
	{
		return skillData.AttackRepeatCount > 1;
	}

	/// <summary>
	/// The skill becomes a state of the AI: from the group the monster goes to it when the skill's
	/// check passes, uses it, and comes back after the skill's duration.
	/// </summary>
	private void AddToSkillState(ActionIndex skillAction, AIStateGroup fromGroup, ref Skills skillData, float transitionCoolTime, float checkCoolTime, bool oriented)
	{
		AIStateGroup skillGroup = new AIStateGroup(this, "Skill_" + skillAction);
		skillGroup.AddCommand(new AIStateCommandSetSkill(this, skillAction));
		skillGroup.AddState(new AIStateAttack(this, "SkillAttack", false, false));

		AIStateTransitionCheckMobSkill check = new AIStateTransitionCheckMobSkill(skillAction, skillData.CoolTime, transitionCoolTime,
			skillData.M_Skill_HP, skillData.M_Skill_Rate, false, checkCoolTime);
		check.Setup(skillGroup, oriented, 0);
		fromGroup.AddTransition(check);

		AIStateTransitionTime done = new AIStateTransitionTime(Mathf.Max(skillData.Duration, ATTACK_DELAY));
		done.Setup(fromGroup, oriented, 0);
		skillGroup.AddTransition(done);
	}

	private void setSkill(ActionIndex skillAction, AIStateGroup fromGroup, ref Skills skillData, int homingType, int stayTime, bool oriented)
	{
		AddToSkillState(skillAction, fromGroup, ref skillData, stayTime, float.MaxValue, oriented);
	}

	/// <summary>
	/// A summon takes the summoner's place in the stage: its group, stage and boss.
	/// </summary>
	private void CopyObjectData(MonsterLogic monster)
	{
		monster.mGroupIndex = mGroupIndex;
		monster.stageObject = stageObject;
		monster.inGameUIControl = inGameUIControl;
		monster.scenarioStage = scenarioStage;
		monster.boss = this;
	}

	private AbstractLogic GetFirstTarget()
	{
		return attackTarget != null ? attackTarget : preTarget;
	}

	private bool IsKeyMonster()
	{
		return mobType == MobType.KEY;
	}

	private void DestroyMon(float delay)
	{
		Destroy(gameObject, delay);
	}

	/// <summary>
	/// Skills that hit everyone around their target.
	/// </summary>
	private bool IsAoE(int targetEffect)
	{
		return targetEffect == (int)GameDB.Skills.FlagTarget.TO_ALL;
	}

	/// <summary>
	/// The point a summon drew this monster's attention to (where it found its target).
	/// </summary>
	private Vector3 aggroPoint;

	/// <summary>
	/// Keeps the point the monster's attention is drawn to; with immediately set it also turns
	/// to face it at once.
	/// </summary>
	public void AddAggroPoint(Vector3 point, bool immediately)
	{
		aggroPoint = point;
		if (immediately)
		{
			Vector3 direction = point - GetTransform().position;
			direction.y = 0f;
			if (direction != Vector3.zero)
			{
				GetTransform().forward = direction.normalized;
			}
		}
	}

	/// <summary>
	/// Whether the monster's being in a fight (it has a target) is inBattle: a fight speeds its
	/// swings up and slows time on a blocked hit.
	/// </summary>
	protected bool CheckState(bool inBattle)
	{
		return (attackTarget != null) == inBattle;
	}
}
