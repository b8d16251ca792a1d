/*
 * Draws the same picker and custom address launcher as UiViewExample, each calling
 * RENRELIAUiLauncher and reporting into showMessage, plus a third box whose button opens a terms
 * alert through RENRELIAUtil.AlertViewWithToastTerms. The user's answer comes back when
 * onCheckResult is called on a CallbackAlertViewWithToastTerms object, which formats the agree
 * flag through RENRELIAExampleUtil and writes it to the static showMessage. The side text area
 * reads that field, so the answer appears on a later GUI pass. Control goes back to
 * RENRELIAExample by swapping enabled flags, either with the "<<<" button or Escape.
 */
using UnityEngine;

public class UiViewWithTermsExample : MonoBehaviour
{
    /// <summary>
    /// Static so the nested callback class, which holds no reference to this component, can still
    /// write to the message panel.
    /// </summary>
    private static string showMessage = string.Empty;
    Vector2 scrollViewVector = Vector2.zero;
    /// <summary>
    /// Grid row; values 0 to 3 follow the order of contents, and any other value launches the app
    /// home page.
    /// </summary>
    int selIndex = 0;
    /// <summary>
    /// Typed address, kept across passes through the ref text field.
    /// </summary>
    string url_cnt = "";
    /// <summary>
    /// Picker labels; their order must match switch cases 0 to 3 in OnGUI.
    /// </summary>
    string[] contents =
    {
        RENRELIAUiUri.RENRELIA_UIURL_ADD_FRIENDS,
        RENRELIAUiUri.RENRELIA_UIURL_APP_HOME,
        RENRELIAUiUri.RENRELIA_UIURL_FEEDBACK,
        RENRELIAUiUri.RENRELIA_UIURL_MY_GIFTS
    };
    /// <summary>
    /// Passed to AlertViewWithToastTerms; onCheckResult is the only way the user's answer reaches
    /// this screen.
    /// </summary>
    public class CallbackAlertViewWithToastTerms: RENRELIAUtil.RENRELIAAlertViewWithToastTermsCB
    {
        ///
        /// @param isAgree [true]User Agree Terms; [false]User Disagree Terms.
        /// 
        public void onCheckResult(bool isAgree)
        {
            // The formatted result replaces whatever message was shown before.
            showMessage = RENRELIAExampleUtil.GetDisplayCallbackResult("AlertViewWithToastTerms",isAgree);
        }
    }
    
    void Awake() {
        // Starts hidden; the RENRELIAExample screen turns it on.
        enabled = false;
    }
    
    void Update() {
        // Escape works like the "<<<" button and gives control back to RENRELIAExample.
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
        // Only the first touch is read; its vertical delta is added to the scroll offset while it
        // moves.
        if (Input.touchCount > 0) {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved) {
                scrollViewVector.y += touch.deltaPosition.y;
            }
        }
        #endregion // -- touch
        // Stores back the offset returned by BeginScrollView so the position holds between passes.
        scrollViewVector = GUILayout.BeginScrollView(scrollViewVector, GUILayout.MinWidth(HSPGUI.MenuWidth));
        
        if (HSPGUI.GUILayoutButton("<<<")) {
            GetComponent<RENRELIAExample>().enabled = true;
            // The rest of this call still runs, so the open layout groups are still closed.
            enabled = false;
        }
        
        GUILayout.Space(10);

        //
        //1.open ui
        // start
        //
        GUILayout.BeginVertical(HSPGUI.BoxSytle, GUILayout.Width(Screen.width / 4 ));
        selIndex = HSPGUI.SelectionGrid(selIndex, contents, 1, GUILayout.Width(Screen.width / 5));
        if (HSPGUI.GUILayoutButton("Open Ui")) {
            string url = null;
            // Example: selIndex 3 gives RENRELIA_UIURL_MY_GIFTS.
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
            
            // The factory turns the chosen page constant into the URI object that Launch takes.
            RENRELIAUiUri uiUri = RENRELIAUiFactory.GetUiUri(url);
            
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
            // A null or empty address reports an error and launches nothing.
            if(!string.IsNullOrEmpty(url_cnt))
            {
                // Both parameters are set before Launch reads the URI.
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
        
        GUILayout.BeginVertical(HSPGUI.BoxSytle, GUILayout.Width(Screen.width / 2 ));

        if (HSPGUI.GUILayoutButton("AlertViewWithToastTerms"))
        {
            // A new callback is made on each press; its only state is the shared static message,
            // so several alerts answered in turn each overwrite it.
            RENRELIAUtil.AlertViewWithToastTerms(new CallbackAlertViewWithToastTerms());
        }
        
        GUILayout.EndVertical();


        // Closes the scroll view before its enclosing vertical group, in reverse order of opening.
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
        
        GUILayout.BeginVertical();
        // Reserves a fifth of the screen width and the full screen height for the message panel.
        Rect cbRect = GUILayoutUtility.GetRect(Screen.width / 5, Screen.height);
        GUI.TextArea(cbRect, showMessage);
        GUILayout.EndVertical();// end of showMessage
        
        GUILayout.EndHorizontal(); // end of all 
        
        // Pairs with InitGUI at the start of the call.
        HSPGUI.RestoreGUI();// end of InitGUI
    }

}
