using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A player and a monster built on the shipped tables (class 1, mob 5001, skill 101) in a
    /// stage: the monster's stats come from its table row, a hit takes the HP the damage formula
    /// gives, a skill the monster uses goes on cooldown, and an ambush monster's AI leaves its wait
    /// on its distance transition when the player comes in sight.
    /// </summary>
    [Collection("EngineLoop")]
    public class LogicTests
    {
        static MonsterLogic Monster(bool ambush = false)
        {
            // The components a monster placed in a stage carries; its network object makes its
            // logic, which wakes (Awake) with the object.
            GameObject go = new GameObject("5001");
            go.SetActive(false);
            go.AddComponent<NetworkObject>();
            go.AddComponent<CapsuleCollider>();
            go.AddComponent<Parameter>();
            go.AddComponent<AppearanceObject>();
            go.AddComponent<InventoryBox>();
            go.AddComponent<MovableObject>();
            go.AddComponent<ActionObject>();
            go.GetComponent<NetworkObject>().Init(ComponentType.MONSTER, 5001);
            go.GetComponent<MonsterLogic>().suddenAttack = ambush;
            go.SetActive(true);
            return go.GetComponent<MonsterLogic>();
        }

        static void Stage()
        {
            EngineLoop.Reset();
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // The scene's resources hold the prefabs of the stage's GUI pools: a damage number
            // (the two rings) and a marker (the five targeted marks).
            SceneResources scene = new GameObject("SceneResources").AddComponent<SceneResources>();
            GameObject number = new GameObject("DamageNumber");
            number.AddComponent<UILabel>();
            number.AddComponent<DamageEffect>();
            GameObject marker = new GameObject("Marker");
            marker.AddComponent<InGame2DEffect>();
            for (var p = SceneResources.Prefab.targetRingGreenEffect; p <= SceneResources.Prefab.targeted_yellow_low; p++)
                scene.resources[(int)p] = p <= SceneResources.Prefab.targetRingRedEffect ? number : marker;
            new GameObject("Stage").AddComponent<StageObject>().currentInfo = new StageInfo();
        }

        [Fact]
        public void APlayersHitTakesTheMonsterHPItsDamageFormulaGives()
        {
            Stage();
            MonsterLogic monster = Monster();
            GameObject pc = MainManager.CreateOtherPlayer(MainManager.GetAnyPlayerInfo(1, 1, 0, 0, true));
            PlayerLogic player = pc.GetComponent<PlayerLogic>();
            EngineLoop.RunFrame();

            Parameter mobStats = monster.GetComponent<Parameter>();
            Parameter playerStats = pc.GetComponent<Parameter>();
            GameDB.Mobs mobRow;
            Assert.True(GameDB.Instance.GetData(5001, out mobRow));
            Assert.Equal(mobRow.Level, mobStats.GetLV());
            Assert.True(mobStats.GetHP() > 0);
            Assert.Equal(mobStats.MAX_HP, mobStats.GetHP());

            AbstractLogic.SFullSkillData hit = new AbstractLogic.SFullSkillData();
            Assert.True(GameDB.Instance.GetData(101, out hit.skillData));
            // The skill's damage ratio is a hidden balance value (0 here): the test gives it 1, and
            // a weapon without spread makes the formula's roll fixed.
            hit.skillData.DamageRatio = 1f;
            playerStats.WpnDmgRNG = 0f;
            int damage = playerStats.GetAtkMotionDmg(mobStats, ref hit.skillData, HitType.Normal);
            Assert.True(damage > 0);

            int before = mobStats.GetHP();
            monster.BeAttacked(player, ActionIndex.ATTACK, ref hit, HitType.Normal);

            Assert.Equal(before - damage, mobStats.GetHP());
        }

        [Fact]
        public void ASkillTheMonsterUsesGoesOnCooldown()
        {
            Stage();
            MonsterLogic monster = Monster();
            EngineLoop.RunFrame();
            Assert.Equal(0f, monster.getCoolTime(ActionIndex.SKILL1));

            EngineLoop.RunFrames(3);
            monster.DoAction(ActionIndex.SKILL1, false, true);

            Assert.Equal(MainManager.Instance.GetTime(), monster.getCoolTime(ActionIndex.SKILL1));
            Assert.True(monster.getCoolTime(ActionIndex.SKILL1) > 0f);
        }

        [Fact]
        public void AnAmbushMonsterLeavesItsWaitWhenThePlayerComesInSight()
        {
            Stage();
            MonsterLogic monster = Monster(true);
            EngineLoop.RunFrames(60);
            Assert.Equal("Monster_Root", monster.GetAIStateMachine().GetName());
            Assert.True(monster.suddenAttack);

            // The player enters the stage within the monster's sight (its table's aggro radius).
            GameObject pc = MainManager.CreateOtherPlayer(MainManager.GetAnyPlayerInfo(1, 1, 0, 0, true));
            pc.GetComponent<NetworkObject>().networkID = NUID.Create(1);
            AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance().RegisterNetworkObject(pc.GetComponent<NetworkObject>(), false, false);
            EngineLoop.RunFrames(60);

            // The distance transition took the AI to its sudden attack, which hands the monster
            // to its normal (idle) AI.
            Assert.False(monster.suddenAttack);
            Assert.Equal("IdleState", monster.GetAIStateMachine().GetName());
        }
    }
}
