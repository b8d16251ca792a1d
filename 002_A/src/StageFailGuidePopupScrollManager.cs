/*
 * Holds the guides for the stage-fail popup's ItemScrollManager. AddOneItem appends guides, and
 * ScrollMangerReady sets the row count to the list size. SetData fills a row from the guide at its
 * index. RemoveAllItem empties the list, sets zero rows and resets the scroll position.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageFailGuidePopupScrollManager : MonoBehaviour 
{
	ItemScrollManager _scrollManager;
	List<StageFailGuidePopupUI.StageFailGuide> _guides = new List<StageFailGuidePopupUI.StageFailGuide>();
	
	void Awake()
	{
		_scrollManager = GetComponent<ItemScrollManager>();
	}
	
	public void AddOneItem( StageFailGuidePopupUI.StageFailGuide stageFailGuide)
	{
		_guides.Add(stageFailGuide);
	}

	public void RemoveAllItem()
	{
		_guides.Clear();
		SetTotalItemNum(0);
		_scrollManager.ResetItemScrollPos();
	}
	
	public void ScrollMangerReady()
	{
		SetTotalItemNum();
	}

	public void SetTotalItemNum( int num = -1)
	{
		_scrollManager.SetTotalItem( (-1 == num) ? _guides.Count : num, false );
	}
	
	public void SetData( ItemScrollManager.ITEM_DATA itemData)
	{
		if( null != itemData.item ) {
			StageFailGuidePopupScrollItem item = itemData.item.GetComponent<StageFailGuidePopupScrollItem>();
			// This indexes the list directly, so the row total must not exceed _guides.Count.
			item.SetData( _guides[itemData.index] );
		}
	}
	
	public void TouchMoveUIButton( GameObject sender)
	{
	}
}
