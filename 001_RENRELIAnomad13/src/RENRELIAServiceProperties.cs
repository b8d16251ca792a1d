/*
 * Reads service settings held by the Android plugin: web URLs and server addresses looked up by
 * string key, the launching state, and the maximum ranking size. GetWebURL and GetServerAddress
 * each turn an enum member into a fixed key with a switch, send that key to the plugin, and
 * convert the reply with Util.GetSystemString. LoadServiceProperties is the asynchronous part: it
 * registers a callback and hands the plugin only the handler number, and the result arrives
 * through OnServicePropertiesLoad. The class has no fields, so all state lives on the plugin side.
 */
using UnityEngine;
using EVDANO.Renrelia;

public class RENRELIAServiceProperties {

    /// <summary>
    /// Receives only a result; the loaded values are not passed in, and the getters below read
    /// values from the plugin instead.
    /// </summary>
    public interface RENRELIALoadServicePropertiesCB {
        void OnServicePropertiesLoad(RENRELIAResult result);
    };

    /// <summary>
    /// Members without an explicit value count on from the one before, so PRIVACY_URL is 0,
    /// WEB_CS_URL is 8 and ServerDomain is 18. SupportUrl and PrivacyTerms take the values 8 and 0,
    /// so GetWebURL(SupportUrl) looks up the "webCSUrl" key.
    /// </summary>
    public enum RENRELIAWebName {
        RENRELIA_WEBNAME_PRIVACY_URL,  
        RENRELIA_WEBNAME_TERMS_URL,  
        RENRELIA_WEBNAME_SMART_TERMS_URL,  
        RENRELIA_WEBNAME_DOWNLOAD_URL,
        RENRELIA_WEBNAME_SMS_CERT_HELP_URL,
        RENRELIA_WEBNAME_FAQ_URL,
        RENRELIA_WEBNAME_PUNISH_INFO_URL,
        RENRELIA_WEBNAME_MINI_BANNER_URL,
        RENRELIA_WEBNAME_WEB_CS_URL,
        RENRELIA_WEBNAME_GAME_REDIRECTION,
        RENRELIA_WEBNAME_WEBUIBASE,
        RENRELIA_WEBNAME_TOAST_EVENT_URL,
        RENRELIA_WEBNAME_PERSONAL_INFO_COLLECTION_URL,
        // Names the sample screens use: these of their own, then two other names of web names above.
        MAIN,
        LOGOUT,
        RESET_PASSWORD,
        NEW_ACCOUNT,
        ShopServerDomain,
        ServerDomain,
        /// <summary>
        /// A member added after these without its own value would count on from 8 and take 9, the
        /// same value as RENRELIA_WEBNAME_GAME_REDIRECTION.
        /// </summary>
        SupportUrl = RENRELIA_WEBNAME_WEB_CS_URL,
        PrivacyTerms = RENRELIA_WEBNAME_PRIVACY_URL
    };

    /// <summary>
    /// As with RENRELIAWebName, each member needs a matching case in GetServerAddress to produce its
    /// key.
    /// </summary>
    public enum RENRELIAServerName {
        RENRELIA_SERVERNAME_NOTICE,  
        RENRELIA_SERVERNAME_GAME_INDICATOR_BIP,  
        RENRELIA_SERVERNAME_MFS,  
        RENRELIA_SERVERNAME_CS,  
        RENRELIA_SERVERNAME_IMAGE,  
        RENRELIA_SERVERNAME_IMAGE_RESIZE,  
        RENRELIA_SERVERNAME_GAME_PLUS,  
        RENRELIA_SERVERNAME_STABILITY_BIP,  
        RENRELIA_SERVERNAME_SILOS,  
        RENRELIA_SERVERNAME_LOGIN,  
        RENRELIA_SERVERNAME_GAMESVR,  
        RENRELIA_SERVERNAME_NOMAD,  
        RENRELIA_SERVERNAME_RTA_BIP,  
        RENRELIA_SERVERNAME_PHOTO,
        RENRELIA_SERVERNAME_LCS,
        // The game's name for its server.
        GAME_WORLD = RENRELIA_SERVERNAME_GAMESVR
    };

