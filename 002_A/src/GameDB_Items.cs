/*
 * Turns several item-related CSV text assets into lookup tables on the shared GameDB singleton,
 * one table or group of tables per reader. Every reader follows the same steps: clear its table,
 * load the asset through ResourceManager, split the text on CONSTANTS.CHAR_CR, store the header
 * row in the shared ColumnName field, parse every other row from index 1 by fixed column position,
 * then hand the asset to UnloadScriptAsset. The readers share ColumnName, so it only holds the
 * header of whichever script was read last. ReadMaxCombineScript looks up
 * ScriptDataItemCombineByOption, so ReadItemCombineScript must run before it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public partial class GameDB : AbstractSingleton<GameDB>
{
    #region Item

    /// <summary>
    /// Fills _tItems from the item script, keyed by item ID. Clearing first means calling it again
    /// reloads the data instead of adding rows twice.
    /// </summary>
    private void ReadItemsScript()
    {
        _tItems.Clear();

		var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_ITEMS, typeof(TextAsset), false ) as TextAsset;
		// The split keeps empty pieces. The loop below reads indexes 1, 3, 5 and so on, so
		// even-indexed pieces after the header are never parsed.
		var lineData = textAsset.text.Split( new char[1]{ CONSTANTS.CHAR_CR } );
        // Row 0 is taken as the header and is kept only in ColumnName; it is never parsed as data.
        ColumnName = lineData[0].Split( CSV_SPLITE );
        for ( int i = 1; i < lineData.Length; i += 2 )
        {
            var data = lineData[i].Split( CSV_SPLITE );
            if ( data.Length <= 0 )
                continue;

            // Columns are read strictly by position. index++ advances once per field, so the order
            // of the initializer must match the column order of the script; inserting a field
            // shifts every later one.
            var index = 0;
            var tmp = new GameDB.Items(){
                ID = GetIntData( data, index++ ),
                ItemNameID = GetIntData( data, index++ ),
                ItemDescID = GetIntData( data, index++ ),
                I_Icon = GetStringData( data, index++ ),
                I_Type1 = GetIntData( data, index++ ),
                I_Type2 = GetIntData( data, index++ ),
                I_Slot_Type = GetIntData( data, index++ ),
                Req_Class = GetIntData( data, index++ ),
                I_Grade = GetIntData( data, index++ ),
                I_PriceType = GetIntData( data, index++ ),
                I_Price = GetIntData( data, index++ ),
                I_MaxStack = GetIntData( data, index++ ),
                Cooltime = GetIntData( data, index++ ),
                I_OptionID = GetIntData( data, index++ ),
                I_Skill1ID = GetIntData( data, index++ ),
                I_Skill2ID = GetIntData( data, index++ ),
                I_Level = GetIntData( data, index++ ),
                Melt_Exp = GetIntData( data, index++ ),
                Comebine_Group = GetIntData( data, index++ ),
                NextID = GetIntData( data, index++ ),
                Req_PEB = GetIntData( data, index++ ),
                Item_Area = GetIntData( data, index++ ),
                Enchant_Value = GetIntData( data, index++ ),
                I_Req_Level = GetIntData( data, index++ ),
            };

            // For a repeated ID the first row wins and later rows are only logged with that ID, so
            // a reload cannot throw here.
            if( _tItems.ContainsKey( tmp.ID ) == true ){
                Logger.Instance.DE_LOG( "考므 컁옱苟尻=" + tmp.ID );
            }else{
                _tItems.Add( tmp.ID, tmp );
            }
        }

        UnloadScriptAsset( textAsset );
    }

    #endregion
    #region Item Option

    /// <summary>
    /// Fills _tItemOpt with stat options keyed by option ID. These are the values that items
    /// reference through I_OptionID.
    /// </summary>
    public void ReadItemOptionsScript()
    {
        _tItemOpt.Clear();

		var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_ITEMOPTION, typeof(TextAsset), false ) as TextAsset;
        var lineData = textAsset.text.Split( new char[1]{ CONSTANTS.CHAR_CR } );
        ColumnName = lineData[0].Split( CSV_SPLITE );
        for ( int i = 1; i < lineData.Length; i += 2 )
        {
            var data = lineData[i].Split( CSV_SPLITE );
            if ( data.Length <= 0 )
                continue;

            var index = 0;
            var tmp = new GameDB.ItemOption(){
                ID = GetIntData( data, index++ ),
                WpnDPS = GetIntData( data, index++ ),
                WpnDmgRng = GetIntData( data, index++ ),
                WpnAttackSpd = GetFloatData( data, index++ ),
                Ratiohit = GetIntData( data, index++ ),
                RatioCritical = GetIntData( data, index++ ),
                AddDefense = GetIntData( data, index++ ),
                AddMaxHP = GetIntData( data, index++ ),
                AddAttackPower = GetIntData( data, index++ ),
                RatioWpnPower = GetIntData( data, index++ ),
                RatioMaxHP = GetIntData( data, index++ ),
                RatioResistF = GetIntData( data, index++ )*0.1f,
                RatioResistE = GetIntData( data, index++ )*0.1f,
                RatioResistI = GetIntData( data, index++ )*0.1f,
                RatioResistP = GetIntData( data, index++ )*0.1f,
                RatioResistR = GetIntData( data, index++ )*0.1f,
                RatioResistD = GetIntData( data, index++ )*0.1f,
                IncreaseMSPD = GetIntData( data, index++ )*0.1f,
                ResistSand = GetIntData( data, index++ ),
            };

            // Dictionary.Add throws ArgumentException on a repeated option ID, unlike the
            // duplicate check in ReadItemsScript.
            _tItemOpt.Add( tmp.ID, tmp );
        }

        UnloadScriptAsset( textAsset );
    }

    #endregion
    #region Item Combine

    /// <summary>
    /// Builds three views of the combine rows at once. ScriptDataItemCombine is keyed by ID,
    /// ScriptDataItemCombineByOption by OptionID, and ScriptDataCombines groups the rows by
    /// Combine_Group. All three are cleared together so they stay consistent.
    /// </summary>
    public void ReadItemCombineScript()
	{
        ScriptDataItemCombine.Clear();
        ScriptDataItemCombineByOption.Clear();
        ScriptDataCombines.Clear();

		var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_ITEM_COMBINE, typeof(TextAsset), false ) as TextAsset;
		var lineData = textAsset.text.Split( new char[1]{ CONSTANTS.CHAR_CR } );
		ColumnName = lineData[0].Split( CSV_SPLITE );
		for ( int i = 1; i < lineData.Length; i += 2 )
		{
			var data = lineData[i].Split( CSV_SPLITE );
            if ( data.Length <= 0 )
                continue;

			var index = 0;
			var tmp = new GameDB.CombineGroupData(){
                ID = GetIntData( data, index++ ),
                NameLang = GetStringData( data, index++ ),
                NameIcon = GetStringData( data, index++ ),
                OptionID = GetIntData( data, index++ ),
                Combine_Group = GetIntData( data, index++ ),
                textID = GetIntData( data, index++ ),
                rangeTextID = GetIntData( data, index++ ),
                Grade_Mins = new int[]{ GetIntData( data, index++ )
                                        , GetIntData( data, index++ )
                                        , GetIntData( data, index++ )
                                        , GetIntData( data, index++ )
                                        , GetIntData( data, index++ )
                                      },
                Grade_Maxs = new int[]{ GetIntData( data, index++ )
                                        , GetIntData( data, index++ )
                                        , GetIntData( data, index++ )
                                        , GetIntData( data, index++ )
                                        , GetIntData( data, index++ )
                                      },
			};

            // The ID table uses Add and throws on a repeated ID.
            ScriptDataItemCombine.Add( tmp.ID, tmp );
            // The option table uses the indexer, so when two rows share an OptionID the later row
            // silently replaces the earlier one.
            ScriptDataItemCombineByOption[tmp.OptionID] = tmp;

            List<CombineGroupData> list;
            // The list for a group is created the first time that group appears. Rows are then
            // appended in file order, so each list keeps the script's row order.
            if( ScriptDataCombines.TryGetValue( tmp.Combine_Group, out list ) == false ){
                list = new List<GameDB.CombineGroupData>();
                ScriptDataCombines[ tmp.Combine_Group ] = list;
            }
            list.Add(tmp);
		}

        UnloadScriptAsset( textAsset );
	}
    #endregion
    #region #### Combine ####

    /// <summary>
    /// Fills _tMaterial_Data with ID/Value/Option rows. Each row's textID is copied from the
    /// combine row that has the same option.
    /// </summary>
    public void ReadMaxCombineScript()
    {
        _tMaterial_Data.Clear();

		var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_COMBINE_DATA, typeof(TextAsset), false ) as TextAsset;
        var lineData = textAsset.text.Split( new char[1]{ CONSTANTS.CHAR_CR } );
        ColumnName = lineData[0].Split( CSV_SPLITE );
        for ( int i = 1; i < lineData.Length; i += 2 )
        {
            var data = lineData[i].Split( CSV_SPLITE );
            if ( data.Length <= 0 )
                continue;

            var index = 0;
            var tmp = new GameDB.Combine_Data(){
                ID = GetIntData( data, index++ ),
                Value = GetIntData( data, index++ ),
                Option = GetIntData( data, index++ ),
            };
            // This indexer throws KeyNotFoundException when the option has no combine row. It
            // depends on ReadItemCombineScript having already filled
            // ScriptDataItemCombineByOption, since an empty table makes the first row fail.
            tmp.textID = ScriptDataItemCombineByOption[ tmp.Option ].textID;

            _tMaterial_Data.Add( tmp.ID, tmp );
        }

        UnloadScriptAsset( textAsset );
    }

	#endregion
    #region #### Item Price ####

    /// <summary>
    /// Fills _tMaterial_Price keyed by ID. Each row holds four price columns suffixed N, R, SR and
    /// UR, followed by five Price_Grade columns in file order.
    /// </summary>
    public void ReadItemCombinePrice()
    {
        _tMaterial_Price.Clear();

        var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_COMBINE_PRICE, typeof(TextAsset), false ) as TextAsset;
        var lineData = textAsset.text.Split( new char[1]{ CONSTANTS.CHAR_CR } );
        ColumnName = lineData[0].Split( CSV_SPLITE );
        for ( int i = 1; i < lineData.Length; i += 2 )
        {
            var data = lineData[i].Split( CSV_SPLITE );
            if ( data.Length <= 0 )
                continue;

            var index = 0;
            var tmp = new GameDB.Combine_Price(){
                ID = GetIntData( data, index++ ),
                Price_N = GetIntData( data, index++ ),
                Price_R = GetIntData( data, index++ ),
                Price_SR = GetIntData( data, index++ ),
                Price_UR = GetIntData( data, index++ ),
                Price_Grade1 = GetIntData( data, index++ ),
                Price_Grade2 = GetIntData( data, index++ ),
                Price_Grade3 = GetIntData( data, index++ ),
                Price_Grade4 = GetIntData( data, index++ ),
                Price_Grade5 = GetIntData( data, index++ ),
            };

            // A repeated price ID makes Add throw.
            _tMaterial_Price.Add( tmp.ID, tmp );
        }

        UnloadScriptAsset( textAsset );
    }

    #endregion
    #region #### Enchant ####

    /// <summary>
    /// Fills _tItemEnchant keyed by ID with Enchant_PEB and one Melt_Exp value for each of N, R, SR
    /// and UR.
    /// </summary>
    public void ReadItemEnchantScript()
    {
        _tItemEnchant.Clear();

		var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_ITEM_ENCHANT, typeof(TextAsset), false ) as TextAsset;
		var lineData = textAsset.text.Split( new char[1]{ CONSTANTS.CHAR_CR } );
		ColumnName = lineData[0].Split( CSV_SPLITE );
		for ( int i = 1; i < lineData.Length; i += 2 )
		{
			var data = lineData[i].Split( CSV_SPLITE );
            if ( data.Length <= 0 )
                continue;

			var index = 0;
			var tmp = new GameDB.Item_Enchant(){
                ID = GetIntData( data, index++ ),
                Enchant_PEB = GetIntData( data, index++ ),
                N_Melt_Exp = GetIntData( data, index++ ),
                R_Melt_Exp = GetIntData( data, index++ ),
                SR_Melt_Exp = GetIntData( data, index++ ),
                UR_Melt_Exp = GetIntData( data, index++ ),
			};

            // Repeated IDs throw here as well.
            _tItemEnchant.Add( tmp.ID, tmp );
		}

        UnloadScriptAsset( textAsset );
    }

    #endregion
    #region #### Promotion ####

    /// <summary>
    /// Fills _tItemPromotion keyed by ID. Each row holds three Price and three Generating columns
    /// for N, R and SR, read in that order.
    /// </summary>
    public void ReadItemPromotionScript()
    {
        _tItemPromotion.Clear();

        var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_ITEM_PROMOTION, typeof(TextAsset), false ) as TextAsset;
        var lineData = textAsset.text.Split( new char[1]{ CONSTANTS.CHAR_CR } );
        ColumnName = lineData[0].Split( CSV_SPLITE );
        for ( int i = 1; i < lineData.Length; i += 2 )
        {
            var data = lineData[i].Split( CSV_SPLITE );
            if ( data.Length <= 0 )
                continue;

            var index = 0;
            var tmp = new GameDB.Item_Promotion(){
                ID = GetIntData( data, index++ ),
                Price_N = GetIntData( data, index++ ),
                Price_R = GetIntData( data, index++ ),
                Price_SR = GetIntData( data, index++ ),
                Generating_N = GetIntData( data, index++ ),
                Generating_R = GetIntData( data, index++ ),
                Generating_SR = GetIntData( data, index++ ),
            };

            _tItemPromotion.Add( tmp.ID, tmp );
        }

        UnloadScriptAsset( textAsset );
    }

    #endregion
    #region #### Area ####

    /// <summary>
    /// Fills _tItemArea, keyed by Area, with a Level and a list of item IDs of variable length.
    /// </summary>
    public void ReadItemAreaScript()
    {
        _tItemArea.Clear();

		var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_ITEMS_AREA, typeof(TextAsset), false ) as TextAsset;
		var lineData = textAsset.text.Split( new char[1]{ CONSTANTS.CHAR_CR } );
		ColumnName = lineData[0].Split( CSV_SPLITE );
		for ( int i = 1; i < lineData.Length; i += 2 )
		{
			var data = lineData[i].Split( CSV_SPLITE );
            if ( data.Length <= 0 )
                continue;

			var index = 0;
            // Only the first two columns are fixed. Every column after them is read as an item ID.
            var tmp = new GameDB.Items_Area(){
                Area = GetIntData( data, index++ ),
                Level = GetIntData( data, index++ ),
                items = new List<int>(),
            };

            // Item IDs are collected until the row runs out or a cell is empty. For a row
            // "3,10,501,502,,", items becomes [501, 502], and any value after the first empty cell
            // is ignored.
            while( data.Length > index ){
                if( string.IsNullOrEmpty( data[index] ) == true ){
                    break;
                }

                tmp.items.Add( GetIntData( data, index++ ) );
            }

            // Rows are keyed only by Area, so two rows with the same Area but different Levels
            // make Add throw.
            _tItemArea.Add( tmp.Area, tmp );
		}

        // The asset is released only after every row has been parsed. An exception thrown earlier
        // in the loop skips this call.
        UnloadScriptAsset( textAsset );
    }

    #endregion

}
