/*
 * Loads two text tables of mob data through the ResourceManager singleton and parses them into the
 * _tMobBattle and _tMob dictionaries, keyed by each row's ID. Both builders follow the same path:
 * clear the dictionary, split the asset text on line feeds, and store the first row's fields in
 * the shared headerTextArray, which the second build overwrites. They then read each later row
 * column by column, using an index that advances once per field. Column order in the file must
 * match the order of reads exactly, because the header names are never checked.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameDB : AbstractSingleton<GameDB>
{	

	/// <summary>
	/// Build a mobs_battle_csv.
	/// </summary>
	private void BuildMob()
	{		
		// Setting MOB BATTLE TABLE
		_tMobBattle.Clear();
		
		// The cast uses as, so a missing asset or one of another type leaves textAsset null, and
		// reading .text then throws a NullReferenceException.
		TextAsset textAsset = AbstractSingleton<ResourceManager>.Instance.Load (CONSTANTS.SCRIPT_MOBS_BATTLE, typeof( TextAsset )) as TextAsset;
		string text = textAsset.text;
		// split to line
		string[] sArrayForLine = text.Split( new char[] { (char)10} );
		// parse header text
		headerTextArray = sArrayForLine[ 0 ].Split( new char[] { seperator} );
		for (int index = 1;index<sArrayForLine.Length;++index) {
			string temp = sArrayForLine[ index ];					
			// split to seperator
			string[] strChildArray = temp.Split( new char[] { seperator } );
			// A blank line, such as the empty string left after a trailing line feed, splits into
			// one element and falls to the else branch, so it is logged rather than parsed.
			if(strChildArray.Length>1) {
				// Each read post-increments i, so a row with fewer columns than the fields read
				// throws an IndexOutOfRangeException.
				int i = 0;
				Mobs_Battle sInfo = new Mobs_Battle();
				sInfo.ID = convertToInt( strChildArray[ i++ ] );	
				sInfo.MobDPS = convertToInt( strChildArray[ i++ ] );
				sInfo.MobDmgRNG = convertToInt( strChildArray[ i++ ] );
				// Attack speed and radius are scaled by 1000, so 1.5 in the file is stored as
				// 1500.
				sInfo.MobAttackSPD = convertToFloat( strChildArray[ i++ ] ) * 1000f;
				sInfo.MobAttackRadius = convertToFloat( strChildArray[ i++ ] ) * 1000f;
		        // The file gives the rate in basis points; BasisPoint turns it into a fraction.
		        sInfo.MobDamageReductRate = convertToFloat(strChildArray[i++]) * DataController.Define.BasisPoint;

				sInfo.BASE_MHP = convertToInt(strChildArray[ i++ ]);//BaseHP
				sInfo.BASE_Critical = convertToFloat(strChildArray[i++]);//Critical
		        sInfo.BASE_AntiCritical = convertToFloat(strChildArray[i++]);//AntiCritical
		        sInfo.BASE_Hit = convertToFloat(strChildArray[i++]);//Hit
		        sInfo.BASE_Evade = convertToFloat(strChildArray[i++]);//Evade
				
				// Dictionary.Add throws on a duplicate key, so each ID may appear only once; the
				// Clear above keeps a rebuild from colliding with entries from an earlier load.
				_tMobBattle.Add( sInfo.ID, sInfo );				
			}
			else {
				Debug.LogError( "Error!! Skip line. " + index );
			}
		}	
		// The asset is released only after every row has been parsed.
		Resources.UnloadAsset(textAsset);
	}
	/// <summary>
	/// Build a mobs_csv.
	/// </summary>
	private void BuildMobs() {
		// Setting MOB TABLE
		_tMob.Clear();
		
		TextAsset textAsset = AbstractSingleton<ResourceManager>.Instance.Load (CONSTANTS.SCRIPT_MOBS, typeof( TextAsset )) as TextAsset;
		string text = textAsset.text;
		// split to line
		string[] sArrayForLine = text.Split( new char[] { (char)10} );
		// parse header text
		headerTextArray = sArrayForLine[ 0 ].Split( new char[] { seperator} );
		for (int index = 1;index<sArrayForLine.Length;++index) {
			string temp = sArrayForLine[ index ];					
			// split to seperator
			string[] strChildArray = temp.Split( new char[] { seperator } );
			if(strChildArray.Length>1) {
				int i = 0;
				Mobs sInfo = new Mobs();
				sInfo.ID = convertToInt( strChildArray[ i++ ] );
				sInfo.NameID = convertToInt( strChildArray[ i++ ] );
				sInfo.Resource = convertToString( strChildArray[ i++ ] );
				sInfo.Level = convertToInt( strChildArray[ i++ ] );
				sInfo.Grade = convertToInt( strChildArray[ i++ ] );
				sInfo.Attackable = convertToInt( strChildArray[ i++ ] );
				// These radii are read as integers before scaling, so 3 becomes 3000 and any
				// fractional part in the file is not kept.
				sInfo.AggroRadius = convertToInt( strChildArray[ i++ ] ) * 1000;
				sInfo.GroupRadius = convertToInt( strChildArray[ i++ ] ) * 1000;
				sInfo.AttackRadius = convertToInt( strChildArray[ i++ ] ) * 1000;
				sInfo.Damage_Ani_Prob = convertToInt( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
				sInfo.Patrol_Prob = convertToInt( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
				sInfo.Patrol_Wait1 = convertToInt( strChildArray[ i++ ] );
				sInfo.Patrol_Wait2 = convertToInt( strChildArray[ i++ ] );
				sInfo.Walk_SPD = convertTo2PointFloat( strChildArray[ i++ ] ) * 1000f;
				sInfo.Chase_SPD = convertTo2PointFloat( strChildArray[ i++ ] ) * 1000f;
				sInfo.Battle_Type = convertToInt( strChildArray[ i++ ] );
				// The three battle IDs come from three consecutive columns, and each slot is
				// filled even when its value is zero.
				sInfo.Battle_IDs = new int[ 3 ];
				sInfo.Battle_IDs[ 0 ] = convertToInt( strChildArray[ i++ ] );
				sInfo.Battle_IDs[ 1 ] = convertToInt( strChildArray[ i++ ] );
				sInfo.Battle_IDs[ 2 ] = convertToInt( strChildArray[ i++ ] );				
				sInfo.AI_ID = convertToInt( strChildArray[ i++ ] );
				
				List<AcquireCurrency> rewards = new List<AcquireCurrency>();
				// The loop runs five times (rewardIndex 0, 3, 6, 9, 12), and each pass reads six
				// columns, so the reward block always takes 30 columns.
				for (int rewardIndex = 0; rewardIndex < 15; rewardIndex += 3)
				{					
					int itemType = convertToInt( strChildArray[ i++ ] );					
					int itemIndex = convertToInt( strChildArray[ i++ ] );
					float itemProb = convertTo4PointFloat( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
					int minCount = convertToInt( strChildArray[ i++ ] );					
					float maxMaxRate = convertTo2PointFloat( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
					int maxMinCount = convertToInt( strChildArray[ i++ ] );					
					// A slot whose type is 0 still uses its six columns but adds nothing, so
					// reward can hold fewer than five entries or none.
					if (itemType != 0)
					{
						// maxMinCount is passed only as a flag: any positive value gives true, and
						// zero or a negative value gives false.
						rewards.Add( new AcquireCurrency( itemType, itemIndex, itemProb, minCount, maxMaxRate, maxMinCount > 0 ) );
					}
				}
				sInfo.reward = rewards.ToArray();
				
				// After the reward block come seven skill columns, then the taming, range-attack
				// and status-effect columns.
				sInfo.SkillID1 = convertToInt( strChildArray[ i++ ] );
				sInfo.SkillID2 = convertToInt( strChildArray[ i++ ] );
				sInfo.SkillID3 = convertToInt( strChildArray[ i++ ] );
				sInfo.SpecialSkillID1 = convertToInt( strChildArray[ i++ ] );
				sInfo.SpecialSkillID2 = convertToInt( strChildArray[ i++ ] );
				sInfo.SpecialSkillID3 = convertToInt( strChildArray[ i++ ] );
				sInfo.SpecialSkillID4 = convertToInt( strChildArray[ i++ ] );
				
				sInfo.Taming_Prob = convertToInt( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
				sInfo.Range_Attack_Type = convertToInt( strChildArray[ i++ ] );
				sInfo.Stun_Prob = convertTo2PointFloat( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
				sInfo.KD_Prob = convertTo2PointFloat( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
				sInfo.KB_Prob = convertTo2PointFloat( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
				sInfo.Fear_Prob = convertTo2PointFloat( strChildArray[ i++ ] ) * DataController.Define.BasisPoint;
				
				_tMob.Add( sInfo.ID, sInfo );				
			}
			else {
				Debug.LogError( "Error!! Skip line. " + index );
			}
		}	
		Resources.UnloadAsset(textAsset);
	}
}
