/*
 * Drives the doctor's plasma production panel. SetDataByDoctorID looks up a doctor, picks the
 * normal or tutorial item list, sorts it with SortItemByPrice and gives each item to the scroll
 * manager through RefreshScrollData. Showing parks Background off screen and sends BeginFadeIn or
 * BeginOn. EndMovingBGForShow re-applies the scroll visibility after a short delay, and
 * EndMovingBGForHide deactivates the panel. Configure.IS_NEW_PRODUCE_UI decides whether the border
 * or the scroll manager is visible, and CloseRootUI is refused while isTutorialPlaying is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlasmaProduceUIControl : AbstractGlobalInstance<PlasmaProduceUIControl>
{
    const string ShowForInvoke_METHOD = "ShowForInvoke";
	

    public UILabel DoctorLevelLabel = null;
    public UILabel DoctorNameLabel = null;
    public PlasmaProduceUIScrollItemManager produceScrollManager = null;
    public GameObject produceScrollBorder = null;
    Color originColorTest = new Color(62 / 255f, 62 / 255f, 62 / 255f);
    Color focusedColorTest = new Color(35 / 255f, 158 / 255f, 253 / 255f);

    public Transform Background = null;

    PlasmaFusionUIControl fusionUI = null;
    bool isTutorial = false;

    /// <summary>
    /// While true, CloseRootUI returns false and leaves the panel open, which also blocks
    /// TouchClose and TouchBlockInputLayer.
    /// </summary>
    public bool isTutorialPlaying = false;

    /// <summary>
    /// Holds the list chosen by SetDataByDoctorID; RefreshScrollData treats a null list as no
    /// items.
    /// </summary>
    List<GameDB.Plasma_Item> itemList = new List<GameDB.Plasma_Item>();

	void Awake() 
    {
        // Exactly one of the border and the scroll manager is active, picked by the same flag;
        // ShowRootUI and ShowForInvoke repeat this toggle.
        produceScrollBorder.SetActive(Configure.IS_NEW_PRODUCE_UI);
        produceScrollManager.gameObject.SetActive(Configure.IS_NEW_PRODUCE_UI == false);
        
        PlasmaFusionUIControl fui = CachedPlasmaFusionUIControl;
    }

    /// <summary>
    /// Looks up the global fusion UI on first use and again whenever the cached reference is null.
    /// </summary>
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

    public void OnEnable()
    {
        // The fade-in action is used only when the new produce UI flag is off; otherwise BeginOn
        // is sent.
        ShowRootUI(Configure.IS_NEW_PRODUCE_UI == false);         
    }


    public bool IsShown()
    {
        return gameObject.activeInHierarchy;
    }

	public void ShowRootUI(bool usingAction)
	{
        // Cancels a delayed ShowForInvoke left from an earlier show so it cannot fire during this
        // one.
        CancelInvoke(ShowForInvoke_METHOD);
        produceScrollBorder.SetActive(Configure.IS_NEW_PRODUCE_UI);
        produceScrollManager.gameObject.SetActive(Configure.IS_NEW_PRODUCE_UI == false);

        Vector3 posHide = new Vector3(-3000, -2000, 0);
        Vector3 posShow = new Vector3(0, 0, 0);

        Background.localPosition = posHide;
        // SendMessage calls BeginFadeIn or BeginOn on each component of this GameObject that
        // defines it.
        gameObject.SendMessage(usingAction ? "BeginFadeIn" : "BeginOn");       
	}

    public void EndMovingBGForShow()
    {
        // 0.75f/2 delays the visibility toggle by 0.375 seconds.
        Invoke(ShowForInvoke_METHOD, 0.75f/2);  
    }

    void ShowForInvoke()
    {
        produceScrollManager.gameObject.SetActive(Configure.IS_NEW_PRODUCE_UI == false);
        produceScrollBorder.SetActive(Configure.IS_NEW_PRODUCE_UI);
    }


    public void EndMovingBGForHide()
    {
        gameObject.SetActive(false);   
    }

    public void RefreshScrollData()
	{
		// Rows are rebuilt from scratch, so the scroll order matches itemList's sorted order.
		produceScrollManager.ClearAllData();
		
        if (itemList != null)
        {
            foreach (GameDB.Plasma_Item item in itemList)
            {
                produceScrollManager.AddPlasmaItemData(item);
            }
        }
		
		produceScrollManager.SetTotalItemNum();
	}

    public void SetSelectOnlyItem(int listID, CallbackHandler handler)
    {
        produceScrollManager.SetSelectOnlyItem(listID, handler);
    }

    public void ResetSelectOnlyItem()
    {
        produceScrollManager.ResetSelectOnlyItem();
    }

    public void BeginOffCallback()
    {
        isTutorial = false;
        ResetSelectOnlyItem();
        AbstractSingleton<MainManager>.Instance.ResetAllTouchableButtons();
    }

	/// <summary>
	/// If the doctor lookup fails, only isTutorial changes; the labels, list and scroll keep their
	/// old contents.
	/// </summary>
	public void SetDataByDoctorID(int doctorID, bool isTutorial_ = false)
	{
        isTutorial = isTutorial_;
        GameDB.Plasma_Doctor doctorInfo;
        if (AbstractSingleton<GameDB>.Instance.GetData(doctorID, out doctorInfo))
		{
            produceScrollManager.doctorID = doctorID;
            itemList = !isTutorial_ ? doctorInfo.itemList : doctorInfo.itemListForTutorial;
			
            DoctorLevelLabel.text = doctorInfo.D_Level.ToString();
            DoctorNameLabel.text = doctorInfo.GetName();      
            
			if (itemList != null)
			{
				itemList.Sort(SortItemByPrice);	
			}
			RefreshScrollData();
		}
	}
	
	/// <summary>
	/// Comparison for List.Sort, where a negative result puts lh first. Price type is checked first
	/// and can decide the order by whether each item is makeable; otherwise equal levels put the
	/// higher ListID first. Across different levels a makeable item goes ahead of one that is not,
	/// and among makeable items the higher level goes first. Example: two makeable items with equal
	/// price types at levels 3 and 5, with lh at 3, reach the last branch; both are makeable, so it
	/// returns 1 and level 5 sorts ahead.
	/// </summary>
	public int SortItemByPrice(GameDB.Plasma_Item lh, GameDB.Plasma_Item rh)
	{
		const int REVERSE = -1;
		
		if (lh.I_PriceType > rh.I_PriceType)
			if (lh.canMake) return REVERSE;
		if (lh.I_PriceType < rh.I_PriceType)
		{
			if (lh.canMake && rh.canMake) return 1;
			if (lh.canMake) return - 1;
		}
		
		if (lh.D_Level == rh.D_Level)
			return (lh.ListID > rh.ListID) ? REVERSE : 1;
		
		if (lh.D_Level > rh.D_Level)
		{
			if (lh.canMake && rh.canMake) return REVERSE;
			if (lh.canMake) return - 1;
            return 1;
		}
		
		if (lh.canMake && rh.canMake) return 1;
		if (lh.canMake) return - 1;
		if (rh.canMake) return 1;
		return - 1;
	}

    /// <summary>
    /// Orders by D_Level from highest to lowest and returns 0 for ties.
    /// </summary>
    public int SortByLevel(GameDB.Plasma_Item lh, GameDB.Plasma_Item rh)
    {
        const int REVERSE = -1;

        if (lh.D_Level == rh.D_Level)
            return 0;

        return (lh.D_Level > rh.D_Level) ? REVERSE : 1;
    }

    public void TouchClose(GameObject sender)
    {
        bool resetFusionUI = CloseRootUI();
    }

    public void TouchBlockInputLayer(GameObject sender)
    {
        TouchClose(null);
    }

    /// <summary>
    /// Does nothing and returns false during a tutorial. Otherwise it closes the fusion UI's doctor
    /// view when resetFusionUI is set, resets the doctor camera and reruns ShowRootUI with the fade
    /// action; with isRightNow it also deactivates the panel at once.
    /// </summary>
    public bool CloseRootUI(bool isRightNow = false, bool resetFusionUI = true)
    {
        if (isTutorialPlaying)
        {
            return false;
        }

        if (resetFusionUI)
        {
            PlasmaFusionUIControl ui = CachedPlasmaFusionUIControl;
            if (fusionUI != null)
            {
                fusionUI.CloseDoctorUI();
            }
        }
        PlasmaFusion.GetGlobalInstance().ResetDoctorCamera(false);
        ShowRootUI(true);

        if (isRightNow)
        {
            gameObject.SetActive(false);
        }
        return true;
    }

    void Update()
    {
    }

    public override bool BackKeyFunction()
    {
        // When CheckDontExecFunction reports true, the back key counts as handled and the base
        // handling is skipped.
        if (CheckDontExecFunction() == true)
        {
            return true;
        }
        
        return base.BackKeyFunction();
    }
}
