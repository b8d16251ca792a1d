/*
 * Checks that GameDB's singleton loads its shipped tables, looks rows up by id across them, and
 * answers absent ids without throwing. Language-dependent text tests switch the static GameDB.lang
 * and put it back in a finally block. WithGameTextTable points the loader at a temporary text
 * table, reloads, runs a check, and then reloads the shipped table. A test that edits the private
 * item dictionary removes its added entry the same way. Every test shares the one Instance, so
 * state left changed would leak into later tests.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tables load from the files under Game/Resources through GameDB's own loaders (as the
    /// game does when the instance starts), and the getters answer from them.
    /// </summary>
    public class GameDBTests
    {
        /// <summary>
        /// Every test reads this same instance, so tables reloaded or items added here stay visible
        /// to other tests unless undone.
        /// </summary>
        static GameDB Db { get { return GameDB.Instance; } }

        [Fact]
        public void ShippedTablesLoadAndTheirIdsAgreeAcrossTables()
        {
            GameDB.PC_Status status;
            // Class 1's row ties tables together: its ClassNameID keys the text table, and its
            // first active skill keys the skill table.
            Assert.True(Db.GetData(1, out status));
            Assert.Equal("Jack", Db.GetText(status.ClassNameID));

            GameDB.Skills skill;
            Assert.True(Db.GetData(status.ActiveSkills[0], out skill));
            Assert.Equal(2, skill.MaxLevel);

            GameDB.Maps map;
            Assert.True(Db.GetData(10001, out map));
            Assert.Single(map.missionList);
            // Map 10001 must list a drop of item 3003 with a count of 2.
            Assert.Contains(map.ItemDropList, drop => drop.ItemID == 3003 && drop.Count == 2);

            GameDB.Items item;
            Assert.True(Db.GetData(3001, out item));
            Assert.Equal("Wooden Sword", Db.GetText(item.ItemNameID));

            // Dungeon 1's first wave names a MobsID that must exist in the mob table, so the two
            // tables' ids agree.
            List<GameDB.DungeonMobs> waves = Db.GetDungeonMobs(1);
            GameDB.Mobs mob;
            Assert.True(Db.GetData(waves[0].MobsID, out mob));
            Assert.Equal(1f, waves[0].AppearTime);
        }

        [Fact]
        public void MissingIdsAnswerFalseOrEmpty()
        {
            GameDB.Items item;
            // Id 424242 is in no table: GetData gives false, GetText gives an empty string, and
            // GetDungeonMobs gives null rather than an empty list.
            Assert.False(Db.GetData(424242, out item));
            GameDB.Skills skill;
            Assert.False(Db.GetData(424242, out skill));
            Assert.Equal(string.Empty, Db.GetText(424242));
            Assert.Null(Db.GetDungeonMobs(424242));
        }

        [Fact]
        public void MissionOfAMapIsFoundByItsId()
        {
            GameDB.Maps_Mission mission;
            Assert.True(Db.GetData(1, out mission));
            Assert.Equal(10001, mission.MapID);
            Assert.Equal(120, mission.M_FirstTime);
        }

        [Fact]
        public void TextWithoutTranslationFallsBackToTheFirstLanguage()
        {
            // lang is static and shared, so it is saved here and restored in finally.
            Language before = GameDB.lang;
            try
            {
                GameDB.lang = Language.DE;
                // The expected text is the ko column's, not a German one.
                Assert.Equal("나무 검", Db.GetText(3001));
                Assert.Equal("로딩 중", GameDB.GetTerm(Term.LOADING));
            }
            finally
            {
                GameDB.lang = before;
            }
        }

        [Fact]
        public void TextByKeyIsInTheLanguageAndAMissingKeyAnswersItself()
        {
            Language before = GameDB.lang;
            try
            {
                GameDB.lang = Language.EN;
                Assert.Equal("OK", GameDB.GetLocalizedString("btn_ok"));
                GameDB.lang = Language.DE;
                Assert.Equal("확인", GameDB.GetLocalizedString("btn_ok"));
                // A key missing from the table comes back as the key itself.
                Assert.Equal("TXT_NOT_IN_TABLE", GameDB.GetLocalizedString("TXT_NOT_IN_TABLE"));
            }
            finally
            {
                GameDB.lang = before;
            }
        }

        /// <summary>Reads the game text table from the given rows, runs the check, then reads the shipped table back.</summary>
        static void WithGameTextTable(string rows, System.Action check)
        {
            // The shipped folder is kept so the finally block can point the loader back at it.
            string shipped = UnityEngine.Resources.Folder;
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, "Scripts"));
            // The file holds the table name, a header of ID and eleven language columns, a blank
            // line, and then the given rows.
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "Scripts", "tbl_DBtext.txt"),
                "tbl_DBtext\nID|ko|en|de|ja|sc|tc|es|pt|fr|it|ru\n\n" + rows);
            Language before = GameDB.lang;
            try
            {
                // The folder is switched before ReadLocalDB so that the reload reads the temporary
                // file.
                UnityEngine.Resources.Folder = folder;
                Db.ReadLocalDB();
                check();
            }
            finally
            {
                GameDB.lang = before;
                UnityEngine.Resources.Folder = shipped;
                // The loaded tbl_DBtext asset is dropped before the second ReadLocalDB, which then
                // loads it from the shipped folder.
                UnityEngine.Resources.UnloadAsset(UnityEngine.Resources.Load("Scripts/tbl_DBtext"));
                Db.ReadLocalDB();
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AGameTextTableWithAnIdTwiceLoadsWithItsFirstRow()
        {
            // Id 7 appears twice, with blank lines between; the lookup must return the first row's
            // English text.
            WithGameTextTable("7|첫째|First|||||||||\n\n\n\n7|둘째|Second|||||||||\n", () =>
            {
                GameDB.lang = Language.EN;
                Assert.Equal("First", Db.GetText(7));
            });
        }

        [Fact]
        public void AGameTextWithAnEmptyLanguageCellShowsTheDefaultLanguagesText()
        {
            // The ko cell is empty and the last column holds "Default"; with KO set, GetText is
            // expected to return that last cell.
            WithGameTextTable("7||First|||||||||Default\n", () =>
            {
                GameDB.lang = Language.KO;
                Assert.Equal("Default", Db.GetText(7));
            });
        }

        [Fact]
        public void AreaLootExceptLegendLeavesOutTheLegendWeapon()
        {
            // Reflection reaches the private _tItems dictionary to add a fake item; the finally
            // block removes it.
            var items = (Dictionary<int, GameDB.Items>)typeof(GameDB)
                .GetField("_tItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Db);
            // The fake item is a weapon of the ULTRARAREPLUS grade, which is the only item
            // EXCEPT_LEGEND drops from the reward list below.
            items[424243] = new GameDB.Items { ID = 424243, I_Type1 = Constants.ItemType.WEAPON, I_Grade = SERVERCONSTANTS.ITEM_GRADE_ULTRARAREPLUS };
            try
            {
                var area = new GameDB.Items_Area { items = new List<int> { 3001, 424243 } };
                Assert.Equal(new List<int> { 3001, 424243 }, area.GetFilteredReward(1, Constants.LooteringOption.ALL));
                Assert.Equal(new List<int> { 3001 }, area.GetFilteredReward(1, Constants.LooteringOption.EXCEPT_LEGEND));
            }
            finally
            {
                items.Remove(424243);
            }
        }

        [Fact]
        public void AGradeValueForAMonsterDropOrAMissingItemKeepsTheFoundItemsScale()
        {
            // A found item's grade value lies in 50..150; a monster drop (item 0) and a missing item keep to it.
            Assert.InRange(Db.GetGradeValue(0, 0), 50f, 150f);
            // A missing item (424242) with any second argument, here 7, gives exactly 100.
            Assert.Equal(100f, Db.GetGradeValue(424242, 7));
        }

        [Fact]
        public void AchievementOfAnObjectTypeIsFoundByItsCount()
        {
            GameDB.Achievement achievement;
            // Object type 1 with a count of 10 matches achievement 2; an unknown type matches
            // nothing.
            Assert.True(Db.GetAchievement(1, 0, 10, out achievement));
            Assert.Equal(2, achievement.ID);
            Assert.False(Db.GetAchievement(424242, 0, 10, out achievement));
        }

        [Fact]
        public void PartnerSkillCarriesItsAICyclesInSecondsAndItsTargetBits()
        {
            GameDB.Skills skill;
            Assert.True(Db.GetData(301, out skill));
            Assert.Equal(0.5f, skill.ChaseCheckCycle, 3);
            Assert.Equal(0.25f, skill.RepeatCheckCycle, 3);
            Assert.Equal(3f, skill.NextCheckTime, 3);
            Assert.True(skill.IsExpiry > 0);
            Assert.Equal("Woof!", Db.GetText(skill.Action1ChatKey));
            // GetFlagTarget returns the asked bit only if the skill has it set, so Available gives
            // NONE.
            Assert.Equal(GameDB.Skills.FlagTarget.CHAIN_TARGET, skill.GetFlagTarget(GameDB.Skills.FlagTarget.CHAIN_TARGET));
            Assert.Equal(GameDB.Skills.FlagTarget.NONE, skill.GetFlagTarget(GameDB.Skills.FlagTarget.Available));
        }

        [Fact]
        public void DoctorIdleTimesLoadFromItsTable()
        {
            GameDB.Plasma_Doctor doctor;
            Assert.True(Db.GetData(1, out doctor));
            Assert.Equal(3, doctor.ActionMinTime);
            Assert.Equal(6, doctor.ActionMaxTime);
            Assert.False(doctor.HasUpdatedResource());
        }

        [Fact]
        public void BannedWordsAreCheckedInTheirOwnList()
        {
            // With true, "MyBadWordName" is caught but "chatbad" is not; with false, the other
            // list catches "chatbad" inside a sentence.
            Assert.True(Db.IsBadSentence(true, "MyBadWordName"));
            Assert.False(Db.IsBadSentence(true, "chatbad"));
            Assert.True(Db.IsBadSentence(false, "so chatbad"));
        }
    }
}
