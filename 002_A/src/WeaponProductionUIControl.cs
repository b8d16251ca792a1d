/*
 * Runs a weapon production screen that slides in and out with position and alpha tweens. When the
 * show slide ends, its finish callback fills the part and weapon lists from the player's items,
 * picks a selected weapon, and shows that weapon's grip, guard and effect parts in three mounted
 * slots along with a weapon model. Part tabs set a sort type that is passed to the part list and
 * shown by swapping tab sprites. Part details open in side popups: at most one right and one left
 * popup exist at a time, and the main close button stays hidden while either is open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class WeaponProductionUIControl : AbstractGlobalInstance<WeaponProductionUIControl>
{
	[HideInInspector]
	public enum PART_SORT_TYPE
	{
		ALL = 0,
		GRIP = 1,
		GUARD,
		EFFECT,
		Last
	}
	public const string RIGHT_POPUP_CLOSE = "RightPopupClose";
	public const string LEFT_POPUP_CLOSE = "LeftPopupClose";
	public const string ALL_POPUP_CLOSE = "AllPopupClose";
	
	public GameObject RootUIBackground;
	public GameObject WeaponProductionCloseButton;
	public GameObject WeaponSlot;
	GameObject weaponInstance;

	public GameObject PartScrollContents;
	public GameObject WeaponScrollContents;
	public GameObject ScrollViewBorder;
	
	public WPMountedPartSlot MountedPart1;
	public WPMountedPartSlot MountedPart2;
	public WPMountedPartSlot MountedPart3;
	/// <summary>
	/// Maps a sort type value (1 to 3, for GRIP, GUARD and EFFECT) to its tab sprite. ALL has no
	/// entry, so while it is current, no tab shows its "_on" sprite.
	/// </summary>
	Dictionary<int, UISprite> spriteDirectory = new Dictionary<int, UISprite>();
	/// <summary>
	/// Starts as ALL (0), the enum's default value, until a tab is touched.
	/// </summary>
	PART_SORT_TYPE partSortType;
	
	public Transform PopLayer;
	public GameObject PopupPartDetailPrefab;
	/// <summary>
	/// Each holds the popup instance created for its side, or null once it has been destroyed after
	/// sliding out.
	/// </summary>
	GameObject leftPopupManager;
	GameObject rightPopupManager;
	
	public CommonItem currentSelectWeapon = null;
	
	private const string SET_SELECTED_WEAPON_HEADER = "gui_weapon_tab_en_";
	
	// Use this for initialization
	void Start ()
	{
		// Looks up objects named with the header plus 1, 2 and 3, then takes the UISprite on each
		// object or its nearest parent.
		for(int i = (int)PART_SORT_TYPE.GRIP; i < (int)PART_SORT_TYPE.Last; i += 1)
		{
			GameObject gameObject = GameObject.Find(SET_SELECTED_WEAPON_HEADER + i).gameObject;
			spriteDirectory.Add(i, NGUITools.FindInParents<UISprite>(gameObject));
		}
	}

	public void OnEnable()
	{
		// Enabling the component always plays the show animation, which then loads the data when
		// it finishes.
		SetPanelVisible(true);
	}
	
	/// <summary>
	/// Used by name with CancelInvoke and Invoke, so it must match the method name. The show tween
	/// names that method with the same literal string.
	/// </summary>
	private const string SET_MY_CHARACTER_DATA_FOR_INVOKE = "SetMyCharacterDataForInvoke";
	
	public void RefreshPlayerData()
	{
		Debug.Log("RefreshPlayerData");
		// Captures the slot before the lists are rebuilt, because SetWeaponListData calls
		// SetSelectedWeapon and replaces currentSelectWeapon with a default. The lookup below then
		// restores the earlier choice.
		int selectedWeaponSlot = (int)GameDB.INVENTORY.MAX_SLOT;
			
		if(currentSelectWeapon != null)
			selectedWeaponSlot = currentSelectWeapon.slot;
		
		Player player = Network.Instance.GetMyInfo();
		SetPartListData(player.items);
		SetWeaponListData(player.items);
		
		if(selectedWeaponSlot != (int)GameDB.ITEM_INVALID_ID.INVALID && null != player.items)
		{
			foreach(CommonItem item in player.items)
			{
				// Stops at the first item in the remembered slot. It becomes selected only if its
				// GameDB entry is type WEAPON; otherwise the default chosen by the list rebuild
				// stays.
				if(item.slot == selectedWeaponSlot)
				{
					GameDB.Items gameDBItem;
					if(AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out gameDBItem))
					{
						if(gameDBItem.I_Type1 == (int)GameDB.ITEM_TYPE1_ID.WEAPON)
						{
							SetSelectedWeapon(item);
						}
					}
					break;
				}
			}
		}
		
	}
	
	public void SetSelectedWeapon(CommonItem item)
	{
		int gripID = (int)GameDB.ITEM_INVALID_ID.INVALID;
		int[] gripOptionIDs = {(int)GameDB.ITEM_INVALID_ID.INVALID,(int)GameDB.ITEM_INVALID_ID.INVALID,(int)GameDB.ITEM_INVALID_ID.INVALID};
		int guardID = (int)GameDB.ITEM_INVALID_ID.INVALID;
		int[] guardOptionIDs = {(int)GameDB.ITEM_INVALID_ID.INVALID,(int)GameDB.ITEM_INVALID_ID.INVALID,(int)GameDB.ITEM_INVALID_ID.INVALID};
		int effectID = (int)GameDB.ITEM_INVALID_ID.INVALID;
		int[] aniOptionIDs = {(int)GameDB.ITEM_INVALID_ID.INVALID,(int)GameDB.ITEM_INVALID_ID.INVALID,(int)GameDB.ITEM_INVALID_ID.INVALID};
		// part_id and the three part_option arrays are read by the same index as parallel arrays.
		// A part whose id is not found, or whose type is not grip, guard or effect, is skipped. If
		// two parts share a type, the later index wins. A type with no part keeps the INVALID id
		// and options.
		for(int i = 0 ; i < item.part_id.Length ; ++i)
		{
			GameDB.Items itemInfo;
			if(AbstractSingleton<GameDB>.Instance.GetData(item.part_id[i], out itemInfo))
			{
				int type = itemInfo.I_Type2;
				switch(type)
				{
				case (int)GameDB.ITEM_TYPE2_ID.GRIP:
					gripID = item.part_id[i];
					gripOptionIDs[0] = item.part_option1_id[i];
					gripOptionIDs[1] = item.part_option2_id[i];
					gripOptionIDs[2] = item.part_option3_id[i];
					break;
				case (int)GameDB.ITEM_TYPE2_ID.GUARD:
					guardID = item.part_id[i];
					guardOptionIDs[0] = item.part_option1_id[i];
					guardOptionIDs[1] = item.part_option2_id[i];
					guardOptionIDs[2] = item.part_option3_id[i];
					break;
				case (int)GameDB.ITEM_TYPE2_ID.EFFECT:
					effectID = item.part_id[i];
					aniOptionIDs[0] = item.part_option1_id[i];
					aniOptionIDs[1] = item.part_option2_id[i];
					aniOptionIDs[2] = item.part_option3_id[i];
					break;
				}
			}

		}
		MountedPart1.InitPart(gripID, gripOptionIDs);
		MountedPart2.InitPart(guardID, guardOptionIDs);
		MountedPart3.InitPart(effectID, aniOptionIDs);
		
		currentSelectWeapon = item;
		// The previous weapon model is destroyed first, so only one model sits under WeaponSlot at
		// a time.
		if(weaponInstance)
		{
			GameObject.Destroy(weaponInstance);
		}
		Player player = Network.Instance.GetMyInfo();
		weaponInstance = MainManager.CreateWeaponByToBeUsedWeapon(player.byClass, item, WeaponSlot.transform, 1f);
	}
	
	public void SetWeaponListData(CommonItem[] characterData)
	{
		WPWeaponListManager weaponListManager = WeaponScrollContents.GetComponent<WPWeaponListManager>();
		weaponListManager.Clear();
		
		bool bMainWeapon = false;
		CommonItem mainWeapon = new CommonItem();
		List<CommonItem> weaponList = new List<CommonItem>();
		foreach(CommonItem item in characterData)
		{
			// A slot 0 item is treated as the main weapon, and if several are present, the last
			// one wins. The empty CommonItem only gives the log line something to print when there
			// is none.
			if(item.slot == 0)
			{
				mainWeapon = item;
				bMainWeapon = true;
			}
			// Items whose slot lies outside the half-open range from WEAPON_MIN_SLOT up to
			// WEAPON_MAX_SLOT go into the weapon list.
			if(!((int)GameDB.INVENTORY.WEAPON_MIN_SLOT <= item.slot && item.slot < (int)GameDB.INVENTORY.WEAPON_MAX_SLOT))
			{
				weaponList.Add(item);
			}
		}
		
		Debug.Log("MainWeapon Slot : " + mainWeapon );
		byte byClass = Network.Instance.GetMyInfo().byClass;
		// The main weapon is listed first and selected. Without one, the first weapon list entry
		// is selected instead, so a weapon is selected whenever either exists.
		if(bMainWeapon)
		{
			weaponListManager.AddItem(mainWeapon, byClass);
			SetSelectedWeapon(mainWeapon);
		}
		for(int i=0;i< weaponList.Count;i++)
		{
			weaponListManager.AddItem(weaponList[i], byClass);
			if(i==0 && !bMainWeapon)
			{
				SetSelectedWeapon(weaponList[i]);
			}
		}
		// Scheduled through Invoke with zero delay, so the scroll setup runs later rather than
		// inside this call.
		weaponListManager.Invoke("ScrollMangerReady", 0f);
	}
	
	public void SetPartListData(CommonItem[] characterData)
	{
		WPPartListManager partListManager = PartScrollContents.GetComponent<WPPartListManager>();
		// The list is loaded before any items are added. Items with itemid 0 are skipped, and only
		// slots outside the range from MIN_SLOT up to WEAPON_MIN_SLOT are added.
		partListManager.LoadItems();
		
		if(null != characterData)
		{
			foreach(CommonItem item in characterData)
			{
				if(item.itemid == 0)
					continue;
				int slot = item.slot;
				if(!((int)GameDB.INVENTORY.MIN_SLOT <= slot && slot < (int)GameDB.INVENTORY.WEAPON_MIN_SLOT))
				{
					partListManager.AddItem(item);
				}
			}
		}
	}
	
	public void TouchCloseButton(GameObject sender)
	{
		SetPanelVisible(false);
	}
	
	public void TouchPartListSortButton(GameObject sender)
	{
		Debug.Log("WeaponProductionUIControl::OnTouchPartListSortButton : " + sender.name);
		// Maps tab button names to sort types; any other sender name is ignored.
		if(sender.name == "gui_btn_upgrade_tab_grip")
		{
			TouchPartListSortType(WeaponProductionUIControl.PART_SORT_TYPE.GRIP);
		}
		else if(sender.name == "gui_btn_upgrade_tab_guard")
		{
			TouchPartListSortType(WeaponProductionUIControl.PART_SORT_TYPE.GUARD);
		}
		else if(sender.name == "gui_btn_upgrade_tab_effect")
		{
			TouchPartListSortType(WeaponProductionUIControl.PART_SORT_TYPE.EFFECT);
		}
	}
	
	public void  TouchPartListSortType(WeaponProductionUIControl.PART_SORT_TYPE sortType)
	{
		// Choosing the type that is already current does nothing, which includes the sprite update
		// and the message.
		if(partSortType == sortType)
			return;
		
		partSortType = sortType;
		
		foreach(KeyValuePair<int, UISprite> spriteTemp in spriteDirectory)
		{
			// Only the matching tab gets the "_on" suffix. For example, GUARD (2) sets key 2 to
			// the header plus "2_on" and sets keys 1 and 3 to their plain names.
			if(spriteTemp.Key == (int)sortType)
				spriteTemp.Value.spriteName = SET_SELECTED_WEAPON_HEADER + spriteTemp.Key + "_on";
			else
				spriteTemp.Value.spriteName = SET_SELECTED_WEAPON_HEADER + spriteTemp.Key;
		}
		// SendMessage passes the enum to whatever component on the part list handles ChageSortType.
		PartScrollContents.SendMessage("ChageSortType", sortType);
	}
	
	public void WeaponProductionShown()
	{
	}
	
	public void SetPanelVisible(bool isVisible)
	{
		// Cancels a pending data load, so hiding right after showing cannot refill the lists
		// behind a hidden panel.
		CancelInvoke(SET_MY_CHARACTER_DATA_FOR_INVOKE);
		
		// On hide, the contents are turned off at once. On show, they stay as they were until the
		// slide finishes and the finish callback turns them on.
		if(!isVisible)
		{
			WeaponSlot.gameObject.SetActive(false);
			PartScrollContents.SetActive(false);
			WeaponScrollContents.SetActive(false);
			ScrollViewBorder.SetActive(false);
		}
		
		float showPosition = Screen.height * 0.5f;
		float hidePosition = - Screen.height * 0.5f;
		float durationSec = 0.35f;
		
		// With a screen height of 720, showing moves the background from y 360 to -360, and hiding
		// moves it from -360 to 360.
		float selectedCharPos = isVisible ? showPosition : hidePosition;
		Vector3 currentPos = new Vector3(0, selectedCharPos, 0);
		float toSelectedCharPos = isVisible ? hidePosition : showPosition;
		Vector3 showToPos = new Vector3(0, toSelectedCharPos, 0);
		
		TweenPosition TP = RootUIBackground.GetComponent<TweenPosition>();
		TP.Reset();
		RootUIBackground.transform.localPosition = currentPos;
		TP.to = showToPos;
		TP.from = currentPos;
		TP.duration = durationSec;
		TP.enabled = true;
		TP.eventReceiver = this.gameObject;
		TP.method = isVisible ? UITweener.Method.EaseIn : UITweener.Method.EaseOut;
		// The show finish callback loads the data. The hide finish callback goes to
		// EndMovingWPBGForHide.
		TP.callWhenFinished = isVisible ? "SetMyCharacterDataForInvoke" : "EndMovingWPBGForHide";
		TP.Play();
		
		SetAlphaTweenForChildren(isVisible, gameObject);
	}
	
	public void EndMovingWPBGForShow()
	{
		Invoke(SET_MY_CHARACTER_DATA_FOR_INVOKE, 0);
	}
	
	void SetMyCharacterDataForInvoke()
	{
		WeaponSlot.gameObject.SetActive(true);
		PartScrollContents.SetActive(true);
		WeaponScrollContents.SetActive(true);
		ScrollViewBorder.SetActive(true);
		
		RefreshPlayerData();
		TouchPartListSortType(partSortType);
	}
	
	public void EndMovingWPBGForHide()
	{
		LobbyUIControl lc = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
	}
	
	public void SetAlphaTweenForChildren(bool isShow, GameObject target)
	{
		// GetComponentsInChildren includes the target itself and, by default, only active objects,
		// so inactive children keep their alpha.
		UISprite[] sprites = target.GetComponentsInChildren<UISprite>();
		for(int i = 0; i < sprites.Length; i++)
		{
			SetAlphaTweenForShowAndHide(isShow, sprites[i].gameObject);
		}
		UILabel[] labels = target.GetComponentsInChildren<UILabel>();
		for(int i = 0; i < labels.Length; i++)
		{
			SetAlphaTweenForShowAndHide(isShow, labels[i].gameObject);
		}
	}
	
	public void SetAlphaTweenForShowAndHide(bool isShow, GameObject target)
	{
		float hideAlpha = 0;
		float showAlpha = 1;
		float durationSec = 0.35f;
		
		// Adds a TweenAlpha when there is none. Showing fades from 0 to 1 and hiding fades from 1
		// to 0, both over 0.35 seconds.
		TweenAlpha tweenAlpha = target.GetComponent<TweenAlpha>();
		if( null == tweenAlpha)
		{
			tweenAlpha = target.gameObject.AddComponent<TweenAlpha>();
		}
		tweenAlpha.Reset();
		tweenAlpha.alpha = isShow ? hideAlpha : showAlpha;
		tweenAlpha.from = tweenAlpha.alpha;
		tweenAlpha.to = isShow ? showAlpha : hideAlpha;
		tweenAlpha.duration = durationSec;
		tweenAlpha.Play();
	}
	
		
	public Dictionary<string, string> GetSceneInfoFromWarpZoneData(string warpZoneData)
	{
		Dictionary<string, string> sceneInfo = new Dictionary<string, string>();
		// Expects at least four '/'-separated fields and ignores any after the fourth. For
		// example, "a/b/c/d" maps serverNum to a, serverAddress to b, port to c and warpID to d.
		string[] tmp = warpZoneData.Split('/');
		sceneInfo.Add("serverNum", tmp[0]);
		sceneInfo.Add("serverAddress", tmp[1]);
		sceneInfo.Add("port", tmp[2]);
		sceneInfo.Add("warpID", tmp[3]);
		return sceneInfo;
	}
	
	public void CreatePartDetailPopup(CommonItem item)
	{
		GameObject popup = CreatePopup(PopupPartDetailPrefab, isRightPopup: true);
		WPPopupPartDetail popupManager = popup.GetComponent<WPPopupPartDetail>();

		GameDB.Items itemInfo;
		bool found = AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemInfo);
		
		int mountedPartID = (int)GameDB.ITEM_INVALID_ID.INVALID;
		int[] mountedPartOptionIDs = null;
		// Picks the mounted slot of the same type as the item so the popup can show both parts.
		// Other types leave an INVALID id and null options.
		int type = itemInfo.I_Type2;
		switch(type)
		{
		case (int)GameDB.ITEM_TYPE2_ID.GRIP:
			mountedPartID = MountedPart1.selectedPartID;
			mountedPartOptionIDs = MountedPart1.partOptionIDs;
			break;
		case (int)GameDB.ITEM_TYPE2_ID.GUARD:
			mountedPartID = MountedPart2.selectedPartID;
			mountedPartOptionIDs = MountedPart2.partOptionIDs;
			break;
		case (int)GameDB.ITEM_TYPE2_ID.EFFECT:
			mountedPartID = MountedPart3.selectedPartID;
			mountedPartOptionIDs = MountedPart3.partOptionIDs;
			break;
		}
		
		if(null != popupManager)
		{
			popupManager.SetMountedPartData(mountedPartID, mountedPartOptionIDs);
			popupManager.SetSelectedPartData(item);
		}
	}
	
	public GameObject CreatePopup(GameObject popupPrefab, bool isRightPopup)
	{
		// Only the popup on the side being opened is replaced, so a right popup and a left popup
		// can be open together.
		if(isRightPopup)
		{
			if(null != rightPopupManager)
			{
				GameObject.Destroy(rightPopupManager);
			}
		}
		if(isRightPopup == false)
		{
			if(null != leftPopupManager)
			{
				GameObject.Destroy(leftPopupManager);
			}
		}
		GameObject popup = GameObject.Instantiate(popupPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		popup.transform.parent = PopLayer.transform;
		// Resets the scale to one after parenting, since reparenting keeps the world scale rather
		// than the prefab's local scale.
		popup.transform.localScale = Vector3.one;
		
		if(isRightPopup)
		{
			rightPopupManager = popup;
		}
		else
		{
			leftPopupManager = popup;
		}
		PopupTransition(popup, true, isRightPopup);
		WeaponProductionCloseButton.SetActive(false);
		return popup;
	}
	
	public void PopupTransition(GameObject target, bool isShow, bool isRightPopup)
	{
		// The nested ternaries give these x positions: right show 1000 to 350, right hide 350 to
		// 1000, left show -1000 to -350, and left hide -350 to -1000. y is always 0. The target
		// must carry a TweenPosition.
		float from = isRightPopup ? isShow ? 1000 : 350 : isShow ? -1000 : -350;
		float to = isRightPopup ? isShow ? 350 : 1000 : isShow ? -350 : -1000;
		float posY = 0;
		float durationSec = 0.35f;

		Debug.Log("PopupTransition from : " + from + ", posY : " + posY);
		
		target.transform.localPosition = new Vector3(from, posY, 0);
		
		TweenPosition tweenPos = target.GetComponent<TweenPosition>();
		tweenPos.Reset();
		tweenPos.from = new Vector3(from, posY, 0);
		tweenPos.to = new Vector3(to, posY, 0);
		tweenPos.duration = durationSec;
		tweenPos.eventReceiver = this.gameObject;
		tweenPos.callWhenFinished = isShow ? "EndMovingPopupForShow" : isRightPopup ? "EndMovingPopupForHideRight" : "EndMovingPopupForHideLeft";
		tweenPos.Play();
		
		SetAlphaTweenForChildren(isShow, target);
	}
	
	public void EndMovingPopupForHideRight()
	{
		// Destroys and clears the right popup. The main close button returns only when no left
		// popup is open either.
		if(null != rightPopupManager)
		{
			GameObject.Destroy(rightPopupManager);
		}
		rightPopupManager = null;
		if(null == leftPopupManager)
		{
			if(null == rightPopupManager)
			{
				WeaponProductionCloseButton.SetActive(true);
			}
		}
	}
	
	public void EndMovingPopupForHideLeft()
	{
		// Mirrors the right-side handler: it clears the left popup and shows the main close button
		// only if no right popup remains.
		if(null != leftPopupManager)
		{
			GameObject.Destroy(leftPopupManager);
		}
		leftPopupManager = null;
		if(null == rightPopupManager)
		{
			if(null == leftPopupManager)
			{
				WeaponProductionCloseButton.SetActive(true);
			}
		}
	}
	
	public void EndMovingPopupForShow()
	{
		// Re-enables the "btn_close" child on every popup still open, whichever side just finished
		// sliding in.
		if(null != rightPopupManager)
		{
			Transform closeButton = rightPopupManager.transform.FindChild("btn_close");
			if(null != closeButton)
			{
				closeButton.gameObject.SetActive(true);
			}
		}
		if(null != leftPopupManager)
		{
			Transform closeButton = leftPopupManager.transform.FindChild("btn_close");
			if(null != closeButton)
			{
				closeButton.gameObject.SetActive(true);
			}
		}
	}
	
	public void ClosePopup(GameObject sender)
	{
		// btn_close_a closes the right popup and btn_close_b closes the left one. btn_home closes
		// both; any other sender is ignored.
		if(sender.name == "btn_close_a")
		{
			CloseRightPopup();
		}
		else if(sender.name == "btn_close_b")
		{
			CloseLeftPopup();
		}
		else if(sender.name == "btn_home")
		{
			CloseRightPopup();
			CloseLeftPopup();
		}
	}
	
	public void CloseRightPopup()
	{
		if(null != rightPopupManager)
		{
			// Hides the popup's own close button before it slides out. The slide-out callback then
			// destroys the popup.
			Transform closeButton = rightPopupManager.transform.FindChild("btn_close");
			if(closeButton != null)
			{
				closeButton.gameObject.SetActive(false);
			}
			PopupTransition(rightPopupManager, false, true);
		}
	}
	
	public void CloseLeftPopup()
	{
		if(null != leftPopupManager)
		{
			Transform closeButton = leftPopupManager.transform.FindChild("btn_close");
			if(closeButton != null)
			{
				closeButton.gameObject.SetActive(false);
			}
			PopupTransition(leftPopupManager, false, false);
		}
	}
	
	public void SelectPartItem(CommonItem item = null)
	{
		// A null item opens no popup.
		if(item == null)
		{
			return;
		}
		CreatePartDetailPopup(item);
	}
}
