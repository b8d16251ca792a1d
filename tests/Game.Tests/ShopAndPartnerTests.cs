using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.drametor.renrelia.unityPlugin;
using EVDANO.Renrelia;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Game.Tests.PlayerSteps;

namespace Game.Tests
{
    /// <summary>
    /// The shop and the partners screen open in the lobby the player lays out, and a tap gives what its
    /// handler sets. Replies that a game server would send are handed on as its decoder hands them on.
    /// </summary>
    [Collection("EngineLoop")]
    public class ShopAndPartnerTests
    {
        const string Shop = "Managers/Common_GUI/UI_Shop(Clone)";
        const string PopupOk = "Managers/Common_GUI/CommonPopupUI/PopupBg/BtnOk";

        /// <summary>The home's shop button, the gem tab, and the server's list of the store products 101 and 102.</summary>
        static List<ShopUIProductSlot> OpenGemTab()
        {
            Lobby();
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/ShopButton");
            EngineLoop.RunFrames(30);
            UnityPlayer.Player.Tap(Shop + "/Anchor_1_MC/bg_panel/Group_Tab/TweenColor_Tab_5/5");
            EngineLoop.RunFrame();
            Network.Instance.SetShopOpenList(new List<ShopOpenCommand.ShopOpenResult>
            {
                new ShopOpenCommand.ShopOpenResult(3, 0), new ShopOpenCommand.ShopOpenResult(4, 0),
            });
            EngineLoop.RunFrames(3);
            return Object.FindObjectsOfType<ShopUIProductSlot>().Where(s => s.transform.parent.name == "Grid").ToList();
        }

        static string Price(ShopUIProductSlot slot) { return slot.transform.FindChild("text_price").GetComponent<UILabel>().text; }

        [Fact]
        public void TheShopsGemTabShowsTheStorePriceOfEachProduct()
        {
            List<string> prices = OpenGemTab().Select(Price).ToList();

            // Off the platform GamePlatform registers the store's price texts itself.
            Assert.Contains("$1", prices);
            Assert.Contains("$5", prices);
        }

        [Fact]
        public void TheGemTabShowsEachProductOfTheServersListOnce()
        {
            OpenGemTab();
            ItemScrollManager list = Object.FindObjectOfType<ShopUIProductListManager>().GetComponent<ItemScrollManager>();
            List<string> prices = list.GetShownItem().Values.Select(o => Price(o.GetComponent<ShopUIProductSlot>())).OrderBy(p => p).ToList();

            // 104 is in the table but not in the server's list; none of the three has a sale period.
            Assert.Equal(new[] { "$1", "$5" }, prices);
        }

        [Fact]
        public void AStorePurchaseTheStoreLeavesUnpaidShowsThePurchaseFailure()
        {
            ShopUIProductSlot product = OpenGemTab().First(s => Price(s) == "$1");
            // The platform build: the SDK's plugin object (under the name every SDK test gives it, which the
            // plugin stand-in keeps for its replies) and the core that GamePlatform's Start makes.
            GamePlatform platform = MainManager.Instance.platform;
            platform.platform = GamePlatform.PlatformType.NHN;
            Sdk.Fresh();
            new GameObject("RENRELIAUnityPlugin").AddComponent<RENRELIAUnityPluginController>();
            RENRELIACore.CreateInstance(platform.gameNO, platform.gameID, platform.gameVersion);
            int cash = Network.Instance.GetMyInfo().cash;

            product.SendMessage("OnClick");
            EngineLoop.RunFrame();
            CommonPopupUIControl popup = Object.FindObjectOfType<CommonPopupUIControl>();
            UILabel contents = popup.transform.FindChild("PopupBg/ContentsCase/Contents").GetComponent<UILabel>();
            string confirm = contents.text;
            UnityPlayer.Player.Tap(PopupOk);
            EngineLoop.RunFrames(3);

            Assert.True(popup.gameObject.activeInHierarchy);
            Assert.NotEqual(confirm, contents.text);
            Assert.Equal(GameDB.Instance.GetText(AlertText.ERROR_UNKNOWN_ERROR), contents.text);
            Assert.Equal(cash, Network.Instance.GetMyInfo().cash);
        }

