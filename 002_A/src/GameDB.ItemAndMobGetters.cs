using UnityEngine;
using System.Collections.Generic;

public partial class GameDB : AbstractSingleton<GameDB>
{
	/// <summary>
	/// 뽑기
	/// </summary>
	/// <param name="_nGacha_Box_ID">Gacha Box identifier.</param>
	/// <param name="_listGacha_Box">LIst gacha box.</param>
	public bool GetData( int _nGacha_Box_ID , out List<Gacha_Box> _listGacha_Box )
	{
        bool bResult = false;

        // On a miss, TryGetValue leaves the out list null, so callers must check the return value
        // before using it.
        bResult = this._tGachaBox.TryGetValue( _nGacha_Box_ID , out _listGacha_Box );

        if ( bResult == true )
        {
        }
        else
        {
            Logger.Instance.LOG_ERROR( "뽑기에 해당 ID가 존재하지 않음 ID : " + _nGacha_Box_ID );
        }

		return bResult;
	}

    /// <summary>
    /// Get Player status data
    /// </summary>
    /// <param name="_nLevel">Level.</param>
    public bool GetData( int _nLevel , out PC_Status _pc_status , bool _bFailExcept = false )
    {
        bool bResult = false;

        bResult = this._tPC_Status.TryGetValue( _nLevel , out _pc_status );

        if ( bResult == true )
        {
        }
        else
        {
            // _bFailExcept lets callers probe levels that may not exist without logging an error.
            if ( _bFailExcept == false )
            {
                Logger.Instance.LOG_ERROR( "플레이어 데이터에 해당 레벨이 존재하지 않음 레벨 : " + _nLevel );
            }
        }

        return bResult;
    }

    /// <summary>
    /// Gets the exp.
    /// </summary>
    /// <returns>The exp.</returns>
    /// <param name="_nLevel">Level.</param>
    public int GetExp( int _nLevel )
    {
        int nResult = 0;

        // A missing level yields 0 experience, which callers cannot tell apart from a level
        // defined with 0.
        PC_Exp dataPC_Exp;
        if ( this._tPC_Exp.TryGetValue( _nLevel , out dataPC_Exp ) == true )
        {
            nResult = dataPC_Exp.GainExp;
        }
        else
        {
            Logger.Instance.LOG_ERROR( "경험치가 정의되어 있지 않은 레벨 : " + _nLevel );
        }

        return nResult;
    }

    public bool GetData( int _nItemID , out PC_Exp _dataPC_Exp )
    {
        bool bResult = false;

        // The key is named as an item ID but the log reports it as a level.
        if ( ( bResult = this._tPC_Exp.TryGetValue( _nItemID , out _dataPC_Exp ) ) == true )
        {
        }
        else
        {
            Logger.Instance.LOG_ERROR( "레벨에 해당 경험치가 정의되어 있지 않음 레벨 : " + _nItemID );
        }

        return bResult;
    }

    public bool GetData( int _nItemID , out Items _dataItems , bool _bFailExcept = false )
    {
        bool bResult = false;

        bResult = this._tItems.TryGetValue( _nItemID , out _dataItems );

        if ( bResult == true )
        {
        }
        else
        {
            // ID 0 is treated as "no item" and never logged. _bFailExcept silences the log for
            // other misses.
            if ( _nItemID != 0 && _bFailExcept == false )
            {
                Logger.Instance.LOG_ERROR( "GameDB에 해당 아이템이 정의되어 있지 않음 ID : " + _nItemID );
            }
        }

        return bResult;
    }

    public bool GetData( int _nItemOptionID , out ItemOption _dataItemOption )
    {
        bool bResult = false;

        bResult = this._tItemOpt.TryGetValue( _nItemOptionID , out _dataItemOption );

        if ( bResult == true )
        {
        }
        else
        {
            // Option ID 0 means "no option" and is not logged.
            if ( _nItemOptionID != 0 ) Logger.Instance.LOG_ERROR( "GameDB에 해당 아이템 옵션이 정의되어 있지 않음 ID : " + _nItemOptionID );
        }

        return bResult;
    }

