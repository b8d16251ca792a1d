// Stand-in for NGUI (the Unity UI plug-in): atlases, their sprite entries and fonts. The art is blank; each keeps
// the names and sizes that the game and its views give it.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UISpriteData
{
    public string name = "";
    public int x, y, width, height;
    public int borderLeft, borderRight, borderTop, borderBottom;

    public void SetBorder(int left, int bottom, int right, int top)
    {
        borderLeft = left;
        borderBottom = bottom;
        borderRight = right;
        borderTop = top;
    }
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    /// <summary>The entry of that name. The art is blank, so every named sprite is in it: one not listed yet is
    /// added, with no size.</summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        UISpriteData sprite = spriteList.Find(s => s.name == name);
        if (sprite == null) spriteList.Add(sprite = new UISpriteData { name = name });
        return sprite;
    }
}

public class UIFont : MonoBehaviour
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] Font mDynamicFont;
    [SerializeField] int mSpacingY;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

    public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }

    /// <summary>A font drawn from a system font rather than from an atlas.</summary>
    public bool isDynamic { get { return mDynamicFont != null; } }

    public int verticalSpacing { get { return mSpacingY; } set { mSpacingY = value; } }
}
