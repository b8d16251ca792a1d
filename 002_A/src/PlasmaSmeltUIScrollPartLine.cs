/*
 * Builds one row of clickable item slots inside a scrolling list and passes slot taps on to the
 * scroll manager. Awake creates the slots and names each one by its index. Start hooks them to the
 * drag camera. SetData fills a slot from the manager's item list. TouchPartItem turns a tapped
 * slot's name back into its index to look up the stored item.
 */
using UnityEngine;

public class PlasmaSmeltUIScrollPartLine : MonoBehaviour 
{
	public int 		slotNum 	= 4;
	public float 	itemW 		= 110.0f;
	public float	itemGap 	= 0.0f;

	private GameObject[]		m_itemObj;
	private CommonItem[]		m_itemInfo;

	private PlasmaSmeltUIControl m_plasmaSmeltUIControl;
	private PlasmaSmeltUIScrollPartManager	m_plasmaSmeltUIScrollPartManager;

	private void Awake()
	{
		var itemObj = ResourceManager.Instance.Load( CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false ) as GameObject;

		m_itemObj 	= new GameObject[slotNum];
		m_itemInfo 	= new CommonItem[slotNum];

		var startPosX 	= 0.0f;
		for (int i = 0; i < slotNum; i += 1)
		{
			// Slots are laid out left to right. With slotNum 4, itemW 110 and itemGap 0, they sit
			// at x = 0, 110, 220 and 330.
			var itemPos = new Vector3( startPosX + ((itemW + itemGap) * i), 0.0f, 0.0f );
			m_itemObj[i] = GameObject.Instantiate( itemObj, Vector3.zero, Quaternion.identity ) as GameObject;
			m_itemObj[i].transform.parent 			= transform; 
			m_itemObj[i].transform.localScale 		= Vector3.one; 
			m_itemObj[i].transform.localPosition 	= itemPos; 
			
			m_itemObj[i].GetComponent<CommonUIItemSlot>().SetOnClickFunction( this.gameObject, "TouchPartItem" );
			// TouchPartItem parses this name back into the slot index, so renaming the slot breaks
			// the item lookup.
			m_itemObj[i].name = i.ToString();
		}
	}

	public void Start()
	{
		for (int i = 0; i < m_itemObj.Length; i += 1)
		{
			var dragCamera = m_itemObj[i].GetComponent<UIDragCamera>();
			
			//	없으면 추가
			if (null == dragCamera)
			{
				dragCamera = m_itemObj[i].AddComponent<UIDragCamera>();
			}

			//	카메라 참조 설정
			dragCamera.draggableCamera = this.gameObject.GetComponent<UIDragCamera>().draggableCamera;
		}
	}

	public void SetManager( PlasmaSmeltUIScrollPartManager val )
	{
		m_plasmaSmeltUIScrollPartManager = val;
	}

	public void SetData( int index, CommonItem item = null, PlasmaSmeltUIScrollPartManager manager = null, bool isDimmed = false )
	{
		// Each call replaces the manager, so passing null stops taps on every slot in this row
		// from being passed on.
		m_plasmaSmeltUIScrollPartManager	= manager;

		m_itemInfo[index] 					= item;
		var itemSlot 						= m_itemObj[index].GetComponent<CommonUIItemSlot>();
		
		if (null != item) Logger.Instance.DE_LOG( "[PlasmaSmeltUIScrollPartLine.setData] item id=" + item.itemid + "\t isDimmed=" + isDimmed ); 
		
		if (null != item)
		{
			itemSlot.SetItemSlot( item, false, true, false, false, true );
		}
		else
		{
			itemSlot.SetEmptyItemSlot();
		}
		
		itemSlot.SetFromToItemPopup( isDimmed );		
	}

	public void TouchPartItem( GameObject sender )
	{
		Logger.Instance.DE_LOG( "[PlasmaSmeltUIScrollPartLine.TouchPartItem] target name=" + sender.name );

		//	상위 Manager 의 핸들러 함수 호출
		if (null != m_plasmaSmeltUIScrollPartManager)
		{
			// The item comes from the last SetData call for this slot index, and an empty slot
			// holds null.
			m_plasmaSmeltUIScrollPartManager.TouchPartItem( sender, m_itemInfo[int.Parse(sender.name)] );
		}
	}

	public GameObject GetSlotPart( int slotIndex )
	{
		return m_itemObj[slotIndex];
	}
}
