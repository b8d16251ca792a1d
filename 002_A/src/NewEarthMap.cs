/*
 * Drives a globe split into eight areas, each with whole-area colliders, stage colliders, number
 * marks, clear marks and a dungeon object, gathered in Awake into per-area lookups ordered like
 * the AREA_ constants. Awake builds those lookups, then InvalidCheck reads the server's stage
 * scores to colour played stages, place clear-rate badges and fill enabledMaps, and
 * cleanTileChange marks the next stage and the areas before it. Each LateUpdate either eases the
 * globe toward a SettingWorld pose or turns pinches, presses, drags, taps and flings into zoom,
 * rotation and stage selection. It then eases the zoom and lets CheckNear make the area facing the
 * camera the current one. A zoom height above 0.5 sets isTouchAvailable, which decides whether
 * taps pick stages of the current area or a whole area, and which per-area objects TouchCheck and
 * AreaChanged show. Static helpers compare the player's plasma level with a map's and start stage
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LitJson;

public class NewEarthMap : AbstractGlobalInstance<NewEarthMap>
{
    /*!
    \brief 애니메이션 시간
    */
    const float ANIM_TIME = 2.0f;

    const float ANIMATION_SPEED = 30.0f;

    /*! 지도 계속 뱅뱅 돌리는 속도
    */
    const float WORLD_ROTATE_SPEED = 0.3f;
    
    /// <summary>
    /// Period in seconds of each on/off step of BlinkSpecialDungeonInvoke, and the default move
    /// speed of SettingWorld, where 2.0 makes a move finish in 0.5 seconds.
    /// </summary>
    const float BLINK_OSCILLATION = 2.0f;

    /*! 1지역은 아시아(드래곤 레어) */
    public const int AREA_ASIA = 0;

    /*! 2지역은 남아메리카 (리자드 던전) */
    public const int AREA_SOUTH_AMERICA = 1;

    /*! 3지역은 유럽 (리치 캐슬) */
    public const int AREA_EUROPE = 2;

    /*! 4지역은 아프리카 (트로그 정글) */
    public const int AREA_AFRICA = 3;

    /*! 5지역은 미국 (마족 제국) */
    public const int AREA_AMERICA = 4;

    /*! 6지역은 남극 (스톤 골렘 툼) */
    public const int AREA_ANTARCTIC = 5;

    public const int AREA_MADAGASCAR = 6;

    public const int AREA_AUSTRALIA = 7;

    /// <summary>
    /// Eight areas, 0 to 7; sizes visitedDungeon, and is the area index cleanTileChange uses when
    /// the next stage lies on a harder level, so that every area counts as passed.
    /// </summary>
    public const int MAX_AREA = AREA_AUSTRALIA + 1;

    /*! UI 지구 Top Left관찰 사각지대 Angle */
    const float DEFAULT_FOCUSED_ANGLE_X = -60;

    /*! private 지구 Top Left관찰 사각지대 Angle */
    private const float PRIVATE_FOCUSED_ANGLE_X = 30.0f;

    /*! 지구 줌 속도 */
    const float ZOOM_ACCEL = 0.5f;

    /*! 아시아 */
    public MeshCollider asiaCollider;

    /*! 남아메리카 */
    public MeshCollider southAmericaCollider;

    /*! 유럽 */
    public MeshCollider europeCollider;

    /*! 아프리카 */
    public MeshCollider africaCollider;

    /*! 미국 */
    public MeshCollider americaCollider;

    /*! 마다가스카르 */
    public MeshCollider madagascarCollider;

    /*! 오스트렐리아 */
    public MeshCollider australiaCollider;

    /*! 남극 */
    public MeshCollider antarcticCollider;

    /*! 아시아 스테이지들 */
    public MeshCollider[] asiaStages;

    /*! 남아메리카 스테이지들 */
    public MeshCollider[] southAmericaStages;

    /*! 유럽 스테이지들 */
    public MeshCollider[] europeStages;

    /*! 아프리카 스테이지들 */
    public MeshCollider[] africaStages;

    /*! 미국 스테이지들 */
    public MeshCollider[] americaStages;

    /*! 마다가스카르 스테이지들 */
    public MeshCollider[] madagascarStages;

    /*! 오스트렐리아 스테이지들 */
    public MeshCollider[] australiaStages;

    /*! 남극 스테이지들 */
    public MeshCollider[] antarcticStages;

    /// <summary>
    /// Per-area parents of the number marks; Awake gathers them into groupNumbers, and they are
    /// shown for the area in view while zoomed in.
    /// </summary>
    public GameObject asiaNumberGroup;
    public GameObject southAmericaNumberGroup;
    public GameObject europeNumberGroup;
    public GameObject africaNumberGroup;
    public GameObject americaNumberGroup;
    public GameObject madagascarNumberGroup;
    public GameObject australiaNumberGroup;
    public GameObject antarcticNumberGroup;

    /// <summary>
    /// Per-stage number marks, indexed by StageIndex - 1; AddNumberGroup puts them in
    /// sceneToNeedEffectMap and moves their material into the transparent render queue.
    /// </summary>
    public GameObject[] asiaNumbers;
    public GameObject[] southAmericaNumbers;
    public GameObject[] europeNumbers;
    public GameObject[] africaNumbers;
    public GameObject[] americaNumbers;
    public GameObject[] madagascarNumbers;
    public GameObject[] australiaNumbers;
    public GameObject[] antarcticNumbers;

    /// <summary>
    /// Per-area parents of the clear marks, gathered into worldCleaners and shown only for the area
    /// in view while zoomed in.
    /// </summary>
    public GameObject asiaCleanerGroup;
    public GameObject southAmericaCleanerGroup;
    public GameObject europeCleanerGroup;
    public GameObject africaCleanerGroup;
    public GameObject americaCleanerGroup;
    public GameObject madagascarCleanerGroup;
    public GameObject australiaCleanerGroup;
    public GameObject antarcticCleanerGroup;

    /// <summary>
    /// Per-stage clear marks, indexed by StageIndex - 1; InvalidCheck switches one on for a stage
    /// cleared at 100 percent, or for any played stage when clearGUI is not set.
    /// </summary>
    public GameObject[] asiaCleaners;
    public GameObject[] southAmericaCleaners;
    public GameObject[] europeCleaners;
    public GameObject[] africaCleaners;
    public GameObject[] americaCleaners;
    public GameObject[] madagascarCleaners;
    public GameObject[] australiaCleaners;
    public GameObject[] antarcticCleaners;

    /// <summary>
    /// Per-area dungeon objects; shown only for an area that cleanTileChange marked as passed, and
    /// a tap on one while zoomed in selects stage 1 of the area in view.
    /// </summary>
    public GameObject asiaDungeon;
    public GameObject southAmericaDungeon;
    public GameObject europeDungeon;
    public GameObject africaDungeon;
    public GameObject americaDungeon; 
    public GameObject madagascarDungeon;
    public GameObject australiaDungeon;
    public GameObject antarcticDungeon;

    /*! 지구 각 World Name */
    public GameObject[] areaNames;

    /*! 지구 Area구분을 위한 Line Group */
    public GameObject[] areaLines;

    /*! 지구 선회를 할 큰 덩어리 */
    public GameObject cloud;

    /*! 지구 선회를 할 때 Rotate Y축을 설정 받는 Object */
    private GameObject cloudPositionObject;

    /*! 지구 선회를 할 때 Rotate X축을 설정 받는 Object */
    private GameObject cloudPositionInternalObject;

    /// <summary>
    /// Camera that taps are raycast from and whose local position and tilt UpdateZoomBody sets from
    /// the zoom height.
    /// </summary>
    public Camera mainCamera;

    /// <summary>
    /// Set through SetEnableTouch; while false and the globe is not moving, LateUpdate returns
    /// early, so input, UpdateZoom and CheckNear are all skipped for that frame.
    /// </summary>
    bool enableTouch = false;

    /*! 지구 Rotate Action 상태 */
    private enum STATUS
    {
        FREE = 0,//!< 자유 우주 상태

        MOVING,//!< 인접한 지역으로 이동

        MOVED_TO_AREA, //!< 특정 지역으로 이동

    }

    /*! 지구 Rotate Action 상태 Value */
    private STATUS eStatus = STATUS.FREE;

    /// <summary>
    /// Alpha of a played stage's colour at a 100 percent clear rate; clearStartAlpha gives the
    /// alpha at 0 percent.
    /// </summary>
    public float clearEndAlpha;

    /// <summary>
    /// Whole-area colliders indexed by the AREA_ constants; CheckNear and zoomed-out taps pass an
    /// index of this list on as an area number, so its order must match those constants.
    /// </summary>
    private List<MeshCollider>               colliderList;

    /// <summary>
    /// Number-mark parents per area, in the same order as colliderList.
    /// </summary>
    private GameObject[] groupNumbers;

    /// <summary>
    /// Clear-mark parents per area, in the same order as colliderList.
    /// </summary>
    private GameObject[] worldCleaners;

    /// <summary>
    /// Dungeon objects per area, in colliderList order; tap handling also searches this list to
    /// learn whether a dungeon was hit.
    /// </summary>
    private List<GameObject> dungeonCleanerObjects;

    /// <summary>
    /// Per area, true when cleanTileChange found the player's progress past it; gates showing and
    /// blinking of that area's dungeon object.
    /// </summary>
    private bool[] visitedDungeon;

    /// <summary>
    /// Badge prefab put over a stage cleared below 100 percent; InvalidCheck fills its label with
    /// the clear rate and adds a progress bar to its panel.
    /// </summary>
    public GameObject clearGUI;

    public GameObject selectionPrefab;

    /// <summary>
    /// Marker made once from selectionPrefab; cleanTileChange parks it above the next stage to play
    /// and CleanTileSetting hides it.
    /// </summary>
    private GameObject selection;

    private EarthUIControl uiControl;

    private TalkSystem talkSystem;

    /// <summary>
    /// Inner-pivot X target of a SettingWorld move, after conversion by
    /// Definitions.DegreeToCircleXPercent.
    /// </summary>
    private float expectedRotateX;

    /// <summary>
    /// Outer-pivot Y target of a SettingWorld move, converted the same way.
    /// </summary>
    private float expectedRotateY;

    /// <summary>
    /// Start angles captured by GetWorldRotateValue: internalY is the inner pivot's X, angleY the
    /// outer pivot's Y; SettingWorld moves lerp from them and drags and flings add offsets to them.
    /// </summary>
    private float internalY;

    private float angleY;

    /// <summary>
    /// Screen position where the current press began; drag offsets and the tap-or-drag decision at
    /// release are measured from it.
    /// </summary>
    private Vector3 mainMousePosition;

    private Vector3 previousMousePosition;

    /// <summary>
    /// Time of the press; the fling speed divides the drag offset by the time elapsed since it.
    /// </summary>
    private float previousTime;

    /// <summary>
    /// True while a released fling keeps turning the globe.
    /// </summary>
    private bool autoRotate;

    /// <summary>
    /// Fling speed per axis, set during a drag and decayed to zero after release.
    /// </summary>
    private float styleValueX;

    private float styleValueY;

    /// <summary>
    /// Rotation the fling has added so far, applied as an offset to the angles captured at release.
    /// </summary>
    private float accumStyleValueX;

    private float accumStyleValueY;

    /// <summary>
    /// Per-second change of the fling speed, set to the negative of the speed at release, so a
    /// fling stops after one second.
    /// </summary>
    private float distanceX;

    private float distanceY;

    /// <summary>
    /// True from a press until its release; LateUpdate handles hold and release only while it is
    /// set.
    /// </summary>
    private bool activeTouchPosition;

    /// <summary>
    /// Seconds since the current SettingWorld move began.
    /// </summary>
    private float interpolation;

    /// <summary>
    /// True while UpdateZoom eases currentCloudHeight toward expectedCloudHeight.
    /// </summary>
    private bool activeAutoZoom;

    /// <summary>
    /// Signed zoom rate: its sign gives the direction of an eased zoom and its size scales the
    /// easing.
    /// </summary>
    private float expectedZoomTimeStep;

    /// <summary>
    /// Target zoom height, clamped to 0..1 when set for an eased zoom.
    /// </summary>
    private float expectedCloudHeight;

    /// <summary>
    /// Zoom height; UpdateZoomBody places the camera from it and TouchCheck treats values above 0.5
    /// as zoomed in.
    /// </summary>
    private float currentCloudHeight;

    /// <summary>
    /// The one stage collider currently drawn pressed, or null.
    /// </summary>
    private MaterialController soloPressedObject;

    /// <summary>
    /// Pointer position of the previous held frame, used to tell whether the pointer is at rest.
    /// </summary>
    private Vector3 lastMousePosition;

    /// <summary>
    /// How long the pointer has stayed nearly still during a drag; more than 0.1 s at release cuts
    /// the fling to a tenth.
    /// </summary>
    private float returnTimer;

    /// <summary>
    /// Stage picked by tapping a dungeon object; other releases set it to -1.
    /// </summary>
    private int lastStageId;

    /// <summary>
    /// Cached result of TouchCheck, true when the zoom height is above 0.5.
    /// </summary>
    private bool isTouchAvailable;

    private CallbackHandler pendingStatusChange;

    /// <summary>
    /// Resource_Name of the map last checked by EnterStage; LowPlasmaLevelConfirm clears it.
    /// </summary>
    private string resourceName;

    /// <summary>
    /// Area in view, -1 until CheckNear first finds one; every per-area lookup is indexed with it.
    /// </summary>
    private int currentArea = -1;

    /// <summary>
    /// Multiplier on elapsed time in a SettingWorld move; the move ends when interpolation *
    /// moveSpeed reaches 1.
    /// </summary>
    private float moveSpeed = 1.0f;

    /// <summary>
    /// Colour of played stages; InvalidCheck replaces its alpha with the clear-rate lerp.
    /// </summary>
    public Color defaultColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);

    /// <summary>
    /// Press colour of a stage found in enabledMaps.
    /// </summary>
    public Color pressedColor = new Color(1.0f, 1.0f, 0.0f, 1.0f);

    /// <summary>
    /// Press colour of a stage not found in enabledMaps.
    /// </summary>
    public Color canNotEnterColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);

    public float clearStartAlpha = 1.0f;

    /* GameDB.Maps ID와 MeshCollider리스트를 연결. */
    private Dictionary<int, List<MeshCollider>> sceneToColliderMap = new Dictionary<int, List<MeshCollider>>();

    /* GameDB.Maps ID가 Enable된 상태인지 확인하는 것. */
    private Dictionary<int, bool> enabledMaps = new Dictionary<int, bool>();

    /* 지역별 Number Object들 리스트를 연결. */
    private Dictionary<int, List<GameObject>> sceneToNeedEffectMap = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Clear marks per area index, filled by AddCleaners, with the list index equal to StageIndex -
    /// 1.
    /// </summary>
    private Dictionary<int, List<GameObject>> sceneToNeedBlinkedEffectMap = new Dictionary<int, List<GameObject>>();

    private Dictionary<int, string>         debugMapIDToMapName         = new Dictionary<int, string>();

    private Dictionary<int, string>         mapIDToBoundName            = new Dictionary<int, string>();

    /// <summary>
    /// Clear-rate badges created by InvalidCheck; CleanTileSetting destroys them and empties the
    /// list.
    /// </summary>
    private List<GameObject> mapIDToEffect = new List<GameObject>();

    /// <summary>
    /// Last area passed to uiControl.SetSelectedWorld, so the UI is told only once per change.
    /// </summary>
    public int lastChangeArea = -1;

    /// <summary>
    /// Map ID kept by EnterStageFadeIn for the callback that runs after the dim-layer fade.
    /// </summary>
    private int pendingSettingForMapID = -1;

    /// <summary>
    /// Every per-area lookup must exist before InvalidCheck reads it, which is why InvalidCheck is
    /// called last.
    /// </summary>
    void Awake()
    {
        if (talkSystem == null)
        {
            talkSystem = gameObject.AddComponent<TalkSystem>();
        }

        bool isEditor = StageObject.CheckEditorPlay();

        uiControl  = GameObject.Find("UI Root").GetComponent<EarthUIControl>();

        // The outer pivot takes the Y turn and the fixed X tilt, and its child positionY takes the
        // X turn, as LateUpdate and SetMouseMoveAmount set them.
        cloudPositionObject = transform.FindChild("positionX").gameObject;

        cloudPositionInternalObject = transform.FindChild("positionX/positionY").gameObject;

        // 배열 초기화
        colliderList = new List<MeshCollider>();
        // Asia, South America, Europe, Africa, America, Antarctic, Madagascar, Australia: the
        // order of AREA_ constants 0 to 7, which the arrays below keep too.
        colliderList.Add(asiaCollider);
        colliderList.Add(southAmericaCollider);
        colliderList.Add(europeCollider);
        colliderList.Add(africaCollider);
        colliderList.Add(americaCollider);
        colliderList.Add(antarcticCollider);
        colliderList.Add(madagascarCollider);
        colliderList.Add(australiaCollider);

        /*! 지구 Area Group Object 관리 배열.*/
        groupNumbers = new GameObject[]
        {
            asiaNumberGroup,
            southAmericaNumberGroup,
            europeNumberGroup,
            africaNumberGroup,
            americaNumberGroup,
            antarcticNumberGroup,
            madagascarNumberGroup,
            australiaNumberGroup,
        };

        /* 각 Dungeon Display Objects */
        worldCleaners = new GameObject[]
        {
            asiaCleanerGroup,
            southAmericaCleanerGroup,
            europeCleanerGroup,
            africaCleanerGroup,
            americaCleanerGroup,
            antarcticCleanerGroup,
            madagascarCleanerGroup,
            australiaCleanerGroup,
        };

        dungeonCleanerObjects = new List<GameObject>
        { 
            asiaDungeon,
            southAmericaDungeon,
            europeDungeon,
            africaDungeon,
            americaDungeon,
            antarcticDungeon,
            madagascarDungeon,
            australiaDungeon,
        };

        visitedDungeon = new bool[MAX_AREA];
        for (int i = AREA_ASIA; i < MAX_AREA; ++i)
        {
            visitedDungeon[i] = false;
        }

        /* stage dungeon 등록 */
        AddSelectBehaviour(asiaStages, AREA_ASIA);
        AddSelectBehaviour(southAmericaStages, AREA_SOUTH_AMERICA);
        AddSelectBehaviour(europeStages, AREA_EUROPE);
        AddSelectBehaviour(africaStages, AREA_AFRICA);
        AddSelectBehaviour(americaStages, AREA_AMERICA);
        AddSelectBehaviour(madagascarStages, AREA_MADAGASCAR);
        AddSelectBehaviour(australiaStages, AREA_AUSTRALIA);
        AddSelectBehaviour(antarcticStages, AREA_ANTARCTIC);
        // Each area's lists are stored under its AREA_ constant, so the insertion order here does
        // not matter.
        AddNumberGroup(asiaNumbers, AREA_ASIA);
        AddNumberGroup(southAmericaNumbers, AREA_SOUTH_AMERICA);
        AddNumberGroup(europeNumbers, AREA_EUROPE);
        AddNumberGroup(africaNumbers, AREA_AFRICA);
        AddNumberGroup(americaNumbers, AREA_AMERICA);
        AddNumberGroup(madagascarNumbers, AREA_MADAGASCAR);
        AddNumberGroup(australiaNumbers, AREA_AUSTRALIA);
        AddNumberGroup(antarcticNumbers, AREA_ANTARCTIC);
        AddCleaners(asiaCleaners, AREA_ASIA);
        AddCleaners(southAmericaCleaners, AREA_SOUTH_AMERICA);
        AddCleaners(europeCleaners, AREA_EUROPE);
        AddCleaners(africaCleaners, AREA_AFRICA);
        AddCleaners(americaCleaners, AREA_AMERICA);
        AddCleaners(madagascarCleaners, AREA_MADAGASCAR);
        AddCleaners(australiaCleaners, AREA_AUSTRALIA);
        AddCleaners(antarcticCleaners, AREA_ANTARCTIC);

        cloud.renderer.material.renderQueue = (int)RenderQueue.ForceTransparent;

        // Each area name label gets two lines taken from the map name of that area's stage index 0
        // at the current hard level.
        for (int i = AREA_ASIA; i < areaNames.Length; ++i)
        {
            UILabel label = areaNames[i].transform.FindChild(Definitions.LABEL).GetComponent<UILabel>();

            string[] areaData = null;

            if (MAX_AREA > i)
            {
                int id = AbstractSingleton<GameDB>.Instance.GetMapID(i + 1, 0, AbstractSingleton<MainManager>.Instance.stageHardLevel);

                // When no such map exists, the label is left unchanged.
                if (id == 0)
                {
                    continue;
                }

                areaData = AbstractSingleton<GameDB>.Instance.GetMapName(id);
            }

            // Labels at or past MAX_AREA, or a map name with fewer than two parts, take the
            // localized String_1 split at ':'.
            if (areaData == null
                || areaData.Length <= 1)
            {
                string data = GameDB.GetLocalizedString("String_1");
                char[] splitToken = new char[1];
                splitToken[0] = ':';
                areaData = data.Split(splitToken);
            }

            label.text = string.Format("{0}\n{1}", areaData[0], areaData[1]);
        }

        // The marker stays hidden until cleanTileChange places it.
        if (null != selectionPrefab)
        {
            selection = GameObject.Instantiate(selectionPrefab) as GameObject;
            selection.SetActive(false);
        }

        InvalidCheck();
    }


    void OnEnable()
    {
    }

    /// <summary>
    /// Map AreaNumber is 1-based; the result is the AREA_ index, e.g. AreaNumber 3 gives 2
    /// (AREA_EUROPE), and serves as the key of every per-area lookup.
    /// </summary>
    public static int ToAreaNumber(ref GameDB.Maps map)
    {
        return map.AreaNumber - 1;
    }

    /// <summary>
    /// StageIndex is 1-based; the result indexes the per-area stage lists.
    /// </summary>
    public static int ToStageNumber(ref GameDB.Maps map)
    {
        return map.StageIndex - 1;
    }
        

    /// <summary>
    /// Undoes every mark InvalidCheck and cleanTileChange set, then rebuilds them from fresh stage
    /// data; InitializeAndShow and ReflectPartyMembers both go through here.
    /// </summary>
    public void CleanTileSetting()
    {
        foreach (KeyValuePair<int, List<GameObject>> iter in sceneToNeedBlinkedEffectMap)
        {
            foreach (var enumObj in iter.Value)
            {
                if (null != enumObj)
                {
                    enumObj.SetActive(false);
                }
            }
        }

        // Badges are instances, so they are destroyed rather than hidden.
        foreach (var obj in mapIDToEffect)
        {
            if (null != obj)
            {
                Destroy(obj);
            }
        }
        mapIDToEffect.Clear();

        // White colour and the new-stage flag switched off give each stage collider its unplayed
        // look again.
        foreach (KeyValuePair<int, List< MeshCollider >> iter in sceneToColliderMap)
        {
            foreach (MeshCollider enumObj in iter.Value)
            {
                if (null != enumObj)
                {
                    MaterialController cont = enumObj.GetComponent<MaterialController>();
                    cont.SetFadeEnable(Definitions.NEW_COLOR_INT_NAME, false);
                    cont.SetFadeColor(Color.white, Definitions.COLOR);
                }
            }
        }

        foreach (KeyValuePair<int, List<GameObject>> iter in sceneToNeedEffectMap)
        {
            foreach (var enumObj in iter.Value)
            {
                if (null != enumObj)
                {
                    MaterialController cont = enumObj.GetComponent<MaterialController>();
                    cont.SetFadeColor(Color.white, Definitions.COLOR2);
                }
            }
        }

        if (null != selection)
        {
            selection.SetActive(false);
        }

        for (int i = 0; i < visitedDungeon.Length; ++i)
        {
            visitedDungeon[i] = false;
        }

        foreach (var obj in dungeonCleanerObjects)
        {
            if (null != obj)
            {
                obj.SetActive(false);
            }
        }

        // InvalidCheck refills enabledMaps from nothing, so no stage stays enterable from an
        // earlier pass.
        enabledMaps.Clear();

        InvalidCheck();
    }

    /// <summary>
    /// For each played stage of the current hard level, makes the stage enterable, colours its
    /// collider with an alpha that follows the clear rate, turns its number mark black on COLOR2
    /// and shows its clear mark or a clear-rate badge.
    /// </summary>
    private void InvalidCheck()
    {
        Dictionary<int, LobbyAreaStageListCommand.StageScoreData> stageDataMap = Network.Instance.GetStageDataMap();
        foreach (var iter in stageDataMap)
        {
            if (0 == iter.Value.score)
            {
                //!< 점수가 0이지만 클리어 시간이나 클리어 확률이 입력이 있을 수 는 있음.
                if (0 == iter.Value.clearTime
                    && 0 == iter.Value.clearRate)
                {
                    continue;
                }
            }

            GameDB.Maps map;
            if (false == AbstractSingleton<GameDB>.Instance.GetData(iter.Key, out map))
            {
                continue;
            }

            // Stages of other hard levels are left unmarked.
            if (map.HardLevel != AbstractSingleton<MainManager>.Instance.stageHardLevel)
            {
                continue;
            }

            int nArea = ToAreaNumber(ref map);
            int nStage = ToStageNumber(ref map);
            // An AreaNumber of 0 or below gives no area, so the stage is skipped.
            if (nArea < 0)
            {
                continue;
            }

            // Any stage with a score, clear time or clear rate becomes enterable.
            enabledMaps[iter.Key] = true;

            List<GameObject> epArray;
            if (sceneToNeedBlinkedEffectMap.TryGetValue(nArea, out epArray) && 0 <= nStage)
            {
                if (nStage < epArray.Count)
                {
                    // A full clear, or no badge prefab, shows the plain clear mark; otherwise a
                    // badge is built.
                    if (100 == iter.Value.clearRate
                        || null == clearGUI)
                    {
                        epArray[nStage].SetActive(true);
                    }
                    else
                    {
                        // The badge sits 2 units further out than the mark along the line from the
                        // globe pivot through it.
                        Vector3 effectPosition = epArray[nStage].transform.position;
                        Vector3 dir = effectPosition - cloudPositionObject.transform.position;
                        dir.Normalize();
                        GameObject addedGameObj = GameObject.Instantiate(clearGUI) as GameObject;

                        addedGameObj.transform.parent = epArray[nStage].transform.parent;
                        addedGameObj.transform.position = effectPosition + dir * 2.0f;
                        addedGameObj.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);

                        addedGameObj.transform.up = Vector3.up;
						// The final facing comes from forward, which points from the badge back
						// toward the globe pivot.
						addedGameObj.transform.forward = -dir;

                        mapIDToEffect.Add(addedGameObj);

                        UILabel label = addedGameObj.transform.FindChild(Definitions.LABEL).GetComponent<UILabel>();
                        var info = iter.Value;
                        label.text = info.clearRate.ToString();

                        var go = addedGameObj.transform.FindChild(Definitions.PANNEL).gameObject;
                        UI_ProgressFixedValue fixedValue = go.AddComponent<UI_ProgressFixedValue>();

                        if (null != fixedValue)
                        {
                            // The bar runs from 0 to clearRate / 100, e.g. 40 gives 0.4; the last
                            // argument is true only when zoomed in on this badge's area.
                            fixedValue.SetProgressValue(0.0f, iter.Value.clearRate * 0.01f, 0.5f, 1.0f,
                                                        true == isTouchAvailable
                                                            ? currentArea == nArea
                                                            : false);
                        }

                    }
                }
            }

            Color color = defaultColor;
            // Alpha goes from clearStartAlpha at 0 percent to clearEndAlpha at 100; e.g. start
            // 1.0, end 0.2 and rate 50 give 0.6.
            color.a = Mathf.Lerp(clearStartAlpha, clearEndAlpha, iter.Value.clearRate * 0.01f);

            List<MeshCollider> collArray;
            if (sceneToColliderMap.TryGetValue(nArea, out collArray) && 0 <= nStage)
            {
                if (nStage < collArray.Count
                    && null != collArray[nStage])
                {
                    MaterialController cont = collArray[nStage].GetComponent<MaterialController>();
                    cont.SetFadeColor(color, Definitions.COLOR);
                }
            }

            List<GameObject> glowObject;
            if (sceneToNeedEffectMap.TryGetValue(nArea, out glowObject) && 0 <= nStage)
            {
                if (nStage < glowObject.Count)
                {
                    MaterialController cont = glowObject[nStage].GetComponent<MaterialController>();
                    // Black on COLOR2 marks the number as played; CleanTileSetting puts it back to
                    // white.
                    cont.SetFadeColor(Color.black, Definitions.COLOR2);
                }
            }
        }

        // The map IDs GetPlane returns for the player's last stage are made enterable as well.
        int LastStageId = Network.Instance.GetMyInfo().lastStage;

        int[] stageInfo = AbstractSingleton<GameDB>.Instance.GetPlane(LastStageId);

        if (null != stageInfo)
        {
            foreach (int id in stageInfo)
            {
                enabledMaps[id] = true;
            }
        }

        // Runs after the loop so next-stage marking adds to the rebuilt enabledMaps.
        cleanTileChange();
    }

    /// <summary>
    /// Marks progress from the player's last stage: its next stage becomes enterable, gets the
    /// new-stage flag and the selection marker, and each area before the next stage's area is
    /// marked passed with its stage 1 made enterable. In client-only play the last stage is taken
    /// as Preference.STAGE_ID_MAX.
    /// </summary>
    public void cleanTileChange()
    {
        int LastStageId = Network.Instance.GetMyInfo().lastStage;
        if (true == AbstractSingleton<MainManager>.Instance.clientOnly)
        {
            // 전체 개방
            LastStageId = Preference.STAGE_ID_MAX;
        }

        for (int i = 0; i < visitedDungeon.Length; ++i)
        {
            visitedDungeon[i] = false;
        }

        GameDB.Maps currentMap;
        bool success = AbstractSingleton<GameDB>.Instance.GetData(LastStageId, out currentMap);

        int mapID = 0;
        GameDB.Maps nextMap;
        // With no next map, mapID stays 0 and no area is marked passed.
        if (true == AbstractSingleton<GameDB>.Instance.GetData(currentMap.NextID, out nextMap))
        {
            // A next map on a harder level than the selected one sets the area to MAX_AREA, so all
            // eight areas count as passed and no stage list is found under that key, which logs
            // the can't find error.
            if (nextMap.HardLevel > AbstractSingleton<MainManager>.Instance.stageHardLevel)
            {
                mapID = MAX_AREA;
            }
            else
            {
                mapID = nextMap.AreaNumber - 1;
            }
            int nStage = nextMap.StageIndex - 1;
            // The next stage is opened and marked only when the last stage is on the selected hard
            // level.
            if (currentMap.HardLevel == AbstractSingleton<MainManager>.Instance.stageHardLevel)
            {
                enabledMaps[currentMap.NextID] = true;

                List<MeshCollider> colliderArray;
                if (sceneToColliderMap.TryGetValue(mapID, out colliderArray)
                    && 0 <= nStage
                    && nStage < colliderArray.Count
                    && null != colliderArray[nStage])
                {
                    MaterialController cont = colliderArray[nStage].GetComponent<MaterialController>();
                    cont.SetFadeEnable(Definitions.NEW_COLOR_INT_NAME, true);
                }
                else
                {
                    Logger.Instance.LOG_ERROR("can't find: " + mapID + ", " + nStage);
                }

                if (null != selection)
                {
                    List<GameObject> epArray;
                    if (sceneToNeedBlinkedEffectMap.TryGetValue(mapID, out epArray)
                        && 0 <= nStage
                        && nStage < epArray.Count)
                    {
                        // Same placement as a clear-rate badge: 2 units outward from the stage's
                        // clear mark, at scale 3.
                        var pos = epArray[nStage].transform.position;
                        var direction = pos - cloudPositionObject.transform.position;
                        direction.Normalize();
                        selection.transform.parent = epArray[nStage].transform.parent;
                        selection.transform.position = pos + direction * 2.0f;
                        selection.transform.rotation = epArray[nStage].transform.rotation;
                        selection.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
                        selection.SetActive(true);
                    }
                }
            }
        }

        // Example: a next stage in AreaNumber 3 gives mapID 2, so areas 0 and 1 are marked passed
        // and their stage 1 made enterable.
        if (currentMap.HardLevel >= AbstractSingleton<MainManager>.Instance.stageHardLevel)
        {
            for (int i = AREA_ASIA; i < mapID; ++i)
            {
                visitedDungeon[i] = true;
                int stageID = AbstractSingleton<GameDB>.Instance.GetMapID(i + 1, 1, AbstractSingleton<MainManager>.Instance.stageHardLevel);
                if (0 != stageID)
                {
                    enabledMaps[stageID] = true;
                }

                // The dungeon is shown at once only if that area is in view and zoomed in;
                // otherwise TouchCheck or AreaChanged shows it later.
                if (isTouchAvailable
                    && currentArea == i)
                {
                    if (null != dungeonCleanerObjects[i])
                    {
                        dungeonCleanerObjects[i].SetActive(true);
                    }
                }

            }
        }
    }

    /*!
    \brief Dungeon들에 배치되어 있는 Collider를 지역별로 sceneToColliderMap에 연결.
    \param Stage Collider Array
    \param 지구의 Area Key Value
    */
    private void AddSelectBehaviour(MeshCollider[] objects, int key)
    {
        if (null != objects)
        {
            List<MeshCollider> array = new List<MeshCollider>();
            foreach (MeshCollider obj in objects)
            {
                array.Add(obj);
            }

            // Keys are area indices (the AREA_ constants), not map IDs, and a stage's list index
            // is StageIndex - 1; a null array leaves the area without an entry.
            sceneToColliderMap[key] = array;
        }
    }

    /*!
    \brief 지구의 각 Area들의 Number들을 지역별로 Mapping.
    \param Number Object Array
    \param 지구의 Area Key Value
    */
    private void AddNumberGroup(GameObject[] objects, int key)
    {
        if (null != objects)
        {
            List<GameObject> array = new List<GameObject>();

            foreach (GameObject obj in objects)
            {
                array.Add(obj);
                // Marks are drawn in the transparent queue, the same as the cloud.
                obj.renderer.material.renderQueue = (int)RenderQueue.ForceTransparent;
            }

            sceneToNeedEffectMap[key] = array;
        }
    }

    private void AddCleaners(GameObject[] objects, int key)
    {
        if (null != objects)
        {
            List<GameObject> array = new List<GameObject>();

            foreach (GameObject obj in objects)
            {
                array.Add(obj);
            }

            // Keyed by area index, like the other per-area maps.
            sceneToNeedBlinkedEffectMap[key] = array;
        }
    }

    /// <summary>
    /// Area numbers at or past the array length count as not visited.
    /// </summary>
    public bool IsVisitedMap(int AreaNumber)
    {
        bool response = false;
        if (visitedDungeon.Length > AreaNumber)
        {
            response = visitedDungeon[AreaNumber];
        }
        return response;
    }

    /// <summary>
    /// Stopping by the same string name first means only one guide runs at a time.
    /// </summary>
    public void ShowNextAreaGuide(int reservedShowingArea)
    {
        StopCoroutine("ShowNextAreaGuideInvoke");
		Coroutine corotuine = StartCoroutine("ShowNextAreaGuideInvoke", reservedShowingArea);
    }

    /// <summary>
    /// When the player's next stage lies in a new area not yet seen for this class and hard level,
    /// plays up to two talks: the first-view talk over the current area with its dungeon blinking,
    /// then, if the plasma level is high enough, the unlock talk over the next area. Either talk
    /// drops reservedShowingArea; without them the globe just turns to that area.
    /// </summary>
    private IEnumerator ShowNextAreaGuideInvoke(int reservedShowingArea)
    {
        int charType = Network.Instance.GetMyInfo().byClass;
		int nextAreaAreaId = Network.Instance.GetMyInfo().lastStage;

        // At STAGE_ID_MAX or above there is no next stage to guide to.
        if (Preference.STAGE_ID_MAX > nextAreaAreaId)
        {
            GameDB.Maps currentMap, nextMap;
            if (AbstractSingleton<GameDB>.Instance.GetData(nextAreaAreaId, out currentMap)
                && AbstractSingleton<GameDB>.Instance.GetData(currentMap.NextID, out nextMap)
                && currentMap.AreaNumber != nextMap.AreaNumber
                && true == Preference.IsNeverVisitedStage(charType, nextMap.AreaNumber, nextMap.HardLevel))
            {
                bool neverShow = true;
                // setLowPlasmaLevel returns 0 when the player's plasma level meets the map's, so
                // the world button is unlocked only then.
                if (0 == NewEarthMap.setLowPlasmaLevel(currentMap.NextID))
                {
                    if (null != uiControl)
                    {
                        uiControl.SetWorldButtonLock(nextMap.AreaNumber);
                    }
                }

                // The first-view flag is used once: it is cleared before the talk plays.
                if (true == Preference.HasWorldFirstView())
                {
                    neverShow = false;
                    reservedShowingArea = -1;
                    Preference.ClearWorldFirstView();
                    Logger.Instance.DE_LOG("HasWorldFirstView");

                    int currentAreaNumber = ToAreaNumber(ref currentMap);
                    SettingWorld(currentAreaNumber);
                    StartCoroutine("BlinkSpecialDungeonInvoke", currentAreaNumber);

                    TalkSystem.TalkData firstViewData = new TalkSystem.TalkData(TALK_ID_WORLD_FIRST_VIEW, null, null, null);
                    talkSystem.StartTalk(firstViewData);

                    // Polls every half second until the talk reports that it is done.
                    while (false == firstViewData.completed)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }

                    // When blinking stops, the dungeon is left visible if the area is passed.
                    StopCoroutine("BlinkSpecialDungeonInvoke");
                    if (null != dungeonCleanerObjects[currentAreaNumber]
                        && true == visitedDungeon[currentAreaNumber])
                    {
                        dungeonCleanerObjects[currentAreaNumber].SetActive(true);
                    }
                }

                if (0 == NewEarthMap.setLowPlasmaLevel(currentMap.NextID))
                {
                    reservedShowingArea = -1;

                    // Records the next area as seen for this class and hard level, so this guide
                    // does not play for it again.
                    Preference.ActiveWorldFirstView(charType, nextMap.AreaNumber, nextMap.HardLevel);
                    Logger.Instance.DE_LOG("ActiveWorldFirstView Ret: " + nextMap.AreaNumber + ", " + nextMap.HardLevel);

                    int nextAreaNumber = ToAreaNumber(ref nextMap);
                    // SettingWorld ignores this turn if an earlier move is still running.
                    SettingWorld(nextAreaNumber);

                    // The two messages are the current and next stage names, each shown as two
                    // lines.
                    string[] nArea = AbstractSingleton<GameDB>.Instance.GetMapName(nextAreaAreaId);
                    string[] nextArea = AbstractSingleton<GameDB>.Instance.GetMapName(currentMap.NextID);

                    List<string> areaMessages = new List<string>();
                    areaMessages.Add(nArea[0] + "\n" + nArea[1]);
                    areaMessages.Add(nextArea[0] + "\n" + nextArea[1]);

                    // Pauses 2 s when the first-view talk did not play, 0.25 s after it did.
                    float waitingDelay = neverShow ? 2.0f: 0.25f;
                    yield return new WaitForSeconds(waitingDelay);
                    
                    if (null != uiControl)
                    {
                        uiControl.ShowWorldUnLockEffect(nextMap.AreaNumber);
                    }

                    TalkSystem.TalkData data = new TalkSystem.TalkData(TALK_ID_UNLOCK_NEW_WORLD, null, null, areaMessages);
                    talkSystem.StartTalk(data);

                    while (false == data.completed)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                }
            }
        }

        // Reached with a real area only when no talk dropped it.
        if (-1 != reservedShowingArea)
        {
            SettingWorld(reservedShowingArea);
        }
    }

    /// <summary>
    /// Toggles the area's dungeon object every BLINK_OSCILLATION seconds, only while the area is
    /// passed; it loops until stopped by name.
    /// </summary>
    private IEnumerator BlinkSpecialDungeonInvoke(int area)
    {
        bool blink = false;
        while (true)
        {
            if (null != dungeonCleanerObjects[area]
                && true == visitedDungeon[area])
            {
                dungeonCleanerObjects[area].SetActive(blink);
            }

            blink = !blink;
            yield return new WaitForSeconds(BLINK_OSCILLATION);
        }
    }

    /// <summary>
    /// Starts a turn of the globe to a fixed pose for the area and an eased zoom to full height.
    /// Returns false and changes nothing while a move runs or for an unknown area.
    /// secPointDisplaying becomes moveSpeed, so the turn takes 1 / secPointDisplaying seconds, 0.5
    /// s by default.
    /// </summary>
    public bool SettingWorld(int areaNumber, float secPointDisplaying = BLINK_OSCILLATION, float secDelayForStarting = BLINK_OSCILLATION)
    {
        if (STATUS.MOVING == eStatus)
        {
            return false;
        }
        switch (areaNumber)
        {
            case AREA_ASIA:
                {
                    expectedRotateX = 270.0f;
					expectedRotateY = 0.0f;
                }
                break;
            case AREA_AUSTRALIA:
                {
                     expectedRotateX = 300.0f;
                     expectedRotateY = 300.0f;
                }
                break;
            case AREA_EUROPE:
                {
                    expectedRotateX = 360.0f;
                    expectedRotateY = 0.0f;
                }
                break;
            case AREA_MADAGASCAR:
                {
                    expectedRotateX = 90.0f;
                    expectedRotateY = 100.0f;
                }
                break;
            case AREA_SOUTH_AMERICA:
                {
                    expectedRotateX = 480.0f;
                    expectedRotateY = 60.0f;
                }
                break;
            case AREA_AFRICA:
                {
                    expectedRotateX = 180.0f;
                    expectedRotateY = 60.0f;
                }
                break;
            case AREA_AMERICA:
                {
                    expectedRotateX = 90.0f;
                    expectedRotateY = 0.0f;
                }
                break;
            case AREA_ANTARCTIC:
                {
                    expectedRotateX = 180.0f;
                    expectedRotateY = 0.0f;
                }
                break;

            default:
                {
                    Logger.Instance.LOG_ERROR("Invalid AreaNumber: " + areaNumber);
                    return false;
                }
        }

        // While MOVING, LateUpdate drives the pivots and ignores input until the lerp reaches 1.
        eStatus = STATUS.MOVING;
        expectedRotateX = Definitions.DegreeToCircleXPercent(expectedRotateX);
        expectedRotateY = Definitions.DegreeToCircleXPercent(expectedRotateY);
        interpolation = 0.0f;
        autoRotate = false;
        moveSpeed = secPointDisplaying;

        // A zoom step above 0 eases toward height 1, where taps select stages.
        UpdateZoom_FromExternal(1.0f, 1.0f);
        // Captures the current angles as the start of the lerp LateUpdate runs from the next
        // frame.
        GetWorldRotateValue();

        return true;
    }


    /// <summary>
    /// Releases the previous pressed stage with black and presses the new one with the given
    /// colour; null only releases.
    /// </summary>
    private void SetPressedObject(MaterialController newCont, Color color)
    {
        if (soloPressedObject != null)
        {
            soloPressedObject.PressDown(false, Color.black);
        }

        soloPressedObject = newCont;

        if (soloPressedObject != null)
        {
            soloPressedObject.PressDown(true, color);
        }
    }

    /// <summary>
    /// Casts a 100-unit ray from the camera through the pointer position.
    /// </summary>
    private bool GetRayCast(out RaycastHit hit)
    {
        Vector3 inputPos = Input.mousePosition;
        Ray ray = mainCamera.ScreenPointToRay(inputPos);
        float rayLength = 100.0f;
        return Physics.Raycast(ray, out hit, rayLength);
    }

    /// <summary>
    /// While moving, eases both pivots toward the SettingWorld pose and ignores input. Otherwise,
    /// when touch is enabled and no common GUI is shown, handles pinch zoom, press highlighting,
    /// drag rotation, taps and release flings, then advances any running fling. UpdateZoom and
    /// CheckNear run at the end unless the early return skipped them.
    /// </summary>
    void LateUpdate()
    {        
        if (STATUS.MOVING == eStatus)
        {
            interpolation += Time.deltaTime;

            // Example: with moveSpeed 2, smooth is 0.5 after 0.25 s and reaches 1 at 0.5 s.
            float smooth = Mathf.Min(1.0f, interpolation * moveSpeed);

            // The outer pivot goes from tilt DEFAULT_FOCUSED_ANGLE_X and angleY to tilt
            // PRIVATE_FOCUSED_ANGLE_X and the area's Y.
            cloudPositionObject.transform.localEulerAngles
                = Vector3.Lerp(new Vector3(DEFAULT_FOCUSED_ANGLE_X, angleY, 0.0f)
                               ,
                               new Vector3(PRIVATE_FOCUSED_ANGLE_X, expectedRotateY, 0.0f)
                               ,
                               smooth);

            cloudPositionInternalObject.transform.localEulerAngles
                = Vector3.Lerp(new Vector3(internalY, 0.0f, 0.0f)
                               ,
                               new Vector3(expectedRotateX, 0.0f, 0.0f)
                               ,
                               smooth);
            
            // 다 움직이면 FREE 상태.
            if (smooth == 1.0f)
            {
                eStatus = STATUS.FREE;
            }
        }
        else if (STATUS.MOVED_TO_AREA == eStatus || STATUS.FREE == eStatus)
        {
            if (false == enableTouch
                || AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().IsAnyGUIShown())
            {
                return;
            }

            Touch t1, t2;
            Vector2 t1_prev, t2_prev;
            // Two or more touches pinch instead of rotating, and any pressed stage is released.
            if (Input.touchCount >= 2)
            {
                activeTouchPosition = true;
                SetPressedObject(null, Color.black);

                t1 = Input.GetTouch(0);
                t2 = Input.GetTouch(1);
                t1_prev = t1.position - t1.deltaPosition;
                t2_prev = t2.position - t2.deltaPosition;
                float previous_magnitude = (t1_prev - t2_prev).magnitude;
                float current_magnitude = (t1.position - t2.position).magnitude;
                // Positive when the fingers moved together, in pixels; e.g. a gap shrinking from
                // 300 to 280 gives 20.
                float result = previous_magnitude - current_magnitude;

                // The height is set directly from the pixel change without easing, e.g. 20 lowers
                // it by 20; UpdateZoomBody keeps the camera lerp factor within 0.001..0.999.
                UpdateZoom_FromExternal(currentCloudHeight - result, 0.0f);
            }
            else
            {
                // A new press captures the current angles and clears any fling and eased zoom, so
                // the drag starts from where the globe is.
                if (Input.GetMouseButtonDown(0))
                {
                    GetWorldRotateValue();
                    mainMousePosition = Input.mousePosition;
                    previousMousePosition = Input.mousePosition;
                    previousTime = Time.timeSinceLevelLoad;
                    autoRotate = false;
                    styleValueX = 0.0f;
                    styleValueY = 0.0f;
                    accumStyleValueX = 0.0f;
                    accumStyleValueY = 0.0f;

                    activeTouchPosition = true;
                    returnTimer = 0.0f;

                    activeAutoZoom = false;
                }


                if (true == activeTouchPosition)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        RaycastHit rayCastHitObj;                            
                        if (GetRayCast(out rayCastHitObj))
                        {
                            if (null != rayCastHitObj.collider)
                            {
                                Logger.Instance.DE_LOG("Collider Object: " + rayCastHitObj.collider.name
                                                     + ", " + this.eStatus);
                                // Press highlighting happens only at rest and zoomed in; the stage
                                // gets pressedColor if enterable and canNotEnterColor if it is not
                                // in enabledMaps.
                                if (STATUS.FREE == this.eStatus
                                    && true == isTouchAvailable)
                                {
                                    bool handled = false;
                                    List<MeshCollider> colliderArray;
                                    if (sceneToColliderMap.TryGetValue(currentArea, out colliderArray))
                                    {
                                        int stageNumber = colliderArray.FindIndex(x => x.gameObject == rayCastHitObj.collider.gameObject);

                                        if (0 <= stageNumber
                                            && stageNumber < colliderArray.Count)
                                        {
                                            MaterialController cont = colliderArray[stageNumber].GetComponent<MaterialController>();
                                            Color color = pressedColor;
                                            // Stage IDs come from 1-based area and stage numbers
                                            // at the current hard level.
                                            int stageID = AbstractSingleton<GameDB>.Instance.GetMapID(currentArea + 1, stageNumber + 1, AbstractSingleton<MainManager>.Instance.stageHardLevel);
                                            if (false == enabledMaps.ContainsKey(stageID))
                                            {
                                                color = canNotEnterColor;
                                            }

                                            SetPressedObject(cont, color);
                                            AbstractSingleton<Sound>.Instance.PlayTouchSound();
                                            handled = true;
                                        }
                                    }

                                    // A press on a dungeon object only plays the touch sound.
                                    if (false == handled)
                                    {
                                        int dungeonIndex = dungeonCleanerObjects.FindIndex(x => x == rayCastHitObj.collider.gameObject);
                                        if (0 <= dungeonIndex
                                            && dungeonIndex < dungeonCleanerObjects.Count)
                                        {
                                            AbstractSingleton<Sound>.Instance.PlayTouchSound();
                                            handled = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        // deltaMousePosition is the whole offset from the press point; distance is
                        // the move since the previous held frame.
                        Vector3 deltaMousePosition = mainMousePosition - Input.mousePosition;
                        Vector3 distance = lastMousePosition - Input.mousePosition;
                        float movedMovedAmount = Mathf.Abs(distance.x) + Mathf.Abs(distance.y);

                        // Moves under a tenth of the tap threshold count as resting and grow
                        // returnTimer.
                        if (movedMovedAmount < Definitions.CheckAccumulateTouchThreshold() * 0.1f)
                        {
                            returnTimer += Time.deltaTime;
                        }
                        else
                        {
                            returnTimer = 0.0f;
                        }

                        // Each pixel of drag adds 2 degrees to a pivot angle.
                        float distanceMouseMovedAmountX = deltaMousePosition.x * 2.0f;
                        float distanceMouseMovedAmountY = deltaMousePosition.y * 2.0f;

                        // The speed scale shrinks with zoom height: 0 gives 0.375, 1 gives 0.25,
                        // and 1.5 or more gives 0.125.
                        float ratio = Mathf.Max(0.5f, Mathf.Min(1.5f, 2.0f - currentCloudHeight)) * 0.25f;
                        // Speed is drag angle over time since the press; e.g. a 100-pixel drag
                        // (200 degrees) over 0.5 s at height 1 gives 100.
                        styleValueX = distanceMouseMovedAmountX / (Time.timeSinceLevelLoad - previousTime) * ratio;
                        styleValueY = distanceMouseMovedAmountY / (Time.timeSinceLevelLoad - previousTime) * ratio;

                        // Applied as an offset from the angles captured at press, not added frame
                        // by frame.
                        SetMouseMoveAmount(distanceMouseMovedAmountX, distanceMouseMovedAmountY);

                        lastMousePosition = Input.mousePosition;
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        SetPressedObject(null, Color.black);

                        activeTouchPosition = false;
                        Vector3 distance = mainMousePosition - Input.mousePosition;
                        float movedMovedAmount = Mathf.Abs(distance.x) + Mathf.Abs(distance.y);
                        // A release within the tap threshold of the press point is a tap; anything
                        // further is a fling.
                        if (movedMovedAmount < Definitions.CheckAccumulateTouchThreshold())
                        {
                            RaycastHit rayCastHitObj;
                            autoRotate = false;
                            activeAutoZoom = false;
                            if (GetRayCast(out rayCastHitObj))
                            {
                                if (null != rayCastHitObj.collider)
                                {
                                    Logger.Instance.DE_LOG("Collider Object: " + rayCastHitObj.collider.name
                                                         + ", " + this.eStatus);
                                    if (STATUS.FREE == this.eStatus)
                                    {
                                        // Zoomed in, a tap on a stage collider of the area in view
                                        // selects that stage, and a tap on any dungeon object
                                        // selects stage 1 of the area in view; the UI is told
                                        // through SetSelectedStage.
                                        if (true == isTouchAvailable)
                                        {
                                            bool handled = false;
                                            List<MeshCollider> colliderArray;
                                            if (sceneToColliderMap.TryGetValue(currentArea, out colliderArray))
                                            {
                                                int stageNumber = colliderArray.FindIndex(x => x.gameObject == rayCastHitObj.collider.gameObject);

                                                if (0 <= stageNumber
                                                    && stageNumber < colliderArray.Count)
                                                {
                                                    // 클릭하면 Popup 체크.
                                                    int stageID = AbstractSingleton<GameDB>.Instance.GetMapID(currentArea + 1, stageNumber + 1, AbstractSingleton<MainManager>.Instance.stageHardLevel);
                                                    Logger.Instance.DE_LOG("click stageId" + stageID);
                                                    
                                                    uiControl.SetSelectedStage(stageID);
                                                    handled = true;
                                                }
                                            }

                                            if (false == handled)
                                            {
                                                int dungeonIndex = dungeonCleanerObjects.FindIndex(x => x == rayCastHitObj.collider.gameObject);

                                                if (0 <= dungeonIndex
                                                    && dungeonIndex < dungeonCleanerObjects.Count)
                                                {
                                                    // 클릭하면 Popup 체크.
                                                    int stageID = AbstractSingleton<GameDB>.Instance.GetMapID(currentArea + 1, 1, AbstractSingleton<MainManager>.Instance.stageHardLevel);
                                                    Logger.Instance.DE_LOG("click stageId" + stageID);
                                                    lastStageId = stageID;
                                                    
                                                    uiControl.SetSelectedStage(stageID);
                                                    handled = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            lastStageId = -1;
                                            // Zoomed out, a tap on an area collider turns the
                                            // globe there; its list index equals the area number.
                                            int number = colliderList.FindIndex(x => x.gameObject == rayCastHitObj.collider.gameObject);
                                            if (0 <= number
                                                && number < colliderList.Count)
                                            {
                                                bool valid = SettingWorld(number);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            lastStageId = -1;
                            // Flings start only at rest; angles are captured again so the fling
                            // offset applies from the current pose.
                            if (STATUS.FREE == eStatus)
                            {
                                GetWorldRotateValue();
                                autoRotate = true;
                                accumStyleValueX = 0.0f;
                                accumStyleValueY = 0.0f;

                                // Holding still for more than 0.1 s before letting go cuts the
                                // fling to a tenth.
                                if (returnTimer > 0.1f)
                                {
                                    styleValueX *= 0.1f;
                                    styleValueY *= 0.1f;
                                    returnTimer = 0.0f;
                                }

                                // The deceleration equals the release speed, so speed falls
                                // linearly to 0 in one second and the fling adds about half the
                                // release speed in angle; e.g. speed 100 turns about 50 degrees
                                // more.
                                distanceX = -styleValueX * 1.0f;
                                distanceY = -styleValueY * 1.0f;
                            }
                        }
                    }
                }
            }

            if (true == autoRotate)
            {
                accumStyleValueX += styleValueX * Time.deltaTime;
                // The clamp stops the speed at 0 instead of crossing it; a positive speed has a
                // negative deceleration, and the reverse.
                if (distanceX <= 0.0f)
                {
                    styleValueX = Mathf.Max(0.0f, styleValueX + distanceX * Time.deltaTime);
                }
                else
                {
                    styleValueX = Mathf.Min(0.0f, styleValueX + distanceX * Time.deltaTime);
                }
                accumStyleValueY += styleValueY * Time.deltaTime;
                if (distanceY <= 0.0f)
                {
                    styleValueY = Mathf.Max(0.0f, styleValueY + distanceY * Time.deltaTime);
                }
                else
                {
                    styleValueY = Mathf.Min(0.0f, styleValueY + distanceY * Time.deltaTime);
                }

                // The fling ends once both axes are at rest.
                if (styleValueX == 0.0f
                    && styleValueY == 0.0f)
                {
                    autoRotate = false;
                }
                else
                {
                    SetMouseMoveAmount(accumStyleValueX, accumStyleValueY);
                }
            }
        }

        UpdateZoom();

        CheckNear();
    }

    /// <summary>
    /// The angles read here are the base for drags, flings and SettingWorld moves.
    /// </summary>
    private void GetWorldRotateValue()
    {
        // Angle이 계속 올라가는 것 방지.
        angleY = Definitions.DegreeToCircleXPercent(cloudPositionObject.transform.localEulerAngles.y);
        internalY = Definitions.DegreeToCircleXPercent(cloudPositionInternalObject.transform.localEulerAngles.x);
    }

    /// <summary>
    /// Inner X is the base plus the Y offset, limited to -180..180; the outer pivot takes tilt
    /// DEFAULT_FOCUSED_ANGLE_X and turns by the base plus the X offset.
    /// </summary>
    private void SetMouseMoveAmount(float mouseMovedDistanceX, float mouseMovedDistanceY)
    {        
        cloudPositionInternalObject.transform.localEulerAngles = new Vector3(Mathf.Max(-180.0f, Mathf.Min(180.0f, (internalY + mouseMovedDistanceY))), 0.0f, 0.0f);
        cloudPositionObject.transform.localEulerAngles = new Vector3(DEFAULT_FOCUSED_ANGLE_X, angleY + mouseMovedDistanceX, 0.0f);
    }

    /// <summary>
    /// A zoomStep above 0 starts an eased zoom toward value clamped to 0..1, its sign set by
    /// direction; 0 or less sets the height at once and updates the camera immediately.
    /// </summary>
    private void UpdateZoom_FromExternal(float value, float zoomStep)
    {
        if (zoomStep > 0.0f)
        {
            activeAutoZoom = true;
            expectedCloudHeight = Mathf.Min(1.0f, Mathf.Max(0.0f, value));

            if (currentCloudHeight >= expectedCloudHeight)
            {
                expectedZoomTimeStep = -Mathf.Abs(zoomStep);
            }
            else
            {
                expectedZoomTimeStep = Mathf.Abs(zoomStep);
            }
        }
        else
        {
            activeAutoZoom = false;
            currentCloudHeight = value;
            expectedCloudHeight = value;
            expectedZoomTimeStep = 0.0f;

            UpdateZoomBody();
        }
    }

    /// <summary>
    /// Places the camera from the zoom height, e.g. 0.5 gives local position (0, 1, 2.5) and a 25
    /// degree tilt, then rechecks whether touch applies.
    /// </summary>
    private void UpdateZoomBody()
    {
        float smooth = Mathf.Max(0.001f, Mathf.Min(0.999f, currentCloudHeight));
        // 높이 조정해주고,
        mainCamera.transform.localPosition
            = Vector3.Lerp(Vector3.zero,
                           new Vector3(0.0f, 2.0f, 5.0f), smooth);

        mainCamera.transform.localEulerAngles
            = Vector3.Lerp(new Vector3(0.0f, 0.0f, 0.0f),
                           new Vector3(50.0f, 0.0f, 0.0f), smooth);

        TouchCheck();
    }

    /*!
    \brief AutoZoom 중일 때만.
    */
    void UpdateZoom()
    {
        // Each frame covers dt * |step| * ZOOM_ACCEL of the remaining gap, e.g. about 0.8 percent
        // at step 1 and 60 frames per second; the checks end the zoom once the target is passed or
        // the step is 0.
        if (true == activeAutoZoom)
        {
            currentCloudHeight = Mathf.Lerp(currentCloudHeight, expectedCloudHeight, Time.deltaTime * Mathf.Abs(expectedZoomTimeStep) * ZOOM_ACCEL);
            if (expectedZoomTimeStep > 0f)
            {
                if (currentCloudHeight > expectedCloudHeight)
                {
                    currentCloudHeight = expectedCloudHeight;
                    activeAutoZoom = false;
                }
            }
            else if (expectedZoomTimeStep < 0f)
            {
                if (currentCloudHeight < expectedCloudHeight)
                {
                    currentCloudHeight = expectedCloudHeight;
                    activeAutoZoom = false;
                }
            }
            else if (expectedZoomTimeStep == 0f)
            {
                activeAutoZoom = false;
            }

            UpdateZoomBody();
        }
    }

    /// <summary>
    /// Only when the height crosses 0.5 does it switch the area colliders and the area-in-view's
    /// stage colliders, and show or hide that area's name, line, number marks, clear marks and, if
    /// passed, dungeon; area name fading runs on every call.
    /// </summary>
    private void TouchCheck()
    {
        var isTouch = currentCloudHeight > 0.5f;
        if (isTouchAvailable != isTouch)
        {
            Logger.Instance.DE_LOG("TouchableHeight Changed=" + isTouchAvailable + " -> " + isTouch + ", " + currentCloudHeight);
            isTouchAvailable = isTouch;

            if (isTouchAvailable)
            {
                foreach (MeshCollider item in colliderList)
                {
                    // Unity's object-to-bool test skips destroyed or unset colliders.
                    if (true == item)
                    {
                        item.enabled = true;
                    }
                }

                if (currentArea != -1)
                {
                    List<MeshCollider> colliderArray = sceneToColliderMap[currentArea];

                    foreach (MeshCollider item in colliderArray)
                    {
                        if (true == item)
                        {
                            item.enabled = true;
                        }
                    }

                    if (null != areaNames
                        && areaNames.Length > currentArea)
                    {
                        areaNames[currentArea].SetActive(true);
                    }

                    if (null != areaLines
                        && areaLines.Length > currentArea)
                    {
                        areaLines[currentArea].SetActive(true);
                    }

                    groupNumbers[currentArea].SetActive(true);

                    List<GameObject> needGameObjectArray;
                    if (sceneToNeedEffectMap.TryGetValue(currentArea, out needGameObjectArray) == false)
                    {
                        needGameObjectArray = new List<GameObject>();
                    }

                    foreach (var item in needGameObjectArray)
                    {
                        item.SetActive(true);
                    }

                    if (null != worldCleaners[currentArea])
                    {
                        worldCleaners[currentArea].SetActive(true);
                    }

                    if (null != dungeonCleanerObjects[currentArea]
                        && true == visitedDungeon[currentArea])
                    {
                        dungeonCleanerObjects[currentArea].SetActive(true);
                    }
                }
            }
            else
            {
                foreach (MeshCollider item in colliderList)
                {
                    if (true == item)
                    {
                        item.enabled = false;
                    }
                }

                if (currentArea != -1)
                {
                    List<MeshCollider> colliderArray = sceneToColliderMap[currentArea];

                    foreach (MeshCollider item in colliderArray)
                    {
                        if (true == item)
                        {
                            item.enabled = false;
                        }
                    }

                    if (null != areaNames
                        && areaNames.Length > currentArea)
                    {
                        areaNames[currentArea].SetActive(false);
                    }

                    if (null != areaLines
                        && areaLines.Length > currentArea)
                    {
                        areaLines[currentArea].SetActive(false);
                    }

                    if (null != worldCleaners[currentArea])
                    {
                        worldCleaners[currentArea].SetActive(false);
                    }

                    if (null != dungeonCleanerObjects[currentArea])
                    {
                        dungeonCleanerObjects[currentArea].SetActive(false);
                    }

                    groupNumbers[currentArea].SetActive(false);
                }
            }
        }

        FadeAreaName();        

    }

    /// <summary>
    /// Zoomed in, fades the number marks in with height, alpha min(1, (h - 0.1) * 2), e.g. 0.55
    /// gives 0.9, and tells the UI once about a new area at rest. Zoomed out, sets the area name
    /// label alpha to min(1, 2 - h), which is 1 for any height up to 1.
    /// </summary>
    private void FadeAreaName()
    {
        if (currentArea != -1)
        {
            if (true == isTouchAvailable)
            {
                float smooth = Mathf.Min(1.0f, (currentCloudHeight - 0.1f) * 2.0f);

                List<GameObject> gameObjectArray;
                if (sceneToNeedEffectMap.TryGetValue(currentArea, out gameObjectArray)
                    && 0 < gameObjectArray.Count)
                {
                    foreach (var item in gameObjectArray)
                    {
                        MaterialController cont = item.GetComponent<MaterialController>();
                        cont.SetFadeColorAlpha(smooth, Definitions.NEW_MIX_DIFUSE);
                    }
                }

                if (null != uiControl
                    && STATUS.FREE == eStatus
                    && currentArea != lastChangeArea)
                {
                    uiControl.SetSelectedWorld(currentArea);
                    lastChangeArea = currentArea;
                }
            }
            else
            {
                float smooth = Mathf.Min(1.0f, (2.0f - currentCloudHeight));

                if (null != areaNames)
                {
                    if (areaNames.Length > currentArea)
                    {
                        UILabel label = areaNames[currentArea].transform.FindChild(Definitions.LABEL).GetComponent<UILabel>();
                        if (null != label)
                        {
                            label.alpha = smooth;
                        }
                    }
                }

                if (null != uiControl)
                {
                    uiControl.SetWorldNameEnable(EarthUIControl.STATE.SHOW_WORLD);
                }
            }
        }
    }

    /*!
    \brief 카메라 방향과 Object들을 비교하여 화면 중앙 근처에 있는 지역으로 바꿔줍니다.
    */
    private void CheckNear()
    {
        // Picks the area whose collider centre faces the camera most: the dot of its unit
        // direction from the globe pivot with the camera's back vector is the cosine of the angle
        // between them. Only values above Definitions.CONSIDERABLE_ANGLE_RATIO count; if none do,
        // the area in view is kept.
        float nearAreaValue = -1.0f;
        int nearAreaResultValue = -1;

        for (int i = 0; i < colliderList.Count; ++i)
        {
            if (null == colliderList[i])
            {
                continue;
            }
            Vector3 nextPos = colliderList[i].renderer.bounds.center;

            Vector3 dir = (nextPos - cloudPositionObject.transform.position);
            float angleByProportion = Vector3.Dot(dir.normalized, -mainCamera.transform.forward);

            if (Definitions.CONSIDERABLE_ANGLE_RATIO < angleByProportion)
            {
                if (angleByProportion > nearAreaValue)
                {
                    nearAreaResultValue = i;
                    nearAreaValue = angleByProportion;
                }
            }            
        }

        if (-1 != nearAreaResultValue)
        {
            // The winning index is the area number, by colliderList order.
            AreaChanged(nearAreaResultValue);
        }
    }
    
    //////////////////////////////////////////////////////////////
    private void AreaChanged(int area)
    {
        // Hides the old area's items and shows the new one's: zoomed in, these are stage
        // colliders, number fades, clear marks and the dungeon; zoomed out, the name tween and the
        // line.
        if (currentArea == area)
        {
            return;
        }

        Logger.Instance.DE_LOG("AreaChanged=" + currentArea + " -> " + area);

        if (true == isTouchAvailable)
        {
            if (currentArea != -1)
            {
                List<MeshCollider> colliderTest = sceneToColliderMap[currentArea];

                foreach (var item in colliderTest)
                {
                    if (true == item)
                    {
                        item.enabled = false;
                    }
                }
                List<GameObject> defenseEnableObject;
                if (false == sceneToNeedEffectMap.TryGetValue(currentArea, out defenseEnableObject))
                {
                    defenseEnableObject = new List<GameObject>();
                }

                foreach (GameObject item in defenseEnableObject)
                {
                   MaterialController mtlt =  item.GetComponent<MaterialController>();
                   mtlt.Fade(true, 0.5f);
                }

                if (null != worldCleaners[currentArea])
                {
                    worldCleaners[currentArea].SetActive(false);
                }

                if (null != dungeonCleanerObjects[currentArea])
                {
                    dungeonCleanerObjects[currentArea].SetActive(false);
                }
            }
        }
        else
        {
            if (currentArea != -1)
            {
                if (null != areaNames
                    && areaNames.Length > currentArea)
                {
                    areaNames[currentArea].GetComponent<ToggleTweenAlpha>().ChangeTo(false, true, null, false);
                }

                if (null != areaLines
                    && areaLines.Length > currentArea)
                {
                    areaLines[currentArea].SetActive(false);
                }
            }
        }
        
        currentArea = area;
                        
        // Runs after currentArea is set, so the UI hears of the new area.
        FadeAreaName();

        if (true == isTouchAvailable)
        {
            if (currentArea != -1)
            {
                List<MeshCollider> colliderTest = sceneToColliderMap[currentArea];

                foreach (var item in colliderTest)
                {
                    if (true == item)
                    {
                        item.enabled = true;
                    }
                }

                groupNumbers[currentArea].SetActive(true);

                List<GameObject> needGameObjectArray;
                if (sceneToNeedEffectMap.TryGetValue(currentArea, out needGameObjectArray) == false)
                {
                    needGameObjectArray = new List<GameObject>();
                }
                foreach (var item in needGameObjectArray)
                {
                    MaterialController mtlt = item.GetComponent<MaterialController>();
                    mtlt.Fade(false, 0.5f);
                }

                if (null != worldCleaners[currentArea])
                {
                    worldCleaners[currentArea].SetActive(true);
                }

                if (null != dungeonCleanerObjects[currentArea]
                    && true == visitedDungeon[currentArea])
                {
                    dungeonCleanerObjects[currentArea].SetActive(true);
                }

            }
        }
        else
        {
            if (currentArea != -1)
            {
                if (null != areaNames
                    && areaNames.Length > currentArea)
                {
                    areaNames[currentArea].GetComponent<ToggleTweenAlpha>().ChangeTo(true, true, null, false);
                }

                if (null != areaLines
                    && areaLines.Length > currentArea)
                {
                    areaLines[currentArea].SetActive(true);
                }
            }
        }
        
    }

    /// <summary>
    /// Only maps in enabledMaps go further; the map ID is kept in pendingSettingForMapID and the
    /// dim layer is faded with a CallbackHandler naming a method on this object.
    /// </summary>
    private void EnterStageFadeIn(int mapID)
    {
        if (true == AbstractSingleton<MainManager>.Instance.clientOnly)
        {
            return;
        }

        if (false == enabledMaps.ContainsKey(mapID))
        {
            Logger.Instance.DE_LOG("Current Calling MapID: " + mapID);
            return;
        }

        pendingSettingForMapID = mapID;
        pendingStatusChange = new CallbackHandler(gameObject, "EnterStageFadeInButActuallyJustPlay", true);

        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().FadeDimLayer(true, 0.7f, pendingStatusChange);

    }

    /// <summary>
    /// Client-only play and maps not in enabledMaps never enter; otherwise entry happens only when
    /// the plasma check passes.
    /// </summary>
    private void EnterStage(int mapID)
    {
        if (true == AbstractSingleton<MainManager>.Instance.clientOnly)
        {
            return;
        }

        if (false == enabledMaps.ContainsKey(mapID))
        {
            Logger.Instance.DE_LOG("Current Calling MapID: " + mapID);
            return;
        }

        if (true == setLowPlasmaCheck(mapID, out resourceName, this.gameObject, "LowPlasmaLevelConfirm"))
        {
            EnterStageBody(resourceName, mapID);
        }
    }

    /// <summary>
    /// With a handler, the start goes to the server with the map ID cast to short and the handler
    /// takes the answer; without one, the map's resource name is entered directly in the current
    /// game mode.
    /// </summary>
    public static void EnterStageBody(string mapName, int mapID, CallbackHandler handler = null)
    {
        if (null != handler)
        {
            Network.Instance.SendStageStart((short)mapID, (int)MainManager.Instance.gameMode, MainManager.Instance.stageType, handler, MainManager.Instance.ticketBooster);
        }
        else
        {
            // 던전 스테이지 입장.
            AbstractSingleton<MainManager>.Instance.enteringStage = mapName;
            AbstractSingleton<MainManager>.Instance.EnterStage(AbstractSingleton<MainManager>.Instance.gameMode);
            Logger.Instance.DE_LOG("Enter Area Name:" + mapName + ", " + AbstractSingleton<MainManager>.Instance.gameMode);
        }
    }

    /// <summary>
    /// Enters the stage after the player's last one; returns false when there is no next map or the
    /// plasma level is too low.
    /// </summary>
    public static bool EnterNextStage()
    {
        int nStageId = Network.Instance.GetMyInfo().lastStage;
        GameDB.Maps thisMap;
        bool success = AbstractSingleton<GameDB>.Instance.GetData(nStageId, out thisMap);

        GameDB.Maps nextInfo;
        if (true == AbstractSingleton<GameDB>.Instance.GetData(thisMap.NextID, out nextInfo))
        {
            int targetID = thisMap.NextID;
            string resourceName;
            if (true == setLowPlasmaCheck(targetID, out resourceName, null, null))
            {
                EnterStageBody(resourceName, targetID);
                return true;
            }

            Logger.Instance.LOG_ERROR("lastMapName: " + resourceName + ", " + AbstractSingleton<MainManager>.Instance.gameMode);
        }

        return false;
    }

    /// <summary>
    /// On a confirmed result, moves to the lobby scene and forgets the stored resource name.
    /// </summary>
    public void LowPlasmaLevelConfirm(bool result)
    {
        if (true == result)
        {
            AbstractSingleton<MainManager>.Instance.StartUIStageMoveScene(STAGE.NAME_STAGE, null, true, true);
            resourceName = string.Empty;
        }
    }

    // 상위에서 하위로 LOW_PLASMA CHECK
    public static bool setLowPlasmaCheck(int mapID,
                                         out string resourceName,
                                         GameObject callbackObject,
                                         string localFunc)
    {
        // Outputs the map's Resource_Name whenever the map exists, even when entry is refused, and
        // null otherwise; e.g. a map at Plasma_Level 5 with a player P_Level of 3 shows the popup
        // with 5 and returns false.
        resourceName = null;

        GameDB.Plasma_Fusion current;
        bool success = AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().fusion_id, out current);

        GameDB.Maps targetMap;
        if (true == AbstractSingleton<GameDB>.Instance.GetData(mapID, out targetMap))
        {
            resourceName = targetMap.Resource_Name;
            if (targetMap.Plasma_Level > current.P_Level)
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                    GameDB.GetLocalizedString("Stage_Click_Info_7"),
                    string.Format(GameDB.GetLocalizedString("Stage_Click_Info_6"), targetMap.Plasma_Level),
                    true);
                return false;
            }
            
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the map's Plasma_Level when it is above the player's, else 0; a missing map also
    /// gives 0, which callers read as enterable.
    /// </summary>
    public static int setLowPlasmaLevel(int mapID)
    {
        GameDB.Plasma_Fusion current;
        bool success = AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().fusion_id, out current);

        GameDB.Maps targetMap;
        if (true == AbstractSingleton<GameDB>.Instance.GetData(mapID, out targetMap))
        {
            if (targetMap.Plasma_Level > current.P_Level)
            {
                return targetMap.Plasma_Level;
            }
        }
        return 0;
    }

    /// <summary>
    /// Disabling also drops the tracked press, so a held drag stops driving rotation.
    /// </summary>
    public void SetEnableTouch(bool enable)
    {
        enableTouch = enable;
        if (false == enable)
        {
            activeTouchPosition = false;
        }
    }

    /// <summary>
    /// Rebuilds the stage marks from the current stage data and shows the globe.
    /// </summary>
    public void InitializeAndShow()
    {
        // Clearing first means showing again never stacks old badges.
        CleanTileSetting();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// A world is open once one of its stages was played at the current hard level; the first
    /// world always is.
    /// </summary>
    public bool IsOpenedWorld(int worldIndex)
    {
        // enabledMaps entries are only ever set to true in this class, so any entry counts; the
        // world index is compared with AreaNumber - 1.
        if (0 == worldIndex)
        {
            return true;
        }
        foreach (var iter in enabledMaps)
        {
            GameDB.Maps map;
            if (iter.Value && AbstractSingleton<GameDB>.Instance.GetData(iter.Key, out map) && ToAreaNumber(ref map) == worldIndex)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// On a later opening of the map, its marks are rebuilt from the stages played since.
    /// </summary>
    public void ReflectPartyMembers()
    {
        CleanTileSetting();
    }

    /// <summary>
    /// Turns the globe to the area of the player's last stage.
    /// </summary>
    public void GoToLastStage(int completedStageNum, bool earthShown)
    {
        // Ignored when a move is running or the area number is not one of the eight.
        GameDB.Maps map;
        if (AbstractSingleton<GameDB>.Instance.GetData(Network.Instance.GetMyInfo().lastStage, out map))
        {
            SettingWorld(ToAreaNumber(ref map));
        }
    }

    // The talks of the world map: its first view, and a new world unlocked.
    const int TALK_ID_WORLD_FIRST_VIEW = 10000101;
    const int TALK_ID_UNLOCK_NEW_WORLD = 10000102;

    // The scene a declined stage entry goes back to.
    static class STAGE
    {
        public const string NAME_STAGE = CONSTANTS.SCENE_LOBBY;
    }

    // The render queue of the clouds and stage marks (Unity's transparent queue).
    enum RenderQueue
    {
        ForceTransparent = 3000,
    }

    /// <summary>
    /// Whether the world map in use is this one (the Atlantis earth map): true while it stands.
    /// </summary>
    public static bool IsUsingAtlantisEarthMap()
    {
        return null != GetGlobalInstance();
    }
}
