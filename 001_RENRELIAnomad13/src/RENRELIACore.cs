/*
 * Wraps a native Android account service for a Unity game. The public instance methods turn their
 * arguments into ints, bools or strings and forward them to static renrelia_core_* wrappers, which
 * call RENRELIAAndroidManager.CallStatic. GetInstance returns null until a CreateInstance overload
 * has run. That call sets the log level and passes the game number, ID, version and the plugin's
 * object name to the native start-up. Asynchronous requests such as login, logout, suspend, reset,
 * withdrawal, mapping and server time register their callback with RENRELIACallbackHandler and
 * give the native side only the integer it returns. Listener registration never touches native
 * code; it only adds to or removes from static collections held by RENRELIAEventListener.
 */
using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

/// <summary>
/// Static bridge to the platform service on Android. Every native call goes through
/// RENRELIAAndroidManager.CallStatic by method name, so each exported name must match the Java side
/// exactly.
/// </summary>
public class RENRELIACore
{
    /// <summary>
    /// Set by CreateInstance and cleared only when the parameterless overload's native start-up
    /// fails, so a later CreateInstance call after a successful start never reaches the native side again.
    /// </summary>
    private static RENRELIACore instance = null;

    /// <summary>
    /// Public and empty, so an object made here neither runs the native start-up nor becomes the
    /// object GetInstance returns; only CreateInstance does both.
    /// </summary>
    public RENRELIACore()
    {
    }

    /// <summary>
    /// Passed only to the overwrite overload of RequestMappingToAccount; besides the result,
    /// OnIdpIDMap receives a member number as a long.
    /// </summary>
    public interface RENRELIAReMappingAndMemberNoCB
    {
        //idpIDMap  재매핑이 있을경우 호출되는 콜백  onIdpIDMap invoked after remapping if there is a remapping
        void OnIdpIDMap(RENRELIAResult result, long prevMemberNo);
    }
    public interface RENRELIAResetAccountCB
    {
        /// 초기화가 완료되면 결과 호출
        /// How to call the result when the initialization is complete
        void OnAccountReset(RENRELIAResult result);
    }
    /// <summary>
    /// This and the other callback interfaces are registered once per request through
    /// RENRELIACallbackHandler, not kept in the event listener collections.
    /// </summary>
    public interface RENRELIASuspendCB
    {
        /// 일시정지가 완료되면 결과 호출
        /// How to call the result when the suspension is complete
        void OnSuspend(RENRELIAResult result);
    }

    public interface RENRELIAWithdrawAccountCB
    {
        /// 계정 탈퇴가 완료되면 결과 호출
        /// When the account withdraw is completed, it calls the result.
        void OnAccountWithdraw(RENRELIAResult result);
    }

    /// <summary>
    /// Used by both the parameterless and the type-only RequestMappingToAccount overloads.
    /// </summary>
    public interface RENRELIARequestMappingToAccountCB
    {
        /// Mapping request to existing server
        void OnIdpIDMap(RENRELIAResult result);
    }

    /// <summary>
    /// Callback for RequestServerUTC; the time arrives as a DateTime together with the result.
    /// </summary>
    public interface RENRELIARequestServerUTCCB
    {
        void OnServerUTCReceive(DateTime serverTime, RENRELIAResult result);
    }

    public interface RENRELIARequestChangeGuestMemberNoCB
    {
        void OnChangeGuestMemberNo(RENRELIAResult result);
    }

    /// <summary>
    /// The After and Before listener interfaces below are never invoked from this class; its Add
    /// and Remove methods only store them in RENRELIAEventListener collections.
    /// </summary>
    public interface RENRELIAAfterLoginListener
    {
        void OnAfterLogin();
    }

    public interface RENRELIAAfterLogoutListener
    {
        void OnAfterLogout();
    }

    public interface RENRELIAAfterResetAccountListener
    {
        void OnAfterResetAccount();
    }

    public interface RENRELIAAfterMappingToAccountListener
    {
        void OnAfterMappingToAccount();
    }

    public interface RENRELIABeforeLoginListener
    {
        void OnBeforeLogin();
    }

    public interface RENRELIABeforeLogoutListener
    {
        void OnBeforeLogout();
    }

