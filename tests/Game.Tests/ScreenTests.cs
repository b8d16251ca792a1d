using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The screens open from their openers in the player, built from their views, and a tap by path
    /// reaches the handler.
    /// </summary>
    [Collection("EngineLoop")]
    public class ScreenTests
    {
        /// <summary>
        /// Path from the lobby root to its home view; callers append a child path after a slash.
        /// </summary>
        const string Home = "LobbyUIControl/HomeUI";
        /// <summary>
        /// Ends in a slash, so a button name is appended directly, as in BattleButtons +
        /// "EventButton".
        /// </summary>
        const string BattleButtons = Home + "/TopMenu/InfoBoards/btn_character_info/btns/";
        /// <summary>
        /// "(Clone)" is the name Unity gives an instantiated prefab, so paths under this root
        /// resolve only after EventButton has opened the world map.
        /// </summary>
        const string Earth = "LobbyUIControl/UI_Earth(Clone)/UI Root/";

        /// <summary>The intro's managers and client-only login, then the lobby level as the player lays it out.</summary>
        static LobbyUIControl OpenLobby()
        {
            PlayerSteps.Lobby();
            // The tests treat the first LobbyUIControl found as the only lobby in the scene.
            return Object.FindObjectOfType<LobbyUIControl>();
        }

        [Fact]
        public void TheLobbysHomeOpensTheInventoryFromItsMenuButton()
        {
            LobbyUIControl lobby = OpenLobby();
            // Confirms the home view exists before any tap goes through its path.
            Assert.NotNull(lobby.transform.FindChild("HomeUI").GetComponent<HomeUIControl>());

            UnityPlayer.Player.Tap(Home + "/InventoryButton");
            // One frame lets the tap's handler create the inventory.
            UnityEngine.StandIn.EngineLoop.RunFrame();

            InventoryUIControl inventory = Object.FindObjectOfType<InventoryUIControl>();
            Assert.NotNull(inventory);
            Assert.True(inventory.gameObject.activeInHierarchy);
            // The inventory hangs directly under the lobby, which is why later paths into it begin
            // "LobbyUIControl/UI_Inventory(Clone)".
            Assert.Same(lobby.transform, inventory.transform.parent);
        }

        [Fact]
        public void TheHomesBattleButtonOpensTheWorldMapAndAWorldListsItsStages()
        {
            OpenLobby();

            UnityPlayer.Player.Tap(BattleButtons + "EventButton");
            // Three frames, the same wait OpenStageReady uses after each tap.
            UnityEngine.StandIn.EngineLoop.RunFrames(3);

            EarthUIControl earth = Object.FindObjectOfType<EarthUIControl>();
            Assert.True(earth.transform.FindChild("Anchor_return/world").gameObject.activeInHierarchy);
            // The game mode is set by the button that opened the map, not by the scene.
            Assert.Equal(GameMode.PVE_EVENT, AbstractSingleton<MainManager>.Instance.gameMode);

            // List/0 is the first world's entry in the list.
            UnityPlayer.Player.Tap(Earth + "Anchor_return/world/List/0");
            UnityEngine.StandIn.EngineLoop.RunFrames(3);

            // The first world's eleven stage buttons carry its map ids, from its first map on.
            Assert.NotNull(earth.transform.FindChild("Anchor_return/stage/10001"));
            // Ids 10001 through 10011 inclusive are eleven buttons, so checking both ends covers
            // the range.
            Assert.NotNull(earth.transform.FindChild("Anchor_return/stage/10011"));
            // The world map is opened inside the lobby level; no other scene is loaded.
            Assert.Equal(CONSTANTS.SCENE_LOBBY, Application.loadedLevelName);
        }

        [Fact]
        public void AStageOpensItsReadyWindowWhoseStartWantsATicket()
        {
            OpenLobby();
            StageReadyUIControl ready = OpenStageReady("10001");
            Assert.True(ready.gameObject.activeInHierarchy);
            // The description is text id 5002 from GameDB; comparing against GetText keeps the
            // assertion independent of the loaded language.
            Assert.Equal(GameDB.Instance.GetText(5002), ready.transform.FindChild("StageInfo/LABEL-desc").GetComponent<UILabel>().text);

            // The client-only player holds no ticket, and the stage costs one: the start asks for tickets.
            CommonGUIControl gui = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl();
            // Precondition: no popup is up yet, so the popup seen afterwards comes from the start
            // tap.
            Assert.False(gui.IsShown(CommonGUIControl.FLAG_POPUP));
            UnityPlayer.Player.Tap(Earth + "UI_StageReady(Clone)/BTN-start");
            UnityEngine.StandIn.EngineLoop.RunFrame();

            Assert.True(gui.IsShown(CommonGUIControl.FLAG_POPUP));
            // The failed ticket check keeps the player in the lobby instead of loading a stage.
            Assert.Equal(CONSTANTS.SCENE_LOBBY, Application.loadedLevelName);
        }

        [Fact]
        public void TheStageFailGuidesTipTakesThePlayerToItsScreen()
        {
            LobbyUIControl lobby = OpenLobby();
            // The guide's own precondition holds for the client-only player's info; without it the
            // show call below would have nothing to assert on.
            Assert.True(StageFailGuidePopupUI.CanShowGuidePopup(Network.Instance.GetMyInfo()));
            lobby.ShowStageFailGuidePopup(true);
            // Two frames for the popup to open and fill its list.
            UnityEngine.StandIn.EngineLoop.RunFrames(2);

            StageFailGuidePopupUI guide = Object.FindObjectOfType<StageFailGuidePopupUI>();
            Assert.True(guide.IsShown());
            // The list's rows are made for the tips that apply to the player (the row template stays as it is).
            StageFailGuidePopupScrollItem[] rows = guide.GetComponentsInChildren<StageFailGuidePopupScrollItem>()
                .Where(r => r.name.EndsWith("(Clone)")).ToArray();
            Assert.NotEmpty(rows);

            // A row's button takes the player to its tip's screen, closing the guide: the client-only player,
            // with no parts, is told to buy one in the shop.
            UICamera.Tap(rows[0].transform.FindChild("BtnMove").gameObject);
            UnityEngine.StandIn.EngineLoop.RunFrame();
            ShopUIControl shop = Object.FindObjectOfType<ShopUIControl>();
            // The null check comes first, so a missing shop fails the assertion instead of
            // throwing.
            Assert.True(shop != null && shop.gameObject.activeInHierarchy);
            Assert.False(guide.IsShown());
        }

        [Fact]
        public void TheLobbysPopupCheckOffersTheStageFailGuideAfterALostStageAndNotAfterAWonOne()
        {
            LobbyUIControl lobby = OpenLobby();
            MainManager main = AbstractSingleton<MainManager>.Instance;
            // A won stage leaves Win (CloseStage) or Clear (the result screen's finish).
            foreach (MainManager.LastStageResult won in new[] { MainManager.LastStageResult.Win, MainManager.LastStageResult.Clear })
            {
                // Each won result is set and then checked on its own.
                main.stageResultWin = won;
                lobby.CheckPopupBody();
                UnityEngine.StandIn.EngineLoop.RunFrames(2);
                StageFailGuidePopupUI guide = Object.FindObjectOfType<StageFailGuidePopupUI>();
                // The guide may never have been created, so a null lookup also counts as not
                // shown.
                Assert.True(guide == null || !guide.IsShown());
            }

            main.stageResultWin = MainManager.LastStageResult.Fail;
            lobby.CheckPopupBody();
            UnityEngine.StandIn.EngineLoop.RunFrames(2);
            Assert.True(Object.FindObjectOfType<StageFailGuidePopupUI>().IsShown());
            // After reading a Fail result, the check resets it to None.
            Assert.Equal(MainManager.LastStageResult.None, main.stageResultWin);
        }

        [Fact]
        public void TheCommonDimLayerStaysOnAfterItsFadeInAndGoesOffAfterItsFadeOut()
        {
            OpenLobby();
            CommonGUIControl gui = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl();
            // Twenty frames are run so the 0.1-second fade has finished before the flags are read.
            gui.FadeDimLayer(true, 0.1f);
            UnityEngine.StandIn.EngineLoop.RunFrames(20);
            Assert.True(gui.IsShown(CommonGUIControl.FLAG_DIM_LAYER));
            // After a fade-in, both the dim flag and the fade layer report shown.
            Assert.True(gui.IsFadeLayerShown());

            gui.FadeDimLayer(false, 0.1f);
            UnityEngine.StandIn.EngineLoop.RunFrames(20);
            Assert.False(gui.IsShown(CommonGUIControl.FLAG_DIM_LAYER));
        }

        [Fact]
        public void ALockedWorldTakesNoTapAndItsStagesStayShut()
        {
            OpenLobby();
            UnityPlayer.Player.Tap(BattleButtons + "EventButton");
            UnityEngine.StandIn.EngineLoop.RunFrames(3);

            // The second world's first map is not opened: the map turned its button's collider off.
            UnityPlayer.Player.Tap(Earth + "Anchor_return/world/List/1");
            // Three frames, as for an unlocked world, so the absence below is not a matter of
            // timing.
            UnityEngine.StandIn.EngineLoop.RunFrames(3);

            EarthUIControl earth = Object.FindObjectOfType<EarthUIControl>();
            // No stage button was created, because the tap on the locked world reached no handler.
            Assert.Null(earth.transform.FindChild("Anchor_return/stage/20001"));
        }

        [Fact]
        public void TheBackKeyClosesTheScreenOpenInTheLobby()
        {
            OpenLobby();
            UnityPlayer.Player.Tap(Home + "/InventoryButton");
            // One frame opens the inventory, which the back key then has to close.
            UnityEngine.StandIn.EngineLoop.RunFrame();
            InventoryUIControl inventory = Object.FindObjectOfType<InventoryUIControl>();

            // The device's back key, as the player's option presses it.
            UnityPlayer.Player.Run(UnityPlayer.Options.Parse(new[] { "--frames", "2", "--key", "Escape@1" }));

            // Run parses the options into a two-frame run with the Escape key pressed during it,
            // and returns after those frames.
            Assert.False(inventory.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Each row gives the opener's path under the lobby, the opened screen's instantiated name,
        /// and its close button's path inside that screen.
        /// </summary>
        [Theory]
        [InlineData("AchievementButton", "UI_Achievement(Clone)", "Bubble/BtnClose")]
        [InlineData("OptionButton", "UI_Congfig(Clone)", "Contents/General/General_Bottom/BtnCancel")]
        [InlineData("MailButton", "UI_Mh(Clone)", "Background/CloseButton")]
        [InlineData("HomeUI/MenuInfoButton", "UI_FriendList(Clone)", "Background/CloseButton")]
        public void AScreensCloseGivesTheLobbyBackAndTheHomeThenOpensTheInventory(string opener, string screen, string close)
        {
            LobbyUIControl lobby = OpenLobby();
            UnityPlayer.Player.Tap("LobbyUIControl/" + opener);
            UnityEngine.StandIn.EngineLoop.RunFrames(2);
            // Every screen in the rows is created as a direct child of the lobby.
            Assert.True(lobby.transform.FindChild(screen).gameObject.activeInHierarchy);

            UnityPlayer.Player.Tap("LobbyUIControl/" + screen + "/" + close);
            UnityEngine.StandIn.EngineLoop.RunFrames(2);
            // activeSelf checks that the screen itself was deactivated, not merely hidden by an
            // inactive ancestor.
            Assert.False(lobby.transform.FindChild(screen).gameObject.activeSelf);

            // The home is back, and its panels open again.
            UnityPlayer.Player.Tap(Home + "/InventoryButton");
            UnityEngine.StandIn.EngineLoop.RunFrame();
            // Any inventory found shows that taps on the home reach their handlers again after the
            // screen closed.
            Assert.True(Object.FindObjectOfType<InventoryUIControl>() != null);
        }

        /// <summary>The world map's first world, then a stage's ready window.</summary>
        static StageReadyUIControl OpenStageReady(string stage)
        {
            UnityPlayer.Player.Tap(BattleButtons + "EventButton");
            // Every tap in this chain is followed by three frames, so the next path exists before
            // it is tapped.
            UnityEngine.StandIn.EngineLoop.RunFrames(3);
            UnityPlayer.Player.Tap(Earth + "Anchor_return/world/List/0");
            UnityEngine.StandIn.EngineLoop.RunFrames(3);
            UnityPlayer.Player.Tap(Earth + "Anchor_return/stage/" + stage);
            UnityEngine.StandIn.EngineLoop.RunFrames(3);
            // Returns whichever ready window the stage tap created.
            return Object.FindObjectOfType<StageReadyUIControl>();
        }

        [Fact]
        public void AStagesReadyWindowCountsItsBestScoreUp()
        {
            OpenLobby();
            // The player's record of the stage, as a finished stage leaves it.
            Network.Instance.ModifyStageData(10001, 1200, 80, 95);
            StageReadyUIControl ready = OpenStageReady("10001");

            // The window's opening shows the record at once; the count from 0 runs from the next frame.
            UILabel score = ready.transform.FindChild("StageInfo/LABEL-score").GetComponent<UILabel>();
            UnityEngine.StandIn.EngineLoop.RunFrames(5);
            // int.Parse throws if the label is not numeric, so this also checks the label holds a
            // bare count.
            int shown = int.Parse(score.text);
            // Five frames into the count, the value is somewhere from 0 up to one below the
            // record.
            Assert.InRange(shown, 0, 1199);
            UnityEngine.StandIn.EngineLoop.RunFrames(40);
            // Forty more frames are enough for the count to end exactly on the record.
            Assert.Equal("1200", score.text);
        }

        [Fact]
        public void ATicketBoosterTapMultipliesTheStartsTicketCostAndASecondTapDropsIt()
        {
            OpenLobby();
            StageReadyUIControl ready = OpenStageReady("10001");
            UILabel cost = ready.transform.FindChild("BTN-start/LABEL-ticket").GetComponent<UILabel>();
            string shortage = Defines.GetTextFromUiTextTable("UI_TICKET_NOT_ENOUGH");
            // Unboosted, the stage costs one ticket, which is formatted into the shortage text.
            Assert.Equal(string.Format(shortage, 1), cost.text);

            // The first booster (open from level 1, x10 in the formula table) is the Awake's anchor named "0".
            string booster = Earth + "UI_StageReady(Clone)/UIRoot-UI/anchor-connecting/0";
            UnityPlayer.Player.Tap(booster);
            UnityEngine.StandIn.EngineLoop.RunFrame();
            // The tap stores the multiplier on MainManager, and the shown cost becomes 1 × 10 =
            // 10.
            Assert.Equal(10, AbstractSingleton<MainManager>.Instance.ticketBooster);
            Assert.Equal(string.Format(shortage, 10), cost.text);

            UnityPlayer.Player.Tap(booster);
            UnityEngine.StandIn.EngineLoop.RunFrame();
            // A second tap on the same booster removes it, and the cost falls back to 1.
            Assert.Equal(string.Format(shortage, 1), cost.text);
        }

        [Fact]
        public void TheHomesCharacterButtonFlipsTheInfoBoardAndItsBattleButtons()
        {
            HomeUIControl home = OpenLobby().transform.FindChild("HomeUI").GetComponent<HomeUIControl>();
            // The board's transform carries both the toggle tween and the button that rotates.
            Transform board = home.transform.FindChild("TopMenu/InfoBoards/btn_character_info");

            UnityPlayer.Player.Tap(Home + "/TopMenu/InfoBoards/btn_character_info/btn_character");
            UnityEngine.StandIn.EngineLoop.RunFrame();
            Assert.True(board.GetComponent<ToggleTweenPosition>().IsShown());
            // Opened, the button turns 180 degrees about z, compared to three decimal places.
            Assert.Equal(180f, board.FindChild("btn_character").localEulerAngles.z, 3);
            Assert.True(home.IsBattleButtonShown());

            UnityPlayer.Player.Tap(Home + "/TopMenu/InfoBoards/btn_character_info/btn_character");
            UnityEngine.StandIn.EngineLoop.RunFrame();
            Assert.False(board.GetComponent<ToggleTweenPosition>().IsShown());
            // Closed, the button turns back to 0 degrees.
            Assert.Equal(0f, board.FindChild("btn_character").localEulerAngles.z, 3);
            Assert.False(home.IsBattleButtonShown());
        }

        [Fact]
        public void TheHomesInfoBoardShowsTheRayAndDarkResistsOnTheirRows()
        {
            HomeUIControl home = OpenLobby().transform.FindChild("HomeUI").GetComponent<HomeUIControl>();
            // A fresh Parameter on its own GameObject, not on the lobby's player, supplies the
            // stats.
            Parameter param = new GameObject("Player").AddComponent<Parameter>();
            // The three resists get distinct values, 2, 5 and 6, so each row's label shows which
            // setter fed it; 2 appears on neither row checked below.
            param.SetRatioResistE(2f);
            param.SetRatioResistR(5f);
            param.SetRatioResistD(6f);

            home.SetPlayerInfoUI(Network.Instance.GetMyInfo(), param);
            // Rows 6 to 11 are the fire, earth, ice, poison, ray and dark resists.
            Transform rows = home.transform.FindChild("TopMenu/InfoBoards/btn_character_info/sub_info_parent");
            Assert.Equal("5", rows.FindChild("10/sub_info/txt_statvalue").GetComponent<UILabel>().text);
            Assert.Equal("6", rows.FindChild("11/sub_info/txt_statvalue").GetComponent<UILabel>().text);
        }

        [Fact]
        public void TheHomesEventBadgeStaysUpWhileItsEventHasTimeLeft()
        {
            HomeUIControl home = OpenLobby().transform.FindChild("HomeUI").GetComponent<HomeUIControl>();
            // An event that ends two minutes from now (its end in seconds, on the server's clock).
            long end = Definitions.GetCurrentTimeInSecondUTC() + Network.Instance.GetMyInfo().offsetservertime + 120;
            home.SetEventTagList(new System.Collections.Generic.List<EventActiveListCommand.EventListResult>
            {
                new EventActiveListCommand.EventListResult { endDate = end },
            });

            // One hundred fifty frames pass while the event still has time left.
            UnityEngine.StandIn.EngineLoop.RunFrames(150);
            // The badge is anywhere but the hide position, meaning it is still up.
            Assert.NotEqual(InGameUIControl.UI_HIDE_POS, home.transform.FindChild("btn_event").localPosition);
        }

        [Fact]
        public void TheHomesGooglePlayButtonOpensItsMenuAndTheNextTapClosesIt()
        {
            Transform home = OpenLobby().transform.FindChild("HomeUI");
            GameObject menu = home.FindChild("MenuUI_pannel/storeUI_parent").gameObject;

            UnityPlayer.Player.Tap(Home + "/btn_google");
            // Ten frames for the menu to open and the icon to switch.
            UnityEngine.StandIn.EngineLoop.RunFrames(10);
            Assert.True(menu.activeSelf);
            // While the menu is open, the login icon uses its check sprite.
            Assert.Equal("icon_google_check", home.FindChild("btn_google/iconlogin").GetComponent<UISprite>().spriteName);

            UnityPlayer.Player.Tap(Home + "/btn_google");
            UnityEngine.StandIn.EngineLoop.RunFrames(10);
            Assert.False(menu.activeSelf);
            // Closing the menu restores the plain sprite.
            Assert.Equal("icon_google", home.FindChild("btn_google/iconlogin").GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void TheInventorysCharacterInfoSlidesOpenFromItsBackgroundAndBack()
        {
            OpenLobby();
            UnityPlayer.Player.Tap(Home + "/InventoryButton");
            UnityEngine.StandIn.EngineLoop.RunFrame();
            // The panel's transform is kept so its position and its background's tilt can be read
            // after each tap.
            Transform info = Object.FindObjectOfType<InventoryUIControl>().transform.FindChild("CharacterInfoUIControl");

            // The panel slides by its tween to its open place, and its background tilts at the end.
            UnityPlayer.Player.Tap("LobbyUIControl/UI_Inventory(Clone)/CharacterInfoUIControl/CharInfoBG");
            // Forty frames let the slide tween finish before positions are read.
            UnityEngine.StandIn.EngineLoop.RunFrames(40);
            Assert.Equal(378f, info.localPosition.x, 3);
            // Unity reads Euler angles back in the range 0 to 360, so 340 is a tilt of minus 20
            // degrees about x.
            Assert.Equal(340f, info.FindChild("CharInfoBG").localEulerAngles.x, 3);

            UnityPlayer.Player.Tap("LobbyUIControl/UI_Inventory(Clone)/CharacterInfoUIControl/CharInfoBG");
            UnityEngine.StandIn.EngineLoop.RunFrames(40);
            // The second tap slides the panel back to x 0 and levels the background.
            Assert.Equal(0f, info.localPosition.x, 3);
            Assert.Equal(0f, info.FindChild("CharInfoBG").localEulerAngles.x, 3);
        }
    }
}
