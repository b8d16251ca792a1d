/*
 * Drives one row of a friend scroll list. The row shows either a game friend (CommonFriend) or a
 * social-platform-only friend (MyFriendInfo). The two SetData overloads fill the labels, pick the
 * visible buttons through UpdateButtonState, and start coroutines by name. ShowRemainTime counts
 * down the send-ticket cooldown and then rebinds the row through UpdateStateinfo.
 * DownloadProfileImageInvoke loads a profile picture into the classmark texture. OnEnable rebinds
 * the row and OnDisable stops both coroutines, so the cooldown is recomputed from the clock each
 * time the row becomes active. Button touches are passed on to FriendListScrollManager or to the
 * network layer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FriendListUIScrollSlot : MonoBehaviour 
{
	/// <summary>
	/// These strings are passed to StartCoroutine and StopCoroutine, which find the coroutine by
	/// name. They must match the names of the ShowRemainTime and DownloadProfileImageInvoke methods
	/// exactly.
	/// </summary>
	const string 				eShowRemainTime				= "ShowRemainTime";
	const string 				eDownloadProfileImageInvoke	= "DownloadProfileImageInvoke";

	////////////////////////////////////////////////////////////////////////////
	// public
	public	UISprite 			background;										// slot background image
    /// <summary>
    /// This field is not assigned in the inspector; Awake fills it from a newly created prefab
    /// instance.
    /// </summary>
    [HideInInspector]
    private CommonUIClassIcon classIcon;
	public	UILabel 			levelLabel;										// level text
	public	UILabel 			nameLabel;										// name text
 
	public	Transform 			lastLoginBG;									// @title@("lastloginbg")
	public	UILabel 			lastLoginLabel;									// @title@("lastlogin")
	// data foldable
	public	GameObject 			deleteButton;
	public	UI_TweenScaleButton	sendTicketButton;
	public	GameObject 			homeButton;
	public	GameObject 			acceptButton;
	public	GameObject 			refusalButton;
	public	GameObject 			requestButton;
	
	public	UILabel				sendTicketLabel;								// @title@("sendticket")
	////////////////////////////////////////////////////////////////////////////

	////////////////////////////////////////////////////////////////////////////
	// private external connection component
	Transform 					classmark;
	UILabel						fbName;
	////////////////////////////////////////////////////////////////////////////

	public Transform			fbIcon;
	
	////////////////////////////////////////////////////////////////////////////
	// private
	CommonFriend 				mFriend;
	FriendListUIControl.FRIEND_LIST_TYPE listType;
	FriendListScrollManager 			listManager;
	/// <summary>
	/// Whole minutes left before a ticket can be sent. SetData computes it and ShowRemainTime
	/// lowers it by one per minute.
	/// </summary>
	long 						mRemainTime = 0L;
	/// <summary>
	/// Only the platform SetData overload sets this. Each SetData overload clears the field that
	/// the other one uses, so a row refers to either mFriend or this field.
	/// </summary>
	GamePlatform.MyFriendInfo	mCheckPlatformFriend;							// if FRIEND_LIST_REQUEST_OTHERS display nickname in facebook
	////////////////////////////////////////////////////////////////////////////
	
	// Awake
	void Awake()
	{
		// initialize the reference component here
		background = this.gameObject.GetComponent<UISprite> ();
        // Inst
        GameObject newClassIconInstance = GameObject.Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_COMMON_CLASS_ICON, typeof(GameObject), false, null)) as GameObject;
        // Setting parent keeps the world transform, so the local scale and position are reset
        // afterwards to place the icon at the level group's origin at unit size.
        newClassIconInstance.transform.parent = transform.FindChild(CONSTANTS.levelGroup);
        newClassIconInstance.transform.localScale = Vector3.one;
        newClassIconInstance.transform.localPosition = Vector3.zero;
        classIcon = newClassIconInstance.GetComponent<CommonUIClassIcon>();
        // A touch on the class icon calls TouchClassIcon on this object by name.
        classIcon.SetOnClickFunction(gameObject, "TouchClassIcon");

		// Text
		acceptButton.transform.FindChild(CONSTANTS.labelText).GetComponent<UILabel>().text = GameDB.GetLocalizedString(CONSTANTS.PARTNER_BUTTON_ACCEPT);
		refusalButton.transform.FindChild(CONSTANTS.labelText).GetComponent<UILabel>().text = GameDB.GetLocalizedString(CONSTANTS.PARTNER_BUTTON_REJECT);
		requestButton.transform.FindChild(CONSTANTS.labelText).GetComponent<UILabel>().text = GameDB.GetLocalizedString(CONSTANTS.PARTNER_BUTTON_FRIEND_REQUEST);

		this.sendTicketLabel.text			= GameDB.GetLocalizedString(CONSTANTS.FRIEND_SEND_TICKET);

		// external component connection
		this.classmark = this.transform.FindChild(CONSTANTS.iconClassIcon);
		// Any value set in the inspector is replaced by this child lookup.
		this.fbIcon = this.transform.FindChild("FBIcon");

		// The nickname label sits on the same transform as fbIcon, so scaling fbIcon to zero also
		// hides the nickname.
		this.fbName = this.fbIcon.GetComponent<UILabel>();
	}
	
	/**
	 * @brief bind the profile information 
	 * @param profile object containing the detailed information about the user
	 */
	public void SetData( FriendListUIControl.FRIEND_LIST_TYPE listType, CommonFriend friend, FriendListScrollManager listManager )
	{
		// reset the value about the platform friend
		mCheckPlatformFriend	= null;

		this.mFriend 			= friend;
		this.listType 			= listType;
		this.listManager		= listManager;

		// button set to enabled by setting below
		UpdateButtonState( listType );

		// Last online time
		this.lastLoginBG.localScale		= Vector3.one;
		// lastlogintime is passed straight to GetLastLoginDateString, which reads it as minutes
		// elapsed.
		this.lastLoginLabel.text		= GetLastLoginDateString( friend.lastlogintime );
		
		// data
		this.levelLabel.text			= friend.level.ToString();
		this.nameLabel.text				= friend.name.ToString();
		// class icon but if it is player, no value
		if ( !this.classIcon.gameObject.activeSelf )
			this.classIcon.gameObject.SetActive( true );
		this.classIcon.SetClassIcon(friend.classid);
		
		// market
		// image bind
		if ( this.classmark != null )
		{
			// The classmark is hidden on every bind. It is shown again only when a profile image
			// download succeeds.
			if ( this.classmark.gameObject.activeSelf )
				this.classmark.gameObject.SetActive(false);
		}

		// check playform
		bool hasSameFacebookFriend = false;
		if ( MainManager.Instance.platform != null )
		{
			// Besides returning a flag, CheckBoundTalbe stops any pending image download and may
			// start a new one for this friend.
			hasSameFacebookFriend = CheckBoundTalbe( MainManager.Instance.platform.GetSnoToSocialId() );
		}

		// disable delete button if today's delete count reached the limit
		if( this.deleteButton.activeSelf )
		{
			UI_TweenScaleButton button = deleteButton.GetComponent<UI_TweenScaleButton>();
			if( button != null )
			{
				// Delete is allowed only while today's delete count is below the daily maximum.
				// With a count of 5 and a maximum of 5, the button is dimmed and ignores touches.
				bool bEnable = Network.Instance.GetMyInfo().todayFriendDeleteCount < GameDB.Formula.GetMaxDeleteFriendCountOfDay();
				button.SetDimmed(!bEnable);
				button.EnableTouch(bEnable);
			}
		}

		// remaingtime
		this.mRemainTime		= 0;

		// Local UTC seconds plus the server offset, giving the server's current time in seconds.
		long currentTime		= Definitions.GetCurrentTimeInSecondUTC() + Network.Instance.GetMyInfo().offsetservertime;
		// lastsendtime is treated as the moment sending becomes allowed. Integer division turns
		// the seconds left into whole minutes, truncating: 150 s left gives 2, and 59 s gives 0,
		// which enables the button at once.
		this.mRemainTime		= (friend.lastsendtime - currentTime)/(60);
		if ( mRemainTime <= 0 )
		{
			// you can send ticket
			this.sendTicketButton.SetDimmed(false);
			this.sendTicketButton.EnableTouch(true);
			this.sendTicketLabel.text		= GameDB.GetLocalizedString(CONSTANTS.FRIEND_SEND_TICKET);
		}
		else
		{
			// set coroutine
			StopCoroutine(eShowRemainTime);
			if ( gameObject.activeInHierarchy )
				StartCoroutine(eShowRemainTime);

			this.sendTicketButton.SetDimmed(true);
			this.sendTicketButton.EnableTouch(false);
		}
		
		/////////////////////////////////////
		// platform
		bool fbDisplayFalg						= false;

		if ( MainManager.Instance.platform != null )
		{
			Logger.Instance.DE_LOG("friend.GetFriendAppId() : " + friend.GetFriendAppId());
			// A match in the platform's friend table shows the social nickname and the gray
			// background.
			GamePlatform.MyFriendInfo info = MainManager.Instance.platform.GetFriendInfo(friend.GetFriendAppId());
			if ( info != null )
			{
				fbDisplayFalg				= true;
				this.fbName.text			= info.socialNickname;
			} 
		}

		UISprite useBackground				= this.background;
		string usePath						= (fbDisplayFalg == true) ? CONSTANTS.backGray : CONSTANTS.backNormal;

		useBackground.spriteName			= usePath;
		// fbIcon is hidden by zero scale, not by deactivation.
		this.fbIcon.localScale				= (fbDisplayFalg == true) ? Vector3.one : Vector3.zero;
		if ( fbDisplayFalg == false )
			this.fbName.text					= string.Empty;
	}

	public void SetData( FriendListUIControl.FRIEND_LIST_TYPE listType, GamePlatform.MyFriendInfo platformFriend, FriendListScrollManager listManager )
	{
		this.mCheckPlatformFriend	= platformFriend;

		this.mFriend 			= null;
		this.listType 			= listType;
		this.listManager		= listManager;
		
		// button set to enabled by setting below
		UpdateButtonState( listType );
		
		// Last online time
		this.lastLoginBG.localScale		= Vector3.zero;
        
		// Message
		this.levelLabel.text			=	string.Empty;
		// data
		this.nameLabel.text				= platformFriend.socialNickname;
		// class icon but if it is player, no value
		if ( !this.classIcon.gameObject.activeSelf )
			this.classIcon.gameObject.SetActive( true );
		// Platform-only friends always get the player class icon.
		this.classIcon.SetClassIcon(CONSTANTS.classIconPlayer);
		
		// market
		// image bind
		if ( this.classmark != null )
		{
			if ( this.classmark.gameObject.activeSelf )
				this.classmark.gameObject.SetActive(false);
		}

		if ( string.IsNullOrEmpty(platformFriend.socialPhotoUrl) == false )
		{
			// As in the other overload, the download starts only while the object is active in the
			// hierarchy.
			if ( gameObject.activeInHierarchy )
				StartCoroutine(eDownloadProfileImageInvoke, platformFriend.socialPhotoUrl );
		}

		// disable delete button if today's delete count reached the limit
		if( this.deleteButton.activeSelf )
		{
			UI_TweenScaleButton button = deleteButton.GetComponent<UI_TweenScaleButton>();
			if( button != null )
			{
				bool bEnable = Network.Instance.GetMyInfo().todayFriendDeleteCount < GameDB.Formula.GetMaxDeleteFriendCountOfDay();
				button.SetDimmed(!bEnable);
				button.EnableTouch(bEnable);
			}
		}

		// remaingtime
		this.mRemainTime		= 0;

		// The ticket button is always disabled here, because sending needs mFriend.uuid and
		// mFriend is null for these rows.
		StopCoroutine(eShowRemainTime);
		
		this.sendTicketButton.SetDimmed(true);
		this.sendTicketButton.EnableTouch(false);
		this.sendTicketLabel.text		= GameDB.GetLocalizedString(CONSTANTS.FRIEND_SEND_TICKET);

		// new
		bool fbDisplayFalg						= true;
		UISprite useBackground					= this.background;
		string usePath							= (fbDisplayFalg == true) ? CONSTANTS.backGray : CONSTANTS.backNormal;
		
		useBackground.spriteName				= usePath;
		this.fbIcon.localScale					= (fbDisplayFalg == true) ? Vector3.one : Vector3.zero;
	}

	IEnumerator ShowRemainTime()
	{
		// The label shows the value before each decrement. A start value of 3 displays 3, 2 and 1
		// across three minutes, then the loop ends.
		sendTicketLabel.text = "";
		// The loop subtracts one from mRemainTime per sixty-second wait because SetData stored
		// minutes, so a value of 10 finishes after about ten minutes.
		while( this.mRemainTime > 0)
		{
			sendTicketLabel.text	= PartnerUIControl.GetRemainTimeFormatString( this.mRemainTime, string.Empty );
			this.mRemainTime		-= 1;
			yield return new WaitForSeconds(60.0f);
		}

		// change to send ticket image
		UpdateClientSendTime();
		UpdateStateinfo();	// recall the setting code
	}

	// Update Send Time To local
	void UpdateClientSendTime()
	{
		// data update
		if ( mFriend == null )
		{
			// Platform-only rows have no CommonFriend to update.
			return;
		}

		mFriend.lastsendtime	= Definitions.HEART_SEND_REMAIN_INITIALIZE;
	}

	/**
	 * @brief update button's state
	 * @param listType whos
	 */
	public void UpdateButtonState( FriendListUIControl.FRIEND_LIST_TYPE listType )
	{
		// Each listed case sets all six buttons. JACK shows home, send-ticket and delete; REQUEST
		// shows accept and refusal; RECOMMEND and SEARCH show only request. Any other value leaves
		// the buttons as they were. Checking activeSelf first skips redundant SetActive calls.
		switch( listType )
		{
		case FriendListUIControl.FRIEND_LIST_TYPE.JACK:
			if( !this.homeButton.activeSelf )
				this.homeButton.SetActive(true);

			if( !this.sendTicketButton.gameObject.activeSelf )
				this.sendTicketButton.gameObject.SetActive(true);

			// nothing
			if( !this.deleteButton.activeSelf )
				this.deleteButton.SetActive(true);
			
			if( this.refusalButton.activeSelf )
				this.refusalButton.SetActive(false);
			
			if( this.acceptButton.activeSelf )
				this.acceptButton.SetActive(false);
			
			if( this.requestButton.activeSelf )
				this.requestButton.SetActive(false);

			break;
			
		case FriendListUIControl.FRIEND_LIST_TYPE.REQUEST:

			if( this.homeButton.activeSelf )
				this.homeButton.SetActive(false);		

			if( this.sendTicketButton.gameObject.activeSelf )
				this.sendTicketButton.gameObject.SetActive(false);

			if( this.deleteButton.activeSelf )
				this.deleteButton.SetActive(false);
			
			if( !this.refusalButton.activeSelf )
				this.refusalButton.SetActive(true);
			
			if( !this.acceptButton.activeSelf )
				this.acceptButton.SetActive(true);
			
			if( this.requestButton.activeSelf )
				this.requestButton.SetActive(false);			

			break;

		// Track you
		case FriendListUIControl.FRIEND_LIST_TYPE.RECOMMEND:
		case FriendListUIControl.FRIEND_LIST_TYPE.SEARCH:
            if (this.homeButton.activeSelf)
                this.homeButton.SetActive(false);
				
			if( this.sendTicketButton.gameObject.activeSelf )
				this.sendTicketButton.gameObject.SetActive(false);

			if( this.deleteButton.activeSelf )
				this.deleteButton.SetActive(false);
			
			if ( this.refusalButton.activeSelf)
				this.refusalButton.SetActive(false);
			
			if ( this.acceptButton.activeSelf)
				this.acceptButton.SetActive(false);
			
			if ( !this.requestButton.activeSelf)
				this.requestButton.SetActive(true);			

			break;
		}
	}
	
	/**
	 * @brief yDateValue diffrence between today
	 * @return designated string
	 */
	public string GetLastLoginDateString(long pasttiem)
	{
		// pasttiem is read as minutes. Below one day it prints minutes, below WEEK_DAY_COUNT days
		// it prints whole days, and beyond that it prints pasttiem divided by the week length
		// using the DAY2 string.
		string date = string.Empty;
		
		// over day
		// over day
		int cmpTime1 = Definitions.DAY_MINUTE;
		// over week
		int cmpTime2 = Definitions.WEEK_DAY_COUNT * cmpTime1;
		
		if( pasttiem < (long)cmpTime1 )
		{
			date = string.Format(GameDB.GetLocalizedString(CONSTANTS.COMMON_TIME_TEXT_MIN), pasttiem);
		}
		else if( pasttiem < (long)cmpTime2 )
		{
			// The division is between integers and happens before the float cast, so FloorToInt
			// only converts. A value of three and a half days' minutes prints 3.
			date = string.Format(GameDB.GetLocalizedString(CONSTANTS.COMMON_TIME_TEXT_DAY), Mathf.FloorToInt( (float)(pasttiem/cmpTime1)) );
		}
		else
		{
			date = string.Format(GameDB.GetLocalizedString(CONSTANTS.COMMON_TIME_TEXT_DAY2), Mathf.FloorToInt( (float)(pasttiem/cmpTime2)) );
		}
        return date;
	}

	public void UpdateStateinfo()
	{
		// Only game-friend rows can be rebuilt from stored state; platform rows keep what they
		// show.
		if (mFriend == null)
			return;

		SetData(this.listType, this.mFriend, this.listManager);	// recall the setting code
	}
	
	// TouchButton
	/**
	 * @brief touch the left button's event
	 * @param sender name
	 */
	public void TouchButton( GameObject sender )
	{
		// Dispatch is by the sender GameObject's name, so each button object must be named exactly
		// like its CONSTANTS entry.
		string senderName = sender.name;
		CallbackHandler handler;
		switch( senderName )
		{
		case CONSTANTS.deleteButton:			// 삭제
			this.listManager.TouchDeleteButton(this.mFriend);
			break;
		case CONSTANTS.sendTicketButton:		// 선물보내기('하트보내기')
			// The send result comes back to this object through CallbackHandler under the
			// eventNetworkSendHeartResult event name.
			handler = new CallbackHandler(base.gameObject, CONSTANTS.eventNetworkSendHeartResult);
			Network.Instance.SendFriendSendPresent( this.mFriend.uuid, handler );
			UpsightControl.LogSendTicket(Network.Instance.GetMyInfo().lastStage);
			break;
		case CONSTANTS.homeButton:				// home
			UpsightControl.Home26Check(Network.Instance.GetMyInfo().lastStage);
			this.listManager.TouchGoFriendHome(this.mFriend);
			break;
		case CONSTANTS.acceptButton:			// accept
			this.listManager.TouchAcceptButton(this.mFriend);
			break;
		case CONSTANTS.refusalButton:			// refusal
			this.listManager.TouchRejectButton(this.mFriend);
			break;
		case CONSTANTS.requestButton:			// friend request
			// The second argument is false for SEARCH and true for RECOMMEND. A game friend takes
			// precedence over a platform friend.
			if ( this.listType == FriendListUIControl.FRIEND_LIST_TYPE.SEARCH )
			{
				if ( this.mFriend != null )
					this.listManager.TouchSendRequestButton(this.mFriend, false );
				else if ( this.mCheckPlatformFriend != null )
					this.listManager.TouchSendRequestButton(this.mCheckPlatformFriend, false );
			}
			else if ( this.listType == FriendListUIControl.FRIEND_LIST_TYPE.RECOMMEND )
			{
				if ( this.mFriend != null )
					this.listManager.TouchSendRequestButton(this.mFriend, true );
				else if ( this.mCheckPlatformFriend != null )
					this.listManager.TouchSendRequestButton(this.mCheckPlatformFriend, true );
			}
			break;
		}
	}
	
	//
	// invoke the Network
	public void NetworkSendHeartResult( System.Object data )
	{
		// The payload is unboxed to int; 0 means success and any other value counts as failure.
		int result = (int)data;

		// friend 
		UpdateStateinfo();

		////////////////////////////////////
		// success
		if ( result == 0 )
		{
			// Show Message
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox( string.Format(GameDB.GetLocalizedString(CONSTANTS.FRIEND_SEND_TICKET_MESSAGE), this.mFriend.name), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
		}
		// fail
		else 
		{
			MainManager.Instance.GetCommonGUIControl().ShowMessageBox( GameDB.GetLocalizedString(CONSTANTS.FRIEND_HEART_FAIL_OTHER), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
		}
	}
	
	/**
	 * @brief It begin to work since Enable is set
	 */
	void OnEnable()
	{
		// Coroutines stop when the object is deactivated. Rebinding here restarts the countdown
		// with the remaining time measured from the current clock.
		UpdateStateinfo();
	}

	/**
	 * @brief It end to work since Enable is unset
	 */
	void OnDisable()
	{
		StopCoroutine(eShowRemainTime);
		StopCoroutine(eDownloadProfileImageInvoke);
	}


	/**
	 * @brief check the table for duplicating
	 * @param totalTable it is match the p and p
	 * @return value
	 */
	public bool CheckBoundTalbe( Dictionary<long, string> totalTable )
	{
		// Cancels any earlier download so an image for a previous binding does not land in this
		// row.
		StopCoroutine(eDownloadProfileImageInvoke);
		if( totalTable != null )
		{
			// invoke the value
			string value;
			// A key of 0 (no game friend) skips the lookup and returns false. True is returned
			// only when the table holds a non-empty URL for the friend's app id.
			long key			= 0;
			if ( this.mFriend != null )
				key				= this.mFriend.GetFriendAppId();

			if ( key != 0 )
			{
				if ( totalTable.TryGetValue( key, out value) == true )
				{
					if ( string.IsNullOrEmpty(value) == false )
					{
						if ( gameObject.activeInHierarchy )
							StartCoroutine(eDownloadProfileImageInvoke, value );
						return true;
					}
				}
			}
		}

		return false;
	}

    /**
    * @brief Bring the information of profile from online
    * @param url value it is including the url
    */
    IEnumerator DownloadProfileImageInvoke(string url)
    {
        WWW www = new WWW(url);
        yield return www;
		// On a download error nothing on the row changes.
		if (string.IsNullOrEmpty (www.error))
		{
			this.classIcon.gameObject.SetActive(true);
			if (this.classmark != null)
			{
				if(this.classmark.gameObject.activeSelf == false)
					this.classmark.gameObject.SetActive(true);
				UITexture useTex = this.classmark.GetComponent<UITexture>();
				if (useTex != null)
				{
					if (useTex.mainTexture != null)
					{
						// The previous downloaded texture is destroyed before it is replaced, so
						// repeated binds do not pile up textures.
						Destroy (useTex.mainTexture);
					}

					useTex.mainTexture = www.texture;

					// After the photo is set, the character sprite under classmark is chosen from
					// the class id, using the player id for platform-only rows.
					if (mFriend != null)
						FriendListUIScrollSlot.UpdateImage(this.classmark, mFriend.classid);
					else if (mCheckPlatformFriend != null)
						FriendListUIScrollSlot.UpdateImage(this.classmark, CONSTANTS.classIconPlayer);

				}
			}
		}
	}

	/**
	 * @brief Image Updating
	 * @param classmark is transform component
	 * @param classid class number
	 */
	public static void UpdateImage(Transform classmark, int classid)
	{
		// Static, so it depends only on the given transform. The rival id picks the seal
		// background, the man id picks the happy one, and any other id keeps the normal one.
		// Nothing changes if the character child is missing.
		Transform character = classmark.FindChild(CONSTANTS.iconCharacter);
		if (character != null)
		{
			string str = CONSTANTS.backNormal;
			if (classid == CONSTANTS.classIconRival)
			{
				str = CONSTANTS.backSeal;
			}
			else if (classid == CONSTANTS.classIconMan)
			{
				str = CONSTANTS.backHappy;
			}
			character.GetComponent<UISprite>().spriteName = str;
		}
	}

	/**
	 * @brief touch event attribute 
	 * @param sender which gameObject name is it?
	 */
	public void TouchClassIcon( GameObject sender )
	{
		// Only game friends have a uuid to open an info window for, so touches on platform rows
		// are ignored.
		if ( this.mFriend != null )
		{
			MainManager.Instance.GetCommonGUIControl().ShowFriendInfoUI( this.mFriend.uuid, false );
		}
	}
}
