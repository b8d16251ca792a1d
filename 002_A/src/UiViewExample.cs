/*
 * Runs a demo screen that draws an immediate-mode GUI on each OnGUI pass while enabled: a
 * scrolling left column with a back button, a picker of four page constants with an Open Ui
 * button, and a url field with an Open Custom Ui button, plus a right text area. Each press builds
 * a RENRELIAUiUri through RENRELIAUiFactory, hands it to the RENRELIAUiLauncher singleton and
 * writes the outcome into showMessage, which the text area reads. This screen and RENRELIAExample
 * trade control by toggling each other's enabled flag, so both must be on the same GameObject.
 */
using UnityEngine;

/// <summary>
/// Demo screen that opens one of four built-in pages, or a typed address, through RENRELIAUiLauncher and
/// shows each result in a side panel.
/// </summary>
public class UiViewExample : MonoBehaviour
{
    /// <summary>
    /// Static, so the last outcome is shared by every instance and is still shown after the screen
    /// is hidden and shown again.
    /// </summary>
    private static string showMessage = string.Empty;
    
    Vector2 scrollViewVector = Vector2.zero;
    /// <summary>
    /// Grid row picked by the user; 0 to 3 follow the order of contents, and any other value
    /// launches the app home page.
    /// </summary>
    int selIndex = 0;
    /// <summary>
    /// Typed address, kept between passes because the text field takes it by ref.
    /// </summary>
    string url_cnt = "";
    string[] contents =
    {
        RENRELIAUiUri.RENRELIA_UIURL_ADD_FRIENDS,
        RENRELIAUiUri.RENRELIA_UIURL_APP_HOME,
        RENRELIAUiUri.RENRELIA_UIURL_FEEDBACK,
        RENRELIAUiUri.RENRELIA_UIURL_MY_GIFTS
    };
    
    void Awake() {
        // Starts hidden; the RENRELIAExample screen turns it on.
        enabled = false;
    }
    
    void Update() {
        // Escape works like the "<<<" button: it hides this screen and shows RENRELIAExample again.
        if (Input.GetKeyDown(KeyCode.Escape)) {
           enabled = false;
            GetComponent<RENRELIAExample>().enabled = true;
            
        }
    }

    private void OnGUI()
    {	
        HSPGUI.InitGUI();
        GUILayout.Space(10);        
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        
        #region touch device do scroll view
        // Only the first touch is read, and only while it moves; its vertical delta is added to
        // the scroll offset.
        if (Input.touchCount > 0) {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved) {
                scrollViewVector.y += touch.deltaPosition.y;
            }
        }
        #endregion // -- touch
        // BeginScrollView returns the offset after any scrolling, so it is stored back to keep the
        // position across passes.
        scrollViewVector = GUILayout.BeginScrollView(scrollViewVector, GUILayout.MinWidth(HSPGUI.MenuWidth));
        
        if (HSPGUI.GUILayoutButton("<<<")) {
            GetComponent<RENRELIAExample>().enabled = true;
            // The rest of this call still runs, so every layout group opened above is still closed
            // below.
            enabled = false;
        }
        
        GUILayout.Space(10);

        //
        //1.open ui
        // start
        //
        GUILayout.BeginVertical(HSPGUI.BoxSytle, GUILayout.Width(Screen.width / 4 ));
        // One column stacks the labels vertically; the width is a fifth of the screen, e.g. 1080
        // pixels wide gives 216.
        selIndex = HSPGUI.SelectionGrid(selIndex, contents, 1, GUILayout.Width(Screen.width / 5));
        if (HSPGUI.GUILayoutButton("Open Ui")) {
            string url = null;
            // Example: selIndex 2 gives RENRELIA_UIURL_FEEDBACK.
            switch (selIndex)
            {
                case 0: //RENRELIA_UIURL_ADD_FRIENDS
                    url = RENRELIAUiUri.RENRELIA_UIURL_ADD_FRIENDS;
                break;
                case 1: //RENRELIA_UIURL_APP_HOME
                    url = RENRELIAUiUri.RENRELIA_UIURL_APP_HOME;
                break;
                case 2: //RENRELIA_UIURL_FEEDBACK
                    url = RENRELIAUiUri.RENRELIA_UIURL_FEEDBACK;
                break;
                case 3: // RENRELIA_UIURL_MY_GIFTS
                    url = RENRELIAUiUri.RENRELIA_UIURL_MY_GIFTS;
                break;
                default:
                    url = RENRELIAUiUri.RENRELIA_UIURL_APP_HOME;
                break;
            }
            
            RENRELIAUiUri uiUri = RENRELIAUiFactory.GetUiUri(url);
                        
            // The bool only picks the message text; a failure is not retried.
            bool result = RENRELIAUiLauncher.GetInstance().Launch(uiUri);
            if(result){
                showMessage = string.Format("RENRELIAUiLauncher.GetInstance().Launch({0}) success.", url);
            }
            else{
                showMessage = string.Format("RENRELIAUiLauncher.GetInstance().Launch({0}) failed!", url);
            }
        }
        GUILayout.EndVertical();
        //
        //1.open ui
        // end
        //


        //
        // 2.open custom ui
        // start
        //
        GUILayout.BeginVertical(HSPGUI.BoxSytle, GUILayout.Width(Screen.width / 2));
        HSPGUI.GUILayoutTextFiled("url", ref url_cnt);
        if (HSPGUI.GUILayoutButton("Open Custom Ui"))
        {
            // A null or empty address skips the launch and reports the error.
            if(!string.IsNullOrEmpty(url_cnt))
            {
                // Both parameters are set on the custom URI before Launch reads it.
                RENRELIAUiUri uiUri = RENRELIAUiFactory.GetUiUri(RENRELIAUiUri.RENRELIA_UIURL_CUSTOM);
                uiUri.SetParameter(RENRELIAUiUri.RENRELIA_UIPARA_CUSTOM_URL, RENRELIAUiUri.RENRELIA_UIPARA_GATEWAY_ON);
                uiUri.SetParameter(RENRELIAUiUri.RENRELIA_UIPARA_CUSTOM_URI, url_cnt);
                bool result = RENRELIAUiLauncher.GetInstance().Launch(uiUri);
                if (result)
                {
                    showMessage = string.Format("RENRELIAUiLauncher.GetInstance().Launch({0}) success.", url_cnt);
                }
                else
                {
                    showMessage = string.Format("RENRELIAUiLauncher.GetInstance().Launch({0}) failed!", url_cnt);
                }
            }
            else
            {
                showMessage = "Launch Custom Ui Failed: URL is empty!";
            }
                    
        }
        GUILayout.EndVertical();
        //
        //2.open custom ui
        // end
        //


        GUILayout.EndScrollView();
        // EndScrollView must come before this EndVertical so groups close in the reverse order
        // they were opened.
        GUILayout.EndVertical();
        
        GUILayout.BeginVertical();
        // Reserves a fifth of the screen width and the full screen height for the message panel.
        Rect cbRect = GUILayoutUtility.GetRect(Screen.width / 5, Screen.height);
        GUI.TextArea(cbRect, showMessage);
        GUILayout.EndVertical();// end of showMessage
        
        GUILayout.EndHorizontal(); // of all
        
        // Pairs with InitGUI at the top of the call.
        HSPGUI.RestoreGUI();// end of InitGUI 
        
    }

}
