/*
 * Displays timer minutes and seconds on two labels.
 */
using UnityEngine;

public class InGameTimerUIControl : MonoBehaviour {
	public UILabel minLabel = null;
	public UILabel secLabel = null;
	
	/// <summary>
	/// Text is shown as given, unformatted.
	/// </summary>
	public void SetTime( string minutes , string seconds) {
		minLabel.text = minutes;
		secLabel.text = seconds;
		}		
}
