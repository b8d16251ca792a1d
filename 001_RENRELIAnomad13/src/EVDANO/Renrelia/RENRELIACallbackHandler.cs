/*
 * Keeps a process-wide table from integer handles to callback objects, so a callback can be passed
 * to native code as a number and found again later by that number.
 */
using System;
using System.Collections.Generic;

namespace EVDANO.Renrelia
{
    public class RENRELIACallbackHandler
    {
        static Int32 handle = 0;

        static Dictionary<Int32, System.Object> callbackDic = new Dictionary<Int32, System.Object>();

        public static Int32 RegisterCallback(System.Object callback)
        {
            if (callback != null)
            {
                callbackDic.Add(handle, callback);
                // Returns the current value and then advances the counter: the first registration
                // gets 0, the next gets 1.
                return handle++;
            }

            return -1;
        }

        public static System.Object GetCallback(Int32 handle)
        {
            if (callbackDic.ContainsKey(handle))
            {
                return callbackDic[handle];
            }

            return null;
        }

        public static void UnregisterCallback(Int32 handle){
            if (callbackDic.ContainsKey(handle)){
                callbackDic.Remove(handle);
            }
        }
    }
}
