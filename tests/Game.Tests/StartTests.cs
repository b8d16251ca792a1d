using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Tests that drive the engine stand-in's frame loop, which is one shared state: they run one at a time.</summary>
    [CollectionDefinition("EngineLoop", DisableParallelization = true)]
    public class EngineLoopCollection { }

    /// <summary>
    /// Joining this collection keeps these tests from running alongside others on the shared frame
    /// loop.
    /// </summary>
    [Collection("EngineLoop")]
    public class StartTests
    {
        [Fact]
        public void IntroRunsToTheLobbyInClientOnlyMode()
        {
            var options = UnityPlayer.Options.Parse(new[]
            {
                "--frames", "240", "--quiet",
                "--tap", "Managers/Common_GUI/IntroJack2D/Title_Touchscreen@90",
            });
            UnityPlayer.Player.Start(options);
            // Start alone leaves the game in the intro; Run then plays the frames.
            Assert.Equal(CONSTANTS.SCENE_INTRO, Application.loadedLevelName);

            UnityPlayer.Player.Run(options);

            Assert.Equal(CONSTANTS.SCENE_LOBBY, Application.loadedLevelName);
            // The intro's title left with the intro level.
            Assert.False(MainManager.Instance.GetCommonGUIControl().transform.FindChild("IntroJack2D").gameObject.activeSelf);
        }

        [Fact]
        public void OnlineTheIntroConnectsToTheServerAndSendsTheLogin()
        {
            using (var server = new GameServerStandIn.GameServer())
            {
                System.Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
                UnityPlayer.Player.Start(UnityPlayer.Options.Parse(new[] { "--quiet", "--online" }));
                GameServerStandIn.GameServer.Request login = null;
                // The loop stops after 300 frames or once a login request is taken, and any
                // earlier requests are overwritten.
                for (int frame = 0; frame < 300 && (login == null || login.Protocol != (int)PROTOCOL.LOGIN); frame++)
                {
                    UnityEngine.StandIn.EngineLoop.RunFrame();
                    server.Requests.TryTake(out login, 20);
                }

                Assert.Equal((int)PROTOCOL.LOGIN, login.Protocol);
                PlayerSteps.Disconnect();
                // Clearing the port keeps later tests from targeting this server after it is
                // disposed.
                System.Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
            }
        }
    }
}
