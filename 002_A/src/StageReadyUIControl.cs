/*
 * Holds the state of a stage-ready screen: two cameras set in the Unity Inspector, plus private
 * references to labels, sprites, slots and tweens for stage details, rewards, partners, items,
 * best score, missions, friend and buffs, along with flags and identifiers for the chosen stage
 * and its progress.
 */
using UnityEngine;

public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl> {
    /// <summary>
    /// Assignable from the Unity Inspector; Unity serializes public fields with or without this
    /// attribute.
    /// </summary>
    [SerializeField]
    public UnityEngine.Camera uiCamera;
    [SerializeField]
    public UnityEngine.Camera fxCamera;
    /// <summary>
    /// Private fields without SerializeField are not serialized by Unity, so this reference and the
    /// ones after it start null and have to be assigned in code before use.
    /// </summary>
    private UnityEngine.Transform panelRoot;
    private UnityEngine.Transform stageInfoRoot;
    private UILabel stageNameLabel;
    private UnityEngine.GameObject stageInfoObject;
    private UnityEngine.Transform[] starTransforms;
    private UILabel staminaLabel;
    private UILabel recommendLevelLabel;
    private UISprite stageTypeSprite;
    private UILabel goldLabel;
    private UILabel expLabel;
    /// <summary>
    /// Array fields start null, not empty, so their length is unknown until they are assigned.
    /// </summary>
    private CommonUIPartnerIcon[] partnerIcons;
    private UISprite[] partnerSlotSprites;
    private CommonUIItemSlot[] itemSlots;
    private UILabel[] itemCountLabels;
    private UILabel[] itemNameLabels;
    private UI_TweenScaleButton startButton;
    private UILabel startButtonLabel;
    private StageReadyUIControl.c414375a4409055e309b5e47cdf86d65c readyState;
    private StageReadyUIItemListManager itemListManager;
    private StageReadyUIDropItemListManager dropItemListManager;
    private UnityEngine.GameObject dropItemListObject;
    private UIAnchor[] anchors;
    private UnityEngine.Transform bestScoreRoot;
    private UILabel bestScoreLabel;
    private UILabel bestTimeLabel;
    private UnityEngine.Transform missionRoot;
    private TweenAlpha[] missionTweens;
    private UnityEngine.Transform friendRoot;
    private UnityEngine.GameObject friendObject;
    private UISprite friendIconSprite;
    private UILabel friendNameLabel;
    private UISprite friendGradeSprite;
    private UISprite friendClassSprite;
    private UILabel friendLevelLabel;
    private UnityEngine.GameObject emptyFriendObject;
    private UnityEngine.Transform buffRoot;
    /// <summary>
    /// Bool fields start false, so the screen begins neither initialized nor opened until code sets
    /// these.
    /// </summary>
    private bool isInitialized;
    private bool isOpened;
    private int[] selectedItemIds;
    private int[] selectedItemCounts;
    private System.Collections.Generic.List<BattleBuffItemUI> buffItems;
    private UnityEngine.Transform buffDescRoot;
    private UISprite buffDescIcon;
    private UILabel buffDescLabel;
    private Parameter stageParameter;
    private UnityEngine.Transform[] difficultyTransforms;
    private UILabel difficultyLabel;
    private ToggleTweenPosition panelTweenPosition;
    private ToggleTweenAlpha panelTweenAlpha;
    private bool isHardMode;
    private int stageId;
    private bool isEventStage;
    private int areaId;
    private LobbyAreaStageListCommand.StageScoreData stageScoreData;
    private Player player;
    private int friendIndex;
    private string friendName;
    private UnityEngine.GameObject effectObject;
    private bool isStarting;
    private int requiredStamina;
    private PartnerUIControl partnerUIControl;
    private InventoryUIControl inventoryUIControl;
    private UnityEngine.GameObject popupObject;
    private CallbackHandler closeCallback;
    private UnityEngine.GameObject tutorialObject;
    private string stageKey;
    private bool isWaitingResponse;
    private UnityEngine.GameObject blockObject;
    /// <summary>
    /// Runs as a field initializer, so it is evaluated once per instance before any constructor
    /// body.
    /// </summary>
    private int maxItemCount = A.c2e417e73ceb3dc6ba10a3bd8fb6fe12a.cd4f8b8a8332871b702d4ccd8f9065116(164932);
    /// <summary>
    /// Keeps a method name in one shared string; the compiler does not check such names, so the
    /// constant must match the target method's name exactly.
    /// </summary>
    private const string BuffDescHideMethodName = "BuffDescHideForInvoke";
    /// <summary>
    /// Created eagerly, so the map is never null on a new instance; each ScaleAnimTarget key can
    /// hold only one entry.
    /// </summary>
    private System.Collections.Generic.Dictionary<StageReadyUIControl.ScaleAnimTarget, StageReadyUIControl.c838aef66a583bad09055a88c1f38eb06> scaleAnimations = new System.Collections.Generic.Dictionary<StageReadyUIControl.ScaleAnimTarget, StageReadyUIControl.c838aef66a583bad09055a88c1f38eb06>();
}
