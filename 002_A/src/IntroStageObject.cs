/*
 * Scripts the intro story stage as one long sequence. StartStage defers setup by 0.1 s; the setup
 * logs in a generated non-real player, switches the UI to STORY and reports a stage start with a
 * single jail. StartGame then takes input away from the current player and starts
 * IntroSceneJackMoving. That coroutine chains talks, scripted walks and two guard fights, hands
 * control to Jack and moves the mask between inventories. It then fades the first character out
 * and starts the next stage. The objects cached in Awake (the letter models, the two mission roots
 * and the TalkSystem) are what the coroutine later shows, plays or talks through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntroStageObject : ScenarioStage {
    /// <summary>
    /// Talk scenario IDs, in the order the coroutine plays them. Each one is wrapped in a TalkData,
    /// and the coroutine polls its completed flag every 0.1 s before moving on.
    /// </summary>
    private const int SCENARIO_ID_PRISON_ENTRANCE = 10000070;
    private const int SCENARIO_ID_PRISON_BATTLE = 10000072;
    private const int SCENARIO_ID_PUT_ON_MASK = 10000074;
    private const int SCENARIO_ID_WAKE_UP1 = 10000075;
    private const int SCENARIO_ID_WAKE_UP2 = 10000076;
    private const int SCENARIO_ID_DRIVING1 = 10000077;
    private const int SCENARIO_ID_DRIVING2 = 10000078;
    private const int SCENARIO_ID_AUTO_1 = -1;
    private const int SCENARIO_ID_AUTO_2 = -2;

    /// <summary>
    /// Item moved with InventoryBox.MoveItem, first from storage to Jack, then again during the
    /// Guard2 step.
    /// </summary>
    public const int MASK_ITEM_ID	= 901;	//変装セット（最終形態）

    /// <summary>
    /// Root of the 3D letter models. Awake hides it, and the coroutine shows it for 3 s after the
    /// first guard dies.
    /// </summary>
    GameObject letterRoot = null;

    /// <summary>
    /// Hidden in Awake, then activated with the BGM1 clip when the first guard dies.
    /// </summary>
    private GameObject completeMission1RootObject = null;
    /// <summary>
    /// Created by Awake as a component on this stage object and reused for every talk in the
    /// coroutine.
    /// </summary>
    private TalkSystem talkSystem = null;
    /// <summary>
    /// Never hidden here; only its AudioSource is used, played by Alert as the cue before each
    /// alert.
    /// </summary>
    private GameObject completeMission2RootObject = null;

    /// <summary>
    /// Builds a non-real class 12, level 1 player with uuid 0 and a two-entry item array.
    /// StartStageBody puts this player into the single jail.
    /// </summary>
    public static Player GetInitPlayer() {
        Player assignPlayer = MainManager.GetAnyPlayerInfo
        (
            classID_:           12,
            level_:             1,
            exp_:               0,
            nextExpRate_:       0,
            isReal_:			false
        );

        assignPlayer.uuid = 0;

        // Only index 0 is filled, with item 800 in slot 2; index 1 stays null.
        assignPlayer.items = new CommonItem[2];
        assignPlayer.items[0] = new CommonItem();
        assignPlayer.items[0].itemid = 800;
        assignPlayer.items[0].slot = 2;

        return assignPlayer;
    }

    /// <summary>
    /// Awake enables only the letter child that matches GameDB.lang, then hides the whole root so
    /// no letters show until the coroutine turns it on. Each FindChild result is null-checked, so a
    /// missing child is just skipped.
    /// </summary>
    protected override void Awake() {
        letterRoot = GameObject.Find("Letter3DModels");

        if(letterRoot != null)
        {
            Transform jpLetterRoot = letterRoot.transform.FindChild("Letters/Modle");
            Transform usLetterRoot = letterRoot.transform.FindChild("Letters/USModle");

            if(usLetterRoot != null)
            {
                // With English, USModle is on and Modle is off. With a language that is neither
                // English nor Japanese, both children stay off.
                usLetterRoot.gameObject.SetActive((int)GameDB.lang == (int)CONSTANTS.LANGUAGE_ENGLISH);
            }

            if(jpLetterRoot != null)
            {
                jpLetterRoot.gameObject.SetActive((int)GameDB.lang == (int)CONSTANTS.LANGUAGE_JAPAN);
            }

            letterRoot.SetActive(false);
        }

        // GameObject.Find returns only active objects, so if this path is inactive at load the
        // field stays null and every later use is skipped.
        this.completeMission1RootObject = GameObject.Find("CompleteMission1/Models");

        if ( this.completeMission1RootObject)
        {
            this.completeMission1RootObject.SetActive(false);
        }

        this.completeMission2RootObject = GameObject.Find("CompleteMission2/Models");

        // talkSystem must exist before StartGame runs the coroutine, which calls StartTalk without
        // a null check.
        this.talkSystem = gameObject.AddComponent<TalkSystem>();
    }

	protected override void Start() {
    }

    public override bool IsRestoreStage() {
        return false;
    }

    public override string GetBGMFileName() {
        return GetStageBGM_STATIC();
    }

    /// <summary>
    /// Static, so the intro BGM name can be read without a stage instance. GetBGMFileName returns
    /// the same value.
    /// </summary>
    public static string GetStageBGM_STATIC()
    {
        return CONSTANTS.SOUND_INTRO_BGM;
    }

    /// <summary>
    /// Returns true at once; the real setup runs 0.1 s later. Invoke is given the method name as a
    /// string, so renaming StartStageBody would stop the call without any compile error.
    /// </summary>
    public override bool StartStage() {
        this.Invoke("StartStageBody", 0.1f);

        return true;
    }

    /// <summary>
    /// Marks the stage as story, logs in a non-real player with uuid 1 whose class and level come
    /// from the Henchmen enemy info, and sets this client as host. In client-only mode it also sets
    /// the login result to Logined. It then reports the stage start with one jail.
    /// </summary>
    private void StartStageBody()
    {
        AbstractSingleton<MainManager>.Instance.stageType = CONSTANTS.STAGE_TYPE_STORY;

        Player assignPlayer = MainManager.GetAnyPlayerInfo
        (
            Network.Instance.selfUserData.edManage.GetEnemyInfo((int)EnemyID.Henchmen).classID,
            Network.Instance.selfUserData.edManage.GetEnemyInfo((int)EnemyID.Henchmen).level,
            0,
            0,
            false
        );

        assignPlayer.uuid = 1;

        // Playerを設定する
        Network.Instance.SetLoginInfo(assignPlayer);

        Network.Instance.isHost = true;

        if(AbstractSingleton<MainManager>.Instance.clientOnly)
        {
            Network.Instance.loginResult = NetworkDefs.LoginResult.Logined;
        }

        //ここでUIタイプを決定します
        AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance().ChangeUIState
        (
            InGameUIControl.UI_STATE.STORY
        );

        //  マスタデータやユーザのデータで受け渡しとかをしていく
        Player _player = GetInitPlayer();
        
        // One jail at index 0 uses the default room number and prisoner count, with
        // GetInitPlayer's player as occupant. The stage start result carries it together with the
        // stair flags, and zeros or nulls everywhere else.
        StageObject.JailInfo[] _jailInfo = new StageObject.JailInfo[1];
        _jailInfo[0] = new StageObject.JailInfo(
            0,
            CONSTANTS.DEFAULT_JAIL_ROOM_NUM,
            CONSTANTS.DEFAULT_JAIL_ROOM_PRIS_NUM,
            _player
        );
        
        AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().EventStageStarted
        (
            new StageObject.StageStartResult
            (
                0,
                0,
                _jailInfo,
                null,
                CONSTANTS.EXIST_UP_STAIR,
                CONSTANTS.EXIST_DOWN_STAIR,
                0,
                null,
                null
            )
        );
    }

    /// <summary>
    /// A null array ends the method at once. For each jail, items are placed using the bed data and
    /// the per-jail offset. Then PutTablet is called on every prisoner that has an NPCLogic;
    /// prisoners without one are skipped.
    /// </summary>
    public override void AfterEntityCreateComplete(JailLogic[] jailLogics) {
        //牢屋内のアイテムの位置を調整するためにオフセットの値を設定する
        if(jailLogics == null)
        {
            return;
        }
        
        foreach (var jailLogic in jailLogics)
        {
            jailLogic.ForceUpdateItemPositionsForJail(AbstractSingleton<GameDB>.Instance.GetBedData(), CONSTANTS.OFFSET_ITEM_NUM_PER_JAIL);

            if(jailLogic.prisonerList != null)
            {
                foreach (var prisonerObject in jailLogic.prisonerList)
                {
                    NPCLogic npcLogic1 = prisonerObject.GetComponent<NPCLogic>();

                    if(npcLogic1 != null)
                    {
                        npcLogic1.PutTablet();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows only the stick panel and disables the current player's input with reason Story, so
    /// that only the coroutine moves it. The coroutine is started by name string, which ties it to
    /// the exact method name.
    /// </summary>
    public override void StartGame()
    {
        IntroJack2DUIControl inputUI = AbstractSingleton<MainManager>.Instance.GetJack2DUIControl().SetUIState
        (
            showStickPanel: true,
            showButtonPanel: false
        );

        // GetMyPlayer must return a PlayerLogic here, or the cast throws.
        ControllableObject cObj = ((PlayerLogic)AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().GetMyPlayer()).GetComponent<ControllableObject>();

        if(cObj != null)
        {
            cObj.EnableInput(false, ControllableObject.DisableInputReason.Story);
        }

        StartCoroutine("IntroSceneJackMoving");
	}

    /// <summary>
    /// Plays the CompleteMission2 audio if that root was found, then raises the alert on
    /// targetLogic with the given time and 0.
    /// </summary>
    private void Alert(AbstractLogic targetLogic, float alertTime)
    {
        if(this.completeMission2RootObject != null)
        {
            this.completeMission2RootObject.audio.Play();
        }

        targetLogic.Alert(alertTime, 0f);
    }

	/// <summary>
	/// player and gameManager are read once at the start. After SetMyPlayer switches control to
	/// Jack, player still refers to the first character, so later walks, alerts and the final fade
	/// all apply to that first character. targetNetworkObject starts as Guard and is later replaced
	/// by Guard2.
	/// </summary>
	private IEnumerator IntroSceneJackMoving() {
        StageObject gameManager = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();

        AbstractLogic player = gameManager.GetMyPlayer();

        NetworkObject targetNetworkObject = Network.Instance.FindObject(NUID.Create((int)NPCID.Guard));

        InGameUIControl inGameUIControl = AbstractGlobalInstance<InGameUIControl>.GetGlobalInstance();

        inGameUIControl.ChangeUIState(InGameUIControl.UI_STATE.STORY);

        // WaitForSeconds counts scaled time, so it is affected by the timeScale change made after
        // the first fight.
        yield return new WaitForSeconds(1f);

        Alert(player, 1f);

        yield return new WaitForSeconds(1f);

        // Stays null for every TalkData built in this coroutine.
        Dictionary<int, AbstractLogic> npcLogicDicionary = null;

        {
            ActionObject playerActionObject = player.GetComponent<ActionObject>();

            // Puts the character into Wait for the first talk; after the talk it is switched to
            // Watch.
            ActionObject.SetActionResult actionResult = playerActionObject.SetAction(ActionIndex.Wait, true, false, 0f, false, 0f, null, 0f, 0f, 0, null, 0f);
        }

        TalkSystem.TalkData talkData = new TalkSystem.TalkData(SCENARIO_ID_PRISON_ENTRANCE, npcLogicDicionary, null, null);

        talkSystem.StartTalk(talkData);

        while(! talkData.completed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        {
            ActionObject playerActionObject = player.GetComponent<ActionObject>();

            ActionObject.SetActionResult actionResult = playerActionObject.SetAction(ActionIndex.Watch, true, false, 0f, false, 0f, null, 0f, 0f, 0, null, 0f);
        }

        // All five prisoners head to this same point, started 0.5 s apart (Prisoner1 at 0 s,
        // Prisoner5 at 2 s). They run alongside this coroutine, which does not wait for them.
        Vector3 escapePosition = new Vector3(523f, 20f, 372f);

        StartCoroutine(MoveToTargetForSleep((int)NPCID.Prisoner1, escapePosition, 0f));
        StartCoroutine(MoveToTargetForSleep((int)NPCID.Prisoner2, escapePosition, 0.5f));
        StartCoroutine(MoveToTargetForSleep((int)NPCID.Prisoner3, escapePosition, 1f));
        StartCoroutine(MoveToTargetForSleep((int)NPCID.Prisoner4, escapePosition, 1.5f));
        StartCoroutine(MoveToTargetForSleep((int)NPCID.Prisoner5, escapePosition, 2f));

        yield return new WaitForSeconds(1f);

        Vector3 movePosition = new Vector3(-2243.054f, 21.5679f, -1465.105f);

        // The walk order is reissued every second until the character is within 0.25 m. That is
        // tighter than the 2.5 m used by the other walks, and the loop has no timeout.
        while(Vector3.Distance(player.transform.position, movePosition ) >= 0.25f)
        {
            bool setMoveResult = player.GoToPoint(
                targetPoint:                    movePosition,
                lookDirection:                  Vector3.up,
                useNaviMeshPath:                true,
                slowWalkMode:                   false,
                repeatTargetReachedHaltSec:     0.1f,
                lookTarget:                     false
            );

            yield return new WaitForSeconds(1f);
        }

        Alert(player, 1f);

        talkData = new TalkSystem.TalkData(SCENARIO_ID_PRISON_BATTLE, npcLogicDicionary, null, null);

        talkSystem.StartTalk(talkData);

        while(! talkData.completed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        movePosition = new Vector3(-2261.97f, 25.9f, -1550.41f);

        while(Vector3.Distance(player.transform.position, movePosition ) >= 2.5f)
        {
            bool setMoveResult = player.GoToPoint(
                targetPoint:                    movePosition,
                lookDirection:                  Vector3.up,
                useNaviMeshPath:                true,
                slowWalkMode:                   false,
                repeatTargetReachedHaltSec:     0.1f,
                lookTarget:                     false
            );

            yield return new WaitForSeconds(1f);
        }

        AbstractSingleton<MainManager>.Instance.ActivateMissionText(
            missionName:                        "GUIDE_MIS_TITLE1",
            forceActivate:                      false
        );

        // The direction from the character to the guard, taken at this moment, is passed to
        // ShowPress.
        Vector3 vecToTarget = targetNetworkObject.transform.position - player.transform.position;

        inGameUIControl.ShowPress(vecToTarget, null, true);

        yield return new WaitForSeconds(1f);

        Alert(player, 1f);

        talkData = new TalkSystem.TalkData(SCENARIO_ID_PUT_ON_MASK, npcLogicDicionary, null, null);

        talkSystem.StartTalk(talkData);

        while(! talkData.completed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // The destination is computed once, before the walk, so the loop keeps heading for this
        // point even if the guard moves.
        movePosition = AIStateFindEnemyForPlayer.GetTargetDestination(player, targetNetworkObject.GetLogic(), 2f, AIStateFindEnemyForPlayer.UseForwardType.NONE);

        while(Vector3.Distance(player.transform.position, movePosition ) >= 2.5f)
        {
            bool setMoveResult = player.GoToPoint(
                targetPoint:                    movePosition,
                lookDirection:                  Vector3.up,
                useNaviMeshPath:                true,
                slowWalkMode:                   false,
                repeatTargetReachedHaltSec:     0.1f,
                lookTarget:                     false
            );

            yield return new WaitForSeconds(1f);
        }

        talkData = new TalkSystem.TalkData(SCENARIO_ID_WAKE_UP1, npcLogicDicionary, null, null);

        talkSystem.StartTalk(talkData);

        while(! talkData.completed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Targets the guard and starts the attack; the alert follows 1 s later.
        player.SelectTargetObject(targetNetworkObject.GetLogic(), true);
        player.Attack();

        yield return new WaitForSeconds(1f);

        Alert(player, 0.5f);

        yield return new WaitForSeconds(1f);

        Parameter targetParameter = targetNetworkObject.GetComponent<Parameter>();

        // Runs every frame until the guard's HP reaches 0. Whenever the character has left both
        // the Attack and the Damage states, it is logged, put back at movePosition and made to
        // attack again.
        while(targetParameter.GetHP() > 0)
        {
            if(player.GetLogicState() != AbstractLogic.LogicState.Attack
            && player.GetLogicState() != AbstractLogic.LogicState.Damage)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("IntroSceneJackMoving state:" + player.GetLogicState() + " position:" + player.transform.position);

                player.transform.position = movePosition;
                player.Attack();
            }

            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        // Slow motion while the death plays out. At a scale of 0.3, a 1 s WaitForSeconds would
        // take about 3.3 s of real time, so only frame yields run before the scale is set back to
        // 1.
        Time.timeScale = 0.3f;

        while(! targetNetworkObject.GetLogic().IsDead())
        {
            yield return null;
        }

        Time.timeScale = 1f;

        if(this.letterRoot)
        {
            this.letterRoot.SetActive(true);
        }

        if(this.completeMission1RootObject)
        {
            this.completeMission1RootObject.SetActive(true);

            AudioSource missionAudio = this.completeMission1RootObject.GetComponent<AudioSource>();

            if(missionAudio != null)
            {
                // The as cast gives null when the load does not produce an AudioClip, and then
                // nothing plays.
                AudioClip missionClip = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.SOUND_BGM1, typeof(AudioClip), false, null) as AudioClip;

                if(missionClip != null)
                {
                    missionAudio.clip = missionClip;
                    missionAudio.Play();
                }
            }
        }

        // The letters stay up for 3 s and are then hidden; completeMission1RootObject stays
        // active.
        yield return new WaitForSeconds(3f);

        if(this.letterRoot)
        {
            this.letterRoot.SetActive(false);
        }

        NetworkObject jackNetworkObject = Network.Instance.FindObject(NUID.Create((int)NPCID.Jack));

        // Control passes to Jack here. Jack then receives the mask from storage into an empty set.
        gameManager.SetMyPlayer(jackNetworkObject.GetLogic());

        InventoryBox.MoveItem(jackNetworkObject.gameObject, MASK_ITEM_ID, InventoryBox.LOCATION_ONLY_STORAGE, 0, InventoryBox.LOCATION_MINE, InventoryBox.SET_INDEX_TO_EMPTY, false, true, 0, null);

        yield return new WaitForSeconds(1f);

        Alert(player, 1f);

        talkData = new TalkSystem.TalkData(SCENARIO_ID_WAKE_UP2, npcLogicDicionary, null, null);

        talkSystem.StartTalk(talkData);

        while(! talkData.completed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        AbstractSingleton<MainManager>.Instance.ActivateMissionText(
            missionName:                        "GUIDE_MIS_TITLE2",
            forceActivate:                      false
        );

        // If no touch-pad press is already down, the UI becomes CONTROLLABLE. After 0.5 s the loop
        // below polls each frame until a press is seen, and then the UI goes back to STORY.
        Vector3 worldDirection;

        if(! inGameUIControl.GetPressDownTouchPadDirectionOnWorld(out worldDirection))
        {
            inGameUIControl.ChangeUIState(InGameUIControl.UI_STATE.CONTROLLABLE);
        }

        yield return new WaitForSeconds(0.5f);

        while(! inGameUIControl.GetPressDownTouchPadDirectionOnWorld(out worldDirection))
        {
            //  description:
            //      ユーザが何かしらの行動を起こすまで待つ
            yield return null;
        }

        inGameUIControl.ChangeUIState(InGameUIControl.UI_STATE.STORY);

        yield return new WaitForSeconds(0.5f);

        movePosition = new Vector3(-2280f, 25.9f, -1600f);

        // The first character walks toward movePosition but waits for Jack. A positive dot product
        // means both stand on the same side of the point. The character stops while moving if Jack
        // is more than 5 m farther away. Example: the character at 10 m and Jack at 16 m gives 6 >
        // 5, so it stops; with Jack at 14 m it keeps walking.
        for(;;)
        {
            Vector3 playerToPosition = player.transform.position - movePosition;
            float playerDistance = playerToPosition.magnitude;

            if(playerToPosition.magnitude < 2.5f)
            {
                break;
            }

            Vector3 jackToPosition = jackNetworkObject.transform.position - movePosition;
            float jackDistance = jackToPosition.magnitude;

            if(Vector3.Dot(playerToPosition, jackToPosition) > 0f
            && jackDistance - playerDistance > 5f
            && player.IsLogicState(AbstractLogic.LogicState.Move))
            {
                player.StopMove(true);
            }
            else
            {
                bool setMoveResult = player.GoToPoint(
                    targetPoint:                    movePosition,
                    lookDirection:                  Vector3.up,
                    useNaviMeshPath:                true,
                    slowWalkMode:                   false,
                    repeatTargetReachedHaltSec:     0.1f,
                    lookTarget:                     false
                );
            }

            yield return new WaitForSeconds(1f);
        }

        // Checked every second until Jack is within 3 m of the first character.
        while(Vector3.Distance(player.transform.position, jackNetworkObject.transform.position) >= 3f)
        {
            yield return new WaitForSeconds(1f);
        }

        yield return new WaitForSeconds(1f);

        Alert(player, 1f);

        talkData = new TalkSystem.TalkData(SCENARIO_ID_DRIVING1, npcLogicDicionary, null, null);

        talkSystem.StartTalk(talkData);

        // This is Jack's ControllableObject now. Jack's input is off during DRIVING1, back on for
        // the Guard2 fight, off again during DRIVING2 and on after it.
        ControllableObject cObj = gameManager.GetMyPlayer().GetComponent<ControllableObject>();

        if(cObj != null)
        {
            cObj.EnableInput(false, ControllableObject.DisableInputReason.Story);
        }

        while(! talkData.completed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Guard2 becomes the target; the loop below waits each frame until Guard2 is dead while
        // Jack is under player control.
        targetNetworkObject = Network.Instance.FindObject(NUID.Create((int)NPCID.Guard2));

        vecToTarget = targetNetworkObject.transform.position - player.transform.position;

        inGameUIControl.ShowPress(vecToTarget, null, true);

        if(cObj != null)
        {
            cObj.EnableInput(true, ControllableObject.DisableInputReason.Story);
        }

        // The mask swap runs in this order: MASK_ITEM_ID goes from the guide back to storage, and
        // then from storage to Jack into an empty set.
        InventoryBox.MoveItem(player.gameObject, MASK_ITEM_ID, InventoryBox.LOCATION_MINE, 0, InventoryBox.LOCATION_ONLY_STORAGE, InventoryBox.SET_INDEX_TO_EMPTY, false, true, 0, null);

        InventoryBox.MoveItem(jackNetworkObject.gameObject, MASK_ITEM_ID, InventoryBox.LOCATION_ONLY_STORAGE, 0, InventoryBox.LOCATION_MINE, InventoryBox.SET_INDEX_TO_EMPTY, false, true, 0, null);

        inGameUIControl.ChangeUIState(InGameUIControl.UI_STATE.CONTROLLABLE);

        inGameUIControl.ChangeUIState(InGameUIControl.UI_STATE.STORY);

        while(! targetNetworkObject.GetLogic().IsDead())
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        if(cObj != null)
        {
            cObj.EnableInput(false, ControllableObject.DisableInputReason.Story);
        }

        Alert(player, 1f);

        talkData = new TalkSystem.TalkData(SCENARIO_ID_DRIVING2, npcLogicDicionary, null, null);

        talkSystem.StartTalk(talkData);

        while(! talkData.completed)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if(cObj != null)
        {
            cObj.EnableInput(true, ControllableObject.DisableInputReason.Story);
        }

        movePosition = new Vector3(-2300f, 25.9f, -1650f);

        while(Vector3.Distance(player.transform.position, movePosition ) >= 2.5f)
        {
            bool setMoveResult = player.GoToPoint(
                targetPoint:                    movePosition,
                lookDirection:                  Vector3.up,
                useNaviMeshPath:                true,
                slowWalkMode:                   false,
                repeatTargetReachedHaltSec:     0.1f,
                lookTarget:                     false
            );

            yield return new WaitForSeconds(1f);
        }

        // At the exit point the last speech bubble is hidden. The next walk order is issued only
        // once, and the fade starts without waiting for it to arrive.
        player.HideLastSpeechBubble();

        movePosition = new Vector3(-2320f, 25.9f, -1700f);

        {
            bool setMoveResult = player.GoToPoint(
                targetPoint:                    movePosition,
                lookDirection:                  Vector3.up,
                useNaviMeshPath:                true,
                slowWalkMode:                   false,
                repeatTargetReachedHaltSec:     0.1f,
                lookTarget:                     false
            );
        }

        // Collision is turned off before the fade. The fade takes about 100 steps of at least 0.01
        // s each, and then the object is deactivated.
        player.EnableCollision(false);

        float rate = 1f;

        for(;;)
        {
            //  description:
            //      ゆっくり非アクティブ化
            rate = Mathf.Max(0f, rate - 0.01f);

            player.SetAlphaRate(rate);

            // Float subtraction may not land exactly on 0, but Mathf.Max turns the first
            // non-positive result into exactly 0, so this check does end the loop.
            if(rate == 0f)
            {
                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        player.gameObject.SetActive(false);

        AbstractSingleton<MainManager>.Instance.ActivateMissionText(
            missionName:                        "GUIDE_MIS_TITLE3",
            forceActivate:                      false
        );

        // Runs only after the mission 3 text is triggered and the first character is gone.
        AbstractSingleton<MainManager>.Instance.StartNextStage(0, null, false, true);
    }

    /// <summary>
    /// Waits for the delay if it is positive, finds the NPC, and ends silently if it is missing.
    /// Otherwise it halves the NPC's run speed, reissues the walk each second until within 2.5 m,
    /// turns collision off, fades out the same way as the main coroutine and deactivates the NPC.
    /// </summary>
    private IEnumerator MoveToTargetForSleep(int npcID, Vector3 pos, float delay) {
        if(delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        NetworkObject targetNetworkObject = Network.Instance.FindObject(NUID.Create(npcID));

        if(targetNetworkObject == null)
        {
            yield break;
        }

        AbstractLogic target = targetNetworkObject.GetLogic();
        Parameter param = target.GetComponent<Parameter>();
        // Changes the stored base value in place, so a second call for the same NPC would leave a
        // quarter of the speed.
        param.BASE_RUN_SPD *= 0.5f;

        while(Vector3.Distance(target.transform.position, pos ) >= 2.5f)
        {
            bool setMoveResult = target.GoToPoint(
                targetPoint:                    pos,
                lookDirection:                  Vector3.up,
                useNaviMeshPath:                true,
                slowWalkMode:                   false,
                repeatTargetReachedHaltSec:     0.1f,
                lookTarget:                     false
            );
                
            yield return new WaitForSeconds(1f);
        }

        target.EnableCollision(false);

        float rate = 1f;

        for(;;)
        {
            //  description:
            //      ゆっくり非アクティブ化
            rate = Mathf.Max(0f, rate - 0.01f);

            target.SetAlphaRate(rate);

            if(rate == 0f)
            {
                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        target.gameObject.SetActive(false);
    }

    protected override void Update() {
    }

    public override bool IsClickPlayerModel() {
        return true;
    }
}

/// <summary>
/// The intro's scripted walks in the form its coroutines give them: a walk (or a run, unless
/// slowWalkMode) to targetPoint, on the navigation mesh when useNaviMeshPath; true when it starts.
/// Its characters are moved by the scene, not by input, so there is no click marker to face
/// (lookDirection), and each walk is reissued by the caller until it arrives.
/// </summary>
static class IntroStageWalk
{
    /// <summary>
    /// Returns MoveTo's result. The run flag is !slowWalkMode, so the false passed by every call
    /// here means running.
    /// </summary>
    public static bool GoToPoint(this AbstractLogic logic, Vector3 targetPoint, Vector3 lookDirection, bool useNaviMeshPath, bool slowWalkMode, float repeatTargetReachedHaltSec, bool lookTarget)
    {
        return logic.MoveTo(targetPoint, !slowWalkMode, 0f, useNaviMeshPath);
    }
}