    /// <summary>
    /// Values are explicit and must match the plugin's integers, since GetLaunchingState casts them
    /// directly; a number with no member, such as 5, still comes through as an unnamed value.
    /// </summary>
    public enum RENRELIALaunchingState {
        RENRELIA_LAUNCHINGSTATE_OK = 0,                      // 처리 성공
        RENRELIA_LAUNCHINGSTATE_GAME_INFO_FAIL = 1,          // 게임 노출 정보 확인 실패
        RENRELIA_LAUNCHINGSTATE_CLIENT_VERSION_FAIL = 2,     // 클라이언트 버전 정보 오류
        RENRELIA_LAUNCHINGSTATE_CLIENT_LATESET_VERSION_EXIST = 3, // 최신버전 권유
        RENRELIA_LAUNCHINGSTATE_DRAMETOR_INSPECTION = 4,      // H/W, S/W 업그레이드로 인한 게임 이용 정지 (OFF 상태로 만들기 위해 확장성을 고려해서 번호를 떼어 놓음).
        RENRELIA_LAUNCHINGSTATE_GAME_INSPECTION = 8,         // 게임 H/W, S/W 업그레이드로 인한 게임 이용 정지
        RENRELIA_LAUNCHINGSTATE_PLATFORM_INSPECTION = 10,    // 플랫폼 H/W, S/W 업그레이드로 인한 게임 이용 정지
        RENRELIA_LAUNCHINGSTATE_RESOURCE_UPDATE_FAIL = 20,   // 리소스 업데이트 실패
        RENRELIA_LAUNCHINGSTATE_BLOCKED_DEVICE = 91,         // 차단된 디바이스
        RENRELIA_LAUNCHINGSTATE_NOT_USABLE_DEVICE = 92,      // 통합 인증이 가능한 해당 게임을 이용할 수 없는 4.2.2 운영체제(OS)
        RENRELIA_LAUNCHINGSTATE_SERVICE_CLOSED = 98,         // 서비스 종료
        RENRELIA_LAUNCHINGSTATE_INTERNAL_ERROR = 99,         // renrelia lib 을 호출하는 툴의 내부오류
        RENRELIA_LAUNCHINGSTATE_ACCESS_DENIED = 255,         // renrelia lib 을 호출하는 툴이 호출 권한이 없는 경우
        // The game's names for the states it tells apart.
        RUNNING = RENRELIA_LAUNCHINGSTATE_OK,
        ERROR_UNDER_CONSTRUCTION = RENRELIA_LAUNCHINGSTATE_DRAMETOR_INSPECTION,
        ERROR_INSPECTION_IN_PROGRESS = RENRELIA_LAUNCHINGSTATE_GAME_INSPECTION,
        ERROR_INSPECTION_FOR_GAME_VERSION_CHCECK = RENRELIA_LAUNCHINGSTATE_CLIENT_LATESET_VERSION_EXIST,
        ERROR_SERVICE_END = RENRELIA_LAUNCHINGSTATE_SERVICE_CLOSED,
        ERROR_STOP_FOR_GAME_VERSION_CHECK = RENRELIA_LAUNCHINGSTATE_CLIENT_VERSION_FAIL,
        ERROR_STOP_FOR_REFRESH_GAME = RENRELIA_LAUNCHINGSTATE_GAME_INFO_FAIL,
        ERROR_STOP_FOR_RESOURCE_VERSION_CHECK = RENRELIA_LAUNCHINGSTATE_RESOURCE_UPDATE_FAIL,
        CLIENT_INVALID_LAUNCHING_STATE = RENRELIA_LAUNCHINGSTATE_INTERNAL_ERROR
    };

    /// <summary>
    /// Holds no state, so every instance reads the same plugin-side values.
    /// </summary>
    public RENRELIAServiceProperties() {}

    public void LoadServiceProperties(RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB callback) {
        RENRELIALog.Debug("Load service properties");
        // The outcome reaches the caller through OnServicePropertiesLoad, not as a return value.
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_serviceProperties_loadServiceProperties(handlerNum);
    }

