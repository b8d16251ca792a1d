/*
 * Runs two timed coroutine sequences for the stage-ready screen: a one-second effect and sound for
 * an entry of scaleAnimations, and a fade of the blind tweens that ends in TouchDangerUI. Both use
 * fields declared elsewhere in the partial class.
 */
using System.Collections;
using UnityEngine;


public partial class StageReadyUIControl : AbstractGlobalInstance<StageReadyUIControl>
{
    public enum ScaleAnimTarget
    {
        NONE = -1,
        /// <summary>
        /// STAGE_ICON_TICKET shares the value 0 with TICKET, so both names select the same
        /// scaleAnimations entry.
        /// </summary>
        TICKET,
        STAGE_ICON_TICKET = TICKET,
    }

    #region Chlenge
    private enum PotionListType
    {
        NONE,
        POTION_LIST
    }
    #endregion

    /// <summary>
    /// The counts are decremented only after the one-second wait. The effect is hidden once
    /// animCount reaches zero or below, and either count that goes negative is reset to 0.
    /// </summary>
    IEnumerator PlayScaleAnim(float delay, ScaleAnimTarget target)
    {
        yield return new WaitForSeconds(delay);

        c838aef66a583bad09055a88c1f38eb06 animInfo = scaleAnimations[target];
        animInfo.animCount += 1;
        animInfo.effectPrefab.SetActive(true);
        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_GOLD, 1f, 1f);

        yield return new WaitForSeconds(1f);

        animInfo.animCount -= 1;
        scaleAnimPlayCount -= 1;
        if (animInfo.animCount <= 0)
        {
            animInfo.effectPrefab.SetActive(false);
            animInfo.animCount = 0;
        }
        if (scaleAnimPlayCount <= 0)
        {
            scaleAnimPlayCount = 0;
        }
    }

    IEnumerator StageStartBlindTime()
    {
        if (curStageID != 0)
        {
            GameObject stageReadyUI = GameObject.Find("uiStageReady");
            // A positive level shows the stage info and runs the fade. Zero or less goes straight
            // to TouchDangerUI, and a curStageID of 0 does neither.
            int stageLv = NewEarthMap.setLowPlasmaLevel(curStageID);
            if (stageLv > 0)
            {
                stageInfoRoot.localScale = Vector3.one;
                stageInfoRoot.FindChild("BtnStartStage").GetComponent<UILabel>().text =
                    string.Format(GameDB.GetLocalizedString("alert_move_stage_lv"), stageLv);

                foreach (TweenAlpha tween in blindTweens)
                {
                    tween.alpha = 1f;
                    tween.from = 1f;
                    tween.to = 0f;
                    tween.enabled = true;
                    tween.Reset();
                    tween.Play();
                }

                yield return new WaitForSeconds(3.0f);

                // Only the first tween's alpha is checked, every 0.1 seconds, after the fixed
                // three-second wait.
                while (blindTweens[0].alpha > 0f)
                {
                    yield return new WaitForSeconds(0.1f);
                }

                TouchDangerUI();
            }
            else
            {
                TouchDangerUI();
            }
        }
    }
}
