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
        [Fact]
        public void TheLobbysHomeOpensTheInventoryFromItsMenuButton()
        {
            // The intro's managers and client-only login, then the lobby level as the player lays it out.
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "5", "--quiet" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);
            UnityEngine.StandIn.EngineLoop.LoadLevelNow(CONSTANTS.SCENE_LOBBY);
            UnityEngine.StandIn.EngineLoop.RunFrame();
            LobbyUIControl lobby = Object.FindObjectOfType<LobbyUIControl>();
            Assert.NotNull(lobby.transform.FindChild("HomeUI").GetComponent<HomeUIControl>());

            UnityPlayer.Player.Tap("LobbyUIControl/HomeUI/InventoryButton");
            UnityEngine.StandIn.EngineLoop.RunFrame();

            InventoryUIControl inventory = Object.FindObjectOfType<InventoryUIControl>();
            Assert.NotNull(inventory);
            Assert.True(inventory.gameObject.activeInHierarchy);
            Assert.Same(lobby.transform, inventory.transform.parent);
        }
    }
}
