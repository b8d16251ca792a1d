using System.Linq;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Game.Tests.PlayerSteps;

namespace Game.Tests
{
    /// <summary>
    /// The item detail popup, the skill setting, the lab's screens, weapon production and the partner gacha open in
    /// the lobby the player lays out, from their openers, and a tap gives what its handler sets.
    /// </summary>
    [Collection("EngineLoop")]
    public class ItemAndLabScreenTests
    {
        static void Lobby()
        {
            PlayerSteps.Lobby();
            // The player of the class and level a login gives.
            Network.Instance.GetMyInfo().byClass = 1;
            Network.Instance.GetMyInfo().level = 1;
        }

        [Fact]
        public void TheItemDetailPopupsPutOnButtonSendsTheEquipRequestOfTheItem()
        {
            using (var server = new GameServer())
            {
                Lobby();
                Connect(server);
                // The armour (item 3005) in bag slot 30, nothing worn.
                Network.Instance.GetMyInfo().items = new[]
                {
                    new CommonItem { slot = 0, itemid = 0 },
                    new CommonItem { slot = 30, itemid = 3005, count = 1 },
                };
                UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/InventoryButton");
                EngineLoop.RunFrames(30);
                CommonUIItemSlot stored = Object.FindObjectsOfType<CommonUIItemSlot>()
                    .Single(s => s.GetCommonItem() != null && s.GetCommonItem().itemid == 3005);
                UICamera.Tap(stored.gameObject);
                EngineLoop.RunFrames(30);

                UnityPlayer.Player.Tap("ItemDetailPopupRight/Buttons/3");

                Assert.Equal(30, Received(server, PROTOCOL.ITEM_EQUIP).Last());
            }
        }
        [Fact]
        public void TheSkillSettingOpensFromTheInventoryAndSelectsTheTappedSkill()
        {
            Lobby();
            // A login's skills: 101 (a slot skill, in slot 0) and 103 (another).
            Player me = Network.Instance.GetMyInfo();
            me.skillIDs = me.passiveSkillIDs = new ushort[] { 101, 103 };
            me.activeSkillIDs = new ushort[0];
            me.usingSkillIdxs = new[] { 1, 0, 0, 0, 0 };
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/InventoryButton");
            EngineLoop.RunFrames(30);
            UnityPlayer.Player.Tap("LobbyUIControl/UI_Inventory(Clone)/CharacterInfoUIControl/SkillButton");
            EngineLoop.RunFrames(2);
            Assert.True(Object.FindObjectOfType<SkillSettingUIControl>().gameObject.activeInHierarchy);
            SkillSettingUIScrollSkillIcon Icon(int id) { return Object.FindObjectsOfType<SkillSettingUIScrollSkillIcon>().Single(i => i.skillID == id); }
            bool Marked(int id) { return Icon(id).transform.FindChild("SelectedMark").localScale == Vector3.one; }
            Assert.True(Marked(101));

            UICamera.Tap(Icon(103).gameObject);
            EngineLoop.RunFrame();

            Assert.True(Marked(103));
            Assert.False(Marked(101));
        }

        [Fact]
        public void TheShopsTicketTabOpensTheWaitingPartnerGachaWhoseRecruitButtonSendsTheGacha()
        {
            using (var server = new GameServer())
            {
                Lobby();
                Connect(server);
                // Six cards (slot and partner class) a partner purchase left waiting.
                Network.Instance.GetMyInfo().partnerGachaData = new[] { "1-1", "2-1", "3-1", "1-2", "2-2", "3-2" };
                UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/ShopButton");
                EngineLoop.RunFrames(30);
                UnityPlayer.Player.Tap("Managers/Common_GUI/UI_Shop(Clone)/Anchor_1_MC/bg_panel/Group_Tab/TweenColor_Tab_7/7");
                EngineLoop.RunFrames(30);
                PartnerGachaUIControl gacha = Object.FindObjectOfType<PartnerGachaUIControl>();
                Assert.True(gacha.gameObject.activeInHierarchy);

                UnityPlayer.Player.Tap("Managers/Common_GUI/UI_GachaMultiple(Clone)/box_select_card/btn_recruit");

                // The cards are collected and shuffled before the gacha request goes out.
                Assert.NotNull(Received(server, PROTOCOL.ReqShopGacha));
            }
        }

