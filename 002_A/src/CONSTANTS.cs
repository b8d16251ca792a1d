/*
 * Holds the game's shared names and numbers as members of one partial class, CONSTANTS, with no
 * logic of its own. It covers asset paths for prefabs, sounds, shaders and data tables, and names
 * of scenes, tags, layers and child objects. It also holds id and state codes, grade lookup
 * arrays, tuning values, and one table of weapon ResourceData rows. Members marked const are
 * copied into each caller when that caller is compiled. Static readonly fields, the arrays and
 * ALL_RESOURCES are built once, in declaration order, when the class is first used, so an
 * initializer may only read a static readonly field declared above it. The arrays are shared by
 * every reader and their slots stay writable.
 */
using UnityEngine;

public partial class CONSTANTS
{
    /// <summary>
    /// Two modes with the values 1 and 4. No member is 0, so a NavMeshType field that is never
    /// assigned holds 0, which matches neither mode, and a switch over it falls to its default
    /// branch. USE_NAVMESHAGENT below fixes the choice as a compile-time constant.
    /// </summary>
    public enum NavMeshType
    {
        ONLY_CALC_PLAYER = 1,
        ALL = 4,
    };

    /// <summary>
    /// The one flag in this block that is a mutable static rather than a const. It starts false,
    /// any code may set it while the game runs, and every later reader sees the new value. Making
    /// it const would freeze it into each caller at compile time.
    /// </summary>
    public static bool IS_NEW_VERSION = false;

    /// <summary>
    /// The version strings are const, so each caller embeds the literal when it is compiled.
    /// GAME_VERSION further down is defined as CURRENT_BUNDLE_VERSION, so it changes along with it.
    /// Changing a value here takes effect only in code compiled after the change.
    /// </summary>
    public const string CURRENT_BUNDLE_VERSION = "1.2.0.KG";
    public const string PRIVILIX_ALPHA_VERSION = "0.0.9.KG";
    public const string PRIVILIX_DEV_VERSION = "0.0.8.KG";
    public const string CLIENT_BUILD_VERSION = "beta-13";
    public const int CLIENT_CODE_VERSION = 1;
    public const int INIT_PATCH_VERSION = 0;
    /// <summary>
    /// Tests on a const bool are settled when the caller is compiled. With false, any branch that
    /// needs IS_REAL to be true is left out of the build, and flipping the value switches all of
    /// those branches at once.
    /// </summary>
    public const bool IS_REAL = false;
    public const int KEY_ITERATION = 100;

    // 인트로
    public const string BUNDLE_INFO_LIST = "BundleList";
    /// <summary>
    /// Names of lists and assets read at start-up. Nothing checks at build time that an asset with
    /// this exact name exists, so the spelling and case must match the asset.
    /// </summary>
    public const string ASSET_LIST = "AssetList";

    public const string SCENE_INFO_LIST = "SceneInfoList";

    // prefab TOP OBJECT NAMEs.
    public const string APP_OBJECT_NAME = "Application";
    /// <summary>
    /// Names of top-level objects in prefabs and scenes. A lookup by name matches the whole string
    /// exactly, so renaming the object without changing its constant is only noticed when the
    /// lookup runs and finds nothing.
    /// </summary>
    public const string PLAYER_NAME = "Player";
    public const string OTHER_PLAYER_NAME = "OtherPlayer";
    public const string CHARACTER_SELECT_UI_NAME = "UI_CharSelect";
    public const string PLAYER_POSITION_IN_SELECT_SCENE = "PlayerPosition";
    public const string NAV_INDICATOR_NAME = "nav_indicator";
    public const string GAME_UI_NAME = "UIRoot";
    public const string GUIDE_FINGER_NAME = "GuidePoint";
    public const string PHONE_BOOTH_NAME = "phone_booth";
    public const string WEATHER_EFFECT_NAME = "fx_bg_weather";

    /// <summary>
    /// Weapon resource rows, grouped by the fifth argument: every row with 1 comes first, then
    /// every row with 2, then every row with 3. In each row the seventh argument equals the fifth,
    /// the third is 1, the fourth is 0 and the part is ItemPart.WEAPON. The sixth argument is not a
    /// key on its own, since 1001 to 1004 and 1009 appear under both 1 and 3. It is also unsorted
    /// within a group (27 and 31 come before 7), so a search must scan the rows. The array
    /// reference is readonly, but its slots are not.
    /// </summary>
    public static readonly ResourceData[] ALL_RESOURCES = new ResourceData[]
    {
        new ResourceData("sword_bomb_04", ItemPart.WEAPON, 1, 0, 1, 1, 1),
        new ResourceData("sword_jack_01", ItemPart.WEAPON, 1, 0, 1, 2, 1),
        new ResourceData("sword_boss_01", ItemPart.WEAPON, 1, 0, 1, 3, 1),
        new ResourceData("sword_watcher_02", ItemPart.WEAPON, 1, 0, 1, 4, 1),
        new ResourceData("sword_shooter_01", ItemPart.WEAPON, 1, 0, 1, 5, 1),
        new ResourceData("sword_drone_02", ItemPart.WEAPON, 1, 0, 1, 27, 1),
        new ResourceData("sword_generary_01", ItemPart.WEAPON, 1, 0, 1, 31, 1),
        new ResourceData("sword_phoenix_01", ItemPart.WEAPON, 1, 0, 1, 7, 1),
        new ResourceData("sword_phoenix_02", ItemPart.WEAPON, 1, 0, 1, 8, 1),
        new ResourceData("sword_phoenix_harin_01", ItemPart.WEAPON, 1, 0, 1, 9, 1),
        new ResourceData("sword_phoenix_tumy_01", ItemPart.WEAPON, 1, 0, 1, 10, 1),
        new ResourceData("sword_gardian_01", ItemPart.WEAPON, 1, 0, 1, 11, 1),
        new ResourceData("sword_vampire_dress_01", ItemPart.WEAPON, 1, 0, 1, 16, 1),
        new ResourceData("sword_vampire_cross_01", ItemPart.WEAPON, 1, 0, 1, 17, 1),
        new ResourceData("sword_motor_firebar_01", ItemPart.WEAPON, 1, 0, 1, 18, 1),
        new ResourceData("sword_cosacker_01", ItemPart.WEAPON, 1, 0, 1, 21, 1),
        new ResourceData("sword_tablesaw_01", ItemPart.WEAPON, 1, 0, 1, 22, 1),
        new ResourceData("sword_boss_alaska_01", ItemPart.WEAPON, 1, 0, 1, 34, 1),
        new ResourceData("sword_rapid_mingan_01", ItemPart.WEAPON, 1, 0, 1, 35, 1),
        new ResourceData("sword_rapid_spear_01", ItemPart.WEAPON, 1, 0, 1, 36, 1),
        new ResourceData("sword_gear_light_01", ItemPart.WEAPON, 1, 0, 1, 37, 1),
        new ResourceData("sword_gear_axe_girl_01", ItemPart.WEAPON, 1, 0, 1, 38, 1),
        new ResourceData("sword_rapid_polaris_01", ItemPart.WEAPON, 1, 0, 1, 39, 1),
        new ResourceData("sword_asura_01", ItemPart.WEAPON, 1, 0, 1, 40, 1),
        new ResourceData("sword_machetes_01_01", ItemPart.WEAPON, 1, 0, 1, 42, 1),
        new ResourceData("sword_stone_boy_01", ItemPart.WEAPON, 1, 0, 1, 43, 1),
        new ResourceData("sword_asura_ice_01", ItemPart.WEAPON, 1, 0, 1, 44, 1),
        new ResourceData("sword_ranged_dial_01", ItemPart.WEAPON, 1, 0, 1, 45, 1),
        new ResourceData("sword_ranged_dial_girl_01", ItemPart.WEAPON, 1, 0, 1, 46, 1),
        new ResourceData("sword_skull_knignt_01", ItemPart.WEAPON, 1, 0, 1, 49, 1),
        new ResourceData("sword_pecu", ItemPart.WEAPON, 1, 0, 1, 50, 1),
        new ResourceData("sword_saintbandage_01", ItemPart.WEAPON, 1, 0, 1, 51, 1),
        new ResourceData("sword_basic_01", ItemPart.WEAPON, 1, 0, 1, 1001, 1),
        new ResourceData("sword_basic_02", ItemPart.WEAPON, 1, 0, 1, 1002, 1),
        new ResourceData("sword_basic_03", ItemPart.WEAPON, 1, 0, 1, 1003, 1),
        new ResourceData("sword_basic_04", ItemPart.WEAPON, 1, 0, 1, 1004, 1),
        new ResourceData("sword_basic_13", ItemPart.WEAPON, 1, 0, 1, 1009, 1),
        new ResourceData("sword_zako_01", ItemPart.WEAPON, 1, 0, 1, 1011, 1),
        new ResourceData("blunt_ingot_01", ItemPart.WEAPON, 1, 0, 1, 1013, 1),
        new ResourceData("wood_sword_01_01", ItemPart.WEAPON, 1, 0, 1, 1014, 1),
        new ResourceData("rpg07", ItemPart.WEAPON, 1, 0, 2, 30, 2),
        new ResourceData("rifle_Hagun_01", ItemPart.WEAPON, 1, 0, 2, 32, 2),
        new ResourceData("launcher_basic_01", ItemPart.WEAPON, 1, 0, 2, 33, 2),
        new ResourceData("rifle_Aug_01", ItemPart.WEAPON, 1, 0, 2, 47, 2),
        new ResourceData("rifle_spectreM260_01", ItemPart.WEAPON, 1, 0, 2, 48, 2),
        new ResourceData("rifle_basic_01", ItemPart.WEAPON, 1, 0, 2, 1005, 2),
        new ResourceData("rifle_basic_02", ItemPart.WEAPON, 1, 0, 2, 1006, 2),
        new ResourceData("rifle_basic_06", ItemPart.WEAPON, 1, 0, 2, 1007, 2),
        new ResourceData("rifle_basic_04", ItemPart.WEAPON, 1, 0, 2, 1008, 2),
        new ResourceData("rapid_plants_01", ItemPart.WEAPON, 1, 0, 2, 101, 2),
        new ResourceData("gunboy_blue", ItemPart.WEAPON, 1, 0, 2, 102, 2),
        new ResourceData("gunboy_red", ItemPart.WEAPON, 1, 0, 2, 103, 2),
        new ResourceData("fire_blazen_01", ItemPart.WEAPON, 1, 0, 2, 104, 2),
        new ResourceData("gunguard", ItemPart.WEAPON, 1, 0, 2, 105, 2),
        new ResourceData("gunboy_black", ItemPart.WEAPON, 1, 0, 2, 106, 2),
        new ResourceData("gunboy_jack", ItemPart.WEAPON, 1, 0, 2, 107, 2),
        new ResourceData("rpg07_dev_00", ItemPart.WEAPON, 1, 0, 2, 110, 2),
        new ResourceData("rifle_crow_01", ItemPart.WEAPON, 1, 0, 2, 111, 2),
        new ResourceData("rpg07_dev_01", ItemPart.WEAPON, 1, 0, 2, 112, 2),
        new ResourceData("rifle_dawn_01", ItemPart.WEAPON, 1, 0, 2, 113, 2),
        new ResourceData("rpg07_dev_02", ItemPart.WEAPON, 1, 0, 2, 114, 2),
        new ResourceData("rpg07_dev_03", ItemPart.WEAPON, 1, 0, 2, 115, 2),
        new ResourceData("rpg07_dev_04", ItemPart.WEAPON, 1, 0, 2, 116, 2),
        new ResourceData("rpg07_dev_05", ItemPart.WEAPON, 1, 0, 2, 117, 2),
        new ResourceData("rifle_basic_01_01", ItemPart.WEAPON, 1, 0, 2, 1008, 2),
        new ResourceData("hammer_01_01", ItemPart.WEAPON, 1, 0, 2, 1010, 2),
        new ResourceData("rifle_basic_06_01", ItemPart.WEAPON, 1, 0, 2, 1012, 2),
        new ResourceData("sword_drone_missile_01", ItemPart.WEAPON, 1, 0, 2, 2001, 2),
        new ResourceData("fist_bomb_04_balloon_01", ItemPart.WEAPON, 1, 0, 3, 2, 3),
        new ResourceData("glovearm_3rd_01", ItemPart.WEAPON, 1, 0, 3, 19, 3),
        new ResourceData("glovearm_2nd_01", ItemPart.WEAPON, 1, 0, 3, 20, 3),
        new ResourceData("fist_star_star01", ItemPart.WEAPON, 1, 0, 3, 23, 3),
        new ResourceData("rapid_moneymachine_01", ItemPart.WEAPON, 1, 0, 3, 24, 3),
        new ResourceData("rapid_hammer_01", ItemPart.WEAPON, 1, 0, 3, 25, 3),
        new ResourceData("knuckle_Spec_Heart_01", ItemPart.WEAPON, 1, 0, 3, 26, 3),
        new ResourceData("fist_bomb_01", ItemPart.WEAPON, 1, 0, 3, 28, 3),
        new ResourceData("fist_bomb_03_balloon_01", ItemPart.WEAPON, 1, 0, 3, 29, 3),
        new ResourceData("gaunlet_Alaska_01", ItemPart.WEAPON, 1, 0, 3, 41, 3),
        new ResourceData("glovearm_fist_01", ItemPart.WEAPON, 1, 0, 3, 52, 3),
        new ResourceData("glovearm_basic_01", ItemPart.WEAPON, 1, 0, 3, 1001, 3),
        new ResourceData("glovearm_basic_02", ItemPart.WEAPON, 1, 0, 3, 1002, 3),
        new ResourceData("glovearm_basic_03", ItemPart.WEAPON, 1, 0, 3, 1003, 3),
        new ResourceData("glovearm_basic_04", ItemPart.WEAPON, 1, 0, 3, 1004, 3),
        new ResourceData("mine_01", ItemPart.WEAPON, 1, 0, 3, 1009, 3),
    };

