/*
 * Builds one horizontal row of clickable item slots inside the part list and forwards clicks to
 * the WPPartListManager on the PartListRoot object. Awake creates the slots, SetData fills or
 * empties one slot by column index, and each slot's GameObject name holds its column so a click
 * can be mapped back to the stored item.
 */
using UnityEngine;

public class WPPartLine : MonoBehaviour {
	public int		slotNum = 4;
	public GameObject itemPrefab;
	public float	itemW = 0.0f;
	public float	itemGap = 0.0f;

	private GameObject[]			partSlot;
	private CommonItem[]			itemList;
	
	private WPPartListManager		partListManager;
	
	void Awake () 
	{
		partSlot = new GameObject[slotNum];
		itemList = new CommonItem[slotNum];
		
		float	startPosX = -382;
		
		GameObject	scrollViewObject = GameObject.Find("PartListRoot");
		UIDraggableCamera	dragCamera = scrollViewObject.transform.FindChild("Content").GetComponent<UIDraggableCamera>();
		partListManager = scrollViewObject.GetComponent<WPPartListManager>();
		
		for (int i = 0; i < slotNum; i += 1) {
			// Slot i sits at x = -382 + (itemW + itemGap) * i; with itemW 100 and itemGap 10, slot
			// 2 lands at x = -162.
			Vector3	pos = new Vector3(startPosX + (itemW + itemGap) * i, 0f, 0f);
			partSlot[i] = Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			partSlot[i].transform.parent = transform;
			partSlot[i].transform.localScale = Vector3.one;
			partSlot[i].transform.localPosition = pos;
			partSlot[i].GetComponent<CommonUIItemSlot>().SetOnClickFunction(gameObject, "TouchPartItem", true);
			
			partSlot[i].name = i.ToString();
			// Lets a drag that starts on a slot scroll the list's draggable camera.
			UIDragCamera	uiDragCamera = partSlot[i].AddComponent<UIDragCamera>();
			uiDragCamera.draggableCamera = dragCamera;
		}
	}
	
	public void SetData(int index, CommonItem item = null) 
	{
		itemList[index] = item;
		
		if(null != item) {
			GameDB.Items itemInfo;
			bool		isExist = AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemInfo);
			partSlot[index].GetComponent<CommonUIItemSlot>().SetItemSlot(itemInfo, false, item.count, 
				false, false, false, false, false);
		}
		else {
			partSlot[index].GetComponent<CommonUIItemSlot>().SetEmptyItemSlot(true, true, string.Empty);
		}
	}
	
	public void TouchPartItem(GameObject sender) {
		// The sender's name is the column index set in Awake; an empty column passes null, which
		// the manager ignores.
		partListManager.TouchPartItem( sender, itemList[int.Parse(sender.name)] );
	}
	
	public GameObject GetSelectSlotGameObject(int slotIndex) {
		return partSlot[slotIndex];
	}
}
