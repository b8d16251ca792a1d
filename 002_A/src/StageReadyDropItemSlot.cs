/*
 * Builds an item slot from a prefab under the AtlasSlot child and gives it this object's drag
 * camera, so dragging the slot moves the same view.
 */
using UnityEngine;

public class StageReadyDropItemSlot : MonoBehaviour
{
	CommonUIItemSlot ItemSlot = null;
	
	void Awake()
	{
		GameObject slotObj = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_ITEM_SLOT , typeof(GameObject)) ) as GameObject;
		slotObj.transform.parent = gameObject.transform.FindChild( "AtlasSlot" );
		slotObj.transform.localPosition = Vector3.zero;
		slotObj.transform.localScale = Vector3.one;
		
		ItemSlot = slotObj.GetComponent< CommonUIItemSlot >();
		
		
	}
	
	void Start()
	{
		UIDragCamera uiDC = ( ItemSlot.gameObject.GetComponent< UIDragCamera >() );
		
		if( null == uiDC )
		{
			uiDC = ( ItemSlot.gameObject.AddComponent< UIDragCamera >() );
			
		}
		
		// Start runs after Awake, so ItemSlot is already set; the camera comes from this object's
		// own UIDragCamera.
		uiDC.draggableCamera = gameObject.GetComponent< UIDragCamera >().draggableCamera;
		
	}
	
	public CommonUIItemSlot GetItemSlot()
	{
		return ItemSlot;
	}
}