    // prefab names
    public static readonly string PREFAB_SWORD_EFFECT_1 = "Weapon/Sword_jack/FX/sword_jack_01";
    /// <summary>
    /// With the line above, these are the three sword effect paths. The rifle and glove sets that
    /// follow also have three paths each, and all three glove paths point into the same
    /// glovearm_3rd_01/FX folder.
    /// </summary>
    public static readonly string PREFAB_SWORD_EFFECT_2 = "Weapon/sword/sword_rapid_dial_01/FX/sword_rapid_dial_01";
    public static readonly string PREFAB_SWORD_EFFECT_3 = "Weapon/sword/sword_rapid_dial_02/FX/sword_rapid_dial_02";
    public static readonly string PREFAB_RIFLE_EFFECT_1 = "Weapon/Gun/gunboy_black/FX/gunboy_black";
    public static readonly string PREFAB_RIFLE_EFFECT_2 = "Weapon/Gun/gunboy_red/FX/gunboy_red";
    public static readonly string PREFAB_RIFLE_EFFECT_3 = "Weapon/Gun/rifle_crow_01/FX/rifle_crow_01";
    public static readonly string PREFAB_GLOVE_EFFECT_1 = "Weapon/Gauntlet/glovearm_3rd_01/FX/glovearm_3rd_charge_01"; //golden gauntlet
	public static readonly string PREFAB_GLOVE_EFFECT_2 = "Weapon/Gauntlet/glovearm_3rd_01/FX/glovearm_3rd_charge_02_ball_crushing";
	public static readonly string PREFAB_GLOVE_EFFECT_3 = "Weapon/Gauntlet/glovearm_3rd_01/FX/glovearm_3rd_charge_03_attack_01";
    /// <summary>
    /// The MeRight and MeLeft folders hold assets with the same file name, SpeechBubble_me_big, so
    /// only the folder tells these two bubbles apart. A path cut down to its last segment would no
    /// longer separate them.
    /// </summary>
    public static readonly string PREFAB_SPEECH_BUBBLE_MINE = "CommonGUI/SpeechBubbles/MeRight/SpeechBubble_me_big";
    public static readonly string PREFAB_SPEECH_BUBBLE_OTHER = "CommonGUI/SpeechBubbles/MeLeft/SpeechBubble_me_big";
    /// <summary>
    /// Asset names here contain characters such as '*' and digits joined by them. A path is matched
    /// as a whole string, so any code that builds these paths by hand has to reproduce those
    /// characters exactly.
    /// </summary>
    public static readonly string PREFAB_COMMON_CLASS_ICON = "CommonGUI/Neko_mutsup_1200*600_atlas";
    public static readonly string PREFAB_CHATTING_NOTICE_LINE = "CommonGUI/SpeechBubbles/line_imformation_420*2";
    /// <summary>
    /// Six battle font paths in one folder. The number in each constant's name says nothing about
    /// the asset's name, so pick each font by its constant rather than by counting.
    /// </summary>
    public static readonly string PREFAB_FONT1 = "CommonGUI/Font/Fonts_For_Battle_BlueGrayLine";
    public static readonly string PREFAB_FONT2 = "CommonGUI/Font/Fonts_For_Battle_BlueGray";
    public static readonly string PREFAB_FONT3 = "CommonGUI/Font/Fonts_For_Battle_YellowData";
    public static readonly string PREFAB_FONT4 = "CommonGUI/Font/Fonts_For_Battle_GrayData";
    public static readonly string PREFAB_FONT5 = "CommonGUI/Font/Fonts_For_Battle_RedData";
    public static readonly string PREFAB_FONT6 = "CommonGUI/Font/Fonts_For_Battle_YellowDataLine";
    /// <summary>
    /// Both Earth button paths sit under Prefabs/scenes/Earth/, the folder that PREFAB_SCENE_PATH +
    /// "Earth/" would produce. They are written out in full, so a change to PREFAB_SCENE_PATH does
    /// not move them.
    /// </summary>
    public static readonly string PREFAB_EARTH_UI_WORLD_BTN = "Prefabs/scenes/Earth/UI_Earth_Btn1";
    public static readonly string PREFAB_EARTH_UI_STAGE_BTN = "Prefabs/scenes/Earth/UI_Earth_Stage_Btn";
    public static readonly string PREFAB_STAGE_READY_UI = "CommonGUI/StageReady/UI_StageReady";
    public static readonly string PREFAB_SPEECH_BUBBLE = "CommonGUI/SpeechBubbles/SpeechBubbleObjCarry";

	public static readonly string PREFAB_FUSION_LEVEL_UP = "CommonGUI/FusionLvUp/UI_FusionLvupPopup";
    public static readonly string PREFAB_ITEM_SLOT = "CommonGUI/UIButtons/UI_Button_Item";
    /// <summary>
    /// The asset name includes a space and the parentheses, and the whole string must match it
    /// character for character.
    /// </summary>
    public static readonly string PREFAB_INVEN_ITEM_DETAIL_UI = "CommonGUI/UI_Acccessory_Detail (NEWNEW)";
    public static readonly string PREFAB_SKILL_BUTTON = "CommonGUI/UIButtons/UI_Button_Skill";

    public static readonly string PREFAB_INGAME_ITEM_BUTTON = "Prefabs/UI/UI_Button_InGameItem";
    public static readonly string PREFAB_INGAME_PARTNER_BUTTON = "Prefabs/UI/UI_Button_InGamePartner";
    public static readonly string PREFAB_BOOTH = "Prefabs/scenes/Earth/UI_Earth_Phone_Booth";
    public static readonly string PREFAB_PROP_ICON = "CommonGUI/Item_prop_ingame";
    public static readonly string PREFAB_BUFF_ICON = "CommonGUI/Item_InGame_Active_Icon";
    public static readonly string PREFAB_MISSION_UI = "CommonGUI/Mission_UI";
    public static readonly string PREFAB_COIN_GUI = "CommonGUI/Coin_GUI";
    public static readonly string PREFAB_PEB_GUI = "CommonGUI/PEB_GUI";
    public static readonly string PREFAB_CAUTION_UI = "CommonGUI/Caution_UI";
    public static readonly string PREFAB_TIMER_UI = "CommonGUI/UI_Timer";

	public static readonly string PREFAB_SMELT_SUCCESS_EFFECT = "CommonGUI/SmeltLvUp/UI_SmeltSuccess";

    public static readonly string PREFAB_CHATTING_UI = "CommonGUI/ChatUI/UI_ChatBox";
	public static readonly string PREFAB_RECORDING_UI = "CommonGUI/ChatUI/UI_voiceRecording";
    public static readonly string PREFAB_COMMON_UI_TOP_BOTTOM = "CommonGUI/UI_Common_top_bottom";

	public static readonly string PREFAB_PROP_MESSAGE_POPUP = "CommonGUI/PropInfoMSG";
	public static readonly string PREFAB_SKILL_INFO_ATLAS = "CommonGUI/Atlas/Status/Skillinfo_Atlas";
	public static readonly string PREFAB_ICON_ATLAS = "CommonGUI/ICON_Atlas";
	public static readonly string PREFAB_PARTNER_UI_ATLAS = "CommonGUI/Atlas/Partner_Atlas";
	public static readonly string PREFAB_EARTH_UI = "Prefabs/scenes/Earth/UI_Earth";

	public static readonly string PREFAB_INVENTORY_UI = "Prefabs/UI_Inventory";

	public static readonly string PREFAB_FRIEND_INFO_UI = "Prefabs/UI_FriendInformation";
	public static readonly string PREFAB_PARTNER_UI = "Prefabs/UI_Partner";
	public static readonly string PREFAB_FRIEND_LIST_UI = "Prefabs/UI_FriendList";
	public static readonly string PREFAB_MAIL_BOX_UI = "Prefabs/UI_Mh";
	public static readonly string PREFAB_OPTION_UI = "CommonGUI/Option/UI_Congfig";
    public static readonly string PREFAB_ACHIEVEMENT_UI = "Prefabs/UI_Achievement";
    public static readonly string PREFAB_PARTNER_ICON = "CommonGUI/igon_npc";


    // effect 
    public static readonly string DEFENCE_LINE_TEXTURE = "CommonGUI/Defense_Line_01_02";

    /// <summary>
    /// Six dust constants name only three assets: 1 and 2 both load fx_landing_dust_1, 3 and 4 load
    /// fx_landing_dust_2, and 5 and 6 load fx_landing_dust_3. Code that picks by a number from 1 to
    /// 6 therefore gets each asset twice. Editing one constant of a pair splits that pair.
    /// </summary>
    public static readonly string PREFAB_FEET_DUST_1 = "Effect/ch/fx_landing_dust_1";
    public static readonly string PREFAB_FEET_DUST_2 = "Effect/ch/fx_landing_dust_1";
    public static readonly string PREFAB_FEET_DUST_3 = "Effect/ch/fx_landing_dust_2";
    public static readonly string PREFAB_FEET_DUST_4 = "Effect/ch/fx_landing_dust_2";
    public static readonly string PREFAB_FEET_DUST_5 = "Effect/ch/fx_landing_dust_3";
    public static readonly string PREFAB_FEET_DUST_6 = "Effect/ch/fx_landing_dust_3";

    public static readonly string PREFAB_GUIDE_POINT = "Effect/fx_js_tutorial_intro";

    public static readonly string PREFAB_SHOP_UI = "Prefabs/UI_Shop";

    /// <summary>
    /// Same string as the const SCENE_RESOURCE_MANAGER further down. One is static readonly and the
    /// other is const, and they are defined separately, so editing one leaves the other unchanged.
    /// </summary>
    public static readonly string PREFAB_SCENE_RESOURCE = "SceneResources";

    public static readonly string DEFAULT_PHYSICS_MATERIAL = "PhysicsMaterial/default";

    public static readonly string PREFAB_CREATE_CHAR_UI = "CommonGUI/UI_CreateCharacter";

    public static readonly string PREFAB_JAIL_SCENE_CAMERA = "Pandora_Jail/Prefabs/JailSceneCameraPrefab";

    public static readonly string PREFAB_JAIL_FAILED = "magician/Animation/lobby/magician_failed";
    public static readonly string PREFAB_JAIL_FAILED_IDLE = "magician/Animation/lobby/magician_failed_idle@ingame";

    public static readonly string PREFAB_COMMON_GUI = "CommonGUI/Common_GUI";

    public static readonly string PREFAB_PLAYER = "Prefabs/scenes/common/Player_JS";

    public static readonly string PREFAB_GACHA_BOX = "CommonGUI/GachyBox_atlas";

    /// <summary>
    /// Four partner grade paths, N, R, SR and UR, which differ only in the last segment of the
    /// path.
    /// </summary>
    public static readonly string PREFAB_PARTNER_GRADE_N = "CommonGUI/PartnerGrade/Grade_N";
    public static readonly string PREFAB_PARTNER_GRADE_R = "CommonGUI/PartnerGrade/Grade_R";
    public static readonly string PREFAB_PARTNER_GRADE_SR = "CommonGUI/PartnerGrade/Grade_SR";
    public static readonly string PREFAB_PARTNER_GRADE_UR = "CommonGUI/PartnerGrade/Grade_UR";

    public static readonly string PREFAB_DOCTOR_NAME_TAG = "CommonGUI/UI_DoctorNameTag";
    public static readonly string PREFAB_WARNING_ATLAS = "CommonGUI/Warning";

    public static readonly string PREFAB_PARTNER_SKILL_TRANS_UI = "CommonGUI/Atlas/PartnerSkillTrans";

    public static readonly string PREFAB_PARTNER_INFO_POPUP = "Prefabs/popup/UI_PartnerInformation";

    public static readonly string PREFAB_POPUP_DISPATCH = "Prefabs/popup/UI_PartnerDispatch";

    public static readonly string PREFAB_SELECTION_MARK = "CommonGUI/SelectionMark";

    public static readonly string PREFAB_UPGRADE_RESULT_EFFECT = "CommonGUI/UI_EffectResultPlasmaUpgrade";

    public static readonly string PREFAB_OPEN_GACHA_EFFECT2 = "Prefabs/UI_effect/UI_OpenGacha_effect2";
    /// <summary>
    /// Several of these asset names contain spaces ("UI_Make new", "UI_Plasma_Prom tion") or
    /// parentheses. The string is matched exactly, so these characters are part of the name.
    /// </summary>
    public static readonly string PREFAB_PLASMA_PRODUCE_UI = "Prefabs/UI_Make new";
    public static readonly string PREFAB_PLASMA_ITEM_UPGRADE_UI = "Prefabs/UI_Upgrade_Up";
    public static readonly string PREFAB_PLASMA_GACHA_UI = "Prefabs/UI_Makeanew_Gacha";
    public static readonly string PREFAB_PLASMA_SMELT_UI = "Prefabs/UI_Plasma_Smelt_(NEW)";
    public static readonly string PREFAB_PLASMA_PROMOTION_UI = "Prefabs/UI_Plasma_Prom tion";
    public static readonly string PREFAB_PLASMA_UPGRADE_UI = "Prefabs/UI_Plasma_Upgrade_(NEW)";

    public static readonly string PREFAB_OPEN_GACHA_EFFECT = "Prefabs/UI_effect/UI_OpenGachaEffect";
    public static readonly string PREFAB_UPGRADE_PROCESS_EFFECT = "CommonGUI/Plasma_Upgrade_screen_start";
    public static readonly string PREFAB_SMELT_PROCESS_EFFECT = "CommonGUI/Plasma_Smelt_screen_start";

    public static readonly string PREFAB_ITEM_SELECTION_MARK = "CommonGUI/ItemSelectionMark";

    public static readonly string PREFAB_COUPON_UI = "Prefabs/ui_coupon";

    public static readonly string PREFAB_USE_TICKET_EFFECT = "Effect/ch/fx_duoble_buff_gold";

	public static readonly string EFFECT_USE_HEAL_POTION = "Effect/ch/fx_energy_normal_green";
	public static readonly string EFFECT_USE_BUFF_POTION = "Effect/ch/fx_energy_normal_bule";
    public static readonly string PREFAB_OPTION_UI_LINE_TOGGLE = "Prefabs/UI_Option/UI_Lock_Option_Button";
    public static readonly string PREFAB_OPTION_UI_LINE_ICON = "Prefabs/UI_Option/UI_Left_Line_icon";
    public static readonly string PREFAB_GAIN_PARTNER_POPUP = "Prefabs/popup/UI_GainPartnerFusion";
    public static readonly string PREFAB_DIALOGUE_ICON = "CommonGUI/UI_ClassIcon";
	public static readonly string PREFAB_HOME_UI = "Prefabs/UI_HomeUI";
    public static readonly string PREFAB_FUSION_UI = "Prefabs/UI_Fusion";
    public static readonly string MAT_SKYBOX = "SkyBox/Box_Material/Sky_magician_Colosseum"; // Arena, Jail
    public static readonly string PREFAB_ITEM_POPUP_UI = "CommonGUI/popup/UI_UserDataPopup";
    public static readonly string PREFAB_DIALOGUE_UI = "CommonGUI/Talk/Win_NPCTalk_INQUIRY_UI_NEW";
    public static readonly string SCRIPT_DAY_BONUS = "Scripts/tbl_TimeEvent";
    public static readonly string PREFAB_ATTENDANCE_UI = "Prefabs/UI_Attendance";
    public static readonly string PREFAB_PARTNER_GACHA_3D = "CommonGUI/UI_Gacha";
    public static readonly string PREFAB_PARTNER_GACHA_UI = "Prefabs/UI_GachaMultiple";
    public static readonly string PREFAB_PORTAL = "Prefabs/scenes/Earth/fx_js_tunnel_portal";
    public static readonly string PREFAB_PORTAL_EFFECT = "Prefabs/scenes/Earth/fx_js_speed_fax_light";

    public static readonly string PREFAB_ATTENDANCE_CALENDAR_SLOT = "CommonGUI/Calendar_Button_(3)";

    public static readonly string SCRIPT_SHOP_PACKAGE = "Scripts/tbl_Shop_Bundle_Product";

    public static readonly string PREFAB_LIMITED_SALE_POPUP = "Prefabs/popup/UI_Gem6_Popup";
    public static readonly string PREFAB_PACKAGE_SALE_POPUP = "Prefabs/popup/UI_Gem7_Popup";
    public static readonly string PREFAB_SHOP_PRODUCT_SLOT_UI = "Prefabs/shop/UI_ProductSlot";

    public static readonly string SCRIPT_BAN_WORD = "Scripts/tbl_Ban_Word";

