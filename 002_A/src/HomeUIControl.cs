/*
 * Runs the lobby's home screen built on NGUI widgets. Awake looks up child widgets by hierarchy
 * path, clones the stat rows and event tags from templates, and hides the alerts, chat line and
 * store panel; the other methods rely on the references it caches. Callers push data in through
 * public setters such as player stats, unread counts, chat lines and event lists. Menu and battle
 * touches go back out through SendMessage to the receiver given to SetTouchEventReceiver. Shared
 * flags keep the tutorial guide mask in step with the battle-button toggle, and a flag blocks the
 * Google Play button until its panel tween reports completion.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class HomeUIControl : MonoBehaviour
{
    /// <summary>
    /// Each value is also cast to int and passed to GameDB.GetText to fetch the stat row's name
    /// label, so these numbers must stay valid text ids.
    /// </summary>
    private enum STAT
    {
        HP = 55,
        CRITICAL = 56,
        ANTI_CRITICAL = 57,
        HIT = 58,
        ATTACK = 60,
        DEFENCE = 61,
        RESIST_F = 493,
        RESIST_E = 494,
        RESIST_I = 495,
        RESIST_P = 496,
        RESIST_R = 497,
        RESIST_D = 498,
    }

    public enum MENU_BUTTON_TYPE
    {
        /// <summary>
        /// ToggleMenuButton treats ALL as every entry in menus, while ShowMenuButtonGuide finds no
        /// button for it and does nothing.
        /// </summary>
        ALL,
        INVEN,
        FRIEND,
        PARTNER,
        HOME,
        ACHIEVEMENT,

        // Other names the lobby uses for the buttons above, and the buttons only it names.
        Home = HOME,
        FRIENDS = FRIEND,
        MY_PET = PARTNER,
        Library,
        Gacha,
    }

    public enum UI_TYPE
    {
        MY_HOME = 1,
        FRIEND_HOME = 2,
    }

    /// <summary>
    /// Order here sets row order: the stat at index i fills the row named i, placed 74 units below
    /// the row before it.
    /// </summary>
    private STAT[] m_myStats = new STAT[]
    {
        STAT.HP,
        STAT.CRITICAL,
        STAT.ANTI_CRITICAL,
        STAT.HIT,
        STAT.ATTACK,
        STAT.DEFENCE,
        STAT.RESIST_F,
        STAT.RESIST_E,
        STAT.RESIST_I,
        STAT.RESIST_P,
        STAT.RESIST_R,
        STAT.RESIST_D,
    };

    /// <summary>
    /// Filled in Awake with one entry per element of m_myStats; SetPlayerInfoUI indexes it by key,
    /// so a stat missing from m_myStats makes that lookup throw KeyNotFoundException.
    /// </summary>
    private Dictionary<STAT, UILabel> m_StatGUI_Dic = new Dictionary<STAT, UILabel>();
    /// <summary>
    /// Background sprite of each stat row, widened in SetPlayerInfoUI to fit the row's value text.
    /// </summary>
    private Dictionary<STAT, UISprite> m_UIWidget_Dic= new Dictionary<STAT, UISprite>();


    private UIPanel myPanel;
    private UIPlayerInfo m_playerInfo;
    private Transform m_PlayerInfoRoot;
    private ToggleTweenPosition m_PlayerInfoPos;
    private Transform m_PlayerInfoBtn;
    private GameObject m_touchEventReceiver;
    private GameObject m_chatUnreadCountObj;
    private GameObject m_InventoryNew;
    private GameObject m_EquipmentNew;
    private GameObject m_GachaNew;      //가차 NEW
    private UILabel m_chatUnreadCount;
    private UISprite m_chatUnreadBoard;
    private ToggleTweenAlpha chatBG;
    private UISprite m_chatUnreadBar;
    private UILabel m_chat;
    private CommonUIClassIcon m_masterIcon;
    private UISprite m_masterGoogleSymbol;
    private ToggleTweenAlpha m_StoreUI;
    private ToggleTweenPosition[] eventTween;
    private ToggleTweenAlpha[] eventTweenAlpha;
    private List<HomeUIEventTag> eventTags;
    private Transform m_promotionButton;
    /// <summary>
    /// Must hold a color for every key in menus, because ToggleMenuButton reads menuNameColors[key]
    /// while walking menus.
    /// </summary>
    private Dictionary<MENU_BUTTON_TYPE, Color> menuNameColors = new Dictionary<MENU_BUTTON_TYPE, Color>();
    private Dictionary<MENU_BUTTON_TYPE, UI_TweenScaleButton> menus = new Dictionary<MENU_BUTTON_TYPE, UI_TweenScaleButton>();
    private Transform m_EventButtonRoot;
    private GameObject m_EventButton;
    /// <summary>
    /// True while the battle buttons under btn_character_info are open; only ToggleBattleButton
    /// flips it.
    /// </summary>
    private bool battleButtonToggle = false;
    /// <summary>
    /// Cleared again only by EndChangeGooglePlayUI, when the store panel tween finishes.
    /// </summary>
    public bool alreadyGooglePlayTouch = false;     //googlePlay버튼을 두번이상 터치하지 못하게 하기
    /// <summary>
    /// Set by ShowBattleButtonGuide and never cleared here; ToggleBattleButton reads both flags to
    /// move the guide pointer and mask along with the battle buttons.
    /// </summary>
    private bool isGuideActive = false;
    private bool showGuideMask = false;

    /// <summary>
    /// Static, so the last untruncated chat line is shared by every instance and outlives this
    /// component.
    /// </summary>
    public static string lastChat = string.Empty;
    void Awake()
    {
        // This panel's alpha is what ToggleContent and MainUIHidden switch between 1 and 0 to show
        // or hide the main content.
        myPanel = transform.FindChild("MainUI_parent").GetComponent<UIPanel>();

        m_PlayerInfoRoot = transform.FindChild ("TopMenu/InfoBoards/btn_character_info");
        m_playerInfo = m_PlayerInfoRoot.GetComponent<UIPlayerInfo>();
        m_PlayerInfoPos = m_playerInfo.GetComponent<ToggleTweenPosition>();
        m_PlayerInfoBtn = m_playerInfo.transform.FindChild ("btn_character");
        m_chatUnreadCountObj = transform.FindChild ("btn_chat/alertbox").gameObject;
        m_InventoryNew = transform.FindChild("btn_inventory/new_icon").gameObject;
        m_EquipmentNew = transform.FindChild("btn_equipment/new_icon").gameObject;
        m_GachaNew = transform.FindChild("btn_raid/new_icon").gameObject;

        // Badges start hidden and appear only through ShowChatAlert, ShowInventoryNew,
        // ShowEquipmentNew and ShowGachaNew.
        m_chatUnreadCountObj.SetActive(false);
        m_InventoryNew.SetActive(false);
        m_EquipmentNew.SetActive(false);
        m_GachaNew.SetActive(false);

        m_chatUnreadCount = transform.FindChild("btn_chat/alertbox/alertlable").GetComponent<UILabel>();
        m_chatUnreadBoard = transform.FindChild("btn_chat/alertbox/alertBorad").GetComponent<UISprite>();
        m_chatUnreadBoard.gameObject.SetActive(false);

        chatBG = transform.FindChild("MenuUI_pannel/chatBG").GetComponent<ToggleTweenAlpha>();
        chatBG.gameObject.SetActive(false);

        m_masterGoogleSymbol = transform.FindChild("btn_google/iconlogin").GetComponent<UISprite>();

        m_StoreUI = transform.FindChild("MenuUI_pannel/storeUI_parent").GetComponent<ToggleTweenAlpha>();
        m_StoreUI.gameObject.SetActive(false);

        // Same three children in the same order as eventTweenAlpha, so index i in both arrays is
        // one widget; TouchShowBattleButtons steps the two arrays together.
        eventTween = new ToggleTweenPosition[] {
            transform.FindChild("TopMenu/InfoBoards/btn_character_info/btns").GetComponent<ToggleTweenPosition>(),
            transform.FindChild("TopMenu/InfoBoards/btn_character_info/exp_parent").GetComponent<ToggleTweenPosition>(),
            transform.FindChild("TopMenu/InfoBoards/btn_character_info/ActiveSkillToolTip").GetComponent<ToggleTweenPosition>(),
        };

        eventTweenAlpha = new ToggleTweenAlpha[] {
            transform.FindChild("TopMenu/InfoBoards/btn_character_info/btns").GetComponent<ToggleTweenAlpha>(),
            transform.FindChild("TopMenu/InfoBoards/btn_character_info/exp_parent").GetComponent<ToggleTweenAlpha>(),
            transform.FindChild("TopMenu/InfoBoards/btn_character_info/ActiveSkillToolTip").GetComponent<ToggleTweenAlpha>(),
        };
        m_EventButtonRoot = transform.FindChild("btn_event");

        // btn_event is also eventTags[0], so the UI_HIDE_POS assignment just below moves it
        // off-screen again until SetEventTagList places it.
        CheckEventButtonShow();
        
        eventTags = new List<HomeUIEventTag>();
        // eventTags[0] is the template AddEventTag clones, so it must be added before the loop
        // below.
        eventTags.Add(transform.FindChild("btn_event").GetComponent<HomeUIEventTag>());
        eventTags[0].transform.localPosition = InGameUIControl.UI_HIDE_POS;
        
        // Four clones are added, giving five tags; SetEventTagList can show at most that many
        // events.
        for( int i = 1; i < 5; i++)
        {
            AddEventTag();
        }

        // showY = 150 + 86 = 236, also used as the sprite height; hideY = 150 - 50 = 100, so the
        // panel tweens between (208, 236) shown and (236, 100) hidden.
        int baseHeight = 150;
        int showY = baseHeight + 86;
        m_playerInfo.GetComponent<UISprite>().height = showY;
        int hideY = baseHeight - 50;
        ToggleTweenPosition playerInfo = m_playerInfo.GetComponent<ToggleTweenPosition>();
        playerInfo.showPos = new Vector3(208.0f, showY, 0.0f);
        playerInfo.hidePos = new Vector3(236.0f, hideY, 0.0f);
        playerInfo.startPos = new Vector3(236.0f, hideY, 0.0f);
        // Starts hidden; TouchCharacterInfo flips it later.
        playerInfo.ChangeTo(false, null, string.Empty, false);

        // The first row is the existing object "sub_info_parent/0", which also serves as the
        // template for the other rows, so it is filled and registered here before the loop.
        int statIndex = 0;
        STAT stat = m_myStats[statIndex];
        GameObject target = m_playerInfo.transform.FindChild("sub_info_parent/" + statIndex.ToString()).gameObject;
        target.transform.FindChild("sub_info/txt_statname").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText((int)stat);
        m_StatGUI_Dic.Add(stat, target.transform.FindChild("sub_info/txt_statvalue").GetComponent<UILabel>());
        m_UIWidget_Dic.Add(stat, target.transform.FindChild("sub_info").GetComponent<UISprite>());

        for (int i = 1; i < m_myStats.Length; i++)
        {
            // Instantiate copies the template with its text, and each clone then overwrites its
            // own name label.
            GameObject myStat = (GameObject)GameObject.Instantiate (target);
            // Setting transform.parent keeps the world transform, so local scale and position are
            // set explicitly after reparenting.
            myStat.transform.parent = m_playerInfo.transform.FindChild("sub_info_parent");
            myStat.transform.localScale = Vector3.one;
            // Row i sits at y = -74 * i: row 1 at -74, row 11 at -814.
            myStat.transform.localPosition = new Vector3(0, -(74 * i), 0);
            stat = m_myStats[i];

            myStat.transform.FindChild("sub_info/txt_statname").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText((int)stat);
            m_StatGUI_Dic.Add(stat, myStat.transform.FindChild("sub_info/txt_statvalue").GetComponent<UILabel>());
            m_UIWidget_Dic.Add(stat, myStat.transform.FindChild("sub_info").GetComponent<UISprite>());
            // Naming clones by index keeps them in line with the template's "0".
            myStat.name = i.ToString ();
        }

        // Class icon shown beside the one-line chat; SetOneLineChat sets which class it shows.
        GameObject obj = (GameObject)GameObject.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_COMMON_CLASS_ICON, typeof(GameObject), false, null));
        obj.transform.parent = chatBG.transform.FindChild("ClassNormalIcon");
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        m_masterIcon = obj.GetComponent<CommonUIClassIcon>();

        m_chatUnreadBar = chatBG.transform.FindChild ("bar_message_receive").GetComponent<UISprite>();
        m_chat = chatBG.transform.FindChild("offline_message_chat").GetComponent<UILabel>();

        // Only these five buttons go into menus; the other buttons are looked up by path where
        // they are used.
        Transform menuParent = this.transform.FindChild("MenuUI_pannel/MenuUI_parent");
        menus.Add(MENU_BUTTON_TYPE.INVEN, menuParent.FindChild("btn_inventory").GetComponent<UI_TweenScaleButton>());
        menus.Add(MENU_BUTTON_TYPE.FRIEND, menuParent.FindChild("btn_friend").GetComponent<UI_TweenScaleButton>());
        menus.Add(MENU_BUTTON_TYPE.PARTNER, menuParent.FindChild("btn_partner").GetComponent<UI_TweenScaleButton>());
        menus.Add(MENU_BUTTON_TYPE.HOME, menuParent.FindChild("btn_GuildHeadquarters").GetComponent<UI_TweenScaleButton>());
        menus.Add(MENU_BUTTON_TYPE.ACHIEVEMENT, menuParent.FindChild("btn_achievement").GetComponent<UI_TweenScaleButton>());

        // Channels are written as 0–255 values divided by 255; ToggleMenuButton applies these to
        // the button labels at full strength or multiplied by the dimmed color.
        menuNameColors.Add(MENU_BUTTON_TYPE.INVEN, new Color(0, 0xff / 255f, 0xff / 255f));
        menuNameColors.Add(MENU_BUTTON_TYPE.FRIEND, new Color(0xcb / 255f, 0x00, 0xe2 / 255f));
        menuNameColors.Add(MENU_BUTTON_TYPE.PARTNER, new Color(0xf3 / 255f, 0x63 / 255f, 0xf7 / 255f));
        menuNameColors.Add(MENU_BUTTON_TYPE.HOME, new Color(0xfd / 255f, 0xff / 255f, 0x00));
        menuNameColors.Add(MENU_BUTTON_TYPE.ACHIEVEMENT, new Color(0x5b / 255f, 0xff / 255f, 0x17 / 255f));

        m_EventButton = this.transform.FindChild("btn_event").gameObject;

        // The effect prefab is optional; when the load returns null the event button simply has no
        // effect attached.
        Object eventEffectPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_EFFECT_LOBBY_EVENT, typeof(GameObject), false, null);
        if (eventEffectPrefab != null)
        {
            GameObject eventEffect = GameObject.Instantiate(eventEffectPrefab) as GameObject;
            eventEffect.transform.parent = m_EventButton.transform;
            eventEffect.transform.localScale = Vector3.one;
            eventEffect.transform.localPosition = Vector3.zero;
        }

        m_promotionButton = this.transform.FindChild("btn_promotion");
        // Kept off-screen until DownloadPromotionImageInvoke gets a banner texture.
        m_promotionButton.localPosition = InGameUIControl.UI_HIDE_POS;

        // Button captions come from GameDB text ids, so they follow the game's text data.
        this.transform.FindChild("btn_All/txt_all").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(377);
        this.transform.FindChild("btn_google/txt_google").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(378);
        this.transform.FindChild("btn_achievement/txt_achievement").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(379);
        this.transform.FindChild("btn_leaderboard/txt_leaderboard").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(380);
        this.transform.FindChild("btn_chat/txt_chat").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(381);
        this.transform.FindChild("btn_raid/txt_raid").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(382);
        this.transform.FindChild("btn_mail/txt_mail").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(383);

        menuParent.FindChild("Promotion/txt_title").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(384);
        menuParent.FindChild("hud_promotion/txt_sug1").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(385);
        menuParent.FindChild("hud_promotion/txt_sug2").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(386);
        menuParent.FindChild("hud_promotion/txt_sug3").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(387);

        RefreshProfileImage();
    }

    /// <summary>
    /// Shows or hides two "new" markers by setting scale to one or zero rather than deactivating
    /// them. The character-button marker needs the TAP_GUIDE_PROFILE_UNLOCK_LEVEL level and
    /// Preference.readGuideComand(true). The profile-image marker needs
    /// PROFILE_IMAGE_CHANGE_UNLOCK_LEVEL and Preference.readGuideComand(false). Below the unlock
    /// level each marker is hidden whatever the preference says.
    /// </summary>
    public void RefreshProfileImage()
    {
        Player myInfo = Network.Instance.GetMyInfo();
        if (myInfo.level >= GameDB.Formula.TAP_GUIDE_PROFILE_UNLOCK_LEVEL())
        {
            if (Preference.readGuideComand(true))
            {
                transform.FindChild("TopMenu/InfoBoards/btn_character_info/btn_character/new_icon").localScale = Vector3.one;
            }
            else
            {
                transform.FindChild("TopMenu/InfoBoards/btn_character_info/btn_character/new_icon").localScale = Vector3.zero;
            }
        }
        else
        {
            transform.FindChild("TopMenu/InfoBoards/btn_character_info/btn_character/new_icon").localScale = Vector3.zero;
        }

        if (myInfo.level >= GameDB.Formula.PROFILE_IMAGE_CHANGE_UNLOCK_LEVEL())
        {
            if (Preference.readGuideComand(false))
            {
                transform.FindChild("TopMenu/InfoBoards/btn_character_info/exp_parent/left/icon_mask/new_icon").localScale = Vector3.one;
            }
            else
            {
                transform.FindChild("TopMenu/InfoBoards/btn_character_info/exp_parent/left/icon_mask/new_icon").localScale = Vector3.zero;
            }
        }
        else
        {
            transform.FindChild("TopMenu/InfoBoards/btn_character_info/exp_parent/left/icon_mask/new_icon").localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// With ads available, any running download is stopped and a new one is started by name; an
    /// empty url starts nothing and leaves the button where it was. Without ads the button is moved
    /// off-screen.
    /// </summary>
    public void RefreshPromotionButton()
    {
        if (ToastAnalyticsObject.isAdsAvailable())
        {
            // Stopping by name works because the coroutine is always started by name, so only the
            // latest request can place a texture.
            StopCoroutine("DownloadPromotionImageInvoke");
            string url = ToastAnalyticsObject.bannerAdsPath();
            AbstractSingleton<Logger>.Instance.LOG_WARNING("Promotion image url : " + url);
            if (!string.IsNullOrEmpty(url))
            {
                Coroutine coroutine = StartCoroutine("DownloadPromotionImageInvoke", url);
            }
        }
        else
        {
            m_promotionButton.localPosition = InGameUIControl.UI_HIDE_POS;
        }
    }

    /// <summary>
    /// Waits for the WWW request to finish. On error nothing changes, so the button keeps its
    /// previous position, off-screen at first.
    /// </summary>
    private IEnumerator DownloadPromotionImageInvoke(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            UITexture promotionTexture = m_promotionButton.FindChild("Texture").GetComponent<UITexture>();
            if (null != promotionTexture)
            {
                // Centering and zeroing the texture before MakePixelPerfect sizes it to the
                // image's pixels; the pivot is switched to TopRight only after the button is
                // placed.
                promotionTexture.pivot = UIWidget.Pivot.Center;
                promotionTexture.transform.localPosition = Vector3.zero;
                promotionTexture.mainTexture = www.texture;
                promotionTexture.MakePixelPerfect();
                m_promotionButton.localPosition = new Vector3(-60f, -60f, 0f);
                promotionTexture.pivot = UIWidget.Pivot.TopRight;
                // The collider lets the button receive touches once it has an image.
                BoxCollider collider = NGUITools.AddWidgetCollider(m_promotionButton.gameObject);
            }
        }
    }

    private void TouchPromotionButton()
    {
        // Passes the touch on to the ad library; nothing on screen changes here.
        ToastAnalyticsObject.onClickAds();
    }

    /// <summary>
    /// true undims and enables all five menu buttons, activates them and the side buttons, places
    /// inventory and achievement at x = -150 and 150, and hides the mail alert. false only hides
    /// the HOME button and leaves everything else as it was.
    /// </summary>
    public void ToggleMenuUI( bool toggle )
    {
        if (toggle)
        {
            ToggleMenuButton(MENU_BUTTON_TYPE.ALL, true);
            menus[MENU_BUTTON_TYPE.FRIEND].gameObject.SetActive(true);
            menus[MENU_BUTTON_TYPE.PARTNER].gameObject.SetActive(true);
            menus[MENU_BUTTON_TYPE.HOME].gameObject.SetActive(true);
            menus[MENU_BUTTON_TYPE.INVEN].transform.localPosition = new Vector3(-150f, 0f, 0f);
            menus[MENU_BUTTON_TYPE.ACHIEVEMENT].transform.localPosition = new Vector3(150f, 0f, 0f);
            transform.FindChild("MenuUI_pannel/MenuUI_parent/btn_mail/alert").gameObject.SetActive(false);
            transform.FindChild("btn_chat").gameObject.SetActive(true);
            transform.FindChild("btn_raid").gameObject.SetActive(true);
            transform.FindChild("btn_google").gameObject.SetActive(true);
            transform.FindChild("btn_event").gameObject.SetActive(true);
        }
        else
        {
            menus[MENU_BUTTON_TYPE.HOME].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Passing null makes TouchMenuButton and TouchBattleModeButton do nothing.
    /// </summary>
    public void SetTouchEventReceiver(GameObject eventReceiver)
    {
        m_touchEventReceiver = eventReceiver;
    }

    /// <summary>
    /// Showing sets panel alpha to 1 first. Hiding leaves alpha to MainUIHidden, which the tweens
    /// call back when they finish.
    /// </summary>
    public void ToggleHUD(bool toggle)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("ToggleHUD : " + toggle);
        if (toggle)
        {
            ToggleContent(true);
        }

        // SetActive is only called when the state actually changes.
        if (m_EventButton.activeSelf != toggle)
        {
            m_EventButton.SetActive(toggle);
        }

        if (toggle)
        {
            Transform target = m_PlayerInfoRoot;

            // Restores the info panel to wherever its own tween last left it, rather than always
            // showing it.
            if ( m_PlayerInfoPos.IsShown() )
            {
                target.localPosition = m_PlayerInfoPos.showPos;
            }
            else
            {
                target.localPosition = m_PlayerInfoPos.hidePos;
            }
        }
        else
        {
            m_PlayerInfoRoot.localPosition = InGameUIControl.UI_HIDE_POS;
        }

        // GetComponentsInChildren without includeInactive skips tweens on inactive objects; the
        // four named containers are left out of the toggle.
        ToggleTweenPosition[] tweens = this.gameObject.GetComponentsInChildren<ToggleTweenPosition>();
        for (int loop = 0; loop < tweens.Length; ++loop)
        {
            if (tweens[loop].name == "TopMenu" || tweens[loop].name == "Menu" || tweens[loop].name == "chat_Parent" || tweens[loop].name == "GachaRight")
                continue;

            // Scale is also set directly, so hidden tweens are collapsed at once, and shown ones
            // are restored to full scale as their tweens start.
            tweens[loop].ChangeTo(toggle, this.gameObject, toggle ? string.Empty : "MainUIHidden", false);
            tweens[loop].transform.localScale = toggle ? Vector3.one : Vector3.zero;
        }
    }

    /// <summary>
    /// Tween callback for ToggleHUD(false); it zeroes the panel alpha once the slide-out completes.
    /// </summary>
    private void MainUIHidden(object data)
    {
        if( myPanel.alpha > 0.0f )
            myPanel.alpha = 0.0f;
    }

    /// <summary>
    /// A null info returns before anything changes. The class icon is set only when GameDB has a
    /// PC_Status for info.byClass; otherwise the previous class stays.
    /// </summary>
    public void SetPlayerInfoUI(Player info, Parameter param)
    {
        if (info == null)
            return;

        GameDB.PC_Status status;
        if( AbstractSingleton<GameDB>.Instance.GetData(info.byClass, out status, false) == true)
        {
            m_playerInfo.SetClass(status.Class);
        }
        m_playerInfo.gameObject.SetActive(true);

        // Level 12 gives "[Lv.12]" followed directly by the player name.
        m_playerInfo.SetName(string.Format("[Lv.{0}]{1}", info.level, info.playername));

        // The gauge is the exp inside the level divided by the level's span in the class's exp table. The division is
        // done in float, so a max of 0 gives Infinity or NaN rather than throwing.
        float gaugeRatio = (float)InGameUIControl.GetPlayerLevelUpNextNeedExp(Definitions.IsArcherClass(info.byClass), info.level, info.exp) / (float)InGameUIControl.GetPlayerLevelUpNeedExp(Definitions.IsArcherClass(info.byClass), info.level);
        m_playerInfo.SetExpGaugeRatio(gaugeRatio);

        // "{0}" formats the ints the same way ToString does.
        string number_format = "{0}";

        m_StatGUI_Dic [STAT.HP].text = param.GetTotalHP ().ToString ();
        m_StatGUI_Dic [STAT.CRITICAL].text = string.Format (number_format, param.GetTotalCritical ());
        // Mathf.RoundToInt rounds halves to even, so 2.5 shows as 2 and 3.5 as 4.
        m_StatGUI_Dic [STAT.ANTI_CRITICAL].text = string.Format (number_format, Mathf.RoundToInt (param.ANTI_CRT));
        m_StatGUI_Dic [STAT.HIT].text = param.GetTotalHIT ().ToString ();
        m_StatGUI_Dic [STAT.ATTACK].text = param.GetTotalATK (true).ToString ();
        m_StatGUI_Dic [STAT.DEFENCE].text = param.DEF.ToString ();
        m_StatGUI_Dic [STAT.RESIST_F].text = string.Format (number_format, Mathf.RoundToInt (param.GetResistFire()));
        m_StatGUI_Dic [STAT.RESIST_E].text = string.Format (number_format, Mathf.RoundToInt (param.GetResistWater()));
        m_StatGUI_Dic [STAT.RESIST_I].text = string.Format (number_format, Mathf.RoundToInt (param.GetResistThunder()));
        m_StatGUI_Dic [STAT.RESIST_P].text = string.Format (number_format, Mathf.RoundToInt (param.GetResistWind()));
        m_StatGUI_Dic [STAT.RESIST_R].text = string.Format (number_format, Mathf.RoundToInt (param.GetResistRay()));
        m_StatGUI_Dic [STAT.RESIST_D].text = string.Format (number_format, Mathf.RoundToInt (param.GetResistDark()));
        // printedSize is read after the text is set, so it measures the new value; a printed width
        // of 41.3 gives ceil(280.3) = 281.
        m_UIWidget_Dic [STAT.HP].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.HP].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.CRITICAL].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.CRITICAL].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.ANTI_CRITICAL].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.ANTI_CRITICAL].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.HIT].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.HIT].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.ATTACK].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.ATTACK].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.DEFENCE].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.DEFENCE].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.RESIST_F].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.RESIST_F].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.RESIST_E].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.RESIST_E].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.RESIST_I].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.RESIST_I].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.RESIST_P].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.RESIST_P].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.RESIST_R].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.RESIST_R].printedSize.x + 239.0f);
        m_UIWidget_Dic [STAT.RESIST_D].width = Mathf.CeilToInt(m_StatGUI_Dic [STAT.RESIST_D].printedSize.x + 239.0f);
    }

    public void ShowPlayerInfoUI(bool show)
    {
        m_playerInfo.gameObject.SetActive (show);
    }

    /// <summary>
    /// Forwards the sender to the receiver's TouchMenuButton; with no receiver set, the touch is
    /// ignored.
    /// </summary>
    public void TouchMenuButton(GameObject sender)
    {
        if( null != m_touchEventReceiver )
        {
            // RequireReceiver logs an error when the receiver has no TouchMenuButton.
            m_touchEventReceiver.SendMessage("TouchMenuButton", sender, SendMessageOptions.RequireReceiver);
        }
    }

    public bool IsBattleButtonShown()
    {
        return battleButtonToggle;
    }
    
    /// <summary>
    /// Flips the toggle, then moves the tutorial guide to match the new state before running the
    /// open or close animation. Opening with a guide active points at the opened buttons with the
    /// 170x185 mask. Closing re-runs ShowBattleButtonGuide, which, with the toggle now false,
    /// points back at btn_character with the smaller mask.
    /// </summary>
    public void ToggleBattleButton(GameObject sender)
    {
        battleButtonToggle = !battleButtonToggle;
        
        if (battleButtonToggle)
        {
            if ( isGuideActive )
            {
                if( showGuideMask )
                {
                    AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetMaskRect(
                        new Rect(0.0f, 0.0f, 170.0f, 185.0f), UIWidget.Pivot.TopLeft);
                }

                GameObject button = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, this.transform.FindChild("TopMenu/InfoBoards/btn_character_info/btns"), false);
            }
        }
        else
        {
            if( isGuideActive )
            {
                ShowBattleButtonGuide(showGuideMask);
            }
        }

        // Restarting by name cancels a half-finished open or close so the two never interleave.
        StopCoroutine("TouchShowBattleButtons");
        Coroutine coroutine = StartCoroutine ("TouchShowBattleButtons");
    }

    /// <summary>
    /// Opens the three widgets first to last and closes them last to first. timer stays 0, so each
    /// wait is zero seconds and the next widget starts on a later frame.
    /// </summary>
    private IEnumerator TouchShowBattleButtons()
    {
        float timer = 0.0f;

        //Toggle시킨다
        if( battleButtonToggle )
        {
            for (int i = 0; i < eventTween.Length; ++i)
            {
                eventTween[i].ChangeTo(battleButtonToggle, null, string.Empty, false);
                eventTweenAlpha[i].ChangeTo(battleButtonToggle, false, null, false);
                yield return new WaitForSeconds( timer );
            }
        }   
        //Toggle 닫아준다
        else
        {
            for (int i = eventTween.Length - 1; i >= 0; --i)
            {
                eventTween[i].ChangeTo(battleButtonToggle, null, string.Empty, false);
                eventTweenAlpha[i].ChangeTo(battleButtonToggle, false, null, false);
                yield return new WaitForSeconds( timer );
            }
        }
    }

    /// <summary>
    /// With the buttons open and a guide active, the mask and pointer are removed before the touch
    /// is forwarded; isGuideActive stays true.
    /// </summary>
    public void TouchBattleModeButton(GameObject sender)
    {
        if (battleButtonToggle)
        {
            if ( isGuideActive )
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMaskRect();
                GameObject button = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(false, null, false);
            }
        }

        if( null != m_touchEventReceiver )
        {
            m_touchEventReceiver.SendMessage("TouchBattleModeButton", sender, SendMessageOptions.RequireReceiver);
        }
    }

    /// <summary>
    /// Alpha is only written when it differs from the target, so repeated calls leave it untouched.
    /// </summary>
    public void ToggleContent( bool toggle )
    {
        if( toggle )
        {
            if( myPanel.alpha < 1.0f )
            {
                myPanel.alpha = 1.0f;
            }
        }
        else
        {
            if( myPanel.alpha > 0.0f )
            {
                myPanel.alpha = 0.0f;
            }
        }
    }

    public void ShowChatAlert( bool show )
    {
        // Also driven by RefreshUnreadMailNum, so this badge reflects the mail count passed there.
        m_chatUnreadCountObj.SetActive (show);
    }

    public void ShowInventoryNew( bool show )
    {
        m_InventoryNew.SetActive (show);
    }
    
    public void ShowEquipmentNew( bool show )
    {
        m_EquipmentNew.SetActive (show);
    }
    
    public void ShowGachaNew( bool show )
    {
        m_GachaNew.SetActive (show);
    }
    
    /// <summary>
    /// The board width is at least 62: a 12-unit-wide count gives max(62, 54) = 62, and a 30-unit
    /// count gives 72. Zero or negative counts hide the board.
    /// </summary>
    public void SetUnreadChatCount( int count )
    {
        if (count > 0)
        {
            m_chatUnreadBoard.gameObject.SetActive(true);
            m_chatUnreadCount.text = count.ToString();
            m_chatUnreadBoard.width = Mathf.Max(62, (int)m_chatUnreadCount.printedSize.x + 42);
        }
        else
        {
            m_chatUnreadBoard.gameObject.SetActive(false);
        }
    }

    public void TouchChatButton(GameObject sender)
    {
        // Opens the chat window through the global LobbyUIControl instance; the sender is not
        // used.
        AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance().OpenChatUIControl(true);
    }

    /// <summary>
    /// Shows the chat line, fading its background in only if it is not already active in the
    /// hierarchy. It caches the full text in lastChat, shows at most 30 UTF-8 bytes of it, and
    /// sizes the bubble to the printed text. gamedb_s_class is not used.
    /// </summary>
    public void SetOneLineChat(string one_line_chat, int chat_master_id, string gamedb_s_class = "")
    {
        if (!chatBG.gameObject.activeInHierarchy)
        {
            chatBG.gameObject.SetActive(true);
            chatBG.ChangeTo(true, true, null, false);
        }
        
        m_chat.overflowMethod = UILabel.Overflow.ClampContent;
        
        lastChat = one_line_chat;   // cache
        
        m_chat.text = one_line_chat;
        
        // processedText is the label's text after clamping, and GetUTF8String then cuts it to 30
        // bytes.
        m_chat.text = GetUTF8String(m_chat.processedText, 30);
        
        Vector3 size = m_chat.printedSize;
        // The bubble is padded by 50 on each axis around the printed text, so a 200x40 line gives
        // a 250x90 bar.
        m_chatUnreadBar.width = 50 + (int)size.x;
        m_chatUnreadBar.height = 50 + (int)size.y;
        m_masterIcon.SetClassIcon(chat_master_id);
        
        // Cancelling first restarts the 5-second timer, so each new line keeps the bubble up for
        // another full 5 seconds.
        CancelInvoke("HideOneLineChat");
        Invoke("HideOneLineChat", 5.0f);
    }

    void HideOneLineChat()
    {
        // Fades the bubble out; the callback deactivates it only after the fade, so
        // SetOneLineChat's active check sees it as shown until then.
        chatBG.ChangeTo(false, true, new CallbackHandler(base.gameObject, "HideOneLineChatCallback", true), false);
    }
    
    public void HideOneLineChatCallback(object data)
    {
        chatBG.gameObject.SetActive(false);
    }

    /// <summary>
    /// ALL applies the state to every entry in menus and null-checks each label. The five single
    /// types change only their own button. Any other value matches no case and changes nothing.
    /// Dimming multiplies the label's own color by UI_TweenScaleButton.DIMMED_COLOR channel by
    /// channel, and touch is disabled along with it.
    /// </summary>
    public void ToggleMenuButton( MENU_BUTTON_TYPE menu_type, bool makeValid )
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("Class HomeUIControl Function MenuMakeValid " + menu_type + ", makevalid" + makeValid);

        switch ( menu_type )
        {
        case MENU_BUTTON_TYPE.ALL:
            foreach(KeyValuePair<MENU_BUTTON_TYPE, UI_TweenScaleButton> temp in menus)
            {
                temp.Value.SetDimmed(makeValid == false);
                Transform label = temp.Value.transform.FindChild("txt_menubtn");
                if (label != null)
                {
                    UILabel l = label.GetComponent<UILabel>();
                    if (null != l)
                        l.color = makeValid == true ? menuNameColors[temp.Key] : menuNameColors[temp.Key] * UI_TweenScaleButton.DIMMED_COLOR;
                }
                temp.Value.EnableTouch(makeValid);
            }
            break;
        case MENU_BUTTON_TYPE.INVEN:
        case MENU_BUTTON_TYPE.FRIEND:
        case MENU_BUTTON_TYPE.PARTNER:
        case MENU_BUTTON_TYPE.HOME:
        case MENU_BUTTON_TYPE.ACHIEVEMENT:
            menus[menu_type].SetDimmed(makeValid == false);
            UILabel target = menus[menu_type].transform.FindChild("txt_menubtn").GetComponent<UILabel>();
            if (null != target)
                target.color = makeValid == true ? menuNameColors[menu_type] : menuNameColors[menu_type] * UI_TweenScaleButton.DIMMED_COLOR;
            menus[menu_type].EnableTouch(makeValid);
            break;
        }
    }

    public void TouchGooglePlayButton(GameObject sender)
    {
        //googlePlay버튼을 두번이상 터치하지 못하게 하기
        if (alreadyGooglePlayTouch == true)
        {
            return;
        }
        alreadyGooglePlayTouch = true;

        // Opens the store panel when it is inactive in the hierarchy and closes it otherwise.
        if (null != m_StoreUI)
        {
            if (m_StoreUI.gameObject.activeInHierarchy == false)
            {
                ShowGooglePlayUI(true);
            }
            else
            {
                ShowGooglePlayUI(false);
            }
        }
        else
        {
            ShowGooglePlayUI(false);
        }
    }
    
    /// <summary>
    /// Connect is only requested here and its result is not awaited, so the check icon and the
    /// panel open even if the connection later fails. Both directions end in EndChangeGooglePlayUI.
    /// </summary>
    public void ShowGooglePlayUI( bool show )
    {
        if (show == true)
        {
            if (AbstractSingleton<MainManager>.Instance.osFunctions.IsGooglePlayConnected() == false)
            {
                AbstractSingleton<MainManager>.Instance.osFunctions.GooglePlayConnect();
            }
            m_masterGoogleSymbol.spriteName = "icon_google_check";
            m_StoreUI.ChangeTo(true, true, new CallbackHandler(base.gameObject, "EndChangeGooglePlayUI", true), false);
        }
        else
        {
            m_masterGoogleSymbol.spriteName = "icon_google";
            m_StoreUI.ChangeTo(false, true, new CallbackHandler(base.gameObject, "EndChangeGooglePlayUI", true), false);
        }
    }
    
    public void EndChangeGooglePlayUI(object obj)
    {
        alreadyGooglePlayTouch = false;
    }

    /// <summary>
    /// Does nothing unless Google Play is already connected.
    /// </summary>
    public void TouchGoogleAchievement(GameObject sender)
    {
        if( AbstractSingleton<MainManager>.Instance.osFunctions.IsGooglePlayConnected() == true )
        {
            AbstractSingleton<MainManager>.Instance.osFunctions.ShowAchievements();
        }
    }

    /// <summary>
    /// Same connection check as TouchGoogleAchievement; an empty id is passed to the leaderboard
    /// call.
    /// </summary>
    public void TouchGoogleLeaderBoard(GameObject sender)
    {
        if( AbstractSingleton<MainManager>.Instance.osFunctions.IsGooglePlayConnected() == true )
        {
            AbstractSingleton<MainManager>.Instance.osFunctions.ShowLeaderBoardUI( string.Empty );
        }
    }

    /// <summary>
    /// Returns str unchanged when its whole UTF-8 size fits in len bytes. Otherwise it copies
    /// characters while the running byte count stays within len and appends ".." at the first one
    /// that goes over. Example with len 30: a 40-character ASCII string keeps 30 characters plus
    /// ".."; eleven 3-byte characters total 33 bytes, so ten are kept plus "..".
    /// </summary>
    public static string GetUTF8String(string str, int len)
    {
        string result = string.Empty;
        int byteCount = 0;
        int lenght = System.Text.Encoding.UTF8.GetBytes(str).Length;
        if (len >= lenght)
        {
            result = str;
        }
        else
        {
            for (int i = 0; i < str.Length; ++i)
            {
                string oneChar = str.Substring(i, 1);

                // A '[' with ']' eight places on and ',' nine on, or with ',' ten places on,
                // lowers the count by 11, so those characters do not use up the limit.
                if (str[i] == '[')
                {
                    if (i + 9 < str.Length && str[i + 8] == ']' && str[i + 9] == ',')
                    {
                        byteCount -= 11;
                    }
                    else if (i + 10 < str.Length && str[i + 10] == ',')
                    {
                        byteCount -= 11;
                    }
                }

                byteCount += System.Text.Encoding.UTF8.GetBytes(oneChar).Length;
                if (byteCount > len)
                {
                    result += "..";
                    break;
                }
                else
                {
                    result += oneChar;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Records the guide state for ToggleBattleButton. With the buttons closed it masks 170x120 at
    /// the top left and points at btn_character. With them open it masks 170x185 and points at the
    /// buttons container. Passing false skips the mask but still shows the pointer.
    /// </summary>
    public void ShowBattleButtonGuide( bool showMask = true )
    {
        isGuideActive = true;
        showGuideMask = showMask;

        if (!battleButtonToggle)
        {
            if (showMask)
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetMaskRect(
                    new Rect(0.0f, 0.0f, 170.0f, 120.0f), UIWidget.Pivot.TopLeft);
            }
            GameObject button = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, this.transform.FindChild("TopMenu/InfoBoards/btn_character_info/btn_character"), false);
        }
        else
        {
            if (showMask)
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetMaskRect(
                    new Rect(0.0f, 0.0f, 170.0f, 185.0f), UIWidget.Pivot.TopLeft);
            }
            GameObject button = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, this.transform.FindChild("TopMenu/InfoBoards/btn_character_info/btns"), false);
        }
    }

    /// <summary>
    /// Only the five keys in menus get a pointer; ALL or any other type does nothing, so an
    /// existing pointer is left as it is.
    /// </summary>
    public void ShowMenuButtonGuide( MENU_BUTTON_TYPE menu_type )
    {
        UI_TweenScaleButton menuButton;
        if (menus.TryGetValue(menu_type, out menuButton))
        {
            GameObject button = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true, menuButton.transform, false);
        }
    }

    /// <summary>
    /// Flips the info panel and turns the btn_character arrow 180 degrees while the panel is shown,
    /// back to 0 when hidden.
    /// </summary>
    public void TouchCharacterInfo()
    {
        bool skillUIToggle = !m_PlayerInfoPos.IsShown();
        
        m_PlayerInfoPos.ChangeTo(skillUIToggle, null, string.Empty, true);
        
        Transform target = m_PlayerInfoBtn.transform;
        target.localEulerAngles = new Vector3(0.0f, 0.0f, (skillUIToggle ? 180 : 0));
    }

    /// <summary>
    /// Clones eventTags[0] under the same parent and keeps the clone off-screen until
    /// SetEventTagList places it.
    /// </summary>
    public void AddEventTag()
    {
        GameObject eventTag = GameObject.Instantiate(eventTags[0].gameObject) as GameObject;
        eventTag.transform.parent = eventTags[0].transform.parent;
        eventTag.transform.localScale = Vector3.one;
        eventTag.transform.localPosition = InGameUIControl.UI_HIDE_POS;
        eventTags.Add(eventTag.GetComponent<HomeUIEventTag>());
    }
    
    /// <summary>
    /// Tag i goes to (-60, 145 + 93*i), so tags stack upward at 145, 238, 331, 424 and 517. Tags
    /// with no matching event are hidden, and events beyond the tag count are not shown.
    /// </summary>
    public void SetEventTagList(List<EventActiveListCommand.EventListResult> eventDisplayList)
    {
        float evX = -60f;
        float evY = 145f;
        float evHeight = 93f;
        for (int i = 0; i < eventTags.Count; i++)
        {
            if (eventDisplayList.Count > i)
            {
                eventTags[i].transform.localPosition = new Vector3(evX, evY + evHeight * i, 0);
                eventTags[i].SetEvent(eventDisplayList[i]);
            }
            else
            {
                eventTags[i].transform.localPosition = InGameUIControl.UI_HIDE_POS;
            }
        }
    }

    public void CheckEventButtonShow()
    {
        // Always the same fixed spot; nothing is checked.
        m_EventButtonRoot.localPosition = new Vector3(57f, 181f, 0);
    }

    // Called by the lobby when it shows this UI: a friend's home has no menu of its own.
    public void InitUI(bool isFriendLobby)
    {
        ToggleMenuUI(!isFriendLobby);
    }

    public void ShowRequestedFriendIcon(bool show)
    {
        // false passes ALL, which ShowMenuButtonGuide ignores.
        ShowMenuButtonGuide(show ? MENU_BUTTON_TYPE.FRIEND : MENU_BUTTON_TYPE.ALL);
    }

    public void RefreshUnreadMailNum(int count)
    {
        // Mail count drives the badge on btn_chat, the same one ShowChatAlert controls.
        ShowChatAlert(count > 0);
    }

    public void RefreshHomeFameButtonUI(bool completeAll)
    {
        // Once everything is complete, the achievement button is dimmed and stops taking touches.
        ToggleMenuButton(MENU_BUTTON_TYPE.ACHIEVEMENT, !completeAll);
    }

    public void ShowAdventureMenu(bool showNewSkill)
    {
        // showNewSkill drives the equipment button's "new" marker.
        ShowEquipmentNew(showNewSkill);
    }

    public void ShowNewDrTutorial(bool show)
    {
        // false passes ALL, so no pointer is shown or removed.
        ShowMenuButtonGuide(show ? MENU_BUTTON_TYPE.PARTNER : MENU_BUTTON_TYPE.ALL);
    }

    public void InitMoveDungeonButtons()
    {
        // Closes the battle buttons only if they are open; this goes through ToggleBattleButton,
        // so the guide pointer and mask move too.
        if (IsBattleButtonShown()) ToggleBattleButton(gameObject);
    }
}
