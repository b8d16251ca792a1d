using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

    /*!
      @interface RENRELIAGameLog
      @brief プレイ実績情報クラス
    */
    public class RENRELIAGameLog : IDisposable
    {
#region RENRELIALoadGameLogsCB	
        /// <summary>
        /// Callback contract for LoadGameLogs; it delivers the play records together with the
        /// result of the request.
        /// </summary>
        public interface RENRELIALoadGameLogsCB
        {
            /// <summary>
            /// Each RENRELIAGameLog wraps a native object and should be disposed by the receiver.
            /// </summary>
            void OnGameLogsLoad(List<RENRELIAGameLog> gameLogs, RENRELIAResult result);
        }
#endregion

#region 変数(RENRELIAGameLog固有)
        /// <summary>
        /// Data number of the native play record; it is used by every getter and released by
        /// Dispose.
        /// </summary>
        private int gameLogNum;
        
#endregion

#region コンストラクタ(デストラクタ)
        /* コンストラクタ */
        public RENRELIAGameLog(int gameLogNum)
        {
            // 破棄対象のデータ番号を控えておく
            this.gameLogNum = gameLogNum;
        }
        
        // オブジェクトを破棄する
        public void Dispose()
        {
            // ネイティブ側のデータを削除する
            RENRELIAUnityPluginController.renrelia_global_releaseObject(gameLogNum);
        }
#endregion

#region インスタンスメソッド
        /*!
          @brief RENRELIAGameLogオブジェクトを文字列に変換する
          @return 変換された文字列
        */
        public override string ToString()
        {
            return Util.GetSystemString(renrelia_gameLog_toString(gameLogNum));
        }
		
        /*!
          @brief ゲーム番号を取得する
          @return ゲーム番号
        */
        public int GetGameNo()
        {
            return renrelia_gameLog_getGameNo(gameLogNum);
        }
		
        /*!
          @brief 初プレイ日を取得する
          @return 初プレイ日
        */
        public DateTime GetFirstPlayedDate()
        {
            // The native side returns the date as a 14-digit string, for example "20240131235959"
            // for 2024-01-31 23:59:59.
            string strDate = Util.GetSystemString(renrelia_gameLog_getFirstPlayedDate(gameLogNum));
            DateTime date = new DateTime();
            // ParseExact throws FormatException if the string does not match yyyyMMddHHmmss
            // exactly, and ArgumentNullException on null. The invariant culture reads the year as a
            // Gregorian year, and the result has Kind Unspecified.
            date = System.DateTime.ParseExact(strDate, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            return date;
        }
		
        /*!
          @brief 最終プレイ日を取得する
          @return 最終プレイ日
        */
        public DateTime GetLastPlayedDate()
        {
            string strDate = Util.GetSystemString(renrelia_gameLog_getLastPlayedDate(gameLogNum));
            DateTime date = new DateTime();
            // Same format and the same exceptions as GetFirstPlayedDate.
            date = System.DateTime.ParseExact(strDate, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            return date;
        }
		
        /*!
        @brief プレイ実績情報一覧を取得する。
        @param gameNos ゲーム番号リスト
        @param memberNo 会員番号
        @param callback コールバック
        */
        public static void LoadGameLogs(List<int> gameNos, long memberNo, RENRELIALoadGameLogsCB callback)
        {
            RENRELIALog.Debug("Load GameLogs. memberNo : " + memberNo + " , gameNos : " + gameNos.ToString());
            // The callback is registered before the native call so that its handler number can be
            // passed along with the request.
            int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
            // The game numbers are copied into an array for the native call, keeping the list
            // order.
            int[] array = new int[gameNos.Count];
            int i = 0;
            foreach (int gameNo in gameNos)
            {
                array[i] = gameNo;
                i++;
            }
            renrelia_gameLog_loadGameLogs(array, memberNo, handlerNum);
        }
#endregion

#region ネイティブメソッド呼び出し
        /*!
          @brief RENRELIAGameLogオブジェクトを文字列に変換する
          @param RENRELIAGameLogオブジェクトのデータ番号
          @return 変換された文字列
        */
        public static string renrelia_gameLog_toString(int gameLogNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_gameLog_toString", gameLogNum);
        }

        /*!
          @brief ゲーム番号を取得する
          @param RENRELIAGameLogオブジェクトのデータ
          @return ゲーム番号
        */
        public static int renrelia_gameLog_getGameNo(int gameLogNum)
        {
            return RENRELIAAndroidManager.CallStatic<int>("renrelia_gameLog_getGameNo", gameLogNum);
        }

        /*!
          @brief 初プレイ日を取得する
          @param RENRELIAGameLogオブジェクトのデータ
          @return 初プレイ日
        */
        public static string renrelia_gameLog_getFirstPlayedDate(int gameLogNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_gameLog_getFirstPlayedDate", gameLogNum);
        }

        /*!
          @brief 最終プレイ日を取得する
          @param RENRELIAGameLogオブジェクトのデータ
          @return 最終プレイ日
        */
        public static string renrelia_gameLog_getLastPlayedDate(int gameLogNum)
        {
            return RENRELIAAndroidManager.CallStatic<string>("renrelia_gameLog_getLastPlayedDate", gameLogNum);
        }

        public static void renrelia_gameLog_loadGameLogs(int[] gameNos, long memberNo, int handlerNum)
        {
            // memberNo is passed as a long so that member numbers are not truncated to int.
            RENRELIAAndroidManager.CallStatic("renrelia_gameLog_loadGameLogs", gameNos, memberNo, handlerNum);
        }
#endregion
    }