    /// <summary>
    /// Holds the same path as PREFAB_FUSION_LEVELUP_POPUP_EFFECT, but as a separate field. Changing
    /// one does not change the other.
    /// </summary>
    public static readonly string PREFAB_GAIN_PARTNER_EFFECT = "Prefabs/UI_effect/UI_lvupPopup_effect";

    public static readonly string SCRIPT_DUNGEON = "Scripts/tbl_Map_info";
    public static readonly string SCRIPT_DUNGEON_MOB = "Scripts/tbl_Map_Monster_id";
    public static readonly string PREFAB_BOSS_GATE_EFFECT = "Prefabs/UI_effect/UI_StageStart_Booss";
    public static readonly string PREFAB_MOB_GATE_EFFECT = "Prefabs/UI_effect/UI_StageStart_Mob";
    public static readonly string BGM_DUNGEON_UNLIMITED = "magician/Sound/Music/BGM_Dungeon2";
    public static readonly string PREFAB_DUNGEON_UNLIMITED_UI = "Prefabs/UI_Dungeon_Main";
    public static readonly string SCRIPT_DUNGEON_REWARD = "Scripts/tbl_Dungeon_reward";
    public static readonly string SOUND_TO_LAB = "magician/Sound/SFX(EN)/UI/sfx_en_tolab";

    public static readonly string SOUND_TELEPORT_IN = "magician/Sound/SFX(EN)/UI/sfx_en_teleport_in";
    public static readonly string SOUND_TELEPORT_OUT = "magician/Sound/SFX(EN)/UI/sfx_en_teleport_out";
    public static readonly string SOUND_ITEM_REFINE;
    /// <summary>
    /// Same clip path as SOUND_BOSS_APPEAR further down. The two are separate fields, so changing
    /// one does not change the other.
    /// </summary>
    public static readonly string SOUND_VICE_BOSS_APPEARED = "magician/Sound/SFX(EN)/UI/sfx_en_warning";

    public static readonly string SOUND_WALK1 = "magician/Sound/SFX(EN)/UI/sfx_en_walk1";
    public static readonly string SOUND_WALK2 = "magician/Sound/SFX(EN)/UI/sfx_en_walk2";
    public static readonly string PREFAB_BOSS_APPEAR_EFFECT = "Prefabs/scenes/Earth/fx_js_teleport_boss_appear";

    public static readonly string SOUND_FUSION_UP = "magician/Sound/Music/BGM_Expfusion_up";
    public static readonly string SOUND_FUSION_LOOP = "magician/Sound/Music/BGM_Expfusion";

    public static readonly string PREFAB_ACHIEVEMENT_NOTI_TAG = "CommonGUI/UI_AcievementTag";

    public static readonly string PREFAB_FUSION_LEVELUP_POPUP = "CommonGUI/UI_fusionLevelUpPopup";
    public static readonly string PREFAB_FUSION_LEVELUP_POPUP_EFFECT = "Prefabs/UI_effect/UI_lvupPopup_effect";

    /// <summary>
    /// Five upgrade effect paths whose asset names carry the ranges 2_3, 4_5, 6_7, 8_9 and 10. None
    /// of these names covers 0 or 1.
    /// </summary>
    public static readonly string PREFAB_EFFECT_UPGRADE_2_3 = "Prefabs/UI_effect/UI_UpgradeEffect_2_3";
    public static readonly string PREFAB_EFFECT_UPGRADE_4_5 = "Prefabs/UI_effect/UI_UpgradeEffect_4_5";
    public static readonly string PREFAB_EFFECT_UPGRADE_6_7 = "Prefabs/UI_effect/UI_UpgradeEffect_6_7";
    public static readonly string PREFAB_EFFECT_UPGRADE_8_9 = "Prefabs/UI_effect/UI_UpgradeEffect_8_9";
    public static readonly string PREFAB_EFFECT_UPGRADE_10 = "Prefabs/UI_effect/UI_UpgradeEffect_10";

    /// <summary>
    /// The teleport open, close and turn sounds share one folder whose name contains "(EN)". The
    /// parentheses are part of the path.
    /// </summary>
    public static readonly string SOUND_WORLD_OPEN = "magician/Sound/SFX(EN)/UI/sfx_en_teleport_open";
    public static readonly string SOUND_WORLD_CLOSE = "magician/Sound/SFX(EN)/UI/sfx_en_teleport_close";
    public static readonly string SOUND_WORLD_TURN = "magician/Sound/SFX(EN)/UI/sfx_en_teleport_turn";
    public static readonly string SOUND_UI_CLOSE = "magician/Sound/SFX(EN)/UI/sfx_en_uiclose01";

    /// <summary>
    /// Holds the same path as PREFAB_COUPON_UI. These are independent fields, so code that reads
    /// this one keeps loading the coupon asset until this string itself is changed.
    /// </summary>
    public static readonly string PREFAB_FOR_SHADER = "Prefabs/ui_coupon";

    public static readonly string SOUND_INGAME_GET_ITEM = "magician/Sound/SFX(EN)/UI/sfx_en_system01";

    public static readonly string PREFAB_EFFECT_LOBBY_EVENT = "Prefabs/UI_effect/Lobby_event/UI_Onefan_effect";

    public static readonly string PREFAB_APP_REVIEW_POPUP = "Prefabs/popup/UI_Appreview_popup";

    // --- 5.3 아레나 대전 ------ ///
    public static readonly string PREFAB_ARENA_BATTLE_READY_UI = "Prefabs/UI_ArenaBattle";

    /// <summary>
    /// 인게임 아레나 하단버튼
    /// </summary>
    public static readonly string PREFAB_INGAME_ARENABATTLE_UI = "Prefabs/UI_ArenaBattleUI";
    

    public static readonly string SCRIPT_ARENA_REWARD = "Scripts/tbl_arena_reward";

    /// <summary>
    /// Three mystery box paths. The weapon box is simply "CommonGUI/Box", with no Box prefix like
    /// the other two.
    /// </summary>
    public static readonly string PREFAB_MYSTERY_BOX_PARTNER = "CommonGUI/UI_BoxPartner";
    public static readonly string PREFAB_MYSTERY_BOX_ACC = "CommonGUI/UI_BoxAccessory";
    public static readonly string PREFAB_MYSTERY_BOX_WEAPON = "CommonGUI/Box";

    public static readonly string PREFAB_ITEM_OR_PARTNER_INFO_UI = "Prefabs/UI_valueDetail";

    public static readonly string PREFAB_DOCTOR_RETENTION = "Prefabs/UI_DoctorRetention";

    /// <summary>
    /// These sounds mix the SFX and SFX(EN) folders. Each path is used exactly as written, and the
    /// two folders are not interchangeable.
    /// </summary>
    public static readonly string SOUND_CLICK = "magician/Sound/SFX/System/UI_SFX_Confirm";
    public static readonly string SOUND_EXPLOSION = "magician/Sound/SFX/Battle_SFX/Dash/SFX_Bomb_Explosing";
    public static readonly string SOUND_POP = "magician/Sound/SFX/Battle_SFX/Dash/SFX_Pop";
    public static readonly string SOUND_GOLD = "magician/Sound/SFX(EN)/UI/sfx_en_reward_coin";
    public static readonly string SOUND_PEB = "magician/Sound/SFX/System/UI_SFX_TP_Accquire";

    public static readonly string PREFAB_EFFECT_WORLD_UNLOCK = "Prefabs/UI_effect/UI_EffectUnLockPopup";
    public static readonly string PREFAB_SKILL_UNLOCK_EFFECT = "Prefabs/UI_effect/UI_ZZazz_Skill_Unlock";

    public static readonly string SCRIPT_ITEMS_AREA = "Scripts/ItemOwnArea";

    public static readonly string PREFAB_EVENT_POPUP = "Prefabs/popup/UI_BridgeEvent_popup";

    public static readonly string SOUND_MONSTER_ATTACK1 = "magician/Sound/SFX(EN)/Battle_SFX/Boss/sfx_en_bomb_attack2"; //핵폭력씨2
    public static readonly string SOUND_MONSTER_ATTACK2 = "magician/Sound/SFX(EN)/Battle_SFX/Boss/sfx_en_sword"; //칼소리
    public static readonly string SOUND_RESULT_WIN = "magician/Sound/SFX(EN)/UI/sfx_en_winner2";
    public static readonly string SOUND_RESULT_LOSE = "magician/Sound/SFX(EN)/UI/sfx_en_lose";
    public static readonly string SOUND_USE_HEAL = "magician/Sound/SFX(EN)/UI/sfx_en_drink_potion_1";
    public static readonly string SOUND_USE_BUFF = "magician/Sound/SFX(EN)/UI/sfx_en_drink_potion_3";
    public static readonly string SOUND_END_CALL = "magician/Sound/SFX(EN)/UI/sfx_en_endcall";
    public static readonly string SOUND_GAUGE = "magician/Sound/SFX(EN)/UI/sfx_en_gauge02";

    public static readonly string SOUND_LEVEL_UP = "magician/Sound/SFX(EN)/UI/sfx_en_levelup";
    public static readonly string SOUND_BOSS_APPEAR = "magician/Sound/SFX(EN)/UI/sfx_en_warning";
    public static readonly string SOUND_JAIL_FAILED = "magician/Sound/SFX/Gimmick_new01/sfx_element_failer_2";
    public static readonly string SOUND_HIT_BY_GUN = "magician/Sound/SFX/Battle_SFX/Guns/shotgun/SFX_Gun_shot";
    /// <summary>
    /// Hit sounds exist for 1 to 4, but female variants are named only for 3 and 4. There is no
    /// constant for female 1 or 2.
    /// </summary>
    public static readonly string SOUND_PC_HIT1 = "magician/Sound/SFX(EN)/Battle_SFX/sfx_en_hero_1";
    public static readonly string SOUND_PC_HIT2 = "magician/Sound/SFX(EN)/Battle_SFX/sfx_en_hero_2";
    public static readonly string SOUND_PC_HIT3 = "magician/Sound/SFX(EN)/Battle_SFX/sfx_en_hero_3";
    public static readonly string SOUND_PC_HIT4 = "magician/Sound/SFX(EN)/Battle_SFX/sfx_en_hero_4";
    public static readonly string SOUND_PC_FEMALE_HIT3 = "magician/Sound/SFX(EN)/Battle_SFX/sfx_en_hero_female3";
    public static readonly string SOUND_PC_FEMALE_HIT4 = "magician/Sound/SFX(EN)/Battle_SFX/sfx_en_hero_female4";
    /// <summary>
    /// Five doctor GUI sounds, numbered 1 to 5 both in the constant names and in the file names.
    /// </summary>
    public static readonly string SOUND_DOCTOR_GUI_SHOW_1 = "magician/Sound/SFX(EN)/Battle_SFX/SFX_en_dr1";
    public static readonly string SOUND_DOCTOR_GUI_SHOW_2 = "magician/Sound/SFX(EN)/Battle_SFX/SFX_en_dr2";
    public static readonly string SOUND_DOCTOR_GUI_SHOW_3 = "magician/Sound/SFX(EN)/Battle_SFX/SFX_en_dr3";
    public static readonly string SOUND_DOCTOR_GUI_SHOW_4 = "magician/Sound/SFX(EN)/Battle_SFX/SFX_en_dr4";
    public static readonly string SOUND_DOCTOR_GUI_SHOW_5 = "magician/Sound/SFX(EN)/Battle_SFX/SFX_en_dr5";
    public static readonly string SOUND_DOCTOR_GUI_CLOSE = "magician/Sound/SFX(EN)/UI/sfx_en_uiclose";
    public static readonly string SOUND_ELECT_DOOR_LOOP = "magician/Sound/SFX(EN)/sfx_en_elect_door_loop";
    public static readonly string SOUND_ELECT_DOOR_OPEN = "magician/Sound/SFX(EN)/sfx_en_elect_door_open";
    public static readonly string SOUND_REVIVAL = "magician/Sound/SFX(EN)/UI/sfx_en_revival";

    public static readonly string SOUND_ITEM_UPGRADE_LOOP = "magician/Sound/SFX(EN)/UI/sfx_en_backburner_loop";
    public static readonly string SOUND_ITEM_UPGRADE_END = "magician/Sound/SFX(EN)/UI/sfx_en_backburner_end";
    public static readonly string SOUND_GACHA_OPEN_END = "magician/Sound/SFX(EN)/UI/sfx_en_gacha";

    public static readonly string SOUND_CAT_BARK = "magician/Sound/SFX(EN)/Npc/sfx_en_cat_bark";
    public static readonly string SOUND_DOG_BARK = "magician/Sound/SFX(EN)/Npc/sfx_en_dog_bark";
    public static readonly string SOUND_DOG_DIG = "magician/Sound/SFX(EN)/Npc/sfx_en_dog_dig";
    public static readonly string SOUND_E_COLLECTOR_IDLE = "magician/Sound/SFX(EN)/Npc/sfx_en_elect_collector_idle";
    public static readonly string SOUND_KEYMAKER_SKILL = "magician/Sound/Music/sfx_electron_3";
    public static readonly string SOUND_BOMBER_SKILL = "magician/Sound/Music/sfx_electron_1";
    public static readonly string SOUND_ROBOT01_IDLE = "magician/Sound/SFX(EN)/Npc/sfx_en_rot01_idle";
    public static readonly string SOUND_GAME_START = "magician/Sound/SFX(EN)/UI/sfx_en_battlestart";
    public static readonly string SOUND_HELP_ME = "magician/Sound/SFX(EN)/Battle_SFX/sfx_en_help";
    public static readonly string SOUND_MONSTER_ALARM = "magician/Sound/SFX(EN)/UI/sfx_en_monsterstart";

    public static readonly string SOUND_EQUIP = "magician/Sound/SFX/System/Class_Select";
    public static readonly string SOUND_UNEQUIP = "magician/Sound/SFX/System/Accessory_Put_back";
    public static readonly string SOUND_EXP_LEVEL_UP = "magician/Sound/SFX/System/Lv_UP";
    public static readonly string SOUND_SKILL_LEVEL_UP = "magician/Sound/SFX(EN)/UI/sfx_en_skillup2";

	/// <summary>
	/// The number in each constant is one above the number in its asset name: BOSS4 points to a
	/// Boss3 clip, BOSS5 to Boss4 and BOSS6 to Boss5. Choose a clip by its constant, not by
	/// building a name from the number.
	/// </summary>
	public static readonly string SOUND_BOSS4_APPEAR = "magician/Sound/SFX/Battle_SFX/Boss/SFX_Boss3_Blade_Charge";
    public static readonly string SOUND_BOSS5_APPEAR = "magician/Sound/SFX/Battle_SFX/Boss/SFX_Boss4_shield_up";
    public static readonly string SOUND_BOSS6_APPEAR = "magician/Sound/SFX/Battle_SFX/Boss/SFX_Boss5_Appearance";

    public static readonly string SOUND_OASIS = "magician/Sound/SFX/Battle_SFX/sfx_oasis";

