// Stand-in for the RENRELIA SDK's native Java plugin (com.drametor.renrelia.unityPlugin.RENRELIAUnityPluginActivity):
// a plain sign-in, billing and social service kept in memory. Setters store and getters read back; data objects
// (results, profiles, products, mails, …) live in a handle table freed by renrelia_global_releaseObject; each request
// answers later through UnitySendMessage to the object named in renrelia_core_createInstance, with the reply method's
// fields in the order RENRELIACallbackManager reads them. A purchase answers unpaid unless a test sets PayPurchases.
// This file: the handle table, the reply writer, the session, configuration, service properties, results, utilities
// and the platform screens. The other parts of the class are in the files beside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using com.unity3d.player;

namespace com.drametor.renrelia.unityPlugin
{
    public static partial class RENRELIAUnityPluginActivity
    {
        // ---- handle table ----

        sealed class Obj : Dictionary<string, object>
        {
            public string Kind;
        }

        static readonly Dictionary<int, Obj> objects = new Dictionary<int, Obj>();
        static int nextHandle = 1;

        /// <summary>Stores a data object under a new handle; kv alternates property name and value.</summary>
        static int New(string kind, params object[] kv)
        {
            Obj o = new Obj { Kind = kind };
            for (int i = 0; i + 1 < kv.Length; i += 2) o[(string)kv[i]] = kv[i + 1];
            int num = nextHandle++;
            objects[num] = o;
            return num;
        }

        static Obj At(int num)
        {
            Obj o;
            return objects.TryGetValue(num, out o) ? o : null;
        }

        static T Value<T>(int num, string key)
        {
            Obj o = At(num);
            object v;
            if (o == null || !o.TryGetValue(key, out v) || v == null)
                return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
            return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>A getter named renrelia_kind_getX or renrelia_kind_isX reads property X of the object.</summary>
        static T P<T>(int num, [CallerMemberName] string method = null)
        {
            int at = method.LastIndexOf("_get", StringComparison.Ordinal);
            string key = at >= 0 ? method.Substring(at + 4) : method.Substring(method.LastIndexOf("_is", StringComparison.Ordinal) + 3);
            return Value<T>(num, key);
        }

        /// <summary>The text form of a data object (the toString of each kind).</summary>
        static string Describe(int num)
        {
            Obj o = At(num);
            if (o == null) return string.Empty;
            return o.Kind + "{" + string.Join(", ", o.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture))) + "}";
        }

        public static void renrelia_global_releaseObject(int objectNum) { objects.Remove(objectNum); }

        /// <summary>How many data objects are held (for tests of the release path).</summary>
        public static int ObjectCount { get { return objects.Count; } }

        // ---- replies ----

        static string callbackObject;

