/*
 * Looks up a UI target by action string. The native side returns a number: -1 is treated as not
 * initialized and gives null after an error log, and any other value is wrapped in an
 * RENRELIAUiUri.
 */
using EVDANO.Renrelia;

public class RENRELIAUiFactory {

				public static RENRELIAUiUri GetUiUri (string action) {
					int uriNum = renrelia_uiFactory_getUiUri(action);
					if (uriNum == -1) {
						RENRELIALog.Error ("RENRELIAUiFactory is not initialized. RENRELIACore.GetInstance().Login or RENRELIAServiceProperties.LoadServiceProperties have to be called.");
						return null;
					}

					RENRELIAUiUri uri = new RENRELIAUiUri (uriNum);
					return uri;
				}

			

				public static int renrelia_uiFactory_getUiUri(string action) 
				{
					return RENRELIAAndroidManager.CallStatic<int> ("renrelia_uiFactory_getUiUri", action); 
				}
}
