/*
 * Keeps a character's equipped items per body part and turns them into visible model parts on the
 * AppearanceObject on the same GameObject. Items arrive through SetPC (from a player or a part
 * list), through the inspector test fields via SetTestData, or through PutItem. Each item is
 * stored twice, by part in mPartInfo and by item ID in mPartArray, and each change sends an
 * OnAppearanceChange message. The weapon and its three part slots are drawn together by the
 * parameterless RefreshAppearance, which also picks a set-item effect, while other parts are drawn
 * one at a time. The static RefreshAppearance overloads look up an item's resources in GameDB and
 * apply or hide parts, adding grade, rank and set effects for the weapon.
 */
using System.Collections.Generic;

using UnityEngine;

public class InventoryBox : MonoBehaviour{
	
	/// <summary>
	/// Class index, set only by SetPC(Player); it chooses the default weapon in chkAppearance and
	/// which set effects GetSetItemEffect considers. SetPC(CFusionData) leaves it unchanged.
	/// </summary>
	int mClass;
	CFusionData mpPartList;
	
	/// <summary>
	/// Inspector-edited item IDs read by SetTestData, where 0 means an empty slot; chkAppearance
	/// also writes the weapon and weapon part IDs back into these fields.
	/// </summary>
	public int testWEAPONID;
	public int testWEAPON_PART1ID;
	public int testWEAPON_PART2ID;
	public int testWEAPON_PART3ID;
	public int testSHEILDID;
	public int testGOGGLESID;
	public int testBELTID;
	public int testSHOESID;
	public int testNECKID;
	public int testBRACERID;
	public int testRINGID;
	public int testSUITID;
	public int testHELMETID;
	public int testBACKID;
	public int testAVATARID;
	public int testVEHICLEID;
	public int testITEM_RANK;
	
	/// <summary>
	/// Rank seen on the previous SetTestData call; when testITEM_RANK differs from it, every slot
	/// is rebuilt, not only the slots whose ID changed.
	/// </summary>
	int pre_testITEM_RANK;

	Dictionary<ItemPart, int> _testPartInfo;

	/// <summary>
	/// mPartInfo holds one item per part, and mPartArray indexes the same items by item ID so
	/// GetSetItemEffect can test set membership. PutItem only adds to mPartArray; IDs leave it only
	/// through RemoveItem and the Clear calls in SetPC.
	/// </summary>
	Dictionary<ItemPart, CommonItem>	mPartInfo	= new Dictionary<ItemPart, CommonItem>();
	Dictionary<int, CommonItem>	mPartArray			= new Dictionary<int, CommonItem>();
	
