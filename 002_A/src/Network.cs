using System.Collections.Generic;
using LitJson;
using UnityEngine;

public partial class Network : ZTCPPacket
{
    public const float ATTACKABLE_SINE = 0.4f;

    private static Network instance;

    private string _sid;
    private string _access_id;
    private string _guest_login_id;
    private long _login_timer;
    private StageObject.StageStartResult fastStartInfo;
    public short lastDungeonStage;

    private Player _myPlayer;

    public string userID;

    public bool isHost = false;

    public System.Collections.Generic.Dictionary<ActionIndex, AbstractLogic.UsedItemData> usedItems;

    public int chatChannelID;
    public int lastWinBattleStage;
    public int lastBattleStage;

    private int _currentAreaNumber;
    private CallbackHandler _loginCallback;

    private float _attackInterval;
    private float _battleNetInterval;
    private float _netTickInterval;
    private float _readyInterval;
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

    public int loginResult = 0;

    private Dictionary<PROTOCOL, CallbackHandler> OnCustomEventMethod = new Dictionary<PROTOCOL, CallbackHandler>();

    private List<Player> _fistAttackerList = new List<Player>();

    private Dictionary<int, LobbyAreaStageListCommand.StageScoreData> _userStageDataMap = new Dictionary<int, LobbyAreaStageListCommand.StageScoreData>();

    private Dictionary<int, bool> _openedAreaMap = new Dictionary<int, bool>();
    private Dictionary<int, bool> _newAreaMap = new Dictionary<int, bool>();

    private Dictionary<long, CommonFriend> _myFriendList = new Dictionary<long, CommonFriend>();
    private Dictionary<long, CommonFriend> _friendRequestList = new Dictionary<long, CommonFriend>();
    private Dictionary<long, CommonFriend> _sentFriendRequestList = new Dictionary<long, CommonFriend>();
    private List<CommonMail> _mailBox = new List<CommonMail>();
    private List<ShopOpenCommand.ShopOpenResult> _shopItemList = new List<ShopOpenCommand.ShopOpenResult>();
    private NUID _nextNuid = NUID.Create(1);
    private Dictionary<NUID, NetworkObject> _networkObjects = new Dictionary<NUID, NetworkObject>();
    private Dictionary<NUID, NetworkObject> _foundNetObjs = new Dictionary<NUID, NetworkObject>();
    private List<NetworkObject> _jailList = new List<NetworkObject>();
    private Dictionary<NetworkObject, float> _aggroTarget = new Dictionary<NetworkObject, float>();
    private List<NetworkObject> _aggroTargetList = new List<NetworkObject>();
    private List<NetworkObject> _nearObjectList = new List<NetworkObject>();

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

    public Network() : base(0)
    {
    }

