/*
 * Shows one item's icon and level in a partner scroll cell, looking the item up in GameDB by its
 * id.
 */
using UnityEngine;

public class PartnerUIScrollItem : MonoBehaviour 
{
    public UISprite itemIcon;
    public GameObject itemLevel;
    public UILabel levelLabel;

    private CommonItem info;

    private void SetData(string itemIconSprite, int level)
    {

        itemIcon.spriteName = itemIconSprite;
        
        //level1は表示しない
        if (level <= 1)
        {
            itemLevel.SetActive(false);
        }
        else 
        {
            itemLevel.SetActive(true);
            levelLabel.text = "Ｌｖ．" + level.ToString();
        }

    }

    public void SetData(CommonItem item)
    {
        info = item;
        GameDB.Items tm;
        // An unknown item id leaves a blank sprite and hides the level badge.
        if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out tm) == true)
        {
            SetData(tm.I_Icon, tm.I_Level);
        }
        else
        {
            SetData("", 1);
        }
    }
}
