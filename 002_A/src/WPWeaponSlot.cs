/*
 * One row of the weapon list: SetData shows part icons for the item's weapon-type parts and takes
 * over the model holder from WPWeaponListManager, showing it and moving its layers under
 * Weapon3DSlot. Tapping forwards the item to the WeaponProductionUIControl found on "UIRootLobby"
 * in Awake.
 */
using UnityEngine;

public class WPWeaponSlot : MonoBehaviour 
{
	public const float MAX_WEAPON_SCALE = 1.5f;
	
	public GameObject Weapon3DSlot;
	public GameObject PartMiniIcon1;
    public GameObject PartMiniIcon2;
    public GameObject PartMiniIcon3;
	
	
	GameObject weaponObj;
	
	
	public int itemID;
	public CommonItem item;
	
	WeaponProductionUIControl uc;

	void Awake(){
		uc = GameObject.Find("UIRootLobby").GetComponent<WeaponProductionUIControl>();

	}

	public void TouchWeaponSlot()
	{
		uc.SetSelectedWeapon(item);	
	}
	void OnDisable()
	{
		// Hides the holder when the row is disabled, so a model is visible only while a row shows
		// it.
		if(weaponObj != null)
		{
            weaponObj.SetActive(false);
		}
		weaponObj = null;
	}
	
	
	public void SetData( CommonItem item, GameObject weaponObj  )
	{
		this.item = item;
		this.itemID = item.itemid;

        // Icons are reset first so a reused row does not keep the previous item's icons.
        PartMiniIcon1.SetActive(false);
        PartMiniIcon2.SetActive(false);
        PartMiniIcon3.SetActive(false);

        for (int i = 0; i < item.part_id.Length; ++i)
		{
			GameDB.Items items;
			if( true == AbstractSingleton<GameDB>.Instance.GetData(item.part_id[i], out items) )
			{
				if(items.I_Type1 != C.ITEM_TYPE1_WEAPON)
				{
					continue;
				}
				// Part types 0, 1 and 2 each turn on one icon; other types show nothing.
				switch((byte)items.I_Type2)
				{
                    case 0:
                        PartMiniIcon1.SetActive(true);
                        break;
                    case 1:
                        PartMiniIcon2.SetActive(true);
                        break;
                    case 2:
                        PartMiniIcon3.SetActive(true);
                        break;
				}
			}			
		}


		this.weaponObj = weaponObj;
		if(weaponObj)
		{
            weaponObj.SetActive(true);
            MainManager.ChangeLayersRecursively2(weaponObj, Weapon3DSlot.transform, (int)C.OBJ_LAYERS.MINIMAP_ONLY);
        }
		

	}
}