	//-------------------------------------------------------------------------------------------------------------------
	//	public interface functions...
	//-------------------------------------------------------------------------------------------------------------------
	public void SetTestData(){
		if(_testPartInfo == null){	
			_testPartInfo = new Dictionary<ItemPart, int>();
		}
		
		_testPartInfo[ItemPart.WEAPON]		= testWEAPONID;
		_testPartInfo[ItemPart.WEAPON_PART1]		= testWEAPON_PART1ID;
		_testPartInfo[ItemPart.WEAPON_PART2] 	= testWEAPON_PART2ID;
		_testPartInfo[ItemPart.WEAPON_PART3]		= testWEAPON_PART3ID;
		_testPartInfo[ItemPart.SHEILD]		= testSHEILDID;
		_testPartInfo[ItemPart.GOGGLES]		= testGOGGLESID;
		_testPartInfo[ItemPart.BELT]		= testBELTID;
		_testPartInfo[ItemPart.SHOES]		= testSHOESID;
		_testPartInfo[ItemPart.NECK]		= testNECKID;
		_testPartInfo[ItemPart.BRACER]		= testBRACERID;
		_testPartInfo[ItemPart.RING]		= testRINGID;
		_testPartInfo[ItemPart.SUIT]		= testSUITID;
		_testPartInfo[ItemPart.HELMET]		= testHELMETID;
		_testPartInfo[ItemPart.BACK]		= testBACKID;
		_testPartInfo[ItemPart.AVATAR]		= testAVATARID;
		_testPartInfo[ItemPart.VEHICLE]		= testVEHICLEID;
		
		// Drawing is batched: the loop only records whether the weapon group, the avatar part, or
		// both need redrawing, and each is drawn once after the loop.
		bool needType0			= false;
		bool needPartTypeAppear	= false;
		foreach (KeyValuePair<ItemPart, int> pair in _testPartInfo){
			// A slot is rebuilt when the rank changed since the last call or when its stored ID
			// differs from the inspector field, e.g. testBELTID set from 0 to a valid ID.
			if(pre_testITEM_RANK != testITEM_RANK || GetItemID(pair.Key) != pair.Value){
				bool needRefreshAppearance 	= true;
				
				// RemoveItem already hides the part, so an emptied slot needs no redraw.
				if(pair.Value == 0){
					RemoveItem(pair.Key);
					needRefreshAppearance 	= false;
				}else{
					GameDB.Items _item_info;
					if(AbstractSingleton<GameDB>.Instance.GetData(pair.Value, out _item_info) == true){
						// The item is accepted when its slot type is 0 or equals this part. If the
						// lookup fails or the type does not match, the slot keeps its old item,
						// but needRefreshAppearance stays true and the part is still redrawn.
						if(_item_info.I_Slot_Type == 0 ||
						   _item_info.I_Slot_Type == (int)pair.Key)
						{
							CommonItem ass = new CommonItem();
							
							ass.itemid	= pair.Value;
							ass.slot	= (byte)pair.Key;
							ass.rank	= (byte)testITEM_RANK;
							
							// Passing false defers drawing to the batched refresh below.
							PutItem(pair.Key, ass, false);
							needRefreshAppearance 	= true;
						}
					}
				}
				
				if(needRefreshAppearance == true){
					// Parts for which IsPartWithFixedSlot holds trigger the weapon-group refresh;
					// all others trigger a refresh of the AVATAR part only.
					if(Definitions.IsPartWithFixedSlot (pair.Key) == true){
						needType0			= true;
					}else{
						needPartTypeAppear	= true;
					}
				}
			}
		}
		
		if(needType0 == true){
			RefreshAppearance();
		}
		if(needPartTypeAppear == true){
			RefreshAppearance(ItemPart.AVATAR);
		}
		
		// Saved after the loop so a rank change rebuilds every slot within the same call.
		pre_testITEM_RANK = testITEM_RANK;
	}
	
	/// <summary>
	/// Returns 0 for an empty part, the same value SetTestData uses to mean "no item".
	/// </summary>
	public int GetItemID(ItemPart cPart) {
		CommonItem commonItem;
		
		if(mPartInfo.TryGetValue(cPart, out commonItem) == true){
			return commonItem.itemid;
		}
			
		return 0;
	}
	
	public CommonItem GetCommonItem(ItemPart cPart) {
		CommonItem commonItem;
		
		if(mPartInfo.TryGetValue(cPart, out commonItem) == true){
			return commonItem;
		}
			
		return null;
	}
	
	/// <summary>
	/// Passes each equipped item's ID, three option IDs and rank to the parameter, in dictionary
	/// enumeration order.
	/// </summary>
	public void MakeParameter(Parameter param){
		foreach(KeyValuePair<ItemPart, CommonItem> pair in mPartInfo){
			param.SetBasicItem(pair.Value.itemid, pair.Value.part_option1_id, pair.Value.part_option2_id, pair.Value.part_option3_id, pair.Value.rank);
		}
	}
	
