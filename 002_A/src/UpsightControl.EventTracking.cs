/*
 * Turns game happenings into Upsight custom events. Nearly every method builds an event name from
 * an UpsightConstants prefix, often followed by "." and an id. It hands that name to
 * UpsightEvent.ReportCustomEvent with a value and a level, and uses UpsightEvent.GENERIC_EVENT in
 * either slot where the caller gives none. The only state the methods share is Instance, which
 * InitializeUpsight sets before starting the Kontagent session; ContentRewardRequest, the one
 * instance method, is reached through it. The mail and doctor gains go through LogGain, which
 * writes a Toast event first and then the Upsight one, and a store purchase goes through
 * LogPurchaseEvent.
 */
using UnityEngine;

/// <summary>
/// The Upsight reports that the rest of the game sends: each goes to Upsight as one custom event,
/// with an id in its name, a count or amount as its value and, where the caller has one, the
/// player's level or stage as its level.
/// </summary>
public partial class UpsightControl
{
    /// <summary>
    /// The control that Awake set up; the reward notices go through it.
    /// </summary>
    public static UpsightControl Instance { get; private set; }

    /// <summary>
    /// Starts the Kontagent session with this instance's key and debug flag, the same pair that
    /// OnApplicationPause restarts it with.
    /// </summary>
    void InitializeUpsight()
    {
        // Instance is static and assigned before the session call, so a second control that runs
        // this replaces the first as the target of reward notices.
        Instance = this;
        KontagentBinding.startSession(kontagentKey, kontagentDebugMode);
    }

    /// <summary>
    /// The platform calls this at each step of its start and login; only the step is logged.
    /// </summary>
    public static void ConfigureUpsight(string caller)
    {
        // Only a debug line is written; nothing reaches Upsight here, so repeated calls at any
        // step only add log lines.
        Logger.Instance.DE_LOG("ConfigureUpsight: " + caller);
    }

    /// <summary>
    /// This is an instance method, unlike the rest, so callers reach it through Instance. For
    /// example, reward 7 is reported as CONTENT_REWARD + ".7", with GENERIC_EVENT as both value and
    /// level.
    /// </summary>
    public void ContentRewardRequest(int rewardID)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.CONTENT_REWARD + "." + rewardID, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    /// <summary>
    /// A store purchase delivered by the platform: reported as LogPurchaseEvent reports it, with
    /// the product id as the Toast item.
    /// </summary>
    public static void ContentOnConsume(string productId, double price, string transactionId)
    {
        // The transaction id goes only into this log line and is not passed on to
        // LogPurchaseEvent.
        Logger.Instance.DE_LOG("ContentOnConsume: " + productId + ", " + price + ", " + transactionId);
        // productId is given twice, once as the product and once as the Toast item, and price
        // keeps its double value.
        LogPurchaseEvent(productId, price, productId);
    }

