/*
 * Shows a popup for a newly gained partner or doctor: it loads the character model into a slot,
 * colours the background by grade, fills the description and picks which buy buttons to show.
 * SetPartner and SetDoctor each look up game data, pass the model to SetData, set the rescue mark
 * and then call SetButtonsForBuy. SetData replaces the previous model and replays the firework
 * effect, so the popup can be reused for several characters in turn. Close and shortcut touches
 * are forwarded by SendMessage to the receiver set through SetClosedCallback, and the buy touch
 * goes to the handler given to SetPartner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
    유저가 용병을 얻었을 때 뜨는 다이얼로그 컨트롤
 */

public class GainPartnerPopupControl : MonoBehaviour
{
    public Transform characterSlot;
    public UILabel descLabel;
    public UISprite descBox;
    public UISprite gradeBG;
    public Transform effectSlot;
    public Transform fireworkEffectSlot;

    /// <summary>
    /// Maps grades 0 to 5 to background colours and is filled once in Awake.
    /// </summary>
    Dictionary<int, Color> _gradeColorTable = new Dictionary<int, Color>();


    UISprite _rescueMark;
    /// <summary>
    /// The three button groups are found in Awake, and SetButtonsForBuy switches each one on or
    /// off.
    /// </summary>
    Transform _buyButtonsAtRescued;
    Transform _discountButtonsAtRescued;
    Transform _buyButtonsAtHired;

    /// <summary>
    /// Set on each SetButtonsForBuy call and read by TouchBuyButton to decide whether to close
    /// before buying.
    /// </summary>
    bool _closeAfterBuy = false;
    CallbackHandler _nextBuyHandler;

    /// <summary>
    /// Only one model is kept at a time, and SetData destroys the old one before it stores a new
    /// one.
    /// </summary>
    GameObject _partnerModel;
    GameObject _fireworkEffect;

    /// <summary>
    /// Target and method names for the SendMessage calls made by TouchClose and TouchGoUIButton.
    /// </summary>
    GameObject _cbReceiver;
    string _cbCloseFunction;
    string _cbCloseFunctionGoUI;

    /// <summary>
    /// This instance is destroyed and made again on each ShowFireworkEffect call, while
    /// _fireworkEffect is made once and kept.
    /// </summary>
    GameObject _fireworkPrefab;

    void Awake()
    {
        transform.FindChild("BG/Title").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(1553);

        _gradeColorTable.Add(0, Color.white);
        _gradeColorTable.Add(1, new Color(0, 255/255f, 88/255f));
        _gradeColorTable.Add(2, new Color(0, 135/255f, 255/255f));
        _gradeColorTable.Add(3, new Color(255/255f, 77/255f, 244/255f));
        _gradeColorTable.Add(4, new Color(255/255f, 233/255f, 0/255f));
        _gradeColorTable.Add(5, new Color(255/255f, 0/255f, 0/255f));

        _rescueMark = transform.FindChild("BG/Text2").GetComponent<UISprite>();

        // FindChild may return null here, so every use of these button groups is guarded by a null
        // check.
        _buyButtonsAtHired = transform.FindChild("BuyButtons_Already");

        _buyButtonsAtRescued = transform.FindChild("BuyButtons");
        if (null != _buyButtonsAtRescued)
            _buyButtonsAtRescued.gameObject.SetActive(false);

        _discountButtonsAtRescued = transform.FindChild("DiscountButtons");
        if (null != _discountButtonsAtRescued)
            _discountButtonsAtRescued.gameObject.SetActive(false);
    }

