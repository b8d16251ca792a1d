/*
 * Builds the list of hints shown in a popup after a stage is failed, and closes itself when no
 * hint applies. Awake caches the scroll list and sets the title. RootUIShown passes the local
 * player's data to ShowGuide, which runs the static checks in a fixed order and adds one entry per
 * passing check. Each entry's touch callback closes the popup and then opens a lobby, lab or shop
 * screen. Those handlers rely on the player stored by ShowGuide and on a lobby controller that is
 * looked up lazily.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StageFailGuidePopupUI : MonoBehaviour
{
	/// <summary>
	/// Found by child name in Awake, so ShowGuide must not run before Awake.
	/// </summary>
	private StageFailGuidePopupScrollManager scrollMgr;
	private LobbyUIControl lobbyUICtrl;
	/// <summary>
	/// Set by ShowGuide; the lab touch handlers read doctor IDs from it, so a touch only works
	/// after ShowGuide has stored a player.
	/// </summary>
	private Player playerInfo;
	/// <summary>
	/// When set, CloseUI hands closing to this callback instead of deactivating the object itself.
	/// </summary>
	private CallbackHandler closedCallback;
	/// <summary>
	/// Reused across calls and cleared at the start of each ShowGuide, so entries never pile up
	/// from earlier calls.
	/// </summary>
	private List<StageFailGuide> guideList = new List<StageFailGuide>();

	public StageFailGuidePopupUI()
	{
	}

	public void Awake()
	{
		this.scrollMgr = base.transform.FindChild("ScrollManager").GetComponent<StageFailGuidePopupScrollManager>();
		base.transform.FindChild("LabelGuideTitle").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(0x27a00);
	}

	public void RootUIShown()
	{
		this.ShowGuide(Network.Instance.GetMyInfo());
	}

	public void SetClosedCallback(CallbackHandler closedCallback)
	{
		this.closedCallback = closedCallback;
	}

	public void ShowGuide(Player info)
	{
		// Old scroll items and entries are removed first, so an early close leaves an empty list
		// rather than stale hints.
		this.playerInfo = info;
		this.scrollMgr.RemoveAllItem();
		this.guideList.Clear();
		// CanShowGuidePopup tests the same conditions as the branches below, so it is false
		// exactly when no entry would be added; the popup then closes without building anything.
		if (!CanShowGuidePopup(info))
		{
			this.CloseUI();
		}
		else
		{
			if (CanSkillLevelUP(info))
			{
				this.guideList.Add(new StageFailGuide(AbstractSingleton<GameDB>.Instance.GetText(0x27a04), AbstractSingleton<GameDB>.Instance.GetText(0x27a08), AbstractSingleton<GameDB>.Instance.GetText(0x27a0c), new CallbackHandler(base.gameObject, "TouchShowInvenForSkillUP", true)));
			}
			if (IsHaveBetterItem(info))
			{
				this.guideList.Add(new StageFailGuide(AbstractSingleton<GameDB>.Instance.GetText(0x27a10), AbstractSingleton<GameDB>.Instance.GetText(0x27a14), AbstractSingleton<GameDB>.Instance.GetText(0x27a18), new CallbackHandler(base.gameObject, "TouchShowInvenForBetterItem", true)));
			}
			if (CanItemPromotion(info))
			{
				this.guideList.Add(new StageFailGuide(AbstractSingleton<GameDB>.Instance.GetText(0x27a1c), AbstractSingleton<GameDB>.Instance.GetText(0x27a20), AbstractSingleton<GameDB>.Instance.GetText(0x27a24), new CallbackHandler(base.gameObject, "TouchGoLabItemPromotion", true)));
			}
			if (CanItemUpgrade(info))
			{
				this.guideList.Add(new StageFailGuide(AbstractSingleton<GameDB>.Instance.GetText(0x27a28), AbstractSingleton<GameDB>.Instance.GetText(0x27a2c), AbstractSingleton<GameDB>.Instance.GetText(0x27a30), new CallbackHandler(base.gameObject, "TouchGoLabItemUpgrade", true)));
			}
			// Chooses between two pairs of button texts for the buy-part and partner entries, one
			// pair for Korean or English and the other for every other language.
			bool flag = Language.KO == GameDB.lang || Language.EN == GameDB.lang;
			bool buyPartShown = false;
			if (CanEquipPart(info))
			{
				if (CanShowBuyPart(info))
				{
					string str;
					if (flag)
					{
						str = AbstractSingleton<GameDB>.Instance.GetText(0x27a34);
					}
					else
					{
						str = AbstractSingleton<GameDB>.Instance.GetText(0x27a38);
					}
					string str2;
					if (flag)
					{
						str2 = AbstractSingleton<GameDB>.Instance.GetText(0x27a3c);
					}
					else
					{
						str2 = AbstractSingleton<GameDB>.Instance.GetText(0x27a40);
					}
					this.guideList.Add(new StageFailGuide(AbstractSingleton<GameDB>.Instance.GetText(0x27a44), str, str2, new CallbackHandler(base.gameObject, "TouchShowShopForBuyPart", true)));
					// Marks that the buy entry was added, which suppresses both the equip-part and
					// smelt entries below. For example, with fewer than three parts fitted and
					// none in the inventory, only the shop entry appears.
					buyPartShown = true;
				}
			}
			if (!buyPartShown)
			{
				if (CanEquipPart(info))
				{
					this.guideList.Add(new StageFailGuide(AbstractSingleton<GameDB>.Instance.GetText(0x27a48), AbstractSingleton<GameDB>.Instance.GetText(0x27a4c), AbstractSingleton<GameDB>.Instance.GetText(0x27a50), new CallbackHandler(base.gameObject, "TouchShowInvenForEquipPart", true)));
				}
				if (CanSmeltPart(info))
				{
					this.guideList.Add(new StageFailGuide(AbstractSingleton<GameDB>.Instance.GetText(0x27a54), AbstractSingleton<GameDB>.Instance.GetText(0x27a58), AbstractSingleton<GameDB>.Instance.GetText(0x27a5c), new CallbackHandler(base.gameObject, "TouchGoLabPartSmelt", true)));
				}
			}
			if (CanPartnerJoin(info))
			{
				string str3;
				if (flag)
				{
					str3 = AbstractSingleton<GameDB>.Instance.GetText(0x27a60);
				}
				else
				{
					str3 = AbstractSingleton<GameDB>.Instance.GetText(0x27a64);
				}
				string str4;
				if (flag)
				{
					str4 = AbstractSingleton<GameDB>.Instance.GetText(0x27a68);
				}
				else
				{
					str4 = AbstractSingleton<GameDB>.Instance.GetText(0x27a6c);
				}
				this.guideList.Add(new StageFailGuide(AbstractSingleton<GameDB>.Instance.GetText(0x27a70), str3, str4, new CallbackHandler(base.gameObject, "TouchShowPartnerUI", true)));
			}
			// If no check passed, the popup closes instead of showing an empty list.
			if (this.guideList == null || (this.guideList.Count <= 0))
			{
				this.CloseUI();
			}
			else
			{
				foreach (StageFailGuide guide in this.guideList)
				{
					this.scrollMgr.AddOneItem(guide);
				}
				// The total is set after all items are added, once the count is final.
				this.scrollMgr.SetTotalItemNum(this.guideList.Count);
			}
		}
	}

	/// <summary>
	/// Static so callers can decide whether to open the popup at all; it returns at the first
	/// condition that holds.
	/// </summary>
	public static bool CanShowGuidePopup(Player info)
	{
		if (CanSkillLevelUP(info))
		{
			return true;
		}
		if (IsHaveBetterItem(info))
		{
			return true;
		}
		if (CanItemPromotion(info))
		{
			return true;
		}
		if (CanItemUpgrade(info))
		{
			return true;
		}
		if (CanEquipPart(info))
		{
			if (CanShowBuyPart(info))
			{
				return true;
			}
		}
		if (CanEquipPart(info))
		{
			return true;
		}
		if (CanSmeltPart(info))
		{
			return true;
		}
		if (CanPartnerJoin(info))
		{
			return true;
		}
		return false;
	}

	public bool IsShown()
	{
		// activeInHierarchy is also false when any parent object is inactive.
		return base.gameObject.activeInHierarchy;
	}

	private bool CheckLobbyUI()
	{
		// Unity's null comparison also treats a destroyed controller as null. A lookup that fails
		// is retried on the next call.
		if (null == this.lobbyUICtrl)
		{
			this.lobbyUICtrl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
		}
		return null != this.lobbyUICtrl;
	}

	public void TouchCloseButton(GameObject sender)
	{
		this.CloseUI();
	}

	/// <summary>
	/// The callback receives true; the owner that set it is then responsible for hiding the popup.
	/// </summary>
	public void CloseUI()
	{
		if (this.closedCallback != null)
		{
			this.closedCallback.Callback((object) true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Like every touch handler here, it does nothing when no lobby controller is found, and it
	/// closes the popup before opening the target screen.
	/// </summary>
	public void TouchShowInvenForSkillUP(object data)
	{
		if (this.CheckLobbyUI())
		{
			this.CloseUI();
			this.lobbyUICtrl.ShowInventory(true, false);
		}
	}

	public void TouchShowInvenForBetterItem(object data)
	{
		if (this.CheckLobbyUI())
		{
			this.CloseUI();
			this.lobbyUICtrl.ShowInventory(true, false);
		}
	}

	public void TouchGoLabItemPromotion(object data)
	{
		if (this.CheckLobbyUI())
		{
			this.CloseUI();
			// Doctor index 1 matches the check in CanItemPromotion; the upgrade and smelt handlers
			// use indexes 0 and 2 in the same way.
			this.lobbyUICtrl.TouchLabButton(true, this.playerInfo.GetDoctorID(1), null, true);
		}
	}

	public void TouchGoLabItemUpgrade(object data)
	{
		if (this.CheckLobbyUI())
		{
			this.CloseUI();
			this.lobbyUICtrl.TouchLabButton(true, this.playerInfo.GetDoctorID(0), null, true);
		}
	}

	public void TouchGoLabPartSmelt(object data)
	{
		if (this.CheckLobbyUI())
		{
			this.CloseUI();
			this.lobbyUICtrl.TouchLabButton(true, this.playerInfo.GetDoctorID(2), null, true);
		}
	}

	public void TouchShowShopForBuyPart(object data)
	{
		if (this.CheckLobbyUI())
		{
			this.CloseUI();
			// Opens the shop through MainManager, but still requires the lobby controller to be
			// found first.
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowCommonShopUI(true, 1);
		}
	}

	public void TouchShowInvenForEquipPart(object data)
	{
		if (this.CheckLobbyUI())
		{
			this.CloseUI();
			this.lobbyUICtrl.ShowInventory(true, false);
		}
	}

	public void TouchShowPartnerUI(object data)
	{
		if (this.CheckLobbyUI())
		{
			this.CloseUI();
			this.lobbyUICtrl.ShowPartnerPopup(true);
		}
	}

	public static bool CanSkillLevelUP(Player info)
	{
		return info.CheckNotLearnSkill();
	}

	public static bool IsInvalidEquipSlot(int slot)
	{
		return slot == 1;
	}

	public static bool CanEquipItem(Player info)
	{
		// Visits slots 0, 3 and 6 and returns true at the first of them with no item.
		for (int i = 0; i < 9; i += 3)
		{
			if (IsInvalidEquipSlot(i))
			{
				continue;
			}
			CommonItem item = info.GetItemBySlot((byte)i);
			if (item == null)
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsHaveBetterItem(Player info)
	{
		CommonItem[] commonItemArray = info.items;
		if (commonItemArray != null)
		{
			for (int i = 0; i < commonItemArray.Length; i++)
			{
				// Only items in slot 18 or higher are compared, and item types 1, 2 and 3 are
				// skipped.
				if (0x12 <= commonItemArray[i].slot)
				{
					GameDB.Items items;
					if (AbstractSingleton<GameDB>.Instance.GetData(commonItemArray[i].itemid, out items, false) && (items.I_Type1 != 3 && items.I_Type1 != 1) && 2 != items.I_Type1)
					{
						int num2;
						// A positive comparison result counts as a better item; the out value is
						// not used.
						if (CommonUIItemSlot.GetCompareItemAttackValue(ref items, commonItemArray[i], out num2) > 0)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	public static bool CanItemPromotion(Player info)
	{
		// Without a doctor at index 1 the answer is false and no slots are scanned.
		if (info.GetDoctorID(1) == 0)
		{
			return false;
		}
		for (int i = 0; i < 9; i += 3)
		{
			if (IsInvalidEquipSlot(i))
			{
				continue;
			}
			CommonItem item = info.GetItemBySlot((byte)i);
			if (item != null)
			{
				GameDB.Items items;
				if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out items, false) && items.CanPromotionByMyItemSlot(item))
				{
					return true;
				}
			}
		}
		return false;
	}

	public static bool CanItemUpgrade(Player info)
	{
		if (info.GetDoctorID(0) == 0)
		{
			return false;
		}
		for (int i = 0; i < 9; i += 3)
		{
			if (IsInvalidEquipSlot(i))
			{
				continue;
			}
			CommonItem item = info.GetItemBySlot((byte)i);
			if (item != null)
			{
				GameDB.Items items;
				if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out items, false) && items.CanEnhanceByMyItemSlot(item))
				{
					return true;
				}
			}
		}
		return false;
	}

	public static bool CanShowBuyPart(Player info)
	{
		// True only when no inventory item has Type2 5 or 6. Items missing from GameDB are
		// skipped, and an empty list gives true.
		foreach (CommonItem item in info.items)
		{
			GameDB.Items items;
			if (!AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out items, false))
			{
				continue;
			}
			if (items.I_Type2 == 5 || items.I_Type2 == 6)
			{
				return false;
			}
		}
		return true;
	}

	public static bool CanEquipPart(Player info)
	{
		// Counts the parts fitted to the slot 1 item that have Type2 5 or 6. Two such parts give 2
		// < 3, so true; no slot 1 item gives 0, also true.
		CommonItem itemBySlot = info.GetItemBySlot(1);
		int num = 0;
		if (itemBySlot != null && itemBySlot.part_id != null)
		{
			int[] partId = itemBySlot.part_id;
			foreach (int num2 in partId)
			{
				GameDB.Items items;
				if (AbstractSingleton<GameDB>.Instance.GetData(num2, out items, false) && (items.I_Type2 == 5 || items.I_Type2 == 6))
				{
					num++;
				}
			}
		}
		return num < 3;
	}

	public static bool CanSmeltPart(Player info)
	{
		if (info.GetDoctorID(2) == 0)
		{
			return false;
		}
		// Builds a temporary player object only to read its computed Parameter. Unity defers the
		// Destroy until the end of the frame, so the component is still readable below.
		GameObject target = MainManager.CreateOtherPlayer(info, true, false, false, false);
		Parameter component = target.GetComponent<Parameter>();
		UnityEngine.Object.Destroy(target);
		// A hit value below 1.0 is enough. Otherwise the result is false only when attack, inhibit
		// attack, defense, evasion and resist are all zero or less.
		if (component.HIT < 1.0)
		{
			return true;
		}
		if (component.GetSumAtt() <= 0.0)
		{
			if (component.GetSumInhibitAtt() <= 0.0)
			{
				if (component.GetSumDef() <= 0.0)
				{
					if (component.GetSumEvasion() <= 0.0)
					{
						if (component.GetResist() <= 0.0)
						{
							return false;
						}
					}
				}
			}
		}
		return true;
	}

	public static bool CanShowPartnerBuy(Player info)
	{
		if (info.partners != null)
		{
			// True with no partner array, or with zero or one partner.
			return info.partners.Length <= 1;
		}
		return true;
	}

	public static bool CanPartnerJoin(Player info)
	{
		Player[] joinCombatPartners = info.GetJoinCombatPartners();
		Player[] canJoinCombatPartners = info.GetCanJoinCombatPartners();
		// True only when at least one partner can join and none has joined yet. For example, two
		// available and none joined gives true; one already joined gives false.
		return canJoinCombatPartners != null && canJoinCombatPartners.Length > 0 && (joinCombatPartners == null || joinCombatPartners.Length <= 0);
	}

	public static bool CanPartnerLevelUP(Player info)
	{
		return true;
	}

	/// <summary>
	/// One hint entry: a description, two button texts and the handler to run on touch. It is
	/// passed to the scroll manager by AddOneItem.
	/// </summary>
	public struct StageFailGuide
	{
		public string description;
		public string buttonString1;
		public string buttonString2;
		public CallbackHandler touchCallback;
		public StageFailGuide(string description, string buttonString1, string buttonString2, CallbackHandler touchCallback)
		{
			this.description = description;
			this.buttonString1 = buttonString1;
			this.buttonString2 = buttonString2;
			this.touchCallback = touchCallback;
		}
	}
}
