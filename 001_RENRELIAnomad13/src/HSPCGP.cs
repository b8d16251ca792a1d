/*
 * Wraps the promotion features of an Android plugin for a Unity game. Every call goes through
 * RENRELIAAndroidManager.CallStatic under a Java method name string, and no state is kept on the
 * C# side. Asynchronous checks register a callback with RENRELIACallbackHandler and send the
 * returned number to Android, so results come back through the callback interfaces rather than the
 * return value. Synchronous queries return integer handles. The nested info and item classes wrap
 * these handles, and they release them in Dispose. A handle must be read through its getters
 * before it is disposed.
 */
using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

public class HSPCGP {

    /// <summary>
    /// Delivered as the first argument of RENRELIACheckPromotionCB.OnCheckPromotion.
    /// </summary>
    public enum RENRELIAPromotionState
    {
        RENRELIA_CGP_NONE = 0,
        RENRELIA_CGP_PROMOTION_EXISTS = 1,
        RENRELIA_CGP_REWARD_REQUIRED = 2,
        RENRELIA_CGP_PROMOTION_REWARD_EXISTS = 3
    }

    public enum RENRELIAPromotionType
    {
        PROMOTION = 1,    // 프로모션 배너.
        REWARD = 2,       // 보상 요청 대기.
        INSTALL_REWARD = 3   // 설치 보상 요청 대기.
    }

    /// <summary>
    /// Passed as (int) to renrelia_cgp_getPromotionInfoWithShapeType, so the numeric values must stay as
    /// written.
    /// </summary>
    public enum RENRELIAShapeType
    {
		NORMAL      = 0,
        ENDING      = 1,
        FREECHARGE  = 2,
    }

    /// <summary>
    /// Implemented by the caller and passed to CheckPromotion; RegisterCallback turns the instance
    /// into the number sent to Android.
    /// </summary>
    public interface RENRELIACheckPromotionCB
    {
        void OnCheckPromotion (HSPCGP.RENRELIAPromotionState promotionState, RENRELIAResult result);
    };

    /// <summary>
    /// The only way to learn the outcome of SendCustomData, since that method returns void.
    /// </summary>
    public interface RENRELIASendCustomDataCB
    {
        void OnSendCustomData(RENRELIAResult result);
    };
    
    /// <summary>
    /// The map form delivers one state per key instead of a single RENRELIAPromotionState.
    /// </summary>
    public interface RENRELIACheckPromotionMapCB
    {
        void OnCheckPromotion (Dictionary<int, int> promotionStateMap, RENRELIAResult renreliaResult);
    };

    /******************************************************
   *
   * 공통
   *
   *****************************************************/ 
    
    public class RENRELIAPromotionInfo : IDisposable
    {
        /// <summary>
        /// Handle from renrelia_cgp_getPromotionInfo; every getter and Dispose pass it unchanged to
        /// the Android side.
        /// </summary>
        private int promotionInfoNum;

        /// <summary>
        /// Does no validation itself; GetPromotionInfo only builds one for non-negative handles.
        /// </summary>
        public RENRELIAPromotionInfo (int promotionInfoNum)
        {
            this.promotionInfoNum = promotionInfoNum;
        }

        /// <summary>
        /// Passes the handle to renrelia_global_releaseObject. Getters called afterwards still send
        /// the same number, so read every field before disposing.
        /// </summary>
        public void Dispose ()
        {
            RENRELIAUnityPluginController.renrelia_global_releaseObject (promotionInfoNum);
        }

        /// <summary>
        /// Like the string getters, it converts the Android result through Util.GetSystemString.
        /// </summary>
        public override string ToString () 
        {
            return Util.GetSystemString(renrelia_promotionInfo_toString (promotionInfoNum));
        }

        public int GetPromotionId () {
            return renrelia_promotionInfo_getPromotionId (promotionInfoNum);
        }

        public string GetEventUrl () {
            return Util.GetSystemString(renrelia_promotionInfo_getEventUrl (promotionInfoNum));
        }

        public string GetRewardCode () {
            return Util.GetSystemString (renrelia_promotionInfo_getRewardCode (promotionInfoNum));
        }

        public int GetRewardValue () {
            return renrelia_promotionInfo_getRewardValue (promotionInfoNum);
        }

        public string GetBubbleText () {
            return Util.GetSystemString(renrelia_promotionInfo_getBubbleText (promotionInfoNum));
        }

        public string GetButtonUrl () {
            return Util.GetSystemString(renrelia_promotionInfo_getButtonUrl (promotionInfoNum));
        }

