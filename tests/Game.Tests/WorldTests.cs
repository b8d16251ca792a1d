using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>World objects of the game running in the engine's frame loop.</summary>
    [Collection("Engine")]
    public class WorldTests
    {
        [Fact]
        public void TheFollowCameraKeepsItsOffsetToItsTarget()
        {
            EngineLoop.Reset();
            var target = new GameObject("player");
            var camera = new GameObject("camera");
            camera.transform.position = new Vector3(0f, 13f, -30f);
            camera.SetActive(false);
            camera.AddComponent<CameraFollow2>().objectToFollow = target;
            camera.SetActive(true);
            EngineLoop.RunFrame();

            target.transform.position = new Vector3(5f, 0f, 8f);
            EngineLoop.RunFrames(2);

            Assert.Equal(new Vector3(5f, 13f, -22f), camera.transform.position);
        }

        [Fact]
        public void AToggleTweenFadesItsWidgetsOutAndHidesThemThenShowsThemAgain()
        {
            EngineLoop.Reset();
            var panel = new GameObject("panel");
            var icon = new GameObject("icon");
            icon.transform.parent = panel.transform;
            UISprite sprite = icon.AddComponent<UISprite>();
            ToggleTweenAlpha toggle = panel.AddComponent<ToggleTweenAlpha>();

            toggle.ChangeTo(false);
            EngineLoop.RunFrames(10);
            Assert.Equal(0f, sprite.alpha);
            Assert.False(icon.activeSelf);

            toggle.ChangeTo(true);
            EngineLoop.RunFrames(10);
            Assert.Equal(1f, sprite.alpha);
            Assert.True(icon.activeSelf);
        }
    }
}
