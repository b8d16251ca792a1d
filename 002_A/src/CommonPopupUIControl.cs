/*
 * Drives one reusable modal popup that can be laid out as a yes/no dialog, a one-button notice, a
 * three-button dialog, a variant with a price button, or a charging dialog with pebble and gem
 * price buttons on a second background. A caller runs one of the SetPopup methods, which fill in
 * texts, reset the button defaults, and then size and place the background and buttons through
 * SetPopupHeight and RefreshPopupPos or RefreshPopupPos2. Visibility is separate and is toggled by
 * ShowPopup. Three shared flags, isOnlyOK, isThirdPopup and is2ndPopup, pick the layout and decide
 * how touches close the popup. On close, the result goes by SendMessage to the stored receiver and
 * method, as a bool for the standard layouts or a Currency for the charging one.
 */
using UnityEngine;

public class CommonPopupUIControl : MonoBehaviour
{
	public CommonGUIControl commonGUI;

	public UISprite popupBgSprite;
	public UILabel titleLabel;
	public UISprite contentsCaseSprite;
	public UILabel contentsLabel;

	public UILabel cancleBtnLabel;
	public UISprite cancleBtnSprite;
	public UILabel okBtnLabel;
	public UISprite okBtnSprite;

	public UILabel centerBtnLabel;

	public UILabel gemBtnLabel;
	public UISprite priceIcon;

	public GameObject DimLayer;
	public Transform ButtonNO;
	public Transform ButtonOK;
	public Transform ButtonPrice;
	public Transform ButtonCenter;
	
	public UISprite popupBgSprite2;
	public UILabel titleLabel2;
	public UISprite contentsCaseSprite2;
	public UILabel contentsLabel2;
	public Transform ButtonGem;
	public Transform ButtonPeb;

	/// <summary>
	/// Target of the close notification. ClosePopup and ClosePopup2 send callbackMethod to it, and
	/// nothing is sent when either is null or the method name is empty. CancelPopup and the
	/// BtnCancle path clear it after running a handler, so the message is not sent as well.
	/// </summary>
	private GameObject callbackReceiver = null;
	private string callbackMethod = null;
	/// <summary>
	/// When true, RefreshPopupPos shows only the OK button. This check runs before isThirdPopup, so
	/// it also keeps the price button hidden.
	/// </summary>
	private bool isOnlyOK = false;

	/// <summary>
	/// Lower bound for the contents box height in SetPopupHeight, set once in Awake.
	/// </summary>
	private int contentsLeft = 0;
	/// <summary>
	/// Extra height added to the measured label height in SetPopupHeight; nothing here assigns it,
	/// so it stays 0.
	/// </summary>
	private int contentsTop = 0;
	
	/// <summary>
	/// Empty holder parented under popupBgSprite for caller-supplied contents; destroying it also
	/// destroys those contents.
	/// </summary>
	private GameObject contentsLayer = null;

	
	/// <summary>
	/// Lets a dim-layer touch or the Android back key close the popup. SetDefaultButtonLabel resets
	/// it to false, so SetCanTouchDimLayer must be called after the SetPopup method;
	/// SetPopupForCharging does not reset it.
	/// </summary>
	private bool canTouchDimLayer = false;
	/// <summary>
	/// Marks the charging layout: heights go to RefreshPopupPos2, and buttons and cancels report a
	/// Currency instead of a bool.
	/// </summary>
	private bool is2ndPopup = false;

	/// <summary>
	/// Run with false by CancelPopup before closing; set only by SetPopupForCharging and
	/// SetPopupForJustText, and cleared by the other setup methods.
	/// </summary>
	private CallbackHandler closeButtonCallback = null;
	private CallbackHandler centerButtonCallback = null;

	private bool isThirdPopup = false;

	public void SetCanTouchDimLayer(bool on)
	{
		canTouchDimLayer = on;
	}
		
	void Awake()
	{
		// With contentsTop still 0 here, this sets the contents box minimum to 140.
		contentsLeft = 140 - contentsTop;
	}

