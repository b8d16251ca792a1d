/*
 * Runs a mail box panel. Showing the panel requests the mail list from Network, fills listManager
 * and updates the count balloon. Claiming one mail or touching get-all sends a request; the reply
 * handler loads the claimed mail's rewards into the mailAttachItem_* fields and rebuilds the list.
 * ShowRoutine then shows those rewards as popups, one per call, and each popup's close callback
 * calls ShowRoutine again until nothing is pending. isfirstUpdate is shared state: the show path
 * and the claim reply set it, and UpdateList clears it after one use.
 */
using UnityEngine;
using System.Collections.Generic;


public class MailBoxUIControl : AbstractGlobalInstance<MailBoxUIControl>
{
    public Transform rootBackground;
    public GameObject scrollViewBorder;
    public MailBoxScrollManager listManager;

    /// <summary>
    /// Found in Awake under rootBackground. Awake must run before SetBaloomNumber or UpdateList
    /// touches these.
    /// </summary>
    UISprite numberBaloon;
    UILabel numberLabel;
    UISpriteData origianlBaloonSpriteData;
    UILabel noNewMailLabel;
    bool isfirstUpdate = true;
    /// <summary>
    /// Last count passed to SetBaloomNumber. TouchGetAll sends nothing while it is zero or less.
    /// </summary>
    int totalMailCount = 0;

    /// <summary>
    /// Rewards still waiting to be shown from the last single-mail claim. ShowRoutine uses each one
    /// up, and the result handler resets all of them first.
    /// </summary>
    List<CommonItem> mailAttachItem_Item = new List<CommonItem>();
    Player mailAttachItem_Player_pc;
    int mailAttachItem_Glory_glory;
    int mailAttachItem_Coin_coin;
    int mailAttachItem_Chip_chip;

    /// <summary>
    /// Looked up on first use in ShowGachaBoxEffect.
    /// </summary>
    Mystery3DBoxControl gachaEffectControl;

    /// <summary>
    /// Guards SetMailListShown against re-entry. Each EndMovingBG handler clears it again.
    /// </summary>
    bool _isMoving = false;


    void Awake()
    {
        rootBackground.FindChild("Mail_Label").GetComponent<UILabel>().text =
            GameDB.Instance.GetText(8016);

        rootBackground.FindChild("Retrieve_Label").GetComponent<UILabel>().text =
            GameDB.Instance.GetText(8020);

        rootBackground.FindChild("DeleteMail_Label").GetComponent<UILabel>().text =
            GameDB.Instance.GetText(8024);


        // number baloon
        numberBaloon = rootBackground.FindChild("Number_sprite").GetComponent<UISprite>();
        numberLabel = numberBaloon.transform.FindChild("Number_Label").GetComponent<UILabel>();

        // no notice label
        noNewMailLabel = rootBackground.FindChild("Text_NoNewMail").GetComponent<UILabel>();
        noNewMailLabel.text = GameDB.Instance.GetText(8027);
        noNewMailLabel.gameObject.SetActive(true);
    }

	void Start ()
	{
	}

    public void InitWindow()
    {
    }

    public void UpdateList(CommonMail[] mails)
    {
        foreach (CommonMail mail in mails)
        {
            // Null entries are skipped when adding, but mails.Length below still counts them.
            if (null == mail) continue;

            listManager.AddMail(mail);
        }

        // 메일 숫자를 갱신한다.
        SetBaloomNumber(mails.Length);

        // Sized to every mail the list holds (-1), on every update. isfirstUpdate is true only for
        // the first list after the panel is shown or a mail is claimed.
        listManager.SetTotalItemNum(-1, isfirstUpdate);
        isfirstUpdate = false;
    }

    public void SetBaloomNumber(int mailCount)
    {
        totalMailCount = mailCount;
        if (mailCount <= 0)
            noNewMailLabel.gameObject.SetActive(true);
        else
            noNewMailLabel.gameObject.SetActive(false);

        numberLabel.text = mailCount.ToString();
        // The balloon grows with the printed text but is never narrower than 42. A 20-wide number
        // gives max(42, 35) = 42, and a 40-wide one gives 55.
        numberBaloon.width = Mathf.Max(42, (int)numberLabel.printedSize.x + 15);
    }


    public void TouchGetAll(GameObject sender)
    {
        // mail이 없을때 패킷을 보낼 필요가 없다. 에러 방지코드도 추가
        if (totalMailCount <= 0) return;

        // hold logic.
        listManager.StorePos();

        // The reply arrives in NetworkGetItemInMailResult, which is found by name on this
        // gameObject.
        CallbackHandler callback = new CallbackHandler(gameObject, "NetworkGetItemInMailResult", false);
        // Sends 0 in place of a mail uuid, and the reply handler also accepts more than one
        // claimed uuid.
        Network.Instance.SendGetItemInMail(0, callback);
    }

    public void TouchGetButton(CommonMail mail)
    {
        // hold logic.
        listManager.StorePos();

        CallbackHandler callback = new CallbackHandler(gameObject, "NetworkGetItemInMailResult", false);
        Network.Instance.SendGetItemInMail(mail.uuid, callback);
    }