	//-------------------------------------------------------------------------------------------------------------------
	//	private member functions...
	//-------------------------------------------------------------------------------------------------------------------
	void chkAppearance(CommonItem[] _lstAppear, bool bUpdateAppearance = true)
	{
		// Stays true unless the list holds a weapon with a nonzero ID; when true, the class's
		// default weapon is equipped below.
		bool chkWeapon	= true;
		
		if(_lstAppear != null){
			foreach (CommonItem _Appear in _lstAppear) {
				if (_Appear.itemid == 0) {
					continue;
				}
				// The weapon's part_id entries go into slots WEAPON_PART1 + i, and the first three
				// are mirrored into the test fields, without drawing.
				if (_Appear.slot == ((int)ItemPart.WEAPON)) {
					chkWeapon = false;
					
					testWEAPONID = _Appear.itemid;
					
					if(_Appear.part_id != null){
						for (int i = 0; i < _Appear.part_id.Length; i++) {
							CommonItem node		= new CommonItem();
							node.itemid		= _Appear.part_id[i];
							node.slot 		= (byte)(((int)ItemPart.WEAPON_PART1) + i);
							
							if(i == 0){
								testWEAPON_PART1ID = node.itemid;
							}else if(i == 1){
								testWEAPON_PART2ID = node.itemid;
							}else if(i == 2){
								testWEAPON_PART3ID = node.itemid;
							}

							PutItem((ItemPart)node.slot, node, false);
						}
					}
				}
				// Items whose slot is at or above LAST are skipped. The weapon itself is stored
				// here as well, and only the AVATAR part is drawn immediately.
				if (_Appear.slot < ((int)ItemPart.LAST)) {
					PutItem((ItemPart)_Appear.slot, _Appear,
					        (bUpdateAppearance && _Appear.slot == (int)ItemPart.AVATAR?true:false));
				}
			}
		}

		if(chkWeapon == true){
			GameDB.PC_Status data;

			// The PutItem below uses its default bUpdateAppearance of true, so the default weapon
			// is drawn at once.
			AbstractSingleton<GameDB>.Instance.GetData(mClass, out data);
			
			CommonItem node			= new CommonItem();
			node.itemid 			= data.DefaultWeaponID;
			node.slot				= (int)ItemPart.WEAPON;
			
			PutItem((ItemPart)node.slot, node);
		}
		
		// The weapon group is drawn last, after all its slots are filled.
		if(bUpdateAppearance == true){
			RefreshAppearance();
		}
	}
	
	/// <summary>
	/// Rebuilds the whole box from a player: both maps are cleared, then face and hair are added
	/// when nonzero, then the item list through chkAppearance.
	/// </summary>
	public void SetPC(Player cPlayer, bool bUpdateAppearance = true){
		mClass 			= cPlayer.byClass;
		
		mPartInfo.Clear();
		mPartArray.Clear();

		//face
		if(cPlayer.face != 0){
			CommonItem node		= new CommonItem();
			node.itemid 		= cPlayer.face;
			node.slot			= (int)ItemPart.FACE;
			
			PutItem((ItemPart)node.slot, node, bUpdateAppearance);
		}
		
		//hair
		if(cPlayer.hair != 0){
			CommonItem node		= new CommonItem();
			node.itemid 		= cPlayer.hair;
			node.slot			= (int)ItemPart.HAIR;
			
			PutItem((ItemPart)node.slot, node, bUpdateAppearance);
		}

		chkAppearance(cPlayer.items, bUpdateAppearance);
	}
	
	/// <summary>
	/// Loads parts from a fusion list without drawing anything; UpdateEquipmentSlot draws them
	/// afterwards. Zero IDs are skipped, and mClass is left unchanged.
	/// </summary>
	public void SetPC(CFusionData cPartList){
		mpPartList = cPartList;
		
		mPartInfo.Clear();
		mPartArray.Clear();

		if(cPartList.partList != null){
			foreach (CommonItem node in cPartList.partList) {
				if (node.itemid == 0) {
					continue;
				}
				ItemPart part 		= (ItemPart)node.slot;
				PutItem(part, node, false);
			}
		}
	}
	
