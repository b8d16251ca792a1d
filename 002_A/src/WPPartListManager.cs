/*
 * Keeps the player's part items grouped by sort type and draws the group for the current sort type
 * into rows of WPPartLine objects supplied by an ItemScrollManager. Items enter through AddItem,
 * which files them by their database I_Type2, and leave through RemoveItem. ScrollMangerReady
 * marks the scroll view as ready; after that, LoadItems and ChageSortType redraw through
 * ForceSetData, while the scroll manager asks for single rows through SetData. A click on a slot
 * ends in TouchPartItem, which passes the item on to WeaponProductionUIControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // List 사용


public class WPPartListManager : MonoBehaviour {
	private const int				ITEM_TYPE2_ARMOR = 1;
	private const int				ITEM_TYPE2_WEAPON = 2;
	private const int				ITEM_TYPE2_ENGINE = 3;
	
	// 전체 보여질 아이템 갯수
	private int						totalItemNum;
	// 한줄에 나타날 개체수
	private int						numItemsPerLine = 4;
	// 전체 줄 개수
	private int						numOfLine = 0;
	// 스크롤 컨트롤
	private ItemScrollManager		itemScrollManager;

	private CommonItem[]			itemList;
	private bool					onInitedDB;

	private GameObject				selectionMark;
	
	private CommonItem				selectedItem;
	
	private WeaponProductionUIControl	productionUIControl;
	
	private GameObject[]			linePositionObject;
	/// <summary>
	/// Minimum number of items the list is sized for, so the view has at least 12 / 4 = 3 rows even
	/// when a group is smaller.
	/// </summary>
	private int						maxNumOfLinePerScrollLength = 12;
	
	private Dictionary<WeaponProductionUIControl.PART_SORT_TYPE, List<CommonItem>>
		partItemList = new Dictionary<WeaponProductionUIControl.PART_SORT_TYPE, List<CommonItem>>();
	
	private List<CommonItem> searchItemList = new List<CommonItem>();
	
	private WeaponProductionUIControl.PART_SORT_TYPE currentSortType = WeaponProductionUIControl.PART_SORT_TYPE.ALL;	
	
	void Awake() {
		productionUIControl = GameObject.Find("UIControlRoot").GetComponent<WeaponProductionUIControl>();
		
		itemScrollManager = gameObject.GetComponent<ItemScrollManager>();

		Initialize();
	}
	
	/// <summary>
	/// Builds the groups only while the dictionary is empty, so the first AddItem and Awake, in
	/// either order, create them once without clearing items added earlier.
	/// </summary>
	private void Initialize() {
		if (0 == partItemList.Count) {
			LoadItems();
		}
	}
	
	/// <summary>
	/// Replaces every group with an empty GUARD, GRIP and EFFECT list, discarding items already
	/// added; the view is redrawn only once ScrollMangerReady has run.
	/// </summary>
	public void LoadItems() {
		Debug.Log("PartList count : " + partItemList.Count);
		partItemList.Clear();
		Debug.Log("PartList cleared : " + partItemList.Count);
		
		partItemList [WeaponProductionUIControl.PART_SORT_TYPE.GUARD] = new List<CommonItem>();
		partItemList [WeaponProductionUIControl.PART_SORT_TYPE.GRIP] = new List<CommonItem>();
		partItemList [WeaponProductionUIControl.PART_SORT_TYPE.EFFECT] = new List<CommonItem>();
		
		if (onInitedDB) {
			ForceSetData();
		}
	}
	
	public void AddItem(CommonItem item) {
		Initialize();
		GameDB.Items itemInfo;
		if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemInfo))
		{
			// Items whose I_Type2 is not 1, 2 or 3, or that have no database entry, are not
			// listed.
			if(itemInfo.I_Type2 == ITEM_TYPE2_ARMOR || 
				itemInfo.I_Type2 == ITEM_TYPE2_WEAPON || 
				itemInfo.I_Type2 == ITEM_TYPE2_ENGINE) 
			{
				WeaponProductionUIControl.PART_SORT_TYPE	sortType = GetSortType(itemInfo.I_Type2);
				List<CommonItem>	list;
				// Creates the group if it is absent so the item is still stored.
				if (partItemList.TryGetValue(sortType, out list) == false) {
					list = new List<CommonItem>();
					partItemList.Add(sortType, list);
				}
				
				list.Add(item);
			}
		}
	}
	
	public WeaponProductionUIControl.PART_SORT_TYPE GetSortType(CommonItem item) {
		WeaponProductionUIControl.PART_SORT_TYPE	sortType = WeaponProductionUIControl.PART_SORT_TYPE.ALL;
		GameDB.Items								itemInfo;
		
		if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemInfo))
		{
			sortType = GetSortType(itemInfo.I_Type2);
		}
		
		return sortType;
	}
	
	/// <summary>
	/// Maps 1 to GUARD, 2 to GRIP and 3 to EFFECT; any other value gives ALL.
	/// </summary>
	public WeaponProductionUIControl.PART_SORT_TYPE GetSortType(int itemType) {
		WeaponProductionUIControl.PART_SORT_TYPE	sortType = WeaponProductionUIControl.PART_SORT_TYPE.ALL;
		
		switch (itemType) {
			case ITEM_TYPE2_ARMOR:
				sortType = WeaponProductionUIControl.PART_SORT_TYPE.GUARD;
				break;
			case ITEM_TYPE2_WEAPON:
				sortType = WeaponProductionUIControl.PART_SORT_TYPE.GRIP;
				break;
			case ITEM_TYPE2_ENGINE:
				sortType = WeaponProductionUIControl.PART_SORT_TYPE.EFFECT;
				break;
		}
		
		return sortType;
	}
	
	/// <summary>
	/// Removes the first entry that is the same object as item from its own group, then from an ALL
	/// group if one exists; an item that is not found is ignored.
	/// </summary>
	public void RemoveItem(CommonItem item) {
		WeaponProductionUIControl.PART_SORT_TYPE	sortType = GetSortType(item);
		List<CommonItem>							list;
		
		if (partItemList.TryGetValue(sortType, out list))
		{
			int		findIndex = list.FindIndex(listItem => listItem == item);
			if (findIndex >= 0) {
				list.RemoveAt(findIndex);
			}
		}

		sortType = WeaponProductionUIControl.PART_SORT_TYPE.ALL;
		
		if (partItemList.TryGetValue(sortType, out list))
		{
			int		findIndex = list.FindIndex(listItem => listItem == item);
			if (findIndex >= 0) {
				list.RemoveAt(findIndex);
			}
		}
	}
	
	/// <summary>
	/// Sizes the list for max(12, items in the current group); with 5 items that is 12, giving 3
	/// rows.
	/// </summary>
	public void ScrollMangerReady()
	{
		onInitedDB = true;
		int allItemsCount = maxNumOfLinePerScrollLength;
		
		int scrollCount;
		if(partItemList.ContainsKey(currentSortType) && null != partItemList[currentSortType]) {
			scrollCount = partItemList[currentSortType].Count;
		} else {
			scrollCount = 0;
		}
		
		SetTotalItemNum( Mathf.Max ( allItemsCount, scrollCount ) );
	}
	
	public void SetTotalItemNum(int itemNum)
	{		
		totalItemNum = itemNum;
		// Rounds up so a partial row still counts: 13 items give ceil(13 / 4) = 4 rows.
		numOfLine = Mathf.CeilToInt((float)totalItemNum / (float)numItemsPerLine); // 전체 라인의 갯수
		itemScrollManager.SetTotalItem(numOfLine);
	}
	
	/// <summary>
	/// Fills the one row the scroll manager asks for; nothing is written while the sort type is
	/// ALL.
	/// </summary>
	public void SetData(ItemScrollManager.ITEM_DATA scrollItemData)
	{
		if(WeaponProductionUIControl.PART_SORT_TYPE.ALL == currentSortType) return;
		
		// index : 라인 전체 기준의 인덱스 번호 
		int index = scrollItemData.index; 
		GameObject item = scrollItemData.item;
		
		// Row index 2 covers list positions 8 to 11, written to columns i % 4 = 0 to 3; positions
		// past the group's end become empty slots.
		for (int i = (index) * numItemsPerLine; i < (index + 1) * numItemsPerLine; i += 1) {
			
			// 현재 아이템 목록에 존재하거나
			if (partItemList.ContainsKey(currentSortType)) {
				//partItemList가 지정되어있는 currentSortType이 있으며
				if (partItemList [currentSortType].Count > i) {
					item.GetComponent<WPPartLine>().SetData( i % numItemsPerLine, partItemList [currentSortType] [i] );
					continue;
				}
			}

			// 현재 아이템 목록에 존재하지 않는 경우
			item.GetComponent<WPPartLine>().SetData( i % numItemsPerLine );
		}
	}
	
	public void ForceSetData() {
		
		int			forceScrollCount;

		if (partItemList.ContainsKey(currentSortType)){
			forceScrollCount = partItemList[currentSortType].Count; }
		else {
			forceScrollCount = 0;}

		SetTotalItemNum( Mathf.Max ( maxNumOfLinePerScrollLength, forceScrollCount ) );
		
		// Rows the scroll manager is not showing are cleared column by column.
		ArrayList	noDataItem = itemScrollManager.GetNoShownItem();
		
		for( int index = 0; index < noDataItem.Count; index += 1) {
			// Null이 아니면
			if(null != noDataItem[index]) 
			{
				GameObject go = noDataItem[index] as GameObject;
				WPPartLine line = go.GetComponent<WPPartLine>();
				
				for (int slotIndex = 0; slotIndex < numItemsPerLine; slotIndex += 1) {
					line.SetData( slotIndex );
				}
			}
		}
		
		int	lineIndex = 0;
		
		Dictionary<int, GameObject>	dic = itemScrollManager.GetShownItem();
		
		// lineIndex counts shown rows in the dictionary's enumeration order rather than by key, so
		// the n-th enumerated row gets list positions n*4 to n*4+3.
		foreach (KeyValuePair<int, GameObject> keys in dic) {
			if (null != keys.Value) {
				WPPartLine	line = keys.Value.GetComponent<WPPartLine>();
				
				for( int i = lineIndex * numItemsPerLine; i < (lineIndex + 1) * numItemsPerLine; i += 1) {
					
					int lindeItemIndex = i % numItemsPerLine; 
					
					// 현재 아이템 목록에 존재하거나
					if (partItemList.ContainsKey(currentSortType)) {
						//partItemList가 지정되어있는 currentSortType이 있으며
						if (partItemList [currentSortType].Count > i) {
							// A null entry in the group is shown as an empty slot.
							if (partItemList [currentSortType] [i] != null) {// 그리고 부품이 존재하는 경우					
								line.SetData( lindeItemIndex, partItemList [currentSortType] [i] );
								continue;
							}
						}
					}

					// 현재 아이템 목록에 존재하지 않는 경우
					line.SetData( lindeItemIndex );
				}
			}
			
			// Advances even for a null row so later rows keep their positions.
			lineIndex += 1;
		}
	}
	
	public void ChageSortType(WeaponProductionUIControl.PART_SORT_TYPE sortType) {
		Debug.Log ("PartList sort type : " + sortType + " / previous : " + currentSortType);
		// Redraws at once through ForceSetData, whether or not ScrollMangerReady has run.
		currentSortType = sortType;
		
		ForceSetData();
	}
	
	public void TouchItem(GameObject sender) {
		WPPartSlot		slot = sender.GetComponent<WPPartSlot>();
	}
	
	public void TouchPartItem(GameObject sender, CommonItem item) {
		
		// Empty slots pass null, which leaves the current selection unchanged.
		if(null == item) return;
		
		selectedItem = item;
		productionUIControl.SelectPartItem(item);
	}
	
	public void SetSelectionMarkPos(Transform parent) {
		Debug.Log("PartList selection mark : " + parent.name);
		// The mark is created from the prefab on first use, then reused: shown, reparented under
		// the touched slot and centred on it.
		if (null == selectionMark) {
			selectionMark = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load
				(CONSTANTS.PREFAB_ITEM_SELECTION_MARK, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		}
		
		selectionMark.SetActive(true);
		
		selectionMark.transform.parent = parent;
		selectionMark.transform.localScale = Vector3.one;
		selectionMark.transform.localPosition = new Vector3(0f, 0f, 0f);

	}
}
