/*
 * Drives the inventory screen. Awake builds the equipped-item slots and the category buttons once;
 * each show then fills them from the logged-in player's data, places a character model under its
 * own camera anchor, and shows up to two item detail popups side by side. CloseEvent is the single
 * entry for both showing and hiding: it places the background at its end position and calls
 * EndMovingInventoryBGForShow or EndMovingInventoryBGForHide. The show path reopens popups for
 * LeftPopupItemSlot and RightPopupItemSlot, and a frame later reloads the player and selects the
 * All category. Items in the equipment slot range go to equipmentItemSlot; all others are sorted
 * and handed to the item list manager. In SINGLE mode, touching a list item opens detail popups
 * for comparison; in MULTIPLE mode it toggles the item in sellList for a batch sale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InventoryUIControl : AbstractGlobalInstance<InventoryUIControl>
{
    public enum RefreshPartnetSlotType
    {
        ALL,
        SELECTED_BUTTON
    }

    /// <summary>
    /// The integer values double as keys of sendCheckControl and sendButtonLabel and as the button
    /// number suffixes read in Awake, so reordering members changes which button each sort type
    /// lights; Last bounds the Awake loop and NONE marks that no button is lit yet.
    /// </summary>
    public enum INVENTORY_SORT_TYPE
    {
        NONE,
        All,
        Equipment,
        Gem,
        Costume,
        Etc,
        Last,
    }

    /// <summary>
    /// SINGLE makes a touched list item open detail popups, MULTIPLE makes it toggle membership in
    /// sellList; ChangeInventoryMode clears the selection on every switch.
    /// </summary>
    public enum INVENTORY_MODE
    {
        SINGLE,
        MULTIPLE,
    }

    /// <summary>
    /// Names given to popup objects; CreateEquipmentDetailPopup and the close methods compare an
    /// object's name with these to tell which kind of popup holds a side.
    /// </summary>
    const string INVENTORY_POPUP_SKILL_INFO_ASSET_NAME = "InventoryPopupSkillInfo";
    const string ITEM_DETAIL_POPUP_RIGHT_ASSET_NAME = "ItemDetailPopupRight";
    const string ITEM_DETAIL_POPUP_LEFT_ASSET_NAME = "ItemDetailPopupLeft";
    /// <summary>
    /// Sender names that ClosePopup dispatches on; TouchInventoryCloseButton renames its sender to
    /// ALL_POPUP_CLOSE to close both sides.
    /// </summary>
    public const string RIGHT_POPUP_CLOSE = "RightPopupClose";
    public const string LEFT_POPUP_CLOSE = "LeftPopupClose";
    public const string ALL_POPUP_CLOSE = "AllPopupClose";

    /// <summary>
    /// Used both to start and to stop the delayed load coroutine; StopCoroutine by string only
    /// stops coroutines started with the same string, so both calls must keep using this constant.
    /// </summary>
    const string SET_MY_CHARACTER_DATA_FOR_INVOKE = "SetMyCharacterDataForInvoke";

    /// <summary>
    /// Label colours for the lit and unlit category buttons, applied in Awake and Sort.
    /// </summary>
    readonly Color invenControlButtonOnColor = new Color(165.0f, 89.0f, 16.0f);
    readonly Color invenControlButtonOffColor = new Color(168.0f, 132.0f, 103.0f);  
    
    private InventoryItemListManager itemListManager;
    /// <summary>
    /// Its transform is the parent of the category buttons, and CloseEvent places it directly at
    /// the shown or hidden position.
    /// </summary>
    public TweenPosition backgroundTweenPos;

    /// <summary>
    /// Equipped-item slot UI keyed by item slot number, filled by CreateEquipmentItemSlots; a slot
    /// number with no key has no UI and UpDateItemSlot ignores it.
    /// </summary>
    public Dictionary<int, CommonUIItemSlot> equipmentItemSlot = new Dictionary<int, CommonUIItemSlot>();

    public GameObject InventoryCloseButton;

    private UILabel characterLevelLabel;
    private UISprite expGaugeSprite;
    private UILabel expPercentLabel;
    private UILabel expValueLabel;
    private Transform characterModelAnchor;
    private GameObject skillInfoPrefab;

    public Transform PopLayer;
    public GameObject PopupSkillInfoPrefab;

    /// <summary>
    /// The object currently holding each popup side, or null once its hide transition has ended;
    /// its name tells the close methods which popup component to animate.
    /// </summary>
    private GameObject rightPopupObj;
    private GameObject leftPopupObj;

    /// <summary>
    /// Slot numbers of the items the left and right detail popups last showed.
    /// EndMovingInventoryBGForShow reopens popups for them, while ClosePopup and
    /// SetPopupItemSlotValueInitialize reset them to INVALID_INEX. The defaults 11 and 24 are two
    /// of the keys CreateEquipmentItemSlots registers.
    /// </summary>
    public int LeftPopupItemSlot = 11;
    public int RightPopupItemSlot = 24;

    private Transform characterAnchor;
    private GameObject characterObject;
    public GameObject MyPlayer
    {
        get
        {
            return characterObject;
        }
    }

    public Player currentPlayerInfo;
    private INVENTORY_SORT_TYPE sortType;

    /// <summary>
    /// Check mark and label of each category button, keyed by the INVENTORY_SORT_TYPE value as int;
    /// Sort indexes these directly, so it throws for any sort type Awake did not register.
    /// </summary>
    Dictionary<int, GameObject> sendCheckControl = new Dictionary<int, GameObject>();
    Dictionary<int, UILabel> sendButtonLabel = new Dictionary<int, UILabel>();

    private CharacterInfoUIControl characterInfoUIControl;
    private GameObject itemDetailUI;

    private INVENTORY_MODE inventoryMode;

    public CommonItem lastTouchItem;
    public bool lastTouchItemIsComparePopup;
    public GameObject lastTouchItemObj;

    public Object[] resourceList;
    
    private LobbyUIControl lobbyUIControl;

    /// <summary>
    /// Set by SetCloseCallbackHandler and called with true when the bag finishes hiding.
    /// </summary>
    private CallbackHandler closeButtonCallback;
	
	private InventoryPopupSkillInfoUI popupSkillUI;
    private SkillSettingUIControl skillSettingUIControl;

    private ItemDetailPopupUIControl popupLeft;
    private ItemDetailPopupUIControl popupRight;

    /// <summary>
    /// CloseEvent returns early while this is true; both background end handlers clear it.
    /// </summary>
    private bool waitTransition = false;

    /// <summary>
    /// Slot GameObjects chosen for sale in MULTIPLE mode, in touch order; each keeps its selection
    /// mark shown until ResetAllSelection clears it.
    /// </summary>
    List<GameObject> sellList = new List<GameObject>();

    void Awake()
    {
        // Slots are built first so equipmentItemSlot is filled before any refresh looks up slot
        // numbers.
        CreateEquipmentItemSlots();

        Transform uiControlBarAnchor = transform.FindChild("UIControlBar");
        this.characterLevelLabel    = uiControlBarAnchor.FindChild("LevelLabel").GetComponent<UILabel>();
        this.expGaugeSprite         = uiControlBarAnchor.FindChild("ExpGaugeSprite").GetComponent<UISprite>();
        this.expPercentLabel        = uiControlBarAnchor.FindChild("ExpPercentLabel").GetComponent<UILabel>();
        this.expValueLabel          = uiControlBarAnchor.FindChild("ExpValueLabel").GetComponent<UILabel>();

        characterModelAnchor = transform.FindChild("CharacterModelAnchor");

        // characterAnchor becomes the parent of the model in SetCharacterData, and its being
        // non-null gates RefreshPlayerData.
        characterAnchor = AppearanceObject.createCamera("44", this.transform);

        // One text ID per category button, indexed by the button's number minus
        // INVENTORY_SLOT_TYPE_MAX; the loop below reads only the first (Last minus
        // INVENTORY_SLOT_TYPE_MAX) entries.
        int[] itemCategoryNameBufferArray = new int[] 
        {            
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, 
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, 
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, 
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, 
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM,
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM,

        };

        // Registers one button per sort type from INVENTORY_SLOT_TYPE_MAX up to but not including
        // Last. Example: with i equal to INVENTORY_SLOT_TYPE_MAX the child is
        // UISlotKindChangeButton followed by that number and its label takes array entry 0. All
        // buttons start unlit, so the first Sort call has nothing to turn off.
        for(int i = CONSTANTS.INVENTORY_SLOT_TYPE_MAX; i < (int)INVENTORY_SORT_TYPE.Last; i += 1)
        {
            Transform anchor = this.backgroundTweenPos.transform.FindChild("UISlotKindChangeButton"+i);
            GameObject check = anchor.FindChild("ButtonClickCheck").gameObject;
            UILabel name = anchor.FindChild("CategoryLabel").GetComponent<UILabel>();
            name.text = AbstractSingleton<GameDB>.Instance.GetText(itemCategoryNameBufferArray[i - CONSTANTS.INVENTORY_SLOT_TYPE_MAX]);

            sendCheckControl.Add(i, check);
            sendButtonLabel.Add(i, name);

            check.SetActive(CONSTANTS.FALSE);
            name.color = invenControlButtonOffColor;
        }

        // Starts the bar at 0/0; SetUIControlButtonInfo turns the NaN from that division into a 0
        // percent gauge.
        SetUIControlButtonInfo(0, 0);

        // This prefab is the template for both item detail popups in CreateEquipmentDetailPopup.
        this.skillInfoPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INVEN_ITEM_DETAIL_UI,
                    typeof(GameObject), CONSTANTS.TRUE, null) as GameObject;

        itemListManager = this.transform.FindChild("ItemList").GetComponent<InventoryItemListManager>();

        // May be null; every use below checks it.
        lobbyUIControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
    }

    void CreateEquipmentItemSlots()
    {
        // Each anchor has children named 0, 1, 2 in order, and child i of an anchor gets the slot
        // number at index i of its array. Example: the equipment child named 1 becomes key 11.
        // Keys across all three arrays must differ, since Dictionary.Add throws on a duplicate.
        int[] equipmentItemSlotArray = new int[] { 0, 11, 24 };
        int[] equipmentItemNameArray = new int[]
        {
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_EQUIPMENT,
        };

        int[] costumeSkinSlotArray = new int[] { 6, 7, 8 };
        int[] costumeSkinNameArray = new int[]
        {
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_COSTUMESKIN,
        };

        int[] unusualGemSlotArray = new int[] { 16, 17 };
        int[] unusualGemNameArray = new int[]
        {
            CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM, CONSTANTS.TEXT_ITEM_KIND_CATEGORY_UNUSUAL_GEM,
        };

        // One prefab is loaded and instanced eight times, once per slot number in the three
        // arrays.
        GameObject itemSlotPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT,
                    typeof(GameObject), CONSTANTS.TRUE, null) as GameObject;

        Transform equipmentSlotAnchor   = transform.FindChild("EquipmentItemSlot");
        Transform costumeSkinSlotAnchor = transform.FindChild("CostumeSkinSlot");
        Transform unusualGemSlotAnchor  = transform.FindChild("UnusualGemSlot");

        for(int i = 0; i < equipmentItemSlotArray.Length; i += 1)
        {
            Transform itemSlotAnchor = equipmentSlotAnchor.FindChild(i.ToString());
            itemSlotAnchor.FindChild("CategoryLabel").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(equipmentItemNameArray[i]);
            equipmentItemSlot.Add(equipmentItemSlotArray[i], CreateItemSlot(itemSlotPrefab, itemSlotAnchor));
        }

        for(int i = 0; i < costumeSkinSlotArray.Length; i += 1)
        {
            Transform itemSlotAnchor = costumeSkinSlotAnchor.FindChild(i.ToString());
            itemSlotAnchor.FindChild("CategoryLabel").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(costumeSkinNameArray[i]);
            equipmentItemSlot.Add(costumeSkinSlotArray[i], CreateItemSlot(itemSlotPrefab, itemSlotAnchor));
        }

        for(int i = 0; i < unusualGemSlotArray.Length; i += 1)
        {
            Transform itemSlotAnchor = unusualGemSlotAnchor.FindChild(i.ToString());
            itemSlotAnchor.FindChild("CategoryLabel").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(unusualGemNameArray[i]);
            equipmentItemSlot.Add(unusualGemSlotArray[i], CreateItemSlot(itemSlotPrefab, itemSlotAnchor));
        }
    }

    CommonUIItemSlot CreateItemSlot(GameObject itemSlotPrefab, Transform itemSlotAnchor)
    {
        // Setting transform.parent keeps the world transform, so scale and position are reset
        // afterwards to sit the slot exactly on its anchor.
        GameObject slotObject = Instantiate(itemSlotPrefab) as GameObject;
        slotObject.transform.parent = itemSlotAnchor;
        slotObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        slotObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        CommonUIItemSlot itemSlot = slotObject.GetComponent<CommonUIItemSlot>();
        // Slots start empty, and their clicks are routed by method name to TouchPutOnEquipmentIcon
        // on this GameObject.
        itemSlot.SetEmptyItemSlot(CONSTANTS.FALSE, CONSTANTS.FALSE, string.Empty);
        itemSlot.SetOnClickFunction(this.gameObject, "TouchPutOnEquipmentIcon", CONSTANTS.TRUE);
        return itemSlot;
    }

    void Start()
    {
        // Until this runs, characterInfoUIControl is null and the methods that use it skip that
        // step.
        GameObject characterInfoUIControlObject = this.transform.FindChild("CharacterInfoUIControl").gameObject;
        this.characterInfoUIControl             = characterInfoUIControlObject.GetComponent<CharacterInfoUIControl>();
    }

    public void InventoryShown()
    {
        // Only SetCharacterData assigns characterObject, so before it has run this does nothing.
        if (characterObject)
        {
            characterObject.GetComponent<ActionObject>().SetAction(ActionIndex.Play_Normal_Idle, true, false);
        }
    }

	public void RefreshPlayerData()
    {
        // Does nothing unless the camera anchor exists and the network reports a logged-in state,
        // so the screen keeps its last data otherwise.
        if (null != characterAnchor)
        {
            if (Network.Instance.loginResult == (int)Network.Disconnect.Logined)
            {
                SetCharacterData(Network.Instance.GetMyInfo());
            }
        }
    }

    private void SetCharacterData(Player playerInfo)
    {
        // Reuses the lobby's player model when the lobby is active, which moves that object under
        // this screen's anchor below; otherwise a model kept from an earlier call is reused, and
        // one is created only when none exists.
        if (null != lobbyUIControl)
        {
            if (this.lobbyUIControl.gameObject.activeSelf)
            {
                characterObject = this.lobbyUIControl.GetMyPlayerObject();
            }
        }
        if (null == characterObject)
        {
            characterObject = MainManager.CreateOtherPlayer(playerInfo, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE);
        }
        currentPlayerInfo = playerInfo;

        // The model here is only displayed, so its movement component and collider are turned off
        // to keep it where it is placed.
        MovableObject movable = characterObject.GetComponent<MovableObject>();
        if(movable != null)
        {
            movable.enabled = false;
        }

        if(characterObject.collider != null)
        {
            characterObject.collider.enabled = false;
        }

        {
            characterObject.transform.parent = characterAnchor;

            AppearanceObject appearanceObject = characterObject.GetComponent<AppearanceObject>();
            Vector3 compareScale = Vector3.one;
            if (null != appearanceObject)
            {
                if (null != appearanceObject.GetResourceBody())
                {
                    compareScale = appearanceObject.GetResourceBody().transform.localScale;
                }
            }

            // Dividing by the body's x scale keeps the shown size the same whatever scale the body
            // resource carries. Example: a body at x scale 1.5 gives 90 / 1.5 = 60; without an
            // AppearanceObject or body the divisor stays 1 and the scale is 90.
            float scale = 90.0f / compareScale.x;
            characterObject.transform.localScale = new Vector3(scale, scale, scale);

            characterObject.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
            characterObject.transform.localPosition = new Vector3(0.0f, -90.0f, 0.0f);
        }

        bool isWarrior = Definitions.IsWarrior(playerInfo.byClass);
        // The first value is shown as the current amount and the second as the total.
        // SetUIControlBarInfo must run after this, because at max level it writes dashes into the
        // value label that this call would otherwise overwrite.
        SetUIControlButtonInfo(InGameUIControl.GetPlayerLevelUpNextNeedExp(isWarrior, playerInfo.level, playerInfo.exp),
            InGameUIControl.GetPlayerLevelUpNeedExp(isWarrior, playerInfo.level));
        SetUIControlBarInfo(playerInfo.level);

        string playerName = playerInfo.playername;
        if (string.IsNullOrEmpty(playerName))
        {
            GameDB.PC_Status status;
            bool ret = AbstractSingleton<GameDB>.Instance.GetData(playerInfo.byClass, out status);
            playerName = AbstractSingleton<GameDB>.Instance.GetText(status.NameID);
        }

        RefreshPlayerInfo();

        if (null != lobbyUIControl)
        {
            lobbyUIControl.RefreshPlayerInfo();
        }

        // Equipped slots use playerInfo, while the list is rebuilt from the network's own player
        // record.
        EquipmentItemSlot(playerInfo);
        SetInventoryItemSlot(Network.Instance.GetMyInfo());
        RefreshPopup();
    }

    public void RefreshPlayerInfo()
    {
        // Pushes currentPlayerInfo and the model to the info panel; skipped before Start has found
        // that panel.
        if (null != characterInfoUIControl)
        {
            characterInfoUIControl.SetInfo(currentPlayerInfo, characterObject);
        }
    }

    public void RefreshPopup()
    {
        // Only the skill info popup is refreshed, and only while the right side is occupied and
        // that popup is showing.
        if (null != rightPopupObj)
        {
            if (null != popupSkillUI)
            {
                if (popupSkillUI.IsShown())
                {
                    popupSkillUI.SetData(Network.Instance.GetMyInfo());
                }
            }
        }
    }

    public void RefreshPartnerRefinance()
    {
        // Refreshes whichever skill view is open; the skill setting screen is refreshed by calling
        // ShowSelf(null) again.
        if (null != popupSkillUI)
        {
            if (popupSkillUI.IsShown())
            {
                popupSkillUI.RefreshPEB();
            }
        }

        if (null != skillSettingUIControl)
        {
                if (skillSettingUIControl.IsShown())
                {
                    skillSettingUIControl.ShowSelf(null);
                }
        }
    }

    public void RefreshSkillData(ushort request_skillid, ushort result_skillid)
    {
        // Both IDs are ignored; any skill change simply refreshes the open skill popup.
        RefreshPopup();
    }

    void EquipmentItemSlot(Player playerInfo)
    {
        // Every equipped slot is cleared first so a removed item leaves its slot empty; then slots
        // are filled for items with a non-zero ID and a slot number from
        // INVENTORY_EQUIPMENT_ITEM_START up to but not including INVENTORY_EQUIPMENT_ITEM_END.
        foreach (KeyValuePair<int, CommonUIItemSlot> slot in equipmentItemSlot)
        {
            slot.Value.SetEmptyItemSlot(CONSTANTS.FALSE, CONSTANTS.FALSE, string.Empty);
        }

        if (playerInfo.items != null)
        {
            foreach (CommonItem item in playerInfo.items)
            {
                if(item.itemid == 0) continue;

                if(CONSTANTS.INVENTORY_EQUIPMENT_ITEM_START <= item.slot && item.slot < CONSTANTS.INVENTORY_EQUIPMENT_ITEM_END)
                {
                    UpDateItemSlot(item);
                }
            }
        }
    }

    /// <summary>
    /// Orders two items by their item table rows: ascending grade, then level, then I_Type1, then
    /// I_Type2, and 0 when all four match. Example: grade 3 level 10 comes before grade 3 level 12,
    /// and any grade 2 item comes before both.
    /// </summary>
    public static int Compare(CommonItem a, CommonItem b)
    {
        GameDB.Items table_a;
        bool resulta = AbstractSingleton<GameDB>.Instance.GetData(a.itemid, out table_a);

        GameDB.Items table_b;
        bool resultb = AbstractSingleton<GameDB>.Instance.GetData(b.itemid, out table_b);

        if (table_a.I_Grade > table_b.I_Grade)
        {
            return 1;
        }
        else if(table_a.I_Grade < table_b.I_Grade)
        {
            return -1;
        }
        else if (table_a.I_Level > table_b.I_Level)
        {
            return 1;
        }
        else if (table_a.I_Level < table_b.I_Level)
        {
            return -1;
        }
        else if (table_a.I_Type1 < table_b.I_Type1)
        {
            return -1;
        }
        else if (table_a.I_Type1 > table_b.I_Type1)
        {
            return 1;
        }
        else if (table_a.I_Type2 < table_b.I_Type2)
        {
            return -1;
        }
        else if (table_a.I_Type2 > table_b.I_Type2)
        {
            return 1;
        }

        return 0;
    }

    void SetInventoryItemSlot(Player playerInfo)
    {
        // Rebuilds the list from scratch: items outside the equipment slot range with non-zero IDs
        // are sorted with Compare and added in that ascending order.
        itemListManager.ClearData();

        List<CommonItem> commonItems = new List<CommonItem>();

        if(playerInfo.items != null)
        {
            foreach(CommonItem item in playerInfo.items)
            {
                if(item.itemid == 0) continue;

                if(CONSTANTS.INVENTORY_EQUIPMENT_ITEM_START > item.slot || item.slot >= CONSTANTS.INVENTORY_EQUIPMENT_ITEM_END)
                {
                    commonItems.Add(item);
                }
            }
        }

        commonItems.Sort(Compare);
        foreach(CommonItem item in commonItems)
        {
            itemListManager.AddItemToDicInven(item);
        }

        // 인벤토리 잠금슬롯 추가
        GameDB.SShopData itemShop = AbstractSingleton<GameDB>.Instance.GetShopData(GameDB.SHOP_SLOT_LOCKING, playerInfo.inventorySlotLevel+1);
        // No shop row for inventorySlotLevel + 1, shown by GameDB.INVALID_ID, means no further
        // level can be bought; the list manager gets that flag along with invensize less the
        // INVENTORY_TYPE.SLOT count.
        bool isMaxInventorySlotLevel = GameDB.INVALID_ID == itemShop.ID;
        int lockSlotCount = playerInfo.invensize - (int)Definitions.INVENTORY_TYPE.SLOT;
        itemListManager.SetSlot(lockSlotCount, isMaxInventorySlotLevel);
   
        itemListManager.OpenAllListTotalItemNum();
    }

    public void RefreshInventory(bool skipCharacterUpdate = false)
    {
        // Rebuilds slots and list from the network's player record and refreshes open detail
        // popups; unless skipCharacterUpdate is set, the model's PlayerLogic also gets the new
        // data and returns to idle.
        Player playerInfo = Network.Instance.GetMyInfo();
        currentPlayerInfo = playerInfo;
        EquipmentItemSlot(playerInfo);
        SetInventoryItemSlot(playerInfo);
        ItemPopupRefresh();

        if (characterObject)
        {
            if (!skipCharacterUpdate)
            {
                // Requires the model to carry a NetworkObject whose logic is a PlayerLogic.
                PlayerLogic playerLogic = characterObject.GetComponent<NetworkObject>().GetLogic() as PlayerLogic;
                playerLogic.SetPlayerData(playerInfo, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE);
                playerLogic.GetComponent<ActionObject>().SetAction(ActionIndex.Play_Normal_Idle, true, false);
            }
        }

        if (null != characterInfoUIControl)
        {
            if (null != characterObject)
            {
                characterInfoUIControl.SetInfo(currentPlayerInfo, characterObject);
            }
        }

        if (null != lobbyUIControl)
        {
            lobbyUIControl.RefreshPlayerInfo();
        }
    }

    public void EndMovingInventoryBGForShow()
    {
        // Runs when the background is at its shown position. Each remembered slot at or above
        // INVENTORY_EQUIPMENT_ITEM_START is reopened if the player still has an item there;
        // otherwise it is reset to INVALID_INEX so it is not tried again.
        waitTransition = false;
        Player playerInfo = Network.Instance.GetMyInfo();
        if (LeftPopupItemSlot >= CONSTANTS.INVENTORY_EQUIPMENT_ITEM_START)
        {
            CommonItem leftItem = playerInfo.GetItemBySlot((byte)LeftPopupItemSlot);
            if(null!=leftItem && leftItem.itemid!=0)
            {
                CreateEquipmentDetailPopup(leftItem, CONSTANTS.FALSE);
            }
            else
            {
                LeftPopupItemSlot = CONSTANTS.INVALID_INEX;
            }            
        }

        if (RightPopupItemSlot >= CONSTANTS.INVENTORY_EQUIPMENT_ITEM_START)
        {
            CommonItem rightItem =  playerInfo.GetItemBySlot((byte)RightPopupItemSlot);
            if (null != rightItem && rightItem.itemid!=0)
            {
                CreateEquipmentDetailPopup(rightItem, CONSTANTS.TRUE);
            }
            else
            {
                RightPopupItemSlot = CONSTANTS.INVALID_INEX;
            }
        }

        if (null != characterInfoUIControl)
        {
            characterInfoUIControl.EventEnableCamera(CONSTANTS.TRUE);
        }
        // The model and data load one and two frames later in SetMyCharacterDataForInvoke;
        // clearing the tween's receiver means a finishing tween no longer targets this handler.
        Coroutine routine = StartCoroutine(SET_MY_CHARACTER_DATA_FOR_INVOKE);
        backgroundTweenPos.eventReceiver = null;
        backgroundTweenPos.callWhenFinished = string.Empty;
    }

    IEnumerator SetMyCharacterDataForInvoke()
    {
        // Spreads the show work over frames: after one frame the camera anchor is enabled and the
        // list scrolled back, after a second the player data is loaded and the All category
        // selected. CloseEvent stops it by name if the bag closes first.
        yield return null;

        characterAnchor.gameObject.SetActive(CONSTANTS.TRUE);
        // RequireReceiver logs an error if no component on the list object has ResetInveotoryPos.
        itemListManager.SendMessage("ResetInveotoryPos", CONSTANTS.TRUE, SendMessageOptions.RequireReceiver);

        yield return null;

        RefreshPlayerData();
        Sort(INVENTORY_SORT_TYPE.All);
    }

    public void SetCloseCallbackHandler(CallbackHandler handler)
    {
        closeButtonCallback = handler;
    }

    public void EndMovingInventoryBGForHide()
    {
        // Runs when the background is at its hidden position. Every item's new flag is cleared and
        // the item array is copied into oldItems; the copy is shallow, so both arrays hold the
        // same item objects. The close callback then runs before this object is deactivated.
        waitTransition = false;
        Player playerInfo = Network.Instance.GetMyInfo();
        playerInfo.oldItems = null;
        playerInfo.oldItems = new CommonItem[playerInfo.items.Length];
       
        foreach (CommonItem item in playerInfo.items)
        {
            item.isNewItem = false;
        }
        System.Array.Copy(playerInfo.items, playerInfo.oldItems, playerInfo.items.Length);

        if (null != closeButtonCallback)
        {
            closeButtonCallback.Callback(CONSTANTS.TRUE);
        }
        {
            this.gameObject.SetActive(CONSTANTS.FALSE);
        }

        // The list is emptied here and rebuilt on the next show.
        itemListManager.ClearData();
        backgroundTweenPos.eventReceiver = null;
        backgroundTweenPos.callWhenFinished = string.Empty;
    }

    public void UpDateItemSlot(CommonItem item)
    {
        CommonUIItemSlot inventorySlot = null;
        // Places the item in the equipped slot matching item.slot; slot numbers without a UI entry
        // are ignored.
        if (!equipmentItemSlot.TryGetValue(item.slot, out inventorySlot))
            return;

        if (item != null)
        {
            inventorySlot.SetItemSlot(item, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.TRUE, CONSTANTS.FALSE);
        }
        else
        {
            inventorySlot.SetEmptyItemSlot(CONSTANTS.FALSE, CONSTANTS.FALSE, string.Empty);
        }
    }

    public Dictionary<string, string> GetKeyValue(string messageData)
    {
        Dictionary<string, string> inventoryProtocolData = new Dictionary<string, string>();
        // Splits a protocol message on SPLIT_TOKEN and picks four fields by their LobbyParsingData
        // positions into a name-to-value map; a message with fewer fields than the highest
        // position used throws IndexOutOfRangeException.
        string[] dataArray = messageData.Split((char)Define.ProtocolToken.SPLIT_TOKEN);

        inventoryProtocolData.Add(Definitions.PlayerInfomation.USER_NO, dataArray[(int)Define.LobbyParsingData.USER_NO]);
        inventoryProtocolData.Add(Definitions.PlayerInfomation.SLOT_INDEX, dataArray[(int)Define.LobbyParsingData.SLOT_INDEX]);
        inventoryProtocolData.Add(Definitions.PlayerInfomation.COUNT, dataArray[(int)Define.LobbyParsingData.COUNT]);
        inventoryProtocolData.Add(Definitions.PlayerInfomation.ITEM_ID, dataArray[(int)Define.LobbyParsingData.ITEM_ID]);

        return inventoryProtocolData;
    }

    public void TouchPutOnEquipmentIcon(GameObject sender)
    {
        // Tapping an equipped slot shows its item, if any, in the left popup, then starts hiding
        // the right popup, which also hides the character model anchor.
        CommonUIItemSlot item = sender.GetComponent<CommonUIItemSlot>();
        if(null!= item)
        {
            CommonItem cm = item.GetCommonItem();
            if(cm!=null && cm.itemid!=0)
            {
                CreateEquipmentDetailPopup(item.GetCommonItem(), CONSTANTS.FALSE);
            }
        }

        bool closeResult = CloseRightPopup();
    }

    public void TouchInventoryItem(CommonItem item, GameObject sender)
    {
        // The tapped item loses its new mark in both data and slot. In SINGLE mode an item at or
        // above INVENTORY_EQUIPMENT_ITEM_START opens on the right; in MULTIPLE mode the tap only
        // toggles the slot in sellList.
        itemListManager.UpdateItemListNotNewState();

        item.isNewItem = false;
        sender.GetComponent<CommonUIItemSlot>().SetItemSlot(item, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE);
        sender.GetComponent<CommonUIItemSlot>().ShowSelectionMart(item.isNewItem);

        if(inventoryMode == INVENTORY_MODE.SINGLE)
        {
            if(item.slot >= CONSTANTS.INVENTORY_EQUIPMENT_ITEM_START)
            {
                CreateEquipmentDetailPopup(item, CONSTANTS.TRUE);

                GameDB.Items itemTable;
                if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemTable))
                {
                    GameDB.PC_Status pcStatus;
                    bool ret = AbstractSingleton<GameDB>.Instance.GetData(currentPlayerInfo.byClass, out pcStatus);
                    // An item counts as wearable when its required class equals the player's class
                    // or is PC_CLASS.ALL.
                    bool isSameClass = itemTable.Req_Class == pcStatus.Class || itemTable.Req_Class == (int)Definitions.PC_CLASS.ALL;
                    CommonUIItemSlot itemSlot = null;

                    // For a wearable item with a matching equipped slot: if that slot holds an
                    // item, it opens on the left for comparison and the model anchor is hidden; if
                    // the slot is empty, the model anchor moves under it at z 145 and the left
                    // popup closes.
                    if (isSameClass && equipmentItemSlot.TryGetValue(itemTable.I_Slot_Type, out itemSlot))
                    {
                        CommonItem curPartnerItem = itemSlot.GetCommonItem();

                        if (curPartnerItem != null)
                        {
                            CreateEquipmentDetailPopup(curPartnerItem, CONSTANTS.FALSE);
                            characterModelAnchor.localPosition = InGameUIControl.UI_HIDE_POS;
                        }
                        else
                        {
                            characterModelAnchor.parent = itemSlot.transform;
                            characterModelAnchor.localPosition = new Vector3(0, 0, 145.0f);

                            bool closeResult = CloseLeftPopup();
                        }                            
                    }
                    else
                    {
                        // Otherwise an item whose I_Type1 is PET_ITEM_TYPE compares against what
                        // sits in the ENHANCE_R slot; if GetCommonItem returns null,
                        // CreateEquipmentDetailPopup returns at once.
                        const int PET_ITEM_TYPE = 5;
                        if(itemTable.I_Type1 == PET_ITEM_TYPE)
                        {
                            if (equipmentItemSlot.TryGetValue((int)Definitions.INVENTORY_TYPE.ENHANCE_R, out itemSlot))
                            {
                                CreateEquipmentDetailPopup(itemSlot.GetCommonItem(), CONSTANTS.FALSE);
                            }
                        }
                    }
                }     
                else
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("NOT exist item in itemtable is uid is : " + item.itemid);
                }
            }
        }
        else
        {
            if(inventoryMode == INVENTORY_MODE.MULTIPLE)
            {
                if(IsSellSelected(sender))
                {
                    sender.GetComponent<CommonUIItemSlot>().ShowSelectionMart(CONSTANTS.FALSE);
                    sellList.Remove(sender);
                }
                else
                {
                    sender.GetComponent<CommonUIItemSlot>().ShowSelectionMart(CONSTANTS.TRUE);
                    sellList.Add(sender);
                }
            }
        }
    }

    public void TouchInventoryAddSlot()
    {
        // Offers the next inventory slot level for purchase. Nothing happens when the shop has no
        // row for level + 1 (ID 0) or the row names no currency; otherwise a confirm popup calls
        // AddInvenSlotConfirm with the answer.
        itemListManager.UpdateItemListNotNewState();

        Player playerInfo = Network.Instance.GetMyInfo();

        GameDB.SShopData itemShop = AbstractSingleton<GameDB>.Instance.GetShopData(GameDB.SHOP_SLOT_LOCKING, playerInfo.inventorySlotLevel+1);
        if(0 == itemShop.ID)
        {
            return;
        }

        Currency currency = (Currency)itemShop.PriceType;
        if(Currency.NONE != currency)
        {
            string priceText = Definitions.GetPriceText(currency, itemShop.Price);
            string messageText = string.Format(AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.TEXT_INVENTORY_EXTEND_COUNT_BODY), itemShop.ItemValue);

            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustTextGem(
                    AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.TEXT_BUY_ITEM), messageText, CONSTANTS.TRUE,
                    this.gameObject, "AddInvenSlotConfirm", UIWidget.Pivot.Center,
                    priceText, currency);
        }
    }

    public void AddInvenSlotConfirm(bool result)
    {
        // Re-reads the shop row when the answer arrives, so the price matches the player's level
        // at that moment, and sends a single purchase only if CanBuy passes.
        if(result)
        {
            Player playerInfo = Network.Instance.GetMyInfo();

            GameDB.SShopData itemShop = AbstractSingleton<GameDB>.Instance.GetShopData(GameDB.SHOP_SLOT_LOCKING, playerInfo.inventorySlotLevel+1);
            if(0 == itemShop.ID)
            {
                return;
            }

            Currency currency = (Currency)itemShop.PriceType;
            if(Currency.NONE != currency)
            {
                if(Network.Instance.CanBuy(currency, itemShop.Price, CONSTANTS.TRUE))
                {
                    Network.Instance.SendShopBuyItem(itemShop.ID, 1, new CallbackHandler(this.gameObject, "NetworkAddInvenSlotCallback", CONSTANTS.FALSE));
                }
            }
        }
    }

    public void NetworkAddInvenSlotCallback(object data)
    {
        // The result is unboxed from data; any payload that is not a boxed int throws
        // InvalidCastException.
        int result = (int)data;
    }

    public void TouchSkillButton()
    {
        // Creates the skill setting screen under this object on first use and keeps it; later taps
        // only reactivate it when it is not shown.
        if (null == skillSettingUIControl)
        {
            GameObject popup = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SKILL_SETTING_UI,
                typeof(GameObject), CONSTANTS.TRUE, null)) as GameObject;

            popup.transform.parent = this.transform;
            popup.transform.localScale = Vector3.one;
            popup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            skillSettingUIControl = popup.GetComponent<SkillSettingUIControl>();
        }

        if (skillSettingUIControl.IsShown() == false)
        {
            skillSettingUIControl.gameObject.SetActive(CONSTANTS.TRUE);
        }
    }

    public void SelectedItemsSell()
    {
        // Builds the sale confirm text from the selected slots. Each item adds its table price
        // times its count, with a count of 0 counted as 1. Example: price 100 with count 3 adds
        // 300 and price 50 with count 0 adds 50, giving 350. The first line shows sellList.Count,
        // which also counts slots whose item is empty or missing from the table.
        const string ITEM_SELL_CONFIRM_FORMAT = "{0}\n{1}";
        string messageFormat = ITEM_SELL_CONFIRM_FORMAT;

        int totalYenValue = 0;
        foreach(GameObject selectedItem in sellList)
        {
            CommonItem curItem = selectedItem.GetComponent<CommonUIItemSlot>().GetCommonItem();
            if(null != curItem)
            {
                if(curItem.itemid != 0)
                {
                    GameDB.Items itemTable;
                    if(AbstractSingleton<GameDB>.Instance.GetData(curItem.itemid, out itemTable))
                    {
                        totalYenValue += itemTable.I_Price * (Mathf.Max(1, (int)curItem.count));
                    }
                }
            }
        }

        const string ITEM_SELL_ALERT_MESSAGE = "{0}";

        string appendTextToSell = string.Format(
            ITEM_SELL_ALERT_MESSAGE,
            string.Format(AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.TEXT_Y_1d), totalYenValue),
            CONSTANTS.STRING_POSITION_WILL
        );

        string finalMessage = string.Format(messageFormat, sellList.Count, appendTextToSell);

        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                AbstractSingleton<GameDB>.Instance.GetText(
                    CONSTANTS.TEXT_SALE
                ),
                finalMessage,
                CONSTANTS.TRUE,
                this.gameObject, "SelectedItemsSellConfirm", UIWidget.Pivot.Center
            );
    }

    public void SelectedItemsSellConfirm(bool result)
    {
        // On confirm, sends one sale request holding every selected non-empty item, skipped when
        // there are none, then clears the selection; on cancel the selection stays.
        if(result)
        {
            List<CommonItem> sellRequestList = new List<CommonItem>();
            for(int i=0; i<sellList.Count; i++)
            {
                CommonItem curCommonItem = sellList[i].GetComponent<CommonUIItemSlot>().GetCommonItem();
                if(null != curCommonItem)
                {
                    if(curCommonItem.itemid != 0)
                    {
                        sellRequestList.Add(curCommonItem);
                    }
                }
            }

            if(null != sellRequestList)
            {
                if(0 < sellRequestList.Count)
                {
                    Network.Instance.SendItemSell(sellRequestList);
                }
            }

            ResetAllSelection();
        }
    }

    public void ResetAllSelection()
    {
        // Hides the mark on every selected slot before emptying the list, so no slot keeps a stale
        // mark.
        for(int i=0; i<sellList.Count; i++)
        {
            sellList[i].GetComponent<CommonUIItemSlot>().ShowSelectionMart(CONSTANTS.FALSE);
        }

        sellList.Clear();
    }

    public bool IsSellSelected(GameObject item)
    {
        // Find returns the matching object or null, and Unity's object-to-bool conversion turns
        // that into found or not; a destroyed match also reads as not found.
        return sellList.Find(obj => ( (item == obj) ? (true) : (false) )) ? true : false;
    }

    public void ChangeInventoryMode(INVENTORY_MODE inventoryMode)
    {
        this.inventoryMode = inventoryMode;
        ResetAllSelection();
    }

    public GameObject CreatePopup(GameObject prefab)
    {
        // Instantiates at the origin, then parents under PopLayer with unit scale; the caller sets
        // the popup's transition positions.
        GameObject popup = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

        popup.transform.parent = PopLayer;
        popup.transform.localScale = Vector3.one;

        return popup;
    }

    public void CreateEquipmentDetailPopup(CommonItem item, bool isRightPopup = false)
    {
       // Shows item in the right or left detail popup and records its slot for reopening. Each
       // side reuses its popup once created; the first call creates it from skillInfoPrefab, names
       // it so the close methods recognise it and sets its two transition positions (x 850 and 350
       // on the right, -850 and 0 on the left). A side held by a differently named object is first
       // sent RightHidePopupUI. The popup slides in only when not already shown, so repeated taps
       // just swap its data.
       if(item == null)
           return;

       if(isRightPopup)
         RightPopupItemSlot = (int)item.slot;
       else
            LeftPopupItemSlot = (int)item.slot;

	   if (isRightPopup)
	   {
        	if (null != rightPopupObj)
            {
        		if (rightPopupObj.name != ITEM_DETAIL_POPUP_RIGHT_ASSET_NAME)
                    rightPopupObj.SendMessage("RightHidePopupUI", CONSTANTS.FALSE, SendMessageOptions.DontRequireReceiver);
            }

            if (null != popupRight)
            {
                rightPopupObj = popupRight.gameObject;
            }
            else
            {
                rightPopupObj = CreatePopup(skillInfoPrefab);
                rightPopupObj.name = ITEM_DETAIL_POPUP_RIGHT_ASSET_NAME;
                popupRight = rightPopupObj.GetComponent<ItemDetailPopupUIControl>();
                popupRight.SetTransitionPos(new Vector3(850.0f, -3f, 0.0f), new Vector3(350.0f, -3f, 0.0f));	
            }
            popupRight.SetData(item, isRightPopup, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.TRUE);
            
            if (popupRight.IsShown() == false)
            {
                popupRight.TransitionPopupUI(CONSTANTS.TRUE);
            }
        }
        else
        {
            if (null != leftPopupObj)
            {
        		if (leftPopupObj.name != ITEM_DETAIL_POPUP_LEFT_ASSET_NAME)
                    leftPopupObj.SendMessage("RightHidePopupUI", CONSTANTS.FALSE, SendMessageOptions.DontRequireReceiver);
            }

			if (null != popupLeft)
            {
                leftPopupObj = popupLeft.gameObject;
            }
            else
			{
                leftPopupObj = CreatePopup(skillInfoPrefab);
                leftPopupObj.name = ITEM_DETAIL_POPUP_LEFT_ASSET_NAME;
                popupLeft = leftPopupObj.GetComponent<ItemDetailPopupUIControl>();
                popupLeft.SetTransitionPos(new Vector3(-850.0f, -3.0f, 0.0f), new Vector3(0.0f, -3.0f, 0.0f));
            }

            popupLeft.SetData(item, isRightPopup, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.FALSE, CONSTANTS.TRUE);
            
            if (popupLeft.IsShown() == false)
            {
                popupLeft.TransitionPopupUI(CONSTANTS.TRUE);
            }
        }
    }

    public void EndMovingPopupForHideRight(GameObject target)
    {
    	// Callback from a popup's hide transition. The name check ignores a finished hide for an
    	// object no longer holding the right side; once both sides are empty the bag's close
    	// button comes back.
    	if (rightPopupObj.name == target.name)
        {
            rightPopupObj = null;
            if (null == leftPopupObj)
            {
                InventoryCloseButton.SetActive(CONSTANTS.TRUE);
            }
        }
    }

    public void EndMovingPopupForHideLeft(GameObject target)
    {
        // Left-side counterpart of EndMovingPopupForHideRight.
        if (leftPopupObj.name == target.name)
        {
            leftPopupObj = null;
            if (null == rightPopupObj)
            {
                InventoryCloseButton.SetActive(CONSTANTS.TRUE);
            }
        }
    }

    public void ClosePopupForGoLab(bool forGoLab)
    {
        // Hides both popups but keeps LeftPopupItemSlot and RightPopupItemSlot, so the next show
        // reopens them.
        bool closeResultRight   = CloseRightPopup();
        bool closeResultLeft    = CloseLeftPopup();
    }

    public void ClosePopup(GameObject sender = null)
    {
        // Closes by sender name and forgets the closed side's slot so the next show does not
        // reopen it; a null sender or any other name does nothing.
        if(sender == null)
            return;

        if(sender.name == RIGHT_POPUP_CLOSE)
        {
            RightPopupItemSlot = CONSTANTS.INVALID_INEX;
            bool closeResult = CloseRightPopup();
        }
        else if(sender.name == LEFT_POPUP_CLOSE)
        {
            LeftPopupItemSlot = CONSTANTS.INVALID_INEX;
            bool closeResult = CloseLeftPopup();
        }
        else if(sender.name == ALL_POPUP_CLOSE)
        {
            RightPopupItemSlot = CONSTANTS.INVALID_INEX;
            LeftPopupItemSlot = CONSTANTS.INVALID_INEX;
            bool closeResultRight = CloseRightPopup();
            bool closeResultLeft = CloseLeftPopup();
        }
    }

    public void SetPopupItemSlotValueInitialize()
    {
        // Forgets both remembered slots and tells each open popup to run
        // SET_PLAYER_PET_SLOT_INFO_PASSEIVSKILL; RequireReceiver logs an error if the popup lacks
        // it.
        LeftPopupItemSlot = CONSTANTS.INVALID_INEX;
        RightPopupItemSlot = CONSTANTS.INVALID_INEX;

        if (null != rightPopupObj)
        {
            rightPopupObj.SendMessage(CONSTANTS.SET_PLAYER_PET_SLOT_INFO_PASSEIVSKILL,SendMessageOptions.RequireReceiver);
        }

        if (null != leftPopupObj)
        {
            leftPopupObj.SendMessage(CONSTANTS.SET_PLAYER_PET_SLOT_INFO_PASSEIVSKILL,SendMessageOptions.RequireReceiver);
        }
    }

    public bool CloseRightPopup()
    {
        // The character model anchor is hidden even when no right popup exists. The hide
        // transition starts for whichever known popup holds the side, and the result is true if
        // anything held it; EndMovingPopupForHideRight clears the reference when the transition
        // ends.
        characterModelAnchor.localPosition = InGameUIControl.UI_HIDE_POS;

        if (null != rightPopupObj)
        {
            if (rightPopupObj.name == INVENTORY_POPUP_SKILL_INFO_ASSET_NAME)
            {
                popupSkillUI.TransitionPopupUI(CONSTANTS.FALSE, new CallbackHandler(this.gameObject, "EndMovingPopupForHideRight", CONSTANTS.TRUE));
            }
            if (rightPopupObj.name == ITEM_DETAIL_POPUP_RIGHT_ASSET_NAME)
            {
                popupRight.TransitionPopupUI(CONSTANTS.FALSE, new CallbackHandler(this.gameObject, "EndMovingPopupForHideRight", CONSTANTS.TRUE));
            }
            return CONSTANTS.TRUE;
        }
        return CONSTANTS.FALSE;
    }

    public bool CloseLeftPopup()
    {
        // Same as CloseRightPopup for the left side, without touching the model anchor.
        if (null != leftPopupObj)
        {
            if (leftPopupObj.name == ITEM_DETAIL_POPUP_LEFT_ASSET_NAME)
            {
                popupLeft.TransitionPopupUI(CONSTANTS.FALSE, new CallbackHandler(this.gameObject, "EndMovingPopupForHideLeft", CONSTANTS.TRUE));
            }
            return CONSTANTS.TRUE;
        }
        return CONSTANTS.FALSE;
    }

    public void TouchEquipmentDetailCloseButton(GameObject sender)
    {
        ClosePopup(sender);
    }

    public void TouchInventoryCloseButton(GameObject sender)
    {
        // Renaming the sender to ALL_POPUP_CLOSE makes ClosePopup close both sides, and the new
        // name stays on that object; CloseEvent(true) then hides the bag.
        sender.name = ALL_POPUP_CLOSE;
        ClosePopup(sender);
        CloseEvent(CONSTANTS.TRUE);
    }

    public void TouchInvenSortButton(GameObject sender)
    {
        // Buttons SortTypeChange0 to SortTypeChange4 map to sort types INVENTORY_SLOT_TYPE_MAX
        // through INVENTORY_SLOT_TYPE_MAX + 4; other names are ignored.
        if(sender.name == "SortTypeChange0")
        {
            Sort((INVENTORY_SORT_TYPE)CONSTANTS.INVENTORY_SLOT_TYPE_MAX);
        }
        else if(sender.name == "SortTypeChange1")
        {
            Sort((INVENTORY_SORT_TYPE)CONSTANTS.INVENTORY_SLOT_TYPE_MAX+1);
        }
        else if(sender.name == "SortTypeChange2")
        {
            Sort((INVENTORY_SORT_TYPE)CONSTANTS.INVENTORY_SLOT_TYPE_MAX+2);
        }
        else if(sender.name == "SortTypeChange3")
        {
            Sort((INVENTORY_SORT_TYPE)CONSTANTS.INVENTORY_SLOT_TYPE_MAX+3);
        }
        else if(sender.name == "SortTypeChange4")
        {
            Sort((INVENTORY_SORT_TYPE)CONSTANTS.INVENTORY_SLOT_TYPE_MAX+4);
        }
    }

    private void Sort(INVENTORY_SORT_TYPE sortType)
    {
        // Choosing the current type does nothing, so the list is not filtered again; otherwise the
        // previous button is unlit unless it was NONE, the new one lit, and the list filtered.
        if(this.sortType == sortType)
            return;

        if(!this.sortType.Equals(INVENTORY_SORT_TYPE.NONE))
        {
            sendCheckControl[(int)this.sortType].SetActive(CONSTANTS.FALSE);
            sendButtonLabel[(int)this.sortType].color = invenControlButtonOffColor;
        }

        this.sortType = sortType;

        sendCheckControl[(int)this.sortType].SetActive(CONSTANTS.TRUE);
        sendButtonLabel[(int)this.sortType].color = invenControlButtonOnColor;

        itemListManager.CategoryListTotalItemNum(sortType);
    }

    public void SetUIControlBarInfo(int characterLevel)
    {
        this.characterLevelLabel.text = characterLevel.ToString();
        // At or above the formula's max level the exp value reads as dashes; below it, the label
        // keeps what SetUIControlButtonInfo wrote.
        if (characterLevel >= GameDB.Formula.GetMaxLevel())
        {
            this.expValueLabel.text = "--------";
        }
    }

    public void SetUIControlButtonInfo(int currentExp, int nextExp)
    {
        this.expValueLabel.text = string.Format("{0}/{1}", currentExp, nextExp);
        // The ratio is clamped to 0..1 and shown as a ceiling percent and a gauge fill. Example:
        // 250/1000 gives 0.25 and label 25; 1/3 gives 33.3 and label 34; 0/0 gives NaN, which is
        // mapped to 0.
        float percent = Mathf.Min(1, Mathf.Max(0, (float)currentExp / (float)nextExp));
        if(float.IsNaN(percent))
        {
            percent = 0.0f;
        }
        this.expPercentLabel.text = (Mathf.CeilToInt(percent * 100.0f)).ToString();
        this.expGaugeSprite.fillAmount = percent;
    }

    public void OnEnable()
    {

    }

    public void CloseEvent(bool forGoLab)
    {
        // Shared entry for showing and hiding, with forGoLab true meaning hide, and ignored while
        // waitTransition is set. It returns to SINGLE mode, hides both popups while keeping their
        // slots, stops the delayed load and hides the model's anchor. It then places the
        // background straight at its end y (197 hidden, -168 shown), and the matching end handler
        // runs at once because SendMessage is synchronous.
        if (waitTransition)
        {
            return;
        }
        ChangeInventoryMode(INVENTORY_MODE.SINGLE);

        ClosePopupForGoLab(CONSTANTS.FALSE);
        StopCoroutine(SET_MY_CHARACTER_DATA_FOR_INVOKE);
        this.characterAnchor.gameObject.SetActive(CONSTANTS.FALSE);
        
        if (false == forGoLab)
        {
            if (null != lobbyUIControl)
            {
                if (lobbyUIControl.gameObject.activeSelf)
                {
                    lobbyUIControl.GetMyBitMark();
                }
            }
        }
        itemListManager.SendMessage("ResetInveotoryPos", CONSTANTS.FALSE, SendMessageOptions.RequireReceiver);
        if (null != characterInfoUIControl)
        {
            characterInfoUIControl.EventEnableCamera(CONSTANTS.FALSE);
        }

        float destFpos = -168.0f;
        float destBpos = 197.0f;
        float finalValue = forGoLab ? destBpos : destFpos;
        Vector3 finalPos;
        finalPos = new Vector3(-20.0f, finalValue, 0.0f);
        this.backgroundTweenPos.enabled = CONSTANTS.TRUE;
        this.backgroundTweenPos.transform.localPosition = finalPos;
        gameObject.SendMessage(forGoLab ? "EndMovingInventoryBGForHide" : "EndMovingInventoryBGForShow");
    }

    public void Update()
    {

    }

    public override bool BackKeyFunction()
    {
        // A true CheckDontExecFunction consumes the key without action. Otherwise both popups
        // start hiding and the key is consumed if either was open; the following ClosePopup(null)
        // returns at once, so the remembered slots stay. With no popup open, the base handling
        // runs.
        if (CheckDontExecFunction())
        {
            return CONSTANTS.TRUE;
        }

        bool closeResultRight   = CloseRightPopup();
        bool closeResultLeft    = CloseLeftPopup();
		if (closeResultRight || closeResultLeft)
		{
            TouchEquipmentDetailCloseButton(null);
			return CONSTANTS.TRUE;
		}
        else
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Inventory Close event NONE");
        }

        return base.BackKeyFunction();
    }

    public void ItemPopupRefresh()
    {
        // Each detail popup is refreshed only while it is shown.
        if (null != popupRight)
        {
            if (popupRight.IsShown())
            {
                popupRight.RefreshPopup();
            }
        }

        if (null != popupLeft)
        {
            if (popupLeft.IsShown())
            {
                popupLeft.RefreshPopup();
            }
        }
    }

    /// <summary>
    /// Shows the bag (its background at the shown position, the character and the player's data)
    /// or hides it through the close path, which calls the close callback.
    /// </summary>
    public void SetShow(bool isShow)
    {
        CloseEvent(!isShow);
    }

    /// <summary>
    /// True while the bag's background is between its shown and hidden places.
    /// </summary>
    public bool IsUnitAnim()
    {
        return waitTransition;
    }

    /// <summary>
    /// True once the bag's background has come to rest.
    /// </summary>
    public bool IsUnitAnimEnd()
    {
        return !waitTransition;
    }
}
