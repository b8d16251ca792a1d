using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Feeds item, partner or shop package data to ItemScrollManager a row at a time, col entries per
/// row.
/// </summary>
public class ItemOrPartnerScrollManager : MonoBehaviour
{
	private int totalNum;               // 스크롤 리스트의 전체 오브젝트 개수
	private int TotalItemCount;			// 화면에 보여줄 데이터(파트너, 아이템 등등)의 전체 개수
	private int multflec;               // 스크롤 리스트의 0,0 item에 들어가기 위한 초기값 찾을때 사용하는 변수
	private ItemScrollManager scrollMgr;        // 부모 클래스인 ItemScrollManager가 가지고 있을 Script
	private bool isItem;                 // 화면에 보여지는 데이터가 아이템인지 파트너인지 체크
	private bool isShop;                // 화면에 보여지는 데이터를 GameDB.ShopPackage를 사용하여 표현
	public int col = 3;                 // 한 줄에 보여주는 ItemOrPartnerObject의 개수
	private List<int> commonItemData = new List<int>();					// 화면에 보여줄 아이템, 파트너 데이터를 모아놓은 List
	private List<GameDB.ShopPackage> shopItemData = new List<GameDB.ShopPackage>();              // 화면에 보여줄 종합보급 데이터를 모아놓은 List
	// Use this for initialization	

	void Awake()
	{
		scrollMgr = gameObject.GetComponent<ItemScrollManager>();
	}

	public void AddCommonData(int id, bool isItem)
	{
		// The mode flags follow the last Add call, so one list should not mix item, partner and
		// shop data.
		this.isItem = isItem;
		isShop = false;
		commonItemData.Add(id);
	}

	public void AddItemData(GameDB.ShopPackage data)
	{
		isItem = false;
		isShop = true;
		shopItemData.Add(data);
	}

	public void ClearData()              // 스크롤리스트에서 화면에 보여줄 데이터가 변경되었을때 호출하는 함수
	{
		commonItemData.Clear();
		shopItemData.Clear();

		SetTotalItemNum(0);
	}

	public void ScrollMangerReady()
	{
		// Forces zero rows before data arrives, though a larger TotalItemCount still wins in
		// SetTotalItemNum.
		SetTotalItemNum(0);	// 전체 슬롯의 개수를 강제로 0으로 맞춘다.
	}

	public void SetTotalItemNum(int num = -1)            // 부모 class인 ItemScrollManager에게 전체 슬롯 오브젝트의 개수, totalNum을 알리는 함수
	{
		int count = isShop ? (shopItemData == null ? 0 : shopItemData.Count) : (commonItemData == null ? 0 : commonItemData.Count);                // ShopPackage 리스트 vs 아이템 리스트
		TotalItemCount = count;
		// -1 means use the current list count. TotalItemCount acts as a floor, so the row count
		// never drops below it.
		num = Mathf.Max(TotalItemCount, (num == -1) ? count : num);    // 싱크 맞추기 위해

		// Rounds up so a partly filled last row still appears; 7 entries with col 3 give 3 rows.
		totalNum = Mathf.CeilToInt((float)num / (float)col);       // 스크롤 리스트의 전체 라인

		if (null != scrollMgr) {
			scrollMgr.SetTotalItem(this.totalNum, false);
		}
	}

	public void SetData(ItemScrollManager.ITEM_DATA scrollItemData)               // 각 라인단위의 SetData를 호출해주는 함수
	{
		int index = scrollItemData.index;
		GameObject obj = scrollItemData.item;

		// Row index covers entries index*col to index*col+col-1, and i % col is the slot within
		// the row; entries past the list end become empty slots.
		for (int i = index * col; i < (index + 1) * col; i++) {
			if (isShop) {
				if (shopItemData.Count > i) {
					obj.GetComponent<ItemOrPartnerScrollLine>().SetData(i % col, shopItemData[i]);	// 각 라인단위에 데이터를 셋팅하는 함수에게 index와 데이터를 넘겨준다.
				} else {
					obj.GetComponent<ItemOrPartnerScrollLine>().SetEmptySlot(i % col);
				}
			} else {
				if (commonItemData.Count > i) {
					obj.GetComponent<ItemOrPartnerScrollLine>().SetData(i % col, commonItemData[i], isItem);	// 각 라인단위에 데이터를 셋팅하는 함수에게 index와 데이터를 넘겨준다.
				} else {
					obj.GetComponent<ItemOrPartnerScrollLine>().SetEmptySlot(i % col);
				}
			}
		}
	}
}
