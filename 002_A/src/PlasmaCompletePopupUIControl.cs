/*
 * Drives a result popup that shows one item or reward after producing, smelting, promoting,
 * upgrading, opening a gacha box or gaining a reward. Awake finds the child widgets, creates the
 * item slot and the finish effect from prefabs, and leaves the popup inactive until one of the
 * public Show methods fills the title, name, slot and description labels. Each Show method
 * activates the object and calls ShowPopup(true), which resets the buttons to the OK-only layout.
 * ShowGainItemPopup can store two callbacks and set up the sale and buy buttons; closing through
 * OK, the dim layer or the back key fires the gain callback, and the buy button fires the other
 * one.
 */
using UnityEngine;

//---------------------------------------------------
//! @brief Complete Popup Control Class
//---------------------------------------------------
public class PlasmaCompletePopupUIControl : MonoBehaviour 
{
	//! CommonGUIControl
	public CommonGUIControl commonGUI;

    //! Ticket Item Slot
	private CommonUIItemSlot _itemSlot;

    //! Item Name
    private UILabel _ItemName;
    //! Item Title
    private UILabel _itemTitle;
    //! Item Description
    private UILabel _itemDescCenter;
    //! Smelt compare - Result
    private UISprite _leftSmeltBackBlackSprite;
    //! Smelt compare - After
    private UILabel _itemDescRight;
    //! Smelt compare - Before
    private UILabel _itemDescLeft;
    //! Smelt compare - Black box
    private UISprite _rightSmeltBackBlackSprite;
    //! Item name background sprite
    private UISprite _backSprite;
	//! SallButton
	private Transform _SallButton;
	//! BuyButton
	private Transform _BuyButton;
	//! Gacha Effect
	private GameObject _GachaEffect;
	//! OK Button
    private Transform _OKButton;
	//! Start alpa tween
	public UI_TweenAlpha whiteLayer;

	/// <summary>
	/// Finish effect created once in Awake under the effect node; the null check there means it is
	/// only created when nothing was assigned before Awake ran.
	/// </summary>
	private GameObject _GachaFinishEffect;

    /// <summary>
    /// Callback for ShowGainItemPopup, fired once when the popup is hidden through the OK path (OK
    /// button, dim layer, back key or ClosePopup).
    /// </summary>
    private CallbackHandler _gainItemListener;
    /// <summary>
    /// Callback passed as nextBuyHandler, fired once when the popup is hidden through
    /// TouchBuyButton; both fields are cleared together whichever one fires.
    /// </summary>
    private CallbackHandler _costItemListener;

	//----------------------------------
	//! @brief Initialize popup controls
	//----------------------------------
	void Awake() {
        // Most labels, sprites and buttons below are looked up under this node, so it must exist
        // in the prefab before any FindChild on it.
        Transform infoNode = transform.FindChild("Info_Node");

        // Item Slot 생성
        GameObject itemSlotObj = Instantiate( AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false, null) as GameObject , Vector3.zero, Quaternion.identity ) as GameObject;
        // The slot is parented and reset to zero position and unit scale so it sits exactly on the
        // slot node whatever its prefab transform was.
        itemSlotObj.transform.parent = transform.FindChild("L_Item_Slot_Node");
        itemSlotObj.transform.localPosition = Vector3.zero;
        itemSlotObj.transform.localScale = Vector3.one;
        _itemSlot = itemSlotObj.GetComponent<CommonUIItemSlot>();

        _ItemName = transform.FindChild("ItemName").GetComponent<UILabel>();
        _itemTitle = infoNode.FindChild("Label_ItemTitle").GetComponent<UILabel>();
        _itemDescLeft = infoNode.FindChild("Label_DescLeft").GetComponent<UILabel>();
        _itemDescRight = infoNode.FindChild("Label_DescRight").GetComponent<UILabel>();
        _itemDescCenter = infoNode.FindChild("Label_DescCenter").GetComponent<UILabel>();        
        _leftSmeltBackBlackSprite = infoNode.FindChild("L_Sprite_BackBlack").GetComponent<UISprite>();
        _rightSmeltBackBlackSprite = infoNode.FindChild("R_Sprite_BackBlack").GetComponent<UISprite>();
        _backSprite = transform.FindChild("BackGround").GetComponent<UISprite>();

