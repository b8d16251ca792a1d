/*
 * Drives an in-game item button whose uses are limited and which has a cooldown. Awake builds the
 * item slot and finds the timer sprite and label. SetData stores the item, the remaining uses, the
 * cooldown length and a SendMessage target, then hides the timer. TouchItem passes a click on to
 * that target only while no cooldown runs and uses remain. OverTheCoolTime starts a cooldown,
 * shows the timer, blocks slot clicks and uses up one use. Update then counts the cooldown down
 * and, once it reaches zero, re-registers clicks and fades the timer out.
 */
using UnityEngine;
using static GameDB;




public class InGameUIItemButton : MonoBehaviour
{
    const float START_ALPHA = 0.4f;
    const float UPDATE_ALPHA_MIN = 0.99f;
    const float UPDATE_MILI_SECOND = 0.05f;
    const int NONSTOP_ITEM_ID = 0;

    CommonUIItemSlot slot;
    UISprite bg;
    UILabel time_label;

    /// <summary>
    /// These store the timer's layout positions, captured in SetData before the timer is moved to
    /// the hide position, so that OverTheCoolTime can put it back.
    /// </summary>
    Vector3 bg_pos = Vector3.zero;
    Vector3 time_label_pos = Vector3.zero;
    

    GameObject onclick_cb_obj;
    string onclick_cb_func;
    object onclick_cb_param;
    bool one_time;

    bool is_touchable;

    int touch_count;

    float cooltime_left;
    float cooltime;

    Items db_info;

    float lastupdatetime;
    /// <summary>
    /// This gates Update. It starts true and is set true again at each cooldown start. It turns
    /// false once the last use is gone, after which Update leaves the timer alone.
    /// </summary>
    bool is_nonstop = true;


