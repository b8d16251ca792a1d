using EVDANO.Renrelia;

#if UNITY_IPHONE
#endif

/// <summary>
/// 하이브리드 허브 플러그인 설정 관리 객체.
/// </summary>
public class RENRELIAConfiguration
{
	private const string LOG_LEVEL_NONE = "NONE";
	private const string LOG_LEVEL_LOW = "LOW";
	private const string LOG_LEVEL_MIDDLE = "MIDDLE";
	private const string LOG_LEVEL_HIGH = "HIGH";

	private const string LAUNCHINGZONE_PLATFORMQA_KR = "PLATFORMQA-KR";

	private const string LAUNCHINGZONE_ALPHA_KR = "ALPHA-KR";
	private const string LAUNCHINGZONE_ALPHA_JP = "ALPHA-JP";
	private const string LAUNCHINGZONE_ALPHA_US = "ALPHA-US";

	private const string LAUNCHINGZONE_KAKAOGAME = "KAKAOGAME";

	private const string LAUNCHINGZONE_REAL_KR = "REAL-KR";
	private const string LAUNCHINGZONE_REAL_JP = "REAL-JP";
	private const string LAUNCHINGZONE_REAL_US = "REAL-US";

	// 하위 호환을 위한 instance
	private static RENRELIAConfiguration instance = null;

	// 하위 호환을 위한 GetInstance 함수
	[System.Obsolete ("GetInstance() is deprecated, please use static function and property instead.", false)]
	public static RENRELIAConfiguration GetInstance ()
	{
		if (instance == null) {
			instance = new RENRELIAConfiguration ();
		}
		
		return instance;
	}

	/// <summary>
	/// 하이브리드 허브 플러그인이 사용할 도메인의 URL
	/// </summary>
	public static string LaunchingAddress {
		get {
			return Util.GetSystemString (renrelia_configuration_getAddressLaunching ());
		}
		set {
			renrelia_configuration_setAddressLaunching (value);
		}
	}

	/// <summary>
	/// 하이브리드 허브 플러그인에 설정할 markcetCode
	/// </summary>
	public static string MarketCode {
		get {
			return Util.GetSystemString (renrelia_configuration_getMarketCode ());
		}
		set {
			renrelia_configuration_setMarketCode (value);
		}
	}

	/// <summary>
	/// 하이브리드 허브 플러그인에 설정할 시작존.
	/// </summary>
	public static RENRELIALaunchingZoneType LaunchingZone {
		get {
			string type = Util.GetSystemString (renrelia_configuration_getLaunchingZone ());

			switch (type) {
			case LAUNCHINGZONE_PLATFORMQA_KR :
				return RENRELIALaunchingZoneType.PLATFORMQA_KR;

			case LAUNCHINGZONE_ALPHA_KR :
				return RENRELIALaunchingZoneType.ALPHA_KR;

			case LAUNCHINGZONE_ALPHA_JP :
				return RENRELIALaunchingZoneType.ALPHA_JP;

			case LAUNCHINGZONE_ALPHA_US :
				return RENRELIALaunchingZoneType.ALPHA_US;

			case LAUNCHINGZONE_KAKAOGAME :
				return RENRELIALaunchingZoneType.KAKAOGAME;

			case LAUNCHINGZONE_REAL_KR :
				return RENRELIALaunchingZoneType.REAL_KR;

			case LAUNCHINGZONE_REAL_JP :
				return RENRELIALaunchingZoneType.REAL_JP;

			case LAUNCHINGZONE_REAL_US :
				return RENRELIALaunchingZoneType.REAL_US;

			default :
				return RENRELIALaunchingZoneType.ALPHA_KR;
			}
		}
		set {
			string type = null;

			switch (value) {
			case RENRELIALaunchingZoneType.PLATFORMQA_KR:
				type = LAUNCHINGZONE_PLATFORMQA_KR;
				break;
			
			case RENRELIALaunchingZoneType.ALPHA_KR:
				type = LAUNCHINGZONE_ALPHA_KR;
				break;
			
			case RENRELIALaunchingZoneType.ALPHA_JP:
				type = LAUNCHINGZONE_ALPHA_JP;
				break;
		
			case RENRELIALaunchingZoneType.ALPHA_US:
				type = LAUNCHINGZONE_ALPHA_US;
				break;
			
			case RENRELIALaunchingZoneType.KAKAOGAME:
				type = LAUNCHINGZONE_KAKAOGAME;
				break;

			case RENRELIALaunchingZoneType.REAL_KR:
				type = LAUNCHINGZONE_REAL_KR;
				break;
			
			case RENRELIALaunchingZoneType.REAL_JP:
				type = LAUNCHINGZONE_REAL_JP;
				break;
			
			case RENRELIALaunchingZoneType.REAL_US:
				type = LAUNCHINGZONE_REAL_US;
				break;

			default:
				type = LAUNCHINGZONE_ALPHA_KR;
				break;
			}

			renrelia_configuration_setLaunchingZone (type);
		}
	}

