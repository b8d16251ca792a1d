using UnityEngine;

/// <summary>
/// The SDK sample's menu screen: a button per sample screen on the same object; opening one disables the menu,
/// and each screen's Back enables the menu again. It shows the session the samples logged in with.
/// </summary>
public class RENRELIAExample : MonoBehaviour
{
	/// <summary>Space above each screen's first group.</summary>
	public static float ScreenSpace { get { return Screen.height / 72f; } }

	string _session = string.Empty;

	/// <summary>The sample scene starts the SDK with the plugin's settings when its menu starts.</summary>
	void Start()
	{
		RENRELIACore.CreateInstance();
	}

	/// <summary>Reads the session again after a sample screen logged in or changed the account.</summary>
	public void UpdateRENRELIAViewObject()
	{
		RENRELIACore core = RENRELIACore.GetInstance();
		if (core == null)
		{
			_session = string.Empty;
			return;
		}
		_session = RENRELIAExampleUtil.GetDisplayCallbackResult("MemberNo", core.GetMemberNo())
		         + RENRELIAExampleUtil.GetDisplayCallbackResult("LoginType", core.GetLoginType())
		         + RENRELIAExampleUtil.GetDisplayCallbackResult("IsLoggedIn", RENRELIACore.IsLoggedIn);
	}

	void OnGUI()
	{
		HSPGUI.BackupAndSetupGUI();
		GUILayout.Space(ScreenSpace);
		GUILayout.BeginVertical(HSPGUI.GetGroupBoxStyle());
		foreach (MonoBehaviour screen in GetComponents<MonoBehaviour>())
		{
			if (screen == this || screen.GetType().Name.EndsWith("Example") == false)
			{
				continue;
			}
			if (HSPGUI.Button(screen.GetType().Name))
			{
				screen.enabled = true;
				enabled = false;
			}
		}
		GUILayout.EndVertical();
		GUI.TextArea(GUILayoutUtility.GetRect(Screen.width / 2, Screen.height), _session);
		HSPGUI.RestoreGUI();
	}
}