	/// <summary>
	/// Cycles the part to the next item in the column that GameDB.CalculateColumn returns; only
	/// FACE, HAIR and WEAPON are handled, and the weapon column spans both WEAPON and SHEILD slot
	/// types. Example: with column [11, 12, 13], current 12 gives 13 and current 13 wraps to 11. If
	/// the current ID is absent (for example an empty slot, 0), nextItemID stays 0 and nothing
	/// changes; with duplicate matches, the last one wins.
	/// </summary>
	public void PutItem(ItemPart cPart, int nValue){
		int[] slotTypes = null;
		
		if(cPart == ItemPart.FACE){
			slotTypes = new int[]{ (int)ItemPart.FACE };
		}else if(cPart == ItemPart.HAIR){
			slotTypes = new int[]{ (int)ItemPart.HAIR };
		}else if(cPart == ItemPart.WEAPON){
			slotTypes = new int[]{ (int)ItemPart.WEAPON, (int)ItemPart.SHEILD };
		}else{
			return;
		}
		
		int nextItemID		= 0;
		int curItemID		= GetItemID(cPart);
		int[] itemIDs		= AbstractSingleton<GameDB>.Instance.CalculateColumn(slotTypes, nValue);
		
		for (int i = 0; i < itemIDs.Length; i++) {
			if(itemIDs[i] == curItemID) {
				if(i == itemIDs.Length - 1) {
					nextItemID = itemIDs[0];
				}else{
					nextItemID = itemIDs[i + 1];
				}
			}
		}
		
		if(nextItemID != 0){
			CommonItem pc		= new CommonItem();
			pc.itemid			= nextItemID;
			pc.slot				= (byte)cPart;
			
			// Uses the default bUpdateAppearance, so the new item is drawn immediately.
			PutItem(cPart, pc);
		}
	}
	
	/// <summary>
	/// Overwrites the part's entry, sends the change message before any drawing, and then draws
	/// only this part when asked to.
	/// </summary>
	public void PutItem(ItemPart cPart, CommonItem pc, bool bUpdateAppearance = true){
		mPartInfo[cPart] 		= pc;
		mPartArray[pc.itemid] 	= pc;

		AppearanceChange (cPart);
		
		if(bUpdateAppearance == true) {
			RefreshAppearance(cPart);
		}
	}


	//-------------------------------------------------------------------------------------------------------------------
	//	static interface functions...
	//-------------------------------------------------------------------------------------------------------------------
	
