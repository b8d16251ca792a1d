using UnityEngine;
using Toast.Analytics;

/// <summary>
/// Static entry points do nothing until Start has initialized the SDK, because mEnable stays false
/// until then.
/// </summary>
public class ToastAnalyticsObject : MonoBehaviour
{
	public const	bool			useUserId					= true;
	private static	bool			mEnable						= false;

	/// <summary>
	/// When isGstar is set, analytics is never initialized and mEnable stays false, so every static
	/// call below returns early.
	/// </summary>
	void Start()
	{
		// gstar SDK ignore analytics
		if( AbstractSingleton<MainManager>.Instance.isGstar ){ return; }
		
		// Initialize game analytics SDK
        // You must put the values obtained from console or store file in the value (To use the Web launcher, you must create a client ID, client key, and API URL)
        int err = GameAnalytics.initializeSdk( "0", "0", "0", LauncherPath.web_launcher );
		
		// On failure this returns before mEnable is set, so the static methods stay no-ops for the
		// rest of the session.
		if( err != 0 ) {
			// If err is non-zero, the SDK initialization has failed.
            AbstractSingleton<Logger>.Instance.DE_LOG("Toast analytics initialize failed :" + err);
			return;
		}
		// SDK initialization is completed
		trackUserId();

		// Send activation event
		err = GameAnalytics.traceActivation();
        GameAnalytics.setCampaignListener(new MyCampaignListener());
        // This is set last so that no static method reaches the SDK before the user id and
        // campaign listener are in place.
        mEnable = true;
        Debug.Log("Toast analytics initialize ok");
	}
    public static void trackUserId()
    {
        Debug.Log("ToastAnalyticsObject track user id");
        int err = GameAnalytics.setUserId(AbstractSingleton<MainManager>.Instance.platform.MemberNo, useUserId);
    }
	// For all the activities in our application to support the game analytics campaign
	void OnApplicationPause( bool paused )
	{
		// gstar SDK ignore analytics
		if( AbstractSingleton<MainManager>.Instance.isGstar ){ return; }
		
		// A pause sends a deactivation and a resume sends an activation again, so sessions are
		// split around time spent in the background.
		if( paused )
		{
			var err = GameAnalytics.traceDeactivation();
		}
		else
		{
			var err = GameAnalytics.traceActivation();
		}
	}
	public static int getFusionID()
	{
		return Network.Instance.GetMyInfo().fusion_id;
	}
	
	// Campaign
	public static bool isAdsAvailable()
	{
		// Until the SDK is enabled, callers see no promotion and get an empty image path, so no
		// banner is shown.
		if( false == mEnable ){ return false; }
		return GameAnalytics.isPromotionAvailable();
	}
	
	public static string bannerAdsPath()
	{
		if( false == mEnable ){ return string.Empty; }
		return GameAnalytics.getPromotionButtonImagePath();
	}

	public static void onClickAds()
	{
		if( false == mEnable ){ return; }
		int err = GameAnalytics.launchPromotionPage();
	}

	// Monetization Analytics
	
	public static void PurchaseIAP( string id, float price )
	{
		if( !mEnable ){ return; }
		// FSN and FT builds never report purchases, even when analytics is enabled.
		if ( Definitions.IsFSNBuild() || Definitions.IsFTBuild() ){ return; }
		int fusion_id = getFusionID();
        if (Logger.ENABLE_LOG)
		{
            AbstractSingleton<Logger>.Instance.DE_LOG("traceFiatPurchase=" + id + "," + price + "," + fusion_id );
		}
        // The same price is sent in both amount fields, and the currency is always reported as
        // USD.
        int err = GameAnalytics.tracePurchase(id, price, price, "USD", fusion_id);
	}
	
	public static void TraceMoneyConsumptionEtc( string reason, int jewel )
	{
		if( !mEnable ){ return; }

		int fusion_id = getFusionID();
        if (Logger.ENABLE_LOG)
		{
            AbstractSingleton<Logger>.Instance.DE_LOG("traceMoneyConsumption=POINT," + jewel + "," + reason );
		}
		// "POINT" and "JEWEL" keep the two in-game currencies apart in the consumption and
		// acquisition reports.
		int err = GameAnalytics.traceMoneyConsumption( reason, "POINT", jewel, fusion_id );
	}
	
