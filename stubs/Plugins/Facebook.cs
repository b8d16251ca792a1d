// Stand-in for the Facebook SDK for Unity: a sign-in and social service, so nothing is sent. Each call is accepted
// and logged; initialising completes at once, nobody is logged in, and a request answers as not sent.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary>Answers a request with the error text (no one is logged in here).</summary>
    public delegate void FacebookDelegate(string error);
}

public static class FB
{
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
    {
        Debug.Log("[Facebook stand-in] Init");
        if (onInitComplete != null) onInitComplete();
    }

    public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients,
        string data, string title, FacebookDelegate callback)
    {
        Debug.Log("[Facebook stand-in] AppRequest \"" + message + "\" not sent: not logged in");
        if (callback != null) callback("not logged in");
    }

    public static class AppEvents
    {
        public static void LogEvent(string logEvent, float valueToSum, Dictionary<string, object> parameters = null)
        {
            Debug.Log("[Facebook stand-in] LogEvent " + logEvent + " " + valueToSum + Describe(parameters));
        }

        public static void LogPurchase(float logPurchase, string currency)
        {
            Debug.Log("[Facebook stand-in] LogPurchase " + logPurchase + " " + currency);
        }

        static string Describe(Dictionary<string, object> parameters)
        {
            if (parameters == null) return "";
            var parts = new List<string>();
            foreach (var p in parameters) parts.Add(p.Key + "=" + p.Value);
            return " {" + string.Join(", ", parts) + "}";
        }
    }
}
