/*
 * Drives the lobby scene, which is either the player's own lobby or a visited friend's lobby.
 * Awake builds the shared top/bottom UI and the home UI, caches scene objects such as the
 * character collider and the plasma fusion panel, and registers a chat notification callback.
 * Start then chooses whose lobby is shown. In the own lobby the owner is the logged-in player. In
 * a friend's lobby a visit-room request is sent first; its reply sets the owner and enters the
 * lobby, and only then does a partner request fill the deck through SetDeckMember. Network replies
 * reach this class through handlers passed by method-name string, so renaming a handler also means
 * changing its string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static GameDB;

public partial class LobbyUIControl : AbstractGlobalInstance<LobbyUIControl>
{
    const int PARTNER_MAX_SLOT_COUNT = 1;
    const float ZOOM_TIME = 0.5f;

    GameObject earthUIObject;
    GameObject uiObject;
    InventoryUIControl inventoryUIControl;
    PartnerUIControl partnerUIControl;
    FriendListUIControl friendListUIControl;
    MailBoxUIControl mailBoxUIControl;
    HomeUIControl homeUIControl;
    ChattingUIControl chattingUIControl;
    AchievementUIControl achievementUIControl;
    DungeonUnlimitedReadyUIControl m_DungeonUnlimitedReadyUIControl;
    FriendInfoUIControl friendInfoUIControl;

    GameObject charBoard;
    /// <summary>
    /// Awake disables this collider and only ZoomInCharCallback enables it again.
    /// </summary>
    Collider charImage_sphereCollider;
    InventoryCharRotate charImage_rotate;
    /// <summary>
    /// Rotation of the PlayerChar object, captured in Awake before anything changes it.
    /// </summary>
    Quaternion charImage_rotation;
    GameObject popupObject;
    PlasmaFusionUIControl plasmaFusionUIControl;

    /// <summary>
    /// SetOwnerPlayerInfo reads this flag and then resets it; while it is false, each call rebuilds
    /// the plasma fusion info from the new owner.
    /// </summary>
    bool isFirstSetOwnerPlayer = false;

    public bool nowCutScene;
    bool friendLobbyVisiting = false;
    SceneType initialSceneType = SceneType.EarthByGnosia;
    bool popupChecked = false;          //공통 팝업 체크 여부

    public bool isFriendLobby = false;  //친구의 로비 인지 여부
    bool isVisiting = false;            //접속여부
    /// <summary>
    /// Set by NetworkFriendUnlockVisit and compared with the visit reply, so that a reply about any
    /// other friend is ignored.
    /// </summary>
    long friendUUID = 0;
    FriendVisitRoomCommand.FriendVisitRoomCommandResult visiRoomResult;
    FriendVisitPartnerCommand.FriendVisitPartnerCommandResult visiPartnerResult;

    Camera mainCam = null;
    WebCamObject webCam = null;
    Player playerInfo = null;

    GameObject stackObject;
    bool dungeonListReqDone = false;    // 스테이지 리스트 리쿼스트 완료여부
    bool isTouched = false;             // touch Flag-
    int selectedShopTab;

    //UI Related to Shop being opened~~
    public List<ShopOpenCommand.ShopOpenResult> productDataFromServer;
    List<GameObject> shopStackObjectList;
    /// <summary>
    /// Parallel to colliderObjects: entry i is the ColliderPart child of object i, or null when the
    /// object or its child is missing, so the two lists keep the same indexes.
    /// </summary>
    List<Transform> dontDestroyList = new List<Transform>();
    List<SShopData> normalBoardBuyProductList = new List<SShopData>();  // productDataFromServer에서 NomalBoard 물건만 추출한 리스트ㅇ
    List<SShopData> dailyBoardBuyProductList = new List<SShopData>();

    List<GameObject> questionPopupList = new List<GameObject>();

    string remoteImageName = string.Empty;

    EventAttendanceCommand.EventAttendanceResult eventAttendanceResult;

    bool DungeonReady = false;              //던전 레디상태

    int stageId = 50423;                    //이동할 스테이지 아이디

    bool receiveData = false;               //획득한 데이터

    bool receiveTraning = false;            //수련장 데이터 받기
    bool receiveArenaBattle = false;        //투기장 데이터 받기
    bool receivePvpBattle = false;          //대전 데이터 받기
    bool receiveFriendBattle = false;       //친구 매치 데이터 받기

    List<EventActiveListCommand.EventListResult> eventInfoList;

    // 이벤트 팝업 컨트롤러들
    EventPopupUIControl eventPopup;
    LimitedSalePopupUIControl limitedSalePopup;
    PackageSalePopupUIControl packageSalePopup;
    AttendanceUIControl attendancePopup;

    int eventCouponCount;
    int preCouponCount = 0;         // 이벤트 이전카운팅 저장

    CommonItem getCommonItem;       // 공통아이템 획득정보 한개의 정보 저장

    bool openShopPopup = false;     // 상점 팝업 처리. (인벤 로비에서 뒤로가기 누른후에 설정됨)
    SceneType preSceneType;         //이전에 플레이한 씬 정보 파악

    /// <summary>
    /// Filled in Awake with the two partner objects found by name; an entry is null when no object
    /// with that name exists.
    /// </summary>
    List<UnityEngine.GameObject> colliderObjects = new List<UnityEngine.GameObject>();

    /// 맵
    GameObject mapObject;
    Parameter parameter;
    System.Object callbackObject;
    NewEarthMap earthMap;    //(싱글톤으로 바꾸려 했는데 EarthMap5이 두개가 들어가서 어쩔 수 없이 별도의 변수에 캐싱)
    EarthUIControl m_earthUIControl;

    Vector3 cutSceneBeforeCharCamYPos;

    LobbyState lobbyState;
    PlasmaFusion plasmaFusion;
    Player friendPlayerInfo;
    GameObject initPopupObject;
    bool initWindowShown;
    bool initWindowChecked;
    INIT_WINDOW initWindowType;
    System.Object initWindowData;
    ArenaBattleReadyUIControl arenaBattleReadyUIControl;
    StageFailGuidePopupUI stageFailGuidePopup;
    int stageFailCount;

    public void SetFriendLobbyVisiting()
    {
        friendLobbyVisiting = true;
    }

    /// <summary>
    /// Awake runs before Start, so homeUIControl and isFriendLobby are ready by the time Start
    /// chooses the owner.
    /// </summary>
    void Awake()
    {
        // The scene name decides which mode this is. Only the friend lobby's scene counts as a
        // friend's lobby, and SetOwnerPlayerInfo gets its own flag separately.
        isFriendLobby = Application.loadedLevelName == CONSTANTS.SCENE_LOBBY_FRIEND;

        MainManager.Instance.IsFinishGame = false;


        //UI(Top, Bottom) 을 불러온다.
        var prefab = ResourceManager.Instance.Load(CONSTANTS.PREFAB_COMMON_UI_TOP_BOTTOM, typeof(GameObject), false) as GameObject;

        var go = Instantiate(prefab) as GameObject;
        go.name = "ImperialLobbyUI";
        // lobbyBottomBar keeps the CommonUIBottomBtn found under the new top/bottom UI instance.
        lobbyBottomBar = go.GetComponentInChildren<CommonUIBottomBtn>();
        go.transform.localPosition = new Vector3(-10, 0, 900);
        gameObject.name = "LobbyUIControl";

        var lobbyHome = ResourceManager.Instance.Load(CONSTANTS.PREFAB_HOME_UI, typeof(GameObject), false) as GameObject;
        var lobbyHome2 = Instantiate(lobbyHome) as GameObject;  // 로비 홈
        lobbyHome2.name = "HomeUI";
        lobbyHome2.transform.parent = transform;
        lobbyHome2.transform.localPosition = Vector3.zero;

        // This lookup by child name works only because the instance was named HomeUI and parented
        // to this transform just above.
        homeUIControl = transform.FindChild("HomeUI").GetComponent<HomeUIControl>();
        homeUIControl.SetTouchEventReceiver(gameObject);

        // GameObject.Find returns null when no active PlayerChar exists, and these lines would
        // then throw, so the scene must contain it.
        charImage_sphereCollider = GameObject.Find("PlayerChar").collider;
        charImage_rotation = charImage_sphereCollider.transform.rotation;
        charImage_sphereCollider.enabled = false;

        plasmaFusionUIControl = GameObject.Find("PlasmaFusionUI").GetComponent<PlasmaFusionUIControl>();
        plasmaFusionUIControl.gameObject.SetActive(false);

        mainCam = Camera.main;
        webCam = FindObjectOfType<WebCamObject>();

        // Because || short-circuits, IntroLabObject.Create runs only when no first fusion is in
        // progress; either condition sends the player to the lab scene after loading.
        if (FirstFusionLabObject.IsProcessing() || IntroLabObject.Create())
        {
            GoToLabSceneAfterLoading((int)SceneType.LabByGnosia, null);
        }

        // The handler is named by string, OnReceiveNotifyActive on this object.
        var activeNotify = new CallbackHandler(gameObject, "OnReceiveNotifyActive", false);
        Network.Instance.SetPacketCallback(PROTOCOL.CHAT_NOTIFY_ACTIVE, activeNotify);    //채팅 시스템메시지 처리하기 ( 액티브 이펙트)

        // Only the own lobby hides the Home and Library menu buttons and checks that the icon
        // atlas loads; a failed load is only logged.
        if (isFriendLobby == false)
        {
            homeUIControl.ToggleMenuButton(HomeUIControl.MENU_BUTTON_TYPE.Home, false);
            homeUIControl.ToggleMenuButton(HomeUIControl.MENU_BUTTON_TYPE.Library, false);

            UnityEngine.Object tex = ResourceManager.Instance.Load(CONSTANTS.PREFAB_ICON_ATLAS, typeof(Texture), false);
            if (tex == null)
            {
                Logger.Instance.LOG_ERROR("Can not load icon atlas.");
            }
        }

        colliderObjects.Add(GameObject.Find("mobjPartner"));
        colliderObjects.Add(GameObject.Find("mikoPartner"));
        // A null is added for each missing object or child, so dontDestroyList always grows by one
        // entry per colliderObjects entry.
        for (var i = 0; i < colliderObjects.Count; i++)
        {
            Transform t = null;
            if (colliderObjects[i] != null)
            {
                t = colliderObjects[i].transform.FindChild("ColliderPart");
            }
            dontDestroyList.Add(t);
        }

        // 이벤트 보상 날짜 계산
        preCouponCount = GetEventCouponCount();

        // With coupons turned off, the GET_COUPON object is hidden if it exists; when it is
        // missing, this step is skipped.
        if (MainManager.Instance.couponActive == false)
        {
            GameObject coupon = GameObject.Find("GET_COUPON");
            if (null != coupon)
            {
                coupon.SetActive(false);
            }
        }

        // Requests the stage list without a callback.
        Network.Instance.LoadStageList(null);
    }
    /// <summary>
    /// initialSceneType starts as EarthByGnosia, so scene resource loading starts here unless the
    /// value was changed before Start.
    /// </summary>
    void Start()
    {
        if (initialSceneType == SceneType.EarthByGnosia)
        {
            SceneResourceLoadStart(false);

        }

        // The own lobby shows the logged-in player and enters with its avatar; a friend's lobby gets its owner from the visit reply.
        if (isFriendLobby == false)
        {
            SetOwnerPlayerInfo(Network.Instance.GetMyInfo());
            EnterLobby();
        }
        else
        {
            NetworkFriendUnlockVisit(MainManager.Instance.GetFriendLobbyUUID());
        }

        // Runs for both lobby types, right after the owner is set or the visit request is sent.
        CheckInitRequestUserData();
        //로드 데이타를 초기화 시켜준다 ( 여기서..)

        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER, false);
        CheckNotifyMessage();

        //기간 만료된 팝업 처리
        if (MainManager.Instance.CheckCommonItemPopup())
        {
            // The common GUI shows these popups only when MainManager reports pending common-item
            // popups.
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().CheckCommonItemPopup();
        }
    }
    /// <summary>
    /// 채팅 메시지를 받음.
    /// </summary>
    void ReceiveChat(object data)
    {
        // data must be a ChatMessageCommandResult; any other object makes this cast throw.
        ChatMessageCommand.ChatMessageCommandResult result = (ChatMessageCommand.ChatMessageCommandResult)data;

        Logger.Instance.DE_LOG("Receive chat type=" + result.type + ",msg=" + result.msg + ",senderclass =" + result.senderclass);

        //텍스트 슬롯 매시지 응답처리 로비 or 라이브러리 or 채팅
        if (chattingUIControl != null && chattingUIControl.gameObject.activeInHierarchy)
        {
            // While the chat window is open it receives every message type, unfiltered.
            chattingUIControl.OnReceiveChat(result);
        }
        else
        {
            // Otherwise only a one-line preview goes to the home UI. GENERAL messages are shown
            // unless they are channel-change notices, and WORLD and PARTY messages are shown when
            // their text is non-empty. NOTIFY and any other type show nothing.
            switch (result.type)
            {
                case Protocol.Chat.TYPE.GENERAL:
                    {
                        if (result.IsChannelChangedMsg() == false)
                        {
                            var chatMessage = ChattingUIControl.GetMessageFullString(result);
                            homeUIControl.SetOneLineChat(chatMessage, result.senderclass, string.Empty);
                        }
                    }
                    break;
                case Protocol.Chat.TYPE.WORLD:
                case Protocol.Chat.TYPE.PARTY:
                    {
                        var oriChatMessage = ChattingUIControl.GetMessageFullString(result);
                        if (string.IsNullOrEmpty(oriChatMessage) == false)
                        {
                            homeUIControl.SetOneLineChat(oriChatMessage, result.senderclass, string.Empty);
                        }
                    }
                    break;
                case Protocol.Chat.TYPE.NOTIFY:
                    break;
            }
        }
    }


    //보여줄 플레이어 캐릭터의 정보입니다.
    public void SetOwnerPlayerInfo(Player playerInfo, bool isFriendLobby = false)
    {
        // The isFriendLobby parameter hides the field of the same name, so InitUI gets the
        // caller's argument, which defaults to false, and not the scene flag.
        this.playerInfo = playerInfo;

        if (homeUIControl != null)
        {
            homeUIControl.InitUI(isFriendLobby);
        }

        ShowChangeAvatarItemPlayer();

        if (!isFirstSetOwnerPlayer)
        {
            var plasmaFusion = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
            if (plasmaFusion != null)
            {
                plasmaFusion.SetFusionInfo(new CFusionData(playerInfo), false);
            }
        }
        isFirstSetOwnerPlayer = false;

        // The top bar is optional; when no global instance exists, the update is skipped.
        var topBar = AbstractGlobalInstance<CommonUITopBar>.GetGlobalInstance();
        if (topBar != null)
        {
            topBar.UpdateLobbyTopBarInfo(playerInfo);
        }
    }
    public Player GetOwnerPlayer()
    {
        return playerInfo;
    }

    ///   소켓 통신 함수들
    public void NetworkFriendUnlockVisit(long UUID)
    {
        //초기화 진행.
        if (playerInfo != null)
        {
            // Clearing the owner first makes SetDeckMember ignore partner data until the new visit
            // reply sets the friend as owner.
            playerInfo = null;
        }

        friendUUID = UUID;

        // The reply is handled by NetworkVisitResult on this object.
        CallbackHandler callback = new CallbackHandler(gameObject, "NetworkVisitResult", false);
        Network.Instance.SendFriendVisitRoom(UUID, callback);
    }

    /// <summary>
    /// Replaces the owner's partners and slot count; does nothing when no owner is set.
    /// </summary>
    public void SetDeckMember(Player[] partners)
    {
        if (playerInfo == null)
            return;

        playerInfo.partners = partners;
        playerInfo.AdjustPartnerBattleSlot();
        RefreshPartnerSlots();

        // For example, three partners give partnerMaxslot 3, and a null array gives 0.
        playerInfo.partnerMaxslot = (byte)(partners != null ? partners.Length : 0);

        if (partnerUIControl != null)
        {
            partnerUIControl.SetOwnerPlayer(playerInfo);
        }
    }

    /// <summary>
    /// A successful reply is applied only if it is about friendUUID, the friend most recently
    /// requested; a success for another friend is dropped without any message.
    /// </summary>
    public void NetworkVisitResult(object data)
    {
        visiRoomResult = (FriendVisitRoomCommand.FriendVisitRoomCommandResult)data;
        AbstractSingleton<Logger>.Instance.DE_LOG("UnLock Result : " + visiRoomResult.result);

        if (visiRoomResult.result == Protocol.Result.SUCCESS)
        {
            if (visiRoomResult.friendInfo.uuiddb == friendUUID)
            {
                //뽑기 박스 체크
                if (visiRoomResult.gachaBox != (sbyte)Protocol.Player.GACHA_BOX_TYPE.NOTHING)
                {
                    // A gacha box other than NOTHING triggers CheckReservedPackCount before the
                    // owner is replaced.
                    CheckReservedPackCount();
                }

                // The owner is set before the partner request goes out, so SetDeckMember finds a
                // player when the partner reply arrives.
                SetOwnerPlayerInfo(visiRoomResult.friendInfo, true);
                EnterLobby();

                CallbackHandler callback = new CallbackHandler(gameObject, "NetworkVisitPartnerResult", false);
                Network.Instance.SendFriendVisitPartner(friendUUID, callback);
            }
        }
        else
        {
        	// Any non-success result shows a text-only popup built from GameDB texts 21 and 22.
        	AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText (AbstractSingleton<GameDB>.Instance.GetText(21), AbstractSingleton<GameDB>.Instance.GetText(22), false, gameObject);
        }
    }

    public void NetworkVisitPartnerResult(object data)
    {
        visiPartnerResult = (FriendVisitPartnerCommand.FriendVisitPartnerCommandResult)data;
        // A failed partner reply is ignored and leaves the owner's partners unchanged.
        if (visiPartnerResult.result == Protocol.Result.SUCCESS)
        {
            SetDeckMember(visiPartnerResult.partnerInfos);
        }
    }

    /// <summary>
    /// Marks that a cut scene is running, enables the character collider that Awake disabled, and
    /// hides all bottom-bar buttons.
    /// </summary>
    public void ZoomInCharCallback(System.Object data = null)
    {
        nowCutScene = true;
        charImage_sphereCollider.enabled = true;

        AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance().SetBtnVisibleAll(false, false, false, false);
    }
}
