/*
 * Loads four delimited text tables (achievements, shop items, formulas and gacha boxes) from
 * resources into GameDB's dictionaries. Each reader clears its target collections, loads a
 * TextAsset through ResourceManager, splits it on newlines and stores the first line's fields in
 * _beforeAbuse. It then parses every later non-blank row by walking a position index across a
 * fixed column order, and finally unloads the asset. Achievements are also indexed by Reward_Stage
 * and ObjectType and linked to the previous level's Object_Value, while gacha rows are grouped by
 * Gacha_Group.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public partial class GameDB : AbstractSingleton< GameDB >
{
	// Read the achievement table into _tAchievement
	private void ReadAchievement()
	{
		// All three collections are cleared first, so calling the method again does not hit
		// duplicate keys in the Dictionary.Add calls below.
		_tAchievement.Clear();
		_achievementMainMap.Clear();
		_tAchievementByObjectType.Clear();

		// Maps a next-level achievement ID to the Object_Value of the row that names it; it is
		// filled while parsing and applied after the loop.
		var prevLvOffsetMap = new Dictionary<int, int>();
		var textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_ACHIEVEMENT, typeof(TextAsset) ) as TextAsset;

		string item = textAsset.text;
		string[] lines = item.Split( '\n' );

		// The first line is a header, so parsing starts at index 1; every reader here overwrites
		// _beforeAbuse, leaving it with the header of the last table read.
		_beforeAbuse = lines[ 0 ].Split( separator );

		for ( int i = 1; i < lines.Length; i+=1 )
		{
			string[] message = lines[ i ].Split( separator );
			// Split always returns at least one element, so blank lines, such as one after a
			// trailing newline, are skipped by checking the trimmed line.
			if ( message.Length <= 0 || lines[ i ].Trim().Length == 0 )
				continue;

			// pos walks the columns in fixed order; a row with too few columns throws
			// IndexOutOfRangeException, and a non-numeric field makes int.Parse throw
			// FormatException.
			int pos = 0;
			Achievement ach = new Achievement();
			ach.ID = 						int.Parse( message[ pos++ ] );
			ach.ObjectType = 				int.Parse( message[ pos++ ] );
			ach.Object_Rank = 				int.Parse( message[ pos++ ] );
			ach.Object_TitleID = 			int.Parse( message[ pos++ ] );
			ach.Object_DescID = 			int.Parse( message[ pos++ ] );
			ach.Object_Value = 				int.Parse( message[ pos++ ] );
			ach.Reward_Type = 				int.Parse( message[ pos++ ] );
			ach.Reward_Value = 				int.Parse( message[ pos++ ] );
			ach.Reward_ItemID = 			int.Parse( message[ pos++ ] );
			ach.Next_ObjectID = 			int.Parse( message[ pos++ ] );
			ach.DisplayType = 				int.Parse( message[ pos++ ] );
			ach.Req_Class = 				int.Parse( message[ pos++ ] );
			ach.Reward_Stage = 				int.Parse( message[ pos++ ] );
			ach.Achievement_Type = 			int.Parse( message[ pos++ ] );
			ach.Google = 					message[ pos++ ];
			ach.HasStep =                   int.Parse( message[ pos++ ] );

			// prevLvOffsetValue stays zero unless some other row names this ID as its
			// Next_ObjectID.
			ach.status = 0;
			ach.prevLvOffsetValue = 0;

			// Dictionary.Add throws ArgumentException on a repeated ID, which stops the whole
			// load.
			_tAchievement.Add( ach.ID , ach );
			if ( ach.Next_ObjectID != 0 )
			{
				// This Add also throws if two rows share one Next_ObjectID; for example, row 101
				// with Object_Value 10 and Next_ObjectID 102 records 102 -> 10, so achievement 102
				// later gets prevLvOffsetValue 10.
				prevLvOffsetMap.Add( ach.Next_ObjectID, ach.Object_Value );
			}

			// Rows with Reward_Stage 0 stay out of _achievementMainMap; the others are grouped per
			// stage in file order.
			if ( ach.Reward_Stage != 0 )
			{
				List<Achievement> list;
				if ( !_achievementMainMap.TryGetValue( ach.Reward_Stage, out list ) )
				{
					list = new List<Achievement>();
					_achievementMainMap[ach.Reward_Stage] = list;
				}

				list.Add( ach );
			}

			// Every row, whatever its stage, is also grouped by ObjectType, and a group's list is
			// created on its first row.
			List<Achievement> sameType;
			if ( !_tAchievementByObjectType.TryGetValue( ach.ObjectType, out sameType ) )
			{
				sameType = new List<Achievement>();
				_tAchievementByObjectType[ach.ObjectType] = sameType;
			}
			sameType.Add( ach );
		}

		// Achievements of one object type are kept in the order of the count they ask for.
		foreach ( List<Achievement> sameType in _tAchievementByObjectType.Values )
		{
			// List.Sort is not stable, so rows with equal Object_Value can end up in any relative
			// order.
			sameType.Sort( ( a, b ) => a.Object_Value.CompareTo( b.Object_Value ) );
		}

		// Runs only after every row is read, so a level's Next_ObjectID may point at a row that
		// appears later in the file. Targets missing from _tAchievement are skipped.
		foreach ( var item1 in prevLvOffsetMap )
		{
			Achievement prevLv;
			if ( _tAchievement.TryGetValue( item1.Key, out prevLv ) )
			{
				prevLv.prevLvOffsetValue = item1.Value;
			}
		}

		// The asset is unloaded only after every field has been copied out of its text.
		UnloadScriptAsset( textAsset );
	}

	private void ReadShopData() 
	{
		_tShopData.Clear();

		string AOS_PATH = null;
		// Only the SCRIPT_SHOP_AOS table is loaded into _tShopData.
		AOS_PATH = CONSTANTS.SCRIPT_SHOP_AOS;

		TextAsset textAsset = ResourceManager.Instance.Load( AOS_PATH, typeof(TextAsset) ) as TextAsset;
		string item = textAsset.text;

		string[] lines = item.Split( '\n' );

		_beforeAbuse = lines[ 0 ].Split( separator );

		for( int i = 1 ; i < lines.Length ; i += 1 )
		{
			string[] message = lines[ i ].Split( separator );
			if( message.Length <= 0 || lines[ i ].Trim().Length == 0 ) 
				continue;

			int pos = 0;
			SShopData dt = new SShopData();
			dt.ID = 			int.Parse( message[ pos++ ] );
			dt.ProductID = 		message[ pos++ ];
			string temp = 		message[ pos++ ];
			dt.NameID = 		int.Parse( message[ pos++ ] );
			dt.DescID = 		int.Parse( message[ pos++ ] );
			dt.Category = 		int.Parse( message[ pos++ ] );
			dt.DisplayNum = 	int.Parse( message[ pos++ ] );
			dt.ItemType = 		int.Parse( message[ pos++ ] );
			dt.ItemValue = 		int.Parse( message[ pos++ ] );
			dt.ItemID = 		int.Parse( message[ pos++ ] );
			dt.PriceType = 		int.Parse( message[ pos++ ] );
			dt.Price = 			int.Parse( message[ pos++ ] );
			dt.Period = 		int.Parse( message[ pos++ ] );

			dt.ItemIcon = 		message[ pos++ ];
			dt.Bonus = 			int.Parse( message[ pos++ ] );
			dt.NextID = 		int.Parse( message[ pos++ ] );
			dt.Class = 			int.Parse( message[ pos++ ] );
			dt.Level = 			int.Parse( message[ pos++ ] );
			dt.BuyMax = 		int.Parse( message[ pos++ ] );
			dt.Discount = 		int.Parse( message[ pos++ ] );
			dt.UseClass = 		int.Parse( message[ pos++ ] );
			int t = 			int.Parse( message[ pos++ ] );
			dt.NextDiscountID = int.Parse( message[ pos++ ] );
			dt.GachaGrade = 	int.Parse( message[ pos++ ] );
			
			// originalBonus starts equal to Bonus, keeping the value exactly as read from the
			// table.
			dt.originalBonus = dt.Bonus;
			// A repeated shop ID throws from Dictionary.Add, just as with achievements.
			_tShopData.Add( dt.ID , dt );
		}

		UnloadScriptAsset( textAsset );
	}

	// Read the formula table into the formula dictionary.
	private void ReadFormula()
	{
		_tFormula.Clear();

		TextAsset textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_FORMULA, typeof(TextAsset) ) as TextAsset;

		string item = textAsset.text;

		string[] lines = item.Split( '\n' );

		_beforeAbuse = lines[ 0 ].Split( separator );

		for ( int i = 1; i < lines.Length; i+=1 )
		{
			string[] message = lines[ i ].Split( separator );
			if ( message.Length <= 0 || lines[ i ].Trim().Length == 0 )
				continue;

			int pos = 0;
			Formula f;

			f = new Formula();
			f.ID = 			int.Parse( message[ pos++ ] );
			f.F_Value1 = 	int.Parse( message[ pos++ ] );
			f.F_Value2 = 	int.Parse( message[ pos++ ] );
			f.F_Value3 = 	int.Parse( message[ pos++ ] );
			f.F_Value4 = 	int.Parse( message[ pos++ ] );

			// Each formula row needs at least five numeric columns; a repeated ID throws from
			// Dictionary.Add.
			_tFormula.Add( f.ID , f );
		}

		UnloadScriptAsset( textAsset );
	}

	private void ReadGachaBox()
	{
		_tGachaBox.Clear();

		TextAsset textAsset = ResourceManager.Instance.Load( CONSTANTS.SCRIPT_GACHA_BOX, typeof(TextAsset) ) as TextAsset;

		string item = textAsset.text;

		string[] lines = item.Split( '\n' );

		_beforeAbuse = lines[ 0 ].Split( separator );

		for ( int i = 1; i < lines.Length; i += 1 )
		{
			String[] message = lines[ i ].Split( separator );
			if ( message.Length <= 0 || lines[ i ].Trim().Length == 0 )
				continue;

			int pos = 0;
			Gacha_Box box = new Gacha_Box();
			box.ID =				int.Parse( message[ pos++ ] );
			box.Gacha_Group =		int.Parse( message[ pos++ ] );
			box.Type =				int.Parse( message[ pos++ ] );
			box.Item_ID =			int.Parse( message[ pos++ ] );
			box.Value =				int.Parse( message[ pos++ ] );
			// Ratio is read as a plain integer per row.
			box.Ratio =				int.Parse( message[ pos++ ] );

			// Rows are grouped by Gacha_Group in file order, so IDs may repeat without error and a
			// group's list is created when its first row appears.
			List<Gacha_Box> list;
			if ( !_tGachaBox.TryGetValue( box.Gacha_Group , out list ) )
			{
				list = new List<Gacha_Box>();
				_tGachaBox[ box.Gacha_Group ] = list;
			}

			list.Add( box );
		}

		UnloadScriptAsset( textAsset );
	}
}
