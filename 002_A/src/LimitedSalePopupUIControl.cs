/*
 * Builds a popup with four product slots in Awake and fills them from a shop product list in
 * SetProductList. The popup also sets its localized labels and drives a "don't show anymore"
 * toggle that is stored in Preference. Product taps and the close button both ask the global
 * LobbyUIControl to hide the popup, each with a different second argument. Awake must run before
 * SetProductList, because the slots and the toggle table are created there.
 */
using UnityEngine;
using System.Collections.Generic;


public class LimitedSalePopupUIControl : MonoBehaviour 
{
	List<GameDB.SShopData> productList = new List<GameDB.SShopData>();
	List<ShopUIProductSlot> slotList = new List<ShopUIProductSlot>();
	GameObject showAgainObjectTable;
	bool showAgainToggleValue = false;
	void Awake()
	{
		Transform parent = transform.FindChild("Table");
		GameObject obj = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SHOP_PRODUCT_SLOT_UI, typeof(GameObject)) as GameObject;
		int slotSpace = 408;
		int halfIndex = 2;
		// With halfIndex 2, i runs from -2 to 1, so four slots sit at x = -816, -408, 0 and 408.
		for (int i = -(halfIndex); i < halfIndex; ++i) 
		{
			var objectSlot = Instantiate(obj) as GameObject;
			objectSlot.transform.parent = parent;
			objectSlot.transform.localScale = Vector3.one;
			objectSlot.transform.localPosition = new Vector3(slotSpace * i, 0, 0);
			objectSlot.SetActive(false);
			ShopUIProductSlot productSlot = objectSlot.GetComponent<ShopUIProductSlot>();
			slotList.Add(productSlot);
		}
		
		showAgainObjectTable = transform.FindChild("ShowAgainTable").gameObject;
		transform.FindChild("Label title").GetComponent<UILabel>().text = GameDB.GetLocalizedString("UI_LIMITED_SALE_TITLE");
		transform.FindChild("Label description").GetComponent<UILabel>().text = GameDB.GetLocalizedString("UI_LIMITED_SALE_ANNOUNCE");
		transform.FindChild("Label time remain").GetComponent<UILabel>().text = GameDB.GetLocalizedString("UI_TIME_REMAINING");
		transform.FindChild("Label show again").GetComponent<UILabel>().text = GameDB.GetLocalizedString("UI_DONT_SHOW_ANYMORE");
	}

	public void SetProductList(List<GameDB.SShopData> productList)
	{
		// A list handed in on an earlier call is kept by reference, so clearing it here also
		// empties the caller's list when a new list is passed.
		if (!ReferenceEquals(this.productList, productList))
			this.productList.Clear();
		this.productList = productList;
		for (int i = 0; i < slotList.Count; ++i) 
		{
			// A null or short list leaves the extra slots hidden.
			if(null != productList && productList.Count > i)
			{
				slotList[i].gameObject.SetActive(true);
				slotList[i].ShowPackageProductSlot(productList[i], null, null, this);
			}
			else
			{
				slotList[i].gameObject.SetActive(false);
			}
		}
		
		// The value is set to the opposite of the preference, and ToggleAgainShow then flips it
		// back. If isTimeLimited_i() returns true, the value starts false, becomes true, the table
		// is hidden, and false is saved.
		showAgainToggleValue = AbstractSingleton<Preference>.Instance.isTimeLimited_i() == false;
		ToggleAgainShow(null);
	}

	public void TouchProduct(System.Object data)
	{
		Debug.Log("LimitedSalePopupControl:TouchProduct");
		
		LobbyUIControl ctl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if(null != ctl)
		{
			ctl.ShowLimitedSalePopup(false,true);
		}
	}

	public void TouchCloseButton()
	{
		LobbyUIControl ctl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if(null != ctl)
		{
			ctl.ShowLimitedSalePopup(false,false);
		}
	}
	
	public void ToggleAgainShow(GameObject sender)
	{
	   // Each call inverts the value, shows the table only while the value is false, and saves the
	   // inverse.
	   showAgainToggleValue = showAgainToggleValue == false;
		showAgainObjectTable.SetActive(showAgainToggleValue == false);
		AbstractSingleton<Preference>.Instance.SetLimitedProductPopupShowTime(showAgainToggleValue == false);
	}
	
	public bool IsShown()
	{
		// Returns false if any parent is inactive, even when this object itself is active.
		return this.gameObject.activeInHierarchy;
	}
}