        [Fact]
        public void APartnerGachaCardTheServerFailedToRemoveStaysFaceUpAndARemovedOneTurnsDown()
        {
            using (var server = new GameServer())
            {
                Lobby();
                Connect(server);
                Network.Instance.GetMyInfo().partnerGachaData = new[] { "1-1", "2-1", "3-1", "1-2", "2-2", "3-2" };
                UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/ShopButton");
                EngineLoop.RunFrames(30);
                UnityPlayer.Player.Tap("Managers/Common_GUI/UI_Shop(Clone)/Anchor_1_MC/bg_panel/Group_Tab/TweenColor_Tab_7/7");
                EngineLoop.RunFrames(60);
                PartnerGachaUIControl gacha = Object.FindObjectOfType<PartnerGachaUIControl>();
                GameObject card = gacha.GetComponentsInChildren<CommonUIPartnerIcon>().First().gameObject;
                // The remove button, a tap on the card and the popup's OK send the remove; the reply's callback follows.
                void Remove(object reply)
                {
                    UnityPlayer.Player.Tap("Managers/Common_GUI/UI_GachaMultiple(Clone)/box_select_card/btn_remove");
                    UICamera.Tap(card);
                    EngineLoop.RunFrame();
                    UnityPlayer.Player.Tap("Managers/Common_GUI/CommonPopupUI/PopupBg/BtnOk");
                    EngineLoop.RunFrame();
                    Network.Instance.CallbackServerResponse(PROTOCOL.ReqShopBuyItem, reply);
                    EngineLoop.RunFrame();
                }

                Remove(FLASH_ERR.ERR_FAIL);
                Assert.True(card.activeInHierarchy);

                // A success hands on the shop id of the reply (ShopBuyItemCommand).
                Remove(301);
                Assert.False(card.activeInHierarchy);
            }
        }

        /// <summary>The lobby with the lab's hall (PlasmaFusion), whose doctors open the lab's screens through its fusion UI.</summary>
        static PlasmaFusionUIControl Lab()
        {
            Lobby();
            // The lobby keeps the lab's fusion UI hidden until its focus moves to the lab.
            Object.FindObjectOfType<LobbyUIControl>().GoToLabSceneAfterLoading();
            EngineLoop.RunFrame();
            return Object.FindObjectOfType<PlasmaFusionUIControl>();
        }

        /// <summary>The sword (item 3001) in bag slot 30 is brought to the lab's doctor, whose screen opens.</summary>
        static T SwordAtDoctor<T>(PlasmaFusionUIControl lab, int doctorID, out CommonItem sword) where T : Object
        {
            sword = new CommonItem { slot = 30, itemid = 3001, count = 1 };
            Network.Instance.GetMyInfo().items = new[] { new CommonItem { slot = 0, itemid = 0 }, sword };
            lab.TouchDoctorIcon(doctorID, null, sword);
            EngineLoop.RunFrames(30);
            return Object.FindObjectOfType<T>();
        }

