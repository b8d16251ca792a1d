using System.Linq;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Game.Tests.PlayerSteps;

namespace Game.Tests
{
    /// <summary>
    /// Stages run from their start as the program starts them: after the intro's client-only login,
    /// MainManager.LoadStage goes through the in-game loading level to the map's level (its view, with
    /// the HUD), and the stage starts on the shipped tables (map 10001 with its monster 5001; the
    /// unlimited dungeon's stages 1 and 2, its first two waves, on map 10002).
    /// </summary>
    [Collection("EngineLoop")]
    public class StageTests
    {
        /// <summary>The player starts and leaves client-only mode for the game server stand-in.</summary>
        static void StartOnline(GameServer server)
        {
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "20", "--quiet" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);
            Connect(server);
        }

        /// <summary>The player's basic attack (skill 101, its hidden damage ratio 1 here) hits until the monster's HP is gone.</summary>
        static void HitUntilDead(StageObject stage, AbstractLogic monster)
        {
            for (int n = 0; n < 50 && monster.GetParameter().GetHP() > 0; n++)
            {
                var hit = new AbstractLogic.SFullSkillData();
                GameDB.Instance.GetData(101, out hit.skillData);
                hit.skillData.DamageRatio = 1f;
                monster.BeAttacked(stage.GetMyPlayer(), ActionIndex.ATTACK, ref hit, HitType.Normal);
                EngineLoop.RunFrames(5);
            }
        }

        [Fact]
        public void KillingTheLastMonsterClearsTheStage()
        {
            StageObject stage = StartStage(10001);
            NetworkObject monster = SpawnMonster(stage, 5001);
            EngineLoop.RunFrames(30);
            Assert.Equal("id_0001_city_normal", Application.loadedLevelName);
            Assert.True(stage.IsStageActive());
            Assert.False(stage.isFinished);

            monster.GetLogic().BeDead();
            // The death's report to the stage (its flags are hidden values, off by default).
            stage.SetObjectActive(monster, false, true);
            EngineLoop.RunFrames(60);

            Assert.True(stage.isFinished);
            Assert.True(stage.isCleared);
            Assert.True(MainManager.Instance.gameUI.ResultReceived());
        }

        [Fact]
        public void ThePlayersHitsKillTheLastMonsterAndTheStageClears()
        {
            StageObject stage = StartStage(10001, me => me.byClass = 1);
            AbstractLogic monster = SpawnMonster(stage, 5001).GetLogic();
            EngineLoop.RunFrames(30);

            // The player's hits take the monster's HP away: each hit shows its number from the stage's pools.
            HitUntilDead(stage, monster);
            EngineLoop.RunFrames(60);

            Assert.Equal(0, monster.GetParameter().GetHP());
            Assert.True(stage.isCleared);
            Assert.True(MainManager.Instance.gameUI.ResultReceived());
        }

        /// <summary>Stage 10001 cleared by its monster's death, and the stage finish's reply (one item 3005 among its
        /// rewards) handed on while the clear plays, as StageFinishCommand does; the result screen then shows, with the
        /// first clear's finish talk (its two lines, tapped through unless asked not to).</summary>
        static Transform ClearedStagesResult(bool tapThroughTalk = true)
        {
            StageObject stage = StartStage(10001);
            NetworkObject monster = SpawnMonster(stage, 5001);
            EngineLoop.RunFrames(30);
            monster.GetLogic().BeDead();
            stage.SetObjectActive(monster, false, true);
            for (int n = 0; n < 120 && !MainManager.Instance.gameUI.ResultReceived(); n++) EngineLoop.RunFrame();

            var item = new CommonItem { itemid = 3005, count = 1 };
            MainManager.Instance.gameUI.ShowResultGUI(new InGameUIControl.StageFinishResult(120, 30, 300, 50,
                new System.Collections.Generic.List<CommonItem> { item }, 900, 1, null, 7, 0, 0));
            EngineLoop.RunFrames(150);
            for (int n = 0; tapThroughTalk && n < 2; n++) TapTalk();
            return GameObject.Find("InGameUI").transform.FindChild("Result");
        }

