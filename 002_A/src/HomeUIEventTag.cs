/*
 * Shows a countdown tag for an active bonus event. SetEvent picks the bonus kind, computes the
 * seconds left against server-adjusted time, builds the label text and restarts the ShowRemainTime
 * coroutine, which rewrites the label every second and moves the tag to
 * InGameUIControl.UI_HIDE_POS once time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeUIEventTag : MonoBehaviour {
    private const string ShowRemainTimeName = "ShowRemainTime";
    private UISprite uiSpriteEvent;
    private UILabel uiLabelTime;

    private string _originFormat;
    private long _remainTime;

    // Use this for initialization
    void Awake () {
        uiSpriteEvent = transform.FindChild("Sprite_Event").GetComponent<UISprite>();
        uiLabelTime = transform.FindChild("Label_Time").GetComponent<UILabel>();
	}

    public void SetEvent(EventActiveListCommand.EventListResult eventData)
    {
        // Stopping by name works only because the coroutine is also started by name; it runs
        // before the null check so that a null event still stops the old countdown.
        StopCoroutine("ShowRemainTime");

        if (eventData == null)
        {
            return;
        }

        EventActiveListCommand.EventRewardResult gemBonusEvent = eventData.GetGemBonusEvent();
        EventActiveListCommand.EventRewardResult pebBonusEvent = eventData.GetPEBBonusEvent();
        EventActiveListCommand.EventRewardResult expBonusEvent = eventData.GetEXPBonusEvent();

        string valueType = "Coin";
        int amount = 0;
        
        // Gem wins over research tools, then experience; with none of them the label keeps "Coin"
        // and 0, and the sprite is left unchanged.
        if (gemBonusEvent != null)
        {
            uiSpriteEvent.spriteName = "icon_gemfx_event";
            valueType = "젬";
            amount = gemBonusEvent.rewardAmount;
        }
        else if (pebBonusEvent != null)
        {
            uiSpriteEvent.spriteName = "icon_ppvfx_event";
            valueType = "연구도구";
            amount = pebBonusEvent.rewardAmount;
        }
        else if (expBonusEvent != null)
        {
            uiSpriteEvent.spriteName = "icon_expvfx_event";
            valueType = "경험치";
            amount = expBonusEvent.rewardAmount;
        }

        _remainTime = GetRemainTimeForEndTime(eventData.endDate);
        // The joined string is later used as a format string with the time text as its one
        // argument, so the time fills any {0} in it.
        _originFormat = string.Concat(string.Format("{0} \n{1}", valueType, amount), AbstractSingleton<GameDB>.Instance.GetText(2071), "남음");

        StartCoroutine("ShowRemainTime");
    }

    private IEnumerator ShowRemainTime()
    {
        // Counts down on local one-second waits: with 3 left the label shows 3, 2, 1 and then the
        // tag hides; a start of zero or less hides it at once.
        while (_remainTime > 0)
        {
            uiLabelTime.text = string.Format(_originFormat, PartnerUIControl.GetRemainTimeFormatString(_remainTime));
            --_remainTime;

            yield return new WaitForSeconds(1f);
        } //end while 

        transform.localPosition = InGameUIControl.UI_HIDE_POS;

        yield break;
    }

    /// <summary>
    /// second 단위로 남은시간.
    /// </summary>
    public static long GetRemainTimeForEndTime(long endTime)
    {
        Player myInfo = Network.Instance.GetMyInfo();

        // Seconds from the server's current time to the end; zero or less once the end has passed.
        long remainTime = endTime - (Definitions.GetCurrentTimeInSecondUTC() + myInfo.offsetservertime);

        return remainTime;
    }
} // end class
