using System;
using UnityEngine;

/// <summary>
/// The top bar of the lobby's shared top and bottom UI (CONSTANTS.PREFAB_COMMON_UI_TOP_BOTTOM): the player's
/// currencies (gold, cash, heart, PEB, plasma), tickets, fusion id, the shop's event marks, the back and skip
/// buttons and the mini popups. Its values are the player's as Network keeps them.
/// </summary>
public class CommonUITopBar : AbstractGlobalInstance<CommonUITopBar>
{
	private GameObject m_topBar;

	private UILabel m_goldLabel;

	private UILabel m_cashLabel;

	private UILabel m_heartLabel;

	private UILabel m_pebLabel;

	private UILabel m_plasmaLabel;

	private UILabel m_ticketLabel;

	private Transform m_ticketIcon;

	private UILabel m_fusionIDLabel;

	private GameObject m_shopEventMark;

	private GameObject m_shopNewsMark;

	private GameObject m_backButton;

	private GameObject m_skipButton;

	private Transform m_miniPopups;

	private Camera m_uiCamera;

	private void Awake()
	{
		this.m_topBar = base.transform.FindChild("TopBar").gameObject;
		this.m_goldLabel = base.transform.FindChild("TopBar/Gold/Label").GetComponent<UILabel>();
		this.m_cashLabel = base.transform.FindChild("TopBar/Cash/Label").GetComponent<UILabel>();
		this.m_heartLabel = base.transform.FindChild("TopBar/Heart/Label").GetComponent<UILabel>();
		this.m_pebLabel = base.transform.FindChild("TopBar/PEB/Label").GetComponent<UILabel>();
		this.m_plasmaLabel = base.transform.FindChild("TopBar/Plasma/Label").GetComponent<UILabel>();
		this.m_ticketLabel = base.transform.FindChild("TopBar/Ticket/Label").GetComponent<UILabel>();
		this.m_ticketIcon = base.transform.FindChild("TopBar/Ticket/Icon");
		this.m_fusionIDLabel = base.transform.FindChild("TopBar/FusionID/Label").GetComponent<UILabel>();
		this.m_shopEventMark = base.transform.FindChild("TopBar/Shop/EventMark").gameObject;
		this.m_shopNewsMark = base.transform.FindChild("TopBar/Shop/NewsMark").gameObject;
		this.m_backButton = base.transform.FindChild("TopBar/btn_back").gameObject;
		this.m_skipButton = base.transform.FindChild("TopBar/btn_skip").gameObject;
		this.m_miniPopups = base.transform.FindChild("TopBar/MiniPopups");
		this.m_uiCamera = base.GetComponentInChildren<Camera>();
	}

	public void ShowTopBar(bool show)
	{
		this.m_topBar.SetActive(show);
	}

	public void ShowTopBarCurrency(int gold, int cash, int heart, int peb)
	{
		this.m_goldLabel.text = gold.ToString();
		this.m_cashLabel.text = cash.ToString();
		this.m_heartLabel.text = heart.ToString();
		this.m_pebLabel.text = peb.ToString();
	}

	public void SetTopBarTicket(int ticket)
	{
		this.m_ticketLabel.text = ticket.ToString();
	}

	public void SetGoldLabel(int gold, bool show)
	{
		this.m_goldLabel.text = gold.ToString();
	}

	public void SetPlasma(int plasma)
	{
		this.m_plasmaLabel.text = plasma.ToString();
	}

	public void Set_FusionID_Text(string fusionID)
	{
		this.m_fusionIDLabel.text = fusionID;
	}

	/// <summary>
	/// Shows the given player's currencies, tickets and fusion id.
	/// </summary>
	public void UpdateLobbyTopBarInfo(Player player)
	{
		this.ShowTopBarCurrency(player.gold, player.cash, player.heart, player.PEB);
		this.SetTopBarTicket(player.ticket);
		this.Set_FusionID_Text(player.fusion_id.ToString());
	}

	/// <summary>
	/// Shows the values of the player's own info again (after a purchase, a reward or a spend).
	/// </summary>
	public void RefreshTopBarUI()
	{
		this.UpdateLobbyTopBarInfo(Network.Instance.GetMyInfo());
	}

	public void RefreshUI(bool isShow)
	{
		this.ShowTopBar(isShow);
		this.RefreshTopBarUI();
	}

	/// <summary>
	/// Viewport position of the ticket icon, where the ticket-use effects fly to.
	/// </summary>
	public Vector3 GetTicketViewPos()
	{
		return this.m_uiCamera.WorldToViewportPoint(this.m_ticketIcon.position);
	}

	public void ShowShopEventmark(bool isEvent, bool isNews)
	{
		this.m_shopEventMark.SetActive(isEvent);
		this.m_shopNewsMark.SetActive(isNews);
	}

	/// <summary>
	/// Lets the top bar's buttons take touches, or not (during a cut scene).
	/// </summary>
	public void EnableButtons(bool enable)
	{
		foreach (BoxCollider boxCollider in this.m_topBar.GetComponentsInChildren<BoxCollider>(true))
		{
			boxCollider.enabled = enable;
		}
	}

	public void SetActiveMiniPopupAll(bool active)
	{
		foreach (Transform miniPopup in this.m_miniPopups)
		{
			miniPopup.gameObject.SetActive(active);
		}
	}

	public void SetVisibleTopBarBackButton(bool visible)
	{
		this.m_backButton.SetActive(visible);
	}

	/// <summary>
	/// Shows the skip button of a cut scene, or hides it.
	/// </summary>
	public void SetSkippable(bool skippable)
	{
		this.m_skipButton.SetActive(skippable);
	}
}
