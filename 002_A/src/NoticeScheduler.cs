/*
 * Polls the server for the list of active notices and shows them one at a time. The server is
 * asked on a repeat period read from game data, and each reply is merged into a local table keyed
 * by notice id. Update both triggers those requests and re-checks the table about once a second. A
 * notice is shown when its next show time has passed and it still has showings left, and closing a
 * notice immediately checks for the next one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// ---------------------------------------------------------
public class NoticeScheduler : MonoBehaviour
{
    // 상수 ==============================================
    const float checkNoticeTime = 1.0f;
    const string checkNoticeEvent = "CheckShowNoticeEvent";

    // 변수 ===============================================
    CallbackHandler getNoticeCallback;
    CallbackHandler hiddenNoticeCallback;

    float sendNoticeTime;
    float checkShowTime;
    float checkShowTimeEvent;
    float getNoticeRepeatTime;

    bool checking;
    bool active;

    /// <summary>
    /// Holds the notice entries kept between server replies, so each entry's remaining count and
    /// next show time carry over from one reply to the next.
    /// </summary>
    Dictionary<int, NoticeActiveListCommand.NoticeActiveListResult> noticeDB = new Dictionary<int, NoticeActiveListCommand.NoticeActiveListResult>();

    // ---------------------------------------------------------
    void Awake()
    {
        getNoticeCallback = new CallbackHandler(gameObject, "GetNoticeCallback", GameDefine.ENABLE_PLAYMODE_TEST != 0);
        hiddenNoticeCallback = new CallbackHandler(gameObject, "HiddenNoticeCallback", GameDefine.ENABLE_PLAYMODE_TEST != 0);
        // The repeat period is compared against Time.realtimeSinceStartup in Update, so it is
        // treated as seconds.
        getNoticeRepeatTime = (float)AbstractSingleton<GameDB>.Instance.GetOtherData().getNoticeSendRepeatTime;
    }

    // ---------------------------------------------------------
    public void StartCheckNotice()
    {
        SendNetworkGetNotice();
    }
    
    // ---------------------------------------------------------
    void SendNetworkGetNotice()
    {
        // The timer restarts on every call, so Update waits a full repeat period between calls;
        // the request is sent while the scheduler is not set active and skipped while it is.
        sendNoticeTime = Time.realtimeSinceStartup;
        if (!active)
        {
            Network.Instance.SendNoticeRequest(getNoticeCallback);
        }
    }

    // ---------------------------------------------------------
    public void GetNoticeCallback(System.Object data)
    {
        if (data == null) return;
        Dictionary<int, NoticeActiveListCommand.NoticeActiveListResult> result = (Dictionary<int, NoticeActiveListCommand.NoticeActiveListResult>)data;

        // DB 업데이트
        List<int> list = new List<int>();
        // Ids missing from the new reply are collected first and removed in a second loop, because
        // removing entries while enumerating the dictionary would throw.
        foreach (KeyValuePair<int, NoticeActiveListCommand.NoticeActiveListResult> item in noticeDB)
        {
            if (!result.ContainsKey(item.Key))
            {
                list.Add(item.Key);
            }
        }

        foreach (int id in list)
        {
            noticeDB.Remove(id);
        }

        foreach (KeyValuePair<int, NoticeActiveListCommand.NoticeActiveListResult> item in result)
        {
            // Ids already in the table are not overwritten, so a notice's remaining count and next
            // show time survive each refresh.
            if (!noticeDB.ContainsKey(item.Key))
            {
                noticeDB.Add(item.Key, item.Value);
            }
        }

        CheckShowNoticeEvent();
    }

    // ---------------------------------------------------------
    public void CheckShowNoticeEvent()
    {
        // Guards against re-entering this method while the loop below is running, for example
        // through the hidden-notice callback.
        if (checking)
            return;

        if (AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().NoticeIsShown())
            return;
        if (noticeDB == null || noticeDB.Count <= 0)
            return;

        this.checking = true;

        Player player = Network.Instance.GetMyInfo();
        // This timestamp is only set when the guards above pass, so while a notice is shown or the
        // table is empty, Update retries every frame.
        checkShowTime = Time.realtimeSinceStartup;

        long curTime = Definitions.ElapsedMillisecondsFromEpochToNow() / 1000;
        foreach (KeyValuePair<int, NoticeActiveListCommand.NoticeActiveListResult> item in noticeDB)
        {
            if (item.Value.intervalCount > 0)
            {
                // Only the first due notice is shown per call. For example, with intervalCount 3
                // and intervalTime 60, a notice is shown at times t, t+60 and t+120, and then
                // never again.
                if (item.Value.nextShowTime == 0 || item.Value.nextShowTime <= curTime)
                {
                    item.Value.intervalCount = item.Value.intervalCount - 1;
                    item.Value.nextShowTime = curTime + item.Value.intervalTime;
                    AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowNotice(item.Value.contents, hiddenNoticeCallback);
                    break;
                }
            }
        }

        this.checking = false;
    }

    // ---------------------------------------------------------
    public void HiddenNoticeCallback(System.Object data)
    {
        // Checking again as soon as a notice closes lets queued notices follow each other without
        // waiting for Update's one-second check.
        CheckShowNoticeEvent();
    }

    // ---------------------------------------------------------
    public void SetActive(bool active)
    {
        this.active = active;
    }

    // ------------------------------------ ---------------------
    void Update()
    {
        // A due server request takes priority, and the display check waits until the next frame.
        if (sendNoticeTime + getNoticeRepeatTime <= Time.realtimeSinceStartup)
        {
            SendNetworkGetNotice();
        }
        else if (checkShowTime + checkNoticeTime <= Time.realtimeSinceStartup)
        {
            CheckShowNoticeEvent();
        }
    }
}
