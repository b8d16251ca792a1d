/*
 * Supplies skill IDs to the ItemScrollManager on the same object. Callers append IDs with
 * AddOneItem, then call ScrollMangerReady to set the row count. SetData fills a given row's icon
 * from the ID at its index, or leaves it empty when the index is past the list. The selected skill
 * ID is stored so that rows filled later, and the rows already shown, can display the selection
 * mark.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillSettingUIScrollSkillIconManager : MonoBehaviour 
{
	ItemScrollManager _scrollManager;

	int _skillCount;
	int _selectedSkillID;

	List<int> _datas = new List<int>();

	void Awake()
	{
		_scrollManager = GetComponent<ItemScrollManager>();
	}

	public void SetSkillCount( int count)
	{
		_skillCount = count;
	}

	public void AddOneItem( int skillID)
	{
		_datas.Add(skillID);
	}

	public void RemoveAllItem()
	{
		_datas.Clear();
		SetTotalItemNum();
	}

	public void ScrollMangerReady()
	{
		SetTotalItemNum();
	}

	public void SetTotalItemNum( int num = -1)
	{
		// An explicit num wins. Otherwise a nonzero _skillCount fixes the row count. For example,
		// _skillCount 8 with 3 IDs gives 8 rows, and rows 3 to 7 stay empty. With _skillCount 0,
		// the row count is the ID count.
		int totalCount = (-1 == num) ? ((0==_skillCount) ? _datas.Count : _skillCount) : num;
		
		if( null != _scrollManager ) {
			_scrollManager.SetTotalItem( totalCount, false );
		}
	}

	public void SetData( ItemScrollManager.ITEM_DATA itemData)
	{
		if( null != itemData.item ) {
			SkillSettingUIScrollSkillIcon skill = itemData.item.GetComponent<SkillSettingUIScrollSkillIcon>();
			
			if( _datas.Count > itemData.index ) {
				skill.SetData( _datas[itemData.index] );
			}else {
				skill.SetData( 0 );
			}
			// Applied on every fill so each newly filled row matches the stored selection.
			skill.ShowSelectedMark( (0 != skill.skillID && skill.skillID == _selectedSkillID) ? true : false );
		}
	}

	public void ShowSelectedMark( int skillID )
	{
		// Stored first, so rows filled later by SetData get the mark too.
		_selectedSkillID = skillID;
		RefreshSelectedMark();		
	}

	public void RefreshSelectedMark()
	{
		if( null == _scrollManager ) {
			return;
		}
		
		// Only the rows currently shown are updated. Other rows pick up the selection when SetData
		// fills them.
		Dictionary<int, GameObject> shownItem = _scrollManager.GetShownItem();
		
		foreach( KeyValuePair<int, GameObject> key in shownItem) 
		{		
			if( null != key.Value ) {
				SkillSettingUIScrollSkillIcon skill = key.Value.GetComponent<SkillSettingUIScrollSkillIcon>();
				skill.ShowSelectedMark( (0 != skill.skillID && skill.skillID == _selectedSkillID) ? true : false );
			}
		}
	}

	public void HideAllSelectedMark()
	{
		// Only shown rows are cleared. _selectedSkillID is kept, so SetData or RefreshSelectedMark
		// can show the mark again.
		Dictionary<int, GameObject> shownItem = _scrollManager.GetShownItem();
		
		foreach( KeyValuePair<int, GameObject> key in shownItem) 
		{		
			if( null != key.Value ) {
				SkillSettingUIScrollSkillIcon skill = key.Value.GetComponent<SkillSettingUIScrollSkillIcon>();
				skill.ShowSelectedMark(false);
			}
		}
	}

	int _callBackReceiver;

	// Which list this is for the screen: 0 the top (equippable) list, 1 the bottom one.
	public void SetCallBackReceiver( int receiver )
	{
		_callBackReceiver = receiver;
	}
}
