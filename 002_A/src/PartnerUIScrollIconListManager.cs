/*
 * Drives a scrolling list of partner icons. Callers fill the Player list, set the empty-slot count
 * and whether the add button shows, then call ScrollMangerReady or SetTotalItemNum to size the
 * ItemScrollManager found in Awake. That manager then calls SetData for each visible cell, which
 * becomes a partner, an empty slot or the add-slot button. Touching the add button starts a shop
 * purchase through a confirm popup, AskForPartnerSlot and PartnerSlotResult. The viewport camera
 * position is cached in m_LastPos before rebuilds and restored afterwards, with Vector3.zero
 * meaning nothing is cached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;



public class PartnerUIScrollIconListManager : MonoBehaviour
{
    //プロパティ ============================================
    public List<Player> GetPartnerList()
    {
        return m_PartnerDataList;
    }

    //メソッド ============================================
    public int GetPartnerIndex(Player info)
    {
        Player part;
        for (int i = 0; i < m_PartnerDataList.Count; i++)
        {
            part = (Player)m_PartnerDataList[i];
            if (part.uuiddb == info.uuiddb)
            {
                return i;
            }
        }
        return -1;
    }

    public Player GetPartnerstatusData(int index)
    {
        // Returns null when the list is null or when index is at or past its end.
        if (m_PartnerDataList != null && m_PartnerDataList.Count > index)
        {
            return (Player)m_PartnerDataList[index];
        }
        return null;
    }

    public void SetTouchIconHandler(CallbackHandler handler)
    {
        m_TouchIconHandler = handler;
    }

    public void SetSelectedMarkShowUuiddb(long selectedUuiddb)
    {
        m_SelectedUuiddb = selectedUuiddb;
    }

    public void AddPartnerData(Player data, bool isForce = false)
    {
        // One flag is shared by every icon, so each call overwrites it and the last value added
        // applies to all cells.
        this.isForce = isForce;
        m_PartnerDataList.Add(data);
    }

    public void ClearList()
    {
        m_PartnerDataList.Clear();
        SetTotalItemNum(0);
    }

    public void ScrollMangerReady()
    {
        SetTotalItemNum(m_empty_num);
    }

    public void SetEmptyItemNum(int num, bool showAdd = true)
    {
        m_empty_num = num;
        this.showAdd = showAdd;
        AbstractSingleton<Logger>.Instance.DE_LOG("SetEmptyItemNum = " + m_empty_num );
    }

    public void SetViewCenterPosition(Vector3 center_pos)
    {
        m_center_pos = center_pos;
    }

    /// <summary>
    /// With 3 partners, m_empty_num 2 and showAdd, Max(3,2)+1 gives 4 cells, the fourth being the
    /// add button. With 1 partner it gives 3 cells: a partner, an empty slot and the add button.
    /// Passing 0 while m_empty_num is 0 sizes the list to the partners alone, so ClearList then
    /// leaves no cells.
    /// </summary>
    public void SetTotalItemNum(int num = -1)
    {
        if (null != m_ScrollManager)
        {
            int n;
            if (num == 0 && m_empty_num == 0)
            {
                n = m_PartnerDataList.Count;
            }
            else if (showAdd)
            {
                n = Mathf.Max(m_PartnerDataList.Count, m_empty_num) + 1;
            }
            else
            {
                n = Mathf.Max(m_PartnerDataList.Count, m_empty_num);
            }
            m_ScrollManager.SetTotalItem(n);
        }

        // Restores a position cached by CacheViewPosition or AskForPartnerSlot once the list is
        // resized.
        if (!m_LastPos.Equals(Vector3.zero))
        {
            m_ScrollManager.viewportCamera.transform.localPosition = m_LastPos;
        }
        // A call with 0, as from ClearList, keeps the cache so the refill that follows can still
        // restore it.
        if (num != 0)
        {
            m_LastPos = Vector3.zero;
        }
    }

    public void SetData(ItemScrollManager.ITEM_DATA itemData)
    {
        if (null != itemData.item)
        {
            PartnerUIScrollIcon scrollObj = itemData.item.GetComponent<PartnerUIScrollIcon>();
            // Cells past the partner list become empty slots; only the last cell, after both partners
            // and empty slots, becomes the add button.
            if (m_PartnerDataList.Count > itemData.index)
            {
                scrollObj.SetData(m_PartnerDataList[itemData.index], m_PartnerDataList[itemData.index].battleslot, this, m_center_pos, isForce);
                // The selected mark compares uuiddb against the value set by
                // SetSelectedMarkShowUuiddb.
                scrollObj.ShowSelectedMark((m_PartnerDataList[itemData.index].uuiddb == m_SelectedUuiddb));
            }
            else if (itemData.index == Mathf.Max(m_PartnerDataList.Count, m_empty_num) && showAdd)
            {
                scrollObj.SetData(this, m_center_pos, true); 
            }
            else
            {
                scrollObj.SetData(this, m_center_pos);        
            }
        }
    }

    public void TouchPartnerIcon(PartnerUIScrollIcon scrollIcon)
    {
        if (m_TouchIconHandler != null)
        {
            m_TouchIconHandler.Callback(scrollIcon);
        }
    }

    public void TouchAddSlotButton()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("push add partner button");

        // The shop entry is looked up by 1 and the player's partnerSlotLevel plus 4. An ID of 0
        // means no entry, and then nothing happens.
        Player info = Network.Instance.GetMyInfo();
        AddSlotInfo = GameDB.Instance.GetShopData(1, info.partnerSlotLevel + 4);
        Debug.Log("pushed add button ----------------" + AddSlotInfo.ID);

        if (AddSlotInfo.ID != 0)
        {
            Currency currency = (Currency)AddSlotInfo.PriceType;
            switch(currency) 
            {
                case Currency.NONE:
                    return;
            }
            if (Network.Instance.CanBuy(currency, AddSlotInfo.Price))
            {
                string getValue = Definitions.GetPriceText(currency, AddSlotInfo.Price);
                // The popup gets this object and the name "AskForPartnerSlot", whose bool
                // parameter receives the player's answer.
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustTextGem(GameDB.GetLocalizedString("TXT08036"), GameDB.GetLocalizedString("TXT08001"), true, gameObject, "AskForPartnerSlot", UIWidget.Pivot.Center, getValue, currency);
            }
        }
    }

    private void AskForPartnerSlot(bool result)
    {
        if (result)
        {
            if (AddSlotInfo.ID != 0)
            {
				// Caches the scroll position before buying so that SetTotalItemNum can put the
				// view back after the list is rebuilt.
				ItemScrollManager scroll = GetComponent<ItemScrollManager>();
				if (null != scroll && null != scroll.viewportCamera)
				{
					m_LastPos = scroll.viewportCamera.transform.localPosition;
				}

                CallbackHandler handler = new CallbackHandler(this.gameObject, "PartnerSlotResult", true);
                Network.Instance.SendShopBuyItem(AddSlotInfo.ID, 1, handler);
            }
        }
    }

    private void PartnerSlotResult(object data)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("add slot ok-------");
        // Clearing ID stops a later confirmation from buying again until TouchAddSlotButton looks
        // the entry up anew.
        AddSlotInfo.ID = 0;
    }

    public void CacheViewPosition()
    {
        if (m_ScrollManager != null)
        {
            if (m_ScrollManager.viewportCamera != null)
            {
                m_LastPos = m_ScrollManager.viewportCamera.transform.localPosition;
            }
        }
    }

    /// <summary>
    /// With isInit, the view jumps to the scroll manager's initial camera position. Otherwise a
    /// cached position is restored but, unlike in SetTotalItemNum, not cleared.
    /// </summary>
    public void InitViewPosition(bool isInit = false)
    {
        if (m_ScrollManager != null)
        {
            if (m_ScrollManager.viewportCamera != null)
            {
                if (isInit)
                {
                    m_ScrollManager.viewportCamera.transform.localPosition = m_ScrollManager.initCamPos;
                }
                else if (!m_LastPos.Equals(Vector3.zero))
                {
                    m_ScrollManager.viewportCamera.transform.localPosition = m_LastPos;
                }
            }
        }
    }

    /// <summary>
    /// Searches only the cells now shown and returns the first whose icon status Class equals type.
    /// It returns null when one or fewer cells are shown.
    /// </summary>
    public Transform GetCharacterTypePosition(int type)
    {
        if (null == m_ScrollManager)
        {
            return null;
        }
        Dictionary<int, GameObject> items = m_ScrollManager.GetShownItem();
        Debug.Log("shown item count = " + items.Count);

        if (items == null || items.Count <= 1)
        {
            return null;
        }
        foreach (KeyValuePair<int, GameObject> obj in items)
        {
            if (null == obj.Value)
            {
                continue;  // a cell a scroll hid
            }
            PartnerUIScrollIcon icon = obj.Value.GetComponent<PartnerUIScrollIcon>();
            if (null != icon)
            {
                GameDB.PC_Status data = icon.GetStatusData();
                if (data.Class == type)
                {
                    return obj.Value.transform;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Runs the same shown-cell search as GetCharacterTypePosition, but matches on partner uuiddb
    /// and skips cells without partnerInfo.
    /// </summary>
    public PartnerUIScrollIcon GetPartnerUIScrollIcon(long charaUuid)
    {
        if (null == m_ScrollManager)
        {
            return null;
        }

        Dictionary<int, GameObject> items = m_ScrollManager.GetShownItem();

        if (items == null || items.Count <= 1)
        {
            return null;
        }
        foreach (KeyValuePair<int, GameObject> obj in items)
        {
            if (null != obj.Value)
            {
                PartnerUIScrollIcon icon = obj.Value.GetComponent<PartnerUIScrollIcon>();
                if (null != icon)
                {
                    if (icon.partnerInfo != null && icon.partnerInfo.uuiddb == charaUuid)
                    {
                        return icon;
                    }
                }
            } 
        }

        return null;
    }

    //プライベート ============================================
    private List<Player> m_PartnerDataList = new List<Player>();
    private CallbackHandler m_TouchIconHandler = null;
    private long m_SelectedUuiddb = 0;
    /// <summary>
    /// The number of empty slots the list is padded to; it stays 2 until SetEmptyItemNum changes
    /// it.
    /// </summary>
    private int m_empty_num = 2;
    private bool isForce = false;
    /// <summary>
    /// Passed unchanged to the SetData of every icon.
    /// </summary>
    private Vector3 m_center_pos = new Vector3(0f, 0.222f, 2.0f);
    private ItemScrollManager m_ScrollManager = null;
    private bool showAdd = true;
    private GameDB.SShopData AddSlotInfo;
    private Vector3 m_LastPos = Vector3.zero;

    void Awake()
    {
        // Each method that sizes the list or moves the view relies on this component being on the
        // same GameObject.
        m_ScrollManager = GetComponent<ItemScrollManager>();
    }

}
