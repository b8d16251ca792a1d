// Stand-ins for the analytics SDKs the game reports to: TOAST Analytics (Toast.Analytics), Kontagent and Upsight.
// Nothing is sent anywhere: each call is accepted and written to the log, and the SDK answers "no error" (0).
// No promotion or campaign is ever available.
using System.Collections.Generic;
using UnityEngine;

namespace Toast.Analytics
{
    /// <summary>Where the promotion pages open.</summary>
    public enum LauncherPath { web_launcher }

    /// <summary>What the SDK tells the game about its campaigns.</summary>
    public interface CampaignListener
    {
        void OnCampaignVisibilityChanged(string adspaceName, bool show);
        void OnCampaignLoadSuccess(string adspaceName);
        void OnCampaignLoadFail(string adspaceName, int errorCode, string errorMessage);
        void OnMissionComplete(List<string> missionList);
        void OnPromotionVisibilityChanged(bool show);
    }

    public static class GameAnalytics
    {
        static int Trace(string call)
        {
            Debug.Log("[Toast Analytics stand-in] " + call);
            return 0;
        }

        public static int initializeSdk(string appId, string companyId, string appVersion, LauncherPath launcherPath)
        {
            return Trace("initializeSdk(" + appId + ", " + companyId + ", " + appVersion + ", " + launcherPath + ")");
        }

        public static int setUserId(string userId, bool useCampaignOrPromotion) { return Trace("setUserId(" + userId + ", " + useCampaignOrPromotion + ")"); }

        public static int setCampaignListener(CampaignListener listener) { return Trace("setCampaignListener"); }

        public static int traceActivation() { return Trace("traceActivation"); }

        public static int traceDeactivation() { return Trace("traceDeactivation"); }

        public static bool isPromotionAvailable() { return false; }

        public static string getPromotionButtonImagePath() { return string.Empty; }

        public static int launchPromotionPage() { return Trace("launchPromotionPage: no promotion"); }

        public static int tracePurchase(string itemCode, float payment, float unitCost, string currency, int level)
        {
            return Trace("tracePurchase(" + itemCode + ", " + payment + ", " + unitCost + ", " + currency + ", " + level + ")");
        }

        public static int traceMoneyConsumption(string usageCode, string type, int amount, int level)
        {
            return Trace("traceMoneyConsumption(" + usageCode + ", " + type + ", " + amount + ", " + level + ")");
        }

        public static int traceMoneyAcquisition(string usageCode, string type, int amount, int level)
        {
            return Trace("traceMoneyAcquisition(" + usageCode + ", " + type + ", " + amount + ", " + level + ")");
        }

        public static int traceLevelUp(int level) { return Trace("traceLevelUp(" + level + ")"); }

        public static int traceFriendCount(int friendCount) { return Trace("traceFriendCount(" + friendCount + ")"); }

        public static int traceEvent(string eventType, string eventCode, string param1, string param2, int value, int level)
        {
            return Trace("traceEvent(" + eventType + ", " + eventCode + ", " + param1 + ", " + param2 + ", " + value + ", " + level + ")");
        }
    }
}

public static class KontagentBinding
{
    public static void startSession(string apiKey, bool debugMode) { Debug.Log("[Kontagent stand-in] startSession"); }

    public static void stopSession() { Debug.Log("[Kontagent stand-in] stopSession"); }

    public static void revenueTracking(int value, Dictionary<string, string> optionalParams)
    {
        Debug.Log("[Kontagent stand-in] revenueTracking " + value + Describe(optionalParams));
    }

    public static void customEvent(string eventName, Dictionary<string, string> optionalParams)
    {
        Debug.Log("[Kontagent stand-in] customEvent " + eventName + Describe(optionalParams));
    }

    static string Describe(Dictionary<string, string> values)
    {
        if (values == null) return "";
        var parts = new List<string>();
        foreach (var p in values) parts.Add(p.Key + "=" + p.Value);
        return " {" + string.Join(", ", parts) + "}";
    }
}

public static class UpsightManager
{
    /// <summary>Report an event without showing the developer a notice of it.</summary>
    public const bool NO_NOTIFICATION = false;
}