    // 용병 구매 버튼 표시를 설정
    private void SetButtonsForBuy(int originalID, int NextDiscountID, bool closeAfterBuy = true)
    {
        // When NextDiscountID is 0 only the plain buy group is shown, and any other value shows
        // the discount group instead. The hired group shows only when the value equals
        // GOLDEN_PARTNER_ORIGINAL_ID.
        _closeAfterBuy = closeAfterBuy;

        // 기본 버튼 가시성 설정.
        if (null != _buyButtonsAtRescued)
            _buyButtonsAtRescued.gameObject.SetActive(NextDiscountID == 0);
        if (null != _discountButtonsAtRescued)
            _discountButtonsAtRescued.gameObject.SetActive(NextDiscountID != 0);
        if (null != _buyButtonsAtHired)
            _buyButtonsAtHired.gameObject.SetActive(NextDiscountID == CONSTANTS.GOLDEN_PARTNER_ORIGINAL_ID);

        // 원래 상품 의 ID 가 결정된 경우...
        if( 0 != NextDiscountID )
        {
            // 기본 버튼의 텍스트.
            if(null != _buyButtonsAtRescued)
                _buyButtonsAtRescued.FindChild("Text1").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(1556);

            // 첫매 할인 버튼의 텍스트.
            if (null != _discountButtonsAtRescued)
            {
                // 원래 상품의 가격과
                // 할인 상품의 가격을 가져오려는데 말이다... 이거 왜이렇게 복잡하지...
                _discountButtonsAtRescued.FindChild("Text1").GetComponent<UILabel>().text = AbstractSingleton<GameDB>.Instance.GetText(1556);

                GameDB.SShopData originalData;
                if (AbstractSingleton<GameDB>.Instance.GetData(originalID, out originalData))
                {
                    GameDB.SShopData discountData;

                    if (AbstractSingleton<GameDB>.Instance.GetData(NextDiscountID, out discountData))
                    {
                        UISprite currencyIcon = _discountButtonsAtRescued.FindChild("inBuyIcon").GetComponent<UISprite>();
                        // Price types other than 2 and 3 leave the icon with whatever sprite it
                        // already had.
                        if (discountData.PriceType == 2)
                        { 
                            // 2 == Default Currency == Gold.
                            currencyIcon.spriteName = "Icon_Ui_Gold";
                        }
                        else if (discountData.PriceType == 3)
                        {
                            // 3 == 프리미엄 통화.
                            currencyIcon.spriteName = "Icon_Ui_Plasma";
                        }

                        _discountButtonsAtRescued.FindChild("PriceLabel").GetComponent<UILabel>().text = discountData.Price.ToString();


                        // 몇 %나 줄어스는지?
                        int discountAmount = ((originalData.Price - discountData.Price) * 100) / originalData.Price;

                        // 이벤트 끝 간격관련 회색 텍스트로 바뀔 때 광해가능해서 할인율 처리. 2015년 1월 13일.
                        if (discountAmount <= 0)
                        { 
                            // 할인 받지 못하고 있는 상황...! 직전에 받고 있었던 할인율을 그대로 사용.
                            discountAmount = MainManager.Instance.prevDiscountRate;
                        }
                        else
                        { 
                            // 할인을 받고 있는 상황입니다.
                            MainManager.Instance.prevDiscountRate = discountAmount;
                        } // if (discountAmount <= 0)

                        _discountButtonsAtRescued.FindChild("PercentageLabel").GetComponent<UILabel>().text = string.Format(AbstractSingleton<GameDB>.Instance.GetText(1561), discountAmount);
                    }
                }
            } // if (null != _discountButtonsAtRescued)
        } // if( 0 != NextDiscountID )
    }

    void TouchBuyButton()
    {
        // Closing comes first, so the receiver gets the close message before the next-buy handler
        // runs.
        if(true == _closeAfterBuy)
            TouchClose(null);

        if(null != _nextBuyHandler)
            _nextBuyHandler.Callback(true);
    }

    // 등급별 배경 색상을 결정
    Color GetGradeBGColor(int grade)
    {
        Color c;

        // Grades not in the table fall back to grade 1's colour; for example, grade 7 gets the
        // colour stored under key 1.
        if(false == _gradeColorTable.TryGetValue(grade, out c))
            c = _gradeColorTable[1];

        return c;
    }

    // 획득한 용병을 보여준다.
    // closeAfterBuy = 구매시 다이얼로그 를 바로 닫을것 인가를 결정
    // 할인 제도 처리를 위해서 수정.
    // - originalID = 원래 상품의 ID를 지정.
    // - NextDiscountID = 다음 상품의 ID를 지정. 결과적으로 일반 상품은 0으로 지정해주면 되겠다.
    // - 반환값 = 용병 아니팩 빌드 처리가 된 것인가를 돌려준다! 때문에 작게나마 수정도 해야 한다.
    public bool SetPartner(int partnerClassID, bool isRescued, bool upgrade = false, int originalID = 0, int NextDiscountID = 0, CallbackHandler nextBuyHandler = null, bool closeAfterBuy = true)
    {
        // Becomes true only when the partner's status is found and a model is loaded; the button
        // setup further down runs either way.
        bool isAssetBundleBuild = false;

        GameDB.PC_Status status;
        bool findStatus = AbstractSingleton<GameDB>.Instance.GetData(partnerClassID, out status, false);
        if(findStatus)
        {
            isAssetBundleBuild = true;

            string text = System.String.Format(AbstractSingleton<GameDB>.Instance.GetText(396), status.GetUIName(), AbstractSingleton<GameDB>.Instance.GetText(status.ClassDescID));
            GameObject model = MainManager.LoadPartnerModel(status.Resource, true, true);
            AppearanceObject ao = model.GetComponent<AppearanceObject>();
            // Moves every child of the model to the HUD layer so the popup camera draws it.
            if (null != ao)
                ao.SetLayerOnAllChildren(Definitions.ItemPartToInt(ItemPart.HUD), true);

            SetData(model, text, status.Grade);
        }
        else
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING("GainPartner - not found partner[" + partnerClassID);
        }

        // The mark shows only when not upgrading, which is also when its sprite is set.
        _rescueMark.gameObject.SetActive(upgrade == false);

        // The sprite is chosen only when the mark is visible, so in upgrade mode the mark keeps
        // its old sprite but stays hidden.
        if(false == upgrade)
            _rescueMark.spriteName = (isRescued == true) ? CONSTANTS.SPRITE_HIREDMODAL_PARTNER_UI_RESCUED : CONSTANTS.SPRITE_HIREDMODAL_PARTNER_UI_HIRED;      

