using System.Collections.Generic;
using System;
using EVDANO.Renrelia;

    /*!
      @interface RENRELIAGame
      @brief ゲーム情報クラス
    */
    public class RENRELIAGame : IDisposable
    {
#region RENRELIALoadGamesCB			
        /// <summary>
        /// Callback contract for LoadGames; the caller receives the loaded games together with the
        /// result of the request.
        /// </summary>
        public interface RENRELIALoadGamesCB
        {
            /// <summary>
            /// Called once the native side finishes loading; each RENRELIAGame in the list wraps a
            /// native object, so the receiver should Dispose each one when done.
            /// </summary>
            void OnGamesLoad(List<RENRELIAGame> games, RENRELIAResult result);
        }
#endregion
#region 変数(RENRELIAGame固有)
        /// <summary>
        /// Data number of the native object this wrapper reads from; every getter passes it across,
        /// and Dispose releases it, so no getter should be called after Dispose.
        /// </summary>
        private int gameNum;
#endregion
#region コンストラクタ(デストラクタ)
        /* コンストラクタ */
        public RENRELIAGame(int gameNum)
        {
            // 破棄対象のデータ番号を控えておく
            this.gameNum = gameNum;

        }
        
        // オブジェクトを破棄する
        public void Dispose()
        {
            // ネイティブ側のデータを削除する
            RENRELIAUnityPluginController.renrelia_global_releaseObject(gameNum);
        }
#endregion

#region インスタンスメソッド
        /*!
          @brief RENRELIAGameオブジェクトを文字列に変換する
          @return 変換された文字列
        */
        public override string ToString()
        {
            // Native strings pass through Util.GetSystemString before being returned, the same as
            // every string getter in this class.
            return Util.GetSystemString(renrelia_game_toString(gameNum));
        }
        
        /*!
          @brief ゲーム番号を取得する
          @return ゲーム番号
        */
        public int GetGameNo()
        {
            // Read fresh from the native object on every call; nothing is cached on the managed
            // side.
            return renrelia_game_getGameNo(gameNum);
        }
		
        /*!
          @brief ゲームIDを取得する
          @return ゲームID
        */
        public string GetGameID()
        {
            return Util.GetSystemString(renrelia_game_getGameID(gameNum));
        }
		
        /*!
          @brief ゲーム名を取得する
          @return ゲーム名
        */
        public string GetGameName()
        {
            return Util.GetSystemString(renrelia_game_getGameName(gameNum));
        }
		
        /*!
          @brief ゲームアイコンURLを取得する
          @return ゲームアイコンURL
        */
        public string GetGameIconURL()
        {
            return Util.GetSystemString(renrelia_game_getGameIconURL(gameNum));
        }
		
        /*!
          @brief URIステータスコードを取得する
          @return URIステータスコード
        */
        public string GetStatusCode()
        {
            return Util.GetSystemString(renrelia_game_getStatusCode(gameNum));
        }
		
        /*!
          @brief ゲーム管理者会員番号を取得する
          @return ゲーム管理者会員番号
        */
        public long GetAdminMemberNo()
        {
            // Returned as a long because member numbers are carried as 64-bit values, matching
            // memberNo in RENRELIAGameLog.LoadGameLogs.
            return renrelia_game_getAdminMemberNo(gameNum);
        }
		
        /*!
          @brief 誘導用URLを取得する
          @return 誘導用URL
        */
        public string GetRedirectionURL()
        {
            return Util.GetSystemString(renrelia_game_getRedirectionURL(gameNum));
        }
        
        /*!
          @brief ゲーム端末バンドルIDを取得する
          @return ゲーム端末バンドルID
        */
        public string GetBundleID()
        {
            return Util.GetSystemString(renrelia_game_getBundleID(gameNum));
        }
        
        /*!
          @brief ゲーム端末その他独自URLを取得する
          @return ゲーム端末その他独自URL
        */
        public string GetCustomURL()
        {
            return Util.GetSystemString(renrelia_game_getCustomURL(gameNum));
        }
        /*!
          @brief ゲーム端末依存ゲームアプリ連携状態を取得する
          @return ゲーム端末依存ゲームアプリ連携状態
        */
        public bool IsSupported()
        {
            // Reported by the native side per game and device; this wrapper does no check of its
            // own.
            return renrelia_game_isSupported(gameNum);
        }
		
        /*!
          @brief ゲーム端末にアプリケーションがインストールされているか判定する
          @return インストール状態
        */
        public bool IsInstalled()
        {
            // Queried at call time, so the result can change between calls if the app is installed
            // or removed.
            return renrelia_game_isInstalled(gameNum);
        }
		
        /*!
          @brief ゲーム端末でアプリケーションを起動させる
          @param requestURI 呼び出し元URI
          @return 成功したかどうか
        */
        public bool LaunchApp(string requesterURI)
        {
            RENRELIALog.Debug("Launch App. Requester URI : "+ requesterURI);
			// requesterURI is logged before the call and passed through unchanged; the returned
			// bool only reports whether the native launch request succeeded.
			return renrelia_game_launchApp(gameNum, requesterURI);
        }
		
        /*!
          @brief ストアアプリで対象のゲームアプリケーションページを開く
          @param requestURI 呼び出し元URI
          @return 成功したかどうか
        */
        public bool LaunchStore(string requesterURI)
        {
            RENRELIALog.Debug("Launch Store. Requester URI : "+ requesterURI);
			// Same logging and pass-through pattern as LaunchApp, but this opens the store page
			// instead.
			return renrelia_game_launchStore(gameNum, requesterURI);
        }
		
        /*!
          @brief ゲームアプリケーションがインストールされていない場合にストアアプリで対象のゲームアプリケーションページを開き、インストールされている場合にゲームアプリケーションを起動する
          @param requestURI 呼び出し元URI
          @return 成功したかどうか
        */
        public bool LaunchAppOrStore(string requesterURI)
        {
            RENRELIALog.Debug("Launch AppOrStore. Requester URI : "+ requesterURI);
			// The choice between launching the app and opening the store is made on the native
			// side, not here.
			return renrelia_game_launchAppOrStore(gameNum, requesterURI);
        }
		
        /*!
          @brief ゲーム情報一覧を取得する。
          
          index, countパラメータに大きな数値を指定する事で、より多くの情報を取得可能である。
          但し、処理時間は長くなるのでUI応答性の事を考慮した場合は非同期処理にて実行する事を推奨。
          
          @param index 検索開始位置
          @param count 検索数(マイナスを指定した場合は origin=0 & params=0 の扱いになる)
          @param callback コールバック
        */
        public static void LoadGames(int index, int count, RENRELIALoadGamesCB callback)
        {
            // index and count are logged and forwarded as given; a negative count is not rejected
            // here and is left for the native side to handle.
            RENRELIALog.Debug(string.Format("Load Games. index : {0}, count : {1}", index, count));
            // The callback is registered before the native call so that the handler number exists
            // when the native side reports back.
            int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
            renrelia_game_loadGames(index, count, handlerNum);
        }
		
        /*!
          @brief gamNosで指定されたゲーム情報一覧を取得する。
          
          @param gameNos ゲーム番号リスト
          @param callback コールバック
        */
        public static void LoadGames(List<int> gameNos, RENRELIALoadGamesCB callback)
        {
            // List<int>.ToString prints the type name, not the contents, so the numbers themselves
            // never appear in the log.
            RENRELIALog.Debug("Load Games. GameNos : "+ gameNos.ToString());
            int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
            // The list is copied into a plain int array because the native call takes an array,
            // not a List; an empty list gives a zero-length array.
            int[] array = new int[gameNos.Count];
            int i = 0;
            foreach (int gameNo in gameNos)
            {
                array[i] = gameNo;
                i++;
            }
            // Uses the array overload so the native side looks up the listed game numbers instead
            // of a range.
            renrelia_game_loadGames2(array, handlerNum);
        }
#endregion		
#region ネイティブメソッド呼び出し
        /*!
          @brief RENRELIAGameオブジェクトを文字列に変換する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return 変換された文字列
        */
        public static string renrelia_game_toString(int gameNum)
        {
            // Every native call below goes through RENRELIAAndroidManager.CallStatic, using the
            // exported function name as a string; renaming one side without the other breaks the
            // call only at runtime.
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_game_toString", gameNum);
        }
        /*!
          @brief ゲーム番号を取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return ゲーム番号
        */
        public static int renrelia_game_getGameNo(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<int>("renrelia_game_getGameNo", gameNum);
        }

        /*!
          @brief ゲームIDを取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return ゲームID
        */
        public static string renrelia_game_getGameID(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_game_getGameID", gameNum);
        }

        /*!
          @brief ゲーム名を取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return ゲーム名
        */
        public static string renrelia_game_getGameName(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_game_getGameName", gameNum);
        }

        /*!
          @brief ゲームアイコンURLを取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return ゲームアイコンURL
        */
        public static string renrelia_game_getGameIconURL(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_game_getGameIconURL", gameNum);
        }

        /*!
          @brief URIステータスコードを取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return URIステータスコード
        */
        public static string renrelia_game_getStatusCode(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_game_getStatusCode", gameNum);
        }

        /*!
          @brief ゲーム管理者会員番号を取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return ゲーム管理者会員番号
        */
        public static long renrelia_game_getAdminMemberNo(int gameNum)
        {
            // The type argument must match the native return type; long here pairs with
            // GetAdminMemberNo.
            return RENRELIAAndroidManager.CallStatic<long>("renrelia_game_getAdminMemberNo", gameNum);
        }

        /*!
          @brief 誘導用URLを取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return 誘導用URL
        */
        public static string renrelia_game_getRedirectionURL(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_game_getRedirectionURL", gameNum);
        }

        /*!
          @brief ゲーム端末バンドルIDを取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return ゲーム端末バンドルID
        */
        public static string renrelia_game_getBundleID(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_game_getBundleID", gameNum);
        }

        /*!
          @brief ゲーム端末その他独自URLを取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return ゲーム端末その他独自URL
        */
        public static string renrelia_game_getCustomURL(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_game_getCustomURL", gameNum);
        }

        /*!
          @brief ゲーム端末依存ゲームアプリ連携状態を取得する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return ゲーム端末依存ゲームアプリ連携状態
        */
        public static bool renrelia_game_isSupported(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<bool>("renrelia_game_isSupported", gameNum);
        }

        /*!
          @brief ゲーム端末にアプリケーションがインストールされているか判定する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @return インストール状態
        */
        public static bool renrelia_game_isInstalled(int gameNum)
        {
            return RENRELIAAndroidManager.CallStatic<bool>("renrelia_game_isInstalled", gameNum);
        }

        /*!
          @brief ゲーム端末でアプリケーションを起動させる
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @param requestURI 呼び出し元URI
          @return 成功したかどうか
        */
        public static bool renrelia_game_launchApp(int gameNum, string requesterURI)
        {
            return RENRELIAAndroidManager.CallStatic<bool>("renrelia_game_launchApp", gameNum, requesterURI);
        }

        /*!
          @brief ストアアプリで対象のゲームアプリケーションページを開く
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @param requestURI 呼び出し元URI
          @return 成功したかどうか
        */
        public static bool renrelia_game_launchStore(int gameNum, string requesterURI)
        {
            return RENRELIAAndroidManager.CallStatic<bool>("renrelia_game_launchStore", gameNum, requesterURI);
        }

        /*!
          @brief ゲームアプリケーションがインストールされていない場合にストアアプリで対象のゲームアプリケーションページを開き、インストールされている場合にゲームアプリケーションを起動する
          @param gameNum RENRELIAGameオブジェクトのデータ番号
          @param requestURI 呼び出し元URI
          @return 成功したかどうか
        */
        public static bool renrelia_game_launchAppOrStore(int gameNum, string requesterURI)
        {
            return RENRELIAAndroidManager.CallStatic<bool>("renrelia_game_launchAppOrStore", gameNum, requesterURI);
        }

        /*!
          @brief ゲーム情報一覧を取得する。
          @param index 検索開始位置
          @param count 検索数(マイナスを指定した場合は origin=0 & params=0 の扱いになる)
          @param handlerNum コールバックハンドラのハンドラ番号
        */
        public static void renrelia_game_loadGames(int index, int count, int handlerNum)
        {
            RENRELIAAndroidManager.CallStatic("renrelia_game_loadGames", index, count, handlerNum);
        }

        /*!
          @brief ゲーム情報一覧を取得する。
          @param gameNos ゲーム番号リスト
          @param handlerNum コールバックハンドラのハンドラ番号
        */
        public static void renrelia_game_loadGames2(int[] gameNos, int handlerNum)
        {
            // Sends the same function name as renrelia_game_loadGames but with different arguments (an
            // array and a handler), so the native side tells the two overloads apart by their
            // parameters.
            RENRELIAAndroidManager.CallStatic("renrelia_game_loadGames", gameNos, handlerNum);
        } 
#endregion
    }
