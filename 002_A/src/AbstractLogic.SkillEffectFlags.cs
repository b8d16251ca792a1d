using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state the pieces keep on a character, under the names they use, and their named values.
/// </summary>
public partial class AbstractLogic : MonoBehaviour
{
	public string CircleCenterVariableName;
	public string CircleNormalVariableName;
	public string PainterPositionVariableName;
	public string PathCoordinateVariableName;
	public bool _fIgnoreRange;
	public bool _updatedAttackAction;
	public Dictionary<AbstractLogic, bool> addedAttackTargetedFromObjectist;
	public float attackSearchRange;
	// The character itself as the player's side sees it: its selections show for the local player.
	public NetworkObject attackableByPlayer { get { return networkObject; } }
	public bool bUseAttackCrystal;
	public bool beginCancelNormalAttack;
	protected GameObject c02f15ef189f4742b758390a17516bd12;
	protected Vector3 c0ba4be6f48ed679703cd050c013dbd45;
	protected bool c13e7fa4840dc6647fd8bcd4dcd771bb3;
	protected Dictionary<InGameItemType, int> c1be2de196da847b54311530ef3c4b8e2;
	protected int c212c969a726c22987394d4dd9f49f95a;
	protected AbstractLogic c235ed8d44d5197e030549dbca099c4a4;
	protected bool c2389e33828d75ab38af9f7c8b64ca73f;
	protected Camera c2d11859ec99cc7682145092754850b8d;
	protected bool c43670064207f5234738f0fbea62d2ca2;
	protected Dictionary<NUID, AbstractLogic> c443361cccf57d5e26b6827440b3160db;
	protected GameObject c4aa91107293065af7b355f3ad6a45e6f;
	protected SFullSkillData c4cfda184071c08b286d13e4a8e506d7a;
	protected List<AbstractLogic> c4ff6c4a27b33694f565f6892e3738458;
	protected Dictionary<Material, CachedMaterial> c585ab0037a6f8bee879a96fd57355c97 = new Dictionary<Material, CachedMaterial>();
	protected Vector3 c5d440b14291ebe9b96ff53a078f46289;
	protected BlinkMode c5f2b4296bf94021ac503dad544fd8684;
	protected ActionIndex c5ffdd3cd0124d930c51e7e29bee2e275;
	protected bool c6ba301bd633055491be485cc8f827aac;
	protected bool c6eaa798a44cc7286af09702e42e304d8;
	protected GameObject c71982b735aaa0a813d350f417847d65a;
	protected bool c747ef8db71626b0e92d2116bfcc45456;
	protected float c7a97b0160d6e232936877c6039d14f14;
	protected Dictionary<AbstractLogic, bool> c862fb2286e592f62f74b84b086da01d3;
	protected float c883831543b5fc570bbf83fe9785a9788;
	protected CallbackHandler c8a60bed55c9215a3d7c97a063ad8904d;
	protected bool c953a7536dce94c19cba9d817577aa707;
	protected int c99453f0a40a5028019a3929c796d4036;
	protected GameObject ca2b8175016660dac68b45cdf01532e1f;
	protected ActionIndex cac3e8e74b261294c3fc88f52027f7cb1;
	protected bool cacc96e3a584ac48bb6ec8adaa91c792e;
	protected List<Material> cbec11d3a8501e7a69cd442581ecd66c9;
	protected bool cc0492854893f92f1327acd15ef57465c;
	protected List<Material> cc330037ee087099f3538c0f178d431ad;
	protected Dictionary<AbstractLogic, bool> ccd7f183bc30bfb5d1c018df39189432d;
	protected DamageEffect cd8caee4f666743e5f6e726f3f345004f;
	protected FlashActionParam cdacd20eea72fbaabdd3685df4285b935;
	protected float cdd0e3d971dfb6a6aacb8ce414e85eb2d;
	protected GameObject ce39c1955f85a9d32fbaea7631be50c38;
	protected bool cec64dcfc3ea8d9e624f001b5db832252;
	protected Dictionary<int, SkillEffectObject> cef34dc7222f77e32fab292818bb83558;
	protected GameObject cefd4df22231c374a7fde09d90ca2bc25;
	protected SkinnedMeshRenderer cf49fbcb1382c71013fad28e88c43322a;
	protected Vector3 cf72630b0173348f60966489843be33c1;
	protected Renderer[] cf74a625a8cfe3f4e950803ad55a6eb62;
	protected ActionObject.SetActionResult cf7b2114f7e729211a878b23ddccd4557;
	protected ActionIndex cf8669574d13a541a47b408d198f20b48;
	protected int cfb677764952190e975a582b62f4dfc1b;
	protected Vector3 cffbaf3c6ca86a72e7a67c3f5a95e4197;
	public GameObject clickTargetEffect;
	public ActionIndex currentActionIndex;
	public ActionIndex currentActionIndexByActionObject;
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
	// The body's renderer whose visibility the HP bar follows (found when the bar is attached or the body appears).
	public Renderer visibleCheckRenderer { get { return cf49fbcb1382c71013fad28e88c43322a; } }

	public int hp { get { return parameter != null ? parameter.GetHP() : 0; } }
	public LogicState CurLogicState { get { return state; } }
	public AbstractLogic AttackTargetObject { get { return attackTarget; } set { attackTarget = value; } }
	public AbstractLogic SelectedTargetObject { get { return attackTarget; } set { attackTarget = value; } }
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
		None = NONE,
	}

	// The states the UI treats apart.
	public const LogicState STATE_EXIT = LogicState.INACTIVE;
	public const LogicState STATE_MOVE_ACTION = LogicState.WALK;
	public const LogicState STATE_MELEE_ATTACK = LogicState.ATTACK;
	public const LogicState STATE_RANGED_ATTACK = LogicState.TRY_ATTACK;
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
	public static class SKILL_EFFECT_SKELETON_WARRIOR_INVINICIBLE { public const int FLAG = 1 << 27; }
}