    public static readonly string SOUND_INTRO_BGM = "magician/Sound/Music/Intro";
    /// <summary>
    /// SOUND_BGM and SOUND_BGM1 hold the same path. BGM_TOWN_HALL copies SOUND_BGM during class
    /// initialization, so it follows SOUND_BGM and not SOUND_BGM1. BGM6 alone carries a "_1"
    /// suffix.
    /// </summary>
    public static readonly string SOUND_BGM = "magician/Sound/Music/BGM_MAP1";
    public static readonly string SOUND_BGM1 = "magician/Sound/Music/BGM_MAP1";
    public static readonly string SOUND_BGM2 = "magician/Sound/Music/BGM_MAP2";
    public static readonly string SOUND_BGM3 = "magician/Sound/Music/BGM_MAP3";
    public static readonly string SOUND_BGM4 = "magician/Sound/Music/BGM_MAP4";
    public static readonly string SOUND_BGM5 = "magician/Sound/Music/BGM_MAP5";
    public static readonly string SOUND_BGM6 = "magician/Sound/Music/BGM_MAP6_1";


    /// <summary>
    /// Lists the same eleven shader names, in the same order, as the shader constants that follow,
    /// but as separate literals, so editing a constant does not change this array. Static readonly
    /// fields are initialized in declaration order, so referring to those later fields here would
    /// read null. A trailing comma after the last entry is allowed.
    /// </summary>
    public static readonly string[] ALL_SHADERS = 
    { "Custom/TransparentDiffuse", 
        "Custom/ParticleAdditive", 
        "Custom/ParticleBlend", 
        "_ShadersNew/Character/HD_Toon_Outline_30",
        "_ShadersNew/Character/SimpleToon_Sky", 
        "_ShadersNew/Character/SimpleToon_Transparent_Sky",
        "_ShadersNew/Character/SimpleToon_Sky_Add",
        "_ShadersNew/Character/SimpleToon_Transparent_Sky_Add",
        "_ShadersNew/Character/SimpleToon_Overlap_Sky",
        "_ShadersNew/Character/SimpleToon_Transparent_Overlap_Sky",
        "_ShadersNew/Character/SimpleToon_Transparent_Overlap2_Sky",

    };

    // shaders
    public static readonly string TRANSPARENT_DIFFUSE_SHADER = "Custom/TransparentDiffuse";
    public static readonly string PARTICLE_ADDITIVE_SHADER = "Custom/ParticleAdditive";
    public static readonly string PARTICLE_BLEND_SHADER = "Custom/ParticleBlend";

    public static readonly string TOON_OUTLINE_SHADER = "_ShadersNew/Character/HD_Toon_Outline_30";

    // MapObjectShader
    public static readonly string SIMPLE_TOON_SHADER = "_ShadersNew/Character/SimpleToon_Sky";
    /// <summary>
    /// These map-object shaders differ only by the Transparent, Add, Overlap and Overlap2 parts of
    /// their names. A shader name lookup needs the full string, including the folder part.
    /// </summary>
    public static readonly string SIMPLE_TOON_TRANSPARENT_SHADER = "_ShadersNew/Character/SimpleToon_Transparent_Sky";
    public static readonly string SIMPLE_TOON_ADD_SHADER = "_ShadersNew/Character/SimpleToon_Sky_Add";
    public static readonly string SIMPLE_TOON_TRANSPARENT_ADD_SHADER = "_ShadersNew/Character/SimpleToon_Transparent_Sky_Add";
    public static readonly string SIMPLE_TOON_OVERLAP_SHADER = "_ShadersNew/Character/SimpleToon_Overlap_Sky";
    public static readonly string SIMPLE_TOON_TRANSPARENT_OVERLAP_SHADER = "_ShadersNew/Character/SimpleToon_Transparent_Overlap_Sky";
    public static readonly string SIMPLE_TOON_TRANSPARENT_OVERLAP2_SHADER = "_ShadersNew/Character/SimpleToon_Transparent_Overlap2_Sky";

    // script
    public static readonly string SCRIPT_PC_STATUS = "Scripts/tbl_PC_Status";
    /// <summary>
    /// Data table paths under Scripts/. Most begin with tbl_, but PCExp, Item_Combine,
    /// CharacterResourceData and the Plasma_Item_* tables do not, so code must not add or strip
    /// that prefix.
    /// </summary>
    public static readonly string SCRIPT_PC_EXP = "Scripts/PCExp";
    public static readonly string SCRIPT_MOBS = "Scripts/tbl_Mobs";
    public static readonly string SCRIPT_MOBS_BATTLE = "Scripts/tbl_Mobs_Battle";
    public static readonly string SCRIPT_ITEMS = "Scripts/tbl_Item";
    public static readonly string SCRIPT_ITEMOPTION = "Scripts/tbl_Item_Option";
    public static readonly string SCRIPT_ITEM_COMBINE = "Scripts/Item_Combine";
    public static readonly string SCRIPT_COMBINE_DATA = "Scripts/tbl_Combine_Value";
    public static readonly string SCRIPT_COMBINE_PRICE = "Scripts/tbl_Combine_Price";
    public static readonly string SCRIPT_ITEM_ENCHANT = "Scripts/tbl_Item_reinforce";
    public static readonly string SCRIPT_ITEM_PROMOTION = "Scripts/tbl_Item_promotion";
    public static readonly string SCRIPT_SKILL_PRICE = "Scripts/tbl_Skill_Price";
    public static readonly string SCRIPT_SKILLS_ABILITY = "Scripts/tbl_Skill_ability";
    public static readonly string SCRIPT_SKILLS = "Scripts/tbl_Skills";
    public static readonly string SCRIPT_PROPS = "Scripts/tbl_Props";
    public static readonly string SCRIPT_MAPS = "Scripts/tbl_Maps";
    public static readonly string SCRIPT_MAPS_MISSION = "Scripts/tbl_Map_monster";
    /// <summary>
    /// The three plasma tables point to files ending in Make, Upgrade and Enchant. The file names
    /// differ from the endings of the constant names, so use the constants.
    /// </summary>
    public static readonly string SCRIPT_PLASMA_FUSION = "Scripts/Plasma_Item_Make";
    public static readonly string SCRIPT_PLASMA_DOCTOR = "Scripts/Plasma_Item_Upgrade";
    public static readonly string SCRIPT_PLASMA_ITEM = "Scripts/Plasma_Item_Enchant";
    public static readonly string SCRIPT_TALK = "Scripts/tbl_npc_talk";
    public static readonly string SCRIPT_ACHIEVEMENT = "Scripts/tbl_achievement";
    public static readonly string SCRIPT_GACHA_BOX = "Scripts/tbl_GachyBox";
    public static readonly string SCRIPT_DBTEXT = "Scripts/tbl_DBtext";

    public static readonly string CHARACTER_RESOURCE_DATA_PATH = "Scripts/CharacterResourceData";
    public static readonly string CHARACTER_APPEARANCE_DATA_PATH = "Scripts/CharacterAppearanceData";

    public static readonly string SCRIPT_OTHER_DATA = "Scripts/tbl_ETC_data";
    public static readonly string SCRIPT_MAP_DROP = "Scripts/tbl_Map_Drop";

    /// <summary>
    /// One product id table per store platform. The paths differ only in Aos versus Ios.
    /// </summary>
    public static readonly string SCRIPT_SHOP_AOS = "Scripts/tbl_ProductId_Aos";
    public static readonly string SCRIPT_SHOP_IOS = "Scripts/tbl_ProductId_Ios";
    public static readonly string SCRIPT_FORMULA = "Scripts/tbl_Formula";
    public static readonly string SCRIPT_ITEM_DROP = "Scripts/tbl_Item_Drop";
    public static readonly string SCRIPT_ITEM_DROP_POOL = "Scripts/tbl_Item_Drop_Pool";

    public static readonly string PREFAB_IN_GAME_UI = "Prefabs/UI/UI";
    public static readonly string PREFAB_STAGE_FAIL_GUIDE_POPUP = "Prefabs/popup/UI_FailedGuide";
    

    // game setting values
    public const int ROLL_SKILL = 20126;

    /// <summary>
    /// Prop ids. None is 0, which NULL_PROP_ID below keeps for no prop. GOLD_PROP_ID and
    /// PEB_PROP_ID sit next to each other at 1004 and 1003.
    /// </summary>
    public const int BOMB_PROP_ID = 2025;
    public const int GOLD_PROP_ID = 1004;
    public const int PEB_PROP_ID = 1003;
    public const int MOB_PROP_ID = 2055;
    /// <summary>
    /// Map ids. None equals NULL_MAP_ID (0). They range from 1 up to 30100, with gaps, so a test
    /// for a particular map compares with these constants rather than with a range.
    /// </summary>
    public const int INIT_MAP_ID = 1;
    public const int INTRO_MAP_ID = 10;
    public const int FIRST_FUSION_MAP_ID = 11;
    public const int FIRST_MAP_ID = 101;

    public const int BETRAYAL_MAP_ID = 510;
    public const int DUNGEON_UNLIMITED_MAP_ID = 10100;
    public const int ARENA_MAP_ID = 30100;
	public const int SHOOTER_CREATION_MAP_ID = 205;

    /// <summary>
    /// Rank reward kinds run from 1 to 4. No constant here names 0.
    /// </summary>
    public const int RANK_ITEM_TYPE_ITEM = 1;
    public const int RANK_ITEM_TYPE_GOLD = 2;
    public const int RANK_ITEM_TYPE_PEB = 3;
    public const int RANK_ITEM_TYPE_CASH = 4;

    /// <summary>
    /// NPC gift props take 23 to 26 without gaps, so the four of them can be walked from
    /// PROP_NPC_GIFT_1 to PROP_NPC_GIFT_4.
    /// </summary>
    public const int PROP_NPC_GIFT_1 = 23;
    public const int PROP_NPC_GIFT_2 = 24;
    public const int PROP_NPC_GIFT_3 = 25;
    public const int PROP_NPC_GIFT_4 = 26;
    public const int PROP_CLASS2_ITEM = 31;
    public const int PROP_CLASS3_ITEM = 32;
    public const int PROP_SCENE_ITEM1 = 35;

    public const int CLASS_ID_JACK = 202;

    public const int TICKET_BOOSTER_NONE = 0;

    /// <summary>
    /// Formula row ids 1 and 3 to 9. No constant here names 2.
    /// </summary>
    public const int FORMULA_TICKET = 1;
    public const int FORMULA_MAX_FRIEND_NUM = 3;
    public const int FORMULA_SEND_FRIEND_TICKET = 4;
    public const int FORMULA_PARTNER_NUM = 5;
    public const int FORMULA_CATCH_THIEF = 6;
    public const int FORMULA_FRIEND_FUSION_KW_COOL = 7;
    public const int FORMULA_MAIL = 8;
    public const int FORMULA_INVEN = 9;

    /// <summary>
    /// Every NULL_* id is 0, which is also the default of an int. An id field that was never
    /// assigned therefore already reads as "none", and comparing with these constants cannot tell
    /// an unset id from a cleared one.
    /// </summary>
    public const int NULL_ITEM_ID = 0;
    public const int NULL_ITEM_OPTION_ID = 0;
    public const int NULL_SKILL_ID = 0;
    public const int NULL_MAP_ID = 0;
    public const int NULL_PROP_ID = 0;
    public const int NULL_FUSION_ID = 0;
    public const int NULL_DOCTOR_ID = 0;
    public const int NULL_ACHIEVEMENT_ID = 0;
    public const int NULL_SHOP_PRODUCT_ID = 0;
   
    public const int ACHIEVEMENT_CLASS_COMMON = 0;
    
    public const int TEXT_HAN_NAME = 900544;

    public const int NULL_CLASS_ID = 0;
    public const int NULL_GACHABOX_TYPE = 0;

    public const int STAGE_MAX_CLEAR_RANK = 5;

    /// <summary>
    /// Begins with a dot. Joining it to a name adds nothing else, so "pc" + RESOURCE_MODEL_NAME is
    /// "pc.body".
    /// </summary>
    public const string RESOURCE_MODEL_NAME = ".body";

    /// <summary>
    /// The two names differ only in their last digit, so a prefix test on "keybomb" matches both.
    /// </summary>
    public const string RESOURCE_KEY_MOB = "keybomb1";
    public const string RESOURCE_BOMB_MOB = "keybomb2";
    
    /// <summary>
    /// "sword" starts DEFAULT_WEAPON_ATTACK_PREFIX and most rows with fifth argument 1 in
    /// ALL_RESOURCES. It does not start blunt_ingot_01 or wood_sword_01_01 from that group, and it
    /// does start sword_drone_missile_01 in group 2. A StartsWith test on it therefore does not
    /// follow the table's grouping.
    /// </summary>
    public const string DEFAULT_WEAPON_PREFIX = "sword";
    public const string DEFAULT_WEAPON_ATTACK_PREFIX = "sword_01";

    /// <summary>
    /// Begins with "Bone_weapon", the value of NODE_SWORD_EFFECT and NODE_RIFLE_EFFECT. A prefix
    /// search for that node would also match this one, while an exact-name lookup keeps them apart.
    /// </summary>
    public const string BONE_WEAPON_END = "Bone_weapon_end";
    public const string SCENE_RESOURCE_MANAGER = "SceneResources";

    /// <summary>
    /// The digit and underscore in each group name are part of the object's name, so a lookup needs
    /// "5_Props", not "Props". Among the names defined here, the numbers go 4, 5, 7, 8.
    /// </summary>
    public const string TOP_STAGE_OBJECT_NAME = "stage";
    public const string MONSTER_GROUP_NAME = "4_Monster";
    public const string PROP_GROUP_NAME = "5_Props";
    public const string OFFLINK_GROUP_NAME = "7_OffLink";
    public const string ETC_GROUP_NAME = "8_Etc";

    /// <summary>
    /// Tags are compared case-sensitively: "monster", "floor" and "block" are lower case, while
    /// "Wall", "JumpPad" and "MapObject" are not. Unity raises an error for a tag that is missing
    /// from the project's tag list, so each string must also be defined there.
    /// </summary>
    public const string TAG_UI = "UI";
    public const string TAG_MONSTER = "monster";
    public const string TAG_FLOOR = "floor";
    public const string TAG_JUMP_PAD = "JumpPad";
    public const string TAG_MAP_OBJECT = "MapObject";
    public const string TAG_WALL = "Wall";
    public const string TAG_BLOCK = "block";
    public const string TAG_SLIDING_BOX = "SlidingBox";
    public const string TAG_SLOW_BOX = "SlowBox";

    /// <summary>
    /// An enum const, so callers that compare against it have the choice fixed at compile time.
    /// Switching to NavMeshType.ALL changes it for every caller compiled afterwards.
    /// </summary>
    public const NavMeshType USE_NAVMESHAGENT = NavMeshType.ONLY_CALC_PLAYER;
    
    public const string BASIC_ICON_NAME = "sword_blade0001";

    public static string POTION_BACKGROUND = "icon_back_potion";
    /// <summary>
    /// Mutable and without an initializer, so it holds null until some code assigns it. A reader
    /// that runs before that gets null. POTION_BACKGROUND above is also writable by any code.
    /// </summary>
    public static string MAIN_CAMERA;

