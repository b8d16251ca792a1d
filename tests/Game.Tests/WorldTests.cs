/*
 * Builds single game objects by hand, gives each one game component, and steps EngineLoop to check
 * positions, alphas, render queues and console output after set numbers of frames. Every test but
 * the last calls EngineLoop.Reset first, so objects left by earlier tests don't keep running. The
 * last test starts the player with parsed options and captures the console instead.
 */
using System;
using System.IO;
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
            // The camera is inactive while CameraFollow2 is added and given its target, so the
            // component sees objectToFollow already set when the camera is activated again.
            camera.SetActive(false);
            camera.AddComponent<CameraFollow2>().objectToFollow = target;
            camera.SetActive(true);
            // The first frame takes the offset: camera at (0, 13, -30), target at the origin.
            EngineLoop.RunFrame();

            target.transform.position = new Vector3(5f, 0f, 8f);
            EngineLoop.RunFrames(2);

            // The target moved by (5, 0, 8) and the camera by the same: (0+5, 13, -30+8) = (5, 13,
            // -22).
            Assert.Equal(new Vector3(5f, 13f, -22f), camera.transform.position);
        }

        [Fact]
        public void TheFollowCamerasQKeyLowersItToItsNewHeightAboveItsTarget()
        {
            EngineLoop.Reset();
            var target = new GameObject("player");
            var camera = new GameObject("camera");
            camera.transform.position = new Vector3(0f, 13f, -30f);
            camera.SetActive(false);
            camera.AddComponent<CameraFollow2>().objectToFollow = target;
            camera.SetActive(true);
            EngineLoop.RunFrame();

            // Q takes the height from 13 down by 8: the camera stands its distance behind the target, 5 above it.
            EngineLoop.PressKey(KeyCode.Q);
            // Two frames: one for the key to be read, one for the position to follow.
            EngineLoop.RunFrames(2);

            Assert.Equal(5f, camera.GetComponent<CameraFollow2>().height);
            // Only the height changes; x stays at the target's 0 and z keeps the distance of -30.
            Assert.Equal(new Vector3(0f, 5f, -30f), camera.transform.position);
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
            // Ten frames take alpha to 0 and then deactivate the child; both checks follow the
            // same count.
            EngineLoop.RunFrames(10);
            Assert.Equal(0f, sprite.alpha);
            Assert.False(icon.activeSelf);

            // Turning it back on reactivates the child and brings alpha back to 1.
            toggle.ChangeTo(true);
            EngineLoop.RunFrames(10);
            Assert.Equal(1f, sprite.alpha);
            Assert.True(icon.activeSelf);
        }

        [Fact]
        public void AJumpCarriesThePadAwayByItsJump()
        {
            EngineLoop.Reset();
            var pad = new GameObject("JumpPad");
            pad.transform.position = new Vector3(10f, 0f, 0f);
            JumpPad jumpPad = pad.AddComponent<JumpPad>();
            EngineLoop.RunFrame();

            jumpPad.OnJump();
            EngineLoop.RunFrames(30 * 621);

            // A distance under 0.01 is checked rather than Equal, to allow for float rounding over
            // the many frames.
            Assert.True(Vector3.Distance(new Vector3(-475f, -665f, 2055f), pad.transform.position) < 0.01f);
            // Once the jump has run, CanJump is false.
            Assert.False(jumpPad.CanJump);
        }

        [Fact]
        public void AnObjectMadeTransparentAtOnceStaysSeeThrough()
        {
            // As the player makes a static object that blocks its view transparent: alpha 0 at once
            // (period 0); it stays on the transparent shader.
            EngineLoop.Reset();
            var wall = new GameObject("wall");
            Renderer renderer = wall.AddComponent<Renderer>();
            renderer.material.color = Color.white;
            wall.AddComponent<TransparentObject>().StartTransparent(0f, 0f, false);
            EngineLoop.RunFrames(120);

            Assert.Equal(0f, renderer.material.color.a);
            // 3000 is Unity's render queue for transparent geometry.
            Assert.Equal(3000, renderer.material.renderQueue);
        }

        [Fact]
        public void AMaterialFadedInEndsAtItsFullAlpha()
        {
            EngineLoop.Reset();
            var body = new GameObject("body");
            Renderer renderer = body.AddComponent<Renderer>();
            renderer.material.color = Color.white;
            body.AddComponent<MaterialController>().Fade(true, 0.5f);
            EngineLoop.RunFrames(60);

            // The alpha is exactly 1, so the fade ends at full alpha and does not stop short.
            Assert.Equal(1f, renderer.material.color.a);
        }

        [Fact]
        public void TheIntroScenesAdXManagerReportsTheFirstPlayToKontagent()
        {
            // Five quiet frames, enough for the intro scene's manager to report the first play.
            var options = UnityPlayer.Options.Parse(new[]
            {
                "--frames", "5", "--quiet",
            });
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                UnityPlayer.Player.Start(options);
                UnityPlayer.Player.Run(options);
            }
            finally
            {
                Console.SetOut(console);
            }

            // The captured log must hold the customEvent line carrying the
            // UpsightFirstEasyQuizPlayedEvent constant.
            Assert.Contains("[Kontagent stand-in] customEvent " + AdXEventConstants.UpsightFirstEasyQuizPlayedEvent, log.ToString());
        }
    }
}
