using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static Game.Tests.PlayerSteps;

namespace Game.Tests
{
    /// <summary>
    /// A player and a monster built on the shipped tables (class 1, mob 5001, skill 101) in a
    /// stage: the monster's stats come from its table row, a hit takes the HP the damage formula
    /// gives, a skill the monster uses goes on cooldown, and an ambush monster's AI leaves its wait
    /// on its distance transition when the player comes in sight. In a stage started as the program
    /// starts it: a spawned monster wakes without a fault, runs the AI its Init builds, and its
    /// death clears the stage's mission; a potion used from the HUD's item button heals and is used up;
    /// the client-only login's player plays its class; a tapped skill button hits a monster in range;
    /// auto play aims the player at the monster next to it and goes on to attack it; a stage
    /// player wakes with its after-death steps and plays on alive; empty skill slots look up no skill;
    /// auto play's normal attacks (the class's attack skill) take the monster's HP down to its death;
    /// a chase's destination stops its distance short of the target;
    /// a monster's death lets go of the player that aimed at it.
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
            // A character made from player data starts with full HP, as a monster does.
            Assert.Equal(playerStats.MAX_HP, playerStats.GetHP());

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

        /// <summary>Mob 5001 of map 10001's stage, spawned as a spawner brings it.</summary>
        static MonsterLogic SpawnMob5001(StageObject stage)
        {
            return (MonsterLogic)SpawnMonster(stage, 5001).GetLogic();
        }

