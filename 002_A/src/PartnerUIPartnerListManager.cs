/*
 * Lists partners in an ItemScrollManager on the same object, giving each added partner an inactive
 * placeholder GameObject under this manager. Update fills those placeholders with generated
 * character models, at most one per 0.1 second interval, so a long list is built across many
 * frames rather than at once. A single selection mark is created on first use and reparented under
 * whichever icon is selected, and the viewport camera position at that moment is saved so
 * RestoreViewportCameraPos can put it back. ClearPartnerList destroys the placeholders together
 * with any models inside them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartnerUIPartnerListManager : AbstractGlobalInstance<PartnerUIPartnerListManager>
{
    /// <summary>
    /// Pairs a placeholder object with the partner it will show; loaded turns true once Update has
    /// generated the model into obj.
    /// </summary>
    private sealed class ScrollItemData
    {
        public GameObject obj;
        public Player playerInfo;
        public bool loaded;
        public ScrollItemData(GameObject obj, Player playerInfo)
        {
            this.obj = obj;
            this.playerInfo = playerInfo;
            this.loaded = false;
        }
    }
    /// <summary>
    /// Minimum gap in seconds between two model generations in Update.
    /// </summary>
    private const float LOAD_LIMIT_DT = 0.1f;
    private ItemScrollManager mPartnerScrollList;
    /// <summary>
    /// Time of the last generation as returned by MainManager.GetTime; it starts at 0.
    /// </summary>
    private float mLoadLimitTime;
    private GameObject mSelectionMark;
    private Player mSelectedPartnerInfo;
    /// <summary>
    /// Camera local position saved by SetSelectionMarkPos; it stays Vector3.zero until that method
    /// runs once.
    /// </summary>
    private Vector3 mViewportCameraPos;
    private readonly List<Player> mPartnerList = new List<Player>();
    private readonly List<PartnerUIPartnerListManager.ScrollItemData> mAddedPartnerList = new List<PartnerUIPartnerListManager.ScrollItemData>();
    private void Awake()
    {
        this.mPartnerScrollList = base.GetComponent<ItemScrollManager>();
    }
    public void AddPartner(Player info)
    {
        this.mPartnerList.Add(info);
        // The placeholder starts inactive at the manager's origin and stays empty here; Update
        // adds the model later. The scroll count is not updated by this call.
        GameObject gameObject = new GameObject("partner icon");
        gameObject.transform.parent = base.transform;
        gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        gameObject.SetActive(false);
        this.mAddedPartnerList.Add(new PartnerUIPartnerListManager.ScrollItemData(gameObject, info));
    }
    public void ClearPartnerList()
    {
        this.mPartnerList.Clear();
        this.SetTotalItemNum(0);
        // Destroying a placeholder also destroys any model parented under it. The check relies on
        // Unity's bool conversion, which is false for objects that were already destroyed.
        using (List<PartnerUIPartnerListManager.ScrollItemData>.Enumerator enumerator = this.mAddedPartnerList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                PartnerUIPartnerListManager.ScrollItemData current = enumerator.Current;
                if (current.obj)
                {
                    UnityEngine.Object.Destroy(current.obj);
                }
            }
        }
        this.mAddedPartnerList.Clear();
    }
    public void SetData(ItemScrollManager.ITEM_DATA itemData)
    {
        GameObject item = itemData.item;
        if (null == item)
        {
            return;
        }
    }
    public void ScrollMangerReady()
    {
        this.SetTotalItemNum(this.mPartnerList.Count);
    }
    public void SetTotalItemNum(int num = -1)
    {
        // The default -1 means the current partner count: with 3 partners, SetTotalItemNum() sets
        // 3, while SetTotalItemNum(0) sets 0.
        this.mPartnerScrollList.SetTotalItem((-1 == num) ? this.mPartnerList.Count : num, false);
    }
    public void AddScrollItem(Player info)
    {
    }
    public void SetSelectedPartner(Player info)
    {
    }
    public void SetSelectionMarkPos(Transform parent)
    {
        // The mark is instantiated only on the first call and reused afterwards; each later call
        // just reactivates it and moves it under the new parent.
        if (null == this.mSelectionMark)
        {
            this.mSelectionMark = (UnityEngine.Object.Instantiate(AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_SELECTION_MARK, typeof(GameObject), false, null), Vector3.zero, Quaternion.identity) as GameObject);
            this.mSelectionMark.name = "partner icon_selected";
        }
        this.mSelectionMark.SetActive(true);
        this.mSelectionMark.transform.parent = parent;
        this.mSelectionMark.transform.localScale = Vector3.one;
        this.mSelectionMark.transform.localPosition = new Vector3(-1000f, 0f, 0f);
        // Captured after the mark is placed, so RestoreViewportCameraPos returns the camera to
        // where it was when the selection was made.
        this.mViewportCameraPos = this.mPartnerScrollList.viewportCamera.transform.localPosition;
    }
    public void RestoreViewportCameraPos()
    {
        this.mPartnerScrollList.viewportCamera.transform.localPosition = this.mViewportCameraPos;
    }
    private void Update()
    {
        float time = AbstractSingleton<MainManager>.Instance.GetTime();
        // Throttle: if the last generation was at 2.00, a call at 2.05 returns, and a call at 2.11
        // goes on and records 2.11.
        if (time - this.mLoadLimitTime <= 0.1f)
        {
            return;
        }
        this.mLoadLimitTime = time;
        // Only the first entry that is not yet loaded gets a model before the loop breaks, so N
        // partners need about N intervals to be fully loaded.
        using (List<PartnerUIPartnerListManager.ScrollItemData>.Enumerator enumerator = this.mAddedPartnerList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                PartnerUIPartnerListManager.ScrollItemData current = enumerator.Current;
                if (!current.loaded)
                {
                    GameObject gameObject = MainManager.GenerateCharacter("partner icon", current.playerInfo, false, false);
                    // As a child of the inactive placeholder, the model stays hidden until
                    // something activates that placeholder.
                    gameObject.transform.parent = current.obj.transform;
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localRotation = Quaternion.identity;
                    gameObject.transform.localScale = Vector3.one * 0.95f;
                    current.loaded = true;
                    break;
                }
            }
        }
    }
}
