/*
 * Builds a horizontal row of slotNum inventory slots at Awake and wires each slot's click to
 * TouchItem and its drag to the MyHome draggable camera. SetData fills one slot and remembers its
 * item, and touches are handed on to the InventoryItemListManager found on GlobalUICamera.
 */
using UnityEngine;

public class InventoryItemLine : MonoBehaviour {

	public GameObject itemPrefab;
	public int slotNum = 6;
	public float itemW = 55f;
	public float itemGap = 14f;

	private GameObject[] items;
	private CommonItem[] itemDatas;

	private InventoryItemListManager itemListManager;

	void Awake(){
		// slotNum must be set before Awake, since both arrays are sized once here.
		items = new GameObject[slotNum];
		itemDatas = new CommonItem[slotNum];
		float startX = 7f;
		var globalUICamera = GameObject.Find("GlobalUICamera");
		UIDraggableCamera inventoryDraggableCamera = globalUICamera.transform.FindChild("MyHome").GetComponent<UIDraggableCamera>();
		itemListManager = globalUICamera.GetComponent<InventoryItemListManager>();
		for(int i=0; i<slotNum; i+=1){
			// With the defaults each slot sits 69 units to the right of the previous one, so slot
			// 5 is at x = 352.
			var pos = new Vector3( startX+(itemW+itemGap)*i, 0, 0 );
			items[i] = Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			items[i].transform.parent = transform;
			items[i].transform.localScale = Vector3.one;
			items[i].transform.localPosition = pos;
			// Naming each slot by its index lets the touch handler tell which slot sent the click.
			items[i].name = i.ToString();
			items[i].GetComponent<InventoryItemSlot>().SetOnClickFunction(gameObject, "TouchItem", true);
			items[i].GetComponent<InventoryItemSlot>().AddDragCameraComponent(inventoryDraggableCamera);
		}
	}

	/// <summary>
	/// The index must be between 0 and slotNum minus 1, and a null item leaves that slot empty.
	/// </summary>
	public void SetData(int index, CommonItem item = null, bool isNewItem = false, bool isAddSlot = false, bool isBlankSlot = false){
		itemDatas[index] = item;
		items[index].GetComponent<InventoryItemSlot>().SetData(item, isNewItem, isAddSlot, isBlankSlot);
	}
	public void TouchItem(GameObject sender){
		AbstractSingleton<Logger>.Instance.DE_LOG("Touch item :" + sender.name);
		itemListManager.TouchItem(sender);
	}

	public GameObject GetItem(int index){
		return items[index];
	}
}