        [Fact]
        public void ThePartnersScreenSelectsTheTappedPartner()
        {
            Lobby();
            Player me = Network.Instance.GetMyInfo();
            Player first = new Player { uuiddb = 11, byClass = 1, level = 3 };
            Player second = new Player { uuiddb = 12, byClass = 1, level = 7 };
            me.partners = new[] { first, second };
            me.partnerMaxslot = 4;
            LobbyUIControl lobby = Object.FindObjectOfType<LobbyUIControl>();
            lobby.SetOwnerPlayerInfo(me);

            // The stage-fail guide's partner button opens the screen through the lobby.
            lobby.ShowPartnerPopup(true);
            EngineLoop.RunFrames(30);
            List<PartnerUIScrollIcon> icons = Object.FindObjectsOfType<PartnerUIScrollIcon>().Where(i => i.partnerInfo != null).ToList();
            PartnerUIScrollIcon tapped = icons.Single(i => i.partnerInfo.uuiddb == 12);
            PartnerUIScrollIcon other = icons.Single(i => i.partnerInfo.uuiddb == 11);
            Assert.True(other.GetComponentInChildren<CommonUIPartnerIcon>().IsSelected());
            // A partner below its class's maximum level shows the caption of its key, not the key.
            Assert.Equal(GameDB.GetLocalizedString("UI_CHARGE"), other.GetComponentInChildren<CommonUIPartnerIcon>().levelLabel.text);

            tapped.SendMessage("OnClick");
            EngineLoop.RunFrame();

            Assert.True(tapped.GetComponentInChildren<CommonUIPartnerIcon>().IsSelected());
            Assert.False(other.GetComponentInChildren<CommonUIPartnerIcon>().IsSelected());
        }

        [Fact]
        public void AJoinedPartnerTakesTheBattleSlotOfThePartnerOfItsClass()
        {
            Lobby();
            // Class 1 in the first slot, another class (2) in the second, and a free one of class 1.
            Player first = new Player { uuiddb = 11, byClass = 1, level = 3, status = 1, battleslot = 1 };
            Player second = new Player { uuiddb = 12, byClass = 2, level = 3, status = 1, battleslot = 2 };
            Player free = new Player { uuiddb = 13, byClass = 1, level = 7 };
            Network.Instance.GetMyInfo().partners = new[] { first, second, free };

            // The join with no slot given, as the partners screen's join button asks for it.
            Assert.True(PartnerUIControl.JoinCombatPartnerBody(free, 0, false));

            Assert.Equal(1, free.battleslot);
            Assert.Equal(0, first.battleslot);
            Assert.Equal(2, second.battleslot);
        }

        [Fact]
        public void ThePartnersScreensModelRunsItsLogicAtThePartnersClassAndLevel()
        {
            Lobby();
            Player me = Network.Instance.GetMyInfo();
            Player partner = new Player { uuiddb = 11, byClass = 1, level = 3 };
            me.partners = new[] { partner };
            me.partnerMaxslot = 4;
            LobbyUIControl lobby = Object.FindObjectOfType<LobbyUIControl>();
            lobby.SetOwnerPlayerInfo(me);
            lobby.ShowPartnerPopup(true);
            EngineLoop.RunFrames(30);

            var log = new StringWriter();
            TextWriter console = System.Console.Out;
            System.Console.SetOut(log);
            try
            {
                EngineLoop.RunFrames(3);
            }
            finally
            {
                System.Console.SetOut(console);
            }

            // The client-only update checks the model's class and level against the partner's every frame.
            Assert.DoesNotContain("PartnerLogic.Update", log.ToString());
            Assert.Equal(3, partner.level);
        }

