/*
 * Builds a scrolling list of weapon entries and loads their 3D models lazily. AddItem stores each
 * accepted item in list and adds an inactive empty holder at the same index in infos. Update
 * creates the model for the first entry not yet loaded and parents it under that holder, at most
 * one model per LAZY_TERM interval of MainManager time. The ItemScrollManager on this object takes
 * the count from ScrollMangerReady and calls SetData per visible row, which activates the holder
 * and hands it to the row's WPWeaponSlot.
 */
using UnityEngine;
using System.Collections.Generic;

public class WPWeaponListManager : MonoBehaviour {

    class Info{
        public GameObject obj;
        public CommonItem item;
        public byte playerClass;
        public bool loaded;

        public Info( GameObject obj, CommonItem item, byte playerClass){
            this.obj = obj;
            this.item = item;
            this.playerClass = playerClass;
            this.loaded = false;
        }
    }

    const float LAZY_TERM = 0.1f;
    ItemScrollManager cachedScroll;
    float timer;

    List<CommonItem> list = new List<CommonItem>();
    /// <summary>
    /// Parallel to list: infos[i] holds the model holder for list[i], so both must grow and clear
    /// together.
    /// </summary>
    List<Info> infos = new List<Info>();

    void Awake(){
        cachedScroll = GetComponent<ItemScrollManager>();
    }


    public void Clear(){
        list.Clear();
        foreach( var info in infos ){
            if( info.obj )
                Destroy(info.obj);
        }
        infos.Clear();
    }

    public void AddItem( CommonItem item, byte playerClass ){
        GameDB.Items items;
        // Items missing from GameDB are still kept; only items known to be a non-weapon type are
        // skipped.
        if( true == AbstractSingleton< GameDB >.Instance.GetData( item.itemid, out items ) )
        {
            if(items.I_Type1 != C.ITEM_TYPE1_WEAPON)
                return;
        }
        list.Add(item);

        GameObject obj = new GameObject();
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        // Holders start hidden and are shown only once a row displays them in SetData.
        obj.SetActive(false);

        infos.Add( new Info( obj, item, playerClass ) );
    }

    public GameObject MakeList( CommonItem item, byte playerClass ){
        GameObject obj = MainManager.CreateWeaponObject( playerClass, item, transform, (int)C.OBJ_LAYERS.MINIMAP_ONLY );
        return obj;
    }

    public void SetTotalItemNum( int num ){
        cachedScroll.SetTotalItem(num, true);
    }

    public void ScrollMangerReady(){
        SetTotalItemNum(list.Count);
    }

    public void SetData( ItemScrollManager.ITEM_DATA itemData  ){
        if( itemData.item == null ) return;

        
        WPWeaponSlot wsc = itemData.item.GetComponent<WPWeaponSlot>();

        // itemData.index must be below the count passed to the scroll manager, or this indexing
        // throws.
        GameObject obj = infos[ itemData.index ].obj;
        obj.SetActive(true);
        wsc.SetData( list[ itemData.index ], obj );

    }


    void Update(){
       
        float time = AbstractSingleton< MainManager >.Instance.GetTime();
        // Loads one model per tick, e.g. 20 items take about 2 seconds at 0.1 seconds each.
        if( time - timer > LAZY_TERM ){
            timer = time;

            foreach( Info info in infos ){
                if( info.loaded == false ){
                    GameObject weaponObj = MakeList( info.item, info.playerClass ); 
                    weaponObj.transform.parent = info.obj.transform;
                    weaponObj.transform.localPosition = Vector3.zero;
                    weaponObj.transform.localRotation = Quaternion.identity;
                    weaponObj.transform.localScale = Vector3.one;
                    info.loaded = true;
                    // Layers are set here only for a holder already on screen; hidden holders get
                    // their layers when WPWeaponSlot.SetData shows them.
                    if( info.obj.activeInHierarchy ){
                        MainManager.ChangeLayersRecursively2( weaponObj, info.obj.transform, (int)C.OBJ_LAYERS.MINIMAP_ONLY );

                    }
                    break;
                }
            }
        }

        
    }
}