    /// <summary>
    /// Element codes 0 to 4 and 6; 5 has no constant here. DANCE_STATE_CODE_* and
    /// BEHIT_*_EFFECT_INDEX below number the same elements differently: fire is 1 here, 2 as a
    /// dance state and 5 as a be-hit index. Moving a value between these sets needs an explicit
    /// mapping.
    /// </summary>
    public const int MAP_ELEMENT_NONE = 0;
    public const int MAP_ELEMENT_FIRE = 1;
    public const int MAP_ELEMENT_ELECTRIC = 2;
    public const int MAP_ELEMENT_ICE = 3;
    public const int MAP_ELEMENT_POISON = 4;
    public const int MAP_ELEMENT_DARK = 6;
    
    
    /// <summary>
    /// Const paths, unlike the static readonly paths above, so they are copied into callers at
    /// compile time. In use the two kinds read the same.
    /// </summary>
    public const string PREFAB_CHARACTER = "character/avatar/pc_ani";
    public const string PREFAB_PARTNER_ANI = "character/partner/partner_ani";
    public const string PREFAB_FUSION_ANI = "plasma/plasma_ani";
    /// <summary>
    /// Ends with a slash, so appending a name gives a path directly: PREFAB_SCENE_PATH +
    /// "Earth/UI_Earth" equals PREFAB_EARTH_UI. PREFAB_MONSTER_PATH and PREFAB_ATLAS also end with
    /// a slash. Without it, folder and name would run together.
    /// </summary>
    public const string PREFAB_SCENE_PATH = "Prefabs/scenes/";
    public const string PREFAB_MONSTER_PATH = "monster/";
    public const string PREFAB_ELECT_DOOR = "Object/elect_door";
    public const string PREFAB_ELECT_BAR = "Object/elect01";
    
    public const string NODE_POINT_END = "Point_end";
    /// <summary>
    /// The sword and rifle effects attach to the same node name. The glove node name contains
    /// spaces, which an exact-name lookup has to match.
    /// </summary>
    public const string NODE_SWORD_EFFECT = "Bone_weapon";
    public const string NODE_RIFLE_EFFECT = "Bone_weapon";
    public const string NODE_GLOVE_EFFECT = "Bip001 L Forearm";

	/// <summary>
	/// Three mode names that differ only in the trailing 01, 02 or 03.
	/// </summary>
	public const string BOSS5_ATTACK_MODE1 = "attackmode01";
	public const string BOSS5_ATTACK_MODE2 = "attackmode02";
	public const string BOSS5_ATTACK_MODE3 = "attackmode03";

	/// <summary>
	/// Node names used as given. They are matched exactly, zero-padded digits included.
	/// </summary>
	public const string NODE_BOSS5_LEFT_GUARD = "Point085";
	public const string NODE_BOSS5_RIGHT_GUARD = "Point086";

	public const string COMMON_EFFECT_CONTAINER = "CommonEffect";
	public const string COMMON_MONSTER_CONTAINER = "CommonMonster";

    // item type
    public const int ITEM_TYPE_ONE_HANDED = 1;
    /// <summary>
    /// Item type codes 1 and 2, then 101 and 102. ITEM_TYPE1_WEAPON further down is also 1, but as
    /// a separate constant.
    /// </summary>
    public const int ITEM_TYPE_TWO_HANDED = 2;
    public const int ITEM_TYPE_FACE = 101;
    public const int ITEM_TYPE_HAIR = 102;
    
    /// <summary>
    /// MAN_CLASS and WOMAN_CLASS are negative, which keeps them apart from NULL_CLASS_ID (0) and
    /// from indices that start at FIRST_CLASS_INDEX (1). MISSION_PARTNER_INDEX further down is also
    /// -2.
    /// </summary>
    public const int MAN_CLASS = -1;
    public const int WOMAN_CLASS = -2;
    public const int FIRST_CLASS_INDEX = 1;
    
    /// <summary>
    /// A cast lets an enum hold any value of its underlying type, whether or not a member is named
    /// for it. Comparisons with this constant test for the number 95, and ToString gives a member
    /// name only if ItemPart defines one with that value, otherwise "95".
    /// </summary>
    public const ItemPart PARTNER_ITEM_PART = (ItemPart)95;

    // method
    public const string METHOD_ITEM_CHANGED = "EventItemChanged";
    /// <summary>
    /// Plain strings with nothing that ties them to a method at build time. If a method these names
    /// refer to is renamed, the mismatch only shows when the lookup runs.
    /// </summary>
    public const string METHOD_ATTACK_ANIMATION_FINISHED = "EventAttackAnimationFinished";
    public const string METHOD_DASH_ANIMATION_FINISHED = "EventDashAnimationFinished";
    public const string METHOD_DEFAULT_ANIMATION_FINISHED = "EventDefaultAnimationFinished";
    public const string METHOD_KNOCKOUT_ANIMATION_FINISHED = "EventKnockOutAnimationFinished";
    public const string METHOD_BEHIT_ANIMATION_FINISHED = "EventBeHitAnimationFinished";
    public const string METHOD_ANIMATION_FINISHED_ONLY_IDLE_ANIM = "EventAnimationFinishedOnlyIdleAnim";
    public const string METHOD_HAPPY_ANIMATION_FINISHED = "EventHappyAnimationFinished";
    public const string METHOD_STAGE_STARTED = "EventStageStarted";
    public const string METHOD_OBJECT_DESTROYED = "EventObjectDestroyed";
    public const string METHOD_LOBBY2_ANIMATION_FINISHED = "EventLobby2AnimationFinished";
    public const string METHOD_CURRENCY_ACQUIRED = "EventCurrencyAcquired";
    

    // tag
    public const string SCENE_INTRO = "SceneIntro";
    /// <summary>
    /// Scene names are matched against level names exactly. SCENE_LOBBY and SCENE_LOBBY_FRIEND
    /// differ in their middle part, not as a prefix and a suffix.
    /// </summary>
    public const string SCENE_INTRO_LOBBY = "SceneIntroLobby";
    public const string SCENE_LOBBY = "SceneNewLobby";
    public const string SCENE_LOBBY_FRIEND = "SceneFriendLobby";
    public const string SCENE_CREATE_CHARACTER = "SceneCreateChar";
    public const string SCENE_SELECT_CHARACTER = "SceneSelectCharacter";
    /// <summary>
    /// "SceneGame" also starts STAGE_PVP, SCENE_FIRST_STAGE, SCENE_FIRST_STAGE2, SCENE_GSTAR_STAGE
    /// and SCENE_GAME_MAIN, so StartsWith(STAGE_PREFIX) is true for all of them. SCENE_FIRST_STAGE
    /// is itself a prefix of SCENE_FIRST_STAGE2, so only exact comparisons tell these scenes apart.
    /// </summary>
    public const string STAGE_PREFIX = "SceneGame";
    public const string STAGE_PVP = "SceneGamePVP";
    public const string SCENE_PANDORA = "pandora";
    public const string SCENE_FIRST_STAGE = "SceneGame_npp";
	public const string SCENE_FIRST_STAGE2 = "SceneGame_npp2";
	public const string SCENE_ALL_FOR_LOAD = "_AllDownLoad";
    public const string SCENE_GSTAR_MAIN = "SceneGstarMain";
    public const string SCENE_GSTAR_STAGE = "SceneGame_Gstar";

    /// <summary>
    /// A const script path, while the other script paths are static readonly. The value reads the
    /// same either way.
    /// </summary>
    public const string SCRIPT_STATIC = "Scripts/StaticText";
    

    // layer
    public const int LAYER_DEFAULT = 0;
    /// <summary>
    /// Layer indices, not masks. 0, 1 and 2 are Unity's built-in Default, TransparentFX and Ignore
    /// Raycast layers. For a LayerMask, shift each index: 1 &lt;&lt; LAYER_MONSTER is 2048, and
    /// player plus floor is (1 &lt;&lt; 8) | (1 &lt;&lt; 19) = 256 + 524288 = 524544.
    /// </summary>
    public const int LAYER_FX = 1;
    public const int LAYER_IGNORE_RAYCAST = 2;
    public const int LAYER_PLAYER = 8;
    public const int LAYER_BLOCK = 9;
    public const int LAYER_WALL = 10;
    public const int LAYER_MONSTER = 11;
    public const int LAYER_CAMERA_TRIGGER = 12;
    public const int LAYER_COLLIDER = 14;
    public const int LAYER_MONSTER_DEAD = 15;
    public const int LAYER_PET = 16;
    public const int LAYER_FLOOR = 19;
    public const int LAYER_NPC = 20;
    public const int LAYER_PRISON = 21;
    public const int LAYER_TOUCH_BOX = 23;
    /// <summary>
    /// The start string opens size 600, writes an empty white colour pair, then opens colour
    /// #C20018. The end string closes that colour, writes an empty black pair and closes the size.
    /// Text placed between them gets that colour at size 600, and the empty pairs print nothing.
    /// </summary>
    public static readonly string PREFAB_FONT_START = "<size=600><color=#FFFFFF></color><color=#C20018>";
    public static readonly string PREFAB_FONT_END = "</color><color=#000000></color></size>";

    // nav layer
    public const int NAV_LAYER_DEFAULT = 0;
    /// <summary>
    /// Navigation area indices, not masks: area n is bit 1 &lt;&lt; n, so NAV_LAYER_JUMP (2) is bit
    /// 4 and NAV_LAYER_PATH_FINDING (3) is bit 8. Area 2 is Unity's built-in Jump area.
    /// </summary>
    public const int NAV_LAYER_JUMP = 2;
    public const int NAV_LAYER_PATH_FINDING = 3;

    /// <summary>
    /// Holds the bits for NAV_LAYER_DEFAULT and NAV_LAYER_JUMP. NAV_LAYER_PATH_FINDING is left out;
    /// including it would give 5 | 8 = 13.
    /// </summary>
    public const int DEFAULT_WALKABLE_MASK = 5; //1 + 4

    public const float HIDDEN_POS = 1000f;
    /// <summary>
    /// Five levels that run from 0 to 4 in the order listed, with NONE at 0, which is also an unset
    /// int.
    /// </summary>
    public const int ATTACK_PRIORITY_NONE = 0;
    public const int ATTACK_PRIORITY_DEFAULT = 1;
    public const int ATTACK_PRIORITY_HIGH = 2;
    public const int ATTACK_PRIORITY_CELEBRITY = 3;
    public const int ATTACK_PRIORITY_HIGHEST = 4;
    
	
	/// <summary>
	/// A 16:9 reference of 1280 by 720. VIEW_X_SIZE and VIEW_Y_SIZE hold the same numbers as
	/// separate constants, so changing one pair leaves the other as it was.
	/// </summary>
	public const float SCREEN_WIDTH = 1280f;
    public const float SCREEN_HEIGHT = 720f;

    public const float SOUND_MIN_DISTANCE = 1f;
    
    public const float BGM_VOLUME = 0.5f;

    public const float DEFAULT_NAV_AGENT_RADIUS = 0.1f;
    public const float DEFAULT_NAV_AGENT_HEIGHT = 1.2f;

    public const int BASE_NETWORK_ID = 10000000;
    /// <summary>
    /// The near plane of 0.3 equals Unity's default for new cameras, while the far plane is 100
    /// instead of the default 1000. The field of view equals CAMERA_FOV[0] and CAMERA_FOV[1].
    /// </summary>
    public const float DEFAULT_CAMERA_FOV = 20f;
    public const float DEFAULT_CAMERA_NEAR = 0.3f;
    public const float DEFAULT_CAMERA_FAR = 100f;

    
    /// <summary>
    /// Neither code is 0, so an int result that was never assigned equals neither OK nor NONE. NONE
    /// sits far below the other result values.
    /// </summary>
    public const int SERVER_RESULT_OK = 1;
    public const int SERVER_RESULT_NONE = - 1000000;

    /// <summary>
    /// The four-letter text "null", not a null reference. A string compared with it must hold those
    /// letters, and a null string does not equal it.
    /// </summary>
    public const string NULL_ANIMATION = "null";

    //        enum 50 미만 사용상 큰 의미는 없는 듯..
    public const int RENDER_QUEUE_BACKGROUND = 1000;
    /// <summary>
    /// These are Unity's Background, Geometry, AlphaTest, Transparent and Overlay queue values.
    /// Queues above 2500 are drawn as transparent, sorted back to front, so a material at
    /// RENDER_QUEUE_TRANSPARENT + 1 (3001) draws after those at 3000.
    /// </summary>
    public const int RENDER_QUEUE_GEOMETRY = 2000;
    public const int RENDER_QUEUE_ALPHATEST = 2450;
    public const int RENDER_QUEUE_TRANSPARENT = 3000;
    public const int RENDER_QUEUE_OVERLAY = 4000;

    /// <summary>
    /// Talk scene codes run from 0 to 18 without gaps, and NONE is 0, which is also an unset int.
    /// The blank line before 15 does not affect the values.
    /// </summary>
    public const int TALK_SCENE_NONE = 0;
    public const int TALK_SCENE_DOCTOR_BEFORE = 1;
    public const int TALK_SCENE_DOCTOR_AFTER = 2;
    public const int TALK_SCENE_PARTNER_BEFORE = 3;
    public const int TALK_SCENE_PARTNER_AFTER = 4;
    public const int TALK_SCENE_ENTER_STAGE = 5;
    public const int TALK_SCENE_PARTNER_GUIDE = 6;
    public const int TALK_SCENE_TWO_PARTNERS = 7;
    public const int TALK_SCENE_STAGE_FINISH = 8;
    public const int TALK_SCENE_DOCTOR_BETRAYAL = 9;
    public const int TALK_SCENE_AFTER_DOCTOR_BETRAYAL = 10;
    public const int TALK_SCENE_BOSS_SHIELD_REMOVED = 11;
    public const int TALK_SCENE_SHOOTER = 12;
    public const int TALK_SCENE_SCIENTIST = 13;
    public const int TALK_SCENE_ENTER_STAGE2 = 14;

    public const int TALK_SCENE_ENTER_STAGE3 = 15;
    public const int TALK_SCENE_PARTNER_COMMAND_CENTER = 16;
    public const int TALK_SCENE_STAGE_FINISH_LOBBY = 17;
    public const int TALK_SCENE_ENTER_STAGE4 = 18;

    /// <summary>
    /// Be-hit effect indices 2 to 6, numbered independently of MAP_ELEMENT_* and
    /// DANCE_STATE_CODE_*.
    /// </summary>
    public const int SCIENTIST_BEHIT_EFFECT_INDEX = 2;
    public const int BEHIT_POISON_EFFECT_INDEX = 3;
    public const int BEHIT_ICE_EFFECT_INDEX = 4;
    public const int BEHIT_FIRE_EFFECT_INDEX = 5;
    public const int BEHIT_DARK_EFFECT_INDEX = 6;

    public const int MISSION_PARTNER_INDEX = -2;
    public const int BASE_SCORE = 1000;
    public const int PENALTY_SCORE_PER_SEC = 10;

    public const int BOSS4_ID = 41006;

    /// <summary>
    /// A fraction, not a pixel count: 0.02 of the 1280 reference width is 25.6, and 0.02 of 720 is
    /// 14.4.
    /// </summary>
    public const float MIN_SCREEN_TOUCH_RATIO = 0.02f;

    public const int MAX_CHAT = 30;
    public const int TOTAL_AREA = 5;
    public const int TOTAL_DARKNESS_AREA = 3;

    // skill
    public const int MAX_SKILL_LEVEL = 10;