    /// <summary>
    /// Lazily finds an existing Network, then attaches one to the "Global" object, creating that
    /// object if needed. Start marks it DontDestroyOnLoad so it survives scene loads.
    /// </summary>
    public static Network Instance
    {
        get
        {
            if (instance == null)
            {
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

    public long GetFirstLoginTimeStamp()
    {
        var req = _firstLoginTimeStamp;
        // The stored timestamp is handed out once and then cleared, so later calls fall back to
        // the current time.
        _firstLoginTimeStamp = 0;

        if (req != 0)
        {
            return req;
        }
        return Definitions.GetCurrentTimeStamp();
    }

    public NetworkObject FindObject(NUID id)
    {
        // Returns null for an unknown id instead of throwing.
        NetworkObject obj = null;
        return _networkObjects.TryGetValue(id, out obj) ? obj : null;
    }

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

    public void ModifyStageData(int mapID, int score, int clearRate, int clearTime)
    {
        LobbyAreaStageListCommand.StageScoreData scoreData;
        if(_userStageDataMap.TryGetValue(mapID, out scoreData))
        {
            scoreData.clearRate = clearRate;
            // Score keeps the best value seen, while clearRate is always overwritten by the latest
            // result, even when it is lower.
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
        // The write-back is needed because StageScoreData may be a value type; if so, the edits
        // above only touched a local copy.
        _userStageDataMap[mapID] = scoreData;
    }

    public NetworkObject GetJailForMe(int myID)
    {
        // The list is rebuilt on every call, so the choice follows the current set and iteration
        // order of _networkObjects rather than a fixed assignment.
        _jailList.Clear();
        foreach (KeyValuePair<NUID, NetworkObject> pair in _networkObjects)
        {
            if (pair.Value.classType == ComponentType.Jail)
            {
                _jailList.Add(pair.Value);
            }
        }
        // Picks one jail per caller by ID: with 3 jails, myID 7 and myID -7 both map to index 7 %
        // 3 = 1. Mathf.Abs keeps a negative ID from producing a negative index. With no jail
        // objects registered, Count is 0 and the modulo throws.
        return _jailList[Mathf.Abs(myID) % _jailList.Count];
    }

    public NetworkObject IsIn(Vector3 center, float dist, ComponentType type, bool checkAll = true, bool isTaming = false)
    {
        // Squared distances avoid a square root per object; an object exactly at dist counts as
        // inside, unlike GetNearObjects, which uses a strict less-than.
        float sqrDist = dist * dist;

        // Player, Boss and All search only the found-object set; every other type searches all
        // networked objects and also filters on taming state, which this branch ignores.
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
                if (logic.GetLifeState() == LifeState.Dead)
                    continue;

                // When checkAll is false, objects with bit 1 set in their skill effect display
                // flag are skipped for the body distance test, though a boss may still match
                // through its parts below.
                if (checkAll || (logic.GetSkillEffectDisplayFlag() & 1) == 0)
                {
                    if ((obj.GetTransform().position - center).sqrMagnitude <= sqrDist)
                        return obj;
                }

                // Boss parts are checked even when the boss body itself is out of range or was
                // skipped by the flag test, so a large boss can match through a part near center.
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

    public NetworkObject GetAttackableByPlayer(Vector3 center, float dist, NetworkObject player, int targetEffect = 6)
    {
        float sqrDist = dist * dist;
        foreach (KeyValuePair<NUID, NetworkObject> pair in _networkObjects)
        {
            // Returns the first match in dictionary order, not the nearest one. Any positive
            // CanGiveTargetEffect result counts as attackable.
            if (player.GetLogic().CanGiveTargetEffect(pair.Value, targetEffect) > 0)
            {
                if ((pair.Value.GetTransform().position - center).sqrMagnitude <= sqrDist)
                    return pair.Value;
            }
        }
        return null;
    }

    public void SetAggro(NetworkObject net, float radius)
    {
        _aggroTarget[net] = radius;
    }

    public void ResetAggro(NetworkObject net)
    {
        _aggroTarget.Remove(net);
    }

    /// <summary>
    /// The returned list is a shared buffer that the next call clears, so callers must copy it if
    /// they keep it.
    /// </summary>
    public List<NetworkObject> GetAggroTargetsAround(Vector3 pos)
    {
        _aggroTargetList.Clear();
        foreach (KeyValuePair<NetworkObject, float> pair in _aggroTarget)
        {
            // Entries whose Unity object has been destroyed still sit in the dictionary; the null
            // check relies on Unity's overloaded equality to skip them.
            if (pair.Key == null)
                continue;
            if (pair.Key.GetLogic().IsBrainDead())
                continue;
            // Each entry uses its own registered radius, and the comparison is strict, so a target
            // exactly at the radius is not included.
            if (Vector3.Distance(pair.Key.GetTransform().position, pos) < pair.Value)
                _aggroTargetList.Add(pair.Key);
        }
        return _aggroTargetList;
    }

    /// <summary>
    /// The result shares one buffer across calls, just as the aggro list does.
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

    private void Awake()
    {
        _myPlayer = new Player();
        _myPlayer.uuid = 0;
        // The device identifier is used as the session key, and session keys are switched on for
        // every packet from here on.
        sessionKey = SystemInfo.deviceUniqueIdentifier;
        ZPacket.UseSessionKey = true;
    }

    /// <summary>
    /// When resetData is false, stage scores are kept but the opened and new area maps are still
    /// rebuilt.
    /// </summary>
    public void ResetAllStageInfo(bool resetData = true)
    {
        if (resetData)
        {
            _userStageDataMap.Clear();
        }
        _currentAreaNumber = 0;
        _newAreaMap.Clear();

        // Area 1 is always open. After a successful login, areas up to the last stage's area open,
        // but only when that stage is on the normal difficulty level.
        int lastArea = 1;
        if (loginResult == 1)
        {
            GameDB.Maps map;
            if (AbstractSingleton<GameDB>.Instance.GetData(_myPlayer.lastStage, out map) && map.HardLevel == 0)
            {
                lastArea = map.AreaNumber;
                AbstractSingleton<Logger>.Instance.Log("Last area number : " + lastArea);
            }
        }

        _openedAreaMap.Clear();
        // Areas 1 through lastArea all open in one step; for example, lastArea 3 marks areas 1, 2
        // and 3 as opened.
        for (int area = 1; area <= lastArea; area++)
        {
            _openedAreaMap[area] = true;
        }
    }

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void ResetDataForCharacter()
    {
        _readyInterval = 0f;
        _dungeonRankingTime = 0f;
        _eventListTime = 0f;
        _isEventListLoaded = false;
        _attendanceCheckTime = 0f;
        _mailBox.Clear();
        _shopItemList.Clear();
        // Passes true so stage scores are wiped on a character change, not only the area maps.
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
    /// Clears session-wide state such as objects, friends and custom event handlers, then the
    /// per-character state through ResetDataForCharacter.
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

    public void Restart(bool callImmediately = false, bool getVersion = true, int initClassID = 1)
    {
        // The socket is closed before the data is cleared, so no incoming packet can refill the
        // collections while they are being reset.
        DisconnectSocket();
        ResetData();
        // A class ID of 0 is stored as 1, so the stored value is never 0.
        _partyKillCount = initClassID == 0 ? 1 : initClassID;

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

    public void DisconnectSocket()
    {
        // Clearing loginResult also changes how ResetAllStageInfo picks the last open area until
        // the next login.
        loginResult = 0;
        _isConnected = false;
        CloseSocket();
    }

    private bool IsSingleMode()
    {
        return AbstractSingleton<MainManager>.Instance.stageType == 0;
    }
}