	public static void ConsumeJem( string reason, int jem )
	{
		int fusion_id = getFusionID();
        if (Logger.ENABLE_LOG)
		{
            AbstractSingleton<Logger>.Instance.DE_LOG("traceMoneyConsumption=JEWEL," + jem + "," + reason );
		}
		int err = GameAnalytics.traceMoneyConsumption( reason, "JEWEL", jem, fusion_id );
	}
	
	public static void TraceMoneyAcquisitionEtc( string reason, int jewel )
	{
		if( !mEnable ){ return; }

		int fusion_id = getFusionID();
        if (Logger.ENABLE_LOG)
		{
            AbstractSingleton<Logger>.Instance.DE_LOG("traceMoneyAcquisition=POINT," + jewel + "," + reason );
		}
		int err = GameAnalytics.traceMoneyAcquisition( reason, "POINT", jewel, fusion_id );
	}
	
	public static void AddJem( string reason, int jem )
	{
		if( !mEnable ){ return; }

		int fusion_id = getFusionID();
        if (Logger.ENABLE_LOG)
		{
            AbstractSingleton<Logger>.Instance.DE_LOG("traceMoneyAcquisition=JEWEL," + jem + "," + reason );
		}
		int err = GameAnalytics.traceMoneyAcquisition( reason, "JEWEL", jem, fusion_id );
	}
	
	// change of level
	public static void LevelUp( int level )
	{
		if( !mEnable ){ return; }

        if (Logger.ENABLE_LOG)
		{
            AbstractSingleton<Logger>.Instance.DE_LOG("LevelUp = " + level);
		}
		int err = GameAnalytics.traceLevelUp( level );
	}
	// friend count change
	public static void FriendCountChange( int count )
	{
		if( !mEnable ){ return; }

        if (Logger.ENABLE_LOG)
		{
            AbstractSingleton<Logger>.Instance.DE_LOG("traceFriendCount = " + count);
		}
		int err = GameAnalytics.traceFriendCount( count );
	}
	
	// Custom Event ------------------------
	// General User Event : Log Event Parameter Min 4byte, Max 20byte (only number)
	public static void LogEvent( string eventType, string eventCode, string param1, string param2, int value, int level )
	{
		if( !mEnable )
		{
			return;
		}

		// The return value is not 0 value, an error has occurred
		// Check the logs after checking again about possible parameters or configure the SDK.
		
		// If you send more than 1000 times in eventCode for 1 hour time could be false
		// Please use this with event classification and exactly necessary production point only.
        // gstar SDK ignore analytics
        if ( AbstractSingleton<MainManager>.Instance.isGstar || value < 0 )
        {
			return;
		}
		
		if( Logger.ENABLE_LOG )
		{
            AbstractSingleton<Logger>.Instance.DE_LOG("LogEvent(" + eventType + "," + eventCode + "," + param1 + "," + param2 + "," + value + "," + level);
		}

		int err = GameAnalytics.traceEvent( eventType, eventCode, param1, param2, value, level );
	}
	// ----------------------------

	void Update()
	{
	}

    public class MyCampaignListener : CampaignListener
    {
        public void OnCampaignVisibilityChanged(string adspaceName, bool show)
        {
        }
        public void OnCampaignLoadSuccess(string adspaceName)
        {
        }
        public void OnCampaignLoadFail(string adspaceName, int errorCode, string errorMessage)
        {
        }
        public void OnMissionComplete(System.Collections.Generic.List<string> missionList)
        {
            // Each completed mission is sent to the game server as its own request, tagged as a
            // GAME_ANALYTICS mission.
            for (var i = 0; i < missionList.Count; ++i)
            {
                Network.Instance.SendCampaignCheckMission((byte)Network.MissionType.GAME_ANALYTICS, missionList[i], null);
            }
        }
        public void OnPromotionVisibilityChanged(bool show)
        {
        }
    }
}