		_OKButton = infoNode.FindChild("OKButton");

		if(null == _GachaFinishEffect)
		{
			_GachaFinishEffect = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_UPGRADE_RESULT_EFFECT, typeof(GameObject), false, null),
				Vector3.zero, Quaternion.identity) as GameObject;
			_GachaFinishEffect.transform.parent = transform.FindChild("E_Effect_Node");
			_GachaFinishEffect.transform.localPosition = Vector3.zero;
		}

        // The buy and sale buttons may be absent from the prefab; they start hidden and only
        // SetButtonsForBuy shows them.
        _BuyButton = infoNode.FindChild("BuyButton");
        if (_BuyButton != null)
        {
            _BuyButton.gameObject.SetActive(false);
        }

        _SallButton = infoNode.FindChild("SaleDisplayBuyButton");
		if(null != _SallButton)
		{
            _SallButton.gameObject.SetActive(false);
		}

		// The popup starts hidden; Awake still runs to the end, so the OK label below is set even
		// though the object is now inactive.
		gameObject.SetActive(false);

        infoNode.FindChild("Button_OK").GetComponent<UILabel>().text = GameDB.GetLocalizedString("LABEL_CHECK");
    }

    //! 세일 구매 팝업에 대한 버튼 설정.
    void SetButtonsForBuy(int originalID, int NextDiscountID)
    {
        // With NextDiscountID 0 only the OK button is shown; any other value shows the buy and
        // sale buttons and hides OK.
        if( _BuyButton != null)
        {
            _BuyButton.gameObject.SetActive(NextDiscountID == 0 ? false : true);
        }
        if (_SallButton != null)
        {
            _SallButton.gameObject.SetActive(NextDiscountID == 0 ? false : true);
        }
        if (_OKButton != null)
        {
            _OKButton.gameObject.SetActive(NextDiscountID == 0 ? true : false);
        }

        if (NextDiscountID != 0)
        {
            if (_BuyButton != null)
            {
                _BuyButton.FindChild("Label_SaleNow").GetComponent<UILabel>().text = GameDB.GetLocalizedString("SHOP_LABEL_DISPLAY_BUY_GO_2");
            }

            if (_SallButton != null)
            {
                _SallButton.FindChild("Label_SaleNow").GetComponent<UILabel>().text = GameDB.GetLocalizedString("SHOP_LABEL_DISPLAY_BUY_GO_2");

                GameDB.SShopData originalData;
                // The sale button is filled only when both the original and the discounted shop
                // entries are found; otherwise it keeps whatever text and sprite it had.
                if (AbstractSingleton<GameDB>.Instance.GetData(originalID, out originalData))
                {
                    GameDB.SShopData newData;
                    if (AbstractSingleton<GameDB>.Instance.GetData(NextDiscountID, out newData))
                    {
                        UISprite originalTypeSprite = _SallButton.FindChild("Sprite_Type").GetComponent<UISprite>();
                        // Price types other than these two leave the sprite name unchanged.
                        if (newData.PriceType == CONSTANTS.PURCHASE_BY_PREMIUM)
                        {
                            originalTypeSprite.spriteName = "spr_daiyahead";
                        }
                        else if (newData.PriceType == CONSTANTS.PURCHASE_BY_MONEY)
                        {
                            originalTypeSprite.spriteName = "spr_daiya_free";
                        }

                        _SallButton.FindChild("Label_SaleValue").GetComponent<UILabel>().text = newData.Price.ToString();

                        // Integer percentage off the original price, rounded down; for example
                        // original 500 and new 350 give (150 * 100) / 500 = 30.
                        int saleValue = ((originalData.Price - newData.Price) * 100 / originalData.Price);

                        // A result of zero or less does not overwrite the stored rate, so the
                        // label then shows the rate kept from an earlier discount.
                        if( saleValue > 0)
                        {
                            AbstractSingleton<MainManager>.Instance.prevDiscountRate = saleValue;
                        }

                        _SallButton.FindChild("Label_SalePersentValue").GetComponent<UILabel>().text = string.Format(GameDB.GetLocalizedString("SHOP_LABEL_DICOUNT_DIYA"), AbstractSingleton<MainManager>.Instance.prevDiscountRate);
                    }
                }
            }
        }
    }

    //! 터치 상태 설정 (확인 버튼 및 배경)
    public void SetTouchable()
    {
        if( _OKButton != null)
        {
            // Passes true for the OK button and false for the dim layer to the same MainManager
            // call.
            AbstractSingleton<MainManager>.Instance.SetTouchableButton(_OKButton.gameObject, true );
        }

        // 팝업의 배경 버튼을 터치 가능하게 한다.
        if (DimLayer != null)
        {			
            AbstractSingleton<MainManager>.Instance.SetTouchableButton(DimLayer, false);
        }
    }

	//! Dim layer object
	public GameObject DimLayer;

    /// <summary>
    /// Shows or hides the popup. When hiding, it notifies commonGUI and fires one stored callback:
    /// the gain callback when isForOK is true, the cost callback otherwise.
    /// </summary>
    void ShowPopupBody(bool isShow, bool isForOK)
    {
        this.gameObject.SetActive(isShow);
        if(commonGUI != null)
        {
            if (isShow == false)
            {
                commonGUI.RewardPopupHidden();
            }
        }
        if (isForOK)
        {
            // Both listener fields are cleared before the callback runs, so a callback that
            // reopens or closes the popup cannot make the same listener fire twice.
            if (_gainItemListener != null && isShow == false)
            {
                CallbackHandler gainListener = _gainItemListener;
                _gainItemListener = null;
                _costItemListener = null;
                gainListener.Callback(true);
            }
        }
        else
        {
            if (_costItemListener != null && isShow == false)
            {
                CallbackHandler costListener = _costItemListener;
                _gainItemListener = null;
                _costItemListener = null;
                costListener.Callback(true);
            }
        }
        // The white layer follows the popup's visibility, subject to the paused-time check in
        // ShowWhiteLayer.
        ShowWhiteLayer(isShow);
    }

	//----------------------------------
	//! @brief Show popup
	//----------------------------------
	void ShowPopup(bool isShow) {

		var logger = AbstractSingleton<Logger>.Instance;
		logger.DE_LOG("ShowPopup(): " + isShow.ToString());
        
        // ShowPopup always uses the OK path, so closing through it fires the gain callback and not
        // the cost callback.
        ShowPopupBody(isShow, true);

        ///< 팝업이 열릴때마다 업데이트
        if( isShow)
        {
            // Every show resets the buttons to the OK-only layout; ShowGainItemPopup calls
            // SetButtonsForBuy again afterwards with its real IDs, so that later call decides the
            // final layout.
            SetButtonsForBuy(0, 0);
        }

	}

	//----------------------------------
	//! @brief Can show gacha OR show plasma?
	//----------------------------------
	bool CanShowEffect()
	{
		// A time scale of zero or below means the game is paused, and no effects or white layer
		// are shown.
		if(Time.timeScale <= 0.0f)			
			return false;

		return true;
	}

	//! 연출을 위한 흰색 레이어
	public void ShowWhiteLayer(bool show)
	{
		// While paused this returns before touching the layer, so hiding the popup during a pause
		// leaves the white layer as it was.
		if(CanShowEffect() == false)
			return;

		// alpha tween을 구성
		whiteLayer.gameObject.SetActive(show);
		if(show)
		{
			// Restarting the tween plays the alpha fade again from the start on each show.
			whiteLayer.Restart();
		}
	}

	//----------------------------------
	//! @brief Show success result popup
	//----------------------------------
	public void ShowProduceCompletePopup (CommonItem item) 
	{	
		var logger = AbstractSingleton<Logger>.Instance;
		// The effect is started before the popup is activated, so it plays under the effect node
		// as the popup appears.
		logger.DE_LOG("CompletePopup() : " + item.ToString());

		// 연출이 가능할 경우
		ShowGachaEffect();		

		gameObject.SetActive(true);
		
		ShowPopup (true);

		_itemTitle.text = GameDB.GetLocalizedString("LABEL_COMPLETED");
        
        GameDB.Items itemData;
        // Name and description are set only when the item is found in GameDB; otherwise the labels
        // keep the text of the previous popup.
        if ( AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData, true) == true )
        {
            SetItemName(AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemNameID));
            SetDescCenter(itemData.GetItemDesc());
        }

        _itemSlot.SetItemSlot(item, true, true, true, true);
	}

	//! 제련 결과 팝업 표시.
	public void ShowSmeltCompletePopup (CommonItem item, string smeltBeforeDesc) 
	{	
		gameObject.SetActive(true);
		ShowPopup (true);

		_itemTitle.text = GameDB.GetLocalizedString("LABEL_COMPLETED");

        GameDB.Items itemData;
        if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData, true) == true)
        {
            SetItemName(AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemNameID));
        }

        _itemSlot.SetItemSlot(item, true, true, true, true);

		// 제련 전후 설명 비교
		string smeltAfterDesc = PlasmaSmeltUIControl.GetPartNameString(item);
		// The text passed in goes on the left and the item's current smelt text on the right,
		// shown side by side through SetDescCompare.
		SetDescCompare(smeltBeforeDesc, smeltAfterDesc);
	}

	//! 승급 결과 팝업 표시.
	public void ShowPromotionResultPopup (CommonItem item, string promotionBeforeDesc) 
	{
        gameObject.SetActive(true);
        ShowPopup (true);

        _itemTitle.text = GameDB.GetLocalizedString("LABEL_COMPLETED");
        
        GameDB.Items itemData;
        if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData, true) == true)
        {
            SetItemName(AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemNameID));
        }

        _itemSlot.SetItemSlot(item, true, true, true, true);
		
		// 설명을 넣음
		string upgradeText = PlasmaItemUpgradeUIContorl.MakeEnchantItemDesc(item, CONSTANTS.UPGRADE_POTENTIAL);
		string smeltText = PlasmaSmeltUIControl.GetPartNameString(item);
		// 강화에 제련에 대한 설명 추가
		if(!string.IsNullOrEmpty(smeltText))
		{
			upgradeText += CONSTANTS.NEW_LINE + smeltText;
		}

		SetDescCenter(upgradeText);
	}
	
	//----------------------------------
	//! @brief Show Upgrade result popup
	//----------------------------------
	public void ShowUpgradeResultPopup (CommonItem item, string upgradeBeforeDesc, bool isSuccess) 
	{
		// Unlike the other Show methods, the title is set only after the slot is filled, and its
		// text depends on isSuccess.
		gameObject.SetActive(true);
        
		ShowPopup (true);
		
        GameDB.Items itemData;
        if (AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData, true) == true)
        {
            SetItemName(AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemNameID));
        }

        _itemSlot.SetItemSlot(item, true, true, true, true);
		
		// 성공 또는 실패에 따른 다른 문구 표시
		if(isSuccess)
		{
			_itemTitle.text = GameDB.GetLocalizedString ("LABEL_SUCCEEDED");
			// 강화 전후 설명 비교
			string upgradeAfterDesc = PlasmaItemUpgradeUIContorl.MakeEnchantItemDesc(item, CONSTANTS.UPGRADE_POTENTIAL);;			
			// On success the before and after enchant texts are compared side by side; on failure
			// a single localized message is centred.
			SetDescCompare(upgradeBeforeDesc, upgradeAfterDesc);
		}
		else
		{
			_itemTitle.text = GameDB.GetLocalizedString ("LABEL_FAILED");
			SetDescCenter(GameDB.GetLocalizedString ("DIND_LABEL_PLASMAWEAPONUPGRADEFIALURE"));
		}
	}

	//! Gacha effect
	public void ShowGachaEffect()
	{
		// When paused, no sound, effect or BoxEffect is created, and any earlier effect object
		// stays in place.
		if(this.CanShowEffect() == false)
			return;

		if(null != _GachaEffect)
		{
			// Only one gacha effect exists at a time; a new call destroys the previous instance
			// before creating another.
			Destroy (_GachaEffect);
		}
		AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_ITEM_UPGRADE_END, 1.0f);
		_GachaEffect = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_OPEN_GACHA_EFFECT2, typeof(GameObject), false, null)
				, Vector3.zero, Quaternion.identity) as GameObject;
		_GachaEffect.transform.parent = transform.FindChild("E_Effect_Node");
		_GachaEffect.transform.localPosition = Vector3.zero;

		var boxEffect = _GachaEffect.AddComponent<BoxEffect>();
		// The added BoxEffect is given a duration of 1.3 seconds.
		boxEffect.durationTime = 1.3f;
	}

	//----------------------------------
	//! @brief Show gacha box opend result popup
	//----------------------------------
	public void ShowGachaBoxOpendResultPopup (int rewardType, int amount, CommonItem item) 
	{
		// 연출이 가능할 경우
		ShowGachaEffect();

		gameObject.SetActive(true);
		
		ShowPopup (true);
		
		_itemTitle.text = GameDB.GetLocalizedString("LABEL_GET");
        
        string descString = string.Empty;
        
        GameDB.Items itemData;

        // A reward type with no case here leaves the slot and name unchanged and centres an empty
        // description.
        switch( rewardType )
        {
            case CONSTANTS.REWARD_ITEM:
                // In the item case, a failed lookup leaves the previous name in place;
                // ShowGainItemPopup clears it instead.
                if ( AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData, true) == true )
                {
                    SetItemName(AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemNameID));
                }

                _itemSlot.SetItemSlot(item, true, true, true, true);

                descString = PlasmaItemUpgradeUIContorl.MakeEnchantItemDesc(item, CONSTANTS.UPGRADE_POTENTIAL);
                string smeltDescString = PlasmaSmeltUIControl.GetPartNameString(item);

                // 강화에 제련에 대한 설명 추가
                if (!string.IsNullOrEmpty(smeltDescString))
                {
                    descString += CONSTANTS.NEW_LINE + smeltDescString;
                }
                break;
            // Both diamond types use the same slot text call and description key; only the
            // rewardType value passed to the slot differs.
            case CONSTANTS.REWARD_FREEDAIYA:
                _itemSlot.SetRubyText(rewardType);
                SetItemName(string.Empty);
                descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_GETONTHEOFFICESTORE"), amount);
                break;
            case CONSTANTS.REWARD_DAIYA:
                _itemSlot.SetRubyText(rewardType);
                SetItemName(string.Empty);
                descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_GETONTHEOFFICESTORE"), amount);
                break;
            case CONSTANTS.REWARD_GOLD:
                _itemSlot.SetGoldText(rewardType);
                SetItemName(string.Empty);
                // Gold text is the localized prefix with the amount appended, not a format string;
                // for example an amount of 1000 adds "1000" at the end.
                descString = GameDB.GetLocalizedString("LABEL_GAIN_ZENI") + amount.ToString();
                break;

            case CONSTANTS.REWARD_TICKET:
             _itemSlot.SetTicket(rewardType);
                SetItemName(string.Empty);
                descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_GETONTHEOFFICESTORE"), amount);
                break;
            case CONSTANTS.REWARD_CHAOS:
                _itemSlot.SetPlasmaText(rewardType);
                SetItemName(string.Empty);
                descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_GETONTHEOFFICESTORE"), amount);
                break;

        }

        SetDescCenter(descString);
	}

    //! 보상 획득후 나타나는 팝업.
    public void ShowGainItemPopup(int rewardType, int amount, CommonItem item, string title = null, CallbackHandler handler = null, int originalID = 0, int NextDiscountID = 0, CallbackHandler nextBuyHandler = null)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG(string.Concat("*********** ShowGainItemPopup Type:", rewardType, " , Amount:", amount, ", Title:", title));

        // Both listeners are replaced on each call, so callbacks from a popup that was never
        // closed are dropped without being fired.
        _gainItemListener = handler;
        _costItemListener = nextBuyHandler;

		// 연출이 가능할 경우
		ShowGachaEffect();

        gameObject.SetActive(true);

        ShowPopup(true);

        // A null or empty title falls back to the localized "get" label.
        _itemTitle.text = string.IsNullOrEmpty(title) ? GameDB.GetLocalizedString("LABEL_GET") : title;

        string descString = string.Empty;
        GameDB.Items itemData;
        switch (rewardType)
        {
            case CONSTANTS.REWARD_ITEM:
                if ( AbstractSingleton<GameDB>.Instance.GetData(item.itemid, out itemData, true) == true )
                {
                    SetItemName(AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemNameID));
                }
                else
                {
                    SetItemName(string.Empty);
                }

                _itemSlot.SetItemSlot(item, true, true, true, true);

                descString = PlasmaItemUpgradeUIContorl.MakeEnchantItemDesc(item, CONSTANTS.UPGRADE_POTENTIAL);
                string smeltDescString = PlasmaSmeltUIControl.GetPartNameString(item);

                // 강화에 제련에 대한 설명 추가
                if (!string.IsNullOrEmpty(smeltDescString))
                {
                    descString += CONSTANTS.NEW_LINE + smeltDescString;
                }

                // When the smelt text is empty, the item's own description replaces the upgrade
                // text built above. This reads itemData, whose fields stay at their defaults when
                // GetItemData failed.
                if (string.IsNullOrEmpty(smeltDescString))
                {
                    // This replaces the enchant text only when the item has no smelt text; with
                    // smelt text, the enchant text and smelt lines are kept.
                    descString = AbstractSingleton<GameDB>.Instance.GetText(itemData.ItemDescID);
                }
                break;
            case CONSTANTS.REWARD_FREEDAIYA:
                _itemSlot.SetRubyText(rewardType);
                SetItemName(string.Empty);
                // Free diamonds use the bonus-diamond text key and REWARD_DAIYA uses the
                // free-diamond key.
                descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_OFFICESTOREREWARD_BONUSDAIYA"), amount);
                break;
            case CONSTANTS.REWARD_DAIYA:
                _itemSlot.SetRubyText(rewardType);
                SetItemName(string.Empty);
                descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_OFFICESTOREREWARD_FREEDAIYA"), amount);

                break;
            case CONSTANTS.REWARD_GOLD:
                _itemSlot.SetGoldText(rewardType);
                SetItemName(string.Empty);
                descString = GameDB.GetLocalizedString("LABEL_GAIN_ZENI") + amount.ToString();
                break;

            case CONSTANTS.REWARD_TICKET:
                _itemSlot.SetTicket(rewardType);
                SetItemName(string.Empty);
                descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_OFFICESTOREREWARD_TICKET"), amount);
                break;
            case CONSTANTS.REWARD_CHAOS:
                _itemSlot.SetPlasmaText(rewardType);
                SetItemName(string.Empty);
                descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_OFFICESTOREREWARD_ENERGY"), amount);
                break;
            case CONSTANTS.REWARD_PC:
                // For partner rewards, amount is used as the character ID both for the slot and
                // for the status lookup, not as a count.
                _itemSlot.SetPartnerInfo(amount);
                SetItemName(string.Empty);
                GameDB.PC_Status pcStatus;
                // If the character status is not found, the description stays empty.
                if (AbstractSingleton<GameDB>.Instance.GetData(amount, out pcStatus, true) == true)
                {
                    descString = string.Format(GameDB.GetLocalizedString("DIND_LABEL_OFFICESTOREREWARD_PC"), pcStatus.GetKorName(), pcStatus.GetCharacterName());
                }
                break;

        }

        SetDescCenter(descString);
        // Runs after ShowPopup has reset the buttons, so the sale and buy layout from these IDs is
        // what stays on screen.
        SetButtonsForBuy(originalID, NextDiscountID);
    }

	//----------------------------------
	//! @brief Can screen touchable?
	//! This method is used by MainManger class.
	//----------------------------------
	public bool ClosePopup()
	{
		// Returns true only when the popup was visible and has now been closed, which fires the
		// gain callback; an already hidden popup is left untouched.
		if(this.gameObject.activeInHierarchy)
		{
			ShowPopup(false);
			return true;
		}
		
		return false;
	}	
	//----------------------------------
	//! @brief Touch buy button
	//! This method is used by Button class.
	//----------------------------------
	public void TouchBuyButton()
	{
		// Hides through the buy path, so the nextBuyHandler callback fires and the gain callback
		// is dropped.
		ShowPopupBody(false, false);
	}
	//----------------------------------
	//! @brief Touch OK button
	//! This method is used by Button class.
	//----------------------------------
	public void TouchOKButton()
	{
		// Hides through the OK path, firing the gain callback if one is stored.
		ShowPopup(false);
	}
	//----------------------------------
	//! @brief Touch dim layer
	//! This method is used by Button class.
	//----------------------------------
	public void TouchDimLayer(GameObject sender)
	{		
		// The closed-or-not result is not used here; tapping the dim layer closes the popup the
		// same way the OK button does.
		bool ret = ClosePopup();
	}

    //! Show되고 있는지 검증.
	public bool IsShown()
	{
		// Uses activeInHierarchy, so the popup also counts as hidden when a parent object is
		// inactive.
		return this.gameObject.activeInHierarchy;
	}

	//--------------------------------------
	//! @brief 매 Frame마다 불림 
	//--------------------------------------
	void Update () 
    {
		// Update is skipped while hidden, so the back key only closes this popup when it is on
		// screen.
		if(IsShown() == false)
			return;

		// 뒤로 가기 키
		if(InGameUIControl.IsAndroidBackKeyDown())
		{
			// The Android back key is handled like a tap on the dim layer, closing through the OK
			// path.
			this.TouchDimLayer(null);
		}
	}

    //////////////////////////////////////////////////////////////////////////////////////////
    //! Text Field 연동을 위한 부분
    public void SetItemName(string itemName)
    {
        if (string.IsNullOrEmpty(itemName))
        {
            // An empty name hides the name background; a non-empty name leaves the sprite's alpha
            // as it is.
            _backSprite.alpha = 0.0f;
        }
        _ItemName.text = itemName;
    }

    //! 중앙에 표시하는 Desc 설정
    //! Center Desc 을 활성화 하고 Left, Right Desc 을 비활성화 시킴.
    public void SetDescCenter(string desc)
    {
        // The left sprite is reset to white and the right sprite hidden, undoing any tint from
        // SetDescCompare.
        _leftSmeltBackBlackSprite.color = Color.white;
        _rightSmeltBackBlackSprite.alpha = 0.0f;

        _itemDescCenter.text = desc;
        // The side labels are cleared so text from an earlier compare view does not show next to
        // the centred description.
        _itemDescLeft.text = string.Empty;
        _itemDescRight.text = string.Empty;
    }

    //! 좌우로 갈라서 표시하는 Desc 설정
    //! Left Desc, Right Desc 을 활성화 하고 Center Desc 을 비활성화 시킴.
    public void SetDescCompare(string leftDesc, string rightDesc)
    {
        //! After 색상
        _leftSmeltBackBlackSprite.color = new Color(158.0f/255.0f, 1.0f, 1.0f);
        // The right sprite stays hidden in compare mode too; only the left sprite's colour changes
        // between the two modes.
        _rightSmeltBackBlackSprite.alpha = 0.0f;

        // The centre label is cleared so only the two compare labels show text.
        _itemDescCenter.text = string.Empty;
        _itemDescLeft.text = leftDesc;
        _itemDescRight.text = rightDesc;
    }
}
