using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 공용 GUI 요소(하단네비, 경고창, 편의성UI)를 관리 & 제어하기 위한 클래스
/// </summary>
public class CommonGUIControl : UnityEngine.MonoBehaviour
{
    #region 상수
    /// <summary>
    /// The integer value of each entry is used as an array index and as a shift on
    /// FLAG_MESSAGE_BOX. TOP_CENTER (0) maps to 1 and BOTTOM_LEFT (1) maps to 2, which equals
    /// FLAG_MESSAGE_BOX2. A third entry before LAST would shift to 4 and share the bit with
    /// FLAG_POPUP.
    /// </summary>
    public enum MessageBox { TOP_CENTER, BOTTOM_LEFT, LAST, };

    // 공용 GUI 플래그
    public const int FLAG_MESSAGE_BOX = 1;
    /// <summary>
    /// Must stay equal to FLAG_MESSAGE_BOX &lt;&lt; (int)MessageBox.BOTTOM_LEFT, because the
    /// message box code builds the flag by shifting rather than by naming this constant.
    /// </summary>
    public const int FLAG_MESSAGE_BOX2 = 2;
    /// <summary>
    /// Each flag is a distinct power of two, so any set of open overlays fits in the one int
    /// guiFlags. A new flag needs the next unused bit.
    /// </summary>
    public const int FLAG_POPUP = 4;
    public const int FLAG_LOADING_GUI = 8;
    public const int FLAG_DIM_LAYER = 16;
    public const int FLAG_DIALOGUE = 32;
    public const int FLAG_REWARD = 64;
    public const int FLAG_SHOP_UI = 128;
    public const int FLAG_LOADING_TIP = 256;
    public const int FLAG_INTRO_JACK = 512;
    public const int FLAG_PARTNER_GACHA_UI = 1024;
    public const int FLAG_ACHIEVEMENT_TAG = 2048;
    public const int FLAG_FUSION_LEVEL_POPUP = 4096;
    public const int FLAG_PARTNER_GAIN_POPUP = 8192;
    public const int FLAG_NOTICE = 16384;
    public const int FLAG_APP_REVIEW = 32768;
    public const int FLAG_MASK_RECT = 65536;
    public const int FLAG_ITEM_OR_PARTNER_LIST = 131072;
    public const int FLAG_FRIEND_INFO_UI = 262144;
    /// <summary>
    /// 524288 is bit 19. An int has room up to bit 30 before the sign bit.
    /// </summary>
    public const int FLAG_PARTNER_INFO_UI = 524288;
    #endregion

    #region 멤버변수
    private CallbackHandler messageBoxHiddenCallback;	// 메시지 상자가 숨겨진 후에 불릴 핸들러

    /// <summary>
    /// The union of the FLAG_* bits of all open overlays. Zero means nothing is shown, and
    /// ActivateCommonGUI and CheckPopupBody use zero to switch the layer on and off.
    /// </summary>
    private int guiFlags;						// 만들어지는 GUI를 제어할 플래그
    /// <summary>
    /// Holds text queued by ShowMessageBox with afterLoadLevels. ShowHiddenMessageBox shows it
    /// later, and showing any message box immediately sets it back to null.
    /// </summary>
    private string hiddenMessageBoxMessage;		// 숨겨진 메시지 상자의 메시지 텍스트

    private CommonPopupUIControl commonPopupUIControl;	// 공용 팝업 GUI
    private CommonUIIntroDialogue commonIntroDialogue;
    private PlasmaCompletePopupUIControl commonCompletePopup;       // 재료 획득 옵션/생산 완료 팝업

    private GameObject guideEffectHolder;	// 길안내 화살표의 집합을 가지고 있는 홀더
    private TweenAlpha commonDimLayer;		// 가운데에 위치하는 딤 레이어

    private CallbackHandler loadingTipHideHandler;      // 로딩팁 숨김 연출이 끝났을 때 불릴 핸들러
    private CallbackHandler loadingTipShowHandler;      // 로딩팁 표시 연출이 끝났을 때 불릴 핸들러
    private ToggleTweenAlpha loadingTip;                // 로딩중 표시되는 팁
    private UILabel loadingTipText;                     // 로딩팁 출력 텍스트
    private UILabel loadingProgressText;                // 로딩 현황 텍스트

    private WebCamObject webCamObject;  // 앱 테마를 지원하기 위해 웹캠이 필요한 경우 이 오브젝트를 활용해서 처리해줌

    /// <summary>
    /// Created on first use and reused afterwards. Hiding only deactivates it and never destroys
    /// it.
    /// </summary>
    private GameObject guidePoint = null;   // 길안내 포인트

    // 업적 뱃지 UI를 표시할 목록
    private List<AchievementNotiTag> achievementNotiTagList = null;

    // 이벤트 공지 UI
    private ToggleTweenPosition noticeTweenPos = null;
    private ToggleTweenAlpha noticeTweenAlpha = null;
    private UILabel noticeText = null;

    private UISprite maskRect;                                  // 마스크 이미지

    /// <summary>
    /// Init can be reached from Awake and also called directly, so this guard keeps the lookups and
    /// handler setup from running twice.
    /// </summary>
    private bool isAlreadyInited = false;			            // 초기화 여부

    // 콜백 핸들러
    private CallbackHandler dimLayerFadedHandler = null;        // dimLayer fade가 끝났을때 불릴 핸들러
    /// <summary>
    /// Taken from Definitions.ElapsedMillisecondsFromEpochToNow() when the tip is shown. Hiding compares against it to
    /// enforce CONSTANTS.MIN_LOADING_TIP_TIME.
    /// </summary>
    private long loadingTipStartTime;						    // 로딩 팁 출력 시작 시간
    private CallbackHandler loadingTipShownCallback = null;     // 로딩팁이 표시된 후에 불릴 핸들러
    private CallbackHandler loadingTipHiddenCallback = null;    // 로딩팁이 가려진 후에 불릴 핸들러

    /// <summary>
    /// When a hide request passes a count smaller than this value, ShowGuideEffect ignores it.
    /// </summary>
    private int minGuideCount = 0;                              // 표시중인 가이드 포인트 갯수

    // 각 UI들
    private ShopUIControl shopUI;                           // 상점 UI
    private PartnerGachaUIControl partnerGachaUI;			// 파트너 뽑기 UI

    private IntroJack2DUIControl introJack2DUI;		        // 바이러스 토벌대(스토리 모드) UI

    private FusionLevelUPPopup fusionLevelUPPopup;              // 콜라보 레벨 업 팝업
    private GainPartnerPopupControl gainPartnerPopup;		    // 파트너 보유 팝업

    private CallbackHandler gainPartnerClosedCallback;      // 파트너 보유 팝업이 닫혔을 때 불릴 핸들러
    private CallbackHandler noticeClosedCallback;           // 이벤트 공지가 닫혔을 때 불릴 핸들러
    private bool isNoticeShown = false;		                // 공지사항 팝업이 표시 중인지

    private AppReviewPopup appReviewPopup;                  // 앱 리뷰 팝업

    private ItemOrPartnerInfoUI itemOrPartnerListUI;     // 아이템 또는 파트너 리스트 UI

    private ItemOrPartnerInfoUI itemOrPartnerListUI2;     // 아이템 또는 파트너 리스트 UI(2)


    // 상대방 유저 보기 팝업
    private FriendInfoUIControl friendInfoUI = null;        // 친구 정보 UI
    /// <summary>
    /// Kept because the friend info request is answered asynchronously, so the value has to survive
    /// until NetworkGetFriendInfoResult runs.
    /// </summary>
    private bool showAddFriendBtn = true;                   // 팝업에서 친구 추가 버튼을 표시할지 여부

    private PartnerInfoUIControl partnerInfoUI = null;      // 파트너 정보 UI
    private CallbackHandler closePartnerInfoCallback = null;// 파트너 정보 UI가 Close되었을 때 불릴 핸들러
    // 상대방 유저 보기 팝업

    // 메시지 상자
    private GameObject[] messageBoxObjects = new GameObject[(int)MessageBox.LAST];
    private UILabel[] messageBoxLabels = new UILabel[(int)MessageBox.LAST];
    private AnimationCurve[] messageBoxPositionCurves = new AnimationCurve[(int)MessageBox.LAST];
    private AnimationCurve[] messageBoxAlphaCurves = new AnimationCurve[(int)MessageBox.LAST];
    private float[] messageBoxPositionDurations = new float[(int)MessageBox.LAST];
    private float[] messageBoxAlphaDurations = new float[(int)MessageBox.LAST];
    #endregion

    #region 정적
    /// <summary>
    /// Built only when a loading tip is needed before the patch data has finished initializing. It
    /// is created once and then kept for later calls.
    /// </summary>
    private static GameDB tempGameDb = null;
    #endregion