        [Fact]
        public void TheLobbysShopCheckShowsTheLimitedSaleWhoseProductOpensTheShop()
        {
            Lobby();
            AbstractSingleton<Preference>.Instance.SetLimitedProductPopupShowTime(false);
            // The lab's upgrade screen going home asks again for the store's and the server's shop and the events;
            // the server's list holds the special (limited) products 101 and 102, and no event.
            Object.FindObjectOfType<LobbyUIControl>().StartLobbyActiveEvent(false);
            Network.Instance.SetShopOpenList(new List<ShopOpenCommand.ShopOpenResult>
            {
                new ShopOpenCommand.ShopOpenResult(3, 0), new ShopOpenCommand.ShopOpenResult(4, 0),
            });
            Network.Instance.SetActiveEventList(new List<EventActiveListCommand.EventListResult>());
            EngineLoop.RunFrames(60);
            LimitedSalePopupUIControl popup = Object.FindObjectOfType<LimitedSalePopupUIControl>();
            Assert.True(popup.IsShown());
            List<ShopUIProductSlot> products = popup.GetComponentsInChildren<ShopUIProductSlot>().Where(s => s.gameObject.activeSelf).ToList();
            Assert.Equal(2, products.Count);

            UICamera.Tap(products[0].gameObject);
            EngineLoop.RunFrames(30);

            Assert.Null(Object.FindObjectOfType<LimitedSalePopupUIControl>());
            Assert.True(AbstractGlobalInstance<ShopUIControl>.GetGlobalInstance().IsShown());
        }

        [Fact]
        public void ALimitedSaleShownAgainByTheNextShopCheckKeepsItsProducts()
        {
            Lobby();
            AbstractSingleton<Preference>.Instance.SetLimitedProductPopupShowTime(false);
            LobbyUIControl lobby = Object.FindObjectOfType<LobbyUIControl>();
            // Two shop checks, as above, the second while the first one's limited sale is still open.
            for (int check = 0; check < 2; ++check)
            {
                lobby.StartLobbyActiveEvent(false);
                Network.Instance.SetShopOpenList(new List<ShopOpenCommand.ShopOpenResult>
                {
                    new ShopOpenCommand.ShopOpenResult(3, 0), new ShopOpenCommand.ShopOpenResult(4, 0),
                });
                Network.Instance.SetActiveEventList(new List<EventActiveListCommand.EventListResult>());
                EngineLoop.RunFrames(60);
            }

            LimitedSalePopupUIControl popup = Object.FindObjectOfType<LimitedSalePopupUIControl>();
            Assert.True(popup.IsShown());
            Assert.Equal(2, popup.GetComponentsInChildren<ShopUIProductSlot>().Count(s => s.gameObject.activeSelf));
        }

        [Fact]
        public void TheLobbysShopCheckShowsThePackageSaleWhoseProductOpensTheShop()
        {
            Lobby();
            AbstractSingleton<Preference>.Instance.SetPackageProductPopupShowTime(false);
            // As above, with the normal (package) product potion_5 on the server's list.
            Object.FindObjectOfType<LobbyUIControl>().StartLobbyActiveEvent(false);
            Network.Instance.SetShopOpenList(new List<ShopOpenCommand.ShopOpenResult> { new ShopOpenCommand.ShopOpenResult(2, 0) });
            Network.Instance.SetActiveEventList(new List<EventActiveListCommand.EventListResult>());
            EngineLoop.RunFrames(60);
            PackageSalePopupUIControl popup = Object.FindObjectOfType<PackageSalePopupUIControl>();
            Assert.True(popup.IsShown());
            // Opening it leaves the don't-show choice unchecked and unsaved.
            Assert.False(popup.transform.FindChild("agenShowCheck").gameObject.activeSelf);
            Assert.True(AbstractSingleton<Preference>.Instance.isSpecialPackage_i());
            ShopUIProductSlot product = popup.GetComponentsInChildren<ShopUIProductSlot>().Single(s => s.gameObject.activeSelf);

            UICamera.Tap(product.gameObject);
            EngineLoop.RunFrames(30);

            Assert.Null(Object.FindObjectOfType<PackageSalePopupUIControl>());
            Assert.True(AbstractGlobalInstance<ShopUIControl>.GetGlobalInstance().IsShown());
        }

