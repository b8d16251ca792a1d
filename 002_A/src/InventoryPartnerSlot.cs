/*
 * Shows one partner in the scrolled list: a level label, a status sprite, and the character holder
 * passed in by the list manager. Awake finds the label, the sprite and a scene-wide effect object.
 * SetData must run before either touch handler, because both read pPlayerInfo. TouchUseIcon
 * toggles whether the partner is in the formation. When the formation is full, it first makes one
 * busy partner available, then sends every changed partner to Network. OnDisable hides the current
 * model and forgets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryPartnerSlot : MonoBehaviour {

	// Public
	public GameObject charPos;

	// Private
	UILabel lblLv;
	UISprite spStatus;
	Player pPlayerInfo;
	bool isCarsChar;
	GameObject systemCommondObj;
	GameObject characterObj;

	/// <summary>
	/// These lookups run once by name within this slot, so each slot has its own level label and
	/// status sprite.
	/// </summary>
	void Awake()
	{
		// Found by name across the whole scene; every message from the touch handlers is sent to
		// this object.
		systemCommondObj = (GameObject)GameObject.Find(StringKey.OBJECT_SYSTEM_COMMONEFFECT);
		lblLv = NGUITools.FindInParents<UILabel>(FindChildObject(StringKey.PARTNER_LV));
		spStatus = NGUITools.FindInParents<UISprite> (FindChildObject (StringKey.PARTNER_SPRITE));
	}

	private GameObject FindChildObject(string childName)
	{
		// Inactive children are searched too (true); the first child whose name matches wins, and
		// null is returned when none does.
		foreach (Transform t in GetComponentsInChildren<Transform>(true)) {
			if (t.name == childName)
				return t.gameObject;
		}
		return null;
	}

	public void SetData( Player playerInfo, GameObject obj )
	{
		pPlayerInfo = playerInfo;

		if (lblLv != null) {
			lblLv.text = playerInfo.level.ToString();	
		}

		isCarsChar = Definitions.IsCarsCharacterByPlayer( playerInfo );
		// Both sprite names need a Cars character for the sprite to be shown, and only a busy one
		// shows it.
		spStatus.spriteName = (isCarsChar==true)?(StringKey.UI_TEXTURE_MENU_INFORMATION_SELECT_0):(StringKey.UI_TEXTURE_MENU_INFORMATION_MISSING);
		((Component)spStatus).gameObject.SetActive((isCarsChar==true && playerInfo.status == PartnerStatus.INITIAL_PARTNER_BUSY)?(true):(false));

		// 캐릭터 모델 boning
		obj.transform.parent = charPos.transform;
		// Moving the holder under charPos and resetting its local transform puts the model on this
		// slot's anchor.
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		characterObj = obj;
		characterObj.SetActive(true);
	}

	void OnDisable() {
		if( null != characterObj )
			characterObj.SetActive(false);

		// Dropping the reference stops a reused slot from touching the previous partner's model
		// until SetData runs again.
		characterObj = null;
	}

	public void TouchUseIcon()
	{
		if (isCarsChar == true) {

			List<Player> sendPlayers = new List<Player>();

			/* 포메이션에 등록하려하는 파트너의 스테이터스표시를 INITIAL_PARTNER_BUSY 로 바꾼다.*/
			/* 단 파트너의 갯수가 Definitions.MAX_PARTNER_NUM_IN_FORMATION 를 넘으면 가장 처음으로 발견되는 INITIAL_PARTNER_BUSY 을 INITIAL_PARTNER_AVAILABLE로 바꾼다. */
			if(pPlayerInfo.status == PartnerStatus.INITIAL_PARTNER_AVAILABLE){
				Player info = Network.Instance.GetMyInfo();
				int loadedCnt = info.GetTotalSelectedPartners();
				// Example: with the limit at 3 and 3 already selected, the first busy partner
				// becomes available and is sent along with this one, so two players go to the
				// server.
				if(loadedCnt >= Definitions.MAX_PARTNER_NUM_IN_FORMATION){
					foreach(Player each in info.partners){
						if(each.status == PartnerStatus.INITIAL_PARTNER_BUSY){
							each.status = PartnerStatus.INITIAL_PARTNER_AVAILABLE;
							sendPlayers.Add(each);
							break;
						}
					}
					systemCommondObj.SendMessage(StringKey.SE_SYSTEM_COMMONEFFECT_OPEN, InventoryUIControl.RefreshPartnetSlotType.SWAP_FORMATION);
				}
			}

			// Available becomes busy; any other status becomes available.
			pPlayerInfo.status = (pPlayerInfo.status == PartnerStatus.INITIAL_PARTNER_AVAILABLE)?(PartnerStatus.INITIAL_PARTNER_BUSY):(PartnerStatus.INITIAL_PARTNER_AVAILABLE);
			sendPlayers.Add(pPlayerInfo);
			Network.Instance.SendPartnerTeam( sendPlayers );

			//client code
			((Component)spStatus).gameObject.SetActive((pPlayerInfo.status == PartnerStatus.INITIAL_PARTNER_BUSY)?(true):(false));

			LobbyUIControl lobbyControl = AbstractGlobalInstance<LobbyUIControl>.GetGlobalInstance();
			if( lobbyControl )
				lobbyControl.RefreshFreindList();
		}
		else {
			// A non-Cars partner cannot join the formation; the effect object is opened with its
			// record instead.
			systemCommondObj.SendMessage(StringKey.SE_SYSTEM_COMMONEFFECT_OPEN, pPlayerInfo);
		}
	}

	public void TouchSlot()
	{
		// Asks the effect object to open the information view for this slot's partner.
		systemCommondObj.SendMessage(StringKey.SE_SYSTEM_COMMONEFFECT_PARTNER_INFORMATION_OPEN, pPlayerInfo);
	}
}
