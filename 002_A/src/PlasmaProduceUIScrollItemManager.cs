/*
 * Binds plasma item records to the ItemScrollManager on the same object, with an optional mode
 * that points at one item and limits touches to it. Callers add records, then ScrollMangerReady
 * sizes the list, and the scroll component calls SetData for each visible row by index.
 * SetSelectOnlyItem stores one list ID and one handler that all rows share until
 * ResetSelectOnlyItem clears them. SetResult fires that handler.
 */
using UnityEngine;

public class PlasmaProduceUIScrollItemManager : MonoBehaviour
{
    private ItemScrollManager m_scrollMgr = null;
    public int doctorID = 0;
    private System.Collections.Generic.List<GameDB.Plasma_Item> m_plasmaItems = new System.Collections.Generic.List<GameDB.Plasma_Item>();
    /// <summary>
    /// FarmAccessor.DummyItemID marks that no item is singled out; it is set and cleared together
    /// with sharedResultHandler.
    /// </summary>
    private int sharedDivideItemId = FarmAccessor.DummyItemID;
    private CallbackHandler sharedResultHandler = null;

    void Awake()
    {
        m_scrollMgr = GetComponent<ItemScrollManager>();
    }

    public void AddPlasmaItemData(GameDB.Plasma_Item item)
    {
        m_plasmaItems.Add(item);
    }

    public void ClearAllData()
    {
        m_plasmaItems.Clear();
        // The row count is reset to 0 too, so the scroll component does not index into the emptied
        // list.
        SetTotalItemNum(0);
    }

    public void SetSelectOnlyItem(int listID, CallbackHandler handler)
    {
        sharedDivideItemId = listID;
        sharedResultHandler = handler;
    }

    public void ResetSelectOnlyItem()
    {
        sharedDivideItemId = FarmAccessor.DummyItemID;
        sharedResultHandler = null;
    }

    public void SetData(ItemScrollManager.ITEM_DATA itemData)
    {
        if (null == itemData.item) return;
        PlasmaProduceUIScrollItem item = itemData.item.GetComponent<PlasmaProduceUIScrollItem>();
        // The index comes from the scroll component and must be below the count last given to
        // SetTotalItemNum.
        GameDB.Plasma_Item data = m_plasmaItems[itemData.index];
        // Rows are reused, so each branch sets both the button's touch state and the guide point,
        // overwriting what the other branch may have left on that row.
        if (sharedDivideItemId != FarmAccessor.DummyItemID)
        {
            if (sharedDivideItemId == data.ListID)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("SetData button : item" + item.ProduceBtnComp.gameObject.GetInstanceID());
                MainManager.Instance.SetTouchableButton(item.ProduceBtnComp.gameObject, false);
                var tux = MainManager.Instance.GetCommonGUIControl().ShowGuidePoint(true, item.ProduceBtnComp.transform, false);
            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("SetData button : item" + item.ProduceBtnComp.gameObject.GetInstanceID());
                MainManager.Instance.SetTouchableButton(item.ProduceBtnComp.gameObject, true);
                var tux = MainManager.Instance.GetCommonGUIControl().ShowGuidePoint(false, item.ProduceBtnComp.transform, false);
            }
        }
        item.SetData(data, doctorID, this);
    }

    /// <summary>
    /// With ListID 5 singled out, item 5 returns true and item 7 returns false; with nothing
    /// singled out, every item returns true.
    /// </summary>
    public bool CanTouchItem(ref GameDB.Plasma_Item item)
    {
        if (sharedDivideItemId != FarmAccessor.DummyItemID)
            return sharedDivideItemId == item.ListID;
        return true;
    }

    public void SetResult()
    {
        // After ResetSelectOnlyItem the handler is null, so nothing is called.
        if (sharedResultHandler != null)
            sharedResultHandler.Callback(true);
    }

    public void ScrollMangerReady()
    {
        SetTotalItemNum(m_plasmaItems.Count);
    }

    public void SetTotalItemNum(int num = -1)
    {
        if (null != m_scrollMgr)
        {
            ItemScrollManager s = m_scrollMgr;
            // -1 means use the current record count; for example, with 3 records and no argument,
            // the list gets 3 rows.
            int totalNum = (num == -1) ? m_plasmaItems.Count : num;
            s.SetTotalItem(totalNum);
        }
    }
}
