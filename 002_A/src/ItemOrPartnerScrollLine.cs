using UnityEngine;

/// <summary>
/// One row of slotNum slots in the scroll list; each slot is an instantiated item-slot prefab whose
/// name is its column index, which TouchItem parses to find the data.
/// </summary>
public class ItemOrPartnerScrollLine : MonoBehaviour
{

	private GameObject[] selfItemObject;                        // 스크롤 리스트의 item object들이 들어있는 배열입니다.
	private CommonUIItemSlot[] itemSlot;						// 스크롤 리스트의 item object중 전체아이템 슬롯들이 들어있는 배열입니다.

	private int[] commonItemData;								// 스크롤 리스트의 item object중 전체아이템 슬롯에서 사용할 데이터입니다.
	private GameDB.ShopPackage[] shopItemData;                  // 스크롤 리스트의 item object중 상품 슬롯에서 사용할 데이터입니다.

	private bool isItem;
	private bool isShop;

	/// <summary>
	/// Read in Awake to size every per-slot array, so it must be set before the object wakes;
	/// changing it later leaves the arrays at the old size.
	/// </summary>
	public int slotNum = 3;                                     // 화면에 보여질 슬롯의 개수 input에서 설정이 가능합니다.

	private float space = 7f;                                   // 전체아이템 슬롯들 끼리의 거리
	private float slotWidth = 118f;                             // 전체아이템 슬롯의 넓이

	// Use this for initialization

