/*
 * Reports analytics events and, as a component, sends its own event once it has been shown. A
 * component sends after a 0.1 s delay once enabled, if sendAfterShown is set. If it is disabled
 * before that, the pending send is cancelled or sent at once. The static ReportCustomEvent splits
 * a ";"-separated name into the event name and up to three strings, adds the player's level and
 * class, and SendToUpsightEvent passes the result to KontagentBinding.customEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpsightEvent : MonoBehaviour {
	const float UPSIGHT_TO_PR_LIMIT = 0.5f;
	public const int USE_LEVEL = -1;
	public bool sendAfterShown;
	public string eventName;
	public int value;
	float showTime;

	public UpsightEvent()
	{
	}

	void Awake()
	{
		// GetInt returns 0 when the key is absent, so sending after show is also switched on
		// before the key is ever saved.
		if(PlayerPrefs.GetInt("Tuto_PlayStatus") == 0)		sendAfterShown = true;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
		// Real time ignores Time.timeScale, so the shown duration checked in OnDisable is
		// wall-clock.
		showTime = Time.realtimeSinceStartup;
		if(sendAfterShown)		Invoke("SendData", 0.1f);
	}

	void SendData () {
		ReportCustomEvent(eventName, value, -1 , PlayerPrefs.GetInt("EventToast") != 0);
	}

	///<param name="lv">USER_LEVEL:lv == -1</param>
	///<param name="logToast">true:show a toast only in developer mode</param>
	public static void ReportCustomEvent (string eventName, int value, int lv = USE_LEVEL, bool logToast = false) {
		string logMsg = string.Empty;
		// Example: "Shop;Buy" with value 3 gives parts ["Shop","Buy"] and logMsg "[Shop][Buy]3".
		string[] eventNameSplit = eventName.Split(";"[0]);
		foreach (string st in eventNameSplit) {
			logMsg = logMsg + "["+st+"]";
		}
		logMsg += value.ToString();
		for(int i = 4; i < eventNameSplit.Length; ++ i) {
			logMsg += "["+"null"+"]";
		}
		Logger.Instance.DE_LOG("eventName"+":"+logMsg);

		if(GameDB.Instance.GetOtherData().useUpsightSDKForEvent) {
			Dictionary<string, object> u = MiniJSON.Json.Deserialize(logMsg) as Dictionary<string, object>;
		} else {
			int st1offset = eventNameSplit.Length;
			// USE_LEVEL (-1) means the player's fusion_id is sent as the level.
			int lvn = lv == USE_LEVEL? Network.Instance.GetMyInfo().fusion_id : lv;
			string st1default = "Class:" + Network.Instance.GetMyInfo().byClass.ToString();
			// The player's class fills the first free string slot. One part puts it in s1, two
			// parts in s2, three parts in s3. Four parts use only the given strings. Five or more
			// parts send nothing here.
			if(st1offset == 1) {
				SendToUpsightEvent(eventNameSplit[0], st1default, value: value, lv: lvn);
			} else if(st1offset == 2) {
				SendToUpsightEvent(eventNameSplit[0], eventNameSplit[1], st1default, value: value, lv: lvn);
			} else if(st1offset == 3) {
				SendToUpsightEvent(eventNameSplit[0], eventNameSplit[1], eventNameSplit[2], st1default, value, lv:lvn );
			} else if(st1offset == 4) {
				SendToUpsightEvent(eventNameSplit[0], eventNameSplit[1], eventNameSplit[2], eventNameSplit[3], value, lv:lvn );
			}
		}
	}

	static void SendToUpsightEvent(string eventName, string st1 = null, string st2 = null, string st3 = null, int value = 0, int lv = USE_LEVEL) {
		Dictionary<string, string> upsightLog = new Dictionary<string, string>();
		upsightLog["level"] = lv.ToString();
		upsightLog["value"] = value.ToString();
		// Only level and value are always present; empty or null strings are left out of the
		// dictionary.
		if(!string.IsNullOrEmpty(st1))		upsightLog["s1"] = st1;
		if(!string.IsNullOrEmpty(st2))		upsightLog["s2"] = st2;
		if(!string.IsNullOrEmpty(st3))		upsightLog["s3"] = st3;
		KontagentBinding.customEvent(eventName, upsightLog);
		Logger.Instance.DE_LOG("SendEvent:"+eventName+";"+st1+";"+st2+";"+st3+";"+value+";"+upsightLog["level"]);
	}

	void OnDisable () {
		bool pending = IsInvoking("SendData");
		CancelInvoke("SendData");
		if(!sendAfterShown || !pending) return;
		// Example: disabled 0.3 s after enabling gives 0.3 <= 0.5, so the cancelled send is
		// dropped; only after more than 0.5 s is it sent at once.
		if( Time.realtimeSinceStartup - showTime <= UPSIGHT_TO_PR_LIMIT )return;
		SendData();
	}

	/// <summary>
	/// Stands for a value or level the event does not carry: as a level it is USE_LEVEL, so the
	/// player's own level is reported.
	/// </summary>
	public const int GENERIC_EVENT = USE_LEVEL;
}
