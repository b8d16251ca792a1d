/*
 * Keeps the achievement entries behind a generic ItemScrollManager. The controller clears the list
 * with InitScrollManager, fills it with AddContents, then publishes the count with
 * SetTotalItemNum. SetData binds each slot item to the entry at its index, and get-button touches
 * are passed back to the controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementUIScrollManager : MonoBehaviour
{
	private ItemScrollManager itemScrollManager;
    private List<GameDB.Achievement> achievementList = new List<GameDB.Achievement>();

	private void Awake()
	{
		this.itemScrollManager = this.GetComponent<ItemScrollManager>();
    }
    
    public void AddContents(GameDB.Achievement data)
    {   
        achievementList.Add(data);
    }
    
    public void InitScrollManager()
    {
        achievementList.Clear();
        SetTotalItemNum(0);
        itemScrollManager.ResetItemScrollPos();
    }
	
	public void ScrollMangerReady()
	{
		this.SetTotalItemNum();
	}
	
	public void SetTotalItemNum(int num = -1)
	{
		// The default -1 means the current list count is used; InitScrollManager passes 0
		// explicitly.
		itemScrollManager.SetTotalItem((num == -1) ? achievementList.Count : num);
    }
    
    public void SetData(ItemScrollManager.ITEM_DATA itemData)
    {
        if (itemData.item != null)
        {
            AchievementUIScrollSlot slot = itemData.item.GetComponent<AchievementUIScrollSlot>();
            // The index must lie within achievementList, so the count given to the scroller must
            // match the list.
            slot.SetData(achievementList[itemData.index], this);
        } 
    } 
    
    public void TouchGetButton(GameDB.Achievement achievementData)
    {
        AchievementUIControl ctrl = AbstractGlobalInstance<AchievementUIControl>.GetGlobalInstance();
        if (null != ctrl)
        {
            ctrl.TouchGetButton(achievementData);
        }
    }
}