        /// <summary>A tap on the talk window, as the user goes on to the next line.</summary>
        static void TapTalk()
        {
            UnityPlayer.Player.Tap("Managers/Common_GUI/IntroDialogue/Root/dialogue_window");
            EngineLoop.RunFrames(20);
        }

        [Fact]
        public void AClearedScenarioStagesResultShowsItsVictoryPanel()
        {
            // A scenario stage is no boss, arena or Arutega stage: its result panel shows its victory banner,
            // its stars, its timer and its item box.
            Transform result = ClearedStagesResult().FindChild("ui_result/Result");
            Assert.True(result.gameObject.activeInHierarchy);
            Assert.True(result.FindChild("ResultVictory").gameObject.activeInHierarchy);
            Assert.True(result.FindChild("Star").gameObject.activeInHierarchy);
        }

        [Fact]
        public void AClearedStageShowsItsResultAndGoesBackToTheLobby()
        {
            Transform gains = ClearedStagesResult().FindChild("ResultUI");
            Assert.True(gains.gameObject.activeInHierarchy);
            Assert.Equal("350", gains.FindChild("Gain_gold").GetComponent<UILabel>().text);
            Assert.Equal("150", gains.FindChild("Gain_exp").GetComponent<UILabel>().text);
            Assert.Equal(3005, gains.FindChild("slot_reward").GetComponentInChildren<CommonUIItemSlot>().GetCommonItem().itemid);
            // The clear's cutscene (the call, the cleaner and its camera) played to the result's end: its
            // cleaner stands on the level (the preload's copies of the resources stand before the camera).
            Assert.True(MainManager.Instance.IsFinishGame);
            Assert.Contains(Object.FindObjectsOfType<Animation>(), a => a.name == "END_CLEANER(Clone)" &&
                (a.transform.parent == null || a.transform.parent.GetComponent<Camera>() == null));

            UnityPlayer.Player.Tap("InGameUI/Result/ResultUI/ButtonBox/Home_Btn");
            EngineLoop.RunFrames(60);
            Assert.Equal("SceneNewLobby", Application.loadedLevelName);
            // The lobby enters with the player's character (its start reads the doctor lists the stage's result left).
            Assert.NotNull(GameObject.Find("PlayerChar/Player"));
        }

        [Fact]
        public void AStageTheServerStartedSendsItsFinishWhenCleared()
        {
            using (var server = new GameServer())
            {
                StartOnline(server);
                // The stage start's reply (StageStartCommand) gives the stage its key; the map's level loads.
                Network.Instance.StageStart(true, 10001, "stage-key", 0, null, null, 0, 0, new long[0], null);
                MainManager.Instance.LoadStage(10001);
                EngineLoop.RunFrames(60);
                StageObject stage = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();
                NetworkObject monster = SpawnMonster(stage, 5001);
                EngineLoop.RunFrames(30);

                monster.GetLogic().BeDead();
                stage.SetObjectActive(monster, false, true);

                // The finish carries the stage's key, after the result: a win (the HUD's GAME_RESULT.WIN, 1).
                byte[] finish = Received(server, PROTOCOL.STAGE_FINISH2);
                int key = System.Text.Encoding.ASCII.GetString(finish).IndexOf("stage-key");
                Assert.True(key > 2);
                Assert.Equal(1, finish[key - 3]);
                Assert.True(stage.isCleared);
            }
        }

