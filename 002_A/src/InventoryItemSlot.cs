/*
 * Wraps a shared item slot prefab so one inventory position can show an item, an add slot or an
 * empty place. Awake builds the inner slot under this object, and the other methods pass data,
 * click handling and camera dragging on to it.
 */
using UnityEngine;

public class InventoryItemSlot : MonoBehaviour {

	//슬롯 안에 들어가는 아이템 Slot.
	CommonUIItemSlot commonUI;

	void Awake () {
		// The inner slot is made here, so every other method needs Awake to have run first.
		GameObject itemSlotGO = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false) as GameObject) as GameObject;
		itemSlotGO.transform.parent = this.transform;
		itemSlotGO.transform.localScale = Vector3.one;
		itemSlotGO.transform.localPosition = new Vector3(0f, 0f, 0f);
		commonUI = itemSlotGO.GetComponent<CommonUIItemSlot>();
		// Starts out empty until SetData gives it content.
		commonUI.SetEmptyItemSlot(true, false, string.Empty);
	}
	
	public void SetData(CommonItem item=null, bool isSelectSlot = false, bool isAddSlot = false, bool isEmpty = false)
	{
		if (item != null)
		{
			commonUI.SetItemSlot(item, false, false, false, false, false);
			commonUI.ShowSelectionMart(isSelectSlot);
		}
		else if (isAddSlot)
		{
			// The add-slot and empty cases make the same call, since isAddSlot is true here.
			commonUI.SetEmptyItemSlot(false, isAddSlot, string.Empty);
		}
		else if (isEmpty)
		{
			commonUI.SetEmptyItemSlot(false, true, string.Empty);
		}
		else
		{
			commonUI.SetEmptyItemSlot(false, false, string.Empty);
		}
	}

	public void SetOnClickFunction (GameObject receiver, string functionName, bool isScalingBtn = true)
	{
		// The object handed to the click handler then carries this object's name.
		commonUI.name = this.gameObject.name;
		commonUI.SetOnClickFunction (receiver, functionName, isScalingBtn);
	}
	
	public void AddDragCameraComponent(UIDraggableCamera uiDraggableCamera)
	{
		// Lets a drag that starts on the slot move the given draggable camera.
		UIDragCamera uiDragCamera = commonUI.gameObject.AddComponent<UIDragCamera>();
		uiDragCamera.draggableCamera = uiDraggableCamera;
	}	
}
