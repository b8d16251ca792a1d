/*
 * Keeps a list of CommonItem entries for the ItemScrollManager on the same object, taken in Awake,
 * and fills each scroll row by handing the item at that row's index to the row's
 * PartnerUIScrollItem. AddItem does not change the scroll count; ScrollMangerReady or
 * SetTotalItemNum has to push it afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartnerUIItemListManager : MonoBehaviour
{
    private ItemScrollManager mItemScrollList;
    private readonly List<CommonItem> mItemList = new List<CommonItem>();
    private readonly List<CommonItem> mOpenedItemList = new List<CommonItem>();
    private void Awake()
    {
        this.mItemScrollList = base.GetComponent<ItemScrollManager>();
    }
    public void ScrollMangerReady()
    {
        this.SetTotalItemNum(this.mItemList.Count);
    }
    public void SetTotalItemNum(int num)
    {
        this.mItemScrollList.SetTotalItem(num, false);
    }
    public void AddItem(CommonItem item)
    {
        this.mItemList.Add(item);
    }
    public void ClearItemList()
    {
        // Items are dropped and the scroll count is set to 0 together, so the scroll view asks for
        // no rows the list can no longer supply.
        this.mItemList.Clear();
        this.SetTotalItemNum(0);
    }
    public void SetData(ItemScrollManager.ITEM_DATA itemData)
    {
        GameObject item = itemData.item;
        if (null == item)
        {
            return;
        }
        // itemData.index must be below the number of items added since the last clear, or the list
        // indexer throws.
        item.GetComponent<PartnerUIScrollItem>().SetData(this.mItemList[itemData.index]);
    }
    public void Update()
    {
    }
}