        [Fact]
        public void TheProduceDoctorsScreenListsWhatItMakesAndItsProduceButtonSendsTheMakeRequest()
        {
            using (var server = new GameServer())
            {
                PlasmaFusionUIControl lab = Lab();
                Connect(server);

                // Doctor 1 (the produce position, level 1) makes the item of list 1: item 3, one at a time, for 100 gold.
                Network.Instance.GetMyInfo().gold = 100;
                lab.TouchDoctorIcon(1, null);
                EngineLoop.RunFrames(30);
                PlasmaProduceUIScrollItem row = Object.FindObjectsOfType<PlasmaProduceUIScrollItem>().Single(r => r.doctorID == 1);
                Assert.True(row.gameObject.activeInHierarchy);

                UICamera.Tap(row.ProduceBtnComp.gameObject);

                byte[] make = Received(server, PROTOCOL.CG_ITEM_MAKE_REQ);
                Assert.Equal(new byte[] { 1, 0, 3, 0, 0, 0, 1, 0 }, make.Skip(make.Length - 8).ToArray());
            }
        }

        [Fact]
        public void TheProduceDoctorsScreenTouchedAgainStillListsWhatItMakes()
        {
            PlasmaFusionUIControl lab = Lab();
            lab.TouchDoctorIcon(1, null);
            EngineLoop.RunFrames(30);

            // The doctor touched again refreshes the open screen's list.
            lab.TouchDoctorIcon(1, null);
            EngineLoop.RunFrames(30);
            ItemScrollManager list = Object.FindObjectOfType<PlasmaProduceUIControl>().produceScrollManager.GetComponent<ItemScrollManager>();
            Assert.Contains(list.GetShownItem().Values, row => row != null);
        }

        [Fact]
        public void TheAnalysisDoctorsScreenTakesTheItemItIsOpenedWithAndItsOpenButtonSendsTheAnalysis()
        {
            using (var server = new GameServer())
            {
                PlasmaFusionUIControl lab = Lab();
                Connect(server);
                // The sword brought to doctor 51 (the gacha position).
                Network.Instance.GetMyInfo().PEB = 1000;
                PlasmaGachaUIControl analysis = SwordAtDoctor<PlasmaGachaUIControl>(lab, 51, out _);
                Assert.True(analysis.transform.FindChild("ItemMoveBorderAnim/UI").gameObject.activeInHierarchy);

                UICamera.Tap(analysis.transform.FindChild("PopupBG/ButtonOpenBox").gameObject);

                byte[] analyze = Received(server, PROTOCOL.CG_ITEM_ANALYZE_REQ);
                Assert.Equal(new byte[] { 51, 0, 30 }, analyze.Skip(analyze.Length - 3).ToArray());
            }
        }

        [Fact]
        public void TheFusionUIsUpgradeButtonOpensTheInjectionScreenWhoseInjectionButtonHoldsThePagingWhilePressed()
        {
            Lab();
            // The lab at fusion level 1 (of 2) with produce doctor 1 (level 1 of 2).
            Player me = Network.Instance.GetMyInfo();
            me.fusion_id = 1;
            me.doctor_ids = new[] { 1 };
            me.doctor_exps = new[] { 0 };
            UnityPlayer.Player.Tap("PlasmaFusionUI/UpgradeButton");
            EngineLoop.RunFrames(60);
            PlasmaUpgradeUIControl injection = Object.FindObjectOfType<PlasmaUpgradeUIControl>();
            Assert.Equal("Lv. 1", injection.DoctorLvLabel.text);

            UnityPlayer.Player.Tap("PlasmaFusionUI/UI_Plasma_Upgrade_(NEW)(Clone)/DoctorBG/NextButton");

            Assert.Equal("Lv. 1/2", injection.DoctorLvLabel.text);

            // While the injection button is held the list does not page; its release lets it page again.
            GameObject inject = GameObject.Find("PlasmaFusionUI/UI_Plasma_Upgrade_(NEW)(Clone)/LevelUPBG/InjectionButton");
            inject.SendMessage("OnPress", true);
            UnityPlayer.Player.Tap("PlasmaFusionUI/UI_Plasma_Upgrade_(NEW)(Clone)/DoctorBG/PrevButton");
            Assert.Equal("Lv. 1/2", injection.DoctorLvLabel.text);
            inject.SendMessage("OnPress", false);
            UnityPlayer.Player.Tap("PlasmaFusionUI/UI_Plasma_Upgrade_(NEW)(Clone)/DoctorBG/PrevButton");
            Assert.Equal("Lv. 1", injection.DoctorLvLabel.text);
        }

