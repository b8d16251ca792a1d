/*
 * Shows a fusion level-up summary popup. Awake caches the background sprite, the contents root and
 * the template row from the child hierarchy, sets the title and attaches an effect prefab under
 * "Effect"; SetData depends on those cached references, so it must run after Awake. SetData builds
 * four row entries, clones the template until there are enough rows, lays them out and fills them
 * with old and new values, then grows the background to fit. TouchOK notifies the common GUI
 * control, invokes the stored callback with true and hides the popup, and IsShown reports whether
 * it is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FusionLevelUPPopup : MonoBehaviour
{
    /// <summary>
    /// Base background height; SetData adds one SIZE_BG_LEVEL_UP per row, so four rows give 205 +
    /// 47 * 4 = 393.
    /// </summary>
    const int SIZE_BG_HEIGHT = 205;
    const int GAP_CONTENTS = -175;
    const int GAP_CONTENTS_SCREENMODE = -98;
    const int SIZE_BG_LEVEL_UP = 47;

    /// <summary>
    /// These indexes match the positions of the entries SetData adds to its text list, and they
    /// choose what each row displays.
    /// </summary>
    const int CONTENTS_INDEX_DEFAULT = 0;
    const int CONTENTS_INDEX_LEVEL_CHANGED = 1;
    const int CONTENTS_INDEX_ENERGY_CHANGED = 2;
    const int CONTENTS_INDEX_TICKET_CHANGED = 3;

    UISprite bg = null;
    Transform contentsRoot = null;
    GameObject goContents = null;

    /// <summary>
    /// Starts with the template row from Awake and keeps every clone across SetData calls, so rows
    /// are created only when a call needs more than already exist.
    /// </summary>
    List<UISprite> contentsList = new List<UISprite>();
    Dictionary<int, GameDB.Maps> unlockMap = null;

    CallbackHandler closedHandler = null;

    void Awake()
    {
        bg = transform.FindChild("Bg").GetComponent<UISprite>();
        contentsRoot = bg.transform.FindChild("ContentsRoot");
        goContents = bg.transform.FindChild("goContents").gameObject;
        contentsList.Add(goContents.GetComponent<UISprite>());

        UILabel titleLabel = bg.transform.FindChild("NameLabel").GetComponent<UILabel>();
        titleLabel.text = GameDB.GetLocalizedString("label_FUSION_LEVEL_UP");

        // If the effect prefab fails to load, the popup still works, just without the effect.
        GameObject go = Instantiate(ResourceManager.Instance.Load(CONSTANTS.PREFAB_FUSION_LEVELUP_POPUP_EFFECT, typeof(GameObject), false)) as GameObject;
        if (null != go)
        {
            go.transform.parent = this.transform.FindChild("Effect");
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }
    }

    public void SetClosedHandler(CallbackHandler closedHandler)
    {
        this.closedHandler = closedHandler;
    }

    public void SetData(int oldLevel, int newLevel, int oldTicketNum, CallbackHandler closedHandler)
    {
        Sound.Instance.PlayEffectSound(null, CONSTANTS.SOUND_EXP_LEVEL_UP);

        this.closedHandler = closedHandler;

        List<string> textList = new List<string>();
        textList.Add(GameDB.GetLocalizedString("label_FUSION_LEVEL_UP"));
        textList.Add(string.Empty);
        textList.Add(string.Empty);
        textList.Add(string.Empty);

        // A null or empty result skips the scan below.
        unlockMap = GameDB.Instance.GetCheckUnlockMaps(newLevel);

        bool isFirstGet = false;

        if (null != unlockMap)
        {
            if (0 < unlockMap.Count)
            {
                var iter = unlockMap.GetEnumerator();
                while (iter.MoveNext())
                {
                    if (iter.Current.Value.AreaType == CONSTANTS.MAPS_AREATYPE_PUZZLE_HARD)
                    {
                        string[] rewardData = GameDB.Instance.FindRewardByMapId(iter.Current.Value.ID);
                        string hardMap = string.Format("label_FUSION_HARD_LEVEL_UP", GameDB.GetLocalizedString("map_MAPS_" + iter.Current.Value.HardLevel));
                    }
                    else
                    {
                        if (false == isFirstGet)
                        {
                            if (iter.Current.Value.AreaType == CONSTANTS.MAPS_AREATYPE_PUZZLE_NORMAL)
                            {
                                isFirstGet = true;
                            }
                        }
                    }
                }
            }
        }



        int listCount = textList.Count;

        // The first call needs 4 - 1 = 3 clones; later calls with the same four entries need none.
        int moreNum = textList.Count - contentsList.Count;

        if (moreNum > 0)
        {
            for (int i = 0; i < moreNum; i += 1)
            {
                GameObject go = Instantiate(goContents) as GameObject;
                // Clones are parented to the background rather than to contentsRoot; their
                // position is set per row in the loop below.
                go.transform.parent = bg.transform;
                go.transform.localScale = Vector3.one;

                contentsList.Add(go.GetComponent<UISprite>());
            }
        }

        for (int i = 0; i < contentsList.Count; i += 1)
        {
            if (textList.Count > i)
            {
                // Rows step down 47 units from -175, so rows 0 to 3 sit at -175, -222, -269 and
                // -316.
                contentsList[i].transform.localPosition = new Vector3(0, GAP_CONTENTS - SIZE_BG_LEVEL_UP * i, 0);
                contentsList[i].alpha = (i % 1 == 0) ? 1 : (92.0f / 255.0f);
                // The icon is hidden by default and shown again below only for rows whose text is
                // empty, which are the comparison rows.
                contentsList[i].transform.FindChild("Icon").localPosition = InGameUIControl.UI_HIDE_POS;

                if (string.IsNullOrEmpty(textList[i]))
                {
                    contentsList[i].transform.FindChild("CONTENTS").GetComponent<UILabel>().text = string.Empty;
                    contentsList[i].transform.FindChild("Icon").localPosition = Vector3.zero;

                    if (i == CONTENTS_INDEX_LEVEL_CHANGED)
                    {
                        contentsList[i].transform.FindChild("Level").GetComponent<UILabel>().text = string.Format("Lv.{0}", oldLevel);
                        contentsList[i].transform.FindChild("Level_m").GetComponent<UILabel>().text = string.Format("Lv.{0}", newLevel);

                    }
                    else if (i == CONTENTS_INDEX_ENERGY_CHANGED)
                    {
                        // Both sides are computed from the level through GameDB.Formula, so they
                        // show the maximum ticket count before and after the level change.
                        contentsList[i].transform.FindChild("Level").GetComponent<UILabel>().text = string.Format(GameDB.GetLocalizedString("label_FUSION_EMEMY_UP"), GameDB.Formula.GetMaxTicketNum(oldLevel));
                        contentsList[i].transform.FindChild("Level_m").GetComponent<UILabel>().text = string.Format(GameDB.GetLocalizedString("label_FUSION_EMEMY_UP_M"), GameDB.Formula.GetMaxTicketNum(newLevel));
                    }
                    else if (i == CONTENTS_INDEX_TICKET_CHANGED)
                    {
                        contentsList[i].transform.FindChild("Level").GetComponent<UILabel>().text = string.Format(GameDB.GetLocalizedString("label_FUSION_TICKET_UP"), oldTicketNum);
                        // The old count comes from the caller, while the new count is read from
                        // the player's info at the moment SetData runs.
                        contentsList[i].transform.FindChild("Level_m").GetComponent<UILabel>().text = string.Format(GameDB.GetLocalizedString("label_FUSION_TICKET_UP_M"), Network.Instance.GetMyInfo().ticket);
                    }
                }
                else
                {
                    contentsList[i].transform.FindChild("CONTENTS").GetComponent<UILabel>().text = textList[i];
                }
            }
            else
            {
                // Rows beyond the current entry count are moved off screen rather than destroyed,
                // so they can be reused later.
                contentsList[i].transform.localPosition = InGameUIControl.UI_HIDE_POS;
            }
        }

        int bgAddY = SIZE_BG_LEVEL_UP * textList.Count;
        bg.height = SIZE_BG_HEIGHT + bgAddY;
        // With four rows, bgAddY is 188, which places contentsRoot at -98 - 188 = -286.
        contentsRoot.transform.localPosition = new Vector3(0.0f, (int)(GAP_CONTENTS_SCREENMODE - bgAddY));
    }

    public void TouchOK()
    {
        // The common GUI control is notified before the callback runs, and the popup is
        // deactivated last.
        MainManager.Instance.GetCommonGUIControl().ClosedFusionLevelUpPopup();

        if (null != closedHandler)
        {
            closedHandler.Callback(true);
        }

        this.gameObject.SetActive(false);
    }

    public bool IsShown()
    {
        return this.gameObject.activeSelf;
    }
}
