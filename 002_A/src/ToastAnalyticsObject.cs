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
		if( !mEnable ){ return; }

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

	// Event types, categories and the empty value of the custom events that UpsightControl sends
	// through LogEvent. A category is usually followed by the player's class; ID, SELECT, CHOICE
	// and SLOT are prefixes of a number.
	public const string EVENT_TYPE_DUNGEON = "DUNGEON";
	public const string EVENT_TYPE_FUNNEL = "FUNNEL";
	public const string EVENT_TYPE_HERO = "HERO";
	public const string EVENT_TYPE_PVP = "PVP";
	public const string EVENT_TYPE_SHOP = "SHOP";
	public const string EVENT_TYPE_START = "START";
	public const string EVENT_TYPE_TAP = "TAP";
	public const string EVENT_TYPE_TICKET = "TICKET";
	public const string EVENT_TYPE_USER = "USER";

	/// <summary>
	/// An event with no value; LogEvent drops only negative values, so this one is sent.
	/// </summary>
	public const int NO_VALUE = 0;

	public static class Category
	{
		public const string CHOICE = "CHOICE_";
		public const string END_STAGE = "END_STAGE";
		public const string EQUIP_HERO = "EQUIP_HERO";
		public const string FAIL_DUNGEON = "FAIL_DUNGEON";
		public const string FROM_DOCTOR = "FROM_DOCTOR";
		public const string FROM_MAIL = "FROM_MAIL";
		public const string GAIN_CASH = "GAIN_CASH";
		public const string GAIN_GOLD = "GAIN_GOLD";
		public const string GAIN_PEB = "GAIN_PEB";
		public const string GAIN_TICKET = "GAIN_TICKET";
		public const string GET_CASH_ACHIEVEMENT = "GET_CASH_ACHIEVEMENT";
		public const string GET_CASH_ARENA = "GET_CASH_ARENA";
		public const string GET_CASH_ATTENDANCE = "GET_CASH_ATTENDANCE";
		public const string GET_CASH_COUPON = "GET_CASH_COUPON";
		public const string GET_CASH_EVENT = "GET_CASH_EVENT";
		public const string GET_CASH_LEVEL_UP = "GET_CASH_LEVEL_UP";
		public const string GET_CASH_MAIL = "GET_CASH_MAIL";
		public const string GET_CASH_PURCHASE = "GET_CASH_PURCHASE";
		public const string GET_CASH_PVP = "GET_CASH_PVP";
		public const string GET_CASH_PVP33 = "GET_CASH_PVP33";
		public const string GET_CASH_QUEST = "GET_CASH_QUEST";
		public const string GET_CASH_STAGE_CLEAR = "GET_CASH_STAGE_CLEAR";
		public const string GET_GOLD_ACHIEVEMENT = "GET_GOLD_ACHIEVEMENT";
		public const string GET_GOLD_ARENA = "GET_GOLD_ARENA";
		public const string GET_GOLD_ATTENDANCE = "GET_GOLD_ATTENDANCE";
		public const string GET_GOLD_DUNGEON_CLEAR = "GET_GOLD_DUNGEON_CLEAR";
		public const string GET_GOLD_EVENT = "GET_GOLD_EVENT";
		public const string GET_GOLD_MAIL = "GET_GOLD_MAIL";
		public const string GET_GOLD_PVP = "GET_GOLD_PVP";
		public const string GET_GOLD_QUEST = "GET_GOLD_QUEST";
		public const string GET_GOLD_SELL_EQUIP = "GET_GOLD_SELL_EQUIP";
		public const string GET_GOLD_SELL_ITEM = "GET_GOLD_SELL_ITEM";
		public const string GET_GOLD_SLOT_GAME = "GET_GOLD_SLOT_GAME";
		public const string GET_GOLD_STAGE_CLEAR = "GET_GOLD_STAGE_CLEAR";
		public const string ID = "ID_";
		public const string PLAY_TICKET = "PLAY_TICKET";
		public const string SELECT = "SELECT_";
		public const string SEND_TICKET = "SEND_TICKET";
		public const string SLOT = "SLOT_";
		public const string START_DUNGEON = "START_DUNGEON";
		public const string START_PVP = "START_PVP";
		public const string START_PVP_2_2 = "START_PVP_2_2";
		public const string SUMMON_HERO = "SUMMON_HERO";
		public const string USER_CHARACTER = "USER_CHARACTER";
		public const string USER_COURSE = "USER_COURSE";
		public const string USE_CASH_BUY_GOLD = "USE_CASH_BUY_GOLD";
		public const string USE_CASH_BUY_ITEM = "USE_CASH_BUY_ITEM";
		public const string USE_CASH_BUY_STAMINA = "USE_CASH_BUY_STAMINA";
		public const string USE_CASH_CONTINUE = "USE_CASH_CONTINUE";
		public const string USE_CASH_REFRESH = "USE_CASH_REFRESH";
		public const string USE_CASH_REVIVE = "USE_CASH_REVIVE";
		public const string USE_GOLD_BUY_EQUIP = "USE_GOLD_BUY_EQUIP";
		public const string USE_GOLD_BUY_ITEM = "USE_GOLD_BUY_ITEM";
		public const string USE_GOLD_ENCHANT = "USE_GOLD_ENCHANT";
		public const string USE_GOLD_EXPAND = "USE_GOLD_EXPAND";
		public const string USE_GOLD_REFRESH = "USE_GOLD_REFRESH";
		public const string USE_GOLD_RESET = "USE_GOLD_RESET";
		public const string USE_GOLD_REVIVE = "USE_GOLD_REVIVE";
		public const string USE_GOLD_SKILL = "USE_GOLD_SKILL";
		public const string USE_GOLD_UPGRADE = "USE_GOLD_UPGRADE";
		public const string USE_TICKET = "USE_TICKET";
		public const string WIN_SLOT_GAME = "WIN_SLOT_GAME";
	}

	public static void LogSummonHero( int heroId )
	{
		LogEvent( EVENT_TYPE_HERO, Category.SUMMON_HERO, heroId.ToString(), string.Empty, NO_VALUE, getFusionID() );
	}
}
