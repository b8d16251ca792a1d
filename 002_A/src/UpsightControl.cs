/*
 * Sends gameplay, economy and session events from the game to several analytics backends through
 * static helpers on a Unity component. Most Log methods build a dotted event name from an
 * UpsightConstants prefix plus ids or stage numbers and report it through
 * UpsightEvent.ReportCustomEvent. Many also send a parallel ToastAnalyticsObject.LogEvent whose
 * category ends in the player's class and whose last argument is the fusion id, both read from
 * Network.Instance.GetMyInfo(). Currency spends and gains mostly go through the shared private
 * helpers LogUseGold, LogUseCash, LogGetGold and LogGetCash, so each one is reported and also
 * traced as a balance change. The component instance runs the lifecycle side: it initializes on
 * Awake, stops and restarts the Kontagent session on pause and resume, and takes preload callbacks
 * that fill the static placement map that ShowPlacement reads.
 */
using System.Collections.Generic;

using UnityEngine;

public partial class UpsightControl : MonoBehaviour
{
    /// <summary>
    /// Public event-name constant for other classes to use; none of the methods in this class read
    /// it.
    /// </summary>
    public const string APP_LAUNCH_EVENT = "app_launch";

    /// <summary>
    /// Static map from placement name to readiness, shared by every instance and static caller.
    /// Only the two preload callbacks write it, storing true on success and false on failure.
    /// Nothing here removes entries, so a placement stays true after being shown until a later
    /// failed preload overwrites it.
    /// </summary>
    public static Dictionary<string, bool> canShowPlacementMap = new Dictionary<string, bool>();

    // Analytics key header
    bool kontagentDebugMode = false;
    /// <summary>
    /// Starts as an empty string. OnApplicationPause passes it to KontagentBinding.startSession,
    /// together with kontagentDebugMode, each time the app resumes.
    /// </summary>
    string kontagentKey = string.Empty;

    void Awake()
    {
        // Unity calls Awake once when the component loads and before Start, so initialization
        // happens before any other frame callback on this object.
        InitializeUpsight();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Unity calls this with true when the app loses focus into the background and with false
        // when it comes back.
        Logger.Instance.DE_LOG("Application paused event triggered. isPaused: " + pauseStatus);

        // A pause closes the Kontagent session. A resume opens a new one with the same key and
        // debug flag, so each stretch in the foreground gets its own start and stop call.
        if (pauseStatus)
        {
            KontagentBinding.stopSession();
        } else
        {
            KontagentBinding.startSession(kontagentKey, kontagentDebugMode);
        }        
    }

    /// <summary>
    /// Lets callers end the Kontagent session without holding an instance. The next
    /// OnApplicationPause(false) starts a session again.
    /// </summary>
    public static void StopSession()
    {
        KontagentBinding.stopSession();
    }

    public static void LogIAPEvent(string articleId)
    {
    }

    /// <summary>
    /// Toast always gets the purchase first, with the double price narrowed to float. The GameDB
    /// flag then decides whether Kontagent also gets a revenue event: it does only when
    /// useUpsightSDKForEvent is false.
    /// </summary>
    public static void LogPurchaseEvent(string marketName, double price, string productId)
    {
        // For toast analytics
        ToastAnalyticsObject.PurchaseIAP(marketName, (float)price);

        // Reads GameDB.Instance on every call, so the game data must be loaded before any purchase
        // is logged.
        if (!GameDB.Instance.GetOtherData().useUpsightSDKForEvent)
        {
            // The price is scaled by Constants.CENT_TO_DOLLAR in double, cast to float and rounded
            // with Mathf.RoundToInt, which rounds halves to the even integer. A scaled value of
            // 2.5 gives 2 and 3.5 gives 4. No productId is passed, so the revenue call carries no
            // milestone map.
            LogPurchaseEventToKontagent(
                Mathf.RoundToInt((float)(price * Constants.CENT_TO_DOLLAR)));
        } else
        {
            productId = "mid=" + productId;
        }
    }

    /// <summary>
    /// Takes the integer amount already rounded by the caller and forwards it to
    /// KontagentBinding.revenueTracking, adding an optional milestone map built from productId.
    /// </summary>
    static void LogPurchaseEventToKontagent(int amount, string  productId = null)
    {
        // Add milestone info
        Dictionary<string, string> iapMilestoneInfo = null;

        // A null or empty productId leaves the map null, so the revenue call carries only the
        // amount. Otherwise the map has one entry: productId "gem100" gives {"mid": "gem100"}.
        if (!string.IsNullOrEmpty(productId))
        {
            iapMilestoneInfo = new Dictionary<string, string>();
            iapMilestoneInfo["mid"] = productId;
        }

        KontagentBinding.revenueTracking(amount, iapMilestoneInfo);

        // The log line prints the amount and the productId, which shows as blank when productId is
        // null.
        Logger.Instance.DE_LOG("kitracker revenue std, amount: " + amount + ", productId: " + productId);
    }

    #region Upsight

    /// <summary>
    /// Callback that marks the placement as ready, so a later ShowPlacement without force will
    /// trigger it. It overwrites any earlier false stored for the same name.
    /// </summary>
    private void contentPreloadSucceededEvent(string placement)
    {
        Logger.Instance.DE_LOG("Pre-load event success. placement: " + placement);

        canShowPlacementMap[placement] =  true;
    }
    
