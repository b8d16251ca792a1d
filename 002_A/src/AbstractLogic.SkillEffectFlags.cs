/*
 * Declares the per-character state that the partial class AbstractLogic shares across its parts,
 * as fields that start at their language defaults, plus property aliases and named constants. The
 * properties here hold no state of their own: hp reads parameter and CurLogicState reads state.
 * AttackTargetObject and SelectedTargetObject both read and write the same attackTarget field, so
 * setting one also changes the other. The constants map UI-facing names onto LogicState values and
 * give each skill effect its own bit, so several effects can be combined in one int.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state the pieces keep on a character, under the names they use, and their named values.
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	/// <summary>
	/// Public string fields on a MonoBehaviour are serialized by Unity, so these names can be set
	/// per object in the inspector and saved with the prefab or scene.
	/// </summary>
	public string CircleCenterVariableName;
	public string CircleNormalVariableName;
	public string PainterPositionVariableName;
	public string PathCoordinateVariableName;
	public bool _fIgnoreRange;
	public bool _updatedAttackAction;
	/// <summary>
	/// Unity does not serialize Dictionary fields, so this public one is null at runtime until code
	/// assigns it. Because it is keyed by character, each character can appear in it at most once.
	/// </summary>
	public Dictionary<AbstractLogic, bool> addedAttackTargetedFromObjectist;
	public float attackSearchRange;
	public bool bUseAttackCrystal;
	public bool beginCancelNormalAttack;
	protected GameObject enteredOffLink;
	protected Vector3 blockingMovePosition;
	protected bool isRepeatingAttack;
	/// <summary>
	/// Holds one count per item type. A type that has no entry yet has no key at all, so a read
	/// needs ContainsKey or TryGetValue to avoid a KeyNotFoundException.
	/// </summary>
	protected Dictionary<InGameItemType, int> instanceItemCounts;
	protected int remainingAttackRepeats;
	protected AbstractLogic ownerAbstractLogic;
	protected bool isForceSelectedToSkill;
	protected Camera screenCamera;
	protected bool isBlocking;
	protected Dictionary<NUID, AbstractLogic> groupLogics;
	protected GameObject lastSpeechBubble;
	protected SFullSkillData lastSkillData;
	protected List<AbstractLogic> cachedTargetList;
	/// <summary>
	/// Created along with the object, unlike the other collections here, which stay null until
	/// assigned. Each source Material maps to at most one CachedMaterial.
	/// </summary>
	protected Dictionary<Material, CachedMaterial> cachedMaterials = new Dictionary<Material, CachedMaterial>();
	protected Vector3 forceMoveNormal;
	protected BlinkMode blinkMode;
	protected ActionIndex lastSkillIndex;
	protected bool isUsingSkillAround;
	protected bool isHardCancelEnabled;
	protected GameObject enteredOffLinkDest;
	protected bool reenableMoverOnRevive;
	protected float lastSkillStartTime;
	protected Dictionary<AbstractLogic, bool> targetersCopy;
	protected float offLinkReentryTime;
	protected CallbackHandler hpChangedHandler;
	protected bool isHiddenPermanently;
	protected int c99453f0a40a5028019a3929c796d4036;
	protected GameObject selectEffect;
	protected ActionIndex cac3e8e74b261294c3fc88f52027f7cb1;
	protected bool isOverpowered;
	protected List<Material> blinkMaterials;
	protected bool isSwingEffectOn;
	protected List<Material> damageEffectMaterials;
	protected Dictionary<AbstractLogic, bool> addedAbstractLogics;
	protected DamageEffect dodgeDamageEffect;
	protected FlashActionParam overlapFlashParam;
	protected float currentAttackDistance;
	protected GameObject walkEffectObject;
	protected bool cec64dcfc3ea8d9e624f001b5db832252;
	protected Dictionary<int, SkillEffectObject> skillEffectObjects;
	protected GameObject handledOffLink;
	protected SkinnedMeshRenderer cachedSkinnedMesh;
	protected Vector3 forceMovePosition;
	protected Renderer[] cachedMeshRenderers;
	protected ActionObject.SetActionResult lastSkillActionResult;
	protected ActionIndex reservedAction;
	protected int skillEffectDisplayBits;
	protected Vector3 resurrectionPosition;
	public GameObject clickTargetEffect;
	public ActionIndex currentActionIndex;
	public ActionIndex currentActionIndexByActionObject;
	/// <summary>
	/// Also created empty along with the object. Values are stored as object, so a reader must cast
	/// back to the type stored under that name, and a wrong cast throws InvalidCastException.
	/// </summary>
	public Dictionary<string, object> dicShareVariables = new Dictionary<string, object>();
	public float effectThreshold;
	public bool forceShowUI;
	public bool hideUI;
	public Renderer[] hitObjects;
	// The HP bar over the character (AttachHPBarToBone's, which follows it by its EffectMove).
	public GameObject hpbarEffect { get { return hpBar != null ? hpBar.gameObject : null; } }
	public bool isClickTargetEffectActive;
	public bool isShowHpBar;
	public bool isSkillCancel;
	public bool isVisibleActive;
	public float lastTargetSelectTime;
	public float lastTouchDownTime;
	public AttackButtonMode mAttackMode;
	public float mSetTime;
	public SFullSkillData mShootingSkillData;
	public bool m_IsBreakSkill;
	public bool m_IsDown;
	public ActionIndex m_SkillOnGoing;
	public GameObject meshObj;
	// The mode SetAttackButtonMode sets, under its short name.
	public AttackButtonMode mode { get { return mAttackMode; } set { mAttackMode = value; } }
	public GameObject music3DTarget;
	public bool needWaitSync;
	public List<HitType> newHitTypeList;
	public List<int> newNetworkObjectIDs;
	public AbstractLogic preAttackTarget;
	public AbstractLogic preTarget;
	public bool prevAutoPlay;
	public int skillEffectFlag;
	public Dictionary<int, SkillEffectInfo> skillEffectInfo;
	// The renderers a damage flash colours: the character's own (the set SetOverlapEffect shades).
	public Renderer[] targetRenderers { get { return GetRenderers(); } }
	public Vector3 tempWaitDir;
	public Vector3 tempWaitPos;
	/// <summary>
	/// Falls back to 0 when parameter is null, so a character without parameters reads as having no
	/// HP instead of throwing.
	/// </summary>
	public int hp { get { return parameter != null ? parameter.GetHP() : 0; } }
	public LogicState CurLogicState { get { return state; } }
	public AbstractLogic AttackTargetObject { get { return attackTarget; } set { attackTarget = value; } }
	public AbstractLogic SelectedTargetObject { get { return attackTarget; } set { attackTarget = value; } }
	/// <summary>
	/// Only forwards to IsDead, so it is true exactly when IsDead is.
	/// </summary>
	public bool IsDestoryed { get { return IsDead(); } }

	// State of the material effects: blink, overlap and damage flashes, appearing and disappearing.
	public enum BlinkMode
	{
		NONE,
		USE_SHADER,
		OVERLAP,
		DAMAGE,
		Appearing,
		Disappearing,
		/// <summary>
		/// None shares NONE's underlying value 0. Either name therefore compares equal to the
		/// other, and also to a BlinkMode field such as blinkMode before anything assigns it.
		/// </summary>
		None = NONE,
	}

	// The states the UI treats apart.
	public const LogicState STATE_EXIT = LogicState.INACTIVE;
	public const LogicState STATE_MOVE_ACTION = LogicState.WALK;
	public const LogicState STATE_MELEE_ATTACK = LogicState.ATTACK;
	public const LogicState STATE_RANGED_ATTACK = LogicState.TRY_ATTACK;
	/// <summary>
	/// Each alias is a compile-time copy of its LogicState. Comparing with
	/// STATE_RANGED_ATTACK_CONCENTRATE is therefore the same test as comparing with
	/// LogicState.SKILL.
	/// </summary>
	public const LogicState STATE_RANGED_ATTACK_CONCENTRATE = LogicState.SKILL;
	public const LogicState STATE_STUNED = LogicState.STUN;
	public const LogicState STATE_SILENCED = LogicState.Blocked;

	// The child objects of the HP bar.
	public const string TARGET_HPBAR_OTHER = "HPBarOther";
	public const string TARGET_HPBAR_PLAYER = "HPBarPlayer";
	public const string TARGET_HPBAR_SELECTED_BACK = "HPBarSelectedBack";

	/// <summary>
	/// Status icons sit this many half-heights above the feet.
	/// </summary>
	public const float EFFECT_POS_Y_OFFSET_CONST = 2f;
	public const int CAMERA_ANGLE_SEARCH_ATTACK = 180;
	public const float SIMPLE_MANUAL_ATTACK_DELAY_TIME = 0.3f;
	public const float LongTouchTime = 0.5f;
	public const float MIN_SEARCH_INTERVAL = 0.5f;
	public const bool IS_REICEVE_EVENT = true;
	public const string CHAR_VAR_STRING_TARGET = "target";

	// The bit of each skill effect in the display flag.
	public static class SKILL_EFFECT_ATTACK_UP { public const int FLAG = 1 << 0; }
	public static class SKILL_EFFECT_ATTACK_DOWN { public const int FLAG = 1 << 1; }
	public static class SKILL_EFFECT_DEFENSE_UP { public const int FLAG = 1 << 2; }
	public static class SKILL_EFFECT_DEFENSE_DOWN { public const int FLAG = 1 << 3; }
	public static class SKILL_EFFECT_SHIELD { public const int FLAG = 1 << 4; }
	public static class SKILL_EFFECT_DEVIL_MARK { public const int FLAG = 1 << 5; }
	public static class SKILL_EFFECT_LIFE_STEALING { public const int FLAG = 1 << 6; }
	public static class SKILL_EFFECT_TAUNT { public const int FLAG = 1 << 7; }
	public static class SKILL_EFFECT_DEFENSE_UP_MODIFY_STATIC_GRADE { public const int FLAG = 1 << 8; }
	public static class SKILL_EFFECT_DEFENSE_UP_MODIFY_STATIC_GRADE_SHORT_TIME { public const int FLAG = 1 << 9; }
	public static class SKILL_EFFECT_HEAVY_ATTACK { public const int FLAG = 1 << 10; }
	public static class SKILL_EFFECT_ASTRAFER { public const int FLAG = 1 << 11; }
	public static class SKILL_EFFECT_BEAST_KING { public const int FLAG = 1 << 12; }
	public static class SKILL_EFFECT_SKELETON_HEADLESS { public const int FLAG = 1 << 13; }
	public static class SKILL_EFFECT_RED_DRAGON { public const int FLAG = 1 << 14; }
	public static class SKILL_EFFECT_ASSASSIN_SHADOW { public const int FLAG = 1 << 15; }
	public static class SKILL_EFFECT_ALEXIA_COUNTERATTACK { public const int FLAG = 1 << 16; }
	public static class SKILL_EFFECT_ALEXIA_DEFENSE_POTION { public const int FLAG = 1 << 17; }
	public static class SKILL_EFFECT_SNOW_WHITE { public const int FLAG = 1 << 18; }
	public static class SKILL_EFFECT_GAIN_ENERGY { public const int FLAG = 1 << 19; }
	public static class SKILL_EFFECT_POISONED { public const int FLAG = 1 << 20; }
	public static class SKILL_EFFECT_STUNED { public const int FLAG = 1 << 21; }
	public static class SKILL_EFFECT_SILENCE { public const int FLAG = 1 << 22; }
	public static class SKILL_EFFECT_SLEEP { public const int FLAG = 1 << 23; }
	public static class SKILL_EFFECT_BEAR_ATTACK { public const int FLAG = 1 << 24; }
	public static class SKILL_EFFECT_BLIND { public const int FLAG = 1 << 25; }
	public static class SKILL_EFFECT_INVINICIBLE { public const int FLAG = 1 << 26; }
	/// <summary>
	/// The highest bit used is 1 &lt;&lt; 27 = 134217728, which leaves bits 28 to 30 free below the
	/// sign bit of int.
	/// </summary>
	public static class SKILL_EFFECT_SKELETON_WARRIOR_INVINICIBLE { public const int FLAG = 1 << 27; }
}
