/*
 * Gives the game one shared launcher that opens, inspects and closes native UI views through
 * RENRELIAAndroidManager.CallStatic. URIs from RENRELIAUiFactory.GetUiUri feed Launch, which sends
 * only their number, and UI event listeners go into a static set held by RENRELIAEventListener.
 */
using EVDANO.Renrelia;

public class RENRELIAUiLauncher {
    /// <summary>
    /// Created lazily by GetInstance. The launcher has no instance fields, so any instance behaves
    /// the same.
    /// </summary>
    static RENRELIAUiLauncher sInstance = null;

	public interface RENRELIAUiEventListener {
		void OnShow ();
		void OnHide ();
		void OnClose ();
	}

	public static RENRELIAUiLauncher GetInstance () {
		if (sInstance == null) {
			sInstance = new RENRELIAUiLauncher ();
		}
		return sInstance;
	}
	
    public bool Launch (RENRELIAUiUri uiUri) {
		// A null uri, which GetUiUri returns on -1, ends here with false and no native call.
		if (uiUri == null) {
			return false;
		}

        return renrelia_uiLauncher_launch(uiUri.uiUriNum);
    }

	
    /// <summary>
    /// The native value is wrapped without any check, unlike GetUiUri, so a -1 result still yields
    /// an RENRELIAUiUri.
    /// </summary>
    public RENRELIAUiUri GetCurrentView () {
		RENRELIAUiUri uri = new RENRELIAUiUri (renrelia_uiLauncher_getCurrentView());
		return uri;
    }

	
    public void CloseAllView () {
        renrelia_uiLauncher_closeAllView();
    }

	
    public bool IsShow () {
        return renrelia_uiLauncher_isShow();
    }


	/// <summary>
	/// The listener is stored in RENRELIAEventListener's static set, not in this instance, so it is
	/// shared whichever launcher added it.
	/// </summary>
	public void addUiEventListener(RENRELIAUiLauncher.RENRELIAUiEventListener listener) {
		RENRELIAEventListener.sUiEventListnerSet.Add (listener);
	}

				
				public static bool renrelia_uiLauncher_launch(int uiUriNum) 
				{
					return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_uiLauncher_launch", uiUriNum); 
				}

				
				public static int renrelia_uiLauncher_getCurrentView() 
				{
					return RENRELIAAndroidManager.CallStatic<int> ("renrelia_uiLauncher_getCurrentView"); 
				}

				
				public static void renrelia_uiLauncher_closeAllView() 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_uiLauncher_closeAllView"); 
				}

				
				public static bool renrelia_uiLauncher_isShow() 
				{
					return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_uiLauncher_isShow"); 
				}

				
}