    // item
    public static readonly string[] ACTIVE_SKILL_BACKGROUND = {"skill_number_bg2", "skill_number_bg0", "skill_number_bg1"};
    /// <summary>
    /// Each of these two arrays holds three sprite names, so the valid indices are 0 to 2 and index
    /// 3 throws IndexOutOfRangeException. The sprite numbers do not follow index order: active
    /// index 0 is bg2.
    /// </summary>
    public static readonly string[] PASSIVE_SKILL_BACKGROUND = {"skill_number_bg5", "skill_number_bg3", "skill_number_bg4"};

    /// <summary>
    /// Three grade icons, indices 0 to 2.
    /// </summary>
    public static readonly string[] PARTNER_GRADE_ICON = {"icon_npc_b", "icon_npc_a", "icon_npc_p"};

    /// <summary>
    /// Three partner skill backgrounds, indices 0 to 2, separate from the three partner grade icons
    /// above.
    /// </summary>
    public static readonly string[] PARTNER_SKILL_GRADE_BG = { "skill_partner_blue", "skill_partner_orange", "skill_partner_purpose"};

    /// <summary>
    /// One of five four-entry arrays indexed by the same grade: ITEM_BACKGROUND, ITEM_GRADE_COLOR,
    /// ITEM_GRADE_COLOR_FORMAT, GRADE_COLOR_STRING and ITEM_GRADE_ICON. Index i must mean the same
    /// grade in all five, so adding or reordering an entry in one means doing the same in the other
    /// four.
    /// </summary>
    public static readonly string[] ITEM_BACKGROUND = { "item_slot_b", "item_slot_a", "item_slot_p", "item_slot_g" };

    /// <summary>
    /// Unity's Color takes channels from 0 to 1, hence the division by 255. For example, 133f/255f
    /// is about 0.522, the byte 0x85 that appears in "#FF8585" at the same index of
    /// ITEM_GRADE_COLOR_FORMAT. Color is a struct in writable slots, so ITEM_GRADE_COLOR[0] = x
    /// changes the colour for every reader.
    /// </summary>
    public static readonly Color[] ITEM_GRADE_COLOR = {
        new Color(1, 215f/255f, 136f/255f), // B
        new Color(1, 133f/255f, 133f/255f), // A
        new Color(164f/255f, 110f/255f, 191f/255f), // P
        new Color(36f / 255f, 144f / 255f, 219f / 255f) // R
    };

    /// <summary>
    /// Area kinds 1 to 4. MAPS_AREATYPE_PUZZLE_NORMAL and _HARD further down reuse 3 and 4, so an
    /// area number alone does not say which set it belongs to.
    /// </summary>
    public const int AREA_TYPE_NORMAL = 1;
    public const int AREA_TYPE_DUNGEON = 2;
    public const int AREA_TYPE_SPECIAL_DUNGEON = 3;
    public const int AREA_TYPE_ARENA = 4;

    /// <summary>
    /// Only opening colour tags. The coloured text has to be followed by "&lt;/color&gt;" so that
    /// the colour ends there, as in ITEM_GRADE_COLOR_FORMAT[1] + "Sword" + "&lt;/color&gt;".
    /// </summary>
    public static readonly string[] ITEM_GRADE_COLOR_FORMAT =
    {
        "<color=#FFD77A>",
        "<color=#FF8585>",
        "<color=#B06FFF>",
        "<color=#2490DB>"
    };

    /// <summary>
    /// Grade letters in the same index order as the other grade arrays.
    /// </summary>
    public static readonly string[] GRADE_COLOR_STRING =
    {
        "B",
        "A",
        "P",
        "R"
    };

    /// <summary>
    /// Four grade icons in the order b, a, p, r, matching index for index.
    /// </summary>
    public static readonly string[] ITEM_GRADE_ICON = { "btn_b_numicon", "btn_a_numicon", "btn_p_numicon", "btn_r_numicon" };
    public static readonly string SOUND_BGM_MISSION = "magician/Sound/Music/BGM_Mission";

    // optimization related
    public const string PREFAB_COIN_IN_GAME_FOR_LOADING = "Effect/ch/fx_coin_normal_2d";
    /// <summary>
    /// Consts, unlike most paths around them, so they are copied into callers when those are
    /// compiled.
    /// </summary>
    public const string PREFAB_PEB_IN_GAME_FOR_LOADING = "Effect/ch/fx_energy_normal_2d";

    /// <summary>
    /// Int values, which convert to float when assigned to a float field of view. Indices 0 and 1
    /// equal DEFAULT_CAMERA_FOV; index 2 narrows the view to 15.
    /// </summary>
    static public readonly int[] CAMERA_FOV = { 20, 20, 15 };

    public static readonly string TEXTURE_EVENT_BANNER_LAST = "Texture/event_banner_last_101";
    public static readonly string PREFAB_EFFECT_MON_POISON = "Effect/magician/LifeDrain_Cloud";
    public static readonly string PREFAB_EFFECT_MON_FIRE = "Effect/ch/fx_fire_3_rap";
    public static readonly string PREFAB_EFFECT_MON_ICE = "Effect/ch/fx_singular_add_ice_1";
    public static readonly string PREFAB_EFFECT_MON_THUNDER;
    public static readonly string SOUND_WORLD_UNLOCK;

    public static readonly string SOUND_DOCTOR_RETENTION_GET = "magician/Sound/SFX(EN)/UI/selectAchieveUnlock";
    public static readonly string TEXTURE_EVENT_BANNER2 = "Texture/Jinsgstar_basic02";

    /// <summary>
    /// Each value repeats its own name, so the string works as a key that is looked up elsewhere,
    /// not as a font path.
    /// </summary>
    public static readonly string DEFAULT_FONT_BOLD = "DEFAULT_FONT_BOLD";
    public static readonly string DEFAULT_FONT_EXBOLD = "DEFAULT_FONT_EXBOLD";
    public static readonly string SC_FONT_BOLD = "SC_FONT_BOLD";
    public static readonly string SC_FONT_EXBOLD = "SC_FONT_EXBOLD";
    public static readonly string TC_FONT_BOLD = "TC_FONT_BOLD";
    public static readonly string TC_FONT_EXBOLD = "TC_FONT_EXBOLD";
    public static readonly string JA_FONT_BOLD = "JA_FONT_BOLD";
    public static readonly string JA_FONT_EXBOLD = "JA_FONT_EXBOLD";

    public static readonly string EFFECT_INGAME_RESULT_PARTNER_LV_UP;
    public static readonly string PREFAB_ITEM_OR_PARTNER_INFO_UI2;
    public static readonly string SCRIPT_PARTNER_ENCHANT = "Scripts/tbl_Partner_Enchant";
    public static readonly string ATLAS_SHOP_PRODUCT = "CommonGUI/Atlas/Shop_Atlas";
    public static readonly string PREFAB_EFFECT_MON_DARK;
    public static readonly string TEXTURE_EVENT_BANNER_LAST2;
    public static readonly string PREFAB_SKILL_SETTING_UI = "Prefabs/UI_SkillSetting";
    public static readonly string PREFAB_FONT_72_EXBOLD;

    // The start path: the intro title's view, the background level the intro adds, the common GUI's timings.
    public static readonly string PREFAB_INTRO_JACK2D_UI = "CommonGUI/IntroJack2D";
    public const string SCENE_LIVE_DEPOT_GFX_2013 = "LiveDepot_GFX_2013";
    public const int MIN_LOADING_TIP_TIME = 3;
    public const int GUIDE_EFFECT_ANIMATION_SPEED = 10;
    public const int FIRST_ACHIEVEMENT_TAG_OFFSET = 0;
    /// <summary>
    /// Same numbers as SCREEN_WIDTH and SCREEN_HEIGHT, but MAX_RESOLUTION_POS_UI_MODE_WIDTH and
    /// _HEIGHT are defined from these two. A change here moves those two values, and a change to
    /// SCREEN_* does not.
    /// </summary>
    public const float VIEW_X_SIZE = 1280f;
    public const float VIEW_Y_SIZE = 720f;

    // Patch: the data-save mode that downloads only the core images, and the init scene's root bundles.
    public const int DATA_SAVE_MODE_ONLY_CORE = 2;
    /// <summary>
    /// The core-images bundle name is the plain name with "OnlyCoreImages" added, so one name is a
    /// prefix of the other.
    /// </summary>
    public const string INIT_SCENE_PATCH_ROOT_BUNDLE_NAME = "InitScene";
    public const string INIT_SCENE_PATCH_ROOT_BUNDLE_NAME_ONLY_CORE_IMAGES = "InitSceneOnlyCoreImages";

    // Text ids read with GameDB.GetText.
    public const int PROP_MESSAGE_BUY_DESC = 9031;
    public const int PROP_MESSAGE_ITEM_DESC = 9032;
    public const int PROP_MSG_DIA_LOCK_MISSION_TITLE = 9035;
    public const int PROP_MSG_DIA_LOCK_MISSION_OK = 9036;
    public const int PROP_MSG_DIA_LOCK_MISSION_CANCEL = 9037;
    public const int STAGE_TEXT_DUNGEON_CLEAR = 9041;
    public const int STAGE_TEXT_DUNGEON_FAIL = 9042;
    public const int STR_COOLTIME = 9051;
    public const int STR_ENTERED = 9052;
    public const int STR_LEFT = 9053;
    public const int STR_LEVEL_LIMIT = 9054;
    public const int STR_NOT_ENOUGH_PEB = 9055;
    public const int STR_TIME = 9056;
    public const int TEXT_BUY_ITEM = 9061;
    public const int TEXT_INVENTORY_EXTEND_COUNT_BODY = 9062;
    public const int TEXT_SALE = 9063;
    public const int TEXT_Y_1d = 9064;
    public const int TEXT_ITEM_KIND_CATEGORY_EQUIPMENT = 9065;
    public const int TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN = 9066;
    public const int TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM = 9067;
    public const int TRANSLATION_KEY_ATTACK_POWER = 9071;
    public const int UI_TEXT_IN_RESULT_ONLY_EXP_LABEL = 9072;
    /// <summary>
    /// Enum members that hold text ids. An enum does not convert to int implicitly, so where an int
    /// id is expected, pass (int)STR_ID.kUI_NAME, which is 9081.
    /// </summary>
    public enum STR_ID { kUI_NAME = 9081, kUI_TYPE_ORDER = 9082 }

    // Formats and fixed texts.
    public const string AMOUNT_TEXT = "x{0}";
    /// <summary>
    /// UP_TEXT and DOWN_TEXT are single non-ASCII characters, so the font that draws them needs
    /// those glyphs. EQUAL_TEXT and XML_NO_CONTENT are both "-", but as separate constants.
    /// </summary>
    public const string UP_TEXT = "▲";
    public const string DOWN_TEXT = "▼";
    public const string EQUAL_TEXT = "-";
    public const string XML_NO_CONTENT = "-";
    public const string LOCK_CN = "?";
    /// <summary>
    /// Always a single line feed, whatever the platform's own line ending is.
    /// </summary>
    public const string NEW_LINE = "\n";
    /// <summary>
    /// PHRASE_LV and STR_SKILL_LEVEL hold the same "Lv." as separate constants, and
    /// FLAG_STRING_NEED_GRADE_UP and UI_TEXT_IN_RESULT_MAX_LEVEL both hold "MAX".
    /// </summary>
    public const string PHRASE_LV = "Lv.";
    public const string STR_SKILL_LEVEL = "Lv.";
    public const string SKILL_EFFECT_NAME = "skill effect: ";
    public const string STRING_POSITION_WILL = "{0}";
    public const string FLAG_STRING_NEED_GRADE_UP = "MAX";
    public const string UI_TEXT_IN_RESULT_MAX_LEVEL = "MAX";
    public const string STR_A_CONNECTION_WAS_LOST = "A connection was lost.";
    public const string STR_ARENABATTLE_END_WIN = "WIN";
    public const string STR_ARENABATTLE_END_FAIL = "LOSE";
    /// <summary>
    /// string.Format with 3 and 7 gives "03:07". The "00" specifier only pads, so 125 minutes
    /// prints as "125:07" rather than wrapping.
    /// </summary>
    public const string STAGE_JAIL_MISSION_TIME_FORMAT = "{0:00}:{1:00}";
    public const string PROP_MSG_DIA_LOCK_MISSION_MESSAGE_DUNGEON = "{0}";
    public const string PROP_MSG_DIA_LOCK_MISSION_MESSAGE_DUNGEON_TROPHY_MISSION_FAIL = "{0}";
    /// <summary>
    /// A char, not a string. Splitting "a,,b" on it gives three parts, the middle one empty, unless
    /// empty entries are removed by an option.
    /// </summary>
    public const char SPLIT_CHARACTER = ',';
    // NGUI colour codes: a code starts a colour, "[-]" ends it.
    public const string COLOR_CODE_END = "[-]";
    /// <summary>
    /// ITEM_SELL_COLOR_CODE + "100" + COLOR_CODE_END gives "[ffd200]100[-]". UI_TOP_COLOR_CODE
    /// holds the same code.
    /// </summary>
    public const string ITEM_SELL_COLOR_CODE = "[ffd200]";
    public const string UI_ADD_COLOR_CODE = "[00ff00]";
    public const string UI_TOP_COLOR_CODE = "[ffd200]";
    public const string UI_OPTION_COLOR_CODE = "[8cd2ff]";

    // Method names reached by SendMessage, Invoke and StartCoroutine.
    public const string ANONYMOUS_COROUTINE_BLINK = "BlinkBody";
    /// <summary>
    /// Names reached only through string-based calls, so each must equal its method's name exactly,
    /// case included. A rename is not caught when building.
    /// </summary>
    public const string ANONYMOUS_COROUTINE_PLAY_LOBBY = "PlayLobby";
    public const string FUNCTION_TOUCH = "Touch";
    public const string FUNCTION_RESTORE_TIMESCALE = "RestoreTimeScale";
    public const string EVENT_UI_CLICK = "TouchItem";
    public const string SET_PLAYER_PET_SLOT_INFO_PASSEIVSKILL = "SetPlayerPetSlotInfoPassiveSkill";

