/*
 * A Unity component that sends game milestones to several tracking back ends. These are AdX events
 * sent with the configured client ID, Upsight custom events with the same fixed key/value pairs,
 * events and counters through MainManager's osFunctions, and a session-log entry through
 * logComplete. Awake reports the app open first. Start records the time that reportAcieved later
 * uses to place an achievement in an elapsed-time bucket, and sends the first-easy-quiz reports
 * only when MainManager says the event is new. The public report methods are independent entry
 * points; most follow a log, AdX, Upsight, logComplete order, while the AdMob, store-level and
 * value reports reach only some targets.
 */
using UnityEngine;
using dk.tactile.gdxads;


public class AdXManager : MonoBehaviour {


	/// <summary>
	/// Used by every AdX send in this class, starting with the app-open report in Awake.
	/// </summary>
	public string CLIENTID; 			//Your AdX Client ID
	public string APPLEITUNESID;		//Your AdX Apple ID
	
	
	
	/// <summary>
	/// Set in Start from MainManager's clock; reportAcieved subtracts it, so a call before Start
	/// measures against the default of zero.
	/// </summary>
	float startTime;

	/// <summary>
	/// Awake runs before Start on this object, so the app-open report goes out before the
	/// first-quiz check and before startTime is set.
	/// </summary>
	void Awake()
	{
		Logger.Instance.DE_LOG ("11-03 AF D1 19-11");
		AdXTracking.reportAppOpen(CLIENTID, APPLEITUNESID);
	}

	/// <summary>
	/// Writes one session-log entry under the "Ads" category; most callers pass the same event name
	/// they sent to AdX or Upsight, so the entries line up across back ends.
	/// </summary>
	void logComplete(string adname)
	{
		ToastAnalyticsObject.LogEvent (TrackingConstants.SessionLog.SessionLogEvent, "Ads", adname, string.Empty,TrackingConstants.GA.GACategory1,TrackingConstants.GA.GACategory2);
	}

	// Use this for initialization
	void Start () {
		// Captured before the first-time check so the reference time is set whichever branch
		// follows.
		startTime = AbstractSingleton<MainManager>.Instance.GetTime();

		TnkAd.Plugin.Instance.applicationStarted();

		AbstractSingleton<MainManager>.Instance.osFunctions.AdWordsConversionStart (true);
		// Only on the first occurrence are the AdX, Upsight and session-log reports sent. Both
		// branches send one osFunctions event, so that back end sees the played and not-played
		// cases alike.
		if(AbstractSingleton<MainManager>.Instance.IsFirstTimeEvent(AdXEventConstants.FirstEasyQuizPlayed))
		{



			Logger.Instance.DE_LOG ("First easy quiz played event_GA");
			AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.FirstEasyQuizPlayed, string.Empty, string.Empty);



			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightFirstEasyQuizPlayedEvent, TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);



			AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent(AdXEventConstants.FirstEasyQuizPlayedAdWord);

