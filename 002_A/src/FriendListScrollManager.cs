/*
 * Supplies friend entries to the ItemScrollManager on the same object and keeps the scroll camera
 * position across friend actions. The MyFriendInfo list and the CommonFriend list share one index
 * range: MyFriendInfo entries come first, then CommonFriend entries. Button handlers save the
 * camera position with ScrollStart before passing the action to the global FriendListUIControl,
 * and ScrollComplete later puts the camera back. The Add methods do not update the scroll
 * manager's item count; it changes only through SetTotalItemNum, which ClearItemList and
 * ScrollMangerReady call.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListScrollManager : MonoBehaviour {
	
	private ItemScrollManager itemScrollMgr;
	public Vector3 scrollCameraPos;
	//particular list contions
	//1.FRIEND_MANAGE->friend&request&suggest list
	//2.FRIEND_SEARCH->search list
	//3.FRIEND_REQUEST->request received list
	public bool isListSetted = false;
	private FriendListUIControl.FRIEND_LIST_TYPE listType = FriendListUIControl.FRIEND_LIST_TYPE.NONE;
	private List<CommonFriend> commonFriendList = new List<CommonFriend>();
	private List<GamePlatform.MyFriendInfo> friendList = new List<GamePlatform.MyFriendInfo>();
	
	void Awake(){
		itemScrollMgr = this.GetComponent<ItemScrollManager>();
	}
	
	public void SetFriendListType(FriendListUIControl.FRIEND_LIST_TYPE type){
		listType = type;
		// Any type other than NONE marks the list as set.
		isListSetted = (type == FriendListUIControl.FRIEND_LIST_TYPE.NONE)? false : true;
	}
	
	public void AddItemList(CommonFriend newItem){
		commonFriendList.Add(newItem);
	}
	public void AddItemList(GamePlatform.MyFriendInfo newItem){
		friendList.Add(newItem);
	}
	public void ClearItemList(){
		commonFriendList.Clear();
		friendList.Clear();
		SetTotalItemNum();
	}
	
	public void SetData(ItemScrollManager.ITEM_DATA itemData){
		if(itemData.item == null) return;
		FriendListUIScrollSlot slot = itemData.item.GetComponent<FriendListUIScrollSlot>();
		// Maps the scroll index onto the two lists. For example, with 3 MyFriendInfo entries,
		// index 4 goes to commonFriendList[1].
		if(friendList != null && friendList.Count > itemData.index){
			slot.SetData(listType, friendList[itemData.index], this);
		}else{
			slot.SetData(listType, commonFriendList[itemData.index - friendList.Count], this);
		}
	}
	
	public void ScrollMangerReady(){
		SetTotalItemNum();
	}
	
	/// <summary>
	/// The default of -1 means the combined count of both lists is used; any other value is passed
	/// on as it is.
	/// </summary>
	public void SetTotalItemNum(int num = -1){
		if(itemScrollMgr != null)
			itemScrollMgr.SetTotalItem((num == - 1)? commonFriendList.Count + friendList.Count : num, true);
	}
	
	public int GetTotalItemNum(){
		return commonFriendList.Count+friendList.Count;
	}
	
	public void ScrollStart(bool isChargeScrollBarReset = false){
		// A reset stores zero, which ScrollComplete treats as a signal to move to the scroll
		// manager's initCamPos rather than to a literal zero position.
		if(isChargeScrollBarReset){
			scrollCameraPos = Vector3.zero;
		}else{
			scrollCameraPos = itemScrollMgr.viewportCamera.transform.localPosition;
		}
	}
	
	public void ScrollComplete(Vector3 prevScrollCameraPos){
		if(prevScrollCameraPos.Equals(Vector3.zero)){
			itemScrollMgr.viewportCamera.transform.localPosition = itemScrollMgr.initCamPos;
		}else{
			itemScrollMgr.viewportCamera.transform.localPosition = prevScrollCameraPos;
		}
	}
	
	//for delete button click
	public void TouchDeleteButton(CommonFriend friend){
		// The saved position is reset, so restoring with it later returns the list to its start.
		ScrollStart(true);
		AbstractGlobalInstance<FriendListUIControl>.GetGlobalInstance().RequestTryToDeleteFriend(friend);
	}
	
	//for go friend home button click
	public void TouchGoFriendHome(CommonFriend friend){
		FriendListUIControl control = AbstractGlobalInstance<FriendListUIControl>.GetGlobalInstance();
		if(control != null){
			ScrollStart(true);
			control.TouchGoFriendHome(friend, scrollCameraPos);
		}
	}
	public void SetPhotoForSlot(Dictionary<long,string> mapFriendImage)
	{
		
		if(itemScrollMgr == null)
		{
			return;
		}
		// Only the slots currently shown are visited, and each slot checks the image map for
		// itself.
		Dictionary<int,GameObject> slots = itemScrollMgr.GetShownItem();
	
		if( slots != null)
		{
			foreach (KeyValuePair<int, GameObject> item in slots)
			{
				
				if( item.Value != null)
				{
					FriendListUIScrollSlot slot = item.Value.GetComponent<FriendListUIScrollSlot>();
					if(slot != null)
					{
						bool isPhotoSet = slot.CheckBoundTalbe(mapFriendImage);
					}
				}
			}	
		}
	}
	
	//for send request button click (for suggested list)
	public void TouchSendRequestButton(GamePlatform.MyFriendInfo friend, bool isSearch = false){
		// These handlers keep the current camera position, so the list can be restored to the same
		// scroll point later.
		ScrollStart();
		AbstractGlobalInstance<FriendListUIControl>.GetGlobalInstance().RequestFriend(friend, isSearch);
	}
	
	public void TouchSendRequestButton(CommonFriend friend, bool isSearch = false){
		ScrollStart();
		AbstractGlobalInstance<FriendListUIControl>.GetGlobalInstance().RequestFriend(friend, isSearch);
	}
	
	//for reject button click (for request list)
	public void TouchRejectButton(CommonFriend friend){
		ScrollStart();
		AbstractGlobalInstance<FriendListUIControl>.GetGlobalInstance().RejectFriendRequest(friend);
	}
	
	//for accept button click (for request list)
	public void TouchAcceptButton(CommonFriend friend){
		ScrollStart();
		AbstractGlobalInstance<FriendListUIControl>.GetGlobalInstance().AcceptFriendRequestFromFriendRequestList(friend);
	}

	public void SetScrollViewEnable(bool enable){
		if(itemScrollMgr != null)
			itemScrollMgr.EventEnableCamera(enable);
	}
}
