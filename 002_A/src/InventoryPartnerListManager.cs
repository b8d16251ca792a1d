/*
 * Keeps a list of partner records and a matching list of holder objects, one per partner, so the
 * scroll manager and its slot views can show the partners. SetPartnerInfoData appends to both
 * lists together, so an index from the scroll manager refers to the same partner in each. Update
 * spawns a character model into a holder that has none yet, at most one per 0.1-second check, and
 * SetData gives that holder to the visible slot view. Call ScrollMangerReady after all partners
 * are added so the scroll manager gets the final count.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryPartnerListManager : MonoBehaviour
{
	/// <summary>
	/// Minimum gap, in MainManager.GetTime units, between two character-spawning passes in Update.
	/// </summary>
	const float UPDATE_TIME = 0.1f;

	List<Player> listPlayer = new List<Player> ();
	List<SlotInfo> listSlot = new List<SlotInfo> ();
	float elapsedTime;
	ItemScrollManager mngItemScroll;

	private sealed class SlotInfo
	{
		public GameObject obj;
		public Player playerInfo;
		/// <summary>
		/// Set once Update has spawned a model under obj; nothing clears it again.
		/// </summary>
		public bool loaded;

		public SlotInfo( GameObject initObj, Player initPlayerInfo )
		{
			obj = initObj;
			playerInfo = initPlayerInfo;
			loaded = false;
		}
	}

	void Awake()
	{
		mngItemScroll = GetComponent<ItemScrollManager>();
	}

	public void SetPartnerInfoData( Player initInfo )
	{
		listPlayer.Add( initInfo );

		// create slot object
		GameObject slot = new GameObject("Slot");
		slot.transform.parent = this.transform;
		slot.transform.localPosition = new Vector3(0,0,-1);

		bool isCarsEG = false;
		if( UIMakeHatcheryCharacters.IsEnableCarsEG() == true ){
			isCarsEG = GSGame.Instance.EnableCarsEG(initInfo);
		}
		// The holder is hidden unless the feature check passes for this partner, but it is still
		// added so the two lists stay the same length.
		slot.SetActive( isCarsEG == true );

		listSlot.Add( new SlotInfo( slot, initInfo ) );
	}

	// Resource Release when Destroy Partner info.
	public void DestoryPartner()
	{
		listPlayer.Clear();

		foreach( SlotInfo info in listSlot )
		{
			if( info.obj )
			{
				GameObject.Destroy( info.obj );
			}
		}
		// Only the holders are destroyed here; the player records are just dropped from the list.
		listSlot.Clear();
	}
	
	public void SetTotalItemNum( int num )
	{
		bool isCarsEG = false;
		if( UIMakeHatcheryCharacters.IsEnableCarsEG() == true ){
			isCarsEG = true;
		}
		mngItemScroll.SetTotalItem( num, isCarsEG == true );
	}

	public void ScrollMangerReady()
	{
		SetTotalItemNum( listPlayer.Count );
	}
	
	public void SetData( ItemScrollManager.ITEM_DATA itemData )
	{
		if( itemData.item != null )
		{
			InventoryPartnerSlot partnerSlot = itemData.item.GetComponent<InventoryPartnerSlot>();
			// itemData.index must be less than listSlot.Count, or the list lookup throws.
			GameObject charPos = listSlot[itemData.index].obj;

			bool isCarsEG = false;
			if( UIMakeHatcheryCharacters.IsEnableCarsEG() == true ){
				isCarsEG = GSGame.Instance.EnableCarsEG(listPlayer[itemData.index] );
			}
			charPos.SetActive( isCarsEG == true );

			partnerSlot.SetData( listPlayer[itemData.index], charPos );
		}
	}

	void Update()
	{
		// 0.1초 단위로 캐릭터의 로딩을 체크합니다.
		float now = AbstractSingleton<MainManager>.Instance.GetTime();
		
		// Example: with elapsedTime at 1.00, a frame at 1.05 does nothing and a frame at 1.11
		// spawns at most one model and moves elapsedTime to 1.11.
		if( now - elapsedTime > UPDATE_TIME )
		{
			elapsedTime = now;
			foreach( SlotInfo info in listSlot )
			{
				if( info.loaded == false )
				{
					GameObject obj = MainManager.GenerateCharacter( StringKey.PREFAB_UI_PARTNER_MENU_CHARACTER, info.playerInfo);
					// The model goes under the holder with an identity local transform, so it
					// follows wherever SetData later moves the holder.
					obj.transform.parent = info.obj.transform;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;

					info.loaded = true;
					break; // 한프레임에 하나씩만 로딩이 되게 하자…
				}
			}
		}
	}
}
