using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class ItemScrollManager : MonoBehaviour {
	// MEMBER ---------------------------
	public Camera viewportCamera;
	public UICamera uiCamera;	
	/** 마스터 스크롤 뷰에서 보여줄 아이템 프리팹 */
	public GameObject itemPrefab;
	/** 스크롤 영역 크기에 맞게 포진 배치할 배경 게임 오브젝트 */
	public GameObject planeObject;
	/** 보여줄 아이템 가로 크기 */
	public int cellWidth;
	/** 보여줄 아이템 세로 크기 */
	public int cellHeight;
	/** 가로 스크롤 여부 */
	public bool isHorizontal;
	/** 스크롤할수 있는 활성화된 영역 게임 오브젝트 */
	public GameObject scrollArea;
	/** 스크롤 활성화 영역의 가로 크기(월드 기준 단위) */
	public float scrollAreaW;
	/** 스크롤 활성화 영역의 세로 크기(월드 기준 단위) */
	public float scrollAreaH;	
	/** 보여줄 아이템의 초기 좌표(상/좌 기준) */
	public Vector2 itemStartPos = Vector2.zero;
	/** 배경 플레인 태두리를 침범하지 않고 여백발생을 처리해준다. */
	public Vector2 planeMargin = Vector2.zero;
	/** 보여줄 아이템을 담을 부모 게임 오브젝트 */
	public GameObject gridObject;
	/** 초기 카메라 좌표 */
	public Vector3 initCamPos;
	// PRIVATE --------------------------
	/** 스크롤 카메라의 초기 좌표 값 */
	private float initCamValue = 0f;
	/** 사용하지 않는 아이템을 보관하는 리스트 */
	private ArrayList NoUsedItemList;
	/** 현재시점에 표시되는 아이템 수 */
	private int shownItemNumOnViewPort;
	/** 보여주려는 아이템 숫자 */
	private int totalItemCount;
	/** 현재 보여지는 처음 인덱스 */
	private int showItemStartIndex = -999;
	/** 현재 보여지는 마지막 인덱스 */
	private int showItemEndIndex = -999;
	/** NGUI 월드 기준 화면 스케일 값 */
	private float scaleWithNGUIWorld = 0;
	/** 현재시점에 표시되는 아이템 리스트 */
	private Dictionary<int, GameObject> UsedItemHashList;	

	public Dictionary<int, GameObject> GetUsedItemList() {
		return UsedItemHashList;
	}

	void Awake() {
		showItemStartIndex = -999;
		showItemEndIndex = -999;
		// CELL 배치할 적당한 사이즈 계산
		shownItemNumOnViewPort = (isHorizontal) ? (Mathf.CeilToInt(scrollAreaW / cellWidth)) : (Mathf.CeilToInt(scrollAreaH / cellHeight));
		if(null == uiCamera) {
			uiCamera = viewportCamera.GetComponent<UICamera>();
		}
		// The extra padding slots cover the cells that are partly visible at both edges during a
		// scroll.
		int createCellCount = shownItemNumOnViewPort + NGUIConst.PADDING_ITEM_NUM;
		NoUsedItemList = new ArrayList();
		UsedItemHashList = new Dictionary<int, GameObject>();
		for (int i = NGUIConst.INIT_NUM; i < createCellCount; i += NGUIConst.ANOTHER_NUM) {
			// REUSE를 고려 미리 배치해줌
			GameObject tempCell = CreateNewItem();
			NoUsedItemList.Add(tempCell);
		}
		//------------------------------------------------------
		// 뷰포트 카메라의 포지션값 게산 
		float currScreenW = Screen.width, currScreenH = Screen.height;
		float[] ratio = { (currScreenW / NGUIConst.ORIGIN_SCREEN_WIDTH), (currScreenH / NGUIConst.ORIGIN_SCREEN_HEIGHT) };
		// 영역비교
		if((( currScreenW / currScreenH ) <= NGUIConst.STANDARD_AREA_RATIO) ){
			// 화면 비율이 기준 비율 이하인 경우
			scaleWithNGUIWorld = Mathf.Min(ratio[NGUIConst.WIDTH], ratio[NGUIConst.HEIGHT]);
		} else {
			// 화면 비율이 기준 비율보다 큰 경우
			scaleWithNGUIWorld = Mathf.Max(ratio[NGUIConst.WIDTH], ratio[NGUIConst.HEIGHT]);
		}
		float viewPortPositionX = viewportCamera.transform.localPosition.x * scaleWithNGUIWorld;
		float viewPortPositionY = viewportCamera.transform.localPosition.y * scaleWithNGUIWorld;
		initCamPos = viewportCamera.transform.localPosition;
		initCamValue = (isHorizontal) ? (initCamPos.x) : (initCamPos.y);
	}

  void Start() {
    SendMessage(TGWClientMessages.INIT_ITEM_SCROLLVIEW);
  }

	public void ResetItemScrollPos() {
		// 만일 아이템들이 스크롤하고 있는 중이라면, SpringPosition 때문에 이내 아파 멈칫한다.
		SpringPosition scrollMotionController = viewportCamera.GetComponent<SpringPosition>();
		// The spring is stopped first; otherwise it would keep moving the camera after the reset.
		if(null != scrollMotionController) {
			if(scrollMotionController.enabled) {
				scrollMotionController.enabled = NGUIConst.COMPONENT_OFF;
			}
		}
		viewportCamera.transform.localPosition = initCamPos;
	}

	private void ItemVisual(Transform obj, bool isShowItem) {
		// Slots are hidden by setting their scale to zero rather than deactivating them, so their
		// components keep running.
		Vector3 itemScaleVal = (isShowItem) ? (Vector3.one) : (Vector3.zero);
		if(obj.localScale != itemScaleVal) {
			obj.localScale = itemScaleVal;
		}
	}	

	// PUBLIC -----------------------------
	// 출력 및 지원정보 설정
	public void SetTotalItem(int totalItem, bool isRefresh = true) {
		// A refresh returns every slot to the pool and resets the range to -999, so the next
		// LateUpdate fills the view from scratch at the start position.
		if (true == isRefresh){
			if(null != UsedItemHashList) {
				foreach(KeyValuePair<int, GameObject> item in UsedItemHashList) {
					if(item.Value != null) {
						DeleteItem(item.Value);
					}
				}
				UsedItemHashList.Clear();
			}
			// 초기화
			showItemStartIndex = -999;
			showItemEndIndex = -999;
			ResetItemScrollPos();
		}
		// 보여줄 아이템의 갯수 설정
		totalItemCount = totalItem;
		// 배경 플레인의 실제 크기 조정
		UISprite uiPlaneObject = NGUITools.FindInParents<UISprite>(planeObject);
		// The background covers every item along the scroll axis plus the start offset and margin,
		// so it does not depend on the number of pooled slots.
		uiPlaneObject.width  = (isHorizontal) ? (totalItemCount * cellWidth + (int)itemStartPos.x) : (cellWidth); 
		uiPlaneObject.width += (int)planeMargin.x;
		uiPlaneObject.height = (isHorizontal) ? (cellHeight) : (totalItemCount * cellHeight + (int)itemStartPos.y);
		uiPlaneObject.height += (int)planeMargin.y;
		planeObject.transform.localPosition = new Vector3(0, 0, 1f);
		// 기본 스크롤 모션 제어 스크립트를 LIMIT 지원 제어 스크립트로 갱신
		UIDraggableCamera viewCameraDrag = NGUITools.FindInParents<UIDraggableCamera>(viewportCamera.gameObject);
		// When every item fits in the view, drag is turned off on both axes. Otherwise only the
		// scroll axis can be dragged.
		if (totalItemCount < shownItemNumOnViewPort) {
			viewCameraDrag.scale = Vector2.zero;
		} else {
			viewCameraDrag.scale = new Vector2((isHorizontal) ? NGUIConst.SCROLL_AXIS_ONLY_X : NGUIConst.SCROLL_AXIS_NONE, (isHorizontal) ? NGUIConst.SCROLL_AXIS_NONE : NGUIConst.SCROLL_AXIS_ONLY_Y);
		}
	}
	private GameObject CreateNewItem() {
		GameObject cell = Instantiate(itemPrefab) as GameObject;
		cell.transform.parent = gridObject.transform;		
		cell.layer = gridObject.layer;
		cell.transform.localScale = new Vector3(NGUIConst.INIT_SCALE_NUM, NGUIConst.INIT_SCALE_NUM, NGUIConst.INIT_SCALE_NUM);
		cell.transform.localPosition = new Vector3(NGUIConst.INIT_POSITION, NGUIConst.INIT_POSITION, NGUIConst.INIT_POSITION);
		if(cell.activeSelf) {
			ItemVisual(cell.transform, NGUIConst.COMPONENT_OFF);
		}
		UIDragCamera cellDrag = cell.GetComponent<UIDragCamera>();
		if(null == cellDrag) {
			cellDrag = cell.AddComponent<UIDragCamera>();			
		}
		cellDrag.draggableCamera = viewportCamera.GetComponent<UIDraggableCamera>();			
    return cell;
	}
	// 아이템 반환(미사용 리스트에 보관하여 재사용)
	// TIP :: MEMORY FREE를 한다쳐도 메모리에 계속 잡히는 불쌍한 녀석들이기에 실제 한 시점에서 10여개 내외의 아이템만 생성되는 것으로 유지 제어
	private void DeleteItem(GameObject item) {
		if(item != null) {
			ItemVisual(item.transform, NGUIConst.COMPONENT_OFF);
			// A returned slot is pushed back on z so it sits behind the shown items.
			item.transform.localPosition = new Vector3(itemStartPos.x, itemStartPos.y, 15f);
			var tempCell = NoUsedItemList.Add(item);			
		}
	}
	private GameObject GetNewItem() {
		// This takes from the front of the pool. An empty pool is logged and null is returned, and
		// ShowPartialItem then skips that index.
		if(NoUsedItemList.Count > NGUIConst.NULL_ITEM) {
			// 아이템 재활용(재사용)
			GameObject cell = NoUsedItemList[NGUIConst.NULL_ITEM] as GameObject;
			ItemVisual(cell.transform, NGUIConst.COMPONENT_ON);
			NoUsedItemList.RemoveAt(NGUIConst.NULL_ITEM);
			return cell;
		} else {
			AbstractSingleton<Logger>.Instance.LOG_ERROR("ItemScrollView can't get a new item.");
		}
		return null;
	}
	// 아이템 수 감소시 호출
	private void HidePartialItem(int removeStartIndex, int removeEndIndex) {
		for (int cellIndex = removeStartIndex; cellIndex <= removeEndIndex; cellIndex += NGUIConst.ANOTHER_NUM) {
			GameObject itemObject = null;
			bool isFind = UsedItemHashList.TryGetValue(cellIndex, out itemObject);
			if(isFind) {
				DeleteItem(itemObject);
				// The key stays in the map with a null value, which is why RefreshItem and
				// SetTotalItem can meet null entries.
				UsedItemHashList[cellIndex] = null;
			}
		}
	}
	// 아이템을 생성하여 배치 실행(REUSE를 위해 내부에서 GETNEWITEM을 통해 미사용 아이템 얻음)
	private void ShowPartialItem(int showStartIndex, int showEndIndex) {
		for (int cellIndex = showStartIndex; cellIndex <= showEndIndex; cellIndex += NGUIConst.ANOTHER_NUM) {
			GameObject itemObject = GetNewItem();
			if (null != itemObject) {
				Transform newItem = itemObject.transform;
				newItem.localPosition = (isHorizontal) ? 
					(new Vector3(cellWidth * cellIndex + itemStartPos.x, itemStartPos.y, NGUIConst.INIT_POSITION)) :
					(new Vector3(itemStartPos.x, -(cellHeight * cellIndex + itemStartPos.y), NGUIConst.INIT_POSITION));
				itemObject.transform.localScale = new Vector3(NGUIConst.ORIGIN_SCALE_NUM, NGUIConst.ORIGIN_SCALE_NUM, NGUIConst.ORIGIN_SCALE_NUM);
				// The receiver fills the slot for this index. Having no receiver is allowed.
				SendMessage(TGWClientMessages.SHOW_ITEM_SCROLLVIEW, new ITEM_DATA(cellIndex, itemObject), SendMessageOptions.DontRequireReceiver);
				UsedItemHashList[cellIndex] = itemObject;
			}
		}
	}
	//  최신 get 아이템 리스트
	public void RefreshItem() {
		if(UsedItemHashList == null) {
			return;
		}
		foreach(KeyValuePair<int, GameObject> data in UsedItemHashList) {
			// Every shown slot is sent again so the receiver can redraw it; entries left null by
			// HidePartialItem are not shown and are skipped.
			if(data.Value != null) {
				SendMessage(TGWClientMessages.SHOW_ITEM_SCROLLVIEW, new ITEM_DATA(data.Key, data.Value), SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	// OVERRIDE -------------------------
	void Update() {
	}
	private void LateUpdate() {
		//ViewCamera의 위치에 따라 현재 시점에 보여져야하는 Item 들에 대한 처리.	
		int viewItemStartIndex = NGUIConst.NULL_ITEM;		
		if(isHorizontal) {
			float viewItemStartPosX = viewportCamera.transform.localPosition.x - initCamValue;
			// The camera offset from its start position is divided by the cell pitch scaled to
			// screen size. For example, with an offset of 250, cellWidth 100, itemStartPos.x 0 and
			// a scale of 1, the first visible index is 2.
			viewItemStartIndex = (int)Mathf.Floor(viewItemStartPosX / ((cellWidth + itemStartPos.x) * scaleWithNGUIWorld));
		} else {
			float viewItemStartPosY = initCamValue - viewportCamera.transform.localPosition.y;
			viewItemStartIndex = (int)Mathf.Floor(viewItemStartPosY / ((cellHeight + itemStartPos.y)  * scaleWithNGUIWorld));
		}
		// A camera pulled back past its start gives a negative index, so it is clamped to the
		// first item.
		viewItemStartIndex = Mathf.Max(NGUIConst.NULL_ITEM, viewItemStartIndex);
		// The end index is capped by the item count, so an empty or short list gives a small or
		// negative range and no slot is filled.
		int viewItemEndIndex = Mathf.Min(viewItemStartIndex + shownItemNumOnViewPort, totalItemCount - NGUIConst.UPPER_STANDARD_NUM);
		// Nothing changes while the visible index range is unchanged, so slots are only moved when
		// a cell boundary is crossed.
		if (showItemStartIndex == viewItemStartIndex && showItemEndIndex == viewItemEndIndex) {
			// 스크롤 동작 중일지라도 보여질 아이템들의 인덱스가 변하지 않는 경우.
			return;
		}		
		// When the new range shares no index with the old one, every shown slot goes back to the
		// pool before new ones are taken, so the pool never needs more than one screenful plus
		// padding. On the first frame both old indices are -999, so the whole view is filled.
		if (showItemStartIndex > viewItemEndIndex || showItemEndIndex < viewItemStartIndex) {
			// 새로 보여져야할 Item들이 기존의 Item들과 하나도 겹치지 않을 경우. -> REUSE를 위해 기존 삭제, 신규 생성하여 배치.
			HidePartialItem(showItemStartIndex, showItemEndIndex);
			ShowPartialItem(viewItemStartIndex, viewItemEndIndex);
		} else if (viewItemStartIndex < showItemStartIndex) {
			// 기존에 보여지던 Item들보다 윗쪽 Item들을 MASTER 스크롤 뷰에서 보여줘야할 경우.
			HidePartialItem(viewItemEndIndex + NGUIConst.INDEX_MINUS, showItemEndIndex);
			ShowPartialItem(viewItemStartIndex, showItemStartIndex - NGUIConst.INDEX_MINUS);
		} else if (viewItemStartIndex > showItemStartIndex) {
			// 기존에 보여지던 Item들보다 아래쪽 Item들을 MASTER 스크롤 뷰에서 보여줘야할 경우.
			HidePartialItem(showItemStartIndex, viewItemStartIndex - NGUIConst.INDEX_MINUS);
			ShowPartialItem(showItemEndIndex + NGUIConst.INDEX_PLUS, viewItemEndIndex);
		} else if (viewItemEndIndex > showItemEndIndex) {
			ShowPartialItem(showItemEndIndex + NGUIConst.INDEX_PLUS, viewItemEndIndex);
		} else if (viewItemEndIndex < showItemEndIndex) {
			HidePartialItem(viewItemEndIndex + NGUIConst.INDEX_PLUS, showItemEndIndex);
		}
		showItemStartIndex = viewItemStartIndex;
		showItemEndIndex = viewItemEndIndex;
		if (showItemEndIndex == (totalItemCount - NGUIConst.INIT_NPC_CNT)) {
			// 가장 마지막 Item이 화면에 보여지는 경우, MASTER 스크롤 뷰에 끝까지 도달했음을 알림.
			SendMessage(TGWClientMessages.MASTER_SCROLLVIEW_REACH_END
					, NGUIConst.COMPONENT_ON, SendMessageOptions.DontRequireReceiver);
		}

	}	
	 public Dictionary<int, GameObject> GetShownItem() {
	   return UsedItemHashList;
	 }
	 public ArrayList GetNoShownItem() {
	   return NoUsedItemList;
	 }	
	// 이벤트
	public void EventEnableCamera(bool enable) {
		if(null != viewportCamera) {
			if(viewportCamera.enabled != enable) {
				viewportCamera.enabled = enable;
			}
		}
		if(null != uiCamera) {
			if(uiCamera.enabled != enable) {
				uiCamera.enabled = enable;
			}
		}
	}

	// EVENT ----------------------------
	public struct ITEM_DATA {
		public int index;
		public GameObject item;

		public ITEM_DATA(int i, GameObject obj) {
			index = i;
			item = obj;
		}
	}	
}