    public interface RENRELIABeforeResetAccountListener
    {
        void OnBeforeResetAccount();
    }

    public interface RENRELIABeforeMappingToAccountListener
    {
        void OnBeforeMappingToAccount();
    }

    /// <summary>
    /// Registered on each call by the Login overloads that take it; OnLogin receives the result and
    /// a separate playable flag.
    /// </summary>
    public interface RENRELIALoginCB
    {
        void OnLogin(RENRELIAResult result, bool isPlayable);
    }

    public interface RENRELIALogoutCB
    {
        void OnLogout(RENRELIAResult result);
    }

    /// <summary>
    /// GetLoginType casts the native int to this enum by position: UNKNOWN is 0, GUEST 1, and so on
    /// up to GOOGLE at 8. Reordering the members therefore changes how native values are read.
    /// </summary>
    public enum RENRELIALoginType
    {
        UNKNOWN,
        GUEST,
        GSQUARE,
        FACEBOOK,
        KAKAO,
        CREATING_ACCOUNT,
        TOAST,
        PAYCO,
        GOOGLE,
        // Names the game uses: no login yet, Google without the wrapper, and the result code of a canceled login.
        NONE = UNKNOWN,
        GOOGLE_NO_WRAPPER,
        CANCEL = RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_USER_CANCELED
    }

    /// <summary>
    /// GetState casts the native int by position: 0 is RENRELIA_STATE_INIT, 1 ONLINE, 2 OFFLINE and
    /// 3 UNAVAILABLE.
    /// </summary>
    public enum RENRELIAState
    {
        RENRELIA_STATE_INIT,
        RENRELIA_STATE_ONLINE,
        RENRELIA_STATE_OFFLINE,
        RENRELIA_STATE_UNAVAILABLE,
    }

    /// <summary>
    /// Sent to native as (int)mappingType, and each alias sends its target's number. For example,
    /// USERID and DRAMETOR both go out as 0, Twitter and TWITTER as 3, and NONE as -1.
    /// </summary>
    public enum RENRELIAMappingType
    {
        DRAMETOR,
        EMAIL,
        FACEBOOK,
        TWITTER,
        GOOGLE,
        // Names the sample screens and the game use.
        Facebook = FACEBOOK,
        Twitter = TWITTER,
        USERID = DRAMETOR,
        TWITTER_USERID = TWITTER,
        RENRELIA_MAPPING_CODE_TYPE_TICKET,
        RENRELIA_MAPPING_CODE_TYPE_AUTH_CODE,
        NONE = -1
    }
        
    /// <summary>
    /// Login casts this to int for the native call, so member order fixes each provider's number:
    /// TWITTER is 0, GOOGLE 4 and BAND 19. Facebook and Google send the same numbers as FACEBOOK
    /// and GOOGLE, and OAUTH_NONE sends -1.
    /// </summary>
    public enum HSPOAuthProviderType
    {
        TWITTER,
        MIXI,
        FACEBOOK,
        YAHOO,
        GOOGLE,
        DRAMETOR,
        NAVER,
        LINE,
        KAKAO,
        GREE,
        DRAMETOR_EX,
        GSQUARE,
        POKETROKET,
        NEID,
        GUEST,
        EMAIL,
        DRAMETOR_JP,
        DRAMETOR_JP_EMAIL,
        PAYCO,
        BAND,
        // Names the sample screens and the game use; no provider logs in with the device's account.
        Facebook = FACEBOOK,
        Google = GOOGLE,
        GameCenter,
        OAUTH_NONE = -1
    }

    public static bool IsLoggedIn { get; set; }

