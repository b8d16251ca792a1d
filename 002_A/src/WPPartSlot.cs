/// <summary>
/// Displays one item slot and reports clicks. Awake finds the icon sprite and adds a
/// UIButtonMessage that calls OnClickWeaponPart on the object named "UICamera". Awake must run
/// before SetData, because SetData writes to that icon. SetData stores the slot values, looks up
/// the item in GameDB, and shows or hides the background, icon, count and level badges. It then
/// renames the GameObject after its inputs.
/// </summary>
public class WPPartSlot : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject itemIconObj;
    public UnityEngine.GameObject itemLevelBGObj;
    public UILabel itemLevelLabel;
    public UnityEngine.GameObject itemNumBGObj;
    public UILabel itemNumLabel;
    public UISprite itemBackSprite;

    public int itemID;
    public int itemCount;
    public int itemLevel;

    public int slot;
    private UISprite icon;

    public WPPartSlot()
    {
        // -1 marks an empty slot, matching the empty-slot check in SetData.
        this.itemID = -1;
        this.itemCount = -1;
        this.itemLevel = -1;
        this.slot = -1;
    }

    private void Awake()
    {
        if (null != this.itemIconObj)
        {
            // Searches itemIconObj itself first, then its parents, for a UISprite.
            this.icon = NGUITools.FindInParents<UISprite>(this.itemIconObj);
        }

        UIButtonMessage component = base.gameObject.AddComponent<UIButtonMessage>();
        component.target = UnityEngine.GameObject.Find("UICamera");
        component.functionName = "OnClickWeaponPart";
    }

    public void SetData(int slot, int itemID, int count, int rank)
    {
        this.slot = slot;
        this.itemID = itemID;
        this.itemCount = count;
        this.itemLevel = 1;

        if (-1 != itemID)
        {
            GameDB.Items item;

            // If the lookup fails, the visuals keep whatever state they had before.
            if (AbstractSingleton<GameDB>.Instance.GetData(itemID, out item))
            {
                this.itemIconObj.SetActive(true);
                this.itemBackSprite.gameObject.SetActive(true);

                string itemBackGroundImage = string.Empty;
                // A grade past the end of the table leaves the background sprite name empty.
                if (CONSTANTS.ITEM_BACKGROUND.Length > item.I_Grade)
                {
                    itemBackGroundImage = CONSTANTS.ITEM_BACKGROUND[item.I_Grade];
                }

                this.itemBackSprite.spriteName = itemBackGroundImage;
                this.icon.spriteName = item.I_Icon;

                // The count badge appears only above 1, so a count of 3 shows "3".
                if (count <= 1)
                {
                    this.itemNumBGObj.SetActive(false);
                }
                else
                {
                    this.itemNumBGObj.SetActive(true);
                    this.itemNumLabel.text = count.ToString();
                }

                // Uses the item's own level, not itemLevel, so level 2 shows "+2".
                int level = item.I_Level;
                if (level <= 1)
                {
                    this.itemLevelBGObj.SetActive(false);
                }
                else
                {
                    this.itemLevelBGObj.SetActive(true);
                    this.itemLevelLabel.text = "+" + level.ToString();
                }
            }
        }
        else
        {
            this.itemBackSprite.gameObject.SetActive(false);
            this.itemIconObj.SetActive(false);
            this.itemNumBGObj.SetActive(false);
            this.itemLevelBGObj.SetActive(false);
        }

        // Slot 2, item 105, rank 0 and count 3 give the name "2_105_0_3".
        base.gameObject.name = slot.ToString() + "_" + itemID + "_" + rank + "_" + count;
    }
}
