// Stand-ins for the ad and install-tracking SDKs the game reports to: AdX tracking (dk.tactile.gdxads) and TNK
// ads. They are ad services, so nothing is sent: each call is accepted and written to the log.
using UnityEngine;

namespace dk.tactile.gdxads
{
    public static class AdXTracking
    {
        public static void reportAppOpen(string clientId, string appleId) { Debug.Log("[AdX stand-in] reportAppOpen"); }

        public static void SendAdXEvent(string clientId, string eventName, string data, string currency)
        {
            Debug.Log("[AdX stand-in] SendAdXEvent " + eventName + " " + data + " " + currency);
        }
    }
}

namespace TnkAd
{
    public class Plugin
    {
        public static readonly Plugin Instance = new Plugin();

        public void applicationStarted() { Debug.Log("[TnkAd stand-in] applicationStarted"); }
    }
}