	static void RefreshAppearance(GameObject cGameObject, ItemPart cPart, int cItemID, int cClass, bool bUpdateAppear = true, int rank = 0, GameDB.SetItemData setItem=null) {
		AppearanceObject appear = cGameObject.GetComponent<AppearanceObject>();
		
		if(appear == null){
			return;
		}
		
		GameDB.Items cItemData;
		
		bool bFind = false;
		if(AbstractSingleton<GameDB>.Instance.GetData(cItemID,out cItemData)){
			
			if(cItemData.ResourceList != null && cItemData.ResourceList.Length > 0){
				if(cItemData.ResourceList[Definitions.MODEL_TYPE] != string.Empty){
					if(cPart == ItemPart.AVATAR) {
						int nModelIndex = Definitions.MODEL_TYPE;
						
						GameDB.SAppearancePart AppearancePart;
						if(AbstractSingleton<GameDB>.Instance.GetData(cItemData.ResourceList[nModelIndex], out AppearancePart)){
							appear.ApplyResourcePart(AppearancePart, bUpdateAppear);
							bFind = true;
						}
					}else{
						foreach(string sResIndex in cItemData.ResourceList)	{
							GameDB.SAppearancePart AppearancePart;
							if(AbstractSingleton<GameDB>.Instance.GetData(sResIndex, out AppearancePart)){
								if(cPart == ItemPart.WEAPON){
									if(AppearancePart.partName == Definitions.PartToString(cPart) && cItemData.I_Grade >= DEFINE.ITEM_GRADE_4){
										string parent			= null;
										string effectModel		= null;
										
										if(cItemData.Req_Class == CONSTANTS.PC_CLASS_INDEX_FIGHTER)
										{
											parent 		   = DEFINE.RESID_RIGHTHAND;
											
											if(cItemData.I_Grade == DEFINE.ITEM_GRADE_5){
												effectModel	   = CONSTANTS.PREFAB_SWORD_EFFECT_1;
											}else if(cItemData.I_Grade == DEFINE.ITEM_GRADE_7){
												effectModel	   = CONSTANTS.PREFAB_SWORD_EFFECT_2;
											}else if(cItemData.I_Grade == DEFINE.ITEM_GRADE_4){
												effectModel	   = CONSTANTS.PREFAB_SWORD_EFFECT_3;
											}
										}else if(cItemData.Req_Class == CONSTANTS.PC_CLASS_INDEX_GUNNER) {
											parent 		   = DEFINE.RESID_RIGHTHAND;
											
											if(cItemData.I_Grade == DEFINE.ITEM_GRADE_5){
												effectModel	   = CONSTANTS.PREFAB_RIFLE_EFFECT_1;
											}else if(cItemData.I_Grade == DEFINE.ITEM_GRADE_7){
												effectModel	   = CONSTANTS.PREFAB_RIFLE_EFFECT_2;
											}else if(cItemData.I_Grade == DEFINE.ITEM_GRADE_4){
												effectModel	   = CONSTANTS.PREFAB_RIFLE_EFFECT_3;
											}
										}else if(cItemData.Req_Class == CONSTANTS.PC_CLASS_INDEX_MECHANICIAN) {
											parent 		   = DEFINE.RESID_LEFTHAND;
											
											if(cItemData.I_Grade == DEFINE.ITEM_GRADE_5){
												effectModel	   = CONSTANTS.PREFAB_GLOVE_EFFECT_1;
											}else if(cItemData.I_Grade == DEFINE.ITEM_GRADE_7){
												effectModel	   = CONSTANTS.PREFAB_GLOVE_EFFECT_2;
											}else if(cItemData.I_Grade == DEFINE.ITEM_GRADE_4){
												effectModel	   = CONSTANTS.PREFAB_GLOVE_EFFECT_3;
											}
										}
										
										if(!string.IsNullOrEmpty(effectModel)) {
											AppearancePart.resourceList = new List<GameDB.SObjectShown>(AppearancePart.resourceList);
				
											AppearancePart.resourceList.Add(new GameDB.SObjectShown(effectModel, null, false, Vector3.zero, Vector3.zero, Vector3.one, true, parent, null));
										}
										
										// The rank effect is the first threshold met, checked in
										// the order 10, 8, 6, 4, 2, and it is attached to the same
										// hand as the grade effect (null parent when the class
										// matched none).
										effectModel  = null;
										if(rank >= DEFINE.ITEM_RANK_10) {
											effectModel	   = CONSTANTS.PREFAB_EFFECT_UPGRADE_10;
										}else if(rank >= DEFINE.ITEM_RANK_8) {
											effectModel	   = CONSTANTS.PREFAB_EFFECT_UPGRADE_8_9;
										}else if(rank >= DEFINE.ITEM_RANK_6) {
											effectModel	   = CONSTANTS.PREFAB_EFFECT_UPGRADE_6_7;
										}else if(rank >= DEFINE.ITEM_RANK_4) {
											effectModel	   = CONSTANTS.PREFAB_EFFECT_UPGRADE_4_5;
										}else if(rank >= DEFINE.ITEM_RANK_2) {
											effectModel	   = CONSTANTS.PREFAB_EFFECT_UPGRADE_2_3;
										}
										
										if(!string.IsNullOrEmpty(effectModel)) {
											AppearancePart.resourceList = new List<GameDB.SObjectShown>(AppearancePart.resourceList);
				
											AppearancePart.resourceList.Add(new GameDB.SObjectShown(effectModel, null, false, Vector3.zero, Vector3.zero, Vector3.one, true, parent, null));
										}
									}
								}
								
								if(cPart == ItemPart.WEAPON){
									if(AppearancePart.partName == Definitions.PartToString(cPart) && setItem != null) {
										AppearancePart.resourceList = new List<GameDB.SObjectShown>(AppearancePart.resourceList);
			
										AppearancePart.resourceList.Add(new GameDB.SObjectShown(setItem.effect, null, false, Vector3.zero, Vector3.zero, Vector3.one, true, setItem.node, null));
									}
								}
								
								appear.ApplyResourcePart(AppearancePart, bUpdateAppear);
								bFind = true;
							}
						}
					}
				}
			}
		}
		
		if(bFind == false){
			appear.HidePart(Definitions.PartToString(cPart));
		}
		
		if(cPart == ItemPart.WEAPON) {
			appear.ReLinkBones();
		}
	}
	
