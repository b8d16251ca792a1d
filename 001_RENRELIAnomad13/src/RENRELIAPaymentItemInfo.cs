    /*!
      @interface RENRELIAPaymentItemInfo
      @brief 課金要求の対象となるアイテム情報クラス
    */
    public class RENRELIAPaymentItemInfo
    {
        /*!
          @enum RENRELIAItemProvideType
          @brief 課金商品の提供種別
          */
        public enum RENRELIAItemProvideType
        {
            /*! 課金コイン */
            RENRELIA_ITEMPROVIDETYPE_COIN,
            /*! 課金アイテム */
            RENRELIA_ITEMPROVIDETYPE_ITEM
        }

        /*!
          @enum RENRELIAItemUseType
          @brief 課金商品の利用回数種別
        */
        public enum RENRELIAItemUseType
        {
            /*! 1回 */
            RENRELIA_ITEMUSETYPE_ONCE,
            /*! 常時 */
            RENRELIA_ITEMUSETYPE_FOREVER
        }
        

#region 変数(RENRELIAPaymentItemInfo固有)
        /*! ID */
        private string mItemID;
        /*! 名称 */
        private string mItemName;
        /*! 提供種別 */
        private RENRELIAItemProvideType mItemProvideType;
        /*! 利用回数種別 */
        private RENRELIAItemUseType  mItemUseType;
        /*! 商品説明文 */
        private string mItemDescription;
        /*! 商品情報 */
        private string mItemInfomation;
        /*! 課金コイン時の提供コイン数/数量（アイテムコロン数） */
        private int mItemQuantity;
		
#endregion

#region コンストラクタ
		/* コンストラクタ */
        public RENRELIAPaymentItemInfo(string itemId, string itemName, int itemProvideType, int itemUserType, string itemDescription, string itemInformation, int itemQuantity)
        {
            // Unlike the other classes here, this one copies every value into managed fields, so
            // it holds no native object and needs no Dispose.
            mItemID = itemId;
            mItemName = itemName;
            // The int is cast to the enum without a range check. Values outside 0 and 1 are kept
            // as they are and will not match either named member.
            mItemProvideType = (RENRELIAItemProvideType)itemProvideType;
            // Same unchecked cast; 0 means ONCE and 1 means FOREVER, following declaration order.
            // Reordering the enum members changes how native values are mapped.
            mItemUseType = (RENRELIAItemUseType)itemUserType;
            mItemDescription = itemDescription;
            mItemInfomation = itemInformation;
            mItemQuantity = itemQuantity;
        }
#endregion

#region インスタンスメソッド
        /*!
          @brief RENRELIAPaymentItemInfoオブジェクトを文字列に変換する
          @return 変換された文字列
        */
        public override string ToString()
        {
            // Enum fields print by name, for example RENRELIA_ITEMPROVIDETYPE_COIN; out-of-range values
            // print as their number.
            string ret = "[RENRELIAPaymentItemInfo] " 
                + "mItemID=" + mItemID
                + ",mItemName=" + mItemName
                + ",mItemProvideType=" + mItemProvideType
                + ",mItemUseType=" + mItemUseType
                + ",mItemDescription=" + mItemDescription
                + ",mItemInfomation=" + mItemInfomation
                + ",mItemQuantity=" + mItemQuantity;
            
            return ret;
        }
		
        /*!
          @brief アプリ内上で一意な決済商品IDを取得する
          @return アプリ内上で一意な決済商品ID
        */
        public string GetItemID()
        {
            return mItemID;
        }
		
        /*!
          @brief アイテム名を取得する
          @return アイテム名
        */
        public string GetItemName()
        {
            return mItemName;
        }
		
        /*!
          @brief 提供種別を取得する
          @return 提供種別
        */
        public RENRELIAItemProvideType GetItemProvideType()
        {
            return mItemProvideType;
        }
		
        /*!
          @brief 利用回数種別を取得する
          @return 利用回数種別
        */
        public RENRELIAItemUseType GetItemUseType()
        {
            return mItemUseType;
        }
		
        /*!
          @brief アイテム説明文を取得する
          @return アイテム説明文
        */
        public string GetItemDescription()
        {
            return mItemDescription;
        }
		
        /*!
          @brief アイテム情報を取得する
          @return アイテム情報
        */
        public string GetItemInfomation()
        {
            return mItemInfomation;
        }
		
        /*!
          @brief 提供数量/提供コイン数を取得する
          @return 提供数量/提供コイン数
        */
        public int GetItemQuantity()
        {
            // For coin products this is the number of coins granted; for item products it is the
            // item quantity.
            return mItemQuantity;
        }
#endregion
    }
