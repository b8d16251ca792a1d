/*
 * Shows one producible plasma item in the scroll and runs its production request. SetData fills
 * the row from a plasma item and its item record, and enables the button only for makeable items.
 * TouchProduce sends the make request and opens the current doctor. The popup then waits on two
 * flags: isFinishedAnim, set by MakeActionFinished, and isReceivedResult, set by
 * NetworkMakeItemResult. Each of these methods calls CheckResult, so whichever arrives second
 * shows the completion popup.
 */
using UnityEngine;

public class PlasmaProduceUIScrollItem : MonoBehaviour
{
    const string RESTORE_DOCTOR_ACTION = "RestoreDoctorAction";
    const string MAKE_FINISHED_METHOD = "MakeActionFinished";
    const string NETWORK_MAKE_ITEM_RESULT_METHOD = "NetworkMakeItemResult";

    CommonUIItemSlot itemSlot = null;

    public UILabel LevelLabel = null;
    public UILabel NameLabel = null;
    public UILabel DescLabel = null;
    public UILabel PriceLabel = null;
    public UISprite PriceIcon = null;

    public UILabel ProduceBtnLabel = null;
    public UI_TweenScaleButton ProduceBtnComp = null;
    public GameObject InactiveLayer = null;


    public int doctorID = 0;
    GameDB.Plasma_Item itemInfo;

    PlasmaFusionUIControl fusionUI = null;

    PlasmaProduceUIScrollItemManager checkTouchParent = null;

    /// <summary>
    /// False from an accepted touch until MakeActionFinished runs; while false, further touches
    /// only show a message.
    /// </summary>
    bool isFinishedAnim = true;

    PlasmaFusionItemMakeCommand.PlasmaFusionItemMakeResult itemMakeResult;
    bool isReceivedResult = false;


    void Awake()
    {
        // Places a copy of the slot prefab under the Slot_Pivot child at zero local position and
        // unit scale, and keeps its CommonUIItemSlot.
        GameObject templet = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_ITEM_SLOT, typeof(GameObject)) as GameObject;
        GameObject obj = Instantiate(templet, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.parent = transform.FindChild("Slot_Pivot");
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        itemSlot = obj.GetComponent<CommonUIItemSlot>();

        ProduceBtnLabel.text = AbstractSingleton<GameDB>.Instance.GetText(145);

        PlasmaFusionUIControl ui = CachedPlasmaFusionUIControl;
    }

    PlasmaFusionUIControl CachedPlasmaFusionUIControl
    {
        get
        {
            if (fusionUI == null)
            {
                fusionUI = PlasmaFusionUIControl.GetGlobalInstance();
            }

            return fusionUI;
        }
    }

    /// <summary>
    /// The parent manager is optional; without one, TouchProduce skips its touch check.
    /// </summary>
    public void SetData(GameDB.Plasma_Item plasmaItem, int doctorID, PlasmaProduceUIScrollItemManager checkTouchParent = null)
    {
        this.doctorID = doctorID;
        itemInfo = plasmaItem;
        this.checkTouchParent = checkTouchParent;
        
        GameDB.Items item;
		
        bool ok = AbstractSingleton<GameDB>.Instance.GetData(plasmaItem.Item_ID, out item, true);

        SetData(item, plasmaItem.Item_Value);

        // GOLD maps to the coin sprite and CASH to the cash sprite; any other price type leaves
        // the sprite name empty.
        string priceIcon = string.Empty;
        if (plasmaItem.I_PriceType == (int)Currency.GOLD)
        {
            priceIcon = CONSTANTS.SPRITE_ITEM_COIN; 
        }
        else if (plasmaItem.I_PriceType == (int)Currency.CASH)
        {
            priceIcon = CONSTANTS.SPRITE_ITEM_CASH;
        }

        PriceIcon.spriteName = priceIcon;
        PriceLabel.text = plasmaItem.I_Price.ToString();
        LevelLabel.text = plasmaItem.D_Level.ToString();
        DescLabel.text = AbstractSingleton<GameDB>.Instance.GetText((int)plasmaItem.ItemDescID);
        // An item that cannot be made gets a disabled button and the inactive overlay.
        ProduceBtnComp.EnableTouch(plasmaItem.canMake);
        
        InactiveLayer.SetActive(plasmaItem.canMake ? false : true);
    }

    public void SetData(GameDB.Items itemInfo, int count)
    {
        itemSlot.SetItemSlot(itemInfo, false, count, false, false, false, true, true);
        NameLabel.text = AbstractSingleton<GameDB>.Instance.GetText(itemInfo.ItemNameID);
    }

