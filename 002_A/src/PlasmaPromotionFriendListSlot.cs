/*
 * Drives one row of a friend promotion list. SetData fills the labels and class icon from a
 * CommonFriend, then compares the friend's last promote time with the server-adjusted current time
 * to pick either an open button or a locked one with a price and countdown. SetButtonState swaps
 * the sprite, label and click target for each state, and in LOCK it starts a once-per-second
 * countdown that reopens the button at zero. Clicks go to the manager given in SetData, or, while
 * locked, to a shop purchase whose result callback can cut the countdown short.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlasmaPromotionFriendListSlot : MonoBehaviour
{
    public enum BUTTON_STATE
    {
        NONE = 0,
        DESELECT,
        SELECTED,
        LOCK
    }
    const string normalSpriteName = "gui_friend_btn_bg_01";        
    const string selectedSpriteName = "gui_friend_btn_bg_02";
    const string releaseLockSpriteName = "gui_friend_btn_bg_00";
    const string ShowRemainTimeInvokeName = "ShowRemainTimeInvoke";
    
    public UILabel levelLabel;
    public UILabel promoteLabel;
    public UILabel nicknameLabel;
    public UI_TweenScaleButton buttonComp;
    public UISprite buttonSprite;
    public UILabel buttonLabel;
    public GameObject waitBg;
    public UILabel priceLabel;
    public UILabel remainTimeLabel;
    public UISprite classIcon;

    private BUTTON_STATE currentButtonState;
    private CommonFriend currentFriend = null;
    private long remainDuration = 0;
    private PlasmaPromotionFriendListManager callbackManager;

    public void SetData(CommonFriend friend, PlasmaPromotionFriendListManager manager)
    {
        // A reused slot may still be counting down for its previous friend, and that coroutine
        // would later force this friend's button to DESELECT.
        StopCoroutine(ShowRemainTimeInvokeName);
        currentFriend = friend;
        callbackManager = manager;

        levelLabel.text = friend.level.ToString();
        promoteLabel.text = string.Format( GameDB.Instance.GetText(152383), friend.promotevalue);
        nicknameLabel.text = friend.name.ToString( );
        // A classid other than 0, 1 or 2 leaves whatever icon sprite the slot already had.
        if (friend.classid == 0)
        {
            classIcon.spriteName = GameUI.ClassIconKnight;
        }
        else if (friend.classid == 1)
        {
            classIcon.spriteName = GameUI.ClassIconGamble;
        }        
        else if (friend.classid == 2)
        {
            classIcon.spriteName = GameUI.ClassIconLookater;
        }

        remainDuration = 0;        

        // Local epoch milliseconds plus the server offset give server time. Dividing by 1000
        // truncates, so 90,500 ms ahead gives 90 seconds and 999 ms ahead gives 0, which opens the
        // button.
        long nowTime = Definitions.ElapsedMillisecondsFromEpochToNow() + Network.Instance.GetMyInfo().offsetservertime;
        remainDuration = ( friend.lastpromotetime - nowTime ) / 1000;

        if (remainDuration <= 0)
        {
            SetButtonState(BUTTON_STATE.DESELECT, true);
        }
        else
        {            
            // LOCK shows the unlock button and price and starts the countdown.
            SetButtonState(BUTTON_STATE.LOCK, true);            
        }
    }

    public void SetButtonState(BUTTON_STATE state, bool forceUpdate = false)
    {
        // Without forceUpdate, asking for the current state again is ignored. Each caller in this
        // class passes true, so LOCK always restarts the countdown.
        if (forceUpdate == false)
        {
            if (currentButtonState == state )
                return;
        }

        currentButtonState = state;
        switch(state)
        {
            case BUTTON_STATE.DESELECT:
            {
                // DESELECT and SELECTED both send clicks to TouchGetPromote and differ only in
                // sprite and label text.
                buttonComp.SetOnClickFunction(this.gameObject, "TouchGetPromote");
                buttonSprite.spriteName = normalSpriteName;
                buttonLabel.gameObject.SetActive(true);
                buttonLabel.text = GameDB.Instance.GetText(152435);

                waitBg.SetActive(false);
            }
            break;

            case BUTTON_STATE.SELECTED:
            {
                buttonComp.SetOnClickFunction(this.gameObject, "TouchGetPromote");
                buttonSprite.spriteName = selectedSpriteName;
                buttonLabel.gameObject.SetActive(true);
                buttonLabel.text = GameDB.Instance.GetText(152447);

                waitBg.SetActive(false);
            }
            break;

            case BUTTON_STATE.LOCK:
            {
                buttonComp.SetOnClickFunction(this.gameObject, "TouchReleaseLockPromote");
                buttonSprite.spriteName = releaseLockSpriteName;

                buttonLabel.gameObject.SetActive(false);

                waitBg.SetActive(true);
                GameDB.SShopData price = GameDB.Instance.GetShopData(152463, 152467, 152471);
                priceLabel.text = price.Price.ToString();
                remainTimeLabel.text = string.Empty;
                // The coroutine is started by name because StopCoroutine with a string only stops
                // coroutines started with that same string. It copies remainDuration once at
                // start, so the field must be set before entering LOCK.
                Coroutine routine = StartCoroutine(ShowRemainTimeInvokeName);
            }
            break;
        }
    }

    public void TouchGetPromote(GameObject sender)
    {
        // The manager gets this slot as well as the friend, so it can change this slot's button
        // state.
        callbackManager.TouchGetPromote(currentFriend, this);
    }

    public void TouchReleaseLockPromote(GameObject sender)
    {        
        Logger.Instance.DE_LOG("PlasmaPromotionFriendListSlot::TouchReleaseLockPromote");
        GameDB.SShopData priceData = GameDB.Instance.GetShopData(152475, 152479, 152483);
        // A shop entry with ID 0 is treated as absent. Then, as when CanBuy refuses, no request is
        // sent and the slot stays locked.
        if(priceData.ID != 0)
        {
            if( Network.Instance.CanBuy((Currency)priceData.PriceType, priceData.Price, false))
            {
                CallbackHandler handler = new CallbackHandler(this.gameObject, "ReleaseLockResult", true);
                Network.Instance.SendShopBuyItem(priceData.ID, currentFriend.uuid, handler);
            }
        }    
    }

    // 플라즈마 해금 결과 불러오기
    private void ReleaseLockResult(object data)
    {
        // The callback data is cast straight to int. Any nonzero result clears the countdown and
        // opens the button, while zero leaves the slot locked.
        int result = (int)data;
        Logger.Instance.DE_LOG("PlasmaPromotionFriendListSlot::ReleaseLockResult == UUID " + result);
        if (result != 0)
        {
            StopCoroutine(ShowRemainTimeInvokeName);
            remainTimeLabel.text = string.Empty;
            remainDuration = 0;
            SetButtonState(BUTTON_STATE.DESELECT, true);
        }
    }

    IEnumerator ShowRemainTimeInvoke()
    {
        remainTimeLabel.text = string.Empty;
        long time = remainDuration;        
        // This counts down a local copy. For example, 3 shows 3, 2 and 1 for about a second each,
        // then switches to DESELECT.
        while (time > 0)
        {
            remainTimeLabel.text = PartnerUIControl.GetRemainTimeFormatString(time, string.Empty);
            time -= 1;
            yield return new WaitForSeconds(1);
        }
        remainDuration = 0;
        SetButtonState(BUTTON_STATE.DESELECT, true);    
    }    
}