    void NetworkGetItemInMailResult(object data)
    {
        // The handler's cast assumes Network delivers this result type for this callback.
        MailGetAttachItemCommand.MailGetAttachItemResult result = (MailGetAttachItemCommand.MailGetAttachItemResult)data;
        Logger.Instance.DE_LOG("MailBoxUIControl::NetworkGetItemInMailResult, result:" + result.result +
                                            ", mail uuid list count:" + result.mailuuidList.Count);

        // clear current values.
        if (null != mailAttachItem_Item)
            mailAttachItem_Item.Clear();
        mailAttachItem_Player_pc = null;
        mailAttachItem_Glory_glory = 0;
        mailAttachItem_Coin_coin = 0;
        mailAttachItem_Chip_chip = 0;

        bool isHoldRefresh = false;
        // The list after a claim is laid out afresh (at the held position), as the first one is,
        // so no row keeps a claimed mail.
        isfirstUpdate = true;

        // check remove/change mail.
        if (1 == result.mailuuidList.Count)
        {
            // in this case we have to update item.
            CommonMail mail = Network.Instance.FindMail(result.mailuuidList[0]);
            if (null != mail)
            {
                // item.
                if (null != mail.gainItems && mail.gainItems.Length > 0)
                {
                    CommonItem[] gainItems = mail.gainItems;
                    foreach (CommonItem item in gainItems)
                    {
                        // Each gained item is passed to AchievementManager before it is queued for
                        // its popup.
                        AchievementManager.GetAchievementByItem(item);
                        mailAttachItem_Item.Add(item);
                    }
                }
                // pc.
                mailAttachItem_Player_pc = mail.gainPartner;

                // attach type check.
                switch ((CommonMail.ATTACH_TYPE)mail.attachtype)
                {
                    case CommonMail.ATTACH_TYPE.GLORY:
                        {
                            mailAttachItem_Glory_glory = mail.amount;
                            break;
                        }
                    case CommonMail.ATTACH_TYPE.COIN:
                        {
                            mailAttachItem_Coin_coin = mail.amount;
                            break;
                        }
                    case CommonMail.ATTACH_TYPE.CHIP:
                        {
                            mailAttachItem_Chip_chip = mail.amount;
                            break;
                        }
                    case CommonMail.ATTACH_TYPE.ITEM:
                        {
                            // ITEM mails are not removed locally. Instead the list is cleared and
                            // a refreshed list is requested from the server, and isHoldRefresh
                            // skips the local rebuild below.
                            isHoldRefresh = true;
                            listManager.Clear();
                            UpdateMailList(true);
                            break;
                        }
                }
            }

            if (null != mail)
            {
                // Gacha mails play the 3D box effect first, and its finished callback starts
                // ShowRoutine. Other mails start it at once.
                if (mail.isGachaMail)
                    ShowGachaBoxEffect(mail.itemid);
                else
                    ShowRoutine(null);
            }
            else
            {
                // The claimed uuid is not in Network's mail cache, so only a text popup is shown.
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(1004),
                                                                                    GameDB.Instance.GetText(8001));
            }
        }
        else if (result.mailuuidList.Count > 1)
        {
            string message = GameDB.Instance.GetText(8003);
            MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(1004),
                                                                                message);
        }

        if (false == isHoldRefresh)
        {
            listManager.Clear();
            // Removes the claimed uuids from Network's cache and relists the mails that call
            // returns.
            UpdateList(Network.Instance.RemoveMail(result.mailuuidList).ToArray());
        }
    }

    public void ShowGachaBoxEffect(int itemID)
    {
        if (null == gachaEffectControl)
        {
            // Searched for once, and the finish callback is registered only at that time, so it is
            // never registered twice.
            gachaEffectControl = transform.FindChild("GachaEffect_Node").GetComponent<Mystery3DBoxControl>();
            gachaEffectControl.SetFinishedCallback(new CallbackHandler(gameObject, "GachaBoxEffectCallback", false));
        }

        gachaEffectControl.ShowItem(itemID);
    }

    public void GachaBoxEffectCallback()
    {
        ShowRoutine(null);
    }

    public void ClosedGainPartnerPopup(object data)
    {
        // The argument is ignored: ShowRoutine reads only the pending fields.
        ShowRoutine(true);
    }

    /// <summary>
    /// Shows at most one popup per call, in this order: partner, then items in list order, then
    /// coin, glory and chip. Each branch clears what it showed and returns. Example: a mail with
    /// two items and 100 coins gives item, item, coin, then a call that shows nothing.
    /// </summary>
    public void ShowRoutine(object resultObj)
    {
        Logger.Instance.DE_LOG("MailBoxUIControl::ShowRoutine");

        MainManager.Instance.GetCommonGUIControl().HideGainPartnerPopup();

        // 동료 획득 팝업
        if (null != mailAttachItem_Player_pc)
        {
            GameDB.PC_Status pcStat;
            // If the class has no PC_Status, the partner stays set and the routine falls through
            // to items.
            if (GameDB.Instance.GetData(mailAttachItem_Player_pc.byClass, out pcStat, false))
            {
                bool isOpen = MainManager.Instance.GetCommonGUIControl().ShowGainPartnerPopup(
                    pcStat.ID,
                    false,
                    new CallbackHandler(gameObject, "ClosedGainPartnerPopup", false),
                    false,
                    false,
                    1,
                    0, // awaken
                    null);

                mailAttachItem_Player_pc = null;
                return;
            }
        }

        // item
        if (mailAttachItem_Item != null && mailAttachItem_Item.Count > 0)
        {
            // Only itemid, count, slot and rank are carried into the popup's item.
            CommonItem mailMainItem = new CommonItem();
            mailMainItem.itemid = mailAttachItem_Item[0].itemid;
            mailMainItem.count = mailAttachItem_Item[0].count;
            mailMainItem.slot = mailAttachItem_Item[0].slot;
            mailMainItem.rank = mailAttachItem_Item[0].rank;

            MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(
                        PopupType.GAIN_ITEM,
                        0,
                        mailMainItem,
                        null,
                        new CallbackHandler(gameObject, "ShowRoutine")
                        );

            // remote from list.
            mailAttachItem_Item.RemoveAt(0);
            return;
        }


        if (0 < mailAttachItem_Coin_coin)
        {
            MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(
                        PopupType.GAIN_COIN,
                        mailAttachItem_Coin_coin,
                        null,
                        null,
                        new CallbackHandler(gameObject, "ShowRoutine")
                        );

            mailAttachItem_Coin_coin = 0;
            return;
        }
        if (0 < mailAttachItem_Glory_glory)
        {
            MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(
                        PopupType.GAIN_POTION,
                        mailAttachItem_Glory_glory,
                        null,
                        null,
                        new CallbackHandler(gameObject, "ShowRoutine")
                        );

            mailAttachItem_Glory_glory = 0;
            return;
        }
        if (0 < mailAttachItem_Chip_chip)
        {
            MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(
                        PopupType.GAIN_SEED_COIN,
                        mailAttachItem_Chip_chip,
                        null,
                        null,
                        new CallbackHandler(gameObject, "ShowRoutine")
                        );

            mailAttachItem_Chip_chip = 0;
            return;
        }
    }

    public void GetItemIcon()
    {
        Logger.Instance.DE_LOG("MailBoxUIControl::GetItemIcon");
    }

    public void MailListShown()
    {
        SetMailListShown(true);
    }

    /// <summary>
    /// No tween runs here. The background jumps straight to the target Y (0 to show, -640 to hide).
    /// SendMessage then calls the matching EndMovingBG handler on this gameObject at once.
    /// </summary>
    public void SetMailListShown(bool isShow)
    {
        if (_isMoving)
            return;

        _isMoving = true;

        listManager.gameObject.SetActive(true);
        scrollViewBorder.SetActive(true);

        float currentY = -640f;
        float targetY = 0f;
        float posX = 0f;
        float posZ = 0f;
        Vector3 currentPos = new Vector3(posX, isShow ? currentY : targetY, posZ);
        Vector3 targetPos = new Vector3(posX, isShow ? targetY : currentY, posZ);

        // tween에 의해 포지션이 백업되어 툴에서 조정이 유지 되지 않으므로 비활성화 시킨다.
        rootBackground.GetComponent<TweenPosition>().enabled = false;
        rootBackground.transform.localPosition = targetPos;

        gameObject.SendMessage(isShow ? "EndMovingBGForShow" : "EndMovingBGForHide");
    }

    public void EndMovingBGForShow()
    {
        // Cleared first so a later show or hide is not blocked.
        _isMoving = false;

        listManager.gameObject.SetActive(true);
        scrollViewBorder.SetActive(true);
        // Cleared because the reply to UpdateMailList adds every mail again.
        listManager.Clear();

        // mail list 요청
        isfirstUpdate = true;
        UpdateMailList();
    }

    public void UpdateMailList(bool isRefresh = false)
    {
        CallbackHandler callback = new CallbackHandler(gameObject, "NetworkMailList", false);
        // isRefresh is passed through unchanged. Only the ITEM claim path sets it to true.
        Network.Instance.SendGetMailList(isRefresh, callback);
    }

    void NetworkMailList(object data)
    {
        // Assumes Network hands back a List<CommonMail> for this callback.
        List<CommonMail> msgList = (List<CommonMail>)data;

        Logger.Instance.DE_LOG(" this~ " + msgList.Count);
        // The reply is the whole mail box, so it replaces the mails the list holds.
        listManager.Clear();
        UpdateList(msgList.ToArray());
    }

    public void EndMovingBGForHide()
    {
        _isMoving = false;

        // refresh aWhale
        LobbyUIControl lobbyUI = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        // Unity's bool conversion is false when no lobby instance exists or it has been destroyed.
        if (lobbyUI)
            lobbyUI.UpdateAWhale(false);
    }

    public void TouchCloseButton(GameObject sender)
    {
        // Runs the same path as showing, ending in EndMovingBGForHide.
        SetMailListShown(false);
    }
}
