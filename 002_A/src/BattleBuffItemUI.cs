/*
 * Drives one selectable battle-buff button bound to a shop item. DataBind looks up the shop data
 * for a code and shows its icon and price; when the code is zero or unknown, it shows a message
 * with an empty icon and price. Taps reach Touch through the tween-scale button, which toggles
 * selection. SetSelected asks MainManager to add or remove the buff, swaps the icon suffix and
 * shows the item marker, and then the registered callback is notified. InitializeUI caches the
 * child references; Awake runs it, and DataBind and ShowPrice rerun it when called before Awake.
 */
using UnityEngine;
using static GameDB;

public class BattleBuffItemUI : MonoBehaviour 
{
    UISprite uiSprite = null;

	Transform transformMSG = null;
	Transform transformItem = null;

    UILabel uiLabelPrice;
    UISprite uiSpriteCurrency;

	UI_TweenScaleButton uiTweenScaleButton = null;

	CallbackHandler onSelectChanged = null;

    /// <summary>
    /// These fill the shop icon format string: "_00" gives the selected look and "_01" the
    /// unselected one.
    /// </summary>
    private const string CHANNEL_TYPE_MOBILE = "_00";
	private const string CHANNEL_TYPE_PC = "_01";
	private bool bIsSelected = false;

	public bool IsSelected
	{
		get { return bIsSelected; }
	}

	/// <summary>
	/// Zero means no item is bound, and Touch then ignores taps.
	/// </summary>
	private int giftCode = 0;
    private SShopData shopData = null;

    void Awake()
	{
        InitializeUI();
	}

    private void InitializeUI()
    {
		uiLabelPrice = transform.FindChild (ControlCode.UNITY_CONTROL_CODE.UI + CONST_NEW_SHOP.OBJ_FRONT_COST_VALUE).GetComponent<UILabel>();
		uiSpriteCurrency = transform.FindChild (ControlCode.UNITY_CONTROL_CODE.UI + CONST_NEW_SHOP.OBJ_FRONT_COST_ICON).GetComponent<UISprite>();

        uiTweenScaleButton = transform.GetComponent<UI_TweenScaleButton>();
		// Adds the tween button if the prefab lacks one, then wires clicks to the function named
		// by CONSTANTS.FUNCTION_TOUCH on this object.
		if(null == uiTweenScaleButton)
			uiTweenScaleButton = transform.gameObject.AddComponent<UI_TweenScaleButton>();
		uiTweenScaleButton.SetOnClickFunction(this.gameObject, CONSTANTS.FUNCTION_TOUCH);

		transformMSG = transform.FindChild(CONSTANTS.OBJ_BATTLE_BUFF_ITEM_MSG);
		transformItem = transform.FindChild(CONSTANTS.OBJ_BATTLE_BUFF_ITEM_ITEM);
		uiSprite = transform.FindChild(ControlCode.UNITY_CONTROL_CODE.UI + CONST_NEW_SHOP.OBJ_FRONT_ICON).GetComponent<UISprite>();

		// The message and the item marker start hidden by zero scale rather than by deactivation.
		transformMSG.localScale = Vector3.zero;
		transformItem.localScale = Vector3.zero;
    }


    public void SetOnClickCallback(CallbackHandler touchCallback)
	{
		onSelectChanged = touchCallback;
	}

    public void DataBind(int code)
	{
        giftCode = code;
        // Cleared first so that a failed lookup leaves shopData null and Touch does nothing.
        shopData = null;

        if (null == uiSpriteCurrency)
        {
            InitializeUI();
        }

        if (0 != code && AbstractSingleton<GameDB>.Instance.GetData(code, out shopData))
        {
            // "N0" groups digits and drops decimals, so 12500 reads as "12,500" in cultures that
            // use commas.
            string price = shopData.Price.ToString("N0");

            // The success path leaves the message's scale as it was before.
            SetDataBody(string.Format(shopData.ItemIcon, CHANNEL_TYPE_PC), price, (Currency)shopData.PriceType);
            return;
        }

        transformMSG.localScale = Vector3.one;
        transformItem.localScale = Vector3.zero;

        SetDataBody(string.Empty, string.Empty, Currency.None);
	}

    /// <summary>
    /// 언어 변경 시 강제 갱신.
    /// </summary>
    public void UpdateData()
    {
        DataBind(giftCode);
    }

    private void SetDataBody(string iconName, string priceValue, Currency priceType)
    {
        if (Currency.Jewel == priceType)
        {
            uiSpriteCurrency.spriteName = CONST_ICON.ICON_BUFF_JEWEL;
        }
        else if (Currency.Gold == priceType)
        {
            uiSpriteCurrency.spriteName = CONST_ICON.ICON_BUFF_GOLD;
        }
        else
        {
            uiSpriteCurrency.spriteName = string.Empty;
        }

        uiLabelPrice.text = priceValue;

        uiSprite.spriteName = iconName;
    }

	public void Touch(GameObject sender)
	{
		if(0 == giftCode || null == shopData)
			return;

		// SetSelected may turn the selection back off.
		bIsSelected = (bIsSelected)? false : true;
		SetSelected(bIsSelected);

		if (null != onSelectChanged)
		{
			onSelectChanged.Callback(this);
		}

	}

    public string GetInfoMsg()
    {
        return AbstractSingleton<GameDB>.Instance.GetText(shopData.DescID);
    }

	public void SetSelected(bool set)
	{
		bIsSelected = set;

		if (bIsSelected)
		{
			// If MainManager refuses the buff, the button stays unselected, and the icon and
			// marker show that.
			if(AbstractSingleton<MainManager>.Instance.AddBuff(shopData) == false)
				bIsSelected = false;
		}
		else
		{
			// Needs a bound shopData; only Touch checks for null, so other callers must bind
			// first.
			AbstractSingleton<MainManager>.Instance.RemoveBuff(shopData);
		}

		uiSprite.spriteName = string.Format(shopData.ItemIcon, (bIsSelected) ? CHANNEL_TYPE_MOBILE : CHANNEL_TYPE_PC);
		transformItem.localScale = (bIsSelected) ? Vector3.one : Vector3.zero;
	}

    // Child names of the buff item's price (value, currency icon) and icon.
    static class CONST_NEW_SHOP
    {
        public const string OBJ_FRONT_COST_VALUE = "Front/Cost/Value";
        public const string OBJ_FRONT_COST_ICON = "Front/Cost/Icon";
        public const string OBJ_FRONT_ICON = "Front/Icon";
    }

    // Sprite names of the price's currency icon.
    static class CONST_ICON
    {
        public const string ICON_BUFF_JEWEL = "icon_buff_jewel";
        public const string ICON_BUFF_GOLD = "icon_buff_gold";
    }

    private BoosterKey balloonOptionKey;
    private int maxRankLevel;

    /// <summary>
    /// The ticket booster option this balloon stands for on the stage ready screen.
    /// </summary>
    public void SetBalloonOptionKey(BoosterKey key)
    {
        balloonOptionKey = key;
    }

    /// <summary>
    /// The price (value and currency icon) shows or not.
    /// </summary>
    public void ShowPrice(bool show)
    {
        if (null == uiSpriteCurrency)
        {
            InitializeUI();
        }
        uiLabelPrice.gameObject.SetActive(show);
        uiSpriteCurrency.gameObject.SetActive(show);
    }

    /// <summary>
    /// The highest arena rank level this buff is offered up to.
    /// </summary>
    public void SetMaxRankLevel(int level)
    {
        maxRankLevel = level;
    }
}