    private void Awake()
    {
        // Runs the same idempotent Init that other code may call before this object wakes.
        Init();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        // 이미 초기화 된상태면 넘어감
        if (isAlreadyInited)
            return;

        // Set before the lookups below run, so a failed lookup does not cause the lookups to
        // repeat on the next call.
        isAlreadyInited = true;

        // 공용메시지 상자 생성
        Transform childTransform = transform.FindChild("CommonMessageBoxPanel");
        // Both message box panels are optional. If one is missing, its array slot stays null and
        // ShowMessageBox skips that type.
        if (childTransform != null)
        {
            GameObject childGameObject = childTransform.gameObject;
            SetMessageBoxGameObject((int)MessageBox.TOP_CENTER, childGameObject);
        }

        childTransform = transform.FindChild("CommonMessageBoxPanel2");
        if (childTransform != null)
        {
            // For the second panel, the animated box is the child "MessageBox", not the panel
            // itself.
            GameObject childGameObject = childTransform.FindChild("MessageBox").gameObject;
            SetMessageBoxGameObject((int)MessageBox.BOTTOM_LEFT, childGameObject);
        }

        // 공용 팝업 생성
        commonPopupUIControl = transform.FindChild("CommonPopupUI").GetComponent<CommonPopupUIControl>();
        // The popup starts hidden. Opening it goes through the Show* methods, which also set
        // FLAG_POPUP.
        commonPopupUIControl.ShowPopup(false);
        commonPopupUIControl.commonGUI = this;

        // 가이드 포인트 홀더 생성
        guideEffectHolder = transform.FindChild("GuideEffect").gameObject;
        if (guideEffectHolder != null)
        {
            UISpriteAnimation spriteAnimation = guideEffectHolder.GetComponent<UISpriteAnimation>();
            if (spriteAnimation != null)
            {
                spriteAnimation.framesPerSecond = CONSTANTS.GUIDE_EFFECT_ANIMATION_SPEED;
            }
        }
        // Starts with the arrows hidden. This also clears FLAG_REWARD, and the layer turns off
        // when no other bit is set.
        ShowGuideEffect(false, 0);

        // Dim 레이어 가져오기
        commonDimLayer = transform.FindChild("CommonDimLayer").GetComponent<TweenAlpha>();
        {
            commonDimLayer.Reset();
            // The tween reports its end to FinishedDimLayerFade on this object through NGUI's
            // eventReceiver and callWhenFinished.
            commonDimLayer.eventReceiver = gameObject;
            commonDimLayer.callWhenFinished = "FinishedDimLayerFade";
            // Kept idle until FadeDimLayer configures and plays it.
            commonDimLayer.enabled = false;
        }

        // 로딩팁 가져오기
        loadingTip = transform.FindChild("LoadingTip").GetComponent<ToggleTweenAlpha>();
        loadingTipText = transform.FindChild("LoadingTip/Label").GetComponent<UILabel>();
        {
            // Resizes the tip window for the current language before any tip text is set.
            InitLoadingTipTextFont();
            loadingProgressText = transform.FindChild("LoadingProgress").GetComponent<UILabel>();
            // Passed to loadingTip.ChangeTo when hiding, so the loading tip flag is cleared only after
            // the fade-out finishes.
            loadingTipHideHandler = new CallbackHandler(gameObject, "LoadingTipHidden", true);
            loadingTipShowHandler = new CallbackHandler(gameObject, "DimLayerFadedHandler", true);
        }

        // 웹캠 오브젝트 생성
        Transform trans = transform.FindChild("WebCamTexture");
        if (trans != null)
        {
            webCamObject = trans.GetComponent<WebCamObject>();
            // The webcam object starts inactive. Loading tip handling only ever deactivates it.
            webCamObject.gameObject.SetActive(false);
        }

        // The loading tip's active state is what ShowLoadingTip and LoadingTipIsShown treat as
        // "currently shown".
        loadingTip.gameObject.SetActive(false);

        // 이벤트 공지 UI 가져오기
        noticeTweenPos = transform.FindChild("EventNoticePanel").GetComponent<ToggleTweenPosition>();
        noticeTweenAlpha = noticeTweenPos.GetComponent<ToggleTweenAlpha>();
        noticeText = noticeTweenPos.transform.FindChild("Label").GetComponent<UILabel>();

        // 마스크 이미지 찾기
        Transform transMask = transform.FindChild("MaskRect");

        if (null != transMask)
        {
            // The mask is optional. SetMaskRect does nothing when it was not found.
            maskRect = transMask.GetComponent<UISprite>();
            maskRect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 인트로 파일을 로드함
    /// </summary>
    private void LoadIntroFile()
    {
        // 없으면 로드
        if (null == commonIntroDialogue)
        {
            // The dialogue is loaded and instantiated only when it is first needed, and
            // DestroyHiddenPopups can destroy it again.
            UnityEngine.GameObject dialoguePrefab =
                (ResourceManager.Instance.Load(CONSTANTS.PREFAB_DIALOGUE_UI, typeof(GameObject), true) as UnityEngine.GameObject);
            if (dialoguePrefab != null)
            {
                UnityEngine.GameObject dialogueObj = UnityEngine.Object.Instantiate(dialoguePrefab) as UnityEngine.GameObject;
                dialogueObj.name = "IntroDialogue";

                Transform commonPopup = transform.FindChild("CommonPopupUI");

                // The dialogue is parented under the common GUI, which its flag keeps shown, and
                // borrows CommonPopupUI's camera for its anchor below.
                dialogueObj.transform.parent = transform;
                dialogueObj.transform.localPosition = UnityEngine.Vector3.zero;
                dialogueObj.transform.localRotation = UnityEngine.Quaternion.identity;
                dialogueObj.transform.localScale = UnityEngine.Vector3.one;

                commonIntroDialogue = dialogueObj.GetComponent<CommonUIIntroDialogue>();

                AdjustScreenSize adj = dialogueObj.GetComponent<AdjustScreenSize>();
                // Called directly so the screen fit is applied right away, before the dialogue is
                // first shown.
                adj.Awake();

                // Points the anchor at the popup's camera so it positions itself against the
                // camera that renders this layer.
                dialogueObj.GetComponentInChildren<UIAnchor>().uiCamera = commonPopup.camera;
            }
            else
            {
                // When the prefab cannot be loaded, the dialogue stays null and the failure is
                // reported with the scene name and language. Callers check commonIntroDialogue for
                // null.
                bool hasDefaultPatchData = null != ResourceManager.Instance.GetDefaultPatchData();
                int _code = (int)Definitions.LanguageCode.ENGLISH;
                if (hasDefaultPatchData)
                    _code = ResourceManager.Instance.GetDefaultPatchData().GetLanguageCode();

                AlvaTixReporter.Report("CommonUIIntroDialogue.LoadIntroFile (Default Locale)" +
                    "\nApp:" + UnityEngine.Application.loadedLevelName +
                    "\n" + hasDefaultPatchData.ToString() +
                    "\n" + _code.ToString(), this);
            }
        }
    }

    /// <summary>
    /// 코드에서 팝업 상자를 생성함 
    /// </summary>
    private void CreateItemPopupUI()
    {
        // Only one complete popup exists at a time. All the Show*Popup reward methods call this
        // and then use commonCompletePopup.
        if (commonCompletePopup == null)
        {
            UnityEngine.GameObject popupObj =
                (ResourceManager.Instance.Load(CONSTANTS.PREFAB_ITEM_POPUP_UI, typeof(GameObject), true) as UnityEngine.GameObject);
            if (popupObj != null)
            {
                UnityEngine.GameObject popup = UnityEngine.Object.Instantiate(popupObj) as UnityEngine.GameObject;
                popup.name = "CommonCompletePopup";
                popup.transform.parent = transform;
                // z of -30 places the popup in front of the layer's other widgets. The shop, gacha
                // and info panels use the same depth.
                popup.transform.localPosition = new UnityEngine.Vector3(0, 0, -30);
                popup.transform.localScale = UnityEngine.Vector3.one;

                commonCompletePopup = popup.GetComponent<PlasmaCompletePopupUIControl>();

                // The popup is activated once so its own initialization runs, then it is parked
                // inactive until a Show*Popup call.
                if (false == popup.activeSelf)
                {
                    popup.SetActive(true);
                }
                // Hands the popup a reference to this layer before it is hidden again.
                commonCompletePopup.commonGUI = this;
                popup.SetActive(false);

            }
        }
    }

    // 인트로 파일 얻어오기
    public CommonUIIntroDialogue GetCommonUIIntroDialogue()
    {
        return commonIntroDialogue;
    }

    // 공용팝업 얻어오기
    public CommonPopupUIControl GetCommonPopupControl()
    {
        return commonPopupUIControl;
    }

    // 아이템 팝업이 없으면 생성
    public void CheckCommonItemPopup()
    {
        // CreateItemPopupUI has the same null check, so repeated calls are harmless.
        if (null == commonCompletePopup)
        {
            CreateItemPopupUI();
        }
    }

    public PlasmaCompletePopupUIControl GetCommonCompletePopupControl()
    {
        return commonCompletePopup;
    }

    /// <summary>
    /// 페이드 레이어 표시 제어
    /// </summary>
    /// <param name="isIn">페이드 인 여부(true면 페이드인, false면 페이드아웃)</param>
    /// <param name="duration">페이드 레이어 제어 시간</param>
    /// <param name="fadeDimLayerCallback">페이드가 끝났을 때 불릴 핸들러</param>
    public void FadeDimLayer(bool isIn,
        float duration = 1.0f, CallbackHandler fadeDimLayerCallback = null)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("commonGUIControl's FadeDimLayer() is called.");

        if (commonDimLayer != null)
        {
            // Must run before the flag is set, because ActivateCommonGUI only turns the layer on
            // while guiFlags is still zero.
            ActivateCommonGUI();

            guiFlags |= FLAG_DIM_LAYER;
            // Only one fade callback is kept. Starting a new fade drops the previous callback
            // without calling it.
            dimLayerFadedHandler = fadeDimLayerCallback;

            // Reset rewinds the tween so Play starts from "from" and not from where an earlier
            // fade stopped.
            commonDimLayer.Reset();
            commonDimLayer.enabled = true;
            commonDimLayer.duration = duration;

            if (isIn)
            {
                // Alpha is set directly as well, so the first rendered frame already matches the
                // start of the fade.
                commonDimLayer.alpha = 0.0f;
                commonDimLayer.from = 0.0f;
                commonDimLayer.to = 1.0f;
            }
            else
            {
                commonDimLayer.alpha = 1.0f;
                commonDimLayer.from = 1.0f;
                commonDimLayer.to = 0.0f;
            }

            commonDimLayer.Play();
        }
    }

    /// <summary>
    /// 플래그에 맞는 GUI가 표시되어 있는지의 여부를 반환
    /// </summary>
    /// <param name="flag">검사할 플래그(하나만 지정)</param>
    /// <returns>플래그 지정 GUI 표시 여부</returns>
    public bool IsShown(int flag)
    {
        // Returns true if any bit of the given mask is set, so passing several flags ORed together
        // tests "any of them".
        return (guiFlags & flag) == 0 ? false : true;
    }

    public bool WebCamIsPlaying()
    {
        // Checks the static playing name, not just whether this instance exists.
        return webCamObject != null && !string.IsNullOrEmpty(WebCamObject.WebCamTexturePlayingName());
    }

    /// <summary>
    /// 랜덤으로 로딩 텍스트 얻어옴
    /// </summary>
    static private string GetLoadingTip()
    {
        if (ResourceManager.Instance.IsInitPatchFinished())
        {
            GameDB.OtherData otherData = GameDB.Instance.GetOtherData();
            
            int index = -1;

            int[] loadingTips = otherData.loadingTipForAndorid;
            if (null != loadingTips &&
                loadingTips.Length > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so every element of
                // the list can be chosen and the index never runs past the end.
                index = loadingTips[UnityEngine.Random.Range(0, loadingTips.Length)];
            }
            else
            {
                index = UnityEngine.Random.Range(0, otherData.loadingTipCount);
            }

            return GameDB.Instance.GetLoadingTipText(index);
        }
        else
        {
            int max = UnityEngine.Random.Range(0, 7);
            if (null == tempGameDb)
            {
                // The temporary GameDB gets its own GameObject and is only given translation data.
                // It is kept in the static field and reused.
                UnityEngine.GameObject gameDbObj = new UnityEngine.GameObject("TempGameDB");
                tempGameDb = gameDbObj.AddComponent<GameDB>();
                tempGameDb.InitTranslationData();
            }
            return tempGameDb.GetLoadingTipText(max);
        }
    }

    /// <summary>
    /// 로딩팁 표시
    /// </summary>
    /// <param name="show">로딩 팁 표시/숨김 여부 지정</param>
    /// <param name="forceDimLayerHide">최소 표시 시간이 지나지 않았어도 즉시 숨길 것인지의 여부</param>
    /// <param name="loadingTipHiddenCallback">로딩팁이 표시(또는 가려졌을) 때 불려질 콜백</param>
    /// <param name="hideWebDomeGUI">true면 표시할 때 웹캠 오브젝트를 숨김</param>
    public void ShowLoadingTip(bool show, bool forceDimLayerHide = false,
       CallbackHandler loadingTipHiddenCallback = null, bool hideWebDomeGUI = false)
    {
        // 예약된 로딩팁 숨김을 취소
        base.CancelInvoke("HideLoadingTip");

        // A new show or hide first cancels any delayed HideLoadingTip, so a hide queued earlier
        // cannot close a tip that was just shown again.
        if (show)
        {
            ActivateCommonGUI();

            guiFlags |= FLAG_LOADING_TIP;
            // Restarts the minimum-display clock on every show, including a show while the tip is
            // already visible.
            loadingTipStartTime = Definitions.ElapsedMillisecondsFromEpochToNow();

            // 로딩 팁을 보여주지 않고 있었을 경우
            if (false == loadingTip.gameObject.activeInHierarchy)
            {
                loadingTipText.text = GetLoadingTip();
                // Only a tip that was hidden gets new text and a fade-in. A repeat show keeps the
                // current text.
                loadingTip.ChangeTo(true, true, loadingTipShowHandler, false);

                loadingTip.gameObject.SetActive(true);
            }
            else
            {
                // 로딩 팁을 이미 보여주고 있는 경우
                // 콜백을 즉시 호출해줌
                if (null != loadingTipHiddenCallback)
                {
                    // When the tip is already visible there is no fade-in to wait for, so the
                    // caller's callback runs immediately.
                    loadingTipHiddenCallback.Callback(null);
                    loadingTipHiddenCallback = null;
                }
            }

            loadingProgressText.text = string.Empty;

            // 로딩팁 표시 콜백 핸들러
            this.loadingTipShownCallback = loadingTipHiddenCallback;

            if (hideWebDomeGUI && null != webCamObject)
                webCamObject.gameObject.SetActive(false);
        }

        if (false == show)
        {
            if (null != webCamObject)
            {
                webCamObject.gameObject.SetActive(false);
            }

            // On hide, the callback is stored until LoadingTipHidden runs when the fade-out ends.
            this.loadingTipHiddenCallback = loadingTipHiddenCallback;

            // Elapsed time divided by 1000 using integer division, so it truncates. The result is
            // in the same unit that Invoke receives below (seconds). For example, 1500 elapsed
            // gives 1, and with a minimum of 3 the hide runs 2 seconds later.
            long duration = (Definitions.ElapsedMillisecondsFromEpochToNow() - loadingTipStartTime) / 1000;
            if (duration >= CONSTANTS.MIN_LOADING_TIP_TIME ||
                forceDimLayerHide)
            {
                this.loadingTip.ChangeTo(false, true, loadingTipHideHandler, false);
            }
            else
            {
                // 최소 표시 시간이 지난 후에 숨김
                base.Invoke("HideLoadingTip", (float)(CONSTANTS.MIN_LOADING_TIP_TIME - duration));
            }
        }
    }

    public void SetLoadingProgress(string text)
    {
        loadingProgressText.text = text;
    }

    /// <summary>
    /// 로딩팁이 표시됬을 때 불림
    /// </summary>
    public void LoadingTipShown()
    {
        if (null != loadingTipShownCallback)
            loadingTipShownCallback.Callback(null);
        // Cleared after calling, so the callback runs at most once per show.
        loadingTipShownCallback = null;
    }

    /// <summary>
    /// 로딩팁이 숨겨졌을 때 불림
    /// </summary>
    public void LoadingTipHidden()
    {
        // 로딩팁을 표시했던 플래그를 끔
        guiFlags &= ~FLAG_LOADING_TIP;

        // 숨김
        CheckPopupBody();

        // 로딩팁이 숨겨진 이후에 불릴 핸들러 체크
        if (null != loadingTipHiddenCallback)
            loadingTipHiddenCallback.Callback(null);
        loadingTipHiddenCallback = null;
    }

    /// <summary>
    /// 로딩팁 숨김
    /// </summary>
    public void HideLoadingTip()
    {
        // Hides with force, and passes on the callback stored by the earlier hide request.
        ShowLoadingTip(false, true, loadingTipHiddenCallback, false);
    }

    /// <summary>
    /// 로딩팁이 표시되고 있는 여부 체크
    /// </summary>
    public bool LoadingTipIsShown()
    {
        // Reports the active state only. It does not tell whether a fade is still running.
        return loadingTip.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// 페이드가 끝났을 때 불림
    /// </summary>
    public void FinishedDimLayerFade()
    {
        // Called by the dim tween at the end of each fade. The dim flag is cleared only when the
        // tween ends at alpha 0.
        if (commonDimLayer.alpha == 0.0f)
        {
            guiFlags &= ~FLAG_DIM_LAYER;
            CheckPopupBody();
        }

        if (dimLayerFadedHandler != null)
            dimLayerFadedHandler.Callback(null);
        // Cleared after the call, so each fade's callback runs at most once.
        dimLayerFadedHandler = null;
    }

    /// <summary>
    /// 가이드 포인트 표시 제어
    /// </summary>
    /// <param name="isShow">표시/숨김 여부 지정</param>
    /// <param name="count">표시할 화살표 갯수</param>
    public void ShowGuideEffect(bool isShow, int count = 0)
    {
        // Showing records the arrow count. Hiding with a count smaller than the recorded one is
        // rejected, so an earlier request cannot hide arrows that a later request still needs.
        if (isShow)
        {
            // 가이드 포인트 갯수 변경
            minGuideCount = count;
        }
        else if (minGuideCount > count)
        {
            if (Logger.ENABLE_LOG)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("The sum number of the current guide point is larger than the input guide point." +
                    "\n" + minGuideCount + "\n" + count);
            }
            return;
        }

        if (isShow)
        {
            ActivateCommonGUI();
            // 가이드 포인트 활성화
            guiFlags |= FLAG_REWARD;
        }

        if (guideEffectHolder != null)
        {
            guideEffectHolder.SetActive(isShow);
        }

        if (false == isShow)
        {
            // 이펙트 숨김 후, 보이는 GUI가 하나도 없다면 GUI를 비활성화 시킴
            guiFlags &= ~FLAG_REWARD;
            CheckPopupBody();
        }
    }

    /// <summary>
    /// 페이드 레이어가 표시되고 있는지의 여부
    /// </summary>
    public bool IsFadeLayerShown()
    {
        // True only while the layer is active and the fade has fully reached opaque. A fade that
        // is partly done counts as not shown.
        bool isShown = commonDimLayer.gameObject.activeInHierarchy ? commonDimLayer.alpha == 1.0f : false;
        AbstractSingleton<Logger>.Instance.DE_LOG("IsFadeLayerShown alpha: " + commonDimLayer.alpha.ToString() +
            ", shown: " + isShown.ToString());

        return commonDimLayer.gameObject.activeInHierarchy ? commonDimLayer.alpha == 1.0f : false;
    }

    /// <summary>
    /// 충전 팝업 상자를 표시
    /// </summary>
    public void ShowChargingPopup(string title, string message, int peb, int gem, GameObject callbackReceiver = null,
        string callbackMethod = null, string pebBtnString = "", string gemBtnString = "",
        UIWidget.Pivot pivot = UIWidget.Pivot.Top, CallbackHandler closeHandler = null, bool canTouchBackground = true)
    {
        // Every popup opener hides the lobby patch note first, so it is not left over the popup.
        HideLobbyPatchNote();
        // ActivateCommonGUI must come before the flag is set. If the flag were set first, guiFlags
        // would no longer be zero and the layer would stay inactive.
        ActivateCommonGUI();
        guiFlags |= FLAG_POPUP;

        if (commonPopupUIControl != null)
        {
            commonPopupUIControl.SetPopupForCharging(title, message, peb, gem, callbackReceiver, callbackMethod,
                pebBtnString, gemBtnString, pivot, closeHandler);
            commonPopupUIControl.ShowPopup(true);
            // Applied after ShowPopup, so the background touch setting of this call replaces
            // whatever an earlier popup left.
            commonPopupUIControl.SetCanTouchDimLayer(canTouchBackground);
        }
    }

    /// <summary>
    /// 텍스트만 있는 팝업 상자를 표시
    /// </summary>
    public void ShowMessagePopupForJustText(string titleText, string contentsText, bool isOnlyOK = true,
        GameObject callbackReceiver = null, string callbackMethod = null, UIWidget.Pivot pivot = UIWidget.Pivot.Top,
        string okBtnText = "", string cancelBtnText = "", CallbackHandler closeHandler = null, bool canTouchBackground = true)
    {
        HideLobbyPatchNote();
        AbstractSingleton<Logger>.Instance.DE_LOG("ShowMessagePopup: " + titleText);
        ActivateCommonGUI();
        guiFlags |= FLAG_POPUP;

        if (commonPopupUIControl != null)
        {
            commonPopupUIControl.SetPopupForJustText(titleText, contentsText, isOnlyOK, callbackReceiver, callbackMethod,
                pivot, okBtnText, cancelBtnText, closeHandler);
            commonPopupUIControl.ShowPopup(true);
            commonPopupUIControl.SetCanTouchDimLayer(canTouchBackground);
        }
    }

    /// <summary>
    /// 버튼이 3개인 팝업 상자를 표시
    /// </summary>
    public void ShowMessagePopupFor3Buttons(string titleText, string contentsText, GameObject callbackReceiver = null,
        string callbackMethod = null, string okBtnText = null, string cancelBtnText = null, string centerBtnText = null,
        CallbackHandler centerButtonHandler = null)
    {
        HideLobbyPatchNote();
        AbstractSingleton<Logger>.Instance.DE_LOG("ShowMessagePopupFor3Buttons: " + titleText);
        ActivateCommonGUI();
        guiFlags |= FLAG_POPUP;

        // Unlike the first two openers, these openers do not check commonPopupUIControl for null.
        // Init assigns it unconditionally.
        commonPopupUIControl.SetPopupFor3Buttons(titleText, contentsText, callbackReceiver, callbackMethod,
            okBtnText, cancelBtnText, centerBtnText, centerButtonHandler);
        commonPopupUIControl.ShowPopup(true);
    }

    /// <summary>
    /// 재화 버튼이 있는 텍스트 팝업 상자를 표시
    /// </summary>
    public void ShowMessagePopupForJustTextGem(string titleText, string contentsText, bool isOnlyOK,
        GameObject callbackReceiver = null, string callbackMethod = null, UIWidget.Pivot pivot = UIWidget.Pivot.Top,
        string gemBtnString = "", Currency currency = default(Currency))
    {
        HideLobbyPatchNote();
        AbstractSingleton<Logger>.Instance.DE_LOG("ShowMessagePopup: " + titleText);
        ActivateCommonGUI();
        guiFlags |= FLAG_POPUP;

        commonPopupUIControl.SetPopupForJustTextGem(titleText, contentsText, isOnlyOK, callbackReceiver, callbackMethod,
            pivot, gemBtnString, currency);
        commonPopupUIControl.ShowPopup(true);
    }

    /// <summary>
    /// 내용물을 지정한 팝업 상자를 표시
    /// </summary>
    public void ShowMessagePopup(string titleText, int popupHeight, Transform contents, GameObject callbackReceiver = null,
        string callbackMethod = null, bool isOnlyOK = false, string gemBtnString = "", Currency currency = default(Currency))
    {
        HideLobbyPatchNote();
        AbstractSingleton<Logger>.Instance.DE_LOG("ShowMessagePopup with contents: " + titleText);
        ActivateCommonGUI();
        guiFlags |= FLAG_POPUP;

        commonPopupUIControl.SetPopup(titleText, popupHeight, contents, callbackReceiver, callbackMethod,
            isOnlyOK, gemBtnString, currency);
        commonPopupUIControl.ShowPopup(true);
    }

    /// <summary>
    /// 표시중인 공용 GUI가 있는지 체크
    /// </summary>
    public bool IsAnyGUIShown()
    {
        // Checks the components' own IsShown rather than guiFlags, so overlays whose flag is set
        // without a panel (loading tip, dim layer, message boxes, notice, guide effect) are not
        // counted.
        if ((null != commonPopupUIControl && commonPopupUIControl.IsShown()) ||
            (null != commonCompletePopup && commonCompletePopup.IsShown()) ||
            (null != shopUI && shopUI.IsShown()) ||
            (null != partnerGachaUI && partnerGachaUI.IsShown()) ||
            (null != fusionLevelUPPopup && fusionLevelUPPopup.IsShown()) ||
            (null != appReviewPopup && appReviewPopup.IsShown()) ||
            (null != partnerInfoUI && partnerInfoUI.IsShown()) ||
            (null != itemOrPartnerListUI && itemOrPartnerListUI.IsShown()) ||
            (null != itemOrPartnerListUI2 && itemOrPartnerListUI2.IsShown()) ||
            (null != friendInfoUI && friendInfoUI.IsShown()))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 표시중인 팝업을 하나 닫음
    /// </summary>
    /// <returns>닫은 팝업이 있으면 true</returns>
    public bool ClosePopupShown()
    {
        if (null != appReviewPopup && appReviewPopup.IsShown())
        {
            // The app review popup is checked first.
            appReviewPopup.TouchClose(null);
            return true;
        }

        if (null != gainPartnerPopup && gainPartnerPopup.IsShown())
        {
            gainPartnerPopup.TouchClose(null);
            return true;
        }

        // The shared popup is cancelled, not confirmed.
        if (null != commonPopupUIControl && commonPopupUIControl.IsShown())
        {
            commonPopupUIControl.CancelPopup();
            return true;
        }

        if (null != fusionLevelUPPopup && fusionLevelUPPopup.IsShown())
        {
            // The level up popup is closed by confirming it.
            fusionLevelUPPopup.TouchOK();
            return true;
        }

        if (null != partnerGachaUI && partnerGachaUI.IsShown())
        {
            partnerGachaUI.SetPartnerGachaUI(false);
            return true;
        }

        if (commonCompletePopup != null && commonCompletePopup.IsShown())
        {
            commonCompletePopup.ClosePopup();
            return true;
        }

        if (null != partnerInfoUI && partnerInfoUI.IsShown())
        {
            partnerInfoUI.TouchCloseButton(null);
            return true;
        }

        if (null != itemOrPartnerListUI && itemOrPartnerListUI.IsShown())
        {
            itemOrPartnerListUI.BackPressed();
            return true;
        }

        if (null != itemOrPartnerListUI2 && itemOrPartnerListUI2.IsShown())
        {
            itemOrPartnerListUI2.BackPressed();
            return true;
        }

        if (null != friendInfoUI && friendInfoUI.IsShown())
        {
            friendInfoUI.TouchClose(null);
            return true;
        }

        if (null != shopUI && shopUI.IsShown())
        {
            shopUI.TouchCloseButton(null);
            return true;
        }

        if (null != commonIntroDialogue && commonIntroDialogue.IsShown())
        {
            // The intro dialogue is advanced one step instead of closed.
            commonIntroDialogue.TouchNext(null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 공용 팝업이 숨겨졌을 때 불림
    /// </summary>
    public void PopupHidden()
    {
        // Called by the shared popup once it hides, to clear FLAG_POPUP.
        guiFlags &= ~FLAG_POPUP;
        CheckPopupBody();
    }

    /// <summary>
    /// 메시지 상자 오브젝트를 등록하고 연출 정보를 저장함
    /// </summary>
    /// <param name="index">메시지 상자 인덱스</param>
    /// <param name="messageBoxObj">메시지 상자 오브젝트</param>
    private void SetMessageBoxGameObject(int index, GameObject messageBoxObj)
    {
        int step = 0;
        try
        {
            // The object is stored before any lookup that can fail, so a box missing a component
            // is still registered in messageBoxObjects.
            messageBoxObjects[index] = messageBoxObj;
            step = 1;
            messageBoxLabels[index] = messageBoxObj.transform.FindChild("Label").GetComponent<UILabel>();
            step = 2;
            messageBoxPositionCurves[index] = messageBoxObj.GetComponent<TweenPosition>().animationCurve;
            step = 3;
            messageBoxPositionDurations[index] = messageBoxObj.GetComponent<TweenPosition>().duration;
            step = 4;
            messageBoxAlphaCurves[index] = messageBoxObj.GetComponent<TweenAlpha>().animationCurve;
            step = 5;
            messageBoxAlphaDurations[index] = messageBoxObj.GetComponent<TweenAlpha>().duration;
            step = 6;
            messageBoxObj.GetComponent<TweenAlpha>().eventReceiver = gameObject;
            step = 7;
            messageBoxObj.GetComponent<TweenAlpha>().callWhenFinished =
                (index == 0) ? "NotifyMessageBoxHidden" : "NotifyMessageBoxHidden2";
            step = 8;
            messageBoxObj.SetActive(false);
        }
        catch (System.Exception e)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("SetMessageBoxGameObject failed. step:" + step + "\n" + e.ToString());
        }
    }

    /// <summary>
    /// 메시지 상자를 표시
    /// </summary>
    /// <param name="text">표시할 텍스트</param>
    /// <param name="afterLoadLevels">true면 다음 씬이 로드된 후에 표시</param>
    /// <param name="msgType">메시지 상자 종류</param>
    /// <param name="hiddenCallback">메시지 상자가 숨겨졌을 때 불릴 핸들러</param>
    public void ShowMessageBox(string text, bool afterLoadLevels = false,
        MessageBox msgType = MessageBox.TOP_CENTER, CallbackHandler hiddenCallback = null)
    {
        int index = (int)msgType;

        // 이전 메시지 상자의 핸들러를 호출
        if (messageBoxHiddenCallback != null)
            messageBoxHiddenCallback.Callback(0);

        // One callback slot is shared by both box types, so the latest call owns it.
        messageBoxHiddenCallback = hiddenCallback;

        if (afterLoadLevels)
        {
            // Queued boxes always show later as TOP_CENTER. The msgType of this call is not kept.
            hiddenMessageBoxMessage = text;
            AbstractSingleton<Logger>.Instance.DE_LOG("ShowMessageBox after load levels: " + text);
        }
        else if (messageBoxLabels[index] != null && messageBoxObjects[index] != null)
        {
            hiddenMessageBoxMessage = null;

            ActivateCommonGUI();
            // For TOP_CENTER this sets bit 1 (FLAG_MESSAGE_BOX), and for BOTTOM_LEFT it sets bit 2
            // (FLAG_MESSAGE_BOX2).
            guiFlags |= FLAG_MESSAGE_BOX << index;

            messageBoxLabels[index].text = text;
            messageBoxObjects[index].SetActive(true);

            TweenPosition tweenPos = messageBoxObjects[index].GetComponent<TweenPosition>();
            // The cached duration and curve are restored before Reset, because HideMessageBox
            // changes the same tweens.
            tweenPos.duration = messageBoxPositionDurations[index];
            tweenPos.animationCurve = messageBoxPositionCurves[index];
            tweenPos.Reset();
            tweenPos.Play();

            TweenAlpha tweenAlpha = messageBoxObjects[index].GetComponent<TweenAlpha>();
            tweenAlpha.from = 0.0f;
            tweenAlpha.to = 1.0f;
            tweenAlpha.duration = messageBoxAlphaDurations[index];
            tweenAlpha.animationCurve = messageBoxAlphaCurves[index];
            tweenAlpha.Reset();
            tweenAlpha.Play();

            TweenAlpha labelAlpha = messageBoxLabels[index].GetComponent<TweenAlpha>();
            // The label's own fade tween is created on first use if the prefab has none.
            if (null == labelAlpha)
                labelAlpha = messageBoxLabels[index].gameObject.AddComponent<TweenAlpha>();
            labelAlpha.from = 0.0f;
            labelAlpha.to = 1.0f;
            labelAlpha.duration = messageBoxAlphaDurations[index];
            labelAlpha.animationCurve = messageBoxAlphaCurves[index];
            labelAlpha.Reset();
            labelAlpha.Play();
        }
    }

    /// <summary>
    /// 메시지 상자를 숨김
    /// </summary>
    /// <param name="msgType">메시지 상자 종류</param>
    /// <param name="isRightNow">true면 연출 없이 즉시 숨김</param>
    public void HideMessageBox(MessageBox msgType = MessageBox.TOP_CENTER, bool isRightNow = false)
    {
        int index = (int)msgType;
        int flag = FLAG_MESSAGE_BOX << index;

        // Does nothing unless the box's bit is set, so hiding a box that is not shown neither
        // fades nor calls its callback.
        if ((guiFlags & flag) > 0)
        {
            if (isRightNow)
            {
                // The immediate path skips the fade and does the hidden bookkeeping directly.
                NotifyMessageBoxHiddenBody(index);
                return;
            }

            TweenAlpha tweenAlpha = messageBoxObjects[index].GetComponent<TweenAlpha>();
            tweenAlpha.duration = messageBoxAlphaDurations[index];
            float currentAlpha = tweenAlpha.animationCurve.Evaluate(tweenAlpha.tweenFactor);
            // The fade runs linearly from where the tween stood down to zero.
            tweenAlpha.animationCurve = AnimationCurve.Linear(0.0f, currentAlpha, 1.0f, 0.0f);
            tweenAlpha.Reset();
            tweenAlpha.Play();

            TweenAlpha labelAlpha = messageBoxLabels[index].GetComponent<TweenAlpha>();
            if (null == labelAlpha)
                labelAlpha = messageBoxLabels[index].gameObject.AddComponent<TweenAlpha>();
            float currentLabelAlpha = labelAlpha.animationCurve.Evaluate(labelAlpha.tweenFactor);
            labelAlpha.animationCurve = AnimationCurve.Linear(0.0f, currentLabelAlpha, 1.0f, 0.0f);
            labelAlpha.Reset();
            labelAlpha.Play();
        }
    }

    /// <summary>
    /// 메시지 상자가 숨겨졌을 때 처리
    /// </summary>
    /// <param name="index">메시지 상자 인덱스</param>
    private void NotifyMessageBoxHiddenBody(int index)
    {
        int flag = FLAG_MESSAGE_BOX << index;
        guiFlags &= ~flag;

        if (messageBoxObjects[index] != null)
            messageBoxObjects[index].SetActive(false);

        if (messageBoxHiddenCallback != null)
            messageBoxHiddenCallback.Callback(1);
        messageBoxHiddenCallback = null;

        // Runs last, because the callback may open another overlay that keeps the layer alive.
        CheckPopupBody();
    }

    public void NotifyMessageBoxHidden()
    {
        NotifyMessageBoxHiddenBody((int)MessageBox.TOP_CENTER);
    }

    public void NotifyMessageBoxHidden2()
    {
        NotifyMessageBoxHiddenBody((int)MessageBox.BOTTOM_LEFT);
    }

    /// <summary>
    /// 표시중인 GUI가 없었다면 공용 GUI를 활성화
    /// </summary>
    private void ActivateCommonGUI()
    {
        // The layer is switched on only on the transition from no overlays to one. Callers
        // therefore call this before setting their own bit.
        if (guiFlags == 0)
            gameObject.SetActive(true);
    }

    /// <summary>
    /// 표시중인 GUI가 하나도 없다면 공용 GUI를 비활성화
    /// </summary>
    private void CheckPopupBody()
    {
        // Switches the layer off only when the last bit has been cleared. Every close path clears
        // its bit first and then calls this.
        if (guiFlags == 0)
            gameObject.SetActive(false);
    }

    /// <summary>
    /// 씬 로드 전에 보류된 메시지 상자가 있으면 표시
    /// </summary>
    public void ShowHiddenMessageBox(int level)
    {
        if (!string.IsNullOrEmpty(hiddenMessageBoxMessage))
        {
            ShowMessageBox(hiddenMessageBoxMessage, false, MessageBox.TOP_CENTER, null);
        }
    }

    /// <summary>
    /// 인트로 대화창을 표시
    /// </summary>
    /// <param name="dialogue">표시할 대화</param>
    public void ShowIntroDialogue(CommonUIIntroDialogue.Dialogue dialogue)
    {
        ActivateCommonGUI();
        // The dialogue flag is set even when the prefab fails to load, and only
        // IntroDialogueClosed clears it.
        guiFlags |= FLAG_DIALOGUE;

        LoadIntroFile();

        if (commonIntroDialogue != null)
        {
            // The dialogue is activated before ShowDialogue, so it is running when it receives the
            // dialogue.
            if (false == commonIntroDialogue.gameObject.activeInHierarchy)
                commonIntroDialogue.gameObject.SetActive(true);

            commonIntroDialogue.ShowDialogue(dialogue);
        }
    }

    /// <summary>
    /// 인트로 대화창을 닫음
    /// </summary>
    public void CloseIntroDialogue()
    {
        // The handler names IntroDialogueClosed on this object, which clears FLAG_DIALOGUE once
        // the dialogue reports that it has closed.
        CallbackHandler closedHandler = new CallbackHandler(gameObject, "IntroDialogueClosed", true);
        if (commonIntroDialogue != null)
            commonIntroDialogue.CloseDialogue(closedHandler);
    }

    private void IntroDialogueClosed(object data)
    {
        guiFlags &= ~FLAG_DIALOGUE;
        CheckPopupBody();
    }

    /// <summary>
    /// 표시되지 않는 대화창과 완료 팝업을 제거함
    /// </summary>
    public void DestroyHiddenPopups()
    {
        if ((guiFlags & FLAG_DIALOGUE) == 0)
        {
            if (commonIntroDialogue != null)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Destroy the intro dialogue.");
                Destroy(commonIntroDialogue.gameObject);
                commonIntroDialogue = null;
            }
        }

        // The complete popup is kept while FLAG_REWARD is set. The guide effect also sets that
        // bit.
        if ((guiFlags & FLAG_REWARD) == 0)
        {
            if (commonCompletePopup != null)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Destroy the complete popup.");
                Destroy(commonCompletePopup.gameObject);
                commonCompletePopup = null;
            }
        }
    }

    /// <summary>
    /// Each complete popup variant sets FLAG_REWARD before showing. RewardPopupHidden clears it.
    /// </summary>
    public void ShowGainItemPopup(int rewardType, int amount, CommonItem item, string title = null,
        CallbackHandler handler = null, int originalID = 0, int NextDiscountID = 0, CallbackHandler nextBuyHandler = null)
    {
        ActivateCommonGUI();
        guiFlags |= FLAG_REWARD;
        // Creates the popup on demand. If the prefab does not load, commonCompletePopup stays null
        // and the call below throws.
        CreateItemPopupUI();
        commonCompletePopup.ShowGainItemPopup(rewardType, amount, item, title, handler, originalID, NextDiscountID, nextBuyHandler);
    }

    public void ShowProduceCompletePopup(CommonItem item)
    {
        ActivateCommonGUI();
        guiFlags |= FLAG_REWARD;
        CreateItemPopupUI();
        commonCompletePopup.ShowProduceCompletePopup(item);
    }

    public void ShowSmeltCompletePopup(CommonItem item, string smeltBeforeDesc = "")
    {
        ActivateCommonGUI();
        guiFlags |= FLAG_REWARD;
        CreateItemPopupUI();
        commonCompletePopup.ShowSmeltCompletePopup(item, smeltBeforeDesc);
    }

    public void ShowPromotionResultPopup(CommonItem item, string promotionBeforeDesc)
    {
        ActivateCommonGUI();
        guiFlags |= FLAG_REWARD;
        CreateItemPopupUI();
        commonCompletePopup.ShowPromotionResultPopup(item, promotionBeforeDesc);
    }

    public void ShowUpgradeResultPopup(CommonItem item, string upgradeBeforeDesc, bool isSuccess)
    {
        ActivateCommonGUI();
        guiFlags |= FLAG_REWARD;
        CreateItemPopupUI();
        commonCompletePopup.ShowUpgradeResultPopup(item, upgradeBeforeDesc, isSuccess);
    }

    public void ShowGachaBoxOpenResultPopup(int rewardType, int amount = 0, CommonItem item = null)
    {
        ActivateCommonGUI();
        guiFlags |= FLAG_REWARD;
        CreateItemPopupUI();
        commonCompletePopup.ShowGachaBoxOpendResultPopup(rewardType, amount, item);
    }

    public void CloseCompletePopup()
    {
        if (commonCompletePopup != null)
            commonCompletePopup.ClosePopup();
    }

    /// <summary>
    /// Clears FLAG_REWARD, which is the same bit the guide arrows use.
    /// </summary>
    public void RewardPopupHidden()
    {
        guiFlags &= ~FLAG_REWARD;
        CheckPopupBody();
    }

    /// <summary>
    /// 길안내 포인트 표시 제어
    /// </summary>
    /// <param name="show">표시/숨김</param>
    /// <param name="parent">포인트를 붙일 대상</param>
    /// <param name="atLocalZero">true면 대상의 원점에, false면 대상 collider의 중심에 표시</param>
    /// <returns>길안내 포인트 오브젝트</returns>
    public GameObject ShowGuidePoint(bool show, Transform parent = null, bool atLocalZero = false)
    {
        if (show)
        {
            if (guidePoint == null)
            {
                // The first show creates the point and it starts active, so only later shows need
                // SetActive.
                guidePoint = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_GUIDE_POINT, typeof(GameObject), true)) as GameObject;
                guidePoint.name = "GuidePoint";
            }
            else
            {
                guidePoint.SetActive(true);
            }

            if (parent != null)
            {
                guidePoint.transform.parent = parent;
                if (atLocalZero)
                    guidePoint.transform.localPosition = Vector3.zero;
                else
                    guidePoint.transform.position = parent.collider.bounds.center;
                // Rotation and scale are reset after reparenting, so the point keeps its prefab
                // look under any parent.
                guidePoint.transform.localRotation = Quaternion.identity;
                guidePoint.transform.localScale = Vector3.one;
            }

            return guidePoint;
        }

        if (guidePoint != null)
        {
            // 다른 대상에 붙어 있는 포인트는 숨기지 않음
            if (parent != null && guidePoint.transform.parent != parent)
                return null;

            guidePoint.SetActive(false);
        }

        return guidePoint;
    }