    /// <summary>
    /// Uses the caller's game values but leaves the LaunchingZone and UI flags in RENRELIAConfiguration
    /// untouched, unlike the parameterless overload.
    /// </summary>
    public static bool CreateInstance(int gameNo, string gameID, string gameVersion)
    {
        // Only the first call reaches the native side. After that, this overload logs and returns
        // false, while the parameterless overload returns true in the same case.
        if (instance == null)
        {
            instance = new RENRELIACore();

            // Log component and level must be set before the first RENRELIALog call so the "Initialize"
            // line is filtered correctly.
            EVDANO.Renrelia.RENRELIALog.ComponentName = "RENRELIAUnitySDK";

            // Maps the configured level to a log level: HIGH turns on DEBUG output, MIDDLE gives
            // INFO, and every other value falls back to ERROR.
            if (RENRELIAConfiguration.LogLevel == RENRELIALogLevelType.HIGH)
            {
                RENRELIALog.LogLevel = LogLevelType.DEBUG;
            }
            else if (RENRELIAConfiguration.LogLevel == RENRELIALogLevelType.MIDDLE)
            {
                RENRELIALog.LogLevel = LogLevelType.INFO;
            }
            else
            {
                RENRELIALog.LogLevel = LogLevelType.ERROR;
            }
				
            RENRELIALog.Debug("Initialize");

            // The native result is returned as is; the fourth argument names the Unity object
            // handed to the native side as cbGameObject.
            return renrelia_core_createInstance(gameNo, gameID, gameVersion, EVDANO.Renrelia.RENRELIAUnityPlugin.ObjectName);
        }
        else
        {
            RENRELIALog.Debug("Already initialized");
            return false;
        }
    }

    /// <summary>
    /// Copies the plugin's inspector settings into RENRELIAConfiguration before starting, so the log
    /// level below comes from RENRELIAUnityPlugin.
    /// </summary>
    public static bool CreateInstance()
    {
        // Because a failed native start below resets instance, this overload can be called again
        // to retry; a call after a success only logs and reports true.
        if (instance == null)
        {
            instance = new RENRELIACore();

            EVDANO.Renrelia.RENRELIALog.ComponentName = "RENRELIAUnitySDK";

            // These assignments must come before renrelia_core_createInstance so the native side reads
            // the configured zone and UI options.
            RENRELIAConfiguration.LaunchingZone = RENRELIAUnityPlugin.LaunchingZone;
            RENRELIAConfiguration.LogLevel = RENRELIAUnityPlugin.LogLevel;
            RENRELIAConfiguration.UseUiForMaintenance = RENRELIAUnityPlugin.UseUiForMaintenance;
            RENRELIAConfiguration.UseUiForVersionCheck = RENRELIAUnityPlugin.UseUiForVersionCheck;
            RENRELIAConfiguration.UseUiForWelcomeMessage = RENRELIAUnityPlugin.UseUiForWelcomeMessage;

            // Same mapping as in the other overload, but it reads the level that was just copied
            // from RENRELIAUnityPlugin.
            if (RENRELIAConfiguration.LogLevel == RENRELIALogLevelType.HIGH)
            {
                RENRELIALog.LogLevel = LogLevelType.DEBUG;
            }
            else if (RENRELIAConfiguration.LogLevel == RENRELIALogLevelType.MIDDLE)
            {
                RENRELIALog.LogLevel = LogLevelType.INFO;
            }
            else
            {
                RENRELIALog.LogLevel = LogLevelType.ERROR;
            }

            RENRELIALog.Debug("Initialize");

            // The game number, ID, version and object name all come from RENRELIAUnityPlugin
            // rather than from parameters.
            bool created = renrelia_core_createInstance(
                RENRELIAUnityPlugin.GameNo,
                RENRELIAUnityPlugin.GameId,
                RENRELIAUnityPlugin.GameVersion,
                RENRELIAUnityPlugin.ObjectName);        
            if (!created)
            {
                instance = null;
            }
            return created;
        }
        else
        {
            RENRELIALog.Debug("Already initialized");
            return true;
        }
    }

    /// <summary>
    /// Null until a CreateInstance overload has run, and null again after the parameterless
    /// overload fails natively.
    /// </summary>
    public static RENRELIACore GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// A single object shared by the whole process; GetServiceProperties never builds a new one.
    /// </summary>
    private static RENRELIAServiceProperties serviceProperties = new RENRELIAServiceProperties();
    public RENRELIAServiceProperties GetServiceProperties()
    {
        // Only the sign of the native int matters: 0 or above returns the shared object and any
        // negative value returns null, so callers must check for null.
        int result = renrelia_core_getServiceProperties();
        if (result >= 0)
        {
            return serviceProperties;
        }

        return null;
    }