	/// <summary>
	/// Looks up the stored item, so an empty part is drawn with ID 0, which GameDB cannot resolve,
	/// and the part ends up hidden.
	/// </summary>
	void RefreshAppearance(ItemPart part) {
		CommonItem cItem = GetCommonItem(part);
		
		RefreshAppearance(gameObject, part, (cItem == null)? 0 : cItem.itemid, mClass, true, (cItem == null)? 0 : cItem.rank, null);
	}
	
	/// <summary>
	/// Draws the weapon group: the second to fourth IDs go into WEAPON_PART1 to WEAPON_PART3, and
	/// rank and setItem apply only to the weapon. With no weapon, all four parts are hidden;
	/// otherwise zero part IDs are skipped rather than hidden, and bChkAll also hides the SHEILD,
	/// GOGGLES and SHOES parts.
	/// </summary>
	public static void RefreshAppearance(GameObject cGameObject, int itemWeapon, int itemSheild, int itemGoggles, int itemShoes, int nClass, bool bUpdateAppear = true, bool bChkAll = false, int rank = 0, GameDB.SetItemData setItem=null) {
		AppearanceObject appear = cGameObject.GetComponent<AppearanceObject>();
		if(appear == null){
			return;
		}

		if(itemWeapon == 0){
			appear.HidePart(Definitions.PartToString(ItemPart.WEAPON));
			appear.HidePart(Definitions.PartToString(ItemPart.WEAPON_PART1));
			appear.HidePart(Definitions.PartToString(ItemPart.WEAPON_PART2));
			appear.HidePart(Definitions.PartToString(ItemPart.WEAPON_PART3));
		}else{
			RefreshAppearance(cGameObject, ItemPart.WEAPON,	itemWeapon, nClass, bUpdateAppear, rank, setItem);
			if(itemSheild != 0){
				RefreshAppearance(cGameObject, ItemPart.WEAPON_PART1, itemSheild, nClass, bUpdateAppear);
			}
			if(itemGoggles != 0){
				RefreshAppearance(cGameObject, ItemPart.WEAPON_PART2, itemGoggles, nClass, bUpdateAppear);
			}
			if(itemShoes != 0){
				RefreshAppearance(cGameObject, ItemPart.WEAPON_PART3, itemShoes, nClass, bUpdateAppear);
			}
			
			if(bChkAll){
				appear.HidePart(Definitions.PartToString(ItemPart.SHEILD));
				appear.HidePart(Definitions.PartToString(ItemPart.GOGGLES));
				appear.HidePart(Definitions.PartToString(ItemPart.SHOES));
			}
		}
	}
	
	/// <summary>
	/// Redraws the weapon group from the stored items, with bChkAll set and the weapon's rank and
	/// current set effect.
	/// </summary>
	void RefreshAppearance() {
		CommonItem itemWeapon 	= GetCommonItem(ItemPart.WEAPON);
		GameDB.SetItemData setItem = GetSetItemEffect();
		RefreshAppearance(gameObject, GetItemID(ItemPart.WEAPON), GetItemID(ItemPart.WEAPON_PART1), GetItemID(ItemPart.WEAPON_PART2), GetItemID(ItemPart.WEAPON_PART3), mClass, true, true, (itemWeapon == null)? 0 : itemWeapon.rank, setItem);
	}

