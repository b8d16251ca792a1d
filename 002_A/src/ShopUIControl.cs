/*
 * Runs the shop screen: it asks the store platform and the game server for product data, joins
 * each server entry with its GameDB row, keeps those inside their time window, allowed for the
 * player's class and under their purchase cap, and caches them per category tab, sorted by
 * DisplayNum. A tab touch picks which cached list feeds ShopUIProductListManager, while Show
 * slides the panel with the root's TweenPosition and the end of the slide-in also counts toward
 * the data-ready gate. Touching a product checks its cap and price, asks for confirmation, then
 * buys either through the platform (cash) or the server, with the server callback chosen by item
 * type. Rewards come back as queues that are shown one popup at a time, each popup's close
 * callback showing the next. selectedProductData carries the chosen product from the touch through
 * the confirmation and every purchase callback, so a second touch before the callbacks arrive
 * replaces it.
 */
#region

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

#endregion

public partial class ShopUIControl : AbstractGlobalInstance<ShopUIControl>
{
    /// <summary>
    /// Tab categories. Their int values (SPECIAL = 1 through TICKET = 7) are used in two ways: in
    /// the tab object names built in Awake ("TweenColor_Tab_" + value), and as the values matched
    /// against SShopData.Category when products are sorted into lists. Reordering these members
    /// would therefore change both the tab lookups and the category matching.
    /// </summary>
    private enum EShopCategory
    {
        /// <summary>
        /// Means no tab is chosen yet; RefreshProductList does nothing while currentCategory holds
        /// this.
        /// </summary>
        NONE,
        SPECIAL,
        ITEM,
        COSTUME,
        PARTNER,
        GEM,
        PEB,
        TICKET,
        /// <summary>
        /// Comes after TICKET; no tab or list is built for it in Awake or FinishNetworkPending.
        /// </summary>
        LAST
    }

    /// <summary>
    /// Server result code that NetworkBuyGemCallback maps to the "already purchased" message
    /// instead of the generic error text.
    /// </summary>
    private const int _ERROR_GEM_DUPLICATE_BUY = 1;

    /// <summary>
    /// The "bg_panel" transform. All tab, dim and label lookups are relative to it, and its
    /// TweenPosition drives the slide in Show and MoveBG.
    /// </summary>
    private Transform rootObj;

    private ShopUIProductListManager productListManager;

    /// <summary>
    /// Dim overlay. It is switched on for the length of a slide and off again in
    /// EndMovingBGForShow.
    /// </summary>
    private GameObject offDim;

    /// <summary>
    /// Counts answers still expected before the product lists can be built.
    /// RequestUpdateProductList sets it to 1, and each FinishNetworkPending call lowers it by one.
    /// </summary>
    private int networkPendingCount = 0;

    /// <summary>
    /// Per-product purchase counts from the server. After a purchase, buyCount is raised locally in
    /// NetworkBuyGemCallback and ReduceTotalProductRemainBuyingCount, so the list can differ from
    /// the server until the next shop open.
    /// </summary>
    public List<ShopOpenCommand.ShopOpenResult> productDataFromServer;

    /// <summary>
    /// Holds the tab that is currently highlighted and whose products are listed. ActiveTabBody is
    /// the only place in this class that changes it.
    /// </summary>
    private EShopCategory currentCategory = EShopCategory.NONE;

    /// <summary>
    /// Set for the length of a slide. While it is set, Show returns at once, so a second Show call
    /// during a slide is dropped rather than queued.
    /// </summary>
    private bool isMoving = false;

    /// <summary>
    /// The product from the last accepted TouchProduct call. The confirmation and every purchase
    /// callback read it, and InvokeRetryBuy replaces it with the next discount product.
    /// </summary>
    private GameDB.SShopData selectedProductData;

    /// <summary>
    /// Queue of rewards from a gem-type purchase. ShowNextRewardItemPopupBody shows the first entry
    /// and removes it.
    /// </summary>
    private List<RENRELIAPaymentGemCommand.RENRELIAPaymentGemRewardData> gemBuyReward;

    private PartnerGachaUIControl partnerGachaUI = null;

    /// <summary>
    /// Queue of items from an item gacha. ShowGachaItemResult shows and removes the first entry on
    /// each call.
    /// </summary>
    private List<CommonItem> itemGachaResult = null;

    /// <summary>
    /// Unity Color takes components from 0 to 1, so the 0–255 values are divided by 255. For
    /// example, 122/255 gives about 0.478 for red.
    /// </summary>
    private readonly Color UNSELECTED_TAB_TEXT_COLOR = new Color(122.0f / 255.0f, 66.0f / 255.0f, 3.0f / 255.0f);

    private readonly Color SELECTED_TAB_TEXT_COLOR = new Color(53.0f / 255.0f, 53.0f / 255.0f, 53.0f / 255.0f);

    /// <summary>
    /// Per-tab highlight objects ("bg_button_on"). ActiveTabBody turns all of them off and then
    /// turns on only the current one.
    /// </summary>
    private Dictionary<EShopCategory, GameObject> tabOnObj = new Dictionary<EShopCategory, GameObject>();

    private Dictionary<EShopCategory, UILabel> tabTitle = new Dictionary<EShopCategory, UILabel>();

    /// <summary>
    /// Per-tab "new" markers. They are set from event flags, from CheckShowNewItemIconBody, and
    /// hidden by SetShownNewItemPreference.
    /// </summary>
    private Dictionary<EShopCategory, GameObject> tabNewIcon = new Dictionary<EShopCategory, GameObject>();

    /// <summary>
    /// Cache of filtered and sorted products per category. It is emptied when a request starts and
    /// refilled by FinishNetworkPending with all seven categories.
    /// </summary>
    private Dictionary<EShopCategory, List<GameDB.SShopData>> categoryProducts = new Dictionary<EShopCategory, List<GameDB.SShopData>>();

    /// <summary>
    /// Read by SetShownNewItemPreference. A category that is missing here, or mapped to false, gets
    /// no preference written for its new products.
    /// </summary>
    private Dictionary<EShopCategory, bool> isWatchedCategory = new Dictionary<EShopCategory, bool>();

