/*
 * Configures a monster from game tables and drives its opening behaviour. Awake looks up the mob's
 * table row by network class ID, loads its model and resource data, classifies it by resource
 * name, sets up its components, layer and tag, and builds its AI before picking a starting state.
 * OnSpawned then hides monsters that are gated by a zone or that lie in wait for a sudden attack.
 * TrySuddenAttack and CheckAppearCondition later release or deactivate those hidden monsters. Drop
 * settings are stored through setters for use elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameDB;

public partial class MonsterLogic : AbstractLogic
{
    const float RETURN_DISTANCE = 20f;


    const int MAX_WAVE_COUNT = 4;
    const int MAX_ATTACKER_COUNT = 5;
    const float waveTimeMin = 4f;
    const float LOCK_ON_DISTANCE = 10000f;
    const float ATTACK_DELAY = 0.2f;
	const float ATTACK_DELAY_OFFSET = 0.0f;

    /// <summary>
    /// Overwritten in Awake by comparing the model resource name with the treasure and event
    /// resource names.
    /// </summary>
    MobType mobType = MobType.NORMAL;
    Vector3 spawnPosition = Vector3.zero;

    Mobs mobData;
    Mobs_Battle mobBattleData;
    SCharacterResourceData resourceData;

    AIStateTransitionTime transitionTime = null;
    AIStateTransitionProperAttackPosition transitionAttackPosition = null;
    AIStateTransitionDistance transitionDistance = null;
    AIStateTransitionDistance transitionReturnDistance = null;
    AIStateCommandResetAttackTime commandResetAttackTime;

    public int itemDropProb = 100;

    public InGameItemType attachedItem;
    public InGameItemType missionItem;
    public int missionItemNameID;
    public int missionItemDropProb = 100;

    List<AcquireCurrency> dropCurrencies = null;

    AbstractLogic lastAttacker = null;
    AbstractLogic lockedTarget = null;

    public NUID barricadeNetworkID;

    // 선공 체크는 하지 않으며 최초로 선택된 적을 대상으로 공격한다.
    public bool suddenAttack;

    // 선공몹이 선제공격할 스킬 ID
    public int suddenAttackSkillID = 0;

    // 몹이 등장할 관련 구역
    public int appearConditionZoneID = -1;
    string mobName = string.Empty;

    List<float> templateLevels = new List<float>();

    ScenarioStage scenarioStage = null;
    CutSceneController cutSceneController = null;

    List<GameObject> moveTargets = null;

    AIStateGroup idleStateGroup = null;
    int waveCount = 0;
    int attackerCount = 0;
    int attackCount = 0;

    GameObject suddenAttackEffect = null;

    float attackTimer = 0;
    float waveTimer = 0;
    float idleTimer = 0;

    /// <summary>
    /// Each call replaces all three mission item values. The name ID defaults to 0 and the drop
    /// value to 100 when they are omitted.
    /// </summary>
    public void SetMissionItem(InGameItemType missionItem, int nameID = 0, int dropProb = 100)
    {
        this.missionItem = missionItem;
        missionItemNameID = nameID;
        missionItemDropProb = dropProb;
    }

    /// <summary>
    /// Builds a new list on every call, discarding any earlier one. Counts of zero or below add no
    /// entry, so (3, 0) yields one event item entry of 3, and (0, 0) yields an empty list rather
    /// than null.
    /// </summary>
    public void SetDropCurrency(int eventItemCount, int goods)
    {
        dropCurrencies = new List<AcquireCurrency>();
        if (eventItemCount > 0)
            dropCurrencies.Add(new AcquireCurrency((int)DropItem.ItemType.EVENT_ITEM, eventItemCount, 0f, 0, 0f, false));
        if (goods > 0)
            dropCurrencies.Add(new AcquireCurrency((int)DropItem.ItemType.GOODS, goods, 0f, 0, 0f, false));
    }

    public bool HasDropReward()
    {
        // 몬스터에 드랍 재화 정보가 있는가.
        return (mobData.reward != null && mobData.reward.Length > 0);
    }

    /// <summary>
    /// Only the first reward entry is read. A null or empty reward array gives 0.
    /// </summary>
    public int GetRewardPrice()
    {
        return ((mobData.reward != null && mobData.reward.Length > 0) ? mobData.reward[0].I_Price : 0);
    }

    public void SetScenarioStage(ScenarioStage scenarioStage)
    {
        this.scenarioStage = scenarioStage;
    }

    /// <summary>
    /// The order matters: the table row must be loaded before its name, resource, grade and damage
    /// probability are read below. The AI is built before a state group is chosen, and FinishSetup
    /// runs only after that.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // 최우선적으로 테이블 검색에 의존
        bool found = false;
        // A class ID of 0 skips the table lookup, so found stays false.
        if (networkObject.classID != 0)
            found = AbstractSingleton<GameDB>.Instance.GetData(networkObject.classID, out mobData);

        if (!found)
        {
            // In the editor, a mob with no table row borrows the GameObject's name as its
            // resource, so a model can still be loaded.
            if (AbstractSingleton<MainManager>.Instance.editor)
                mobData.Resource = name;
        }

        mobName = AbstractSingleton<GameDB>.Instance.GetText(mobData.NameID);

        // Resource data is looked up only for a non-empty resource name. It is later passed by
        // reference when the sudden attack skill's action data is built.
        if (mobData.Resource != null && mobData.Resource != string.Empty)
        {
            bool resourceFound = AbstractSingleton<GameDB>.Instance.GetData(mobData.Resource, out resourceData);
        }

        var appearance = this.GetOrAddComponent<AppearanceObject>(true);
        appearanceObject.LoadModel(mobData.Resource, true);

        // Any resource name other than the treasure and event names counts as a normal mob.
        if (mobData.Resource == ResourceName.TREASURE_MOB)
            mobType = MobType.TREASURE;
        else if (mobData.Resource == ResourceName.EVENT_MOB)
            mobType = MobType.EVENT;
        else
            mobType = MobType.NORMAL;

        var npcParameter = this.GetOrAddComponent<Parameter>(true);
        parameter.overpowered = true;
        parameter.DamageAniProb = mobData.Damage_Ani_Prob;

        var movable = this.GetOrAddComponent<MovableObject>(true);
        var action = this.GetOrAddComponent<ActionObject>(true);

        gameObject.layer = Layer.MONSTER;
        gameObject.tag = Tags.MONSTER;
        SetTargetable(true);

        CreateAIStates();
        CreateAITransitions();

        // Sudden attackers skip the idle state here. Their idle group is set later by
        // TrySuddenAttack, either right away or after the skill's duration.
        if (suddenAttack)
        {
            ReadySuddenAttack(); // 선공몹 실행
        }
        else
        {
            SetStateGroup(idleStateGroup);		// 기다리는 상태에서 시작
        }

        FinishSetup();

        SetGradeEffect();

        // Footstep sounds are set only for indoor and outdoor stages. Other stage types keep the
        // default.
        if (stageObject != null)
        {
            if (stageObject.GetStageType() == (int)StageType.INDOOR)
                appearanceObject.SetFootstepSound(SoundName.FOOTSTEP_INDOOR);
            else if (stageObject.GetStageType() == (int)StageType.OUTDOOR)
                appearanceObject.SetFootstepSound(SoundName.FOOTSTEP_OUTDOOR);

            AudioSource audioSource = Sound.CreateAudioSourceIfNotExists(gameObject);
        }
    }

    /// <summary>
    /// Bosses get no grade tint. Elite, rare and legend take colours 0, 1 and 2 from the shared
    /// list, but only if the list is long enough. For example, a list of two colours leaves legend
    /// mobs untinted.
    /// </summary>
    void SetGradeEffect()
    {
        if (IsBoss())
            return;

        if (mobData.Grade == (int)MobGrade.ELITE)
        {
            if (AbstractSingleton<GameDB>.Instance.GetOtherData().mobGradeColorList.Count > 0)
                SetOverlapEffect(true, (Color)(AbstractSingleton<GameDB>.Instance.GetOtherData().mobGradeColorList[0]), 0f);
        }

        else if (mobData.Grade == (int)MobGrade.RARE)
        {
            if (AbstractSingleton<GameDB>.Instance.GetOtherData().mobGradeColorList.Count > 1)
                SetOverlapEffect(true, (Color)(AbstractSingleton<GameDB>.Instance.GetOtherData().mobGradeColorList[1]), 0f);
        }

        else if (mobData.Grade == (int)MobGrade.LEGEND)
        {
            if (AbstractSingleton<GameDB>.Instance.GetOtherData().mobGradeColorList.Count > 2)
                SetOverlapEffect(true, (Color)(AbstractSingleton<GameDB>.Instance.GetOtherData().mobGradeColorList[2]), 0f);
        }
    }

    public MobType GetMobType()
    {
        return mobType;
    }

    /// <summary>
    /// The zone condition is checked first, so a mob with both a zone condition and a sudden attack
    /// is only deactivated here and is not frozen.
    /// </summary>
    public override void OnSpawned()
    {
        base.OnSpawned();

        // 컷신
        if (IsBoss())
        {
            cutSceneController = GetComponentInChildren<CutSceneController>();
        }

        // 조건 존이 할당되어 있는 경우는 비활성화해둔다.
        if (appearConditionZoneID >= 0)
        {
            OnBecameInvisible();
            gameObject.SetActive(false);
        }

        else if (suddenAttack)
        {
            OnBecameInvisible();

            // Waiting mobs are put into the wait action and frozen until TrySuddenAttack unfreezes
            // them.
            ActionObject.SetActionResult result = actionObject.SetAction(ActionIndex.WAIT, true, true, 0f, false, 0f, null, 0f, 0f, 0, null, 0f);

            actionObject.SetFreeze(true);
            if (suddenAttackEffect != null)
                suddenAttackEffect.SetActive(false);
        }

        if (HideHPBarAlways())
            SetHPBarVisible(false);
    }

    protected override void HideEffects()
    {
        if (suddenAttackEffect != null)
            suddenAttackEffect.SetActive(false);
    }

    /// <summary>
    /// Falls back to a plain appearance and the idle state when there is no skill ID, no target in
    /// sight, or the skill's action data can't be built. Either way, suddenAttack is cleared at the
    /// end, so it can fire only once.
    /// </summary>
    public void TrySuddenAttack()
    {
        if (Logger.ENABLE_LOG) AbstractSingleton<Logger>.Instance.DE_LOG("몹의 선제 공격 시도 중 > " + name);

        var attacked = false;

        if (suddenAttackSkillID != 0)
        {
            // Friendly mobs search for monsters, and all others search for players.
            ComponentType targetType = (IsFriendly()) ? ComponentType.MONSTER : ComponentType.PLAYER;
            NetworkObject target = Network.Instance.IsIn(GetBodyTransform().position, parameter.SIGHT, targetType, true, true);

            if (target != null)
            {
                Skills skill;
                if (CreateActionData(ActionIndex.SKILL, suddenAttackSkillID, ref resourceData, out skill))
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[] { "몹의 선제 공격 시도 중 > ", name, " / ", suddenAttackSkillID }));

                    attacked = true;

                    // The monster is moved onto the target's position before facing it and using
                    // the skill.
                    GetBodyTransform().position = target.GetTransform().position;

                    // 적을 바라보도록
                    LookAtTarget(target.gameObject);

                    actionObject.SetFreeze(false);

                    SelectTargetObject(target.GetLogic(), true);

                    PlayAppear(0f, AbstractLogic.ApperaType.SUDDEN, ActionIndex.APPEAR);

                    PlayAction(ActionIndex.SKILL, true);

                    // The idle state group returns once the skill's duration has passed, in
                    // seconds.
                    Invoke("ToNormalState", skill.Duration);
                }
            }
        }

        if (!attacked) // 선제 공격에 실패하였을 때
        {
            actionObject.SetFreeze(false);

            SetStateGroup(idleStateGroup);

            PlayAppear(0f, AbstractLogic.ApperaType.SUDDEN, ActionIndex.APPEAR);
        }

        suddenAttack = false;
    }

    void ToNormalState()
    {
        SetStateGroup(idleStateGroup);
    }

    /// <summary>
    /// A negative zone ID means the mob has no appearance condition.
    /// </summary>
    public override void CheckAppearCondition()
    {
        if (appearConditionZoneID >= 0)
        {
            int accessCount = stageObject.GetZoneAccessCount(appearConditionZoneID);

            if (Logger.ENABLE_LOG) AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[] { "몹의 출현 가능 조건 존에 대한 접근 유무 > 몹 : ", name, " / ", accessCount }));

            // 출현 장소에 접근하지 못했다면 비활성화 시킨다.
            if (accessCount == 0)
            {
                // A mob whose zone has never been entered is deactivated through Invoke with no
                // delay rather than by a direct call.
                Invoke("Deactivate", 0.0f);
            }
        }
    }
}