    // Child object names and paths the screens find.
    public const string CameraTarget = "CameraTarget";
    /// <summary>
    /// Child names matched exactly. CameraTarget is spelled in mixed case, unlike the upper-case
    /// constants around it.
    /// </summary>
    public const string PLAYER_INFO = "PlayerInfo";
    public const string AUTO_CHAIN_BURST_ALARTM = "AutoChainBurstAlarm";
    public const string ESM_ALARTM = "EsmAlarm";
    public const string MAINUI_TOPUIROOT_PREFAB = "TopUIRoot";
    public const string MAINUI_TOPRECORDINGUIROOT_PREFAB = "TopRecordingUIRoot";
    public const string MAINUI_NEWSCORE_PREFAB = "NewScore";
    /// <summary>
    /// A slash path: the child Label under NewScore. A transform lookup with a path resolves it
    /// relative to the object it is called on, so it must start from NewScore's parent.
    /// </summary>
    public const string MAINUI_NEW_CHILD_TEXTPREFAB = "NewScore/Label";
    public const string OBJ_PATH_ASSET_CUT_IN_BASE = "AssetCutInBase";
    public const string OBJ_PATH_BUTTON_LINE = "ButtonLine";
    public const string OBJECT_POPUP_TWEENER = "MainUITweener";
    public const string OBJECT_ROOT_CAMERA_UI_NGUI = "Camera";
    public const string OBJ_BATTLE_BUFF_ITEM_ITEM = "Item";
    public const string OBJ_BATTLE_BUFF_ITEM_MSG = "Msg";
    public const string UI_COMMON_SPRITE = "Sprite";
    public const string UI_COMMON_LABEL_COST = "Cost";
    public const string UI_COMMON_LABEL_SKILL_NAME = "SkillName";
    public const string UI_COMMON_LABEL_SKILL_DESCRIPT = "SkillDescript";
    public const string LEFT_POPUP_CLOSE_BUTTON_NAME = "LeftCloseButton";
    public const string RIGHT_POPUP_CLOSE_BUTTON_NAME = "RightCloseButton";
    public const string GACHA_PARTNER_BAG_NODE_NAME = "Bag";
    public const string GACHA_PARTNER_BUNNY_NODE_NAME = "Bunny";
    public const string SPECIAL_GACHA_CORON_NODE_NAME = "Coron";
    public const string STR_PLAYER_SHOW_POS = "PlayerShowPos";
    /// <summary>
    /// "Jail" ends "ClosedJail", so an EndsWith or Contains test on PREFAB_JAILNAME matches both.
    /// </summary>
    public const string PREFAB_JAILNAME = "Jail";
    public const string PREFAB_CLOSED_JAILNAME = "ClosedJail";
    public const string PREFAB_HUMAN_DOCTOR = "HumanDoctor";
    /// <summary>
    /// Ends with an underscore and is completed by appending, for example "Prisoner_" + 3 gives
    /// "Prisoner_3".
    /// </summary>
    public const string PREFAB_RESOURCEBASENAME = "Prisoner_";
    public const string PREFAB_UI_LOBBY_CHARACTER = "Prefabs/UI_LobbyCharacter";
    public const string PREFAB_BLAST_EFFECT_BIG = "Effect/fx_blast_big";
    public const string PREFAB_WARNING_EFFECT_BIG = "Effect/fx_warning_big";
    public const string PREFAB_ATLAS = "Atlas/";

    // Sprite, font, animation and shader names.
    public const string ATLAS_INGAME_BTN_AUTO_ON = "btn_auto_on";
    public const string ATLAS_INGAME_BTN_AUTO_OFF = "btn_auto_off";
    public const string FLAME_NAME_LOG = "flame_log";
    public const string SPRITE_ITEM_CASH = "icon_cash";
    public const string SPRITE_ITEM_COIN = "icon_coin";
    public const string UI_COMMON_CASH = "icon_cash";
    public const string UI_COMMON_COIN = "icon_coin";
    public const string UI_COMMON_COIN_EVENT = "icon_coin_event";
    public const string UI_COMMON_TICKET = "icon_ticket";
    public const string SPRITE_HIREDMODAL_PARTNER_UI_HIRED = "partner_hired";
    public const string SPRITE_HIREDMODAL_PARTNER_UI_RESCUED = "partner_rescued";
    public const string ICON_JACK = "icon_jack";
    /// <summary>
    /// The constant numbers run one ahead of the child names: SPRITE1 is "Sprite", SPRITE2 is
    /// "Sprite1", SPRITE4 is "Sprite3", and likewise TEXTURE2 is "Texture1". Building a name as
    /// "Sprite" + n does not reproduce them.
    /// </summary>
    public const string UI_BTN_RESOURCE_NAME_SPRITE1 = "Sprite";
    public const string UI_BTN_RESOURCE_NAME_SPRITE2 = "Sprite1";
    public const string UI_BTN_RESOURCE_NAME_SPRITE3 = "Sprite2";
    public const string UI_BTN_RESOURCE_NAME_SPRITE4 = "Sprite3";
    public const string UI_BTN_RESOURCE_NAME_TEXTURE1 = "Texture";
    public const string UI_BTN_RESOURCE_NAME_TEXTURE2 = "Texture1";
    public const string ROBMON_CYLINDER = "robmon_cylinder";
    public const string ROBMON_INFINITY = "robmon_infinity";
    public const string ROBMON_MASK = "robmon_mask";
    public const string ROBMON_PISTON = "robmon_piston";
    public const string ROBMON_ROBORORO = "robmon_robororo";
    public const string ROBMON_TIRE = "robmon_tire";
    public const string FONT_NAME_1 = "Font1";
    public const string FONT_NAME_2 = "Font2";
    public const string FONT_NAME_3_EUNJIN_BLACK_ASIA = "EunjinBlackAsia";
    public const string C_EN_14 = "C_EN_14";
    public const string C_EN_16 = "C_EN_16";
    /// <summary>
    /// Clip names played by string. Each must equal a clip name on the target exactly, and Unity's
    /// Animation.Play returns false rather than throwing when no clip matches.
    /// </summary>
    public const string ANIM_CLIP_CARD_INTRODUCE = "card_introduce";
    public const string ANIM_CLIP_CARD_FLIP = "card_flip";
    public const string ANIM_CLIP_CARD_FEAR = "card_fear";
    public const string ANIM_CLIP_CARD_COLLECT = "card_collect";
    public const string ANIM_CLIP_CARD_SHUFFLE = "card_shuffle";
    public const string ANIM_CLIP_CARD_STOP_SHUFFLE = "card_stop_shuffle";
    public const string ANIMATION_GOODS_MOVE = "goods_move";
    public const string ANIMATION_GOODS_OPEN = "goods_open";
    public const string ANIMATION_GOODS_REVIVE = "goods_revive";
    public const string ANIM_FAINT = "faint";
    public const string CASH_CHONG_REGULAR_MOTION = "regular";
    public const string STAGE_JAIL_FAILED_IDLE = "failed_idle";
    public const string EFFECT_RESULT_STAR = "result_star";
    public const string EXCLUDED_BLINK_MATERIAL = "NoBlink";
    /// <summary>
    /// Material property names. Setting a property the shader does not have throws no exception and
    /// changes nothing visible, so a misspelling goes unnoticed.
    /// </summary>
    public const string TOON_OUTLINE_COLOR = "_OutlineColor";
    public const string TOON_OUTLINE_WITH = "_Outline";
    public const string TOON_CHARACTER_HEIGHT = "_CharacterHeight";
    /// <summary>
    /// A layer's name, not its index. Unity's LayerMask.NameToLayer turns it into an index and
    /// returns -1 when no layer has that name.
    /// </summary>
    public const string LAYER_NAME_NAVMESH_OBSTACLE = "NavMeshObstacle";

    // Levels the code names besides the ones above.
    public const string SCENE_LOADING_INGAME = "SceneLoadingInGame";
    public const string SCENE_GAME_MAIN = "SceneGameMain";
    /// <summary>
    /// Ends with an underscore and is completed by appending, for example + "1" gives
    /// "SceneMapNewEarth_1".
    /// </summary>
    public const string SCENE_MAP_NEW_EARTH = "SceneMapNewEarth_";
    public const string SCENE_CAMERA_WORLD = "CameraWorld";
    // The store page where the player writes a review.
    public const string APP_REVIEW_URL = "market://details?id=com.example.game";

    /// <summary>
    /// Const bools, so every test on them is decided when the caller is compiled. A branch that
    /// needs the other value is left out of that build.
    /// </summary>
    public const bool TRUE = true;
    public const bool FALSE = false;
    public const bool INCLUDE_EXTENSION = false;
    public const bool IS_USE_WWW_RESOURCE = false;
    public const bool IS_USE_CUMULATIVE_SHOP_DATA_ON_STORE = false;
    public const bool USE_ASSERT = true;
    public const bool CONNECT = true;
    public const bool MONSTER_USE_HP_BAR = true;
    public const bool MYSTERY_BOX_USE_HIDE_POS = false;
    public const bool STAGE_JAIL_USE_AI = false;
    public const bool STAGE_JAIL_XOR_SELF_FOLLOWING = false;
    public const bool NO_PLAY = false;
    public const bool NO_SIGNAL = false;
    // Feature switches read as ints (0 is off).
    public const int USE_TEST_WRITE = 0;
    public const int MONSTER_SPAWN_EFFECT_USE = 1;
    public const int USE_MOB_INFO_IN_HPBAR_FOR_DUNGEON_UNLIMITED = 1;
    public const int STAGE_JAIL_CAN_ATTACK = 1;

    // Kinds of rewards and goods in lists and popups.
    public const int ITEM = 1;
    /// <summary>
    /// The kinds from ITEM to PVP_MEDAL run 1 to 9 without gaps, and none is 0. OK and EXIST
    /// further down are also 1, so an int alone does not say which set it belongs to.
    /// </summary>
    public const int PARTNER = 2;
    public const int POINT = 3;
    public const int CONSUME_ITEM = 4;
    public const int FREE_GACHA_POINT = 5;
    public const int FREE_SKILL_TICKET = 6;
    public const int OUTGAME_GACHA = 7;
    public const int OUTGAME_GACHA_TICKET = 8;
    public const int PVP_MEDAL = 9;
    // The gain popup's reward kinds, in the codes GetRewardTypeForGacha gives (item 2, gold 6, PEB 7, ticket 9, cash 32).
    public const int REWARD_GOLD = 6;
    /// <summary>
    /// 0x20 is hex for 32. These reward codes are not contiguous, and REWARD_ITEM is 2, the same
    /// number as PARTNER above, so keep the two sets apart by context.
    /// </summary>
    public const int REWARD_DAIYA = 0x20;
    public const int REWARD_FREEDAIYA = 3;
    public const int REWARD_ITEM = 2;
    public const int REWARD_PC = 5;
    public const int REWARD_TICKET = 9;
    public const int REWARD_CHAOS = 7;
    /// <summary>
    /// Currency.GOLD is used three ways: as the enum in CURRENCY_TYPE_NORMAL and as an int in
    /// PRICE_TYPE_GOLD and PURCHASE_BY_MONEY, so the last two are equal. The casts make these
    /// compile-time constants, so Currency's values are fixed into callers when those are compiled.
    /// </summary>
    public const Currency CURRENCY_TYPE_NORMAL = Currency.GOLD;
    public const int PRICE_TYPE_GOLD = (int)Currency.GOLD;
    public const int PRICE_TYPE_PEB = (int)Currency.PEB;
    public const int PURCHASE_BY_MONEY = (int)Currency.GOLD;
    public const int PURCHASE_BY_PREMIUM = (int)Currency.CASH;

    // States and results.
    public const int OK = 1;
    /// <summary>
    /// DISABLED, INVALID_INEX and INVALID_CODE are all -1, and OK and EXIST are both 1. Comparing
    /// with one constant of such a pair also matches the other.
    /// </summary>
    public const int NONE = 0;
    public const int EXIST = 1;
    public const int INPROGRESS = 2;
    public const int DISABLED = -1;
    public const int INVALID_INEX = -1;
    public const int INVALID_CODE = -1;
    public const int INIT_INDEX = 0;
    /// <summary>
    /// Both need NetworkResult.SUCCESS to be a compile-time integral constant, because a const and
    /// an enum member cannot take a value computed at run time. ERROR_INFO.SUCCESS needs an (int)
    /// cast before it can be compared with NETWORK_PROTOCOL_SUCCESS.
    /// </summary>
    public const int NETWORK_PROTOCOL_SUCCESS = NetworkResult.SUCCESS;
    public enum ERROR_INFO { SUCCESS = NetworkResult.SUCCESS }
    /// <summary>
    /// LOSE is 0, the default of an int, so a result that was never set reads as a loss.
    /// </summary>
    public const int ARENA_BATTLE_RESULT_WIN = 1;
    public const int ARENA_BATTLE_RESULT_LOSE = 0;
    /// <summary>
    /// No constant here names 1. PLAYER_WAIT is 0, which is also an unset int.
    /// </summary>
    public const int PLAYER_WAIT = 0;
    public const int PLAYER_DIE = 2;
    public const int MISSION_COMPLETE_EVENT_DEFAULT = 0;
    /// <summary>
    /// Dance state codes 1 to 5, numbered differently from MAP_ELEMENT_* above, where 5 is unused
    /// and dark is 6.
    /// </summary>
    public const int DANCE_STATE_CODE_POISON = 1;
    public const int DANCE_STATE_CODE_FIRE = 2;
    public const int DANCE_STATE_CODE_ICE = 3;
    public const int DANCE_STATE_CODE_THUNDER = 4;
    public const int DANCE_STATE_CODE_DARK = 5;
    /// <summary>
    /// These are bytes, with the range 0 to 255. They widen to int when compared with an int, and
    /// arithmetic on two bytes gives an int that needs a cast back to byte. FREE, NONE and the
    /// channel chat type are 0, which is also the default of a byte.
    /// </summary>
    public const byte PARTNER_STATUS_FREE = 0;
    public const byte PARTNER_STATUS_BATTLE_JOIN = 1;
    public const byte PARTNER_STATUS_GOING = 2;
    public const byte PARTNER_STATUS_SKILL_TRANS = 3;
    public const byte PARTNER_BATTLE_SLOT_NONE = 0;
    public const byte PARTNER_BATTLE_SLOT_NO_01 = 1;
    public const byte PARTNER_BATTLE_SLOT_NO_02 = 2;
    public const byte PARTNER_SKILL_ACTIVE = 1;
    public const byte PARTNER_SKILL_PASSIVE = 2;
    public const byte SND_TYPE_CHAT_CHANNEL = 0;
    public const byte SND_TYPE_CHAT_PARTY = 1;
    public const byte SND_TYPE_CHAT_WHISPER = 2;

