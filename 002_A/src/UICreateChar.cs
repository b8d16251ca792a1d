using UnityEngine;

public class UICreateChar : MonoBehaviour {

	private string stringToEdit = string.Empty;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Immediate-mode GUI, called every frame, so the field is redrawn from stringToEdit each time.
	/// </summary>
	void OnGUI()
	{
		GUI.Label(new Rect(50, 50, 100, 30), "文字列の入力");

		// Stores the returned text, otherwise keystrokes would be lost on the next frame.
		stringToEdit = GUI.TextField(new Rect(50, 100, 100, 30), stringToEdit);
	}
}
