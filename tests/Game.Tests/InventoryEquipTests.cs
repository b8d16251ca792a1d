using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The inventory opened from the home shows what the equip reply puts on.</summary>
    [Collection("EngineLoop")]
    public class InventoryEquipTests
    {
        [Fact]
        public void AnItemTheEquipReplyPutsOnShowsInTheWeaponSlot()
        {
            PlayerSteps.Lobby();
            // The sword (item 3001) in the bag, the weapon slot (0) empty.
            Network.Instance.GetMyInfo().items = new[]
            {
                new CommonItem { slot = 0, itemid = 0 },
                new CommonItem { slot = 30, itemid = 3001, count = 1 },
            };
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/InventoryButton");
            EngineLoop.RunFrames(30);
            InventoryUIControl inventory = Object.FindObjectOfType<InventoryUIControl>();
            CommonUIItemSlot weapon = inventory.transform.FindChild("EquipmentItemSlot/0").GetComponentInChildren<CommonUIItemSlot>();
            Assert.True(weapon.GetCommonItem() == null || weapon.GetCommonItem().itemid == 0);

            // The server's equip reply: the sword in slot 0, its bag slot emptied (the items as its decoder hands them on).
            Network.Instance.UpdatePlayerItems(new[]
            {
                new CommonItem { slot = 0, itemid = 3001, count = 1 },
                new CommonItem { slot = 30, itemid = 0 },
            });
            EngineLoop.RunFrame();

            Assert.Equal(3001, weapon.GetCommonItem().itemid);
        }

        [Fact]
        public void AnItemTakenFromTheListLeavesTheOthersOfItsCategory()
        {
            PlayerSteps.Lobby();
            // The sword (3001) and the potion (3003) in the bag, both of the equipment category, and an item
            // the table lacks (which the list leaves out).
            var sword = new CommonItem { slot = 30, itemid = 3001, count = 1 };
            var unknown = new CommonItem { slot = 32, itemid = 99999, count = 1 };
            Network.Instance.GetMyInfo().items = new[] { sword, new CommonItem { slot = 31, itemid = 3003, count = 5 }, unknown };
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/InventoryButton");
            EngineLoop.RunFrames(30);
            InventoryItemListManager list = Object.FindObjectOfType<InventoryUIControl>().transform.FindChild("ItemList").GetComponent<InventoryItemListManager>();

            list.DeleteItemToDicInven(sword);
            list.DeleteItemToDicInven(unknown);
            list.CategoryListTotalItemNum(InventoryUIControl.INVENTORY_SORT_TYPE.Equipment);
            EngineLoop.RunFrame();

            GameObject line = list.GetComponent<ItemScrollManager>().GetShownItem()[0];
            Assert.Equal(3003, line.GetComponent<InventoryItemLine>().GetItem(0).GetComponentInChildren<CommonUIItemSlot>().GetCommonItem().itemid);
        }

        [Fact]
        public void TheListRedrawnAfterAScrollRedrawsTheLinesInView()
        {
            PlayerSteps.Lobby();
            Network.Instance.GetMyInfo().invensize = 60;  // ten lines of six slots
            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/InventoryButton");
            EngineLoop.RunFrames(30);
            InventoryItemListManager list = Object.FindObjectOfType<InventoryUIControl>().transform.FindChild("ItemList").GetComponent<InventoryItemListManager>();
            ItemScrollManager scroll = list.GetComponent<ItemScrollManager>();

            // The player drags the list three lines (of 70) on, then an item's new mark is cleared.
            scroll.viewportCamera.transform.localPosition += new Vector3(0f, -210f, 0f);
            EngineLoop.RunFrame();
            var log = new System.IO.StringWriter();
            System.IO.TextWriter console = System.Console.Out;
            System.Console.SetOut(log);  // an exception in a receiver is logged, not thrown
            try { list.UpdateItemListNotNewState(); }
            finally { System.Console.SetOut(console); }

            Assert.DoesNotContain("Exception", log.ToString());
            Assert.Equal("23", scroll.GetShownItem()[3].name);
        }
    }
}
