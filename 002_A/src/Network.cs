/*
 * Holds the client's session state in one scene-persistent component: login identifiers, stage
 * scores and opened areas, friend, mail and shop caches, and every tracked network object with its
 * aggro radius. Instance finds or creates the component on a "Global" GameObject. Awake prepares
 * the local player and session key, and Start keeps the object alive across scene loads. Restart
 * disconnects, runs ResetData (which ends with ResetDataForCharacter and ResetAllStageInfo), then
 * either fakes a login in client-only mode or connects. The spatial queries scan the
 * tracked-object dictionaries and fill reused scratch lists, so each returned list is overwritten
 * by the next call of the same query.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public partial class Network : ZTCPPacket
{
    public const float ATTACKABLE_SINE = 0.4f;

    /// <summary>
    /// Backing field for Instance; it stays null until the first read of Instance looks it up or
    /// creates it.
    /// </summary>
    private static Network instance;

    private string _sid;
    private string _access_id;
    private string _guest_login_id;
    private long _login_timer;
    private StageObject.StageStartResult fastStartInfo;
    public short lastDungeonStage;

    /// <summary>
    /// Created in Awake with uuid 0. GetMyInfo returns it, and ResetAllStageInfo reads its
    /// lastStage to decide how many areas are open.
    /// </summary>
    private Player _myPlayer;

    public string userID;

    public bool isHost = false;

    /// <summary>
    /// No initializer, so this stays null until something assigns it.
    /// </summary>
    public System.Collections.Generic.Dictionary<ActionIndex, AbstractLogic.UsedItemData> usedItems;

    public int chatChannelID;
    public int lastWinBattleStage;
    public int lastBattleStage;

    /// <summary>
    /// Set back to 0 by ResetAllStageInfo.
    /// </summary>
    private int _currentAreaNumber;
    private CallbackHandler _loginCallback;

    /// <summary>
    /// These three intervals are zeroed by ResetData, not by ResetDataForCharacter, so they survive
    /// a character-only reset.
    /// </summary>
    private float _attackInterval;
    private float _battleNetInterval;
    private float _netTickInterval;
    private float _readyInterval;
    /// <summary>
    /// Read once by GetFirstLoginTimeStamp, which clears it to 0.
    /// </summary>
    private long _firstLoginTimeStamp;
    private float _dungeonRankingTime;

    private GameObject _loadingObject;
    private bool _isConnecting;
    private ZPacketOut _pendingPacket;
    private bool _isPacketPending;
    private int _upgradeIndex1;
    private int _upgradeIndex2;
    private int _upgradeIndex3;
    private int _upgradeIndex4;
    /// <summary>
    /// ResetDataForCharacter sets this to null rather than clearing it, so readers must handle
    /// null.
    /// </summary>
    private List<Player> _cachedRankingPlayers;
    private long _dungeonMatchID;
    private bool _isConnected;

    private RequestTimer _friendListTimer;
    private RequestTimer _mailBoxTimer;
    private RequestTimer _shopTimer;
    private RequestTimer _rankingTimer;
    private RequestTimer _guildTimer;
    private RequestTimer _eventTimer;
    private RequestTimer _chatTimer;
    private RequestTimer _attendanceTimer;

    private bool _isAttendanceChecked;
    private bool _hasAttendanceReward;
    private EventAttendanceCommand.EventAttendanceResult _attendanceResult;
    private float _attendanceCheckTime;
    private bool _isEventListLoaded;
    private bool _isEventListRequested;
    private float _eventListTime;
    private float _hardEliteCheckIntervals;
    private bool _isHardEliteChecked;
    private bool _isHardEliteOpened;
    private float _unlimitedRankingWaitTime;
    private float _unlimitedRankingCheckTime;
    private Dictionary<short, CallbackHandler> _packetHandlers;
    private CallbackHandler _disconnectCallback;

    public string IP = @"203.0.113.10";
    public int port = 7908;

    private User _myInfo = new User();

    /// <summary>
    /// DisconnectSocket sets this to 0. ResetAllStageInfo treats the value 1 as logged in when it
    /// opens areas from the last stage.
    /// </summary>
    public int loginResult = 0;

    /// <summary>
    /// Cleared by ResetData on every Restart.
    /// </summary>
    private Dictionary<PROTOCOL, CallbackHandler> OnCustomEventMethod = new Dictionary<PROTOCOL, CallbackHandler>();

    private List<Player> _fistAttackerList = new List<Player>();

    /// <summary>
    /// Stage records keyed by map id. ModifyStageData adds or merges entries, and
    /// ResetAllStageInfo(true) empties the map.
    /// </summary>
    private Dictionary<int, LobbyAreaStageListCommand.StageScoreData> _userStageDataMap = new Dictionary<int, LobbyAreaStageListCommand.StageScoreData>();

    /// <summary>
    /// Area number to opened flag. ResetAllStageInfo refills it with true for areas 1 up to the
    /// last area reached.
    /// </summary>
    private Dictionary<int, bool> _openedAreaMap = new Dictionary<int, bool>();
    private Dictionary<int, bool> _newAreaMap = new Dictionary<int, bool>();

    private Dictionary<long, CommonFriend> _myFriendList = new Dictionary<long, CommonFriend>();
    private Dictionary<long, CommonFriend> _friendRequestList = new Dictionary<long, CommonFriend>();
    private Dictionary<long, CommonFriend> _sentFriendRequestList = new Dictionary<long, CommonFriend>();
    private List<CommonMail> _mailBox = new List<CommonMail>();
    private List<ShopOpenCommand.ShopOpenResult> _shopItemList = new List<ShopOpenCommand.ShopOpenResult>();
    /// <summary>
    /// NUIDs are counted from 1.
    /// </summary>
    private NUID _nextNuid = NUID.Create(1);
    /// <summary>
    /// Every tracked network object by NUID. FindObject, GetJailForMe, GetAttackableByPlayer,
    /// GetNearObjects and the non-player branch of IsIn search it.
    /// </summary>
    private Dictionary<NUID, NetworkObject> _networkObjects = new Dictionary<NUID, NetworkObject>();
    /// <summary>
    /// The set that IsIn searches for All, Player and Boss queries; it is also reachable as
    /// networkObjectActives.
    /// </summary>
    private Dictionary<NUID, NetworkObject> _foundNetObjs = new Dictionary<NUID, NetworkObject>();
    /// <summary>
    /// Scratch list refilled by each GetJailForMe call.
    /// </summary>
    private List<NetworkObject> _jailList = new List<NetworkObject>();
    /// <summary>
    /// Object to aggro radius; SetAggro writes entries, ResetAggro removes them, and
    /// GetAggroTargetsAround reads them.
    /// </summary>
    private Dictionary<NetworkObject, float> _aggroTarget = new Dictionary<NetworkObject, float>();
    /// <summary>
    /// The list returned by GetAggroTargetsAround; callers get this same instance back each time.
    /// </summary>
    private List<NetworkObject> _aggroTargetList = new List<NetworkObject>();
    /// <summary>
    /// The list returned by GetNearObjects; callers get this same instance back each time.
    /// </summary>
    private List<NetworkObject> _nearObjectList = new List<NetworkObject>();

    /// <summary>
    /// Starts at -1 rather than 0.
    /// </summary>
    private int _partyKillCount = -1;
    public Currency currentCurrency = default(Currency);

    private List<_TempTargetDistanceData> _tempTargetDistances = new List<_TempTargetDistanceData>();
    private List<AbstractLogic> _tempLogicList = new List<AbstractLogic>();
    private List<_TempTargetDistanceData> _sortedTargetDistances = new List<_TempTargetDistanceData>();

    private ProtectedIntData _protectedScore = new ProtectedIntData();
    private ProtectedIntData _protectedKillCount = new ProtectedIntData();
    private ProtectedIntData _protectedComboCount = new ProtectedIntData();
    private ProtectedIntData _protectedDamage = new ProtectedIntData();

    private List<int> _dynamicShopEndedItemList = new List<int>();

    private List<Player> _recommandedFriendList = new List<Player>();

    private List<ChatMessageCommand.ChatMessageCommandResult> _chatMessageList = new List<ChatMessageCommand.ChatMessageCommandResult>();
    
    private List<EventActiveListCommand.EventListResult> _eventActiveList = new List<EventActiveListCommand.EventListResult>();

    public Network() : base()
    {
    }

    /// <summary>
    /// Lookup order: the cached field, then any Network already in the scene, then a new component
    /// on an existing "Global" object, and last a new "Global" object. Only the first read that
    /// finds nothing creates anything.
    /// </summary>
    public static Network Instance
    {
        get
        {
            if (instance == null)
            {
                // FindObjectOfType searches the loaded scene for an existing component before any
                // new one is created.
                instance = (Network)FindObjectOfType(typeof(Network));
                if (instance == null)
                {
                    GameObject go = GameObject.Find("Global");
                    if (go != null)
                    {
                        instance = (Network)go.AddComponent(typeof(Network));
                    }
                    else
                    {
                        instance = (Network)(new GameObject("Global")).AddComponent(typeof(Network));
                    }
                }
            }
            return instance;
        }
    }

    public Player GetMyInfo()
    {
        return _myPlayer;
    }

    /// <summary>
    /// Returns the stored first-login stamp only once. The field is cleared before the check, so a
    /// second call falls through to the current time. For example, a stored 1000 returns 1000 and
    /// leaves 0, and the next call returns Definitions.ElapsedMillisecondsFromEpochToNow().
    /// </summary>
    public long GetFirstLoginTimeStamp()
    {
        var req = _firstLoginTimeStamp;
        _firstLoginTimeStamp = 0;

        if (req != 0)
        {
            return req;
        }
        return Definitions.ElapsedMillisecondsFromEpochToNow();
    }

    /// <summary>
    /// Returns null for an id that is not tracked.
    /// </summary>
    public NetworkObject FindObject(NUID id)
    {
        NetworkObject obj = null;
        return _networkObjects.TryGetValue(id, out obj) ? obj : null;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so a caller's edits change the stored stage
    /// records.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, LobbyAreaStageListCommand.StageScoreData> GetStageDataMap()
    {
        return _userStageDataMap;
    }

    public bool GetStageScoreData(int mapID, out LobbyAreaStageListCommand.StageScoreData data)
    {
        return _userStageDataMap.TryGetValue(mapID, out data);
    }

    public bool IsAlreadyEnteredStage(int mapID)
    {
        return _userStageDataMap.ContainsKey(mapID);
    }

    /// <summary>
    /// Merges a stage result into the stored record. The clear rate is always overwritten and the
    /// score keeps the higher value. A clear time counts only when positive, and it replaces the
    /// old time if there is none or if it is smaller. For example, stored score 500 and time 90,
    /// then new score 400 and time 80, gives score 500 and time 80. An unknown map gets a fresh
    /// record with the values exactly as given.
    /// </summary>
    public void ModifyStageData(int mapID, int score, int clearRate, int clearTime)
    {
        LobbyAreaStageListCommand.StageScoreData scoreData;
        if(_userStageDataMap.TryGetValue(mapID, out scoreData))
        {
            scoreData.clearRate = clearRate;
            scoreData.score = Mathf.Max(scoreData.score, score);
            // 0인 경우는 처리하지 않음
            if(clearTime > 0)
            {
                // 과거 기록이 없으면 무조건
                // 있는 경우는 작은 경우일 때만
                if (scoreData.clearTime > 0)
                    scoreData.clearTime = Mathf.Min(scoreData.clearTime, clearTime);
                else
                    scoreData.clearTime = clearTime;
            }
        }
        else
        {
            scoreData = new LobbyAreaStageListCommand.StageScoreData((short)mapID, score, clearRate, clearTime);
        }
        // Writing back in both branches adds the new record and stores the edited one.
        _userStageDataMap[mapID] = scoreData;
    }

    /// <summary>
    /// Collects every Jail object, then picks one by the absolute id modulo the jail count. With 3
    /// jails, an id of -7 gives 7 % 3 = 1, the second jail found. Needs at least one jail among the
    /// tracked objects.
    /// </summary>
    public NetworkObject GetJailForMe(int myID)
    {
        _jailList.Clear();
        foreach (KeyValuePair<NUID, NetworkObject> pair in _networkObjects)
        {
            if (pair.Value.classType == ComponentType.Jail)
            {
                _jailList.Add(pair.Value);
            }
        }
        return _jailList[Mathf.Abs(myID) % _jailList.Count];
    }

    /// <summary>
    /// Returns the first match found, not the nearest one. For All, Player and Boss it searches
    /// _foundNetObjs and skips brain-dead and dead objects; isTaming has no effect there. For any
    /// other type it searches all tracked objects of exactly that type, skips brain-dead ones, and
    /// requires the taming state to equal isTaming. Dead objects are not excluded in that second
    /// path.
    /// </summary>
    public NetworkObject IsIn(Vector3 center, float dist, ComponentType type, bool checkAll = true, bool isTaming = false)
    {
        // Squared distances avoid a square root, and the edge counts as inside (<=). With dist 3,
        // sqrDist is 9, so an offset of (2, 2, 0), which has a squared length of 8, is a hit.
        float sqrDist = dist * dist;

        if (type == ComponentType.All || type == ComponentType.Player || type == ComponentType.Boss)
        {
            foreach (KeyValuePair<NUID, NetworkObject> pair in _foundNetObjs)
            {
                NetworkObject obj = pair.Value;
                if (type != ComponentType.All && obj.classType != type)
                    continue;

                AbstractLogic logic = obj.GetLogic();
                if (logic.IsBrainDead())
                    continue;
                if (logic.IsDead())
                    continue;

                // When checkAll is false, an object with bit 1 of its skill-effect display flag
                // set is not tested by position, though a boss's parts are still tested below.
                if (checkAll || (logic.GetSkillEffectDisplayFlag() & 1) == 0)
                {
                    if ((obj.GetTransform().position - center).sqrMagnitude <= sqrDist)
                        return obj;
                }

                // Boss parts are checked even when the boss body missed the range or was skipped
                // by the flag test.
                if (type == ComponentType.Boss)
                {
                    NetworkObject part = logic.FindPartInRange(ref center, dist);
                    if (part != null)
                        return part;
                }
            }
            return null;
        }

        foreach (KeyValuePair<NUID, NetworkObject> pair in _networkObjects)
        {
            NetworkObject obj = pair.Value;
            if (type != obj.classType)
                continue;

            AbstractLogic logic = obj.GetLogic();
            if (logic.IsBrainDead())
                continue;
            if (logic.IsTaming() != isTaming)
                continue;

            if ((obj.GetTransform().position - center).sqrMagnitude <= sqrDist)
                return obj;
        }
        return null;
    }

    /// <summary>
    /// Returns the first tracked object, of any class type, for which the player's logic gives a
    /// positive CanGiveTargetEffect result for targetEffect (6 by default) and that lies within
    /// dist, edge included.
    /// </summary>
    public NetworkObject GetAttackableByPlayer(Vector3 center, float dist, NetworkObject player, int targetEffect = 6)
    {
        float sqrDist = dist * dist;
        foreach (KeyValuePair<NUID, NetworkObject> pair in _networkObjects)
        {
            if (player.GetLogic().CanGiveTargetEffect(pair.Value, targetEffect) > 0)
            {
                if ((pair.Value.GetTransform().position - center).sqrMagnitude <= sqrDist)
                    return pair.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Assigning by key overwrites the radius of an object that already has one.
    /// </summary>
    public void SetAggro(NetworkObject net, float radius)
    {
        _aggroTarget[net] = radius;
    }

    public void ResetAggro(NetworkObject net)
    {
        _aggroTarget.Remove(net);
    }

    /// <summary>
    /// Each target uses its own radius with a strict &lt; test on the true distance. Entries whose
    /// key compares equal to null, or whose logic is brain-dead, are skipped.
    /// </summary>
    public List<NetworkObject> GetAggroTargetsAround(Vector3 pos)
    {
        _aggroTargetList.Clear();
        foreach (KeyValuePair<NetworkObject, float> pair in _aggroTarget)
        {
            if (pair.Key == null)
                continue;
            if (pair.Key.GetLogic().IsBrainDead())
                continue;
            if (Vector3.Distance(pair.Key.GetTransform().position, pos) < pair.Value)
                _aggroTargetList.Add(pair.Key);
        }
        return _aggroTargetList;
    }

    /// <summary>
    /// Unlike IsIn, this collects every match and uses a strict &lt; test, so an object exactly at
    /// range is left out. It also requires an exact type and a matching taming state.
    /// </summary>
    public List<NetworkObject> GetNearObjects(Vector3 center, float range, ComponentType type, bool isTaming = false)
    {
        float sqrRange = range * range;
        _nearObjectList.Clear();
        foreach (KeyValuePair<NUID, NetworkObject> pair in _networkObjects)
        {
            NetworkObject obj = pair.Value;
            if (obj == null)
                continue;
            if (obj.classType != type)
                continue;
            if (obj.GetLogic().IsBrainDead() || isTaming != obj.GetLogic().IsTaming())
                continue;

            if ((obj.GetTransform().position - center).sqrMagnitude < sqrRange)
                _nearObjectList.Add(obj);
        }
        return _nearObjectList;
    }

    /// <summary>
    /// Sets up the local player with uuid 0 and uses the device's unique identifier as the session
    /// key. UseSessionKey is a static switch on ZPacket, so it applies to packets in general.
    /// </summary>
    private void Awake()
    {
        _myPlayer = new Player();
        _myPlayer.uuid = 0;
        sessionKey = SystemInfo.deviceUniqueIdentifier;
        ZPacket.UseSessionKey = true;
    }

    /// <summary>
    /// Opens areas 1 through lastArea. lastArea comes from the last stage's map only when
    /// loginResult is 1, the map row exists, and its HardLevel is 0; otherwise only area 1 opens.
    /// For example, a last stage in area 4 opens areas 1 to 4. An AreaNumber below 1 leaves the
    /// loop empty, so no area is open.
    /// </summary>
    public void ResetAllStageInfo(bool resetData = true)
    {
        if (resetData)
        {
            _userStageDataMap.Clear();
        }
        _currentAreaNumber = 0;
        _newAreaMap.Clear();

        int lastArea = 1;
        if (loginResult == 1)
        {
            GameDB.Maps map;
            if (AbstractSingleton<GameDB>.Instance.GetData(_myPlayer.lastStage, out map) && map.HardLevel == 0)
            {
                lastArea = map.AreaNumber;
                AbstractSingleton<Logger>.Instance.DE_LOG("Last area number : " + lastArea);
            }
        }

        _openedAreaMap.Clear();
        for (int area = 1; area <= lastArea; area++)
        {
            _openedAreaMap[area] = true;
        }
    }

    /// <summary>
    /// Keeps the hosting object, and with it this session state, when scenes change.
    /// </summary>
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Clears what belongs to one character: the timers and flags, the mail and shop caches, the
    /// stage records and open areas, the unlimited-ranking wait and cache, the hard-elite state,
    /// and the GameDB character data.
    /// </summary>
    private void ResetDataForCharacter()
    {
        _readyInterval = 0f;
        _dungeonRankingTime = 0f;
        _eventListTime = 0f;
        _isEventListLoaded = false;
        _attendanceCheckTime = 0f;
        _mailBox.Clear();
        _shopItemList.Clear();
        ResetAllStageInfo(true);
        ResetWaitForDungeonUnlimitedRanking();
        _unlimitedRankingCheckTime = 0f;
        _unlimitedRankingWaitTime = 0f;
        _cachedRankingPlayers = null;
        _isHardEliteOpened = false;
        _isHardEliteChecked = false;
        _hardEliteCheckIntervals = 0f;
        AbstractSingleton<GameDB>.Instance.ClearCharacterData();
    }

    /// <summary>
    /// Clears session-wide state (tracked objects, aggro, friend lists, intervals, custom event
    /// handlers) and then runs the per-character reset, so one call empties both.
    /// </summary>
    private void ResetData()
    {
        _networkObjects.Clear();
        ClearMyCharacterList();
        _aggroTarget.Clear();
        _foundNetObjs.Clear();
        _myFriendList.Clear();
        _friendRequestList.Clear();
        _sentFriendRequestList.Clear();
        _attackInterval = 0f;
        _battleNetInterval = 0f;
        _netTickInterval = 0f;
        ResetUpgradeFusion();
        OnCustomEventMethod.Clear();
        ResetDataForCharacter();
    }

    /// <summary>
    /// The socket is shut first and the data reset next, so the new session starts empty. A class
    /// id of 0 becomes 1. In client-only mode the login success runs at once or after 0.5 s through
    /// Invoke, which calls it by method name, so renaming that method breaks the delayed path.
    /// Otherwise it connects to the server.
    /// </summary>
    public void Restart(bool callImmediately = false, bool getVersion = true, int initClassID = 1)
    {
        DisconnectSocket();
        ResetData();
        _initClassID = initClassID == 0 ? 1 : initClassID;

        if (AbstractSingleton<MainManager>.Instance.clientOnly)
        {
            if (callImmediately)
                LoginSuccededForClientOnly();
            else
                Invoke("LoginSuccededForClientOnly", 0.5f);
        }
        else
        {
            ConnectServer(getVersion);
        }
    }

    /// <summary>
    /// loginResult and _isConnected are cleared before Shutdown, so code reading them during the
    /// shutdown already sees a disconnected state.
    /// </summary>
    public void DisconnectSocket()
    {
        loginResult = 0;
        _isConnected = false;
        Shutdown();
    }

    /// <summary>
    /// A stageType of 0 on MainManager counts as single mode.
    /// </summary>
    private bool IsSingleMode()
    {
        return AbstractSingleton<MainManager>.Instance.stageType == 0;
    }

    // The same state under the names the other pieces of Network use.
    private Player player { get { return _myPlayer; } set { _myPlayer = value; } }
    private Dictionary<NUID, NetworkObject> networkObjects { get { return _networkObjects; } }
    private Dictionary<NUID, NetworkObject> networkObjectActives { get { return _foundNetObjs; } }

    // Reply handlers by protocol; Network.ShopAchievementRequests stores them under its own name.
    private Dictionary<PROTOCOL, CallbackHandler> _protocolHandlers = new Dictionary<PROTOCOL, CallbackHandler>();

    // Held packets for resending, one per operation.
    private _RetryForStageFinish _loginRetry;
    private _RetryForStageFinish _stageStartRetry;
    private _RetryForStageFinish _stageFinishRetry;
    private _RetryForStageFinish _dungeonStartRetry;
    private _RetryForStageFinish _dungeonCheckRetry;
    private _RetryForStageFinish _dungeonFinishRetry;
    private _RetryForStageFinish _arenaStartRetry;
    private _RetryForStageFinish _arenaFinishRetry;

    /// <summary>
    /// Static, so the value is shared by every Network instance, not held per component.
    /// </summary>
    public static int uuid;
    public static NUID HostUUID;
    public const bool PRODUCTION_MODE = false;
    public const byte END_OF_PACKET = 0;
    private bool mustRetryToSendPacket;
    private bool m_bGetServerAddress;
    private float m_pingTimeout_s;

    private bool _isCharacterListReceived;
    private List<Player> _myCharacters = new List<Player>();
    private bool _isLoginSent;
    private bool _isSentCreateCharacter;
    private ZPacketOut _loginPacket;
    private long _loginResultTime;
    private int _initClassID;
    private Dictionary<long, CommonFriend> _friendRecommendedList = new Dictionary<long, CommonFriend>();
    private float _friendListSendTime;
    private float _friendRequestedListSendTime;
    private float _friendRecommendListSendTime;
    private float _mailListSendTime;
    private float _dungeonUnlimitedReadySendTime;
    private float _activeEventRequestTime;
    private float _arenaRewardSendTime;
    private float _arenaReadySendTime;
    private float ca0595886a8ee8de734c021e006ea424b;
    private bool _isDungeonUnlimitedReadyLocked;
    private bool _isWaitingForDungeonUnlimitedRanking;
    private bool _isArenaReadyLocked;
    private bool _isWaitingForArenaRanking;
    private bool _isFusionUpgradeBlocked;
    private bool _dungeonAuto;
    private Dictionary<short, CallbackHandler> _retentionFinishHandlers;
    private CallbackHandler _stageListCallback;
    private int _pendingStageListCount;
    private Dictionary<int, bool> _stageListRequestAreas = new Dictionary<int, bool>();
    private Dictionary<int, bool> _deferredStageListAreas = new Dictionary<int, bool>();
    private string _stageAuthKey;
    private string _arenaAuthKey;
    private string _dungeonAuthKey;
    private long _arenaTargetUuid;
    private List<int> _usingBuffItems = new List<int>();
    private StageObject.StageStartResult _stageStartResult;
    private List<NetworkObject> c2914d5057076aa29b3e0332957e0875b = new List<NetworkObject>();
    private List<Player> _lastUsingPartners = new List<Player>();
    private List<Player> _arenaOpponents;
    private long _arenaOpponentsNextTime;
    private NUID cba15fea94bdb2bce870087d2d012ee6d = NUID.INVALID;
    private List<_TempTargetDistanceData> _closestTargetDistances = new List<_TempTargetDistanceData>();
    private List<_TempTargetDistanceData> _skillTargetDistances = new List<_TempTargetDistanceData>();
    private List<AbstractLogic> _skillTargets = new List<AbstractLogic>();
    private ProtectedIntData _protectedPEB = new ProtectedIntData();
    private ProtectedIntData _protectedGold = new ProtectedIntData();
    private ProtectedIntData _protectedHP = new ProtectedIntData();
    private int _finalATK;
    private int _finalDEF;
    private int _finalHP;
    private int _finalLV;
    private CallbackHandler _retentionFinishCallback;

    // Reply codes and list ends read by the decoders.
    public const int RESULT_OK = NetworkResult.SUCCESS;
    public const byte ITEM_SLOT_EMPTY = 255;
    public const short SKILL_SLOT_EMPTY = 0;
    public const long BadLongValue = -1;
    public const int MY_CHARACTER_FRIST_SLOT = 0;
    public const int PLAYER_ITEM_PO_SLOT = 0;
    public const int PLAYER_ITEM_MAX_SLOT = 4;
    public const int INVE_ITEM_DATA_NUM = 1;

    // What a shop purchase bought, in place of its quantity (1, 10 or 100); numbered clear of those.
    public const int ITEM_KIND_SLOT_NUM = 1001;
    public const int PARTNER_SLOT_NUM = 1002;
    public const int POTION_SLOT = 1003;
    public const int TICKET_SLOT = 1004;
    public const int BUY_WEAPON_SLOT = 1005;
    public const int BUY_ARMOR_SLOT = 1006;
    public const int BUY_ACCESSORY_SLOT = 1007;
    public const int BUY_GLOVE_SLOT = 1008;
    public const int BUY_SHOES_SLOT = 1009;
    public const int EQUIP_WEAPON_SLOT = 1010;
    public const int EQUIP_ARMOR_SLOT = 1011;
    public const int EQUIP_ACCESSORY_SLOT = 1012;
    public const int EQUIP_GLOVE_SLOT = 1013;
    public const int BUY_PARTNER_SLOT = 1014;
    public const int BUY_PARTNER_TIME_SLOT = 1015;
    public const int BUY_PARTNERS_SLOT = 1016;
    public const int BUY_GACHA_SLOT = 1017;
    public const int SELECT_GACHA_SLOT = 1018;
    public const int BUY_BATTLES_SLOT = 1019;
    public const int ARENA_COUNT_SLOT = 1020;
    public const int PVP_COUNT_SLOT = 1021;
    public const int GACHA_TYPE_SLOT = 1022;
    public const int CASH_GET_SLOT = 1023;
    public const int GOLD_GET_SLOT = 1024;
    public const int PEB_GET_SLOT = 1025;

    /// <summary>The name of a protocol, for the logs.</summary>
    public string GetProtocolString(PROTOCOL protocol)
    {
        // Enum ToString gives the member's name, or the number itself for a value with no named
        // member.
        return protocol.ToString();
    }

    // The success code under the shop's name.
    public const int NET_RESULT_SUCCESS = NetworkResult.SUCCESS;

    // Targets of a campaign mission check.
    public enum MissionType : byte
    {
        GAME_ANALYTICS = 1,
    }

    // loginResult under its states: logged in is the login reply's success code.
    public enum Disconnect
    {
        /// <summary>
        /// Matches the 0 that DisconnectSocket writes into loginResult.
        /// </summary>
        Disconnected = 0,
        Logined = NetworkResult.SUCCESS,
    }

    // Kinds of the int-and-string data a phase packet hands to a logic (SetIntStrData), numbered
    // clear of the player's own kinds (PlayerLogic.NetworkIntData, 0..3).
    public const int AUTHORITY_TRANSFER = 100;
    public const int ACTION = 101;
    public const int LOGIC = 102;
    public const int STATUS = 103;

    // The play time text of the last stage, as the HUD shows it.
    public string playTime = string.Empty;

    /// <summary>
    /// Stores the text as given, with no formatting.
    /// </summary>
    public void SetPlayTime(string playTime)
    {
        this.playTime = playTime;
    }

    // What the lobby holds for the stage screens: the stage scores (the stage ready popup fills the
    // map from GetStageDataMap on first use) and the player's entrance ticket feature.
    public class LobbyData
    {
        /// <summary>
        /// Not created here, so it is null until filled.
        /// </summary>
        public Dictionary<int, LobbyAreaStageListCommand.StageScoreData> StageScoreMap;
        public LobbyUserData UserData = new LobbyUserData();
    }

    public class LobbyUserData
    {
        public int EntranceFeature;
    }

    /// <summary>
    /// Created with the component, so LobbyInfo and its UserData are never null unless reassigned.
    /// </summary>
    public LobbyData LobbyInfo = new LobbyData();

    // The lobby's bottom buttons: whether a push notice may be asked for now, and whether something
    // waits to be done after the last battle.
    private bool _isNowPushNotiChance;
    public bool AfterBattleToBeDone;

    public bool IsNowPushNotiChance()
    {
        return _isNowPushNotiChance;
    }

    // The highest character level of the experience table, where a result's experience bar stays full.
    public static int EXPMasterInfo_Max
    {
        // Calls GetMaxLevel on each read; nothing is cached.
        get { return GameDB.Formula.GetMaxLevel(); }
    }

    // The live-cookie event's master info: a stage's full purification is its map row's
    // Stage_Purification (0 for a stage the table lacks).
    public static class LivecookieMasterInfo
    {
        public static int getMaxPoint(int stageNum)
        {
            GameDB.Maps map;
            // The map row is read only when GetData succeeds.
            return AbstractSingleton<GameDB>.Instance.GetData(stageNum, out map) ? map.Stage_Purification : 0;
        }
    }
}
