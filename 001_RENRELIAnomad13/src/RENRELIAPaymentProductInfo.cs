/*
 * Wraps one native payment product object that is identified by an int data number. Each getter
 * passes that number to a matching public static method, which calls
 * RENRELIAAndroidManager.CallStatic by function name. String results pass through
 * Util.GetSystemString, and the price comes back directly as a double. GetItemInfoList works
 * differently: it receives one string holding every item and parses it into new managed
 * RENRELIAPaymentItemInfo objects. Dispose releases the native data through
 * RENRELIAUnityPluginController.renrelia_global_releaseObject, after which the data number refers
 * to released data.
 */
using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

    /*!
      @interface RENRELIAPaymentProductInfo
      @brief 課金プロダクト（商品群）情報クラス
    */
    public class RENRELIAPaymentProductInfo : IDisposable
    {
#region 変数(RENRELIAPaymentProductInfo固有)
        /// <summary>
        /// Data number of the native product object. It is set once in the constructor, and every
        /// getter and Dispose use it.
        /// </summary>
        private int productInfoNum;
        
        // 商品ID
        private string productID;
        
        // 商品名
        private string productName;
        
        // 商品説明
        private string productDescription;
        
        // 商品情報
        private string poductInformation;
        
        // 通貨
        private string currency;
        
        // 価格
        private double price;
        
        // 有効開始日時
        private string validStartDate;
        
        // 有効終了日時
        private string validEndDate;
        
        // 課金要求対象アイテム情報一覧
        private List<RENRELIAPaymentItemInfo> itemInfos;
        
        
        
#endregion

#region コンストラクタ(デストラクタ)
        /* コンストラクタ */
        public RENRELIAPaymentProductInfo(int productInfoNum)
        {
            // 破棄対象のデータ番号を控えておく
            this.productInfoNum = productInfoNum;
        }
        
        // オブジェクトを破棄する
        public void Dispose()
        {
            // ネイティブ側のデータを削除する
            RENRELIAUnityPluginController.renrelia_global_releaseObject(productInfoNum);
        }
        
#endregion

#region インスタンスメソッド
        /*!
          @brief RENRELIAPaymentProductInfoオブジェクトを文字列に変換する
          @return 変換された文字列
        */
        public override string ToString()
        {
            return Util.GetSystemString(renrelia_productInfo_toString(productInfoNum));
        }
        
        /*!
          @brief 商品IDを取得する
          @return 商品ID
        */
        public string GetProductID()
        {
            return Util.GetSystemString(renrelia_productInfo_getProductID(productInfoNum));
        }
        
        /*!
          @brief 商品名を取得する
          @return 商品名
        */
        public string GetProductName()
        {
            return Util.GetSystemString(renrelia_productInfo_getProductName(productInfoNum));
        }
        
        /*!
          @brief 商品説明を取得する
          @return 商品説明
        */
        public string GetProductDescription()
        {
            return Util.GetSystemString(renrelia_productInfo_getProductDescription(productInfoNum));
        }
        
        /*!
          @brief 商品情報を取得する
          @return 商品情報
        */
        public string GetProductInformation()
        {
            return Util.GetSystemString(renrelia_productInfo_getProductInformation(productInfoNum));
        }
        
        /*!
          @brief 通貨を取得する
          @return 通貨
        */
        public string GetCurrency()
        {
            return Util.GetSystemString(renrelia_productInfo_getCurrency(productInfoNum));
        }
        
        /*!
          @brief 価格を取得する
          @return 価格
        */
        public double GetPrice()
        {
            // The price comes back from the native call as a double and, unlike the string
            // getters, does not go through Util.GetSystemString.
            return renrelia_productInfo_getPrice(productInfoNum);
        }
        
        /*!
          @brief 有効開始日時を取得する
          @return 有効開始日時
        */
        public string GetValidStartDate()
        {
            // Returned as the raw native string without being parsed into a DateTime, unlike the
            // dates in RENRELIAGameLog.
            return Util.GetSystemString(renrelia_productInfo_getValidStartDate(productInfoNum));
        }
        
        /*!
          @brief 有効終了日時を取得する
          @return 有効終了日時
        */
        public string GetValidEndDate()
        {
            return Util.GetSystemString(renrelia_productInfo_getValidEndDate(productInfoNum));
        }
		
        /*!
          @brief 課金要求の対象となるアイテム情報一覧を取得する
          @return 課金要求の対象となるアイテム情報一覧
        */
        public List<RENRELIAPaymentItemInfo> GetItemInfoList()
        {
            // The native side returns the whole item list as a single string. It is converted once
            // here and then read piece by piece through the same ref buffer.
            string strBuffer = Util.GetSystemString(renrelia_productInfo_getItemInfoList(productInfoNum));
            List<RENRELIAPaymentItemInfo> items = new List<RENRELIAPaymentItemInfo>();
            // count must start with a value because it is passed by ref. If it stays 0 or is
            // negative, the loop below does not run and an empty list is returned.
            int count = 0;
            // The item count is read from the buffer first, before any item fields.
            Util.StringBuilder.GetIntValue(ref strBuffer, ref count);
            for(int i= 0 ; i < count ; ++i)
            {
                // Each local gets a start value because ref arguments must be definitely assigned.
                // Declaring them inside the loop gives every item fresh values, so nothing carries
                // over from the previous item.
                string itemId = string.Empty;
                string itemName = string.Empty;
                int itemProvideType = 0;
                int itemUseType = 0;
                string itemDescription = string.Empty;
                string itemInformation = string.Empty;
                int itemQuantity = 0;
                // The seven reads follow a fixed order on the same buffer: id, name, provide type,
                // use type, description, information, quantity. This order has to match the layout
                // of the native string. For example, with a count of 2, fourteen values are read
                // after the count, seven for each item.
                Util.StringBuilder.GetStringValue(ref strBuffer, ref itemId);
                Util.StringBuilder.GetStringValue(ref strBuffer, ref itemName);
                // The provide and use types arrive as ints and are cast to the enums in the
                // RENRELIAPaymentItemInfo constructor without a range check. 0 becomes the first
                // member (COIN or ONCE), and 1 becomes the second (ITEM or FOREVER).
                Util.StringBuilder.GetIntValue(ref strBuffer, ref itemProvideType);
                Util.StringBuilder.GetIntValue(ref strBuffer, ref itemUseType);
                Util.StringBuilder.GetStringValue(ref strBuffer, ref itemDescription);
                Util.StringBuilder.GetStringValue(ref strBuffer, ref itemInformation);
                Util.StringBuilder.GetIntValue(ref strBuffer, ref itemQuantity);
                // Builds a new managed RENRELIAPaymentItemInfo for each item; none of them keeps a link
                // to the native object.
                items.Add(new RENRELIAPaymentItemInfo(itemId, itemName, itemProvideType, itemUseType, itemDescription, itemInformation, itemQuantity));
            }
                        
            // The returned list and its items are plain managed objects, and disposing this
            // product only releases its own data number.
            return items;
        }
#endregion        

#region ネイティブメソッド呼び出し
        /*!
          @brief RENRELIAPaymentProductInfoオブジェクトを文字列に変換する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 変換された文字列
        */
        public static string renrelia_productInfo_toString(int handlerNum)
        {
            // handlerNum here is the product's data number passed in by the instance getters, not
            // a callback handler number.
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_toString", handlerNum);
        }
        
        /*!
          @brief 商品IDを取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 商品ID
        */
        public static string renrelia_productInfo_getProductID(int handlerNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_getProductID", handlerNum);
        }
        
        /*!
          @brief 商品名を取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 商品名
        */
        public static string renrelia_productInfo_getProductName(int handlerNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_getProductName", handlerNum);
        }
        
        
        /*!
          @brief 商品説明を取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 商品説明
        */
        public static string renrelia_productInfo_getProductDescription(int handlerNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_getProductDescription", handlerNum);
        }
        
        /*!
          @brief 商品情報を取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 商品情報
        */
        public static string renrelia_productInfo_getProductInformation(int handlerNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_getProductInformation", handlerNum);
        }
        
        /*!
          @brief 通貨を取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 通貨
        */
        public static string renrelia_productInfo_getCurrency(int handlerNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_getCurrency", handlerNum);
        }
        
        /*!
          @brief 価格を取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 価格
        */
        public static double renrelia_productInfo_getPrice(int handlerNum)
        {
            // CallStatic<double> tells the native call to return the price as a double, and this
            // type has to agree with what the native function returns.
            return RENRELIAAndroidManager.CallStatic<double>("renrelia_productInfo_getPrice", handlerNum);
        }
        
        /*!
          @brief 有効開始日時を取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 有効開始日時
        */
        public static string renrelia_productInfo_getValidStartDate(int handlerNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_getValidStartDate", handlerNum);
        }
        
        /*!
          @brief 有効終了日時を取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 有効終了日時
        */
        public static string renrelia_productInfo_getValidEndDate(int handlerNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_getValidEndDate", handlerNum);
        }

        /*!
          @brief 課金要求の対象となるアイテム情報一覧を取得する
          @param RENRELIAPaymentProductInfoオブジェクトのデータ番号
          @return 課金要求の対象となるアイテム情報一覧
        */
        public static string renrelia_productInfo_getItemInfoList(int handlerNum)
        {
            // Returns the encoded item list as a raw string; the parsing into items happens in
            // GetItemInfoList.
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_productInfo_getItemInfoList", handlerNum);
        }
#endregion
    }
