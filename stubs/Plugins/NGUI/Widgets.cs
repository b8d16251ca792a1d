// Stand-in for NGUI (the Unity UI plug-in): its widgets. Nothing is drawn; each widget keeps what the game sets
// (text, sprite name, colour, alpha, size, depth, pivot) and works out what the game reads back from it.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>What a widget and a panel share: an alpha.</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight, MiddleRight = Right }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public virtual int width { get { return mWidth; } set { mWidth = value; } }

    public virtual int height { get { return mHeight; } set { mHeight = value; } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>Where the pivot sits in the widget: (0,0) bottom left to (1,1) top right.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2(p % 3 * 0.5f, 1f - p / 3 * 0.5f);
        }
    }

    /// <summary>The widget's four corners in its own space (bottom left, top left, top right, bottom right).</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * width, y0 = -po.y * height, x1 = x0 + width, y1 = y0 + height;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    /// <summary>Sizes the widget to its content; a plain widget has none.</summary>
    public virtual void MakePixelPerfect() { }
    public Transform cachedTransform { get { return transform; } }
}

/// <summary>What sprites and textures share: how much of them is filled.</summary>
public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";

    /// <summary>The clipping rectangle (left, top, right, bottom) that a mask sprite shows through.</summary>
    public Vector4 maskRect;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

    /// <summary>The atlas entry of this sprite, or null when the atlas lacks it.</summary>
    public UISpriteData GetAtlasSprite() { return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null; }

    /// <summary>The nine-slice border (left, bottom, right, top) of the sprite.</summary>
    public Vector4 border
    {
        get
        {
            UISpriteData sp = GetAtlasSprite();
            return sp == null ? Vector4.zero : new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
        }
    }

    public override void MakePixelPerfect()
    {
        UISpriteData sp = GetAtlasSprite();
        if (sp == null) return;
        width = sp.width;
        height = sp.height;
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public enum Effect { None, Shadow, Outline }

    [SerializeField] string mText = "";
    [SerializeField] UIFont mFont;
    [SerializeField] int mFontSize = 16;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] int mMaxLineCount;
    [SerializeField] Effect mEffectStyle = Effect.None;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    public UIFont font { get { return mFont; } set { mFont = value; } }

    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }

    /// <summary>At most this many lines are shown; 0 is no limit.</summary>
    public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }

    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }

    /// <summary>Every character is taken as half the font size wide, and a line as the font size high.</summary>
    float CharWidth { get { return mFontSize * 0.5f; } }

    float LineHeight { get { return mFontSize + (mFont != null ? mFont.verticalSpacing : 0); } }

    /// <summary>The text as printed: without colour tags, wrapped to the width and cut to the lines that fit.</summary>
    public string processedText { get { return string.Join("\n", PrintedLines()); } }

    /// <summary>The size the printed text takes.</summary>
    public Vector2 printedSize
    {
        get
        {
            List<string> lines = PrintedLines();
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Vector2(longest * CharWidth, lines.Count * LineHeight);
        }
    }

    /// <summary>Where the printed text ends: the end of its last line, counted down from the top.</summary>
    public Vector2 CalcText()
    {
        List<string> lines = PrintedLines();
        return new Vector2(lines[lines.Count - 1].Length * CharWidth, (lines.Count - 1) * LineHeight);
    }

    List<string> PrintedLines()
    {
        string plain = NGUITools.StripSymbols(mText);
        bool wrap = mOverflow != Overflow.ResizeFreely;
        int perLine = Math.Max(1, (int)(width / CharWidth));
        var lines = new List<string>();
        foreach (string paragraph in plain.Split('\n'))
        {
            string rest = paragraph;
            while (wrap && rest.Length > perLine)
            {
                lines.Add(rest.Substring(0, perLine));
                rest = rest.Substring(perLine);
            }
            lines.Add(rest);
        }
        int fit = lines.Count;
        if (mMaxLineCount > 0) fit = Math.Min(fit, mMaxLineCount);
        if (mOverflow == Overflow.ClampContent) fit = Math.Min(fit, Math.Max(1, (int)(height / LineHeight)));
        return lines.GetRange(0, fit);
    }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }
}

/// <summary>NGUI's batch of widgets drawn together; only its clipping kinds are used.</summary>
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}