	void Awake()
	{
		//화면에 보여질 슬롯오브젝트 생성 및 설정

		GameObject ui = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject)) as GameObject;		// 전체아이템 슬롯을 생성하기 위한 기본 오브젝트 로드

		selfItemObject = new GameObject[slotNum];
		commonItemData = new int[slotNum];
		shopItemData = new GameDB.ShopPackage[slotNum];
		itemSlot = new CommonUIItemSlot[slotNum];

		float adjustXPos = 59.5f;
		for (int i = 0; i < slotNum; i++) {
			// Slots step by slotWidth + space; with the defaults slot 0 sits at x 59.5, slot 1 at
			// 184.5, slot 2 at 309.5.
			Vector3 pos = new Vector3(adjustXPos + (slotWidth + space) * i, 0, 0);

			selfItemObject[i] = Instantiate(ui, Vector3.zero, Quaternion.identity) as GameObject;			// 전체아이템 슬롯 생성후 원하는 위치로 셋팅
			selfItemObject[i].transform.parent = transform;
			selfItemObject[i].transform.localScale = Vector3.one;
			selfItemObject[i].transform.localPosition = pos;
			itemSlot[i] = selfItemObject[i].GetComponent<CommonUIItemSlot>();
			// Taps on any slot come back to TouchItem on this row, with the slot object as sender.
			itemSlot[i].SetOnClickFunction(gameObject, "TouchItem", false);

			// The column index as the name is how TouchItem maps a tapped slot back to its data.
			selfItemObject[i].name = i + "";
		}
	}

	public void Start()
	{
		// Runs after Awake, so every slot exists; each one gets the row's drag camera so dragging
		// on a slot still scrolls the list.
		for (int i = 0; i < selfItemObject.Length; i++) {
			UIDragCamera cam = selfItemObject[i].GetComponent<UIDragCamera>();
			if (null == cam) {
				cam = selfItemObject[i].AddComponent<UIDragCamera>();
			}

			cam.draggableCamera = gameObject.GetComponent<UIDragCamera>().draggableCamera;	// 생성된 스크롤 리스트의 각 item들에게 Camera를 넘겨주는 부분
		}
	}

	/// <summary>
	/// 해당 index의 슬롯을 빈 슬롯으로 셋팅하는 함수.
	/// </summary>
	/// <param name="index">셋팅하고자 하는 인덱스</param>
	public void SetEmptySlot(int index)
	{
		// A zero id marks the slot as empty, so TouchItem ignores taps on it in item or partner
		// mode; in shop mode an empty package's type matches no popup.
		commonItemData[index] = 0;
		shopItemData[index] = new GameDB.ShopPackage();
		itemSlot[index].SetEmptyItemSlot(false, true);
	}

	public void SetData(int index, int id, bool isItem)          // id에 해당하는 아이템 혹은 파트너 데이터를 넘겨받아서 오브젝트에 셋팅하는 함수.
	{
		// The mode flags belong to the whole row, so the last SetData call decides how every slot
		// in it reacts to a tap.
		this.isItem = isItem;
		isShop = false;
		commonItemData[index] = id;
		if (isItem) {
			GameDB.Items itemData;
			if (AbstractSingleton<GameDB>.Instance.GetData(id, out itemData)) {
				itemSlot[index].SetItemSlot(itemData, false, 0, false);
			} else {
				// 기획의도 : 보유하지 않은 보물상자는 수량(?) 표시하지 않는다.
				itemSlot[index].SetEmptyItemSlot(false, true);
			}
		} else if (id == 0) {
			itemSlot[index].SetEmptyItemSlot(false, true);
		} else {
			itemSlot[index].SetPartnerInfo(id, false);
		}
	}

	public void SetData(int index, GameDB.ShopPackage data)          // id에 해당하는 아이템을 넘겨받아서 오브젝트에 셋팅하는 함수.
	{
		isItem = false;
		isShop = true;
		shopItemData[index] = data;

		switch (data.type) {
		case CONSTANTS.FREE_GACHA_POINT:
		case CONSTANTS.POINT:
			itemSlot[index].SetItemSlotCount(data.value, false);
			break;
		case CONSTANTS.PARTNER:
			itemSlot[index].SetPartnerInfo(data.itemID, false);
			break;
		case CONSTANTS.ITEM:
		case CONSTANTS.CONSUME_ITEM:
		case CONSTANTS.FREE_SKILL_TICKET:
		case CONSTANTS.PVP_MEDAL:
		case CONSTANTS.OUTGAME_GACHA:
			GameDB.Items itemData;
			if (AbstractSingleton<GameDB>.Instance.GetData(data.itemID, out itemData)) {
				itemSlot[index].SetItemSlot(itemData, false, data.value, false, false, false, false, false);
			} else {
				// 기획의도 : 보유하지 않은 보물상자는 수량(?) 표시하지 않는다.
				itemSlot[index].SetEmptyItemSlot(false, true);
			}
			break;
		case CONSTANTS.OUTGAME_GACHA_TICKET:
			itemSlot[index].SetTicket(data.value, false);
			break;
		}
	}

	public void TouchItem(GameObject sender)    // 전체 아이템 슬롯을 조작했을때 나타나는 팝업창을 활성화 하는 함수.
	{
		int slot;
		if (!int.TryParse(sender.name, out slot)) {
			return;
		}

		// && binds tighter than ||, so this reads as (shop and out of range) or (not shop and out
		// of range or empty id).
		if (isShop && (shopItemData.Length < slot) || !isShop && (commonItemData.Length < slot || commonItemData [slot] == 0)) {
			return;
		}

		ItemOrPartnerInfoUI popup = AbstractGlobalInstance<ItemOrPartnerInfoUI>.GetGlobalInstance();
		if (null != popup) {
			if (isShop) {
				GameDB.ShopPackage data = shopItemData [slot];
				switch (data.type) {
				case CONSTANTS.FREE_GACHA_POINT:
				case CONSTANTS.POINT:
					// Point packages have no detail popup, so tapping them does nothing.
					break;
				case CONSTANTS.ITEM:
				case CONSTANTS.CONSUME_ITEM:
				case CONSTANTS.FREE_SKILL_TICKET:
				case CONSTANTS.PVP_MEDAL:
				case CONSTANTS.OUTGAME_GACHA:
					popup.ShowItemDetailPopup(data.itemID, false);
					break;
				case CONSTANTS.PARTNER:
					popup.ShowPartnerInfoPopup(data.itemID, false);
					break;
				}
			} else {
				if (isItem) {
					popup.ShowItemDetailPopup(commonItemData [slot], false);
				} else {
					popup.ShowPartnerInfoPopup(commonItemData [slot], false);
				}
			}
		}
	}
}