    /// <summary>
    /// The product id picks the name and the gem count is the value. For example, ("p1", 50)
    /// reports GET_CASH_PURCHASE + ".p1" with value 50 and GENERIC_EVENT as level.
    /// </summary>
    public static void ContentOnPurchase(string productId, int gemCount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.GET_CASH_PURCHASE + "." + productId, gemCount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void ContentUnlocked(int money, int stage)
    {
        // There is no id in the name, so every unlock shares CONTENT_UNLOCKED, with money as the
        // value and stage as the level.
        UpsightEvent.ReportCustomEvent(UpsightConstants.CONTENT_UNLOCKED, money, stage, UpsightManager.NO_NOTIFICATION);
    }

    /// <summary>
    /// A tracking code; logToast shows the event to a developer as it is sent.
    /// </summary>
    public static void DoTracking(string trackingID, bool logToast)
    {
        // logToast takes the slot that every other method here fills with
        // UpsightManager.NO_NOTIFICATION, so this is the only event whose caller picks the notice.
        UpsightEvent.ReportCustomEvent(UpsightConstants.TRACKING + "." + trackingID, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, logToast);
    }

    /// <summary>
    /// A tap, reported under the name the caller gives.
    /// </summary>
    public static void Action(string actionName)
    {
        // The name is used as given, with no prefix, so callers pass the whole event name.
        UpsightEvent.ReportCustomEvent(actionName, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void NotifyPushEnabled(bool on)
    {
        // A C# bool concatenates as "True" or "False", so the two possible names are PUSH_ENABLED
        // + ".True" and PUSH_ENABLED + ".False".
        UpsightEvent.ReportCustomEvent(UpsightConstants.PUSH_ENABLED + "." + on, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void Home26Check(int stage)
    {
        // Stage goes in the level slot and the value stays GENERIC_EVENT.
        UpsightEvent.ReportCustomEvent(UpsightConstants.HOME26_CHECK, UpsightEvent.GENERIC_EVENT, stage, UpsightManager.NO_NOTIFICATION);
    }

    // Characters and partners
    public static void AddCountNewCharacter(int byClass, int remainNumber)
    {
        // The class picks the name and the remaining count is the value. For example, (2, 5)
        // reports NEW_CHARACTER + ".2" with value 5.
        UpsightEvent.ReportCustomEvent(UpsightConstants.NEW_CHARACTER + "." + byClass, remainNumber, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void AddCountExCharacter(int byClass, int remainNumber)
    {
        // Same shape as AddCountNewCharacter, under EX_CHARACTER.
        UpsightEvent.ReportCustomEvent(UpsightConstants.EX_CHARACTER + "." + byClass, remainNumber, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void OnUSBuyPartner(int byClass, int stage)
    {
        // The US and JP partner purchases differ only in their prefix: the class goes in the name
        // and the stage in the level slot.
        UpsightEvent.ReportCustomEvent(UpsightConstants.US_BUY_PARTNER + "." + byClass, UpsightEvent.GENERIC_EVENT, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void OnJPBuyPartner(int byClass, int stage)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.JP_BUY_PARTNER + "." + byClass, UpsightEvent.GENERIC_EVENT, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPartnerEvolutionSuccessEvent(int kind, int total)
    {
        // The kind goes in the name and the total is the value; the exp transfer below has the
        // same shape.
        UpsightEvent.ReportCustomEvent(UpsightConstants.PARTNER_EVOLUTION_SUCCESS + "." + kind, total, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPartnerExpTransferSuccessEvent(int kind, int total)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PARTNER_EXP_TRANSFER_SUCCESS + "." + kind, total, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPartnerGrowthEvent(int partnerClass, int grade)
    {
        // The partner class is in the name and the grade is the value; TrackPartnerDispatch has
        // the same shape.
        UpsightEvent.ReportCustomEvent(UpsightConstants.PARTNER_GROWTH + "." + partnerClass, grade, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackPartnerDispatch(int partnerClass, int grade)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PARTNER_DISPATCH + "." + partnerClass, grade, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackAPPurchase(int itemType)
    {
        // Only the item type, in the name, tells purchases apart.
        UpsightEvent.ReportCustomEvent(UpsightConstants.AP_PURCHASE + "." + itemType, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackPebSkillTransferPurchase(int level, int skillID)
    {
        // The parameters list level first, but the name carries skillID and level goes to the
        // level slot. For example, (12, 300) reports PEB_SKILL_TRANSFER + ".300" with level 12;
        // the cash version matches.
        UpsightEvent.ReportCustomEvent(UpsightConstants.PEB_SKILL_TRANSFER + "." + skillID, UpsightEvent.GENERIC_EVENT, level, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackCashSkillTransferPurchase(int level, int skillID)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.CASH_SKILL_TRANSFER + "." + skillID, UpsightEvent.GENERIC_EVENT, level, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackCashGradeupMaterialItemPurchase(int itemCount)
    {
        // Item count is the value and the name has no id; the PEB version below matches.
        UpsightEvent.ReportCustomEvent(UpsightConstants.CASH_GRADEUP_MATERIAL, itemCount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackPebGradeupMaterialItemPurchase(int itemCount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PEB_GRADEUP_MATERIAL, itemCount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    // Stages
    public static void StartStagePC(int partnerClass, int mapID, int grade)
    {
        // The map id comes before the partner class in the name, though the parameters list the
        // class first. For example, (3, 10001, 2) reports STAGE_START_PC + ".10001.3" with value
        // 2.
        UpsightEvent.ReportCustomEvent(UpsightConstants.STAGE_START_PC + "." + mapID + "." + partnerClass, grade, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendStageFinish(int mapID)
    {
        // mapID is used both in the name and as the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.STAGE_FINISH + "." + mapID, mapID, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendStageRetry(int mapID)
    {
        // Same as SendStageFinish under STAGE_RETRY; the free and paid revivals below follow the
        // same shape.
        UpsightEvent.ReportCustomEvent(UpsightConstants.STAGE_RETRY + "." + mapID, mapID, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPlayerRevivalFree(int mapID)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.REVIVAL_FREE + "." + mapID, mapID, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPlayerRevivalPaid(int mapID)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.REVIVAL_PAID + "." + mapID, mapID, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackEventPotionUse(int itemID, int count)
    {
        // The potion's item id is in the name and the count used is the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.POTION_USE + "." + itemID, count, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void MissionLevelUpState(int byClass, int stage)
    {
        // The class is in the name and the stage goes in the level slot.
        UpsightEvent.ReportCustomEvent(UpsightConstants.MISSION_LEVEL_UP + "." + byClass, UpsightEvent.GENERIC_EVENT, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void MissionKillMoney(int killCount, int stage)
    {
        // Here the stage goes into the name and the kill count is the value, the reverse of the
        // stage-as-level events. For example, (30, 5) reports MISSION_KILL + ".5" with value 30.
        UpsightEvent.ReportCustomEvent(UpsightConstants.MISSION_KILL + "." + stage, killCount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void MissionFinishStages(int stage)
    {
        // The stage number appears both in the name and as the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.MISSION_FINISH + "." + stage, stage, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void GiveFusionReward(int fusionID, int itemCount)
    {
        // The fusion id is in the name and the item count is the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.FUSION_REWARD + "." + fusionID, itemCount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void UpsightDungeonStageClear(int mapID)
    {
        // The unlimited dungeon's clear and defeat follow SendStageFinish, with mapID in the name
        // and as the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_UNLIMITED_CLEAR + "." + mapID, mapID, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void UpsightDungeonStageDefeat(int mapID)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_UNLIMITED_DEFEAT + "." + mapID, mapID, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void DungeonUnlimitedFinish(int score)
    {
        // Every run shares one name and the score is the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.DUNGEON_UNLIMITED_FINISH, score, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackGameplay(int peb, int stage)
    {
        // As in MissionKillMoney, the stage is in the name and the peb amount is the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.GAMEPLAY + "." + stage, peb, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    // Arena
    public static void TrackPvPWin(int opponent)
    {
        // The opponent number is the value with no id in the name; TrackPvPLose has the same
        // shape.
        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP_WIN, opponent, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackPvPLose(int opponent)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PVP_LOSE, opponent, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackArenaPoints(int score)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.ARENA_POINTS, score, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    // Plasma fusion
    public static void AddCountSasabiFusion(int fusionID, int stage)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.SASABI_FUSION + "." + fusionID, UpsightEvent.GENERIC_EVENT, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void AddCountDoctorFusion(int position, int doctorLevel, int stage)
    {
        // Position is in the name, the doctor level is the value and the stage is the level, so
        // both slots are filled.
        UpsightEvent.ReportCustomEvent(UpsightConstants.DOCTOR_FUSION + "." + position, doctorLevel, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void RemainFusionMaterialCount(int usedPEB, int stage)
    {
        // From here to SendPlasmaFusionSuccessEvent, each event has a fixed name, the caller's
        // number as the value and the stage as the level.
        UpsightEvent.ReportCustomEvent(UpsightConstants.FUSION_MATERIAL_PEB, usedPEB, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendFusionItemPromoteByPlasmaEvent(int value, int stage)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.FUSION_ITEM_PROMOTE, value, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendFusionItemMakeByPlatinumIAPEvent(int price, int stage)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.FUSION_ITEM_MAKE_IAP, price, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPartsSmeltByPlasmaEvent(int value, int stage)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PARTS_SMELT, value, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPlasmaFusionSuccessEvent(int probability, int stage)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PLASMA_FUSION_SUCCESS, probability, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPlasmaFusionRewardEvent(int materialID)
    {
        // The material id alone tells these apart; the PEB and cash rewards below differ only in
        // prefix.
        UpsightEvent.ReportCustomEvent(UpsightConstants.PLASMA_FUSION_REWARD + "." + materialID, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPlasmaFusionRewardPEBEvent(int materialID)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PLASMA_FUSION_REWARD_PEB + "." + materialID, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void SendPlasmaFusionRewardCashEvent(int materialID)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PLASMA_FUSION_REWARD_CASH + "." + materialID, UpsightEvent.GENERIC_EVENT, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void TrackBuyPlasmaMaterial(int productID, int stage, int value)
    {
        // The parameters run productID, stage, value, but the call takes value before stage. For
        // example, (4, 7, 100) reports BUY_PLASMA_MATERIAL + ".4" with value 100 and level 7.
        UpsightEvent.ReportCustomEvent(UpsightConstants.BUY_PLASMA_MATERIAL + "." + productID, value, stage, UpsightManager.NO_NOTIFICATION);
    }

    public static void UpsightUseSkyOnItemUpgrade(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.USE_SKY_ITEM_UPGRADE, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    // Currencies
    public static void OnUSSpendContents(int shopID, int level, int price)
    {
        // Price is the value and level goes to the level slot. For example, (2, 15, 300) reports
        // US_SPEND_CONTENTS + ".2" with value 300 and level 15; gold and JP spends match.
        UpsightEvent.ReportCustomEvent(UpsightConstants.US_SPEND_CONTENTS + "." + shopID, price, level, UpsightManager.NO_NOTIFICATION);
    }

    public static void OnUSSpendGold(int shopID, int level, int price)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.US_SPEND_GOLD + "." + shopID, price, level, UpsightManager.NO_NOTIFICATION);
    }

    public static void OnJPSpendContents(int shopID, int level, int price)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.JP_SPEND_CONTENTS + "." + shopID, price, level, UpsightManager.NO_NOTIFICATION);
    }

    public static void OnTransaction(int amount)
    {
        // The transaction events below carry only an amount, under a fixed name.
        UpsightEvent.ReportCustomEvent(UpsightConstants.TRANSACTION, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void OnBlitzCoinTransaction(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.BLITZ_COIN_TRANSACTION, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void OnPaidTransaction(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PAID_TRANSACTION, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void PurchasePEB(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PURCHASE_PEB, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void UpdateUserProfileProperty_total_peb(int amount)
    {
        // The profile totals are sent as ordinary custom events, with the total as the value.
        UpsightEvent.ReportCustomEvent(UpsightConstants.PROFILE_TOTAL_PEB, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void UpdateUserProfileProperty_total_pc(int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.PROFILE_TOTAL_PC, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void RequestAchievementGoldReward(int achievementID, int amount)
    {
        // The achievement id is in the name and the reward amount is the value; the PEB and cash
        // rewards match.
        UpsightEvent.ReportCustomEvent(UpsightConstants.ACHIEVEMENT_GOLD + "." + achievementID, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void RequestAchievementPebReward(int achievementID, int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.ACHIEVEMENT_PEB + "." + achievementID, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    public static void RequestAchievementCashReward(int achievementID, int amount)
    {
        UpsightEvent.ReportCustomEvent(UpsightConstants.ACHIEVEMENT_CASH + "." + achievementID, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }

    /// <summary>
    /// The Gain family below reports as LogGainTicketFromMail and LogGainTicketFromDoctor do: one
    /// Toast event with the source as its action and one Upsight event.
    /// </summary>
    public static void LogGainGoldFromMail(int amount)
    {
        // The arguments are the Toast category, the Toast source, then the Upsight event name.
        LogGain(ToastAnalyticsObject.Category.GAIN_GOLD, ToastAnalyticsObject.Category.FROM_MAIL, UpsightConstants.GAIN_GOLD_FROM_MAIL, amount);
    }

    public static void LogGainGemFromMail(int amount)
    {
        // The gem gain is filed under GAIN_CASH and GAIN_CASH_FROM_MAIL.
        LogGain(ToastAnalyticsObject.Category.GAIN_CASH, ToastAnalyticsObject.Category.FROM_MAIL, UpsightConstants.GAIN_CASH_FROM_MAIL, amount);
    }

    public static void LogGainPebFromMail(int amount)
    {
        LogGain(ToastAnalyticsObject.Category.GAIN_PEB, ToastAnalyticsObject.Category.FROM_MAIL, UpsightConstants.GAIN_PEB_FROM_MAIL, amount);
    }

    public static void LogGainCashFromDoctor(int amount)
    {
        LogGain(ToastAnalyticsObject.Category.GAIN_CASH, ToastAnalyticsObject.Category.FROM_DOCTOR, UpsightConstants.GAIN_CASH_FROM_DOCTOR, amount);
    }

    public static void LogGainPEBFromDoctor(int amount)
    {
        LogGain(ToastAnalyticsObject.Category.GAIN_PEB, ToastAnalyticsObject.Category.FROM_DOCTOR, UpsightConstants.GAIN_PEB_FROM_DOCTOR, amount);
    }

    /// <summary>
    /// Writes the Toast event first and then the Upsight one, with the same amount in both.
    /// </summary>
    static void LogGain(string category, string source, string eventName, int amount)
    {
        // The fourth argument is an empty string, and the last is read from
        // GetPlayerFusionIdInQuest at the moment of logging.
        ToastAnalyticsObject.LogEvent(ToastAnalyticsObject.EVENT_TYPE_TAP,
                                          category,
                                          source,
                                          string.Empty,
                                          amount,
                                          GetPlayerFusionIdInQuest());

        // The amount is the value and GENERIC_EVENT is the level.
        UpsightEvent.ReportCustomEvent(eventName, amount, UpsightEvent.GENERIC_EVENT, UpsightManager.NO_NOTIFICATION);
    }
}