	/// <summary>
	/// Returns the first set, in dictionary order, for this class whose every item ID is in
	/// mPartArray. The inner loop stops at the first missing ID, so exitCount reaches 0 only when
	/// all IDs are present. Example: for IDs [5, 6, 7] with only 5 and 6 equipped, the loop breaks
	/// at 7 with exitCount 1. A set with an empty ID list matches at once.
	/// </summary>
	GameDB.SetItemData GetSetItemEffect () {
		GameDB.OtherData data = AbstractSingleton<GameDB>.Instance.GetOtherData();
		Dictionary<string, GameDB.SetItemData> dics = data.setItemEffects;

		foreach (KeyValuePair<string, GameDB.SetItemData> pair in dics) {
			if(pair.Value.classType == mClass) {
				
				if(pair.Value.itemIDs != null){
					int count = pair.Value.itemIDs.Count;
					int exitCount = count;
					for(int i=0; i<count; ++i) {
						int itr = pair.Value.itemIDs[i];
						if(mPartArray.ContainsKey(itr))
							exitCount--;
						else
							break;
					}
					if(exitCount == 0) {
						return pair.Value;
					}
				}
			}
		}
		return null;
	}

	public void ReLinkBones () {
		
	}
	
	void AppearanceChange (ItemPart cPart) {
		// Delivered to every component on this GameObject; DontRequireReceiver avoids an error
		// when no component handles it.
		SendMessage ("OnAppearanceChange", cPart, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Does nothing for an empty part. Removing by item ID also drops the mPartArray entry if
	/// another part holds the same ID.
	/// </summary>
	public void RemoveItem (ItemPart cPart) {
		CommonItem outItem;
		if(mPartInfo.TryGetValue(cPart, out outItem) == true){
			mPartArray.Remove(outItem.itemid);
			mPartInfo.Remove(cPart);
			
			AppearanceObject appear = GetComponent<AppearanceObject>();
			if(appear != null){
				appear.HidePart(Definitions.PartToString(cPart));
			}
			
			AppearanceChange (cPart);
		}
	}
	
	/// <summary>
	/// Draws every equipped slot again: the weapon and its parts together, each other part alone.
	/// </summary>
	public void UpdateEquipmentSlot() {
		// Iterates a copy of the keys; parts for which IsPartWithFixedSlot holds are covered by
		// the single weapon-group refresh after the loop.
		foreach (ItemPart part in new List<ItemPart>(mPartInfo.Keys)) {
			if (Definitions.IsPartWithFixedSlot(part) == false) {
				RefreshAppearance(part);
			}
		}
		RefreshAppearance();
	}

	/// <summary>
	/// Takes off every equipped part (each is hidden and its listeners told).
	/// </summary>
	public void Clear () {
		// The keys are copied because RemoveItem removes entries from mPartInfo, and changing a
		// Dictionary while enumerating it throws.
		foreach (ItemPart part in new List<ItemPart>(mPartInfo.Keys)) {
			RemoveItem(part);
		}
	}

	/// <summary>
	/// Puts a character's objects in its layers: all of them in layer, and the ones named as its
	/// front, shadow or halo parts in frontLayer, shadowLayer or haloLayer.
	/// </summary>
	public static void SetLayer(GameObject cGameObject, int layer, int frontLayer, int shadowLayer, int haloLayer) {
		// Includes inactive children and the root itself. Names are compared in lower case, and a
		// name containing several keywords gets the first match in the order front, shadow, halo.
		foreach (Transform child in cGameObject.GetComponentsInChildren<Transform>(true)) {
			string name = child.name.ToLower();
			if (name.Contains("front")) {
				child.gameObject.layer = frontLayer;
			} else if (name.Contains("shadow")) {
				child.gameObject.layer = shadowLayer;
			} else if (name.Contains("halo")) {
				child.gameObject.layer = haloLayer;
			} else {
				child.gameObject.layer = layer;
			}
		}
	}
}