    /// <summary>
    /// A failed preload stores false, so ShowPlacement skips this placement unless forced or until
    /// a later success sets it back to true. The error text is only logged.
    /// </summary>
    private void contentPreloadFailedEvent(string placement, string error)
    {
        Logger.Instance.DE_LOG(string.Format("Pre-load event failed. placement: {0} \nerror: {1}", placement, error));

        canShowPlacementMap[placement] = false;
    }

    /// <summary>
    /// TryGetValue leaves value at false when the key is missing, so an unknown placement and one
    /// whose preload failed both return false. A null placement makes the Dictionary lookup throw
    /// ArgumentNullException.
    /// </summary>
    static bool CanShowPlacement(string placement)
    {
        bool value = false;

        var isExist = canShowPlacementMap.TryGetValue(placement, out value);

        return value;
    }

    public static void PreloadPlacement(string placement)
    {
        // Uses the overload without animation and sound flags and passes null as its last
        // argument. It does not touch canShowPlacementMap; the map changes only when
        // contentPreloadSucceededEvent or contentPreloadFailedEvent runs.
        UpsightPlacement.TriggerContentForPlacement(placement, null);
    }

    public static void ShowPlacement(string placement, bool force = false)
    {
        // With force set, the map is not consulted at all, so a placement that was never preloaded
        // or whose preload failed is still triggered. Without force, only a stored true lets the
        // call through.
        if (force || CanShowPlacement(placement))
        {
            var isAnimationShown = true;
            var isSoundPlayed = true;

            // Both flags are fixed to true and passed by name through locals to the four-argument
            // overload, with null as its final argument.
            UpsightPlacement.TriggerContentForPlacement(placement, isAnimationShown, isSoundPlayed, null);
        }
    }

    #endregion

    public static void SetSessionInfoOffline(bool isOffllineMode)
    {
        // Not use.
    }

    #region GameAnalytics