    public int GetGameNo()
    {
        return renrelia_core_getGameNo();
    }

    public string GetGameID()
    {
        // The native string passes through Util.GetSystemString before it is returned;
        // GetGameVersion, GetTicket and GetOAuthAccessToken take the same path.
        string result = Util.GetSystemString(renrelia_core_getGameID());
        return result;
    }

    public string GetGameVersion()
    {
        string result = Util.GetSystemString(renrelia_core_getGameVersion());
        return result;
    }

    /// <summary>
    /// The Add methods do no duplicate check. The Remove methods look the listener up first, so
    /// removing one that was never added does nothing.
    /// </summary>
    public void AddAfterLoginListener(RENRELIAAfterLoginListener listener)
    {
        RENRELIAEventListener.afterLoginListenerList.Add(listener);
    }

    public void AddAfterLogoutListener(RENRELIAAfterLogoutListener listener)
    {
        RENRELIAEventListener.afterLogoutListenerList.Add(listener);
    }

    public void AddAfterResetAccountListener(RENRELIAAfterResetAccountListener listener)
    {
        RENRELIAEventListener.afterResetAccountListenerList.Add(listener);
    }

    public void AddAfterMappingToAccountListener(RENRELIAAfterMappingToAccountListener listener)
    {
        RENRELIAEventListener.afterMappingToAccountListenerList.Add(listener);
    }

    public void AddBeforeLoginListener(RENRELIABeforeLoginListener listener)
    {
        RENRELIAEventListener.sReceiveBeforeLoginListenerSet.Add(listener);
    }

    public void AddBeforeLogoutListener(RENRELIABeforeLogoutListener listener)
    {
        RENRELIAEventListener.sReceiveBeforeLogoutListenerSet.Add(listener);
    }

    public void AddBeforeResetAccountListener(RENRELIABeforeResetAccountListener listener)
    {
        RENRELIAEventListener.sReceiveBeforeResetAccountListenerSet.Add(listener);
    }

    public void AddBeforeMappingToAccountListener(RENRELIABeforeMappingToAccountListener listener)
    {
        RENRELIAEventListener.sReceiveBeforeMappingToAccountListenerSet.Add(listener);
    }

    public void RemoveAfterLoginListener(RENRELIAAfterLoginListener listener)
    {
        if (RENRELIAEventListener.afterLoginListenerList.Contains(listener))
        {
            RENRELIAEventListener.afterLoginListenerList.Remove(listener);
        }
    }

    public void RemoveAfterLogoutListener(RENRELIAAfterLogoutListener listener)
    {
        if (RENRELIAEventListener.afterLogoutListenerList.Contains(listener))
        {
            RENRELIAEventListener.afterLogoutListenerList.Remove(listener);
        }
    }

    public void RemoveAfterResetAccountListener(RENRELIAAfterResetAccountListener listener)
    {
        if (RENRELIAEventListener.afterResetAccountListenerList.Contains(listener))
        {
            RENRELIAEventListener.afterResetAccountListenerList.Remove(listener);
        }
    }

    public void RemoveAfterMappingToAccountListener(RENRELIAAfterMappingToAccountListener listener)
    {
        if (RENRELIAEventListener.afterMappingToAccountListenerList.Contains(listener))
        {
            RENRELIAEventListener.afterMappingToAccountListenerList.Remove(listener);
        }
    }

    public void RemoveBeforeLoginListener(RENRELIABeforeLoginListener listener)
    {
        if (RENRELIAEventListener.sReceiveBeforeLoginListenerSet.Contains(listener))
        {
            RENRELIAEventListener.sReceiveBeforeLoginListenerSet.Remove(listener);
        }
    }

    public void RemoveBeforeLogoutListener(RENRELIABeforeLogoutListener listener)
    {
        if (RENRELIAEventListener.sReceiveBeforeLogoutListenerSet.Contains(listener))
        {
            RENRELIAEventListener.sReceiveBeforeLogoutListenerSet.Remove(listener);
        }
    }

    public void RemoveBeforeResetAccountListener(RENRELIABeforeResetAccountListener listener)
    {
        if (RENRELIAEventListener.sReceiveBeforeResetAccountListenerSet.Contains(listener))
        {
            RENRELIAEventListener.sReceiveBeforeResetAccountListenerSet.Remove(listener);
        }
    }