        [Fact]
        public void TheBackKeyClosesTheFusionUIsUpgradeOverview()
        {
            PlasmaFusionUIControl lab = Lab();
            UnityPlayer.Player.Tap("PlasmaFusionUI/UpgradeButton");
            EngineLoop.RunFrames(60);
            PlasmaUpgradeUIControl overview = Object.FindObjectOfType<PlasmaUpgradeUIControl>();
            Assert.True(overview.IsShown());

            // The back key, as the lobby hands it to the lab's fusion UI; the overview then slides out.
            lab.BackKeyFunction();
            EngineLoop.RunFrames(60);

            Assert.False(overview.IsShown());
        }

        [Fact]
        public void ThePromotionDoctorsScreenTakesTheItemItIsOpenedWithAndItsPromoteButtonSendsThePromotion()
        {
            using (var server = new GameServer())
            {
                PlasmaFusionUIControl lab = Lab();
                Connect(server);
                // The sword brought to doctor 41 (the exalt position) with points and PEB to spare.
                Player me = Network.Instance.GetMyInfo();
                me.PEB = 100000;
                me.promotevalue = 100000;
                PlasmaPromotionUIControl promotion = SwordAtDoctor<PlasmaPromotionUIControl>(lab, 41, out _);
                Assert.True(promotion.transform.FindChild("Bg/Moving_Top/BtnOff").gameObject.activeInHierarchy);

                UICamera.Tap(promotion.transform.FindChild("Top/BtnPromote").gameObject);

                // The doctor, the item's slot and the friend list's end (no friend chosen).
                byte[] promote = Received(server, PROTOCOL.ReqPlasmaFusionItemPromote);
                Assert.Equal(new byte[] { 41, 0, 30, 0, 0, 0, 0, 0, 0, 0, 0 }, promote.Skip(promote.Length - 11).ToArray());
            }
        }

        /// <summary>The smelt doctor's screen (doctor 31, the smelt position) opened with the sword (item 3001, grade 1:
        /// a smelt of 100 PEB) in bag slot 30, whose first option (attack, 101) is chosen to smelt (part 1); another
        /// sword in slot 31.</summary>
        static PlasmaSmeltUIControl SmeltScreen(GameServer server, int peb, out CommonItem sword)
        {
            PlasmaFusionUIControl lab = Lab();
            Connect(server);
            sword = new CommonItem { slot = 30, itemid = 3001, count = 1, rank = 1 };
            sword.part_id[0] = 1;
            sword.part_option1_id[0] = 101;
            Player me = Network.Instance.GetMyInfo();
            me.items = new[] { new CommonItem { slot = 0, itemid = 0 }, sword, new CommonItem { slot = 31, itemid = 3001, count = 1, rank = 1, uuid = 2 } };
            me.PEB = peb;
            lab.TouchDoctorIcon(31, null, sword);
            EngineLoop.RunFrames(30);
            return Object.FindObjectOfType<PlasmaSmeltUIControl>();
        }

        [Fact]
        public void TheSmeltDoctorsScreenShowsTheItemItIsOpenedWithAndItsSmeltButtonSendsTheSmelt()
        {
            using (var server = new GameServer())
            {
                CommonItem sword;
                PlasmaSmeltUIControl smelt = SmeltScreen(server, 1000, out sword);
                Assert.Same(sword, smelt.transform.FindChild("WindowOrbitItem_Popup/Moving_window_top/item_icon")
                    .GetComponentInChildren<CommonUIItemSlot>().GetCommonItem());
                // The part list shows both swords.
                Assert.Equal(new byte[] { 30, 31 }, Object.FindObjectsOfType<PlasmaSmeltUIScrollPartLine>()
                    .SelectMany(l => l.GetComponentsInChildren<CommonUIItemSlot>()).Where(i => i.GetCommonItem() != null)
                    .Select(i => i.GetCommonItem().slot).OrderBy(i => i).ToArray());

                UICamera.Tap(smelt.transform.FindChild("TopUI/Button_start").gameObject);

                // The doctor, the item's slot and the option (the first).
                byte[] request = Received(server, PROTOCOL.CG_ITEM_SMELTING_INIT_REQ);
                Assert.Equal(new byte[] { 31, 0, 30, 0 }, request.Skip(request.Length - 4).ToArray());
            }
        }

