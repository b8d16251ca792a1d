/*
 * Shows a list of the player's own partners that can give skills to a chosen receiver partner, and
 * prices the transfer in two currencies. SetSkillReceiver clears the selection, fills the scroll
 * list from CalcSkillSenderList and sets both buy-button prices from the receiver's class data.
 * Icon touches come back through a callback into SelectedSkillSender, which keeps at most one icon
 * highlighted. The buy buttons pass the selected partner to PartnerUIControl and close the panel,
 * while SetSkillSenderCallback and NetworkSkillTransCallback either close it or reset its display
 * depending on the result. Awake must run before SetSkillReceiver, because it looks up the child
 * objects the other methods use.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartnerSkillSenderUIControl : MonoBehaviour
{
	PartnerUIScrollIconListManager hPartnerScrollIconListMgr;

	GameObject hPEB;							//비트 부족 알림
	UILabel hPEBPrice;
	UILabel hGEMPrice;
	Transform hMsgBoxTransform;
	UISprite hResultMsgTitleBarImage;
	UILabel hResultMsgLabel;

	Player hTargetPartner;						//스킬 드랜스퍼 받는 사람
	Player hSkillPartner;						//스킬 드랜스퍼 주는 사람
	CallbackHandler hSkillPartnerSelectedCB;	//스킬 드랜스퍼 주는 파트너 선택 콜백
	GameObject hEffect;
	/// <summary>
	/// Holds at most one icon; SelectedSkillSender turns its mark off before replacing or clearing
	/// it, so only this icon shows as selected.
	/// </summary>
	PartnerUIScrollIcon hSelectedPartnerMark;	//선택된 파트너 표시 마크


	List<PartnerUIScrollIcon> hPartnerIconList = new List<PartnerUIScrollIcon>();

	void Awake ()
	{
		// Children are looked up by exact name, so a renamed prefab child makes FindChild return
		// null and the next call throws.
		hMsgBoxTransform = transform.FindChild("Notify_Notice");

		hPEB = hMsgBoxTransform.FindChild("Noitem").gameObject;
		hPEB.SetActive(Global.NoItemShow != 0);

		hMsgBoxTransform.FindChild("main ment1-bg").GetComponent<UILabel>().text =
			AbstractSingleton<GameDB>.Instance.GetText(Global.NoItemTitleMent);
		hMsgBoxTransform.FindChild("main ment2-bg").GetComponent<UILabel>().text =
			AbstractSingleton<GameDB>.Instance.GetText(Global.NoItemSubMent1);
		hMsgBoxTransform.FindChild("main ment3-bg").GetComponent<UILabel>().text =
			AbstractSingleton<GameDB>.Instance.GetText(Global.NoItemSubMent2);

		hPEBPrice = hMsgBoxTransform.FindChild ("BUY Button/Label").GetComponent<UILabel> ();
		hGEMPrice = hMsgBoxTransform.FindChild ("BUY Button(2)/Label").GetComponent<UILabel> ();

		hPartnerScrollIconListMgr = transform.FindChild ("Control/[PartnerList] ScrollVIew").GetComponent<PartnerUIScrollIconListManager> ();
		hPartnerScrollIconListMgr.gameObject.SetActive (Global.DummyParameter3 != 0);

		// The method is named by a string here, so this must change along with SelectedSkillSender
		// if that method is renamed.
		hSkillPartnerSelectedCB = new CallbackHandler (gameObject, "SelectedSkillSender", Global.DummyParameter0 != 0);
	}

	public void SetSkillReceiver(Player receivePartner)
	{
		hTargetPartner = receivePartner;

		// Passing null takes the reset branch of SelectedSkillSender, which removes any mark left
		// from a previous receiver before the list is rebuilt.
		SelectedSkillSender(null);

		hPartnerIconList.Clear ();

		// A null receiver closes the panel instead of showing an empty list.
		if (receivePartner == null)
		{
			TouchClose(null);
			return;
		}

		SetDisplayInfo (Global.DummyParameter1 != 0);

		hPartnerScrollIconListMgr.ClearList ();

		List<Player> list = CalcSkillSenderList (receivePartner);
		AbstractSingleton<Logger>.Instance.DE_LOG ("[PartnerSkillSenderUIControl] SetSkillReceiver - Count : " + list.Count.ToString());

		AbstractSingleton<Logger>.Instance.DE_LOG ("[PartnerSkillSenderUIControl] SetSkillReceiver - No Item 1 : ");

		hPEB.SetActive(Global.DummyParameter2 != 0);

		hPartnerScrollIconListMgr.SetEmptyItemNum(Global.DummyParameter4, Global.DummyParameter5 != 0);

		hPartnerScrollIconListMgr.gameObject.SetActive((Global.DummyParameter6 != 0));
		hPartnerScrollIconListMgr.SetTouchIconHandler (hSkillPartnerSelectedCB);

		foreach (Player p in list)
			hPartnerScrollIconListMgr.AddPartnerData(p, (Global.DummyParameter7 != 0));

		hPartnerScrollIconListMgr.SetTotalItemNum (Global.DummyParameter26);

		GameDB.PC_Status targetPartnerPCInfo;
		// Prices change only when the receiver's class is found in GameDB; otherwise the labels
		// keep their earlier text.
		if(AbstractSingleton<GameDB>.Instance.GetData(receivePartner.byClass, out targetPartnerPCInfo, Global.DummyParameter8!=0))
		{
			int PEBCost = Global.DummyParameter9;
			int GEMCost = Global.DummyParameter10;
			GameDB.Partner_Enchant.GetCost(ref targetPartnerPCInfo, out PEBCost, out GEMCost);

			// An unaffordable price is wrapped in NGUI colour tags so it shows red; for example, a
			// cost of 500 the player can't pay becomes "[ff0000]500[-]".
			hPEBPrice.text = (Network.Instance.CanBuy(Currency.PEB, PEBCost, Global.DummyParameter11!=0) ? (PEBCost.ToString()) : ("[ff0000]" + PEBCost.ToString() + "[-]"));
			hGEMPrice.text = (Network.Instance.CanBuy(Currency.CASH, GEMCost, Global.DummyParameter12!=0) ? (GEMCost.ToString()) : ("[ff0000]" + GEMCost.ToString() + "[-]"));
		}
	}

	public void SetDisplayInfo(bool able)
	{
		hPartnerScrollIconListMgr.gameObject.SetActive (able);
		hMsgBoxTransform.gameObject.SetActive (able);
	}

	//선택된 파트너를 표시.
	public void SelectedSkillSender (PartnerUIScrollIcon scrollIcon)
	{
		// The selection is cleared when no icon is passed, when the marked icon is touched again
		// (a toggle), or when the current mark has no partner data. In any other case the old mark
		// is turned off and the new icon takes its place.
		if (null == scrollIcon || (null != hSelectedPartnerMark && (hSelectedPartnerMark.Equals (scrollIcon) || hSelectedPartnerMark.partnerInfo == null)))
		{
			hPartnerScrollIconListMgr.SetSelectedMarkShowUuiddb (Global.DummyParameter13);

			if(hSelectedPartnerMark != null)
			{
				hSelectedPartnerMark.ShowSelectedMark(Global.DummyParameter14 != 0);
				hSelectedPartnerMark = null;
			}
		}
		else
		{
			if (null != hSelectedPartnerMark)
				hSelectedPartnerMark.ShowSelectedMark (Global.DummyParameter15 != 0);

			hSelectedPartnerMark = scrollIcon;

			if (null != hSelectedPartnerMark)
				hSelectedPartnerMark.ShowSelectedMark (Global.DummyParameter16 != 0);
		}

		// Tells the list which partner uuid is marked; with no selection, or no partner data, it
		// passes the parameter value instead.
		hPartnerScrollIconListMgr.SetSelectedMarkShowUuiddb(hSelectedPartnerMark == null || hSelectedPartnerMark.partnerInfo == null ? Global.DummyParameter17 : hSelectedPartnerMark.partnerInfo.uuiddb);

	}

	/// <summary>
	/// A false result only resets the display; a true one checks the receiver's PEB transfer price
	/// before any request is sent.
	/// </summary>
	public void SetSkillSenderCallback(bool result)
	{
		if(result == false)
		{
			SetDisplayInfo(Global.DummyParameter18 != 0);
		}
		else
		{
			GameDB.PC_Status hMyPartnerPCInfo;
			AbstractSingleton<GameDB>.Instance.GetData(hTargetPartner.byClass, out hMyPartnerPCInfo, Global.DummyParameter19 != 0);

			// If the player can't afford the PEB transfer price, the panel closes and no request
			// is sent.
			if (Network.Instance.CanBuy(Currency.PEB, hMyPartnerPCInfo.Trans_Price_PEB, Global.DummyParameter20 != 0) == false)
				TouchClose(null);
			else
			{
				CallbackHandler skillTransCallback = new CallbackHandler(gameObject, "NetworkSkillTransCallback", Global.DummyParameter21 != 0);
				Network.Instance.SendPartnerSkillTrans(Global.SKILL_TRANS_NORMAL, hTargetPartner.uuiddb, hSkillPartner.uuiddb, skillTransCallback);
				
				//파트너 스킬트랜스퍼 (기존 강화의 개념)
				UpsightControl.SendPartnerGrowthEvent(hMyPartnerPCInfo.Class, hMyPartnerPCInfo.Grade);
			}
		}

		// The sender reference is cleared on every path, so IsReceivePartner returns false after
		// any result.
		hSkillPartner = null;
	}

	public void NetworkSkillTransCallback(object data)
	{
		// data is cast directly to int, so the network callback must pass a boxed int result code
		// or the cast throws.
		if((int)data == Global.NETWORK_OK)
			TouchClose(null);
		else
			SetDisplayInfo (Global.DummyParameter22 != 0);
	}

	//스킬을 받는 녀석을 제외하고, 대기중인 녀석에 대해서만 리스트 작성
	public List<Player> CalcSkillSenderList(Player p)
	{
		Player myPlayer = Network.Instance.GetMyInfo ();
		List<Player> list = new List<Player> ();

		// Returns an empty list when there is no local player, the player has no partners, or no
		// receiver was given.
		if (myPlayer == null || myPlayer.partners.Length <= 0 || p == null)
			return list;

		GameDB.PC_Status receivePartnerPCInfo;
		// If the receiver's class is missing from GameDB, no senders are listed even when partners
		// exist.
		if (AbstractSingleton<GameDB>.Instance.GetData(p.byClass, out receivePartnerPCInfo, Global.DummyParameter23!=0))
		{
			foreach (Player partner in myPlayer.partners)
			{
				// Skips the receiver itself and partners whose status is PARTNER_STATUS_LOOTING or
				// PARTNER_STATUS_OUTFORCE. For example, with A as the receiver, B idle and C
				// looting, only B is listed.
				if (p.uuiddb != partner.uuiddb
				    	&& partner.status != Global.PARTNER_STATUS_LOOTING && partner.status != Global.PARTNER_STATUS_OUTFORCE)
				{
					list.Add(partner);
				}
			}
		}

		return list;
	}
	public bool IsReceivePartner()
	{
		return hSkillPartner != null;
	}

	public void TouchClose(GameObject sender)
	{
		PartnerUIControl.GetGlobalInstance().CloseSkillSenderList();
	}

	public void TouchPEBButton(GameObject sender)
	{
		// With nothing selected, or a mark without partner data, a message box shows GameDB text
		// 223 and the panel stays open.
		if(null == hSelectedPartnerMark || hSelectedPartnerMark.partnerInfo == null)
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl ().ShowMessageBox (AbstractSingleton<GameDB>.Instance.GetText(223), Global.DummyParameter24 != 0, CommonGUIControl.MessageBox.TOP_CENTER, null);
		}
		else
		{
			// The panel closes right after the selected partner is passed to EnchantPartner with
			// the cash transfer type.
			PartnerUIControl.GetGlobalInstance().EnchantPartner(hSelectedPartnerMark.partnerInfo, Global.SKILL_TRANS_CASH);
			TouchClose (null);
		}
	}

	public void TouchGEMButton(GameObject sender)
	{
		if(null == hSelectedPartnerMark || hSelectedPartnerMark.partnerInfo == null)
		{
			AbstractSingleton<MainManager>.Instance.GetCommonGUIControl ().ShowMessageBox (AbstractSingleton<GameDB>.Instance.GetText(223), Global.DummyParameter25 != 0, CommonGUIControl.MessageBox.TOP_CENTER, null);
		}
		else
		{
			// Same as the PEB button, except the transfer type passed to EnchantPartner is the gem
			// type.
			PartnerUIControl.GetGlobalInstance().EnchantPartner(hSelectedPartnerMark.partnerInfo, Global.SKILL_TRANS_GEM);
			TouchClose (null);
		}
	}
}