    void Awake()
    {
        GameObject obj;
        obj = (GameObject)GameObject.Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false));
        obj.transform.parent = transform.FindChild("img_slot");
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;

        slot = obj.GetComponent<CommonUIItemSlot>();
        slot.SetEmptyItemSlot(false, false, string.Empty);

        bg = transform.FindChild("bg_time").GetComponent<UISprite>();
        bg.alpha = START_ALPHA;

        time_label = transform.FindChild("time_text").GetComponent<UILabel>();
        time_label.alpha = START_ALPHA;
    }

    public bool IsNonstopItem()
    {
        return (db_info.ID == NONSTOP_ITEM_ID);
    }

    /// <summary>
    /// This returns without doing anything if Awake has not yet built the slot.
    /// </summary>
    public void SetData(Items data, int touch_count, float cooltime, GameObject cb_obj, string cb_func, object cb_param, bool one_time = false)
    {
        if (null == slot)
            return;

        onclick_cb_obj = cb_obj;
        onclick_cb_func = cb_func;
        onclick_cb_param = cb_param;
        this.one_time = one_time;

        this.db_info = data;

        this.touch_count = touch_count;
        this.cooltime = cooltime;

        // A starting count of 0 or less leaves the button untouchable from the outset.
        is_touchable= (touch_count > 0);

        slot.SetItemSlot(data, false, touch_count, false, false, false, false, false);
        slot.SetOnClickFunction(gameObject, CONSTANTS.EVENT_UI_CLICK, false);

        bg.alpha = START_ALPHA;
        time_label.alpha = START_ALPHA;

        bg_pos = bg.transform.localPosition;
        time_label_pos = time_label.transform.localPosition;

        bg.transform.position = InGameUIControl.UI_HIDE_POS;
        time_label.transform.position = InGameUIControl.UI_HIDE_POS;
        bg.gameObject.SetActive(false);
        time_label.gameObject.SetActive(false);
    }

    public void TouchItem(GameObject sender)
    {
        if (false == CheckTouchable())
            return;

        onclick_cb_obj.SendMessage(onclick_cb_func, new InGameUIControl.ButtonData(true, onclick_cb_param));
    }

    public bool CheckTouchable()
    {
        return ((cooltime_left <= 0.0f) && (true == is_touchable) && (touch_count > 0));
    }

    public void OverTheCoolTime()
    {
        // Calls made while a cooldown is still running are ignored, so one cooldown never uses up
        // two uses.
        if (cooltime_left <= 0)
        {
            cooltime_left = cooltime;

            is_nonstop = true;

            lastupdatetime = MainManager.Instance.GetTime();

            // With a cooldown length of 0 the timer stays hidden and clicks stay enabled, but the
            // block below still uses up one use.
            if (cooltime_left > 0)
            {
                bg.transform.localPosition = bg_pos;
                time_label.transform.localPosition = time_label_pos;

                if (false == bg.gameObject.activeInHierarchy)
                {
                    bg.gameObject.SetActive(true);
                }
                if (false == time_label.gameObject.activeInHierarchy)
                {
                    time_label.gameObject.SetActive(true);
                }

                bg.alpha = UPDATE_ALPHA_MIN;
                time_label.alpha = UPDATE_ALPHA_MIN;

                // Clearing the handler makes the slot ignore taps until Update registers it again
                // once the cooldown ends.
                slot.SetOnClickFunction(null, string.Empty);

                SetCoolTimeString(Mathf.CeilToInt(cooltime_left).ToString()); // 정수 문자열로 변경, 0.5 같이 약간 남아있는 시간도 보이도록 한다.
            }

            if ((true == is_touchable) && (touch_count > 0))
            {
                --touch_count ;

                slot.SetItemSlotCount(touch_count, true);

                // When the last use is gone, a one-time button moves off screen completely.
                // Otherwise only the timer is hidden, and the cleared is_nonstop keeps Update from
                // changing that state.
                if (touch_count <= 0)
                {
                    is_nonstop = false;
                    if (true == one_time)
                    {
                        transform.position = InGameUIControl.UI_HIDE_POS;
                    }
                    else
                    {
                        bg.fillAmount = 0.0f;

                        bg.alpha = 0.0f;
                        time_label.transform.localPosition = InGameUIControl.UI_HIDE_POS;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This pads short strings with a single leading space. For "5" the loop runs once (i=0, then 2
    /// is not less than 2), giving " 5". For "12" it runs once, giving " 12". "100" is left
    /// unchanged.
    /// </summary>
    void SetCoolTimeString(string str)
    {
        int len = str.Length;
        if (len < 3)
        {
            for (int i = 0; i < (3-len); i+=2)
            {
                str = " " + str;
            }
        }

        time_label.text = str;
    }

    void Update()
    {
        if (is_nonstop)
        {
            if (null != bg)
            {
                if (cooltime_left > 0.0f)
                {
                    float curtime =  MainManager.Instance.GetTime();
                    // The timer ticks only after at least 0.05 seconds of game time. It then
                    // subtracts the time that actually passed, so no time is lost between ticks.
                    float duration = curtime - lastupdatetime;

                    if (duration >= UPDATE_MILI_SECOND)
                    {
                        lastupdatetime = curtime;

                        bg.alpha = UPDATE_ALPHA_MIN;

                        cooltime_left = Mathf.Max(0.0f, cooltime_left - duration);

                        // The fill shows the fraction still left. For example, a cooldown of 4
                        // with 1 left gives 0.25, clamped to the range 0 to 1.
                        bg.fillAmount = Mathf.Min(1.0f, Mathf.Max(0.0f, cooltime_left / cooltime));
                        SetCoolTimeString(Mathf.CeilToInt(cooltime_left).ToString()); // 정수 문자열로 변경, 0.5 같이 약간 남아있는 시간도 보이도록 한다.
                    }
                    // Returning here keeps the cleanup below from running while any cooldown time
                    // remains.
                    return;
                }
            }

            // This runs every frame once the countdown has reached zero. It re-registers the click
            // handler each time and only zeroes alphas that are not already 0.
            if (null != bg)
            {
                slot.SetOnClickFunction(gameObject, CONSTANTS.EVENT_UI_CLICK, true);

                if (bg.alpha != 0.0f)
                {
                    bg.alpha = 0.0f;
                }
                if (time_label.alpha != 0.0f)
                {
                    time_label.alpha = 0.0f;
                }
            }
        }
    }

    /// <summary>
    /// The name the skill manager starts an item's cooldown under (OverTheCoolTime).
    /// </summary>
    public void StartCoolDown()
    {
        OverTheCoolTime();
    }

    public bool IsCoolingDown()
    {
        return cooltime_left > 0.0f;
    }

    /// <summary>
    /// An item button is there to use while it has uses left.
    /// </summary>
    public bool IsAvailable()
    {
        return is_touchable && touch_count > 0;
    }
}
