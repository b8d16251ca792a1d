/*
 * Drives a scrolling friend list where the player picks friends whose promotion values add up to a
 * point total capped by a maximum. Friends are appended to a list for display, while the picks
 * live in a dictionary keyed by uuid. After each change to the picks, the sum is recomputed and
 * pushed to the global PlasmaPromotionUIControl label. SetData marks rows already picked, and
 * TouchGetPromote toggles one pick.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlasmaPromotionFriendListManager : MonoBehaviour
{
    private ItemScrollManager m_scrollMgr = null;
    /// <summary>
    /// The cap is compared with the summed promotion points, not with the number of friends picked.
    /// </summary>
    private int m_friendMaxValue = 0;
    private int m_currentPoint = 0;
    private Dictionary<long, CommonFriend> m_friendDict = new Dictionary<long, CommonFriend>();
    private List<CommonFriend> m_friendList = new List<CommonFriend>();

    void Awake()
    {
        m_scrollMgr = GetComponent<ItemScrollManager>();
    }

    public void AddFriendData(CommonFriend friend)
    {
        m_friendList.Add(friend);
    }

    public void ClearAllData()
    {
        m_friendDict.Clear();
        // The point total is zeroed here without updating the label; only
        // CalculateCurSelectedPoint pushes the value.
        m_currentPoint = 0;
        m_friendList.Clear();
        SetTotalItemNum(0);
    }

    public void ScrollMangerReady()
    {
        SetTotalItemNum();
    }

    public void SetTotalItemNum(int num = -1)
    {
        if (null != m_scrollMgr)
        {
            ItemScrollManager s = m_scrollMgr;
            int totalNum = (num == -1) ? m_friendList.Count : num;
            s.SetTotalItem(totalNum);
        }
    }

    public void SetFriendMaxValue(int friendMaxValue)
    {
        m_friendMaxValue = friendMaxValue;
    }

    public void SetSelectedList(Dictionary<long, CommonFriend> selectedFriends)
    {
        m_friendDict.Clear();
        foreach (var kv in selectedFriends)
        {
            // Entries are copied, so later changes to the caller's dictionary do not alter the
            // picks; keys are unique because the source is a dictionary.
            m_friendDict.Add(kv.Key, kv.Value);
        }
        CalculateCurSelectedPoint();
    }

    public void SetData(ItemScrollManager.ITEM_DATA itemData)
    {
        if (null == itemData.item) return;
        var slot = itemData.item.GetComponent<PlasmaPromotionFriendListSlot>();
        slot.SetData(m_friendList[itemData.index], this);
        CommonFriend friend;
        // Rows whose uuid is among the picks are switched to SELECTED after SetData has filled
        // them.
        if (m_friendDict.TryGetValue(m_friendList[itemData.index].uuid, out friend))
        {
            slot.SetButtonState(PlasmaPromotionFriendListSlot.BUTTON_STATE.SELECTED);
        }
    }

    public void TouchGetPromote(CommonFriend friend, PlasmaPromotionFriendListSlot slot)
    {
        if (friend == null)
            return;
        CommonFriend f;
        if (m_friendDict.TryGetValue(friend.uuid, out f))
        {
            bool b = m_friendDict.Remove(friend.uuid);
            slot.SetButtonState(PlasmaPromotionFriendListSlot.BUTTON_STATE.DESELECT);
        }
        else
        {
            // The cap is checked before adding. With a maximum of 10 and a current total of 8, a
            // friend worth 5 is accepted and the total becomes 13.
            if (m_currentPoint >= m_friendMaxValue)
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(GameDB.GetLocalizedString("FRIEND_1001"));
            }
            else
            {
                m_friendDict.Add(friend.uuid, friend);
                slot.SetButtonState(PlasmaPromotionFriendListSlot.BUTTON_STATE.SELECTED);
            }
        }
        // This runs on every path, including the refused pick, so the label always shows the
        // recomputed sum.
        CalculateCurSelectedPoint();
    }

    public void CalculateCurSelectedPoint()
    {
        m_currentPoint = 0;
        foreach (var slot in m_friendDict)
        {
            m_currentPoint += slot.Value.promotevalue;
        }
        AbstractGlobalInstance<PlasmaPromotionUIControl>.GetGlobalInstance().SetAddedFriendPromoteValueLabel(m_currentPoint);
    }

    public Dictionary<long, CommonFriend> GetSelectedFriendList()
    {
        // The internal dictionary itself is returned, so changes made through it alter the picks
        // without recomputing the point total.
        return m_friendDict;
    }
}
