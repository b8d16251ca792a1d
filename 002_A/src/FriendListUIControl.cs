/*
 * Runs a four-tab friend screen with tabs for friends, incoming requests, recommendations and
 * search. Awake caches each tab's widgets into dictionaries keyed by tab type. SetSelectedTab
 * swaps the visible tab and starts that tab's network request, and each reply comes back to a
 * callback that turns it into an array for SetFriendsData. Single-friend actions (delete, accept,
 * reject, add) share selectedFriendId as a one-at-a-time guard: it is claimed when a request
 * starts and released in the result callback. Replies reach this class by method name through
 * CallbackHandler, SendMessage or the popup, so those methods must keep the names passed as
 * strings. MoveListUp and the EndMovingBG methods show or hide the panel and remember which tab to
 * reopen.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Linq;

public class FriendListUIControl : AbstractGlobalInstance< FriendListUIControl >
{
	public Transform rootBackground = null;
	public UIInput searchText = null;
	
	GameObject friendNameFilterArea = null;
	GameObject searchArea = null;
	/// <summary>
	/// Shows the empty-list notice for whichever tab is current; it is a different label from
	/// friendCountText, which Awake hides.
	/// </summary>
	UILabel ibnYouFriendsAPST = null;
	UILabel friendCountText = null;

	/// <summary>
	/// Values 1 to 4 double as tab indices: TouchTab parses a button name into this enum, and
	/// SetSelectedTab subtracts JACK to choose a request. NONE has no entry in any per-tab
	/// dictionary and only marks that no tab is shown.
	/// </summary>
	public enum FRIEND_LIST_TYPE : int
	{
		NONE = 0,
		JACK,
		REQUEST,
		RECOMMEND,
		SEARCH
	}
	
	 /// <summary>
	 /// SetFriendsData discards any list whose type differs from this, so replies that arrive after
	 /// a tab switch are dropped.
	 /// </summary>
	 FRIEND_LIST_TYPE currentTabMode = FRIEND_LIST_TYPE.NONE;
	 /// <summary>
	 /// Zero means no friend action is pending; any nonzero value blocks delete, accept, reject and
	 /// add until the matching result callback resets it.
	 /// </summary>
	 long selectedFriendId = 0;
	 /// <summary>
	 /// Guards MoveListUp against re-entry; the EndMovingBG methods clear it.
	 /// </summary>
	 bool isPlayingTweenAnimation = false;
	
	/// <summary>
	/// Static, so every instance shares it; TouchInvite builds it on first use to map invite button
	/// names to share targets.
	/// </summary>
	static Dictionary< string, int > shareMenu = null;
	readonly Color inactiveTabLabelColor = new Color( 132f / 255f, 121f / 255f, 87f / 255f );
	readonly Color activeTabLabelColor = new Color( 250f / 255f, 236f / 255f, 100f / 255f );
		
	Dictionary< FRIEND_LIST_TYPE, GameObject > tabRootGameObj = new Dictionary< FRIEND_LIST_TYPE, GameObject >();
	Dictionary< FRIEND_LIST_TYPE, UILabel > tabNameLabel = new Dictionary< FRIEND_LIST_TYPE, UILabel >();
	Dictionary< FRIEND_LIST_TYPE, UILabel > reqCountLabel = new Dictionary< FRIEND_LIST_TYPE, UILabel >();
	Dictionary< FRIEND_LIST_TYPE, UISprite > reqIconSprite = new Dictionary< FRIEND_LIST_TYPE, UISprite >();
	Dictionary< FRIEND_LIST_TYPE, FriendListScrollManager > friendListScrollManager 
		= new Dictionary< FRIEND_LIST_TYPE, FriendListScrollManager >();
	Dictionary< FRIEND_LIST_TYPE, GameObject > noticeObj = new Dictionary< FRIEND_LIST_TYPE, GameObject >();
		
	Dictionary< FRIEND_LIST_TYPE, string > emptyFriendListNotice = new Dictionary< FRIEND_LIST_TYPE, string >();
	 
	 /// <summary>
	 /// Tab to reopen when the panel is shown again; it is saved on hide and before going to a
	 /// friend's lobby.
	 /// </summary>
	 FRIEND_LIST_TYPE positiveTab = FRIEND_LIST_TYPE.JACK;
	
	 string currentFriendSearchKeyword = string.Empty;
	
	 /// <summary>
	 /// A pending scroll position for the friend list; Vector3.zero means none, and SetFriendsData
	 /// consumes it once.
	 /// </summary>
	 Vector3 scrollCamPos = Vector3.zero;

	void Awake()
	{
		// Every lookup uses a fixed hierarchy name; if a child is missing, FindChild returns null
		// and Awake throws, leaving the dictionaries partly filled.
		friendCountText = rootBackground.FindChild( "Img_Bg_Friend_1" ).FindChild( "ibn_You_Friends_APST" ).GetComponent<UILabel>();
		friendCountText.width = 1600;
		friendCountText.pivot = UIWidget.Pivot.Left;
		friendCountText.gameObject.SetActive( false );
			
		friendNameFilterArea = rootBackground.FindChild( "friendNameFilterArea" ).gameObject;
		searchArea = rootBackground.FindChild( "searchFriendArea" ).gameObject;
		
		// Each tab's widgets sit under tab/<button>_objRoot. All per-tab dictionaries below get
		// the same four keys, and later code indexes them without checks.
		Transform tabRoot = rootBackground.FindChild( "tab" );
		tabRootGameObj.Add( FRIEND_LIST_TYPE.JACK, tabRoot.FindChild( "Btn_Friendlist" + "_objRoot" ).gameObject );
		tabRootGameObj.Add( FRIEND_LIST_TYPE.REQUEST, tabRoot.FindChild( "Btn_Friendrequest" + "_objRoot" ).gameObject );
		tabRootGameObj.Add( FRIEND_LIST_TYPE.RECOMMEND, tabRoot.FindChild( "Btn_Friendrecommend" + "_objRoot" ).gameObject );
		tabRootGameObj.Add( FRIEND_LIST_TYPE.SEARCH, tabRoot.FindChild( "Btn_Friendsearch" + "_objRoot" ).gameObject );
		
		tabNameLabel.Add( FRIEND_LIST_TYPE.JACK, tabRoot.FindChild( "Btn_Friendlist" + "_objRoot" ).FindChild( "txt_Friendlist" ).GetComponent< UILabel >() );
		tabNameLabel.Add( FRIEND_LIST_TYPE.REQUEST, tabRoot.FindChild( "Btn_Friendrequest" + "_objRoot" ).FindChild( "txt_Request" ).GetComponent< UILabel >() );
		tabNameLabel.Add( FRIEND_LIST_TYPE.RECOMMEND, tabRoot.FindChild( "Btn_Friendrecommend" + "_objRoot" ).FindChild( "txt_Recommend" ).GetComponent< UILabel >() );
		tabNameLabel.Add( FRIEND_LIST_TYPE.SEARCH, tabRoot.FindChild( "Btn_Friendsearch" + "_objRoot" ).FindChild( "txt_Search" ).GetComponent< UILabel >() );
		
		reqIconSprite.Add( FRIEND_LIST_TYPE.JACK, tabRoot.FindChild( "Btn_Friendlist" + "_objRoot" ).FindChild( "icon_Menu_Friend_bottom_3" ).GetComponent< UISprite >() );
		reqIconSprite.Add( FRIEND_LIST_TYPE.REQUEST, tabRoot.FindChild( "Btn_Friendrequest" + "_objRoot" ).FindChild( "icon_Menu_Friend_bottom_8" ).GetComponent< UISprite >() );
		reqIconSprite.Add( FRIEND_LIST_TYPE.RECOMMEND, tabRoot.FindChild( "Btn_Friendrecommend" + "_objRoot" ).FindChild( "icon_Menu_Friend_bottom_7" ).GetComponent< UISprite >() );
		reqIconSprite.Add( FRIEND_LIST_TYPE.SEARCH, tabRoot.FindChild( "Btn_Friendsearch" + "_objRoot" ).FindChild( "icon_Menu_Friend_bottom_2" ).GetComponent< UISprite >() );
		
		reqCountLabel.Add( FRIEND_LIST_TYPE.JACK, tabRoot.FindChild( "Btn_Friendlist" + "_objRoot" ).FindChild( "friend_req_cnt_bg_0" ).GetComponent< UILabel >() );
		reqCountLabel.Add( FRIEND_LIST_TYPE.REQUEST, tabRoot.FindChild( "Btn_Friendrequest" + "_objRoot" ).FindChild( "friend_req_cnt_bg_1" ).GetComponent< UILabel >() );
		reqCountLabel.Add( FRIEND_LIST_TYPE.RECOMMEND, tabRoot.FindChild( "Btn_Friendrecommend" + "_objRoot" ).FindChild( "friend_req_cnt_bg_2" ).GetComponent< UILabel >() );
		reqCountLabel.Add( FRIEND_LIST_TYPE.SEARCH, tabRoot.FindChild( "Btn_Friendsearch" + "_objRoot" ).FindChild( "friend_req_cnt_bg_3" ).GetComponent< UILabel >() );
		
		tabNameLabel[ FRIEND_LIST_TYPE.JACK ].text = GameDB.GetLocalizedString( "TXT_BUTTON_FRIEND_LIST" );
		tabNameLabel[ FRIEND_LIST_TYPE.REQUEST ].text = GameDB.GetLocalizedString( "TXT_BUTTON_REQUEST_LIST" );
		tabNameLabel[ FRIEND_LIST_TYPE.RECOMMEND ].text = GameDB.GetLocalizedString( "TXT_BUTTON_RECOMMEND" );
		tabNameLabel[ FRIEND_LIST_TYPE.SEARCH ].text = GameDB.GetLocalizedString( "TXT_BUTTON_SEARCH" );
		
		ibnYouFriendsAPST = rootBackground.FindChild( "ibnYouFriendsAPST" ).GetComponent< UILabel >();
		
		emptyFriendListNotice.Add( FRIEND_LIST_TYPE.JACK, GameDB.GetLocalizedString( "no_result_found_18" ) );
		emptyFriendListNotice.Add( FRIEND_LIST_TYPE.REQUEST, GameDB.GetLocalizedString( "no_result_found_18" ) );
		emptyFriendListNotice.Add( FRIEND_LIST_TYPE.RECOMMEND, GameDB.GetLocalizedString( "search_no_result" ) );
		emptyFriendListNotice.Add( FRIEND_LIST_TYPE.SEARCH, GameDB.GetLocalizedString( "search_no_result" ) );
		
		// Scroll views are looked up under this component's own transform, not under
		// rootBackground.
		friendListScrollManager.Add( FRIEND_LIST_TYPE.JACK, 
									 transform.FindChild( "ScrollViewFriendUnitForJACKList" ).GetComponent< FriendListScrollManager >() );
		friendListScrollManager.Add( FRIEND_LIST_TYPE.REQUEST, 
									 transform.FindChild( "ScrollViewFriendUnitForRequestList" ).GetComponent< FriendListScrollManager >() );
		friendListScrollManager.Add( FRIEND_LIST_TYPE.RECOMMEND, 
									 transform.FindChild( "ScrollViewFriendUnitForRecommendList" ).GetComponent< FriendListScrollManager >() );
		friendListScrollManager.Add( FRIEND_LIST_TYPE.SEARCH, 
									 transform.FindChild( "ScrollViewFriendUnitForSearchList" ).GetComponent< FriendListScrollManager >() );
		
		noticeObj.Add( FRIEND_LIST_TYPE.JACK, rootBackground.FindChild( "Notice_Wrn_No_Content_1" ).gameObject );
		noticeObj.Add( FRIEND_LIST_TYPE.REQUEST, rootBackground.FindChild( "Notice_Wrn_No_Content_Request" ).gameObject );
		noticeObj.Add( FRIEND_LIST_TYPE.RECOMMEND, rootBackground.FindChild( "Notice_Wrn_No_Content_Recommend" ).gameObject );
		noticeObj.Add( FRIEND_LIST_TYPE.SEARCH, rootBackground.FindChild( "Notice_Wrn_No_Content_Search" ).gameObject );

		// Starts every tab with an empty badge; SetTabBadage with 0 clears both sprite and count.
		foreach( var scrollMgr in friendListScrollManager )
			SetTabBadage( scrollMgr.Key, 0 );
			
		// Replaces the label text inside the recommend and search notices with the
		// search-no-result string.
		noticeObj[ FRIEND_LIST_TYPE.RECOMMEND ].transform.FindChild( "Notice_Wrn_No_Content" ).GetComponent< UILabel >().text = GameDB.GetLocalizedString( "search_no_result" );
		noticeObj[ FRIEND_LIST_TYPE.SEARCH ].transform.FindChild( "Notice_Wrn_No_Content" ).GetComponent< UILabel >().text = GameDB.GetLocalizedString( "search_no_result" );
		
	}
	
	void Start()
	{ 
		// At this point currentTabMode is still NONE, so SetFriendsData drops the list, but the
		// request count still reaches the badge through SetNoticeTab.
		NetworkFriendRequestListForTab();
	}

	void NetworkFriendListForTab()
	{

		CallbackHandler callback = new CallbackHandler( gameObject, "NetworkFriendList", true );
		Network.Instance.SendFriendList( true, callback );
	}
	
	void NetworkFriendRequestListForTab()
	{
		// Clears the request badge until the reply supplies a new count.
		SetNoticeTab( 0 );
		CallbackHandler callback = new CallbackHandler( gameObject, "NetworkFriendRequestList", true );
		Network.Instance.SendFriendRequestedList( true, callback );
	}
	
	void NetworkFriendRecommendedListForTab() 
	{
		CallbackHandler cb = new CallbackHandler( gameObject, "NetworkFriendRecommendedList", true );
		
		List< long > uids = null;
		// Without a platform, uids stays null and is passed on unchanged.
		if( MainManager.Instance.platform != null )   uids = MainManager.Instance.platform.GetUnusedFriendList();
		
		Network.Instance.SendFriendRecommendList( true, uids, cb );
	}
	
	void NetworkFriendList( object data )
	{
		// Copies the dictionary values into an array in the dictionary's enumeration order; the
		// keys are not used after this.
		Dictionary< long, CommonFriend > receiveData = data as Dictionary< long, CommonFriend >;
		Logger.Instance.DE_LOG( "Received NetworkFriendList. Count : " + receiveData.Count );
		CommonFriend[] test = new CommonFriend[receiveData.Count];
		int index = 0;
		foreach( KeyValuePair< long, CommonFriend> item in receiveData )
			test[ index++ ] = item.Value;
		friendCountText.text = string.Format( "ibnYouFriendsAPST", test.Length, GameDB.Formula.FriendMaxSizeUp() );
		SetFriendsData( FRIEND_LIST_TYPE.JACK, test );
	}
	
	void NetworkFriendRequestList( object data )
	{
		Dictionary< long, CommonFriend > receiveData = data as Dictionary< long, CommonFriend >;
		Logger.Instance.DE_LOG( "Received NetworkFriendRequestList. Count : " + receiveData.Count );
		CommonFriend[] test = new CommonFriend[receiveData.Count];
		int index = 0;
		foreach( KeyValuePair< long, CommonFriend> item in receiveData )
			test[ index++ ] = item.Value;
		
		SetFriendsData( FRIEND_LIST_TYPE.REQUEST, test );
		// Runs even when another tab is shown, so the request badge follows the request count from
		// any tab.
		SetNoticeTab( test.Length );
		
	}
	
	void NetworkFriendRecommendedList( object data )
	{
		Dictionary< long, CommonFriend > receiveData = data as Dictionary< long, CommonFriend >;
		Logger.Instance.DE_LOG( "Received NetworkFriendRecommendedList. Count : " + receiveData.Count );
		CommonFriend[] test = new CommonFriend[receiveData.Count];
		int index = 0;
		foreach( KeyValuePair< long, CommonFriend> item in receiveData )
			test[ index++ ] = item.Value;
		
		SetFriendsData( FRIEND_LIST_TYPE.RECOMMEND, test );
	}
	
	//*****************카테고리 설정.	
	public void TouchTab( GameObject sender )
	{
		// The button's GameObject name must be the numeric enum value, for example "2" for
		// REQUEST; int.Parse throws on a non-numeric name.
		SetSelectedTab( int.Parse( sender.name ) );
	}
	
	public void SetSelectedTab( int tabIndex )
	{
		FRIEND_LIST_TYPE tabType = ( FRIEND_LIST_TYPE )tabIndex;
		
		// Selecting the tab already shown does nothing, which is why EndMovingBGForShow resets
		// currentTabMode to NONE before reselecting.
		if( tabType == currentTabMode )        return;
		// Dims and hides the previous tab; this is skipped on first selection because NONE has no
		// dictionary entries.
		if( currentTabMode != FRIEND_LIST_TYPE.NONE )
		{
			tabRootGameObj[ currentTabMode ].SetActive( false );			//회색불들어오는 작업
			tabNameLabel[ currentTabMode ].color = inactiveTabLabelColor;	//텍스트 색
			noticeObj[ currentTabMode ].SetActive( false );
			friendListScrollManager[ currentTabMode ].SetScrollViewEnable( false );
			friendListScrollManager[ currentTabMode ].gameObject.SetActive( false );
		}
		
		currentTabMode = tabType;
		
		tabRootGameObj[ currentTabMode ].SetActive( true );		//활성화 불들어오는 작업(밝은색)
		tabNameLabel[ currentTabMode ].color = activeTabLabelColor; //텍스트 색
		noticeObj[ currentTabMode ].SetActive( false );
		friendListScrollManager[ currentTabMode ].gameObject.SetActive( true );
		
		FRIEND_LIST_TYPE localTabMode = currentTabMode;
		
		// Offsets the enum so JACK is case 0; for example RECOMMEND (3) minus JACK (1) gives case
		// 2 and the recommend request.
		switch( ( int )localTabMode - ( int )FRIEND_LIST_TYPE.JACK )
		{
			case 0:		
				NetworkFriendListForTab();
				break;
			case 1:	
				NetworkFriendRequestListForTab();
				break;
			case 2:	
				NetworkFriendRecommendedListForTab();
				break;
			case 3:	
				// The search tab sends nothing: it clears the input, the keyword and the list, and
				// waits for TouchSearch.
				searchText.value = string.Empty;
				currentFriendSearchKeyword = string.Empty;
				SetFriendsData( FRIEND_LIST_TYPE.SEARCH, null );
				break;
		}
		
		
		// The search tab shows the search box and hides the name filter; every other tab does the
		// reverse.
		if( currentTabMode == FRIEND_LIST_TYPE.SEARCH )
		{
			if( friendNameFilterArea.activeSelf )
				friendNameFilterArea.SetActive( false );
			if( !searchArea.activeSelf ) 
				searchArea.SetActive( true );
		}
		else
		{
			if( !friendNameFilterArea.activeSelf )
				friendNameFilterArea.SetActive( true );
			if( searchArea.activeSelf )
				searchArea.SetActive( false );
		}
		
	}
	//***************친구 프로필에서 나가기 삭제시도 부분
	public void RequestTryToDeleteFriend( CommonFriend friendData )
	{
		// Another friend action is still pending, so only a warning is shown.
		if( selectedFriendId != 0 )
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "TXT_POPUP_INVALID_DELETE_FRIEND_1" ), false, CommonGUIControl.MessageBox.TOP_CENTER );
			return;
		}
		
		// The id is claimed before the confirm popup opens, so other friend actions stay blocked
		// until ConfirmDeleteFriend or NetworkDeleteFriendResult clears it.
		selectedFriendId = friendData.uuid;
		Logger.Instance.DE_LOG( "RequestTryToDeleteFriend selectedFriendId: " + friendData.uuid.ToString() );
		
		// The description is filled with today's delete count and the daily maximum from
		// GameDB.Formula.
		string desc = string.Format( GameDB.GetLocalizedString( "TXT_POPUP_DELETE_FRIEND_1" ),
										Network.Instance.GetMyInfo().todayFriendDeleteCount, GameDB.Formula.GetMaxDeleteFriendCountOfDay() );
		MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText
			( GameDB.GetLocalizedString( "TXT_POPUP_DELETE_FRIEND_2" ), desc, true, gameObject, "ConfirmDeleteFriend",
								   UIWidget.Pivot.Center, string.Empty, string.Empty );
	
	}
	
	/// <summary>
	/// Called by name from the popup. Cancel releases the claimed id; confirm sends the delete for
	/// that id, and the guard stays set until the result arrives.
	/// </summary>
	public void ConfirmDeleteFriend( bool result )
	{
		Logger.Instance.DE_LOG( "ConfirmDeleteFriend result: " + result.ToString() );
		
		if( result )
		{
			if( selectedFriendId != 0 )
			{
				CallbackHandler callback = new CallbackHandler( gameObject, "NetworkDeleteFriendResult", true );
				Network.Instance.SendFriendRequestDelete( selectedFriendId, callback );
			}
		}
		else
			selectedFriendId = 0;
	}
	
	void NetworkVisitResult( object data )
	{
		// data must be this result type, or the cast throws.
		FriendVisitRoomCommand.FriendVisitRoomCommandResult result = (FriendVisitRoomCommand.FriendVisitRoomCommandResult)data;
		Logger.Instance.DE_LOG( "NetworkVistResult: " + result.result );
		
		// Only result 10 with a nonzero gachaBox triggers a follow-up; every other result is only
		// logged.
		if( result.result == 10 )
		{
			if( result.gachaBox != 0 )
			{
				// 관계 메시지와 동시에 가차 다음 데이터 요청.
				LobbyUIControl.GetGlobalInstance().TouchItemRegister();
			}			
		}
			
	}
	
	void NetworkDeleteFriendResult( object data )
	{
		Logger.Instance.DE_LOG( "NetworkDeleteFriendResult result: " + data );
		MainManager.Instance.GetCommonGUIControl().HideMessageBox( CommonGUIControl.MessageBox.TOP_CENTER, false );
		// data is unboxed as the deleted friend's uuid. RemoveFriend's return value is fed to
		// NetworkFriendList as if it were a server reply, and it redraws only if the friend tab is
		// current.
		NetworkFriendList( Network.Instance.RemoveFriend( (long)data ) );
		selectedFriendId = 0;
		// Also clears the stored search keyword.
		currentFriendSearchKeyword = string.Empty;
	}
	
	//***************친구 요청 거절부분
	public void RejectFriendRequest( CommonFriend friendData )
	{
		if( selectedFriendId != 0 )    
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "TXT_POPUP_INVALID_REQUEST_DENY_1" ), false, CommonGUIControl.MessageBox.TOP_CENTER );
			return;
		}
		
		selectedFriendId = friendData.uuid;
		Logger.Instance.DE_LOG( "RejectFriendRequest selectedFriendId: " + friendData.uuid.ToString() );
		
		CallbackHandler callback = new CallbackHandler( gameObject, "NetworkRejectRequestResult", true );
		// The reject path passes 2 as the second argument, and the accept path passes 1.
		Network.Instance.SendFriendRequestAccept( friendData.uuid, (byte)2, callback );
	}
	
	void NetworkRejectRequestResult( object data )
	{
		Logger.Instance.DE_LOG( "NetworkRejectRequestResult" );
		MainManager.Instance.GetCommonGUIControl().HideMessageBox( CommonGUIControl.MessageBox.TOP_CENTER, false );
		FriendRequestAcceptCommand.FriendRequestAcceptResult result = (FriendRequestAcceptCommand.FriendRequestAcceptResult)data;
		if( result.result == 8 )
		{
			// This has to run before the reset below, because RemoveFriendRequest reads
			// selectedFriendId.
			NetworkFriendRequestList( Network.Instance.RemoveFriendRequest( selectedFriendId ) );
		}
		selectedFriendId = 0;
	}
	
	//***************친구 요청 승낙부분
	public void AcceptFriendRequestFromFriendRequestList( CommonFriend friendData )
	{
		if( selectedFriendId != 0 )
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "TXT_POPUP_INVALID_REQUEST_ACCEPT_1" ), false, CommonGUIControl.MessageBox.TOP_CENTER );
			return;
		}
		
		selectedFriendId = friendData.uuid;
		Logger.Instance.DE_LOG( "AcceptFriendRequestFromFriendRequestList selectedFriendId: " + friendData.uuid.ToString()  );
		CallbackHandler callback = new CallbackHandler( gameObject, "NetworkAcceptRequestResult", true );
		Network.Instance.SendFriendRequestAccept( friendData.uuid, (byte)1, callback );
	}
	
	void NetworkAcceptRequestResult( object data )
	{
		Logger.Instance.DE_LOG( "NetworkAcceptRequestResult" );
		MainManager.Instance.GetCommonGUIControl().HideMessageBox( CommonGUIControl.MessageBox.TOP_CENTER, false );
		FriendRequestAcceptCommand.FriendRequestAcceptResult result = (FriendRequestAcceptCommand.FriendRequestAcceptResult)data;
		// Codes 8, 14, 4 and 5 all remove the request locally; only code 5 also adds the returned
		// friend to the friend list.
		if( result.result == 8 || result.result == 14 || result.result == 4 || result.result == 5 )
		{
			// This uses selectedFriendId, so it must stay ahead of the reset on the next
			// statement.
			NetworkFriendRequestList( Network.Instance.RemoveFriendRequest( selectedFriendId ) );
		}
		
		selectedFriendId = 0;
		
		if( result.result == 5 ) 
		{
			// The guard is already released here, so this only redraws the friend list if that tab
			// is current.
			NetworkFriendList( Network.Instance.AddFriend( result.friend ) );
		}
	}
	
	//***************친구 요청 부분
	public void RequestFriend( GamePlatform.MyFriendInfo friendData, bool isSearchFriend = false )
	{
		if( friendData == null )
			return;
		
		// The platform-friend path sends uuid 0 and an empty name, and passes sno as the user id
		// instead; with uuid 0 the guard in SendRequestBody is left at zero.
		SendRequestBody( 0, string.Empty, friendData.sno.ToString(), isSearchFriend );
	}
	
	
	public void RequestFriend( CommonFriend friendData, bool isSearchFriend = false )
	{
		if( friendData == null )
			return;
		
		// Refuses to add yourself, matched either by uuid or by account name against the nickname.
		if( friendData.uuid == Network.Instance.GetMyInfo().uuiddb || friendData.accountnickname.Equals( Network.Instance.GetMyInfo().accountname ) )
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "POPUP_INVALID_SEARCH_1" ), false, CommonGUIControl.MessageBox.TOP_CENTER );
			return;
		}
		
		SendRequestBody( friendData.uuid, friendData.name, string.Empty, isSearchFriend );
	}
	
	//친구추가 기능 공통 연결.
	void SendRequestBody( long friendUuid, string friendName, string userID, bool isSearchFriend = false )
	{
		
		// Shares the single guard with delete, accept and reject.
		if( selectedFriendId != 0 )
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "TXT_POPUP_INVALID_ADD_FRIEND_1" ), false, CommonGUIControl.MessageBox.TOP_CENTER );
			return;
		}
		
		selectedFriendId = friendUuid;
		Logger.Instance.DE_LOG( "AcceptFriendRequestFromSearchFriend selectedFriendId: " + friendUuid );
		
		// Picks the result callback by source, so that only a search-originated request checks for
		// the full-list result code.
		CallbackHandler callback1 = new CallbackHandler( gameObject, (isSearchFriend) ? "NetworkSearchFriendRequestResult" : "NetworkFriendRequestResult", true);
		Network.Instance.SendFriendRequestAdd( friendUuid, friendName, userID, callback1 );
	}
	
	void NetworkFriendRequestResult( object data )
	{
		Logger.Instance.DE_LOG( "NetworkFriendRequestResult" );
		MainManager.Instance.GetCommonGUIControl().HideMessageBox( CommonGUIControl.MessageBox.TOP_CENTER, false );
		// Removes the target from the recommendations and redraws them, but only if the recommend
		// tab is current; the reply data itself is not read.
		NetworkFriendRecommendedList( Network.Instance.RemoveFriendRecommended( selectedFriendId ) );
		selectedFriendId = 0;

	}
	
	void NetworkSearchFriendRequestResult( object data )
	{
		Logger.Instance.DE_LOG( "NetworkSearchFriendRequestResult" );
		MainManager.Instance.GetCommonGUIControl().HideMessageBox( CommonGUIControl.MessageBox.TOP_CENTER, false );
		NetworkFriendRecommendedList( Network.Instance.RemoveFriendRecommended( selectedFriendId ) );
		// Here data is unboxed as an int result code, unlike the other result callbacks.
		var resultCode = (int)data;

		if( resultCode == 11 )  // friend full
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "TXT_POPUP_RECEIVE_FRIEND_FULL_1" ), false, CommonGUIControl.MessageBox.TOP_CENTER );
		}
		selectedFriendId = 0;
	}
	
	//****************친구찾기 부분.
	void TouchSearch( GameObject sender )
	{
		// An empty or null input is ignored entirely.
		string searchName = searchText.value;
		Logger.Instance.DE_LOG( "TouchSearch Keyword : " + searchName );
		
		if( !string.IsNullOrEmpty( searchName ) )
		{
			currentFriendSearchKeyword = searchName;
			// Empties the search list before the reply comes, so stale results never show under
			// the new keyword.
			SetFriendsData( FRIEND_LIST_TYPE.SEARCH, null );
			// Searching for your own account name shows a warning and sends no request.
			if( searchName.Equals( Network.Instance.GetMyInfo().accountname ) )
			{
				MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "POPUP_INVALID_SEARCH_1" ),
														false, CommonGUIControl.MessageBox.TOP_CENTER );
			}
			else
			{
				CallbackHandler callback = new CallbackHandler( gameObject, "NetworkSearchFriendResult", true );
				Network.Instance.SendFriendFindCharacter( searchName, callback );
			}
		}
	}
	
	void NetworkSearchFriendResult( object data )
	{
		// The search reply is already an array, so no dictionary conversion is needed.
		CommonFriend[] receiveData = data as CommonFriend[];
		Logger.Instance.DE_LOG( "Received NetworkSearchFriendResult. Count:" + receiveData.Length );
		SetFriendsData( FRIEND_LIST_TYPE.SEARCH, receiveData );
		
	}
	
	//*******리스트 세팅 부분.
	public void SetFriendsData( FRIEND_LIST_TYPE listType, CommonFriend[] friendList )
	{
		// Lists for a tab that is not shown are dropped without touching the UI.
		if( currentTabMode != listType )		return;
			
		// The list is cleared and refilled; a null friendList leaves it empty, which the count
		// check below then reports.
		friendListScrollManager[ listType ].ClearItemList();
		
		if( friendList != null )
		{
			foreach( var iter in friendList )
				friendListScrollManager[ listType ].AddItemList( iter );			
		}
		//리스트 출력
		friendListScrollManager[ listType ].SetFriendListType( listType );		
		friendListScrollManager[ listType ].SetTotalItemNum();
		
		if( listType == FRIEND_LIST_TYPE.JACK )
		{
			
			// A position passed to FriendListShown takes priority once and is then reset;
			// otherwise the manager's own scrollCameraPos is reused.
			if( !scrollCamPos.Equals( Vector3.zero ) )
			{
				friendListScrollManager[ listType ].ScrollComplete( scrollCamPos );
				scrollCamPos = Vector3.zero;
			}
			else
				friendListScrollManager[ listType ].ScrollComplete( friendListScrollManager[ listType ].scrollCameraPos );
		}
		
		// With no items, the shared label shows this tab's empty-list text.
		if( friendListScrollManager[ listType ].GetTotalItemNum() <= 0 )
		{
			ibnYouFriendsAPST.gameObject.SetActive( true );
			ibnYouFriendsAPST.text = emptyFriendListNotice[ listType ];
		}
		else
		{
			ibnYouFriendsAPST.gameObject.SetActive( false );
			List< long > idList = new List< long >();
			
			// Collects non-zero app ids of the listed friends; for example ids 0, 7 and 9 give a
			// request for 7 and 9.
			for( int i = 0; i<friendList.Length; ++i )
			{
				long playerId = friendList[i].GetFriendAppId();
				if( playerId != 0 )
				{
					idList.Add( playerId );
				}
			}
			
			if( MainManager.Instance.platform != null )
			{
				// Profile images load only when a platform exists; the reply goes to
				// GetProfileImageUrlsCallback.
				MainManager.Instance.platform.GetSocialIdOfFriends( idList, 
					new CallbackHandler( gameObject, "GetProfileImageUrlsCallback", true ) );
			}
		}
		
	}
	
	void GetProfileImageUrlsCallback( object data )
	{
		FriendListScrollManager mgr = null;
		// The photos go to whichever tab is current when the reply arrives, not to the tab that
		// asked.
		if( friendListScrollManager.TryGetValue( currentTabMode, out mgr ) )
		{
			mgr.SetPhotoForSlot( data as Dictionary< long, string > );
		}
	}
	
	//===============백그라운드 무브
	public void FriendListShown( object initCamPos = null )
	{
		Debug.Log( "FriendListUIControl.FriendListShown" );
		// initCamPos must be a boxed Vector3, or the cast throws; null means no scroll position to
		// restore.
		if( initCamPos != null )
		{
			scrollCamPos = ( Vector3 )initCamPos;
		}
		else
		{
			scrollCamPos = Vector3.zero;
		}

		MoveListUp( true );
	}

	public void MoveListUp( bool isUp ) {
		// A call while the flag is set is ignored.
		if( isPlayingTweenAnimation ) {
			return;
		}

		isPlayingTweenAnimation = true;
		
		// Hides every list; on show, SetSelectedTab reactivates only the selected tab's list.
		foreach( var scrollMgr in friendListScrollManager )
			scrollMgr.Value.gameObject.SetActive( false );	
		
		// On hide, the current tab is remembered so EndMovingBGForShow can reopen it.
		if( !isUp )
			positiveTab = currentTabMode;		
		const float localStPosY = 4000;
		const float localEdPosY = 1000;
		const float localStEdPosX = 0;
		const float localStEdPosZ = -400;
		
		// Showing ends at Y 1000 and hiding ends at Y 4000, with X 0 and Z -400 in both cases.
		var stPosY = ( isUp ) ? localStPosY : localEdPosY;
		var edPosY = ( isUp ) ? localEdPosY : localStPosY;
				
		Vector3 startPos;			startPos.x = localStEdPosX;		startPos.y = stPosY;		startPos.z = localStEdPosZ;
		Vector3 endPos;				endPos.x = localStEdPosX;		endPos.y = edPosY;			endPos.z = localStEdPosZ;
		
		TweenPosition tp = rootBackground.GetComponent< TweenPosition >();
		// The tween is disabled and the panel jumps straight to endPos rather than animating.
		tp.enabled = false;
		rootBackground.transform.localPosition = endPos;
		
		// SendMessage calls the handler on this GameObject at once, so isPlayingTweenAnimation is
		// already cleared when MoveListUp returns.
		gameObject.SendMessage( ( isUp ) ? "EndMovingBGForShow" : "EndMovingBGForHide" );
		
	}
		
	public void EndMovingBGForShow()
	{
		isPlayingTweenAnimation = false;
		// Resetting to NONE stops SetSelectedTab's same-tab early return, so the remembered tab is
		// rebuilt and refetched.
		currentTabMode = FRIEND_LIST_TYPE.NONE;
		SetSelectedTab( (int)positiveTab );
	}
	
	public void EndMovingBGForHide()
	{
		isPlayingTweenAnimation = false;
		var lobby = LobbyUIControl.GetGlobalInstance();
		// Asks the lobby to close the friend list if a lobby instance exists.
		if( lobby ) lobby.ShowFriendList( false );
	}
	
	
	public void TouchGoFriendHome( CommonFriend friend, Vector3 scrollCamPos )
	{
		// Saves the tab to reopen on return; the scrollCamPos parameter shadows the field and is
		// handed only to the scene change.
		positiveTab = currentTabMode;		
		MainManager.Instance.GoToFriendLobbyScene( friend.uuid, scrollCamPos );
	}
	
	public void TouchCloseButton( GameObject sender )
	{
		MoveListUp( false );
	}
	
	public void SetNoticeTab( int reqCount )
	{
		SetTabBadage( FRIEND_LIST_TYPE.REQUEST, reqCount );	
	}
	
	public void SetTabBadage( FRIEND_LIST_TYPE tabType, int reqCount )
	{
		// Zero or negative counts clear the badge sprite and text.
		if( reqCount <= 0 )
		{
			reqIconSprite[tabType].spriteName = string.Empty;
			reqCountLabel[ tabType ].text = string.Empty;
		}
		else
		{
			reqCountLabel[ tabType ].text = reqCount.ToString();
			reqIconSprite[tabType].spriteName = "icon_Menu_Friend_bottom_7_Red";
			// The badge is 25 pixels wider than the printed count, with a minimum of 108; for
			// example text 40 wide gives 108, and text 100 wide gives 125.
			reqIconSprite[tabType].width = Mathf.Max( 108, (int)reqCountLabel[ tabType ].printedSize.x + 25 );
		}
	}

	//친구 초대.
	public void TouchInvite( GameObject sender )
	{
		// Built once and kept in the static field for every later call.
		if( shareMenu == null )
		{
			shareMenu = new Dictionary< string, int >( 3 );
			shareMenu.Add( "Invite_Facebook", 0 );
			shareMenu.Add( "Invite_Tstory", 1 );
			shareMenu.Add( "Invite_Etc", 2 );
		}
		
		string shareString = string.Format( GameDB.GetLocalizedString( "TXT_NETWORK_INVITE_FRIEND" ), Network.Instance.GetMyInfo().playername );
		int shareResult;
		string senderName = sender.name;
		
		// A sender name that is not in the map does nothing.
		if( shareMenu.TryGetValue( senderName, out shareResult ) )
		{
			switch( shareResult )
			{
			case 0:
				//페이스북 공유.
				FB.AppRequest
				(
            	shareString,
            	null,
            	string.Empty, //Filters: "app_users" or "app_non_users"
           		null, // Per user
            	null, // Max Recipients
            	string.Empty, // data params to pass around when the link is clicked
		    	string.Empty, //title: Dialog title
		    	null // callback
				);
				break;
			case 1:
				if( !MainManager.Instance.osFunctions.AppSendTStory( shareString, GameDB.GetLocalizedString( "TXT_BUTTON_INVITE" ) ) )	
				{
					MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "TXT_POPUP_NO_SEND_INVITE_TSTORE" ),
						false, CommonGUIControl.MessageBox.TOP_CENTER );
				}
				break;
			case 2:					
				// The generic share appends two newlines and the Android app URL from GameDB, and
				// shows a message if ShareText returns false.
				if( !MainManager.Instance.osFunctions.ShareText( shareString + "\n\n" + AbstractSingleton< GameDB >.Instance.GetOtherData().androidAppURL ) )
					MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString( "TXT_POPUP_NO_SEND_INVITE_ETC" ), false, CommonGUIControl.MessageBox.TOP_CENTER );
				break;
			}
		}
	}
}
