/*
 * Feeds a list of CommonItem entries to the ItemScrollManager on the same GameObject and can add
 * one extra slot after them for making a potion. Entries are added with AddItem, and the count is
 * pushed by ScrollMangerReady or SetTotalItemNum. SetData then fills each slot by index, and
 * clicks go through TouchItem or TouchMakePotion to the two registered callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 스크롤에 아이템 정보 셋팅
/// </summary>
public class StageReadyUIItemListManager : MonoBehaviour
{

    ItemScrollManager itemSM;
    List<CommonItem> itemList = new List<CommonItem>();
    /// <summary>
    /// Keeps the last addPlusIcon passed to SetTotalItemNum so that SetData knows whether the slot
    /// after the list is the make-potion slot.
    /// </summary>
    bool plusIconBool = true;
    CallbackHandler touchItemCallback;
    CallbackHandler touchMakeItemCallback;

    // Use this for initialization
    void Awake()
    {
        itemSM = GetComponent<ItemScrollManager>();
    }

    public void AddItem(CommonItem newCshi)
    {
        itemList.Add(newCshi);
    }

    public void ClearItem()
    {
        itemList.Clear();
        SetTotalItemNum(0);
    }

    public void ScrollMangerReady()
    {
        SetTotalItemNum();
    }

    /// <summary>
    /// The flag is stored even when no scroll manager exists. With the plus icon, the total is one
    /// more than the count: 3 items give 4 slots, and ClearItem gives 1, just the make-potion slot.
    /// </summary>
    public void SetTotalItemNum(int num = -1, bool addPlusIcon = true)
    {
        plusIconBool = addPlusIcon;
        if (null != itemSM)
        {
            num = num == -1 ? itemList.Count : num;
            itemSM.SetTotalItem(addPlusIcon ? num + 1 : num);
        }
    }

    public void SetData(ItemScrollManager.ITEM_DATA itemData)
    {
        if (null != itemData.item)
        {
            CommonUIItemSlot commonSlot = itemData.item.GetComponent<CommonUIItemSlot>();

            if (itemList.Count > itemData.index)
            {
                commonSlot.SetOnClickFunction(gameObject, "TouchItem");
                commonSlot.SetItemSlot(itemList[itemData.index], true);
            }
            else if (itemData.index == itemList.Count && plusIconBool)
            {
                commonSlot.SetOnClickFunction(gameObject, "TouchMakePotion");
                commonSlot.SetEmptyItemSlot(true, true, GameDB.GetLocalizedString("STR_MAKE_POTION"));
            }
            else
            {
                // Any other index gets a blank slot with an empty click handler name.
                commonSlot.SetOnClickFunction(gameObject, string.Empty);
                commonSlot.SetEmptyItemSlot(false, false, string.Empty);
            }
        }
    }

    public void SetTouchItemCallback(CallbackHandler handler)
    {
        touchItemCallback = handler;
    }

    public void SetTouchMakeItemCallback(CallbackHandler handler)
    {
        touchMakeItemCallback = handler;
    }

    public void TouchItem(GameObject sender)
    {
        if (touchItemCallback != null)
            touchItemCallback.Callback(sender);
    }

    public void TouchMakePotion(GameObject sender)
    {
        if (touchMakeItemCallback != null)
            touchMakeItemCallback.Callback(sender);
    }
}
