/*
 * Shows a partner's level and a randomly picked character sprite, and lets callers set the alpha
 * and progress ratio of the icon, the affinity bar and the level label.
 */
using UnityEngine;
using static GameDB;

public class InGameUIPartnerInfo : MonoBehaviour
{
    GameObject black_mark;
    GameObject green_mark;
    GameObject red_mark;
    UISprite character_icon;
    UIProgressBar affinitybar;
    UILabel lvl;
    UISprite bg;
    public Player info;

    void Awake()
    {
        bg = gameObject.GetComponent<UISprite>();
        lvl = gameObject.GetComponentInChildren<UILabel>();
    }

    public void Setup(Player user_data)
    {
        info = user_data;
        SetLevel(user_data.level);

        // The integer Random.Range excludes its upper bound, so the sprite name ends in 1, 2 or 3.
        SetImage("character_" + UnityEngine.Random.Range(1, 4));
    }
    public void SetImage(string name)
    {
        character_icon.spriteName = name;
    }

    public void SetLevel(int level)
    {
        lvl.text = level.ToString();
    }

    public void SetAlpha(float alpha)
    {
        affinitybar.gameObject.GetComponent<UISprite>().alpha = alpha;
        character_icon.alpha = alpha;
        lvl.alpha = alpha;
    }

    public void SetProgressBarRatio(float ratio)
    {
        affinitybar.SetRatio(ratio);
    }
}
