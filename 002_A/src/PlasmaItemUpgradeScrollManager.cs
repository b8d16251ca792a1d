/*
 * Feeds a list of CommonItem objects into the sibling ItemScrollManager, fills each visible slot
 * when SetData is called for it, and forwards slot taps to the global PlasmaItemUpgradeUIContorl.
 * Callers add items, then call ScrollMangerReady to publish the count, while clearItem empties the
 * list and the count. An optional select-only item limits which slots accept taps and show the
 * guide point, and its handler runs after a forwarded tap.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlasmaItemUpgradeScrollManager : MonoBehaviour
{
	private ItemScrollManager			pmScrollManager;

	private List<CommonItem>			pmItemList = new List<CommonItem>();

	private CommonItem					pmslectOnlyItem = null;

	private CallbackHandler				pmSingleCallbackHandler = null;

	private void		Awake()
	{
		pmScrollManager = GetComponent<ItemScrollManager>();
	}

	public void addItem(CommonItem item)
	{
		pmItemList.Add(item);
	}

	public void			clearItem()
	{
		pmItemList.Clear();
		SetTotalItemNum(0);
	}

	public void			ScrollMangerReady()
	{
		SetTotalItemNum(pmItemList.Count);
	}

	/// <summary>
	/// The default of -1 means the list's current count; clearItem passes 0 explicitly. Nothing
	/// happens if Awake found no ItemScrollManager.
	/// </summary>
	public void			SetTotalItemNum(int num = -1)
	{
		if(pmScrollManager != null)
		{
			pmScrollManager.SetTotalItem((num == -1)?pmItemList.Count:num, true);
		}
	}

	/// <summary>
	/// While an item is set, only slots whose item has the same uuid stay tappable, until
	/// ResetSelectOnlyItem clears it.
	/// </summary>
	public void SetSelectOnlyItem(CommonItem item , CallbackHandler handler)
	{
		pmslectOnlyItem = item;

		pmSingleCallbackHandler = handler;
	}
	public void ResetSelectOnlyItem()
	{
		pmslectOnlyItem = null;
		pmSingleCallbackHandler = null;
	}
	/// <summary>
	/// itemData.index indexes pmItemList, so it must stay below the count last passed to
	/// SetTotalItemNum.
	/// </summary>
	public void	SetData(ItemScrollManager.ITEM_DATA itemData)
	{
		if(null != itemData.item)
		{
			CommonUIItemSlot	itemSlot = itemData.item.GetComponent<CommonUIItemSlot>();
			CommonItem			itemElement = pmItemList[itemData.index];

			itemSlot.SetItemSlot(itemElement , true ,  false, false, true , false);

			// With no select-only item, every slot gets the tap handler. Otherwise only the
			// matching slot gets it and shows the guide point, and all others are made untouchable
			// with the guide point hidden.
			if(null == pmslectOnlyItem || pmslectOnlyItem.uuid == itemElement.uuid)
			{
				itemSlot.SetOnClickFunction(gameObject , "TouchItem" , false);

				if(pmslectOnlyItem != null)
				{
					if(pmslectOnlyItem.uuid == itemElement.uuid)
					{
						AbstractSingleton<Logger>.Instance.DE_LOG("電光を切り替える" + itemSlot.gameObject.GetInstanceID());
						AbstractSingleton<MainManager>.Instance.SetTouchableButton(itemSlot.gameObject ,true);

						GameObject				effectItem = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(true , itemSlot.transform , true );
					}
				}
			}
			else
			{
				AbstractSingleton<Logger>.Instance.DE_LOG("電光を消す" + itemSlot.gameObject.GetInstanceID());

				AbstractSingleton<MainManager>.Instance.SetTouchableButton(itemSlot.gameObject ,false);
				GameObject				effectItem = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowGuidePoint(false , itemSlot.transform , true );
			}


			PlasmaItemUpgradeUIContorl keisyoControl = AbstractGlobalInstance<PlasmaItemUpgradeUIContorl>.GetGlobalInstance();
			
			if(null != keisyoControl)
			{
				// The selection mark shows whether the upgrade UI already holds this item as an
				// ingredient.
				itemSlot.ShowSelectionMart(keisyoControl.IsSelectedIngredient(pmItemList[itemData.index]));
			}
			else
			{
				itemSlot.ShowSelectionMart(false);
			}
		}
		return;
	}

	public void	TouchItem(GameObject sender)
	{
		AbstractSingleton<Logger>.Instance.DE_LOG("タッチ--->"  + sender.name);

		if(null != pmslectOnlyItem)
		{

			{
				// Taps on any other item return here, so neither the forward nor the handler runs.
				if(sender.GetComponent<CommonUIItemSlot>().GetCommonItem().uuid != pmslectOnlyItem.uuid)
				{
					AbstractSingleton<Logger>.Instance.DE_LOG("１タッチ--->" + pmslectOnlyItem.uuid);
					return;
				}
			}

		}

		AbstractGlobalInstance<PlasmaItemUpgradeUIContorl>.GetGlobalInstance().TouchItemList(sender.GetComponent<CommonUIItemSlot>().GetCommonItem() , sender);
		// The handler is called with true only after the tap has been forwarded.
		if(null != pmSingleCallbackHandler)
		{
			pmSingleCallbackHandler.Callback(true);
		}
	}
}
