using System;
using System.Linq;
using com.drametor.renrelia.unityPlugin;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The SDK's sample screens in the player: a button clicked by its label reaches the SDK, and the reply shows.</summary>
    [Collection("Engine")]
    public class SdkExampleScreenTests
    {
        /// <summary>The sample menu with one sample screen on it, opened (the screens come into the build with the engine's input).</summary>
        static Behaviour Open(string screen)
        {
            Sdk.Start();
            Type type = typeof(RENRELIACore).Assembly.GetType(screen);
            Assert.True(type != null, screen + " is not in the build");
            GameObject menu = new GameObject(RENRELIAConstName);
            menu.AddComponent(typeof(RENRELIACore).Assembly.GetType("RENRELIAExample"));
            Behaviour opened = (Behaviour)menu.AddComponent(type);
            EngineLoop.RunFrame();
            EngineLoop.ClickButton(screen);
            EngineLoop.RunFrame();
            Assert.True(opened.enabled);
            return opened;
        }

        const string RENRELIAConstName = "RENRELIASceneMenu";

        static string Click(string label)
        {
            EngineLoop.ClickButton(label);
            EngineLoop.RunFrames(4);
            return string.Join("\n", GUI.Shown);
        }

        [Fact]
        public void TheLoginScreenLogsInAndShowsTheMember()
        {
            Open("KakaoGameCoreExample");
            string shown = Click("Login");
            Assert.Contains("IsSuccess : True", shown);
            Assert.True(RENRELIACore.IsLoggedIn);
        }

        [Fact]
        public void TheUiScreenOpensTheCustomPageTyped()
        {
            Open("UiViewExample");
            GUI.TypeText("url", "https://page.invalid/");
            string shown = Click("Open Custom Ui");
            Assert.Contains("Launch(https://page.invalid/) success.", shown);
            Assert.Equal("https://page.invalid/", RENRELIAUiLauncher.GetInstance().GetCurrentView().GetParameter(RENRELIAUiUri.RENRELIA_UIPARA_CUSTOM_URI));
        }

        [Fact]
        public void TheSampleScenesClickIsTakenByTheFirstButtonOfItsLabelAlone()
        {
            Sdk.Fresh();
            // The README's sample command: the menu opens the login screen, whose Login is clicked.
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "30", "--quiet", "--samples",
                "--click", "KakaoGameCoreExample@3", "--click", "Login@6" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);

            Assert.Single(GUI.Shown, shown => shown.StartsWith("IsSuccess : True"));
        }
    }
}
