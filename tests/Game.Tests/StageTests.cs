using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A scenario stage runs from its start on the shipped tables (map 10001, its monster 5001): the
    /// intro's client-only login gives the player, the network hands the stage its start, and the
    /// stage's level holds what a stage scene holds (its camera, the stage with its settings, info
    /// and resources, the HUD); a monster comes into the stage as a spawned one does.
    /// </summary>
    [Collection("EngineLoop")]
    public class StageTests
    {
        const string Level = "SceneGame_Test";

        static StageObject StartStage(int mapID)
        {
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "20", "--quiet" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);
            EngineLoop.Levels.Add(Level);
            EngineLoop.LevelContents[Level] = () =>
            {
                GameObject camera = new GameObject("Main Camera");
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();
                GameObject stage = new GameObject("Stage");
                stage.SetActive(false);
                stage.AddComponent<StageObject>();
                stage.AddComponent<ScenarioStage>();
                stage.AddComponent<StageInfo>();
                stage.AddComponent<SceneResources>();
                stage.SetActive(true);
                new GameObject("InGameUI").AddComponent<InGameUIControl>();
            };
            Network.Instance.StageStart(true, mapID, string.Empty, 0, null, null, 0, 0, null, null);
            Application.LoadLevel(Level);
            for (int i = 0; i < 5; i++) EngineLoop.RunFrame();
            return AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();
        }

        static MonsterLogic SpawnMonster(StageObject stage, int mobID)
        {
            GameObject mob = new GameObject(mobID.ToString());
            mob.AddComponent<NetworkObject>();
            mob.AddComponent<CapsuleCollider>();
            mob.AddComponent<Parameter>();
            mob.AddComponent<AppearanceObject>();
            mob.AddComponent<InventoryBox>();
            mob.AddComponent<MovableObject>();
            mob.AddComponent<ActionObject>();
            NetworkObject networkObject = mob.GetComponent<NetworkObject>();
            networkObject.Init(ComponentType.MONSTER, mobID);
            stage.RegisterNetworkObject(networkObject, false, false);
            return mob.GetComponent<MonsterLogic>();
        }

        [Fact]
        public void KillingTheLastMonsterClearsTheStage()
        {
            StageObject stage = StartStage(10001);
            MonsterLogic monster = SpawnMonster(stage, 5001);
            for (int i = 0; i < 60; i++) EngineLoop.RunFrame();
            Assert.True(stage.IsStageActive());

            monster.BeDead();
            for (int i = 0; i < 120; i++) EngineLoop.RunFrame();

            Assert.True(stage.isFinished);
            Assert.True(stage.isCleared);
        }

        [Fact]
        public void ThePlayersDeathFailsTheStage()
        {
            StageObject stage = StartStage(10001);
            SpawnMonster(stage, 5001);
            for (int i = 0; i < 60; i++) EngineLoop.RunFrame();

            stage.GetMyPlayer().BeDead();
            for (int i = 0; i < 10; i++) EngineLoop.RunFrame();

            Assert.True(stage.isFinished);
            Assert.Equal(MissionManager.FinishReason.PLAYER_DEATH, stage.reason);
        }
    }
}