	/// <summary>
	/// Re-enables the No, OK and price buttons and the dim layer through MainManager; the center,
	/// pebble and gem buttons are not included.
	/// </summary>
	public void SetTouchable()
	{
		if(ButtonNO != null)
		{

			AbstractSingleton<MainManager>.Instance.SetTouchableButton(ButtonNO.gameObject, true);
		}
		if(ButtonOK != null)
		{
			AbstractSingleton<MainManager>.Instance.SetTouchableButton(ButtonOK.gameObject, true);
		}
		if(ButtonPrice != null)
		{
			AbstractSingleton<MainManager>.Instance.SetTouchableButton(ButtonPrice.gameObject, true);
		}
		if(DimLayer != null)
		{
			AbstractSingleton<MainManager>.Instance.SetTouchableButton(DimLayer, true);
		}
	}

	/// <summary>
	/// Shared reset that most setup methods run before applying their own values, so anything they
	/// set must come after this call. It clears is2ndPopup, isOnlyOK and canTouchDimLayer, hides
	/// the pebble and gem buttons, restores the localized No and OK labels at x = -61 and 61, and
	/// hides the center button.
	/// </summary>
	void SetDefaultButtonLabel()
	{
		is2ndPopup = false;

		if(ButtonPeb != null)
		{
			ButtonPeb.localPosition = InGameUIControl.UI_HIDE_POS;
		}
		
		if(ButtonGem != null)
		{
			ButtonGem.localPosition = InGameUIControl.UI_HIDE_POS;
		}	
		
		this.canTouchDimLayer = false;
		isOnlyOK = false;
		cancleBtnLabel.text = GameDB.GetLocalizedString("btn_no");
		okBtnLabel.text = GameDB.GetLocalizedString("btn_ok");

		Vector3 pos = ButtonNO.localPosition;
		pos.x = -61.0f;
		ButtonNO.localPosition = pos;
		pos = ButtonOK.localPosition;
		pos.x = 61.0f;
		ButtonOK.localPosition = pos;

		AdjustButtonSize();

		if(ButtonCenter != null)
		{
			ButtonCenter.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Chooses button widths from the measured label widths. Both labels start in shrink mode; if
	/// either measures 55 or wider, both switch to clamping with a 108-wide label on a 125-wide
	/// sprite, and otherwise both sprites are 150 wide.
	/// </summary>
	public void AdjustButtonSize()
	{
		okBtnLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
		cancleBtnLabel.overflowMethod = UILabel.Overflow.ShrinkContent;

		if (okBtnLabel.localSize.x >= 55.0f || cancleBtnLabel.localSize.x >= 55.0f)
		{
			okBtnLabel.overflowMethod = UILabel.Overflow.ClampContent;
			okBtnLabel.width = 108;
			okBtnSprite.width = 125;
			cancleBtnLabel.overflowMethod = UILabel.Overflow.ClampContent;
			cancleBtnLabel.width = 108;
			cancleBtnSprite.width = 125;
		}
		else
		{
			okBtnSprite.width = 150;
			cancleBtnSprite.width = 150;
		}
	}
	
	/// <summary>
	/// Replaces the contents holder with a fresh empty object under the background at zero offset
	/// and unit scale. Unity defers Destroy to the end of the frame, so the old holder still exists
	/// alongside the new one for the rest of this frame.
	/// </summary>
	private void CreateContentsLayer()
	{
		if(null != contentsLayer)
		{
			GameObject.Destroy(contentsLayer);
		}
		contentsLayer = new GameObject();
		contentsLayer.transform.parent = popupBgSprite.transform;
		contentsLayer.transform.localPosition = Vector3.zero;
		contentsLayer.transform.localScale = Vector3.one;
		contentsLayer.name = "ContentsLayer";
	}

	/// <summary>
	/// Sets up a standard popup around a caller-built contents transform. The background height is
	/// the given value but at least 240, so 180 becomes 240. Unlike the text variants, it skips
	/// SetPopupHeight and calls RefreshPopupPos directly.
	/// </summary>
	public void SetPopup(string titleText, int popupHeight, Transform contents = null, GameObject callbackReceiver = null, string callbackMethod = null, bool isOnlyOK = false, string gemBtnString = "", Currency currency = Currency.GOLD)
	{
		isThirdPopup = false;

		closeButtonCallback = null;
		centerButtonCallback = null;

		ButtonOK.gameObject.SetActive(true);
		if(ButtonPrice != null)
		{
			ButtonPrice.gameObject.SetActive(false);
		}

		titleLabel.text = titleText;
		popupBgSprite.height = Mathf.Max(popupHeight, 240);
		
		if(null != contents)
		{
			CreateContentsLayer();
			// The contents move under the new holder, so closing or the next setup destroys them
			// along with it.
			contents.parent = contentsLayer.transform;
			contents.localScale = Vector3.one;
			contents.localPosition = Vector3.zero;
		}

		// Must run before the assignments below, since it resets isOnlyOK.
		SetDefaultButtonLabel();

		this.callbackReceiver = callbackReceiver;
		this.callbackMethod = callbackMethod;
		this.isOnlyOK = isOnlyOK;

		// An empty gemBtnString keeps a plain yes/no or OK layout; any text turns on the
		// price-button layout, with an icon chosen by currency.
		if (string.IsNullOrEmpty(gemBtnString))
		{
			if (this.isOnlyOK)
			{
				okBtnLabel.text = GameDB.GetLocalizedString("btn_ok");
			}
			else
			{
				okBtnLabel.text = GameDB.GetLocalizedString("btn_yes");
			}
		}
		else
		{
			isThirdPopup = true;
			if (currency == Currency.TICKET)
			{
				priceIcon.spriteName = "Icon_ticket_big";
			}
			else if (currency == Currency.PEBBLE)
			{
				priceIcon.spriteName = "icon_Pebbles";
			}
			else if (currency == Currency.GEM)
			{
				priceIcon.spriteName = "icon_gem";
			}
			else if (currency == Currency.CostumeCard)
			{
				priceIcon.spriteName = "Icon_costume_token";
			}
			else
			{
				// Currencies without a listed icon, such as the default GOLD, clear the icon
				// sprite.
				priceIcon.spriteName = string.Empty;
			}

			gemBtnLabel.text = gemBtnString;
		}

		contentsCaseSprite.gameObject.SetActive(true);

		RefreshPopupPos();
	}

	/// <summary>
	/// Sets up the charging layout on the second background, with pebble and gem price buttons
	/// whose choice is reported as a Currency. It does not call SetDefaultButtonLabel, so
	/// canTouchDimLayer and isOnlyOK keep their earlier values.
	/// </summary>
	public void SetPopupForCharging(string title, string message, int peb, int gem, GameObject callbackReceiver = null, string callbackMethod = null, string pebBtnString = "", string gemBtnString = "", UIWidget.Pivot pivot = UIWidget.Pivot.Top, CallbackHandler closeButtonHandler = null )
	{
		is2ndPopup = true;
		isThirdPopup = true;

		closeButtonCallback = closeButtonHandler;
		centerButtonCallback = null;

		// A price that Network.CanBuy rejects is wrapped in a red color tag.
		string pebBtnText =	Network.Instance.CanBuy(Currency.PEBBLE, peb) ?	peb.ToString() : "<color=#FF0000FF>" + peb.ToString() + "</color>";
		string gemBtnText = Network.Instance.CanBuy(Currency.GEM, gem) ? gem.ToString() : "<color=#FF0000FF>" + gem.ToString() + "</color>";

		ButtonPeb.FindChild("Title").GetComponent<UILabel>().text = pebBtnText;
		ButtonGem.FindChild("Title").GetComponent<UILabel>().text = gemBtnText;

		ButtonPeb.gameObject.SetActive(true);
		ButtonGem.gameObject.SetActive(true);

		// Only when both prices are positive are the buttons placed side by side at x = -61 and
		// 61. If one price is zero or less, that button is hidden and the other is centered at
		// half the background width. With peb and gem both 0, both are hidden, while a negative
		// gem after a non-positive peb is still centered. RefreshPopupPos2 later replaces the y of
		// -35.
		if (peb <= 0)
		{
			ButtonPeb.localPosition = InGameUIControl.UI_HIDE_POS;
			ButtonGem.localPosition = (gem == 0) ? InGameUIControl.UI_HIDE_POS : new Vector3(popupBgSprite2.width/2, -35, 0);
		}
		else if (gem <= 0)
		{
			ButtonPeb.localPosition = (peb == 0) ? InGameUIControl.UI_HIDE_POS : new Vector3(popupBgSprite2.width / 2, -35, 0);
			ButtonGem.localPosition = InGameUIControl.UI_HIDE_POS;
		}
		else
		{
			ButtonPeb.localPosition = new Vector3(-61, -35, 0);
			ButtonGem.localPosition = new Vector3(61, -35, 0);
		}

		titleLabel2.text = title;
		contentsLabel2.pivot = pivot;
		contentsLabel2.text = message;

		if(null != contentsLayer)
		{
			GameObject.Destroy(contentsLayer);
		}

		this.callbackReceiver = callbackReceiver;
		this.callbackMethod = callbackMethod;

		contentsCaseSprite2.gameObject.SetActive(true);

		// This is also the step that hides the first background and shows the second, through
		// RefreshPopupPos2.
		SetPopupHeight();
	}

	/// <summary>
	/// Sets up a text-only popup whose height follows the message. Custom OK and cancel texts
	/// replace the localized defaults when they are not empty, and CancelPopup runs
	/// closeButtonHandler.
	/// </summary>
	public void SetPopupForJustText(string titleText, string message, bool isOnlyOK, GameObject callbackReceiver = null, string callbackMethod = null, UIWidget.Pivot pivot = UIWidget.Pivot.Top, string okBtnText = "", string cancelBtnText = "" ,CallbackHandler closeButtonHandler = null )
	{
		isThirdPopup = false;

		closeButtonCallback = closeButtonHandler;
		centerButtonCallback = null;

		ButtonOK.gameObject.SetActive(true);    
		if(ButtonPrice != null)
		{
			ButtonPrice.gameObject.SetActive(false);
		}

		AbstractSingleton<Logger>.Instance.DE_LOG("<color=red>button enable=true : SetPopupForJustText</color>");

		titleLabel.text = titleText;
		contentsLabel.pivot = pivot;
		contentsLabel.text = message;
		
		if(null != contentsLayer)
		{
			GameObject.Destroy(contentsLayer);
		}

		SetDefaultButtonLabel();

		this.callbackReceiver = callbackReceiver;
		this.callbackMethod = callbackMethod;
		this.isOnlyOK = isOnlyOK;

		if (this.isOnlyOK)
		{
			okBtnLabel.text = string.IsNullOrEmpty(okBtnText) ? GameDB.GetLocalizedString("btn_ok") : okBtnText;
		}
		else
		{
			okBtnLabel.text = string.IsNullOrEmpty(okBtnText) ? GameDB.GetLocalizedString("btn_yes") : okBtnText;
		}

		cancleBtnLabel.text = string.IsNullOrEmpty(cancelBtnText) ? GameDB.GetLocalizedString("btn_no") : cancelBtnText;

		contentsCaseSprite.gameObject.SetActive(true);

		SetPopupHeight();
		// Runs after SetPopupHeight because RefreshPopupPos sets the button x positions. An OK
		// text longer than 7 characters then spreads the buttons to x = -71 and 71, or centers a
		// lone OK at 0, keeping their y.
		if(!string.IsNullOrEmpty(okBtnText))
		{
			if(okBtnText.Length > 7)
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("<color=red>button enable=true : SetPopupForJustText</color>" + okBtnText);
				Vector3 pos = ButtonNO.localPosition;
				pos.x = -71.0f;
				ButtonNO.localPosition = pos;
				pos = ButtonOK.localPosition;
				if(isOnlyOK)
				{
					pos.x = 0.0f;
				}
				else
				{
					pos.x = 71.0f;
				}
				ButtonOK.localPosition = pos;
				
				AdjustButtonSize();
			}
		}
	}

	/// <summary>
	/// Sets up a yes/no popup with a center button, where a touch on a button named BtnCancle runs
	/// centerButtonHandler with false. The center button is shown only after SetDefaultButtonLabel
	/// has hidden it.
	/// </summary>
	public void SetPopupFor3Buttons(string titleText, string message, GameObject callbackReceiver = null, string callbackMethod = null,string okBtnText = null, string cancelBtnText = null, string centerBtnText = "", CallbackHandler centerButtonHandler = null)
	{
		UIWidget.Pivot pivot = UIWidget.Pivot.Center;
		isThirdPopup = false;

		closeButtonCallback = null;
		centerButtonCallback = centerButtonHandler;

		ButtonOK.gameObject.SetActive(true);    
		if(ButtonPrice != null)
		{
			ButtonPrice.gameObject.SetActive(false);
		}

		AbstractSingleton<Logger>.Instance.DE_LOG("<color=red>button enable=true : 3button</color>");

		titleLabel.text = titleText;
		contentsLabel.pivot = pivot;
		contentsLabel.text = message;
		
		if(null != contentsLayer)
		{
			GameObject.Destroy(contentsLayer);
		}

		SetDefaultButtonLabel();
		if(ButtonCenter != null)
		{
			ButtonCenter.gameObject.SetActive(true);
		}

		this.callbackReceiver = callbackReceiver;
		this.callbackMethod = callbackMethod;
		this.isOnlyOK = false;
		okBtnLabel.text = string.IsNullOrEmpty(okBtnText) ? GameDB.GetLocalizedString("btn_yes") : okBtnText;
		cancleBtnLabel.text = string.IsNullOrEmpty(cancelBtnText) ? GameDB.GetLocalizedString("btn_no") : cancelBtnText;
		if(centerBtnLabel != null)
		{
			centerBtnLabel.text = centerBtnText;
		}

		contentsCaseSprite.gameObject.SetActive(true);

		SetPopupHeight();

		// Overrides the x positions RefreshPopupPos chose, placing No and OK at -71 and 71, while
		// the center button keeps x = 35.
		Vector3 pos = ButtonNO.localPosition;
		pos.x = -71.0f;
		ButtonNO.localPosition = pos;
		pos = ButtonOK.localPosition;
		pos.x = 71.0f;
		ButtonOK.localPosition = pos;

		AdjustButtonSize();
	}

	/// <summary>
	/// Text popup with the price button, whose icon is chosen from currency as in SetPopup. If
	/// isOnlyOK is true, RefreshPopupPos checks it first and the price button stays hidden.
	/// </summary>
	public void SetPopupForJustTextGem(string titleText, string message, bool isOnlyOK, GameObject callbackReceiver = null, string callbackMethod = null, UIWidget.Pivot pivot = UIWidget.Pivot.Top, string gemBtnString = "",Currency currency = Currency.GOLD)
	{
		isThirdPopup = true;

		closeButtonCallback = null;
		centerButtonCallback = null;

		AbstractSingleton<Logger>.Instance.DE_LOG("<color=red>button enable=true : SetPopupForJustText</color>");

		titleLabel.text = titleText;
		contentsLabel.pivot = pivot;
		contentsLabel.text = message;
		
		if(null != contentsLayer)
		{
			GameObject.Destroy(contentsLayer);
		}

		SetDefaultButtonLabel();

		this.callbackReceiver = callbackReceiver;
		this.callbackMethod = callbackMethod;
		this.isOnlyOK = isOnlyOK;

		if (currency == Currency.TICKET)
		{
			priceIcon.spriteName = "Icon_ticket_big";
		}
		else if (currency == Currency.PEBBLE)
		{
			priceIcon.spriteName = "icon_Pebbles";
		}
		else if (currency == Currency.GEM)
		{
			priceIcon.spriteName = "icon_gem";
		}
		else if (currency == Currency.CostumeCard)
		{
			priceIcon.spriteName = "Icon_costume_token";
		}
		else
		{
			priceIcon.spriteName = string.Empty;
		}

		gemBtnLabel.text = gemBtnString;

		contentsCaseSprite.gameObject.SetActive(true);

		SetPopupHeight();
	}

	/// <summary>
	/// Sizes the active background from the measured message label. For example, a label 100 high
	/// gives a background of max(100 + 170, 240) = 270 and a contents box of max(100 + 70, 140) =
	/// 170, while a 30-high label gives 240 and 140. The charging layout uses the second label,
	/// background and case, then RefreshPopupPos2.
	/// </summary>
	private void SetPopupHeight()
	{
		if(is2ndPopup)
		{
			Vector2 localSize = contentsLabel2.localSize;
			int height = (int)localSize.y + this.contentsTop;
			if(popupBgSprite2 != null)
			{
				popupBgSprite2.height = Mathf.Max(height + 170, 240);
			}
			contentsCaseSprite2.height = Mathf.Max((int)localSize.y + 70, contentsLeft);

			RefreshPopupPos2();
		}
		else
		{
			Vector2 localSize = contentsLabel.localSize;

			int height = (int)localSize.y + this.contentsTop;

			popupBgSprite.height = Mathf.Max(height + 170, 240);
			contentsCaseSprite.height = Mathf.Max((int)localSize.y + 70, contentsLeft);

			AbstractSingleton<Logger>.Instance.DE_LOG("<color=yellow>SetPopupHeight : localSize.y[" + localSize.y + "] popupBgSprite.height["+popupBgSprite.height+"] contentsCaseSprite.height["+contentsCaseSprite.height + "] height["+height+"] contentsTop["+this.contentsTop);

			RefreshPopupPos();
		}
	}

	/// <summary>
	/// Shows the second background, hides the first, and moves the pebble and gem buttons to a
	/// shared y below the contents, keeping each one's x. A 270-high background gives y = -(270 -
	/// 120 - 53) = -97.
	/// </summary>
	private void RefreshPopupPos2()
	{
		if(popupBgSprite2 != null)
		{
			// Shifts the background left by half its width and up by half its height, as
			// RefreshPopupPos does for the first background.
			popupBgSprite2.transform.localPosition = new Vector3(-popupBgSprite2.width / 2f, popupBgSprite2.height / 2f, 0);
		}

		int height = 120;

		float btnPosY = -(popupBgSprite2.height - height - 53);

		popupBgSprite.gameObject.SetActive(false);

		if(popupBgSprite2 != null)
		{
			popupBgSprite2.gameObject.SetActive(true);
		}

		if (ButtonPeb != null)
		{
			ButtonPeb.localPosition = new Vector3(ButtonPeb.localPosition.x, btnPosY, 0);
		}
		if (ButtonGem != null)
		{
			ButtonGem.localPosition = new Vector3(ButtonGem.localPosition.x, btnPosY, 0);
		}
	}

	/// <summary>
	/// Shows the first background, hides the second, and places the buttons for the active layout
	/// from the background height; a 240-high background gives y = -(240 - 120 - 50) = -70. The
	/// flags are tested in the order isOnlyOK, isThirdPopup, is2ndPopup.
	/// </summary>
	private void RefreshPopupPos()
	{
		popupBgSprite.gameObject.SetActive(true);
		if(popupBgSprite2 != null)
		{
			popupBgSprite2.gameObject.SetActive(false);
		}

		popupBgSprite.transform.localPosition = new Vector3(-popupBgSprite.width / 2f, popupBgSprite.height / 2f, 0);
		
		int height = 120;
		int marginWidth = 35;
		int gemBtnWidth = 107;
		// btnWidth / 2 is integer division and gives 148, so the default layout places No at 35 -
		// 148 - 107 = -220 and OK at 35 + 148 + 107 = 290.
		int btnWidth = 297;
		
		float btnPosY = -(popupBgSprite.height - height - 50);

		if(this.isOnlyOK)
		{
			ButtonNO.gameObject.SetActive(false);
			ButtonOK.gameObject.SetActive(true);
			if(ButtonPrice != null)
			{
				ButtonPrice.gameObject.SetActive(false);
			}
			if(ButtonPeb != null)
			{
				ButtonPeb.gameObject.SetActive(false);
			}
			if(ButtonGem != null)
			{
				ButtonGem.gameObject.SetActive(false);
			}
			ButtonOK.localPosition = new Vector3(marginWidth, btnPosY, ButtonOK.localPosition.z);
		}
		else if (this.isThirdPopup)
		{
			ButtonNO.gameObject.SetActive(true);
			ButtonOK.gameObject.SetActive(true);
			if(ButtonPrice != null)
			{
				ButtonPrice.gameObject.SetActive(true);
			}
			if(ButtonPeb != null)
			{
				ButtonPeb.gameObject.SetActive(true);
			}
			if(ButtonGem != null)
			{
				ButtonGem.gameObject.SetActive(true);
			}

			// With the extra 30, the No button sits at -250 and the price button at 290; OK is not
			// moved here.
			ButtonNO.localPosition = new Vector3(marginWidth - btnWidth / 2 - gemBtnWidth - 30, btnPosY, ButtonNO.localPosition.z);

			if(ButtonPrice != null)
			{
				ButtonPrice.localPosition = new Vector3(marginWidth + btnWidth / 2 + gemBtnWidth, btnPosY, ButtonPrice.localPosition.z);
			}
		}
		else if (this.is2ndPopup)
		{
			ButtonOK.gameObject.SetActive(true);
			ButtonNO.gameObject.SetActive(false);
			if(ButtonPrice != null)
			{
				ButtonPrice.gameObject.SetActive(true);
			}
			ButtonCenter.gameObject.SetActive(false);
			if(ButtonPeb != null)
			{
				ButtonPeb.gameObject.SetActive(true);
			}
			if(ButtonGem != null)
			{
				ButtonGem.gameObject.SetActive(true);
			}
		}
		else
		{
			ButtonNO.gameObject.SetActive(true); 
			ButtonOK.gameObject.SetActive(true);
			if(ButtonPeb != null)
			{
				ButtonPeb.gameObject.SetActive(false);
			}
			if(ButtonGem != null)
			{
				ButtonGem.gameObject.SetActive(false);
			}

			ButtonNO.localPosition = new Vector3(marginWidth - btnWidth / 2 - gemBtnWidth, btnPosY, ButtonNO.localPosition.z);
			ButtonOK.localPosition = new Vector3(marginWidth + btnWidth / 2 + gemBtnWidth, btnPosY, ButtonOK.localPosition.z);
			if(ButtonPrice != null)
			{
				// Uses a literal 148, equal to btnWidth / 2, so the price button lands on OK's x
				// of 290.
				ButtonPrice.localPosition = new Vector3(marginWidth + 148 + gemBtnWidth, btnPosY, ButtonPrice.localPosition.z);
			}
		}

		// When present, the center button is placed at x = 35 on the button row in every layout.
		if(ButtonCenter != null)
		{
			ButtonCenter.localPosition = new Vector3(marginWidth, btnPosY, ButtonCenter.localPosition.z);
		}
	}

	/// <summary>
	/// Shows or hides the whole popup object. Hiding with commonGUI set notifies it; in every other
	/// case, when the background exists, NGUITools fits a box collider to the background widget,
	/// including when hiding without commonGUI.
	/// </summary>
	public void ShowPopup(bool isShow)
	{
		this.gameObject.SetActive(isShow);
		if (!isShow && commonGUI != null)
		{
			commonGUI.PopupHidden();
		}
		else if (popupBgSprite != null)
		{
			BoxCollider box = NGUITools.AddWidgetCollider(popupBgSprite.gameObject);
		}
	}

	public bool IsShown()
	{
		// True only while this object and all its parents are active.
		return this.gameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// Runs the close handler with false, then clears callbackReceiver so the handler replaces the
	/// SendMessage call instead of adding to it. Without a handler, the stored receiver is notified
	/// as usual.
	/// </summary>
	public void CancelPopup()
	{
		if(closeButtonCallback != null)
		{
			closeButtonCallback.Callback(false);
			callbackReceiver = null;
		}

		if(is2ndPopup)
		{
			// The charging layout reports Currency.NONE for a cancel.
			ClosePopup2(Currency.NONE);
		}
		else
		{
			ClosePopup(false);
		}
	}

	/// <summary>
	/// Routes a touch by the sender's GameObject name, compared case-sensitively. In the charging
	/// layout only BtnPeb, BtnGem and BtnClose do anything, and BtnClose closes without running the
	/// close handler. Otherwise BtnClose cancels, BtnCancle runs the center handler and returns
	/// false, BtnNO or BtnNo return false, and any other name, BtnOk included, returns true.
	/// </summary>
	public void TouchButton(GameObject sender)
	{
		if(is2ndPopup)
		{
			if (sender.name == "BtnPeb")
			{
				ClosePopup2(Currency.PEBBLE);
			}
			if (sender.name == "BtnGem")
			{
				ClosePopup2(Currency.GEM);
			}
			if (sender.name == "BtnClose")
			{
				ClosePopup2(Currency.NONE);
			}
		}
		else
		{
			bool result = true;

			if (sender.name == "BtnClose")
			{
				CancelPopup();
				return;
			}

			if (sender.name == "BtnOk")
			{
			}
			else
			{
				if(sender.name == "BtnCancle")
				{
					// Clearing the receiver after the handler keeps ClosePopup from also sending
					// the callback message.
					if(centerButtonCallback != null)
					{
						centerButtonCallback.Callback(false);
						callbackReceiver = null;
					}

					ClosePopup(false);
					return;
				}
				else if(sender.name == "BtnNO" || sender.name == "BtnNo")
				{
					result = false;
				}
			}
			ClosePopup(result);
		}
	}
	
	/// <summary>
	/// Ignored unless canTouchDimLayer is set. The charging layout cancels through CancelPopup,
	/// while the other layouts close with false directly, so their close handler is not run.
	/// </summary>
	public void TouchDimLayer()
	{
		if (canTouchDimLayer)
		{
			if (is2ndPopup)
			{
				CancelPopup();
			}
			else
			{
				ClosePopup(false);
			}
		}
	}
		
	/// <summary>
	/// Destroys any contents, hides the popup, then sends callbackMethod with the bool result to
	/// the receiver. Hiding comes first, so the handler already sees the popup closed and can set
	/// it up again. Unity's SendMessage logs an error when the receiver has no such method.
	/// </summary>
	public void ClosePopup(bool result)
	{
		if(null != contentsLayer)
		{
			GameObject.Destroy(contentsLayer);
		}

		ShowPopup(false);
		
		if(null != callbackReceiver)
		{
			if(!string.IsNullOrEmpty(callbackMethod))
			{
				callbackReceiver.SendMessage(callbackMethod, result);
			}
		}
	}

	/// <summary>
	/// Same sequence as ClosePopup, but passes the chosen Currency, with NONE meaning cancelled.
	/// </summary>
	public void ClosePopup2(Currency result)
	{
		if(null != contentsLayer)
		{
			GameObject.Destroy(contentsLayer);
		}

		ShowPopup(false);
		
		if(null != callbackReceiver)
		{
			if(!string.IsNullOrEmpty(callbackMethod))
			{
				callbackReceiver.SendMessage(callbackMethod, result);
			}
		}
	}
	
	/// <summary>
	/// The Android back key acts like a dim-layer touch, so it also works only when
	/// canTouchDimLayer is set.
	/// </summary>
	void Update()
	{
		if (IsShown())
		{
			if (InGameUIControl.IsAndroidBackKeyDown())
			{
				TouchDimLayer();
			}

		}
	}
}
