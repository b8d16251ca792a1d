/*
 * Holds a stage's drop entries and feeds them one slot at a time to the ItemScrollManager on the
 * same GameObject. Callers add entries with AddItem, then call ScrollMangerReady so the scroll
 * manager receives the list's count. SetData fills the slot at a given index, and slot clicks
 * return through TouchItem to the registered callback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 스크롤에 아이템 정보 셋팅
/// </summary>
public class StageReadyUIDropItemListManager : MonoBehaviour
{
    ItemScrollManager itemSM;
    CallbackHandler touchItemCallback;

    private List<GameDB.MapItemDrop> itemList = new List<GameDB.MapItemDrop>();

    // Use this for initialization
    void Awake()
    {
        itemSM = GetComponent<ItemScrollManager>();
    }

    public void AddItem(GameDB.MapItemDrop newCshi)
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
    /// A num of -1 stands for the current list count, and ClearItem passes 0. Nothing happens if
    /// Awake found no ItemScrollManager.
    /// </summary>
    public void SetTotalItemNum(int num = -1)
    {
        if (null != itemSM)
            itemSM.SetTotalItem(num == -1 ? itemList.Count : num);
    }

    public void SetData(ItemScrollManager.ITEM_DATA itemData)
    {
        if (null != itemData.item)
        {
            CommonUIItemSlot commonSlot = itemData.item.GetComponent<StageReadyDropItemSlot>().GetItemSlot();

            // An index past the end of the list gets an empty slot.
            if (itemList.Count > itemData.index)
            {
                // When clicked, the slot calls TouchItem on this object by name.
                commonSlot.SetOnClickFunction(gameObject, "TouchItem");

                // ItemID takes precedence over PartnerID. When both are 0, the slot gets only its
                // click handler and no new contents.
                if (itemList[itemData.index].ItemID != 0)
                {
                    GameDB.Items item;

                    // 아이템 있으면
                    if (AbstractSingleton<GameDB>.Instance.GetData(itemList[itemData.index].ItemID, out item))
                    {
                        commonSlot.SetItemSlot(item, true, itemList[itemData.index].ItemRate, false, false, false, false, false);
                    }
                    // 아이템 없으면
                    else
                    {
                        commonSlot.SetEmptyItemSlot(false, false, string.Empty);
                    }
                }
                else if (itemList[itemData.index].PartnerID != 0)
                {
                    commonSlot.SetPartnerInfo(itemList[itemData.index].PartnerID);
                }
            }
            else
            {
                commonSlot.SetEmptyItemSlot(false, false, string.Empty);
            }
        }
    }

    public void SetTouchItemCallback(CallbackHandler handler)
    {
        touchItemCallback = handler;
    }

    /// <summary>
    /// Does nothing when no callback has been registered.
    /// </summary>
    public void TouchItem(GameObject sender)
    {
        if (touchItemCallback != null)
            touchItemCallback.Callback(sender);
    }
}
