/*
 * Each OnGUI pass draws a beta notice, then a label and a button on one row; clicking the button
 * opens the SDK's technical overview page.
 */
using UnityEngine;

public class SampleInfo : MonoBehaviour {
	private void OnGUI() {
		GUILayout.Label (@"This SDK is currently in beta state.  PLEASE report
any issues you encounter, or questions you may have at:
http://github.com/facebook/facebook-csharp-sdk/issues", GUILayout.Width (500));

		// BeginHorizontal must be paired with EndHorizontal in the same pass.
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("For technical overview of the facebook c#/.net sdk checkout the blog post:", GUILayout.ExpandWidth (false));
		if (GUILayout.Button ("http://github.com/facebook/facebook-csharp-sdk/wiki/technical_overview", GUILayout.ExpandWidth (false))) {
			Application.OpenURL ("http://github.com/facebook/facebook-csharp-sdk/wiki/technical_overview");
		}
		GUILayout.EndHorizontal ();
	}
}