    // Stages, maps, classes and items.
    public const int STAGE_TYPE_STORY = MainManager.STAGE_TYPE.OFFLINE;
    public enum MAPID { LAB = 0 }
    public const int MAX_STAGE_INDEX = 100;
    public const int SHOW_COMPLETED_STAGE_NUM = 1;
    /// <summary>
    /// Puzzle area types reuse 3 and 4, the same numbers as AREA_TYPE_SPECIAL_DUNGEON and
    /// AREA_TYPE_ARENA above.
    /// </summary>
    public const int MAPS_AREATYPE_PUZZLE_NORMAL = 3;
    public const int MAPS_AREATYPE_PUZZLE_HARD = 4;
    public const int PVP_DEFAULT_SPAWN = 0;
    /// <summary>
    /// Timings 10 and 30. No constant with the suffix _2 exists here.
    /// </summary>
    public const int APP_REVIEW_TIMING_1 = 10;
    public const int APP_REVIEW_TIMING_3 = 30;
    public const int PC_CLASS_INDEX_FIGHTER = 1;
    public const int PC_CLASS_INDEX_GUNNER = 2;
    public const int PC_CLASS_INDEX_MECHANICIAN = 3;
    /// <summary>
    /// Both ids are 0, the same value as the NULL_* ids, so comparing against them cannot tell this
    /// case from "none".
    /// </summary>
    public const int GOLDEN_DOCTOR_ORIGINAL_ID = 0;
    public const int GOLDEN_PARTNER_ORIGINAL_ID = 0;
    /// <summary>
    /// Static readonly fields are initialized in declaration order, and SOUND_BGM is declared far
    /// above, so this field copies its path. If this line were moved above SOUND_BGM, it would copy
    /// null. It follows SOUND_BGM only, not SOUND_BGM1.
    /// </summary>
    public static readonly string BGM_TOWN_HALL = SOUND_BGM;
    public const string RESOURCE_ID_UI = "UI";
    /// <summary>
    /// "DummyProp" is a prefix of "DummyProp2", so only an exact comparison separates the two keys.
    /// </summary>
    public const string KEY_DUMMY_PROP = "DummyProp";
    public const string KEY_DUMMY_PROP2 = "DummyProp2";
    public const int ITEM_TYPE1_WEAPON = 1;
    public const int ITEM_TYPE1_GREAVES = 5;
    public const int ITEM_TYPE2_WEAPON_BODY = 10;
    /// <summary>
    /// Eight part ids, from 0 (body) to 7 (stock), without gaps. A loop from ITEM_WEAPONS_BODY_ID
    /// to ITEM_WEAPONS_STOCK_ID inclusive visits each one once.
    /// </summary>
    public const int ITEM_WEAPONS_BODY_ID = 0;
    public const int ITEM_WEAPONS_BARREL_ID = 1;
    public const int ITEM_WEAPONS_GRIP_ID = 2;
    public const int ITEM_WEAPONS_MAGAZINE_ID = 3;
    public const int ITEM_WEAPONS_MUZZLE_ID = 4;
    public const int ITEM_WEAPONS_OPTIONAL_ID = 5;
    public const int ITEM_WEAPONS_SIGHT_ID = 6;
    public const int ITEM_WEAPONS_STOCK_ID = 7;
    /// <summary>
    /// PartsCore takes its value from ITEM_TYPE2_WEAPON_BODY, which is 10, so changing that const
    /// also changes this enum member.
    /// </summary>
    public enum ItemSlotType { Null = 0, PartsCore = ITEM_TYPE2_WEAPON_BODY }
    /// <summary>
    /// The casts make these compile-time ints, so ActionIndex's values are fixed into callers here
    /// and in the jail animation indices further down.
    /// </summary>
    public const int ITEM_SLOT_START_INDEX = (int)ActionIndex.Potion;
    public const int COSTUME_SLOT_START_INDEX = (int)ActionIndex.Potion2;
    public const int INVENTORY_EQUIPMENT_ITEM_START = 0;
    public const int INVENTORY_EQUIPMENT_ITEM_END = 10;
    public const int INVENTORY_SLOT_TYPE_MAX = 1;
    public const int ITEM_INIT_RANK = 1;
    public const float ITEM_INIT_PERCENT_TO_NEXT_RANK = 0f;
    public const int ITEM_ENCHANT_MIN_LEVEL = 0;
    public const int ITEM_ENCHANT_MAX_LEVEL = 10;
    public const int ITEM_LEVEL_MAX = 10;
    public const int ITEM_BONUSABILITY_MAXINUM_COUNT = 3;
    public const int ITEM_PARAMETER_ONE = 1;
    public const int ROBOT_PART_MAX_RANK = 5;
    public const int UPGRADE_POTENTIAL = 1;
    public const float EXP_MIN = 0f;
    public const float EXP_MAX = 1f;
    /// <summary>
    /// Up to four options may exist while three are shown, so one index in 0 to 3 has no shown
    /// slot.
    /// </summary>
    public const int PLASMA_OPTION_MAX_COUNT = 4;
    public const int PLASMA_OPTION_SHOW_COUNT = 3;
    public const int MAX_BATTLE_HP = 100;
    public const int MISSION_SCORE_OBJECT_COUNT_FOR_DUNGEON_UNLIMITED = 0;
    public const int UI_CHATTING_ONELINE_LIMIT_LENGTH = 30;
    /// <summary>
    /// 3600 seconds per hour and 60 per minute. In integer maths, 3725 / 3600 is 1 and (3725 %
    /// 3600) / 60 is 2, leaving 5 seconds.
    /// </summary>
    public const int SECONDS_TO_PLAY_TIME_HOUR = 3600;
    public const int SECONDS_SECOND = 60;
    public const int PE_SHOW_MAP = 1;

    // Pools of effects and numbers made ahead of a stage.
    public const int PREFAB_BLAST_EFFECT_COUNT = 3;
    public const int PREFAB_WARNING_EFFECT_COUNT = 3;
    public const int PREFAB_CRITICAL_MOB_COUNT = 5;
    public const int PREFAB_CRITICAL_PC_COUNT = 5;
    public const int PREFAB_DAMAGE_NUMBER_COUNT = 10;
    public const int PREFAB_MONSTER_DAMAGE_COUNT = 10;
    public const int PREFAB_MONSTER_SKILL_DAMAGE_COUNT = 10;
    public const int PREFAB_PLAYER_DAMAGE_COUNT = 10;

    public const int CASE_30 = 30;
    /// <summary>
    /// Jail values: hit points of 100, and 30 damage to get a monster.
    /// STAGE_BARRICADE_DAMANGE_TO_GET_MONSTER is also 30.
    /// </summary>
    public const int STAGE_JAIL_DEFAULT_HP = 100;
    public const int STAGE_JAIL_BASIC_PLUS_HP = 0;
    public const int STAGE_JAIL_DAMAGE_TO_GET_MONSTER = 30;
    public const int STAGE_BARRICADE_DAMANGE_TO_GET_MONSTER = 30;
    public const int STAGE_JAIL_DEFAULT_NORMAL_ATTACK_DAMAGE = 10;
    public const float STAGE_JAIL_DEFAULT_ATTACK_TEST = 0.1f;
    public const int STAGE_JAIL_KIND_OF_OBJECT = 1;
    public const int STAGE_JAIL_NORMAL_ITEM = 1;
    public const int STAGE_JAIL_DOCTOR_ITEM = 2;
    public const int STAGE_JAIL_NPC_LINE_HAVE_ITEM_TO_ALLOW = 3;
    /// <summary>
    /// The push and remove animation indices come from the SKILL1 and SKILL2 values of ActionIndex.
    /// </summary>
    public const int STAGE_JAIL_GOAL_PUSH_ANIM_INDEX = (int)ActionIndex.SKILL1;
    public const int STAGE_JAIL_GOAL_REMOVE_ANIM_INDEX = (int)ActionIndex.SKILL2;
    public const int STAGE_JAIL_MODEL_RESOURCE_INDEX = 0;
    public const int STAGE_JAIL_ROTATION_TAG = 0;
    public const float STAGE_JAIL_ROTATION_DELTIME = 0.5f;
    public const float STAGE_JAIL_ANIM_SET_TIME = 0.5f;
    public const float STAGE_JAIL_MISSION_NOTICE_TIME = 3f;
    public const float STAGE_JAIL_MISSION_PERIOD = 1f;
    public const float STAGE_JAIL_FAILED_DELETE_TIME = 2f;
    public const float STAGE_JAIL_FAILED_IDLE_DELETE_TIME = 2f;
    public const float STAGE_JAIL_BARRICADE_DEFAULT_MARGIN = 1f;
    public const float STAGE_JAIL_BARRICADE_MARGIN = 0.5f;

    // Times (seconds), sizes and rates.
    public const float BATTLE_START_NETWORK_SET_WAIT_TIME = 1f;
    public const float BUTTON_PING_PONG_HELP_SHOW_DURATION_TIME = 3f;
    public const float CLIENT_ONLY_DELAY_RESULT_GUI = 2f;
    public const float MYSTERY_BOX_APEAR_DURATION = 0.5f;
    public const float MYSTERY_BOX_WAIT_FOR_OPEN_DURATION = 1f;
    public const float MYSTERY_BOX_OPENED_DURATION = 0.5f;
    public const float PLASMA_SMELT_EFFECT_BAR_3_TOP_DELAY = 0.3f;
    public const float PLASMA_SMELT_FINAL_CHECK_DELAY = 0.5f;
    /// <summary>
    /// Both effect widths are 215, held in separate constants.
    /// </summary>
    public const float PLASMA_SMELT_PART_EFFECT_1_WIDTH = 215f;
    public const float PLASMA_SMELT_PART_EFFECT_2_3_WIDTH = 215f;
    public const float SK_COMBO_WAIT_TIME = 1f;
    public const float STAGE_CLEAR_END_WARNING_WAIT_TIME = 2f;
    public const float TEXT_ARENABATTLE_FINISH_CLOSE_TIMER_NOR = 3f;
    public const float TWEEN_TYPE_IN = 0.3f;
    public const float UI_CHATTING_ONELINE_HIDE_TIME = 5f;
    public const float UI_NEW_ANIM_TIME = 0.3f;
    public const float UI_NEW_ANIM_DELAY_TIME = 0.1f;
    public const int UI_NEW_SPRITE_GAP_X = 20;
    public const float EXP_BAR_TEXTURE_WIDTH = 400f;
    /// <summary>
    /// A const defined from a const, so declaration order does not matter here, unlike the static
    /// readonly BGM_TOWN_HALL.
    /// </summary>
    public const float MAX_RESOLUTION_POS_UI_MODE_WIDTH = VIEW_X_SIZE;
    public const float MAX_RESOLUTION_POS_UI_MODE_HEIGHT = VIEW_Y_SIZE;
    public const float NEW_SCORE_POS_Y = 100f;
    public const float RECORDINGUI_POSITION_Z = -10f;
    public const float FLOAT_ZERO = 0f;
    public const float FLOAT_64_GAP = 64f;
    public const float MAX_OF_HP_SHOW_HEIGHT = 5f;
    public const float MONSTER_INFO_HEIHGT = 0.5f;
    public const float MONSTER_CREATE_RANGE = 3f;
    public const float MONSTER_DMG_SHARE_RANGE = 3f;
    public const float MONSTER_DMG_KNOCK_TIME = 0.3f;
    public const float MAX_WALL_RESISTANCE_INC = 1f;
    public const float TARGET_WINDOW = 0.5f;
    public const float SHAKE_TIME = 0.1f;
    public const float SKILL_CHO_ADD_SPEED_RATE = 1.5f;
    // A slow motion: the time scale, and the real time it lasts is this many of its seconds.
    public const float SOUND_MULTI_FACTOR = 0.5f;
    public const float SOUND_MULTI_NORMAL_INV = 1f;
    public const float SOUND_EFFECT_VOLUME = 1f;
    public const float SOUND_EFFECT_SOURCE_ID = 0f;
    public const float POTION_AVAILABLE_BUFF_RATE = 0.3f;
    public const float POTION_AVAILABLE_SKILL_RATE = 0.3f;
    /// <summary>
    /// Vector3 is a struct, so each reader gets its own copy, and assigning to VECTOR3_MIN_SCALE.x
    /// is not allowed because the field is readonly.
    /// </summary>
    public static readonly Vector3 VECTOR3_MIN_SCALE = new Vector3(0.01f, 0.01f, 0.01f);
    // Names the friend list, mail, settings, attendance, dialogue and unlimited dungeon screens use.
    public const string SUFFIX_CONTAINER = "Container";
    public const string SUFFIX_LABEL = "Label";
    public const string URL_ICON_LANGUAGE_SELECT = "option_language_";
    public const string URL_ICON_CAMERA_FOV = "option_camera_fov";
    /// <summary>
    /// Both are consts, so GAME_VERSION is fixed to the literal in CURRENT_BUNDLE_VERSION at
    /// compile time.
    /// </summary>
    public const string GAME_VERSION = CURRENT_BUNDLE_VERSION;
    /// <summary>
    /// Empty, so appending it to a path adds nothing, which fits INCLUDE_EXTENSION being false.
    /// </summary>
    public const string EXT = "";
    public const float POPUP_Z_POSITION = 0f;
    public const string METHOD_NAME_END_METHOD_FOR_HIDE = "EndMovingBGForHide";
    public const string METHOD_NAME_END_METHOD_FOR_SHOW = "EndMovingBGForShow";
    /// <summary>
    /// Ends with a space, so PREFIX_LOG + "open" gives "[UI] open".
    /// </summary>
    public const string PREFIX_LOG = "[UI] ";
    /// <summary>
    /// A two-character delimiter. Splitting on it needs the string form, since neither character
    /// alone is the delimiter.
    /// </summary>
    public const string WORDLIST_DELIMITER = "[]";
    /// <summary>
    /// Three spaces, so its visible width depends on the font.
    /// </summary>
    public const string SIGN = "   ";
    public const string ZERO_LABEL = "0";
    /// <summary>
    /// Holds 2, the same number as AREA_TYPE_DUNGEON, but defined separately.
    /// </summary>
    public const int STAGE_TYPE_DUNGEON_UNLIMITED = 2;
    public const string OBJ_ATTENDANCE_CALENDAR_CONTROL = "AttendanceControl";
    public const string OBJ_ATTENDANCE_CALENDAR = "Calendar";
    public const string OBJ_ATTENDANCE_ITEM = "Item";
    public const string OBJ_ATTENDANCE_CALENDAR_LABEL = "Day";
    public const string OBJ_ATTENDANCE_CALENDAR_TIMER = "Timer";
    public const string OBJ_ATTENDANCE_CALENDAR_TITLE = "Title";
    // A friend list slot: its children, the buttons it switches on (by object name) and its texts.
    public const string levelGroup = "LevelGroup";
    /// <summary>
    /// labelText holds the same "Label" as SUFFIX_LABEL above. The names in this group are matched
    /// exactly against child objects.
    /// </summary>
    public const string labelText = "Label";
    public const string iconClassIcon = "ClassIcon";
    public const string iconCharacter = "Character";
    public const string deleteButton = "DeleteButton";
    public const string sendTicketButton = "SendTicketButton";
    public const string homeButton = "HomeButton";
    public const string acceptButton = "AcceptButton";
    public const string refusalButton = "RefusalButton";
    public const string requestButton = "RequestButton";
    public const string eventNetworkSendHeartResult = "NetworkSendHeartResult";
    public const string backNormal = "friend_slot_bg_normal";
    public const string backGray = "friend_slot_bg_gray";
    public const string backSeal = "friend_slot_bg_seal";
    public const string backHappy = "friend_slot_bg_happy";
    /// <summary>
    /// Class icon codes 0, 100 and 101, which are apart from the class indices that start at 1.
    /// </summary>
    public const int classIconPlayer = 0;
    public const int classIconRival = 100;
    public const int classIconMan = 101;
    /// <summary>
    /// Text keys with the TXT_ prefix, resolved to display text elsewhere rather than shown as they
    /// are.
    /// </summary>
    public const string PARTNER_BUTTON_ACCEPT = "TXT_BUTTON_ACCEPT";
    public const string PARTNER_BUTTON_REJECT = "TXT_BUTTON_REJECT";
    public const string PARTNER_BUTTON_FRIEND_REQUEST = "TXT_BUTTON_FRIEND_REQUEST";
    public const string FRIEND_SEND_TICKET = "TXT_BUTTON_SEND_TICKET";
    public const string FRIEND_SEND_TICKET_MESSAGE = "TXT_POPUP_SEND_TICKET";
    public const string FRIEND_HEART_FAIL_OTHER = "TXT_POPUP_SEND_TICKET_FAIL";
    public const string COMMON_TIME_TEXT_MIN = "COMMON_TIME_TEXT_MIN";
    public const string COMMON_TIME_TEXT_DAY = "COMMON_TIME_TEXT_DAY";
    public const string COMMON_TIME_TEXT_DAY2 = "COMMON_TIME_TEXT_DAY2";
}
