/*
 * Fills one shop product tile from a GameDB.SShopData row and passes taps on it to whichever list
 * or popup controller supplied that row. Awake caches the child widgets by path, builds a
 * CommonUIItemSlot under the icon mask and fills the ItemType- and PriceType-keyed lookup tables,
 * so ShowPackageProductSlot only works after Awake. ShowPackageProductSlot stores the row and up
 * to three controllers, then writes either the package labels (ItemType 5) or the default labels,
 * the background state, the price and, last, the icon through InitSlot. TouchProduct,
 * TouchProductInfo and ForceInitSlot later work from those stored fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopUIProductSlot : MonoBehaviour
{

	/// <summary>
	/// Keyed by ItemType. SetCustomBonus looks up this table for positive bonuses.
	/// </summary>
	private Dictionary<int, string> CUSTOM_BONUS_SPRITE = new Dictionary<int, string>();
	/// <summary>
	/// Keyed by ItemType and read only on the non-package path of ShowPackageProductSlot; a type
	/// with no entry gets the fallback color written there instead.
	/// </summary>
	private Dictionary<int, Color> PACKAGE_NAME_COLOR = new Dictionary<int, Color>();
	/// <summary>
	/// Keyed by PriceType, not ItemType, and used for the price icon when PriceType is not 5; a
	/// missing key is logged and the icon keeps whatever sprite it had before.
	/// </summary>
	private Dictionary<int, string> PACKAGE_PRICE_ATLAS = new Dictionary<int, string>();
	/// <summary>
	/// Every label in this list is blanked by PackageLabelsHide when a non-package row is shown, so
	/// a reused tile loses the previous row's package text.
	/// </summary>
	private List<UILabel> mListPackageLabels = new List<UILabel>();
	/// <summary>
	/// Blanked by DefaultLabelsHide when an ItemType 5 row is shown.
	/// </summary>
	private List<UILabel> mListDefaultLabels = new List<UILabel>();

	private UISprite uiProductIcon;
	private GameObject uiItemSlotRoot;
	private CommonUIItemSlot itemSlot;

	private UILabel uiLabelBonus;
	private UILabel uiLabelPackageName;
	private UISprite uiBonusCustom;
	private UILabel uiLabelBonusCustom;
	private UILabel uiLabelBonusTitle;

	private UILabel uiLabelPriceExtra;
	private UISprite uiIconPrice;
	private UILabel uiLabelPrice;

	private GameObject uiGroupLeftTop;
	private GameObject uiGroupRightTop;

	private UILabel uiLabelOption1;
	private UILabel uiLabelPackageTitle;
	private UILabel uiLabelDiscount;
	private UILabel uiLabelRemainBuy;
	private UILabel uiLabelOption2;
	private UILabel uiLabelOption3;
	private UILabel uiLabelOption4;

	private UILabel uiLabelBonusGrade;
	private UISprite uiSpriteEffect;
	private UILabel uiLabelBonusName;
	private UILabel uiLabelRemainTime;

	/// <summary>
	/// The row from the last ShowPackageProductSlot call; the touch handlers and ForceInitSlot read
	/// it, so they depend on at least one earlier Show call.
	/// </summary>
	private GameDB.SShopData mCurrentShopData;
	/// <summary>
	/// Any of these three may be null. TouchProduct notifies each one that is set, and the list
	/// manager also supplies the drag camera in BackgroundGameObject.
	/// </summary>
	private ShopUIProductListManager mShopUIProductListManager;
	private PackageSalePopupUIControl mPackageSalePopupUIControl;
	private LimitedSalePopupUIControl mLimitedSalePopupUIControl;

	private GameObject uiDragCameraRoot;
	private Transform uiEquipStatRoot;

	/// <summary>
	/// Set only by BackgroundGameObject; TouchProductInfo opens a detail popup when it is true and
	/// falls back to TouchProduct when it is false.
	/// </summary>
	private bool mIsPackage = false;

	private void Awake()
    {
		// custom package sprite.
		CUSTOM_BONUS_SPRITE.Add(161200, "ui_common_icn_item_rare");
		CUSTOM_BONUS_SPRITE.Add(161204, "ui_common_icn_item_epic");
		CUSTOM_BONUS_SPRITE.Add(161208, "ui_common_icn_item_legend");
		CUSTOM_BONUS_SPRITE.Add(161212, "ui_common_icn_item_legend");
		CUSTOM_BONUS_SPRITE.Add(161216, "ui_common_icn_item_legend");
		CUSTOM_BONUS_SPRITE.Add(161220, "ui_common_icn_item_legend");
		CUSTOM_BONUS_SPRITE.Add(161224, "ui_common_icn_item_rare");
		CUSTOM_BONUS_SPRITE.Add(161228, "ui_common_icn_item_legend");
		CUSTOM_BONUS_SPRITE.Add(161232, "ui_common_icn_item_legend");

		// custom package name color.
		PACKAGE_NAME_COLOR.Add(161236, new Color(89f/255f, 138f/255f, 255f/255f));
		PACKAGE_NAME_COLOR.Add(161252, new Color(178f/255f, 125f/255f, 247f/255f));
		PACKAGE_NAME_COLOR.Add(161268, new Color(255f/255f, 192f/255f, 245f/255f));
		PACKAGE_NAME_COLOR.Add(161284, new Color(255f/255f, 203f/255f, 23f/255f));
		PACKAGE_NAME_COLOR.Add(161300, new Color(0f/255f, 255f/255f, 180f/255f));
		PACKAGE_NAME_COLOR.Add(161316, new Color(228f/255f, 36f/255f, 36f/255f));
		PACKAGE_NAME_COLOR.Add(161332, new Color(255f/255f, 148f/255f, 125f/255f));
		PACKAGE_NAME_COLOR.Add(161348, new Color(139f/255f, 255f/255f, 165f/255f));
		PACKAGE_NAME_COLOR.Add(161364, new Color(255f/255f, 234f/255f, 135f/255f));

		CUSTOM_BONUS_SPRITE.Add(161380, "ui_common_icn_item_legend");
		PACKAGE_NAME_COLOR.Add(161384, new Color(255f/255f, 93f/255f, 0f/255f));
		PACKAGE_NAME_COLOR.Add(161400, new Color(0f/255f, 174f/255f, 255f/255f));
		// custom package price icon.
		PACKAGE_PRICE_ATLAS.Add(161416, "ui_item_icn_gldsml");
		PACKAGE_PRICE_ATLAS.Add(161420, "ui_common_icn_item_jewl_sml");
		PACKAGE_PRICE_ATLAS.Add(161424, "ui_item_icn_crystalsml");
		PACKAGE_PRICE_ATLAS.Add(161428, "ui_ncm_event_wanted_icn_reward");

		// The atlas is assigned once here; later calls change only spriteName, so every name
		// InitSlot writes must exist in this atlas.
		UIAtlas atlas = (UIAtlas)AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.ATLAS_SHOP_PRODUCT, typeof(UIAtlas), false);

		// for bg.
		uiProductIcon = transform.FindChild("BG_GlowMask").GetComponent<UISprite>();
		uiProductIcon.atlas = atlas;
		uiProductIcon.spriteName = string.Empty;
		uiProductIcon.width = 92;
		uiProductIcon.height = 88;
		uiProductIcon.depth = 35;

		// item slot.
		uiItemSlotRoot = transform.FindChild("IconSlotMask").gameObject;
		// Each tile builds its own item slot, parented under IconSlotMask with a 48 unit vertical
		// offset; its root stays hidden until InitSlot sees an artifact row.
		GameObject itemSlotObj = (GameObject)GameObject.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false));
		itemSlotObj.transform.parent = uiItemSlotRoot.transform;
		itemSlotObj.transform.localScale = Vector3.one;
		itemSlotObj.transform.localPosition = new Vector3(0.0f, 48f, 0.0f);
		itemSlot = itemSlotObj.GetComponent<CommonUIItemSlot>();
		itemSlot.SetEmptyItemSlot(false, true);
		uiItemSlotRoot.gameObject.SetActive(false);

		// 한계 돌파 별.
		uiGroupLeftTop = transform.FindChild("effect_limited_break").gameObject;

		uiGroupRightTop = transform.FindChild("Grp_PackageOption").gameObject;
		uiLabelOption1 = uiGroupRightTop.transform.FindChild("propertyOption1").GetComponent<UILabel>();
		uiLabelPackageTitle = uiGroupRightTop.transform.FindChild("propertyOption2").GetComponent<UILabel>();
		uiLabelDiscount = uiGroupRightTop.transform.FindChild("propertyOption3").GetComponent<UILabel>();
		uiLabelRemainBuy = uiGroupRightTop.transform.FindChild("propertyOption4").GetComponent<UILabel>();
		uiLabelOption2 = uiGroupRightTop.transform.FindChild("propertyOption5").GetComponent<UILabel>();
		uiLabelOption3 = uiGroupRightTop.transform.FindChild("text_clearMonster").GetComponent<UILabel>();
		uiLabelOption4 = uiGroupRightTop.transform.FindChild("text_dailyQuest_clear").GetComponent<UILabel>();

		uiLabelBonusGrade = transform.FindChild("Txt_abyssClassLevel").GetComponent<UILabel>();

		uiSpriteEffect = transform.FindChild("effect_ellipse").GetComponent<UISprite>();
		// Kept hidden until ShowPackageProductSlot shows it for ItemType 15 or for an active gem
		// bonus on ItemType 17.
		uiSpriteEffect.gameObject.SetActive(false);
		uiLabelBonusName = transform.FindChild("effect_ellipse/text_package_type").GetComponent<UILabel>();

		uiEquipStatRoot = transform.FindChild("Grp_EquipStat");
		// Grp_EquipStat may be absent from the prefab, so every use of uiEquipStatRoot checks it
		// for null first.
		if (uiEquipStatRoot != null)
			uiEquipStatRoot.gameObject.SetActive(false);

		uiLabelBonus = transform.FindChild("default/text_Counter").GetComponent<UILabel>();

		// 패키지 명.
		uiLabelPackageName = transform.FindChild("text_package_ttl").GetComponent<UILabel>();

		// 패키지 내부 보너스명.
		uiBonusCustom = transform.FindChild("Icn_Paket").GetComponent<UISprite>();
		uiLabelBonusCustom = transform.FindChild("Txt_Paket").GetComponent<UILabel>();
		uiLabelBonusTitle = transform.FindChild("label_package_type").GetComponent<UILabel>();

		// 가격 정보.
		uiLabelPriceExtra = transform.FindChild("text_package_price").GetComponent<UILabel>();
		uiIconPrice = transform.FindChild("ui_event_price_icon").GetComponent<UISprite>();
		uiLabelPrice = transform.FindChild("text_price").GetComponent<UILabel>();

		uiLabelRemainTime = transform.FindChild("default/text_timer").GetComponent<UILabel>();
		uiDragCameraRoot = transform.FindChild("BG_Package").gameObject;

		// This is the same label as uiLabelBonusTitle, so the text set here lasts only until the
		// first SetCustomBonus call overwrites it.
		transform.FindChild("label_package_type").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(9776);

		// 비활성화 되는 package 정보를 관리.
		mListPackageLabels.Add(uiLabelPackageTitle);
		mListPackageLabels.Add(uiLabelOption1);
		mListPackageLabels.Add(uiLabelDiscount);
		mListPackageLabels.Add(uiLabelRemainBuy);
		mListPackageLabels.Add(uiLabelOption2);
		mListPackageLabels.Add(uiLabelOption3);
		mListPackageLabels.Add(uiLabelOption4);
		// These two labels are reachable only through this list, and they are cleared together
		// with the other package labels.
		mListPackageLabels.Add(uiGroupRightTop.transform.FindChild("text_dailyQuest_reset").GetComponent<UILabel>());
		mListPackageLabels.Add(uiGroupRightTop.transform.FindChild("propertyOptionMiddle").GetComponent<UILabel>());

		// 비활성화 되는 default 정보를 관리.
		mListDefaultLabels.Add(uiLabelBonus);
		mListDefaultLabels.Add(uiLabelPackageName);
		mListDefaultLabels.Add(uiLabelBonus);
		mListDefaultLabels.Add(uiLabelBonusCustom);
	}

	private void InitSlot(GameDB.SShopData _data, string _iconAtlasName = null)
	{
		// Artifact when UseClass is nonzero and ItemType is 4, or when ItemType is 5 and Category
		// is 1. For example, ItemType 5 with Category 1 and UseClass 0 gives true, while ItemType
		// 4 with UseClass 0 gives false.
		var isArtifactItem = (_data.UseClass != 0 && _data.ItemType == 4) ? true : _data.ItemType == 5 ? _data.Category == 1 ? true : false : false;

		var strIconName = string.Empty;
		// A non-empty atlas name wins. ShowPackageProductSlot passes an empty string, so from
		// there the sprite is "artifact" for artifacts and ItemIcon for everything else.
		if (string.IsNullOrEmpty(_iconAtlasName))
			strIconName = isArtifactItem ? "artifact" : _data.ItemIcon;
		else
			strIconName = _iconAtlasName;

		// update icon.
		uiProductIcon.spriteName = strIconName;

		// Artifacts also show the item slot filled from the Items table with ItemValue as the
		// count; the slot root is shown whether or not the lookup succeeds.
		if (isArtifactItem)
		{
			GameDB.Items item;
			if (AbstractSingleton<GameDB>.Instance.GetData(_data.ItemID, out item))
				itemSlot.SetItemSlot(item, true, _data.ItemValue);

			if (!uiItemSlotRoot.activeInHierarchy)
				uiItemSlotRoot.SetActive(true);
		}
		else
		{
			if (uiItemSlotRoot.activeInHierarchy)
				uiItemSlotRoot.SetActive(false);
		}
	}

	public void ShowPackageProductSlot(
		GameDB.SShopData _shopData,
		ShopUIProductListManager _shopUIProductListManager = null,
		PackageSalePopupUIControl _packageSalePopupUIControl = null,
		LimitedSalePopupUIControl _limitedSalePopupUIControl = null)
	{
		mCurrentShopData = _shopData;

		mShopUIProductListManager = _shopUIProductListManager;
		mPackageSalePopupUIControl = _packageSalePopupUIControl;
		mLimitedSalePopupUIControl = _limitedSalePopupUIControl;

    	// ItemType 15 shows the ellipse effect with the maxLimit sprite. Other types hide it here,
    	// though the ItemType 17 branch below may show it again.
    	var isLimitedBreak = (_shopData.ItemType == 15);

		// Cleared on every call; only the ItemType 2 branch fills it again, with the partner's AP.
		uiLabelRemainTime.text = string.Empty;
		if (uiSpriteEffect.gameObject.activeInHierarchy != isLimitedBreak)
			uiSpriteEffect.gameObject.SetActive(isLimitedBreak);

		if (isLimitedBreak)
		{
			uiSpriteEffect.spriteName = "maxLimit";
			uiLabelBonusName.text = AbstractSingleton<GameDB>.Instance.GetText(22126);
		}

		// Hidden up front so a reused tile drops the previous stat panel; only the equipment
		// branch below shows it again.
		if (uiEquipStatRoot != null)
			uiEquipStatRoot.gameObject.SetActive(false);

		string iconAtlas = string.Empty;

		// ItemType 5 fills the package labels and blanks the default ones, including the custom
		// bonus; every other type does the reverse.
		if (_shopData.ItemType == 5)
		{
			DefaultLabelsHide();
			uiLabelBonusGrade.text = string.Empty;
			uiLabelPackageTitle.text = AbstractSingleton<GameDB>.Instance.GetText(_shopData.NameID);

			// A Discount of zero picks a fixed text; any other value is formatted into a text
			// template as {0}.
			if(_shopData.Discount == 0){
				uiLabelDiscount.text = AbstractSingleton<GameDB>.Instance.GetText(22124);
			}else{
				uiLabelDiscount.text = string.Format( AbstractSingleton<GameDB>.Instance.GetText(22125), _shopData.Discount);
			}
			if(null == uiLabelRemainBuy){
				AbstractSingleton<Logger>.Instance.DE_LOG("[DEBUG check]uiLabelBonusGrade null");
			}
			uiLabelRemainBuy.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(21592), _shopData.remainBuyNum );
		} else {
			PackageLabelsHide();
			uiLabelBonusGrade.text = string.Empty;

			//80007 파트너
			if (_shopData.ItemType == 2)
			{
				GameDB.PC_Status pcStatus;
				// Partner rows put Partner_AP into the timer label. Grades 0 to 3 each pick a
				// grade text, and any other grade leaves the grade label empty as cleared above.
				AbstractSingleton<GameDB>.Instance.GetData(_shopData.ItemID, out pcStatus);
				uiLabelRemainTime.text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(21579), pcStatus.Partner_AP);
	
				switch (pcStatus.Grade)
				{
					case 0:
						uiLabelBonusGrade.text = AbstractSingleton<GameDB>.Instance.GetText(21588);
						break;
					case 1:
						uiLabelBonusGrade.text = AbstractSingleton<GameDB>.Instance.GetText(21587);
						break;
					case 2:
						uiLabelBonusGrade.text = AbstractSingleton<GameDB>.Instance.GetText(21586);
						break;
					case 3:
						uiLabelBonusGrade.text = AbstractSingleton<GameDB>.Instance.GetText(21585);
						break;
				}
			}


			//80003 진화재료 , 80004 일반
			if (_shopData.ItemType == 3 || _shopData.ItemType == 4)
			{	
				GameDB.Items item;
				// For ItemType 3 or 4, artifacts show only their type name. The six equipment
				// types show the type name in color markup and can also fill the stat panel.
				if (AbstractSingleton<GameDB>.Instance.GetData(_shopData.ItemID, out item))
				{
                    if(item.I_Type1 == (int)EItemType.ARTIFACT) 
                    {
						uiLabelBonusGrade.text = item.GetTypeName();
                    }
                    else if(item.I_Type1 == (int)EItemType.WEAPON || item.I_Type1 == (int)EItemType.ARMOR || item.I_Type1 == (int)EItemType.BOOTS || item.I_Type1 == (int)EItemType.RING || item.I_Type1 == (int)EItemType.CCA || item.I_Type1 == (int)EItemType.BELT)
                    {
						string strColor;
						// NGUI color markup: grade 4 or higher wraps the name as
						// "[FFFF00]name[-]", and lower grades use [FFFFFF].
						if(item.I_Grade >=4) {
							strColor = "[FFFF00]";
						} else {
							strColor = "[FFFFFF]";
						}
						uiLabelBonusGrade.text = strColor + item.GetTypeName() + "[-]";
						if (uiEquipStatRoot != null && item.I_Type1 != (int)EItemType.ACCCLE)
						{
							uiEquipStatRoot.gameObject.SetActive(true);
							UISprite statIcon = uiEquipStatRoot.GetComponent<UISprite>();
							UILabel statName = uiEquipStatRoot.FindChild("Txt_action").GetComponent<UILabel>();
							UILabel statValue = uiEquipStatRoot.FindChild("Txt_StagePart").GetComponent<UILabel>();

							int mainStat;
							// Returns the option type and gives mainStat through its out
							// parameter; both are handed to UpdateValueAndType to pick the icon
							// and color.
							int _itemOptionType = CommonUIItemSlot.GetCompareItemAttackValue(ref item, null, out mainStat);

							if (item.IsEquipType())
							{
								GameDB.ItemOption itemOptionData;
								if (AbstractSingleton<GameDB>.Instance.GetData(item.I_OptionID, out itemOptionData))
								{
									// The checks run in order, so an option with both WpnDPS and
									// AddDefense above zero is labelled with the DPS text.
									if (itemOptionData.WpnDPS > 0)
									{
										statName.text = AbstractSingleton<GameDB>.Instance.GetText(4109);
										statValue.text = UpdateValueAndType(statIcon, mainStat, _itemOptionType);
									}
									else if (itemOptionData.AddDefense > 0)
									{
										statName.text = AbstractSingleton<GameDB>.Instance.GetText(4110);
										statValue.text = UpdateValueAndType(statIcon, mainStat, _itemOptionType);
									}
									else if (itemOptionData.AddMaxHP > 0)
									{
										statName.text = AbstractSingleton<GameDB>.Instance.GetText(4111);
										statValue.text = UpdateValueAndType(statIcon, mainStat, _itemOptionType);
									}
								}
							}
						}
 					}
				}
			}


			//gem 이벤트
			if (_shopData.ItemType == 17) 
			{
				// The gem bonus shows only when the network layer holds an event result and that
				// result contains a gem bonus reward.
				EventActiveListCommand.EventListResult dataResult = Network.Instance.GetGemBonus();
				if(dataResult != null)
				{
					EventActiveListCommand.EventRewardResult reward = dataResult.GetGemBonusEvent();

					if(reward != null)
					{
						if(!uiSpriteEffect.gameObject.activeInHierarchy)
						{
							uiSpriteEffect.gameObject.SetActive(true);
						}
						uiSpriteEffect.spriteName = "ncm_event_wanted_icn_reward";

						// The amount comes first, in orange markup; a rewardAmount of 50 gives
						// "[FFA200]50 " followed by the looked-up text.
						uiLabelBonusName.text = string.Format("[FFA200]{0} {1}",reward.rewardAmount
						                                       ,AbstractSingleton<GameDB>.Instance.GetText(22470)
						                                       );
					}
				}

			}

			// ItemType 16 and any ItemValue of zero or less blank the counter; an ItemValue of 3
			// shows "3".
			if (_shopData.ItemType == 16 || _shopData.ItemValue <= 0)
			{
				uiLabelBonus.text = string.Empty;

			}
			else
			{
				uiLabelBonus.text = _shopData.ItemValue.ToString();
			}

			uiLabelPackageName.text = AbstractSingleton<GameDB>.Instance.GetText(_shopData.NameID);

			Color packageNameColor;
			if(PACKAGE_NAME_COLOR.TryGetValue(_shopData.ItemType, out packageNameColor))
				uiLabelPackageName.color = packageNameColor;
			else
				uiLabelPackageName.color = new Color( 255, 255, 255 );

			// Bonus is shown as a percentage; a bonus of zero or less clears all three custom
			// bonus widgets.
			SetCustomBonus(_shopData.Bonus, _shopData.ItemType);
		}


		// This flag turns on the BG_Package background and decides whether TouchProductInfo opens
		// a detail popup.
		bool isPackage = ( _shopData.ItemType == (int)ESHOP_ITEM_TYPE.ePASSPORT
			            || _shopData.ItemType == (int)ESHOP_ITEM_TYPE.ePACKAGE
			            || _shopData.ItemType == (int)ESHOP_ITEM_TYPE.eCHOICE_ITEM
			            || _shopData.ItemType == (int)ESHOP_ITEM_TYPE.ePARTNER
			            || _shopData.ItemType == (int)ESHOP_ITEM_TYPE.eITEM_PRODUCT
			            || _shopData.ItemType == (int)ESHOP_ITEM_TYPE.eSELECT_PRODUCT
			            || _shopData.ItemType == (int)ESHOP_ITEM_TYPE.eWEAPON_PRODUCT
			            || _shopData.ItemType == (int)ESHOP_ITEM_TYPE.eARMOR_PRODUCT
			            || _shopData.ItemType == (int)ESHOP_ITEM_TYPE.eACCESSORIES_PRODUCT);

		BackgroundGameObject(isPackage);

		#region Price Display
		// PriceType 5 shows the row's PriceText in the main price label with no icon and no
		// number. Other types show Price in the extra label, with an icon chosen by PriceType.
		if (_shopData.PriceType == 5)
		{
			// for mileage pay type.
			uiLabelPrice.text = _shopData.PriceText;
			uiLabelPriceExtra.text = string.Empty;
			uiIconPrice.spriteName = string.Empty;
		}
		else
		{
			uiLabelPrice.text = string.Empty;

			if (PACKAGE_PRICE_ATLAS.ContainsKey(_shopData.PriceType))
			{
				uiIconPrice.spriteName = PACKAGE_PRICE_ATLAS[_shopData.PriceType];
			}
			else
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("[ShopUIProductSlot] Invalid Price Type: " + _shopData.PriceType);
			}

			uiLabelPriceExtra.text = _shopData.Price.ToString();
		}
		#endregion

		// Runs last, after the labels and price above are set.
		InitSlot(_shopData, iconAtlas);
	}

	/// <summary>
	/// Picks markup and icon from the stat type. Type 0 gives red text and statIcon20, any type
	/// above 1 gives red text and statIcon19, and a negative type gives blue text and statIcon20.
	/// Type 1 returns an empty string and leaves the icon unchanged. For example, value 120 with
	/// type 2 returns "[FF8B8B]120[-]".
	/// </summary>
	private string UpdateValueAndType(UISprite icon, int _value, int _statType)
	{
		string typeString = string.Empty;
		if (_statType == 0)
		{
			typeString = "[FF8B8B]" + _value + "[-]";
			icon.spriteName = "statIcon20";
		}
		else if (_statType > 1)
		{
			typeString = "[FF8B8B]" + _value + "[-]";
			icon.spriteName = "statIcon19";
		}
		else if (_statType < 1)
		{
			typeString = "[55A7E5]" + _value + "[-]";
			icon.spriteName = "statIcon20";
		}

		return typeString;
	}

	/// <summary>
	/// A bonus of zero or less clears all three bonus widgets without touching the dictionary. A
	/// positive bonus whose _type has no key in CUSTOM_BONUS_SPRITE gets an empty bonus sprite.
	/// </summary>
	private void SetCustomBonus(int _bonus, int _type)
	{
		//보너스 값이 없는 경우 custom 정보를 사용하지 않는다.
		if (_bonus <= 0)
		{
			uiBonusCustom.spriteName = string.Empty;
			uiLabelBonusCustom.text = string.Empty;
			uiLabelBonusTitle.text = string.Empty;
		}
		else
		{
			string bonusSprite;
			// A type with no entry in the table gets an empty bonus sprite.
			uiBonusCustom.spriteName = CUSTOM_BONUS_SPRITE.TryGetValue(_type, out bonusSprite) ? bonusSprite : string.Empty;
			// A bonus of 15 shows as "15%".
			uiLabelBonusCustom.text = string.Format("{0}%", _bonus);
			uiLabelBonusTitle.text = AbstractSingleton<GameDB>.Instance.GetText(27928);
		}
	}

	/// <summary>
	/// If several controllers are set, every one of them receives the stored row.
	/// </summary>
	public void TouchProduct(GameObject sender)
	{
		if (null != mShopUIProductListManager)
		{
			mShopUIProductListManager.TouchProduct(mCurrentShopData);
		}

		if (null != mPackageSalePopupUIControl)
		{
			mPackageSalePopupUIControl.TouchProduct(mCurrentShopData);
		}

		if (null != mLimitedSalePopupUIControl)
		{
			mLimitedSalePopupUIControl.TouchProduct(mCurrentShopData);
		}
	}

	public void TouchProductInfo()
	{
		// Rows that are not packages behave exactly like a plain tap.
		if (!mIsPackage)
		{
            TouchProduct(null);
            return;
        }
        else
        {
            ShopUIControl shopUIControl = AbstractGlobalInstance<ShopUIControl>.GetGlobalInstance();
            if (null != shopUIControl)
            {
                // Each package kind opens its own popup. Passports show their package list when
                // GameDB has one, package and choice items show item details, and partners show
                // partner info. Item and select products list their gacha box item IDs in table
                // order, and equipment products list area items.
                if (mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.ePASSPORT)
                {
                    List<GameDB.ShopPackage> packages;
                    if (AbstractSingleton<GameDB>.Instance.GetShopPackage(mCurrentShopData.ItemID, out packages))
                        shopUIControl.ShowPackagePopup(packages);
                }
                else if (mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.ePACKAGE || mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.eCHOICE_ITEM)
                {
                    shopUIControl.ShowItemDetailPopup(mCurrentShopData.ItemID);
                }
                else if (mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.ePARTNER)
                {
                    shopUIControl.ShowPartnerInfoPopup(mCurrentShopData.ItemID);
                }
                else if (mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.eITEM_PRODUCT || mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.eSELECT_PRODUCT)
                {
                    List<GameDB.Gacha_Box> gachaBoxList;
                    if (AbstractSingleton<GameDB>.Instance.GetData(mCurrentShopData.ItemID, out gachaBoxList))
                    {
                        List<int> result = new List<int>();
                        foreach (GameDB.Gacha_Box iter in gachaBoxList)
                        {
                            result.Add(iter.Item_ID);
                        }
                        // The "[ff0000]" color tag is removed from the product name before it is
                        // used as the popup title.
                        shopUIControl.ShowItemListPopup(result.ToArray(), AbstractSingleton<GameDB>.Instance.GetText(mCurrentShopData.NameID).Replace("[ff0000]", string.Empty));
                    }
				}
                else if (mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.eWEAPON_PRODUCT ||
                                mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.eARMOR_PRODUCT ||
                                mCurrentShopData.ItemType == (int)ESHOP_ITEM_TYPE.eACCESSORIES_PRODUCT)
                {
                    // The item list comes from the area of the player's last stage and is filtered
                    // by the player's class and the product's ItemType.
                    int classID = Network.Instance.GetMyInfo().byClass;
                    int stageID = GameDB.Items_Area.GetStageIDForArea(Network.Instance.GetMyInfo().lastStage);
                    GameDB.Items_Area areaData;
                    AbstractSingleton<GameDB>.Instance.GetData(stageID, out areaData);
                    List<int> listItemID;
                    // A GachaGrade of zero or less keeps the whole list. Otherwise only IDs found
                    // in GameDB with I_Grade at least GachaGrade are kept, so GachaGrade 3 keeps
                    // grades 3 and 4 and drops grade 2.
                    if (mCurrentShopData.GachaGrade <= 0)
                    {
                        listItemID = areaData.GetItemListBy(classID, mCurrentShopData.ItemType);
                    }
                    else
                    {
                        List<int> IdList = areaData.GetItemListBy(classID, mCurrentShopData.ItemType);
                        listItemID = new List<int>();
                        foreach (int iter in IdList)
                        {
                            GameDB.Items data;
                            if (AbstractSingleton<GameDB>.Instance.GetData(iter, out data) == true && data.I_Grade >= mCurrentShopData.GachaGrade)
                            {
                                listItemID.Add(iter);
                            }
                        }
                    }
                    if (listItemID != null)
                    {
                        // Sorts by Compare, so the highest grades come first.
                        listItemID.Sort(Compare);
                        shopUIControl.ShowItemListPopup(listItemID.ToArray(), AbstractSingleton<GameDB>.Instance.GetText(mCurrentShopData.NameID).Replace("[ff0000]", string.Empty));
                    }
                }
            }
        }
	}

	/// <summary>
	/// Sorts higher I_Grade first and breaks ties by ascending I_Type2. Left grade 5 against right
	/// grade 3 gives 3 - 5 = -2, so left comes first. Equal grades with I_Type2 2 against 1 give 1,
	/// so right comes first. An ID with no data, read as ID 0, returns -1.
	/// </summary>
	public int Compare(int _left, int _right)
	{
		GameDB.Items leftdata;
		AbstractSingleton<GameDB>.Instance.GetData(_left, out leftdata);
		GameDB.Items rightdata;
		AbstractSingleton<GameDB>.Instance.GetData(_right, out rightdata);

        if (leftdata.ID == 0 || rightdata.ID == 0)
        {
            return -1;
        }

        int gradeDiff = rightdata.I_Grade - leftdata.I_Grade;
		if (gradeDiff == 0)
		{
			gradeDiff = leftdata.I_Type2 - rightdata.I_Type2;
		}
		return gradeDiff;
	}

	public void BackgroundGameObject(bool _bSetActive)
	{
		// Stored here, so TouchProductInfo follows whatever the last Show call decided.
		mIsPackage = _bSetActive;

		// The drag camera is wired only when a list manager is present. The component is added at
		// most once, and an existing draggableCamera is never replaced.
		if (null != mShopUIProductListManager)
		{
			UIDragCamera camera = uiDragCameraRoot.GetComponent<UIDragCamera>();
			if (null == camera)
			{
				camera = uiDragCameraRoot.AddComponent<UIDragCamera>();
			}

			if (null == camera.draggableCamera)
			{
				camera.draggableCamera = mShopUIProductListManager.GetDragger();
			}
		}

		// The background, which also carries the drag camera, is active only for package rows.
		if (uiDragCameraRoot.activeInHierarchy != _bSetActive)
			uiDragCameraRoot.SetActive(_bSetActive);
	}

	public void ForceInitSlot()
	{
		// Redraws from the stored row and controllers, so it needs an earlier
		// ShowPackageProductSlot call.
		ShowPackageProductSlot(mCurrentShopData,
		                       mShopUIProductListManager,
		                       mPackageSalePopupUIControl,
		                       mLimitedSalePopupUIControl);
	}

	public void PackageLabelsHide()
	{
		foreach(UILabel iter in mListPackageLabels)
		{
			iter.text = string.Empty;
		}
	}

	public void DefaultLabelsHide()
	{
		foreach(UILabel iter in mListDefaultLabels)
		{
			iter.text = string.Empty;
		}

		// Passing -1 takes the bonus-at-or-below-zero path in SetCustomBonus, so the bonus sprite,
		// the bonus percentage and the title are cleared as well.
		SetCustomBonus(-1, -1);
	}

	public void SetDiscountRate(int discountRate)
	{
	}
}