    void Awake()
    {
        // All the lookups below assume this exact hierarchy. A renamed child makes FindChild
        // return null, and the later .gameObject or GetComponent call then throws.
        rootObj = transform.FindChild("Anchor_1_MC/bg_panel");

        offDim = rootObj.FindChild("2DToolKit_DimScreen").gameObject;
        // The dim starts hidden and is only shown while a slide runs.
        offDim.SetActive(false);

        // The tab path uses the enum's int value, so SPECIAL resolves to
        // "Group_Tab/TweenColor_Tab_1/bg_button_on". The scene's tab names must stay in step with
        // the enum values.
        tabOnObj.Add(EShopCategory.SPECIAL, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.SPECIAL) + "/bg_button_on").gameObject);
        tabOnObj.Add(EShopCategory.ITEM, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.ITEM) + "/bg_button_on").gameObject);
        tabOnObj.Add(EShopCategory.COSTUME, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.COSTUME) + "/bg_button_on").gameObject);
        tabOnObj.Add(EShopCategory.PARTNER, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.PARTNER) + "/bg_button_on").gameObject);
        tabOnObj.Add(EShopCategory.GEM, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.GEM) + "/bg_button_on").gameObject);
        tabOnObj.Add(EShopCategory.PEB, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.PEB) + "/bg_button_on").gameObject);
        tabOnObj.Add(EShopCategory.TICKET, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.TICKET) + "/bg_button_on").gameObject);

        tabTitle.Add(EShopCategory.SPECIAL, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.SPECIAL) + "/Label").GetComponent<UILabel>());
        tabTitle.Add(EShopCategory.ITEM, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.ITEM) + "/Label").GetComponent<UILabel>());
        tabTitle.Add(EShopCategory.COSTUME, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.COSTUME) + "/Label").GetComponent<UILabel>());
        tabTitle.Add(EShopCategory.PARTNER, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.PARTNER) + "/Label").GetComponent<UILabel>());
        tabTitle.Add(EShopCategory.GEM, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.GEM) + "/Label").GetComponent<UILabel>());
        tabTitle.Add(EShopCategory.PEB, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.PEB) + "/Label").GetComponent<UILabel>());
        tabTitle.Add(EShopCategory.TICKET, rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.TICKET) + "/Label").GetComponent<UILabel>());

        // Titles are read from the GameDB text table by ID, so they follow the table's current
        // language.
        tabTitle[EShopCategory.SPECIAL].text = GameDB.Instance.GetText(201836);
        tabTitle[EShopCategory.ITEM].text = GameDB.Instance.GetText(201837);
        tabTitle[EShopCategory.COSTUME].text = GameDB.Instance.GetText(202228);
        tabTitle[EShopCategory.PARTNER].text = GameDB.Instance.GetText(201839);
        tabTitle[EShopCategory.GEM].text = GameDB.Instance.GetText(201840);
        tabTitle[EShopCategory.PEB].text = GameDB.Instance.GetText(201838);
        tabTitle[EShopCategory.TICKET].text = GameDB.Instance.GetText(201841);

        rootObj.FindChild("bg_gold_shop/Label").GetComponent<UILabel>().text = GameDB.Instance.GetText(203590);

        GameObject productListManagerObj = transform.FindChild("ScrollView_Panel").gameObject;
        productListManager = productListManagerObj.GetComponent<ShopUIProductListManager>();

        // The product list is hidden until the slide-in finishes. EndMovingBGForShow turns it back
        // on.
        productListManager.gameObject.SetActive(false);

        // These paths use literal tab numbers 1–7. They match the enum-built paths above only
        // while SPECIAL..TICKET keep the values 1..7.
        tabNewIcon.Add(EShopCategory.SPECIAL, rootObj.FindChild("Group_Tab/TweenColor_Tab_1/New_Icon").gameObject);
        tabNewIcon.Add(EShopCategory.ITEM, rootObj.FindChild("Group_Tab/TweenColor_Tab_2/New_Icon").gameObject);
        tabNewIcon.Add(EShopCategory.COSTUME, rootObj.FindChild("Group_Tab/TweenColor_Tab_3/New_Icon").gameObject);
        tabNewIcon.Add(EShopCategory.PARTNER, rootObj.FindChild("Group_Tab/TweenColor_Tab_4/New_Icon").gameObject);
        tabNewIcon.Add(EShopCategory.GEM, rootObj.FindChild("Group_Tab/TweenColor_Tab_5/New_Icon").gameObject);
        tabNewIcon.Add(EShopCategory.PEB, rootObj.FindChild("Group_Tab/TweenColor_Tab_6/New_Icon").gameObject);
        tabNewIcon.Add(EShopCategory.TICKET, rootObj.FindChild("Group_Tab/TweenColor_Tab_7/New_Icon").gameObject);
    }


    /// <summary>
    /// Starts a refresh. It drops the cached lists, shows the network loading overlay, and sends
    /// two requests at once; the results are joined in FinishNetworkPending.
    /// </summary>
    void RequestUpdateProductList()
    {
        categoryProducts.Clear();

        MainManager.Instance.GetCommonGUIControl().ShowLoading(true, MainManager.ELoadingType.NETWORK);

        // Clearing productDataFromServer keeps FinishNetworkPending from building lists out of an
        // older server answer while this request is outstanding.
        productDataFromServer = null;
        // The count starts at 1, but three calls lower it: the two callbacks below and
        // EndMovingBGForShow. Lists are built at the first of these calls that finds the count at
        // or below 0 with server data present. For example, if the store answers first, the count
        // goes 1→0 with no data, so nothing is built; the server answer then takes it to -1 and
        // the lists are built. Any later call, such as the slide-in end, builds them again.
        networkPendingCount = 1;

        // The store's product info result is only logged. Its role here is to lower the pending
        // count.
        MainManager.Instance.platform.GetProductInfos(false, new CallbackHandler(gameObject, "StoreShopDataResult", false));

        Network.Instance.SendShopOpen(false, new CallbackHandler(gameObject, "NetworkShopDataResult", false));
    }

    /// <summary>
    /// Platform callback. It ignores the data beyond logging and counts one answer.
    /// </summary>
    void StoreShopDataResult(object data)
    {
        Logger.Instance.DE_LOG("Network Result Store Wating " + data);
        FinishNetworkPending();
    }

    /// <summary>
    /// Server callback. It keeps the product list for FinishNetworkPending and for the later local
    /// buyCount updates.
    /// </summary>
    public void NetworkShopDataResult(List<ShopOpenCommand.ShopOpenResult> productDataFromServer)
    {
        this.productDataFromServer = productDataFromServer;

        Logger.Instance.DE_LOG("Network Result Shop Wating " + productDataFromServer.Count);
        FinishNetworkPending();
    }

    /// <summary>
    /// Lowers the pending count and, once the gate is met, rebuilds every category list and redraws
    /// the current tab.
    /// </summary>
    void FinishNetworkPending()
    {
        --networkPendingCount;

        Logger.Instance.DE_LOG("Network Result Wating" + networkPendingCount);

        // Both conditions are needed. The count alone can reach 0 from the platform or slide-in
        // calls before the server data has arrived.
        if (networkPendingCount <= 0 && productDataFromServer != null)
        {
            List<GameDB.SShopData> shopSpecialList = new List<GameDB.SShopData>();
            List<GameDB.SShopData> shopItemList = new List<GameDB.SShopData>();
            List<GameDB.SShopData> shopCostumeList = new List<GameDB.SShopData>();
            List<GameDB.SShopData> shopPartnerList = new List<GameDB.SShopData>();
            List<GameDB.SShopData> shopGemList = new List<GameDB.SShopData>();
            List<GameDB.SShopData> shopPEBList = new List<GameDB.SShopData>();
            List<GameDB.SShopData> shopTicketList = new List<GameDB.SShopData>();

            // If the class lookup fails, playerClass stays 0. The check below then reads UseClass
            // == 0 || UseClass == 0, so only products open to every class are kept.
            int playerClass = 0;
            GameDB.PC_Status pcStatusData;
            if (GameDB.Instance.GetData(Network.Instance.GetMyInfo().byClass, out pcStatusData) == true)
                playerClass = pcStatusData.Class;

            bool hasEventPartner = Network.Instance.HasShopCategoryEvent(ShopOpenCommand.SHOP_CATEGORY_EVENT_PARTNER);
            bool hasEventCostume = Network.Instance.HasShopCategoryEvent(ShopOpenCommand.SHOP_CATEGORY_EVENT_COSTUME);

            // These event-driven markers are set again by CheckShowNewItemIcon at the end of this
            // method, which decides every tab's marker from its new products.
            if (tabNewIcon[EShopCategory.COSTUME].activeInHierarchy != hasEventCostume)
                tabNewIcon[EShopCategory.COSTUME].SetActive(hasEventCostume);

            if (tabNewIcon[EShopCategory.PARTNER].activeInHierarchy != hasEventPartner)
                tabNewIcon[EShopCategory.PARTNER].SetActive(hasEventPartner);

            foreach (ShopOpenCommand.ShopOpenResult productData in productDataFromServer)
            {
                GameDB.SShopData gameDBShopTable;
                // Server products with no GameDB row are skipped. The server list decides which
                // products exist, and GameDB supplies their display data.
                if (GameDB.Instance.GetData(productData.id, out gameDBShopTable) == true)
                {
                    if (gameDBShopTable.IsTimeIncluded())
                    {
                        // UseClass 0 means any class; any other value must equal the player's
                        // class.
                        if (gameDBShopTable.UseClass == 0 || gameDBShopTable.UseClass == playerClass)
                        {
                            // Only capped products (BuyMax > 0) get a remaining count, floored at
                            // 0. For example, BuyMax 3 with buyCount 1 gives 2, and BuyMax 3 with
                            // buyCount 5 gives 0, not -2. TouchProduct checks the remaining count
                            // only when BuyMax > 0.
                            if (gameDBShopTable.BuyMax > 0)
                                gameDBShopTable.remainBuyNum = Mathf.Max(0, gameDBShopTable.BuyMax - productData.buyCount);

                            // The Category value from the table is matched against the enum's int
                            // values. A category outside 1–7 lands in no list and is not shown.
                            switch (gameDBShopTable.Category)
                            {
                                case (int)EShopCategory.SPECIAL: // Special
                                    Logger.Instance.DE_LOG("[" + gameDBShopTable.ID + "] Insert to SPECIAL category, Server: " + gameDBShopTable.ProductID + ", PriceType: " + gameDBShopTable.PriceType + ", PriceText: " + gameDBShopTable.PriceText);
                                    shopSpecialList.Add(gameDBShopTable);
                                    break;
                                case (int)EShopCategory.ITEM: // Item
                                    shopItemList.Add(gameDBShopTable);
                                    break;
                                case (int)EShopCategory.COSTUME: // Costume
                                    shopCostumeList.Add(gameDBShopTable);
                                    break;
                                case (int)EShopCategory.PARTNER: // Partner
                                    shopPartnerList.Add(gameDBShopTable);
                                    break;
                                case (int)EShopCategory.GEM: // Gem
                                    Logger.Instance.DE_LOG("[" + gameDBShopTable.ID + "] Insert to GEM category, Server: " + gameDBShopTable.ProductID + ", PriceType: " + gameDBShopTable.PriceType + ", PriceText: " + gameDBShopTable.PriceText);
                                    shopGemList.Add(gameDBShopTable);
                                    break;
                                case (int)EShopCategory.PEB: // Plasma Material
                                    shopPEBList.Add(gameDBShopTable);
                                    break;
                                case (int)EShopCategory.TICKET: // Ticket
                                    shopTicketList.Add(gameDBShopTable);
                                    break;
                            }
                        }
                    }
                }
            }

            // Event products come from GameDB rather than from the server list. They go through
            // the class filter, but this method applies no time-window check or remaining-count
            // calculation to them.
            List<GameDB.SShopData> eventProductList = GameDB.Instance.GetAllEventProductData(false);
            if (eventProductList != null)
            {
                if (eventProductList.Count > 0)
                {
                    foreach (GameDB.SShopData eventProductData in eventProductList)
                    {
                        GameDB.SShopData productData = eventProductData;
                        if (productData.UseClass == 0 || productData.UseClass == playerClass)
                        {
                            switch (productData.Category)
                            {
                                case (int)EShopCategory.SPECIAL: // Special
                                    Logger.Instance.DE_LOG("[" + productData.ID + "] Insert to Event SPECIAL category, Server: " + productData.ProductID + ", PriceType: " + productData.PriceType + ", PriceText: " + productData.PriceText);

                                    // The gem bonus is added to SPECIAL event products only while
                                    // the partner category event reported by the server is active.
                                    if (hasEventPartner == true)
                                    {
                                        EventActiveListCommand.EventListResult eventGemBonus = Network.Instance.GetGemBonus();
                                        if (eventGemBonus != null)
                                        {
                                            EventActiveListCommand.EventRewardResult eventGemBonusData = eventGemBonus.GetGemBonusEvent();
                                            if (eventGemBonusData != null)
                                            {
                                                int originGameBonus = productData.ItemValue;
                                                // Integer percent of ItemValue, truncated. For
                                                // example, ItemValue 100 at rewardAmount 20 adds 20,
                                                // while ItemValue 55 at rewardAmount 10 adds 550/100
                                                // = 5. The result is added to originalBonus, not to
                                                // Bonus, so running this again does not stack the
                                                // bonus.
                                                int additionGemBonus = ((originGameBonus * eventGemBonusData.rewardAmount) / 100);
                                                productData.Bonus = productData.originalBonus + additionGemBonus;
                                            }
                                        }
                                    }
                                    shopSpecialList.Add(productData);
                                    break;
                                case (int)EShopCategory.ITEM: // Item
                                    shopItemList.Add(productData);
                                    break;
                                case (int)EShopCategory.COSTUME: // Costume
                                    shopCostumeList.Add(productData);
                                    break;
                                case (int)EShopCategory.PARTNER: // Partner
                                    shopPartnerList.Add(productData);
                                    break;
                                case (int)EShopCategory.GEM: // Gem
                                    Logger.Instance.DE_LOG("[" + productData.ID + "] Insert to Event GEM category, Server: " + productData.ProductID + ", PriceType: " + productData.PriceType + ", PriceText: " + productData.PriceText);
                                    shopGemList.Add(productData);
                                    break;
                                case (int)EShopCategory.PEB: // Plasma Material
                                    shopPEBList.Add(productData);
                                    break;
                                case (int)EShopCategory.TICKET: // Ticket
                                    shopTicketList.Add(productData);
                                    break;
                            }
                        }
                    }
                }
            }

            // Each list is sorted by CompareSShopData, so higher DisplayNum values come first.
            shopSpecialList.Sort(CompareSShopData);
            shopItemList.Sort(CompareSShopData);
            shopCostumeList.Sort(CompareSShopData);
            shopPartnerList.Sort(CompareSShopData);
            shopGemList.Sort(CompareSShopData);
            shopPEBList.Sort(CompareSShopData);
            shopTicketList.Sort(CompareSShopData);

            // The gem tab is made visible when there are gem products. This method never hides it.
            if (shopGemList.Count > 0)
            {
                rootObj.FindChild("Group_Tab/TweenColor_Tab_" + ((int)EShopCategory.GEM)).gameObject.SetActive(true);
            }

            // The cache is rebuilt from scratch, so Add cannot meet a duplicate key.
            categoryProducts.Clear();
            categoryProducts.Add(EShopCategory.SPECIAL, shopSpecialList);
            categoryProducts.Add(EShopCategory.ITEM, shopItemList);
            categoryProducts.Add(EShopCategory.COSTUME, shopCostumeList);
            categoryProducts.Add(EShopCategory.PARTNER, shopPartnerList);
            categoryProducts.Add(EShopCategory.GEM, shopGemList);
            categoryProducts.Add(EShopCategory.PEB, shopPEBList);
            categoryProducts.Add(EShopCategory.TICKET, shopTicketList);

            Logger.Instance.DE_LOG("CategoryProducts Count " + categoryProducts.Count);

            // RefreshProductList redraws the tab that is current now. This may be a tab chosen
            // while the request was pending.
            RefreshProductList();

            MainManager.Instance.GetCommonGUIControl().ShowLoading(false, MainManager.ELoadingType.NETWORK);

            CheckShowNewItemIcon();
        }
    }

    /// <summary>
    /// Fills the product list manager from the cached list of the current tab. It does nothing
    /// while no tab is chosen.
    /// </summary>
    void RefreshProductList()
    {
        if (currentCategory == EShopCategory.NONE || categoryProducts == null)
            return;

        // The manager is cleared first. A category missing from the cache, for example between a
        // new request's Clear and its answer, leaves the list empty.
        productListManager.ClearData();

        Logger.Instance.DE_LOG("Refresh Product Category #" + currentCategory);

        List<GameDB.SShopData> productList2;
        if (categoryProducts.TryGetValue(currentCategory, out productList2) == true)
        {
            Logger.Instance.DE_LOG("ProductList Count " + productList2.Count);

            foreach (GameDB.SShopData shopData in productList2)
            {
                productListManager.AddData(shopData);
            }

            // Viewing a tab counts as seeing its new products: preferences are written if the
            // category is watched, and the tab's marker is hidden.
            SetShownNewItemPreference(productList2, currentCategory);
        }

        productListManager.SetTotalItemNum(-2);
    }

    /// <summary>
    /// For a watched category, records each new product through Preference, keyed by the product's
    /// category, the player's class byte and the item's required level. It then hides the tab's
    /// marker whether or not anything was recorded.
    /// </summary>
    void SetShownNewItemPreference(List<GameDB.SShopData> list, EShopCategory cat)
    {
        bool shown = false;
        if (isWatchedCategory.TryGetValue(cat, out shown) == true)
        {
            if (shown == true)
            {
                foreach (GameDB.SShopData product in list)
                {
                    if (product.IsNewItem())
                    {
                        GameDB.Items itemData;
                        // Products whose ItemID has no item row are skipped, since there is no
                        // required level to record.
                        if (GameDB.Instance.GetData(product.ItemID, out itemData) == true)
                        {
                            Preference.SetCurrentShopNewAvailableItemShown(product.Category, Network.Instance.GetMyInfo().byClass, itemData.I_Req_Level);
                        }
                    }
                }
            }
        }

        if (tabNewIcon[cat].activeInHierarchy != false)
            tabNewIcon[cat].SetActive(false);
    }

    /// <summary>
    /// Shows the tab's marker if at least one product in the list is new and has an item row, and
    /// hides it otherwise. Returns whether it is shown.
    /// </summary>
    bool CheckShowNewItemIconBody(List<GameDB.SShopData> list, EShopCategory cat)
    {
        bool showFlag = false;

        foreach (GameDB.SShopData product in list)
        {
            if (product.IsNewItem())
            {
                GameDB.Items itemData;
                if (GameDB.Instance.GetData(product.ItemID, out itemData) == true)
                {
                    showFlag = true;
                }
            }
        }

        if (showFlag == true)
        {
            // The sprite is set again and resized to its pixel size each time the marker is shown.
            UISprite uiSprite = tabNewIcon[cat].GetComponent<UISprite>();
            uiSprite.spriteName = "mall_icons_new";
            uiSprite.MakePixelPerfect();

            if (tabNewIcon[cat].activeInHierarchy != true)
                tabNewIcon[cat].SetActive(true);
        }
        else
        {
            if (tabNewIcon[cat].activeInHierarchy != false)
                tabNewIcon[cat].SetActive(false);
        }

        return showFlag;
    }

    /// <summary>
    /// Sort comparison that orders by DisplayNum from high to low. For example, 5 against 3 returns
    /// -1, so 5 comes first, and equal values return 0. List.Sort is not stable, so products with
    /// equal DisplayNum have no fixed order.
    /// </summary>
    public static int CompareSShopData(GameDB.SShopData current, GameDB.SShopData targetData)
    {
        int ret = 0;
        if (current.DisplayNum == targetData.DisplayNum)
        {
            return ret;
        }
        else if (current.DisplayNum > targetData.DisplayNum)
        {
            return ret - 1;
        }
        else
        {
            return ret + 1;
        }
    }

    /// <summary>
    /// The touched tab object's name must be the category number, such as "3". int.Parse throws on
    /// any other name.
    /// </summary>
    public void TouchTab(GameObject sender)
    {
        ActiveTabBody(int.Parse(sender.name));
    }

    /// <summary>
    /// Entry point for opening the shop at a given tab. Values outside 1–7 pick no tab but still
    /// open the shop.
    /// </summary>
    public void ActiveTab(int tabIndex)
    {
        if (tabIndex == (int)EShopCategory.SPECIAL)
        {
            ActiveTabBody((int)EShopCategory.SPECIAL);
        }
        else if (tabIndex == (int)EShopCategory.ITEM)
        {
            ActiveTabBody((int)EShopCategory.ITEM);
        }
        else if (tabIndex == (int)EShopCategory.COSTUME)
        {
            ActiveTabBody((int)EShopCategory.COSTUME);
        }
        else if (tabIndex == (int)EShopCategory.PARTNER)
        {
            ActiveTabBody((int)EShopCategory.PARTNER);
        }
        else if (tabIndex == (int)EShopCategory.GEM)
        {
            ActiveTabBody((int)EShopCategory.GEM);
        }
        else if (tabIndex == (int)EShopCategory.PEB)
        {
            ActiveTabBody((int)EShopCategory.PEB);
        }
        else if (tabIndex == (int)EShopCategory.TICKET)
        {
            ActiveTabBody((int)EShopCategory.TICKET);
        }

        // The tab is chosen before Show(true) so that, when the data arrives, FinishNetworkPending
        // redraws this tab. IsShown reads activeInHierarchy, so a shop whose parent is inactive
        // also takes this branch.
        if (IsShown() == false)
        {
            gameObject.SetActive(true);
            Show(true);
        }
    }

    void ActiveTabBody(int tabIndex)
    {
        // Touching the tab that is already current does nothing, so the list is not rebuilt.
        if ((int)currentCategory == tabIndex)
        {
        }
        else
        {
            Player me = Network.Instance.GetMyInfo();
            // Choosing the TICKET tab while the player has pending partner gacha data opens the
            // partner gacha UI instead. currentCategory and the highlight stay as they were.
            if ((EShopCategory)tabIndex == EShopCategory.TICKET && me.partnerGachaData != null)
            {
                if (me.partnerGachaData.Length > 0)
                {
                    MainManager.Instance.GetCommonGUIControl().ShowPartnerGachaUI(true, Network.Instance.GetMyInfo().partnerGachaData, 0, 0);
                    return;
                }
            }

            currentCategory = (EShopCategory)tabIndex;

            // All highlights are turned off and all titles reset before the chosen tab is marked,
            // so exactly one tab looks selected.
            IEnumerator tabOnObjEnumerator = tabOnObj.GetEnumerator();
            while (tabOnObjEnumerator.MoveNext())
            {
                KeyValuePair<EShopCategory, GameObject> current = (KeyValuePair<EShopCategory, GameObject>)tabOnObjEnumerator.Current;
                current.Value.SetActive(false);
            }

            IEnumerator titleEnumerator = tabTitle.GetEnumerator();
            while (titleEnumerator.MoveNext())
            {
                KeyValuePair<EShopCategory, UILabel> current = (KeyValuePair<EShopCategory, UILabel>)titleEnumerator.Current;
                current.Value.color = UNSELECTED_TAB_TEXT_COLOR;
            }

            tabOnObj[currentCategory].SetActive(true);
            tabTitle[currentCategory].color = SELECTED_TAB_TEXT_COLOR;

            RefreshProductList();
        }
    }

    /// <summary>
    /// Starts a slide. Showing also starts a data refresh; hiding turns off every tab highlight.
    /// EndMovingBGForShow or EndMovingBGForHide finishes the work when the tween ends.
    /// </summary>
    public void Show(bool isShow)
    {
        if (isMoving)
            return;

        isMoving = true;

        if (null != productListManager)
        {
            // The list stays hidden during the slide and comes back in EndMovingBGForShow.
            productListManager.gameObject.SetActive(false);
        }

        if (isShow == false)
        {
            foreach (KeyValuePair<EShopCategory, GameObject> tabOn in tabOnObj)
            {
                tabOn.Value.SetActive(false);
            }
        }
        else
        {
            RequestUpdateProductList();
        }

        offDim.SetActive(true);

        float shownPositionY = 0.0f;
        float hiddenPositionY = -640.0f;

        // The tween is stopped and the root placed at the start point: 640 units down when
        // showing, at 0 when hiding. MoveBG then resets and plays the tween from that same point.
        rootObj.GetComponent<TweenPosition>().enabled = false;
        rootObj.localPosition = new Vector3(0.0f, isShow ? hiddenPositionY : shownPositionY, 0.0f);

        // SendMessage reaches methods on this GameObject's components, including the private
        // StartMovingBGForShow and StartMovingBGForHide of this class.
        gameObject.SendMessage(isShow ? "StartMovingBGForShow" : "StartMovingBGForHide");
    }

    /// <summary>
    /// Tween callback for the end of the slide-in. It also counts as one answer toward the data
    /// gate, so lists are built here if the server data is already in.
    /// </summary>
    public void EndMovingBGForShow()
    {
        isMoving = false;

        FinishNetworkPending();
        productListManager.gameObject.SetActive(true);
        offDim.SetActive(false);

        // Show(false) had turned every highlight off, so the current tab's highlight and title
        // color are restored here.
        if (currentCategory != EShopCategory.NONE)
        {
            tabOnObj[currentCategory].SetActive(true);
            tabTitle[currentCategory].color = SELECTED_TAB_TEXT_COLOR;
        }

        // If the plasma upgrade UI exists, its data is refreshed here as well.
        PlasmaUpgradeUIControl upgradeControl = AbstractGlobalInstance<PlasmaUpgradeUIControl>.GetGlobalInstance();
        if (null != upgradeControl)
        {
            upgradeControl.SetPlasmaData();
        }
    }

    /// <summary>
    /// Tween callback for the end of the slide-out. Closing the shop itself is handed to the common
    /// GUI control.
    /// </summary>
    public void EndMovingBGForHide()
    {
        isMoving = false;

        MainManager.Instance.GetCommonGUIControl().ShowCommonShopUI(false, 0);
    }

    public bool IsShown()
    {
        return gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Close button handler. It recomputes the tab markers from the cached lists before sliding
    /// out.
    /// </summary>
    public void TouchCloseButton(GameObject sender)
    {
        Logger.Instance.DE_LOG("Touch Shop Close Button");
        CheckShowNewItemIcon();
        Show(false);
    }

    /// <summary>
    /// Runs the first purchase step. Rows with ID 0 are ignored, and sold-out capped products show
    /// a message. The product is then remembered, the player's funds are checked, and either a buy
    /// confirmation or a "not enough" popup is shown.
    /// </summary>
    public void TouchProduct(GameDB.SShopData productData)
    {
        if (productData.ID == 0)
        {
            return;
        }

        if (productData.BuyMax > 0)
        {
            // Only capped products are checked here. A remaining count of 0 means the cap is
            // reached.
            if (productData.remainBuyNum <= 0)
            {
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(AlertText.ITEM_PURCHASE_FAIL),
                                                                    GameDB.Instance.GetText(201908),
                                                                    true);
                return;
            }
        }

        // Set before any popup so that BuyProductConfirm and the guide callbacks work on this
        // product.
        selectedProductData = productData;

        bool canBuy = false;
        string guideMessage = String.Empty;
        string guideCallback = String.Empty;

        // GEM and CASH prices are both checked against Currency.CASH. The GEM and PEB branches
        // also prepare a guide message and a callback that switches to the tab where more of that
        // currency can be bought. CASH has no guide, so its failure popup shows empty text with no
        // callback.
        if (productData.PriceType == (int)Definitions.EShopType.GEM)
        {
            canBuy = Network.Instance.CanBuy(Currency.CASH, productData.Price, true);
            guideMessage = String.Format(GameDB.Instance.GetText(203055), GameDB.Instance.GetText(203056));
            guideCallback = "ChangeTabGemConfirm";
        }
        else if (productData.PriceType == (int)Definitions.EShopType.PEB)
        {
            canBuy = Network.Instance.CanBuy(Currency.PEB, productData.Price, true);
            guideMessage = String.Format(GameDB.Instance.GetText(201951), GameDB.Instance.GetText(202221));
            guideCallback = "ChangeTabPEBConfirm";
        }
        else if (productData.PriceType == (int)Definitions.EShopType.CASH)
        {
            canBuy = Network.Instance.CanBuy(Currency.CASH, productData.Price, true);
        }
        else if (productData.PriceType == (int)Definitions.EShopType.FREE)
        {
            // FREE products are always allowed. Any other price type leaves canBuy false, and the
            // failure popup is shown with empty guide text.
            canBuy = true;
        }

        if (canBuy == true)
        {
            string description;
            // A product's own description is used when DescID is set. Otherwise a generic line is
            // built around the product's name.
            if (productData.DescID > 0)
            {
                description = GameDB.Instance.GetText(productData.DescID);
            }
            else
            {
                description = String.Format(GameDB.Instance.GetText(203057), GameDB.Instance.GetText(productData.NameID));
            }

            if (productData.ItemType == (int)Definitions.EShopItemType.PARTNER_GACHA)
            {
                string bonusMsg = string.Empty;

                GameDB.PC_Status pcStatusData;
                // For partner gacha products, ItemID is used as a PC_Status key, and its class
                // name fills the second slot of the guidance text.
                if (GameDB.Instance.GetData(productData.ItemID, out pcStatusData) == true)
                {
                    bonusMsg = pcStatusData.GetClassNameText();
                }

                string priceText = Definitions.GetPriceText((Currency)productData.PriceType, productData.Price);
                string detailMsg = description + "\n\n" + String.Format(GameDB.Instance.GetText(AlertText.SHOP_CERTAIN_GUIDANCE_GACHA), priceText, bonusMsg);

                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(AlertText.SHOP_BUY_TITLE),
                                                                      detailMsg,
                                                                      true,
                                                                      gameObject,
                                                                      "BuyProductConfirm",
                                                                      UIWidget.Pivot.Left,
                                                                      GameDB.Instance.GetText(1041),
                                                                      GameDB.Instance.GetText(1039));
            }
            else
            {
                string bonusStr = string.Empty;
                // A bonus line is added only for GEM and PLASMA_MATERIAL item types with a
                // positive Bonus. The currency name is chosen by 2 or 1 in that order.
                if (productData.Bonus > 0)
                {
                    if (productData.ItemType == (int)Definitions.EShopItemType.GEM)
                    {
                        bonusStr = String.Format("\n\n" + GameDB.Instance.GetText(AlertText.SHOP_CERTAIN_GUIDANCE_GIFT), Definitions.GetCurrencyName(2), productData.Bonus);
                    }
                    else if (productData.ItemType == (int)Definitions.EShopItemType.PLASMA_MATERIAL)
                    {
                        bonusStr = String.Format("\n\n" + GameDB.Instance.GetText(AlertText.SHOP_CERTAIN_GUIDANCE_GIFT), Definitions.GetCurrencyName(1), productData.Bonus);
                    }
                }

                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(AlertText.SHOP_BUY_TITLE),
                                                                      description + bonusStr,
                                                                      true,
                                                                      gameObject,
                                                                      "BuyProductConfirm",
                                                                      UIWidget.Pivot.Left,
                                                                      GameDB.Instance.GetText(1041),
                                                                      GameDB.Instance.GetText(1039));
            }
        }
        else
        {
            // With a guide callback set, the player's answer is sent to ChangeTabGemConfirm or
            // ChangeTabPEBConfirm.
            MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(AlertText.ITEM_PURCHASE_FAIL),
                                                                  guideMessage,
                                                                  true,
                                                                  gameObject,
                                                                  guideCallback);
        }
    }

    /// <summary>
    /// Answer to the "not enough" popup for gem prices. If accepted, it switches to the GEM tab.
    /// </summary>
    public void ChangeTabGemConfirm(bool result)
    {
        if (result == true)
        {
            ActiveTabBody((int)EShopCategory.GEM);
        }
    }

    public void ChangeTabPEBConfirm(bool result)
    {
        if (result == true)
        {
            ActiveTabBody((int)EShopCategory.PEB);
        }
    }

    /// <summary>
    /// Answer to the buy confirmation. Cash products go to the platform store, with InvokeRetryBuy
    /// as the callback. All others are sent to the server, with the callback picked by item type.
    /// </summary>
    public void BuyProductConfirm(bool result)
    {
        if (result == false)
        {
            return;
        }

        // Guards against running without a chosen product. selectedProductData holds the last
        // TouchProduct product, or the next discount product after InvokeRetryBuy.
        if (selectedProductData.ID == 0)
        {
            return;
        }

        if (selectedProductData.PriceType == (int)Definitions.EShopType.CASH)
        {
            MainManager.Instance.platform.Purchase(selectedProductData.ProductID, new CallbackHandler(gameObject, "InvokeRetryBuy", false));
        }
        else
        {
            string callbackFunc = "NetworkBuyProductCallback"; // package, item
            if (selectedProductData.ItemType == (int)Definitions.EShopItemType.GEM)
            {
                callbackFunc = "NetworkBuyGemCallback"; //gem
            }
            else if (selectedProductData.ItemType == (int)Definitions.EShopItemType.PARTNER_GACHA || selectedProductData.ItemType == (int)Definitions.EShopItemType.PLASMA_MATERIAL || selectedProductData.ItemType == (int)Definitions.EShopItemType.TICKET_COIN || selectedProductData.ItemType == (int)Definitions.EShopItemType.BAG_INVENTORY)
            {
                callbackFunc = "NetworkBuyPartnerGachaCallback"; //partner
            }
            Network.Instance.SendShopBuyItem(selectedProductData.ID, 0, new CallbackHandler(gameObject, callbackFunc, true));
        }
    }

    /// <summary>
    /// After a cash payment, moves on to the product's follow-up discount product, if it has one,
    /// and buys that as though it had been confirmed. This repeats along the NextDiscountID chain
    /// until a lookup fails. A payment the store refused goes no further: its failure is shown.
    /// </summary>
    void InvokeRetryBuy(object obj)
    {
        // A result of the wrong type, or none at all, takes the failure path.
        RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult payment = obj as RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult;
        if (payment == null || payment.result != Network.NET_RESULT_SUCCESS)
        {
            // NetworkBuyGemCallback shows the purchase error for a failed result. For anything
            // that is not a result object, its catch only logs.
            NetworkBuyGemCallback(obj);
            return;
        }

        GameDB.SShopData nextDiscountData;
        // A NextDiscountID with no shop row ends the chain quietly.
        if (GameDB.Instance.GetData(selectedProductData.NextDiscountID, out nextDiscountData) == true)
        {
            Logger.Instance.DE_LOG("Continue Discount Product " + selectedProductData.NextDiscountID);
            selectedProductData = nextDiscountData;
            BuyProductConfirm(true);
        }
    }

    /// <summary>
    /// Handles a gem-type purchase result. On success, it counts the purchase locally, queues the
    /// rewards for popups and refreshes the product states. On failure, it shows an error chosen by
    /// the result code.
    /// </summary>
    public void NetworkBuyGemCallback(object data)
    {
        try
        {
            RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult dataFromServer = (RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult)data;
            if (dataFromServer.result == Network.NET_RESULT_SUCCESS)
            {
                if (productDataFromServer != null)
                {
                    // Only the first matching server entry is raised, and the remaining count of
                    // selectedProductData is lowered with it. For example, BuyMax 3 with buyCount
                    // 1 becomes buyCount 2 and remainBuyNum 1. The remaining count is not floored
                    // at 0 here.
                    foreach (ShopOpenCommand.ShopOpenResult shopOpenProductData in productDataFromServer)
                    {
                        if (shopOpenProductData.id == selectedProductData.ID)
                        {
                            shopOpenProductData.buyCount = shopOpenProductData.buyCount + 1;
                            selectedProductData.remainBuyNum = selectedProductData.remainBuyNum - 1;
                            break;
                        }
                    }
                }

                // The reward queue is replaced, not appended, so rewards not yet shown from an
                // earlier purchase are dropped.
                gemBuyReward = dataFromServer.rewardList;
                ShowNextRewardItemPopup();
                productListManager.ChangeProductState();
            }
            else
            {
                int errorMessageId = AlertText.ERROR_UNKNOWN_ERROR;
                if (dataFromServer.result == _ERROR_GEM_DUPLICATE_BUY)
                {
                    errorMessageId = AlertText.ERROR_ALREADY_PURCHASE_GIFT;
                }

                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(AlertText.ITEM_PURCHASE_FAIL),
                                                                    GameDB.Instance.GetText(errorMessageId),
                                                                    true);
            }
        }
        catch (Exception exception)
        {
            Debug.LogError(exception.ToString());
        }
    }

    /// <summary>
    /// The optional object parameter lets popup close callbacks call this with their data. Each
    /// call shows the next queued reward.
    /// </summary>
    public void ShowNextRewardItemPopup(object data = null)
    {
        ShowNextRewardItemPopupBody();
    }

    /// <summary>
    /// Shows the first queued reward and removes it, with the popup's close callback bringing up
    /// the next. An entry that is neither GEM nor PEB is removed without a popup; with no popup
    /// there is no callback, so the rest of the queue waits for the next call.
    /// </summary>
    public void ShowNextRewardItemPopupBody()
    {
        if (gemBuyReward != null)
        {
            if (gemBuyReward.Count > 0)
            {
                int addedItemTableId = 0;

                int itemValue = gemBuyReward[0].amount;
                if (gemBuyReward[0].rewardType == (int)Definitions.EPRODUCT_TYPE.GEM)
                {
                    addedItemTableId = Definitions.SIZE_ITEM_GEM;
                }
                else if (gemBuyReward[0].rewardType == (int)Definitions.EPRODUCT_TYPE.PEB)
                {
                    addedItemTableId = Definitions.SIZE_ITEM_FREE_CASH;
                }

                if (addedItemTableId != 0)
                {
                    // An amount of 0 shows the plain success message instead of a gain popup and
                    // pops the lobby speech bubble. Its callback still continues the queue.
                    if (itemValue == 0)
                    {
                        MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.Instance.GetText(AlertText.SHOP_BUY_TITLE),
                                                                            GameDB.Instance.GetText(AlertText.SHOP_BUY_MSG_SUCCEED),
                                                                            true,
                                                                            gameObject,
                                                                            "ShowNextRewardItemPopup");

                        LobbyUIControl lobbyUIControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
                        if (null != lobbyUIControl)
                        {
                            lobbyUIControl.PopSpeechBubble(true);
                        }
                    }
                    else
                    {
                        MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(addedItemTableId,
                                                                    itemValue,
                                                                    null,
                                                                    GameDB.Instance.GetText(AlertText.SHOP_BUY_TITLE),
                                                                    new CallbackHandler(gameObject, "ShowNextRewardItemPopup", true));
                    }
                }

                gemBuyReward.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Increments buyCount of the first server entry whose id matches. Despite the name, it does
    /// not change any remainBuyNum.
    /// </summary>
    public void ReduceTotalProductRemainBuyingCount(int itemIndex)
    {
        foreach (ShopOpenCommand.ShopOpenResult shopOpenProductData in productDataFromServer)
        {
            if (shopOpenProductData.id == itemIndex)
            {
                shopOpenProductData.buyCount = (shopOpenProductData.buyCount + 1);
                break;
            }
        }
    }

    /// <summary>
    /// Handles a server purchase result in one of two shapes: a gacha result object, or an int
    /// holding the bought product's ID, where 0 means nothing to show. In both cases it ends by
    /// popping the lobby speech bubble.
    /// </summary>
    public void NetworkBuyProductCallback(object data)
    {
        if (data.GetType() == typeof(ShopGachaRequestCommand.ShopGachaRequestCommandResult))
        {
            ShopGachaRequestCommand.ShopGachaRequestCommandResult dataFromServer = (ShopGachaRequestCommand.ShopGachaRequestCommandResult)data;
            if (dataFromServer.result == Network.NET_RESULT_SUCCESS)
            {
                PartnerUIControl partnerUIControl = AbstractGlobalInstance<PartnerUIControl>.GetGlobalInstance();
                if (null != partnerUIControl)
                {
                    // The partner screen is reloaded only if it is open, so it shows the new
                    // partner. The gainNewPartner flag is set either way.
                    if (partnerUIControl.gameObject.activeSelf)
                    {
                        partnerUIControl.ReloadDataAndShowPartnerUI();
                    }
                }
                Network.Instance.GetMyInfo().gainNewPartner = true;
                // Only the first partner in the result is shown.
                MainManager.Instance.GetCommonGUIControl().ShowGainPartnerPopup(dataFromServer.partnerList[0].byClass,
                                                                   true,
                                                                   null,
                                                                   false,
                                                                   false,
                                                                   selectedProductData.ID,
                                                                   selectedProductData.NextDiscountID,
                                                                    new CallbackHandler(gameObject, "ClosedGachaItemPopup", true),
                                                                    true);
            }
        }
        else
        {
            // Unboxing expects a boxed int here; any other type throws InvalidCastException.
            int result = (int)data;
            if (result != 0)
            {
                ReduceTotalProductRemainBuyingCount(result);

                GameDB.SShopData productData;

                CommonItem gainItem = null;
                if (GameDB.Instance.GetData(result, out productData))
                {
                    int addedItemTableId = 0;
                    // The popup shows the product's original item value, not a value with an event
                    // bonus.
                    int addedItemTableValue = productData.GetOriginalItemValue();

                    // The item type picks the GameDB table whose entry the gain popup shows. Types
                    // not listed leave 0, and then no popup is shown.
                    if (productData.ItemType == (int)Definitions.EShopItemType.GEM)
                    {
                        addedItemTableId = Definitions.SIZE_ITEM_GEM;
                    }
                    else if (productData.ItemType == (int)Definitions.EShopItemType.PLASMA_MATERIAL)
                    {
                        addedItemTableId = Definitions.SIZE_ITEM_FREE_CASH;
                        UpsightControl.TrackBuyPlasmaMaterial(productData.ID, Network.Instance.GetMyInfo().lastStage, productData.GetOriginalItemValue());
                    }
                    else if (productData.ItemType == (int)Definitions.EShopItemType.ITEM)
                    {
                        gainItem = new CommonItem();
                        gainItem.itemid = productData.ItemID;
                        // The cast to short keeps only the low 16 bits, so an ItemValue above
                        // 32767 turns into a wrong count.
                        gainItem.count = (short)productData.ItemValue;

                        addedItemTableId = Definitions.SIZE_ITEM_LOOTING_ITEM;
                        AchievementManager.GetAchievementByItem(gainItem);
                    }
                    else if (productData.ItemType == (int)Definitions.EShopItemType.PARTNER_GACHA || productData.ItemType == (int)Definitions.EShopItemType.TICKET_COIN)
                    {
                        addedItemTableId = Definitions.SIZE_ITEM_PARTNER_BOX;
                    }
                    else if (productData.ItemType == (int)Definitions.EShopItemType.BAG_INVENTORY)
                    {
                        addedItemTableId = Definitions.SIZE_ITEM_BAG;
                    }

                    // Bag products are shown through the partner gain popup, using ItemID as the
                    // partner class.
                    if (addedItemTableId == Definitions.SIZE_ITEM_BAG)
                    {
                        PartnerUIControl partnerUIControl = AbstractGlobalInstance<PartnerUIControl>.GetGlobalInstance();
                        if (null != partnerUIControl)
                        {
                            if (partnerUIControl.gameObject.activeSelf)
                            {
                                partnerUIControl.ReloadDataAndShowPartnerUI();
                            }
                        }
                        Network.Instance.GetMyInfo().gainNewPartner = true;
                        MainManager.Instance.GetCommonGUIControl().ShowGainPartnerPopup(productData.ItemID,
                                                                    false,
                                                                    null,
                                                                    false,
                                                                    false,
                                                                    selectedProductData.ID,
                                                                   selectedProductData.NextDiscountID,
                                                                    new CallbackHandler(gameObject, "ClosedGachaItemPopup", true),
                                                                    true);
                    }
                    else if (addedItemTableId != 0)
                    {
                        MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(addedItemTableId,
                                                                    addedItemTableValue,
                                                                    gainItem,
                                                                    GameDB.Instance.GetText(1001),
                                                                    null,
                                                                    selectedProductData.ID,
                                                                   selectedProductData.NextDiscountID,
                                                                    new CallbackHandler(gameObject, "ClosedGachaItemPopup", true));
                    }
                }
            }
        }

        LobbyUIControl lobbyUIControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
        if (null != lobbyUIControl)
        {
            lobbyUIControl.PopSpeechBubbleForProductBuy();
        }
    }

    /// <summary>
    /// If the result's string form parses as an int, it is taken as an error code and nothing is
    /// shown. Otherwise it must be a list of strings, which is handed to the partner gacha UI
    /// together with the product and its next discount ID.
    /// </summary>
    public void NetworkBuyPartnerGachaCallback(object data)
    {
        int errorCode = 0;
        if (int.TryParse(data.ToString(), out errorCode))
        {
            return;
        }

        List<string> partnerResult = (List<string>)data;

        MainManager.Instance.GetCommonGUIControl().ShowPartnerGachaUI(true, partnerResult.ToArray(), selectedProductData.ID, selectedProductData.NextDiscountID);
    }

    /// <summary>
    /// An int result means an error. A list of items becomes the new gacha queue and its first
    /// popup is shown.
    /// </summary>
    public void NetworkBuyItemGachaCallback(object data)
    {
        if (data.GetType() == typeof(int)) // error code
        {
            return;
        }

        List<CommonItem> gachaResult = (List<CommonItem>)data;

        // The old queue is emptied before it is replaced, so any popups still waiting from it are
        // dropped.
        if (this.itemGachaResult != null)
        {
            this.itemGachaResult.Clear();
        }

        this.itemGachaResult = gachaResult;

        ShowGachaItemResult();
    }

    /// <summary>
    /// Shows and removes the first queued gacha item. ClosedGachaItemPopup calls back here, so the
    /// popups follow one another until the queue is empty.
    /// </summary>
    public void ShowGachaItemResult()
    {
        if (itemGachaResult != null)
        {
            if (itemGachaResult.Count > 0)
            {
                AchievementManager.GetAchievementByItem(itemGachaResult[0]);
                MainManager.Instance.GetCommonGUIControl().ShowGainItemPopup(Definitions.SIZE_ITEM_LOOTING_ITEM,
                                                            Definitions.ITEM_VALUE_EQUIPMENT,
                                                            itemGachaResult[0],
                                                            GameDB.Instance.GetText(1001),
                                                            new CallbackHandler(gameObject, "ClosedGachaItemPopup", true),
                                                            selectedProductData.ID,
                                                            selectedProductData.NextDiscountID,
                                                            new CallbackHandler(gameObject, "ClosedGachaItemPopup", true));
                itemGachaResult.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Close callback shared by the gain popups of this class. It continues the gacha item queue
    /// and does nothing once that queue is empty.
    /// </summary>
    public void ClosedGachaItemPopup(object data)
    {
        ShowGachaItemResult();
    }

    /// <summary>
    /// Wraps a single ID in an array for the shared list popup. The third argument is true for
    /// items and false for partners, as in ShowPartnerInfoPopup below.
    /// </summary>
    public void ShowItemDetailPopup(int itemID)
    {
        int[] dummy = { itemID };
        MainManager.Instance.GetCommonGUIControl().ShowItemOrPartnerListUI(dummy, false, true);
    }

    public void ShowPartnerInfoPopup(int classID)
    {
        int[] dummy = { classID };
        MainManager.Instance.GetCommonGUIControl().ShowItemOrPartnerListUI(dummy, false, false);
    }

    public void ShowItemListPopup(int[] itemIDs, string title = "")
    {
        string popupTitle;
        // A null or empty title falls back to the generic text 1001, which is also used as the
        // gain popup title.
        if (string.IsNullOrEmpty(title))
        {
            popupTitle = GameDB.Instance.GetText(1001);
        }
        else
        {
            popupTitle = title;
        }

        MainManager.Instance.GetCommonGUIControl().ShowItemOrPartnerListUI(itemIDs, false, true, popupTitle);
    }

    public void ShowPackagePopup(List<GameDB.ShopPackage> packageList)
    {
        // Package popups use the same text ID as the SPECIAL tab title.
        MainManager.Instance.GetCommonGUIControl().ShowItemOrPartnerListUI(packageList, GameDB.Instance.GetText(201836), true);
    }

    public void ShowPartnerListPopup(int[] classIDs, string title = "")
    {
        string popupTitle;
        if (string.IsNullOrEmpty(title))
        {
            popupTitle = GameDB.Instance.GetText(1001);
        }
        else
        {
            popupTitle = title;
        }

        MainManager.Instance.GetCommonGUIControl().ShowItemOrPartnerListUI(classIDs, false, false, popupTitle);
    }

    /// <summary>
    /// Sets every tab's "new" marker from the products of its category.
    /// </summary>
    void CheckShowNewItemIcon()
    {
        foreach (KeyValuePair<EShopCategory, List<GameDB.SShopData>> category in categoryProducts)
        {
            CheckShowNewItemIconBody(category.Value, category.Key);
        }
    }

    /// <summary>
    /// The slide that Show starts: the root's TweenPosition moves the panel up from 640 units
    /// below (or back down) and reports to EndMovingBGForShow / EndMovingBGForHide.
    /// </summary>
    void StartMovingBGForShow()
    {
        MoveBG(new Vector3(0.0f, -640.0f, 0.0f), Vector3.zero, "EndMovingBGForShow");
    }

    void StartMovingBGForHide()
    {
        MoveBG(Vector3.zero, new Vector3(0.0f, -640.0f, 0.0f), "EndMovingBGForHide");
    }

    /// <summary>
    /// Sets up and restarts the root's tween. The receiver and callback name are set each time so
    /// the same tween can report to either end handler. Reset before Play makes it start again from
    /// the from position.
    /// </summary>
    void MoveBG(Vector3 from, Vector3 to, string callWhenFinished)
    {
        TweenPosition tween = rootObj.GetComponent<TweenPosition>();
        tween.from = from;
        tween.to = to;
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = callWhenFinished;
        tween.Reset();
        tween.Play(true);
    }
}
