/*
 * Keeps a list of shop product records and feeds it to the sibling ItemScrollManager by index.
 * Records are added with AddData, then ScrollMangerReady passes the list count as the scroll item
 * total. The scroller calls SetData to fill each visible slot, and product touches are forwarded
 * to the global ShopUIControl.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameDB;

public class ShopUIProductListManager : MonoBehaviour {

    private ItemScrollManager m_itemScrollManager;

    private List<SShopData> m_dataList = new List<SShopData>();

    private void Awake() {
        m_itemScrollManager = GetComponent<ItemScrollManager>();
    }

    public void AddData(SShopData data) {
        m_dataList.Add(data);
    }

    public void ClearData() {
        m_dataList.Clear();
        // Resetting the total to zero keeps the scroller from asking for records that were just
        // removed.
        SetTotalItemNum(0);
    }

    public void ScrollMangerReady() {
        SetTotalItemNum(-2);
    }

    /// <summary>
    /// A value of -2 means "use the current list count": with 5 records, -2 yields 5, while any
    /// other value, including the default -1, is passed through unchanged.
    /// </summary>
    public void SetTotalItemNum(int num = -1) {
        if (null != m_itemScrollManager) {
            m_itemScrollManager.SetTotalItem(num == -2 ? m_dataList.Count : num, true);
        }
    }

    public void SetData(ItemScrollManager.ITEM_DATA itemData) {
        if(null != itemData.item) {
            ShopUIProductSlot productSlot = itemData.item.GetComponent<ShopUIProductSlot>();
            // The scroll index is used directly as a list position, so the item total must not
            // exceed the list length.
            productSlot.ShowPackageProductSlot(m_dataList[itemData.index], this, null, null);
        }
    }

    public void TouchProduct(SShopData productData) {
        ShopUIControl shopUIControl = AbstractGlobalInstance<ShopUIControl>.GetGlobalInstance(); 
        if(null != shopUIControl) {
            shopUIControl.TouchProduct(productData);
        }
    }

    public void ChangeProductState() {
        if(null == m_itemScrollManager) {
            return;
        }
        // Only slots currently shown are re-initialised, and entries with no object or no slot
        // component are skipped.
        Dictionary<int, GameObject> shownItem = m_itemScrollManager.GetShownItem();
        if(null != shownItem) {
            foreach(var entry in shownItem) {
                if(entry.Value != null) {
                    ShopUIProductSlot productSlot = entry.Value.GetComponent<ShopUIProductSlot>();
                    if(null != productSlot) {
                        productSlot.ForceInitSlot();
                    }
                }
            }
        }
    }

    public UIDraggableCamera GetDragger() {
        // The child is found by this exact name, and the method returns null when it is absent.
        Transform mask = m_itemScrollManager.transform.FindChild("using when dragger is ScrollView");
        if(null != mask) {
            return mask.GetComponent<UIDraggableCamera>();
        }
        return null;
    }
}
