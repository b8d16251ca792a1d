/*
 * Exposes device checks, consent dialogs, device information and address book queries, each of
 * which ends in a same-named static call on the Java class reached through RENRELIAAndroidManager.
 * The string getters call Java directly and return its value after passing it through
 * Util.GetSystemString. The other public methods register the caller's callback with
 * RENRELIACallbackHandler, send Java only the integer handle, and return nothing, so the callback
 * object stays on the C# side under that handle.
 */
using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

public class RENRELIAUtil
{
    /// <summary>
    /// Implemented by callers of CheckCrackedDevice; the bool arrives with a RENRELIAResult rather
    /// than being returned directly.
    /// </summary>
    public interface RENRELIACheckCrackedDeviceCB
    {
        void OnCrackedDeviceCheck(bool isCracked, RENRELIAResult result);
    }

    public interface RENRELIACheckCheatingCB
    {
        void OnCheatingCheck(bool isCheated, RENRELIAResult result);
    }

    /// <summary>
    /// Values passed to RENRELIAAlertViewWithAgeRequirementCB.OnCheckResult; the declaration order
    /// fixes their underlying numbers at 0 to 3.
    /// </summary>
    public enum RENRELIAAgeRequirement
    {
        RENRELIA_KID_NOT_PERMITTED_BY_PARENTS,
        RENRELIA_KID_PERMITTED_BY_PARENTS,
        RENRELIA_ADULT,
        RENRELIA_ALREADY_AUTHENTICATED_AS_ADULT
    }

    public interface RENRELIAAlertViewWithAgeRequirementCB
    {
        void OnCheckResult(RENRELIAAgeRequirement ageRequirement);
    }

    /// <summary>
    /// Passed to RENRELIAJogaWebViewCB.onResult; as declared, AGREE is 0, CANCELED is 1 and
    /// ALREADY_AGREED is 2.
    /// </summary>
    public enum RENRELIAJogaResult
    {
        RENRELIA_JOGA_AGREE,
        RENRELIA_JOGA_CANCELED,
        RENRELIA_JOGA_ALREADY_AGREED
    }

    public interface RENRELIAJogaWebViewCB
    {
        void onResult(RENRELIAJogaResult resultStatus);
    }

    public interface RENRELIAAlertViewWithToastTermsCB
    {
        void onCheckResult(bool isAgree);
    }

    public interface RENRELIAAddressBookInfoCB
    {
		/// <summary>
		/// Receives the contact entries as a list of RENRELIAAddressBookPersonalInfo together with
		/// a RENRELIAResult.
		/// </summary>
		void onReceive(List<RENRELIAAddressBookPersonalInfo> addressBookPersonalInfos, RENRELIAResult result);
    }

    /// <summary>
    /// This is the Unity-side SDK version, which can differ from the native version returned by
    /// GetRENRELIAVersion.
    /// </summary>
    public static string RENRELIAUnitySDKVersion
    {
        get { return RENRELIAUnityPlugin.Version; }
    }

    public static string GetRENRELIAVersion()
    {
        // Asks Java synchronously and runs the returned string through Util.GetSystemString before
        // handing it back.
        return Util.GetSystemString(renrelia_util_getRENRELIAVersion());
    }

    public static void CheckCrackedDevice(RENRELIACheckCrackedDeviceCB callback)
    {
        RENRELIALog.Debug("Check cracked device");
        // A null callback is not stored and yields -1, which is still sent to Java; otherwise
        // handles count up from 0, so the first registration gets 0 and the second gets 1.
        Int32 handle = RENRELIACallbackHandler.RegisterCallback(callback);
        // Java receives only the number, so the callback object itself never leaves C#.
        renrelia_util_checkCrackedDevice(handle);
    }

    public static void CheckCheating(RENRELIACheckCheatingCB callback)
    {
        RENRELIALog.Debug("Check cheating");
        // Same handle rule as CheckCrackedDevice.
        Int32 handle = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_util_checkCheating(handle);
    }