    /// <summary>
    /// 등급 값을 얻는다 
    /// </summary>
    /// <returns>The random grade value.</returns>
    /// <param name="_nItemID">item identifier</param>
    /// <param name="_nNetGrade">Net grade</param>
    public float GetGradeValue( int _nItemID , int _nNetGrade )
    {
        // 몬스터 드랍의 경우 보통 아이템 ID에 0을 넣는다   
        // 이때는 50에서 150 사이 값으로 리턴한다
        if ( _nItemID == 0 || _nNetGrade == 0 )
        {
            // 기획 부분에 해당 수치가 수정될 수 있으니 주의
            return Random.Range( 50f , 150f );
        }

        // 차후 오류가 난다면 기획 부분에서 아이템 ID가 제대로 정의 되지 않은 것 때문일 경우가 많다
        // 이를 위해서 로그 메시지를 굉장히 상세하게 출력하고 있다
        Items dataItems;

        // Every exit uses the normal path's scale of 50..150. When the item ID or net grade is 0,
        // the result is a random float from Unity's Random.Range(50f, 150f). A failed lookup
        // returns 100f, the middle of that span.
        if ( this.GetData( _nItemID , out dataItems ) == false )
        {
            Logger.Instance.LOG_ERROR( "아이템 ID가 GameDB에 정의되어 있지 않음 : " + _nItemID );

            return 100f;
        }

        // _nNetGrade (Drop % Grade)가 어느 구간에 포함되는지를 파악
        // Grade_Mins[] 과 Grade_Maxs[]와 _nNetGrade 값으로 구간을 판단한다
        Combine_Data dataCom;

        // _nNetGrade serves two purposes: it is the Combine_Data key here, and it is also the raw
        // number placed inside the Grade_Mins/Grade_Maxs span below.
        if ( this.GetData( _nNetGrade , out dataCom ) == false )
        {
            Logger.Instance.LOG_ERROR( "Combine_Data에 없는 ID 값 : " + _nNetGrade );

            return 100f;
        }

        CombineGroupData dataEnchant;

        // The enchant row is keyed by the Combine_Data Option, not by the item or net grade.
        if ( this.ScriptDataItemCombineByOption.TryGetValue( dataCom.Option , out dataEnchant ) == false )
        {
            Logger.Instance.LOG_ERROR( "Item_Enchant에서 ID에 대한 정의가 존재하지 않음 : " + _nNetGrade );

            return 100f;
        }

        // 장비 아이템의 등급 판단
        int nItemIndex = GetItemGradeIndex( ref dataItems ); // ABCDE 아이템 등급 판단

        // 옵션이 백분률 퍼센트로 나와야 하기 때문에 100을 곱함
        float fValue = ( ( ( _nNetGrade - dataEnchant.Grade_Mins[ nItemIndex ] ) / ( float )( dataEnchant.Grade_Maxs[ nItemIndex ] - dataEnchant.Grade_Mins[ nItemIndex ] ) ) ) * 100f + 50;

        // This maps _nNetGrade from the grade's Grade_Mins..Grade_Maxs span onto 50..150. For
        // example, min 200, max 400 and net grade 300 give (100 / 200) * 100 + 50 = 100. A net
        // grade outside the span gives a result outside 50..150.
        Logger.Instance.DE_LOG(
                "장비 아이템 최소: " + dataEnchant.Grade_Mins[ nItemIndex ] + 
                " 수치: " + _nNetGrade + 
                " 장비 아이템 최대: " + dataEnchant.Grade_Maxs[ nItemIndex ] +
                " 결과 : " + fValue
        );
        
        // 50 부터 150 사이의 값으로 출력
        return fValue;
    }

    /// <summary>
    /// Gets the index of the item grade.
    /// </summary>
    /// <returns>The item grade index.</returns>
    /// <param name="_dataItems">Item data.</param>
    public static int GetItemGradeIndex( ref Items _dataItems )
    {
        // Any I_Grade other than 1..4, including 0 and values above 4, falls to index 4.
        // Grade_Mins and Grade_Maxs therefore need at least five entries.
        int nIndex = 4; // Item Enchant Grade_Mins, Maxs 에서 ABCDE 등급을 구분하는 인덱스이다

        if ( _dataItems.I_Grade == 1 )
        {
            nIndex = 0;
        }
        else if ( _dataItems.I_Grade == 2 )
        {
            nIndex = 1;
        }
        else if ( _dataItems.I_Grade == 3 )
        {
            nIndex = 2;
        }
        else if ( _dataItems.I_Grade == 4 )
        {
            nIndex = 3;
        }

        return nIndex;
    }

