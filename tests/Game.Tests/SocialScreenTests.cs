using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Game.Tests.PlayerSteps;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's social, mail, option and event screens open in the player from their openers (the home's buttons, the lobby scene's panel
    /// buttons), and a tap reaches the handler: its request leaves through Network to the game server stand-in
    /// on 127.0.0.1, or its setting is kept in Preference.
    /// </summary>
    [Collection("EngineLoop")]
    public class SocialScreenTests
    {
        /// <summary>The player from the intro to the lobby level (client-only login), as the start test runs it.</summary>
        static LobbyUIControl ToLobby()
        {
            Lobby();
            EngineLoop.RunFrame();
            return UnityEngine.Object.FindObjectOfType<LobbyUIControl>();
        }

        /// <summary>The friends screen, opened from home, on its recommendation tab, which asks for its list; the
        /// reply's list (what the decoder hands Network) shows player 7001, "Rival", whose row this is.</summary>
        static FriendListUIScrollSlot RecommendedRivalRow()
        {
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/MenuInfoButton");
            EngineLoop.RunFrames(2);
            FriendListUIControl friends = Shown<FriendListUIControl>();
            UICamera.Tap(friends.transform.FindChild("Background/tab/3").gameObject);
            EngineLoop.RunFrames(2);
            Network.Instance.SetFriendRecommendedList(new Dictionary<long, CommonFriend>
            {
                { 7001, new CommonFriend(7001, "Rival", 12, 1, 0, 0, "rival") },
            });
            EngineLoop.RunFrames(2);
            return UnityEngine.Object.FindObjectsOfType<FriendListUIScrollSlot>()
                .Single(s => s.gameObject.activeInHierarchy && s.transform.FindChild("Name").GetComponent<UILabel>().text.Contains("Rival"));
        }

        static T Shown<T>() where T : Component
        {
            T screen = UnityEngine.Object.FindObjectOfType<T>();
            Assert.NotNull(screen);
            Assert.True(screen.gameObject.activeInHierarchy);
            return screen;
        }

        /// <summary>What the engine logs while the steps run (an exception in a handler or a frame is logged, not thrown).</summary>
        static string Logged(Action steps)
        {
            var log = new System.IO.StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            try { steps(); }
            finally { Console.SetOut(console); }
            return log.ToString();
        }

        [Fact]
        public void TheFriendsScreenSendsAFriendRequestForARecommendedPlayer()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                FriendListUIScrollSlot row = RecommendedRivalRow();
                UICamera.Tap(row.transform.FindChild("RequestButton").gameObject);
                EngineLoop.RunFrames(2);

                byte[] payload = Received(server, PROTOCOL.FRIEND_REQUEST_ADD);
                Assert.Contains(Windows(payload, 8), w => w.SequenceEqual(BitConverter.GetBytes(7001L)));
            }
        }

        /// <summary>The mail box, opened from the lobby, lists one mail of 50 coins (9001) and its get button is
        /// tapped: the request of its attachment reaches the server.</summary>
        static MailBoxUIControl TapGetOfACoinMail(GameServer server)
        {
            UnityPlayer.Player.Tap("LobbyUIControl/MailButton");
            EngineLoop.RunFrames(2);
            MailBoxUIControl mailBox = Shown<MailBoxUIControl>();
            // The list the reply's decoder hands Network.
            Network.Instance.SetMailList(new List<CommonMail>
            {
                new CommonMail { uuid = 9001, attachtype = (byte)CommonMail.ATTACH_TYPE.COIN, amount = 50 },
            });
            EngineLoop.RunFrames(2);

            // The row the list filled with the mail (the list lays out a row for each of its mails, no more).
            var mailOfRow = typeof(MailBoxScrollItem).GetField("m_pMail", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            MailBoxScrollItem row = mailBox.GetComponentsInChildren<MailBoxScrollItem>()
                .Single(r => r.gameObject.activeInHierarchy && mailOfRow.GetValue(r) is CommonMail m && m.uuid == 9001);
            // One mail, one row laid out (the rest of the pool stays hidden at scale zero).
            Assert.Equal(1, mailBox.GetComponentsInChildren<MailBoxScrollItem>().Count(r => r.transform.localScale == Vector3.one));
            UICamera.Tap(row.transform.FindChild("GetButton").gameObject);
            EngineLoop.RunFrames(2);

            byte[] payload = Received(server, PROTOCOL.MAIL_GET_ATTACHITEM);
            Assert.Equal(BitConverter.GetBytes(9001L), payload.Skip(payload.Length - 8).ToArray());
            return mailBox;
        }

        [Fact]
        public void TheMailBoxAsksForTheAttachmentOfTheMailWhoseButtonIsTapped()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                TapGetOfACoinMail(server);
            }
        }

        [Fact]
        public void AReceivedMailsCoinsShowInTheGainPopupWhoseOKClosesIt()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                TapGetOfACoinMail(server);
                // The reply of the one mail received, as MailGetAttachItemCommand hands it on.
                Network.Instance.CallbackServerResponse(PROTOCOL.MAIL_GET_ATTACHITEM, new MailGetAttachItemCommand.MailGetAttachItemResult(NetworkResult.SUCCESS, 9001L));
                EngineLoop.RunFrame();

                CommonGUIControl common = MainManager.Instance.GetCommonGUIControl();
                PlasmaCompletePopupUIControl popup = Shown<PlasmaCompletePopupUIControl>();
                Assert.Same(popup, common.GetCommonCompletePopupControl());
                Assert.True(common.IsShown(CommonGUIControl.FLAG_REWARD));
                Assert.Equal(GameDB.GetLocalizedString("LABEL_GAIN_ZENI") + "50", popup.transform.FindChild("Info_Node/Label_DescCenter").GetComponent<UILabel>().text);

                // OK hides the popup and clears the common layer's reward flag.
                UICamera.Tap(popup.transform.FindChild("Info_Node/OKButton").gameObject);
                EngineLoop.RunFrame();
                Assert.False(popup.IsShown());
                Assert.False(common.IsShown(CommonGUIControl.FLAG_REWARD));
            }
        }

        /// <summary>The mail box, opened from the lobby, lists coin mails 9001, 9002, … (count of them), registered
        /// at regdate (seconds, as the server's clock counts them).</summary>
        static MailBoxUIControl MailBoxWith(int count, long regdate = 0)
        {
            UnityPlayer.Player.Tap("LobbyUIControl/MailButton");
            EngineLoop.RunFrames(2);
            MailBoxUIControl mailBox = Shown<MailBoxUIControl>();
            Network.Instance.SetMailList(Enumerable.Range(0, count)
                .Select(i => new CommonMail { uuid = 9001 + i, attachtype = (byte)CommonMail.ATTACH_TYPE.COIN, amount = 50, regdate = regdate }).ToList());
            EngineLoop.RunFrames(2);
            return mailBox;
        }

        /// <summary>The mails of the rows laid out, top down.</summary>
        static long[] MailsOfRows(MailBoxUIControl mailBox)
        {
            var mailOfRow = typeof(MailBoxScrollItem).GetField("m_pMail", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return mailBox.GetComponentsInChildren<MailBoxScrollItem>().Where(r => r.transform.localScale == Vector3.one)
                .OrderByDescending(r => r.transform.localPosition.y).Select(r => ((CommonMail)mailOfRow.GetValue(r)).uuid).ToArray();
        }

        [Fact]
        public void AMailsRowShowsTheHoursLeftBeforeItExpires()
        {
            ToLobby();
            // Registered a day ago (less half a minute): of its 30 days, 696 hours are left.
            MailBoxUIControl mailBox = MailBoxWith(1, Definitions.GetCurrentTimeInSecondUTC() + Network.Instance.GetMyInfo().offsetservertime - 86400 + 30);
            MailBoxScrollItem row = mailBox.GetComponentsInChildren<MailBoxScrollItem>().Single(r => r.transform.localScale == Vector3.one);
            Assert.Equal(string.Format(GameDB.GetLocalizedString("MSG_LABEL_500235"), 696), row.remainTimeLabel.text);
        }

        [Fact]
        public void AnAdminMailsRowShowsItsSendersIcon()
        {
            ToLobby();
            UnityPlayer.Player.Tap("LobbyUIControl/MailButton");
            EngineLoop.RunFrames(2);
            Network.Instance.SetMailList(new List<CommonMail> { new CommonMail { uuid = 9001, mailtype = (byte)enCommonMailMailType.ADMIN, sender = (long)enSenderType.WARRIOR, attachtype = (byte)CommonMail.ATTACH_TYPE.COIN, amount = 50 } });
            EngineLoop.RunFrames(2);
            MailBoxScrollItem row = Shown<MailBoxUIControl>().GetComponentsInChildren<MailBoxScrollItem>().Single(r => r.transform.localScale == Vector3.one);
            CommonUIClassIcon icon = row.transform.FindChild("ClassicIconPosition").GetComponentsInChildren<CommonUIClassIcon>().Single(i => i.gameObject.activeInHierarchy);
            Assert.Equal(MailBoxScrollItem.SENDER_ICON_WARRIOR, icon.transform.FindChild("icon_class").GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void TheMailBoxListsItsMailsPastTheTenthAsItIsDraggedDown()
        {
            ToLobby();
            MailBoxUIControl mailBox = MailBoxWith(12);
            ItemScrollManager list = mailBox.listManager.GetComponent<ItemScrollManager>();
            var seen = new HashSet<long>();
            for (int i = 0; i < 12; i++)
            {
                seen.UnionWith(MailsOfRows(mailBox));
                // The drag moves the list's camera down a row.
                list.viewportCamera.transform.localPosition -= new Vector3(0, list.cellHeight, 0);
                EngineLoop.RunFrame();
            }
            Assert.Contains(9012L, seen);
        }

        [Fact]
        public void TheMailBoxShowsEachMailOnceAfterItAsksForItsListAgain()
        {
            ToLobby();
            MailBoxUIControl mailBox = MailBoxWith(3);
            // Its last rows ask for the list again, and the same three mails come back.
            EngineLoop.RunFrames(60);
            Assert.Equal(new long[] { 9001, 9002, 9003 }, MailsOfRows(mailBox));
        }

        [Fact]
        public void AClaimedMailsRowLeavesTheMailBox()
        {
            ToLobby();
            MailBoxUIControl mailBox = MailBoxWith(3);
            MailBoxScrollItem top = mailBox.GetComponentsInChildren<MailBoxScrollItem>().Where(r => r.transform.localScale == Vector3.one)
                .OrderByDescending(r => r.transform.localPosition.y).First();
            UICamera.Tap(top.transform.FindChild("GetButton").gameObject);
            // The reply of the first mail received, as MailGetAttachItemCommand hands it on.
            Network.Instance.CallbackServerResponse(PROTOCOL.MAIL_GET_ATTACHITEM, new MailGetAttachItemCommand.MailGetAttachItemResult(NetworkResult.SUCCESS, 9001L));
            EngineLoop.RunFrame();
            Assert.Equal(new long[] { 9002, 9003 }, MailsOfRows(mailBox));
        }

        [Fact]
        public void AGainPopupWithAFollowUpOfferShowsItsBuyButtonsAndBuyHandsOnToTheOfferOnly()
        {
            ToLobby();
            ReplyWatcher gain = new GameObject("Gain").AddComponent<ReplyWatcher>();
            ReplyWatcher offer = new GameObject("Offer").AddComponent<ReplyWatcher>();
            // As the shop shows a bought product that has a discounted next product.
            MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(CONSTANTS.REWARD_GOLD, 100, null, null,
                new CallbackHandler(gain.gameObject, "OnReply"), 1, 2, new CallbackHandler(offer.gameObject, "OnReply"));
            PlasmaCompletePopupUIControl popup = Shown<PlasmaCompletePopupUIControl>();
            Transform info = popup.transform.FindChild("Info_Node");
            Assert.False(info.FindChild("OKButton").gameObject.activeSelf);
            Assert.True(info.FindChild("SaleDisplayBuyButton").gameObject.activeSelf);

            UICamera.Tap(info.FindChild("SaleDisplayBuyButton").gameObject);
            Assert.False(popup.IsShown());
            Assert.Equal(true, offer.Got);
            Assert.Null(gain.Got);
        }

        [Fact]
        public void AGainPopupsHandlerRunsOnItsOwnCloseAndNotAgainOnALaterPopupsClose()
        {
            ToLobby();
            ReplyWatcher gain = new GameObject("Gain").AddComponent<ReplyWatcher>();
            CommonGUIControl common = MainManager.Instance.GetCommonGUIControl();
            common.ShowGainItemPopup(CONSTANTS.REWARD_GOLD, 100, null, null, new CallbackHandler(gain.gameObject, "OnReply"));
            PlasmaCompletePopupUIControl popup = Shown<PlasmaCompletePopupUIControl>();
            UICamera.Tap(popup.transform.FindChild("Info_Node/OKButton").gameObject);
            Assert.Equal(true, gain.Got);

            gain.Got = null;
            // A lab's produce result, shown and closed after it.
            common.ShowProduceCompletePopup(new CommonItem { slot = 30, itemid = 3001, count = 1 });
            Shown<PlasmaCompletePopupUIControl>();
            UICamera.Tap(popup.transform.FindChild("Info_Node/OKButton").gameObject);
            Assert.False(popup.IsShown());
            Assert.Null(gain.Got);
        }

        [Fact]
        public void TheChatWindowSendsTheTypedLine()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/btn_chat");
                EngineLoop.RunFrames(2);
                ChattingUIControl chat = Shown<ChattingUIControl>();

                UnityPlayer.Player.Type("LobbyUIControl/UI_ChatBox(Clone)/TextInput", "@hello all");
                UICamera.Tap(chat.transform.FindChild("SendButton").gameObject);
                EngineLoop.RunFrames(2);

                byte[] payload = Received(server, PROTOCOL.CHAT_MESSAGE);
                Assert.Contains("@hello all", System.Text.Encoding.UTF8.GetString(payload));
                Assert.Equal(string.Empty, chat.transform.FindChild("TextInput").GetComponent<UIInput>().value);
            }
        }

        [Fact]
        public void ASettingToggledInTheOptionsIsKeptInPreference()
        {
            ToLobby();
            bool before = Preference.Instance.IsBGMOn;
            UnityPlayer.Player.Tap("LobbyUIControl/OptionButton");
            EngineLoop.RunFrames(2);
            SettingUIControl settings = Shown<SettingUIControl>();

            // The sound tab's first row is the music toggle.
            UICamera.Tap(settings.transform.FindChild("TabButtons/ButtonContainer/1").gameObject);
            Transform musicRow = settings.transform.FindChild("Sound").GetComponentsInChildren<SettingUILineToggle>()[0].transform;
            UICamera.Tap(musicRow.FindChild("Toggle_FunctionOff").gameObject);
            EngineLoop.RunFrame();

            Assert.Equal(!before, Preference.Instance.IsBGMOn);
            Assert.Equal(before ? 0 : 1, PlayerPrefs.GetInt("z21.BGMOn", -1));
        }

        /// <summary>The main music played as the intro plays it (a track replayed after a pause), its clip held by a
        /// resource repository as the stand-in reads no audio file; the player that plays it.</summary>
        static AudioSource PlayMainMusic()
        {
            var clip = new AudioClip { name = System.IO.Path.GetFileName(CONSTANTS.SOUND_BGM) };
            ResourceRepository before = ResourceManager.Instance.GetResourceRepository();
            ResourceRepository repository = new GameObject("Repository").AddComponent<ResourceRepository>();
            repository.AddResourceIfNeeded(clip);
            ResourceManager.Instance.SetResourceRepository(repository);
            Sound.Instance.PlayBGM(CONSTANTS.SOUND_BGM, 1f, true, false, true);
            ResourceManager.Instance.SetResourceRepository(before);
            UnityEngine.Object.Destroy(repository.gameObject);
            return Sound.Instance.GetComponents<AudioSource>().Single(source => source.clip == clip && source.isPlaying);
        }

        [Fact]
        public void AMusicThatFailsToLoadLeavesThePlayingMusicToTheMusicSetting()
        {
            ToLobby();
            Preference.Instance.BGMSoundOn(true);
            AudioSource main = PlayMainMusic();
            // A stage's music that is not there: the main music plays on, and the setting turned off pauses it.
            Sound.Instance.PlayBGM("magician/Sound/Music/NoSuchStage");
            Assert.True(main.isPlaying);
            Preference.Instance.BGMSoundOn(false);
            Assert.False(main.isPlaying);
        }

        [Fact]
        public void TheMainMusicTurnedOffAndOnAgainIsStillReplayedAfterItsPause()
        {
            ToLobby();
            Preference.Instance.BGMSoundOn(true);
            AudioSource main = PlayMainMusic();
            // Its replay's time (the clip's length and a 10 s pause) passes with the music off.
            Preference.Instance.BGMSoundOn(false);
            EngineLoop.RunFrames(330);
            Preference.Instance.BGMSoundOn(true);
            // The track ends (the stand-in's clip never ends by itself); it plays again after the pause.
            main.Stop();
            EngineLoop.RunFrames(330);
            Assert.True(main.isPlaying);
        }

        [Fact]
        public void AChangedTrackFadesTheOldMusicOutWhileTheNewFadesIn()
        {
            ToLobby();
            Preference.Instance.BGMSoundOn(true);
            AudioSource main = PlayMainMusic();
            EngineLoop.RunFrames(45);
            Assert.Equal(1f, main.volume);

            var clip = new AudioClip { name = "StageMusic" };
            Sound.Instance.PlayBGM(clip, 1f, true);
            AudioSource stage = Sound.Instance.GetComponents<AudioSource>().Single(source => source.clip == clip);
            // A fifth of a second into the change both tracks are heard, neither at its end volume.
            EngineLoop.RunFrames(6);
            Assert.InRange(main.volume, 0.5f, 0.95f);
            Assert.InRange(stage.volume, 0.05f, 0.5f);
            // Two seconds later the old track has stopped and the new one plays at full volume.
            EngineLoop.RunFrames(60);
            Assert.False(main.isPlaying);
            Assert.Equal(1f, stage.volume);
        }

        [Fact]
        public void TheQualitySettingTurnedOffLowersTheRenderingQuality()
        {
            ToLobby();
            Preference.Instance.SetQuality(false);
            Assert.Equal(Preference.QUALITY_LOW, QualitySettings.GetQualityLevel());

            Preference.Instance.SetQuality(true);
            Assert.Equal(Preference.QUALITY_NORMAL, QualitySettings.GetQualityLevel());
        }

        [Fact]
        public void TheCharacterCreationSendsTheNamedCharacterAndTakesTheLoginsReply()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                // The login's reply, as LoginCommand hands it on, ends the login in flight.
                Network.Instance.SetLoginResult(LoginResult.SUCCESS, Network.Instance.GetMyInfo());
                // As the intro lab opens it: the class carousel over the lab's characters, then the character edit.
                GameObject view = UnityEngine.Object.Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_CREATE_CHAR_UI, typeof(GameObject))) as GameObject;
                NewCreateCharUIControl creation = view.GetComponentInChildren<NewCreateCharUIControl>();
                var chars = new List<GameObject>();
                for (int i = 0; i < 4; i++)
                {
                    GameObject character = MainManager.CreateOtherPlayer(MainManager.GetAnyPlayerInfo(1, 2, 0, 0, false, null));
                    character.transform.parent = new GameObject("IntroLabStage" + i * 4).transform;
                    chars.Add(character);
                }
                creation.ShowClassSelection(true, new GameObject("IntroLabStage"), chars);
                EngineLoop.RunFrame();
                UICamera.Tap(view.transform.FindChild("ClassSelectionPanel/ButtonSelect").gameObject);
                Assert.Equal((int)Definitions.Class.Knight, creation.GetSelectedClass());

                Player player = MainManager.GetAnyPlayerInfo(creation.GetSelectedClass(), 1, 0, 0, false, null);
                creation.ShowClassSelection(false, null, chars);
                creation.Init(player, MainManager.CreateOtherPlayer(player), true, true);
                // The stat panels show the class's start stats (formula row 31: 10 and 5).
                Assert.Equal("10", view.transform.FindChild("RLPanel/STR/Values").GetComponent<UILabel>().text);
                Assert.Equal("5", view.transform.FindChild("SavePanel/STR/Values").GetComponent<UILabel>().text);
                view.transform.FindChild("CreateCharPanel/InputNickname").GetComponent<UIInput>().value = "Jack01";
                UICamera.Tap(view.transform.FindChild("CreateCharPanel/ButtonCreate").gameObject);

                byte[] request = Received(server, PROTOCOL.CHARACTER_CREATE);
                Assert.Contains("Jack01", System.Text.Encoding.UTF8.GetString(request));
                Assert.True(Network.Instance.IsCreateCharacterSent());

                // The creation is answered as a login: the reply reaches the screen's result handler.
                Network.Instance.SetLoginResult(LoginResult.SUCCESS, player);
                EngineLoop.RunFrame();
                Assert.Equal(LoginResult.SUCCESS, creation.serverResult);
            }
        }

        /// <summary>A new player (its last stage the one after which the intro lab plays) enters the lobby, whose
        /// intro lab opens the character creation.</summary>
        static NewCreateCharUIControl IntroLabsCreation()
        {
            Network.Instance.GetMyInfo().lastStage = (int)BaseStage.RAB;
            EngineLoop.LoadLevelNow(CONSTANTS.SCENE_LOBBY);
            NewCreateCharUIControl creation = null;
            for (int i = 0; i < 300 && creation == null; i++)
            {
                EngineLoop.RunFrame();
                creation = UnityEngine.Object.FindObjectOfType<NewCreateCharUIControl>();
            }
            Assert.NotNull(creation);
            return creation;
        }

        [Fact]
        public void ANewPlayersLobbyPlaysTheIntroLabAndItsCreationSendsTheCharacter()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                Network.Instance.SetLoginResult(LoginResult.SUCCESS, Network.Instance.GetMyInfo());
                NewCreateCharUIControl creation = IntroLabsCreation();

                // The lab waits on the class carousel until a class is picked, then opens the character edit.
                Transform view = creation.transform;
                EngineLoop.RunFrames(10);
                Assert.True(view.FindChild("ClassSelectionPanel").gameObject.activeInHierarchy);
                UICamera.Tap(view.FindChild("ClassSelectionPanel/ButtonSelect").gameObject);
                EngineLoop.RunFrames(10);
                Assert.False(view.FindChild("ClassSelectionPanel").gameObject.activeInHierarchy);

                view.FindChild("CreateCharPanel/InputNickname").GetComponent<UIInput>().value = "Jack02";
                UICamera.Tap(view.FindChild("CreateCharPanel/ButtonCreate").gameObject);
                byte[] request = Received(server, PROTOCOL.CHARACTER_CREATE);
                Assert.Contains("Jack02", System.Text.Encoding.UTF8.GetString(request));
            }
        }

        [Fact]
        public void TheBackKeyClosesTheSettingsOpenedFromTheIntroLabsCreation()
        {
            ToLobby();
            NewCreateCharUIControl creation = IntroLabsCreation();
            UICamera.Tap(creation.transform.FindChild("ButtonLoadData").gameObject);
            EngineLoop.RunFrames(2);
            SettingUIControl settings = Shown<SettingUIControl>();

            EngineLoop.PressKey(KeyCode.Escape);
            EngineLoop.RunFrames(2);

            Assert.False(settings.gameObject.activeInHierarchy);
        }

        [Fact]
        public void AFriendsLobbyShowsTheFriendsAvatarFromTheVisitReply()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                MainManager.Instance.GoToFriendLobbyScene(7001, Vector3.zero);
                byte[] payload = Received(server, PROTOCOL.ReqFriendVisitRoom);
                Assert.Contains(Windows(payload, 8), w => w.SequenceEqual(BitConverter.GetBytes(7001L)));
                LobbyUIControl lobby = Shown<LobbyUIControl>();
                Assert.True(lobby.isFriendLobby);

                // The friend's room as FriendVisitRoomCommand hands it on.
                Player friend = MainManager.GetAnyPlayerInfo(1, 12, 0, 0, false, null);
                friend.uuiddb = 7001;
                Network.Instance.CallbackServerResponse(PROTOCOL.ReqFriendVisitRoom,
                    new FriendVisitRoomCommand.FriendVisitRoomCommandResult(Network.RESULT_OK, friend, 0));
                EngineLoop.RunFrame();

                Assert.Same(friend, lobby.GetMyLobbyPlayer().GetComponent<PlayerLogic>().GetPlayerData());
            }
        }

        [Fact]
        public void TheBackKeyClosesTheOpenOptions()
        {
            ToLobby();
            UnityPlayer.Player.Tap("LobbyUIControl/OptionButton");
            EngineLoop.RunFrames(2);
            SettingUIControl settings = Shown<SettingUIControl>();

            EngineLoop.PressKey(KeyCode.Escape);
            EngineLoop.RunFrames(2);

            Assert.False(settings != null && settings.gameObject.activeInHierarchy);
        }

        [Fact]
        public void TheAttendanceReplyOfANewDayOpensTheCalendarWithTheDaysAttendedMarked()
        {
            LobbyUIControl lobby = ToLobby();
            // The attendance reply as EventAttendanceCommand hands it on (its handler's name is a hidden string).
            lobby.NetworkAttendaceResult(new EventAttendanceCommand.EventAttendanceResult(2, 1, 0, 5, 0));
            EngineLoop.RunFrames(2);

            AttendanceUIControl attendance = Shown<AttendanceUIControl>();
            Transform items = attendance.transform.FindChild("AttendanceControl/Item");
            Assert.Equal(AttendanceUIControl.ATTENDANCE_MAX, items.childCount);
            CommonUIItemSlot[] days = items.GetComponentsInChildren<CommonUIItemSlot>(true);
            Assert.Equal(new[] { true, true, false }, days.Take(3).Select(d => d.transform.FindChild("lock_sprite").gameObject.activeSelf));

            UnityPlayer.Player.Tap("LobbyUIControl/UI_Attendance(Clone)/BtnClose");
            EngineLoop.RunFrame();
            Assert.Null(UnityEngine.Object.FindObjectOfType<AttendanceUIControl>());
        }

        [Fact]
        public void TheUnlimitedDungeonOpensFromItsReadyReplyAndItsDungeonStartEntersTheStagesLevel()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                Network.Instance.GetMyInfo().level = (ushort)GameDB.Formula.GetWorldPlayLimitedLevel();
                UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/TopMenu/InfoBoards/btn_character_info/btns/WorldButton");
                Received(server, PROTOCOL.DUNGEON_UNLIMITED_READY);

                // The ready reply as DungeonUnlimitedReadyCommand hands it on.
                Network.Instance.SetDungeonUnlimitedData(0, 0, 0, 0, 0, 0);
                Network.Instance.SetDungeonUnlimitedResetPlayCount(0);
                Network.Instance.CallbackForDungeonUnlimitedReady(0);
                EngineLoop.RunFrames(2);
                DungeonUnlimitedReadyUIControl ready = Shown<DungeonUnlimitedReadyUIControl>();

                UICamera.Tap(ready.transform.GetComponentsInChildren<UIButtonMessage>().Single(b => b.functionName == "TouchStart").gameObject);
                Received(server, PROTOCOL.DUNGEON_UNLIMITED_START);
                // The start reply as DungeonUnlimitedStartCommand hands it on: the dungeon's first stage (on map 10002).
                Network.Instance.DungeonStart(1, string.Empty, new List<int>());
                EngineLoop.RunFrames(60);

                Assert.Equal("id_0099_city_du", Application.loadedLevelName);
                // The stage's start runs through to its game: the first wave counts its monsters (two rows of three).
                MissionManager wave = UnityEngine.Object.FindObjectOfType<DungeonUnlimitedStage>().GetComponent<MissionManager>();
                Assert.Equal(6, wave.m_listProceedingMission[0].GetCurrentScore());
            }
        }

        [Fact]
        public void TheArenaShowsThePlayersOwnBestScoreFromTheLobbysAvatar()
        {
            ToLobby();
            Network.Instance.GetMyInfo().arenaRanking = 3;
            Network.Instance.GetMyInfo().arenaBestScore = 1200;
            UnityPlayer.Player.Tap("LobbyUIControl/ArenaReadyButton");
            EngineLoop.RunFrames(2);

            // The my-info tab, which its Awake shows after reading the lobby avatar's parameters.
            ArenaBattleReadyUIControl arena = Shown<ArenaBattleReadyUIControl>();
            Assert.Equal("1200", arena.transform.FindChild("Body/BestRanking/MyBestRanking/BestScore").GetComponent<UILabel>().text);
        }

        /// <summary>The player switches the day ranking's class before its first page is answered: the late page of
        /// the class left is not shown for the new one, whose own page is.</summary>
        [Fact]
        public void TheArenasRankingShowsTheNewClasssPageAfterALatePageOfTheClassLeft()
        {
            ToLobby();
            UnityPlayer.Player.Tap("LobbyUIControl/ArenaReadyButton");
            EngineLoop.RunFrames(2);
            ArenaBattleReadyUIControl arena = Shown<ArenaBattleReadyUIControl>();
            arena.SetTab(1);
            arena.SetClassAndRankLevel(Definitions.CLASS_SPEED, Definitions.ARENA_RANKING_DAY);

            // The replies, as ArenaBattleRankingCommand hands them on: the left class's page, which asks for the new
            // class's page again, then the new class's.
            Action<long> reply = uuid =>
            {
                var entry = new ArenaBattleRankingCommand.ArenaBattleRanking(1, uuid, "P" + uuid, 10, 2, 500);
                Network.Instance.ResetWaitForArenaRanking();
                Network.Instance.CallbackServerResponse(PROTOCOL.ARENA_RANKING, new ArenaBattleRankingCommand.ArenaBattleRankingCommandResult(0, 1, 10, 1, new List<ArenaBattleRankingCommand.ArenaBattleRanking> { entry }));
            };
            reply(9001L);
            Assert.True(Network.Instance.IsWaitingForArenaRanking());
            reply(Network.Instance.GetMyInfo().uuiddb);

            ArenaBattleRankingScrollManager list = arena.GetComponentInChildren<ArenaBattleRankingScrollManager>();
            Assert.Equal(1, list.GetRankingListCount());
            Assert.False(list.CheckMyRank());
        }

        [Fact]
        public void TheAppReviewPopupClosesOnNoAndTheLobbysCheckGoesOn()
        {
            ToLobby();
            MainManager.Instance.GetCommonGUIControl().ShowAppReviewPopup();
            AppReviewPopup review = Shown<AppReviewPopup>();

            string log = Logged(() =>
            {
                UICamera.Tap(review.transform.FindChild("ui_review_no").gameObject);
                EngineLoop.RunFrames(2);
            });

            Assert.Null(UnityEngine.Object.FindObjectOfType<AppReviewPopup>());
            Assert.DoesNotContain("Exception", log);
        }

        [Fact]
        public void TheOptionsCouponPopupSendsTheTypedCouponAndClosesOnItsRedemption()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                // The version reply's coupon flag, as VersionInfoCommand sets it.
                MainManager.Instance.couponActive = true;
                UnityPlayer.Player.Tap("LobbyUIControl/OptionButton");
                EngineLoop.RunFrames(2);
                SettingUIControl settings = Shown<SettingUIControl>();
                UICamera.Tap(settings.transform.FindChild("TabButtons/ButtonContainer/0").gameObject);
                UICamera.Tap(settings.transform.FindChild("General/General_Top/Coupon").gameObject);
                EngineLoop.RunFrame();

                CouponUIControl coupon = Shown<CouponUIControl>();
                coupon.transform.FindChild("BG/Input").GetComponent<UIInput>().value = "SPRING-2024";
                UICamera.Tap(coupon.transform.FindChild("BG/OK").gameObject);
                byte[] payload = Received(server, PROTOCOL.COUPON_REGISTER);
                Assert.Contains("SPRING-2024", System.Text.Encoding.UTF8.GetString(payload));

                // The redeemed coupon's reply as CouponRegisterCommand hands it on.
                Network.Instance.CallbackServerResponse(PROTOCOL.COUPON_REGISTER, new CouponRegisterCommand.CouponRegisterResult(0, 0, 0));
                EngineLoop.RunFrame();
                Assert.False(coupon.gameObject.activeInHierarchy);
                MainManager.Instance.couponActive = false;
            }
        }

        [Fact]
        public void AFriendsClassIconOpensTheFriendsInformationWithItsCharacter()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                FriendListUIScrollSlot row = RecommendedRivalRow();

                // The row's class icon (the shown one; the row's own ClassIcon mark is a platform friend's picture).
                UICamera.Tap(row.transform.FindChild("LevelGroup").GetComponentInChildren<CommonUIClassIcon>().gameObject);
                byte[] payload = Received(server, PROTOCOL.LOBBY_PLAYER_INFO);
                Assert.Contains(Windows(payload, 8), w => w.SequenceEqual(BitConverter.GetBytes(7001L)));

                // The player's information as RequestPlayerInfoCommand hands it on.
                Player rival = MainManager.GetAnyPlayerInfo(1, 12, 0, 0, false, null);
                rival.uuiddb = 7001;
                Network.Instance.CallbackServerResponse(PROTOCOL.ReqPlayerInfo,
                    new RequestPlayerInfoCommand.RequestPlayerInfoCommandResult(Network.RESULT_OK, rival));
                string log = Logged(() => EngineLoop.RunFrames(5));

                FriendInfoUIControl info = Shown<FriendInfoUIControl>();
                Assert.Equal("12", info.transform.FindChild("Top/LabelLevel").GetComponent<UILabel>().text);
                Assert.DoesNotContain("Exception", log);
            }
        }

        [Fact]
        public void TheLobbysNoticeSchedulerAsksForNoticesAndShowsOne()
        {
            using (var server = new GameServer())
            {
                ToLobby();
                Connect(server);
                // The scheduler asks at once and again each repeat time (tbl_ETC_data's minute), not every frame.
                float step = EngineLoop.FrameStep;
                EngineLoop.FrameStep = 1f;
                try { EngineLoop.RunFrames(61); }
                finally { EngineLoop.FrameStep = step; }
                System.Threading.Thread.Sleep(200);
                Assert.InRange(server.Requests.ToArray().Count(r => r.Protocol == (int)PROTOCOL.NOTICE_LIST), 1, 2);

                // The notices as NoticeActiveListCommand hands them on.
                Network.Instance.CallbackServerResponse(PROTOCOL.NOTICE_LIST, new Dictionary<int, NoticeActiveListCommand.NoticeActiveListResult>
                {
                    { 3, new NoticeActiveListCommand.NoticeActiveListResult(3, 600, 2, "Notice", "Maintenance at noon") },
                });
                EngineLoop.RunFrame();

                Assert.True(MainManager.Instance.GetCommonGUIControl().NoticeIsShown());
                Assert.Contains(MainManager.Instance.GetCommonGUIControl().GetComponentsInChildren<UILabel>(true), l => l.text == "Maintenance at noon");
            }
        }

        [Fact]
        public void TheHudsRecordingBarRecordsPausesAndStops()
        {
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "20", "--quiet" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);
            MainManager.Instance.LoadStage(10001);
            EngineLoop.RunFrames(60);
            // The options' record setting, and the recorder plug-in's object.
            Preference.Instance.RecordOn(true);
            MainManager.Instance.kamcord = new GameObject("Kamcord");
            try
            {
                MainManager.Instance.gameUI.ShowRecordingUI();
                RecordingUIControl bar = Shown<RecordingUIControl>();

                UICamera.Tap(bar.transform.FindChild("btn_Icon").gameObject);
                Assert.True(Kamcord.IsRecording());
                // The same button pauses while recording.
                UICamera.Tap(bar.transform.FindChild("btn_Icon").gameObject);
                Assert.True(Kamcord.IsPaused());
                UICamera.Tap(bar.transform.FindChild("btn_Screenshot").gameObject);
                Assert.False(Kamcord.IsRecording() || Kamcord.IsPaused());
            }
            finally
            {
                Preference.Instance.RecordOn(false);
                MainManager.Instance.kamcord = null;
            }
        }

        /// <summary>The lobby's event popup check shows event 77, whose popup the player kept showing.</summary>
        static EventPopupUIControl ShownEventPopup()
        {
            LobbyUIControl lobby = ToLobby();
            // An event whose popup the player kept showing, in the list EventActiveListCommand hands Network.
            Preference.SetShowEventPopup(77, true);
            Network.Instance.SetActiveEventList(new List<EventActiveListCommand.EventListResult>
            {
                new EventActiveListCommand.EventListResult { eventNo = 77, viewType = 1, title = "Spring", contents1 = "Sale" },
            });
            // The lobby's lists are in (their reply hides the loading tip, which the check waits out),
            // and an attendance reply of no new day starts the lobby's popup check.
            MainManager.Instance.GetCommonGUIControl().LobbyCallBackHandle(true);
            lobby.NetworkAttendaceResult(new EventAttendanceCommand.EventAttendanceResult(2, 0, 0, 5, 0));
            EngineLoop.RunFrames(60);
            return Shown<EventPopupUIControl>();
        }

        [Fact]
        public void AnEventTheLobbysCheckShowsKeepsItsDontShowAgain()
        {
            EventPopupUIControl popup = ShownEventPopup();
            Assert.Equal("Spring", popup.transform.FindChild("Label_Title").GetComponent<UILabel>().text);
            UICamera.Tap(popup.transform.FindChild("CheckBox").gameObject);
            UICamera.Tap(popup.transform.FindChild("BtnClose").gameObject);
            EngineLoop.RunFrame();

            Assert.False(Preference.CanShowEventPopup(77));
            Assert.False(popup.gameObject.activeInHierarchy);
        }

        [Fact]
        public void TheEventPopupsDontShowAgainTextStaysInPlaceAndItsMarkFollowsTheTap()
        {
            EventPopupUIControl popup = ShownEventPopup();
            Transform layout = popup.transform.FindChild("CheckLayout");
            Assert.NotEqual(InGameUIControl.UI_HIDE_POS, layout.localPosition);
            Assert.Equal(InGameUIControl.UI_HIDE_POS, layout.FindChild("Sprite_Check").localPosition);

            UICamera.Tap(popup.transform.FindChild("CheckBox").gameObject);
            Assert.Equal(Vector3.zero, layout.FindChild("Sprite_Check").localPosition);
        }

        static IEnumerable<byte[]> Windows(byte[] data, int size)
        {
            for (int i = 0; i + size <= data.Length; i++) yield return data.Skip(i).Take(size).ToArray();
        }

        [Fact]
        public void TheSettingsSecondSoundRowTakesItsTapByItsPlaceInThePath()
        {
            ToLobby();
            bool music = Preference.Instance.IsBGMOn, effects = Preference.Instance.IsEffectSoundOn;
            const string Settings = "LobbyUIControl/UI_Congfig(Clone)/";
            UnityPlayer.Player.Tap("LobbyUIControl/OptionButton");
            EngineLoop.RunFrames(2);
            UnityPlayer.Player.Tap(Settings + "TabButtons/ButtonContainer/1");

            // The sound tab's rows are clones of one view: the second is the effect sound's.
            UnityPlayer.Player.Tap(Settings + "Sound/UI_Lock_Option_Button(Clone)[2]/Toggle_FunctionOff");
            EngineLoop.RunFrame();

            Assert.Equal(music, Preference.Instance.IsBGMOn);
            Assert.Equal(!effects, Preference.Instance.IsEffectSoundOn);
        }

        [Fact]
        public void TheFriendsScreensInviteButtonsShareTheInvitationByTheirNames()
        {
            ToLobby();
            const string Friends = "LobbyUIControl/UI_FriendList(Clone)/Background/";
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/MenuInfoButton");
            EngineLoop.RunFrames(2);

            // Facebook's request (its stand-in has nobody logged in, so it is not sent).
            string log = Logged(() => { UnityPlayer.Player.Tap(Friends + "Invite_Facebook"); EngineLoop.RunFrame(); });
            Assert.Contains("AppRequest", log);
            // The device's share finds no native helper (see Hidden values, OSFunctions): the screen says so.
            UnityPlayer.Player.Tap(Friends + "Invite_Etc");
            EngineLoop.RunFrame();
            Assert.Equal(GameDB.GetLocalizedString("TXT_POPUP_NO_SEND_INVITE_ETC"),
                GameObject.Find("Managers").transform.FindChild("Common_GUI/CommonMessageBoxPanel/Label").GetComponent<UILabel>().text);
        }

        /// <summary>The arena's opening slides its body in, and at the slide's end its first opening plays the reward
        /// talk (talk 1, one line) in the talk window, which a tap closes.</summary>
        [Fact]
        public void TheArenasFirstOpeningPlaysItsRewardTalk()
        {
            ToLobby();
            UnityPlayer.Player.Tap("LobbyUIControl/ArenaReadyButton");
            EngineLoop.RunFrames(60);
            CommonUIIntroDialogue window = Shown<CommonUIIntroDialogue>();
            Assert.True(window.IsShown());
            Assert.Equal(GameDB.Instance.GetText(6003),
                window.transform.FindChild("Root_untouch/bg_left_top/lbl_in_news_text").GetComponent<UILabel>().text);

            UnityPlayer.Player.Tap("Managers/Common_GUI/IntroDialogue/Root/dialogue_window");
            EngineLoop.RunFrames(20);
            Assert.False(window.IsShown());
        }
    }
}