        SetButtonsForBuy(originalID, NextDiscountID, closeAfterBuy);
        // The handler is stored after the buttons are set, and each call replaces it, so passing
        // null clears it.
        _nextBuyHandler = nextBuyHandler;

        return isAssetBundleBuild;
    }
    
    public bool SetDoctor(int doctorID, bool isRescued)
    {
        bool isAssetBundleBuild = false;

        // A doctorID of zero or below skips the model and text, but the mark and buttons below are
        // still set.
        if (doctorID > 0)
        {
            GameDB.Plasma_Doctor doctor;

            bool findDoctor = AbstractSingleton<GameDB>.Instance.GetData(doctorID, out doctor);
            if (findDoctor)
            {
                isAssetBundleBuild = true;

                string text = AbstractSingleton<GameDB>.Instance.GetText(doctor.DoctorDescID) + "%n" + AbstractSingleton<GameDB>.Instance.GetText(8008);
                GameObject model = MainManager.LoadPartnerModel(doctor.Resource, true, true);
                // Doctors always use grade 1 for the background colour.
                SetData(model, text, 1);
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_WARNING("GainPartner - not found doctor[" + doctorID);
            }
        }

        // Unlike SetPartner, the mark is always shown here.
        _rescueMark.gameObject.SetActive(true);
        _rescueMark.spriteName = (isRescued == true) ? CONSTANTS.SPRITE_HIREDMODAL_PARTNER_UI_RESCUED : CONSTANTS.SPRITE_HIREDMODAL_PARTNER_UI_HIRED;

        // The same ID is passed as both original and next product. When it is nonzero and found,
        // equal prices give a cut of 0, so the label shows the stored prevDiscountRate.
        SetButtonsForBuy(CONSTANTS.GOLDEN_DOCTOR_ORIGINAL_ID, CONSTANTS.GOLDEN_DOCTOR_ORIGINAL_ID);

        return isAssetBundleBuild;
    }

    void SetData(GameObject model, string text, int grade)
    {
        if(null != _partnerModel)
            Destroy(_partnerModel);

        _partnerModel = model;
        model.transform.parent = characterSlot;
        // The model is placed at the slot's origin with no rotation and a uniform scale of 180.
        model.transform.localScale = new Vector3(180, 180, 180);
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;

        gradeBG.color = GetGradeBGColor(grade);

        descLabel.text = text;
        // The box is 30 units taller than the printed text and rounded up; for example, a printed
        // height of 52.4 gives 83.
        descBox.height = Mathf.CeilToInt(30 + descLabel.printedSize.y);

        // The effect is made once and reused on later calls.
        if(null == _fireworkEffect)
        {
            _fireworkEffect = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_GAIN_PARTNER_EFFECT, typeof(GameObject), true, null)) as GameObject;
            _fireworkEffect.transform.parent = effectSlot;
            _fireworkEffect.transform.localScale = Vector3.one;
            _fireworkEffect.transform.localPosition = Vector3.zero;
        }

        // The firework replays each time new data is shown.
        ShowFireworkEffect();
    }

    // 다이얼로그가 닫힐 때 호출될 콜백 메서드 등록.
    public void SetClosedCallback(GameObject receiver, string function)
    {
        _cbReceiver = receiver;
        _cbCloseFunction = function;
    }

    // 닫기버튼 클릭시 콜백
    public void TouchClose(GameObject sender)
    {
        if(null != _cbReceiver)
        {
            if(false == string.IsNullOrEmpty(_cbCloseFunction))
                _cbReceiver.SendMessage(_cbCloseFunction, false, SendMessageOptions.DontRequireReceiver);
        }
    }

    // 바로가기 버튼 클릭시 콜백
    public void TouchGoUIButton(GameObject sender)
    {
        if (null != _cbReceiver)
        { 
            if (false == string.IsNullOrEmpty(_cbCloseFunctionGoUI))
                _cbReceiver.SendMessage(_cbCloseFunctionGoUI, true, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Show(bool show)
    {
        // activeInHierarchy also reflects inactive parents, so this compares the effective state,
        // not the object's own active flag.
        if(gameObject.activeInHierarchy != show)
            gameObject.SetActive(show);
    }

    public bool IsShown()
    {
        return gameObject.activeInHierarchy;
    }

    public void ShowFireworkEffect()
    {
        // Destroys any firework still present so that repeated calls never stack effects.
        if(null != _fireworkPrefab)
            Destroy(_fireworkPrefab);

        AbstractSingleton<Sound>.Instance.PlayEffectSound(null, CONSTANTS.SOUND_ITEM_UPGRADE_END, 1.0f, 1.0f);
        // Instantiated at the world origin, then parented to the slot and reset to its local
        // origin.
        _fireworkPrefab = UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_OPEN_GACHA_EFFECT2, typeof(GameObject), true, null), Vector3.zero, Quaternion.identity) as GameObject;
        _fireworkPrefab.transform.parent = fireworkEffectSlot;
        _fireworkPrefab.transform.localPosition = Vector3.zero;

        BoxEffect test = _fireworkPrefab.AddComponent<BoxEffect>();
        // Gives the BoxEffect a duration of 1.8 seconds.
        test.durationTime = 1.8f;
    }
}