    /// <summary>
    /// Gets the text of enchant.
    /// </summary>
    /// <returns>The text of enchant.</returns>
    /// <param name="_baseItem">base item.</param>
    /// <param name="_nEquipPart">Equip part.</param>
    public List<string> GetTextOfEnchant( CommonItem _baseItem , int _nEquipPart )
    {
        // A null return means the item or its combine group could not be resolved. An empty list
        // means every option was collapsed or skipped.
        if ( _baseItem == null )
        {
            return null;
        }

        Items dataItem;

        // 아이템 ID가 올바른지 확인
        if ( this.GetData( _baseItem.itemid , out dataItem ) == false )
        {
            Logger.Instance.LOG_ERROR( "아이템 테이블에 해당 아이템 ID를 가진 정보가 존재하지 않음 : " + _baseItem.itemid );

            return null;
        }

        // 인첸트 유무 확인과 콤바인 그룹을 확인을 한다
        List<CombineGroupData> listEnchantOption;

        // 콤바인 그룹을 얻어온다
        if ( this.ScriptDataCombines.TryGetValue( dataItem.Comebine_Group , out listEnchantOption ) == false )
        {
            Logger.Instance.LOG_ERROR( "콤바인 그룹에 해당 값이 없음 : " + dataItem.Comebine_Group );

            return null;
        }

        // Collapsing Option

        Dictionary<int , bool> dicCollapseOp = new Dictionary<int, bool>();

        // 투구 벨트 군화
        if ( _nEquipPart == 0 )
        {
            Combine_Data checkData;

            // 투구 부분 옵션 1과 2로 판단 
            if ( _baseItem.part_option2_id[ 0 ] != 0 )
            {
                if ( this.GetData( _baseItem.part_option2_id[ 0 ] , out checkData ))
                {
                    // Assigning through the indexer makes repeated Option values harmless, where
                    // Add would throw.
                    dicCollapseOp[ checkData.Option ] = true;
                }
            }

            // 벨트 부분 배타적 옵션으로 판단
            if ( _baseItem.part_option3_id[ 0 ] != 0 )
            {
                if ( this.GetData( _baseItem.part_option3_id[ 0 ] , out checkData ))
                {
                    dicCollapseOp[ checkData.Option ] = true;
                }
            }
        }
        // 벨트 장갑
        else if ( _nEquipPart == 1 )
        {
            Combine_Data checkData;

            // 투구 부분
            if ( _baseItem.part_option1_id[ 0 ] != 0 )
            {
                if ( this.GetData( _baseItem.part_option1_id[ 0 ] , out checkData ))
                {
                    dicCollapseOp[ checkData.Option ] = true;
                }
            }

            // 벨트 부분 배타적 옵션으로 판단
            if ( _baseItem.part_option3_id[ 0 ] != 0 )
            {
                if ( this.GetData( _baseItem.part_option3_id[ 0 ] , out checkData ))
                {
                    dicCollapseOp[ checkData.Option ] = true;
                }
            }
        }
        // 깃 멘트 목걸이
        else if ( _nEquipPart == 2 )
        {
            Combine_Data checkData;

            // 투구 부분
            if ( _baseItem.part_option1_id[ 0 ] != 0 )
            {
                if ( this.GetData( _baseItem.part_option1_id[ 0 ] , out checkData ))
                {
                    dicCollapseOp[ checkData.Option ] = true;
                }
            }

            // 벨트 부분 배타적 옵션으로 판단
            if ( _baseItem.part_option2_id[ 0 ] != 0 )
            {
                if ( this.GetData( _baseItem.part_option2_id[ 0 ] , out checkData ))
                {
                    dicCollapseOp[ checkData.Option ] = true;
                }
            }
        }

        // 아이템 등급에 따른 인덱스 percent 값에 따른 인덱스 파라미터로 전달
        int nIndex = GetItemGradeIndex( ref dataItem );

        List<string> listResult = new List<string>();

        foreach ( var itr in listEnchantOption )
        {
            // 만약 Collapsing Option에 포함되어 있다면 다음 와선 문으로
            if ( dicCollapseOp.ContainsKey( itr.OptionID ) == true )
            {
                continue;
            }

            // 값의 범위를 찾는다   
            Combine_Data tempMinData;

            // In this method the Grade_Mins/Grade_Maxs entries are used as Combine_Data IDs, and
            // their Value fields are the displayed numbers. An option missing either end is
            // skipped without adding text, though GetData still logs the miss.
            if ( this.GetData( itr.Grade_Mins[ nIndex ] , out tempMinData ) == false )
            {
                continue;
            }

            Combine_Data tempMaxData;

            if ( this.GetData( itr.Grade_Maxs[ nIndex ] , out tempMaxData ) == false )
            {
                continue;
            }

            // 텍스트 변경, 합성 아이템에서 넘겨줘야 한다
            string strText = string.Format(
                    GameDB.Instance.GetText( itr.rangeTextID ) ,
                    tempMinData.Value ,
                    tempMaxData.Value
                    );

            listResult.Add( strText );
        }

        return listResult;
    }

    /// <summary>
    /// Gets the enchant item data.
    /// </summary>
    /// <returns><c>true</c>, if enchant item data was gotten, <c>false</c> otherwise.</returns>
    /// <param name="_nItemId">N item identifier.</param>
    /// <param name="_retItem_Enchant">Ret item_ enchant.</param>
    public bool GetItemEnchantData( int _nItemId , out Item_Enchant _retItem_Enchant )
    {
        // An ID of 0 gives an empty Item_Enchant and false, so callers must not treat it as found.
        if ( _nItemId == 0 )
        {
            _retItem_Enchant = new Item_Enchant(); // 빈값 처리 여기 값을 잘못 다루고 B_Item에 _dataItem값 체크 조심

            return false; // 아이템 정보가 없을 때 값을 처리 하는 부분
        }

        // Item_Enchant에서 아이템 정보를 얻어온다
        if ( _tItemEnchant.TryGetValue( _nItemId , out _retItem_Enchant ) == true )
        {
            return true;
        }
        else
        {
            Logger.Instance.LOG_ERROR( "Item_Enchant에 아이템 정보 없음 : " + _nItemId );
        }

        return false;
    }

