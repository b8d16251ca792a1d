/*
 * Shows a lobby popup with up to three package products and a "show again" check. Awake builds the
 * product slots and localized labels once. SetProductList then fills or hides the slots and syncs
 * the check with the stored preference. The product and close touches both ask the global lobby UI
 * to hide the popup, passing a different second argument.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameDB;

public class PackageSalePopupUIControl : MonoBehaviour {
    private GameObject m_agenShowNode;
    private bool m_bIsAgainShow = false;
    
    private List<SShopData> m_ShopDataList = new List<SShopData>();

    private List<ShopUIProductSlot> m_ProductSlotList = new List<ShopUIProductSlot>();

    void Awake()
    {
        Transform bSampleNode = transform.FindChild("bSample");

        GameObject prefabSlot = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SHOP_PRODUCT_SLOT_UI, typeof(GameObject)) as GameObject;
        
        // Three slots sit 550 units apart along x under bSample, so slot 2 lands at x=1100. They
        // stay hidden until SetProductList fills them.
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = (GameObject)Instantiate(prefabSlot);
            slot.transform.parent = bSampleNode;
            slot.transform.localScale = Vector3.one;
            slot.transform.localPosition = new Vector3(550 * i, 0, 0);
            slot.SetActive(false);

            ShopUIProductSlot slotCode = slot.GetComponent<ShopUIProductSlot>();
			this.m_ProductSlotList.Add( slotCode );
        }

        m_agenShowNode = transform.FindChild("agenShowCheck").gameObject;

        transform.FindChild("titleTxt").GetComponent<UILabel>().text = GameDB.GetLocalizedString("Feel_Free_to_Change_Popup");
        transform.FindChild("leftTxt").GetComponent<UILabel>().text = GameDB.GetLocalizedString("Feel_Free_to_Change_Popup1");
        transform.FindChild("againShowTxt").GetComponent<UILabel>().text = GameDB.GetLocalizedString("Start_Popup2");
    }
    
	public void SetProductList( List<SShopData> productList )
    {
		// Clearing is skipped when the same list is passed again, because clearing it would empty
		// the very products about to be shown.
		if (!ReferenceEquals(m_ShopDataList, productList))
			m_ShopDataList.Clear();
        m_ShopDataList = productList;

        for (int i = 0; i < m_ProductSlotList.Count; i++)
        {
            // Products beyond the slot count are ignored, and slots with no product are hidden.
            if (productList.Count > i)
            {
                m_ProductSlotList[i].gameObject.SetActive(true);
                m_ProductSlotList[i].ShowPackageProductSlot(productList[i], null, this, null);
            }
            else
            {
                m_ProductSlotList[i].gameObject.SetActive(false);
            }
        }
        //agen check
        m_bIsAgainShow = AbstractSingleton<Preference>.Instance.isSpecialPackage_i() == false;
        // The flag was just set to the negated preference, so this toggle flips it back. The flag
        // ends equal to isSpecialPackage_i(), and the check node and stored setting are rewritten
        // from it.
        ToggleAgainShow(null);
    }
    
	public void TouchProduct( object data )
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("call PackageSalePopupUIControl.TouchProduct");
		
		LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		if(null != lobbyUI)
		{
            lobbyUI.ShowPackageSalePopup(false, true);
        }
	}
	
	public void TouchCloseButton()
	{
        LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (null != lobbyUI)
        {
            lobbyUI.ShowPackageSalePopup(false, false);
        }
	}

	public void ToggleAgainShow( GameObject sender )
    {
		m_bIsAgainShow = (m_bIsAgainShow == false);

        // With the flag true, the check node is hidden and false is stored. With the flag false,
        // the reverse happens.
        m_agenShowNode.SetActive(m_bIsAgainShow == false);
        AbstractSingleton<Preference>.Instance.SetPackageProductPopupShowTime(m_bIsAgainShow == false);
    }

    public bool IsShown()
    {
        // activeInHierarchy makes an inactive parent count as not shown.
        return gameObject.activeInHierarchy;
    }
}
