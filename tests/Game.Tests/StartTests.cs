using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Tests that drive the engine stand-in's frame loop, which is one shared state: they run one at a time.</summary>
    [CollectionDefinition("EngineLoop", DisableParallelization = true)]
    public class EngineLoopCollection { }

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
            Assert.Equal(CONSTANTS.SCENE_INTRO, Application.loadedLevelName);

            UnityPlayer.Player.Run(options);

            Assert.Equal(CONSTANTS.SCENE_LOBBY, Application.loadedLevelName);
        }
    }
}
