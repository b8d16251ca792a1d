/*
 * Plays a mystery box as a timed animation sequence and then reports the end to a listener.
 * ShowItem or ShowMysteryBox maps a drop to an ItemType, fetches or builds a cached box object for
 * it, places it at the local origin and starts NextBoxStepInvoke. NextBoxStepInvoke reschedules
 * itself through Invoke: appear, wait for open, opened, then finished. The current box and the
 * current stage are shared by these calls. FinishedCallback moves the box to the hide position and
 * calls the callback set through SetFinishedCallback.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mystery3DBoxControl : MonoBehaviour
{
    /// <summary>
    /// Method name given to Invoke and CancelInvoke; it must match NextBoxStepInvoke exactly.
    /// </summary>
    private const string NEXT_BOX_STEP_INVOKE = "NextBoxStepInvoke";

    private ItemType                    m_myteryItemType;
    /// <summary>
    /// Stage already played; NextBoxStepInvoke reads it to pick the next animation.
    /// </summary>
    private MysteryAnimStage            m_currentAnimStage;
    private GachaBoxObject              m_currentGachaBoxObject;
    /// <summary>
    /// Stays null until SetFinishedCallback is called; FinishedCallback then only hides the box.
    /// </summary>
    private CallbackHandler             m_finishedCallback = null;
    private Dictionary<ItemType, string> type2BoxPrefabDic = new Dictionary<ItemType, string>();
    /// <summary>
    /// One box instance per ItemType, created on first use and reused afterwards.
    /// </summary>
    private Dictionary<ItemType, GachaBoxObject> loadedGachaBoxObjectDic = new Dictionary<ItemType, GachaBoxObject>();
    /// <summary>
    /// Seconds to stay in each stage before moving on; NONE and FINISHED have no entry.
    /// </summary>
    private Dictionary<MysteryAnimStage, float> stage2DurationDic = new Dictionary<MysteryAnimStage, float>();

    void Awake()
    {
        type2BoxPrefabDic.Add(ItemType.PARTNER, CONSTANTS.PREFAB_MYSTERY_BOX_PARTNER);
        type2BoxPrefabDic.Add(ItemType.ACC,     CONSTANTS.PREFAB_MYSTERY_BOX_ACC);
        type2BoxPrefabDic.Add(ItemType.WEAPON,  CONSTANTS.PREFAB_MYSTERY_BOX_WEAPON);
        // ARMOR and SR_WEAPON share the weapon prefab path.
        type2BoxPrefabDic.Add(ItemType.ARMOR,   CONSTANTS.PREFAB_MYSTERY_BOX_WEAPON);
        type2BoxPrefabDic.Add(ItemType.SR_WEAPON,CONSTANTS.PREFAB_MYSTERY_BOX_WEAPON);

        stage2DurationDic.Add(MysteryAnimStage.APPEAR,          CONSTANTS.MYSTERY_BOX_APEAR_DURATION);
        stage2DurationDic.Add(MysteryAnimStage.WAIT_FOR_OPEN,   CONSTANTS.MYSTERY_BOX_WAIT_FOR_OPEN_DURATION);
        stage2DurationDic.Add(MysteryAnimStage.OPENED,          CONSTANTS.MYSTERY_BOX_OPENED_DURATION);
    }

    /// <summary>
    /// Plays the next stage's animation, records the stage, then schedules itself again after that
    /// stage's duration. From NONE it plays appear and waits the APPEAR duration, then the
    /// wait-for-open duration, then the OPENED duration. The call after that ends the run and
    /// notifies the listener.
    /// </summary>
    private void NextBoxStepInvoke()
    {
        switch (m_currentAnimStage)
        {
            case MysteryAnimStage.NONE:        m_currentGachaBoxObject.PlayAppear();       m_currentAnimStage = MysteryAnimStage.APPEAR;           break;
            case MysteryAnimStage.APPEAR:      m_currentGachaBoxObject.PlayWaitForOpen();  m_currentAnimStage = MysteryAnimStage.WAIT_FOR_OPEN;    break;
            case MysteryAnimStage.WAIT_FOR_OPEN: m_currentGachaBoxObject.PlayOpened();     m_currentAnimStage = MysteryAnimStage.OPENED;           break;
            // Returns early so no further step is scheduled after the sequence ends.
            case MysteryAnimStage.OPENED:      m_currentAnimStage = MysteryAnimStage.FINISHED; CancelInvoke(NEXT_BOX_STEP_INVOKE); FinishedCallback(); return;
        }

        // Drops any pending step, so a restart from ShowMysteryBox leaves only one timer running.
        CancelInvoke(NEXT_BOX_STEP_INVOKE);

        float durationTransform = 0.0f;
        // FINISHED has no duration, so no timer is set if the stage is FINISHED.
        if (true == stage2DurationDic.TryGetValue(m_currentAnimStage, out durationTransform))
        {
            Invoke(NEXT_BOX_STEP_INVOKE, durationTransform);
        }
    }

    public void FinishedCallback()
    {
        HideMysteryBox();

        if (null != m_finishedCallback)
        {
            // The box is hidden before the listener runs.
            m_finishedCallback.Callback(false != CONSTANTS.MYSTERY_BOX_USE_HIDE_POS);
        }
    }

    public void HideMysteryBox()
    {
        if (null != m_currentGachaBoxObject)
        {
            m_currentGachaBoxObject.transform.localPosition = InGameUIControl.UI_HIDE_POS;
        }
    }

    public void SetFinishedCallback(CallbackHandler finishedCallback)
    {
        m_finishedCallback = finishedCallback;
    }

    /// <summary>
    /// Takes a MysteryDropType value as an int. Any value outside the five listed cases ends at
    /// once through FinishedCallback without showing a box.
    /// </summary>
    public void ShowMysteryBox(int itemType)
    {
        m_myteryItemType = ItemType.NONE;
        switch (itemType)
        {
            case (int)MysteryDropType.PARTNER:          m_myteryItemType = ItemType.PARTNER;    break;
            case (int)MysteryDropType.ACC:              m_myteryItemType = ItemType.ACC;        break;
            case (int)MysteryDropType.WEAPON_SPECIAL:   m_myteryItemType = ItemType.WEAPON;     break;
            case (int)MysteryDropType.WEAPON_GEM:       m_myteryItemType = ItemType.WEAPON;     break;
            case (int)MysteryDropType.WEAPON:           m_myteryItemType = ItemType.WEAPON;     break;
        }

        if (ItemType.NONE == m_myteryItemType)
        {
            FinishedCallback();
            return ;
        }

        // Moves the previously shown box away before another box, possibly a different cached one,
        // is placed.
        HideMysteryBox();

        // 캐싱!
        if (false == loadedGachaBoxObjectDic.TryGetValue(m_myteryItemType, out m_currentGachaBoxObject))
        {
            string path;
            if (true == type2BoxPrefabDic.TryGetValue(m_myteryItemType, out path))
            {
                GameObject newGachaBoxNode = Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(path, typeof(GameObject), true, null)) as GameObject;
                // Parenting under this object makes the rotation, scale and later positions local
                // to it.
                newGachaBoxNode.transform.parent         = transform;
                newGachaBoxNode.transform.localEulerAngles = new Vector3(90.0f, 180.0f, 0.0f);
                newGachaBoxNode.transform.localScale       = Vector3.one;

                // The child nodes are switched only when an instance is created; cached instances
                // keep this state.
                if (ItemType.PARTNER == m_myteryItemType)
                {
                    newGachaBoxNode.transform.FindChild(CONSTANTS.GACHA_PARTNER_BUNNY_NODE_NAME).gameObject.SetActive(true);
                    newGachaBoxNode.transform.FindChild(CONSTANTS.SPECIAL_GACHA_CORON_NODE_NAME).gameObject.SetActive(false);
                }
                else if (ItemType.ACC == m_myteryItemType)
                {
                    newGachaBoxNode.transform.FindChild(CONSTANTS.GACHA_PARTNER_BAG_NODE_NAME).gameObject.SetActive(true);
                    newGachaBoxNode.transform.FindChild(CONSTANTS.SPECIAL_GACHA_CORON_NODE_NAME).gameObject.SetActive(false);
                }
                else if (ItemType.WEAPON == m_myteryItemType)
                {
                    newGachaBoxNode.transform.FindChild(CONSTANTS.GACHA_PARTNER_BUNNY_NODE_NAME).gameObject.SetActive(true);
                    newGachaBoxNode.transform.FindChild(CONSTANTS.GACHA_PARTNER_BAG_NODE_NAME).gameObject.SetActive(false);
                }

                // Makes sure the instance has a GachaBoxObject to play the stage animations,
                // adding one if the prefab lacks it.
                GachaBoxObject tempGachaBoxObject = newGachaBoxNode.GetComponent<GachaBoxObject>();
                if (null == tempGachaBoxObject)
                {
                    tempGachaBoxObject = newGachaBoxNode.AddComponent<GachaBoxObject>();
                }

                loadedGachaBoxObjectDic.Add(m_myteryItemType, tempGachaBoxObject);
                m_currentGachaBoxObject = tempGachaBoxObject;
            }
        }

        // Local zero is the visible spot; HideMysteryBox moves the box to the UI hide position
        // instead.
        m_currentGachaBoxObject.transform.localPosition = Vector3.zero; 
        // Resetting to NONE means the sequence always restarts with the appear animation, even
        // when a run is in progress.
        m_currentAnimStage = MysteryAnimStage.NONE;
        NextBoxStepInvoke();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Stages in play order; NextBoxStepInvoke advances through them one per call.
    /// </summary>
    private enum MysteryAnimStage
    {
        NONE            = 0,
        APPEAR          = 1,
        WAIT_FOR_OPEN   = 2,
        OPENED          = 3,
        FINISHED        = 4,
    }

    /// <summary>
    /// Keys for the prefab and cache dictionaries, mapped from drop types in ShowMysteryBox.
    /// </summary>
    private enum ItemType
    {
        NONE        = 0,
        PARTNER     = 1,
        ACC         = 2,
        WEAPON      = 3,
        ARMOR       = 4,
        SR_WEAPON   = 5,
    }

    /// <summary>
    /// The box of what a gacha mail brought: the weapon box for a weapon, the accessory box for
    /// another item, and the partner box for an id the item table does not hold (a partner's).
    /// </summary>
    public void ShowItem(int itemID)
    {
        GameDB.Items item;
        // A failed lookup picks the partner box.
        if (false == AbstractSingleton<GameDB>.Instance.GetData(itemID, out item, false))
        {
            ShowMysteryBox((int)MysteryDropType.PARTNER);
        }
        else if ((int)GameDB.ITEM_SLOT_TYPE.SLOT_SWORD_WEAPON == item.I_Slot_Type)
        {
            ShowMysteryBox((int)MysteryDropType.WEAPON);
        }
        else
        {
            ShowMysteryBox((int)MysteryDropType.ACC);
        }
    }
}
