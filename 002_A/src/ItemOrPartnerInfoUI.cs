/*
 * Drives one shared popup that shows either a scrolling list of item, partner or package entries,
 * or a single item or partner detail, and sends each close back to the list or out of the popup.
 * The Init methods fill the scroll manager and set m_isFromList, so a detail opened from that list
 * returns to it. ShowAll is the one visibility switch for both anchors and the list. m_isItemList
 * chooses whether dim-layer and back input close the item detail or the partner popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemOrPartnerInfoUI : AbstractGlobalInstance<ItemOrPartnerInfoUI>
{

	UIAnchor[] m_itemDetailAnchors;
	UIAnchor m_windowAnchor;
	UIAnchor m_anchorBackButton;
	/// <summary>
	/// Null until the first ShowItemDetailPopup creates the prefab; it is reused afterwards.
	/// </summary>
	ItemDetailPopupUIControl m_itemDetailPopupControl;
	ItemOrPartnerScrollManager m_itemListManager;

	UISprite m_titleIcon;
	UILabel m_titleText;

	int[] m_listItemIDs;

	/// <summary>
	/// 리스트에서 뜬 팝업인가.
	/// </summary>
	bool m_isFromList;

	/// <summary>
	/// 아이템 리스트인지 파트너 리스트인지.
	/// </summary>
	bool m_isItemList;

	bool m_isPackageList;

	/// <summary>
	/// 리스트 아이템 출력 후 초기화인가
	/// </summary>
	bool m_isInitailized;

	void Awake()
	{
		m_windowAnchor = transform.FindChild("windows").GetComponent<UIAnchor>();
		m_anchorBackButton = transform.FindChild("btn_back").GetComponent<UIAnchor>();
		m_itemListManager = transform.FindChild("itemList").GetComponent<ItemOrPartnerScrollManager>();
		m_titleIcon = transform.FindChild("Background/ab_icon").GetComponent<UISprite>();
		m_titleText = transform.FindChild("Background/title_text").GetComponent<UILabel>();

		ShowAll(false);
	}

	/// <summary>
	/// An enabled anchor is repositioned at once through Update. A disabled one is parked at
	/// UI_HIDE_POS, so it leaves the screen while its object stays active.
	/// </summary>
	void SetAnchor(UIAnchor ui, bool active)
	{
		if (ui.enabled != active)
			ui.enabled = active;

		if (active)
			ui.Update();
		else
			ui.transform.localPosition = InGameUIControl.UI_HIDE_POS;
	}

	public void ShowAll(bool active, bool onlyItemDetail = true)
	{
		// The list is active only when onlyItemDetail is false. ShowAll(false) keeps the default
		// of true, so it also turns the list off.
		m_itemListManager.gameObject.SetActive(!onlyItemDetail);
		if (active)
		{
			// A list opened by an Init method has m_isFromList true, so the window is hidden and
			// only the back button and list show. A detail view (onlyItemDetail true) always shows
			// the window.
			SetAnchor(m_windowAnchor, onlyItemDetail ? true : !m_isFromList);
			SetAnchor(m_anchorBackButton, m_isFromList);
		} else
		{
			SetAnchor(m_windowAnchor, false);
			SetAnchor(m_anchorBackButton, false);

			MainManager.Instance.GetCommonGUIControl().CloseItemOrPartnerList();
		}
	}

	public void InitItemList(int[] itemIds, bool isItemList, string cntString, bool isPackageList = false)
	{
		m_titleIcon.spriteName = isItemList ? "ab_icon_item" : "ab_icon_partner";
		m_titleText.text = cntString.ToString();

		// Set before ShowAll so the window anchor stays hidden and the back button is shown.
		m_isFromList = true;
		m_listItemIDs = itemIds;
		m_isItemList = isItemList;
		m_isInitailized = false;
		m_isPackageList = isPackageList;

		ShowAll(true, false);

		m_itemListManager.ClearData();

		foreach (var id in itemIds)
		{
			m_itemListManager.AddCommonData(id, isItemList);
		}
		// The list's rows follow the entries added above (their count is the least SetTotalItemNum takes).
		m_itemListManager.SetTotalItemNum(0);
	}

	public void InitPackageList(List<GameDB.ShopPackage> packageList, string cntString)
	{
		m_titleIcon.spriteName = "ab_icon_package";
		m_titleText.text = cntString.ToString();

		m_isFromList = true;
		m_listItemIDs = null;
		m_isItemList = false;
		m_isInitailized = false;
		m_isPackageList = true;

		ShowAll(true, false);

		m_itemListManager.ClearData();

		foreach (var item in packageList)
		{
			m_itemListManager.AddItemData(item);
		}
		m_itemListManager.SetTotalItemNum(0);
	}

	public void ShowItemDetailPopup(int itemID, bool isForList = false, bool isShopDetail = false)
	{
		// Package lists always open item details in shop mode.
		if (m_isPackageList)
		{
			isShopDetail = true;
		}

		GameDB.Items itemBase;

		// An unknown id returns before any state or visibility changes.
		if (!GameDB.Instance.GetData(itemID, out itemBase))
		{
			return;
		}

		// Routes dim-layer and back input to HideItemDetailPopup.
		m_isItemList = true;
		m_isFromList = isForList;
		ShowAll(true, true);

		if (m_itemDetailPopupControl == null)
		{
			GameObject itemDetailGameObject = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_INVEN_ITEM_DETAIL_UI, typeof(GameObject))) as GameObject;
			itemDetailGameObject.transform.parent = m_windowAnchor.transform;
			itemDetailGameObject.transform.localScale = Vector3.one;
			itemDetailGameObject.GetComponent<TweenPosition>().enabled = false;
			itemDetailGameObject.transform.localPosition = new Vector3(0f, 0f, -10000f);

			m_itemDetailPopupControl = itemDetailGameObject.GetComponent<ItemDetailPopupUIControl>();
			// Closing the detail popup calls TouchItemDimLayer on this object.
			m_itemDetailPopupControl.SetCloseCallback(new CallbackHandler(this.gameObject, "TouchItemDimLayer", false));
		}
		if (!m_itemDetailPopupControl.gameObject.activeInHierarchy)
		{
			m_itemDetailPopupControl.gameObject.SetActive(true);
		}

		m_itemDetailPopupControl.SetData(null, false, false, false, false, isShopDetail);
		m_itemDetailPopupControl.SetDataBody(itemBase);
	}

	public void ShowPartnerInfoPopup(int classID, bool isForList = false)
	{
		m_isItemList = false;
		m_isFromList = isForList;
		Player player = MainManager.GetAnyPlayerInfo(classID, 1, 0, 0, true);
		// Closing the partner popup comes back through ClosePartnerInfoPopup, which checks
		// m_isFromList.
		MainManager.Instance.GetCommonGUIControl().ShowPartnerInfoPopup(player, new CallbackHandler(this.gameObject, "ClosePartnerInfoPopup", false));
	}



	/// <summary>
	/// Returns to the list when the popup came from one; otherwise it hides everything.
	/// </summary>
	public void ClosePartnerInfoPopup()
	{
		if (m_isFromList)
		{
			ShowAll(true, false);
		} else
		{
			ShowAll(false);
		}
	}

	public void HideItemDetailPopup()
	{
		if (null != m_itemDetailPopupControl)
		{
			if (m_itemDetailPopupControl.gameObject.activeInHierarchy)
			{
				m_itemDetailPopupControl.gameObject.SetActive(false);
			}
		}

		// Runs even if the detail popup was never created, so visibility is still reset.
		HiddenItemDetailPopup();
	}

	public void HiddenItemDetailPopup()
	{
		if (m_isFromList)
		{
			ShowAll(true, false);
		}
		else
		{
			ShowAll(false);
		}

	}

	public void TouchItemDimLayer()
	{
		if (m_isItemList)
		{
			HideItemDetailPopup();
		}
		else
		{
			ClosePartnerInfoPopup();
		}
	}

	/// <summary>
	/// The sender is ignored; this closes the whole popup.
	/// </summary>
	public void TouchListDimLayer(GameObject sender)
	{
		TouchClose(null);
	}

	public void TouchClose(GameObject sender)
	{
		ShowAll(false, false);
	}

	public void BackPressed()
	{
		// The window anchor is enabled only while a detail or partner view is up. In that case
		// back returns to the list or hides, and otherwise back closes the list.
		if (m_windowAnchor.enabled)
		{
			TouchItemDimLayer();
			return;
		}
		ShowAll(false, false);
	}

	/// <summary>
	/// Shown while its window or its list's back button is anchored on screen.
	/// </summary>
	public bool IsShown()
	{
		return m_windowAnchor.enabled || m_anchorBackButton.enabled;
	}
}
