/*
 * Drives the two HP panels of an arena battle, one for the local player and one for the opponent,
 * each found as a child node and cached in an HPBarInfo. Name, level, class avatar, HP text and
 * timer are plain label or sprite writes. A ratio change snaps the front bar to the new fill, then
 * a coroutine holds the back bar for half a second and drains it toward the front, so lost HP
 * shows as a fading trail. Each side has one ratio field read by its own coroutine, so the field
 * must be set before that coroutine is restarted.
 */
using UnityEngine;
using System.Collections;

public class InGameArenaBattleUI : MonoBehaviour
{
    /// <summary>
    /// Coroutines are started and stopped by these names, because Unity's StopCoroutine(string)
    /// only stops coroutines that were started with the same string.
    /// </summary>
    private const string SetMyHPRatioInvokeMethodName = "SetMyHPRatioInvoke";
    private const string SetOpponentHPRatioInvokeMethodName = "SetOpponentHPRatioInvoke";

    private const string HPValueFormat = "{0} / {1}";

    private HPBarInfo myHPBar;
    private HPBarInfo opponentHPBar;

    /// <summary>
    /// The last ratio requested per side, starting full; SetHPRatio compares against it to skip
    /// unchanged values.
    /// </summary>
    private float myHPBarRatio = 1f;
    private float opponentHPBarRatio = 1f;

    private void Awake()
    {
        myHPBar = new HPBarInfo(transform.FindChild("MyHP"));
        opponentHPBar = new HPBarInfo(transform.FindChild("OppHP"));
    }

    private void OnDisable()
    {
        StopCoroutine(SetMyHPRatioInvokeMethodName);
        StopCoroutine(SetOpponentHPRatioInvokeMethodName);
    }

    public void SetPlayerInfo(bool isMyCharacter, string nickname, int level, int classID)
    {
        // Class IDs other than the three below leave the avatar sprite as it was.
        Transform bottomNode = isMyCharacter ? myHPBar.parent : opponentHPBar.parent;

        bottomNode.FindChild("NameLabel").GetComponent<UILabel>().text = nickname;
        bottomNode.FindChild("LevelLabel").GetComponent<UILabel>().text = level.ToString();
        bottomNode.FindChild("HPLabel").GetComponent<UILabel>().text = string.Empty;

        if (classID == 1000001)
        {
            bottomNode.FindChild("CharacterList").GetComponent<UISprite>().spriteName = "CommonAv_Soldier1";
        }
        else if (classID == 1000002)
        {
            bottomNode.FindChild("CharacterList").GetComponent<UISprite>().spriteName = "CommonAv_Sorcerer1";
        }
        else if (classID == 1000003)
        {
            bottomNode.FindChild("CharacterList").GetComponent<UISprite>().spriteName = "CommonAv_Specialist1";
        }
    }

    public void SetHPValue(bool isMyCharacter, string hpValue)
    {
        HPBarInfo barInfo = isMyCharacter ? myHPBar : opponentHPBar;
        barInfo.hpValueLabel.text = hpValue;
    }

    public void SetHPRatio(bool isMyCharacter, float value)
    {
        // Returns before the stored ratio is updated, so sending the same value again after
        // reactivation still starts the animation.
        if (!gameObject.activeInHierarchy) return;

        if (isMyCharacter && myHPBarRatio != value)
        {
            myHPBarRatio = value;
            StopCoroutine(SetMyHPRatioInvokeMethodName);
            // Stopping first means a new hit restarts the drain from the back bar's current fill
            // instead of running two drains at once.
            StartCoroutine(SetMyHPRatioInvokeMethodName);
        }
        else if (!isMyCharacter && opponentHPBarRatio != value)
        {
            opponentHPBarRatio = value;
            StopCoroutine(SetOpponentHPRatioInvokeMethodName);
            StartCoroutine(SetOpponentHPRatioInvokeMethodName);
        }
    }

    /// <summary>
    /// The battle time left, under the target's bar or the player's own.
    /// </summary>
    public void SetArenaTimer(bool isTarget, string value)
    {
        // Polarity differs from the other setters: true here selects the opponent panel.
        Transform bottomNode = isTarget ? opponentHPBar.parent : myHPBar.parent;
        bottomNode.FindChild("TimerLabel").GetComponent<UILabel>().text = value;
    }

    private IEnumerator SetMyHPRatioInvoke()
    {
        HPBarInfo barInfo = myHPBar;
        float targetFill = myHPBarRatio;
        float speed = 0.5f;

        // The struct copy still points at the same sprites, so these writes reach the scene.
        barInfo.hpBar.fillAmount = targetFill;
        // On a heal the trail is raised to the new fill, and the drain loop below does not run.
        if (barInfo.hpBarBack.fillAmount <= targetFill)
        {
            barInfo.hpBarBack.fillAmount = targetFill;
        }
        barInfo.hpBarBack.alpha = 1.0f;

        float ratio = barInfo.hpBarBack.fillAmount;

        yield return new WaitForSeconds(speed);

        speed = 0.01f;

        // Example: a back fill of 1.0 and a target of 0.6 take about 100 steps of 0.004, each at
        // least 0.01 s apart, so roughly one second after the 0.5 s hold.
        while (ratio > targetFill)
        {
            ratio -= 0.0040f;
            barInfo.hpBarBack.fillAmount = ratio;

            yield return new WaitForSeconds(speed);
        }
    }

    private IEnumerator SetOpponentHPRatioInvoke()
    {
        HPBarInfo barInfo = opponentHPBar;
        float targetFill = opponentHPBarRatio;
        float speed = 0.5f;

        barInfo.hpBar.fillAmount = targetFill;
        if (barInfo.hpBarBack.fillAmount <= targetFill)
        {
            barInfo.hpBarBack.fillAmount = targetFill;
        }
        barInfo.hpBarBack.alpha = 1.0f;

        float ratio = barInfo.hpBarBack.fillAmount;

        yield return new WaitForSeconds(speed);

        speed = 0.01f;

        while (ratio > targetFill)
        {
            ratio -= 0.0040f;
            barInfo.hpBarBack.fillAmount = ratio;

            yield return new WaitForSeconds(speed);
        }
    }

    /// <summary>
    /// Both fill amounts are reset to full when it is built, and every child lookup assumes these
    /// names exist under the parent.
    /// </summary>
    private struct HPBarInfo
    {
        public Transform parent;
        public UISprite hpBar;
        public UISprite hpBarBack;
        public UILabel hpValueLabel;

        public HPBarInfo(Transform refParent)
        {
            parent = refParent;
            hpBar = refParent.FindChild("HPBar").GetComponent<UISprite>();
            hpBar.fillAmount = 1f;
            hpBarBack = refParent.FindChild("HPBarBack").GetComponent<UISprite>();
            hpBarBack.fillAmount = 1f;
            hpValueLabel = refParent.FindChild("HPLabel").GetComponent<UILabel>();
        }
    }
}