        [Fact]
        public void AMonsterSpawnsAndThePlayerPlaysOnWithoutAFault()
        {
            StageObject stage = StartStage(10001);
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            MonsterLogic monster;
            try
            {
                // The model wakes with its logic (MovableObject reads it), and the player's
                // equipment refresh finds the shipped set items each frame.
                monster = SpawnMob5001(stage);
                EngineLoop.RunFrames(30);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.DoesNotContain("Exception", log.ToString());
            Parameter stats = monster.GetParameter();
            Assert.Equal(stats.MAX_HP, stats.GetHP());
        }

        [Fact]
        public void ASpawnedMonsterRunsTheAIItsInitBuilds()
        {
            StageObject stage = StartStage(10001);
            MonsterLogic monster = SpawnMob5001(stage);

            // The stage placed it under its network id: its own AI runs, not the group it waits in.
            Assert.Same(monster.rootStateGroup, monster.GetAIStateMachine());
            // Its first state switches its reaction off; the AI ticks on out of it.
            Assert.True(monster.IsBrainDead());
            bool left = false;
            for (int i = 0; i < 2; i++)
            {
                EngineLoop.RunFrame();
                left |= !monster.IsBrainDead();
            }
            Assert.True(left);
        }

        [Fact]
        public void KillingTheStagesMonsterClearsItsMission()
        {
            StageObject stage = StartStage(10001);
            MonsterLogic monster = SpawnMob5001(stage);
            EngineLoop.RunFrames(30);
            Assert.False(stage.isFinished);

            // Its death (its flags in the base are hidden values) reaches the stage from the monster.
            monster.BeDead();
            EngineLoop.RunFrames(60);

            Assert.True(stage.isFinished);
            Assert.True(stage.isCleared);
        }

        [Fact]
        public void APotionUsedFromTheHUDsItemButtonHealsAndIsUsedUp()
        {
            // The logged-in class 1 player holds three potions (item 3003) in its potion slot.
            StageObject stage = StartStage(10001, me =>
            {
                me.items = new[] { new CommonItem { slot = 20, itemid = 3003, count = 3 } };
                me.potionMaxSlot = 1;
                me.potion_invenslot = new byte[] { 20 };
            });
            AbstractLogic player = stage.GetMyPlayer();
            Parameter stats = player.GetParameter();
            stats.SetCurrentHP(stats.MAX_HP / 2, false);
            int before = stats.GetHP();

            InGameUIItemButton button = UnityEngine.Object.FindObjectsOfType<InGameUIItemButton>().Single(b => b.CheckTouchable());
            UICamera.Tap(button.GetComponentInChildren<CommonUIItemSlot>().gameObject);
            EngineLoop.RunFrames(10);

            // Its skill's heal pack (the shipped ability row: 100) is restored, and the use is counted.
            Assert.Equal(before + 100, stats.GetHP());
            Assert.Equal(1, player.GetUsedItem()[ActionIndex.Potion].count);
            Assert.Equal(2, Network.Instance.GetMyInfo().items[0].count);
        }

        [Fact]
        public void TheClientOnlyLoginsCharacterPlaysItsClassInTheStage()
        {
            // The program starts client-only as class 1 (its restart's default class): the stage's
            // player is of that class, on its network object too, which its level check reads.
            StageObject stage = StartStage(10001);
            EngineLoop.RunFrames(10);

            AbstractLogic player = stage.GetMyPlayer();
            Assert.Equal(1, Network.Instance.GetMyInfo().byClass);
            Assert.Equal(1, player.GetComponent<NetworkObject>().classID);
            Assert.True(player.GetParameter().MAX_HP > 1);
        }

        [Fact]
        public void ATappedSkillButtonHitsAMonsterInRangeAndShowsItsCooldown()
        {
            // The logged-in player holds its class's whirl slash (skill 101) in its first slot.
            StageObject stage = StartStage(10001, me =>
            {
                me.activeSkillIDs = new ushort[] { 101 };
                me.usingSkillIdxs = new[] { 1 };
            });
            // The skill's damage ratio is a hidden balance value (0 here): the test gives it 1.
            var skills = (System.Collections.Generic.Dictionary<int, GameDB.Skills>)typeof(GameDB)
                .GetField("_tSkills", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameDB.Instance);
            GameDB.Skills whirl = skills[101];
            whirl.DamageRatio = 1f;
            skills[101] = whirl;

            // A monster stands next to the player, who has it in its sights.
            AbstractLogic player = stage.GetMyPlayer();
            MonsterLogic monster = SpawnMob5001(stage);
            monster.transform.position = player.transform.position + new Vector3(1f, 0f, 0f);
            player.SelectTargetObject(monster);
            EngineLoop.RunFrames(5);
            Parameter stats = monster.GetParameter();
            int before = stats.GetHP();

            // The first skill slot's button (action 16) sends the skill through the HUD to the player.
            GameObject button = MainManager.Instance.gameUI.SkillManager.GetButton((ActionIndex)16);
            UICamera.Tap(button);
            EngineLoop.RunFrames(30);

            Assert.True(stats.GetHP() < before);
            Assert.True(button.GetComponent<InGameUISkillButton>().IsCoolingDown());
        }

        static string Logged(System.Action run)
        {
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                run();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        [Fact]
        public void AStagePlayerWakesWithItsAfterDeathStepsAndPlaysOnAlive()
        {
            // The stage player's Awake starts its after-death steps by name (AfterDead); alive, it
            // leaves them at once, so the stage runs on past the two seconds a death takes to end it.
            StageObject stage = null;
            string log = Logged(() =>
            {
                stage = StartStage(10001);
                EngineLoop.RunFrames(90);
            });

            Assert.DoesNotContain("Coroutine 'AfterDead' couldn't be started", log);
            Assert.True(stage.IsStageActive());
            Assert.False(stage.GetMyPlayer().IsDead());
        }

        [Fact]
        public void TheStagePlayersEmptySkillSlotsLookUpNoSkill()
        {
            // The logged-in player has no skill in its slots (-1, "no skill"): no slot asks the
            // skill table for a skill it lacks.
            string log = Logged(() => StartStage(10001));

            Assert.DoesNotContain("ID : 65535", log);
            Assert.DoesNotContain("ID : -1", log);
        }

        [Fact]
        public void AutoPlaysNormalAttacksTakeTheMonsterNextToThePlayersHPDown()
        {
            StageObject stage = StartStage(10001);
            AbstractLogic player = stage.GetMyPlayer();
            MonsterLogic monster = SpawnMob5001(stage);
            monster.transform.position = player.transform.position + new Vector3(1f, 0f, 0f);
            // The click mark the player's walk shows (the stage view ships none yet).
            MainManager.Instance.sceneResources.resources[(int)SceneResources.Prefab.CLICK] = new GameObject("Click");
            // The class's attack (its immediate skill 100) has a hidden damage ratio (0 here): the
            // test gives it 1.
            var skills = (System.Collections.Generic.Dictionary<int, GameDB.Skills>)typeof(GameDB)
                .GetField("_tSkills", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameDB.Instance);
            GameDB.Skills attack = skills[100];
            attack.DamageRatio = 1f;
            skills[100] = attack;
            EngineLoop.RunFrames(5);
            Parameter stats = monster.GetParameter();
            int before = stats.GetHP();
            Assert.Null(player.GetAttackTarget());

            // The HUD's auto button hands the player to its auto AI, which finds the enemy next to it;
            // the player's first attack plays its class's attack skill, lands on the monster and
            // ends, so the auto AI attacks again.
            UICamera.Tap(GameObject.Find("InGameUI/btn_auto"));
            EngineLoop.RunFrames(5);

            Assert.True(stage.isAutoAttack);
            Assert.Same(monster, player.GetAttackTarget());
            Assert.Equal(100, player.GetComponent<ActionObject>().GetSkillIDForAction(ActionIndex.ATTACK));
            Assert.True(stats.GetHP() < before);
            // The attacks go on until the monster has no HP left.
            EngineLoop.RunFrames(30);
            Assert.Equal(0, stats.GetHP());
        }

        [Fact]
        public void AChasersDestinationStopsItsDistanceShortOfTheTarget()
        {
            // A chase asks the mover for a spot 2 short of where its target stands (the stage's
            // ground is open, so the path there is straight).
            StageObject stage = StartStage(10001);
            AbstractLogic player = stage.GetMyPlayer();
            EngineLoop.RunFrames(5);
            Vector3 target = player.transform.position + new Vector3(10f, 0f, 0f);

            bool found;
            Vector3 destination = player.GetComponent<MovableObject>().GetPosOnMap(target, 2f, out found);

            Assert.True(found);
            Assert.True(Vector3.Distance(target - new Vector3(2f, 0f, 0f), destination) < 0.01f, destination + " from " + player.transform.position);
        }

        [Fact]
        public void ASecondPotionSlotHasTheHUDsSecondItemButton()
        {
            // Two potion slots on two stacks: the second is the HUD's other item button.
            StageObject stage = StartStage(10001, me =>
            {
                me.items = new[] { new CommonItem { slot = 20, itemid = 3003, count = 3 }, new CommonItem { slot = 21, itemid = 3003, count = 1 } };
                me.potionMaxSlot = 2;
                me.potion_invenslot = new byte[] { 20, 21 };
            });

            Assert.NotNull(stage.GetMyPlayer());
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<InGameUIItemButton>().Count(b => b.CheckTouchable()));
            Assert.Equal(2, stage.GetMyPlayer().GetUsedItem().Count);
        }

        [Fact]
        public void AMonsterThatDiesIsNoLongerThePlayersTarget()
        {
            // The player aims at the monster (as its tap on it does); the monster keeps the player
            // among those that target it, and its death lets them go.
            StageObject stage = StartStage(10001);
            AbstractLogic player = stage.GetMyPlayer();
            MonsterLogic monster = SpawnMob5001(stage);
            player.SelectTargetObject(monster);
            EngineLoop.RunFrames(5);
            Assert.Same(monster, player.GetAttackTarget());

            monster.BeDead();
            EngineLoop.RunFrames(5);
            Assert.Null(player.GetAttackTarget());
        }
    }
}