        [Fact]
        public void ThePlayersDeathEndsAnUnlimitedDungeonWithItsScoreOnTheResultScreen()
        {
            using (var server = new GameServer())
            {
                StartOnline(server);
                // The dungeon's start reply (DungeonUnlimitedStartCommand) gives it its key; its level loads.
                Network.Instance.DungeonStart(1, "dungeon-key", new System.Collections.Generic.List<int>());
                MainManager.Instance.LoadStage(1);
                EngineLoop.RunFrames(60);
                StageObject stage = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();

                // The player's death ends the dungeon: its finish goes out with the dungeon's key.
                stage.GetMyPlayer().BeDead();
                // The death's report to the stage, as the player's AfterDeath makes it (the name its
                // coroutine starts under is a hidden string, empty by default).
                stage.FinishMission(false, MissionManager.FinishReason.PLAYER_DEATH, null);
                byte[] finish = Received(server, PROTOCOL.DUNGEON_UNLIMITED_FINISH);
                Assert.Contains("dungeon-key", System.Text.Encoding.ASCII.GetString(finish));

                // The finish reply's result, as DungeonUnlimitedFinishCommand hands it on.
                Network.Instance.CallbackServerResponse(PROTOCOL.DUNGEON_UNLIMITED_FINISH,
                    new DungeonUnlimitedFinishCommand.DungeonUnlimitedFinishCommandResult(1) { score = 1234 });
                EngineLoop.RunFrames(150);
            }

            Transform gains = GameObject.Find("InGameUI").transform.FindChild("Result/ResultUI");
            Assert.Equal("1234", gains.FindChild("Gain_score").GetComponent<UILabel>().text);
            Assert.Equal("1234", GameObject.Find("InGameUI").transform.FindChild("Result/ui_result/Rank/Me/Score").GetComponent<UILabel>().text);
        }

        [Fact]
        public void ThePlayersDeathFailsTheStage()
        {
            StageObject stage = StartStage(10001);
            SpawnMonster(stage, 5001);
            EngineLoop.RunFrames(30);

            stage.GetMyPlayer().BeDead();
            // The death's report to the stage, as the player's AfterDeath makes it (the name its
            // coroutine starts under is a hidden string, empty by default).
            stage.FinishMission(false, MissionManager.FinishReason.PLAYER_DEATH, null);
            EngineLoop.RunFrames(10);

            Assert.True(stage.isFinished);
            Assert.False(stage.isCleared);
            Assert.Equal(MissionManager.FinishReason.PLAYER_DEATH, stage.reason);
            Assert.True(MainManager.Instance.gameUI.ResultReceived());
            // The loss plays its close-up (the main camera's follow script) to the result's end.
            for (int n = 0; n < 300 && !MainManager.Instance.IsFinishGame; n++) EngineLoop.RunFrame();
            Assert.True(MainManager.Instance.IsFinishGame);
        }

        [Fact]
        public void ThePlayerRevivesFromTheLossPopupAndTheStageGoesOn()
        {
            StageObject stage = StartStage(10001);
            NetworkObject monster = SpawnMonster(stage, 5001);
            EngineLoop.RunFrames(30);

            // The death fails the stage; its result offers the revival popup.
            stage.GetMyPlayer().BeDead();
            stage.FinishMission(false, MissionManager.FinishReason.PLAYER_DEATH, null);
            Transform popup = GameObject.Find("InGameUI").transform.FindChild("Result/RevivalPopup");
            for (int n = 0; n < 300 && !popup.gameObject.activeInHierarchy; n++) EngineLoop.RunFrame();
            Assert.True(stage.isFinished);
            Assert.True(popup.gameObject.activeInHierarchy);

            // Client-only, the revival needs no purchase: the player lives again and the match is back.
            UnityPlayer.Player.Tap("InGameUI/Result/RevivalPopup/btn_revival");
            EngineLoop.RunFrames(10);
            Assert.False(stage.GetMyPlayer().IsDead());
            Assert.True(stage.GetMyPlayer().GetParameter().GetHP() > 0);
            Assert.False(stage.isFinished);
            Assert.False(popup.gameObject.activeInHierarchy);
            Assert.False(GameObject.Find("InGameUI").transform.FindChild("Result/ResultDim").gameObject.activeInHierarchy);
            Assert.True(MainManager.Instance.IsGameStarted());

            // The stage goes on: its last monster's death clears it.
            monster.GetLogic().BeDead();
            stage.SetObjectActive(monster, false, true);
            EngineLoop.RunFrames(60);
            Assert.True(stage.isCleared);
        }

