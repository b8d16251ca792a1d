/*
 * Shows a debug screen that looks up member numbers for one typed-in ID and prints the reply in a
 * log pane beside the menu. OnGUI draws the menu and the log every frame. Its button starts
 * RENRELIASocial.QueryRENRELIAMemberNos with a CallbackQueryRENRELIAMemberNo, and that callback's
 * handler later rewrites the shared static logStr, which the next OnGUI pass displays. The Escape
 * key or the Back button hands control back to the RENRELIAExample component on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialExample : MonoBehaviour
{
	/// <summary>
	/// Static so that the nested callback class, which holds no reference to this component, can
	/// write the text the log pane shows.
	/// </summary>
	private static string logStr = string.Empty;
	private Vector2 scrollPosition1 = Vector2.zero;
	private string myMemberNo = string.Empty;

	void Awake()
	{
		enabled = RENRELIAExampleSample.isExampleSample;
	}

	// Update is called once per frame
	void Update ()
	{
		// On key down "Escape"
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GetComponent<RENRELIAExample>().enabled = true;
			enabled = false;
		}
	}
	
	public class CallbackQueryRENRELIAMemberNo : RENRELIASocial.RENRELIAQueryRENRELIAMemberNosCB
	{
		/// <summary>
		/// Replaces the log with the result line. On success it then appends one idpID/memberNo
		/// pair per dictionary entry, each followed by a space.
		/// </summary>
		public void onRENRELIAMemberNosReceive(Dictionary<string, long> memberNoDic, RENRELIAResult result) {
			logStr = RENRELIAExampleUtil.GetDisplayRENRELIAResult(result);
			if (result.IsSuccess()) {
				foreach(KeyValuePair<string, long> kvp in memberNoDic) {
					logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("idpID", kvp.Key);
					logStr += RENRELIAExampleUtil.GetDisplayCallbackResult("memberNo", kvp.Value);
					logStr += " ";
				}
			}
			
		}
	}
	
	void OnGUI()
	{
		HSPGUI.BeginGUI();
		
		// Under this space is the indent area of Scroll View. 
		GUILayout.Space(RENRELIAExample.ScreenSpace);
	
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();

		// Scroll View (Menu Size) 
		if (Input.touchCount > 0) {
			var touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved) {
				scrollPosition1.y += Input.GetTouch(0).deltaPosition.y;
			}
		}
		scrollPosition1 = GUILayout.BeginScrollView (scrollPosition1, GUILayout.MinWidth(HSPGUI.MenuWidth));
		{
			if (HSPGUI.Button ("<< Back")) { GetComponent<RENRELIAExample> ().enabled = true; enabled = false; }
		} 
		
		GUILayout.Space (RENRELIAExample.ScreenSpace);
		GUILayout.BeginVertical (HSPGUI.SubMenuStyle);

		//------------------- Query RENRELIA MemberNo --------------------------
		HSPGUI.TextField ("MemberNo", ref myMemberNo);
		if(HSPGUI.Button("RunQueryRENRELIAMemberNo"))
		{
			var memberNoList = new List<string>();
			// An empty field leaves the list empty, so no query is sent. Otherwise the list holds
			// just that one entry.
			if (!string.IsNullOrEmpty(myMemberNo)) memberNoList.Add(myMemberNo);
			if (memberNoList.Count > 0) RENRELIASocial.QueryRENRELIAMemberNos(memberNoList, new CallbackQueryRENRELIAMemberNo());
		}
		
		// Scroll View end		
		GUILayout.EndVertical ();
		GUILayout.EndScrollView ();
		
		GUILayout.EndVertical ();
	
		GUILayout.BeginVertical ();
		
		// Area of log display
		var rect = GUILayoutUtility.GetRect (Screen.width/3, Screen.height);
		var tmpStr = GUI.TextArea (rect, logStr);
		
	    GUILayout.EndVertical ();
		
		GUILayout.EndHorizontal();
					
		HSPGUI.RestoreGUI();
	}
}
