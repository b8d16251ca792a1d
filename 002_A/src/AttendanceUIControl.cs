/*
 * Builds a 24-day attendance calendar and keeps it in step with an attendance result.
 * InitializeMessageCompleted is the entry point: it receives the result and has InitializeUI lay
 * out one calendar cell and one reward slot per day from the bonus table of the result's bonus
 * group. It then fills the remaining-time label through InitializeTimer and GetRestTime, sets the
 * month title and marks the slots of days already attended. When all 24 days are attended on a new
 * day, it plays an effect and sound on the last slot and pops up a message naming the final
 * reward. The close handlers pass the hide request to the lobby UI.
 */
using static GameDB;
using UnityEngine;
using System.Collections.Generic;

public class AttendanceUIControl : MonoBehaviour
{
    /// <summary>
    /// Number of days laid out, and the cap on how many slots get marked as attended.
    /// </summary>
    public const int ATTENDANCE_MAX = 24;

    private Transform uiAttendanceControl = null;
    /// <summary>
    /// Filled by InitializeUI in day order, so index i holds the slot for day i + 1;
    /// InitializeMessageCompleted indexes it by that rule.
    /// </summary>
    private List<CommonUIItemSlot> attendanceItemSlotList = new List<CommonUIItemSlot>();
    /// <summary>
    /// Bonus rows of the current bonus group, keyed by day number starting at 1; InitializeUI loads
    /// it and the final-day popup reads it again.
    /// </summary>
    private Dictionary<int, DayBonus> attendanceBonusList = null;

    private void Awake()
    {
        // Every later lookup goes through this child, so Awake has to run before
        // InitializeMessageCompleted.
        uiAttendanceControl = transform.FindChild (CONSTANTS.OBJ_ATTENDANCE_CALENDAR_CONTROL);
    }