        [Fact]
        public void TheArenaStartsWithItsOpponentAndItsEndSendsTheArenaFinish()
        {
            using (var server = new GameServer())
            {
                StartOnline(server);
                // The arena's start reply (ArenaBattleStartCommand), then its handler enters the arena.
                Network.Instance.ArenaStart(777, "arena-key", null);
                MainManager.Instance.stageType = Definitions.STAGE_TYPE_ARENA;
                MainManager.Instance.enteringStage = Definitions.STAGE_MARKET;
                MainManager.Instance.EnterStage(GameMode.COMMON_STAGE);
                EngineLoop.RunFrames(90);

                StageObject stage = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();
                Assert.True(stage.isArena());
                Assert.Equal(2, Object.FindObjectsOfType<PlayerLogic>().Length);

                stage.GetMyPlayer().BeDead();
                EngineLoop.RunFrames(90);
                stage.FinishMission(false, MissionManager.FinishReason.PLAYER_DEATH, null);

                Assert.Equal(CONSTANTS.ARENA_BATTLE_RESULT_LOSE, Received(server, PROTOCOL.ARENA_FINISH).Last());
            }
        }

        [Fact]
        public void TheArenasEndShowsItsResultMessageOnTheHUD()
        {
            using (var server = new GameServer())
            {
                StartOnline(server);
                Network.Instance.ArenaStart(777, "arena-key", null);
                MainManager.Instance.stageType = Definitions.STAGE_TYPE_ARENA;
                MainManager.Instance.enteringStage = Definitions.STAGE_MARKET;
                MainManager.Instance.EnterStage(GameMode.COMMON_STAGE);
                EngineLoop.RunFrames(90);

                StageObject stage = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();
                stage.GetMyPlayer().BeDead();
                EngineLoop.RunFrames(90);
                stage.FinishMission(false, MissionManager.FinishReason.PLAYER_DEATH, null);
                EngineLoop.RunFrames(30);

                // The loss's message popup shows its background and its message, fading in.
                InGameUIPropMessagePopup popup = GameObject.Find("InGameUI/PropMessagePopups").GetComponentsInChildren<InGameUIPropMessagePopup>()
                    .Single(p => p.messageLabel.text.Contains(CONSTANTS.STR_ARENABATTLE_END_FAIL));
                Assert.True(popup.messageBG.activeInHierarchy);
                Assert.True(popup.messageLabel.gameObject.activeInHierarchy);
                Assert.True(popup.messageBG.GetComponent<UISprite>().alpha > 0f);
            }
        }

        [Fact]
        public void TheHostSendsTheHPItsAirRoomLost()
        {
            using (var server = new GameServer())
            {
                StartOnline(server);
                MainManager.Instance.stageType = Definitions.STAGE_TYPE_ARENA;
                Network.Instance.isHost = true;
                GameObject zone = new GameObject("AirRoom");
                zone.AddComponent<NetworkObject>().classType = ComponentType.AIR_ROOM;
                AirRoomLogic room = zone.AddComponent<AirRoomLogic>();

                // The zone starts at 10 HP; the host's hit takes it to 7, which its damage shares.
                room.SetHP(7);

                byte[] sent = Received(server, (PROTOCOL)65552);
                Assert.Equal(7, System.BitConverter.ToInt32(sent, sent.Length - 8));
                Disconnect();
            }
        }

        [Fact]
        public void AnUnlimitedDungeonWaveStartsWithItsMonsters()
        {
            StageObject stage = StartStage(1);
            EngineLoop.RunFrames(30);

            Assert.Equal("id_0099_city_du", Application.loadedLevelName);
            Assert.True(stage.IsDungeon());
            // The wave's score mission counts the monsters its spawn list makes (two rows of three).
            MissionManager wave = stage.GetComponentInChildren<DungeonUnlimitedStage>().GetComponent<MissionManager>();
            Assert.Equal(6, wave.m_listProceedingMission[0].GetCurrentScore());
        }

        [Fact]
        public void TheDungeonsPreloadBuildsItsPoolsAndPutsItsWarmUpCopiesAway()
        {
            StageObject stage = StartStage(1);
            EngineLoop.RunFrames(5);

            // The preload's warm-up copies (before the camera) are hidden once the stage has started.
            Assert.DoesNotContain(Camera.main.GetComponentsInChildren<Transform>(), t => t.name.EndsWith("(Clone)"));
            // A damage number comes from the dungeon's pool, hidden as asked.
            SceneResources.PoolObject number = MainManager.Instance.sceneResources.GetPoolObject(SceneResources.Prefab.DAMAGE_NUMBER, false);
            Assert.NotNull(number);
            Assert.Equal("DAMAGE_NUMBER(Clone)", number.obj.name);
            Assert.False(number.obj.activeSelf);
        }

