using UnityEngine;

/// <summary>
/// The SDK sample screens' immediate-mode GUI helpers: each screen sets the sample skin up at the top of its OnGUI
/// and puts the previous skin back at the end; buttons, labelled text fields and grids are drawn through GUILayout.
/// </summary>
public static class HSPGUI
{
	static GUISkin _backupSkin;
	static GUISkin _sampleSkin;

	/// <summary>Width of a screen's menu column.</summary>
	public static float MenuWidth { get { return Screen.width / 2f; } }

	/// <summary>Gap between groups, in pixels of a 720-pixel-high screen.</summary>
	public static float GUIPixelGap { get { return 10f * Scale; } }

	public static float MarginV { get { return 10f * Scale; } }

	static float Scale { get { return Screen.height / 720f; } }

	public static GUIStyle BOX_STYLE { get { return Skin().box; } }

	public static GUIStyle BoxSytle { get { return Skin().box; } }

	public static GUIStyle SubMenuStyle { get { return Skin().box; } }

	public static GUIStyle GetGroupBoxStyle() { return Skin().box; }

	static GUISkin Skin()
	{
		if (_sampleSkin == null)
		{
			_sampleSkin = new GUISkin();
			int fontSize = (int)(24 * Scale);
			_sampleSkin.box.fontSize = _sampleSkin.button.fontSize = _sampleSkin.label.fontSize = fontSize;
			_sampleSkin.textField.fontSize = _sampleSkin.textArea.fontSize = fontSize;
		}
		return _sampleSkin;
	}

	/// <summary>Keeps the current skin and puts the sample skin on; RestoreGUI puts the kept one back.</summary>
	public static void BackupAndSetupGUI()
	{
		_backupSkin = GUI.skin;
		GUI.skin = Skin();
	}

	public static void SetGUI() { BackupAndSetupGUI(); }

	public static void SetupGUI() { BackupAndSetupGUI(); }

	public static void InitGUI() { BackupAndSetupGUI(); }

	public static void BeginGUI() { BackupAndSetupGUI(); }

	public static void StartRENRELIAExample() { BackupAndSetupGUI(); }

	/// <summary>Scales the sample skin to the screen as it is now.</summary>
	public static void ChangeGUIScale()
	{
		_sampleSkin = null;
		BackupAndSetupGUI();
	}

	public static void RestoreGUI()
	{
		if (_backupSkin != null)
		{
			GUI.skin = _backupSkin;
		}
		_backupSkin = null;
	}

	public static bool Button(string label) { return GUILayout.Button(label, GUILayout.MinWidth(MenuWidth)); }

	public static bool EXMPLabel(string label) { return GUILayout.Button(label, GUILayout.ExpandWidth(true)); }

	public static bool CreateButton(string label) { return GUILayout.Button(label, GUILayout.ExpandWidth(true)); }

	public static bool GUILayoutButton(string label) { return GUILayout.Button(label); }

	public static bool ToggleBotton(string label) { return GUILayout.Button(label, GUILayout.MinWidth(MenuWidth)); }

	/// <summary>A label and the text field beside it; what the player types there comes back in text.</summary>
	public static void TextField(string label, ref string text)
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(label);
		text = GUILayout.TextField(text, GUILayout.ExpandWidth(true));
		GUILayout.EndHorizontal();
	}

	public static void TextEdit(string label, ref string text) { TextField(label, ref text); }

	public static void CreateInputText(string label, ref string text) { TextField(label, ref text); }

	public static void GUILayoutTextFiled(string label, ref string text) { TextField(label, ref text); }

	public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
	{
		return GUILayout.SelectionGrid(selected, texts, xCount, options);
	}
}