    /// <summary>
    /// Sends two Upsight events keyed by the player's current level. With level 12 the names are
    /// "$session_startup.LEVEL12" and "$player_history.LEVEL12". The first passes GENERIC_EVENT
    /// cast to int as its value; the second passes delta.
    /// </summary>
    public static void LogLogin(int course, int delta)
    {
        // GetMyInfo() must already hold the player's info, because its level is read before either
        // report is sent.
        int level = Network.Instance.GetMyInfo().level;

        UpsightEvent.ReportCustomEvent("$session_startup.LEVEL" + level, UpsightEvent.GENERIC_EVENT, (int)UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        UpsightEvent.ReportCustomEvent("$player_history.LEVEL" + level, UpsightEvent.GENERIC_EVENT, delta, UpsightManager.NO_NOTIFICATION);
    }

    static int GetPlayerFusionIdInQuest()
    {
        // The fusion id goes in as the last argument of every Toast LogEvent in this class, which
        // ties each Toast event to the current player.
        return Network.Instance.GetMyInfo().fusion_id;
    }

    static string MakeClassStringForTrackerInQuest()
    {
        // The result is appended straight onto Toast category strings, so each category is split
        // by the player's class. If byClass.ToString() returns "3", the suffix is "byClass_3".
        return "byClass_" + Network.Instance.GetMyInfo().byClass.ToString();
    }

    /// <summary>
    /// Toast label is ID followed by "course.choice", and step goes in as the fourth argument. With
    /// course 2, choice 1 and step 4, the label is ID + "2.1" and the Upsight event is
    /// EC_0_DIALOG_COURSE_SELECT + ".2.1" with value 4.
    /// </summary>
    public static void LogSelectCourse(int course, int step, int choice)
    {
        string eventType = ToastAnalyticsObject.EVENT_TYPE_USER;
        string category = ToastAnalyticsObject.Category.USER_CHARACTER + MakeClassStringForTrackerInQuest();

        ToastAnalyticsObject.LogEvent(eventType, 
                                      category,
                                      ToastAnalyticsObject.Category.ID + course + "." + choice,
                                      step.ToString(),
                                      ToastAnalyticsObject.NO_VALUE,
                                      GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.EC_0_DIALOG_COURSE_SELECT + "." + course + "." + choice, UpsightEvent.GENERIC_EVENT, step, UpsightManager.NO_NOTIFICATION);
    }

    /// <summary>
    /// Like LogSelectCourse, but uses the USER_COURSE category and puts SELECT plus choice in the
    /// fourth Toast argument. Upsight gets GENERIC_EVENT for both numeric arguments instead of a
    /// step.
    /// </summary>
    public static void LogSubmitCourse(int course, int choice)
    {
        string eventType = ToastAnalyticsObject.EVENT_TYPE_USER;
        string category = ToastAnalyticsObject.Category.USER_COURSE + MakeClassStringForTrackerInQuest();

        ToastAnalyticsObject.LogEvent(eventType,
                                      category,
                                      ToastAnalyticsObject.Category.ID + course + "." + choice,
                                      ToastAnalyticsObject.Category.SELECT + choice,
                                      ToastAnalyticsObject.NO_VALUE,
                                      GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.EC_0_DIALOG_COURSE + "." + course + "." + choice, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);

    }

    public static void LogCancelCourse(int course, int choice)
    {
        // Cancel goes only to Upsight. Its name has the same ".course.choice" suffix as select and
        // submit, so all three can be matched per option.
        UpsightEvent.ReportCustomEvent(UpsightConstants.EC_0_DIALOG_COURSE_CANCEL + "." + course + "." + choice, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogStartDungeon(int stage)
    {
        // Logged under EVENT_TYPE_START with the stage number as the label and no numeric value.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_START, 
                                      ToastAnalyticsObject.Category.START_DUNGEON + MakeClassStringForTrackerInQuest(), 
                                      stage.ToString(),
                                      string.Empty,
                                      ToastAnalyticsObject.NO_VALUE,
                                      GetPlayerFusionIdInQuest());

        // The stage appears both in the event name and as the reported value. Stage 7 gives
        // DUNGEON_START_STAGE + ".7" with value 7.
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_START_STAGE + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogStartStageDetailreroll(int count)
    {
        // The count is both a name suffix and the value, so each distinct count becomes its own
        // event. A count of 3 gives DUNGEON_DETAIL_REROLL + ".3" with value 3.
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_DETAIL_REROLL + "." + count, count, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogStartStageDetailRarity1(int count)
    {
        // Same pattern as the reroll event: the count is both the name suffix and the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_DETAIL_RARITY_1 + "." + count, count, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogWinSlotGame(int amount)
    {
        // Unlike the start events, the amount goes in as Toast's numeric value instead of
        // NO_VALUE, and the label and fourth argument are empty.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_START,
                                          ToastAnalyticsObject.Category.WIN_SLOT_GAME + MakeClassStringForTrackerInQuest(),
                                          string.Empty,
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.TAP_QUEST_WIN_SLOTGAME, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogStartArena(int target)
    {
        // Logged under EVENT_TYPE_PVP with the START_DUNGEON category, so it is told apart from
        // stage starts by event type. The chosen target goes in the label as CHOICE plus target.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_PVP,
                                            ToastAnalyticsObject.Category.START_DUNGEON + MakeClassStringForTrackerInQuest(),
                                            ToastAnalyticsObject.Category.CHOICE + target,
                                            string.Empty,
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.ARENA_START_TARGET + "." + target, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogStartPvp(int target)
    {
        // Same shape as LogStartArena, but uses the START_PVP category and the PVP_START_TARGET
        // Upsight prefix.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_PVP,
                                          ToastAnalyticsObject.Category.START_PVP + MakeClassStringForTrackerInQuest(),
                                          ToastAnalyticsObject.Category.CHOICE + target,
                                          string.Empty,
                                          ToastAnalyticsObject.NO_VALUE,
                                          GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP_START_TARGET + "." + target, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogStartPvp3vs3(int target)
    {
        // The 3vs3 mode is logged under the START_PVP_2_2 category and the PVP33_START_TARGET
        // Upsight prefix.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_PVP,
                                          ToastAnalyticsObject.Category.START_PVP_2_2 + MakeClassStringForTrackerInQuest(),
                                          ToastAnalyticsObject.Category.CHOICE + target,
                                          string.Empty,
                                          ToastAnalyticsObject.NO_VALUE,
                                          GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP33_START_TARGET + "." + target, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogWinArenaSlotGame(int amount)
    {
        // Reported only to Upsight, with the winning amount as the value. It is not split by class
        // or fusion id.
        UpsightEvent.ReportCustomEvent(UpsightConstants.TAP_PVP_WIN_SLOTGAME, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    /// <summary>
    /// Reports a stage start to three backends: Toast under EVENT_TYPE_DUNGEON, Upsight with the
    /// stage as both name suffix and value, and the Facebook app-events API.
    /// </summary>
    public static void LogStartStage(int stage)
    {
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_DUNGEON,
                                            ToastAnalyticsObject.Category.START_DUNGEON + MakeClassStringForTrackerInQuest(),
                                            stage.ToString(),
                                            string.Empty,
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_STAGE_START + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);

        // Log start stage detail
        Dictionary<string, object> startStageParams = new Dictionary<string, object>();
        // The stage is stored boxed as an int under "STAGE". It goes out with a valueToSum of 1.0,
        // so each start adds one to the event's sum.
        startStageParams["STAGE"] = stage;

        // For FB with Toast analytics
        FB.AppEvents.LogEvent("Start Stage", (float)1.0, startStageParams);
    }

    /// <summary>
    /// Sends three Upsight events per stage, one per stat, each with the hero level LV as its
    /// value. Integer division by Constants.THOUSAND buckets each stat, so stats inside the same
    /// multiple share a name, and negative stats truncate toward zero. ATK pairs with DUNGEON_STR,
    /// DEF with DUNGEON_VIT and HP with DUNGEON_DEX.
    /// </summary>
    public static void LogStartStageGear(int stage, int ATK, int DEF, int HP, int LV)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_STAGE_GEAR + "." + stage + "." + UpsightConstants.DUNGEON_STR + (ATK / Constants.THOUSAND), LV, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_STAGE_GEAR + "." + stage + "." + UpsightConstants.DUNGEON_VIT + (DEF / Constants.THOUSAND), LV, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_STAGE_GEAR + "." + stage + "." + UpsightConstants.DUNGEON_DEX + (HP / Constants.THOUSAND), LV, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogClearPvpStage(int stage)
    {
        // Uses the START_PVP category with the stage as the label, under the dungeon event type.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_DUNGEON,
                                            ToastAnalyticsObject.Category.START_PVP + MakeClassStringForTrackerInQuest(),
                                            stage.ToString(),
                                            string.Empty,
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP_STAGE_CLEAR + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogFailStage(int stage)
    {
        // Fail, win and lose share the START_PVP_2_2 category. The UpsightConstants value fills
        // the Toast label and the stage goes in the fourth argument, so the three outcomes differ
        // only by label.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_DUNGEON,
                                            ToastAnalyticsObject.Category.START_PVP_2_2 + MakeClassStringForTrackerInQuest(),
                                            UpsightConstants.PVP_STAGE_FAIL,
                                            stage.ToString(),
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP_STAGE_FAIL + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogWinBattle(int stage)
    { 
        // Same layout as LogFailStage, with PVP_BATTLE_WIN as the label and as the Upsight name
        // prefix.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_DUNGEON,
                                            ToastAnalyticsObject.Category.START_PVP_2_2 + MakeClassStringForTrackerInQuest(),
                                            UpsightConstants.PVP_BATTLE_WIN,
                                            stage.ToString(),
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP_BATTLE_WIN + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogLoseBattle(int stage)
    {
        // Same layout as LogFailStage, with PVP_BATTLE_LOSE as the label and as the Upsight name
        // prefix.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_DUNGEON,
                                            ToastAnalyticsObject.Category.START_PVP_2_2 + MakeClassStringForTrackerInQuest(),
                                            UpsightConstants.PVP_BATTLE_LOSE,
                                            stage.ToString(),
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP_BATTLE_LOSE + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogClearStage(int stage)
    {
        // Stage clear uses the END_STAGE category, which makes it separate from stage starts on
        // the Toast side.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_DUNGEON,
                                            ToastAnalyticsObject.Category.END_STAGE + MakeClassStringForTrackerInQuest(),
                                            stage.ToString(),
                                            string.Empty,
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_STAGE_CLEAR + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGameOverStage(int stage)
    {
        // Game over and timeout share the FAIL_DUNGEON category and differ by Toast label:
        // DUNGEON_STAGE here, DUNGEON_STAGE_TIMEOUT in LogFailStageTimeout.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_DUNGEON,
                                            ToastAnalyticsObject.Category.FAIL_DUNGEON + MakeClassStringForTrackerInQuest(),
                                            UpsightConstants.DUNGEON_STAGE,
                                            stage.ToString(),
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_STAGE_FAIL + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogFailStageTimeout(int stage)
    {
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_DUNGEON,
                                            ToastAnalyticsObject.Category.FAIL_DUNGEON + MakeClassStringForTrackerInQuest(),
                                            UpsightConstants.DUNGEON_STAGE_TIMEOUT,
                                            stage.ToString(),
                                            ToastAnalyticsObject.NO_VALUE,
                                            GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_STAGE_TIMEOUT + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogFailStageInvalid(int stage)
    {
        // Reported only to Upsight, with the stage as both name suffix and value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP_STAGE_INVALID + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogBuyShopItem(int itemId, int price)
    {
        // The price is Toast's numeric value and also the Upsight value. The item id is folded
        // into the label as ID plus itemId and into the Upsight name.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_SHOP,
                                          ToastAnalyticsObject.Category.USER_CHARACTER + MakeClassStringForTrackerInQuest(),
                                          ToastAnalyticsObject.Category.ID + itemId,
                                          string.Empty,
                                          price,
                                          GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.SHOP_BUY_ITEM + "." + itemId, price, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    // Gold spending
    public static void LogUseGoldBuyItem(string itemKey, int amount)
    {
        // Concatenating a null itemKey still builds a name ending in ".". The itemKey.ToString()
        // call below would then throw NullReferenceException after the Upsight report and the
        // money trace have already been sent.
        string eventName = UpsightConstants.USE_GOLD_BUY_ITEM + "." + itemKey;

        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        // The gold spend is traced with TraceMoneyConsumptionEtc, using the same event name that
        // Upsight receives.
        ToastAnalyticsObject.TraceMoneyConsumptionEtc(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          ToastAnalyticsObject.Category.USE_GOLD_BUY_ITEM + MakeClassStringForTrackerInQuest(),
                                          itemKey.ToString(),
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    public static void LogUseGoldBuyEquip(int equipId, int amount)
    {
        // Same three steps as the item variant, keyed by the integer equip id. Equip 42 gives
        // USE_GOLD_BUY_EQUIP + ".42".
        string eventName = UpsightConstants.USE_GOLD_BUY_EQUIP + "." + equipId;

        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.TraceMoneyConsumptionEtc(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          ToastAnalyticsObject.Category.USE_GOLD_BUY_EQUIP + MakeClassStringForTrackerInQuest(),
                                          equipId.ToString(),
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    public static void LogUseGoldUpgrade(int amount)
    {
        // This wrapper and the six after it only pair an UpsightConstants name with its matching
        // Toast category and hand the amount to LogUseGold.
        LogUseGold(UpsightConstants.USE_GOLD_UPGRADE, ToastAnalyticsObject.Category.USE_GOLD_UPGRADE, amount);
    }

    public static void LogUseGoldEnchant(int amount)
    {
        LogUseGold(UpsightConstants.USE_GOLD_ENCHANT, ToastAnalyticsObject.Category.USE_GOLD_ENCHANT, amount);
    }

    public static void LogUseGoldSkill(int amount)
    {
        LogUseGold(UpsightConstants.USE_GOLD_SKILL, ToastAnalyticsObject.Category.USE_GOLD_SKILL, amount);
    }

    public static void LogUseGoldReset(int amount)
    {
        LogUseGold(UpsightConstants.USE_GOLD_RESET, ToastAnalyticsObject.Category.USE_GOLD_RESET, amount);
    }

    public static void LogUseGoldRevive(int amount)
    {
        LogUseGold(UpsightConstants.USE_GOLD_REVIVE, ToastAnalyticsObject.Category.USE_GOLD_REVIVE, amount);
    }

    public static void LogUseGoldRefresh(int amount)
    {
        LogUseGold(UpsightConstants.USE_GOLD_REFRESH, ToastAnalyticsObject.Category.USE_GOLD_REFRESH, amount);
    }

    public static void LogUseGoldExpand(int amount)
    {
        LogUseGold(UpsightConstants.USE_GOLD_EXPAND, ToastAnalyticsObject.Category.USE_GOLD_EXPAND, amount);
    }

    /// <summary>
    /// Shared gold-spend path. It reports the amount to Upsight, traces it as money consumption,
    /// then logs a Toast tap event with empty label and fourth argument. The amount therefore
    /// appears in all three places, and every wrapper produces the same three calls in this order.
    /// </summary>
    static void LogUseGold(string eventName, string category, int amount)
    {
        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.TraceMoneyConsumptionEtc(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          category + MakeClassStringForTrackerInQuest(),
                                          string.Empty,
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    // Cash spending
    public static void LogUseCashBuyItem(int itemId, int count, int amount)
    {
        // This first event passes the player's lastStage as its third argument instead of
        // GENERIC_EVENT, so the spend is recorded against the stage reached. The plain per-item
        // event below is sent as well.
        UpsightEvent.ReportCustomEvent(UpsightConstants.USE_CASH_BUY_ITEM_STAGE + "." + itemId, amount, Network.Instance.GetMyInfo().lastStage, UpsightManager.NO_NOTIFICATION);

        string eventName = UpsightConstants.USE_CASH_BUY_ITEM + "." + itemId;

        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        // Cash spends are traced through ConsumeJem, not TraceMoneyConsumptionEtc, which keeps
        // hard currency separate from gold.
        ToastAnalyticsObject.ConsumeJem(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          ToastAnalyticsObject.Category.USE_CASH_BUY_ITEM + MakeClassStringForTrackerInQuest(),
                                          itemId.ToString(),
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    public static void LogBuyCashItemCount(int itemId, int count)
    {
        // The count is the value, and the item id is the name suffix.
        UpsightEvent.ReportCustomEvent(UpsightConstants.BUY_CASH_ITEM_COUNT + "." + itemId, count, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    /// <summary>
    /// A package buy is reported to Upsight and traced through ConsumeJem but sends no Toast
    /// LogEvent, so it carries no class or fusion id.
    /// </summary>
    public static void LogUseCashBuyPackage(int count, int amount)
    {
        string eventName = UpsightConstants.USE_CASH_BUY_PACKAGE;

        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.ConsumeJem(eventName, amount);
    }

    public static void LogUseCashBuyGold(int amount)
    {
        // These four wrappers pair a name with a category and use LogUseCash.
        LogUseCash(UpsightConstants.USE_CASH_BUY_GOLD, ToastAnalyticsObject.Category.USE_CASH_BUY_GOLD, amount);
    }

    public static void LogUseCashBuyStamina(int amount)
    {
        LogUseCash(UpsightConstants.USE_CASH_BUY_STAMINA, ToastAnalyticsObject.Category.USE_CASH_BUY_STAMINA, amount);
    }

    public static void LogUseCashRevive(int amount)
    {
        LogUseCash(UpsightConstants.USE_CASH_REVIVE, ToastAnalyticsObject.Category.USE_CASH_REVIVE, amount);
    }

    public static void LogUseCashRefresh(int amount)
    {
        LogUseCash(UpsightConstants.USE_CASH_REFRESH, ToastAnalyticsObject.Category.USE_CASH_REFRESH, amount);
    }

    /// <summary>
    /// Same as LogUseGold, except the trace goes to ConsumeJem, so the amount counts against hard
    /// currency.
    /// </summary>
    static void LogUseCash(string eventName, string category, int amount)
    {
        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.ConsumeJem(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          category + MakeClassStringForTrackerInQuest(),
                                          string.Empty,
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    /// <summary>
    /// The Toast category here has no class suffix, and the stage goes in the label. The Upsight
    /// name carries no stage.
    /// </summary>
    public static void LogUseCashContinue(int stage, int amount)
    {
        string eventName = UpsightConstants.USE_CASH_CONTINUE;

        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.ConsumeJem(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          ToastAnalyticsObject.Category.USE_CASH_CONTINUE,
                                          stage.ToString(),
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    public static void LogGainItem(int itemId, int amount)
    {
        // From here through LogGainFriendPoint, each method reports only to Upsight. Those with an
        // id append it to the name; the others use a fixed name with the amount as the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.GAIN_ITEM + "." + itemId, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogUseItem(int itemId, int count)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.USE_ITEM + "." + itemId, count, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGainExp(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GAIN_EXP, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGainStamina(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GAIN_STAMINA, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogUseStamina(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.USE_STAMINA, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGainFriendPoint(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GAIN_FRIEND_POINT, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGainExpInStage(int amount, int stage)
    {
        // The stage is a name suffix and the amount is the value. Stage 3 with 120 exp gives
        // GAIN_EXP_STAGE + ".3" with value 120.
        UpsightEvent.ReportCustomEvent(UpsightConstants.GAIN_EXP_STAGE + "." + stage, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGainGoldInStage(int amount, int stage)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GAIN_GOLD_STAGE + "." + stage, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogSellItem(int itemId, int count, int amount)
    {
        // Sends two events, like LogUseCashBuyItem: one per item tagged with the player's
        // lastStage as its third argument, and one plain per-item event. Neither one is traced as
        // money.
        UpsightEvent.ReportCustomEvent(UpsightConstants.SELL_ITEM_STAGE + "." + itemId, amount, Network.Instance.GetMyInfo().lastStage, UpsightManager.NO_NOTIFICATION);
        UpsightEvent.ReportCustomEvent(UpsightConstants.SELL_ITEM + "." + itemId, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    // Gold gaining
    public static void LogGetGoldSellItem(int itemId, int count, int amount)
    {
        // The item id is both the name suffix and the Toast label. The wrappers below without an
        // id pass an empty label.
        LogGetGold(UpsightConstants.GET_GOLD_SELL_ITEM + "." + itemId, ToastAnalyticsObject.Category.GET_GOLD_SELL_ITEM, itemId.ToString(), amount);
    }

    public static void LogGetGoldSellEquip(int equipId, int amount)
    {
        LogGetGold(UpsightConstants.GET_GOLD_SELL_EQUIP + "." + equipId, ToastAnalyticsObject.Category.GET_GOLD_SELL_EQUIP, equipId.ToString(), amount);
    }

    public static void LogGetGoldQuest(int amount)
    {
        // This group of fixed-name wrappers differs only in which name and category pair it hands
        // to LogGetGold.
        LogGetGold(UpsightConstants.GET_GOLD_QUEST, ToastAnalyticsObject.Category.GET_GOLD_QUEST, string.Empty, amount);
    }

    public static void LogGetGoldAchievement(int amount)
    {
        LogGetGold(UpsightConstants.GET_GOLD_ACHIEVEMENT, ToastAnalyticsObject.Category.GET_GOLD_ACHIEVEMENT, string.Empty, amount);
    }

    public static void LogGetGoldMail(int amount)
    {
        LogGetGold(UpsightConstants.GET_GOLD_MAIL, ToastAnalyticsObject.Category.GET_GOLD_MAIL, string.Empty, amount);
    }

    public static void LogGetGoldAttendance(int amount)
    {
        LogGetGold(UpsightConstants.GET_GOLD_ATTENDANCE, ToastAnalyticsObject.Category.GET_GOLD_ATTENDANCE, string.Empty, amount);
    }

    public static void LogGetGoldEvent(int amount)
    {
        LogGetGold(UpsightConstants.GET_GOLD_EVENT, ToastAnalyticsObject.Category.GET_GOLD_EVENT, string.Empty, amount);
    }

    public static void LogGetGoldStageClear(int amount, int stage)
    {
        // The stage goes into both the Upsight name and the Toast label. Stage 9 gives
        // GET_GOLD_STAGE_CLEAR + ".9" with label "9".
        LogGetGold(UpsightConstants.GET_GOLD_STAGE_CLEAR + "." + stage, ToastAnalyticsObject.Category.GET_GOLD_STAGE_CLEAR, stage.ToString(), amount);
    }

    public static void LogGetGoldDungeonClear(int amount, int stage)
    {
        LogGetGold(UpsightConstants.GET_GOLD_DUNGEON_CLEAR + "." + stage, ToastAnalyticsObject.Category.GET_GOLD_DUNGEON_CLEAR, stage.ToString(), amount);
    }

    public static void LogGetGoldArena(int amount)
    {
        LogGetGold(UpsightConstants.GET_GOLD_ARENA, ToastAnalyticsObject.Category.GET_GOLD_ARENA, string.Empty, amount);
    }

    public static void LogGetGoldPvp(int amount)
    {
        LogGetGold(UpsightConstants.GET_GOLD_PVP, ToastAnalyticsObject.Category.GET_GOLD_PVP, string.Empty, amount);
    }

    public static void LogGetGoldSlotGame(int amount)
    {
        LogGetGold(UpsightConstants.GET_GOLD_SLOT_GAME, ToastAnalyticsObject.Category.GET_GOLD_SLOT_GAME, string.Empty, amount);
    }

    /// <summary>
    /// Mirror of LogUseGold for income. The trace uses TraceMoneyAcquisitionEtc, and the caller's
    /// label is kept.
    /// </summary>
    static void LogGetGold(string eventName, string category, string label, int amount)
    {
        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.TraceMoneyAcquisitionEtc(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          category + MakeClassStringForTrackerInQuest(),
                                          label,
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    // Cash gaining
    public static void LogGetCashPurchase(int productId, int count, int amount)
    {
        // The product id is both the name suffix and the label. The count argument is not
        // reported.
        LogGetCash(UpsightConstants.GET_CASH_PURCHASE + "." + productId, ToastAnalyticsObject.Category.GET_CASH_PURCHASE, productId.ToString(), amount);
    }

    public static void LogGetCashQuest(int amount, int value)
    {
        // Sends an extra VALUE event first, with the caller's value as the third argument, then
        // the standard cash gain. Amount 50 with value 3 yields GET_CASH_QUEST_VALUE (50, 3)
        // followed by GET_CASH_QUEST (50).
        UpsightEvent.ReportCustomEvent(UpsightConstants.GET_CASH_QUEST_VALUE, amount, value, UpsightManager.NO_NOTIFICATION);
        LogGetCash(UpsightConstants.GET_CASH_QUEST, ToastAnalyticsObject.Category.GET_CASH_QUEST, string.Empty, amount);
    }

    public static void LogGetCashAchievement(int amount, int value)
    {
        // Same two-step pattern as LogGetCashQuest, using the achievement constants.
        UpsightEvent.ReportCustomEvent(UpsightConstants.GET_CASH_ACHIEVEMENT_VALUE, amount, value, UpsightManager.NO_NOTIFICATION);
        LogGetCash(UpsightConstants.GET_CASH_ACHIEVEMENT, ToastAnalyticsObject.Category.GET_CASH_ACHIEVEMENT, string.Empty, amount);
    }

    public static void LogGetCashMail(int amount, int value)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GET_CASH_MAIL_VALUE, amount, value, UpsightManager.NO_NOTIFICATION);
        LogGetCash(UpsightConstants.GET_CASH_MAIL, ToastAnalyticsObject.Category.GET_CASH_MAIL, string.Empty, amount);
    }

    public static void LogGetCashAttendance(int amount, int value)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GET_CASH_ATTENDANCE_VALUE, amount, value, UpsightManager.NO_NOTIFICATION);
        LogGetCash(UpsightConstants.GET_CASH_ATTENDANCE, ToastAnalyticsObject.Category.GET_CASH_ATTENDANCE, string.Empty, amount);
    }

    public static void LogGetCashEvent(int amount, int value)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GET_CASH_EVENT_VALUE, amount, value, UpsightManager.NO_NOTIFICATION);
        LogGetCash(UpsightConstants.GET_CASH_EVENT, ToastAnalyticsObject.Category.GET_CASH_EVENT, string.Empty, amount);
    }

    public static void LogGetCashLevelUp(int amount, int value)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GET_CASH_LEVEL_UP_VALUE, amount, value, UpsightManager.NO_NOTIFICATION);
        LogGetCash(UpsightConstants.GET_CASH_LEVEL_UP, ToastAnalyticsObject.Category.GET_CASH_LEVEL_UP, string.Empty, amount);
    }

    public static void LogGetCashArena(int amount)
    {
        // The arena, pvp, 3vs3 and coupon wrappers skip the extra VALUE event and go straight to
        // LogGetCash.
        LogGetCash(UpsightConstants.GET_CASH_ARENA, ToastAnalyticsObject.Category.GET_CASH_ARENA, string.Empty, amount);
    }

    public static void LogGetCashPvp(int amount)
    {
        LogGetCash(UpsightConstants.GET_CASH_PVP, ToastAnalyticsObject.Category.GET_CASH_PVP, string.Empty, amount);
    }

    public static void LogGetCashPvp3vs3(int amount)
    {
        LogGetCash(UpsightConstants.GET_CASH_PVP33, ToastAnalyticsObject.Category.GET_CASH_PVP33, string.Empty, amount);
    }

    public static void LogGetCashCoupon(int amount)
    {
        LogGetCash(UpsightConstants.GET_CASH_COUPON, ToastAnalyticsObject.Category.GET_CASH_COUPON, string.Empty, amount);
    }

    /// <summary>
    /// Shared hard-currency income path. It adds the amount through ToastAnalyticsObject.AddJem,
    /// the counterpart of ConsumeJem in the spend path, then logs the tap event with the class
    /// suffix.
    /// </summary>
    static void LogGetCash(string eventName, string category, string label, int amount)
    {
        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.AddJem(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          category + MakeClassStringForTrackerInQuest(),
                                          label,
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    /// <summary>
    /// Like LogUseCashBuyPackage, this sends only the Upsight report and the AddJem trace, with no
    /// Toast LogEvent.
    /// </summary>
    public static void LogGetCashPackage(int count, int amount)
    {
        string eventName = UpsightConstants.GET_CASH_PACKAGE;

        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.AddJem(eventName, amount);
    }

    public static void LogGetCashItemCount(int itemId, int count)
    {
        // Reports only the count per item id to Upsight.
        UpsightEvent.ReportCustomEvent(UpsightConstants.GET_CASH_ITEM_COUNT + "." + itemId, count, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGetCashStageClear(int stage, int amount)
    {
        // The event name has no stage suffix, and the Toast category below has no class suffix.
        // The stage is kept only in the Toast label.
        string eventName = UpsightConstants.GET_CASH_STAGE_CLEAR;

        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.AddJem(eventName, amount);
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          ToastAnalyticsObject.Category.GET_CASH_STAGE_CLEAR,
                                          stage.ToString(),
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());
    }

    public static void LogSummonHero(int heroId, int count)
    {
        // The Upsight name carries the hero id with the count as the value. The Toast side gets
        // only the hero id through its own LogSummonHero.
        UpsightEvent.ReportCustomEvent(UpsightConstants.SUMMON_HERO + "." + heroId, count, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
        ToastAnalyticsObject.LogSummonHero(heroId);
    }

    public static void LogEquipHero(int slot, int heroId, int value)
    {
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_HERO,
                                          ToastAnalyticsObject.Category.EQUIP_HERO,
                                          ToastAnalyticsObject.Category.SLOT + slot,
                                          heroId.ToString(),
                                          ToastAnalyticsObject.NO_VALUE,
                                          GetPlayerFusionIdInQuest());

        // The name joins slot and hero: slot 2 and hero 15 give EQUIP_HERO_SLOT + ".2." + HERO +
        // "15". The caller's value is the reported number.
        UpsightEvent.ReportCustomEvent(UpsightConstants.EQUIP_HERO_SLOT + "." + slot + "." + UpsightConstants.HERO + heroId, value, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGainTicketFromMail(int amount)
    {
        // The source of the ticket is the label (FROM_MAIL here, FROM_DOCTOR below), and the
        // amount is the numeric value.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TICKET,
                                          ToastAnalyticsObject.Category.GAIN_TICKET,
                                          ToastAnalyticsObject.Category.FROM_MAIL,
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.GAIN_TICKET_FROM_MAIL, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogGainTicketFromDoctor(int amount)
    {
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TICKET,
                                          ToastAnalyticsObject.Category.GAIN_TICKET,
                                          ToastAnalyticsObject.Category.FROM_DOCTOR,
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());

        UpsightEvent.ReportCustomEvent(UpsightConstants.GAIN_TICKET_FROM_DOCTOR, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogSendTicket(int stage)
    {
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TICKET,
                                          ToastAnalyticsObject.Category.USE_TICKET,
                                          ToastAnalyticsObject.Category.SEND_TICKET,
                                          stage.ToString(),
                                          ToastAnalyticsObject.NO_VALUE,
                                          GetPlayerFusionIdInQuest());

        // The first event passes the stage as the third argument with GENERIC_EVENT as the value.
        // The second is a stage-free total, so each send adds to both.
        UpsightEvent.ReportCustomEvent(UpsightConstants.SEND_TICKET_STAGE, UpsightEvent.GENERIC_EVENT, stage, UpsightManager.NO_NOTIFICATION);
        UpsightEvent.ReportCustomEvent(UpsightConstants.SEND_TICKET, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogPlayTicket(int stage)
    {
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TICKET,
                                          ToastAnalyticsObject.Category.USE_TICKET,
                                          ToastAnalyticsObject.Category.PLAY_TICKET,
                                          stage.ToString(),
                                          ToastAnalyticsObject.NO_VALUE,
                                          GetPlayerFusionIdInQuest());

        // Same pair of events as LogSendTicket, under the PLAY_TICKET constants.
        UpsightEvent.ReportCustomEvent(UpsightConstants.PLAY_TICKET_STAGE, UpsightEvent.GENERIC_EVENT, stage, UpsightManager.NO_NOTIFICATION);
        UpsightEvent.ReportCustomEvent(UpsightConstants.PLAY_TICKET, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void LogFunnel(string step)
    {
        // The Split result always has at least one element. An empty step gives one empty piece,
        // so the Toast category is empty. A null step throws before anything is logged.
        string[] steps = step.Split(new char[] { UpsightConstants.FUNNEL_SEPARATOR });

        // With a single piece, that piece is the Toast category and the label is empty. With two
        // or more, the first two become category and label and the rest are dropped: "a",
        // separator, "b", separator, "c" gives category "a" and label "b".
        if (steps.Length == 1)
        {
            ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_FUNNEL,
                                              steps[0],
                                              string.Empty,
                                              string.Empty,
                                              ToastAnalyticsObject.NO_VALUE,
                                              GetPlayerFusionIdInQuest());
        } else
        {
            ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_FUNNEL,
                                              steps[0],
                                              steps[1],
                                              string.Empty,
                                              ToastAnalyticsObject.NO_VALUE,
                                              GetPlayerFusionIdInQuest());
        }

        // Upsight always gets the whole, unsplit step string appended to FUNNEL, so pieces that
        // Toast drops still appear in the Upsight name.
        UpsightEvent.ReportCustomEvent(UpsightConstants.FUNNEL + "." + step, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    #endregion

    /// <summary>
    /// A reward gave soft currency (PEB): Toast traces it as POINT, Upsight gets the amount.
    /// </summary>
    public static void LogEarnCurrencySoft(int amount)
    {
        // The same constant is both the trace key and the Upsight name. No Toast LogEvent is sent,
        // so neither class nor fusion id is attached.
        ToastAnalyticsObject.TraceMoneyAcquisitionEtc(UpsightConstants.EARN_CURRENCY_SOFT, amount);
        UpsightEvent.ReportCustomEvent(UpsightConstants.EARN_CURRENCY_SOFT, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    /// <summary>
    /// A reward gave hard currency (cash): Toast traces it as JEWEL, Upsight gets the amount.
    /// </summary>
    public static void LogEarnCurrencyHard(int amount)
    {
        // Goes through AddJem like the other hard-currency gains, but skips the tap event that
        // LogGetCash adds.
        ToastAnalyticsObject.AddJem(UpsightConstants.EARN_CURRENCY_HARD, amount);
        UpsightEvent.ReportCustomEvent(UpsightConstants.EARN_CURRENCY_HARD, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }
}
