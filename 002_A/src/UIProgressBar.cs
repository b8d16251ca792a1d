/*
 * Shows a ratio on a NGUI sprite, either by resizing a sliced sprite along one axis or by setting
 * a filled sprite's fill amount. Awake finds the sprite and then calls Init, which records the
 * full size and the border total along the chosen axis and applies initRatio. For sliced sprites,
 * SetRatio shrinks the borders when the bar becomes shorter than its two borders combined, and
 * puts them back once there is room again.
 */
#region

using UnityEngine;

#endregion

public class UIProgressBar : MonoBehaviour
{
    public GameObject targetGauge;
    public bool isVertical;
    public float initRatio;
    public SPRITE_TYPE spriteType;

    private int originSize;
    private UISprite spriteComp;
    private UISpriteData spriteData;

    // Ratio 가 바뀔 때, border 를 변경하여야 한다. 원래값 적고 있다가 조정하기로 함.
    public Vector4 originSpriteBorder;
    private Vector4 zeroSpriteBorder;
    private float originBorderSize;

    public UIProgressBar()
    {
        isVertical = !(false);
        initRatio = 1.0f;
        originSpriteBorder = new Vector4(3.0f, 3.0f, 3.0f, 3.0f);
    }

    private void Awake()
    {
        // With no target set, the component's own object is used.
        targetGauge = ((targetGauge) ? targetGauge : gameObject);
        // NGUITools.FindInParents searches the target and then its ancestors for the sprite.
        spriteComp = NGUITools.FindInParents<UISprite>(targetGauge);
        spriteData = spriteComp.GetAtlasSprite();
        Init();
    }

    public void Init()
    {
        if(isVertical)
        {
            originSize = spriteComp.height;
            // Only the two borders along the resize axis count: top plus bottom when vertical,
            // left plus right otherwise.
            originBorderSize = originSpriteBorder.y + originSpriteBorder.w;
        }
        else
        {
            originSize = spriteComp.width;
            originBorderSize = originSpriteBorder.x + originSpriteBorder.z;
        }

        SetRatio(initRatio);
    }

    public void SetRatio(float ratio)
    {
        if (null != spriteComp)
        {
            if (spriteType == SPRITE_TYPE.SLICED)
            {
                // The size is clamped to 0..originSize. Example: 100 px at ratio 0.04 gives 4;
                // borders 3+3=6 exceed it, so adjValue = ceil(1) = 1 and each border becomes 2,
                // fitting 4 px.
                int finalSpriteSize = Mathf.Max(((int)Mathf.Min(originSize * ratio, originSize)), 0);
                if (finalSpriteSize < originBorderSize)
                {
                    float adjValue = Mathf.Ceil((originBorderSize - finalSpriteSize) / 2);

                    Vector4 varSpriteBorder = originSpriteBorder;
                    if (isVertical)
                    {
                        varSpriteBorder.y = Mathf.Max(Mathf.Ceil(varSpriteBorder.y - adjValue), 1.0f);
                        varSpriteBorder.w = Mathf.Max(Mathf.Ceil(varSpriteBorder.w - adjValue), 1.0f);
                    }
                    else
                    {
                        varSpriteBorder.x = Mathf.Max(Mathf.Ceil(varSpriteBorder.x - adjValue), 1.0f);
                        varSpriteBorder.z = Mathf.Max(Mathf.Ceil(varSpriteBorder.z - adjValue), 1.0f);
                    }
                    // The border is written to the atlas sprite data, and each border is kept at
                    // least 1.
                    spriteData.SetBorder((int)varSpriteBorder.x, (int)varSpriteBorder.y, (int)varSpriteBorder.z, (int)varSpriteBorder.w);
                }
                else if (finalSpriteSize >= originBorderSize)
                {
                    // The original border is written back only when it differs from the current
                    // one.
                    if (spriteComp.border != originSpriteBorder)
                    {
                        spriteData.SetBorder((int)originSpriteBorder.x, (int)originSpriteBorder.y, (int)originSpriteBorder.z, (int)originSpriteBorder.w);
                    }
                }
                if(isVertical)
                {
                    spriteComp.height = finalSpriteSize;
                }
                else
                {
                    spriteComp.width = finalSpriteSize;
                }
            }
            else if(spriteType == SPRITE_TYPE.FILLED)
            {
                // A filled sprite needs no border work; the ratio is used as the fill amount
                // directly.
                spriteComp.fillAmount = ratio;
            }
        }
    }

    public enum SPRITE_TYPE
    {
        SLICED = 0,
        FILLED = 1
    }
}