    public string GetWebURL(RENRELIAServiceProperties.RENRELIAWebName webName) {
        // An enum value that matches no case leaves key empty, and that empty key is still sent to
        // the plugin.
        string key = string.Empty;
        switch(webName) {
            // Each case maps to the plugin's key by its exact, case-sensitive spelling. A case
            // label for an alias such as SupportUrl cannot be added, because its value already
            // appears as a case and the compiler rejects duplicate case labels.
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_PRIVACY_URL:
                key = "privacyUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_TERMS_URL:
                key = "termsUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_SMART_TERMS_URL:
                key = "smartTermsUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_DOWNLOAD_URL:
                key = "downloadUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_SMS_CERT_HELP_URL:
                key = "smsCertHelpUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_FAQ_URL:
                key = "faqUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_PUNISH_INFO_URL:
                key = "punishInfoUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_MINI_BANNER_URL:
                key = "miniBannerUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_WEB_CS_URL:
                key = "webCSUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_GAME_REDIRECTION:
                key = "gameRedirectionUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_WEBUIBASE:
                key = "webUiBase";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_TOAST_EVENT_URL:
                key = "toastEventUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RENRELIA_WEBNAME_PERSONAL_INFO_COLLECTION_URL:
                key = "personalInfoCollectionUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.MAIN:
                key = "mainUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.LOGOUT:
                key = "logoutUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.RESET_PASSWORD:
                key = "resetPasswordUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.NEW_ACCOUNT:
                key = "newAccountUrl";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.ShopServerDomain:
                key = "shopServerDomain";
                break;
            case RENRELIAServiceProperties.RENRELIAWebName.ServerDomain:
                key = "serverDomain";
                break;
            default:
                break;
        }
        return Util.GetSystemString(renrelia_serviceProperties_getWebURL(key));
    }

    public string GetServerAddress(RENRELIAServiceProperties.RENRELIAServerName serverName) {
        // Each key is the member name without its RENRELIA_SERVERNAME_ prefix; for example,
        // RENRELIA_SERVERNAME_IMAGE_RESIZE gives "IMAGE_RESIZE". GAME_WORLD has no case of its own
        // and resolves through the GAMESVR case.
        string key = string.Empty;
        switch(serverName) {
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_NOTICE:
                key = "NOTICE";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_GAME_INDICATOR_BIP:
                key = "GAME_INDICATOR_BIP";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_MFS:
                key = "MFS";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_CS:
                key = "CS";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_IMAGE:
                key = "IMAGE";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_IMAGE_RESIZE:
                key = "IMAGE_RESIZE";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_GAME_PLUS:
                key = "GAME_PLUS";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_STABILITY_BIP:
                key = "STABILITY_BIP";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_SILOS:
                key = "SILOS";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_LOGIN:
                key = "LOGIN";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_GAMESVR:
                key = "GAMESVR";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_NOMAD:
                key = "NOMAD";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_RTA_BIP:
                key = "RTA_BIP";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_PHOTO:
                key = "PHOTO";
                break;
            case RENRELIAServiceProperties.RENRELIAServerName.RENRELIA_SERVERNAME_LCS:
                key = "LCS";
                break;
            // Same empty-key fall-through as in GetWebURL.
            default:
                break;
        }
        return Util.GetSystemString(renrelia_serviceProperties_getServerAddress(key));
    }

    public RENRELIAServiceProperties.RENRELIALaunchingState GetLaunchingState() {
        // The cast keeps whatever int the plugin returns, named or not; see RENRELIALaunchingState
        // for the alias values.
        return (RENRELIAServiceProperties.RENRELIALaunchingState)renrelia_serviceProperties_getLaunchingState();
    }
    
    public int GetMaxRankingSize() {
        // Returns the plugin's integer as it is, with no range check.
        return renrelia_serviceProperties_getMaxRankingSize();
    }

    /// <summary>
    /// As with the ranking bridges, each quoted string must equal a static method name on the
    /// Android plugin, and a mismatch shows up only at runtime.
    /// </summary>
    public static void renrelia_serviceProperties_loadServiceProperties(int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_serviceProperties_loadServiceProperties", handlerNum);
    }

    /// <summary>
    /// Receives the string key chosen by GetWebURL, not the enum, so the switch must stay in step
    /// with the plugin's key spellings.
    /// </summary>
    public static string renrelia_serviceProperties_getWebURL(string webName) {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_serviceProperties_getWebURL", webName);
    }

    public static string renrelia_serviceProperties_getServerAddress(string serverName) {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_serviceProperties_getServerAddress", serverName);
    }

    public static int renrelia_serviceProperties_getLaunchingState() {
        // No arguments follow the method name, so CallStatic is called with the name alone.
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_serviceProperties_getLaunchingState");
    }

    public static int renrelia_serviceProperties_getMaxRankingSize() {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_serviceProperties_getMaxRankingSize");
    }

}