        [Fact]
        public void AWaveWhoseMonstersAreAllDestroyedStartsTheNextWave()
        {
            StageObject stage = StartStage(1);
            DungeonUnlimitedStage dungeon = stage.GetComponentInChildren<DungeonUnlimitedStage>();
            // The wave's monsters come out through the gates on their times (the last after 9 s).
            EngineLoop.RunFrames(330);
            MonsterLogic[] monsters = Object.FindObjectsOfType<MonsterLogic>();
            Assert.Equal(6, monsters.Length);

            foreach (MonsterLogic monster in monsters)
                dungeon.NotifyDestroy(monster.GetNetworkObject().networkID);
            EngineLoop.RunFrames(120);

            // The client-only check goes on to the next wave (stage 2: four monsters) on the same level.
            Assert.Equal("id_0099_city_du", Application.loadedLevelName);
            Assert.False(stage.isFinished);
            Assert.Equal(4, dungeon.GetComponent<MissionManager>().m_listProceedingMission[0].GetCurrentScore());
        }
        [Fact]
        public void AnUnlimitedDungeonMonsterThatCameOutOfItsGateIsNotPutBackThere()
        {
            StageObject stage = StartStage(1);
            MonsterLogic monster = null;
            for (int n = 0; n < 120 && monster == null; n++)
            {
                EngineLoop.RunFrame();
                monster = Object.FindObjectsOfType<MonsterLogic>().FirstOrDefault(m => m.gameObject.activeInHierarchy);
            }
            Vector3 gate = monster.transform.position;

            // Moved away from its gate, it stays away over the dungeon's next half-second checks.
            monster.transform.position = gate + new Vector3(30f, 0f, 0f);
            EngineLoop.RunFrames(60);
            Assert.NotEqual(gate, monster.transform.position);
        }

        [Fact]
        public void TheGoldADungeonMonsterDropsFliesToTheHUDsGoldCounter()
        {
            StageObject stage = StartStage(1);
            // The wave's first monster comes out of its gate after a second; it drops the dungeon's
            // gold (5 a monster, the shipped map table's wave 1) to the player who kills it.
            MonsterLogic monster = null;
            for (int n = 0; n < 120 && monster == null; n++)
            {
                EngineLoop.RunFrame();
                monster = Object.FindObjectsOfType<MonsterLogic>().FirstOrDefault(m => m.gameObject.activeInHierarchy);
            }
            HitUntilDead(stage, monster);
            EngineLoop.RunFrames(30);

            // The coin's fly-in: its coin under the fly's root, at the gold counter; the counter shows the gain.
            Transform gold = GameObject.Find("InGameUI").transform.FindChild("Gain/gold");
            Transform coin = Object.FindObjectsOfType<ActionObject>().Select(a => a.transform.FindChild("Coin_GUI(Clone)")).Single(t => t != null);
            Assert.Equal(new Vector3(50f, 50f, 50f), coin.parent.localScale);
            Assert.Equal(gold.position, coin.parent.position);
            Assert.Equal(5, stage.GetGainGold());
            Assert.Equal("5", gold.GetComponent<UILabel>().text);
        }

        [Fact]
        public void APotionTheKilledMonsterCarriedShowsItsIconOnTheHUD()
        {
            StageObject stage = StartStage(10001);
            MonsterLogic monster = (MonsterLogic)SpawnMonster(stage, 5001).GetLogic();
            // The monster carries a revival potion (its prefab's item), which goes to its killer.
            monster.attachedItem = InGameItemType.REVIVAL;
            EngineLoop.RunFrames(30);
            HitUntilDead(stage, monster);

            Transform icon = GameObject.Find("InGameUI").transform.FindChild("PropIcons/Item_prop_ingame(Clone)");
            Assert.NotNull(icon);
            Assert.Equal("1", icon.FindChild("count").GetComponent<UILabel>().text);
            Assert.Equal(1f, icon.FindChild("icon").GetComponent<UISprite>().alpha);
        }

