/*
 * Holds the shared per-character state of a Unity MonoBehaviour: tuning constants, string keys,
 * references to companion objects, combat, status and rendering fields, and read accessors for
 * them. Kill credit climbs the ownerLogic chain, so only the top logic without an owner counts it,
 * while deaths are counted on the object itself. A fire effect is built under a child holder
 * object, and DestroyFireEffect resets that holder and fireLevel together; CreateFireLevelEffect
 * calls it first. The blue-coin field mirrors the total that OnBlueCoinGain is given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class AbstractLogic : MonoBehaviour
{
    private const float FREEZE_STUN_TIME = 5f;
    private const float PARALYSIS_TIME = -15f;
    protected const float FIND_TARGET_TIME = 0.9f;
    protected const float BLOCK_TASK_REPLACE_TIME = 0.5f;
    protected const float IDLE_TO_AI_IDDLE_TIME = 1.5f;
    private const float UNLOCK_TIPS_TIME = 2f;
    private const float TRAIN_TIPS_TIME = 3f;
    private const float FEAR_PLAY_SCARED_TIME = 0.6f;
    private const float MIN_KNOCK_BACK_EFFECT = 1f;

    public const string VECTOR3_IDLE_POS = "idlePos";
    public const string LOGIC_MARK = "markTarget";
    public const string LOGIC_ATTACK_TARGET = "attackTarget";
    public const string INT_ATTACK_INDEX = "attackIndex";
    public const string INT_SKILL_BLOCKED = "skillBlocked";
    public const string LOGIC_NPC_OWNER = "ownerPlayer";
    public const string FLOAT_CHECK_CANNOT_GO = "checkCannotGo";
    public const string FLOAT_NORMAL_ATTACK_TIME = "attackTime";
    public const string FLOAT_BE_ATTACKED_TIME = "attackedTime";
    public const string LOGIC_DIG_TARGET = "digTarget";
    public const string LOGIC_LAST_DIG_TARGET = "lastDigTarget";
    public const string LOGIC_DETECT_TARGET = "detectTarget";
    public const string LOGIC_LAST_DETECT_TARGET = "lastDetectTarget";
    public const string LOGIC_UNLOCK_TARGET = "unlockTarget";
    public const string GAMEOBJECT_UNLOCK_TARGET_TRIGGER = "unlockTargetTrigger";
    public const string LOGIC_LAST_UNLOCK_TARGET = "lastUnlockTarget";
    public const string LOGIC_TRAIN_TARGET = "trainTarget";
    public const string LOGIC_LAST_TRAIN_TARGET = "lastTrainTarget";
    public const string LOGIC_REVIVE_TARGET = "reviveTarget";
    public const string LOGIC_SKILL_TARGET = "skillTarget";
    public const string VECTOR3_SKILL_POS = "skillPos";
    public const string VECTOR3_LOOK_FORWARD = "lookForward";
    public const string LOGIC_TAMING_OWNER = "tamingOwner";
    public const string LOGIC_FEAR_OWNER = "fearOwner";

    public const ActionIndex STUN_ACTION = ActionIndex.USE_ITEM;
    /// <summary>
    /// Each AI flag is a distinct bit, so flags can be combined and tested with bitwise operators;
    /// for example, 1 | 4 = 5 holds illusion and using-skill together, and 5 &amp; 2 = 0 shows the
    /// moving flag is clear.
    /// </summary>
    public const int AI_FLAG_ILLUSION = 1;
    public const int AI_FLAG_MOVING = 2;
    public const int AI_FLAG_USING_SKILL = 4;
    protected const string ACTION_LOGIC_AFTER_DEATH = "AfterDeath";
    private const string UPDATE_ATTACK_EVENT = "AttackUpdate";
    private const float kRotationSpeed = 360f;
    private const float SKILL_COOLDOWN_REDUCE_RATE_ASTROLLABE = 1.5f;
    private const float SKILL_COOLDOWN_REDUCE_RATE_ITEM = 0.25f;
    private const float HITRATE_REDUCE_RATE_BLIND = 0.3f;

    private enum InitPhase
    {
        None,
        Step1,
        Step2,
        Step3,
        Step4,
        Step5,
        Step6,
    }

    /// <summary>
    /// Starts at None, the enum's first value, because a field's default is 0.
    /// </summary>
    private InitPhase initPhase;
    private Transform cachedTransform;
    protected NetworkObject networkObject;
    protected MovableObject movableObject;
    protected ActionObject actionObject;
    protected Parameter parameter;
    protected AppearanceObject appearanceObject;
    protected ControllableObject controllableObject;

    /// <summary>
    /// A new logic begins in the Fade state until something assigns another one.
    /// </summary>
    public LogicState state = LogicState.Fade;
    /// <summary>
    /// The table is square and indexed by two LogicState values cast to int, with WaitFade as the
    /// last valid index on both axes. A state whose int value is above WaitFade's would index past
    /// the end and throw IndexOutOfRangeException.
    /// </summary>
    protected bool[,] stateTransitionTable = new bool[(int)LogicState.WaitFade + 1, (int)LogicState.WaitFade + 1];
    protected InGameHPBar hpBar;
    private SkinnedMeshRenderer skinnedMeshRenderer;
    public string AIStateName;

    protected Queue<ActionIndex> actionQueue = new Queue<ActionIndex>();
    public AbstractLogic attackTarget;
    protected AbstractLogic previousTarget;
    protected bool targetLocked;
    private GameObject indicatorObject;
    private GameObject markerObject;
    private GameObject highlightObject;
    private float indicatorTimer;
    private bool hasMoveTarget;
    private Vector3 moveTargetPosition;
    private GameObject moveMarker;
    private GameObject moveMarkerEffect;
    private bool isKnockedBack;
    private Vector3 knockBackStart;
    private Vector3 knockBackEnd;
    private bool isRotating;
    private float rotationTimer;
    private Vector3 lookDirection;
    private bool hasPendingSkill;
    private ActionIndex pendingAction = ActionIndex.CANT_USE;
    private ActionIndex lastAction = ActionIndex.CANT_USE;
    private SFullSkillData fullSkillData = new SFullSkillData();
    protected AttackButtonMode attackButtonMode;
    protected ActionIndex currentSkillAction = ActionIndex.CANT_USE;
    protected bool isHoldingSkill;
    protected int attackComboIndex;
    private Dictionary<ActionIndex, float> actionCooldowns;
    protected AIStateGroup aiStateGroup;
    protected AIStateGroup defaultAIStateGroup;
    /// <summary>
    /// The values are stored as object, so each read must cast back to the stored type. A cast to
    /// the wrong type throws InvalidCastException.
    /// </summary>
    private Dictionary<string, object> logicData = new Dictionary<string, object>();
    protected bool hasFixedPosition = false;
    protected Vector3 fixedPosition = Vector3.zero;
    protected bool isInitialized;
    public StageObject stageObject;
    public InGameUIControl inGameUIControl;

    protected int killCount;
    protected int deathCount;
    private List<SkillEffect> skillEffects;
    private int skillEffectDisplayFlag;
    private Dictionary<int, StatusEffectEntry> statusEffects;
    private Dictionary<AbstractLogic, bool> attackers;
    protected Dictionary<InGameItemType, int> itemCounts;
    protected Dictionary<AbstractLogic, bool> summonedLogics;
    protected AbstractLogic ownerLogic;
    protected Dictionary<ActionIndex, UsedItemData> usedItems;
    protected Dictionary<NUID, AbstractLogic> linkedLogics;
    protected int fireLevel;
    protected GameObject fireEffect;
    private CallbackHandler callbackHandler;

    public float regenTime;
    protected int regenAmount;
    private float regenTimer;
    protected int buffAttack;
    protected int buffDefense;
    protected int buffMaxHp;

    /// <summary>
    /// Components are written on the 0–255 scale and divided by 255 to fit Unity's 0–1 Color range;
    /// for example, 245/255 ≈ 0.96. The three-argument constructor leaves alpha at 1, so these
    /// number colours are fully opaque.
    /// </summary>
    public static Dictionary<NUMBER_TYPE, Color> numberColor = new Dictionary<NUMBER_TYPE, Color>()
    {
        { NUMBER_TYPE.NORMAL, new Color(255.0f / 255.0f, 255.0f /255.0f, 255.0f / 255.0f) },
        { NUMBER_TYPE.CRITICAL, new Color(245.0f / 255.0f, 175.0f / 255.0f, 20.0f / 255.0f) },
        { NUMBER_TYPE.RECOVER, new Color(34.0f / 255.0f, 255.0f / 255.0f, 90.0f / 255.0f) },
        { NUMBER_TYPE.MISS, new Color(69.0f / 255.0f, 157.0f / 255.0f, 255.0f / 255.0f) },
        { NUMBER_TYPE.BLOCK, new Color(255.0f / 255.0f, 10.0f / 255.0f, 10.0f / 255.0f) },
    };

    /// <summary>
    /// Both fade colours share the same grey, with RGB 200/255 ≈ 0.78. They differ only in alpha:
    /// ≈0.78 here and 225/255 ≈ 0.88 for the strong variant, so the strong one is less transparent.
    /// </summary>
    protected static Color fadeColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 200f / 255f);
    protected static Color fadeColorStrong = new Color(200f / 255f, 200f / 255f, 200f / 255f, 225f / 255f);

    private NavMeshObstacle navMeshObstacle;
    private bool obstacleEnabled;
    private Dictionary<AbstractLogic, bool> nearbyLogics;
    protected GameObject shadowObject;
    private Dictionary<int, HitRecord> hitRecords;
    private bool isInvincible;
    private bool isHidden;
    protected bool isDead;
    private List<HitType> hitTypes;
    private List<int> hitValues;
    protected List<AbstractLogic> targetList;
    private ActionObject.SetActionResult lastSetActionResult = ActionObject.SetActionResult.None;
    private bool actionBlocked;
    protected Dictionary<GlobalEffect, GlobalEffectData> globalEffects;
    private int blinkCount;
    private bool isBlinking;
    private bool isFlashing;
    private float blinkTimer;
    private bool isFading;
    private float fadeTimer;
    private Dictionary<Material, MaterialState> originalMaterialStates;
    private Renderer[] renderers;
    private List<Material> materials;
    private bool materialsCached;
    private BlinkState blinkState;
    private List<Material> overlapMaterials;
    private Camera mainCamera;
    private DamageEffect damageEffect;
    private GameObject damageEffectObject;
    private float damageEffectTimer;

    private const string HUSHED_BODY_SHADER = "_AddColor";
    private const string ANIMATION_BLINK = "BlinkBody";
    private const string EFFECT_BLOCK_SELF = "RunOverlapEffect";
    private const string EFFECT_BLOCK_SELF_SHADER = "_AddColor";

    public Transform GetCachedTransform() { return cachedTransform; }

    public int GetDeathCount() { return deathCount; }

    /// <summary>
    /// Unlike AddKillCount, this is not forwarded to an owner, so each object counts its own
    /// deaths.
    /// </summary>
    public void AddDeathCount() { deathCount += 1; }

    public int GetKillCount() { return killCount; }

    /// <summary>
    /// Recurses up the owner chain and increments only the topmost logic with no owner. If A owns B
    /// and B owns C, then C.AddKillCount raises A's killCount by one and leaves B's and C's
    /// unchanged.
    /// </summary>
    public virtual void AddKillCount()
    {
        if (ownerLogic != null)
        {
            ownerLogic.AddKillCount();
        }
        else
        {
            killCount += 1;
        }
    }

    public int GetSkillEffectDisplayFlag() { return skillEffectDisplayFlag; }

    public NetworkObject GetNetworkObject() { return networkObject; }

    public MovableObject GetMovableObject() { return movableObject; }

    public ActionObject GetActionObject() { return actionObject; }

    public Parameter GetParameter() { return parameter; }

    public AppearanceObject GetAppearanceObject() { return appearanceObject; }

    public ControllableObject GetControllableObject() { return controllableObject; }

    protected void DestroyFireEffect()
    {
        // Unity's bool conversion is false both for null and for an already-destroyed object, so
        // Destroy is only called on a live holder.
        if (fireEffect)
        {
            UnityEngine.Object.Destroy(fireEffect);
        }
        // The field and level are cleared even when nothing was destroyed, so later calls see a
        // clean "no fire" state.
        fireEffect = null;
        fireLevel = 0;
    }

    protected void CreateFireLevelEffect(int level)
    {
        // Tearing down first means repeated calls never stack holders, and a level of 0 or less
        // leaves no holder at all, with fireLevel set to that value.
        DestroyFireEffect();
        fireLevel = level;
        if (fireLevel > 0)
        {
            float height = GetHeight();
            fireEffect = new GameObject("FireEffect");
            // Parenting with an identity local pose keeps the holder at the character's origin and
            // moving with it. Unity destroys children with their parent, so the holder does not
            // outlive the character.
            fireEffect.transform.parent = base.transform;
            fireEffect.transform.localPosition = Vector3.zero;
            fireEffect.transform.localRotation = Quaternion.identity;
            fireEffect.transform.localScale = Vector3.one;
            // The effect is raised to half the character's height; for example, a height of 2
            // gives a y offset of 1.
            Vector3 offset = new Vector3(0f, height * 0.5f, 0f);
            bool found;
            GameObject effect = ActionObject.ShowPrefabEffect(null, new SceneResources.Prefab[] { SceneResources.Prefab.EF_COM_FX_POISON }, new Vector3[] { offset }, out found, 1f, false, false, AttackInGameData.ATTACK_ELEMENT.FIRE, 0);
            if (effect != null)
            {
                // The spawned effect is handed the holder's transform and the same offset through
                // an EffectMove component added to it here.
                EffectMove eMove = effect.AddComponent<EffectMove>();
                eMove.SetParticleOffset(fireEffect.transform, 0.5f);
                eMove.SetOffset(offset);
            }
        }
        // The flag check keeps the string concatenation from running when logging is off.
        if (Logger.ENABLE_LOG)
        {
            Logger.Instance.DE_LOG("[AbstractLogic][CreateFireLevelEffect] " + base.name + " level=" + level);
        }
    }

    /// <summary>The blue coins (PEB) this character picked up in the stage, bonus ones among them.</summary>
    public int gainedBlueCoins;

    /// <summary>
    /// A blue coin picked up: the HUD hands on the stage's PEB with it (the total its counter then
    /// shows), which is what the character has gathered.
    /// </summary>
    public virtual void OnBlueCoinGain(int currency, bool isBonus, Vector3 pos)
    {
        // The value is assigned, not added, so calls with 5 and then 7 leave 7, not 12. A running
        // total must therefore arrive in currency.
        gainedBlueCoins = currency;
    }
}