        public string GetPromotionBannerPortUrl () {
            return Util.GetSystemString(renrelia_promotionInfo_getPromotionBannerPortUrl (promotionInfoNum));
        }

        public string GetPromotionBannerLandUrl () {
            return Util.GetSystemString(renrelia_promotionInfo_getPromotionBannerLandUrl (promotionInfoNum));
        }

        /// <summary>
        /// This and the six overloads after it share one rule: true reads the _install form of the
        /// field, and false behaves like the overload without the flag.
        /// </summary>
        public string GetEventUrl (bool isInstallPromotion) {
            if (isInstallPromotion) {
                return Util.GetSystemString(renrelia_promotionInfo_getEventUrl_install(promotionInfoNum));
            } else {
                return Util.GetSystemString(renrelia_promotionInfo_getEventUrl (promotionInfoNum));
            }
        }

        public string GetRewardCode (bool isInstallPromotion) {
            if (isInstallPromotion) {
                return Util.GetSystemString(renrelia_promotionInfo_getRewardCode_install (promotionInfoNum));
            } else {
                return Util.GetSystemString(renrelia_promotionInfo_getRewardCode (promotionInfoNum));
            }
        }

        /// <summary>
        /// Integer fields skip Util.GetSystemString in both branches.
        /// </summary>
        public int GetRewardValue (bool isInstallPromotion) {
            if (isInstallPromotion) {
                return renrelia_promotionInfo_getRewardValue_install (promotionInfoNum);
            } else {
                return renrelia_promotionInfo_getRewardValue (promotionInfoNum);
            }
        }

        public string GetBubbleText (bool isInstallPromotion) {
            if (isInstallPromotion) {
                return Util.GetSystemString(renrelia_promotionInfo_getBubbleText_install (promotionInfoNum));
            } else {
                return Util.GetSystemString(renrelia_promotionInfo_getBubbleText (promotionInfoNum));
            }
        }

        public string GetButtonUrl (bool isInstallPromotion) {
            if (isInstallPromotion) {
                return Util.GetSystemString(renrelia_promotionInfo_getButtonUrl_install (promotionInfoNum));
            } else {
                return Util.GetSystemString(renrelia_promotionInfo_getButtonUrl (promotionInfoNum));
            }
        }

        public string GetPromotionBannerPortUrl (bool isInstallPromotion) {
            if (isInstallPromotion) {
                return Util.GetSystemString(renrelia_promotionInfo_getPromotionBannerPortUrl_install (promotionInfoNum));
            } else {
                return Util.GetSystemString(renrelia_promotionInfo_getPromotionBannerPortUrl (promotionInfoNum));
            }
        }

        public string GetPromotionBannerLandUrl (bool isInstallPromotion) {
            if (isInstallPromotion) {
                return Util.GetSystemString(renrelia_promotionInfo_getPromotionBannerLandUrl_install (promotionInfoNum));
            } else {
                return Util.GetSystemString(renrelia_promotionInfo_getPromotionBannerLandUrl (promotionInfoNum));
            }
        }

        /// <summary>
        /// GetTypeCode and GetPromotionId have no install overload.
        /// </summary>
        public int GetTypeCode () {
            return renrelia_promotionInfo_getTypeCode(promotionInfoNum);
        }

		/// <summary>
		/// Each static wrapper sends the handle to the Java method whose name matches the wrapper.
		/// The name is a string, so a typo fails only at runtime, not at compile time.
		/// </summary>
		public static string renrelia_promotionInfo_toString (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_toString", promotionInfoNum);
		}

		public static int renrelia_promotionInfo_getPromotionId (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<int> ("renrelia_promotionInfo_getPromotionId", promotionInfoNum);
		}