        [Fact]
        public void TheArenasHUDShowsThePlayerAndTheChosenRivalOnTheirOwnBars()
        {
            using (var server = new GameServer())
            {
                var options = UnityPlayer.Options.Parse(new[] { "--frames", "20", "--quiet" });
                UnityPlayer.Player.Start(options);
                UnityPlayer.Player.Run(options);
                Connect(server);
                Player me = Network.Instance.GetMyInfo();
                me.accountname = "Me";
                me.level = 3;
                // The arena's start reply, then its handler enters the arena with the rival chosen on the ready screen.
                Player rival = MainManager.GetAnyPlayerInfo(1, 1, 0, 0, true);
                rival.accountname = "Rival";
                rival.level = 7;
                Network.Instance.ArenaStart(777, "arena-key", null);
                MainManager.Instance.PvPTarget = rival;
                MainManager.Instance.stageType = Definitions.STAGE_TYPE_ARENA;
                MainManager.Instance.enteringStage = Definitions.STAGE_MARKET;
                MainManager.Instance.EnterStage(GameMode.COMMON_STAGE);
                EngineLoop.RunFrames(90);
            }

            Transform hud = GameObject.Find("InGameUI").transform.FindChild("UI_Position/UI_ArenaBattleUI(Clone)");
            Assert.NotNull(hud.GetComponent<InGameArenaBattleUI>());
            Assert.Equal("Me", hud.FindChild("MyHP/NameLabel").GetComponent<UILabel>().text);
            Assert.Equal("3", hud.FindChild("MyHP/LevelLabel").GetComponent<UILabel>().text);
            Assert.Equal("Rival", hud.FindChild("OppHP/NameLabel").GetComponent<UILabel>().text);
            Assert.Equal("7", hud.FindChild("OppHP/LevelLabel").GetComponent<UILabel>().text);
        }

        [Fact]
        public void TheAutoButtonsTapTurnsAutoPlayOnAndASecondTapOff()
        {
            StageObject stage = StartStage(10001);
            Assert.False(stage.isAutoAttack);

            // The HUD's auto button keeps its toggle's state: the first tap turns auto play on (the
            // player, the saved preference and the button's look with it), the second off.
            GameObject autoButton = GameObject.Find("InGameUI/btn_auto");
            UICamera.Tap(autoButton);
            EngineLoop.RunFrames(5);
            Assert.True(stage.isAutoAttack);
            Assert.True(Preference.Instance.IsAutoPlayOn);
            Assert.Equal(CONSTANTS.ATLAS_INGAME_BTN_AUTO_ON, GameObject.Find("InGameUI/btn_auto/Label").GetComponent<UISprite>().spriteName);

            UICamera.Tap(autoButton);
            EngineLoop.RunFrames(5);
            Assert.False(stage.isAutoAttack);
            Assert.False(Preference.Instance.IsAutoPlayOn);
        }

        [Fact]
        public void TheTutorialsAttackBlinkEndsWithItsEffectOnTheButtonThatBlinked()
        {
            StartStage(10001);
            InGameUIControl hud = MainManager.Instance.gameUI;
            // The tutorial's attack button: action 6 on the HUD's third skill button.
            hud.SkillManager.ShowSlotButton("npc_partner", "gui_ingame_btn_attack_01", 1f, (ActionIndex)6);
            GameObject button = hud.SkillManager.GetInterface((ActionIndex)6);

            // The effect maker the game's managers carry (the player places none).
            MainManager.Instance.gameObject.AddComponent<FxKitCreator>();
            // The blink as ATTACK_BTN_BLINK_ON starts it (that state also hides the potion button, which nothing sets here).
            hud.SkillManager.BlinkStart((ActionIndex)6, false);

            hud.ChangeUIState(InGameUIControl.UI_STATE.ATTACK_BTN_BLINK_OFF);
            // FXMaker's stand-in places the blink end's effect under its target.
            Assert.Single(button.GetComponentsInChildren<Transform>(), t => t.name == "FxKit");
        }

