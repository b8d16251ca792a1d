/*
 * Shows the player's class icon, name, level, HP text, HP gauge and EXP gauge on an NGUI panel,
 * and moves the panel on or off screen. Awake records the resting position and caches child
 * widgets by their object names; the public setters then update them. An HP change can apply at
 * once or play a coroutine in which a back gauge drains toward the new front value. ShowThis and
 * TweenPosFinished share the shown flag so a position tween ends at the right place.
 */
#region

using UnityEngine;
using System.Collections;

#endregion

/// <summary>
/// In-game UI 에서 플레이어 정보를 갱신
/// </summary>
public class UIPlayerInfo : MonoBehaviour
{
    private const string CLASS_ICON_WARRIOR = "gui_icon_class_01";
    private const string CLASS_ICON_SHOOTER = "gui_icon_class_02";
    private const string CLASS_ICON_SCIENTIST = "gui_icon_class_03";

    private UISprite hpProgressBar; // 앞단.
    private UISprite hpProgressBarBack; // 뒷단
    private UISprite expProgressBar;
    private UILabel levelLabel;
    private UILabel hpLabel;
    private UILabel nameLabel;
    private UISprite playerIcon;


    private Vector3 originPos;
    private bool shown;
    private float hpRatio;

    public UIPlayerInfo()
    {
        // The panel counts as shown until ShowThis(false) is called.
        shown = !(false);
        hpRatio = 1.0f;
    }

    private void Awake()
    {
        // The resting position is captured before any hiding so ShowThis(true) and
        // TweenPosFinished can put the panel back here.
        originPos = gameObject.transform.localPosition;
        Init();
    }

    private void Init()
    {
        // These three children are looked up without a null check; the four optional children
        // below are checked, and their setters skip a missing one.
        hpProgressBar = transform.FindChild("gauge_hp_yellow").GetComponent<UISprite>();
        expProgressBar = transform.FindChild("gauge_hp_purple").GetComponent<UISprite>();
        hpLabel = transform.FindChild("player_hp").GetComponent<UILabel>();

        Transform trLevel = transform.FindChild("player_lv");
        if (null != trLevel)
        {
            levelLabel = trLevel.GetComponent<UILabel>();
        }

        Transform trName = transform.FindChild("player_name");
        if (null != trName)
        {
            nameLabel = trName.GetComponent<UILabel>();
        }

        Transform trHpBack = transform.FindChild("gauge_hp_yellow_back");
        if (null != trHpBack)
        {
            hpProgressBarBack = trHpBack.GetComponent<UISprite>();
        }
        
        Transform trPlayerIcon = transform.FindChild("player_icon");
        if (null != trPlayerIcon)
        {
            playerIcon = trPlayerIcon.GetComponent<UISprite>();
        }
    }

    public void SetClass(int classType)
    {
        if (null == playerIcon)
            return;

        // A class type matching none of the three cases leaves the icon with an empty sprite name.
        string iconSpriteName = string.Empty;
        if (classType == PlayerInfoData.PLAYER_CLASS_TYPE_WARRIOR)
        {
            iconSpriteName = CLASS_ICON_WARRIOR;
        }
        else if (classType == PlayerInfoData.PLAYER_CLASS_TYPE_GUN)
        {
            iconSpriteName = CLASS_ICON_SHOOTER;
        }
        else if (classType == PlayerInfoData.PLAYER_CLASS_TYPE_MACHINE)
        {
            iconSpriteName = CLASS_ICON_SCIENTIST;
        }

        playerIcon.spriteName = iconSpriteName;
    }

    public void SetName(string name)
    {
        if (null != nameLabel)
        {
            nameLabel.text = name;
        }
    }

    public void SetLevel(int level)
    {
        if (null != levelLabel)
        {
            levelLabel.text = level.ToString();
        }
    }

    public void SetHpText(string hpText)
    {
        hpLabel.text = hpText;
    }

    public void SetHpGaugeRatio(float ratio, bool rightNow = true)
    {
        // An unchanged ratio does nothing, and hpRatio is only stored when the front bar exists,
        // so the coroutine always reads the latest target.
        if(hpRatio != ratio)
        {
            if (null != hpProgressBar)
            {
                hpRatio = ratio;
                if (rightNow)
                {
                    hpProgressBar.fillAmount = ratio;
                }
                else
                {
                    // Any running drain is stopped first so that only one routine drives the back
                    // bar.
                    StopCoroutine("SetHPRatioRoutine");

                    // 이 클래스는 여러 NGUI 패널에 공용으로 사용된다. 
                    // UIWorldBoss_Ready UI창이 닫혀있을 때 Coroutine 이 실행되어 Error 발생. 방지.
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine("SetHPRatioRoutine");
                    }
                }
            }
        }
    }

    private IEnumerator SetHPRatioRoutine()
    {
        float barSpeed = 0.05f;
        // The front bar jumps to the target at once, and the back bar trails it to show the HP
        // just lost.
        hpProgressBar.fillAmount = hpRatio;
        if (null == hpProgressBarBack)
            yield break;

        // When HP went up, the back bar snaps up to the target and has nothing to drain.
        if (hpProgressBarBack.fillAmount <= hpRatio)
        {
            hpProgressBarBack.fillAmount = hpRatio;
        }
        hpProgressBarBack.alpha = 1f;

        float progress = hpProgressBarBack.fillAmount;
        yield return new WaitForSeconds(barSpeed);
        // The back bar falls by 0.01 every 0.05 s: from 0.8 to 0.5 takes 30 steps, about 1.5 s.
        // The fixed step can leave it a little below hpRatio.
        while (progress > hpRatio)
        {
            progress = progress - 0.01f;
            hpProgressBarBack.fillAmount = progress;
            yield return new WaitForSeconds(barSpeed);
        }
    }

    public void SetExpGaugeRatio(float ratio)
    {
        expProgressBar.fillAmount = ratio;
    }

    // 화면상에서 감추기.
    public void ShowThis(bool show)
    {
        shown = show;

        // Hiding moves the panel to a shared off-screen position rather than deactivating it.
        transform.localPosition = ((show) ? originPos : InGameUIControl.UI_HIDE_POS);

    }

    // 해당 UI에 적용된 Tween 의 callback 으로 '화면상의 위치' 값을 조정하기 위해 호출.
    public void TweenPosFinished()
    {
        // Reapplies the position after a tween finishes, so the panel rests where the latest
        // ShowThis asked for.
        transform.localPosition = ((shown) ? originPos : InGameUIControl.UI_HIDE_POS);
    }
}
