/*
 * Animates the result screen's progress displays as Unity coroutines. The friendship routine fills
 * an exp bar level by level from the before level and exp to the after level and exp, updating a
 * level label, playing a level-up sound and effect when an intermediate level's bar fills, then
 * writes the gained exp and opens the skill-learned popup. The player routine counts a label up to
 * a target in about twenty ticks, writes the final text with prefix and postfix, and can bounce an
 * arrow beside it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class InGameResultUIControl : MonoBehaviour
{
    private IEnumerator _FriendshipExpBarUpdate()
    {
        UISprite expBarSprite =
        resultRootTransform.FindChild("ImageGageFull").GetComponent<UISprite>();

        UILabel friendshipLabel =
        resultRootTransform.FindChild("LbNumberResult").GetComponent<UILabel>();

        bool isFriendship = true;

        float afterRate = InGameUIControl.GetPlayerLevelUpPercent(isFriendship, m_afterLevel, m_afterExp);
        float beforRate = InGameUIControl.GetPlayerLevelUpPercent(isFriendship, m_beforeLevel, m_beforeExp);

        // Per-tick fill step: the total bar distance is whole levels gained plus afterRate minus
        // beforeRate, divided by the move constant; e.g. Lv3 at 0.5 to Lv4 at 0.25 gives a
        // distance of 0.75.
        float interval = (((float)m_afterLevel - m_beforeLevel) + afterRate - beforRate) / CONSTANTS.GUILD_SCORE_RESULT_EXP_BAR_MOVE_FPS;
        AbstractSingleton<Logger>.Instance.DE_LOG(
            "레벨/비율 " + m_afterLevel + ", " + m_beforeLevel + ", " + afterRate + ", " + beforRate + ", " + interval + " exp " + m_afterExp);

        float chagedRate = beforRate;
        expBarSprite.fillAmount = chagedRate;

        bool isUpLevel = false;

        // Levels before afterLevel fill to a full bar and the last level stops at afterRate, so
        // each passed level shows one complete fill.
        for (int nowLevel = m_beforeLevel; nowLevel <= m_afterLevel; nowLevel = nowLevel + 1)
        {
            float targetRate;

            if (nowLevel < m_afterLevel)
            {
                targetRate = 1.0f;
            }
            else
            {
                targetRate = afterRate;
            }

            friendshipLabel.text = string.Format("Lv.{0}", nowLevel);

            int nowNextLevelExp = InGameUIControl.GetPlayerLevelUpNeedExp(isFriendship, nowLevel);

            // Skipped when the bar already meets the target, e.g. same level with no gain.
            while (chagedRate < targetRate)
            {
                if (isUpLevel == false)
                {
                    chagedRate = Mathf.Min(targetRate, chagedRate + interval);
                }

                expBarSprite.fillAmount = chagedRate;

                yield return new WaitForSeconds(isUpLevel ? 1.0f : CONSTANTS.GUILD_SCORE_RESULT_EXP_BAR_MOVE_FPS);

                isUpLevel = false;

                // Only a bar filled by an intermediate level triggers the effect, and it is
                // created only while m_levelUpEffect is null.
                if (nowLevel < m_afterLevel && chagedRate == targetRate)
                {
                    if (null == m_levelUpEffect)
                    {
                        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_EXP_LEVEL_UP, 1.0f, 0.0f);
                        GameObject box_effect_object = AbstractSingleton<ResourceManager>.Instance.Load(
                            CONSTANTS.PREFAB_FUSION_LEVEL_UP, typeof(GameObject), true, null
                            ) as GameObject;

                        if (null != box_effect_object)
                        {
                            m_levelUpEffect = UnityEngine.Object.Instantiate(
                                box_effect_object, Vector3.zero, Quaternion.identity
                                ) as GameObject;

                            var target_obj = GameObject.Find("ResultUI/ButtonBox");
                            // The instance has no parent, so setting localPosition places it at
                            // ButtonBox's world position.
                            m_levelUpEffect.transform.localPosition = target_obj.transform.position;
                            m_levelUpEffect.transform.localScale = Vector3.one;
                            var box_effect = m_levelUpEffect.AddComponent<BoxEffect>();
                            box_effect.durationTime = 3.0f;
                        }
                    }
                }
            }

            // The next level's bar starts empty.
            chagedRate = 0.0f;
        }

        resultRootTransform.FindChild("ScoreResult/NumberResult").GetComponent<UILabel>().text
            = string.Format(AbstractSingleton<GameDB>.Instance.GetText(13), m_afterExp - m_beforeExp);

        ShowSkillLearnedPopup();
    }

    private IEnumerator _PlayerExpBarUpdate(
        int nowValue, int targetValue, bool isComma,
        UILabel valueLabel, string prefix, string postfix,
        bool isShowArrow
        )
    {
        AbstractSingleton<Logger>.Instance.DE_LOG(
            "start " + nowValue + " end " + targetValue + " comma " + isComma.ToString());

        int diff = targetValue - nowValue;
        // Rounding up keeps the step at least 1 for any positive gap, giving about 20 ticks; e.g.
        // 0 to 45 gives step 3 and 15 ticks. A zero or negative gap skips the loop.
        int step = Mathf.CeilToInt(diff / 20.0f);

        while (nowValue < targetValue)
        {
            nowValue = Mathf.Min(nowValue + step, targetValue);

            valueLabel.text = isComma
                ? nowValue.ToString("N0")
                : nowValue.ToString();

            yield return new WaitForSeconds(0.0f);
        }

        // Prefix and postfix are added only to this final text, not to intermediate counts.
        valueLabel.text = isComma
            ? prefix + targetValue.ToString("N0") + postfix.ToString()
            : prefix + targetValue.ToString() + postfix.ToString();

        if (isShowArrow && m_baseResult != null)
        {
            GameObject arrow = resultRootTransform.FindChild("PlayerLevelExp/Arrow").gameObject;
            arrow.SetActive(true);

            Vector2 hideSize = valueLabel.localSize;

            // Places the arrow left of the label by the label's width, nudged right by 0.09.
            Vector3 hidePos = new Vector3(-valueLabel.localSize.x + 0.09f, 0.0f, 0.0f);
            arrow.transform.localPosition = hidePos;

            TweenPosition tween = arrow.GetComponent<TweenPosition>();

            if (null == tween)
                tween = arrow.AddComponent<TweenPosition>();

            tween.from = hidePos;
            // The arrow bobs 0.03 upward and back, ping-ponging every 0.6 seconds.
            tween.to = hidePos + new Vector3(0.0f, 0.03f, 0.0f);
            tween.duration = 0.6f;
            tween.style = TweenPosition.Style.PingPong;
            tween.Play();
        }
    }
}