    public void RemoveBeforeMappingToAccountListener(RENRELIABeforeMappingToAccountListener listener)
    {
        if (RENRELIAEventListener.sReceiveBeforeMappingToAccountListenerSet.Contains(listener))
        {
            RENRELIAEventListener.sReceiveBeforeMappingToAccountListenerSet.Remove(listener);
        }
    }

    public void Login(bool useManualLogin, RENRELIALoginCB callback)
    {
        RENRELIALog.Debug(string.Format("Login automatically. Use manual login? {0}", useManualLogin));

        // The native call receives only this integer, never the callback object, so the result can
        // reach the callback only through RENRELIACallbackHandler. Every request method below
        // follows the same two steps.
        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_core_login(useManualLogin, callbackHashID);
    }

    public void Login(HSPOAuthProviderType oauthProviderType, RENRELIALoginCB callback)
    {
        RENRELIALog.Debug(string.Format("Login with OAuth provider [{0}]", oauthProviderType));

        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        // The provider is sent as its enum number; for example GOOGLE goes out as 4 and OAUTH_NONE
        // as -1.
        renrelia_core_login_oauthprovider((int)oauthProviderType, callbackHashID);
    }

    public void Logout(RENRELIALogoutCB callback)
    {
        RENRELIALog.Debug("Logout");

        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_core_logout(callbackHashID);
    }

    public void Suspend(RENRELIASuspendCB callback)
    {
        RENRELIALog.Debug("Suspend");

        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_core_suspend(callbackHashID);
    }

    public void ResetAccount(RENRELIAResetAccountCB callback)
    {
        RENRELIALog.Debug("Reset account");

        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_core_resetAccount(callbackHashID);
    }

    /// 탈퇴 팝업 띄운 후 계정을 탈퇴시키고 콜백을 호출한다.
    public void WithdrawAccount(RENRELIAWithdrawAccountCB callback)
    {
        RENRELIALog.Debug("Withdraw account");
        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_core_withdrawAccount(callbackHashID);
    }

    // 계정(핸게임) mapping 요청
    public void RequestMappingToAccount(RENRELIARequestMappingToAccountCB callback)
    {
        RENRELIALog.Debug("Mapping to account");
        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        // No mapping type is sent here; only the callback id reaches the native method.
        renrelia_core_requestMappingToAccount(callbackHashID);
    }

    // mappingType 에 따른 Account mapping 요청
    public void RequestMappingToAccount(RENRELIAMappingType mappingType, RENRELIARequestMappingToAccountCB callback)
    {
        RENRELIALog.Debug(string.Format("Mapping to account by mapping type. Type : {0}", mappingType));
        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        // The mapping type is sent as its enum number; for example EMAIL sends 1.
        renrelia_core_requestMappingToAccountByType((int)mappingType, callbackHashID);
    }

    // mappingType 에 따른 Account mapping 요청, 충돌 발생시 overwrite
    public void RequestMappingToAccount(RENRELIAMappingType mappingType, bool overwrite, RENRELIAReMappingAndMemberNoCB callback)
    {
        RENRELIALog.Debug(string.Format("Mapping to account by mapping type. Type : {0}, Is overwrite? {1}", mappingType, overwrite));
        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        // Sends three arguments in this order: type number, overwrite flag, callback id. The Java
        // method must take them in the same order and with the same types.
        renrelia_core_requestMappingToAccountByTypeOverwrite((int)mappingType, overwrite, callbackHashID);
    }
    
    public void RequestServerUTC(RENRELIARequestServerUTCCB callback)
    {
        RENRELIALog.Debug("Request server UTC");
        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_core_requestServerUTC(callbackHashID);
    }

    public void RequestChangeGuestMemberNo(RENRELIARequestChangeGuestMemberNoCB callback)
    {
        RENRELIALog.Debug("Change guest member number");
        int callbackHashID = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_core_requestChangeGuestMemberNo(callbackHashID);
    }

    public string GetTicket()
    {
        string result = Util.GetSystemString(renrelia_core_getTicket());
        return result;
    }

