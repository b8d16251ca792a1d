/*
 * Keeps the loaded ranking rows in a list and drives an ItemScrollManager on the same object,
 * whose SetData fills each visible slot from the row at that slot's index. To reload, callers call
 * ReqRankingListDataInit to clear the list, add rows with AddRankingList, then call
 * ScrollMangerReady so the scroll's total equals the list count. Player names and profile image
 * addresses are pushed only into slots currently in use. The viewport camera position can be saved
 * and restored around a reload.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaBattleRankingScrollManager : MonoBehaviour 
{
	private ItemScrollManager			_scrollMgr		= null;

	private int							_serverIdx;

	private Vector3						_defaultCamPosition;

	private ArenaBattleReadyUIControl	_BattleReadyUIControl;

	private List<ArenaBattleRankingCommand.ArenaBattleRanking> _listRankingData = new List<ArenaBattleRankingCommand.ArenaBattleRanking>();

	private void Awake()
	{
		_scrollMgr = GetComponent<ItemScrollManager>();
	}

	public void SetServerIndex(int serverIdx)
	{
		_serverIdx		= serverIdx;
	}

	public int GetRankingListCount()
	{
		int count =0;

		if( null != _listRankingData )
		{
			count = _listRankingData.Count;

		}else{
			count = 0;
		}

		return count;
	}

	/// <summary>
	/// Returns true when no row's uuid matches the local player's uuiddb, so true means the player
	/// is absent from the loaded rows.
	/// </summary>
	public bool CheckMyRank()
	{
		bool ret;

		Player myInfo = Network.Instance.GetMyInfo();

		ArenaBattleRankingCommand.ArenaBattleRanking rankingData = _listRankingData.Find (elem => elem.uuid == myInfo.uuiddb);

		if (rankingData == null) {
			ret = true;
		} else {
			ret = false;
		}

		return ret;
	}

	//랭킹 유저 리스트 넣기
	public void AddRankingList(ArenaBattleRankingCommand.ArenaBattleRanking rankingData)
	{
		_listRankingData.Add (rankingData);
	}

	public void ReqRankingListDataInit()
	{
		_listRankingData.Clear();

		// Setting the total to 0 keeps the scroll's item count in step with the emptied list
		// before the refresh.
		SetTotalItemNum( 0 );

		_scrollMgr.RefreshItem();

	}

	public void ScrollMangerReady()
	{

		SetTotalItemNum( -1 );
	}

	/// <summary>
	/// A value of -1 means "use the list count", and any other value, including 0, is passed on
	/// unchanged. For example, with 12 rows and no argument, the total becomes 12.
	/// </summary>
	public void SetTotalItemNum(int num = -1)
	{
		_scrollMgr.SetTotalItem(num == -1 ? _listRankingData.Count : num);
	}


	public void SetData(ItemScrollManager.ITEM_DATA itemData)
	{
		if (null != itemData.item)
		{

			DungeonRankingScrollSlot slot = itemData.item.GetComponent<DungeonRankingScrollSlot>();
			// The slot index is used directly as a list index, so the scroll's total must not
			// exceed the list count.
			slot.SetData(_listRankingData[itemData.index]);
		}


	}

	public void SetBattleReadyUIControl(ArenaBattleReadyUIControl slotControl)
	{
		_BattleReadyUIControl = slotControl;
	}

	private void InvokeEndOfList(object data)
	{
		Logger.Instance.DE_LOG("invokeendoflist");

		// This only has an effect after SetBattleReadyUIControl has supplied a control.
		if( _BattleReadyUIControl != null )
		{
			_BattleReadyUIControl.delMethodtoLoadMoreRank(true,false);
		}
	}

	public void SaveCameraPosition()
	{
		_defaultCamPosition = _scrollMgr.viewportCamera.transform.localPosition;
	}
	
	public void RestoreCameraPosition(bool forceInitPos = false)
	{
		if( forceInitPos )
		{
			_defaultCamPosition = Vector3.zero;
		}

		// A zero saved position counts as never saved and sends the camera to the scroll's initial
		// position. forceInitPos forces this path, and a position saved exactly at zero takes it
		// too.
		if (_defaultCamPosition.Equals(Vector3.zero))
		{
			_scrollMgr.viewportCamera.transform.localPosition = _scrollMgr.initCamPos;
		}
		else
		{
			_scrollMgr.viewportCamera.transform.localPosition = _defaultCamPosition;
		}
	}

	public void SetRankingName(Dictionary<long, string> nameInfo)
	{
		if (_scrollMgr == null)
			return;

		Dictionary<int, GameObject> dicAllItem = _scrollMgr.GetUsedItemList();
		if (dicAllItem == null)
			return;

		// Each slot in use receives the whole dictionary; null entries are skipped.
		foreach (var item in dicAllItem) 
		{
			if (item.Value == null)
				continue;

			var slot = item.Value.GetComponent<DungeonRankingScrollSlot>();
			if (slot != null)
			{
				slot.SetRankingUserName(nameInfo);
			}
		}
	}

	// The button that asks for the next page by hand; the ranking asks by itself at the list's end.
	public GameObject downloadButton;

	private bool _isInfinityScrollable;

	public void SetInfinityScrollable(bool enable)
	{
		_isInfinityScrollable = enable;
	}

	public void HideDownloadButton()
	{
		if (downloadButton != null)
			downloadButton.SetActive(false);
	}

	/// <summary>
	/// Hands the players' profile picture addresses (by player id) to the rows shown.
	/// </summary>
	public void UpdateProfileImageUrls(Dictionary<long, string> urls)
	{
		if (_scrollMgr == null || _scrollMgr.GetUsedItemList() == null)
			return;

		foreach (var item in _scrollMgr.GetUsedItemList())
		{
			if (item.Value == null)
				continue;

			var slot = item.Value.GetComponent<DungeonRankingScrollSlot>();
			if (slot != null)
				slot.SetProfileImageUrls(urls);
		}
	}
}