        [Fact]
        public void TheSmeltDoctorsScreenMarksItsItemInThePartListWhenItsTabIsChosenAgain()
        {
            using (var server = new GameServer())
            {
                CommonItem sword;
                PlasmaSmeltUIControl smelt = SmeltScreen(server, 1000, out sword);
                // The other tab, then the sword's tab again.
                UICamera.Tap(smelt.transform.FindChild("TopUI/1").gameObject);
                EngineLoop.RunFrames(5);
                UICamera.Tap(smelt.transform.FindChild("TopUI/2").gameObject);
                EngineLoop.RunFrames(5);

                // The selection mark sits on the sword's slot in the part list.
                Transform shown = Object.FindObjectsOfType<PlasmaSmeltUIScrollPartLine>()
                    .SelectMany(l => l.GetComponentsInChildren<CommonUIItemSlot>()).Single(i => i.GetCommonItem() == sword).transform;
                Assert.True(shown.FindChild("PlasmaSmeltSelection").gameObject.activeInHierarchy);
            }
        }

        [Fact]
        public void TheSmeltButtonOfAPlayerShortOfTheSmeltsPEBAsksForPEBAndSendsNothing()
        {
            using (var server = new GameServer())
            {
                CommonItem sword;
                PlasmaSmeltUIControl smelt = SmeltScreen(server, 99, out sword);

                UICamera.Tap(smelt.transform.FindChild("TopUI/Button_start").gameObject);
                EngineLoop.RunFrames(5);

                Assert.Equal(string.Format(GameDB.GetLocalizedString("POPUP_TEXT_DYNAMIC_5"), Definitions.GetCurrencyName((int)Currency.PEB)),
                    Object.FindObjectOfType<CommonPopupUIControl>().transform.FindChild("PopupBg/ContentsCase/Contents").GetComponent<UILabel>().text);
                Assert.DoesNotContain(server.Requests.ToArray(), r => r.Protocol == (int)PROTOCOL.CG_ITEM_SMELTING_INIT_REQ);
            }
        }

        [Fact]
        public void TheSmeltScreensOptionHelpButtonShowsTheOptionsHelp()
        {
            using (var server = new GameServer())
            {
                CommonItem sword;
                PlasmaSmeltUIControl smelt = SmeltScreen(server, 1000, out sword);

                UICamera.Tap(smelt.transform.FindChild("WindowOrbitItem_Popup/Moving_window_bottom/option_select_state/0/option_msg_button").gameObject);

                // The sword's option group (1) names the attack and its range.
                Transform help = smelt.transform.FindChild("WindowOrbitItem_Popup/Dim_BackGround");
                Assert.True(help.gameObject.activeInHierarchy);
                Assert.Equal(GameDB.Instance.GetText(3005), help.FindChild("option_text_0").GetComponent<UILabel>().text);
            }
        }