    private void InitializeUI(EventAttendanceCommand.EventAttendanceResult result)
    {
        // 기본 세팅
        int startX = -163;
        // Cells sit in rows of stepC (8) columns, stepX apart across and stepY apart going down,
        // starting from the calendar's top left; reward slots use the zero stepPrd origin under
        // their own parent.
        int startY = 187;
        int stepPrdX = 0;
        int stepPrdY = 0;
        int stepX = 112;
        int stepY = -110;
        int stepC = 8;

        Transform uiCalendar = uiAttendanceControl.FindChild (CONSTANTS.OBJ_ATTENDANCE_CALENDAR);
        Transform uiItem = uiAttendanceControl.FindChild (CONSTANTS.OBJ_ATTENDANCE_ITEM);

        GameObject cellAsset = (AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ATTENDANCE_CALENDAR_SLOT, typeof(GameObject), false) as GameObject);
        GameObject itemSlotAsset = (AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false) as GameObject);
        attendanceBonusList = AbstractSingleton<GameDB> .Instance.GetDayBonus(result.bonus_group);

        for (int i = 0; i < ATTENDANCE_MAX; ++i) 
        {
            int instTmp = i + 1 == stepC * stepC ? i + 1 : i;
            // For i below 63, instTmp equals i, so integer division gives the row: day 11 (i = 10)
            // lands in row 1, column 2, and its cell sits at (-163 + 224, 187 - 110) = (61, 77).
            int posY = Mathf.FloorToInt (instTmp / stepC);
            int posX = i % stepC;

            GameObject instDay = GameObject.Instantiate(cellAsset) as GameObject;
            instDay.transform.parent = uiCalendar;
            instDay.transform.localScale = Vector3.one;
            instDay.transform.localPosition = new Vector3 (startX + stepX * posX, startY + stepY * posY, 0);

            // The label shows the 1-based day number.
            instDay.transform.FindChild (ControlCode.UNITY_CONTROL_CODE.UI + CONSTANTS.OBJ_ATTENDANCE_CALENDAR_LABEL).GetComponent<UILabel>().text = (i + 1).ToString();

            // 일요일 처리.
            if((i + 1) % 7 == 0)
                instDay.transform.FindChild (ControlCode.UNITY_CONTROL_CODE.UI + CONSTANTS.OBJ_ATTENDANCE_CALENDAR_LABEL).GetComponent<UILabel>().color = new Color(0.546f, 0, 0);

            // 아이템...
            GameObject instItem = GameObject.Instantiate(itemSlotAsset) as GameObject;
            instItem.transform.parent = uiItem;
            instItem.transform.localScale = Vector3.one;
            // The reward slot takes the same column and row steps as its cell but from the item
            // parent's origin, so day 11's slot sits at (224, -110) within uiItem.
            instItem.transform.localPosition = new Vector3 (stepPrdX + stepX * posX, stepPrdY + stepY * posY, 0);

            CommonUIItemSlot commonUIItemSlot = instItem.GetComponent<CommonUIItemSlot>();
            DayBonus dtmp;
            // Bonus rows are keyed by day number, not index; a day with no row gets an empty slot.
            if(attendanceBonusList.TryGetValue(i + 1, out dtmp))
            {
                // An itemType that matches none of these branches leaves the slot as the prefab
                // made it, with no setter called.
                if(dtmp.itemType == DayBonus.TYPE_ITEM)
                {
                    GameDB.Items item;
                    // If the item ID has no item data, the slot is shown empty, like a day with no
                    // bonus.
                    if(AbstractSingleton<GameDB> .Instance.GetData(dtmp.itemID, out item))
                    {
                        commonUIItemSlot.SetItemSlot(item, false, 0, true, true, true, true, false);
                        commonUIItemSlot.SetItemSlotCount(dtmp.value, false);
                    }
                    else
                    {
                        // 소환하려는 아이템이 없을 경우 처리
                        commonUIItemSlot.SetEmptyItemSlot(false, false);
                    }
                }
                else if(dtmp.itemType == DayBonus.TYPE_GOLD)
                {
                    commonUIItemSlot.SetGoldText(dtmp.value, false);
                }
                else if(dtmp.itemType == DayBonus.TYPE_JEWEL)
                {
                    commonUIItemSlot.SetRubyText(dtmp.value, false);
                }
                else if(dtmp.itemType == DayBonus.TYPE_EXP)
                {
                    commonUIItemSlot.SetExpPotion(dtmp.value, false);
                }
                else if(dtmp.itemType == DayBonus.TYPE_TICKET_CRYSTAL)
                {
                    commonUIItemSlot.SetTicket(dtmp.value, false);
                }
                else if(dtmp.itemType == DayBonus.TYPE_TICKET_BUFF)
                {
                    commonUIItemSlot.SetTicketB(dtmp.value, false);
                }
            }
            else
            {
                // 소환하려는 아이템이 없을 경우 처리
                commonUIItemSlot.SetEmptyItemSlot(false, false);
            }
            // Added for every day, with or without a bonus, so each call adds 24 slots.
            attendanceItemSlotList.Add(commonUIItemSlot);
        }
    }

    /// <summary>
    /// Returns the seconds left until time, which is compared against milliseconds since the epoch
    /// plus the server offset; a zero or negative time yields 86400, one full day.
    /// </summary>
    public static long GetRestTime(long time)
    {
        long remain = 86400;
        // Example: a time 90,000,000 ms past the server-adjusted now gives 90000. The long
        // division truncates toward zero, and a time already past gives a negative count.
        if (time > 0)
            remain = (long)((time - (Definitions.ElapsedMillisecondsFromEpochToNow() + Network.Instance.GetMyInfo().offsetservertime)) / 1000);
        return remain;
    }

    private void InitializeTimer(long time)
    {
        long remainTime = GetRestTime(time);
        // The names say minutes and hours, but the values are seconds: 60 per minute, 3600 per
        // hour and 86400 per day.
        int t_minute_to_secode = 60;
        int t_hour_to_secode = t_minute_to_secode * t_minute_to_secode;
        int t_day_to_hour = t_hour_to_secode * 24;
        // tc1 is whole days and tc2 the leftover whole hours: 90000 seconds gives tc1 = 1 and tc2
        // = (90000 - 86400) / 3600 = 1.
        long tc1 = (int)Mathf.FloorToInt(remainTime / t_day_to_hour);
        long tc2 = (int)Mathf.FloorToInt((remainTime - (tc1 * t_day_to_hour)) / t_hour_to_secode);

        // The af_044 text receives days and then hours as its two format arguments.
        uiAttendanceControl.FindChild(ControlCode.UNITY_CONTROL_CODE.UI + CONSTANTS.OBJ_ATTENDANCE_CALENDAR_TIMER).GetComponent<UILabel>().text = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_044), tc1, tc2);
    }

    public void InitializeMessageCompleted(object param)
    {
        // param must be an EventAttendanceResult, or the cast throws.
        EventAttendanceCommand.EventAttendanceResult c_param = (EventAttendanceCommand.EventAttendanceResult)param;
        // InitializeUI has to run first, because it fills attendanceBonusList and the slot list
        // that the rest of this method reads.
        InitializeUI(c_param);
        InitializeTimer(c_param.endTime);

        // Month names are consecutive text entries starting at af_124 for May, so the month's
        // offset from MAY picks its entry.
        string month = AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_124 + (int)c_param.month - (int)GameDB.E_Month.MAY);
        uiAttendanceControl.FindChild(ControlCode.UNITY_CONTROL_CODE.UI + CONSTANTS.OBJ_ATTENDANCE_CALENDAR_TITLE).GetComponent<UILabel>().text = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_002), month);

        // attendCount is clamped to 24 so the marking loop cannot index past the slot list; days 1
        // to incurseDay get marked.
        int incurseDay = Mathf.Min(ATTENDANCE_MAX, (int)c_param.attendCount);
        for(int i = 0; i < incurseDay; ++i)
        {
            attendanceItemSlotList[i].ShowSelectionMart(true);
        }

        // 마지막 날이면 !!
        if(ATTENDANCE_MAX == incurseDay && c_param.isNewDay)
        {
            // This runs only when all 24 days are attended and the result flags a new day; the
            // effect is parented to the day-24 slot at a fixed local offset.
            GameObject instAttendanceEffect = Instantiate(
                (AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_UPGRADE_RESULT_EFFECT, typeof(GameObject), false) as GameObject), 
                Vector3.zero, 
                Quaternion.identity) as GameObject;
            instAttendanceEffect.transform.parent = attendanceItemSlotList[incurseDay - 1].transform;
            instAttendanceEffect.transform.localScale = Vector3.one;
            instAttendanceEffect.transform.localPosition = new Vector3(58, -68, -83);
            
            AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_ITEM_UPGRADE_END, false, 1.0f);
                       
            AbstractSingleton<Logger> .Instance.DE_LOG(Logger.ERROR_TYPE.Attendance_closed.ToString());
            
            DayBonus dayBonus;
            // The lookup uses the raw attendCount rather than the clamped count, so a count above
            // 24 finds no row and no popup appears, although the effect and sound still play.
            if(attendanceBonusList.TryGetValue((int)c_param.attendCount, out dayBonus))
            {
                string bonus = string.Empty;

                // bonus stays empty when the type matches no case or the item data is missing, and
                // the popup still shows with it.
                switch (dayBonus.itemType)
                {
                    case DayBonus.TYPE_ITEM:
                        {
                            GameDB.Items item;

                            if (AbstractSingleton<GameDB>.Instance.GetData(dayBonus.itemID, out item))
                            {
                                bonus = AbstractSingleton<GameDB>.Instance.GetText(item.ItemNameID);
                            }
                            break;
                        }
                    case DayBonus.TYPE_GOLD:
                        {
                            bonus = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_013), dayBonus.value);
                            break;
                        }
                    case DayBonus.TYPE_JEWEL:
                        {
                            bonus = string.Format( AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_014), dayBonus.value);
                            break;
                        }
                    case DayBonus.TYPE_EXP:
                        {
                            bonus = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_015), dayBonus.value);
                            break;
                        }
                    case DayBonus.TYPE_TICKET_CRYSTAL:
                        {
                            bonus = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_016), dayBonus.value);
                            break;
                        }
                    case DayBonus.TYPE_TICKET_BUFF:
                        {
                            bonus = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_017), dayBonus.value);
                            break;
                        }
                }

                // af_018 wraps the reward text; af_019 is the popup title.
                string bonusDesc = string.Format(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_018), bonus);
                // 축하합니다.
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(AbstractSingleton<GameDB>.Instance.GetText((int)GameDB.E_Language.af_019), 
                                                                                    bonusDesc, 
                                                                                    true, null, null, UIWidget.Pivot.Center, string.Empty, string.Empty, null, false);
            }
        }
        // Cleared after the check, whether or not the celebration ran.
        c_param.isNewDay = false;
    }

    public void TouchClose(GameObject sender)
    {
        // With no lobby instance, the call does nothing and this UI stays as it is.
        LobbyUIControl lobbyUIControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (null != lobbyUIControl)
            lobbyUIControl.ShowAttendanceUIBody(false);
    }

    public void TouchDimLayer(GameObject sender)
    {
        // A tap outside the panel closes it the same way as the close button.
        TouchClose ( null );
        return;
    }

    public bool IsShown()
    {
        // False when this object or any of its parents is inactive.
        return gameObject.activeInHierarchy;
    }
}