        /// <summary>Sends one reply: numbers as "v$", booleans as "true$"/"false$", strings as "len$text$", lists flattened.</summary>
        static void Send(string method, params object[] fields)
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, fields);
            UnityPlayer.UnitySendMessage(callbackObject, method, sb.ToString());
        }

        static void Write(StringBuilder sb, object v)
        {
            if (v is string s) sb.Append(s.Length).Append('$').Append(s).Append('$');
            else if (v is bool b) sb.Append(b ? "true$" : "false$");
            else if (v is System.Collections.IEnumerable e) { foreach (object x in e) Write(sb, x); }
            else sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)).Append('$');
        }

        /// <summary>A counted list on the wire: the count, then each item's fields.</summary>
        static object[] Counted<T>(IEnumerable<T> items, Func<T, object> fields = null)
        {
            List<object> list = items.Select(x => fields == null ? (object)x : fields(x)).ToList();
            list.Insert(0, list.Count);
            return list.ToArray();
        }

        /// <summary>Reads a '$'-string that the SDK sends as a request payload, in the SDK's own layout.</summary>
        sealed class Reader
        {
            string rest;
            public Reader(string s) { rest = s ?? string.Empty; }
            string Next()
            {
                int at = rest.IndexOf('$');
                if (at < 0) return string.Empty;
                string v = rest.Substring(0, at);
                rest = rest.Substring(at + 1);
                return v;
            }
            public long L() { long v; long.TryParse(Next(), out v); return v; }
            public int I() { return (int)L(); }
            public string S()
            {
                int len = I();
                if (len > rest.Length) len = rest.Length;
                string v = rest.Substring(0, len);
                rest = rest.Substring(Math.Min(rest.Length, len + 1));
                return v;
            }
        }

        // ---- results ----

        static int? failNext;

        /// <summary>Makes the next request answer with this result code instead of success (a test's own call).</summary>
        public static void FailNext(int code) { failNext = code; }

        static int Result(int code = 0)
        {
            if (code == 0 && failNext.HasValue)
            {
                code = failNext.Value;
                failNext = null;
            }
            return New("result", "Code", code, "DetailCode", 0, "Domain", code == 0 ? string.Empty : "ETC",
                       "Message", code == 0 ? "Success" : "Error " + code);
        }

        static bool Succeeded(int resultNum) { return Value<int>(resultNum, "Code") == 0; }

        public static bool renrelia_result_isSuccess(int resultNum) { return Succeeded(resultNum); }
        public static int renrelia_result_getCode(int resultNum) { return P<int>(resultNum); }
        public static int renrelia_result_getDetailCode(int resultNum) { return P<int>(resultNum); }
        public static string renrelia_result_getDomain(int resultNum) { return P<string>(resultNum); }
        public static string renrelia_result_getMessage(int resultNum) { return P<string>(resultNum); }
        public static string renrelia_result_toString(int resultNum) { return Describe(resultNum); }
        public static void renrelia_result_requestResultPageURL(int resultNum, int handlerNum)
        {
            Send("renrelia_result_requestResultPageURL_onResultPageURLReceive", handlerNum,
                 "https://platform.invalid/result?code=" + Value<int>(resultNum, "Code"), Result());
        }

        // ---- the session ----

        static int gameNo;
        static string gameId = string.Empty, gameVersion = string.Empty;
        static bool created;
        static long memberNo;
        static long deviceMemberNo = 1000000001L;
        static string ticket = string.Empty;
        static int state;           // RENRELIAState: INIT, ONLINE, OFFLINE, UNAVAILABLE
        static int loginType;       // RENRELIALoginType: UNKNOWN, GUEST, GSQUARE, FACEBOOK, KAKAO, …, GOOGLE
        static int nextMemberNo = 1000000002;

        /// <summary>The member number the next login gets (a device's guest account).</summary>
        public static long DeviceMemberNo { get { return deviceMemberNo; } set { deviceMemberNo = value; } }

        public static bool renrelia_core_createInstance(int gameNo, string gameId, string gameVersion, string cbGameObject)
        {
            RENRELIAUnityPluginActivity.gameNo = gameNo;
            RENRELIAUnityPluginActivity.gameId = gameId ?? string.Empty;
            RENRELIAUnityPluginActivity.gameVersion = gameVersion ?? string.Empty;
            callbackObject = cbGameObject;
            created = true;
            return true;
        }

        public static int renrelia_core_getGameNo() { return gameNo; }
        public static string renrelia_core_getGameID() { return gameId; }
        public static string renrelia_core_getGameVersion() { return gameVersion; }
        public static long renrelia_core_getMemberNo() { return memberNo; }
        public static string renrelia_core_getTicket() { return ticket; }
        public static int renrelia_core_getState() { return state; }
        public static int renrelia_core_getLoginType() { return loginType; }
        public static string renrelia_core_getOAuthAccessToken() { return memberNo == 0 ? string.Empty : "oauth-" + memberNo; }
        public static int renrelia_core_getServiceProperties() { return created ? 0 : -1; }

        // The listener events the plugin fires on its own around each account change.
        static void Before(string what) { Send("renrelia_core_addBefore" + what + "Listener_onBefore" + what); }
        static void After(string what) { Send("renrelia_core_addAfter" + what + "Listener_onAfter" + what); }

        static void LogIn(int type, int handlerNum)
        {
            Before("Login");
            int result = Result();
            if (Succeeded(result))
            {
                memberNo = deviceMemberNo;
                ticket = "ticket-" + memberNo;
                Member(memberNo)["LastLoginDate"] = Now();
                Played(memberNo);
                state = 1;
                loginType = type;
            }
            // The last field is isPlayable: the member may play this game.
            Send("renrelia_core_login_onLogin", handlerNum, result, Succeeded(result));
            if (Succeeded(result)) After("Login");
        }

        public static void renrelia_core_login(bool manualLogin, int handlerNum) { LogIn(1, handlerNum); }

        /// <summary>HSPOAuthProviderType position → RENRELIALoginType position (Facebook, Kakao, Payco, Google; else guest).</summary>
        public static void renrelia_core_login_oauthprovider(int oauthProviderType, int handlerNum)
        {
            int type;
            switch (oauthProviderType)
            {
                case 2: type = 3; break;    // FACEBOOK
                case 8: type = 4; break;    // KAKAO
                case 18: type = 7; break;   // PAYCO
                case 4: type = 8; break;    // GOOGLE
                default: type = 1; break;   // GUEST
            }
            LogIn(type, handlerNum);
        }

        static void LogOut()
        {
            memberNo = 0;
            ticket = string.Empty;
            state = 2;
            loginType = 0;
        }

        public static void renrelia_core_logout(int handlerNum)
        {
            Before("Logout");
            int result = Result();
            if (Succeeded(result)) LogOut();
            Send("renrelia_core_logout_onLogout", handlerNum, result);
            if (Succeeded(result)) After("Logout");
        }

        public static void renrelia_core_suspend(int handlerNum) { Send("renrelia_core_suspend_onSuspend", handlerNum, Result()); }

        public static void renrelia_core_resetAccount(int handlerNum)
        {
            Before("ResetAccount");
            int result = Result();
            if (Succeeded(result))
            {
                deviceMemberNo = nextMemberNo++;
                memberNo = deviceMemberNo;
                ticket = "ticket-" + memberNo;
                loginType = 1;
                Played(memberNo);
            }
            Send("renrelia_core_resetAccount_onAccountReset", handlerNum, result);
            if (Succeeded(result)) After("ResetAccount");
        }

        public static void renrelia_core_withdrawAccount(int handlerNum)
        {
            int result = Result(memberNo == 0 ? 4105 : 0);      // RENRELIA_RESULT_CODE_NOT_LOGIN
            if (Succeeded(result))
            {
                LogOut();
                deviceMemberNo = nextMemberNo++;
            }
            Send("renrelia_core_withdrawAccount_onAccountWithdraw", handlerNum, result);
        }

        /// <summary>RENRELIAMappingType position → RENRELIALoginType position (Facebook, Google; else kept); needs a member logged in.</summary>
        static int Map(int mappingType)
        {
            Before("MappingToAccount");
            int result = Result(memberNo == 0 ? 4105 : 0);      // RENRELIA_RESULT_CODE_NOT_LOGIN
            if (Succeeded(result))
            {
                if (mappingType == 2) loginType = 3;
                else if (mappingType == 4) loginType = 8;
            }
            return result;
        }

        public static void renrelia_core_requestMappingToAccount(int handlerNum)
        {
            int result = Map(0);
            Send("renrelia_core_requestMappingToAccount_onIdpIDMap", handlerNum, result);
            if (Succeeded(result)) After("MappingToAccount");
        }

        public static void renrelia_core_requestMappingToAccountByType(int mappingType, int handlerNum)
        {
            int result = Map(mappingType);
            Send("renrelia_core_requestMappingToAccount_onIdpIDMap", handlerNum, result);
            if (Succeeded(result)) After("MappingToAccount");
        }

        public static void renrelia_core_requestMappingToAccountByTypeOverwrite(int mappingType, bool overwrite, int handlerNum)
        {
            long previous = memberNo;
            int result = Map(mappingType);
            Send("renrelia_core_requestMappingToAccountByTypeOverwrite_onIdpIDMap", handlerNum, previous, result);
            if (Succeeded(result)) After("MappingToAccount");
        }

        public static void renrelia_core_requestServerUTC(int handlerNum)
        {
            Send("renrelia_core_requestServerUTC_onServerUTCReceive", handlerNum,
                 DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), Result());
        }

        public static void renrelia_core_requestChangeGuestMemberNo(int handlerNum)
        {
            int result = Result();
            if (Succeeded(result) && loginType == 1)
            {
                deviceMemberNo = nextMemberNo++;
                memberNo = deviceMemberNo;
            }
            Send("renrelia_core_requestChangeGuestMemberNo_onChangeGuestMemberNoReceive", handlerNum, result);
        }

        // ---- configuration ----

        static readonly Dictionary<string, object> config = new Dictionary<string, object>();

        static T Config<T>(string key, T fallback)
        {
            object v;
            return config.TryGetValue(key, out v) ? (T)v : fallback;
        }

        public static string renrelia_configuration_getAddressLaunching() { return Config("addressLaunching", string.Empty); }
        public static void renrelia_configuration_setAddressLaunching(string addressLaunching) { config["addressLaunching"] = addressLaunching; }
        public static string renrelia_configuration_getConfigurationItem(string key) { return Config("item." + key, string.Empty); }
        public static void renrelia_configuration_setConfigurationItem(string key, string val) { config["item." + key] = val; }
        public static string renrelia_configuration_getDebugLevel() { return Config("debugLevel", "LOW"); }
        public static void renrelia_configuration_setDebugLevel(string debugLevel) { config["debugLevel"] = debugLevel; }
        public static long renrelia_configuration_getHeartBeatTimeInterval() { return Config("heartBeat", 60000L); }
        public static void renrelia_configuration_setHeartBeatTimeInterval(long time) { config["heartBeat"] = time; }
        public static string renrelia_configuration_getLaunchingZone() { return Config("launchingZone", "PLATFORMQA-KR"); }
        public static void renrelia_configuration_setLaunchingZone(string launchingZone) { config["launchingZone"] = launchingZone; }
        public static bool renrelia_configuration_isRealLaunchingZone() { return renrelia_configuration_getLaunchingZone().StartsWith("REAL", StringComparison.Ordinal); }
        public static long renrelia_configuration_getLncRefreshTimeInterval() { return Config("lncRefresh", 0L); }
        public static void renrelia_configuration_setLncRefreshTimeInterval(long lncRefreshTimeInterval) { config["lncRefresh"] = lncRefreshTimeInterval; }
        public static string renrelia_configuration_getLocale() { return Config("locale", "ko_KR"); }
        public static void renrelia_configuration_setLocale(string locale) { config["locale"] = locale; }
        public static string renrelia_configuration_getMarketCode() { return Config("marketCode", "GG"); }
        public static void renrelia_configuration_setMarketCode(string marketCode) { config["marketCode"] = marketCode; }
        public static long renrelia_configuration_getTimeoutHTTP() { return Config("timeoutHTTP", 10000L); }
        public static void renrelia_configuration_setTimeoutHTTP(long timeoutHTTP) { config["timeoutHTTP"] = timeoutHTTP; }
        public static long renrelia_configuration_getTimeoutTCP() { return Config("timeoutTCP", 10000L); }
        public static void renrelia_configuration_setTimeoutTCP(long timeoutTCP) { config["timeoutTCP"] = timeoutTCP; }
        public static bool renrelia_configuration_isEnforcedDeviceLogin() { return Config("enforcedDeviceLogin", false); }
        public static void renrelia_configuration_setEnforcedDeviceLogin(bool enforcedDeviceLogin) { config["enforcedDeviceLogin"] = enforcedDeviceLogin; }
        public static bool renrelia_configuration_isResendFailedData() { return Config("resendFailedData", false); }
        public static void renrelia_configuration_setResendFailedData(bool isResendFailedData) { config["resendFailedData"] = isResendFailedData; }
        public static bool renrelia_configuration_isShowUiMaintenance() { return Config("showUiMaintenance", true); }
        public static void renrelia_configuration_setShowUiMaintenance(bool isShowUiMaintenance) { config["showUiMaintenance"] = isShowUiMaintenance; }
        public static bool renrelia_configuration_isShowUiVersionCheck() { return Config("showUiVersionCheck", true); }
        public static void renrelia_configuration_setShowUiVersionCheck(bool isShowUiVersionCheck) { config["showUiVersionCheck"] = isShowUiVersionCheck; }
        public static bool renrelia_configuration_isShowUiWelcomeMessage() { return Config("showUiWelcomeMessage", true); }
        public static void renrelia_configuration_setUiWelcomeMessage(bool isShowUiWelcomeMessage) { config["showUiWelcomeMessage"] = isShowUiWelcomeMessage; }
        public static bool renrelia_configuration_isUsePush() { return Config("usePush", false); }
        public static void renrelia_configuration_setUsePush(bool isUsePush) { config["usePush"] = isUsePush; }
        public static bool renrelia_configuration_isWebviewHardwareAccelerate() { return Config("webviewHardwareAccelerate", false); }
        public static void renrelia_configuration_setWebviewHardwareAccelerate(bool webviewHardwareAccelerate) { config["webviewHardwareAccelerate"] = webviewHardwareAccelerate; }
        public static void renrelia_configuration_setStoreId(string storeId) { config["storeId"] = storeId; }

        // ---- service properties ----

        /// <summary>The launching state the service reports (RENRELIALaunchingState; 0 is OK).</summary>
        public static int LaunchingState = 0;

        /// <summary>Server addresses by name ("GAMESVR", …). The game server is on this machine.</summary>
        public static readonly Dictionary<string, string> ServerAddresses = new Dictionary<string, string>();

        static void DefaultServers()
        {
            ServerAddresses.Clear();
            ServerAddresses["GAMESVR"] = "GAMESVR:TCP:0:0:127.0.0.1:7908";
        }

        public static void renrelia_serviceProperties_loadServiceProperties(int handlerNum)
        {
            Send("renrelia_serviceProperties_loadServiceProperties_onServicePropertiesLoad", handlerNum, Result());
        }

        public static int renrelia_serviceProperties_getLaunchingState() { return LaunchingState; }
        public static int renrelia_serviceProperties_getMaxRankingSize() { return 100; }
        public static string renrelia_serviceProperties_getWebURL(string webName) { return string.IsNullOrEmpty(webName) ? string.Empty : "https://platform.invalid/" + webName; }

        public static string renrelia_serviceProperties_getServerAddress(string serverName)
        {
            string address;
            return ServerAddresses.TryGetValue(serverName ?? string.Empty, out address) ? address : string.Empty;
        }

        // ---- utilities ----

        /// <summary>The terms dialog's answer (the player agrees unless a test says otherwise).</summary>
        public static bool AgreeToTerms = true;

        public static string renrelia_util_getCarrierCode() { return "45005"; }
        public static string renrelia_util_getCarrierName() { return "StandIn"; }
        public static string renrelia_util_getCountryCode() { return "KR"; }
        public static string renrelia_util_getRENRELIAVersion() { return "2.30.4"; }
        public static string renrelia_util_getUniqueDeviceID() { return "device-" + deviceMemberNo; }
        public static void renrelia_util_checkCheating(int handlerNum) { Send("renrelia_util_checkCheating_onCheatingCheck", handlerNum, false, Result()); }
        public static void renrelia_util_checkCrackedDevice(int handlerNum) { Send("renrelia_util_checkCrackedDevice_onCrackedDeviceCheck", handlerNum, false, Result()); }
        public static void renrelia_util_alertViewWithAgeRequirement(int handlerNum) { Send("renrelia_util_alertViewWithAgeRequirement_onCheckResult", handlerNum, 1); }
        public static void renrelia_util_jogaWebView(int handlerNum) { Send("renrelia_util_jogaWebView_onResult", handlerNum, 0); }
        public static void renrelia_util_alertViewWithToastTerms(int handlerNum) { Send("renrelia_util_alertViewWithToastTerms_onCheckResult", handlerNum, AgreeToTerms); }
        public static void renrelia_util_queryAddressBookInfos(int handlerNum) { Send("renrelia_util_queryAddressBookInfos_onReceive", handlerNum, 0, Result()); }

        public static bool renrelia_webClient_isSupportedURI(string url) { return url != null && url.StartsWith("renrelia://", StringComparison.OrdinalIgnoreCase); }
        public static void renrelia_webClient_process(string url, int handlerNum) { Send("renrelia_webClient_process_onResult", handlerNum, url ?? string.Empty, Result()); }

        // ---- platform screens ----

        static int currentView = -1;

        public static int renrelia_uiFactory_getUiUri(string action)
        {
            if (string.IsNullOrEmpty(action)) return -1;
            return New("uiUri", "Action", action, "params", new Dictionary<string, string>());
        }

        static Dictionary<string, string> Params(int uiUriNum) { Obj o = At(uiUriNum); return o == null ? new Dictionary<string, string>() : (Dictionary<string, string>)o["params"]; }
        public static string renrelia_uiUri_getAction(int uiUriNum) { return P<string>(uiUriNum); }
        public static bool renrelia_uiUri_containsParameter(int uiUriNum, string key) { return Params(uiUriNum).ContainsKey(key); }
        public static string renrelia_uiUri_getParameter(int uiUriNum, string key) { string v; return Params(uiUriNum).TryGetValue(key, out v) ? v : string.Empty; }
        public static void renrelia_uiUri_setParameter(int uiUriNum, string key, string val) { Params(uiUriNum)[key] = val; }
        public static string renrelia_uiUri_toString(int uiUriNum)
        {
            return "renrelia://" + renrelia_uiUri_getAction(uiUriNum) + (Params(uiUriNum).Count > 0 ? "?" : string.Empty)
                   + string.Join("&", Params(uiUriNum).Select(kv => kv.Key + "=" + kv.Value));
        }

        /// <summary>Shows the screen: it becomes the current view and the UI event listeners hear onShow.</summary>
        public static bool renrelia_uiLauncher_launch(int uiUriNum)
        {
            if (At(uiUriNum) == null) return false;
            if (currentView != -1) Send("renrelia_uiLauncher_uiEventListener_onHide");
            currentView = uiUriNum;
            Send("renrelia_uiLauncher_uiEventListener_onShow");
            return true;
        }

        public static int renrelia_uiLauncher_getCurrentView() { return currentView; }
        public static bool renrelia_uiLauncher_isShow() { return currentView != -1; }

        public static void renrelia_uiLauncher_closeAllView()
        {
            if (currentView == -1) return;
            currentView = -1;
            Send("renrelia_uiLauncher_uiEventListener_onClose");
        }

        // ---- a fresh service ----

        /// <summary>Forgets every member, object and setting but the callback object (a fresh service, as between tests).</summary>
        public static void Reset()
        {
            objects.Clear();
            failNext = null;
            memberNo = 0;
            deviceMemberNo = 1000000001L;
            nextMemberNo = 1000000002;
            ticket = string.Empty;
            state = 0;
            loginType = 0;
            config.Clear();
            LaunchingState = 0;
            DefaultServers();
            AgreeToTerms = true;
            currentView = -1;
            ResetCommerce();
            ResetSocial();
        }

        static RENRELIAUnityPluginActivity() { Reset(); }
    }
}
