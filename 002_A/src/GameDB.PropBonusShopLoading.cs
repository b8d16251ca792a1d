/*
 * Loads three tab-separated tables from resources into GameDB's lookup collections: props by ID,
 * day bonuses by group and then ID, and shop packages as per-group lists. Each loader clears its
 * target and loads the text asset. It splits the text on line feeds and stores the header row in
 * the shared categoryList. It then parses each later row by advancing a column cursor, skipping
 * rows with no more than COL_INDEX fields, and unloads the asset at the end. Because categoryList
 * is shared, it ends up holding the header of whichever loader ran last.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LitJson;
public partial class GameDB : AbstractSingleton<GameDB>
{
    void LoadProp()
    {
        // Clearing first lets a reload replace the table. Without it, the Add at the end of the
        // loop would throw on IDs that are already present.
        _tItemPROP.Clear();
        TextAsset textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_PROPS, typeof(TextAsset)) as TextAsset;

        string textFile = textAsset.text;
        string[] records = textFile.Split(new []{(char)0x0a});
        categoryList = records[0].Split(DELIMITER_TAB);

        for (int i = 1; i < records.Length; i++)
        {
            
            string[] columns = records[i].Split(DELIMITER_TAB);

            if(columns.Length <= COL_INDEX){
                continue;
            }

            // The cursor makes field order fixed. Every read advances it, so inserting or removing
            // a column in the table shifts all later fields.
            int idx = 0;

            Props tempProp = new Props();
            //ID
            tempProp.ID = _StrToInt(columns[idx++]);
            //INGAMEITEMTYPE
            string type = _StrToStr(columns[idx++]);
            //PROPNAMEID
            tempProp.propNameID = _StrToInt(columns[idx++]);
            //INGAME_RES_NAME
            tempProp.Resource = _StrToStr(columns[idx++]);
            tempProp.propType = _StrToInt(columns[idx++]);
            //ITEMINDEX
            tempProp.ItemID = _StrToInt(columns[idx++]);
            tempProp.ItemIDByClass = null;
            // Four per-class item columns follow. Each nonzero one is stored under key 0x4050011 +
            // j, so the third column (j = 2) goes under 0x4050013. If all four are zero, the
            // dictionary stays null.
            for (int j = 0; j < 4; j++) {
                int id = _StrToInt(columns[idx++]);
                if (id != 0) {
                    if (tempProp.ItemIDByClass == null) {
                        tempProp.ItemIDByClass = new Dictionary<int, int>();
                    }
                    tempProp.ItemIDByClass[0x4050011 + j] = id;
                }
            }
            //RATE
            tempProp.RATE = _StrToInt(columns[idx++]) * 0.01f; //%를 소수점으로 변경
            
            //acquisition
            List<AcquireCurrency> acquireList = new List<AcquireCurrency>();
            // Six type/min/max triples follow. Triples 0–2 are flagged false and 3–5 true. A zero
            // type is dropped, but its three columns are still consumed so the cursor stays
            // aligned. The max column is scaled by 0.001, so a stored 1500 becomes 1.5.
            for (int j = 0; j < 6; j++) {   //type, min, max
                int type2 = _StrToInt(columns[idx++]);
                int min = _StrToInt(columns[idx++]);
                float max = _StrToInt(columns[idx++]) * 0.001f; // e.g. 15~23 -> 1.5~2.3 배
                if (type2 != 0) {
                    acquireList.Add(new AcquireCurrency(type2, min, max, (j >= 3) ? true : false)); // opponent or not
                }
            }
            tempProp.reward = acquireList.ToArray();

            List<int> list = new List<int>();
            // Up to two skill IDs, with zeros ignored. When none remain, SkillIDs is null rather
            // than an empty array.
            for (int j = 0; j < 2; j++) {
                int id = _StrToInt(columns[idx++]);
                if (id != 0) {
                    list.Add(id);
                }
            }
            if (list.Count > 0) {
                tempProp.SkillIDs = list.ToArray();
            }
            else {                
                tempProp.SkillIDs = null;
            }

            tempProp.HP = _StrToInt(columns[idx++]);
            tempProp.MissionID = _StrToInt(columns[idx++]);

            tempProp.GainTextID = _StrToInt(columns[idx++]);

            // Dictionary.Add throws if two rows share an ID.
            _tItemPROP.Add(tempProp.ID, tempProp);
        }
        // The asset is released only after every row has been parsed into objects.
        UnloadScriptAsset( textAsset );
    }

/*
     * DayBonus
     
    */
    void LoadDayBonus()
    {
        #region DAYBONUS

        _tDayBonus.Clear();

        TextAsset textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_DAY_BONUS, typeof(TextAsset)) as TextAsset;
        
        string textFile = textAsset.text;
        string[] records = textFile.Split(new []{(char)0x0a});
        categoryList = records[0].Split(DELIMITER_TAB);

        for (int i = 1; i < records.Length; i++)
        {      
            string[] columns = records[i].Split(DELIMITER_TAB);
            
            if(columns.Length <= COL_INDEX){
                continue;
            }

            int idx = 0;

            DayBonus dayBonus = new DayBonus();

            dayBonus.ID = _StrToInt(columns[idx++]);
            dayBonus.itemType = _StrToInt(columns[idx++]);
            dayBonus.value = _StrToInt(columns[idx++]);
            dayBonus.itemID = _StrToInt(columns[idx++]);
            dayBonus.icon = _StrToStr(columns[idx++]);

            // The group column is optional. Rows that stop after the icon column fall into group
            // 0.
            if(columns.Length > idx){
                dayBonus.group = _StrToInt(columns[idx++]);
            }
            else { 
                dayBonus.group = 0;
            }

            Dictionary<int, DayBonus> dayBonusList;
            if (!_tDayBonus.TryGetValue(dayBonus.group, out dayBonusList))
            {
                dayBonusList = new Dictionary<int, DayBonus>();
                _tDayBonus.Add(dayBonus.group, dayBonusList); 
            }
            // Assigning through the indexer means a later row with the same group and ID
            // overwrites the earlier one instead of throwing.
            dayBonusList[dayBonus.ID] = dayBonus;
        }

        UnloadScriptAsset( textAsset );

        #endregion
    }


    //SHOP
    void LoadShopPackage()
    {
        #region 

        _tShopPackage.Clear();

        TextAsset textAsset = ResourceManager.Instance.Load(CONSTANTS.SCRIPT_SHOP_PACKAGE, typeof(TextAsset)) as TextAsset;
        
        string textFile = textAsset.text;
        string[] records = textFile.Split(new []{(char)0x0a});
        categoryList = records[0].Split(DELIMITER_TAB);

        for (int i = 1; i < records.Length; i++)
        {      
            string[] columns = records[i].Split(DELIMITER_TAB);
            
            if(columns.Length <= COL_INDEX){
                continue;
            }

            int idx = 0;

            ShopPackage temp = new ShopPackage();

            //번호
            temp.ID = _StrToInt(columns[idx++]);
            //상점 그룹
            temp.packageGroup = _StrToInt(columns[idx++]);           
            //빈칸                 
            temp.emptySpace = _StrToInt(columns[idx++]);                      
            //재화타입
            temp.type = _StrToInt(columns[idx++]);                      
            //재화량          
            temp.value = _StrToInt(columns[idx++]);                      
            //아이템ID
            temp.itemID = _StrToInt(columns[idx++]);                      
                        

            List<ShopPackage> shopList;
            // Entries are kept in a list, so rows keep file order within their group and duplicate
            // IDs are all retained.
            if (!_tShopPackage.TryGetValue(temp.packageGroup, out shopList))
            {
                shopList = new List<ShopPackage>();
                
                _tShopPackage.Add(temp.packageGroup, shopList); 
            }
            shopList.Add(temp);
        }

        // Released last, as in the other loaders, once every row is stored.
        UnloadScriptAsset( textAsset );

        #endregion
    }

}
