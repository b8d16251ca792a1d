/*
 * Manages the popups and dim layers of the stage-ready screen. The partner and inventory popups
 * are created from prefabs on first use and kept for later opens, and each gets a close callback
 * that routes back to ClosedPartnerUI or ClosedInventory, which restore the bottom buttons and
 * hide the popup dim layer. howToShowUI records which way the screen was shown; ShowUI sets it and
 * CloseScrollView checks it to reset the grids. The file also builds the round drop list with
 * duplicate groups removed, and sends touches on drop slots to item or partner detail views.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl> {

	public void TouchPartnerSetButton()
	{
		// Get bottom btn
		CommonUIBottomBtn bottomBtnControl = AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance();

		if(null != bottomBtnControl)
		{
			// Every bottom button is hidden while the partner popup is open; ClosedPartnerUI shows
			// them again.
			bottomBtnControl.SetBtnVisibleAll(false, false, false, false);
		}

		if(null == partnerUIControl)
		{
			// The popup is built once and kept in partnerUIControl, so later touches only
			// reactivate it instead of creating another copy.
			GameObject go = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PARTNER_UI, typeof(GameObject), false, null)) as GameObject;
			// Assigning a parent keeps the world transform, so the local scale and position are
			// set explicitly afterwards.
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0, 0, -20);
			go.SetActive(false);

			partnerUIControl = go.GetComponent<PartnerUIControl>();
			partnerUIControl.SetOwnerPlayer(Network.Instance.GetMyInfo());

			bool do_update = Network.Instance.GetMyInfo().AdjustPartnerBattleSlot();
		}
		partnerUIControl.gameObject.SetActive(true);

		partnerUIControl.RootUIShown();
		// The callback names ClosedPartnerUI as a string, so renaming that method means updating
		// this string too.
		partnerUIControl.SetCloseCallbackHandler(new CallbackHandler(gameObject, "ClosedPartnerUI", false));

		ShowDimLayerForPopup(true);
	}

	public void ClosedPartnerUI(object data)
	{
		// Open bottom btn
		CommonUIBottomBtn bottomBtnControl = AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance();
		
		if(null != bottomBtnControl)
		{
			// Closing shows the first button again; the third button follows
			// ce4c585b5f72875be0648b513636c5c6e, and the other two stay hidden.
			bottomBtnControl.SetBtnVisibleAll(true, false, (ce4c585b5f72875be0648b513636c5c6e ? true : false), false);
		}

		ShowFriendButtonGuide();

		ShowDimLayerForPopup(false);
	}

	public void TouchCharacterSet(GameObject sender)
	{
		if(c8d8156c99097b38204db3dd271aacb3d)
		{
			if(null != c531745bc3480acfba491d37480ca5d56)
			{
				GameObject go = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(false, c531745bc3480acfba491d37480ca5d56.transform, false);
			}
		}

		// Toggle bottom btn
		CommonUIBottomBtn bottomBtnControl = AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance();
		
		if(null != bottomBtnControl)
		{
			bottomBtnControl.SetBtnVisibleAll(true, false, (ce4c585b5f72875be0648b513636c5c6e ? true : false), false);
		}
		
		// Unlike the partner popup, the inventory object is left active when it is created, so the
		// activeSelf check below only matters on later opens.
		if(null == inventoryUIControl)
		{
			GameObject go = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INVENTORY_UI, typeof(GameObject), false, null)) as GameObject;
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0, 0, -10);
			
			inventoryUIControl = go.GetComponent<InventoryUIControl>();
		}
		
		if (!inventoryUIControl.gameObject.activeSelf) 
		{
			inventoryUIControl.gameObject.SetActive(true);
		}

		// The inventory is refreshed before InventoryShown, so it opens with current data and not
		// with whatever it held when last closed.
		inventoryUIControl.RefreshInventory(false);
		inventoryUIControl.InventoryShown();
		inventoryUIControl.SetCloseCallbackHandler(new CallbackHandler(gameObject, "ClosedInventory", false));

		ShowDimLayerForPopup(true);
	}

	/// <summary>
	/// The checks run in order and the first match decides. c273fe075b9e49a31d9fcd004a6ac8a66, or
	/// an open inventory or partner popup, blocks the touch. An open item detail popup is closed
	/// here as a side effect and the touch is allowed.
	/// </summary>
	public bool CanTouchDimLayer()
	{
		if(c273fe075b9e49a31d9fcd004a6ac8a66)
		{
			return false;
		}
		else if((null != inventoryUIControl && inventoryUIControl.gameObject.activeInHierarchy) ||
		        (null != partnerUIControl && partnerUIControl.gameObject.activeInHierarchy))
		{
			return false;
		}
		else if(null != itemDetailPopupObject)
		{
			if(itemDetailPopupObject.gameObject.activeInHierarchy)
			{
				CloseItemDetailPopup(null);
				return true;
			}
		}

		return true;
	}

	public void ClosedInventory(object data)
	{
		// Open bottom btn
		CommonUIBottomBtn bottomBtnControl = AbstractGlobalInstance<CommonUIBottomBtn>.GetGlobalInstance();
		
		if(null != bottomBtnControl)
		{
			bottomBtnControl.SetBtnVisibleAll(true, false, (ce4c585b5f72875be0648b513636c5c6e ? true : false), false);
		}

		// The popup dim layer is hidden before any guide is shown, so the guide does not appear
		// under an active dim layer.
		ShowDimLayerForPopup(false);

		if(c8d8156c99097b38204db3dd271aacb3d)
		{
			ShowGuideOnStartButton();
		}
		
		HideGuideForPartnerSet();
		HideGuideForFriendShip();
	}

	void ShowDimLayerForInGame(bool show)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG(" ~~~ " + isInPVMode + " ~~~ " + "show : " + show);
		
		if(isInPVMode)
		{
			// The dim layer is never deactivated; it is hidden by moving it to
			// InGameUIControl.UI_HIDE_POS, and only when isInPVMode is set.
			inGameDimLayer.localPosition = (show ? Vector3.zero : InGameUIControl.UI_HIDE_POS);
		}
	}

	void ShowDimLayerForPopup(bool show)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG(" ~~~ show : " + show);
		
		// Unlike the in-game layer, the popup dim layer is turned on and off with SetActive.
		popupDimLayer.SetActive(show);
	}

	void ShowUI(eHowToShowUI howTo)
	{
		// Each call first resets the screen: it hides cce666af9c8ca975e8c00931760f52096 and the
		// in-game dim layer and blocks the start button. Only STAGE_READY_TO_GAME goes on to fill
		// the text and grids.
		howToShowUI = howTo;
		
		cce666af9c8ca975e8c00931760f52096.SetActive(false);
		ShowDimLayerForInGame(false);
		gameStartButton.EnableTouch(false);
		
		if(howTo == eHowToShowUI.STAGE_READY_TO_GAME)
		{
			c12e827588072441ccb0d1412633007e7.text = AbstractSingleton<GameDB>.Instance.GetText(0);
			// DontRequireReceiver means a target with no InitGrid method is skipped without
			// raising an error.
			c3768f2b588e8a86e2a92960822336012.SendMessage("InitGrid", true, SendMessageOptions.DontRequireReceiver);
			roundDropItemListManager.SendMessage("InitGrid", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	public bool CloseScrollView(GameObject sender)
	{
		bool result = false;

		// The grids are closed only when the screen came from the game and the grid is still
		// active. The result tells the caller whether this call closed anything.
		if(howToShowUI == eHowToShowUI.GAME_TO_STAGE_READY)
		{
			if(c3768f2b588e8a86e2a92960822336012.gameObject.activeInHierarchy)
			{
				result = true;
				c3768f2b588e8a86e2a92960822336012.SendMessage("InitGrid", false, SendMessageOptions.DontRequireReceiver);
				roundDropItemListManager.SendMessage("InitGrid", false, SendMessageOptions.DontRequireReceiver);
			}
		}

		if(result)
		{
			cce666af9c8ca975e8c00931760f52096.SetActive(false);

			// Switching back to STAGE_READY_TO_GAME makes a second call return false.
			howToShowUI = eHowToShowUI.STAGE_READY_TO_GAME;
			
			gameStartButton.EnableTouch(false);
			
			ShowDimLayerForInGame(false);
		}

		AbstractSingleton<Logger>.Instance.DE_LOG(" ~~~ CloseScrollView : " + result);

		return result;
	}

	public void CloseInGameMenu()
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("CloseInGameMenu");

		if(null != inventoryUIControl)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("I can Clsoe Inventory Menu");
			
			inventoryUIControl.ClosePopupForGoLab(false);
			inventoryUIControl.gameObject.SetActive(false);
			
			// If both popups exist, the dim layer is hidden twice, which does no harm because
			// SetActive(false) can be repeated.
			ShowDimLayerForPopup(false);
		}
		
		if(null != partnerUIControl)
		{
			partnerUIControl.gameObject.SetActive(false);
			
			ShowDimLayerForPopup(false);
		}
	}
	
	void ShowRoundUIDropItemList(List<GameDB.MapItemDrop> choiceDropList, List<GameDB.MapItemDrop> roundDropList)
	{
		roundDropItemListManager.ClearItem();
		
		List<GameDB.MapItemDrop> arrangedItemList = new List<GameDB.MapItemDrop>();
		
		// The first drop of each groupID wins, and duplicates inside choiceDropList are dropped as
		// well. For example, choice groups [1, 1, 2] and round groups [2, 3] give groups 1, 2, 3:
		// the first choice drop for group 1, the choice drop for group 2, and then the round drop
		// for group 3.
		foreach(GameDB.MapItemDrop choiceDrop in choiceDropList)
		{
			GameDB.MapItemDrop roundDrop = arrangedItemList.Find((GameDB.MapItemDrop t)=>{return t.groupID == choiceDrop.groupID;});
			
			if(roundDrop == null)
			{
				arrangedItemList.Add(choiceDrop);
			}
		}
		
		foreach(GameDB.MapItemDrop roundDrop in roundDropList)
		{
			// The search covers round drops already added, so repeated groups within roundDropList
			// are also added only once, and choice drops keep their place ahead of round drops.
			GameDB.MapItemDrop choicDrop = arrangedItemList.Find((GameDB.MapItemDrop t)=>{return t.groupID == roundDrop.groupID;});
			
			if(choicDrop == null)
			{
				// 기타
				arrangedItemList.Add(roundDrop);
			}
		}
		
		foreach(GameDB.MapItemDrop drop in arrangedItemList)
		{
			roundDropItemListManager.AddItem(drop);
		}

		roundDropItemListManager.SetTotalItemNum(2);
	}

	public void TouchDropItemSlot(GameObject sender)
	{
		CommonUIItemSlot itemSlot = sender.GetComponent<CommonUIItemSlot>();

		// A slot with a non-zero partnerID opens the partner popup. Otherwise only an item with a
		// table ID (an empty slot holds -1) opens the item popup, so an empty slot does nothing.
		if(itemSlot.partnerID != 0)
		{
			MainManager.Instance.GetCommonGUIControl().ShowItemOrPartnerListUI(new int[]{itemSlot.partnerID}, false, false, string.Empty, false, false);
		}
		else
		{
			GameDB.Items item = itemSlot.GetItemTable();
			
			if(item.ID > 0)
			{
				ShowItemDetailPopup(item);
			}
		}
	}
	
	public void TouchDropPartnerSlotInList(GameObject sender)
	{
		int id = sender.GetComponent<CommonUIPartnerIcon>().GetPartnerClass();
		MainManager.Instance.GetCommonGUIControl().ShowItemOrPartnerListUI(new int[]{id}, false, false, string.Empty, false, false);
	}

	public GameObject CreatePopup(GameObject popupPrefab)
	{
		// The popup is created at the world origin and then put under the child named popupParent.
		// Its scale is reset because changing the parent keeps the world scale.
		GameObject popup = Instantiate(popupPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		popup.transform.parent = transform.FindChild("popupParent");
		popup.transform.localScale = Vector3.one;
		return popup;
	}
}