	/// <summary>
	/// 하이브리드 허브 플러그인에 설정할 로그 레벨. SDK가 치명적인 로그만 남기도록 하려면 RENRELIALogLevelType.NONE 을,
	/// 모든 로그를 남기도록 하려면 RENRELIALogLevelType.HIGH 를 설정한다.
	/// </summary>
	public static RENRELIALogLevelType LogLevel {
		get {
			string type = Util.GetSystemString (renrelia_configuration_getDebugLevel ());

			if (type == LOG_LEVEL_HIGH) {
				return RENRELIALogLevelType.HIGH;
			}

			if (type == LOG_LEVEL_MIDDLE) {
				return RENRELIALogLevelType.MIDDLE;
			}

			if (type == LOG_LEVEL_LOW) {
				return RENRELIALogLevelType.LOW;
			}

			return RENRELIALogLevelType.NONE;
		}
		set {
			string type = null;

			switch (value) {
			case RENRELIALogLevelType.LOW:
				type = LOG_LEVEL_LOW;
				break;

			case RENRELIALogLevelType.MIDDLE:
				type = LOG_LEVEL_MIDDLE;
				break;

			case RENRELIALogLevelType.HIGH:
				type = LOG_LEVEL_HIGH;
				break;

			default:
				type = LOG_LEVEL_NONE;
				break;
			}

			renrelia_configuration_setDebugLevel (type);
		}
	}

	/// <summary>
	/// 하이브리드 허브 플러그인에 설정할 TCP 통신 timeout. 단위는 ms 이다.
	/// </summary>
	public static long TimeoutTCP {
		get {
			return renrelia_configuration_getTimeoutTCP ();
		}
		set {
			renrelia_configuration_setTimeoutTCP (value);
		}
	}

	/// <summary>
	/// 하이브리드 허브 플러그인에 설정할 HTTP 통신 timeout. 단위는 ms 이다.
	/// </summary>
	public static long TimeoutHTTP {
		get {
			return renrelia_configuration_getTimeoutHTTP ();
		}
		set {
			renrelia_configuration_setTimeoutHTTP (value);
		}
	}

	/// <summary>
	/// 푸시 사용 여부
	/// </summary>
	public static bool UsePush {
		get {
			return renrelia_configuration_isUsePush ();
		}
		set {
			renrelia_configuration_setUsePush (value);
		}
	}

	/// <summary>
	/// 버전을 확인하는 UI를 출력할지 확인한다.
	/// </summary>
	public static bool UseUiForVersionCheck {
		get {
			return renrelia_configuration_isShowUiVersionCheck ();
		}
		set {
			renrelia_configuration_setShowUiVersionCheck (value);
		}
	}
	
	/// <summary>
	/// 서비스 점검 UI를 출력할지 확인한다.
	/// </summary>
	public static bool UseUiForMaintenance {
		get {
			return renrelia_configuration_isShowUiMaintenance ();
		}
		set {
			renrelia_configuration_setShowUiMaintenance (value);
		}
	}

