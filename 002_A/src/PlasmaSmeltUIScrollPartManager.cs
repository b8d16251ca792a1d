/*
 * Holds the full item list for a row-based scroll view and feeds it, row by row, to
 * PlasmaSmeltUIScrollPartLine objects shown by the ItemScrollManager on the same object. Items are
 * queued with SetItem, then ScrollMangerReady or SetTotalItemNum sizes the list in rows, and the
 * scroll manager calls SetData for each visible row. Taps come back through TouchPartItem, which
 * records the selection and calls the registered callbacks. One shared selection mark object is
 * moved onto whichever slot holds the selected item. When a select-only item is set, it limits
 * taps to that single item and marks its slot with a guide point.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlasmaSmeltUIScrollPartManager : MonoBehaviour
{
	private int m_slotTotalLine;
	private int	m_slotNumInLine		= 4;
	private int	m_slotNumMin		= 16;

	private ItemScrollManager			m_itemScrollManager;

	private GameObject					m_selectedObj;
	
	/// <summary>
	/// These are parallel lists: entry i of m_isDimmedInfoList belongs to entry i of
	/// m_itemInfoList, so the two are added to and cleared together.
	/// </summary>
	private List<CommonItem>			m_itemInfoList 			= new List<CommonItem>();
	private List<bool>					m_isDimmedInfoList 		= new List<bool>();
	
	private CommonItem					m_selectedItem;
	private CommonItem					m_selectOnlyItem;

	private CallbackHandler				m_selectItemCallback;
	private CallbackHandler				m_selectItemCallback_SelectOnlyItem;

	private Transform					m_touchedTransform;

	private void Awake()
	{
		m_itemScrollManager = GetComponent<ItemScrollManager>();
	}

	public void RefreshShownItems()
	{
		Dictionary<int,GameObject>	dic = m_itemScrollManager.GetShownItem();
		foreach (var pair in dic)
		{
			if (null == pair.Value) continue;

			CommonUIItemSlot[] slots = pair.Value.GetComponentsInChildren<CommonUIItemSlot>();
			if (null != slots)
			{
				for (var i = 0; i < slots.Length; i++)
				{
					slots[i].SetEnableAnimal( true );
				}
			}
		}
	}

	public void SetSelectedItem( CommonItem selectedItem )
	{
		m_selectedItem = selectedItem;

		if (null == m_itemScrollManager) return;

		if (null == m_selectedItem)
		{
			if (null != m_selectedObj) m_selectedObj.SetActive( false );
			return;
		}

		//	아이템 슬롯 리스트 갱신
		Dictionary<int,GameObject>	dic = m_itemScrollManager.GetShownItem();
		foreach (var pair in dic)
		{
			if (null == pair.Value) continue;

			//	리스트의 slot 을 찾는다.
			foreach (var itemSlot in pair.Value.GetComponentsInChildren<CommonUIItemSlot>())
			{	
				//	선택한 아이템과 같은지 확인
				var item = itemSlot.GetCommonItem();

				if (null != item)
				{
					// A match here needs both slot and uuid to agree, while SetData compares uuid
					// only.
					if ((item.slot == selectedItem.slot) && (item.uuid == selectedItem.uuid))
					{
						SetSelectionMarkPos( itemSlot.transform );
					}
				}
			}
		}
	}

	public void SetItem( CommonItem item, bool dimmed = false )
	{
		GameDB.Items dummy;

		// An item with no GameDB entry is dropped silently and never takes a list position.
		if (false == AbstractSingleton<GameDB>.Instance.GetData( item.itemid, out dummy, MainLoading.Instance.isCreate ))
		{
			return;
		}

		m_itemInfoList.Add( item );
		m_isDimmedInfoList.Add( dimmed );
	}

	public void ScrollMangerReady()
	{
		SetTotalItemNum();
	}

	public void SetTotalItemNum( int num = -1 )
	{
		var itemNum = ((null == m_itemInfoList) ? 0 : m_itemInfoList.Count);

		// The list never drops below m_slotNumMin slots, so empty slots pad the view. With 18
		// items, num is 18 and the row count is ceil(18 / 4) = 5. With 3 items, num is raised to
		// 16, giving 4 rows.
		num = Mathf.Max( m_slotNumMin, ((num == -1) ? itemNum : num) );
		
		m_slotTotalLine = Mathf.CeilToInt((float)num / (float)m_slotNumInLine);
		
		Logger.Instance.DE_LOG( "[PlasmaSmeltUIScrollPartManager.SetTotalItemNum] line total=" + m_slotTotalLine ); 
		
		if (null != m_itemScrollManager)
		{
			m_itemScrollManager.SetTotalItem( m_slotTotalLine, false );
		}
	}

	public void SetSelectOnlyItem( CommonItem item, CallbackHandler handler )
	{
		m_selectOnlyItem = item;

		m_selectItemCallback_SelectOnlyItem = handler;
	}

	public void ResetSelectOnlyItem()
	{
		m_selectOnlyItem = null;

		m_selectItemCallback_SelectOnlyItem = null;
	}

	public bool IsSelectOnlyItem( CommonItem item )
	{
		// The match is by uuid only, and item must be non-null while a select-only item is set.
		return (((null != m_selectOnlyItem) && (m_selectOnlyItem.uuid == item.uuid))) ? true : false;
	}

	public void Clear()
	{
		m_itemInfoList.Clear();
		m_isDimmedInfoList.Clear();

		SetTotalItemNum();

		m_selectedItem = null;
		if (null != m_selectedObj) m_selectedObj.SetActive( false );
	}

	//	스크롤 호출함수
	public void SetData( ItemScrollManager.ITEM_DATA scrollItemData )
	{
		var index  = scrollItemData.index;
		var target = scrollItemData.item;

		// A row index maps to a block of m_slotNumInLine items. Row 2 covers items 8 to 11, shown
		// in pooled slots 0 to 3 through i % 4.
		for(var i = index * m_slotNumInLine; i < (index + 1) * m_slotNumInLine; i += 1)
		{
			var			partScrollComponent	= target.GetComponent<PlasmaSmeltUIScrollPartLine>();
			var 		poolPartIndex  		= i % m_slotNumInLine;
			
			if (null != m_itemInfoList && (m_itemInfoList.Count > i))
			{
				var item = m_itemInfoList[i];
				partScrollComponent.SetData( poolPartIndex, item, this, m_isDimmedInfoList[i] );

				//	선택한 아이템과 같은지 확인
				if (null != m_selectedItem && (item.uuid == m_selectedItem.uuid))
				{
					SetSelectionMarkPos( partScrollComponent.GetSlotPart(poolPartIndex).transform );
				}
				else
				{
					// Slots are found by the index names the line gave them, so "0/check_text" is
					// the check text under the first slot.
					var checkText = scrollItemData.item.transform.FindChild(poolPartIndex.ToString() + "/check_text");
					if (null != checkText) { checkText.gameObject.SetActive( false ); }
				}

				if (null != m_selectOnlyItem)
				{
					var slotObj = partScrollComponent.GetSlotPart(poolPartIndex);

					if (m_selectOnlyItem.uuid == item.uuid)
					{
						Logger.Instance.DE_LOG( "[PlasmaSmeltUIScrollPartManager.SetData] button = " + slotObj.GetInstanceID() );
						// Only the slot of the select-only item stays touchable and gets a guide
						// point. Every other filled slot in the row is made untouchable and its
						// guide point is hidden.
						MainManager.Instance.SetTouchableButton( slotObj, true );
						
						GameObject blinkGO = MainManager.Instance.GetCommonGUIControl().ShowGuidePoint( true, slotObj.transform, true );
					}
					else
					{
						Logger.Instance.DE_LOG( "[PlasmaSmeltUIScrollPartManager.SetData] button = " + slotObj.GetInstanceID() );
						MainManager.Instance.SetTouchableButton( slotObj, false );

						GameObject blinkGO = MainManager.Instance.GetCommonGUIControl().ShowGuidePoint( false, slotObj.transform, true );
					}
				}
			}
			else
			{
				// Positions past the end of the list are shown as empty slots, and TouchPartItem
				// ignores taps on them.
				partScrollComponent.SetData( poolPartIndex, null, this, false );
			}
		}
	}

	public void SetTouchItemCallback( CallbackHandler handler )
	{
		m_selectItemCallback = handler;
	}

	public void SetSelectionMarkTouchedItem()
	{
		if (null != m_touchedTransform)
		{
			SetSelectionMarkPos( m_touchedTransform );
		}

		// The touched transform is used once and then cleared, so a second call without a new tap
		// does nothing.
		m_touchedTransform = null;
	}

	public void TouchPartItem( GameObject sender, CommonItem item )
	{
		//	item 이 없는 슬롯을 선택한 경우 return
		if (null == item)
		{
			return;
		}
		else
		{
			if (null != m_selectOnlyItem && item.uuid != m_selectOnlyItem.uuid)
			{
				Logger.Instance.DE_LOG( "[PlasmaSmeltUIScrollPartManager.TouchPartItem] just able to select one : " + m_selectOnlyItem.itemid );
				return;
			}
			
			//	재선택
			if (null != m_selectedItem)
			{
				// Tapping the item that is already selected returns before any callback, so the
				// selection callbacks fire only when the selection changes.
				if (m_selectedItem.Equals(item))
				{
					return;
				}
			}
			
			m_selectedItem = item;
			// The selection mark is not moved here. SetSelectionMarkTouchedItem moves it later,
			// using this stored transform.
			m_touchedTransform = sender.transform;

			//	상위 컨트롤러에 전달
			if (null != m_selectItemCallback)
			{
				m_selectItemCallback.Callback( item );
			}

			if (null != m_selectItemCallback_SelectOnlyItem)
			{
				// The select-only callback receives false after every accepted tap.
				m_selectItemCallback_SelectOnlyItem.Callback( false );
			}
		}
	}

	public void SetSelectionMarkPos( Transform parent )
	{
		Logger.Instance.DE_LOG( "[PlasmaSmeltUIScrollPartManager.SetSelectionMarkPos] selected object's name=" + parent.name );

		// One mark object is created on first use and then moved under each newly selected slot,
		// so at most one slot shows it at a time.
		if (null == m_selectedObj)
		{
			m_selectedObj = GameObject.Instantiate( AbstractSingleton<ResourceManager>.Instance.Load( CONSTANTS.PREFAB_ITEM_SELECTION_MARK, typeof(GameObject), true, null ), Vector3.zero, Quaternion.identity ) as GameObject;
			m_selectedObj.name = "PlasmaSmeltSelection";
		}

		m_selectedObj.SetActive( true );
		m_selectedObj.transform.parent = parent;
		m_selectedObj.transform.localScale = Vector3.one;
		m_selectedObj.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
	}
}