		public static int renrelia_promotionInfo_getTypeCode (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<int> ("renrelia_promotionInfo_getTypeCode", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getEventUrl (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getEventUrl", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getRewardCode (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getRewardCode", promotionInfoNum);
		}

		public static int renrelia_promotionInfo_getRewardValue (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<int> ("renrelia_promotionInfo_getRewardValue", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getBubbleText (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getBubbleText", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getButtonUrl (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getButtonUrl", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getPromotionBannerPortUrl (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getPromotionBannerPortUrl", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getPromotionBannerLandUrl (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getPromotionBannerLandUrl", promotionInfoNum);
		}

		/// <summary>
		/// The _install wrappers use the same handle as the plain ones; only the Java method name
		/// differs.
		/// </summary>
		public static string renrelia_promotionInfo_getEventUrl_install (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getEventUrl_install", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getRewardCode_install (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getRewardCode_install", promotionInfoNum);
		}

		public static int renrelia_promotionInfo_getRewardValue_install (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<int> ("renrelia_promotionInfo_getRewardValue_install", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getBubbleText_install (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getBubbleText_install", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getButtonUrl_install (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getButtonUrl_install", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getPromotionBannerPortUrl_install (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getPromotionBannerPortUrl_install", promotionInfoNum);
		}

		public static string renrelia_promotionInfo_getPromotionBannerLandUrl_install (int promotionInfoNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionInfo_getPromotionBannerLandUrl_install", promotionInfoNum);
		}
    }

    /// <summary>
    /// Wraps one entry of a promotion list by handle; like RENRELIAPromotionInfo, Dispose releases the
    /// handle on the Android side.
    /// </summary>
    public class RENRELIAPromotionItem : IDisposable
    {
        /// <summary>
        /// Handle taken from the index string parsed in GetPromotionInfo(RENRELIAShapeType).
        /// </summary>
        private int promotionItemNum;

        public RENRELIAPromotionItem (int promotionItemNum)
        {
            this.promotionItemNum = promotionItemNum;
        }

        public void Dispose ()
        {
            RENRELIAUnityPluginController.renrelia_global_releaseObject (promotionItemNum);
        }

        /// <summary>
        /// Returns the Android string directly, unlike RENRELIAPromotionInfo, which passes its strings
        /// through Util.GetSystemString.
        /// </summary>
        public override string ToString () 
        {
            return renrelia_promotionItem_toString (promotionItemNum);
        }

        /// <summary>
        /// Returns the handle itself, not an id asked from Android; LaunchPromotion and
        /// CompletePromotion with an item send this number.
        /// </summary>
        public int GetRENRELIAPromotionItemId () 
        {
            return promotionItemNum;
        }

        /// <summary>
        /// Unlike GetRENRELIAPromotionItemId, this asks the Android side for the promotion's own
        /// id.
        /// </summary>
        public int GetPromotionId () {
            return renrelia_promotionItem_getPromotionId (promotionItemNum);
        }

        /// <summary>
        /// Returns a plain int; comparing it with RENRELIAPromotionType needs a cast.
        /// </summary>
        public int GetPromotionType () {
            return renrelia_promotionItem_getPromotionType (promotionItemNum);
        }

        public string GetEventUrl () {
            return renrelia_promotionItem_getEventUrl (promotionItemNum);
        }

        public string GetRewardCode () {
            return renrelia_promotionItem_getRewardCode (promotionItemNum);
        }

        public int GetRewardValue () {
            return renrelia_promotionItem_getRewardValue (promotionItemNum);
        }

        public string GetBubbleText () {
            return renrelia_promotionItem_getBubbleText (promotionItemNum);
        }

        public string GetButtonUrl () {
            return renrelia_promotionItem_getButtonUrl (promotionItemNum);
        }

        public string GetPromotionBannerPortUrl () {
            return renrelia_promotionItem_getPromotionBannerPortUrl (promotionItemNum);
        }

        public string GetPromotionBannerLandUrl () {
            return renrelia_promotionItem_getPromotionBannerLandUrl (promotionItemNum);
        }

        public int GetTypeCode () {
            return renrelia_promotionItem_getTypeCode (promotionItemNum);
        }

		/// <summary>
		/// The same name-matching wrapper pattern as the info class; string results are returned as
		/// received.
		/// </summary>
		public static string renrelia_promotionItem_toString (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionItem_toString", promotionItemNum);
		}

		public static int renrelia_promotionItem_getPromotionId (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<int> ("renrelia_promotionItem_getPromotionId", promotionItemNum);
		}

		public static int renrelia_promotionItem_getPromotionType (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<int> ("renrelia_promotionItem_getPromotionType", promotionItemNum);
		}

		public static int renrelia_promotionItem_getTypeCode (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<int> ("renrelia_promotionItem_getTypeCode", promotionItemNum);
		}

		public static string renrelia_promotionItem_getEventUrl (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionItem_getEventUrl", promotionItemNum);
		}

		public static string renrelia_promotionItem_getRewardCode (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionItem_getRewardCode", promotionItemNum);
		}

		public static int renrelia_promotionItem_getRewardValue (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<int> ("renrelia_promotionItem_getRewardValue", promotionItemNum);
		}

		public static string renrelia_promotionItem_getBubbleText (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionItem_getBubbleText", promotionItemNum);
		}

		public static string renrelia_promotionItem_getButtonUrl (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionItem_getButtonUrl", promotionItemNum);
		}

		public static string renrelia_promotionItem_getPromotionBannerPortUrl (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionItem_getPromotionBannerPortUrl", promotionItemNum);
		}

		public static string renrelia_promotionItem_getPromotionBannerLandUrl (int promotionItemNum) {
			return RENRELIAAndroidManager.CallStatic<string> ("renrelia_promotionItem_getPromotionBannerLandUrl", promotionItemNum);
		}

    }

	/// <summary>
	/// The bool is what the Android call returns at once. The promotion state comes later through
	/// OnCheckPromotion. The callback is registered before the call, so it is registered even when
	/// false comes back.
	/// </summary>
	public static bool CheckPromotion (RENRELIACheckPromotionCB callback)
    {
        RENRELIALog.Debug ("Check promotion");

        int callbackNum = RENRELIACallbackHandler.RegisterCallback (callback);

        return renrelia_cgp_checkPromotion (callbackNum);
    }


    /// <summary>
    /// Synchronous, and it allocates a handle the caller owns. For example, a result of -1 gives
    /// null, while 0 or 5 give a wrapper that must be disposed.
    /// </summary>
    public static RENRELIAPromotionInfo GetPromotionInfo ()
    {
        RENRELIALog.Debug ("Get promotion");

        int promotionInfoNum = renrelia_cgp_getPromotionInfo ();

        // Only negative values count as no promotion; zero is treated as a valid handle.
        if (promotionInfoNum < 0)
            return null;

        RENRELIAPromotionInfo promotionInfo = new RENRELIAPromotionInfo(promotionInfoNum);

        return promotionInfo;
    }

    /// <summary>
    /// Takes no handle, unlike LaunchPromotion(RENRELIAPromotionItem), which names the item to
    /// launch.
    /// </summary>
    public static bool LaunchPromotion ()
    {
        RENRELIALog.Debug ("Launch promotion");

        return renrelia_cgp_launchPromotion ();
    }

    public static bool CompletePromotion ()
    {
        RENRELIALog.Debug ("Complete promotion");

        return renrelia_cgp_completePromotion ();
    }

    /// <summary>
    /// The false branch does exactly what CompletePromotion() does, and both branches write the
    /// same log line.
    /// </summary>
    public static bool CompletePromotion (bool isInstallPromotion)
    {
        RENRELIALog.Debug ("Complete promotion");

        if (isInstallPromotion) {
            return renrelia_cgp_completeInstallPromotion ();
        } else {
            return renrelia_cgp_completePromotion ();
        }
    }

    /// <summary>
    /// Returns nothing, so a result can only arrive through the callback registered here.
    /// </summary>
    public static void SendCustomData (string key, long value, RENRELIASendCustomDataCB callback)
    {
        RENRELIALog.Debug (string.Format ("Send custom data. Key:{0}, Value:{1}", key, value));

        int callbackNum = RENRELIACallbackHandler.RegisterCallback (callback);

        renrelia_cgp_sendCustomData (key, value, callbackNum);
    }

    /// <summary>
    /// Same flow as the single-state overload but with a different Java method. A caller object
    /// implementing both callback interfaces makes the call ambiguous at compile time unless it is
    /// cast to one of them.
    /// </summary>
    public static bool CheckPromotion (RENRELIACheckPromotionMapCB callback)
    {
        RENRELIALog.Debug ("Check promotion");

        int callbackNum = RENRELIACallbackHandler.RegisterCallback (callback);

        return renrelia_cgp_checkPromotionMap (callbackNum);
    }

    /// <summary>
    /// Returns null when Android returns no string, but an empty list when the string holds a count
    /// of zero. Callers must handle both cases.
    /// </summary>
    public static List<RENRELIAPromotionItem> GetPromotionInfo (RENRELIAShapeType shapeType)
    {
        RENRELIALog.Debug (string.Format ("Get promotion info. Shape type : {0}", shapeType));

        // Created before the native call, but returned only when a string arrives.
        List<RENRELIAPromotionItem> promotionItemList = new List<RENRELIAPromotionItem> ();
        // The numeric enum value is sent, for example FREECHARGE goes as 2.
        string promotionItemIndexList = renrelia_cgp_getPromotionInfoWithShapeType ((int)shapeType);


        if (promotionItemIndexList != null)
        {
            // Despite its name, pos receives the first int in the string and is then used as the
            // entry count.
            int pos = 0;
            Util.StringBuilder.GetIntValue (ref promotionItemIndexList, ref pos);


            // Each further read becomes one item handle. For example, reads of 2, 7 and 9 give two
            // items with handles 7 and 9.
            for (int i = 0; i < pos; i ++)
            {
                int promotionItemIndex = 0;
                Util.StringBuilder.GetIntValue (ref promotionItemIndexList, ref promotionItemIndex);

                // Each item owns its handle, so the caller must dispose every item in the list.
                RENRELIAPromotionItem item = new RENRELIAPromotionItem(promotionItemIndex);
                promotionItemList.Add (item);
            }

            return promotionItemList;
        }

        return null;
    }

    /// <summary>
    /// A null promotionItem throws a NullReferenceException at GetRENRELIAPromotionItemId; the log line
    /// before it tolerates null.
    /// </summary>
    public static bool LaunchPromotion (RENRELIAPromotionItem promotionItem)
    {
        RENRELIALog.Debug (string.Format ("Launch promotion. Promotion item : {0}", promotionItem));

        return renrelia_cgp_launchPromotion (promotionItem.GetRENRELIAPromotionItemId ());
    }

    public static bool LaunchPromotionListInWeb ()
    {
        RENRELIALog.Debug ("Launch promotion list in web");

        return renrelia_cgp_launchPromotionListInWeb ();
    }

    /// <summary>
    /// A null promotionItem throws a NullReferenceException at GetRENRELIAPromotionItemId, after
    /// the log line has already run.
    /// </summary>
    public static bool CompletePromotion (RENRELIAPromotionItem promotionItem)
    {
        RENRELIALog.Debug (string.Format ("Complete promotion. Item : {0}", promotionItem));

        return renrelia_cgp_completePromotion (promotionItem.GetRENRELIAPromotionItemId ());
    }

    /// <summary>
    /// Same rule for null as LaunchPromotion(RENRELIAPromotionItem); uses the install variant on the
    /// Android side.
    /// </summary>
    public static bool CompleteInstallPromotion (RENRELIAPromotionItem promotionItem)
    {
        RENRELIALog.Debug (string.Format ("Complete install promotion. Item : {0}", promotionItem));

        return renrelia_cgp_completeInstallPromotion (promotionItem.GetRENRELIAPromotionItemId ());
    }

	/******************************************************
	 *
	 * 네이티브 호출
	 *
	 *****************************************************/

	public static bool renrelia_cgp_checkPromotion (int handlerNum) {
		// handlerNum is the number RegisterCallback returned in CheckPromotion.
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_checkPromotion", handlerNum);
	}

	public static int renrelia_cgp_getPromotionInfo ()
	{
		// GetPromotionInfo treats a negative result here as no promotion.
		return RENRELIAAndroidManager.CallStatic<int> ("renrelia_cgp_getPromotionInfo");
	}

	public static bool renrelia_cgp_launchPromotion ()
	{
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_launchPromotion");
	}

	public static bool renrelia_cgp_completePromotion ()
	{
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_completePromotion");
	}

	public static bool renrelia_cgp_completeInstallPromotion ()
	{
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_completeInstallPromotion");
	}

	public static void renrelia_cgp_sendCustomData (string key, long value, int handlerNum)
	{
		// The only void native call in this class; its outcome travels solely through handlerNum.
		RENRELIAAndroidManager.CallStatic ("renrelia_cgp_sendCustomData", key, value, handlerNum);
	}

	public static bool renrelia_cgp_checkPromotionMap (int handlerNum)
	{
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_checkPromotionMap", handlerNum);
	}

	public static string renrelia_cgp_getPromotionInfoWithShapeType (int shapeType)
	{
		// Null, or a string whose first int is the count of item handles that follow.
		return RENRELIAAndroidManager.CallStatic<string> ("renrelia_cgp_getPromotionInfoWithShapeType", shapeType);
	}

	public static bool renrelia_cgp_launchPromotion (int promotionItemNum)
	{
		// Uses the same Java method name as the no-argument form; only the int argument differs.
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_launchPromotion", promotionItemNum);
	}

	public static bool renrelia_cgp_launchPromotionListInWeb ()
	{
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_launchPromotionListInWeb");
	}

	public static bool renrelia_cgp_completePromotion (int promotionItemNum)
	{
		// Same name as the no-argument completePromotion, now carrying the item handle.
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_completePromotion", promotionItemNum);
	}

	public static bool renrelia_cgp_completeInstallPromotion (int promotionItemNum)
	{
		// Item form of completeInstallPromotion; the handle comes from GetRENRELIAPromotionItemId.
		return RENRELIAAndroidManager.CallStatic<bool> ("renrelia_cgp_completeInstallPromotion", promotionItemNum);
	}
}
