/*
 * Keeps the bag's items grouped by sort type, with an All list that gets every stored item, and
 * feeds a line-based scroll view from them. AddItemToDicInven and DeleteItemToDicInven keep a
 * category list and the All list in step. SetSlot and SetTotalItemNum decide how many lines of six
 * positions the scroll view has, and SetData fills one line when the scroll view asks for it. A
 * camera position saved by SetInventoryPos is put back after the line count is reset, so the view
 * can return to where it was.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryItemListManager : MonoBehaviour {

	/// <summary>
	/// Number of lines last handed to the scroll manager.
	/// </summary>
	private int totalCnt = 0;
	private ItemScrollManager itemScrollManager;
	private CommonItem[] commonItemArray;
	private bool isAddSlot;
	private GameObject[] scrollViewItem;


	/// <summary>
	/// Each list holds item references in add order, and a CommonItem sits in its category list and
	/// in the All list at the same time.
	/// </summary>
	private System.Collections.Generic.Dictionary<InventoryUIControl.INVENTORY_SORT_TYPE, System.Collections.Generic.List<CommonItem>> dicInven = new Dictionary<InventoryUIControl.INVENTORY_SORT_TYPE, List<CommonItem>>();
	/// <summary>
	/// Positions shown on one scroll line, used both to count lines and to map a line index to
	/// positions.
	/// </summary>
	private int MAX_NUM_PER_SLOT = 6;
	List<CommonItem> openAllList = new List<CommonItem>();
	InventoryUIControl.INVENTORY_SORT_TYPE sortType = InventoryUIControl.INVENTORY_SORT_TYPE.Equipment;
	/// <summary>
	/// Number of slots the bag has; when nonzero it, not the item count, sets the line count.
	/// </summary>
	int slotItemCnt = 0;
	/// <summary>
	/// Vector3.zero stands for no saved position, so a camera truly at the origin can't be saved.
	/// </summary>
	Vector3 prevPos = Vector3.zero;

	void Awake() {
		itemScrollManager = GetComponent<ItemScrollManager>();
		InitInventoryData();
	}

	private void InitInventoryData()
	{
		// Only adds the All list when the dictionary is empty, so items already stored survive
		// repeated calls.
		if(0 == dicInven.Count)
		{
			System.Collections.Generic.List<CommonItem> allList = new System.Collections.Generic.List<CommonItem>();
			dicInven.Add(InventoryUIControl.INVENTORY_SORT_TYPE.All, allList);

		}
	}

	public void ClearData()
	{
		// Drops every category list; each comes back when AddItemToDicInven next meets that
		// category.
		dicInven.Clear();
		List<CommonItem> allList = new System.Collections.Generic.List<CommonItem>();
		dicInven[InventoryUIControl.INVENTORY_SORT_TYPE.All] = allList;


		slotItemCnt = 0;
		isAddSlot = false;
		// With num 0 and slotItemCnt 0 the else branch gives zero lines, and a saved camera
		// position is kept.
		SetTotalItemNum(0);
	}

	public void SetSlot(int cnt, bool isAddSlot = false)
	{
		slotItemCnt = cnt;
		this.isAddSlot = isAddSlot;
			
	}

	public void AddItemToDicInven(CommonItem addItem)
	{
		// Makes sure the All list exists before it is appended to below.
		InitInventoryData();

		GameDB.Items itemData;

		// An item whose id has no row in the table is stored in neither list.
		if(AbstractSingleton<GameDB>.Instance.GetData(addItem.itemid , out itemData))
		{
			InventoryUIControl.INVENTORY_SORT_TYPE inven = GetInventoryType(itemData.I_Type1);
			List<CommonItem> dicInvenItem;

			if (!dicInven.TryGetValue(inven, out dicInvenItem)) // 딕셔너리에 값이 없는 경우 생성
			{
				dicInvenItem  = new List<CommonItem>();
				dicInven.Add(inven, dicInvenItem);
			}

			dicInvenItem.Add(addItem);

			dicInven[InventoryUIControl.INVENTORY_SORT_TYPE.All].Add(addItem);
		}
	}

	public InventoryUIControl.INVENTORY_SORT_TYPE GetInventoryTypeByItem(CommonItem addItem)
	{
		// Etc is also the answer when the table has no row for the item.
		InventoryUIControl.INVENTORY_SORT_TYPE inven = InventoryUIControl.INVENTORY_SORT_TYPE.Etc;
		
		GameDB.Items itemData;
		if(AbstractSingleton<GameDB>.Instance.GetData(addItem.itemid , out itemData))
		{
			inven = GetInventoryType(itemData.I_Type1);
		}
		return inven;
	}

	public InventoryUIControl.INVENTORY_SORT_TYPE GetInventoryType(int type1)
	{
		InventoryUIControl.INVENTORY_SORT_TYPE resultType = InventoryUIControl.INVENTORY_SORT_TYPE.Etc;
		
		// Types 0, 1, 2, 4, 5, 6 and 10 go to Equipment, 3 to Gem, and any other value to Etc.
		switch(type1)
		{
		case 0:
		case 1:
		case 2:
		case 5:
		case 6:
			resultType = InventoryUIControl.INVENTORY_SORT_TYPE.Equipment;
			break;
		case 4:
			resultType = InventoryUIControl.INVENTORY_SORT_TYPE.Equipment;
			break;
		case 10:
			resultType = InventoryUIControl.INVENTORY_SORT_TYPE.Equipment;
			break;
		case 3:
			resultType = InventoryUIControl.INVENTORY_SORT_TYPE.Gem;
			break;
		default:
			break;
		}
		
		return resultType;
	}

	public void DeleteItemToDicInven(CommonItem addItem)
	{
		// Looks the category up again from the table, so the item is sought in the same list
		// AddItemToDicInven put it in.
		InventoryUIControl.INVENTORY_SORT_TYPE inven = GetInventoryTypeByItem(addItem);
		List<CommonItem> dicInvenItem;

		if (dicInven.TryGetValue(inven, out dicInvenItem))
		{
			// Compares references and removes only the first match, so an item added twice leaves
			// one copy.
			int index = dicInvenItem.FindIndex(item => item == addItem);
			if (0 <= index) dicInvenItem.RemoveAt(index);
		}

		inven = InventoryUIControl.INVENTORY_SORT_TYPE.All;
		if (dicInven.TryGetValue(inven, out dicInvenItem))
		{
			int index = dicInvenItem.FindIndex(item => item == addItem);
			if (0 <= index) dicInvenItem.RemoveAt(index);
		}
	}

	public void ScrollMangerReady()
	{
		SetTotalItemNum(slotItemCnt);
	}

	public void SetTotalItemNum(int num = -1) {
		if (null != itemScrollManager) {
			int maxLineItemNum;

			//카테고리가 바뀌었을 경우
			if( -1 == num && 0 == slotItemCnt)
			{
				// A category the bag holds nothing of has no list (the equip of its last item empties it).
				maxLineItemNum = dicInven.ContainsKey(sortType) ? dicInven[sortType].Count : 0;
			}
			else
			{
				// The add-slot case counts INVENTORY_MAX_NUM extra positions past the bag's slots.
				if(isAddSlot)
					maxLineItemNum = slotItemCnt + CommonConst.INVENTORY_MAX_NUM;
				else
					maxLineItemNum = slotItemCnt;
			}

			// Rounds up so a partial line still shows: 14 positions give 14 / 6 = 2.33, so 3
			// lines.
			totalCnt = Mathf.CeilToInt( ( maxLineItemNum / (float)MAX_NUM_PER_SLOT ) );
			itemScrollManager.SetTotalItem(totalCnt);
        }

		// Puts back a position saved by SetInventoryPos after the line count has changed the
		// scroll view.
		if (!Vector3.zero.Equals(prevPos))
		{
			itemScrollManager.viewportCamera.transform.localPosition = prevPos;
		}
		

		// A num of 0 keeps the saved position for a later call; every other value clears it.
		if(0 != num)
		{
			prevPos = Vector3.zero;
		}
	}

	public void SetData(ItemScrollManager.ITEM_DATA scrollItemData)
	{

		if (InventoryUIControl.INVENTORY_SORT_TYPE.NONE == sortType)
		{
			return;
		}
		int index = scrollItemData.index;
		GameObject item = scrollItemData.item;

		int slotMax = 0;
		for (int i = index * MAX_NUM_PER_SLOT; i < (index + 1) * MAX_NUM_PER_SLOT; i++)
		{
			// A position holding an item wins over every slot rule below.
			if (dicInven.ContainsKey(sortType) && dicInven[sortType].Count > i)
			{
				CommonItem itemData = dicInven[sortType][i];
				item.GetComponent<InventoryItemLine>().SetData(i % MAX_NUM_PER_SLOT, itemData, itemData.isNewItem);

				item.name = i.ToString();

				GameDB.Items itemTable;
				bool result = AbstractSingleton<GameDB>.Instance.GetData(itemData.itemid, out itemTable);

			}
			else if (i == slotItemCnt && isAddSlot)
            {
				item.GetComponent<InventoryItemLine>().SetData(i % MAX_NUM_PER_SLOT, null, true, false, true);
				item.name = i.ToString();
			}
			else if (isAddSlot && i > slotItemCnt)
			{
				item.GetComponent<InventoryItemLine>().SetData(i % MAX_NUM_PER_SLOT, null, false, false, true);
				item.name = i.ToString();
			}
			else if (!isAddSlot && i >= slotItemCnt)
			{
				item.GetComponent<InventoryItemLine>().SetData(i % MAX_NUM_PER_SLOT, null, false, false, true);
				item.name = i.ToString();
			}
			else
			{
				item.GetComponent<InventoryItemLine>().SetData(i % MAX_NUM_PER_SLOT, null, false);
				item.name = i.ToString();
			}
			
		}
	}

	public void OpenAllListTotalItemNum()
	{
		// -1 marks a category switch for SetTotalItemNum.
		SetTotalItemNum(-1);
	}

	public void CategoryListTotalItemNum(InventoryUIControl.INVENTORY_SORT_TYPE type)
	{
		// The sort type must be set before counting, since the count reads the list for that type.
		sortType = type;
		OpenAllListTotalItemNum();
	}

	public void TouchItem(GameObject sender)
	{
		CommonUIItemSlot itemParent = sender.GetComponent<CommonUIItemSlot>();
		if (null == itemParent)
			return;

		// Add slots carry no item, so they go to a separate handler before any item lookup.
		if (itemParent.isAddSlot)
		{
			AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance().TouchInventoryAddSlot();
			return;
		}

		var commonItem = itemParent.GetCommonItem ();
		if (commonItem == null) {
			return;
		}
		AbstractGlobalInstance<InventoryUIControl>.GetGlobalInstance().TouchInventoryItem(commonItem, sender);
	}
	
	
	
	/// <summary>
	/// Call before a reset that should keep the view in place; SetTotalItemNum or ResetInveotoryPos
	/// restores it.
	/// </summary>
	public void SetInventoryPos()
	{
		prevPos = itemScrollManager.viewportCamera.transform.localPosition;
	}

	public void ResetInveotoryPos(bool isReset = false)
	{
		// isReset goes back to the scroll manager's initial camera position and leaves prevPos as
		// it is.
		if(isReset)
		{			
			itemScrollManager.viewportCamera.transform.localPosition = itemScrollManager.initCamPos;
		}
		else if (! Vector3.zero.Equals(prevPos))
		{
			itemScrollManager.viewportCamera.transform.localPosition = prevPos;
		}
	}

	void Update() {
	}

	// Redraws the shown slots, so an item whose new mark was cleared shows it gone.
	public void UpdateItemListNotNewState()
	{
		itemScrollManager.RefreshItem();
	}
}
