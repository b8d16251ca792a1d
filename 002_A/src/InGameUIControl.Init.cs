/*
 * Init prepares the in-game battle UI in one pass, and the rest of the class works from the fields
 * it fills. It caches scene objects and child transforms and components into those fields. It
 * shows or hides optional elements from integer PlayerPrefs flags, where a missing key counts as 0
 * and means off. It parks several panels at UI_HIDE_POS, fills labels from GameDB text, builds an
 * extra backlog frame sprite and an instantiated class icon, and ends with InitStageTitle. Order
 * matters: stageObject and shellSpriteObj are read by later steps, so they must be looked up
 * before those steps run.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class InGameUIControl : AbstractGlobalInstance<InGameUIControl> {
    // 初期化
    public void Init() {
        // 開始ログ
        Logger.Instance.DE_LOG("InGameUIControl.Init:" + "");

        // ステージオブジェクトを取得する
        stageObject = StageObject.GetGlobalInstance();
        // コンポーネント取得
        SkillManager = GetComponentInChildren<InGameSkillManager>();
        // GetComponentInChildren searches this object and its children and returns the first match
        // it finds.
        propMessagePopupManager = GetComponentInChildren<InGameUIPropMessagePopupManager>();

        // 敵警告
        mobAlarmObj = GameObject.Find("landbg/line/redline");
        // Each warning line is hidden by default and shown only when its stored flag is nonzero.
        mobAlarmObj.SetActive(PlayerPrefs.GetInt("AlarmWarning", 0) != 0);

        // 魔神柱警告
        majinAlarmObj = GameObject.Find("landbg/line/line");
        majinAlarmObj.SetActive(PlayerPrefs.GetInt("MajinWarning", 0) != 0);

        // ボタンラインオブジェクト取得
        Transform posTarget = transform.FindChild("LeftSubUI/ScreenStick");
        buttonLine = GameObject.Find(CONSTANTS.OBJ_PATH_BUTTON_LINE);
        // The button line's world position minus the ScreenStick position gives the offset between
        // them. For example, a line at (3,1,0) and a stick at (1,1,0) give an offset of (2,0,0).
        buttonLineOffset = buttonLine.transform.position - posTarget.position;

        // Main Cameraオブジェクト取得
        mainCameraObj = GameObject.Find(CONSTANTS.MAIN_CAMERA);

        buttonLine.SetActive(PlayerPrefs.GetInt("TapLine", 0) != 0);

        // クエスト名
        questName = transform.FindChild("txt_questname");

        // プレイヤー情報
        playerInfo = transform.FindChild(CONSTANTS.PLAYER_INFO).GetComponent<UIPlayerInfo>();

        // FPS表示
        fpsTxt = NGUITools.FindInParents<UILabel>(transform.FindChild("Option_PlayLog/FPStxt").gameObject);
        // The FPS label's on-screen state comes from its own flag, and its starting local position
        // is stored next for later use.
        fpsTxt.gameObject.SetActive(PlayerPrefs.GetInt("FPS", 0) != 0);
        fpsTxtPos = fpsTxt.transform.localPosition;

        // ログ or バックログのオブジェクト
        logBaseObj = transform.FindChild("Option_PlayLog/log_base").gameObject;
        logObj = logBaseObj.transform.FindChild("BackLog");

        // オートボタンアイコン
        classIconParentObj = transform.FindChild("LeftSubUI/Auto/CLASS");

        // Only the isGstar path changes the backlog layout and adds the extra frame sprite.
        bool isGstar = AbstractSingleton<MainManager>.Instance.isGstar;

        // バックログテキスト
        if (isGstar) {
            if (null != logObj) {
                // The BackLog transform is stretched to 1.25 by 1.3 and moved 3 units down.
                logObj.localScale = new Vector3(1.25f, 1.3f, 1f);
                logObj.localPosition = new Vector3(0, -3, 0);

                // The log_base sprite is turned on or off with the same Backlog flag that controls
                // the log_base object further down.
                NGUITools.FindInParents<UISprite>(transform.FindChild("Option_PlayLog/log_base").gameObject).enabled = PlayerPrefs.GetInt("Backlog", 0) != 0;
                recentlyTxt.effectStyle = UILabel.Effect.None;
                // A new child is created under BackLog, at z -0.1 and unit scale, to carry an
                // extra frame sprite.
                GameObject logObjNew = new GameObject();
                Transform trs = logObjNew.transform;
                trs.parent = logObj.transform;
                trs.localScale = Vector3.one;
                trs.localPosition = new Vector3(0, 0, -0.1f);

                UISprite sprite = logObjNew.AddComponent<UISprite>();
                // The frame sprite borrows the BackLog sprite's atlas so its sprite name resolves
                // in the same atlas, and MakePixelPerfect then sizes it to that sprite's native
                // pixels.
                sprite.atlas = logObj.GetComponent<UISprite>().atlas;
                sprite.spriteName = CONSTANTS.FLAME_NAME_LOG;
                sprite.MakePixelPerfect();
            }
        }

        // ログテキスト
        logBackTxt = transform.FindChild("Option_PlayLog/log_base/top/TextLog").GetComponent<UILabel>();

        // ログ表示
        if (logBaseObj != null) {
            // When the Backlog flag is 0, the whole log area stays inactive.
            logBaseObj.SetActive(PlayerPrefs.GetInt("Backlog", 0) != 0);
        }

        // フルスクリーンモードテキスト
        fullScreenModeTxt = transform.FindChild("LeftSubUI/Fullscreen/txt1").GetComponent<UILabel>();
        fullScreenModeTxt.gameObject.SetActive(PlayerPrefs.GetInt("FullScreenMode", 0) != 0);

        // 戦闘不能表示
        dead = transform.FindChild("dead");

        // パーティ情報
        partyInfoObj = transform.FindChild("PictUI");

        battleAreaObj = transform.FindChild("BattleArea");
        // Moving a panel to UI_HIDE_POS keeps it active but out of view until other code moves it
        // back.
        battleAreaObj.localPosition = UI_HIDE_POS;
        bossUIObj = transform.FindChild("BossUI");
        bossUIObj.localPosition = UI_HIDE_POS;

        // エフェクトアルファ
        battleEffectAlpha = transform.FindChild("GuiReset_BATTLE_Eff").GetComponent<TweenAlpha>();
        // The object's active state follows BATTLE_effect, while the TweenAlpha component is
        // enabled separately by DirectionEffect. The effect can therefore be visible with its fade
        // turned off.
        battleEffectAlpha.gameObject.SetActive(PlayerPrefs.GetInt("BATTLE_effect", 0) != 0);
        battleEffectAlpha.transform.localPosition = UI_HIDE_POS;
        battleEffectAlpha.transform.localScale = Vector3.one * 2.167f;
        battleEffectAlpha.enabled = PlayerPrefs.GetInt("DirectionEffect", 0) != 0;

        // クリック用のターゲットマーカー
        clickTargetMaker = transform.FindChild("TargetMarker").gameObject;
        clickTargetMaker.SetActive(PlayerPrefs.GetInt("TargetMaker", 0) != 0);


        // NOW LOADING画面
        loadingObj = transform.FindChild("LoadingParts").gameObject;

        unitSearchObj = transform.FindChild("LoadingParts/UnitSearch_effect").gameObject;
        unitSearchTxtObj = transform.FindChild("LoadingParts/UnitSearch_effect/effect_text").GetComponent<UILabel>();

        // 味方auto オブジェクト
        autoObjs.Add(PROP_TYPE.ATTACK, "ATK");
        // Each added entry pairs a PROP_TYPE with a short name string. Twelve types are listed in
        // total, ending with ALL.
        autoObjs.Add(PROP_TYPE.HP, "HP2");
        autoObjs.Add(PROP_TYPE.DEFENCE, "DEF");
        autoObjs.Add(PROP_TYPE.CRI, "CRT");
        autoObjs.Add(PROP_TYPE.AVOID, "EVA");
        autoObjs.Add(PROP_TYPE.RESIST, "RES");
        autoObjs.Add(PROP_TYPE.LUK, "LUK");
        autoObjs.Add(PROP_TYPE.TAU_ATTACK, "ATK_TAU");
        autoObjs.Add(PROP_TYPE.TAU_HP, "HP_TAU");
        autoObjs.Add(PROP_TYPE.DLAY, "DLA");
        autoObjs.Add(PROP_TYPE.MB, "MB");
        autoObjs.Add(PROP_TYPE.ALL, "ALL");

        // バトルタイム
        battleTimeObjBase = transform.FindChild("BattleLeftTime");
        // The base transform and the nested timef transform are both kept so the timer and its
        // container can be handled separately.
        battleTimeObj = transform.FindChild("BattleLeftTime/back/timepanel/timefCM/timef");

        // ターン数
        turnNumObjBase = transform.FindChild("TurnNow");
        turnNumTxt = turnNumObjBase.transform.FindChild("txt2").GetComponent<UILabel>();
        // The turn counter starts hidden whatever the stored settings are.
        turnNumObjBase.gameObject.SetActive(false);

        // チェインバーストのフレーム
        chainBurstFrameObj = transform.FindChild("ChainBurstFrame");

        esmObj = transform.FindChild(CONSTANTS.ESM_ALARTM).gameObject;
        // The ESM alarm follows the AutoESMode flag, while the auto chain burst alarm is only
        // looked up here and its state is left unchanged.
        esmObj.SetActive(PlayerPrefs.GetInt("AutoESMode", 0) != 0);
        autoChainBurstObj = transform.FindChild(CONSTANTS.AUTO_CHAIN_BURST_ALARTM).gameObject;

        // クイックログテキスト
        quickLogTxt = transform.FindChild("battle_log/LabelMsg").GetComponent<UILabel>();
        effectDrawItemObj = transform.FindChild("battle_log/EffectText");

        // アイテムを消費した場合
        paperObjBase = transform.FindChild("battle_paper");
        // The consumed-item panel has an icon sprite plus before and after number labels, all
        // found under battle_paper.
        itemIconAltasObj = paperObjBase.transform.FindChild("NameBase/type/SpItemIcon").GetComponent<UISprite>();
        itemBeforeTurnObj = paperObjBase.transform.FindChild("balance/txt/beforenumber").GetComponent<UILabel>();
        itemAfterTurnObj = paperObjBase.transform.FindChild("balance/txt/afternumber").GetComponent<UILabel>();

        // DLC通知
        dlcGetObj = transform.FindChild("DlcGetAnnouncement").gameObject;
        testObj = transform.FindChild("TestWorkUI").gameObject;

        // 味方バフオブジェクト
        mainCamera = transform.FindChild("LeftSubUI/ScreenStick").GetComponent<Camera>();
        // barfAlarms is indexed by the MOVE_DIR value cast to int. Both the left and right entries
        // use the same AlarmFriend flag, so they are always shown or hidden together.
        barfAlarms[(int)MOVE_DIR.LEFT] = transform.FindChild("buff_alert/left").gameObject;
        barfAlarms[(int)MOVE_DIR.LEFT].SetActive(PlayerPrefs.GetInt("AlarmFriend", 0) != 0);
        barfAlarms[(int)MOVE_DIR.RIGHT] = transform.FindChild("buff_alert/right").gameObject;
        barfAlarms[(int)MOVE_DIR.RIGHT].SetActive(PlayerPrefs.GetInt("AlarmFriend", 0) != 0);

        // OptionTaragetUIの親オブジェクト
        optionTargetUISupervise = transform.FindChild("OptionTargetUI").gameObject;
        // Every cut-in field below is found relative to Foreground/SelectData, so that path must
        // exist before those lookups run.
        optionTargetUIData = optionTargetUISupervise.transform.FindChild("Foreground/SelectData");

        // カットインデータ
        darkenedMaskObj = optionTargetUIData.transform.FindChild("DarkenedMask").gameObject;
        classIconAtlasObj = optionTargetUIData.transform.FindChild("Forground_L/Base/SClass/ClassIcon");
        // shellSpriteObj must be set here, because its UISprite atlas is handed to the class icons
        // further down.
        shellSpriteObj = optionTargetUIData.transform.FindChild("Forground_L/Base/Shell/ShellSprite");
        cardSpriteObj = optionTargetUIData.transform.FindChild("Forground_L/Base/Card/CardSprite");
        skillNameObj = optionTargetUIData.transform.FindChild("Forground_L/Base/Title/Subtitle_02").GetComponent<UILabel>();
        skillNameLabelObj = optionTargetUIData.transform.FindChild("Forground_L/Base/Title/Subtitle_02/Mask/name").GetComponent<UILabel>();

        // OptionTargetSpritePosのアニメーション
        optionTargetUIData.transform.FindChild("Forground_L/Base/Gauge_Title/Subtitle_02").GetComponent<UILabel>().text = GameDB.Instance.GetText((int)CONSTANTS.STR_ID.kUI_TYPE_ORDER);
        // Three labels get the kUI_TYPE_ORDER text. The plain label and its Mask copy are filled
        // with the same string so the masked overlay matches the base text.
        optionTargetUIData.transform.FindChild("Forground_L/Base/Gauge_Title/Subtitle_02/Mask/type").GetComponent<UILabel>().text = GameDB.Instance.GetText((int)CONSTANTS.STR_ID.kUI_TYPE_ORDER);
        optionTargetUIData.transform.FindChild("Forground_L/Base/Title/Subtitle_02/Mask/type").GetComponent<UILabel>().text = GameDB.Instance.GetText((int)CONSTANTS.STR_ID.kUI_TYPE_ORDER);
        // The two Subtitle_04 labels get the kUI_NAME text in the same paired way.
        optionTargetUIData.transform.FindChild("Forground_L/Base/Gauge_Title/Subtitle_04").GetComponent<UILabel>().text = GameDB.Instance.GetText((int)CONSTANTS.STR_ID.kUI_NAME);
        optionTargetUIData.transform.FindChild("Forground_L/Base/Gauge_Title/Subtitle_04/Mask/type").GetComponent<UILabel>().text = GameDB.Instance.GetText((int)CONSTANTS.STR_ID.kUI_NAME);

        // オプション選択時の画像
        optionTargetSprite = optionTargetUIData.transform.FindChild("OptionTargetSprite").GetComponent<TweenScale>();
        // As with the battle effect, the sprite's visibility (TargetbackChange) and its TweenScale
        // being enabled (SelectMotion) come from two different flags.
        optionTargetSprite.gameObject.SetActive(PlayerPrefs.GetInt("TargetbackChange", 0) != 0);
        optionTargetSprite.transform.localPosition = UI_HIDE_POS;
        // The sprite is scaled to two thirds.
        optionTargetSprite.transform.localScale = Vector3.one * 0.6666667f;
        optionTargetSprite.enabled = PlayerPrefs.GetInt("SelectMotion", 0) != 0;

        // cut in
        cutInBaseObj = transform.FindChild("sp_cut_base").gameObject;

        // cut in asset
        m_assetCutInBase = transform.FindChild(CONSTANTS.OBJ_PATH_ASSET_CUT_IN_BASE).GetComponent<TweenAlpha>();
        // The CutinBack flag sets both the object's active state and whether its TweenAlpha is
        // enabled, so the two always match.
        m_assetCutInBase.gameObject.SetActive(PlayerPrefs.GetInt("CutinBack", 0) != 0);
        m_assetCutInBase.transform.localPosition = UI_HIDE_POS;
        m_assetCutInBase.transform.localScale = Vector3.one * 2;
        m_assetCutInBase.enabled = PlayerPrefs.GetInt("CutinBack", 0) != 0;

        // マイページからのボタンイベント無効化
        m_mypageBtns = transform.FindChild("defend_mypage").gameObject;
        // The object that blocks button events coming from the my page screen starts inactive.
        m_mypageBtns.SetActive(false);

        // 回復アラーム
        recoveryAlarmObj = transform.FindChild("defend_alerms_effect").gameObject;
        recoveryAlarmSprite = transform.FindChild("defend_alerms_effect/star_alerms").GetComponent<UISprite>();
        comboVALUEhitNumberTxt = transform.FindChild("defend_alerms_effect/star_alerms/text").GetComponent<UILabel>();
        // Only the hit number text is moved off-screen, and the recovery alarm object around it is
        // left where it is.
        comboVALUEhitNumberTxt.transform.localPosition = UI_HIDE_POS;

        // バフデバフ表示数
        countFriendBadStatus = 0;
        (new List<GameObject>()).Add(transform.FindChild("buff_log").gameObject);
        // After the two increments, countFriendBadStatus is 2, which matches the buff and debuff
        // logs added below.
        countFriendBadStatus++;
        (new List<GameObject>()).Add(transform.FindChild("debuff_log").gameObject);
        countFriendBadStatus++;
        bfuffDebfuffLogObjs = new List<UILabel>();
        // In this list, index 0 is the buff label and index 1 is the debuff label, each paired
        // with its own background TweenAlpha.
        bfuffDebfuffLogObjs.Add(transform.FindChild("buff_log/LabelMsg").GetComponent<UILabel>());
        buffAlphaObj = transform.FindChild("buff_log/bg").GetComponent<TweenAlpha>();
        bfuffDebfuffLogObjs.Add(transform.FindChild("debuff_log/LabelMsg").GetComponent<UILabel>());
        debuffAlphaObj = transform.FindChild("debuff_log/bg").GetComponent<TweenAlpha>();

        // 自軍オーダーバー
        friendClassIcon = transform.FindChild("order_bars/order_bar/icons/friend").GetComponent<CommonUIClassIcon>();
        // The friend icon takes the same atlas as the cut-in shell sprite.
        friendClassIcon.SetAtlas(shellSpriteObj.GetComponent<UISprite>().atlas);
        friendOrderBarObj = transform.FindChild("order_bars/order_bar/Stamina/STA_num");
        friendOrderBarObj.localPosition = UI_HIDE_POS;
        // The world position is read after the move, so friendOrderBarPos holds the hidden
        // position, not the bar's layout position.
        friendOrderBarPos = friendOrderBarObj.position;

        // 敵軍オーダーバー
        enemyClassIcon = transform.FindChild("order_bars/order_bar/icons/enemy").GetComponent<CommonUIClassIcon>();
        enemyOrderBarObj = transform.FindChild("order_bars/order_bar/HP_text");
        enemyOrderBarObj.localPosition = UI_HIDE_POS;
        enemyOrderBarPos = enemyOrderBarObj.position;
        enemyOrderBar = transform.FindChild("order_bars/order_bar").GetComponent<ToggleTweenAlpha>();
        enemyOrderBar.gameObject.SetActive(PlayerPrefs.GetInt("EnemyBack", 0) != 0);
        enemyOrderBar.hideAlpha = 0.43f;
        enemyOrderBar.startAlpha = 1.5f;
        // enemyOrderBarColor takes the bar's local position before the bar is moved to
        // UI_HIDE_POS, so the original placement is kept.
        enemyOrderBarColor = enemyOrderBar.transform.localPosition;
        enemyOrderBar.transform.localPosition = UI_HIDE_POS;
        // クラスアイコン
        GameObject friendClassIconPrefab = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_COMMON_CLASS_ICON, typeof(GameObject), PlayerPrefs.GetInt("DlLoader_ResourceOnLoad") == 0, null)) as GameObject;
        // The instantiated icon is parented under the bar's icons node and reset to unit scale at
        // the origin. enemyClassIcon then points to this new instance instead of the icon found
        // earlier under icons/enemy.
        friendClassIconPrefab.transform.parent = enemyOrderBar.transform.FindChild("icons");
        friendClassIconPrefab.transform.localScale = Vector3.one;
        friendClassIconPrefab.transform.localPosition = Vector3.zero;
        enemyClassIcon = friendClassIconPrefab.GetComponent<CommonUIClassIcon>();
        enemyClassIcon.SetAtlas(shellSpriteObj.GetComponent<UISprite>().atlas);

        // バフデバフの対象アイコン
        targetClassIcon = enemyOrderBar.transform.FindChild("icons/TargetBase/ClassIcon").GetComponent<UISprite>();
        // The buff and debuff target's class icon and name label live under the enemy order bar.
        targetNameObj = enemyOrderBar.transform.FindChild("name").GetComponent<UILabel>();
        // ターン数
        transform.FindChild("TurnNow/order_bars").gameObject.SetActive(PlayerPrefs.GetInt("TurnDisplay", 0) != 0);

        // ボスHPバー
        boosHp = transform.FindChild("BossUI/bg").GetComponent<UIPanel>();
        // The array has room for exactly three boss icons, which the loop below fills.
        bossIcons = new CommonUIClassIcon[3];
        bossHpBarLabel = transform.FindChild("BossUI/label").GetComponent<UILabel>();

        // The boss bar label shows the name of the first enemy unit, and is left untouched when
        // enemyUnit is null or empty.
        if (stageObject.enemyUnit != null && stageObject.enemyUnit.Length > 0) {
            bossHpBarLabel.text = stageObject.enemyUnit[0].name;
        }

        for (int i = 0; i < 3; i++) {
            // The children BossUI/icon_0 to icon_2 are read in turn. mob_hp_Icon_Obj must already
            // hold at least three slots, or the indexed store fails.
            bossIcons[i] = transform.FindChild("BossUI/icon_" + i.ToString()).transform.FindChild("ClassIcon_1").GetComponent<CommonUIClassIcon>();
            mob_hp_Icon_Obj[i] = transform.FindChild("BossUI/icon_" + i.ToString()).GetComponent<TweenAlpha>();
        }

        bossIconsList = new List<CommonUIClassIcon>();

        // カットインオブジェクト
        if (mobArrows != null && mobArrows.Length > 1) {
            // Alarm data is built only when mobArrows has two or more entries. Each entry is
            // wrapped and then hidden through HideAlarmBody, with false as its second argument.
            cutInDrawObjs = new AlarmSpriteData[mobArrows.Length];
            for (int i = 0; i < mobArrows.Length; i++) {
                cutInDrawObjs[i] = new AlarmSpriteData(mobArrows[i]);
                HideAlarmBody(cutInDrawObjs[i], false);
            }
        }

        Transform popupUiTransform = transform.FindChild("InGamePopupUI");
        if (null != popupUiTransform) {
            // When it exists, the popup UI is moved under the dead node and centred there.
            popupUiTransform.parent = transform.FindChild("dead");
            popupUiTransform.localPosition = Vector3.zero;
        }
        // The stage title is set up last, after every field above has been found.
        InitStageTitle();
    }
}