        [Fact]
        public void AMissionNoticeShownAfterAnEarlierOneIsDismissedStandsApartFromTheOnesStillShown()
        {
            StartStage(10001);
            InGameUIControl hud = MainManager.Instance.gameUI;
            // A jail's mission notices as JailLogic shows them: the first is dismissed after a second, the second stays.
            hud.ShowMissionNotice(1f, "first");
            hud.ShowMissionNotice(10f, "second");
            EngineLoop.RunFrames(45);
            hud.ShowMissionNotice(10f, "third");
            EngineLoop.RunFrame();

            UILabel[] messages = hud.GetComponentsInChildren<UILabel>().Where(label => label.name == "Message").ToArray();
            Assert.Equal(new[] { "second", "third" }, messages.Select(label => label.text));
            Assert.NotEqual(messages[0].transform.parent.localPosition, messages[1].transform.parent.localPosition);
        }

        [Fact]
        public void TheUnlimitedDungeonsStageReadsItsMapsRowForItsMissionTitle()
        {
            // The dungeon's start (as DungeonUnlimitedStartCommand hands it on) carries its stage id 1, on map 10002.
            StageObject stage = StartStage(1, player => Network.Instance.DungeonStart(1, string.Empty, new System.Collections.Generic.List<int>()));

            Assert.True(stage.IsDungeon());
            Assert.Equal(GameDB.Instance.GetText(8002), stage.mainMissionTitle);
        }

        [Fact]
        public void AClearedStagesRewardSlotOpensTheItemsDetail()
        {
            Transform result = ClearedStagesResult();
            UICamera.Tap(result.FindChild("ResultUI/slot_reward").GetComponentInChildren<CommonUIItemSlot>().gameObject);
            EngineLoop.RunFrame();

            ItemDetailPopupUIControl detail = result.FindChild("PopupLayer").GetComponentInChildren<ItemDetailPopupUIControl>();
            Assert.NotNull(detail);
            Assert.Equal(3005, detail.GetComponentInChildren<CommonUIItemSlot>().GetCommonItem().itemid);
        }

        [Fact]
        public void TheHUDShowsNoSkillButtonForAnEmptySkillSlot()
        {
            // The logged-in player has no skill in its slots: the HUD shows its two fixed buttons, and
            // the third skill button, given no skill and so no receiver for a tap, stays hidden.
            StartStage(10001);
            Assert.Equal(2, GameObject.Find("InGameUI/SkillUI").GetComponentsInChildren<InGameUISkillButton>().Length);
        }

        /// <summary>Map 10001's finish talk (tbl_npc_talk's scene 2) shows in the talk window on the common GUI, one line
        /// a tap, while the result screen's buttons are locked; at its end the window closes and they work again.</summary>
        [Fact]
        public void AStagesFirstClearTalksLineByLineFromTapsAndThenGivesTheResultItsButtonsBack()
        {
            ClearedStagesResult(false);
            CommonUIIntroDialogue window = GameObject.Find("Managers/Common_GUI/IntroDialogue").GetComponent<CommonUIIntroDialogue>();
            UILabel line = window.transform.FindChild("Root_untouch/bg_left_top/lbl_in_news_text").GetComponent<UILabel>();
            Assert.Equal(GameDB.Instance.GetText(6004), line.text);
            UnityPlayer.Player.Tap("InGameUI/Result/ResultUI/ButtonBox/Home_Btn");
            EngineLoop.RunFrames(60);
            Assert.Equal("id_0001_city_normal", Application.loadedLevelName);

            TapTalk();
            Assert.Equal(GameDB.Instance.GetText(6005), line.text);
            TapTalk();
            Assert.False(window.IsShown());
            Assert.False(MainManager.Instance.GetCommonGUIControl().IsShown(CommonGUIControl.FLAG_DIALOGUE));

            UnityPlayer.Player.Tap("InGameUI/Result/ResultUI/ButtonBox/Home_Btn");
            EngineLoop.RunFrames(60);
            Assert.Equal("SceneNewLobby", Application.loadedLevelName);
        }
    }
}
