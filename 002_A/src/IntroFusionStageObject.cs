/*
 * Runs a scripted intro stage as one coroutine. StartGame launches IntroSceneJackMoving, which
 * loads the player's inventory and sets the UI state, then moves through a fixed sequence:
 * dialogue, waits on the player's position, toggling player input, fading NPCs out and waking
 * mobs. Each step takes its flags, IDs, timings and positions from SCENARIO settings. NPCs and
 * mobs are looked up again by network ID through Network.Instance each time a helper needs them.
 * Unless clientOnly is set, the sequence ends by sending a stage-finish message and polling
 * fusionResult, which only FinishResult changes here, before changing scene. Awake must run first
 * so that talkSystem and bgmObject are set when the coroutine uses them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroFusionStageObject : ScenarioStage
{
    public const int HATCHET_ITEM_ID = 900;

    private const int CURRENT_TALK_SCRIPT_ID   = 10;
    private const int CURRENT_MOVE_SCRIPT_ID   = 11;
    private const int CURRENT_MOB_AI_SCRIPT_ID = 12;
    private const int CURRENT_TALK_SCRIPT_ID2  = 13;
    private const int CURRENT_TALK_SCRIPT_ID3  = 14;

    private TalkSystem talkSystem;
    private GameObject bgmObject;
    /// <summary>
    /// Starts at -1, and only FinishResult assigns it. The final loop of the coroutine waits until
    /// it equals INTRO_FUSION_FINISH_RESULT_SUCCESS, so this default keeps that loop waiting unless
    /// the setting itself is -1.
    /// </summary>
    private int        fusionResult = -1;

    protected override void Awake()
    {
        // The TalkSystem is added at runtime to this same GameObject, so every StartTalk in the
        // coroutine goes through this one instance.
        talkSystem = gameObject.AddComponent<TalkSystem>();
        // GameObject.Find returns null when no active object matches the path. The coroutine
        // checks for null before each Play.
        bgmObject  = GameObject.Find(@"Sound/BGM5.wav");
    }

    /// <summary>
    /// This empty override replaces the base Start and does not call it, so no base start-up logic
    /// runs for this stage.
    /// </summary>
    protected override void Start()
    {
    }

    /// <summary>
    /// The SCENARIO integer flag is read as a boolean: any non-zero value means true.
    /// </summary>
    public override bool IsBlockedMyAction()
    {
        return SCENARIO.INTRO_FUSION_BLOCKED_MY_ACTION != 0;
    }

    public override bool IsSendingPlayerIn()
    {
        return SCENARIO.INTRO_FUSION_SEND_PLAYER_IN != 0;
    }

    public override string GetBGMFileName()
    {
        return CONSTANTS.SOUND_INTRO_BGM;
    }

    /// <summary>
    /// Switches the UI to the configured initial state first, then returns the item-verification
    /// flag, converted from int to bool.
    /// </summary>
    public override bool StartStage()
    {
        InGameUIControl.GetGlobalInstance().ChangeUIStateIfAvailable(
            (InGameUIControl.UI_STATE)SCENARIO.INTRO_FUSION_INIT_UI_STATE);

        return SCENARIO.INTRO_FUSION_VERIFY_REQUIRED_ITEMS != 0;
    }

    public override void StartGame()
    {
        // The coroutine is started by name, so the string must match the method name exactly. A
        // mismatch gives no compile-time error.
        Coroutine intro_coroutine = StartCoroutine(@"IntroSceneJackMoving");
    }

    /// <summary>
    /// network_id selects the object that receives the action, and state is used as a second
    /// network ID whose appearance and logic are changed. If any lookup or component is missing, a
    /// warning report is sent and the method returns at once, so the later steps do not run.
    /// </summary>
    private void ObjectActionByNetwork(int network_id, int state)
    {
        NetworkObject network_object = Network.Instance.FindObject(NUID.Get(network_id));
        if( network_object != null )
        {
            ActionObject action_object = network_object.GetComponent<ActionObject>();
            if( action_object != null )
            {
                // Every argument comes from SCENARIO settings or is null. Integer flags are
                // converted to bool with != 0.
                ActionObject.SetActionResult set_action_result = action_object.SetAction(
                    (ActionIndex)SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_INDEX,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_STATE != 0,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_SHOW_PICK_UI != 0,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_USING_SERVER,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_SHOW_DIALOG != 0,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_SHOW_DIALOG_HELP,
                    null,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_SYNC_WITH_SLICE,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_FORCED_HIDE,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_OPTION,
                    null,
                    SCENARIO.INTRO_FUSION_ACTION_SET_ACTION_SHOW_TUTORIAL);
            }
            else
            {
                AlvaTixReporter.SendWarningReport("ObjectActionByNetwork : invalid actionObj " + network_id,
                                                  this);
                return;
            }
        }
        else
        {
            AlvaTixReporter.SendWarningReport("ObjectActionByNetwork : invalid NetworkObject " + network_id,
                                              this);
            return;
        }

        NetworkObject network_appear_object = Network.Instance.FindObject(NUID.Get(state));
        if( network_appear_object != null )
        {
            AppearanceObject appearance_object = network_appear_object.GetComponent<AppearanceObject>();
            // Both the component and its resource body must exist; if either is missing, the
            // method takes the warning path.
            if( appearance_object != null && appearance_object.GetResourceBody() != null )
            {
                appearance_object.GetResourceBody()
                    .SetActive(SCENARIO.INTRO_FUSION_ACTION_SET_CLOSED_ITEM_RESOURCE != 0);
            }
            else
            {
                AlvaTixReporter.SendWarningReport("ObjectActionByNetwork : invalid AppearObj " + state,
                                                  this);
                return;
            }
        }
        else
        {
            AlvaTixReporter.SendWarningReport("ObjectActionByNetwork : invalid NetworkObject " + state,
                                              this);
            return;
        }

        // This is reached only when all four lookups above succeeded.
        network_appear_object.GetLogic().SetReactPlayer(SCENARIO.INTRO_FUSION_ACTION_SET_REACT != 0);
        network_appear_object.GetLogic().SetMobActive(SCENARIO.INTRO_FUSION_ACTION_SET_UPDATE_TARGET != 0);
    }

    private void DisappearNPCByNetworkID(int id, int action)
    {
        // StartCoroutine runs DisappearNPC synchronously up to its first yield. As a result, the
        // NPC's logic is deactivated and its first disappear value is set before SetUnitInfo runs
        // on the second object.
        Coroutine appear_coroutine = StartCoroutine(DisappearNPC(id));

        NetworkObject net_obj = Network.Instance.FindObject(NUID.Get(action));
        net_obj.GetLogic().SetUnitInfo(SCENARIO.INTRO_FUSION_DISAPPEAR_NPC_ISREVERSE,
                                       (AbstractLogic.ApperaType)SCENARIO.INTRO_FUSION_DISAPPEAR_NPC_APPEAR_TYPE,
                                       (ActionIndex)SCENARIO.INTRO_FUSION_DISAPPEAR_NPC_ACTION_INDEX);
    }

    private void StartMobAI(int mobID)
    {
        NetworkObject mobobj = Network.Instance.FindObject(NUID.Get(mobID));
        // The non-zero check turns the integer setting into the active flag passed to the mob's
        // logic.
        mobobj.GetLogic().SetMobActive(SCENARIO.INTRO_FUSION_START_MOD_AI != 0);
    }

    private IEnumerator IntroSceneJackMoving()
    {
        StageObject       stage_obj          = StageObject.GetGlobalInstance();
        AbstractLogic     my_logic           = stage_obj.GetMyPlayer();
        InGameUIControl   ingame_ui_control  = InGameUIControl.GetGlobalInstance();

        // The player's inventory is loaded on the player's own GameObject, using its NetworkObject
        // classID. This needs the player to have a NetworkObject component.
        InventoryBox.LoadInventoryBox(my_logic.gameObject, SCENARIO.INTRO_FUSION_LOAD_INVENTORY_INDEX,
                                      SCENARIO.INTRO_FUSION_LOAD_INVENTORY_MAX_SLOT,
                                      SCENARIO.INTRO_FUSION_LOAD_INVENTORY_BELT_MAX_SLOT,
                                      SCENARIO.INTRO_FUSION_LOAD_INVENTORY_INCREASE,
                                      my_logic.GetComponent<NetworkObject>().classID,
                                      SCENARIO.INTRO_FUSION_LOAD_INVENTORY_KIND != 0,
                                      SCENARIO.INTRO_FUSION_LOAD_INVENTORY_STATE != 0,
                                      SCENARIO.INTRO_FUSION_LOAD_INVENTORY_INSERT_ITEM_ID, null);
        ingame_ui_control.ChangeUIStateIfAvailable((InGameUIControl.UI_STATE)SCENARIO.INTRO_FUSION_COROUTINE_UI_STATE);

        ControllableObject controllable      = my_logic.GetComponent<ControllableObject>();

        if( controllable != null )
        {
            // Each numbered ENABLE/DISABLE_REASON pair is applied at one fixed point in the
            // sequence. Skipping a step leaves input in the previous state. A missing
            // ControllableObject skips all of these toggles.
            controllable.SetEnable(SCENARIO.INTRO_FUSION_COROUTINE_ENABLE != 0,
                                   (ControllableObject.DisableInputReason)SCENARIO
                                       .INTRO_FUSION_COROUTINE_DISABLE_REASON);
        }

        // The two arrays are paired by index. The loops below run over talkIDs.Length, which is 1,
        // so only the first call is ObjectActionByNetwork(10, 24112015). The later StartMobAI loop
        // covers both mob IDs.
        int[]    talkIDs = { 10 };
        int[]    mobIDs  = { 24112015, 3201 };

        // The SCENARIO indices must stay in range: 0 for talkIDs, and 0 or 1 for mobIDs. Any other
        // value throws IndexOutOfRangeException before the sequence starts.
        int currentTalkID   = talkIDs[SCENARIO.INTRO_FUSION_CURRENT_TALK_ID];
        int currentMobAIID  = mobIDs[SCENARIO.INTRO_FUSION_CURRENT_MOB_AI_ID];

        for( int talkIndex = 0; talkIndex < talkIDs.Length; talkIndex++ )
        {
            ObjectActionByNetwork(talkIDs[talkIndex], mobIDs[talkIndex]);
        }

        my_logic.SetCamearZoomOut(SCENARIO.INTRO_FUSION_SET_CAMEAR_ZOOM_OUT != 0);

        TalkSystem.TalkData talk_data = new TalkSystem.TalkData(SCENARIO.INTRO_FUSION_FIRST_TALK_ID, null, null, null);
        talkSystem.StartTalk(talk_data);

        // StartTalk receives this same TalkData instance, so the loop ends once its completed flag
        // becomes true. The flag is checked every INTRO_FUSION_WAIT_TALK_COMPLETE seconds.
        while( !talk_data.completed )
        {
            yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_WAIT_TALK_COMPLETE);
        }

        if( controllable != null )
        {
            controllable.SetEnable(SCENARIO.INTRO_FUSION_COROUTINE_ENABLE2 != 0,
                                   (ControllableObject.DisableInputReason)SCENARIO
                                       .INTRO_FUSION_COROUTINE_DISABLE_REASON2);
        }

        // The NPC is looked up by the same ID that was used as the talk target. The loop below
        // checks the distance every frame until the player is closer than the configured range.
        NetworkObject jackie_mob_ai = Network.Instance.FindObject(NUID.Get(currentTalkID));

        while( Vector3.Distance(my_logic.transform.position, jackie_mob_ai.transform.position) >=
               SCENARIO.INTRO_FUSION_DISTANCE_FROM_JACKIE )
            yield return null;

        if( controllable != null )
        {
            controllable.SetEnable(SCENARIO.INTRO_FUSION_COROUTINE_ENABLE3 != 0,
                                   (ControllableObject.DisableInputReason)SCENARIO
                                       .INTRO_FUSION_COROUTINE_DISABLE_REASON3);
        }

        talk_data = new TalkSystem.TalkData(SCENARIO.INTRO_FUSION_INTRO_TALK_ID, null, null, null);
        talkSystem.StartTalk(talk_data);

        while( !talk_data.completed )
        {
            yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_WAIT_TALK_COMPLETE);
        }

        // This extra pause runs after the dialogue ends and before the music and the NPC fade
        // start.
        yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_WAIT_STORY_COMPLETE);

        if( this.bgmObject != null )
        {
            this.bgmObject.audio.Play();
        }

        // The fade runs alongside this coroutine and is not awaited, so the next mob setup begins
        // while the NPC is still fading.
        Coroutine disappear_coroutine = StartCoroutine(DisappearNPC(currentTalkID));

        NetworkObject mob_ai_object = Network.Instance.FindObject(NUID.Get(currentMobAIID));
        mob_ai_object.GetLogic().SetUnitInfo(SCENARIO.INTRO_FUSION_MOB_AI_ISREVERSE,
                                             (AbstractLogic.ApperaType)SCENARIO.INTRO_FUSION_MOB_AI_APPEAR_TYPE,
                                             (ActionIndex)SCENARIO.INTRO_FUSION_MOB_AI_ACTION_INDEX);

        // This gives the mob time to appear, after SetUnitInfo, before its dialogue opens.
        yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_WAIT_MOB_AI_APPEAR);

        talk_data = new TalkSystem.TalkData(SCENARIO.INTRO_FUSION_MOB_AI_TALK_ID, null, null, null);
        talkSystem.StartTalk(talk_data);

        while( !talk_data.completed )
        {
            yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_WAIT_TALK_COMPLETE);
        }

        if( controllable != null )
        {
            controllable.SetEnable(SCENARIO.INTRO_FUSION_COROUTINE_ENABLE4 != 0,
                                   (ControllableObject.DisableInputReason)SCENARIO
                                       .INTRO_FUSION_COROUTINE_DISABLE_REASON4);
        }

        // The mob's activity is set from a SCENARIO flag here. StartMobAI later sets it again for
        // every mob ID.
        mob_ai_object.GetLogic().SetMobActive(SCENARIO.INTRO_FUSION_SET_MOB_ACTIVE_FALSE != 0);

        Vector3 hillPos = new Vector3(SCENARIO.INTRO_FUSION_HILL_POS_X, SCENARIO.INTRO_FUSION_HILL_POS_Y,
                                      SCENARIO.INTRO_FUSION_HILL_POS_Z);

        // The wait is checked once per frame. It ends when the player's distance to the hill point
        // drops below INTRO_FUSION_HILL_RANGE.
        while( Vector3.Distance(my_logic.transform.position, hillPos) >= SCENARIO.INTRO_FUSION_HILL_RANGE )
            yield return null;

        if( controllable != null )
        {
            controllable.SetEnable(SCENARIO.INTRO_FUSION_COROUTINE_ENABLE5 != 0,
                                   (ControllableObject.DisableInputReason)SCENARIO
                                       .INTRO_FUSION_COROUTINE_DISABLE_REASON5);
        }

        if( this.bgmObject != null )
        {
            this.bgmObject.audio.Play();
        }

        for( int index2 = 0; index2 < talkIDs.Length; index2++ )
        {
            // Each talk ID is paired with the mob ID at the same index, giving one call here
            // because talkIDs has one entry.
            DisappearNPCByNetworkID(talkIDs[index2], mobIDs[index2]);
        }

        yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_WAIT_BEFORE_WAVE);

        talk_data = new TalkSystem.TalkData(SCENARIO.INTRO_FUSION_WAVE_TALK_ID, null, null, null);
        talkSystem.StartTalk(talk_data);

        while( !talk_data.completed )
        {
            // Waves use a separate polling interval setting, INTRO_FUSION_WAIT_TALK_COMPLETE2.
            yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_WAIT_TALK_COMPLETE2);
        }

        if( controllable != null )
        {
            controllable.SetEnable(SCENARIO.INTRO_FUSION_COROUTINE_ENABLE6 != 0,
                                   (ControllableObject.DisableInputReason)SCENARIO
                                       .INTRO_FUSION_COROUTINE_DISABLE_REASON6);
        }

        for( int mobIndex = 0; mobIndex < mobIDs.Length; mobIndex++ )
        {
            // This loop runs over mobIDs.Length, so both mob IDs, 24112015 and 3201, are
            // activated.
            StartMobAI(mobIDs[mobIndex]);
        }

        // The second checkpoint reuses hillPos with its own coordinates and range settings.
        hillPos = new Vector3(SCENARIO.INTRO_FUSION_HILL_POS_X_2, SCENARIO.INTRO_FUSION_HILL_POS_Y_2,
                               SCENARIO.INTRO_FUSION_HILL_POS_Z_2);

        while( Vector3.Distance(my_logic.transform.position, hillPos) >= SCENARIO.INTRO_FUSION_HILL_RANGE2 )
            yield return null;

        if( controllable != null )
        {
            controllable.SetEnable(SCENARIO.INTRO_FUSION_COROUTINE_ENABLE7 != 0,
                                   (ControllableObject.DisableInputReason)SCENARIO
                                       .INTRO_FUSION_COROUTINE_DISABLE_REASON7);
        }

        talk_data = new TalkSystem.TalkData(SCENARIO.INTRO_FUSION_LAST_TALK_ID, null, null, null);
        talkSystem.StartTalk(talk_data);

        while( !talk_data.completed )
        {
            yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_WAIT_TALK_COMPLETE3);
        }

        // The popup's label is the item name that GameDB returns for the configured item ID. The
        // description argument is an empty string.
        ingame_ui_control.propMessagePopupManager.ShowPropPopup(
            (InGameUIControl.PROP_TYPE)SCENARIO.INTRO_FUSION_PROP_POPUP_TYPE,
            GameDB.Instance.GetItemName(SCENARIO.INTRO_FUSION_PROP_POPUP_ITEM_ID),
            "",
            SCENARIO.INTRO_FUSION_PROP_POPUP_COUNT,
            SCENARIO.INTRO_FUSION_PROP_POPUP_MAX_COUNT,
            SCENARIO.INTRO_FUSION_PROP_POPUP_MIN_COUNT, SCENARIO.INTRO_FUSION_PROP_POPUP_SHOW_COUNT != 0,
            SCENARIO.INTRO_FUSION_PROP_POPUP_ADD_MODE);

        // When clientOnly is true, no finish message is sent. The fusionResult wait below is
        // skipped as well, so the scene changes after the fixed delay.
        if( !MainManager.Instance.clientOnly )
        {
            CallbackHandler callback = new CallbackHandler(gameObject, StageConstants.FINISH_TUTORIAL_COOP_IN,
                                                           SCENARIO.INTRO_FUSION_FINISH_STAGE_USE_CALLBACK != 0);
            Network.Instance.SendStageFinish(
                SCENARIO.INTRO_FUSION_FINISH_STAGE_IS_VICTORY,
                SCENARIO.INTRO_FUSION_FINISH_STAGE_PLAY_TYPE,
                SCENARIO.INTRO_FUSION_FINISH_STAGE_NEXT_TITLE,
                SCENARIO.INTRO_FUSION_FINISH_STAGE_USE_DIALOG,
                null,
                SCENARIO.INTRO_FUSION_FINISH_STAGE_USE_RESULT_POPUP,
                null,
                SCENARIO.INTRO_FUSION_FINISH_STAGE_IS_DIRECT != 0,
                SCENARIO.INTRO_FUSION_FINISH_STAGE_SLOT_INDEX,
                callback);
        }

        yield return new WaitForSeconds(SCENARIO.INTRO_FUSION_FINISH_WAIT_TIME);

        if( !MainManager.Instance.clientOnly )
        {
            // The wait is checked every frame with no time limit. If fusionResult never reaches
            // the success value, the scene never changes.
            while( fusionResult != SCENARIO.INTRO_FUSION_FINISH_RESULT_SUCCESS )
                yield return null;
        }

        // The static flag is set before ChangeScene so that the next scene can read it.
        FirstFusionLabObject.playThis = SCENARIO.INTRO_FUSION_PLAY_FIRST_FUSION_LAB != 0;
        MainManager.Instance.ChangeScene(SCENARIO.INTRO_FUSION_NEXT_SCENE,
                                         null,
                                         SCENARIO.INTRO_FUSION_NEXT_SCENE_OPTION1 != 0,
                                         SCENARIO.INTRO_FUSION_NEXT_SCENE_OPTION2 != 0);

        yield return null;
    }

    /// <summary>
    /// The cast unboxes d, so d must be a boxed int. A null or any other type throws before
    /// fusionResult is assigned.
    /// </summary>
    private void FinishResult(object d)
    {
        fusionResult = (int)d;
        Logger.Instance.DE_LOG("fusion result : " + fusionResult);
    }

    /// <summary>
    /// Lowers the disappear value by 1 per step, waiting 0.05 s between steps. For example, a start
    /// of 3 gives 2, 1, 0, and a start of 2.5 gives 1.5, 0.5, 0. The loop breaks at 0 before
    /// waiting, then sets the GameObject's active state from a SCENARIO flag. If the object is not
    /// found, the coroutine ends with no change.
    /// </summary>
    private IEnumerator DisappearNPC(int networkID)
    {
        NetworkObject net_obj = Network.Instance.FindObject(NUID.Get(networkID));
        if( net_obj == null )
            yield break;

        AbstractLogic logic = net_obj.GetLogic();
        logic.SetLogicActive(SCENARIO.INTRO_FUSION_DISAPPEAR_SET_MOB_ACTIVE_FALSE != 0);

        float fTime = SCENARIO.INTRO_FUSION_DISAPPEAR_INITIAL_DELAY_TIME;
        while( true )
        {
            // Mathf.Max clamps the value at 0, so a zero or negative start gives 0 on the first
            // pass and ends the loop after a single SetDisappearPercent call.
            fTime = Mathf.Max(0, fTime - 1f);

            logic.SetDisappearPercent(fTime);

            if( fTime == 0 )
                break;

            yield return new WaitForSeconds(0.05f);
        }
        logic.gameObject.SetActive(SCENARIO.INTRO_FUSION_DISAPPEAR_SET_ACTIVE_FALSE != 0);

        yield break;
    }

    /// <summary>
    /// This empty override replaces the base Update, so no per-frame base logic runs. All timing
    /// for the stage comes from the coroutines.
    /// </summary>
    protected override void Update()
    {
    }
}
