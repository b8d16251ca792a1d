using UnityEngine;

/// <summary>
/// The settings of the one-build social sample screen: it starts disabled, its Back opens the menu and closes
/// the screen, and its groups are centred.
/// </summary>
public partial class OneBuildGameSocialExample
{
	const int SetOneBuildGameSocial001BottonMode_ = 0;
	const int OpenRENRELIAExampleMenuFlag_ = 1;
	const int CloseThisMenuFlag_ = 0;
	const float NormalSpaceHeight_ = 10f;

	GUIStyle _horizontalCenterStyle = new GUIStyle();
}