	/// <summary>
	/// 웰컴 메시지 UI를 출력할지 확인한다.
	/// </summary>
	public static bool UseUiForWelcomeMessage {
		get {
			return renrelia_configuration_isShowUiWelcomeMessage ();
		}
		set {
			renrelia_configuration_setUiWelcomeMessage (value);
		}
	}

	public static string GetConfigurationInfo (string key)
	{
		return Util.GetSystemString (renrelia_configuration_getConfigurationItem (key));
	}
	
	public static void SetConfigurationInfo (string key, string val)
	{
		renrelia_configuration_setConfigurationItem (key, val);
	}

	/// <summary>
	/// Webview의 하드웨어 가속 적용 여부.
	/// </summary>
	public static bool UseWebviewHardwareAcceleration {
		get {
			return renrelia_configuration_isWebviewHardwareAccelerate ();
		}
		set {
			renrelia_configuration_setWebviewHardwareAccelerate (value);
		}
	}

#region Android External Interface
	public static bool renrelia_configuration_isEnforcedDeviceLogin ()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_configuration_isEnforcedDeviceLogin");
	}
	
	public static bool renrelia_configuration_isRealLaunchingZone ()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_configuration_isRealLaunchingZone");
	}
	
	public static long renrelia_configuration_getHeartBeatTimeInterval ()
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_configuration_getHeartBeatTimeInterval");
	}
	
	public static string renrelia_configuration_getConfigurationItem (string key)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_configuration_getConfigurationItem", key);
	}
	
	public static string renrelia_configuration_getLaunchingZone ()
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_configuration_getLaunchingZone");
	}
	
	public static string renrelia_configuration_getAddressLaunching ()
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_configuration_getAddressLaunching");
	}
	
	public static long renrelia_configuration_getLncRefreshTimeInterval ()
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_configuration_getLncRefreshTimeInterval");
	}
	
	public static string renrelia_configuration_getDebugLevel ()
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_configuration_getDebugLevel");
	}
	
	public static string renrelia_configuration_getLocale ()
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_configuration_getLocale");
	}
	
	public static string renrelia_configuration_getMarketCode ()
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_configuration_getMarketCode");
	}
	
	public static long renrelia_configuration_getTimeoutTCP ()
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_configuration_getTimeoutTCP");
	}
	
	public static long renrelia_configuration_getTimeoutHTTP ()
	{
		return RENRELIAAndroidManager.CallStatic<long>("renrelia_configuration_getTimeoutHTTP");
	}
	
	public static bool renrelia_configuration_isShowUiWelcomeMessage ()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_configuration_isShowUiWelcomeMessage");
	}
	
	public static bool renrelia_configuration_isShowUiVersionCheck ()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_configuration_isShowUiVersionCheck");
	}
	
	public static bool renrelia_configuration_isShowUiMaintenance ()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_configuration_isShowUiMaintenance");
	}
	
	public static bool renrelia_configuration_isUsePush ()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_configuration_isUsePush");
	}
	
	public static bool renrelia_configuration_isResendFailedData ()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_configuration_isResendFailedData");
	}
	
	public static void renrelia_configuration_setEnforcedDeviceLogin (bool enforcedDeviceLogin)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setEnforcedDeviceLogin", enforcedDeviceLogin);
	}
	
	public static void renrelia_configuration_setHeartBeatTimeInterval (long time)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setHeartBeatTimeInterval", time);
	}
	
	public static void renrelia_configuration_setConfigurationItem (string key, string val)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setConfigurationItem", key, val);
	}
	
	public static void renrelia_configuration_setLaunchingZone (string launchingZone)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setLaunchingZone", launchingZone);
	}
	
	public static void renrelia_configuration_setAddressLaunching (string addressLaunching)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setAddressLaunching", addressLaunching);
	}
	
	public static void renrelia_configuration_setLncRefreshTimeInterval (long lncRefreshTimeInterval)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setLncRefreshTimeInterval", lncRefreshTimeInterval);
	}
	
	public static void renrelia_configuration_setDebugLevel (string debugLevel)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setDebugLevel", debugLevel);
	}
	
	public static void renrelia_configuration_setLocale (string locale)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setLocale", locale);
	}
	
	public static void renrelia_configuration_setMarketCode (string marketCode)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setMarketCode", marketCode);
	}
	
	public static void renrelia_configuration_setStoreId (string storeId)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setStoreId", storeId);
	}
	
	public static void renrelia_configuration_setTimeoutTCP (long timeoutTCP)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setTimeoutTCP", timeoutTCP);
	}
	
	public static void renrelia_configuration_setTimeoutHTTP (long timeoutHTTP)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setTimeoutHTTP", timeoutHTTP);
	}
	
	public static void renrelia_configuration_setUiWelcomeMessage (bool isShowUiWelcomeMessage)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setUiWelcomeMessage", isShowUiWelcomeMessage);
	}
	
	public static void renrelia_configuration_setShowUiVersionCheck (bool isShowUiVersionCheck)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setShowUiVersionCheck", isShowUiVersionCheck);
	}
	
	public static void renrelia_configuration_setShowUiMaintenance (bool isShowUiMaintenance)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setShowUiMaintenance", isShowUiMaintenance);
	}
	
	public static void renrelia_configuration_setUsePush (bool isUsePush)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setUsePush", isUsePush);
	}
	
	public static void renrelia_configuration_setResendFailedData (bool isResendFailedData)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setResendFailedData", isResendFailedData);
	}
	
	public static bool renrelia_configuration_isWebviewHardwareAccelerate ()
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_configuration_isWebviewHardwareAccelerate");
	}

	public static void renrelia_configuration_setWebviewHardwareAccelerate (bool webviewHardwareAccelerate)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_configuration_setWebviewHardwareAccelerate", webviewHardwareAccelerate);
	}