        [Fact]
        public void TheShopsPartnerInfoShowsThePartnerAtItsMaxLevelWithItsDescriptionForFiveSeconds()
        {
            Lobby();
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/ShopButton");
            EngineLoop.RunFrames(30);
            // A partner product's info tap: the shop's list of the one partner (class 1), whose slot opens its info.
            AbstractGlobalInstance<ShopUIControl>.GetGlobalInstance().ShowPartnerInfoPopup(1);
            EngineLoop.RunFrame();
            GameObject line = Object.FindObjectOfType<ItemOrPartnerScrollManager>().GetComponent<ItemScrollManager>().GetShownItem()[0];
            UICamera.Tap(line.transform.FindChild("0").gameObject);
            EngineLoop.RunFrames(30);
            PartnerInfoUIControl info = Object.FindObjectOfType<PartnerInfoUIControl>();
            GameDB.PC_Status status;
            GameDB.Instance.GetData(1, out status, false);

            Assert.True(info.IsShown());
            Assert.Equal(status.GetCharacterName(), info.transform.FindChild("Base Set/info_group_set/grade_set/info_name").GetComponent<UILabel>().text);
            // At its max level the class experience shows a dash and a full gauge.
            Assert.Equal("-", info.transform.FindChild("Base Set/skill_class_exp/num_text2").GetComponent<UILabel>().text);
            Assert.Equal("100%", info.transform.FindChild("Base Set/skill_class_exp/fill_text").GetComponent<UILabel>().text);
            GameObject description = info.transform.FindChild("Base Set/info_group_set/info_description/info_btn").gameObject;
            Assert.True(description.activeSelf);
            EngineLoop.RunFrames(150);
            Assert.False(description.activeSelf);

            UnityPlayer.Player.Tap("Managers/Common_GUI/UI_PartnerInformation(Clone)/CloseButton");
            EngineLoop.RunFrame();

            Assert.False(info.IsShown());
            Assert.False(line.activeInHierarchy);
        }

        [Fact]
        public void AnEmptySlotOfThePackageListsLastRowOpensNoItemDetail()
        {
            Lobby();
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/ShopButton");
            EngineLoop.RunFrames(30);
            // A package list of 25 swords: nine rows, the last with one sword and two empty slots.
            var sword = new GameDB.ShopPackage { type = CONSTANTS.ITEM, itemID = 3001, value = 1 };
            AbstractGlobalInstance<ShopUIControl>.GetGlobalInstance().ShowPackagePopup(Enumerable.Repeat(sword, 25).ToList());
            EngineLoop.RunFrame();
            // The list dragged to its end, whose rows are the ones that showed its top.
            ItemScrollManager list = Object.FindObjectOfType<ItemOrPartnerScrollManager>().GetComponent<ItemScrollManager>();
            for (int row = 0; row < 8; row++)
            {
                list.viewportCamera.transform.localPosition -= new Vector3(0, list.cellHeight, 0);
                EngineLoop.RunFrame();
            }

            UICamera.Tap(list.GetShownItem()[8].transform.FindChild("1").gameObject);
            EngineLoop.RunFrame();

            ItemDetailPopupUIControl detail = Object.FindObjectOfType<ItemDetailPopupUIControl>();
            Assert.True(detail == null || !detail.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ThePartnersDispatchButtonAsksAndItsOkSendsTheDispatchOfTheSelectedPartner()
        {
            using (var server = new GameServer())
            {
                Lobby();
                Connect(server);
                Player me = Network.Instance.GetMyInfo();
                me.partners = new[] { new Player { uuiddb = 12, byClass = 1, level = 7, playername = "Scout" } };
                me.partnerMaxslot = 4;
                LobbyUIControl lobby = Object.FindObjectOfType<LobbyUIControl>();
                lobby.SetOwnerPlayerInfo(me);
                lobby.ShowPartnerPopup(true);
                EngineLoop.RunFrames(30);
                PartnerUIControl partners = Object.FindObjectOfType<PartnerUIControl>();

                UICamera.Tap(partners.transform.FindChild("InfoUIPosition/DispatchButton").gameObject);
                EngineLoop.RunFrame();
                Transform contents = Object.FindObjectOfType<CommonPopupUIControl>().transform.GetComponentsInChildren<Transform>(true).Single(t => t.name == "NameLabel" && t.parent.name.StartsWith("UI_PartnerDispatch"));
                Assert.Equal("Scout", contents.GetComponent<UILabel>().text);
                UnityPlayer.Player.Tap(PopupOk);

                Assert.Equal(System.BitConverter.GetBytes(12L), Received(server, PROTOCOL.CG_PARTNER_EXPLORE_REQ).TakeLast(8).ToArray());
            }
        }
    }
}
