/*
 * Drives the settings popup. Awake builds the account-link, language, sound and option rows from
 * prefabs, stacks them inside the tab containers and links each row to a Touch handler by method
 * name. Show runs once the background has snapped into place: it refreshes the localized text and
 * account rows and opens the first tab. Most toggles write to Preference as soon as they are
 * tapped, but the language choice and the push-setting server notice wait in fields until TouchOK
 * commits them. Close and the two EndMovingBG methods form the open/hide cycle, guarded by
 * _isMovingBG, while the coupon panel and patch download run as side flows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most public methods are UI callbacks that receive the tapped GameObject, and several parse that
/// object's name as an integer, so those objects must have plain numeric names or int.Parse throws.
/// </summary>
public class SettingUIControl : AbstractGlobalInstance<SettingUIControl>
{
    /// <summary>
    /// Content height in pixels above which a tab may be dragged vertically; the Sound tab's
    /// stacked height of 552 exceeds it.
    /// </summary>
    private const int MOVING_BG_DISTANCE = 392;
    /// <summary>
    /// Tab buttons are found as children named by index followed by CONSTANTS.SUFFIX_CONTAINER or
    /// CONSTANTS.SUFFIX_LABEL.
    /// </summary>
    private const int TAB_COUNT = 4;

    /// <summary>
    /// Only Google and Facebook get toggle rows; the Apple link has just a labelled button under
    /// LinkAccount.
    /// </summary>
    private SettingUILineToggle _linkGoogleToggleLine;
    private SettingUILineToggle _linkFacebookToggleLine;

    /// <summary>
    /// These link handlers are recreated in RefreshContent each time it runs, not in Awake.
    /// </summary>
    private CallbackHandler _callbackLinkGoogleToggle;
    private CallbackHandler _callbackLinkFacebookToggle;
    private CallbackHandler _callbackLinkAppleToggle;

    private SettingUILineIcon _languageIcons;
    private CallbackHandler _callbackLanguageIcon;

    private SettingUILineToggle _bgmToggle;
    private SettingUILineToggle _effectSoundToggle;
    private SettingUILineIcon _cameraFOVIcons;
    private SettingUILineToggle _pushToggle;
    private SettingUILineToggle _vibToggle;

    private SettingUILineToggle _recordToggle;

    private SettingUILineToggle _joypadToggle;
    private SettingUILineToggle _qualityToggle;

    private CallbackHandler _callbackBGM;
    private CallbackHandler _callbackEffectSound;
    private CallbackHandler _callbackCameraFOV;
    private CallbackHandler _callbackPush;
    private CallbackHandler _callbackVib;

    private CallbackHandler _callbackRecord;

    private CallbackHandler _callbackJoypad;
    private CallbackHandler _callbackQuality;

    /// <summary>
    /// Content roots of the General and Sound tabs; every row Awake creates is parented under one
    /// of them.
    /// </summary>
    private GameObject _tab1TopContainer;
    private GameObject _tab2TopContainer;

    /// <summary>
    /// Background whose local y Close sets to choose between shown and hidden.
    /// </summary>
    private Transform _bgTransform;

    /// <summary>
    /// Cached login type. The Touch link handlers read it to decide whether to refuse, and
    /// UpdateLinkAccount overwrites it only after a link request succeeds or when no request is
    /// needed.
    /// </summary>
    private GamePlatform.AccountType _accountType;
    /// <summary>
    /// Language picked on the icons; it can differ from the stored preference until TouchOK writes
    /// it.
    /// </summary>
    private Language _language;
    private bool _bgmOn;
    private bool _effectSoundOn;
    private bool _pushOn;
    private int _cameraFOV;
    private bool _recordOn;
    private bool _vibOn;

    private Transform _contentBaseTransform;
    /// <summary>
    /// Push setting as it was when Show ran; TouchOK compares against it so the server hears of a
    /// change at most once per confirm.
    /// </summary>
    private bool _previousPushOn;

    /// <summary>
    /// True from Close until an EndMovingBG method runs; Close ignores calls while it is set.
    /// </summary>
    private bool _isMovingBG;

    /// <summary>
    /// Created lazily by TouchCoupon and reused afterwards.
    /// </summary>
    private CouponUIControl _couponControl;


    /// <summary>
    /// SetSelectedTab paints every tab label with _tabItemEnableColor and then the chosen one with
    /// _tabItemDisableColor.
    /// </summary>
    private readonly Color _tabItemEnableColor = new Color(69 / 255f, 60 / 255f, 116 / 255f);
    private readonly Color _tabItemDisableColor = new Color(56 / 255f, 104 / 255f, 143 / 255f);

    private List<GameObject> _tabContainers = new List<GameObject>();
    private List<UILabel> _tabLabels = new List<UILabel>();

    /// <summary>
    /// Parallel lists indexed by tab number: the content root each tab shows, and whether that
    /// content is tall enough to drag vertically. Index 0 is the General container and index 1 is
    /// the Sound container.
    /// </summary>
    private List<GameObject> _useMovingFunctionObjects = new List<GameObject>();
    private List<bool> _moveVertically = new List<bool>();

    private Vector3 _contentBasePosition = Vector3.zero;

    /// <summary>
    /// Starts at -1, a value no parsed tab index takes.
    /// </summary>
    private int _selectedTabIndex = -1;

    /// <summary>
    /// Builds every row once for the object's life. Each row is parented, scaled to one and placed
    /// at a fixed local offset with z -12.
    /// </summary>
    void Awake()
    {
        _bgTransform = transform.FindChild("BG");

        Transform tabButtons = transform.FindChild("TabButtons/ButtonContainer");
        for (int i = 0; i < TAB_COUNT; i++)
        {
            // Each named child must exist, or FindChild returns null and the member access throws.
            _tabContainers.Add(tabButtons.FindChild(i.ToString() + CONSTANTS.SUFFIX_CONTAINER).gameObject);
            _tabLabels.Add(tabButtons.FindChild(i.ToString() + CONSTANTS.SUFFIX_LABEL).GetComponent<UILabel>());
        }
        _contentBaseTransform = transform.FindChild("Contents");
        // Saved so SetSelectedTab can put the scroll content back at its start whenever a tab
        // changes.
        _contentBasePosition = _contentBaseTransform.localPosition;

        // The toggle prefab is loaded once and instantiated for each toggle row on both tabs.
        UnityEngine.GameObject lineToggleRes = AbstractSingleton<ResourceManager>.Instance.Load(
                    CONSTANTS.PREFAB_OPTION_UI_LINE_TOGGLE, typeof(GameObject)) as GameObject;

        _tab1TopContainer = transform.FindChild("General/General_Top").gameObject;
        GameObject temp;
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab1TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        // General tab rows sit at fixed heights: Google at 192, Facebook at 84 and the language
        // icons at -24.
        temp.transform.localPosition = new Vector3(24f, 192, -12f);
        _linkGoogleToggleLine = temp.GetComponent<SettingUILineToggle>();
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab1TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, 84, -12f);
        _linkFacebookToggleLine = temp.GetComponent<SettingUILineToggle>();
        GameObject lineIconRes = AbstractSingleton<ResourceManager>.Instance.Load(
                    CONSTANTS.PREFAB_OPTION_UI_LINE_ICON, typeof(GameObject)) as GameObject;
        temp = Instantiate(lineIconRes) as GameObject;
        temp.transform.parent = _tab1TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, -24f, -12f);
        _languageIcons = temp.GetComponent<SettingUILineIcon>();
        // Keys are Language enum values cast to int, so TouchLanguageIcon can cast a parsed sender
        // name back to Language.
        Dictionary<int, string> iconInfos = new Dictionary<int, string>{
			{(int)Language.KO, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_kr"},
			{(int)Language.EN, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_en"},
			{(int)Language.JA, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_jp"},
			{(int)Language.IT, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_it"},
			{(int)Language.FR, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_fr"},
			{(int)Language.DE, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_ge"},
			{(int)Language.ES, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_es"},
			{(int)Language.PT, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_br"},
			{(int)Language.SC, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_cn"},
			{(int)Language.THAI, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_th"},
			{(int)Language.VIETNAM, CONSTANTS.URL_ICON_LANGUAGE_SELECT + "1_vn"},
		};
        _callbackLanguageIcon = new CallbackHandler(gameObject, "TouchLanguageIcon");
        _language = GetLocalizeLanguage();
        // createUI returns the icon row's height, which pushes the LinkAccount block down: a
        // height of 200 places it at 120 - 200 = -80.
        int height = _languageIcons.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_LANGUAGE), iconInfos, (int)_language, _callbackLanguageIcon);
        _tab1TopContainer.transform.FindChild("LinkAccount").localPosition = new Vector3(0.0f, 120 - height, 0.0f);

        _tab2TopContainer = transform.FindChild("Sound").gameObject;
        // Running offset for the Sound tab. Each row lands 72 below the one before, except the
        // camera icons, which follow the effect toggle by 48. This gives y 0, -72, -120, -192,
        // -264, -336, -408 and -480.
        int tab2TopContainerTempPosition = 0;
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab2TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, tab2TopContainerTempPosition, -12f);
        _bgmToggle = temp.GetComponent<SettingUILineToggle>();
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab2TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, -(tab2TopContainerTempPosition += 72), -12f);
        _effectSoundToggle = temp.GetComponent<SettingUILineToggle>();
        temp = Instantiate(lineIconRes) as GameObject;
        temp.transform.parent = _tab2TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, -(tab2TopContainerTempPosition += 48), -12f);
        _cameraFOVIcons = temp.GetComponent<SettingUILineIcon>();
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab2TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, -(tab2TopContainerTempPosition += 72), -12f);
        _pushToggle = temp.GetComponent<SettingUILineToggle>();
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab2TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, -(tab2TopContainerTempPosition += 72), -12f);
        _recordToggle = temp.GetComponent<SettingUILineToggle>();
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab2TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, -(tab2TopContainerTempPosition += 72), -12f);
        _joypadToggle = temp.GetComponent<SettingUILineToggle>();
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab2TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, -(tab2TopContainerTempPosition += 72), -12f);
        _qualityToggle = temp.GetComponent<SettingUILineToggle>();
        temp = Instantiate(lineToggleRes) as GameObject;
        temp.transform.parent = _tab2TopContainer.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(24f, -(tab2TopContainerTempPosition += 72), -12f);
        _vibToggle = temp.GetComponent<SettingUILineToggle>();
        // One more row's worth is added after the last row, making the total 552; that total sizes
        // TopBG and decides vertical dragging.
        tab2TopContainerTempPosition += 72;

        _tab2TopContainer.transform.FindChild("TopBG").GetComponent<UISprite>().height
            = tab2TopContainerTempPosition;

        Transform couponToggle = _tab1TopContainer.transform.FindChild("Coupon");
        // A missing Coupon child is tolerated. When present, it shows only if MainManager enables
        // coupons, and the tutorial check runs second so it always hides the entry during the
        // tutorial.
        if (null != couponToggle)
        {
            couponToggle.gameObject.SetActive(AbstractSingleton<MainManager>.Instance.couponActive);
            if (StageObject.isInTutorial())
            {
                couponToggle.gameObject.SetActive(false);
            }
        }

        _useMovingFunctionObjects.Add(_tab1TopContainer);
        _moveVertically.Add(false);

        _useMovingFunctionObjects.Add(_tab2TopContainer);
        // With the 552 total this is true, so the Sound tab can be dragged.
        _moveVertically.Add(tab2TopContainerTempPosition > MOVING_BG_DISTANCE);

        // Each string names one of the public Touch methods below, so renaming a handler means
        // changing its string here too.
        _callbackBGM = new CallbackHandler(gameObject, "TouchBGMToggle");
        _callbackEffectSound = new CallbackHandler(gameObject, "TouchEffectSoundToggle");
        _callbackCameraFOV = new CallbackHandler(gameObject, "TouchCameraFOVIcon");
        _callbackPush = new CallbackHandler(gameObject, "TouchPushToggle");
        _callbackVib = new CallbackHandler(gameObject, "TouchVibrationToggle");
        _callbackRecord = new CallbackHandler(gameObject, "TouchRecordToggle");
        _callbackJoypad = new CallbackHandler(gameObject, "TouchJoypadToggle");
        _callbackQuality = new CallbackHandler(gameObject, "TouchQualityToggle");

        // Stored preferences seed the fields that the toggle handlers flip.
        _bgmOn = AbstractSingleton<Preference>.Instance.IsBGMOn;
        _effectSoundOn = AbstractSingleton<Preference>.Instance.IsEffectSoundOn;
        _pushOn = AbstractSingleton<Preference>.Instance.IsPushOn;
        _cameraFOV = AbstractSingleton<Preference>.Instance.camFov;
        _recordOn = AbstractSingleton<Preference>.Instance.IsRecordOn;
        _vibOn = AbstractSingleton<Preference>.Instance.IsVibrationOn;
        _bgmToggle.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_BGM), _bgmOn, _callbackBGM);
        _effectSoundToggle.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_EFFECTSOUND), _effectSoundOn, _callbackEffectSound);
        _pushToggle.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_PUSH), _pushOn, _callbackPush);
        _recordToggle.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_RECORD), _recordOn, _callbackRecord);
        // The joypad row shows on for FLOAT mode. It has no cached field, because its handler
        // re-reads Preference on every tap.
        _joypadToggle.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_JOYPAD),
            AbstractSingleton<Preference>.Instance.GetJoypadMode() == Joypad.Mode.FLOAT, _callbackJoypad);
        _qualityToggle.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_QUALITY),
            AbstractSingleton<Preference>.Instance.IsHighQuality(), _callbackQuality);
        _vibToggle.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_VIB), _vibOn, _callbackVib);

        Dictionary<int, string> cameraFovInfos = new Dictionary<int, string>();
        // Keys are the FOV values themselves, so TouchCameraFOVIcon can parse sender.name straight
        // into the FOV to store; a FOV the table lists twice gets one icon.
        foreach (int fov in CONSTANTS.CAMERA_FOV)
        {
            cameraFovInfos[fov] = CONSTANTS.URL_ICON_CAMERA_FOV;
        }

        // The highlighted icon is the stored FOV, which matches one of the FOV keys when the
        // stored value is in the table.
        int cameraFOVHeight = _cameraFOVIcons.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CAMERA), cameraFovInfos, _cameraFOV, _callbackCameraFOV);

        UILabel versionLabel = _tab1TopContainer.transform.FindChild("Version").GetComponent<UILabel>();
        // The version label joins the game version, the patch version and CONSTANTS.EXT.
        versionLabel.text = "" + CONSTANTS.GAME_VERSION
            + "" + AbstractSingleton<ResourceManager>.Instance.patchVersion + CONSTANTS.EXT;

        UILabel myKeyLabel = _tab1TopContainer.transform.FindChild("MyKey").GetComponent<UILabel>();
        // MyKey shows the platform member number.
        myKeyLabel.text = "" + AbstractSingleton<MainManager>.Instance.platform.MemberNo;

        GameDB.OtherData otherData = AbstractSingleton<GameDB>.Instance.GetOtherData();
    }

    /// <summary>
    /// Returns the stored language, or GameDB.lang when the preference is AUTO; TouchOK compares
    /// the picked _language with this result to detect a change.
    /// </summary>
    private Language GetLocalizeLanguage()
    {
        Language language = Preference.GetLanguageType();

        if (language == Language.AUTO)
        {
            language = GameDB.lang;
        }

        return language;
    }

    /// <summary>
    /// Every activation runs Close(false), which snaps the background to the shown position and
    /// sends the show end message.
    /// </summary>
    void OnEnable()
    {
        Close(false);
    }

    /// <summary>
    /// Re-reads text and account state on every opening, resets to the first tab and snapshots
    /// push. During a quality cooldown the toggle is disabled here, and TouchQualityToggle refuses
    /// on its own as well.
    /// </summary>
    public void Show()
    {
        RefreshLocalizeContent();
        RefreshContent();
        SetSelectedTab("0");
        _previousPushOn = _pushOn;
        if (Preference.GetCoolTime())
        {
            _qualityToggle.isDisable = true;
        }
    }

    /// <summary>
    /// Text comes from GameDB, so calling this again after a language reset relabels the popup;
    /// only tab labels 0 and 1 are set.
    /// </summary>
    public void RefreshLocalizeContent()
    {
        transform.FindChild("Background/Title").GetComponent<UILabel>().text
            = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_TITLE);

        _tabLabels[0].text = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_TAB_GENERAL);
        _tabLabels[1].text = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_TAB_SOUND);

        transform.FindChild("Contents/General/General_Bottom/BtnCancel/BtnCancelLabel").GetComponent<UILabel>().text
            = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_BTN_CANCEL);
        transform.FindChild("Contents/General/General_Bottom/BtnOK/BtnOKLabel").GetComponent<UILabel>().text
            = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_BTN_OK);

		_tab1TopContainer.transform.FindChild("PolicyBox/PrivacyPolicy/Box/Label").GetComponent<UILabel>().text
            = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_PRIVACY_POLICY);
		_tab1TopContainer.transform.FindChild("PolicyBox/AccessTurms/Box/Label").GetComponent<UILabel>().text
            = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_ACCESS_TURMS);
        _tab1TopContainer.transform.FindChild("LinkAccount/LinkBtn/AppleID/Label").GetComponent<UILabel>().text
            = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_A);
    }

    /// <summary>
    /// Rebuilds the link rows from the platform's current login type. The UpdateLinkAccount call
    /// passes that same type, so it sets the toggles without starting a link request.
    /// </summary>
    public void RefreshContent()
    {
        _accountType = AbstractSingleton<MainManager>.Instance.platform.GetCurrentLoginType();
        _callbackLinkGoogleToggle = new CallbackHandler(gameObject, "TouchLinkGoogleAccount");
        _callbackLinkAppleToggle = new CallbackHandler(gameObject, "TouchLinkAppleAccount");
        _callbackLinkFacebookToggle = new CallbackHandler(gameObject, "TouchLinkFacebookAccount");

        _linkGoogleToggleLine.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_G),
            _accountType == GamePlatform.AccountType.GOOGLE, _callbackLinkGoogleToggle);
        _linkFacebookToggleLine.createUI("", AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_F),
            _accountType == GamePlatform.AccountType.FACEBOOK, _callbackLinkFacebookToggle);

        UpdateLinkAccount(_accountType, true);
    }

    /// <summary>
    /// Adds a new ToggleTweenAlpha on every call, so two calls on one object give it two tweens;
    /// duration defaults to 0.2 seconds.
    /// </summary>
    private ToggleTweenAlpha AddToggleAlphaTween(GameObject gameObject, float startAlpha, float showAlpha, float hideAlpha, float duration = 0.2f)
    {
        ToggleTweenAlpha toggleTween = gameObject.AddComponent<ToggleTweenAlpha>();
        toggleTween.startAlpha = startAlpha;
        toggleTween.showAlpha = showAlpha;
        toggleTween.hideAlpha = hideAlpha;
        toggleTween.duration = duration;
        return toggleTween;
    }

    public void TouchTab(GameObject sender)
    {
        SetSelectedTab(sender.name);
    }

    /// <summary>
    /// Parses the tab name, so a non-numeric name throws. It hides every container, recolors the
    /// labels, shows only the chosen tab, resets the scroll position and sets the drag scale.
    /// UIDraggableCamera multiplies drag by this vector, so a y of 0 blocks vertical dragging on a
    /// short tab and 490 allows it on a tall one.
    /// </summary>
    public void SetSelectedTab(string tabName)
    {
        int tabIndex = int.Parse(tabName);
        if (_selectedTabIndex == tabIndex)
        {
            return;
        }
        foreach (GameObject go in _tabContainers)
        {
            go.SetActive(false);
        }
        foreach (UILabel label in _tabLabels)
        {
            label.color = _tabItemEnableColor;
        }
        foreach (GameObject go in _useMovingFunctionObjects)
        {
            go.SetActive(false);
        }
        _tabContainers[tabIndex].SetActive(true);
        _tabLabels[tabIndex].color = _tabItemDisableColor;
        _useMovingFunctionObjects[tabIndex].SetActive(true);
        _contentBaseTransform.localPosition = _contentBasePosition;
        UIDraggableCamera dragCamera = _contentBaseTransform.GetComponent<UIDraggableCamera>();
        dragCamera.scale = new Vector2(436f, _moveVertically[tabIndex] ? 490 : 0);
    }

    /// <summary>
    /// Refuses when another provider is already linked. With _accountType FACEBOOK, a Google tap
    /// shows the already-linked popup, whose confirm calls CancelAccountLink. With NONE or GOOGLE
    /// it goes on to UpdateLinkAccount.
    /// </summary>
    public void TouchLinkGoogleAccount(GameObject sender)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.PREFIX_LOG + "Option - TouchLinkGoogleAccount");
        if (_accountType != GamePlatform.AccountType.GOOGLE)
        {
            if (_accountType != GamePlatform.AccountType.NONE)
            {
                //	연동보유자가 연동할 수 없도록 처리
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_ALREADY_TITLE),
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_ALREADY_MESSAGE),
                    true, gameObject, "CancelAccountLink", UIWidget.Pivot.Center,
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.MSG_CONFIRM)
                    );
                return;
            }
        }

        AskForReMappingGoogle(true);
    }

    /// <summary>
    /// Same gate as the Google handler, applied to Apple.
    /// </summary>
    public void TouchLinkAppleAccount(GameObject sender)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.PREFIX_LOG + "Option - TouchLinkAppleAccount");
        if (_accountType != GamePlatform.AccountType.APPLE)
        {
            if (_accountType != GamePlatform.AccountType.NONE)
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_ALREADY_TITLE),
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_ALREADY_MESSAGE),
                    true, gameObject, "CancelAccountLink", UIWidget.Pivot.Center,
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.MSG_CONFIRM)
                    );
                return;
            }
        }

        AskForReMappingApple(true);
    }

    /// <summary>
    /// Same gate as the Google handler, applied to Facebook.
    /// </summary>
    public void TouchLinkFacebookAccount(GameObject sender)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.PREFIX_LOG + "Option - TouchLinkFacebookAccount");
        if (_accountType != GamePlatform.AccountType.FACEBOOK)
        {
            if (_accountType != GamePlatform.AccountType.NONE)
            {
                //	연동보유자가 연동할 수 없도록 처리
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_ALREADY_TITLE),
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.OPTION_CONNECT_ALREADY_MESSAGE),
                    true, gameObject, "CancelAccountLink", UIWidget.Pivot.Center,
                    AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.MSG_CONFIRM)
                    );
                return;
            }
        }

        AskForReMappingFacebook(true);
    }

    /// <summary>
    /// Every call shown passes true; a false result would leave the link state untouched.
    /// </summary>
    private void AskForReMappingGoogle(bool result)
    {
        if (result)
        {
            UpdateLinkAccount(GamePlatform.AccountType.GOOGLE, true);
        }
    }

    private void AskForReMappingApple(bool result)
    {
        if (result)
        {
            UpdateLinkAccount(GamePlatform.AccountType.APPLE, true);
        }
    }

    private void AskForReMappingFacebook(bool result)
    {
        if (result)
        {
            UpdateLinkAccount(GamePlatform.AccountType.FACEBOOK, true);
        }
    }

    /// <summary>
    /// With launchImmediate set, it runs even when the type is unchanged. A link request happens
    /// only when the target differs from the platform's current login. Tapping Google while logged
    /// in with Google skips the request and just reasserts the toggles. Tapping it from NONE closes
    /// popups and calls RequestAccountLink, and a false return leaves _accountType and the rows as
    /// they were.
    /// </summary>
    private void UpdateLinkAccount(GamePlatform.AccountType accountType, bool launchImmediate = false)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.PREFIX_LOG + "Option - UpdateLinkAccount previous account[" + _accountType
            + "] selected account[" + accountType);

        if (launchImmediate || (_accountType != accountType))
        {
            bool result = true;
            if (accountType != AbstractSingleton<MainManager>.Instance.platform.GetCurrentLoginType())
            {
                Debug.Log("different");
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ClosePopup(false);
                result = AbstractSingleton<MainManager>.Instance.platform.RequestAccountLink(
                    accountType, true, new CallbackHandler(gameObject, "AskForReMappingResult"));
            }

            if (!result)
            {
                return;
            }

            _accountType = accountType;
            // Only Google and Facebook have rows, so APPLE and NONE both turn both rows off.
            switch (accountType)
            {
                case GamePlatform.AccountType.GOOGLE:
                    _linkGoogleToggleLine.setState(true, true);
                    _linkFacebookToggleLine.setState(false, true);
                    break;
                case GamePlatform.AccountType.FACEBOOK:
                    _linkGoogleToggleLine.setState(false, true);
                    _linkFacebookToggleLine.setState(true, true);
                    break;
                case GamePlatform.AccountType.APPLE:
                    _linkGoogleToggleLine.setState(false, true);
                    _linkFacebookToggleLine.setState(false, true);
                    break;
                case GamePlatform.AccountType.NONE:
                    _linkGoogleToggleLine.setState(false, true);
                    _linkFacebookToggleLine.setState(false, true);
                    break;
            }
        }
        return;
    }

    /// <summary>
    /// Ends the pending link with false, closes the popup and rebuilds the rows from the platform's
    /// login type, dropping the requested choice.
    /// </summary>
    public void CancelAccountLink()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.PREFIX_LOG + "Option - CancelAccountLink");

        AbstractSingleton<MainManager>.Instance.platform.EndAccountLink(false);
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ClosePopup(false);
        RefreshContent();
    }

    /// <summary>
    /// Cancel only hides. Toggle changes were already written to Preference when tapped, while an
    /// unconfirmed language pick or push change is not sent.
    /// </summary>
    public void TouchCancel(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ClosePopup(false);
        Close(true);
    }

    /// <summary>
    /// Applies the held language and push choices, then hides the popup and flushes PlayerPrefs.
    /// </summary>
    public void TouchOK(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ClosePopup(false);
        bool resetContent = false;

        //	언어가 바뀌었으므로 컨텐츠의 텍스트를 돌려줌
        if (_language != GetLocalizeLanguage())
        {
            AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.PREFIX_LOG + "Option - TouchOK for language");
            resetContent = true;

            //	언어 선택 처리
            Preference.SetLanguageType(_language);
            // After the language is stored, GameDB's language data is reset and unused assets are
            // cleared. Popups then reload their text and the server receives the language as a
            // byte.
            GameDB.ResetLanguageData();
            ResourceManager.ClearUnusedAssets();
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ReloadPopupTextFromOption();
            Network.Instance.SendLanguageChange((byte)_language);
        }

        // Compares with the snapshot taken in Show, so turning push off and back on before OK
        // sends nothing. Updating the snapshot keeps a second OK from sending the same change
        // again.
        if (_previousPushOn != _pushOn)
        {
            _previousPushOn = _pushOn;
            Network.Instance.SendPushChange((byte)(_pushOn ? 1 : 0));
            AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.PREFIX_LOG + "Option - TouchOK for push[" + _pushOn);
        }

        // A language change resets the common GUI's language data and sends the game back to the
        // title state.
        if (resetContent)
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ResetLanguageData();
            AbstractSingleton<MainManager>.Instance.SetIngameState(IngameState.State.TITLE);
        }
        Close(true);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// hide true puts the background at y 120 and false at y 0, keeping x and using the popup z.
    /// The BG TweenPosition is disabled first so it cannot pull the background away from the set
    /// spot. Moving-function tabs are hidden, and SetSelectedTab shows one again.
    /// </summary>
    public void Close(bool hide)
    {
        if (_isMovingBG)
        {
            return;
        }
        _isMovingBG = true;
        foreach (GameObject tabObj in _useMovingFunctionObjects)
        {
            tabObj.SetActive(false);
        }
        float showBgY = 0f;
        float hideBgY = 120f;
        Vector3 pos = new Vector3(_bgTransform.localPosition.x, hide ? hideBgY : showBgY, CONSTANTS.POPUP_Z_POSITION);
        _bgTransform.GetComponent<TweenPosition>().enabled = false;
        _bgTransform.localPosition = pos;
        // The message name is chosen by the hide flag. Both EndMovingBG methods clear _isMovingBG,
        // and until one runs, Close keeps returning early.
        gameObject.SendMessage(hide ? CONSTANTS.METHOD_NAME_END_METHOD_FOR_HIDE : CONSTANTS.METHOD_NAME_END_METHOD_FOR_SHOW);
    }

    /// <summary>
    /// Clears the guard, then fills the popup through Show.
    /// </summary>
    public void EndMovingBGForShow()
    {
        _isMovingBG = false;

        Show();
    }

    /// <summary>
    /// Clears the guard and restores the lobby banner and radar only when the lobby object is
    /// active in the hierarchy. It then deactivates the popup, so the next activation runs OnEnable
    /// again.
    /// </summary>
    public void EndMovingBGForHide()
    {
        _isMovingBG = false;
        LobbyUIControl control = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (control && control.gameObject.activeInHierarchy)
        {
            control.ShowBannerAndRadar(true);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Parses the icon's name as a Language value, then only records and highlights it; TouchOK
    /// applies it.
    /// </summary>
    public void TouchLanguageIcon(GameObject sender)
    {
        int language = int.Parse(sender.name);
        _language = (Language)language;
        _languageIcons.changeColor(language, true);
    }

    /// <summary>
    /// Flips the field, updates the row and writes Preference at once. Effect sound, push,
    /// vibration and record follow the same pattern.
    /// </summary>
    public void TouchBGMToggle(GameObject sender)
    {
        _bgmOn = !_bgmOn ? true : false;
        _bgmToggle.setState(_bgmOn, true);
        AbstractSingleton<Preference>.Instance.BGMSoundOn(_bgmOn);
    }

    public void TouchEffectSoundToggle(GameObject sender)
    {
        _effectSoundOn = !_effectSoundOn ? true : false;
        _effectSoundToggle.setState(_effectSoundOn, true);
        AbstractSingleton<Preference>.Instance.EffectSoundOn(_effectSoundOn);
    }

    /// <summary>
    /// Parses the icon name as the FOV value itself and saves it immediately.
    /// </summary>
    public void TouchCameraFOVIcon(GameObject sender)
    {
        _cameraFOV = int.Parse(sender.name);

        _cameraFOVIcons.changeColor(_cameraFOV, true);
        AbstractSingleton<Preference>.Instance.AreaCamFov(_cameraFOV);
    }

    /// <summary>
    /// Push is saved locally at once, but the server is told only in TouchOK, through the
    /// _previousPushOn comparison.
    /// </summary>
    public void TouchPushToggle(GameObject sender)
    {
        _pushOn = !_pushOn ? true : false;
        _pushToggle.setState(_pushOn, true);
        AbstractSingleton<Preference>.Instance.PushOn(_pushOn);
    }

    public void TouchVibrationToggle(GameObject sender)
    {
        _vibOn = !_vibOn ? true : false;
        _vibToggle.setState(_vibOn, true);
        AbstractSingleton<Preference>.Instance.VibrationOn(_vibOn);
    }

    public void TouchRecordToggle(GameObject sender)
    {
        _recordOn = !_recordOn ? true : false;
        _recordToggle.setState(_recordOn, true);
        AbstractSingleton<Preference>.Instance.RecordOn(_recordOn);
    }

    /// <summary>
    /// Treats Preference as the source of truth: FLOAT becomes FIXED with the row off, and any
    /// other mode becomes FLOAT with the row on.
    /// </summary>
    public void TouchJoypadToggle(GameObject sender)
    {
        if (AbstractSingleton<Preference>.Instance.GetJoypadMode() == Joypad.Mode.FLOAT)
        {
            _joypadToggle.setState(false, true);
            AbstractSingleton<Preference>.Instance.SetJoypadMode(Joypad.Mode.FIXED);
        }
        else
        {
            _joypadToggle.setState(true, true);
            AbstractSingleton<Preference>.Instance.SetJoypadMode(Joypad.Mode.FLOAT);
        }
    }

    /// <summary>
    /// Ignored while Preference reports a cooldown; otherwise it inverts the stored quality, shows
    /// it and saves it.
    /// </summary>
    public void TouchQualityToggle(GameObject sender)
    {
        if (Preference.GetCoolTime())
        {
            return;
        }

        bool ionQuality = !AbstractSingleton<Preference>.Instance.IsHighQuality() ? true : false;
        _qualityToggle.setState(ionQuality, true);
        AbstractSingleton<Preference>.Instance.SetQuality(ionQuality);
    }

    public void TouchPrivacyButton(GameObject sender)
    {
        AbstractSingleton<MainManager>.Instance.platform.ShowPrivacyDescription();
    }

    /// <summary>
    /// Opens the terms URL from GameDB's other data through Application.OpenURL.
    /// </summary>
    public void TouchAccessTurms(GameObject sender)
    {
        Application.OpenURL(AbstractSingleton<GameDB>.Instance.GetOtherData().accessTurmsURL);
    }

    /// <summary>
    /// Creates the coupon panel once, under this popup and inactive, then keeps the instance; later
    /// taps only reactivate it when it is hidden.
    /// </summary>
    public void TouchCoupon(GameObject sender)
    {
        if (null == _couponControl)
        {
            GameObject temp = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(
                    CONSTANTS.PREFAB_COUPON_UI, typeof(GameObject))) as GameObject;
            temp.transform.parent = transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(0f, 0f, -12f);
            temp.SetActive(false);
            _couponControl = temp.GetComponent<CouponUIControl>();
        }
        if (!_couponControl.gameObject.activeInHierarchy)
        {
            _couponControl.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Starts the patch info download with PatchProgress as its callback, and shows the loading tip
    /// only when the result is above LOADING_RESULT_FALSE.
    /// </summary>
    public void TouchPatchButton(GameObject sender)
    {
        CallbackHandler _patchHandler = new CallbackHandler(gameObject, "PatchProgress");
        long resultPatch = AbstractSingleton<ResourceManager>.Instance.StartPatchInfoDownload(_patchHandler);
        if (resultPatch > ResourceManager.LOADING_RESULT_FALSE)
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowLoadingTip(true, false, null, true);
        }
    }

    /// <summary>
    /// Receives an int status, and the cast throws if data is not a boxed int. PATCH_COMPLETED
    /// closes the tip. PATCH_COMPLETED_RESTART shows a message and closes the tip five seconds
    /// later. Values strictly between RESTART and DOWNLOAD_PATCH_FILE show as a progress number and
    /// ratio, DOWNLOAD_PATCH_FILE shows its own text, and any other value is ignored.
    /// </summary>
    private void PatchProgress(object data)
    {
        int progressResult = (int)data;
        if (progressResult == ResourceManager.PATCH_COMPLETED)
        {
            ClosePatchProgress();
        }
        else if (progressResult == ResourceManager.PATCH_COMPLETED_RESTART)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG(CONSTANTS.PREFIX_LOG + "PatchProgress: the end of the patch");
            AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgress(AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.PATCH_COMPLETED_RESTART));
            // Invoke calls ClosePatchProgress on this component by name after 5 seconds.
            Invoke("ClosePatchProgress", 5f);
        }
        else if (ResourceManager.PATCH_COMPLETED_RESTART < progressResult &&
            progressResult < ResourceManager.PATCH_COMPLETED_DOWNLOAD_PATCH_FILE)
        {
            GamePlatform platform = AbstractSingleton<MainManager>.Instance.platform;
            object[] data_ = new object[4];
            data_[0] = AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.PATCH_PROGRESS);
            data_[1] = "";
            data_[2] = progressResult;
            data_[3] = CONSTANTS.EXT;
            // Progress text joins the localized prefix, an empty string, the status number and
            // CONSTANTS.EXT.
            platform.SetLoadingProgress(string.Concat(data_));
            AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgressRatio(progressResult);
        }
        else if (progressResult == ResourceManager.PATCH_COMPLETED_DOWNLOAD_PATCH_FILE)
        {
            AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgress(AbstractSingleton<GameDB>.Instance.GetText(STRING_INDEX.PATCH_DOWNLOAD_PATCH_FILE));
            AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgressRatio(progressResult);
        }
    }

    private void ClosePatchProgress()
    {
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowLoadingTip(false, false, null, false);
    }

    /// <summary>
    /// Returns true after closing an open coupon panel, so a caller closes one layer at a time;
    /// false means nothing was closed here.
    /// </summary>
    public bool ClosePopup()
    {
        if (null != _couponControl)
        {
            if (_couponControl.gameObject.activeInHierarchy)
            {
                _couponControl.TouchClose(null);
                return true;
            }
        }
        return false;
    }
}
