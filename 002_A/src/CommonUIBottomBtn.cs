using System;
using UnityEngine;

/// <summary>
/// Bottom bar holding the back and home buttons; visibility is tracked in m_visible so repeated
/// show or hide requests are ignored.
/// </summary>
public class CommonUIBottomBtn : AbstractGlobalInstance<CommonUIBottomBtn>
{
	private bool m_visible;

	private UI_TweenScaleButton m_scalingBackBtn;

	private UI_TweenScaleButton m_scalingHomeBtn;

	public CommonUIBottomBtn()
	{
	}

	private void Awake()
	{
		// Both children must exist under this object, or Awake throws and the button setters fail
		// later.
		this.m_scalingBackBtn = base.transform.FindChild("btn_back").GetComponent<UI_TweenScaleButton>();
		this.m_scalingHomeBtn = base.transform.FindChild("btn_home").GetComponent<UI_TweenScaleButton>();
	}

	public void TouchBackButton(GameObject sender)
	{
		LobbyUIControl x = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if (null != x)
		{
			// Navigation is refused while another lobby panel sits above the top one, so an open
			// popup is not left behind by a scene change.
			if (!x.IsTopUIPanel())
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("[CommonUIBottomBtn] UI Stack is not empty!");
				return;
			}
		}
		AbstractSingleton<MainManager>.Instance.MoveToPrevScene();
	}

	public void TouchHomeButton(GameObject sender)
	{
		LobbyUIControl x = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if (null != x)
		{
			if (!x.IsTopUIPanel())
			{
				AbstractSingleton<Logger>.Instance.LOG_ERROR("[CommonUIBottomBtn] UI Stack is not empty!");
				return;
			}
			// Returns the lobby to its player panel before the move to the lobby is requested.
			x.BackToMyPcPanel();
		}
		PlasmaFusionUIControl plasmaFusionUIControl = AbstractGlobalInstance<PlasmaFusionUIControl>.GetGlobalInstance();
		if (null != plasmaFusionUIControl)
		{
			// A false result from HideAllUI stops the home action entirely.
			if (!plasmaFusionUIControl.HideAllUI())
			{
				return;
			}
		}
		// The first argument is true for every object except one named "btn_shortcut".
		AbstractSingleton<MainManager>.Instance.LobbyBtnClicked(false != !base.gameObject.name.Equals("btn_shortcut"), string.Empty);
	}

	public void SetBtnVisibleAll(bool isVisible, bool bIsAnim, bool isHomeBtn = true, bool isBackBtn = true)
	{
		// Requests matching the current state only log, so per-button active flags are not changed
		// either.
		bool flag = this.m_visible == isVisible;
		if (flag)
		{
			Logger instance = AbstractSingleton<Logger>.Instance;
			instance.DE_LOG(string.Concat(new object[]
			{
				"[CommonUIBottomBtn] The visibility of the button is the same. isVisible :",
				isVisible,
				", isAnim : ",
				bIsAnim
			}));
		}
		else
		{
			this.m_scalingHomeBtn.gameObject.SetActive(isHomeBtn);
			this.m_scalingBackBtn.gameObject.SetActive(isBackBtn);
			this.m_visible = isVisible;
			AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat(new object[]
			{
				"[CommonUIBottomBtn] isVisible : ",
				isVisible,
				", isAnim : ",
				bIsAnim
			}));
			ToggleTweenPosition[] componentsInChildren = base.gameObject.GetComponentsInChildren<ToggleTweenPosition>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				// The alpha tween is optional; the position tween on the same object always runs.
				ToggleTweenAlpha component = componentsInChildren[i].gameObject.GetComponent<ToggleTweenAlpha>();
				if (null != component)
				{
					component.ChangeTo(isVisible, bIsAnim, null, true);
				}
				componentsInChildren[i].ChangeTo(isVisible, null, string.Empty, bIsAnim);
			}
		}
	}

	public void SetBackButtonTouchSound(string path)
	{
		this.m_scalingBackBtn.SetTouchSound(path);
	}

	public void SetHomeButtonTouchSound(string path)
	{
		this.m_scalingHomeBtn.SetTouchSound(path);
	}

	public void SetInfomationButtonEnable(bool isEnable)
	{
		if (null != this.m_scalingHomeBtn)
		{
			GameObject infomationButton = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(isEnable, this.m_scalingHomeBtn.transform, false);
		}
	}

	/// <summary>
	/// Lets the back and home buttons take touches again, or stops them (while a lab scene plays).
	/// </summary>
	public void SetButtonsTouchable(bool touchable)
	{
		this.m_scalingBackBtn.EnableTouch(touchable);
		this.m_scalingHomeBtn.EnableTouch(touchable);
	}

	/// <summary>
	/// The lobby's main screen is shown (true) or left: the bar's buttons are shown with it.
	/// </summary>
	public void UseMainScreen(bool use)
	{
		this.SetBtnVisibleAll(use, false);
	}

	/// <summary>
	/// The lobby's bottom UI changed: the bar shows with the bottom (or top and bottom) UI; the home
	/// button is kept out of a battle view and the back button out of the inbox.
	/// </summary>
	public void ProcChangeBottomUI(bool isInbox, bool isBattle, bool isBottomUI, bool isTopAndBottomUI)
	{
		this.SetBtnVisibleAll(isBottomUI || isTopAndBottomUI, false, !isBattle, !isInbox);
	}

	/// <summary>
	/// The bar comes up unless a cut scene plays (sliding on a wide screen); the information mark
	/// shows while a push notice may be asked for or something waits after the last battle.
	/// </summary>
	public void ShowUpButton(bool isPushNotiChance, bool afterBattleToBeDone, bool isWideScreen, bool nowCutScene)
	{
		this.SetBtnVisibleAll(!nowCutScene, isWideScreen);
		this.SetInfomationButtonEnable(isPushNotiChance || afterBattleToBeDone);
	}
}
