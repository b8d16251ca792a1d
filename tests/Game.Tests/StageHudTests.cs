using GameServerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Game.Tests.PlayerSteps;

namespace Game.Tests
{
    /// <summary>
    /// The in-game HUD's parts that a running stage builds from their own prefabs: the arena's HUD (its two
    /// players' bars) on the arena's level.
    /// </summary>
    [Collection("EngineLoop")]
    public class StageHudTests
    {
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
    }
}
