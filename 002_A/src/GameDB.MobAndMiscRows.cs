/*
 * Declares, inside the partial GameDB singleton, plain row structs for data-table records and one
 * large settings struct, plus an enum of action-duration kinds. Most of these types hold fields
 * only. The only behavior is SCharacterResourceData.ToJson, which writes a character resource
 * record through a LitJson JsonWriter and leaves out optional members that hold defaults. The
 * other is SkillResourceName.Compare, which orders skill resources by their resource string.
 * Because the types are structs, assigning or passing a row copies its value fields, but arrays,
 * lists and dictionaries inside it stay shared between the copies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LitJson;

public partial class GameDB : AbstractSingleton<GameDB> {

    #region definitions

    public partial struct Mobs
    {
        public int ID;
        public int NameID;
        public string Resource;
        public int Level;
        public int Grade;
        public int Attackable;
        public float AggroRadius;
        public float GroupRadius;
        public float AttackRadius;
        public float Damage_Ani_Prob;
        public float Patrol_Prob;
        public float Patrol_Wait1;
        public float Patrol_Wait2;
        public float Walk_SPD;
        public float Chase_SPD;
        public int Battle_Type;
        /// <summary>
        /// Array field, so default(Mobs) has a null Battle_IDs, and a copied Mobs row still points
        /// at the same array.
        /// </summary>
        public int[] Battle_IDs;
        public int AI_ID;
        public int SkillID1;
        public int SkillID2;
        public int SkillID3;
        public int SpecialSkillID1;
        public int SpecialSkillID2;
        public int SpecialSkillID3;
        public int SpecialSkillID4;
        /// <summary>
        /// Like Battle_IDs, reward starts null in a default row and is shared by reference between
        /// copies of the struct.
        /// </summary>
        public AcquireCurrency[] reward;
        public float Taming_Prob;
        public int Range_Attack_Type;
        public float Stun_Prob;
        public float KD_Prob;
        public float KB_Prob;
        public float Fear_Prob;
    }

    /// <summary>
    /// Only value-type fields, so default(Mobs_Battle) is a row of zeros and each copy is fully
    /// independent.
    /// </summary>
    public struct Mobs_Battle
    {
        public int ID;
        public float MobDPS;
        public float MobDmgRNG;
        public float MobAttackSPD;
        public float MobAttackRadius;
        public float MobDamageReductRate;
        public int BASE_MHP;
        public float BASE_Critical;
        public float BASE_AntiCritical;
        public float BASE_Hit;
        public float BASE_Evade;
    }

    public struct Props
    {
        public int ID;
        public int propNameID;
        public string Resource;
        public int propType;
        public int ItemID;
        /// <summary>
        /// In a default Props value this dictionary, reward and SkillIDs are all null, so a lookup
        /// by class needs a non-null map first.
        /// </summary>
        public Dictionary <int, int> ItemIDByClass;
        public float RATE;
        public int HP;
        public int MissionID;
        public int GainTextID;
        public AcquireCurrency[] reward;
        public int[] SkillIDs;
    }

    public struct STalkText
    {
        public int ID;
        public int Scene;
        public int DoctorPosition;
        public int SceneType;
        public int Narrator;
        public int TextID;
        public int NextID;
        public int Auto;
        public float time;
    }

    public struct STextData
    {
        public int ID;
        /// <summary>
        /// The text array is shared by reference when an STextData value is copied, so writing into
        /// one copy's array changes the other.
        /// </summary>
        public string[] text;
    }

    public partial struct Maps_Mission
    {
        public int MissionID;
        public int MapID;
        public int MapM_Use;
        /// <summary>
        /// Stored as the CompleteType enum rather than an int, so the row keeps the type that other
        /// code switches on.
        /// </summary>
        public CompleteType missionType;
        public bool isMain;
        public int missionNameID;
        public int ClearExp;
        public int ClearExtendGold;
        public int ClearExtendChip;
        public int M_FirstTime;
        public int M_ExtendTime1;
        public int M_ExtendTime2;
        public int M_MonsterID;
        public float M_ReTime;
        public int M_ItemName;
        public int M_Drop;
        public int M_ItemCount;
        public int M_PartnerID;
        public float M_FirstAir;
        public float M_DecAirPerSec;
        public int M_SkillID;
        public int M_PropsID;
        public int M_PropsGet;
        public float M_PropsReTime;
        public int M_KillPercent;
        public int M_WaveCount;
        public bool isHiddenMission;
    }

    public struct Item_Promotion
    {
        public int ID;
        public int Price_N;
        public int Price_R;
        public int Price_SR;
        public int Generating_N;
        public int Generating_R;
        public int Generating_SR;
    }

    public struct Combine_Data
    {
        public int ID;
        public int Value;
        public int Option;
        public int textID;
    }

    public struct Gacha_Box
    {
        public int ID;
        public int Gacha_Group;
        public int Type;
        public int Item_ID;
        public int Value;
        /// <summary>
        /// Ratio is an int, so any weighting taken from it works in whole numbers.
        /// </summary>
        public int Ratio;
    }

    public struct Combine_Price
    {
        public int ID;
        public int Price_N;
        public int Price_R;
        public int Price_SR;
        public int Price_UR;
        public int Price_Grade1;
        public int Price_Grade2;
        public int Price_Grade3;
        public int Price_Grade4;
        public int Price_Grade5;
    }

    public partial struct SCharacterResourceData
    {
        /// <summary>
        /// Writes a single JSON object. name, walkSpeed, runSpeed, animationType, skills and
        /// appearance are always written. scale is written only when it is neither 1 nor 0, the
        /// three strings only when they are non-empty, and textureChangeMap only when it is
        /// non-null. A reader must therefore supply its own defaults for keys that are absent.
        /// </summary>
        public static void ToJson( SCharacterResourceData data, JsonWriter writer )
        {
            // Each WritePropertyName below is followed by exactly one value write, and this start
            // is closed by WriteObjectEnd at the end. That pairing keeps the writer's object
            // context consistent for whatever the caller writes next.
            writer.WriteObjectStart();
            writer.WritePropertyName( "name" );
            writer.Write( data.name );
            writer.WritePropertyName( "walkSpeed" );
            writer.Write( data.walkSpeed );
            writer.WritePropertyName( "runSpeed" );
            writer.Write( data.runSpeed );

            // Both 1 and 0 are skipped, so a scale of 1.5 is written but 1 and 0 both produce no
            // key, and a reader cannot tell those two apart.
            if( data.scale != 1 && data.scale != 0 )
            {
                writer.WritePropertyName( "scale" );
                writer.Write( data.scale );
            }

            writer.WritePropertyName( "animationType" );
            writer.Write( data.animationType );
            writer.WritePropertyName( "skills" );
            // JsonMapper writes skills and appearance into the same writer, so their nested JSON
            // appears inline as the value of the property named just before.
            JsonMapper.ToJson( data.skills, writer );
            writer.WritePropertyName( "appearance" );
            JsonMapper.ToJson( data.appearance, writer );

            // IsNullOrEmpty treats null and "" the same, so an empty deathSound never reaches the
            // output.
            if( string.IsNullOrEmpty( data.deathSound ) == false )
            {
                writer.WritePropertyName( "deathSound" );
                writer.Write( data.deathSound );
            }

            if( string.IsNullOrEmpty( data.deathSoundFemale ) == false )
            {
                writer.WritePropertyName( "deathSoundFemale" );
                writer.Write( data.deathSoundFemale );
            }

            if( string.IsNullOrEmpty( data.appearEffect ) == false )
            {
                writer.WritePropertyName( "appearEffect" );
                writer.Write( data.appearEffect );
            }

            // Only null is tested here, unlike the strings above, so an empty map is still written
            // as an empty JSON object.
            if( data.textureChangeMap != null )
            {
                writer.WritePropertyName( "textureChangeMap" );
                JsonMapper.ToJson( data.textureChangeMap, writer );
            }

            writer.WriteObjectEnd();

        }
    };


    /// <summary>
    /// Many names share a value. ANIMATION, DURATION_MIN_TAB, USE_ORIGINAL_DURATION, ATTACK and
    /// e_ADT_BEGIN_TO_END are all 0, and the enum has just five distinct values, 0 to 4. A switch
    /// cannot list two aliases of the same value as separate case labels. Enum.ToString on a shared
    /// value may return any one of its names.
    /// </summary>
    public enum ActionDurationType
    {
        ANIMATION,
        EFFECT,
        TIMER,
        // The names the action objects give them: the action ends with its clip, with its effect,
        // or after the time the caller gives; an animation-held action goes back to idle instead.
        DURATION_MIN_TAB = ANIMATION,
        DURATION_EFFECT_TAB = EFFECT,
        SpecifiedTime = TIMER,
        SPECIFIED_RELATIVE_SECONDS = TIMER,
        /// <summary>
        /// DURATION_ANIM_TAB has no initializer, so it takes the previous member's value plus one.
        /// SPECIFIED_RELATIVE_SECONDS is 2, which makes this 3 and LOOP 4. Moving or inserting
        /// members above this line would shift both values.
        /// </summary>
        DURATION_ANIM_TAB,
        LOOP,
        USE_ORIGINAL_DURATION = ANIMATION,
        ATTACK = ANIMATION,
        e_ADT_BEGIN_TO_END = ANIMATION,
        TIMING = EFFECT,
        TO_REACH_GIVEN_DURATION = TIMER,
        DURATION_TYPE_MILLE_SECONDS = TIMER,
        /// <summary>
        /// e_ADT_FULL aliases DURATION_ANIM_TAB, so it is 3, not a new value.
        /// </summary>
        e_ADT_FULL = DURATION_ANIM_TAB,
    };

    /// <summary>
    /// Private to GameDB, so only code inside this class can create or read these rows.
    /// </summary>
    private struct CombineGroupData
    {
        public int ID;
        public int OptionID;
        public int textID;
        public int rangeTextID;
        public int Combine_Group;
        public int[] Grade_Mins;
        public int[] Grade_Maxs;
        public string NameLang;
        public string NameIcon;
    };

    public struct SkillResourceName
    {
        public int ID;
        public string resource;
        public string methodName;
        public int effectCount;

        /// <summary>
        /// methodName defaults to null and effectCount to 0, so new SkillResourceName(5, "x")
        /// yields ID 5, resource "x", null methodName and effectCount 0.
        /// </summary>
        public SkillResourceName(int _id, string _res, string _methodName = null, int _effectCount = 0)
        {
            ID = _id;
            resource = _res;
            methodName = _methodName;
            effectCount = _effectCount;
        }

        /// <summary>
        /// Matches Comparison&lt;SkillResourceName&gt;, so it can be handed straight to List.Sort.
        /// It compares only resource, with culture-sensitive string.Compare, and a null resource
        /// sorts before any non-null one. Rows with equal resources compare as 0 whatever their ID,
        /// and List.Sort does not keep their order.
        /// </summary>
        public static int Compare(SkillResourceName x, SkillResourceName y)
        {
            return string.Compare(x.resource, y.resource);
        }
    }

    public struct DungeonUnlimitedData
    {
        public int StageID;
        public int mapID;
        public int WaveID;
        public int StageNameID;
        public int StageDescID;
        public int NextID;
        public int PriceType;
        public int PriceAmount;
    }

    public struct DungeonMobs
    {
        public int StageID;
        public int MobsID;
        public int Portal;
        public int Score_Max;
        public int Score_Min;
        public float AppearTime;
        public float ClearTime;
        public int MonsterCount;
        public float MonsterTime;
        public int AddDPS;
        public int AddMHP;
        public int PriceAmount_Each;
        public float MonsterScale;
        public int Battle_ID;
    }

    /// <summary>
    /// One settings record rather than a table row. Its lists, arrays and dictionary are reference
    /// types, so copying an OtherData value still shares them, and a change made through one copy
    /// shows in every copy.
    /// </summary>
    public struct OtherData
    {
        public List<int> requiredMeltExpPerRank;
        public List<int> requiredMeltPEBPerGrade;
        public List<int> optionCountPerGrade;
        public List<int> abilityRatePerRank;
        // 융해 시, 의사 레벨에 따라 추가되는 재료 경험치 수치.
        public List<int> addedIngredientExpPerDoctorLevel;
        // 각 랭크 당 몇의 경험치인지
        public List<int> ingredientExpPerRank;

        /// <summary>
        /// The dictionary is keyed by string and is null until assigned, like every list in this
        /// struct.
        /// </summary>
        public Dictionary<string, SetItemData> setItemEffects;

        public int fusionLevelLowSkillID;
        public int lavaSkillID;
        public int rockSkillID;
        public int iceSkillID;
        public int thunderSkillID;
        public int lava2SkillID;
        public int revivalSkillID;

        public List<JsonColor> mobGradeColorList;
        public List<JsonColor> partnerGradeColorList;
        public List<JsonColor> PVPColorList;

        public int vibrationRate;
        public int revivalCount;

        public int basicMobANTI_CRT;
        public int basicMobEVD;
        public int basicMobHIT;

        public int scorePerTime;
        public int scorePerMob;
        public int scorePerProp;

        /// <summary>
        /// monsterInitAttackTime, GCPeriod and getNoticeSendRepeatTime are doubles, while the other
        /// timing fields are floats or ints.
        /// </summary>
        public double monsterInitAttackTime;
        public int vibrationTimeInMilliSec;

        public int showFriendButtonStage;
        public int showPartnerButtonStage;

        public string contactAddr;
        public string homeURL;
        public string privacyURL;
        public string accessTurmsURL;
        public string facebookURL;
        public string facebookURLJA;

        public string google_leaderboard_hostage;
        public string google_leaderboard_peb;
        public string google_leaderboard_exp;

        public int minMonsterCountForShowAlarm;

        public double GCPeriod;

        public bool useUpsightSDKForEvent;
        public bool useRENRELIAEvent;

        public bool showIntroEventPopup;

        public double getNoticeSendRepeatTime;

        public int[] partnerDictionaryIDs;

        public string iosAppReviewURL;
        public string androidAppURL;
        public string iosAppURL;

        public bool useScientist;

        /// <summary>
        /// Plain int arrays that stay null when unset.
        /// </summary>
        public int[] loadingTipForAndorid;
        public int[] loadingTipForIOS;

        public int lastStageIndex;

        public bool canAlwaysAuto;

        public string lineURL;

        public bool useDefaultGoogleLogin;

        public bool checkNicknameOnlyEng;
        public string cafeURLKR;

        // Number of loading tips to pick from when no list is given.
        public int loadingTipCount;
        // Seconds a monster waits after its attack, and the distance it keeps from its target.
        public float intervalSnakeAfterMonsterAttack;
        public float noActionDistanceToAttackTargetWithNormal;
    }

    public struct RankingReward
    {
        /// <summary>
        /// Plain int constants, not an enum, so nothing in this struct limits RankingType or
        /// ItemType to these values.
        /// </summary>
        public const int RANK_TYPE_TOP50 = 1;
        public const int RANK_TYPE_PERCENTAGE = 2;

        public const int REWARD_TYPE_GEM = 1;
        public const int REWARD_TYPE_GOLD = 2;
        public const int REWARD_TYPE_PEB = 3;

        public int RankingType;
        /// <summary>
        /// Declared on one line, but RankingMin and RankingMax are separate int fields that each
        /// default to 0.
        /// </summary>
        public int RankingMin, RankingMax;
        public int ItemType;
        public int ItemValue;
        public int ItemID;
    }

    public struct Skill_Price
    {
        public int level;
        public int Price;
        public int PartnerPEB;
        public int PartnerGEM;
    }

    public struct Plasma_Item
    {
        public int ListID;
        public int Item_ID;
        public int Item_Value;
        public int I_PriceType;
        public int I_Price;
        public int D_Level;
        /// <summary>
        /// canMake is a bool, so a default Plasma_Item row has it false.
        /// </summary>
        public bool canMake;
        public int ItemDescID;
    }

    public struct Skills_Ability
    {
        public int Effect;
        /// <summary>
        /// Effect is a single value, while EffectParam holds any number of parameters and is null
        /// in a default value.
        /// </summary>
        public int[] EffectParam;
    }

    public struct PC_Exp
    {
        public int ID;
        public int GainExp;
        public int PartnerGainExp;
    }

    public partial struct DayBonus
    {
        /// <summary>
        /// icon is the only reference field here, so a default DayBonus has a null icon and zeros
        /// elsewhere.
        /// </summary>
        public int ID;
        public int itemType;
        public int value;
        public int itemID;
        public string icon;
        public int group;
    }

    public struct ShopPackage
    {
        public int ID;
        public int packageGroup;
        /// <summary>
        /// Value fields only, so copies of a ShopPackage are fully independent.
        /// </summary>
        public int emptySpace;
        public int type;
        public int value;
        public int itemID;
    }

    /// <summary>
    /// All value-type fields, so default(ItemOption) is a row of zeros. AddMaxHP and ResistSand are
    /// ints while every other stat is a float.
    /// </summary>
    public struct ItemOption
    {
        public int ID;
        public float WpnDPS;
        public float WpnDmgRng;
        public float WpnAttackSpd;
        public float Ratiohit;
        public float RatioCritical;
        public float AddDefense;
        public int AddMaxHP;
        public float AddAttackPower;
        public float RatioWpnPower;
        public float RatioMaxHP;
        public float RatioResistF;
        public float RatioResistE;
        public float RatioResistI;
        public float RatioResistP;
        public float RatioResistR;
        public float RatioResistD;
        public float IncreaseMSPD;
        public int ResistSand;
    }

    #endregion
}