        [Fact]
        public void TheItemUpgradeDoctorsScreenShowsTheItemItIsOpenedWithAndAsksForAnIngredientFirst()
        {
            PlasmaFusionUIControl lab = Lab();
            // The sword brought to doctor 21 (the promotion position).
            CommonItem sword;
            PlasmaItemUpgradeUIContorl upgrade = SwordAtDoctor<PlasmaItemUpgradeUIContorl>(lab, 21, out sword);
            Assert.Same(sword, upgrade.transform.FindChild("DetailInfo/RightPosition/SelectItem/ItemSlotLocation")
                .GetComponentInChildren<CommonUIItemSlot>().GetCommonItem());

            UICamera.Tap(upgrade.transform.FindChild("BaseInfo/Cost/ButtonBuyStrinstone").gameObject);
            EngineLoop.RunFrame();

            Assert.Equal(GameDB.GetLocalizedString("WARRING_MSG_01"),
                GameObject.Find("Managers/Common_GUI/CommonMessageBoxPanel/Label").GetComponent<UILabel>().text);
        }

        [Fact]
        public void TheItemUpgradeDoctorsScreenShowsItsBaseInfoInPlace()
        {
            PlasmaFusionUIControl lab = Lab();
            CommonItem sword;
            PlasmaItemUpgradeUIContorl upgrade = SwordAtDoctor<PlasmaItemUpgradeUIContorl>(lab, 21, out sword);
            Assert.Equal(Vector3.zero, upgrade.transform.FindChild("BaseInfo").localPosition);
        }

        [Fact]
        public void AStageThatRaisedTheFusionLevelShowsTheLevelUpPopupWhoseOkClosesIt()
        {
            StageObject stage = StartStage(10001, me => me.fusion_id = 1);
            NetworkObject monster = SpawnMonster(stage, 5001);
            EngineLoop.RunFrames(30);
            monster.GetLogic().BeDead();
            stage.SetObjectActive(monster, false, true);
            for (int n = 0; n < 120 && !MainManager.Instance.gameUI.ResultReceived(); n++) EngineLoop.RunFrame();
            // The stage finish's reply raised the fusion level to 2.
            Network.Instance.GetMyInfo().fusion_id = 2;
            MainManager.Instance.gameUI.ShowResultGUI(new InGameUIControl.StageFinishResult(120, 30, 300, 50,
                new System.Collections.Generic.List<CommonItem>(), 900, 1, null, 7, 0, 0));
            EngineLoop.RunFrames(150);

            // The result's fusion level check (the end of its friendship bar, which nothing starts).
            Object.FindObjectOfType<InGameResultUIControl>().CheckFusionLevelup();
            EngineLoop.RunFrame();
            FusionLevelUPPopup popup = Object.FindObjectOfType<FusionLevelUPPopup>();
            Assert.True(popup.IsShown());
            Transform levelRow = popup.transform.FindChild("Bg").GetComponentsInChildren<Transform>()
                .Single(t => t.name == "Level" && t.parent.localPosition.y == -175 - 47);
            Assert.Equal("Lv.1", levelRow.GetComponent<UILabel>().text);
            Assert.Equal("Lv.2", levelRow.parent.FindChild("Level_m").GetComponent<UILabel>().text);

            UnityPlayer.Player.Tap("Managers/Common_GUI/UI_fusionLevelUpPopup(Clone)/Bg/OkButton");

            Assert.False(popup.IsShown());
            Assert.False(MainManager.Instance.GetCommonGUIControl().IsShown(CommonGUIControl.FLAG_FUSION_LEVEL_POPUP));
        }