    public void TouchProduce(GameObject sender)
    {
        if (checkTouchParent != null)
        {
            // itemInfo is passed by ref, so the manager can change this row's stored item; a
            // refusal is only logged.
            if (checkTouchParent.CanTouchItem(ref itemInfo) == false)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Produce Fail & Select Item ListID : " + itemInfo.ListID);
                return;
            }
        }

        if (isFinishedAnim == false)
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessageBox(AbstractSingleton<GameDB>.Instance.GetText((int)896), false, CommonGUIControl.MessageBox.TOP_CENTER);
            return;
        }

        // clientOnly skips the currency check; otherwise the request is sent only when CanBuy
        // accepts the price type and amount.
        if (AbstractSingleton<MainManager>.Instance.clientOnly || Network.Instance.CanBuy((Currency)itemInfo.I_PriceType, itemInfo.I_Price))
        {
            // Both flags are reset so CheckResult waits for a new result and a finished action. A
            // pending MakeActionFinished is cancelled so it cannot mark this request finished, and
            // RestoreDoctorAction is scheduled for 10 seconds later.
            isFinishedAnim = false;
            isReceivedResult = false;
            Invoke(RESTORE_DOCTOR_ACTION, 10.0f);               
            CancelInvoke(MAKE_FINISHED_METHOD);
            CallbackHandler handler = new CallbackHandler(gameObject, NETWORK_MAKE_ITEM_RESULT_METHOD, false);
            // The handler names NetworkMakeItemResult on this GameObject as the reply target;
            // doctorID and Item_Value are narrowed to short for the request.
            Network.Instance.SendItemMake((short)doctorID, itemInfo.Item_ID, (short)itemInfo.Item_Value, handler);

            PlasmaFusionUIControl ui = CachedPlasmaFusionUIControl;
            if (fusionUI != null)
            {
                Doctor doctor = fusionUI.currentUsingDoctor;
                if (doctor != null)
                {
                    doctor.Open(false);
                }
            }			
        }
    }

    void CheckResult()
    {
        // Completion runs only once the action has finished and a result has arrived, or in
        // clientOnly mode without a result.
        if (isFinishedAnim && (isReceivedResult || AbstractSingleton<MainManager>.Instance.clientOnly))
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().HideMessageBox(CommonGUIControl.MessageBox.TOP_CENTER, false);       
			
            CommonItem item = new CommonItem();
            item.itemid = itemMakeResult.itemID;
            item.count = (short)itemInfo.Item_Value;
			
			AbstractSingleton<Logger>.Instance.DE_LOG("Produce Success : [" + item.itemid.ToString());
			
            PlasmaFusionUIControl ui = CachedPlasmaFusionUIControl;
            if (fusionUI != null)
            {
                fusionUI.ShowProduceCompletePopup(item);
            }

            AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_POP, 1.0f);
            // Clearing isReceivedResult means the CheckResult run by the scheduled
            // MakeActionFinished needs a new result, unless clientOnly is set, to show another
            // popup.
            isReceivedResult = false;

            if (fusionUI != null)
            {
                Doctor doctor = fusionUI.currentUsingDoctor;
                if (doctor != null)
                {
                    doctor.MakeItemResultAction(false);
                }
            }

            // 2.0f/3 is about 0.67 seconds.
            Invoke(MAKE_FINISHED_METHOD, 2.0f/3);

            if (checkTouchParent != null)
            {
                checkTouchParent.SetResult();
            }
        }
    }

    /// <summary>
    /// Calls the doctor's Open(false) again; it does nothing when the fusion UI or its current
    /// doctor is missing.
    /// </summary>
    void RestoreDoctorAction()
    {
        PlasmaFusionUIControl ui = CachedPlasmaFusionUIControl;
        if (fusionUI != null)
        {
            Doctor doctor = fusionUI.currentUsingDoctor;
            if (doctor != null)
            {
                doctor.Open(false);
            }
        }
    }

    void MakeActionFinished()
    {
        isFinishedAnim = true;
        CheckResult();
    }

    void NetworkMakeItemResult(System.Object data)
    {
        // A null reply leaves isReceivedResult unchanged, so no popup follows from it.
        if (data == null) return;

        isReceivedResult = true;
        itemMakeResult = (PlasmaFusionItemMakeCommand.PlasmaFusionItemMakeResult)data;
        AbstractSingleton<Logger>.Instance.DE_LOG("Produce Success : [" + itemMakeResult.itemID);

        // Potion data is refreshed before CheckResult may show the popup.
        Network.Instance.GetMyInfo().RefreshUsingPotions();

        CheckResult();
    }
}