    /// <summary>
    /// 상점 UI 표시
    /// </summary>
    /// <param name="show">표시/숨김</param>
    /// <param name="shopType">열 상점 종류</param>
    public void ShowCommonShopUI(bool show, int shopType = 6)
    {
        if (null == shopUI)
        {
            Object prefab = ResourceManager.Instance.Load(CONSTANTS.PREFAB_SHOP_UI, typeof(GameObject), true);
            // If the prefab is missing, the method returns before any flag or touch change.
            if (null == prefab) return;
            GameObject shopObj = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
            shopObj.transform.parent = transform;
            shopObj.transform.localScale = Vector3.one;
            shopObj.transform.localPosition = new Vector3(0, 0, -30.0f);
            shopObj.SetActive(false);
            shopUI = shopObj.GetComponent<ShopUIControl>();
        }

        LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();

        if (show)
        {
            if (null != lobbyUI)
                lobbyUI.HidePatchNote();

            ActivateCommonGUI();
            guiFlags |= FLAG_SHOP_UI;

            // ActiveTab runs before the panel is activated at the end of this method.
            shopUI.ActiveTab(shopType);
        }
        else
        {
            guiFlags &= ~FLAG_SHOP_UI;
            CheckPopupBody();

            if (null != lobbyUI)
                lobbyUI.CheckPopupBody();
        }

        shopUI.gameObject.SetActive(show);

        PlasmaFusion plasmaFusion = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
        if (plasmaFusion != null)
        {
            // Touch is always enabled again on hide, even if something else had disabled it.
            plasmaFusion.EnableTouch(!show);
        }
    }

