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
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "5", "--quiet" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);
            // The lobby scene's own objects that the lobby looks up when it wakes.
            new GameObject("PlayerChar").AddComponent<BoxCollider>();
            new GameObject("PlasmaFusionUI").AddComponent<PlasmaFusionUIControl>();
            GameObject lobby = new GameObject("Lobby");
            lobby.AddComponent<LobbyUIControl>();
            UnityEngine.StandIn.EngineLoop.RunFrame();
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