    /// <summary>
    /// Gets the eqp enchant item data.
    /// </summary>
    /// <returns><c>true</c>, if eqp enchant item data was gotten, <c>false</c> otherwise.</returns>
    /// <param name="_nItemId">N item identifier.</param>
    /// <param name="_outPartner_Enchant">Out partner_ enchant.</param>
    public bool GetEqpEnchantItemData( int _nItemId , out Partner_Enchant _outPartner_Enchant )
    {
        // Unlike the item enchant lookup, an ID of 0 here returns true with an empty
        // Partner_Enchant. Callers cannot tell it apart from a real row by the return value.
        if ( _nItemId == 0 )
        {
            _outPartner_Enchant = new Partner_Enchant(); // 빈값 처리 여기 값을 잘못 다루고 B_Item에 _dataItem값 체크 조심

            return true; // 아이템 정보가 없을 때 값을 처리 하는 부분
        }

        // Partner_Enchant에서 아이템 정보를 얻어온다
        if ( _tPartnerEnchant.TryGetValue( _nItemId , out _outPartner_Enchant ) == true )
        {
            return true;
        }
        else
        {
            Logger.Instance.LOG_ERROR( "Partner_Enchant에 아이템 정보 없음 : " + _nItemId );
        }

        return false;
    }

    /// <summary>
    /// Gets the item promotion data.
    /// </summary>
    /// <returns><c>true</c>, if the data was found, <c>false</c> otherwise.</returns>
    /// <param name="_nItemID">Item identifier.</param>
    public bool GetData( int _nItemID , out Item_Promotion _dataItem_Promotion )
    {
        bool bResult = false;

        // The assignment inside the condition stores the lookup result so it can be returned after
        // logging.
        if ( ( bResult = this._tItemPromotion.TryGetValue( _nItemID , out _dataItem_Promotion ) ) == true )
        {
        }
        else
        {
            Logger.Instance.LOG_ERROR( "Item_Promotion에 이펙트 주소 없음 : " + _nItemID );
        }

        return bResult;
    }

    public bool GetData( int _nItemID , out Items_Area _dataItems_Area )
    {
        bool bResult = false;

        if ( ( bResult = this._tItemArea.TryGetValue( _nItemID , out _dataItems_Area ) ) == true )
        {
        }
        else
        {
            Logger.Instance.LOG_ERROR( "Item_Area에 아이템 ID가 존재하지 않음 : " + _nItemID );
        }

        return bResult;
    }

    public bool GetData( int _nMobID , out Mobs _dataMob )
    {
        bool bResult = false;

        if ( ( bResult = this._tMob.TryGetValue( _nMobID , out _dataMob ) ) == true )
        {
        }
        else
        {
            Logger.Instance.LOG_ERROR( "MObs 데이터에 해당 ID가 존재하지 않음 : " + _nMobID );
        }

        return bResult;
    }

    public bool GetData( int _nMobID , out Mobs_Battle _dataMob_Battle )
    {
        bool bResult = false;

        if ( ( bResult = this._tMobBattle.TryGetValue( _nMobID , out _dataMob_Battle ) ) == true )
        {
        }
        else
        {
            Logger.Instance.LOG_ERROR( "Mobs_Battle 데이터에 해당 ID가 존재하지 않음 : " + _nMobID );

        }

        return bResult;
    }

    public bool GetData( int _nProps_ID , out Props _dataProp )
    {
        bool bResult = false;

        if ( ( bResult = this._tItemPROP.TryGetValue( _nProps_ID , out _dataProp ) ) == true )
        {
        }
        else
        {
            Logger.Instance.LOG_ERROR( "소품에 해당 ID가 존재하지 않음 ID : " + _nProps_ID );
        }

        return bResult;
    }

    public bool GetData( int _nCombineID , out Combine_Data _dataCombine )
    {
        bool bResult = false;

        // Every lookup in GetGradeValue and GetTextOfEnchant passes through here, so each missing
        // combine ID is logged once here in addition to any caller log.
        if ( ( bResult = _tMaterial_Data.TryGetValue( _nCombineID , out _dataCombine ) ) == true )
        {
        }
        else
        {
            Logger.Instance.LOG_ERROR( "Combine Data에 해당 아이디가 존재하지 않음 ID : " + _nCombineID );
        }

        return bResult;
    }
}
