/*
 * Asks Java whether a URL is supported, and hands a URL to Java for processing together with the
 * handle of a registered RENRELIAWebClientCB.
 */
using System;
using EVDANO.Renrelia;

public class RENRELIAWebClient
{
    public interface RENRELIAWebClientCB
    {
        /// <summary>
        /// Receives a JavaScript string together with a RENRELIAResult.
        /// </summary>
        void OnResult(string javaScript, RENRELIAResult result);
    }

	public static bool IsSupportedURI(string url)
	{
		// Answered synchronously by the Java side.
		return renrelia_webClient_isSupportedURI(url);
	}
	
	public static void Process(string url, RENRELIAWebClientCB callback)
	{
		RENRELIALog.Debug("Process");
		// The same handle rule applies as in RENRELIAUtil, so a null callback sends -1 along with the
		// URL.
		Int32 handle = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_webClient_process (url, handle);
	}

    #region Android Exports
        public static bool renrelia_webClient_isSupportedURI(string url)
        {
            return RENRELIAAndroidManager.CallStatic<bool>("renrelia_webClient_isSupportedURI", url);
        }

        public static void renrelia_webClient_process(string url, int handlerNum)
        {
            // Arguments reach Java in this order: the URL, then the handle.
            RENRELIAAndroidManager.CallStatic("renrelia_webClient_process", url, handlerNum);
        }
    #endregion
}