			logComplete(AdXEventConstants.FirstEasyQuizPlayed);
		}
		else
		{
			AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent(AdXEventConstants.FirstEasyQuizNotPlayedAdWord);
		}
	}

	/// <summary>
	/// No first-time check is made here, so callers decide when this milestone applies; it reaches
	/// AdX, Upsight and the session log but not osFunctions.
	/// </summary>
	public void reportIsoAdX()
	{
		Logger.Instance.DE_LOG ("First ISO played event_AdX");
		AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.FirstISOPlayed, string.Empty, string.Empty);

		UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightFirstIsoPlayedEvent, TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		logComplete(AdXEventConstants.FirstISOPlayed);


	}


	/// <summary>
	/// Unlike the ISO report, this also sends an osFunctions event and increments a named counter
	/// with the value "0" and an empty third argument.
	/// </summary>
	public void reportCrossPromoAt1minAdX()
	{
		Logger.Instance.DE_LOG ("cross promo at 1 min played event_AdX");
		AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.CrossPromoAt1min, string.Empty, string.Empty);

		UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightCrossPromoAt1minEvent, TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent(TrackingConstants.CrossPromo.AdX1MinCompleted);
		AbstractSingleton<MainManager>.Instance.osFunctions.IncrementName(TrackingConstants.CrossPromo.AdX1MinCompletedKey, "0", string.Empty);
		logComplete(AdXEventConstants.CrossPromoAt1min);
	}

	/// <summary>
	/// Same five steps as reportCrossPromoAt1minAdX, using the more-games constants.
	/// </summary>
	public void reportCrossPromoMoreGames()
	{
		Logger.Instance.DE_LOG ("cross promo more games event_AdX");
		AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.CrossPromoMoreGames, string.Empty, string.Empty);

		UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightCrossPromoMoreGamesEvent, TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent(TrackingConstants.CrossPromo.AdXMoreGames);
		AbstractSingleton<MainManager>.Instance.osFunctions.IncrementName(TrackingConstants.CrossPromo.AdXMoreGamesKey, "0", string.Empty);
		logComplete(AdXEventConstants.CrossPromoMoreGames);
	}

	/// <summary>
	/// Adds the IOS suffix when Preference.GetPlatform returns the nested IOS constant (1) and the
	/// Android suffix for any other value, including unexpected ones. The result is always the
	/// input followed by exactly one suffix.
	/// </summary>
	private string checkIOS(string eventName)
	{
		int target = Preference.GetPlatform();
		if (target == Util.PLATFORMTYPE.IOS)
		{
			eventName += AdXEventConstants.IOS;
		}
		else
		{
			eventName += AdXEventConstants.Android;
		}
		return eventName;
	}
	/// <summary>
	/// A null or empty name sends nothing. With reportIos true the name gets a platform suffix
	/// first, and AdX, Upsight (after UpsightEventPrefix) and the session log all receive that
	/// suffixed name.
	/// </summary>
	public void reportEvent(string eventName, bool reportIos = false)
	{
		if (!string.IsNullOrEmpty(eventName))
		{
			if (reportIos)
			{
				eventName = checkIOS(eventName);
			}
			Logger.Instance.DE_LOG(AdXEventConstants.Event + eventName);
			AdXTracking.SendAdXEvent(CLIENTID, eventName, string.Empty, string.Empty);

			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightEventPrefix + eventName,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
			logComplete(eventName);
		}
	}
	/// <summary>
	/// Like reportEvent but without the AdX send or platform suffix; the debug line uses the
	/// VideoComplete prefix instead.
	/// </summary>
	public void reportVideo(string eventName)
	{
		if (!string.IsNullOrEmpty(eventName))
		{
			Logger.Instance.DE_LOG(AdXEventConstants.VideoComplete + eventName);

			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightEventPrefix + eventName,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
			logComplete(eventName);
		}
	}



	/// <summary>
	/// The Achieved name always gets the platform suffix. After the AdX and prefixed Upsight
	/// reports, the time since Start picks one duration-bucket Upsight event. Then osFunctions gets
	/// a fixed "CrossPromoComplete" event and the session log gets the suffixed name.
	/// </summary>
	public void reportAcieved()
	{
		string eventName = checkIOS (AdXEventConstants.Achieved);
		Logger.Instance.DE_LOG ("This is time " + eventName);
		AdXTracking.SendAdXEvent(CLIENTID, eventName, string.Empty, string.Empty);
		UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightEventPrefix + eventName,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		float timeOfPlay = AbstractSingleton<MainManager>.Instance.GetTime() - startTime;
		Logger.Instance.DE_LOG ("This is time " + timeOfPlay);
		// Bounds are inclusive and checked in ascending order, so the first match wins. For
		// example, 60 maps to the 1-minute event, 61 to the 2-minute one, 250 to the 5-minute one,
		// and anything above 1500 to the 25-plus event. A negative difference also lands in the
		// first bucket.
		if (timeOfPlay <= 60)
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin1Event,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}
		else if (timeOfPlay <= 120)
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin2Event,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}
		else if (timeOfPlay <= 180)
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin3Event,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}
		else if (timeOfPlay <= 300)
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin5Event,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}
		else if (timeOfPlay <= 600)
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin10Event,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}
		else if (timeOfPlay <= 900)
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin15Event,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}
		else if (timeOfPlay <= 1200)
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin20Event,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}
		else if (timeOfPlay <= 1500)
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin25Event,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}
		else
		{
			UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightInMin25PlusEvent,TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		}


		AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent ("CrossPromoComplete");
		logComplete(eventName);

	}
	/// <summary>
	/// Reaches AdX, Upsight and the session log only, with no osFunctions event.
	/// </summary>
	public void reportLowAchievementHomeScreenShown(){
		Logger.Instance.DE_LOG ("Low Achievement HomeScreen shown");
		AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.LowAchievementHomeScreenView, string.Empty, string.Empty);
		UpsightEvent.ReportCustomEvent(AdXEventConstants.UpsightLowAchievementHomeScreenViewEvent, TrackingConstants.AppsFlyer.AppsFlyerEventKey1, TrackingConstants.AppsFlyer.AppsFlyerEventValue1,TrackingConstants.AppsFlyer.AppsFlyerEventKey2);
		logComplete(AdXEventConstants.LowAchievementHomeScreenView);
	}

	/// <summary>
	/// The three AdMob reports reach osFunctions only: one event plus an increment of the shared
	/// ShowedAdmobKey counter. The second argument (interstitial, video or rewarded constant) tells
	/// them apart.
	/// </summary>
	public void reportAdMobInterstitialShowSuccessful()
	{
		Logger.Instance.DE_LOG ("Adx: Admob Int Show success");
		AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent(TrackingConstants.Country.ShowedIntAdmob);
		AbstractSingleton<MainManager>.Instance.osFunctions.IncrementName(TrackingConstants.Country.ShowedAdmobKey, TrackingConstants.Country.AdmobInt, string.Empty);
	}

	public void reportAdMobVideoShowSuccessful()
	{
		Logger.Instance.DE_LOG ("Adx: Admob Video Show success");
		AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent(TrackingConstants.Country.ShowedVidAdmob);
		AbstractSingleton<MainManager>.Instance.osFunctions.IncrementName(TrackingConstants.Country.ShowedAdmobKey, TrackingConstants.Country.AdmobVid, string.Empty);
	}

	public void reportAdMobRewardedShowSuccessful()
	{
		Logger.Instance.DE_LOG ("Adx: Admob Rewarded Show success");
		AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent(TrackingConstants.Country.ShowedRwdAdmob);
		AbstractSingleton<MainManager>.Instance.osFunctions.IncrementName(TrackingConstants.Country.ShowedAdmobKey, TrackingConstants.Country.AdmobRwd, string.Empty);
	}

	/// <summary>
	/// AdX only; no Upsight, osFunctions or session-log report is made for this level.
	/// </summary>
	public void reportGalaxySKReached()
	{
		Logger.Instance.DE_LOG ("reportGalaxySKReached _Adx");
		AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.galaxySKLevel, string.Empty, string.Empty);
	}

	/// <summary>
	/// Same AdX-only pattern as the galaxy report, using the amazon level constant.
	/// </summary>
	public void reportamazonSKReached()
	{
		Logger.Instance.DE_LOG ("reportamazonSKReached _Adx");
		AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.amazonSKLevel, string.Empty, string.Empty);
	}


	/// <summary>
	/// The AdX value is the load time rounded to three decimals with the load-time unit, so 1.23456
	/// becomes "1.235", with the decimal separator set by the current culture. The osFunctions
	/// counter instead gets the unrounded loadingTime.ToString() and the game mode as its third
	/// argument.
	/// </summary>
	public void reportGAEvents(double loadingTime, string GAMEMODE)
	{
		string formattedPreloadTime = string.Format ("{0:0.000}", loadingTime); //to 3 decimal places
		Logger.Instance.DE_LOG ("reportGAEvents :" + formattedPreloadTime);
		AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.loadTime, formattedPreloadTime, AdXEventConstants.loadTimeUnit);
		AbstractSingleton<MainManager>.Instance.osFunctions.ReportEvent(TrackingConstants.LoadTime.LoadTimeRegular);
		AbstractSingleton<MainManager>.Instance.osFunctions.IncrementName(TrackingConstants.LoadTime.LoadTimeRegularKey, loadingTime.ToString(), GAMEMODE);

	}

	/// <summary>
	/// Passes the value through unchanged as the AdX event value, with an empty unit.
	/// </summary>
	public void reportCustomValue(string value)
	{
		Logger.Instance.DE_LOG ("reportCustomValue :" + value);
		AdXTracking.SendAdXEvent(CLIENTID, AdXEventConstants.CustomValue, value, string.Empty);
	}

	// The platform kinds that Preference.GetPlatform answers.
	private static class Util
	{
		/// <summary>
		/// Because it is nested, this Util is the one checkIOS resolves, ahead of any type of the
		/// same name outside the class.
		/// </summary>
		public static class PLATFORMTYPE
		{
			public const int ANDROID = 0;
			public const int IOS = 1;
		}
	}
}
