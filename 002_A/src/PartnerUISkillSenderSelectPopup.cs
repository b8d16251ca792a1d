/*
 * Wires the popup's close button on wake, naming it and pointing its click target and handler name
 * at the UI root.
 */
using UnityEngine;

public class PartnerUISkillSenderSelectPopup : MonoBehaviour
{
	public UI_TweenScaleButton CloseButton;
	
	private GameObject uiRoot;
	// Use this for initialization
	void Awake()
	{
		uiRoot = GameObject.Find(Defines.UIRootPath);
		CloseButton.name ="Btn_Close";
		CloseButton.target = uiRoot;
		CloseButton.onClickFunction = "OnButtonClicked";
	}
}
