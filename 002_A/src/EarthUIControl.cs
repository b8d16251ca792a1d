/*
 * Drives a three-level menu over the earth map: a column of world buttons, a column of stage
 * buttons for the chosen world, and a stage-ready panel over them. Awake builds every button from
 * prefabs and wires clicks by method name. OnEnable copies the stage scores once and derives the
 * last and next stage IDs, which decide which difficulty tabs, worlds and stages are shown,
 * locked, cleared or blinking. SetState is the only writer of the current view; it tweens both
 * columns and shows or hides the ready panel through delayed Invoke calls. Selection runs from
 * TouchWorldButton through SetSelectedWorld into ShowStages, then into SetSelectedStage, which
 * re-selects the world first; the chosen difficulty lives in MainManager.stageHardLevel and is
 * read by nearly every refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class EarthUIControl : MonoBehaviour
{
#region CONSTANT
    private const float HEIGHT_TO_HIDE_WORLD_BUTTON = 224f;
    
    /// <summary>
    /// Current view. NONE is the field's default, so the first SetState(SHOW_WORLD) runs with
    /// prevState NONE and skips the stage-column hide tween and its delay.
    /// </summary>
    public enum STATE
    {
        NONE,
        SHOW_WORLD,
        SHOW_STAGE,
        SHOW_STAGE_READY,
    }
    
    /// <summary>
    /// Look of one stage button; UpdateBtnEffect first resets every decoration, then each value
    /// adds at most one extra highlight, banner or lock.
    /// </summary>
    private enum BUTTON_STATE
    {
        NONE,
        SELECTED,
        NEXT_BLINK,
        LOCK,
    }
    
    /// <summary>
    /// These strings name private methods for MonoBehaviour.Invoke and IsInvoking, so renaming
    /// those methods silently stops the calls. The first holds the name of ShowStageReadyForInvoke
    /// and runs when entering the ready view; the second holds HideStageReadyForInvoke. While
    /// either is pending, TouchDimLayer and isShowStageReadyWindow change no state.
    /// </summary>
    private const string HIDE_WORLD_BUTTON_CALLBACK_FUNC = "ShowStageReadyForInvoke";
    private const string HIDE_STAGE_BUTTON_CALLBACK_FUNC = "HideStageReadyForInvoke";

    /// <summary>
    /// Sprite names put on a world button's bg_select: ON for the selected world, OFF restored when
    /// it is deselected.
    /// </summary>
    private const string WORLD_BUTTON_ON = "gui_stage_btn_world_00";
    private const string WORLD_BUTTON_OFF = "gui_stage_btn_world_01";
    
    private const string STAGE_BUTTON_ON = "gui_stage_btn_stage_00";
    private const string STAGE_BUTTON_OFF = "gui_stage_btn_stage_01";
    
    /// <summary>
    /// Fix how many buttons Awake creates; worldButtonDic is keyed 0..4 and stageButtonDic 0..10.
    /// On difficulty 2, worlds with index 3 and 4 are hidden.
    /// </summary>
    private const int WORLD_COUNT = 5;
    private const int STAGE_PER_WORLD_COUNT = 11;
    
    /// <summary>
    /// Stage column targets in SetState: START is the visible spot, HIDE_POS_Y drops the column
    /// away for the world view, and HIDE_POS_X slides it left for the ready view.
    /// </summary>
    private const float STAGE_BUTTON_START_POS_X = 123.0f;
    private const float STAGE_BUTTON_HIDE_POS_X = -123.0f;
    private const float STAGE_BUTTON_START_POS_Y = -286.0f;
    private const float STAGE_BUTTON_HIDE_POS_Y = -1058.0f;

    private const float STAGE_BUTTON_SPACING_HIDE = 107.0f;
    private const float STAGE_BUTTON_SPACING_SHOW = 270.0f;
#endregion
    
#region MEMBER VA
    /// <summary>
    /// Written only by SetState, which ignores a request for the state already held.
    /// </summary>
    private STATE uiState;
    /// <summary>
    /// Copy of Network's stage scores keyed by map ID; null until LoadStageData fills it once.
    /// ShowStages adds zero-score entries for the next stage when it has none.
    /// </summary>
    private Dictionary<int, LobbyAreaStageListCommand.StageScoreData> loadedStageDataMap;
    
    private GameObject stageParentObj;
    private ToggleTweenAlpha worldParentButtonTween;
    
    private StageReadyUIControl stageReadyUI;
    private NewEarthMap newEartMap;
    private GameObject worldParentButtonObj;
    
    private ToggleTweenAlpha stageParentAlphaTween;
    private ToggleTweenPosition stageParentPosTween;
    
    private Transform hardLevelBtnParent;
    private Transform nightmareLevelBtnParent;

    /// <summary>
    /// Set in Awake when the screen's width-to-height ratio is at or below the ratio from
    /// CONSTANTS. Only then are the Center tweens fetched, and only then do the ready-panel Invoke
    /// targets use them; otherwise they stay null and are not touched.
    /// </summary>
    private bool isResolution_UI_Mode;
    /// <summary>
    /// Map ID after the last cleared stage. UpdateLastStage sets it equal to lastStageMapID when
    /// the last stage has NextID 0; that equality then counts as "every stage cleared": ShowStages
    /// marks all slots cleared and SetSelectedStage skips its open check.
    /// </summary>
    private int nextStageMapID;
    private int lastStageMapID;
    
    /// <summary>
    /// Tab whose guide point was shown when a new difficulty opened; while it is set, any tab touch
    /// hides that guide and the mask.
    /// </summary>
    private Transform newOpenedTabTransform;
    
    /// <summary>
    /// Currently highlighted buttons, compared by reference so that selecting the same button again
    /// does nothing.
    /// </summary>
    private GameObject selectedWorldButtonObj;
    private GameObject selectedStageButtonObj;

    public Camera uiCamera;
    public Camera fxCamera;

    /// <summary>
    /// Title colours for an unselected and the selected difficulty tab.
    /// </summary>
    private readonly Color COLOR_BUTTON_OFF
        = new Color(170.0f / 255.0f, 129.0f / 255.0f, 92.0f / 255.0f);
    private readonly Color COLOR_BUTTON_ON
        = new Color(139f / 255.0f, 37.0f / 255.0f, 0.0f / 255.0f);
    
    /// <summary>
    /// Stage buttons are keyed by slot 0..10, but ShowStages renames the GameObjects to map IDs,
    /// which TouchStageButton and UpdateBtnEffect parse back. The three tab dictionaries are keyed
    /// by difficulty 0..2.
    /// </summary>
    private Dictionary<int, GameObject>    worldButtonDic = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject>    stageButtonDic = new Dictionary<int, GameObject>();
    private Dictionary<int, Transform>    tabButtonDic = new Dictionary<int, Transform>();
    private Dictionary<int, GameObject> maskDic = new Dictionary<int, GameObject>();
    private Dictionary<int, UILabel> stageStateLabelDic = new Dictionary<int, UILabel>();
    
    /// <summary>
    /// -1 means not yet computed; TouchStageLevelTab fills it on the first tab touch and reuses it
    /// afterwards.
    /// </summary>
    private int maxHardLevel = -1;
    /// <summary>
    /// Per map ID flags rebuilt by ShowStages and read by UpdateBtnEffect through the button's
    /// name; a name missing from them reads as false.
    /// </summary>
    private Dictionary<int, bool> stageBossInfoDic = new Dictionary<int, bool>();
    private Dictionary<int, bool> stageClearInfoDic = new Dictionary<int, bool>();
    /// <summary>
    /// World index forced to show its lock while the unlock effect plays; -1 means none. Written by
    /// SetWorldButtonLock and ResetWorldButtonLockForInvoke.
    /// </summary>
    private int lockedWorldIndex = -1;
#endregion

#region MONO CALLBACKS
    /// <summary>
    /// Builds all buttons and the ready panel once and highlights the stored difficulty. Later
    /// methods reach children by fixed path names, so the prefab hierarchy must keep them.
    /// </summary>
    private void Awake()
    {
        // The cast keeps width/height from being an integer division; a 1920x1080 screen gives
        // about 1.78 before the comparison.
        isResolution_UI_Mode
            = ((float)Screen.width / Screen.height <= CONSTANTS.MAX_RESOLUTION_POS_UI_MODE_WIDTH / CONSTANTS.MAX_RESOLUTION_POS_UI_MODE_HEIGHT);
        
        if ( true == isResolution_UI_Mode )
        {
            // Both tweens sit on the same Center object; they are fetched only in this mode,
            // matching the guard in the two ready-panel Invoke targets.
            stageParentAlphaTween = this.transform.FindChild("Anchor_return/Center").GetComponent<ToggleTweenAlpha>();
            stageParentPosTween = this.transform.FindChild("Anchor_return/Center").GetComponent<ToggleTweenPosition>();
        }

        //-- Set World Parent Button 
        worldParentButtonObj 
                = this.transform.FindChild("Anchor_return/world").gameObject;
        // The world panel stays hidden until SetState(SHOW_WORLD) activates it.
        worldParentButtonObj.SetActive(false);
        
        newEartMap = AbstractGlobalInstance<NewEarthMap>.GetGlobalInstance();
        
        var worldButtonPrefab = ResourceManager.Instance.Load(CONSTANTS.PREFAB_EARTH_UI_WORLD_BTN, typeof(GameObject), true) as GameObject;
        var worldButtonParent = this.transform.FindChild("Anchor_return/world/List");
        // The first world sits at y 152 and each next one 155 higher: index 0 at 152, index 4 at
        // 772. MoveWorldButtons uses the same base and spacing, so its tweens land on these rows.
        Vector3 pos = new Vector3(-377.0f, 152.0f, 0.0f);
        float worldSpacing = 155.0f;
        for ( int i = 0; i < WORLD_COUNT; i++ )
        {
            var worldButtonObj = Object.Instantiate(worldButtonPrefab) as GameObject;
            // TouchWorldButton parses this name back with int.Parse, so the name must stay the
            // plain index.
            worldButtonObj.name = i.ToString();
            worldButtonObj.transform.parent     = worldButtonParent;
            worldButtonObj.transform.localScale = Vector3.one;
            var tweenButton = worldButtonObj.GetComponent<UI_TweenScaleButton>();
            if ( null == tweenButton )
            {
                tweenButton = worldButtonObj.AddComponent<UI_TweenScaleButton>();
            }
            // The click reaches this component by method name, so TouchWorldButton must keep its
            // name and signature.
            tweenButton.SetOnClickFunction(gameObject, "TouchWorldButton");
            tweenButton.SetTouchSound(CONSTANTS.SOUND_WORLD_TURN);
            worldButtonObj.transform.localPosition = pos;
            pos.y += worldSpacing;
            
            worldButtonDic.Add(i, worldButtonObj);
        }
        
        //-- Set Stage Parent Button
        var stageButtonPrefab = ResourceManager.Instance.Load(CONSTANTS.PREFAB_EARTH_UI_STAGE_BTN, typeof(GameObject), true) as GameObject;
        
        stageParentObj = this.transform.FindChild("Anchor_return/stage").gameObject;
        var stageParentAlpha = stageParentObj.GetComponent<ToggleTweenAlpha>();
        if ( null == stageParentAlpha )
        {
            stageParentAlpha = stageParentObj.AddComponent<ToggleTweenAlpha>();
        }
        // SetState passes the same list when it has to add this component itself.
        stageParentAlpha.setExceptArray(new string[]
        {
            ".",
            "Anchor_return",
            "Center",
            "02_Stage_UI_filter",
            "10",
        });
        
        // Slot 0 starts at (123, -286) and each next slot is 270 higher, so slot 10 sits at y
        // 2414.
        pos = new Vector3(123.0f, -286.0f, 0.0f);
        float stageSpacing = 270.0f;
        
        for ( int i = 0; i < STAGE_PER_WORLD_COUNT; i++ )
        {
            var stageButtonObj = Object.Instantiate(stageButtonPrefab) as GameObject;
            stageButtonObj.transform.parent     = stageParentObj.transform;
            stageButtonObj.transform.localScale = Vector3.one;
            stageButtonObj.transform.localPosition = pos;
            
            // The last slot is labelled "?"; slots 0..9 show 1..10.
            if ( i == STAGE_PER_WORLD_COUNT - 1 )
            {
                stageButtonObj.transform.FindChild("lbl_stage").GetComponent<UILabel>().text = "?";
            }
            else
            {
                stageButtonObj.transform.FindChild("lbl_stage").GetComponent<UILabel>().text = (i + 1).ToString();
            }
            
            pos.y += stageSpacing;
            
            stageButtonDic.Add(i, stageButtonObj);
            
            var tweenButton = stageButtonObj.GetComponent<UI_TweenScaleButton>();
            if ( null == tweenButton )
            {
                tweenButton = stageButtonObj.AddComponent<UI_TweenScaleButton>();
            }        
            tweenButton.SetOnClickFunction(gameObject, "TouchStageButton");
        }

        // The ready panel is placed at z -10 under this object and starts inactive; its close
        // callback reaches StageReadyUIClosed by name.
        var stageReadyUIObj = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_STAGE_READY_UI, typeof(GameObject), true)) as GameObject;
        stageReadyUIObj.transform.parent     = this.transform;
        stageReadyUIObj.transform.localScale = Vector3.one;
        stageReadyUIObj.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
        this.stageReadyUI = stageReadyUIObj.GetComponent<StageReadyUIControl>();
        this.stageReadyUI.SetCloseCallback(new CallbackHandler(gameObject, "StageReadyUIClosed", true));
        stageReadyUIObj.SetActive(false);

        // Tabs are children named "0", "1", "2" with title text IDs 16, 17 and 18. Every tab
        // starts unmasked and in the OFF colour, then the stored difficulty is highlighted.
        var stageBGP = this.transform.FindChild("Anchor_return");
        int tabTitleStringID = 16;
        for ( int i = 0; i < 3; i++ )
        {
            var stageParent = stageBGP.FindChild(i.ToString());
            
            var maskSpriteObj = stageParent.FindChild("bg_select").gameObject;
            
            var textLabel   = stageParent.FindChild("lbl_title").GetComponent<UILabel>();
            textLabel.text  = GameDB.Instance.GetText(tabTitleStringID + i);

            tabButtonDic.Add(i, stageParent);

            maskDic.Add(i, maskSpriteObj);
            stageStateLabelDic.Add(i, textLabel);

            maskSpriteObj.SetActive(false);
            
            textLabel.color = COLOR_BUTTON_OFF;
        }
        
        // Only the upper bound is checked, so an index past the last tab highlights nothing.
        if ( maskDic.Count > AbstractSingleton < MainManager > .Instance.stageHardLevel )
        {
            maskDic[AbstractSingleton < MainManager > .Instance.stageHardLevel].SetActive(true);
            stageStateLabelDic[AbstractSingleton < MainManager > .Instance.stageHardLevel].color = COLOR_BUTTON_ON;
        }

        hardLevelBtnParent = this.transform.FindChild("Anchor_return/click_tap_LeftNormal");
        nightmareLevelBtnParent = this.transform.FindChild("Anchor_return/click_tap_RightNigtmare");

        string[] toastMsg = GameDB.Instance.GetStrings(41);
        this.transform.FindChild("Anchor_return/toastmesege").GetComponent<UILabel>().text 
                    = toastMsg[3];
    }
    
    /// <summary>
    /// The tab's name is parsed as the difficulty; if parsing fails, tabNum stays 0.
    /// </summary>
    public void TouchStageLevelTab(GameObject sender)
    {
        // Touching any tab dismisses the mask and guide point put up for a newly opened
        // difficulty.
        if ( null != newOpenedTabTransform )
        {
            AbstractSingleton < MainManager > .Instance.GetCommonGUIControl().HideMaskRect();
            var effectObj = AbstractSingleton < MainManager > .Instance.GetCommonGUIControl().ShowGuidePoint(false, newOpenedTabTransform, false);
        }

        int tabNum = 0;
        bool result = int.TryParse(sender.name, out tabNum);

        // The highest difficulty allowed is that of the last cleared stage, raised to the next
        // stage's level if one exists. Example: last stage at level 0 whose next is at level 1
        // gives 1, so tab 2 is refused. The value is cached for later touches.
        if ( -1 == maxHardLevel )
        {
            GameDB.Maps lastMaps;
            if ( GameDB.Instance.GetData(Network.Instance.GetMyInfo().lastStage, out lastMaps) )
            {
                maxHardLevel = lastMaps.HardLevel;
                
                GameDB.Maps nextMaps;
                if ( GameDB.Instance.GetData(lastMaps.NextID, out nextMaps) )
                {
                    maxHardLevel = nextMaps.HardLevel;
                }
            }
        }
        
        if ( maxHardLevel < tabNum )
        {
            // The popup formats text 18 with the name text 17 + tabNum - 1; for tab 2 that is text
            // 18.
            AbstractSingleton < MainManager > .Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(20), string.Format(GameDB.Instance.GetText(18), GameDB.Instance.GetText(17 + tabNum - 1)), true); 
        }
        else
        {
            ChangeStageLevelTab(tabNum);
        }
        // Map touch is re-enabled whether or not the tab changed.
        newEartMap.SetEnableTouch(true);
    }
    
    /// <summary>
    /// Refreshes the map, the world buttons and their banners, then asks for the world view;
    /// SetState does nothing if that view is already showing.
    /// </summary>
    public void InitializeAndShow()
    {
        newEartMap.InitializeAndShow();
        UpdateWorldButtons();
        UpdateStageButtons();
        
        SetState(STATE.SHOW_WORLD);
    }
    
    /// <summary>
    /// Does nothing when the tab is already selected. The new level is stored before
    /// InitializeAndShow so every refresh reads it.
    /// </summary>
    public void ChangeStageLevelTab(int uiIndex)
    {
        if ( AbstractSingleton < MainManager > .Instance.stageHardLevel != uiIndex )
        {
            AbstractSingleton < Logger > .Instance.DE_LOG("ChangeTab : " + uiIndex);
            
            if ( maskDic.Count > AbstractSingleton < MainManager > .Instance.stageHardLevel )
            {
                maskDic[AbstractSingleton < MainManager > .Instance.stageHardLevel].SetActive(false);
                stageStateLabelDic[AbstractSingleton < MainManager > .Instance.stageHardLevel].color = COLOR_BUTTON_OFF;
            }

            if ( maskDic.Count > uiIndex )
            {
                maskDic[uiIndex].SetActive(true);
                stageStateLabelDic[uiIndex].color = COLOR_BUTTON_ON;
            }
            
            // The nightmare button group is placed on screen only for tab 2 and parked at
            // UI_HIDE_POS otherwise.
            Vector3 localTabPoS;
            if ( uiIndex == 2 )
            {
                localTabPoS = Vector3.zero;
            }
            else
            {
                localTabPoS = InGameUIControl.UI_HIDE_POS;
            }
                
            nightmareLevelBtnParent.localPosition = localTabPoS;
            
            AbstractSingleton < MainManager > .Instance.stageHardLevel = uiIndex;

            InitializeAndShow();
        }
    }

    /// <summary>
    /// Walks the world buttons, not the stage buttons: each gets the first map ID of its world at
    /// the current difficulty, and the banner shows only on the world whose first stage is the next
    /// stage.
    /// </summary>
    public void UpdateStageButtons()
    {
        foreach ( var item in worldButtonDic )
        {
            int mapID = GameDB.Instance.GetMapID(item.Key + 1, 1, AbstractSingleton < MainManager > .Instance.stageHardLevel);
            UpdateWorldButtonNextInfo(item.Value, mapID);
        }
    }

    /// <summary>
    /// Rises to 1.05 at 70% of the time and settles at 1.0, so tweens using it overshoot their
    /// target by 5% and then come back. A new curve is built on each call.
    /// </summary>
    private AnimationCurve GetFxJumpEaseCurve()
    {
        Keyframe[] keys = new Keyframe[3];
        keys[0] = new Keyframe(0.0f, 0.0f, 0.0f, 2.5f);
        keys[1] = new Keyframe(0.7f, 1.05f, 0.0f, 0.0f);
        keys[2] = new Keyframe(1.0f, 1.0f, 0.0f, 0.0f);
        AnimationCurve curve = new AnimationCurve(keys);
        return curve;
    }

    /// <summary>
    /// Loading is skipped after the first enable; SetState does nothing if the view is already
    /// SHOW_WORLD from an earlier enable.
    /// </summary>
    private void OnEnable()
    {
        LoadStageData();
        SetState(STATE.SHOW_WORLD);
        UpdateStageButtons();
    }
#endregion

#region SHOW WORLD
    /// <summary>
    /// Runs its body only once; later enables reuse the copy.
    /// </summary>
    private void LoadStageData()
    {
        if ( null != loadedStageDataMap )
        {
            return;
        }
        loadedStageDataMap = new Dictionary<int, LobbyAreaStageListCommand.StageScoreData>(Network.Instance.GetStageDataMap());
        UpdateLastStage(Network.Instance.GetMyInfo().lastStage);
    }

    /// <summary>
    /// Derives the next stage from the last cleared one and lays out the difficulty tabs for it.
    /// </summary>
    private void UpdateLastStage(int lastStageMapID)
    {
        AbstractSingleton < Logger > .Instance.DE_LOG("UpdateLastStage : " + lastStageMapID);
        this.lastStageMapID = lastStageMapID;

        GameDB.Maps lastMaps;
        GameDB.Instance.GetData(lastStageMapID, out lastMaps);
        nextStageMapID = lastMaps.NextID;
        if ( 0 == nextStageMapID )
        {
            nextStageMapID = lastStageMapID;
        }

        GameDB.Maps nextMaps;
        GameDB.Instance.GetData(nextStageMapID, out nextMaps);

        // Tabs up to the next stage's difficulty are stacked 80 apart and the rest are parked.
        // Example: next at level 1 places tab 0 at y 0 and tab 1 at y -80, and openedTabCount is
        // 2.
        int openedTabCount = 0;
        foreach ( var tab in tabButtonDic )
        {
            if ( tab.Key <= nextMaps.HardLevel )
            {
                tab.Value.localPosition = new Vector3(0.0f, 0.0f - 80.0f * tab.Key, 0.0f);
                openedTabCount++;
            }
            else
            {
                tab.Value.localPosition = InGameUIControl.UI_HIDE_POS;
            }
        }

        Vector3 levelBtnPos;
        // The hard-level button group is shown at y -240 only once the next stage is at difficulty
        // 2 or higher.
        if ( nextMaps.HardLevel >= 2 )
        {
            levelBtnPos = new Vector3(0.0f, -240.0f, 0.0f);
        }
        else
        {
            levelBtnPos = InGameUIControl.UI_HIDE_POS;
        }
        hardLevelBtnParent.localPosition = levelBtnPos;

        // Background height grows 80 per opened tab: one tab gives 100, two give 180, three give
        // 260.
        this.transform.FindChild("Anchor_return").GetComponent<UISprite>().height
            = Mathf.CeilToInt(100.0f + 80.0f * (openedTabCount - 1));

        // Difficulty 0 never counts as newly opened. A raise over the last stage's level is saved
        // once through Preference; the guide point appears only if that difficulty is not already
        // selected.
        if ( 0 != nextMaps.HardLevel && nextMaps.HardLevel != lastMaps.HardLevel )
        {
            if ( Preference.IsNewHardLevel(nextMaps.HardLevel) )
            {
                Preference.SaveHardLevelOpened(nextMaps.HardLevel);
                if ( AbstractSingleton < MainManager > .Instance.stageHardLevel != nextMaps.HardLevel )
                {
                    newOpenedTabTransform = tabButtonDic[nextMaps.HardLevel];
                    var effectObj = AbstractSingleton < MainManager > .Instance.GetCommonGUIControl().ShowGuidePoint(true, newOpenedTabTransform, true);
                }
            }
        }

        AbstractSingleton < Logger > .Instance.DE_LOG("NextStage : " + nextStageMapID);
        UpdateWorldButtons();
    }

    /// <summary>
    /// Goes straight to difficulty 2 without the maxHardLevel check that TouchStageLevelTab makes.
    /// </summary>
    public void TouchHell(GameObject sender)
    {
        ChangeStageLevelTab(2);
    }

    /// <summary>
    /// Sets each world's titles, lock icon and touchability from its first stage at the current
    /// difficulty, measured against the next stage.
    /// </summary>
    private void UpdateWorldButtons()
    {
        GameDB.Maps nextMaps;
        GameDB.Instance.GetData(nextStageMapID, out nextMaps);
        int nextAreaNumber = nextMaps.AreaNumber;
        int nextHardLevel = nextMaps.HardLevel;
        AbstractSingleton < Logger > .Instance.DE_LOG("NextStage : " + nextStageMapID + " / AreaNumber : " + nextAreaNumber + " / HardLevel : " + nextHardLevel);

        foreach ( var item in worldButtonDic )
        {
            GameObject btnObj = item.Value;
            bool isLocked = true;
            int worldNumber = item.Key + 1;
            // On difficulty 2 only world numbers 1 to 3 are shown; MoveWorldButtons makes the same
            // cut with index 3 and up.
            if ( AbstractSingleton < MainManager > .Instance.stageHardLevel == 2 )
            {
                if ( 3 < worldNumber )
                {
                    if ( btnObj.activeInHierarchy )
                    {
                        btnObj.SetActive(false);
                    }
                    continue;
                }
            }
            if ( false == btnObj.activeInHierarchy )
            {
                btnObj.SetActive(true);
            }

            int mapID = GameDB.Instance.GetMapID(worldNumber, 1, AbstractSingleton < MainManager > .Instance.stageHardLevel);
            string[] str = GameDB.Instance.GetMapName(mapID);
            // Title and subtitle are the first two entries GetMapName returns.
            btnObj.transform.FindChild("txt_title").GetComponent<UILabel>().text = str[0].ToString();
            btnObj.transform.FindChild("txt_sub_title").GetComponent<UILabel>().text = str[1].ToString();

            GameDB.Maps maps;
            // Stays locked unless the map exists and is opened. It then unlocks when its
            // difficulty is below the next stage's, or equal with index below the next AreaNumber.
            // Example: next stage in area 3 at level 1 unlocks indices 0..2 on level 1, and every
            // opened world on level 0.
            if ( GameDB.Instance.GetData(mapID, out maps) && maps.isOpened )
            {
                if ( maps.HardLevel > nextHardLevel || 
                        maps.HardLevel >= nextHardLevel && item.Key > nextAreaNumber - 1 )
                {
                    isLocked = true;
                }
                else
                {
                    isLocked = false;
                }
            }

            // The unlock-effect override wins over the computed lock.
            if ( lockedWorldIndex == item.Key )
            {
                isLocked = true;
            }

            btnObj.transform.FindChild("stage_lock").gameObject.SetActive(isLocked);
            // Touch follows isOpened alone, so an opened world that shows the lock can still be
            // tapped; SetSelectedWorld then rejects it unless IsOpenedBy passes.
            btnObj.GetComponent<UI_TweenScaleButton>().EnableTouch(maps.isOpened);
        }
    }

    public void TouchWorldButton(GameObject sender)
    {
        if ( null == sender )
        {
            return;
        }
        AbstractSingleton < Logger > .Instance.DE_LOG("TouchWorldButton : " + sender.name);
        
        // Sender names come from Awake as plain indices; any other name makes int.Parse throw.
        var worldIndex = int.Parse(sender.name);

        SetSelectedWorld(worldIndex);
        var result = newEartMap.SettingWorld(worldIndex, 0.0f, 0.5f);
        
        // Only world index 0 also enters a scene, named by the scene prefix plus the button name
        // "0".
        if ( 0 == worldIndex )
        {
            AbstractSingleton < MainManager > .Instance.EnterMapWithCheckingHistory(CONSTANTS.SCENE_MAP_NEW_EARTH + sender.name);
        }
    }

    /// <summary>
    /// Fills the 11 stage slots with consecutive map IDs and classifies each slot. It returns the
    /// next stage's map ID when that stage falls in this world, otherwise the mapID passed in.
    /// </summary>
    public int ShowStages(int mapID, bool isOpenedWorld = false, int worldIndex = 0)
    {
        AbstractSingleton < Logger > .Instance.DE_LOG("ShowStages / MID : " + mapID + " / isOpened = " + isOpenedWorld.ToString() + " / WorldIndex : " + worldIndex);
        int selectedMapID = 0;
        stageBossInfoDic.Clear();
        stageClearInfoDic.Clear();
        selectedMapID = mapID;

        foreach ( var item in stageButtonDic )
        {
            var bgButton = item.Value.transform;
            // Slot 0 recomputes the world's first map ID, overriding the argument; each later slot
            // is the previous ID plus one. Example: a first ID of 1001 fills slots with 1001
            // through 1011.
            if ( 0 == item.Key )
            {
                mapID = GameDB.Instance.GetMapID(worldIndex + 1, 1, AbstractSingleton < MainManager > .Instance.stageHardLevel);
                bgButton.FindChild("banner_stage_select").gameObject.SetActive(isOpenedWorld);
            }
            else
            {
                bgButton.FindChild("banner_stage_select").gameObject.SetActive(false);
            }
            // The button is renamed to its map ID; TouchStageButton and UpdateBtnEffect parse this
            // name.
            bgButton.name = mapID.ToString();

            LobbyAreaStageListCommand.StageScoreData scoreData;
            GameDB.Maps maps;
            GameDB.Instance.GetData(mapID, out maps);
            bool isBoss = maps.isRaidType();
            bool isCleared = false;
            BUTTON_STATE buttonState = BUTTON_STATE.NONE;

            // The next stage blinks only while a later stage exists. A zero-score entry is added
            // if the scores lack it, so the ready panel has data for it.
            if ( nextStageMapID != lastStageMapID && nextStageMapID == mapID )
            {
                if ( Logger.ENABLE_LOG )
                {
                    AbstractSingleton < Logger > .Instance.DE_LOG("NextStage : " + nextStageMapID + " / MapID : " + mapID);
                }
                selectedMapID = mapID;
                LobbyAreaStageListCommand.StageScoreData nextData;
                if ( false == loadedStageDataMap.TryGetValue(mapID, out nextData) )
                {
                    loadedStageDataMap.Add(mapID, new LobbyAreaStageListCommand.StageScoreData((short)mapID, 0, 0, 0));
                }
                buttonState = BUTTON_STATE.NEXT_BLINK;
            }
            else if ( nextStageMapID == lastStageMapID || maps.IsOpenedBy(nextStageMapID) )
            {
                if ( Logger.ENABLE_LOG )
                {
                    AbstractSingleton < Logger > .Instance.DE_LOG("ClearedStage : " + nextStageMapID + " / MapID : " + mapID);
                }
                loadedStageDataMap.TryGetValue(mapID, out scoreData);
                buttonState = BUTTON_STATE.NONE;
                int starCount = maps.GetStar(scoreData.score);
                AbstractSingleton < Logger > .Instance.DE_LOG("StarCount : " + starCount + " / Score : " + scoreData.score + " / ClearRate : " + scoreData.clearRate);
                bgButton.FindChild("stars").gameObject.SetActive(true);
                // Stars 0..2 are shown when their index is below the count, so a count of 2 shows
                // star_0 and star_1 and hides star_2.
                for ( int i = 0; i < 3; i++ )
                {
                    var starObj = bgButton.FindChild("stars/star_" + i.ToString()).gameObject;
                    if ( i < starCount )
                    {
                        if ( false == starObj.activeSelf )
                        {
                            starObj.SetActive(true);
                        }
                    }
                    else if ( starObj.activeSelf )
                    {
                        starObj.SetActive(false);
                    }
                }
                isCleared = true;
            }
            else
            {
                bgButton.FindChild("stars").gameObject.SetActive(false);
                buttonState = BUTTON_STATE.LOCK;
            }

            // Add cannot hit a duplicate here because both dictionaries were cleared above and the
            // slot IDs are consecutive.
            stageBossInfoDic.Add(mapID, isBoss);
            stageClearInfoDic.Add(mapID, isCleared);
            UpdateBtnEffect(buttonState, bgButton);
            mapID++;
        }

        return selectedMapID;
    }
#endregion

#region STAGE 
    /// <summary>
    /// The sender's name is the map ID that ShowStages gave it, so stageIndex holds a map ID.
    /// </summary>
    public void TouchStageButton(GameObject sender)
    {
        if ( null == sender )
        {
            return;
        }

        var stageIndex = int.Parse(sender.name);
        
        SetSelectedStage(stageIndex);
        // Only the value 1 also enters a scene, named by the scene prefix plus that name.
        if ( 1 == stageIndex )
        {
            AbstractSingleton < MainManager > .Instance.EnterMapWithCheckingHistory(CONSTANTS.SCENE_MAP_NEW_EARTH + sender.name);
        }
    }

    /// <summary>
    /// Highlights a world and shows its stages. It returns early when the world has no map at this
    /// difficulty, is not opened by the next stage, or is already selected.
    /// </summary>
    public void SetSelectedWorld(int worldIndex)
    {
        var mapID = GameDB.Instance.GetMapID(worldIndex + 1, 1, AbstractSingleton < MainManager > .Instance.stageHardLevel);
        if ( 0 == mapID )
        {
            return;
        }
        
        GameDB.Maps maps;
        GameDB.Instance.GetData(mapID, out maps);
        
        if ( false == maps.IsOpenedBy(nextStageMapID) )
        {
            AbstractSingleton < Logger > .Instance.DE_LOG("SetSelectedWorld is Invalid. : " + worldIndex);
            return;
        }

        GameObject btnObj;
        var result = worldButtonDic.TryGetValue(worldIndex, out btnObj);
        if ( null == btnObj || btnObj == selectedWorldButtonObj )
        {
            return;
        }
        
        if ( null != selectedWorldButtonObj )
        {
            selectedWorldButtonObj.transform
                    .FindChild("bg_select").GetComponent<UISprite>().spriteName
                        = WORLD_BUTTON_OFF;
            selectedWorldButtonObj.transform
                .FindChild("banner_selected").gameObject.SetActive(false);
        }
        btnObj.transform
                .FindChild("bg_select").GetComponent<UISprite>().spriteName
                        = WORLD_BUTTON_ON;
        btnObj.transform
                .FindChild("banner_selected").gameObject.SetActive(true);
        selectedWorldButtonObj = btnObj;
        // The stage selection is dropped because ShowStages reassigns every stage button next.
        selectedStageButtonObj = null;

        bool isOpenWorld = newEartMap.IsOpenedWorld(worldIndex);
        int firstMapID = GameDB.Instance.GetMapID(worldIndex + 1, 
                                                    1, 
                                                    AbstractSingleton < MainManager > .Instance.stageHardLevel);
        // In the ready view the returned stage is selected at once, so switching worlds keeps the
        // panel open. Otherwise the stage view is requested, which SetState ignores if it is
        // already showing.
        int selectedMapID = ShowStages(firstMapID, isOpenWorld, worldIndex);
        
        if ( STATE.SHOW_STAGE_READY == uiState )
        {
            SetSelectedStage(selectedMapID);
        }
        else if ( STATE.SHOW_STAGE != uiState )
        {
            SetState(STATE.SHOW_STAGE);
        }
    }

    /// <summary>
    /// The banner shows only when mapID equals the next stage and the level from setLowPlasmaLevel
    /// is positive; that level is formatted into text 19.
    /// </summary>
    public void UpdateWorldButtonNextInfo(GameObject btnObj, int mapID = 0)
    {
        if ( nextStageMapID != mapID )
        {
            btnObj.transform.FindChild("banner_info_normal").gameObject.SetActive(false);
            return;
        }

        int openLevel = NewEarthMap.setLowPlasmaLevel(mapID);
        AbstractSingleton < Logger > .Instance.DE_LOG("WorldNextInfo / MID : " + mapID + " / OpenLevel : " + openLevel);
        if ( openLevel > 0 )
        {
            btnObj.transform.FindChild("banner_info_normal").gameObject.SetActive(true);
            btnObj.transform.FindChild("banner_info_normal/lbl_title").GetComponent<UILabel>().text = GameDB.Instance.GetText(21);
            btnObj.transform.FindChild("banner_info_normal/lbl_info").GetComponent<UILabel>().text = string.Format(GameDB.Instance.GetText(19), openLevel);
        }
        else
        {
            btnObj.transform.FindChild("banner_info_normal").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// AreaNumber and StageIndex are 1-based, so a map in area 2 at stage 3 gives world 1 and slot
    /// 2.
    /// </summary>
    public void SetSelectedStage(int mapID)
    {
        GameDB.Maps maps;
        GameDB.Instance.GetData(mapID, out maps);
        int worldIndex = maps.AreaNumber - 1;
        int stageIndex = maps.StageIndex - 1;
        // The world is selected first and may rebuild the stage slots. Through ShowStages it can
        // call back into this method; that inner SetSelectedWorld finds the world already selected
        // and returns, so the chain ends.
        SetSelectedWorld(worldIndex);

        // The open check applies only while a next stage exists; the world has already been
        // switched even when the stage is refused here.
        if ( lastStageMapID != nextStageMapID )
        {
            if ( false == maps.isOpened || false == maps.IsOpenedBy(nextStageMapID) )
            {
                AbstractSingleton < Logger > .Instance.DE_LOG("SetSelectedStage is Invalid.");
                return;
            }
        }

        GameObject btnObj;
        stageButtonDic.TryGetValue(stageIndex, out btnObj);
        if ( null == btnObj || btnObj == selectedStageButtonObj )
        {
            return;
        }

        // The previous button returns to blinking if it is the next stage, otherwise to plain.
        if ( null != selectedStageButtonObj )
        {
            if ( nextStageMapID == int.Parse(selectedStageButtonObj.name) )
            {
                UpdateBtnEffect(BUTTON_STATE.NEXT_BLINK, selectedStageButtonObj.transform);
            }
            else
            {
                UpdateBtnEffect(BUTTON_STATE.NONE, selectedStageButtonObj.transform);
            }
        }
        UpdateBtnEffect(BUTTON_STATE.SELECTED, btnObj.transform);
        selectedStageButtonObj = btnObj;

        // The state changes before the panel gets its data, so the show Invoke is already
        // scheduled when SetStageData runs.
        if ( STATE.SHOW_STAGE_READY != uiState )
        {
            SetState(STATE.SHOW_STAGE_READY);
        }

        if ( null != stageReadyUI )
        {
            stageReadyUI.SetStageData(mapID, LoadStageInfoAt(mapID));
        }
    }

    /// <summary>
    /// The argument is a map ID, since SetSelectedStage passes mapID. A missing key returns the
    /// default value.
    /// </summary>
    private LobbyAreaStageListCommand.StageScoreData LoadStageInfoAt(int stageIndex)
    {
        LobbyAreaStageListCommand.StageScoreData data;
        var result = loadedStageDataMap.TryGetValue(stageIndex, out data);
        return data;
    }
#endregion

#region STATE
    /// <summary>
    /// Switches views: sets map touch and world panel visibility, tweens both columns and schedules
    /// the ready panel's show or hide.
    /// </summary>
    public void SetState(STATE newState)
    {
        if ( uiState == newState )
        {
            return;
        }

        STATE prevState = uiState;
        uiState = newState;
        // Map touch is off only while the ready panel is up, and the world panel is active only on
        // the world view.
        newEartMap.SetEnableTouch(STATE.SHOW_STAGE_READY != newState);
        worldParentButtonObj.SetActive(STATE.SHOW_WORLD == newState);

        if ( STATE.SHOW_WORLD == uiState )
        {
            float duration = 0.3f;
            float delay = 0.0f;
            // Coming from another view, the ready panel is hidden and the stage column drops to
            // the hidden Y after 0.2 s. From NONE the column is not tweened.
            if ( STATE.NONE != prevState )
            {
                delay = 0.2f;
                if ( null != stageReadyUI )
                {
                    if ( stageReadyUI.gameObject.activeInHierarchy )
                    {
                        // Invoke defers the call rather than making it directly, so IsInvoking
                        // reports it as pending until it runs.
                        base.Invoke(HIDE_STAGE_BUTTON_CALLBACK_FUNC, 0.0f);
                    }
                }
                Vector3 fromPos = stageParentObj.transform.localPosition;
                var tweenPosition = stageParentObj.GetComponent<TweenPosition>();
                if ( null == tweenPosition )
                {
                    tweenPosition = stageParentObj.AddComponent<TweenPosition>();
                }
                tweenPosition.from = fromPos;
                tweenPosition.to = new Vector3(STAGE_BUTTON_START_POS_X, STAGE_BUTTON_HIDE_POS_Y, 0.0f);
                tweenPosition.duration = 0.3f;
                tweenPosition.delay = delay;
                tweenPosition.animationCurve = GetFxJumpEaseCurve();
                tweenPosition.Reset();
                tweenPosition.Play();
            }

            if ( null != selectedWorldButtonObj )
            {
                selectedWorldButtonObj.transform.FindChild("bg_select").GetComponent<UISprite>().spriteName = WORLD_BUTTON_OFF;
                selectedWorldButtonObj.transform.FindChild("banner_selected").gameObject.SetActive(false);
                selectedWorldButtonObj = null;
            }
            selectedStageButtonObj = null;

            // World buttons return to x -377, the column Awake uses.
            MoveWorldButtons(true, 0.0f, -377.0f, duration);

            // Before the first stage is cleared, a mask and a guide point on world 0 lead the
            // player there.
            if ( Network.Instance.GetMyInfo().IsNoneClearFirstStage() )
            {
                AbstractSingleton < MainManager > .Instance.GetCommonGUIControl().SetMaskRect(new Rect(-387.0f, -216.0f, 774.0f, 398.0f), UIWidget.Pivot.Bottom);
                var effectNGUIObj = AbstractSingleton < MainManager > .Instance.GetCommonGUIControl().ShowGuidePoint(true, worldButtonDic[0].transform, true);
            }
        }
        else if ( STATE.SHOW_STAGE == uiState )
        {
            // The selection is cleared here because the stage view has no selected stage; the
            // button goes back to blinking or plain.
            if ( null != selectedStageButtonObj )
            {
                if ( nextStageMapID == int.Parse(selectedStageButtonObj.name) )
                {
                    UpdateBtnEffect(BUTTON_STATE.NEXT_BLINK, selectedStageButtonObj.transform);
                }
                else
                {
                    UpdateBtnEffect(BUTTON_STATE.NONE, selectedStageButtonObj.transform);
                }
                selectedStageButtonObj = null;
            }

            float delay = 0.0f;
            if ( STATE.SHOW_STAGE_READY == prevState )
            {
                if ( null != stageReadyUI )
                {
                    if ( stageReadyUI.gameObject.activeInHierarchy )
                    {
                        base.Invoke(HIDE_STAGE_BUTTON_CALLBACK_FUNC, 0.0f);
                    }
                }
                delay = 0.2f;
            }

            float duration = 0.3f;
            // World buttons move aside to x -560 while staying visible.
            MoveWorldButtons(true, 0.0f, -560.0f, duration);

            Vector3 fromPos = stageParentObj.transform.localPosition;
            var tweenPosition = stageParentObj.GetComponent<TweenPosition>();
            if ( null == tweenPosition )
            {
                tweenPosition = stageParentObj.AddComponent<TweenPosition>();
            }
            tweenPosition.from = fromPos;
            tweenPosition.to = new Vector3(STAGE_BUTTON_START_POS_X, STAGE_BUTTON_START_POS_Y, 0.0f);
            tweenPosition.duration = 0.3f;
            tweenPosition.delay = delay;
            tweenPosition.animationCurve = GetFxJumpEaseCurve();
            tweenPosition.Reset();
            tweenPosition.Play();

            // The fade-in runs only when arriving from the world view; from the ready view the
            // column was not faded out.
            if ( STATE.SHOW_STAGE_READY != prevState )
            {
                var alphaTween = stageParentObj.GetComponent<ToggleTweenAlpha>();
                if ( null == alphaTween )
                {
                    alphaTween = stageParentObj.AddComponent<ToggleTweenAlpha>();
                    alphaTween.setExceptArray(new string[]
                    {
                        ".",
                        "Anchor_return",
                        "Center",
                        "02_Stage_UI_filter",
                        "10",
                    });
                }
                alphaTween.showAlpha = 1.0f;
                alphaTween.hideAlpha = 0.0f;
                alphaTween.duration = tweenPosition.duration;
                alphaTween.delay = tweenPosition.delay;
                alphaTween.ChangeTo(true, true, null, false);
            }
        }
        else if ( STATE.SHOW_STAGE_READY == uiState )
        {
            // World buttons slide to x -800 and fade out. The stage column slides from x 123 to
            // -123 at its shown Y. The ready panel appears 0.1 s later through Invoke.
            float duration = 0.3f;
            float delay = 0.1f;
            MoveWorldButtons(false, 0.0f, -800.0f, duration);

            var tweenPosition = stageParentObj.GetComponent<TweenPosition>();
            if ( null == tweenPosition )
            {
                tweenPosition = stageParentObj.AddComponent<TweenPosition>();
            }
            tweenPosition.from = new Vector3(STAGE_BUTTON_START_POS_X, STAGE_BUTTON_START_POS_Y, 0.0f);
            tweenPosition.to = new Vector3(STAGE_BUTTON_HIDE_POS_X, STAGE_BUTTON_START_POS_Y, 0.0f);
            tweenPosition.duration = 0.3f;
            tweenPosition.delay = delay;
            tweenPosition.animationCurve = GetFxJumpEaseCurve();
            tweenPosition.Reset();
            tweenPosition.Play();

            base.Invoke(HIDE_WORLD_BUTTON_CALLBACK_FUNC, delay);
        }
    }

    /// <summary>
    /// Moves and fades each world button in turn; offsetY is not read.
    /// </summary>
    public void MoveWorldButtons(bool isShow, float offsetY, float posX, float duration)
    {
        float posY = 152.0f;
        float spacing = 155.0f;
        float delay = 0.0f;

        foreach ( var item in worldButtonDic )
        {
            int worldIndex = item.Key;
            GameObject btnObj = item.Value;
            // On difficulty 2, indices 3 and 4 are switched off and skip the tween, so spacing
            // continues only over the remaining buttons.
            if ( AbstractSingleton < MainManager > .Instance.stageHardLevel == 2 )
            {
                if ( 3 <= worldIndex )
                {
                    if ( btnObj.activeInHierarchy )
                    {
                        btnObj.SetActive(false);
                    }
                    continue;
                }
            }
            if ( false == btnObj.activeInHierarchy )
            {
                btnObj.SetActive(true);
            }

            var tweenPosition = btnObj.GetComponent<TweenPosition>();
            if ( null == tweenPosition )
            {
                tweenPosition = btnObj.AddComponent<TweenPosition>();
            }
            tweenPosition.from = btnObj.transform.localPosition;
            tweenPosition.to = new Vector3(posX, posY, 0.0f);
            tweenPosition.duration = duration;
            tweenPosition.delay = delay;
            // Each button moves 0.05 s after the one before and fades 0.05 s after its own move
            // starts: button 0 moves at 0 and fades at 0.05, button 1 moves at 0.05 and fades at
            // 0.1.
            delay += 0.05f;
            tweenPosition.Reset();
            tweenPosition.Play();
            posY += spacing;

            var tweenAlpha = btnObj.GetComponent<ToggleTweenAlpha>();
            if ( null == tweenAlpha )
            {
                // A new alpha tween starts at alpha 0, so the first show fades in from invisible.
                tweenAlpha = btnObj.AddComponent<ToggleTweenAlpha>();
                tweenAlpha.showAlpha = 1.0f;
                tweenAlpha.hideAlpha = 0.0f;
                tweenAlpha.startAlpha = 0.0f;
            }
            tweenAlpha.duration = 0.2f;
            tweenAlpha.delay = delay;

            CallbackHandler callback;
            if ( isShow )
            {
                callback = null;
            }
            else
            {
                // On hide, the callback deactivates the button by name once its fade ends.
                callback = new CallbackHandler(gameObject, "WorldButtonTweenCallbackForHide", true);
            }
            tweenAlpha.ChangeTo(isShow, true, callback, false);

            if ( isShow )
            {
                if ( false == btnObj.activeSelf )
                {
                    btnObj.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// The data is cast to GameObject; null is ignored, and any other type throws
    /// InvalidCastException.
    /// </summary>
    public void WorldButtonTweenCallbackForHide(object data)
    {
        GameObject btnObj = (GameObject)data;
        if ( null != btnObj )
        {
            btnObj.SetActive(false);
        }
    }
#endregion

#region STAGE READY
    /// <summary>
    /// In the narrow mode the Center group fades and moves out before the panel shows, so they do
    /// not overlap.
    /// </summary>
    private void ShowStageReadyForInvoke()
    {
        if ( true == isResolution_UI_Mode )
        {
            stageParentAlphaTween.ChangeTo(false, true, null, false);
            stageParentPosTween.ChangeTo(false, null, string.Empty, false);
        }
        stageReadyUI.Show(true);
    }
    
    /// <summary>
    /// Restores the Center group before the null check, so it comes back even without a panel.
    /// </summary>
    private void HideStageReadyForInvoke()
    {
        if ( true == isResolution_UI_Mode )
        {
            stageParentAlphaTween.ChangeTo(true, true, null, false);
            stageParentPosTween.ChangeTo(true, null, string.Empty, false);
        }
        
        if ( null == stageReadyUI )
        {
            return;
        }
        stageReadyUI.Show(false);
    }

    /// <summary>
    /// Steps back one view and returns true; returns false only on the world view. From the ready
    /// view it steps back only when the panel's own check is false and no show or hide Invoke is
    /// pending; otherwise it stays put but still returns true.
    /// </summary>
    public bool isShowStageReadyWindow()
    {
        AbstractSingleton < Logger > .Instance.DE_LOG("UI FLOW State : " + uiState);

        bool result = true;
        if ( STATE.SHOW_STAGE_READY == uiState )
        { 
            if ( false == stageReadyUI.isShowStageReadyWindow() )
            {
                if ( false == base.IsInvoking(HIDE_WORLD_BUTTON_CALLBACK_FUNC) )
                {
                    if ( false == base.IsInvoking(HIDE_STAGE_BUTTON_CALLBACK_FUNC) )
                    {
                        SetState(STATE.SHOW_STAGE);
                    }
                }
            }
        }
        else if ( STATE.SHOW_STAGE == uiState )
        {
            SetState(STATE.SHOW_WORLD);
        }
        else if ( STATE.SHOW_WORLD == uiState )
        {
            result = false;
        }
        return result;
    }
#endregion

#region UTIL
    /// <summary>
    /// Resets every decoration, then applies boss icon and stars from the flags stored by
    /// ShowStages. The button's name must already be a numeric map ID, or int.Parse throws; Awake's
    /// buttons get such names only in ShowStages.
    /// </summary>
    private void UpdateBtnEffect(BUTTON_STATE buttonState, Transform btn)
    {
        btn.FindChild("bg_select").GetComponent<UISprite>().spriteName = STAGE_BUTTON_OFF;
        btn.FindChild("stage_lock").gameObject.SetActive(false);
        btn.FindChild("banner_next_eye").gameObject.SetActive(false);
        btn.FindChild("banner_selected").gameObject.SetActive(false);

        bool isBoss = false;
        stageBossInfoDic.TryGetValue(int.Parse(btn.name), out isBoss);
        btn.FindChild("stage_icon_boss").gameObject.SetActive(isBoss);

        bool isCleared = false;
        stageClearInfoDic.TryGetValue(int.Parse(btn.name), out isCleared);
        btn.FindChild("stars").gameObject.SetActive(isCleared);

        var tweenButton = btn.GetComponent<UI_TweenScaleButton>();
        // Touch is re-enabled for every state; only LOCK turns it off again.
        tweenButton.EnableTouch(true);
                            
        switch ( buttonState )
        {
        case BUTTON_STATE.NONE:
            break;
        case BUTTON_STATE.SELECTED:
            btn.FindChild("bg_select").GetComponent<UISprite>().spriteName = STAGE_BUTTON_ON;
            btn.FindChild("banner_selected").gameObject.SetActive(true);
            break;
        case BUTTON_STATE.NEXT_BLINK:
            btn.FindChild("banner_next_eye").gameObject.SetActive(true);
            if ( Network.Instance.GetMyInfo().IsNoneClearFirstStage() )
            {
                AbstractSingleton < MainManager > .Instance.GetCommonGUIControl().SetMaskRect(new Rect(-387.0f, -216.0f, 774.0f, 398.0f), UIWidget.Pivot.Bottom);
                
                // Deactivating and reactivating the guide object makes its OnDisable and OnEnable
                // run again.
                var effectNGUIObj    = AbstractSingleton < MainManager > .Instance.GetCommonGUIControl().ShowGuidePoint(true, btn, true);
                effectNGUIObj.SetActive(false);
                effectNGUIObj.SetActive(true);
            }
            break;
        case BUTTON_STATE.LOCK:
            btn.FindChild("stage_lock").gameObject.SetActive(true);
            tweenButton.EnableTouch(false);
            break;
        }
    }

    public void UpdateStageReadyUI()
    {
        AbstractSingleton < Logger > .Instance.DE_LOG("UpdateStageReadyUI");
        if ( null != stageReadyUI )
        {
            stageReadyUI.UpdateStageReady();
        }
    }
    
    /// <summary>
    /// Ignored while a show or hide Invoke is pending, so a tap cannot change state mid-transition.
    /// In the ready view it goes back to stages only if the panel allows it.
    /// </summary>
    public void TouchDimLayer(GameObject sender)
    {
        if ( true == base.IsInvoking(HIDE_WORLD_BUTTON_CALLBACK_FUNC) )
        {
            return;
        }
        if ( true == base.IsInvoking(HIDE_STAGE_BUTTON_CALLBACK_FUNC) )
        {
            return;
        }

        if ( STATE.SHOW_STAGE_READY == uiState )
        {
            if ( null != stageReadyUI )
            {
                if ( true == stageReadyUI.CanTouchDimLayer() )
                {
                    SetState(STATE.SHOW_STAGE);
                }
            }
        }
    }
    
    /// <summary>
    /// Reached through the close callback set in Awake; acts only in the ready view.
    /// </summary>
    public void StageReadyUIClosed(GameObject sender)
    {
        if ( STATE.SHOW_STAGE_READY == uiState )
        {
            SetState(STATE.SHOW_STAGE);
        }
    }
    
    /// <summary>
    /// Both level events only re-enable map touch.
    /// </summary>
    public void EventStageLevelDown(GameObject sender)
    {
        if ( null == newEartMap )
        {
            return;
        }
        newEartMap.SetEnableTouch(true);
    }
    
    public void EventStageLevelUp(GameObject sender)
    {
        if ( null == newEartMap )
        {
            return;
        }
        newEartMap.SetEnableTouch(true);
    }

    /// <summary>
    /// Takes a 1-based world number: world 3 maps to index 2. An unknown number returns after the
    /// sound has already played.
    /// </summary>
    public void ShowWorldUnLockEffect(int worldIndex)
    {
        AbstractSingleton < Sound > .Instance.PlayEffectSound(null, CONSTANTS.SOUND_WORLD_UNLOCK);
        worldIndex -= 1;
        GameObject btnObj;
        var result = worldButtonDic.TryGetValue(worldIndex, out btnObj);
        if ( false == result )
        {
            return;
        }
        var titleTransform = btnObj.transform.FindChild("bg_world_info/world_title_off");
        // The title's position goes through the UI camera's viewport into the effect camera's
        // world. z is set to 0, so the point lands at distance 0 from the effect camera.
        var titlePos = uiCamera.WorldToViewportPoint(titleTransform.position);
        titlePos.z = 0.0f;
        var effectObj = Object.Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_EFFECT_WORLD_UNLOCK, typeof(GameObject), true)) as GameObject;
        effectObj.transform.position = fxCamera.ViewportToWorldPoint(titlePos);

        // The forced lock set by SetWorldButtonLock is lifted 8 s later through
        // ResetWorldButtonLockForInvoke.
        base.Invoke("ResetWorldButtonLockForInvoke", 8.0f);
    }

    public void SetWorldButtonLock(int worldNumber)
    {
        // Takes a 1-based world number and stores it as an index, so world 1 locks button 0.
        lockedWorldIndex = worldNumber - 1;
        UpdateWorldButtons();
    }
    
    public void ResetWorldButtonLockForInvoke()
    {
        lockedWorldIndex = -1;
        UpdateWorldButtons();
    }
#endregion

    /// <summary>
    /// The back key steps back one view (stage ready to stages, stages to worlds); on the world
    /// view it is not handled here, so the caller closes the map.
    /// </summary>
    public bool BackKeyFunction()
    {
        // Unlike isShowStageReadyWindow, this leaves the ready view without asking the panel or
        // checking pending Invokes.
        if ( STATE.SHOW_STAGE_READY == uiState )
        {
            SetState(STATE.SHOW_STAGE);
            return true;
        }
        if ( STATE.SHOW_STAGE == uiState )
        {
            SetState(STATE.SHOW_WORLD);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Once the lobby's base is ready, the world and stage buttons show the current progress.
    /// </summary>
    public void InitBaseRoot()
    {
        // Refreshes only; the view state is left as it is.
        UpdateWorldButtons();
        UpdateStageButtons();
    }

    /// <summary>
    /// The world names show on the world view only.
    /// </summary>
    public void SetWorldNameEnable(STATE state)
    {
        foreach (GameObject btnObj in worldButtonDic.Values)
        {
            // Reads the state passed in rather than uiState, so a caller can switch names ahead of
            // a SetState.
            btnObj.transform.FindChild("bg_world_info").gameObject.SetActive(STATE.SHOW_WORLD == state);
        }
    }
}