        [Fact]
        public void AGachaMailsPartnerComesOutOfItsMysteryBoxBeforeItsGainPopup()
        {
            Lobby();
            UnityPlayer.Player.Tap("LobbyUIControl/MailButton");
            EngineLoop.RunFrames(2);
            MailBoxUIControl mailBox = Object.FindObjectOfType<MailBoxUIControl>();
            // A gacha mail that brought the partner of class 1 (an id the item table does not hold).
            var mail = new CommonMail { uuid = 9001, attachtype = (byte)CommonMail.ATTACH_TYPE.COIN, itemid = 1, isGachaMail = true,
                gainPartner = new Player { uuiddb = 21, byClass = 1, level = 1 } };
            Network.Instance.SetMailList(new System.Collections.Generic.List<CommonMail> { mail });
            EngineLoop.RunFrames(2);
            mailBox.TouchGetButton(mail);
            // The reply, as MailGetAttachItemCommand hands it on.
            Network.Instance.CallbackServerResponse(PROTOCOL.MAIL_GET_ATTACHITEM, new MailGetAttachItemCommand.MailGetAttachItemResult(0, 9001L));
            EngineLoop.RunFrame();

            Transform box = mailBox.transform.FindChild("GachaEffect_Node/UI_BoxPartner(Clone)");
            Assert.Equal(Vector3.zero, box.localPosition);
            Assert.True(box.FindChild("Bunny").gameObject.activeSelf);
            Assert.False(box.FindChild("Coron").gameObject.activeSelf);
            Assert.Null(Object.FindObjectOfType<GainPartnerPopupControl>());

            // Its appear, wait and open steps (0.5 s, 1 s, 0.5 s).
            EngineLoop.RunFrames(75);

            Assert.Equal(InGameUIControl.UI_HIDE_POS, box.localPosition);
            Assert.True(Object.FindObjectOfType<GainPartnerPopupControl>().gameObject.activeInHierarchy);
        }

        [Fact]
        public void TheSkillSettingOpensFromTheInventoryForTheClientOnlyLoginsPlayer()
        {
            PlayerSteps.Lobby();
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/InventoryButton");
            EngineLoop.RunFrames(30);
            UnityPlayer.Player.Tap("LobbyUIControl/UI_Inventory(Clone)/CharacterInfoUIControl/SkillButton");
            EngineLoop.RunFrames(2);

            // The player has no skills yet: its slots show their empty frames.
            SkillSettingUIControl setting = Object.FindObjectOfType<SkillSettingUIControl>();
            Assert.True(setting.gameObject.activeInHierarchy);
            Assert.Equal("alwaysgrayframe", setting.transform.FindChild("BackGround/Selecteds/o0/Frame").GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void ALabLoadWithApplySetShowsTheLab()
        {
            StartStage(10001);
            // As a stage's result leaves for the lab.
            MainManager.Instance.LoadLabScene(null, null, true, false);
            for (int n = 0; n < 120 && Application.loadedLevelName != CONSTANTS.SCENE_LOBBY; n++) EngineLoop.RunFrame();
            EngineLoop.RunFrames(2);

            Assert.NotNull(Object.FindObjectOfType<PlasmaFusionUIControl>());
        }

        [Fact]
        public void TheItemDetailsUpgradeButtonTakesTheItemToTheLabWhoseDoctorsSceneStarts()
        {
            Lobby();
            // The armour (item 3005) in bag slot 30, and the upgrade doctor 21, whose first visit has not played.
            Player me = Network.Instance.GetMyInfo();
            me.doctor_ids = new[] { 21 };
            me.doctor_exps = new[] { 0 };
            me.items = new[] { new CommonItem { slot = 0, itemid = 0 }, new CommonItem { slot = 30, itemid = 3005, count = 1 } };
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/InventoryButton");
            EngineLoop.RunFrames(30);
            UICamera.Tap(Object.FindObjectsOfType<CommonUIItemSlot>().Single(s => s.GetCommonItem() != null && s.GetCommonItem().itemid == 3005).gameObject);
            EngineLoop.RunFrames(30);

            UnityPlayer.Player.Tap("ItemDetailPopupRight/Buttons/2");
            EngineLoop.RunFrames(5);

            // The lab shows, and its doctor's cut scene starts with the lobby's bottom bar up.
            Assert.NotNull(Object.FindObjectOfType<PlasmaFusionUIControl>());
            Assert.True(Object.FindObjectOfType<LobbyUIControl>().nowCutScene);
            Assert.True(GameObject.Find("ImperialLobbyUI/BottomBtn").activeInHierarchy);
        }
    }
}
