using System;
using UnityEngine;
using UtilityExtension;

public partial class GameDB : AbstractSingleton<GameDB>
{
	public void ReadLocalDB()
	{
		// Clearing first lets a repeated call reload the table instead of hitting duplicate keys
		// from the previous load.
		_tTextData.Clear();
		var textAsset						= ResourceManager.Instance.Load( CONSTANTS.SCRIPT_DBTEXT, typeof(TextAsset), false ) as TextAsset;
		var text							= textAsset.text;

		char[] rowSplitter					= new char[] { '\n' };
		var rowList							= text.Split( rowSplitter );

		char[] strSplitter					= new char[] { '|' };
		_splitter							= rowList[ 1 ].Split( strSplitter );

		// Rows are read in steps of four starting at index 3, so only every fourth line from there
		// holds an entry; the lines between are skipped. Row 1 supplies the column headers used by
		// Log.
		for( int r = 3; r < rowList.Length; r += 4 )
		{
			string strData					= rowList[ r ];
			var split						= strData.Split( strSplitter );

			// 값이 없는 경우.
			if( split.Length <= 1 )
				continue;

			int col							= 0;

			STextData dbData				= new STextData();

			dbData.ID						= GetInt( split, col++ );

			// Array length is DEFAULT_LANGUAGE_ID + 1, and indexes 0 to 10 are written below, so
			// DEFAULT_LANGUAGE_ID must be at least 10 or the writes throw.
			dbData.text						= new string[ CONSTANTS.DEFAULT_LANGUAGE_ID + 1 ];
			// Column 0 of the text array follows the id column. Literal backslash-n sequences in
			// the file become real line breaks. The default language's cell is read first, as the
			// fallbacks below copy it.
			dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ]	= GetString( split, 1 + CONSTANTS.DEFAULT_LANGUAGE_ID ).Replace( "\\n", "\n" );
			dbData.text[ 0 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			dbData.text[ 1 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			dbData.text[ 2 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );

			// An empty cell takes the text of the DEFAULT_LANGUAGE_ID column.
			if( string.IsNullOrEmpty( dbData.text[ 0 ] ) )
				dbData.text[ 0 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			dbData.text[ 3 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			if( string.IsNullOrEmpty( dbData.text[ 3 ] ) )
				dbData.text[ 3 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			dbData.text[ 4 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			if( string.IsNullOrEmpty( dbData.text[ 4 ] ) )
				dbData.text[ 4 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			dbData.text[ 5 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			if( string.IsNullOrEmpty( dbData.text[ 5 ] ) )
				dbData.text[ 5 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			dbData.text[ 6 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			if( string.IsNullOrEmpty( dbData.text[ 6 ] ) )
				dbData.text[ 6 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			dbData.text[ 7 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			if( string.IsNullOrEmpty( dbData.text[ 7 ] ) )
				dbData.text[ 7 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			dbData.text[ 8 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			if( string.IsNullOrEmpty( dbData.text[ 8 ] ) )
				dbData.text[ 8 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			dbData.text[ 9 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			if( string.IsNullOrEmpty( dbData.text[ 9 ] ) )
				dbData.text[ 9 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			dbData.text[ 10 ]				= GetString( split, col++ ).Replace( "\\n", "\n" );
			if( string.IsNullOrEmpty( dbData.text[ 10 ] ) )
				dbData.text[ 10 ]			= dbData.text[ CONSTANTS.DEFAULT_LANGUAGE_ID ];

			// A duplicate id is logged and its row skipped, so the first row with that id stays.
			if( _tTextData.ContainsKey( dbData.ID ) )
				Logger.Instance.LOG_WARNING( "Already Exist ID : "+ dbData.ID );
			else
				_tTextData.Add( dbData.ID, dbData );
		}

		// The asset is released only after every row is parsed, since the split rows come from its
		// text.
		UnloadScriptAsset( textAsset );
	}

	void Log( int col, object value )
	{
		// Logs with the header name from row 1 when that row has a column at this index, and with
		// the raw index otherwise.
		if( _verboseLog ) {
			if( _splitter != null && _splitter.Length > col )
				Debug.Log( _splitter[ col ] +": "+ value );
			else
				Debug.Log( "col : "+ col +": "+ value );
		}
	}

	int GetInt( string[] split, int col )
	{
		// An empty cell gives 0. A non-numeric cell also gives 0, because TryParse leaves result
		// at 0 when it fails.
		if( split[ col ] != string.Empty )
		{
            int result;
            bool success = int.TryParse(split[col], out result);

			Log( col, result );

			return result;
		}

		return 0;
	}

	float GetFloat( string[] split, int col )
	{
		// An empty cell gives 0. Unlike GetInt, a non-numeric cell makes float.Parse throw.
		if( split[ col ] != string.Empty )
		{
			float result					= float.Parse( split[ col ] );

			Log( col, result );

			return result;
		}

		return 0.0f;
	}

	string GetString( string[] split, int col )
	{
		// Returns the cell as it is, including any trailing carriage return left over from
		// splitting on '\n' alone. An index past the row's cell count throws.
		string result						= split[ col ];

		Log( col, result );

		return result;
	}

	/// <summary>
	// 팔곤용 플레이어 캐릭터 데이터
	/// </summary>
	public partial struct PC_Status
	{
		/// <summary>
		/// ID
		/// </summary>
		public int ID;
		/// <summary>
		///클래스 (어펜드 팔곤에게만 사용됨)
		/// </summary>
		public int Class;
		/// <summary>
		///클래스 이름 (어펜드 팔곤에게만 사용됨)
		/// </summary>
		public int ClassNameID;
		/// <summary>
		///클래스 설명 (어펜드 팔곤에게만 사용됨)
		/// </summary>
		public int ClassDescID;
		/// <summary>
		/// 리소스
		/// </summary>
		public string Resource;
		/// <summary>
		/// 리소스(크리에이션 팔곤 생성용)(크리에이션 팔곤 생성용으로 적혀도 어펜드 팔곤에서 사용됨)
		/// </summary>
		public string ResourceForCreation;
		/// <summary>
		/// 디폴트 무기
		/// </summary>
		public int DefaultWeaponID;
		/// <summary>
		/// 팔곤 스킬 설명
		/// </summary>
		public int PartnerDescID;
		/// <summary>
		/// 아이콘ID
		/// </summary>
		public string PartnerIconID;
		/// <summary>
		/// base 스킬목록
		/// </summary>
		public int[] ActiveSkills;
		/// <summary>
		/// base 패시브 스킬목록
		/// </summary>
		public int[] PassiveSkills;

        public int NameID;
		/// <summary>
		/// 기본 등급
		/// </summary>
		public int Grade;
		/// <summary>
		/// 기본공격력
		/// </summary>
		public float BASE_Attack;
		/// <summary>
		/// 레벨업 당 공격력 증가량
		/// </summary>
		public float BASE_Attack_Slv;
		/// <summary>
		/// 기본방어력
		/// </summary>
		public float BASE_Defence;
		/// <summary>
		/// 기본방어력 증가량
		/// </summary>
		public float BASE_Defence_Slv;
		/// <summary>
		/// 기본 공격 속도 
		/// </summary>
		public float BASE_AttackSPD;
		/// <summary>
		/// 레벨당 기본 공격 속도 
		/// </summary>
		public float BASE_AttackSPD_Slv;
		/// <summary>
		/// 기만 이동 속도 
		/// </summary>
		public float BASE_SPD;
		/// <summary>
		/// 레벨당 증가  이동 속도 
		/// </summary>
		public float BASE_SPD_Slv;
		/// <summary>
		/// 사정거리
		/// </summary>
		public float BASE_AttackRadius;
		/// <summary>
		/// 레벨당 공격 사정거리 증가량
		/// </summary>
		public float BASE_AttackRadius_Slv;
		/// <summary>
		/// 기본 HP 
		/// </summary>
		public int BASE_MHP;
		/// <summary>
		/// 레벨당 기본 HP 증가량
		/// </summary>
		public int BASE_MHP_Slv;
		/// <summary>
		/// 기본 크리 율
		/// </summary>
		public float BASE_Critical;
		/// <summary>
		/// 레벨당 기본 크리율 증가량 
		/// </summary>
		public float BASE_Critical_Slv;
		/// <summary>
		/// 기본 크리 받는 율 감소
		/// </summary>
		public float BASE_AntiCritical;
		/// <summary>
		/// 레벨당 기본 크리 받는 율 감소량 
		/// </summary>
		public float BASE_AntiCritical_Slv;
		/// <summary>
		/// 기본 명중 
		/// </summary>
		public float BASE_Hit;
		/// <summary>
		/// 레벨당 명중 증가량 
		/// </summary>
		public float BASE_Hit_Slv;
		/// <summary>
		/// 기본 회피
		/// </summary>
		public float BASE_Evade;
		/// <summary>
		/// 레벨당 회피 증가량
		/// </summary>
		public float BASE_Evade_Slv;
		/// <summary>
		/// 변신 소모 PEB 
		/// </summary>
		public int Trans_Price_PEB;
		/// <summary>
		/// 변신 지속 시간
		/// </summary>
		public float Trans_Time;

		/// <summary>
		/// 어펜드 팔곤 AP 적용치
		/// </summary>
		public int	Partner_AP;
		public float	Refresh_Time;
		
		public int		Refresh_Cash;
		public int		Trans_Cash;
		/// <summary>
		/// 어펜드 팔곤 스킬 업그레이드 최대 레벨
		/// </summary>
		public int		Partner_MaxSkillLv;

		/// <summary>
		/// 변신 최대 레벨.
		/// </summary>
		public int		PartnerMaxLevel;

		/// <summary>
		/// 다음 ID.
		/// </summary>
		public int		NextID;
		/// <summary>
		/// 강화 장비 필요한 PEB.
		/// </summary>
		public int		NeedPEB;
		/// <summary>
		/// 강화 장비 필요한 젬.
		/// </summary>
		public int		NeedGEM;

        public string GetGradeColor()
        {
            // Grade is clamped into the bounds of the format table, so a negative grade uses entry
            // 0 and a grade that is too high uses the last entry.
            int gradeIdx = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR_FORMAT.Length - 1, Mathf.Max(0, Grade));

            // The clamped index picks the colour format, but the text id is the unclamped Grade +
            // 1; grade 2, for example, shows text id 3.
            return string.Format(CONSTANTS.ITEM_GRADE_COLOR_FORMAT[gradeIdx], AbstractSingleton<GameDB>.Instance.GetText(Grade + 1));       
        }

        public string GetGradeColorName()
        {
            int gradeIdx = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR_FORMAT.Length - 1, Mathf.Max(0, Grade));
            // Both arrays are indexed by the same gradeIdx, so this list must have at least as
            // many entries as ITEM_GRADE_COLOR_FORMAT.
            string[] gradeColors = { string.Empty, "[F0F0F0]", "[80F010]", "[F08010]", "[D810B0]" };

            return string.Format(CONSTANTS.ITEM_GRADE_COLOR_FORMAT[gradeIdx], gradeColors[gradeIdx]);
        }

        public string GetClassNameColor()
        {
            int gradeIdx = Mathf.Min(CONSTANTS.ITEM_GRADE_COLOR_FORMAT.Length - 1, Mathf.Max(0, Grade));

            return string.Format(CONSTANTS.ITEM_GRADE_COLOR_FORMAT[gradeIdx], AbstractSingleton<GameDB>.Instance.GetText(ClassNameID));    
        }

		public int GetMaxSkillLv()
		{
			return Partner_MaxSkillLv;
		}

		public string GetCharacterName()
		{
			string className					= string.Empty;
			// Clamped the same way as the grade-colour helpers, but against GRADE_COLOR_STRING,
			// whose length may differ.
			int gradeIndex						= ( CONSTANTS.GRADE_COLOR_STRING.Length <= Grade ) ? ( CONSTANTS.GRADE_COLOR_STRING.Length - 1 ) : Grade;
			gradeIndex							= Mathf.Max( 0, gradeIndex );

			// The text for PartnerDescID is a format string whose {0} receives the grade colour.
			className							= string.Format( AbstractSingleton<GameDB>.Instance.GetText( PartnerDescID ), CONSTANTS.GRADE_COLOR_STRING[ gradeIndex ] );
			return								className;
		}

		public bool CanTransEvolve( Player player )
		{
			// Needs both a next form (NextID not 0) and a player level at least PartnerMaxLevel;
			// level 30 with a max of 30 qualifies.
			int bCanEvolve = (NextID != 0 && player.level >= PartnerMaxLevel) ? CONSTANTS.YES : CONSTANTS.NO; 
			return bCanEvolve == CONSTANTS.YES;
		}
	}

	public partial struct Items
	{
		public int ID;
		public int ItemNameID;
		public int ItemDescID;
		public string[] ResourceList;
		public string I_Icon;
		public int I_Type1;
		public int I_Type2;
		public int I_Slot_Type;
		public int Req_Class;
		public int I_Grade;
		public int I_PriceType;
		public int I_Price;
		public int I_MaxStack;
		public float Cooltime;
		public int I_OptionID;
		public int I_Skill1ID;
		public int I_Skill2ID;
		public int I_Level;
		public int Melt_Exp;
		public int Comebine_Group;
		public int NextID;
		/// <summary>
		/// 강화 필요한 PEB
		/// </summary>
		public int Req_PEB;
		/// <summary>
		/// 그래픽 사용 지역
		/// </summary>
		public int Item_Area;
		/// <summary>
		/// 옵션 수치에 더해지는 수치
		/// </summary>
		public int Enchant_Value;
		/// <summary>
		/// 아이템 요구 레벨
		/// </summary>
		public int I_Req_Level;

		public bool isPEB()
		{
			// Either PEB subtype counts as a PEB item.
			return (I_Type2 == CONSTANTS.ITEM_TYPE2_PEB_PICK || I_Type2 == CONSTANTS.ITEM_TYPE2_PEB_HIT);
		}

		public bool isSkill()
		{
			return (I_Type2 == CONSTANTS.ITEM_TYPE2_SKILL);
		}

		public string GetSkillText()
		{
			if( isSkill() )
			{
				Skills temp;
				if( GameDB.Instance.GetData( I_Skill1ID, out temp) )
				{
					// A flat HealValue wins over HealRatio. The ratio is shown as a whole percent,
					// so 0.25 becomes 25. Both use the same text id.
					if( temp.HealValue > 0 )
						return string.Format( GameDB.Instance.GetText( 35000027 ), temp.HealValue );
					else if( temp.HealRatio > 0 )
						return string.Format( GameDB.Instance.GetText( 35000027 ), Mathf.RoundToInt( temp.HealRatio * 100 ) );
				}
			}
			else if( isAutoItem() )
			{
				Skills temp;
				if( GameDB.Instance.GetData( I_Skill1ID, out temp) )
				{
					int nAutoPickLevel = temp.GetEffectValue( CONSTANTS.IINED_EFFECT_VARIABLE_AUTO_PICK_LEVEL );
					// A positive auto-pick level shows a fixed constant text instead of the
					// skill's own description.
					if( nAutoPickLevel > 0 )
						return GameDB.Instance.GetText( Plasma_GameConstants.GetData().A_ITEM_AUTO_STAR_4_TEXT );
					else
					{
						return temp.GetDescription();
					}
				}
			}

			// Returned when the item is neither kind, the skill lookup fails, or a skill item has
			// no positive heal value or ratio.
			return string.Empty;
		}
	}
}
