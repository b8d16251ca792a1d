/*
 * Shows another player's profile panel with equipment slots, level, HP, a 3D model, an add-friend
 * button and a close button. Awake builds the item slots and caches the labels, and SetPlayer then
 * fills the slots by equipment slot number and replaces the 3D model. Enabling the object slides
 * the panel in through MoveLayer(true). Closing slides it out, and EndMovingBGForHide then runs
 * the closed callback and deactivates the object. Touching an item opens a detail popup that is
 * built on first use, and the close and block-layer touches dismiss that popup before the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class FriendInfoUIControl : MonoBehaviour 
{
    private CharacterInfoUIControl mCharacterInfoUIControl;

    private Player mPlayer;

    /// <summary>
    /// Transform of the "PanelLayer" child. MoveLayer slides it, and it also holds the root that
    /// the 3D character is parented to.
    /// </summary>
    private Transform mLayerTop;
    private UILabel mLabelLevel;
    private UISprite mHPBarSprite;
    private UILabel mLabelHP;
    private UILabel mPlayerName;
    /// <summary>
    /// Model created by the last SetPlayer call, kept so the next call can destroy it before making
    /// a new one.
    /// </summary>
    private GameObject mPlayer3DObject;
	private Transform mTransformCharacter3D;

    private UI_TweenScaleButton mAddBtn;
    private UI_TweenScaleButton mCloseBtn;

    /// <summary>
    /// Run with false once the hide tween has finished, just before the object is deactivated.
    /// </summary>
    private CallbackHandler mClosedCallback = null;

    /// <summary>
    /// Checked by MoveLayer, which returns at once while it is set; both tween-end handlers clear
    /// it.
    /// </summary>
    private bool mIsMovingBG = false;

    /// <summary>
    /// Maps a CHARACTER_EQUIPMENT value to its slot widget. It is filled once in InitItemSlot, and
    /// each key may appear only once because Dictionary.Add throws on a duplicate.
    /// </summary>
    public Dictionary<int, CommonUIItemSlot> equipmentItemSlot = new Dictionary<int, CommonUIItemSlot>();

    /// <summary>
    /// Created on the first ShowItemDetailPopup call and reused after that, so it stays null until
    /// an item has been touched.
    /// </summary>
    private ItemDetailPopupUIControl mItemDetailPopupUIControl;

    void Awake()     
    {
        // Builds the slot dictionary first, so it is filled before SetPlayer looks up items by
        // slot.
        InitItemSlot();

        mCharacterInfoUIControl = transform.FindChild("CharacterInfoUI").GetComponent<CharacterInfoUIControl>();

        mLayerTop = transform.FindChild("PanelLayer"); 
        // Local "Top" child that holds the level, HP and name labels; it is a different transform
        // from mLayerTop.
        Transform layerTop = transform.FindChild("Top");
        mLabelLevel = layerTop.FindChild("LabelLevel").GetComponent<UILabel>();
        mHPBarSprite = layerTop.FindChild("HPBarSprite").GetComponent<UISprite>();
        mLabelHP = layerTop.FindChild("LabelHP").GetComponent<UILabel>();
        mPlayerName = layerTop.FindChild("PlayerName").GetComponent<UILabel>();
        mTransformCharacter3D = mLayerTop.FindChild("Character3DRoot");
        mPlayerName.text = string.Empty;
        mLabelHP.text = CONSTANTS.ZERO_LABEL;

        mAddBtn = transform.FindChild("BtnAdd").GetComponent<UI_TweenScaleButton>();
        mCloseBtn = transform.FindChild("BtnClose").GetComponent<UI_TweenScaleButton>();

        UILabel labelPrice = transform.FindChild("PanelButton/LabelPrice").GetComponent<UILabel>();
        labelPrice.text = GameDB.Instance.GetString(GameDB.COMMON, 91);
    }

    /// <summary>
    /// Creates one slot widget per equipment type across three panels: four on the left, three on
    /// the right and three in the partner panel, ten in all.
    /// </summary>
    void InitItemSlot()
    {
        // The type array and the label-id array of each panel run in parallel, so index i of one
        // pairs with index i of the other and both must have the same length.
        int[] allSlotTypesLeft = {
            (int)CHARACTER_EQUIPMENT.KNIFE,
            (int)CHARACTER_EQUIPMENT.SHIRT,
            (int)CHARACTER_EQUIPMENT.GLOVE,
            (int)CHARACTER_EQUIPMENT.BOOTS,
        };
        int[] allSlotLabelIdsLeft = {
            GameDB.ITEM_TYPE,
            GameDB.TOP_TYPE,
            GameDB.TOP_TYPE,
            GameDB.BOTTOM_TYPE,
        };

        int[] allSlotTypesRight = {
            (int)CHARACTER_EQUIPMENT.HELMET,
            (int)CHARACTER_EQUIPMENT.PANTS,
            (int)CHARACTER_EQUIPMENT.TATOO,
        };
        int[] allSlotLabelIdsRight = {
            GameDB.HEADGEAR_TYPE,
            GameDB.BOTTOM_TYPE,
            GameDB.TATOO_TYPE,
        };

        int[] allSlotTypesPartner = {
            (int)CHARACTER_EQUIPMENT.PERSONA,
            (int)CHARACTER_EQUIPMENT.COSTUMEITEM,
            (int)CHARACTER_EQUIPMENT.GANGSTERITEM,
        };
        int[] allSlotLabelIdsPartner = {
            GameDB.PERSONA_TYPE,
            GameDB.COSTUMEITEM_TYPE,
            GameDB.GANGSTERITEM_TYPE,
        };
        
        // The prefab is loaded once and then instantiated for every slot.
        GameObject itemSlotPrefab = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject), false, null) as GameObject;
        Transform layerLeft = transform.FindChild("PanelEquipmentArrayLeft");
        Transform layerRight = transform.FindChild("PanelEquipmentArrayRight");
        Transform layerPartner = transform.FindChild("PanelEquipmentArrayPartner");

        // Slot parents are children named by their index. For example, i = 2 finds child "2",
        // labels it with the TOP_TYPE string and registers a GLOVE slot there.
        for (int i = 0; i<allSlotTypesLeft.Length; i++) {
            Transform slotLeftParent = layerLeft.FindChild(i.ToString());
            slotLeftParent.transform.FindChild("Label").GetComponent<UILabel>().text = GameDB.Instance.GetString(GameDB.COMMON, allSlotLabelIdsLeft[i]);
            GameObject slotLeftObj = Instantiate(itemSlotPrefab) as GameObject;
            slotLeftObj.transform.parent = slotLeftParent;
            slotLeftObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            // Every slot in all three panels gets the same 0.6 scale and offset inside its parent.
            slotLeftObj.transform.localPosition = new Vector3(-23f, -18f, 0f);

            CommonUIItemSlot commonItemSlotLeft = slotLeftObj.GetComponent<CommonUIItemSlot>();
            commonItemSlotLeft.SetActiveCashImage(GameDB.NO, GameDB.NO, string.Empty);
            // Touches are routed by method name to TouchItem on this object.
            commonItemSlotLeft.SetOnClickFunction(this.gameObject, "TouchItem", false);
            equipmentItemSlot.Add(allSlotTypesLeft[i], commonItemSlotLeft);
        }

        for (int j = 0; j<allSlotTypesRight.Length; j++) {
            Transform slotRightParent = layerRight.FindChild(j.ToString());
            slotRightParent.transform.FindChild("Label").GetComponent<UILabel>().text = GameDB.Instance.GetString(GameDB.COMMON, allSlotLabelIdsRight[j]);
            GameObject slotRightObj = Instantiate(itemSlotPrefab) as GameObject;
            slotRightObj.transform.parent = slotRightParent;
            slotRightObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            slotRightObj.transform.localPosition = new Vector3(-23f, -18f, 0f);

            CommonUIItemSlot commonItemSlotRight = slotRightObj.GetComponent<CommonUIItemSlot>();
            commonItemSlotRight.SetActiveCashImage(GameDB.NO, GameDB.NO, string.Empty);
            commonItemSlotRight.SetOnClickFunction(this.gameObject, "TouchItem", false);
            equipmentItemSlot.Add(allSlotTypesRight[j], commonItemSlotRight);
        }

        for (int k = 0; k<allSlotTypesPartner.Length; k++) {
            Transform slotPartnerParent = layerPartner.FindChild(k.ToString());
            slotPartnerParent.transform.FindChild("Label").GetComponent<UILabel>().text = GameDB.Instance.GetString(GameDB.COMMON, allSlotLabelIdsPartner[k]);
            GameObject slotPartnerObj = Instantiate(itemSlotPrefab) as GameObject;
            slotPartnerObj.transform.parent = slotPartnerParent;
            slotPartnerObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            slotPartnerObj.transform.localPosition = new Vector3(-23f, -18f, 0f);

            CommonUIItemSlot commonItemSlotPartner = slotPartnerObj.GetComponent<CommonUIItemSlot>();
            commonItemSlotPartner.SetActiveCashImage(GameDB.NO, GameDB.NO, string.Empty);
            commonItemSlotPartner.SetOnClickFunction(this.gameObject, "TouchItem", false);
            equipmentItemSlot.Add(allSlotTypesPartner[k], commonItemSlotPartner);
        }
    }

	public void SetPlayer(Player playerInfo, bool showAddBtn = true)
	{
        // A null player leaves the panel as it was, including the previous model.
        if(null == playerInfo) return;

        // When the button is hidden it is both dimmed and made untouchable; otherwise it is shown
        // normally and touchable.
        this.mAddBtn.SetDimmed(showAddBtn == false);
        this.mAddBtn.EnableTouch(showAddBtn);

		this.mPlayer = playerInfo;
        if(null != playerInfo.items) {
            foreach(CommonItem item in playerInfo.items) {
                // Skips empty entries (itemid 0) and slot numbers at or beyond MAX, and
                // TryGetValue below also skips slot numbers that have no widget.
                if(0 == item.itemid || ((int)CHARACTER_EQUIPMENT.MAX) <= item.slot) continue;

                CommonUIItemSlot commonItemSlot;
                if(this.equipmentItemSlot.TryGetValue(item.slot, out commonItemSlot)) {
                    // The second pass below sets the same slots again, this time with the third
                    // flag false.
                    commonItemSlot.SetItemSlot(item, false, true, false, false, false);
                }
            }
        }

        SetPlayerLevel(playerInfo.level);

        // Clears the cash image on every slot, including slots that this player's items did not
        // fill.
        foreach(KeyValuePair<int, CommonUIItemSlot> kvp in this.equipmentItemSlot) {
            kvp.Value.SetActiveCashImage(GameDB.NO, GameDB.NO, string.Empty);
        }

        AbstractSingleton<Logger>.Instance.DE_LOG("FriendInfoUIControl::SetPlayer itemInfo.count=" + (null != playerInfo.items ? playerInfo.items.Length : 0));
        if (playerInfo.items != null) {
            foreach(CommonItem item in playerInfo.items) {
                if(0 == item.itemid) continue;
                int slot = item.slot;
                // Accepts only slots from KNIFE up to, but not including, MAX.
                if((int)CHARACTER_EQUIPMENT.KNIFE <= slot && slot < (int)CHARACTER_EQUIPMENT.MAX) {
                    CommonUIItemSlot commonItemSlot;
                    if(this.equipmentItemSlot.TryGetValue(slot, out commonItemSlot)) {
                        commonItemSlot.SetItemSlot(item, false, false, false, false, false);
                    }
                }
            }
        }

        // Destroys the old model so that only one model sits under the character root.
        if(null != this.mPlayer3DObject) {
            Destroy(this.mPlayer3DObject);
        }

        // The model is for display only, so its movement component and collider are turned off.
        this.mPlayer3DObject = MainManager.CreateOtherPlayer(playerInfo, false, false, false, true);
        this.mPlayer3DObject.GetComponent<MovableObject>().enabled = false;
        this.mPlayer3DObject.collider.enabled = false;
        this.mPlayer3DObject.transform.parent = this.mTransformCharacter3D;
        this.mPlayer3DObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        this.mPlayer3DObject.transform.localEulerAngles = new Vector3(-25.0f, -25.0f, 0.0f);
        Vector3 resourceScale = this.mPlayer3DObject.GetComponent<AppearanceObject>().GetResourceBody().transform.localScale;
        // Scales the model so that the body's y scale times this factor equals 350. A body y scale
        // of 1.0 gives 350, and 0.5 gives 700.
        float scale = 350.0f / resourceScale[1];
        this.mPlayer3DObject.transform.localScale = new Vector3(scale, scale, scale);
        this.mPlayer3DObject.GetComponent<NetworkObject>().GetLogic().SetIdleDirection(true);

        // Passes both the player data and the new model to the character info panel.
        this.mCharacterInfoUIControl.SetInfo(playerInfo, this.mPlayer3DObject);
	}

    public void SetPlayerLevel(int level)
    {
        // At or above the formula's maximum level, the name label is also set to "MAX".
        this.mLabelLevel.text = level.ToString();

        // max
        if(GameDB.Formula.GetMaxLevel() <= level) {
            this.mPlayerName.text = "MAX";
        }
    }

    public void SetPlayerHP(int currHP, int maxHP)
    {
        // The "current/max" text goes into the mPlayerName label, and the percentage goes into
        // mLabelHP.
        this.mPlayerName.text = string.Format("{0}/{1}", currHP, maxHP);
        // Clamps the ratio to [0,1]. With currHP 5 and maxHP 0 the division gives infinity, which
        // is clamped to 1. With 0/0 it gives NaN, which passes through both Mathf calls unchanged
        // and is caught below.
        float hpRate = Mathf.Min(1.0f, Mathf.Max(0.0f, (float)currHP / (float)maxHP));
        if(float.IsNaN(hpRate)) {
            hpRate = 0.0f;
        }

        // Rounds the percentage up. For example, 37/120 is about 0.308, which becomes 30.8 and
        // shows as 31.
        this.mLabelHP.text = Mathf.CeilToInt(hpRate * 100.0f).ToString();
        this.mHPBarSprite.fillAmount = hpRate;
    }

    public void TouchAddFriend(GameObject sender)
    {
        // Does nothing until SetPlayer has stored a player. Sends the uuid and name with an empty
        // message, and the result arrives in SendRequestCallback.
        if(this.mPlayer != null) {
            Network.Instance.SendFriendRequestAdd(this.mPlayer.uuid, this.mPlayer.playername, string.Empty, new CallbackHandler(this.gameObject, "SendRequestCallback", false));
        }
    }

    public void SendRequestCallback(object data)
    {
        // The result is unboxed as an int. Only RESULT_OK shows a message; any other result shows
        // nothing.
        int nResult = (int)data;
        if (nResult == (int)CommonCommandResult.RESULT_OK)
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetString(GameDB.POPUP, 68), false, CommonGUIControl.MessageBox.TOP_CENTER, null);
        }
    }
    
    public void TouchClose(GameObject sender)
    {
        // Starts closing an open item popup before the panel slides out.
        if(null != this.mItemDetailPopupUIControl) {
            if(this.mItemDetailPopupUIControl.gameObject.activeInHierarchy) {
                CloseItemDetailPopup(null);
            }
        }

		MoveLayer(false);
    }

	public void SetClosedCallback(CallbackHandler closedCallback)
	{
		this.mClosedCallback = closedCallback;
	}

    /// <summary>
    /// Every activation slides the panel in from the hidden position.
    /// </summary>
    void OnEnable()
    {
        MoveLayer(true);
    }

    public void MoveLayer(bool applyMove)
    {
        // While the flag is set, show and hide requests are dropped rather than queued.
        if(this.mIsMovingBG) {
            return;
        }

        float showPos = 250;
        float hidePos = 900;
        float duration = 0.5f;

        // With applyMove true the layer tweens from 900 to 250; with false it tweens from 250 to
        // 900.
        Vector3 startPos = new Vector3(applyMove ? hidePos : showPos, 0, 0);
        Vector3 endPos = new Vector3(applyMove ? showPos : hidePos, 0, 0);
        TweenPosition tweenPos = mLayerTop.GetComponent<TweenPosition>();
        // Resets the tween and places the layer at the start position before setting from and to,
        // so the slide always starts from startPos rather than from wherever the layer currently
        // is.
        tweenPos.Reset();
        mLayerTop.localPosition = startPos;
        tweenPos.to = endPos;
        tweenPos.from = startPos;
        tweenPos.duration = duration;
        tweenPos.enabled = true;
        tweenPos.eventReceiver = this.gameObject;
        tweenPos.method = applyMove ? UITweener.Method.EaseIn : UITweener.Method.EaseOut;
        // Picks which end handler runs, so a finished hide also deactivates the object while a
        // finished show only clears the flag.
        tweenPos.callWhenFinished = applyMove ? "EndMovingBGForShow" : "EndMovingBGForHide";
        tweenPos.Play();

        // Runs on both show and hide, passing along the same applyMove value.
        PartnerUIControl.SetEnableInputFieldForHideLayer(applyMove, this.gameObject);
    }

    public void EndMovingBGForShow()
    {
        this.mIsMovingBG = false;
    }

    public void EndMovingBGForHide()
    {
        // The callback runs before deactivation, while the object is still active.
        if (mClosedCallback != null)
            mClosedCallback.Callback(false);

        this.mIsMovingBG = false;

        // Deactivating the object means that the next activation runs OnEnable again and slides
        // the panel back in.
        gameObject.SetActive(false);
    }

    public bool IsShown()
    {
        return this.gameObject.activeInHierarchy;
    }

    public void TouchItem(GameObject sender)
    {
        // The sender is the touched slot's object; senders without a CommonUIItemSlot are ignored.
        CommonUIItemSlot slot = sender.GetComponent<CommonUIItemSlot>();
        if(null != slot) {
            ShowItemDetailPopup(slot.GetCommonItem());
        }
    }
    
    public void ShowItemDetailPopup(CommonItem item)
    {
        // A null item opens nothing.
        if(null == item) return;
        
        // First use: the popup is placed under "TopPopup", its prefab TweenPosition is turned off
        // and toggle tweens are added. These fade alpha between 0 and 1 and move it between y 0
        // and y -1080, each over 0.5 s. It then starts inactive.
        if(null == this.mItemDetailPopupUIControl) {
            GameObject itemDetailPopupObj = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_INVEN_ITEM_DETAIL_UI, typeof(GameObject), false, null)) as GameObject;

            itemDetailPopupObj.transform.parent = transform.FindChild("TopPopup");
            itemDetailPopupObj.transform.localScale = Vector3.one;
            itemDetailPopupObj.GetComponent<TweenPosition>().enabled = false;
            ToggleTweenAlpha toggleTweenAlpha = itemDetailPopupObj.AddComponent<ToggleTweenAlpha>();
            toggleTweenAlpha.showAlpha = 1.0f;
            toggleTweenAlpha.hideAlpha = 0.0f;
            toggleTweenAlpha.startAlpha = 0.0f;
            toggleTweenAlpha.duration = 0.5f;
            ToggleTweenPosition toggleTweenPos = itemDetailPopupObj.AddComponent<ToggleTweenPosition>();
            toggleTweenPos.showPos = new Vector3(0.0f, 0.0f, 0.0f);
            toggleTweenPos.startPos = new Vector3(0.0f, 0.0f, 0.0f);
            toggleTweenPos.hidePos = new Vector3(0.0f, -1080.0f, 0.0f);
            toggleTweenPos.duration = 0.5f;
            
            this.mItemDetailPopupUIControl = itemDetailPopupObj.GetComponent<ItemDetailPopupUIControl>();
            this.mItemDetailPopupUIControl.SetCloseCallback(new CallbackHandler(this.gameObject, "CloseItemDetailPopup", false));
            
            itemDetailPopupObj.SetActive(false);
        }
        
        // Only animates in when the popup is hidden; if it is already open, only its data is
        // replaced.
        if(false == this.mItemDetailPopupUIControl.gameObject.activeInHierarchy) {
            this.mItemDetailPopupUIControl.gameObject.SetActive(true);
            this.mItemDetailPopupUIControl.GetComponent<ToggleTweenAlpha>().ChangeTo(true, true, null, false);
            this.mItemDetailPopupUIControl.GetComponent<ToggleTweenPosition>().ChangeTo(true, this.gameObject, string.Empty, false);
        }
        
        this.mItemDetailPopupUIControl.SetData(
            item,
            true,
            false,
            true,
            true,
            false
        );
    }
    
    /// <summary>
    /// Also registered as the popup's own close callback. When the position tween finishes,
    /// EndMovingItemDetailPopup deactivates the popup.
    /// </summary>
    public void CloseItemDetailPopup(GameObject sender)
    {
        if(null != this.mItemDetailPopupUIControl) {
            if(this.mItemDetailPopupUIControl.gameObject.activeInHierarchy) {
                this.mItemDetailPopupUIControl.GetComponent<ToggleTweenAlpha>().ChangeTo(false, true, null, false);
                this.mItemDetailPopupUIControl.GetComponent<ToggleTweenPosition>().ChangeTo(false, this.gameObject, "EndMovingItemDetailPopup", false);
            }
        }
    }
    
    public void EndMovingItemDetailPopup()
    {
        if(null != this.mItemDetailPopupUIControl) {
            this.mItemDetailPopupUIControl.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// With the popup open, the first tap only closes the popup, and a later tap closes the whole
    /// panel.
    /// </summary>
    public void TouchBlockLayer(GameObject sender)
    {
        if(null != this.mItemDetailPopupUIControl) {
            if(this.mItemDetailPopupUIControl.gameObject.activeInHierarchy) {
                CloseItemDetailPopup(null);
                return;
            }
        }
        
        TouchClose(null);
    }
}
