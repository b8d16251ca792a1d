/*
 * Wraps one native OAuth 2.0 object that is identified by an int data number. Each instance getter
 * passes that number to a matching public static method, which calls
 * RENRELIAAndroidManager.CallStatic with the native function name. String results pass through
 * Util.GetSystemString, while the bool from HasAccessToken is returned unchanged. Dispose hands
 * the data number to RENRELIAUnityPluginController.renrelia_global_releaseObject, so any getter
 * called after that passes a number whose native data has already been released.
 */
using System;
using EVDANO.Renrelia;

    /*!
      @interface HSPOAuth20
      @brief OAuth 2.0オブジェクトのクラス
    */
    public class HSPOAuth20 : IDisposable
    {
#region 変数(HSPOAuth20固有)
        /// <summary>
        /// Data number of the native OAuth 2.0 object. It is set only in the constructor, every
        /// getter passes it to the native call, and Dispose releases it.
        /// </summary>
        private int oAuth20Num;
        
#endregion

#region コンストラクタ(デストラクタ)
        /* コンストラクタ */
        public HSPOAuth20(int oAuth20Num)
        {
            // 破棄対象のデータ番号を控えておく
            this.oAuth20Num = oAuth20Num;
        }
        
        // オブジェクトを破棄する
        public void Dispose()
        {
            // ネイティブ側のデータを削除する
            RENRELIAUnityPluginController.renrelia_global_releaseObject(oAuth20Num);
        }
#endregion

#region インスタンスメソッド
        /*!
          @brief アクセストークンの取得先サービスプロバイダを取得する
          @return アクセストークンの取得先サービスプロバイダ
        */
        public string GetServiceProvider()
        {
            // The string from the native call passes through Util.GetSystemString before it is
            // returned, and the other string getters below do the same.
            return Util.GetSystemString(renrelia_oAuth20_getServiceProvider(oAuth20Num));
        }
        
        /*!
          @brief OAuthクライアント名を取得する
          アプリケーション毎に、認証・認可プラットフォーム事業者へ認可した恒久アクセストークン取得権限の集合（アプリケーション名）をOAuthクライアント名としている。認可権限は、アプリケーション開発者が利用するサービスによって事業者より付与された権限となる。
          @return OAuthクライアント名
        */
        public string GetConsumerKey()
        {
            return Util.GetSystemString(renrelia_oAuth20_getConsumerKey(oAuth20Num));
        }
        
        /*!
          @brief OAuthクライアントパスワードを取得する
          @return OAuthクライアントパスワード
        */
        public string GetConsumerSecret()
        {
            return Util.GetSystemString(renrelia_oAuth20_getConsumerSecret(oAuth20Num));
        }
        
        /*!
          @brief アクセストークンの所有状態を確認する
          @return 所有状態 
        */
        public bool HasAccessToken()
        {
            // The bool from the native call is returned as is, with no conversion step, unlike the
            // string getters.
            return renrelia_oAuth20_hasAccessToken(oAuth20Num);
        }
        
        /*!
          @brief アクセストークンを取得する
          @return アクセストークン
        */
        public string GetAccessToken()
        {
            return Util.GetSystemString(renrelia_oAuth20_getAccessToken(oAuth20Num));
        }
#endregion
    
#region ネイティブメソッド呼び出し
        /*!
          @brief アクセストークンの取得先サービスプロバイダを取得する
          @param oAuth20Num データ番号
          @return アクセストークンの取得先サービスプロバイダ
        */
        public static string renrelia_oAuth20_getServiceProvider(int oAuth20Num)
        {
            // The first argument is the native function name written as a string, so it must match
            // the name on the native side exactly. A mismatch shows up only when the call runs,
            // not at compile time.
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_oAuth20_getServiceProvider", oAuth20Num);
        }
        
        /*!
          @brief OAuthクライアント名を取得する
          アプリケーション毎に、認証・認可プラットフォーム事業者へ認可した恒久アクセストークン取得権限の集合（アプリケーション名）をOAuthクライアント名としている。認可権限は、アプリケーション開発者が利用するサービスによって事業者より付与された権限となる。
          @param oAuth20Num HSPOAuth20オブジェクトのデータ番号
          @return OAuthクライアント名
          
        */
        public static string renrelia_oAuth20_getConsumerKey(int oAuth20Num)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_oAuth20_getConsumerKey", oAuth20Num);
        }
		
        /*!
          @brief OAuthクライアントパスワードを取得する
          @param oAuth20Num HSPOAuth20オブジェクトのデータ番号
          @return OAuthクライアントパスワード
        */
        public static string renrelia_oAuth20_getConsumerSecret(int oAuth20Num)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_oAuth20_getConsumerSecret", oAuth20Num);
        }
		
        /*!
          @brief アクセストークンの所有状態を確認する
          @param oAuth20Num HSPOAuth20オブジェクトのデータ番号
          @return 所有状態
        */
        public static bool renrelia_oAuth20_hasAccessToken(int oAuth20Num)
        {
            // The type argument of CallStatic sets the expected return type, here bool, and it has
            // to agree with what the native function returns.
            return RENRELIAAndroidManager.CallStatic<bool>("renrelia_oAuth20_hasAccessToken", oAuth20Num);
        }
		
        /*!
          @brief アクセストークンを取得する
          @param oAuth20Num HSPOAuth20オブジェクトのデータ番号
          @return アクセストークン
        */
        public static string renrelia_oAuth20_getAccessToken(int oAuth20Num)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_oAuth20_getAccessToken", oAuth20Num);
        }
#endregion
    }