#endregion

#region Deprecated
	#region Deprecated Android External Interface

	//  Instance Method

	[System.Obsolete ("GetConfigurationItem() is deprecated, please use GetConfigurationInfo instead.", false)]
	public string GetConfigurationItem (string key)
	{
		return Util.GetSystemString (renrelia_configuration_getConfigurationItem (key));
	}
	
	[System.Obsolete ("SetConfigurationItem() is deprecated, please use SetConfigurationInfo instead.", false)]
	public void SetConfigurationItem (string key, string val)
	{
		renrelia_configuration_setConfigurationItem (key, val);
	}

	[System.Obsolete ("GetLocale() is deprecated.", false)]
	public string GetLocale ()
	{
		return Util.GetSystemString (renrelia_configuration_getLocale ());
	}
	
	[System.Obsolete ("SetLocale() is deprecated.", false)]
	public void SetLocale (string locale)
	{
		renrelia_configuration_setLocale (locale);
	}

	[System.Obsolete ("GetMarketCode() is deprecated, please use MarketCode property instead.", false)]
	public string GetMarketCode ()
	{
		return Util.GetSystemString (renrelia_configuration_getMarketCode ());
	}
	
	[System.Obsolete ("SetMarketCode() is deprecated, please use MarketCode property instead.", false)]
	public void SetMarketCode (string marketCode)
	{
		renrelia_configuration_setMarketCode (marketCode);
	}

	/// <summary>
	/// url of the server for Application
	/// </summary>
	[System.Obsolete ("GetAddressLaunching() is deprecated, please use LaunchingAddress property instead.", false)]
	public string GetAddressLaunching ()
	{
		return Util.GetSystemString (renrelia_configuration_getAddressLaunching ());
	}
	
	[System.Obsolete ("SetAddressLaunching() is deprecated, please use LaunchingAddress property instead.", false)]
	public void SetAddressLaunching (string addressLaunching)
	{
		renrelia_configuration_setAddressLaunching (addressLaunching);
	}

	[System.Obsolete ("GetHeartBeatTimeInterval() is deprecated.", false)]
	public long GetHeartBeatTimeInterval ()
	{
		return renrelia_configuration_getHeartBeatTimeInterval ();
	}
	
	[System.Obsolete ("SetHeartBeatTimeInterval() is deprecated.", false)]
	public void SetHeartBeatTimeInterval (long time)
	{
		renrelia_configuration_setHeartBeatTimeInterval (time);
	}
	
	[System.Obsolete ("GetLncRefreshTimeInterval() is deprecated.", false)]
	public long GetLncRefreshTimeInterval ()
	{
		return renrelia_configuration_getLncRefreshTimeInterval ();
	}
	
	[System.Obsolete ("SetLncRefreshTimeInterval() is deprecated.", false)]
	public void SetLncRefreshTimeInterval (long lncRefreshTimeInterval)
	{
		renrelia_configuration_setLncRefreshTimeInterval (lncRefreshTimeInterval);
	}

	[System.Obsolete ("IsEnforcedDeviceLogin() is deprecated, please use GetConfigurationInfo(\"RENRELIA_ENFORCED_DEVICE_LOGIN\") instead.", false)]
	public bool IsEnforcedDeviceLogin ()
	{
		return renrelia_configuration_isEnforcedDeviceLogin ();
	}
	
	[System.Obsolete ("SetEnforcedDeviceLogin() is deprecated, please use SetConfigurationInfo(\"RENRELIA_ENFORCED_DEVICE_LOGIN\", value) instead.", false)]
	public void SetEnforcedDeviceLogin (bool enforcedDeviceLogin)
	{
		renrelia_configuration_setEnforcedDeviceLogin (enforcedDeviceLogin);
	}

	[System.Obsolete ("IsRealLaunchingZone() is deprecated.", false)]
	public bool IsRealLaunchingZone ()
	{
		return renrelia_configuration_isRealLaunchingZone ();
	}
	
	[System.Obsolete ("GetLaunchingZone() is deprecated, please use LaunchingZone property instead.", false)]
	public string GetLaunchingZone ()
	{
		return Util.GetSystemString (renrelia_configuration_getLaunchingZone ());
	}
	
	[System.Obsolete ("SetLaunchingZone() is deprecated, please use LaunchingZone property instead.", false)]
	public void SetLaunchingZone (string launchingZone)
	{
		renrelia_configuration_setLaunchingZone (launchingZone);
	}

	[System.Obsolete ("GetLogLevel() is deprecated, please use LogLevel property instead.", false)]
	public RENRELIALogLevelType GetLogLevel ()
	{
		string type = Util.GetSystemString (renrelia_configuration_getDebugLevel ());

		if (type == LOG_LEVEL_HIGH) {
			return RENRELIALogLevelType.HIGH;
		}

		if (type == LOG_LEVEL_MIDDLE) {
			return RENRELIALogLevelType.MIDDLE;
		}

		if (type == LOG_LEVEL_LOW) {
			return RENRELIALogLevelType.LOW;
		}

		return RENRELIALogLevelType.NONE;
	}
	
	[System.Obsolete ("SetLogLevel() is deprecated, please use LogLevel property instead.", false)]
	public void SetLogLevel (RENRELIALogLevelType type)
	{
		string logLevel = null;

		switch (type) {
		case RENRELIALogLevelType.LOW:
			logLevel = LOG_LEVEL_LOW;
			break;

		case RENRELIALogLevelType.MIDDLE:
			logLevel = LOG_LEVEL_MIDDLE;
			break;

		case RENRELIALogLevelType.HIGH:
			logLevel = LOG_LEVEL_HIGH;
			break;

		default:
			logLevel = LOG_LEVEL_NONE;
			break;
		}

		renrelia_configuration_setDebugLevel (logLevel);
	}

	[System.Obsolete ("GetDebugLevel() is deprecated, please use LogLevel property instead.", false)]
	public string GetDebugLevel ()
	{
		return Util.GetSystemString (renrelia_configuration_getDebugLevel ());
	}
	
	[System.Obsolete ("SetDebugLevel() is deprecated, please use LogLevel property instead.", false)]
	public void SetDebugLevel (string debugLevel)
	{
		renrelia_configuration_setDebugLevel (debugLevel);
	}

	[System.Obsolete ("GetTimeoutTCP() is deprecated, please use TimeoutTCP property instead.", false)]
	public long GetTimeoutTCP ()
	{
		return renrelia_configuration_getTimeoutTCP ();
	}
	
	[System.Obsolete ("SetTimeoutTCP() is deprecated, please use TimeoutTCP property instead.", false)]
	public void SetTimeoutTCP (long timeoutTCP)
	{
		renrelia_configuration_setTimeoutTCP (timeoutTCP);
	}
	
	[System.Obsolete ("GetTimeoutHTTP() is deprecated, please use TimeoutHTTP property instead.", false)]
	public long GetTimeoutHTTP ()
	{
		return renrelia_configuration_getTimeoutHTTP ();
	}
	
	[System.Obsolete ("SetTimeoutHTTP() is deprecated, please use TimeoutHTTP property instead.", false)]
	public void SetTimeoutHTTP (long timeoutHTTP)
	{
		renrelia_configuration_setTimeoutHTTP (timeoutHTTP);
	}

	[System.Obsolete ("IsResendFailedData() is deprecated.", false)]
	public bool IsResendFailedData ()
	{
		return renrelia_configuration_isResendFailedData ();
	}
	
	[System.Obsolete ("SetResendFailedData() is deprecated.", false)]
	public void SetResendFailedData (bool isResendFailedData)
	{
		renrelia_configuration_setResendFailedData (isResendFailedData);
	}

	[System.Obsolete ("IsUsePush() is deprecated, please use UsePush property instead.", false)]
	public bool IsUsePush ()
	{
		return renrelia_configuration_isUsePush ();
	}
	
	[System.Obsolete ("SetUsePush() is deprecated, please use UsePush property instead.", false)]
	public void SetUsePush (bool isUsePush)
	{
		renrelia_configuration_setUsePush (isUsePush);
	}

	[System.Obsolete ("IsShowUiVersionCheck() is deprecated, please use UseUiForVersionCheck property instead.", false)]
	public bool IsShowUiVersionCheck ()
	{
		return renrelia_configuration_isShowUiVersionCheck ();
	}
	
	[System.Obsolete ("SetShowUiVersionCheck() is deprecated, please use UseUiForVersionCheck property instead.", false)]
	public void SetShowUiVersionCheck (bool isShowUiVersionCheck)
	{
		renrelia_configuration_setShowUiVersionCheck (isShowUiVersionCheck);
	}
	
	[System.Obsolete ("IsShowUiMaintenance() is deprecated, please use UseUiForMaintenance property instead.", false)]
	public bool IsShowUiMaintenance ()
	{
		return renrelia_configuration_isShowUiMaintenance ();
	}
	
	[System.Obsolete ("SetShowUiMaintenance() is deprecated, please use UseUiForMaintenance property instead.", false)]
	public void SetShowUiMaintenance (bool isShowUiMaintenance)
	{
		renrelia_configuration_setShowUiMaintenance (isShowUiMaintenance);
	}

	[System.Obsolete ("IsShowUiWelcomeMessage() is deprecated, please use UseUiForWelcomeMessage property instead.", false)]
	public bool IsShowUiWelcomeMessage ()
	{
		return renrelia_configuration_isShowUiWelcomeMessage ();
	}
	
	[System.Obsolete ("SetUiWelcomeMessage() is deprecated, please use UseUiForWelcomeMessage property instead.", false)]
	public void SetUiWelcomeMessage (bool isShowUiWelcomeMessage)
	{
		renrelia_configuration_setUiWelcomeMessage (isShowUiWelcomeMessage);
	}

	[System.Obsolete ("isWebviewHardwareAccelerate() is deprecated, please use UseWebviewHardwareAcceleration property instead.", false)]
	public bool isWebviewHardwareAccelerate ()
	{
		return renrelia_configuration_isWebviewHardwareAccelerate ();
	}
	
	[System.Obsolete ("setWebviewHardwareAccelerate() is deprecated, please use UseWebviewHardwareAcceleration property instead.", false)]
	public void setWebviewHardwareAccelerate (bool webviewHardwareAccelerate)
	{
		renrelia_configuration_setWebviewHardwareAccelerate (webviewHardwareAccelerate);
	}
	#endregion
#endregion
}