    // 파트너 뽑기 UI 표시
    // <param name="show">표시/숨김</param>
    // <param name="partnerGachaData">뽑기 데이터</param>
    public void ShowPartnerGachaUI(bool show, string[] partnerGachaData = null, int originalID = 0, int NextDiscountID = 0)
    {
        if (null == partnerGachaUI)
        {
            GameObject partnerGachaUIObj = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_PARTNER_GACHA_UI, typeof(GameObject), true)) as GameObject;
            partnerGachaUIObj.transform.parent = transform;
            partnerGachaUIObj.transform.localScale = Vector3.one;
            partnerGachaUIObj.transform.localPosition = new Vector3(0, 0, -30.0f);
            partnerGachaUIObj.SetActive(false);
            partnerGachaUI = partnerGachaUIObj.GetComponent<PartnerGachaUIControl>();
        }

        if (show)
        {
            // A show needs at least 6 gacha data entries. A shorter array or null returns after
            // the panel is created but before any flag, shop or touch change.
            if (partnerGachaData == null || partnerGachaData.Length < 6)
            {
                return;
            }
        }

        if (show)
        {
            LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
            if (null != lobbyUI)
                lobbyUI.HidePatchNote();

            ActivateCommonGUI();
            guiFlags |= FLAG_PARTNER_GACHA_UI;

            partnerGachaUI.SetSelectPartner(partnerGachaData, originalID, NextDiscountID);
            // Opening the gacha also opens the shop with type 1. Hiding the gacha does not close
            // the shop.
            ShowCommonShopUI(true, 1);
        }
        else
        {
            guiFlags &= ~FLAG_PARTNER_GACHA_UI;
            CheckPopupBody();
        }

        partnerGachaUI.gameObject.SetActive(show);
        if (show)
        {
            // Called only after the panel is active.
            partnerGachaUI.SetPartnerGachaUI(show);
        }

        PlasmaFusion plasmaFusion = AbstractGlobalInstance<PlasmaFusion>.GetGlobalInstance();
        if (plasmaFusion != null)
        {
            // This runs after ShowCommonShopUI has also set touch, and gives the same result.
            plasmaFusion.EnableTouch(!show);
        }
    }

    public void LoadIntroJack2DUI()
    {
        if (null != introJack2DUI)
        {
            // Gives the intro UI a freshly drawn random tip. LoadingComplete clears it again.
            introJack2DUI.SetMissionHint(GetLoadingTip());
        }
    }

    public void LoadingComplete()
    {
        if (null != introJack2DUI)
        {
            introJack2DUI.SetMissionHint(string.Empty);
        }
    }

    public void SetIntroJack2DUI(IntroJack2DUIControl introJack2DUI)
    {
        this.introJack2DUI = introJack2DUI;
    }

    public IntroJack2DUIControl ShowIntroJack2DUI(bool show, bool destroy = false)
    {
        if (show)
        {
            // Without a prepared intro UI, only an error is logged, but the flag is still set and
            // the layer is still activated.
            if (null == introJack2DUI || null == introJack2DUI.gameObject)
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("The introJack2DUI is not prepared.\nShow function is failed.");
            }
            else
            {
                introJack2DUI.Init();
            }

            ActivateCommonGUI();
            guiFlags |= FLAG_INTRO_JACK;
        }
        else
        {
            guiFlags &= ~FLAG_INTRO_JACK;
            CheckPopupBody();
        }

        // Destroying happens only on hide. Afterwards SetIntroJack2DUI must supply a new instance
        // before the next show.
        if (!show && destroy)
        {
            if (null != introJack2DUI)
            {
                GameObject.Destroy(introJack2DUI.gameObject);
            }

            introJack2DUI = null;
        }
        else
        {
            if (null != introJack2DUI)
            {
                introJack2DUI.gameObject.SetActive(show);
            }
        }

        return introJack2DUI;
    }

    /// <summary>
    /// 씬 시작시 초기화
    /// </summary>
    public void InitCommonUI()
    {
        if (shopUI != null)
        {
            GameObject.Destroy(shopUI.gameObject);
            shopUI = null;
        }

        if (partnerGachaUI != null)
        {
            GameObject.Destroy(partnerGachaUI.gameObject);
            partnerGachaUI = null;
        }
    }

    /// <summary>
    /// 업적 Noti Tag 표시
    /// </summary>
    /// <param name="achievementTitle"> 달성한 업적 타이틀</param>
    public void ShowNewAchievement(string achievementTitle)
    {
        if (null == achievementNotiTagList)
            achievementNotiTagList = new List<AchievementNotiTag>();
        AchievementNotiTag validTag = null;
        // Each visible tag pushes the offset to its own offset plus 180. For example, with one
        // visible tag at the first offset F, the new tag goes to F+180, and with a further tag at
        // F+180 it goes to F+360.
        int maxOffset = CONSTANTS.FIRST_ACHIEVEMENT_TAG_OFFSET;
        if (achievementNotiTagList.Count > 0)
        {
            // 표시중인 Noti Tag의 Y 오프셋을 확인하고, 숨겨진 Tag를 재사용
            foreach (AchievementNotiTag tag in achievementNotiTagList)
            {
                if (tag.IsShown())
                {
                    // maxOffset 에는 표시할 수 있는 가장 높은 오프셋 값을 저장
                    maxOffset = Mathf.Max(maxOffset, tag.GetMyData() + 180);
                }
                else
                {
                    // 오프셋을 모두 확인하기 위해 루프에서 벗어나지 않음
                    validTag = tag;
                }
            }
        }

        if (null == validTag)
        {
            // A new tag is created only when no hidden tag can be reused. Every tag stays in the
            // list for reuse.
            GameObject go = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_ACHIEVEMENT_NOTI_TAG, typeof(GameObject), true)) as GameObject;
            go.transform.parent = this.transform.FindChild("AchievementNotiTagPanel");
            go.transform.localScale = Vector3.one;
            validTag = go.GetComponent<AchievementNotiTag>();
            // Every tag reports its hide to HiddenNewAchievementTag, which clears the flag only
            // after the last visible tag hides.
            validTag.SetHiddenCallback(new CallbackHandler(gameObject, "HiddenNewAchievementTag", true));
            achievementNotiTagList.Add(validTag);
        }

        ActivateCommonGUI();
        guiFlags |= FLAG_ACHIEVEMENT_TAG;
        validTag.ShowMessage(achievementTitle, maxOffset, string.Empty);
    }

    /// <summary>
    /// 업적 Noti Tag가 숨겨졌을 때 불림
    /// </summary>
    public void HiddenNewAchievementTag(object data)
    {
        // 모든 업적 Noti Tag가 숨겨졌는지 확인
        foreach(AchievementNotiTag tag in achievementNotiTagList)
        {
            // The flag is kept while any tag is still showing.
            if(tag.IsShown())
            {
                return;
            }
        }

        guiFlags &= ~FLAG_ACHIEVEMENT_TAG;
        CheckPopupBody();
    }

    /// <summary>
    /// 콜라보 레벨 업 팝업 상자를 생성
    /// </summary>
    public void CreateFusionLevelUPPopup()
    {
        if (null == fusionLevelUPPopup)
        {
            GameObject popupObj = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_FUSION_LEVELUP_POPUP, typeof(GameObject), true)) as GameObject;
            popupObj.transform.parent = transform;

            popupObj.transform.localScale = UnityEngine.Vector3.one;
            popupObj.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -30.0f);

            fusionLevelUPPopup = popupObj.GetComponent<FusionLevelUPPopup>();
            popupObj.SetActive(false);
        }
    }

    public void ShowFusionLevelUpPopup(int oldLevel, int newLevel, int oldTicketNum, CallbackHandler closedHandler = null)
    {
        if (null == fusionLevelUPPopup)
        {
            CreateFusionLevelUPPopup();
        }

        // The data is set before the popup is activated. ClosedFusionLevelUpPopup clears the flag.
        fusionLevelUPPopup.SetData(oldLevel, newLevel, oldTicketNum, closedHandler);

        fusionLevelUPPopup.gameObject.SetActive(true);

        ActivateCommonGUI();
        guiFlags |= FLAG_FUSION_LEVEL_POPUP;
    }

    /// <summary>
    /// 콜라보 레벨 업 팝업 상자를 닫음
    /// </summary>
    public void CheckFusionLevelUpPopup()
    {
        if (null != fusionLevelUPPopup)
        {
            // 팝업창 닫기
            if (fusionLevelUPPopup.IsShown())
            {
                // The closed handler is removed first, so the caller's close callback does not run
                // when this method dismisses the popup.
                fusionLevelUPPopup.SetClosedHandler(null);
                fusionLevelUPPopup.TouchOK();
            }
        }
    }

    public void ClosedFusionLevelUpPopup()
    {
        guiFlags &= ~FLAG_FUSION_LEVEL_POPUP;
        CheckPopupBody();
    }

    /// <summary>
    /// 보유한 파트너 또는 닥터 팝업을 생성하고 표시함
    /// </summary>
    /// <param name="id">보유한 콜라비카드 ID</param>
    /// <param name="isPartner">콜라비카드가 파트너이면 true, 닥터이면 false</param>
    /// <param name="closedCallback">보유한 파트너 팝업이 Close되었을 때 불릴 Callback</param>
    /// <param name="isRescued">콜라비 카드 획득 방법(true: 구출, false:생산)</param>
    public bool ShowGainPartnerPopup(int id, bool isPartner, CallbackHandler closedCallback = null, 
        bool isRescued = true, bool forUpgrade = false, int originalID = 0, int NextDiscountID = 0, 
        CallbackHandler nextBuyHandler = null, bool closeAfterBuy = true)
    {
        bool isFirstTime = true;
        // Stored on every call, so passing null brings back the default hide on close.
        gainPartnerClosedCallback = closedCallback;

        if (null == gainPartnerPopup)
        {
            // 보유한 파트너 팝업 표시
            GameObject popupObj = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_GAIN_PARTNER_POPUP, typeof(GameObject), true)) as GameObject;
            popupObj.transform.parent = transform;
            popupObj.transform.localScale = UnityEngine.Vector3.one;
            popupObj.transform.localPosition = new UnityEngine.Vector3(0, 0, -30);

            gainPartnerPopup = popupObj.GetComponent<GainPartnerPopupControl>();
            gainPartnerPopup.SetClosedCallback(gameObject, "ClosedGainPartnerPopup");
       }

        if (isPartner)
        {
            isFirstTime = gainPartnerPopup.SetPartner(id, isRescued, forUpgrade, originalID, NextDiscountID, nextBuyHandler, closeAfterBuy);
        }
        else
        {
            isFirstTime = gainPartnerPopup.SetDoctor(id, isRescued);
        }

        gainPartnerPopup.Show(true);

        ActivateCommonGUI();
        guiFlags |= FLAG_PARTNER_GAIN_POPUP;

        return isFirstTime;
    }

    /// <summary>
    /// 보유한 파트너 또는 닥터 팝업이 Close되었을 때 불림
    /// </summary>
    public void ClosedGainPartnerPopup()
    {
        // With a callback, hiding is left to the caller. Without one, the popup hides itself.
        if (gainPartnerClosedCallback != null)
            gainPartnerClosedCallback.Callback(true);
        else
            HideGainPartnerPopup();
    }

    // <summary>
    // 보유한 파트너 또는 닥터 팝업을 숨김 
    // </summary>
    public void HideGainPartnerPopup()
    {
        if (null == gainPartnerPopup)
            return;
        
        gainPartnerPopup.Show(false);

        guiFlags &= ~FLAG_PARTNER_GAIN_POPUP;
        CheckPopupBody();
    }

    /// <summary>
    /// 공지사항이 표시중인지 체크
    /// </summary>
    /// <returns>공지사항이 표시 중인지 여부</returns>
    public bool NoticeIsShown()
    {
        return isNoticeShown;
    }

    /// <summary>
    /// 이벤트 공지 UI를 표시
    /// </summary>
    /// <param name="msg">표시할 텍스트</param>
    /// <param name="callback">이벤트 공지가 닫혔을 때 불릴 핸들러</param>
    public void ShowNotice(string msg, CallbackHandler callback = null)
    {
        // The shown state is set immediately, before the slide-in animation finishes.
        isNoticeShown = true;
        noticeClosedCallback = callback;
        noticeText.text = msg;

        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_POP);

        // 표시 중이 아닐 때
        if (false == noticeTweenPos.IsShown())
        {
            noticeTweenPos.ChangeTo(true, gameObject, "ShownNotice", true);
            noticeTweenAlpha.ChangeTo(true, true, null, false);
        }
        else
        {
            // 공지사항이 나와있는 시간을 다시 부여
            ShownNotice();
        }

        // Activation comes after the tweens were started here, unlike most openers. The layer
        // still becomes active in the same call.
        ActivateCommonGUI();
        guiFlags |= FLAG_NOTICE;
    }

    /// <summary>
    /// 이벤트 공지 UI가 표시됬을 때 불림
    /// </summary>
    public void ShownNotice()
    {
        // Any earlier timer is cancelled, so each show or update gives the notice a full 1 second
        // before it hides.
        base.CancelInvoke("HideNotice");
        Invoke("HideNotice", 1.0f);
    }

    /// <summary>
    /// 이벤트 공지를 숨김
    /// </summary>
    public void HideNotice()
    {
        isNoticeShown = false;
        noticeTweenPos.ChangeTo(false, gameObject, "HiddenNotice", true);
        noticeTweenAlpha.ChangeTo(false, true, null, false);

        // The callback runs when the hide starts. The flag is cleared later, in HiddenNotice, when
        // the slide-out ends.
        if (noticeClosedCallback != null)
            noticeClosedCallback.Callback(true);
    }

    /// <summary>
    /// 이벤트 공지 UI가 숨겨졌을 때 불림
    /// </summary>
    public void HiddenNotice()
    {
        isNoticeShown = false;
        guiFlags &= ~FLAG_NOTICE;
        CheckPopupBody();
    }

    /// <summary>
    /// 앱마켓 이동 유도 팝업상자를 표시
    /// </summary>
    public void ShowAppReviewPopup()
    {
        // 팝업 상자가 표시중이면 중복 처리되는것을 방지
        if(null != appReviewPopup)
        {
            // Returns early while the popup is shown, so a repeated request does not stack a
            // second popup.
            if(appReviewPopup.IsShown())
            {
                return;
            }
        }

        // 프리팹 로딩후 생성 및 표시
        GameObject appReviewPopupPrefabObj = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_APP_REVIEW_POPUP, typeof(GameObject), true) as GameObject;
        if(null != appReviewPopupPrefabObj)
        {
            // A new popup is built on every show, because AppReviewPopupClosed destroys it.
            GameObject appReviewPopupObj = Instantiate(appReviewPopupPrefabObj) as GameObject;
            appReviewPopupObj.transform.parent = transform;
            appReviewPopupObj.transform.localPosition = new Vector3(0, 0, -30);
            appReviewPopupObj.transform.localScale = UnityEngine.Vector3.one;
            appReviewPopup = appReviewPopupObj.GetComponent<AppReviewPopup>();

            // 팝업창이 닫혔을 때 불릴 핸들러 등록
            appReviewPopup.SetClosedCallback(new CallbackHandler(gameObject, "AppReviewPopupClosed", true));
        }

        ActivateCommonGUI();
        guiFlags |= FLAG_APP_REVIEW;
    }

    /// <summary>
    /// 앱마켓 이동 유도 팝업상자가 닫혔을 때 불림
    /// </summary>
    public void AppReviewPopupClosed(object data)
    {
        // The flag is cleared before the popup is destroyed and the lobby patch note is shown
        // again.
        guiFlags &= ~FLAG_APP_REVIEW;
        CheckPopupBody();

        if (null != appReviewPopup)
        {
            Destroy(appReviewPopup.gameObject);
        }
        appReviewPopup = null;

        LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (null != lobbyUI)
        {
            lobbyUI.ShowPatchNote();
        }
    }

    /// <summary>
    /// Sets the mask border from a rect given in view units, adjusted for the current full-screen
    /// size. The Vector4 holds left, top, right and bottom margins.
    /// </summary>
    public void SetMaskRect(Rect rect, UIWidget.Pivot pivot)
    {
        if(null == maskRect)
        {
            return;
        }

        if(false == maskRect.gameObject.activeSelf)
        {
            maskRect.gameObject.SetActive(true);
        }

        float fxScreen, fyScreen;
        UI_SpriteFillFullScreen.GetCurrentFullScreenSize(out fxScreen, out fyScreen);

        // The offsets are the difference between the fixed view size and the actual screen size.
        // For example, with a view width of 1280 and a screen width of 1200, fOffsetX is 80.
        float fOffsetX = CONSTANTS.VIEW_X_SIZE - fxScreen;
        float fOffsetY = CONSTANTS.VIEW_Y_SIZE - fyScreen;

        float fLeft, fTop, fRight, fBottom;

        // Continuing the example, rect.x 100 gives fLeft 20.
        fLeft = rect.x - fOffsetX;
        fBottom = rect.y;

        // For left-pivoted rects the whole vertical offset is removed, and for centered columns
        // half of it. Right pivots keep rect.y unchanged.
        if (pivot == UIWidget.Pivot.TopLeft || 
            pivot == UIWidget.Pivot.Left ||
            pivot == UIWidget.Pivot.BottomLeft)
        {
            fBottom = rect.y - fOffsetY;
        }
        else if (pivot == UIWidget.Pivot.Top ||
            pivot == UIWidget.Pivot.Center ||
            pivot == UIWidget.Pivot.Bottom)
        {
            fBottom = rect.y - (fOffsetY / 2);
        }

        // The top margin is what remains above the rect. For example, a screen height of 700,
        // fBottom 100 and height 200 give fTop 400.
        fTop = fyScreen - fBottom - rect.height;

        // The right margin is the same idea across the width. For example, 1200 - 20 - 300 gives
        // 880.
        fRight = fxScreen - fLeft - rect.width;

        maskRect.maskRect = new Vector4(fLeft, fTop, fRight, fBottom);

        ActivateCommonGUI();
        guiFlags |= FLAG_MASK_RECT;
    }

    public void HideMaskRect()
    {
        if(null != maskRect)
        {
            if(true == maskRect.gameObject.activeSelf)
            {
                maskRect.gameObject.SetActive(false);
            }
        }

        guiFlags &= ~FLAG_MASK_RECT;
        CheckPopupBody();
    }

    /// <summary>
    /// Returns the cached panel when one exists. Otherwise it builds a new inactive panel without
    /// caching it, so the caller must store the component.
    /// </summary>
    public GameObject GetItemOrPartnerListUIObject(bool isItem)
    {
        if (isItem)
        {
            if (null != itemOrPartnerListUI)
            {
                return itemOrPartnerListUI.gameObject;
            }
        }
        else
        {
            if (null != itemOrPartnerListUI2)
            {
                return itemOrPartnerListUI2.gameObject;
            }
        }

        // isItem picks both the cache slot and the prefab, so the first prefab always backs the
        // first slot and the second prefab the second slot.
        string PREFAB_NAME = (isItem) ? CONSTANTS.PREFAB_ITEM_OR_PARTNER_INFO_UI : CONSTANTS.PREFAB_ITEM_OR_PARTNER_INFO_UI2;
        GameObject itemOrPartnerListUIObj = Instantiate(ResourceManager.Instance.Load(PREFAB_NAME, typeof(GameObject), true)) as GameObject;
        itemOrPartnerListUIObj.transform.parent = transform;
        itemOrPartnerListUIObj.transform.localScale = UnityEngine.Vector3.one;
        itemOrPartnerListUIObj.transform.localPosition = new Vector3(0, 0, -30.0f);
        itemOrPartnerListUIObj.SetActive(false);

        return itemOrPartnerListUIObj;
    }

    // <summary>
    // 아이템 또는 파트너 정보 리스트 UI를 표시(1개표시/여러 개표시 에서 가장 기본적인 타입)
    // </summary>
    // <param name="dataArray">표시할 ID 목록</param>
    // <param name="isDetailPopup">true(첫 번째 ID의 상세 팝업 표시), false(리스트 표시)</param>
    // <param name="isItem">true(아이템), false(파트너)</param>
    // <param name="isItem01">true(첫 번째 UI 사용), false(두 번째 UI 사용)</param>
    public void ShowItemOrPartnerListUI(int[] dataArray, bool isDetailPopup, bool isItem, 
        string messageTag = "", bool isItem01 = true, bool isUpgrade = false)
    {
        // Returns on an empty array. A null array is not handled.
        if (dataArray.Length <= 0)
        {
            return;
        }

        // isItem01 picks which of the two panels is used, independent of isItem, which picks item
        // or partner content.
        ItemOrPartnerInfoUI itemOrPartnerListUIControl = (isItem01) ? itemOrPartnerListUI : itemOrPartnerListUI2;
        if (null == itemOrPartnerListUIControl)
        {
            itemOrPartnerListUIControl = GetItemOrPartnerListUIObject(isItem01).GetComponent<ItemOrPartnerInfoUI>();
            if (isItem01)
            {
                itemOrPartnerListUI = itemOrPartnerListUIControl;
            }
            else
            {
                itemOrPartnerListUI2 = itemOrPartnerListUIControl;
            }
        }

        if (itemOrPartnerListUIControl.gameObject.activeInHierarchy == false)
        {
            // The panel is activated before its Show* call.
            itemOrPartnerListUIControl.gameObject.SetActive(true);
        }

        if (isDetailPopup)
        {
            if (isItem)
            {
                // The detail view shows only the first id in the array.
                itemOrPartnerListUIControl.ShowItemDetailPopup(dataArray[0], true, isUpgrade);
            }
            else
            {
                itemOrPartnerListUIControl.ShowPartnerInfoPopup(dataArray[0], false);
            }
        }
        else
        {
            itemOrPartnerListUIControl.InitItemList(dataArray, isItem, messageTag);
        }

        ActivateCommonGUI();
        guiFlags |= FLAG_ITEM_OR_PARTNER_LIST;
    }

    // <summary>
    // 아이템 또는 파트너 정보 리스트 UI를 표시(여러 개 표시)
    // </summary>
    // <param name="comonItems">상점 패키지 List 변수</param>
    // <param name="isItem01">true(첫 번째 UI 사용), false(두 번째 UI 사용)</param>
    public void ShowItemOrPartnerListUI(List<GameDB.ShopPackage> comonItems, string messageTag = "", bool isItem01 = false)
    {
        // Returns on null or empty.
        if (null == comonItems || comonItems.Count <= 0)
        {
            return;
        }

        ItemOrPartnerInfoUI itemOrPartnerListUIControl = (isItem01) ? itemOrPartnerListUI : itemOrPartnerListUI2;
        if (null == itemOrPartnerListUIControl)
        {
            itemOrPartnerListUIControl = GetItemOrPartnerListUIObject(isItem01).GetComponent<ItemOrPartnerInfoUI>();
            if (isItem01)
            {
                itemOrPartnerListUI = itemOrPartnerListUIControl;
            }
            else
            {
                itemOrPartnerListUI2 = itemOrPartnerListUIControl;
            }
        }

        if (itemOrPartnerListUIControl.gameObject.activeInHierarchy == false)
        {
            itemOrPartnerListUIControl.gameObject.SetActive(true);
        }

        itemOrPartnerListUIControl.InitPackageList(comonItems, messageTag);

        ActivateCommonGUI();
        guiFlags |= FLAG_ITEM_OR_PARTNER_LIST;
    }

    public void CloseItemOrPartnerList()
    {
        // Both panels share FLAG_ITEM_OR_PARTNER_LIST, so closing deactivates both before clearing
        // the flag.
        if (null != itemOrPartnerListUI)
        {
            if (itemOrPartnerListUI.gameObject.activeInHierarchy)
            {
                itemOrPartnerListUI.gameObject.SetActive(false);
            }
        }

        if (null != itemOrPartnerListUI2)
        {
            if (itemOrPartnerListUI2.gameObject.activeInHierarchy)
            {
                itemOrPartnerListUI2.gameObject.SetActive(false);
            }
        }

        guiFlags &= ~FLAG_ITEM_OR_PARTNER_LIST;
        CheckPopupBody();
    }

    /// <summary>
    /// 로비의 패치노트를 숨김
    /// </summary>
    public void HideLobbyPatchNote()
    {
        LobbyUIControl lobbyUIControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();

        if (null != lobbyUIControl)
        {
            lobbyUIControl.HidePatchNote();
        }
    }

    /// <summary>
    /// 로딩팁 폰트를 초기화함
    /// </summary>
    public void InitLoadingTipTextFont()
    {
        if (GameDB.lang == Definitions.LanguageCode.ENGLISH)
        {
            // The English tip window uses a wider, taller sprite (730x120) than the other
            // languages (600x85).
            UISprite windowMid = transform.FindChild("LoadingTip/WindowMid").GetComponent<UISprite>();
            windowMid.spriteName = "loading_mid_2";
            windowMid.width = 730;
            windowMid.height = 120;
        }
        else
        {
            UISprite windowMid = transform.FindChild("LoadingTip/WindowMid").GetComponent<UISprite>();
            windowMid.spriteName = "loading_mid";
            windowMid.width = 600;
            windowMid.height = 85;
        }
    }

    /// <summary>
    /// 친구 정보 UI를 표시
    /// </summary>
    /// <param name="friendId">친구 planet id</param>
    /// <param name="showAddFriendBtn">친구 추가 버튼을 표시할지 여부</param>
    public void ShowFriendInfoUI(long friendId, bool showAddFriendBtn=true)
    {
        this.showAddFriendBtn = showAddFriendBtn;

        // An id of 0 is ignored. Any other id sets the flag right away, so the layer stays up
        // while the request is in flight.
        if (0 != friendId)
        {
            ActivateCommonGUI();
            guiFlags |= FLAG_FRIEND_INFO_UI;
            Network.Instance.SendRequestPlayerInfo(friendId, new CallbackHandler(gameObject,
                "NetworkGetFriendInfoResult", true));
        }
    }

    /// <summary>
    /// Network.SendRequestPlayerInfo에서 사용
    /// </summary>
    /// <param name="data">SendRequestPlayerInfo에서 보낸 data</param>
    public void NetworkGetFriendInfoResult(object data)
    {
        // The callback data is cast directly to the result type.
        RequestPlayerInfoCommand.RequestPlayerInfoCommandResult result =
            (RequestPlayerInfoCommand.RequestPlayerInfoCommandResult)data;
        if(result.result == Network.RESULT_OK)
        {
            ShowFriendInfoUIBody(result.friendInfo, this.showAddFriendBtn);
        }
        else
        {
            // On failure the flag that was set before the request is cleared, so the layer can
            // switch off.
            guiFlags &= ~FLAG_FRIEND_INFO_UI;
            CheckPopupBody();
        }
    }

    /// <summary>
    /// 친구 정보 UI를 표시
    /// </summary>
    /// <param name="info">친구 planet info</param>
    /// <param name="showAddFriendBtn">친구 추가 버튼을 표시할지 여부</param>
    public void ShowFriendInfoUIBody(Player info, bool showAddFriendBtn=true)
    {
        if (null == friendInfoUI)
        {
            GameObject longRangeSendPacketPopupObj =
                Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_FRIEND_INFO_UI,
                typeof(GameObject), true)) as GameObject;
            longRangeSendPacketPopupObj.transform.parent = transform;
            longRangeSendPacketPopupObj.transform.localScale = UnityEngine.Vector3.one;
            longRangeSendPacketPopupObj.transform.localPosition = new Vector3(0f, 0f, -30f);
            longRangeSendPacketPopupObj.SetActive(false);
            friendInfoUI = longRangeSendPacketPopupObj.GetComponent<FriendInfoUIControl>();
            // The panel reports its close to ClosedFriendInfoUI on this object, which deactivates
            // it and clears the flag.
            friendInfoUI.SetClosedCallback(new CallbackHandler(gameObject, "ClosedFriendInfoUI", true));
        }

        if (false == friendInfoUI.gameObject.activeInHierarchy)
        {
            friendInfoUI.gameObject.SetActive(true);
        }

        friendInfoUI.SetPlayer(info, showAddFriendBtn);

        ActivateCommonGUI();
        guiFlags |= FLAG_FRIEND_INFO_UI;
    }

    /// <summary>
    /// 친구 정보 닫힘 콜백
    /// </summary>
    public void ClosedFriendInfoUI(object data)
    {
        if (null != friendInfoUI)
        {
            if (friendInfoUI.gameObject.activeInHierarchy)
            {
                friendInfoUI.gameObject.SetActive(false);
            }
        }

        guiFlags &= ~FLAG_FRIEND_INFO_UI;
        CheckPopupBody();
    }

    // <summary>
    // 파트너 정보보기 팝업 상자를 표시
    // </summary>
    // <param name="info">표시할 플레이어 정보</param>
    public void ShowPartnerInfoPopup(Player info, CallbackHandler closedCallback = null)
    {
        // Overwritten on every show. Only the latest caller's callback runs on close.
        closePartnerInfoCallback = closedCallback;

        if (null == partnerInfoUI)
        {
            GameObject partnerInfoPopupObj =
                Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_PARTNER_INFO_POPUP,
                typeof(GameObject), true)) as GameObject;
            partnerInfoPopupObj.transform.parent = transform;
            partnerInfoPopupObj.transform.localScale = UnityEngine.Vector3.one;
            partnerInfoPopupObj.transform.localPosition = new Vector3(0f, 0f, -30f);
            partnerInfoPopupObj.SetActive(false);
            partnerInfoUI = partnerInfoPopupObj.GetComponent<PartnerInfoUIControl>();
            partnerInfoUI.SetCloseCallback(new CallbackHandler(gameObject, "ClosedPartnerInfoUI", true));
        }

        if (false == partnerInfoUI.gameObject.activeInHierarchy)
        {
            partnerInfoUI.gameObject.SetActive(true);
        }

        partnerInfoUI.SetSelectedPartnerData(info);

        ActivateCommonGUI();
        guiFlags |= FLAG_PARTNER_INFO_UI;
    }

    // <summary>
    // 공용 파트너 정보보기 닫힘 콜백
    // </summary>
    public void ClosedPartnerInfoUI(object data)
    {
        if (null != partnerInfoUI)
        {
            if (partnerInfoUI.gameObject.activeInHierarchy)
            {
                partnerInfoUI.gameObject.SetActive(false);
            }
        }

        // The callback runs before the flag is cleared, so an overlay it opens keeps the layer
        // active.
        if (closePartnerInfoCallback != null)
            closePartnerInfoCallback.Callback(true);

        guiFlags &= ~FLAG_PARTNER_INFO_UI;
        CheckPopupBody();
    }

    // The main camera's fixed zoom, which the intro sets while it loads.
    private bool mainCameraFixed = false;
    private Define.CameraZoomType mainCameraZoomType = Define.CameraZoomType.INTRO;

    /// <summary>
    /// Fixes (or frees) the main camera at a zoom type while a loading screen covers the scene.
    /// </summary>
    public void CameraMainFixed(bool isFixed, Define.CameraZoomType zoomType)
    {
        mainCameraFixed = isFixed;
        mainCameraZoomType = zoomType;
    }

    /// <summary>
    /// The patch's loading indicator: the loading tip with the percent done as its progress text.
    /// </summary>
    public void SetLoadingIndicator(bool show, int percent)
    {
        if (show)
        {
            if (!IsShown(FLAG_LOADING_TIP))
                ShowLoadingTip(true);
            SetLoadingProgress(percent + "%");
        }
        else
            HideLoadingTip();
    }

    /// <summary>
    /// Called about once a second while the patch downloads: the loading tip stays up.
    /// </summary>
    public void UpdateLoadingPopup()
    {
        if (!IsShown(FLAG_LOADING_TIP))
            ShowLoadingTip(true);
    }

    /// <summary>A network wait of a screen, shown as the loading tip.</summary>
    public void ShowLoading(bool show, MainManager.ELoadingType type)
    {
        if (show)
            ShowLoadingTip(true);
        else
            HideLoadingTip();
    }

    /// <summary>A wait named by its task (the lobby's scene change), shown as the loading tip.</summary>
    public void ShowSystemMessageBox_Processing(bool show, string task)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("ShowSystemMessageBox_Processing " + show + " " + task);
        ShowLoading(show, MainManager.ELoadingType.NETWORK);
    }

    /// <summary>The lobby's lists are in: its wait ends.</summary>
    public void LobbyCallBackHandle(bool received)
    {
        if (received && IsShown(FLAG_LOADING_TIP))
            HideLoadingTip();
    }

    /// <summary>The partner recruit (the partner gacha) with the player's recruit data.</summary>
    public void CreatePartnerRecruitPopup(bool show, int originalID)
    {
        Player me = Network.Instance.GetMyInfo();
        ShowPartnerGachaUI(true, me == null ? null : me.partnerGachaData, originalID);
    }

    /// <summary>The shop opened on the given tab from a lobby menu.</summary>
    public void ShowMenu(bool keepMenu, int shopType)
    {
        ShowCommonShopUI(true, shopType);
    }

    /// <summary>The ticket shop; the receiver's method hears when it closes.</summary>
    public void ShowChargeTicketUI(bool show, string callbackMethod)
    {
        chargeTicketCallbackMethod = callbackMethod;
        ShowCommonShopUI(show);
    }

    private string chargeTicketCallbackMethod;

    /// <summary>The lobby's music on (play) or off.</summary>
    public void PlayBGM(bool play)
    {
        if (play)
            AbstractSingleton<Sound>.Instance.RefreshBGM();
        else
            AbstractSingleton<Sound>.Instance.StopBGM();
    }

    /// <summary>
    /// Closes the shared popup if it is shown, handing the result to its receiver as a touch would.
    /// </summary>
    public void ClosePopup(bool result)
    {
        if (null != commonPopupUIControl && commonPopupUIControl.IsShown())
            commonPopupUIControl.ClosePopup(result);
    }

    /// <summary>
    /// After a language change: the loading tip takes the new language's window.
    /// </summary>
    public void ReloadPopupTextFromOption()
    {
        InitLoadingTipTextFont();
    }

    /// <summary>
    /// After a language change: popups built with the old language's text are dropped, to be built again.
    /// </summary>
    public void ResetLanguageData()
    {
        DestroyHiddenPopups();
    }
}
