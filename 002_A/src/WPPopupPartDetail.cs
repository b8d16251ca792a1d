/*
 * Drives a popup that compares the weapon part already mounted with a part the player has picked,
 * and lets the player equip or sell the picked part. Each side shows an item slot, a grade-colored
 * name and three option lines. Awake loads fonts and builds every text label in code, so it must
 * run before either Set method indexes the Labels dictionary. SetSelectedPartData stores the
 * picked part's slot, item ID and item type in fields. TouchEquipButton and TouchSellButton read
 * those fields, send a request through Network, then ask WeaponProductionUIControl to close the
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class WPPopupPartDetail : MonoBehaviour
{
    /*
     * 등록된 파츠 정보
     * 선택된 파츠 정보
     * 파츠 장착 버튼
     * 파츠 분류 텍스트
     * 파츠 해제 버튼은 사용하지 않는다. 무장 교체 식으로 해제 가능하도록
     */
    private enum LABEL
    {
        MOUNTED_PART_NAME,
        MOUNTED_PART_1,
        MOUNTED_PART_2,
        MOUNTED_PART_3,
        MOUNTED_PART_LAST,
        
        SELECTED_PART_NAME,
        SELECTED_PART_1,
        SELECTED_PART_2,
        SELECTED_PART_3,
    }

    public UI_TweenScaleButton CloseButton;

    public CommonUIItemSlot mountedItem;
    public CommonUIItemSlot selectedItem;

    GameObject c_MainUITweener;
    Transform c_ClassLabels;

    /// <summary>
    /// These three fields are written only by SetSelectedPartData and read by the touch handlers;
    /// until a part is selected they hold 0, and a handler would send those zeros.
    /// </summary>
    int currentSlot = 0;
    int currentItemID = 0;
    int currentItemSlotType = 0;

    Dictionary<string, UIFont> FontResources = new Dictionary<string, UIFont>();
    /// <summary>
    /// Filled once in Awake with one label per LABEL value. MOUNTED_* labels sit in the column at x
    /// 739 and SELECTED_* labels in the column at x 944.
    /// </summary>
    Dictionary<LABEL, UILabel> Labels = new Dictionary<LABEL, UILabel>();

    void Awake()
    {
        // Points the close button at the shared popup tweener object and names HidePopup as the
        // function to call on it.
        c_MainUITweener = GameObject.Find(CONSTANTS.OBJECT_POPUP_TWEENER);
        CloseButton.name = "CloseButton";
        CloseButton.target = c_MainUITweener;
        CloseButton.onClickFunction = "HidePopup";

        // This child group is shown or hidden per selection in SetSelectedPartData.
        c_ClassLabels = transform.FindChild("PartClassLabels");

        string[] fonts = { CONSTANTS.PREFAB_FONT1, CONSTANTS.PREFAB_FONT2, CONSTANTS.PREFAB_FONT3, CONSTANTS.PREFAB_FONT4, CONSTANTS.PREFAB_FONT6 };
        for (int i = 0; i < fonts.Length; i++)
        {
            GameObject atlas = ResourceManager.Instance.Load(fonts[i], typeof(GameObject), false) as GameObject;
            // Fonts are keyed by the last path segment, so a path ending in "/X" is stored under
            // "X". Two paths ending in the same name would make Dictionary.Add throw.
            string[] names = fonts[i].Split('/');
            FontResources.Add(names[names.Length - 1], atlas.GetComponent<UIFont>());
        }

        // BG
        GameObject baseAtlasObject = ResourceManager.Instance.Load((CONSTANTS.PREFAB_ATLAS + "WeaponProductionUITexture"), typeof(GameObject), false) as GameObject;
        UIAtlas atlas2 = NGUITools.FindInParents<UIAtlas>(baseAtlasObject);

        // Each side has a white name row at y 317 and grey option rows 40 units apart starting at
        // y 297. Option rows start with a localized placeholder; the name rows use a single line
        // and the option rows are limited to one line.
        Labels.Add(LABEL.MOUNTED_PART_NAME, CreateLabel(this.gameObject, 739f, 317f, "", 0, FontResources[CONSTANTS.C_EN_14], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(255, 255, 255), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
        Labels.Add(LABEL.MOUNTED_PART_1, CreateLabel(this.gameObject, 739f, 297f, GameDB.GetLocalizedString("WeaponProductionUI_S_31"), 1, FontResources[CONSTANTS.C_EN_16], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(130, 130, 130), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
        Labels.Add(LABEL.MOUNTED_PART_2, CreateLabel(this.gameObject, 739f, 257f, GameDB.GetLocalizedString("WeaponProductionUI_S_31"), 1, FontResources[CONSTANTS.C_EN_16], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(130, 130, 130), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
        Labels.Add(LABEL.MOUNTED_PART_3, CreateLabel(this.gameObject, 739f, 217f, GameDB.GetLocalizedString("WeaponProductionUI_S_31"), 1, FontResources[CONSTANTS.C_EN_16], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(130, 130, 130), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
        Labels.Add(LABEL.MOUNTED_PART_LAST, CreateLabel(this.gameObject, 739f, 177f, GameDB.GetLocalizedString("WeaponProductionUI_S_31"), 1, FontResources[CONSTANTS.C_EN_16], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(130, 130, 130), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
        Labels.Add(LABEL.SELECTED_PART_NAME, CreateLabel(this.gameObject, 944f, 317f, GameDB.GetLocalizedString("WeaponProductionUI_S_30"), 0, FontResources[CONSTANTS.C_EN_14], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(255, 255, 255), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
        Labels.Add(LABEL.SELECTED_PART_1, CreateLabel(this.gameObject, 944f, 297f, GameDB.GetLocalizedString("WeaponProductionUI_S_31"), 1, FontResources[CONSTANTS.C_EN_16], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(130, 130, 130), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
        Labels.Add(LABEL.SELECTED_PART_2, CreateLabel(this.gameObject, 944f, 257f, GameDB.GetLocalizedString("WeaponProductionUI_S_31"), 1, FontResources[CONSTANTS.C_EN_16], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(130, 130, 130), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
        Labels.Add(LABEL.SELECTED_PART_3, CreateLabel(this.gameObject, 944f, 217f, GameDB.GetLocalizedString("WeaponProductionUI_S_31"), 1, FontResources[CONSTANTS.C_EN_16], UIWidget.Pivot.Left, WPPopupPartItem.LabelDepth, new Vector3(130, 130, 130), 0, 0, UILabel.Overflow.ResizeHeight).GetComponent<UILabel>());
    }


    public void SetMountedPartData(int partID, int[] partOptionIDs)
    {
        GameDB.Items itemData;
        // If partID is not in GameDB, the else branch clears the slot and the name and three
        // option texts instead of showing stale data.
        if (GameDB.Instance.GetData(partID, out itemData))
        {
            mountedItem.SetItemSlot(itemData, false, 0, false, false, false, false, false);

            // Clamps the grade into the color table. A grade of -1 uses index 0, and a grade past
            // the table's end uses its last color.
            int gridx = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR.Length - 1, Mathf.Max(0, itemData.I_Grade));
            Color color = CONSTANTS.ITEM_GRADE_COLOR[gridx];

            string name = GameDB.Instance.GetText(itemData.ItemNameID);

            Labels[LABEL.MOUNTED_PART_NAME].text = name;
            Labels[LABEL.MOUNTED_PART_NAME].color = color;

            // partOptionIDs must hold at least three entries; indexes 0 to 2 fill the three option
            // rows.
            Labels[LABEL.MOUNTED_PART_1].text = PlasmaSmeltUIControl.GetOptionNameString(partOptionIDs[0]);
            Labels[LABEL.MOUNTED_PART_2].text = PlasmaSmeltUIControl.GetOptionNameString(partOptionIDs[1]);
            Labels[LABEL.MOUNTED_PART_3].text = PlasmaSmeltUIControl.GetOptionNameString(partOptionIDs[2]);
        }
        else
        {
            mountedItem.SetEmptyItemSlot(true, true, string.Empty);

            Labels[LABEL.MOUNTED_PART_NAME].text = string.Empty;
            Labels[LABEL.MOUNTED_PART_1].text = string.Empty;
            Labels[LABEL.MOUNTED_PART_2].text = string.Empty;
            Labels[LABEL.MOUNTED_PART_3].text = string.Empty;
        }
    }

    public void SetSelectedPartData(CommonItem item)
    {
        // Stored first so the touch handlers have the slot even if the GameDB lookup below fails.
        currentSlot = item.slot;

        currentItemID = item.itemid;

        // The option rows are filled from the item itself with option types 1, 2 and 3, whether or
        // not its GameDB entry exists.
        Labels[LABEL.SELECTED_PART_1].text = PlasmaSmeltUIControl.GetPartNameStringByOptionType(item, 1);
        Labels[LABEL.SELECTED_PART_2].text = PlasmaSmeltUIControl.GetPartNameStringByOptionType(item, 2);
        Labels[LABEL.SELECTED_PART_3].text = PlasmaSmeltUIControl.GetPartNameStringByOptionType(item, 3);

        // Stays Null when the lookup fails, so a later equip request is built from the Null type.
        currentItemSlotType = (int)CONSTANTS.ItemSlotType.Null;
        GameDB.Items itemData;
        if (GameDB.Instance.GetData(currentItemID, out itemData))
        {
            currentItemSlotType = itemData.I_Type2;


            selectedItem.SetItemSlot(itemData, true, 0, true, false, false, false, false);

            int gridx = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR.Length - 1, Mathf.Max(0, itemData.I_Grade));
            Color color = CONSTANTS.ITEM_GRADE_COLOR[gridx];

            string name = GameDB.Instance.GetText(itemData.ItemNameID);

            Labels[LABEL.SELECTED_PART_NAME].text = name;
            Labels[LABEL.SELECTED_PART_NAME].color = color;



            GameDB.Items data2;
            bool get = GameDB.Instance.GetData(AbstractGlobalInstance<WeaponProductionUIControl>.GetGlobalInstance().currentSelectWeapon.itemid, out data2);
            // The class label group is visible only when the weapon currently selected in
            // WeaponProductionUIControl has the same Req_Class as this part.
            c_ClassLabels.gameObject.SetActive(data2.Req_Class == itemData.Req_Class);
        }
        else
        {
            selectedItem.SetEmptyItemSlot(true, true, string.Empty);
            Labels[LABEL.SELECTED_PART_NAME].text = string.Empty;
            // With no item data, the class labels are hidden and the name is cleared, but the
            // option rows keep the text set above.
            c_ClassLabels.gameObject.SetActive(false);
        }

    }

    public GameObject CreateLabel(GameObject parent, float x, float y, string initString, int maxLine, UIFont font, UIWidget.Pivot pivot, int depth, Vector3 color, int w = 0, int h = 0,
        UILabel.Overflow overflowMethod = UILabel.Overflow.ResizeFreely)
    {
        GameObject labelObject = CreateBlankObject(parent);

        // Converts 0–255 channel values to Unity's 0–1 range, so (130, 130, 130) becomes about
        // (0.51, 0.51, 0.51) grey.
        Color finalcolor = new Color(color.x / 255, color.y / 255, color.z / 255);

        // Width and height default to 0. With ResizeHeight or ResizeFreely, the label resizes to
        // fit its text.
        UILabel tempLabel = AddLabelComponent(labelObject, initString, maxLine, font, pivot, depth, finalcolor, w, h, overflowMethod);
        labelObject.transform.localPosition = new Vector3(x, y, 0);
        return labelObject;
    }

    public GameObject CreateBlankObject(GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        // The object initializer assigns parent before localScale and localPosition, so both are
        // set relative to the new parent.
        return new GameObject()
        {
            transform =
            {
                parent = parent.transform,
                localScale = Vector3.one,
                localPosition = new Vector3(x, y, z)
            },
        };

    }

    public UILabel AddLabelComponent(GameObject target, string initString, int maxLineCount, UIFont font, UIWidget.Pivot pivot, int depth,
        Color color, int w, int h, UILabel.Overflow overflowMethod)
    {
        UILabel tmpLabel = target.AddComponent<UILabel>();

        // initString must not be null, because ToString is called on it.
        tmpLabel.text = initString.ToString();
        tmpLabel.maxLineCount = maxLineCount;
        tmpLabel.font = font;
        tmpLabel.pivot = pivot;
        tmpLabel.depth = depth;
        tmpLabel.color = color;
        tmpLabel.width = w;
        tmpLabel.height = h;
        tmpLabel.overflowMethod = overflowMethod;

        return tmpLabel;
    }



    public void TouchSellButton(GameObject sender)
    {
        Debug.Log("TouchSellButton");

        // Sells exactly one unit of the selected item, identified by its item ID and inventory
        // slot.
        List<CommonItem> items = new List<CommonItem>();
        CommonItem item = new CommonItem();
        item.itemid = currentItemID;
        item.slot = (byte)currentSlot;
        item.count = 1;

        items.Add(item);

        Network.Instance.SendItemSell(items);

        AbstractGlobalInstance<WeaponProductionUIControl>.GetGlobalInstance().CloseRightPopup();
    }

    public void TouchEquipButton(GameObject sender)
    {
        // The weapon slot comes from the weapon currently selected in WeaponProductionUIControl.
        // The sub-slot comes from the part chosen here.
        byte weaponslot = AbstractGlobalInstance<WeaponProductionUIControl>.GetGlobalInstance().currentSelectWeapon.slot;
        Debug.Log("TouchEquipButton : " + "WeaponSlot = " + weaponslot + ", SubSlot = " + currentSlot);

        // The part category is sent as an offset from PartsCore. A part whose I_Type2 is PartsCore
        // + 2 is sent as 2.
        Network.Instance.SendWeaponParts(weaponslot, (byte)currentSlot, (byte)(currentItemSlotType - (int)CONSTANTS.ItemSlotType.PartsCore));

        // Each handler closes the popup right after sending its request. The handlers do not wait
        // for a server reply.
        AbstractGlobalInstance<WeaponProductionUIControl>.GetGlobalInstance().CloseRightPopup();
    }
}