    public RENRELIAState GetState()
    {
        // No range check; a native value outside RENRELIAState still casts to an unnamed enum value.
        RENRELIAState result = (RENRELIAState)renrelia_core_getState();
        return result;
    }

    public long GetMemberNo()
    {
        // Read with CallStatic<long>, so the native method must return a 64-bit value.
        return renrelia_core_getMemberNo();
    }

    public RENRELIALoginType GetLoginType()
    {
        // A native value outside RENRELIALoginType still casts without error and matches no named
        // member.
        RENRELIALoginType result = (RENRELIALoginType)renrelia_core_getLoginType();
        return result;
    }

    public string GetOAuthAccessToken()
    {
        string result = Util.GetSystemString(renrelia_core_getOAuthAccessToken());
        return result;
    }

    /// <summary>
    /// The bool comes straight from the Java static method, whose signature must take gameNo,
    /// gameId, gameVersion and cbGameObject in this order.
    /// </summary>
    public static bool renrelia_core_createInstance(int gameNo, string gameId, string gameVersion, string cbGameObject)
    {
        return RENRELIAAndroidManager.CallStatic<bool>("renrelia_core_createInstance", 
            gameNo, gameId, gameVersion, cbGameObject);
    }

    /// <summary>
    /// Returns an int status that GetServiceProperties checks only for being negative.
    /// </summary>
    public static int renrelia_core_getServiceProperties()
    {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_core_getServiceProperties");
    }

    public static int renrelia_core_getGameNo()
    {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_core_getGameNo");
    }

    public static string renrelia_core_getGameID()
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_core_getGameID");
    }

    public static string renrelia_core_getGameVersion()
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_core_getGameVersion");
    }

    public static string renrelia_core_getTicket()
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_core_getTicket");
    }

    public static int renrelia_core_getState()
    {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_core_getState");
    }

    public static long renrelia_core_getMemberNo()
    {
        return RENRELIAAndroidManager.CallStatic<long>("renrelia_core_getMemberNo");
    }

    public static int renrelia_core_getLoginType()
    {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_core_getLoginType");
    }

    public static string renrelia_core_getOAuthAccessToken()
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_core_getOAuthAccessToken");
    }

    /// <summary>
    /// Calls that return nothing use the non-generic CallStatic; their outcome comes back later
    /// through the handler number, not as a return value.
    /// </summary>
    public static void renrelia_core_login(bool manualLogin, int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_login", manualLogin, handlerNum);
    }

    public static void renrelia_core_login_oauthprovider(int oauthProviderType, int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_login_oauthprovider", oauthProviderType, handlerNum);
    }

    public static void renrelia_core_logout(int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_logout", handlerNum);
    }

    public static void renrelia_core_suspend(int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_suspend", handlerNum);
    }

    public static void renrelia_core_resetAccount(int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_resetAccount", handlerNum);
    }

    public static void renrelia_core_withdrawAccount(int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_withdrawAccount", handlerNum);
    }

    //계정(핸게임) mapping 요청
    public static void renrelia_core_requestMappingToAccount(int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_requestMappingToAccount", handlerNum);
    }

    public static void renrelia_core_requestMappingToAccountByType(int mappingType, int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_requestMappingToAccountByType", mappingType, handlerNum);
    }

    public static void renrelia_core_requestMappingToAccountByTypeOverwrite(int mappingType, bool overwrite, int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_requestMappingToAccountByTypeOverwrite", mappingType, overwrite, handlerNum);
    }

    public static void renrelia_core_requestServerUTC(int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_requestServerUTC", handlerNum);
    }

    public static void renrelia_core_requestChangeGuestMemberNo(int handlerNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_core_requestChangeGuestMemberNo", handlerNum);
    }

    /// <summary>
    /// Logs in without a callback: the result is not reported (as on a resume).
    /// </summary>
    public void Login(bool useManualLogin)
    {
        Login(useManualLogin, null);
    }

    /// <summary>
    /// The login of the Toast SDK's form; its third argument has no use in this SDK.
    /// </summary>
    public void Login(bool useManualLogin, RENRELIALoginCB callback, object toastOption)
    {
        Login(useManualLogin, callback);
    }
}