    public static string GetUniqueDeviceID()
    {
        // Like GetRENRELIAVersion, these getters make a direct Java call and return the converted
        // string.
        return Util.GetSystemString(renrelia_util_getUniqueDeviceID());
    }

    public static string GetCountryCode()
    {
        return Util.GetSystemString(renrelia_util_getCountryCode());
    }

    public static string GetCarrierName()
    {
        return Util.GetSystemString(renrelia_util_getCarrierName());
    }

    public static string GetCarrierCode()
    {
        return Util.GetSystemString(renrelia_util_getCarrierCode());
    }

    public static void AlertViewWithAgeRequirement(RENRELIAAlertViewWithAgeRequirementCB callback)
    {
        RENRELIALog.Debug("Launch alert view with age requirement");
        // Each dialog call registers its own callback, so two dialogs opened in a row hold two
        // different handles.
        Int32 handle = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_util_alertViewWithAgeRequirement(handle);
    }

    public static void JogaWebView(RENRELIAJogaWebViewCB callback)
    {
        RENRELIALog.Debug("Launch Joga web view");
        Int32 handle = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_util_jogaWebView(handle);
    }

    public static void AlertViewWithToastTerms(RENRELIAAlertViewWithToastTermsCB callback)
    {
        RENRELIALog.Debug("Launch alert view with Toast terms");
        Int32 handle = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_util_alertViewWithToastTerms(handle);
    }

    public static void QueryAddressBookInfos(RENRELIAAddressBookInfoCB callback)
    {
        RENRELIALog.Debug("Query addressbook info");
        // The contact list arrives asynchronously with an RENRELIAResult, and nothing is returned here.
        Int32 handle = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_util_queryAddressBookInfos(handle);
    }

    #region Android Exports
        /// <summary>
        /// Each wrapper names its Java method by string, which must match the Java side exactly; a
        /// mismatch only shows up when the call runs.
        /// </summary>
        public static string renrelia_util_getRENRELIAVersion()
        {
            // Typed CallStatic overload, so the Java return value is read back as a string.
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_util_getRENRELIAVersion");
        }

        public static void renrelia_util_checkCrackedDevice(int handlerNum)
        {
            // handlerNum is the value from RENRELIACallbackHandler.RegisterCallback, or -1 when
            // the callback was null.
            RENRELIAAndroidManager.CallStatic("renrelia_util_checkCrackedDevice", handlerNum);
        }

        public static void renrelia_util_checkCheating(int handlerNum)
        {
            RENRELIAAndroidManager.CallStatic("renrelia_util_checkCheating", handlerNum);
        }

        public static string renrelia_util_getUniqueDeviceID()
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_util_getUniqueDeviceID");
        }

        public static string renrelia_util_getCountryCode()
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_util_getCountryCode");
        }

        public static string renrelia_util_getCarrierName()
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_util_getCarrierName");
        }

        public static string renrelia_util_getCarrierCode()
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_util_getCarrierCode");
        }

        public static void renrelia_util_alertViewWithAgeRequirement(int handlerNum)
        {
            RENRELIAAndroidManager.CallStatic("renrelia_util_alertViewWithAgeRequirement", handlerNum);
        }

        public static void renrelia_util_jogaWebView(int handlerNum)
        {
            RENRELIAAndroidManager.CallStatic("renrelia_util_jogaWebView", handlerNum);
        }

        public static void renrelia_util_alertViewWithToastTerms(int handlerNum)
        {
            RENRELIAAndroidManager.CallStatic("renrelia_util_alertViewWithToastTerms", handlerNum);
        }

        public static void renrelia_util_queryAddressBookInfos(int handlerNum)
        {
            // Uses the untyped CallStatic overload, so no value is read back from Java.
            RENRELIAAndroidManager.CallStatic("renrelia_util_queryAddressBookInfos", handlerNum);
        }
    #endregion
}
