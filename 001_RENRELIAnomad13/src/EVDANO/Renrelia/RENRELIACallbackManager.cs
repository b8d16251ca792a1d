/*
 * Turns delimited result strings into calls on the typed callbacks and listeners of the RENRELIA
 * wrappers. Each request-style handler reads a callback number from the front of res and looks it
 * up in RENRELIACallbackHandler. When the stored object is the expected callback type, it parses
 * the remaining fields in a fixed order and wraps the final code in RENRELIAResult. It then
 * invokes the callback and unregisters the number, and most of these handlers also log success or
 * a hex error code through RENRELIALog first. Event-style handlers carry no callback number: they
 * parse an optional payload and pass it to every listener in a static collection on
 * RENRELIAEventListener. All parsing goes through NE.Util.StringBuilder helpers that take res by
 * reference, so the fields must be read in exactly the order they were written. A few handlers
 * also update RENRELIACore.IsLoggedIn before their callback runs.
 */
using System;
using System.Collections.Generic;
using NE.Util;
using UnityEngine;

namespace EVDANO.Renrelia
{

    /// <summary>
    /// Holds no fields of its own. Every handler works only from its string argument and the shared
    /// registries in RENRELIACallbackHandler and RENRELIAEventListener, so no handler depends on
    /// another having run first. As a MonoBehaviour, an instance exists only as a component on a
    /// GameObject.
    /// </summary>
    public class RENRELIACallbackManager : MonoBehaviour
    {

        /* renrelia_achievement_loadAchievements_onAchievementsLoad */

        public void renrelia_achievement_loadAchievements_onAchievementsLoad(string res)
        {
            // Wire order here is: callback number, achievement count, one number per achievement,
            // total score, total count, total achieved score, total achieved count, result code.
            // With a count of 2 the method makes nine reads in all: the callback number, the
            // count, two items, four totals and the code.
            int callbackNo = -1;
            // Every NE.Util.StringBuilder call takes res by reference, and each later read
            // continues after the field this one consumed. That is why the callback number has to
            // be the first read in every request handler: reading anything else first would hand
            // the wrong field to GetCallback.
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            // The as cast yields null both when nothing is registered under callbackNo and when
            // the registered object is some other callback type. Either way the whole block is
            // skipped: nothing else in res is parsed, nothing is logged, and this handler does not
            // unregister the number.
            RENRELIAAchievement.RENRELIALoadAchievementsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAchievement.RENRELIALoadAchievementsCB;
            if(callback != null) {

                List<RENRELIAAchievement> achievementList = new List<RENRELIAAchievement>();
                int achievementListCount = 0;
                int totalScore = 0;
                int totalCount = 0;
                int totalAchievedScore = 0;
                int totalAchievedCount = 0;

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref achievementListCount );

                // A count of zero or below means the loop body never runs. The list is then handed
                // over empty, and the very next read is taken as totalScore.
                for (int idx = 0; idx < achievementListCount; idx++)
                {
                    // Each item is only a number handed to the RENRELIAAchievement constructor. The
                    // totals come after the last item, so a wrong count shifts every field after
                    // it.
                    int achievementNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref achievementNo);
                    RENRELIAAchievement achievement = new RENRELIAAchievement(achievementNo);
                    achievementList.Add(achievement);
                }

                // These four reads have to stay in this order. Each fills a separate local of the
                // same type, so swapping two calls would compile and run but would pass, for
                // example, the total count in the total score slot.
                NE.Util.StringBuilder.GetIntValue(ref res, ref totalScore);
                NE.Util.StringBuilder.GetIntValue(ref res, ref totalCount);
                NE.Util.StringBuilder.GetIntValue(ref res, ref totalAchievedScore);
                NE.Util.StringBuilder.GetIntValue(ref res, ref totalAchievedCount);

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                // RENRELIAResult wraps the last field. IsSuccess only chooses which log line is
                // written: the callback below is reached on both branches, with whatever list and
                // totals were parsed.
                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load achievements success");
                    RENRELIALog.Debug(string.Format("Total score : {0}, Total count : {1}, Total achieved score : {2}, Total achieved count : {3}", totalScore, totalCount, totalAchievedScore, totalAchievedCount));
                }else{
                    // The {0:x} format prints an integral code in lowercase hexadecimal, so a code
                    // of 4096 is logged as 1000 and 255 as ff.
                    RENRELIALog.Debug(string.Format("Failed to load achievements. Err code : {0:x}", result.GetCode()));
                }
                // The callback runs first and UnregisterCallback second, so the registration still
                // exists while the callback body executes. If the callback throws, the exception
                // leaves this method before UnregisterCallback is reached.
                callback.OnAchievementsLoad(achievementList, totalScore, totalCount, totalAchievedScore, totalAchievedCount, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_achievement_loadAchievedInfo_onAchievedInfoLoad*/

        public void renrelia_achievement_loadAchievedInfo_onAchievedInfoLoad(string res)
        {
            // After the callback number come three fields: total achieved score, total achieved
            // count and result code. No counted list precedes them, unlike the full achievement
            // load above.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAchievement.RENRELIALoadAchievedInfoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAchievement.RENRELIALoadAchievedInfoCB;
            if(callback != null) {

                int totalAchievedScore = 0;
                int totalAchievedCount = 0;
                int resultCode = 0;

                // The score is read before the count. Both are ints, so reversing the two reads
                // would go unnoticed until the values looked wrong.
                NE.Util.StringBuilder.GetIntValue(ref res, ref totalAchievedScore );
                NE.Util.StringBuilder.GetIntValue(ref res, ref totalAchievedCount);

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load achievement info success");
                    RENRELIALog.Debug(string.Format("Total achieved score : {0}, Total achieved count : {1}", totalAchievedScore, totalAchievedCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load achievement info. Err code : {0:x}", result.GetCode()));
                }

                // Both totals are passed on either branch. On failure the log shows only the hex
                // code, but the callback still receives the two totals exactly as parsed.
                callback.OnAchievedInfoLoad(totalAchievedScore, totalAchievedCount, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_achievement_reportAchievement_onAchievementReport */

        public void renrelia_achievement_reportAchievement_onAchievementReport(string res)
        {
            // This is the smallest layout in the class: the callback number followed by one result
            // code. Many report, send, set, confirm and remove handlers below repeat this
            // two-field shape, and only the callback type, the method called on it and the log
            // text change.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAchievement.RENRELIAReportAchievementCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAchievement.RENRELIAReportAchievementCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report achievement success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report achievement. Err code : {0:x}", result.GetCode()));
                }

                // Only the RENRELIAResult reaches the callback, so checking success is left to the
                // receiver.
                callback.OnAchievementReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_bip_reportGameMetaInfo_onGameMetaInfoReport */

        public void renrelia_bip_reportGameMetaInfo_onGameMetaInfoReport(string res)
        {
            // Two fields: the callback number, then the result code. The cast is to
            // RENRELIABip.RENRELIAReportGameMetaInfoCB, so a callback registered for one of the
            // other RENRELIABip reports fails the cast here and the body is skipped.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIABip.RENRELIAReportGameMetaInfoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIABip.RENRELIAReportGameMetaInfoCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report game meta info success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report game meta info. Err code : {0:x}", result.GetCode()));
                }

                callback.OnGameMetaInfoReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_bip_reportInflowStep_onInflowStepReport */

        public void renrelia_bip_reportInflowStep_onInflowStepReport(string res)
        {
            // Callback number, then result code. Each of the three RENRELIABip handlers casts to
            // its own callback type, and the cast alone decides whether a given registration is
            // accepted.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIABip.RENRELIAReportInflowStepCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIABip.RENRELIAReportInflowStepCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report inflow step success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report inflow step. Err code : {0:x}", result.GetCode()));
                }

                callback.OnInflowStepReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_bip_reportConnectedInfo_onConnectedInfoReport */

        public void renrelia_bip_reportConnectedInfo_onConnectedInfoReport(string res)
        {
            // Callback number, then result code, parsed exactly as in the inflow-step handler
            // above.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIABip.RENRELIAReportConnectedInfoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIABip.RENRELIAReportConnectedInfoCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report connected info success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report connected info. Err code : {0:x}", result.GetCode()));
                }

                callback.OnConnectedInfoReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_cgp_checkPromotion_onCheckPromotion */

        public void renrelia_cgp_checkPromotion_onCheckPromotion(string res)
        {
            // The cast target is HSPCGP.RENRELIACheckPromotionCB. The map variant further down
            // uses a separate callback type and a counted layout, so a registration made for one
            // of them is not accepted by the other.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            HSPCGP.RENRELIACheckPromotionCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as HSPCGP.RENRELIACheckPromotionCB;
            if(callback != null) {

                int state = 0;
                int resultCode = 0;

                // State precedes the result code. The raw int is cast to RENRELIAPromotionState
                // unchecked, so a value outside the enum passes through as a bare number.
                NE.Util.StringBuilder.GetIntValue(ref res, ref state);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Check promotion success");
                    // Formatting an enum value prints the member name when state matches a
                    // declared member, and the plain number when it does not. An undeclared value
                    // of 7, for instance, is logged as 7.
                    RENRELIALog.Debug(string.Format("State : {0}", (HSPCGP.RENRELIAPromotionState)state ));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to check promotion. Err code : {0:x}", result.GetCode()));
                }

                callback.OnCheckPromotion( (HSPCGP.RENRELIAPromotionState)state, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_cgp_sendCustomData_onSendCustomData */

        public void renrelia_cgp_sendCustomData_onSendCustomData(string res)
        {
            // Callback number, then result code; no custom-data content comes back in this
            // message.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            HSPCGP.RENRELIASendCustomDataCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as HSPCGP.RENRELIASendCustomDataCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Send custom data success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to send custom data. Err code : {0:x}", result.GetCode()));
                }

                callback.OnSendCustomData(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_cgp_checkPromotion_onCheckPromotionMap*/

        public void renrelia_cgp_checkPromotion_onCheckPromotionMap(string res)
        {
            // Layout: callback number, pair count, then a shape type and a state for each pair,
            // then the result code. A count of 3 means six reads inside the loop before the code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            HSPCGP.RENRELIACheckPromotionMapCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as HSPCGP.RENRELIACheckPromotionMapCB;
            if(callback != null) {

                int count = 0;
                Dictionary<int, int> promotions = new Dictionary<int, int>();
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref count );

                for (int idx = 0; idx < count; idx++)
                {                
                    int type = 0;
                    int state = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref type);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref state);
                    // Dictionary.Add throws ArgumentException when the same type arrives twice.
                    // That exception ends the method before logging, before the callback and
                    // before UnregisterCallback.
                    promotions.Add(type, state);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Check promotion success");
                    // count is the number read from the message. Whenever the loop finishes it
                    // matches promotions.Count for a non-negative count, because each Add either
                    // inserts or throws.
                    RENRELIALog.Debug(string.Format("Promotion count : {0}", count));

                    // Dictionary enumeration order is not guaranteed, so these log lines need not
                    // follow wire order. Both key and value are cast to enums for display only;
                    // the dictionary itself keeps plain ints.
                    foreach (KeyValuePair<int, int> kvp in promotions) {
                        RENRELIALog.Debug(string.Format("Shape type : {0}, State : {1}", (HSPCGP.RENRELIAShapeType)kvp.Key, (HSPCGP.RENRELIAPromotionState)kvp.Value));
                    }
                }else{
                    RENRELIALog.Debug(string.Format("Failed to check promotion. Err code : {0:x}", result.GetCode()));
                }
                // The callback receives the Dictionary<int, int> as built, not typed with enums.
                // Converting keys to RENRELIAShapeType and values to RENRELIAPromotionState is
                // left to the receiver.
                callback.OnCheckPromotion( promotions, result);

                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_coin_jp_queryCoinBalance_onQueryCoinBalance */

        public void renrelia_coin_jp_queryCoinBalance_onQueryCoinBalance(string res)
        {
            // Layout: callback number, four balances, a total, a coin-info string and the result
            // code. The five amounts are read with GetLongValue, coinInfo with GetStringValue and
            // the code with GetIntValue.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIACoinJp.RENRELIAQueryCoinBalanceCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACoinJp.RENRELIAQueryCoinBalanceCB;
            if(callback != null) {

                long coin1 = 0;
                long coin2 = 0;
                long coin3 = 0;
                long coin4 = 0;
                long total = 0;
                string coinInfo = string.Empty;
                int resultCode = 0;

                NE.Util.StringBuilder.GetLongValue(ref res, ref coin1);
                NE.Util.StringBuilder.GetLongValue(ref res, ref coin2);
                NE.Util.StringBuilder.GetLongValue(ref res, ref coin3);
                NE.Util.StringBuilder.GetLongValue(ref res, ref coin4);
                // total is read from its own field rather than summed from coin1 to coin4. The
                // value passed on is whatever the message carried, even if it differs from the sum
                // of the four balances.
                NE.Util.StringBuilder.GetLongValue(ref res, ref total);
                NE.Util.StringBuilder.GetStringValue(ref res, ref coinInfo);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query coin balance success");
                    // Only the five numbers are logged; coinInfo is passed to the callback but
                    // never written to the log.
                    RENRELIALog.Debug(string.Format("Charge bal[1] : {0}, Charge bal[2] : {1}, Charge bal[3] : {2}, Charge bal[4] : {3}, Total bal : {4}", coin1, coin2, coin3, coin4, total));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query coin balance. Err code : {0:x}", result.GetCode()));
                }
                // Arguments follow wire order, with coinInfo between total and result. The method
                // on this callback type starts with a lowercase o.
                callback.onQueryCoinBalance(coin1, coin2, coin3, coin4, total, coinInfo, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_coin_jp_requestChargeCoin_onCoin */

        public void renrelia_coin_jp_requestChargeCoin_onCoin(string res)
        {
            // Layout: callback number, a command result number, then the result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIACoinJp.RENRELIACoinCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACoinJp.RENRELIACoinCB;
            if(callback != null) {

                int cmdResult = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref cmdResult);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                // Only the number read for cmdResult goes into RENRELIACoinData. The amount logged on
                // success comes from that object.
                RENRELIACoinData coinData = new RENRELIACoinData(cmdResult);
                RENRELIAResult result = new RENRELIAResult(resultCode);

                if(result.IsSuccess()){
                    RENRELIALog.Debug("Charge coin success");
                    // GetMinusAmt is only called on the success path. On failure the coinData
                    // object is still built from cmdResult and passed to the callback.
                    RENRELIALog.Debug(string.Format("Charge amount : {0}",coinData.GetMinusAmt()));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to charge coin. Err code : {0:x}", result.GetCode()));
                }

                // The same RENRELIACoinCB type serves both charge and use replies. Which request
                // produced a reply is known only from which of the two handlers the message
                // reached.
                callback.onCoin(coinData, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_coin_jp_requestUseCoin_onCoin */

        public void renrelia_coin_jp_requestUseCoin_onCoin(string res)
        {
            // Same two-int layout as the charge handler: command result number, then result code.
            // The two handlers differ only in their log text.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIACoinJp.RENRELIACoinCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACoinJp.RENRELIACoinCB;
            if(callback != null) {

                int cmdResult = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref cmdResult);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIACoinData coinData = new RENRELIACoinData(cmdResult);
                RENRELIAResult result = new RENRELIAResult(resultCode);

                if(result.IsSuccess()){
                    RENRELIALog.Debug("Use coin success");
                    // The use amount is logged through GetMinusAmt, the same accessor the charge
                    // handler uses for its charge amount.
                    RENRELIALog.Debug(string.Format("Use amount : {0}",coinData.GetMinusAmt()));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to use coin. Err code : {0:x}", result.GetCode()));
                }

                callback.onCoin(coinData, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_coin_jp_queryChargeCoinHistory_onQueryChargeCoinHistory */

        public void renrelia_coin_jp_queryChargeCoinHistory_onQueryChargeCoinHistory(string res)
        {
            // Layout: callback number, history count, one number per entry, result code. Each
            // number is wrapped in a RENRELIAChargeCoinHistory in wire order.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIACoinJp.RENRELIAQueryChargeCoinHistoryCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACoinJp.RENRELIAQueryChargeCoinHistoryCB;
            if(callback != null) {

                List<RENRELIAChargeCoinHistory> coinHistoryList = new List<RENRELIAChargeCoinHistory>();
                int coinHistoryListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref coinHistoryListCount);

                for (int idx = 0; idx < coinHistoryListCount; idx++)
                {
                    int coinHistoryNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref coinHistoryNo);
                    RENRELIAChargeCoinHistory coinHistory = new RENRELIAChargeCoinHistory(coinHistoryNo);
                    coinHistoryList.Add(coinHistory);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query charged coin history success");
                    // This logs the count field as read. For a negative count the list stays empty
                    // but the log still shows the negative number; otherwise it equals
                    // coinHistoryList.Count.
                    RENRELIALog.Debug(string.Format("Coin history count : {0}", coinHistoryListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query charged coin history. Err code : {0:x}", result.GetCode()));
                }

                // The middle argument is fixed to string.Empty; no field of res is read for it.
                callback.onQueryChargeCoinHistory(coinHistoryList, string.Empty, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_coin_jp_queryUseCoinHistory_onQueryUseCoinHistory */

        public void renrelia_coin_jp_queryUseCoinHistory_onQueryUseCoinHistory(string res)
        {
            // Mirrors the charge-history handler for use history, wrapping each number in a
            // RENRELIAUseCoinHistory. The layout is the same: count, numbers, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIACoinJp.RENRELIAQueryUseCoinHistoryCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACoinJp.RENRELIAQueryUseCoinHistoryCB;
            if(callback != null) {

                List<RENRELIAUseCoinHistory> coinHistoryList = new List<RENRELIAUseCoinHistory>();
                int coinHistoryListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref coinHistoryListCount);

                for (int idx = 0; idx < coinHistoryListCount; idx++)
                {
                    int coinHistoryNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref coinHistoryNo);
                    RENRELIAUseCoinHistory coinHistory = new RENRELIAUseCoinHistory(coinHistoryNo);
                    coinHistoryList.Add(coinHistory);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query used coin history success");
                    RENRELIALog.Debug(string.Format("Coin history count : {0}", coinHistoryListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query used coin history. Err code : {0:x}", result.GetCode()));
                }

                // As with charge history, string.Empty fills the second argument whatever the
                // message contained.
                callback.onQueryUseCoinHistory(coinHistoryList, string.Empty, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_login_onLogin */

        public void renrelia_core_login_onLogin(string res)
        {
            // Two fields follow the callback number here: an int read with GetIntValue and a flag
            // read with GetBoolValue.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIACore.RENRELIALoginCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIALoginCB;
            if(callback != null) {

                int resultCode = 0;
                bool isPlayable = false;

                // In this message the result code comes before isPlayable, the reverse of the
                // data-then-code order used by most other handlers.
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
                NE.Util.StringBuilder.GetBoolValue(ref res, ref isPlayable);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Login success");
                    // IsLoggedIn is raised before OnLogin runs, so code inside the callback
                    // already sees the logged-in state. On failure the flag keeps its previous
                    // value; it is not forced to false.
                    RENRELIACore.IsLoggedIn = true;
                }else{
                    RENRELIALog.Debug(string.Format("Failed to login. Err code : {0:x}", result.GetCode()));
                }

                // isPlayable is passed on both branches, including failure, as whatever
                // GetBoolValue produced.
                callback.OnLogin(result, isPlayable );
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_logout_onLogout */

        public void renrelia_core_logout_onLogout(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIACore.RENRELIALogoutCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIALogoutCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Logout success");
                    // The flag is cleared only on success, and before OnLogout runs. A failed
                    // logout leaves IsLoggedIn at its previous value.
                    RENRELIACore.IsLoggedIn = false;
                }else{
                    RENRELIALog.Debug(string.Format("Failed to logout. Err code : {0:x}", result.GetCode()));
                }

                callback.OnLogout(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_suspend_onSuspend */

        public void renrelia_core_suspend_onSuspend(string res)
        {
            // Callback number, then result code. A successful suspend changes no login state here.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIACore.RENRELIASuspendCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIASuspendCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Suspend success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to suspend. Err code : {0:x}", result.GetCode()));
                }

                callback.OnSuspend(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_resetAccount_onAccountReset */

        public void renrelia_core_resetAccount_onAccountReset(string res)
        {
            // Callback number, then result code. Unlike logout and withdraw, a successful reset
            // does not touch RENRELIACore.IsLoggedIn.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIACore.RENRELIAResetAccountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIAResetAccountCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Reset account success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to reset account. Err code : {0:x}", result.GetCode()));
                }

                callback.OnAccountReset(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_withdrawAccount_onAccountWithdraw */

        public void renrelia_core_withdrawAccount_onAccountWithdraw(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIACore.RENRELIAWithdrawAccountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIAWithdrawAccountCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Withdraw account success");
                    // A successful withdraw clears IsLoggedIn, as logout does, before the callback
                    // can observe it.
                    RENRELIACore.IsLoggedIn = false;
                }else{
                    RENRELIALog.Debug(string.Format("Failed to withdraw account. Err code : {0:x}", result.GetCode()));
                }

                callback.OnAccountWithdraw(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_requestMappingToAccount_onIdpIDMap */

        public void renrelia_core_requestMappingToAccount_onIdpIDMap(string res)
        {
            // Callback number, then result code. This variant returns no member number, unlike the
            // overwrite variant below.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIACore.RENRELIARequestMappingToAccountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIARequestMappingToAccountCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Mapping to account success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to map to account. Err code : {0:x}", result.GetCode()));
                }

                callback.OnIdpIDMap(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_requestMappingToAccountByTypeOverwrite_onIdpIDMap */

        public void renrelia_core_requestMappingToAccountByTypeOverwrite_onIdpIDMap(string res)
        {
            // Layout: callback number, previous member number, result code. The member number is
            // read with GetLongValue, matching how member numbers are read as 64-bit values
            // everywhere else in this class.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIACore.RENRELIAReMappingAndMemberNoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIAReMappingAndMemberNoCB;
            if(callback != null) {

                long preMemberNo = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetLongValue(ref res, ref preMemberNo);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Mapping to account success");
                    RENRELIALog.Debug(string.Format("Previous member no : {0}", preMemberNo));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to map to account. Err code : {0:x}", result.GetCode()));
                }

                // preMemberNo is passed after the result, the reverse of wire order. It is passed
                // even when the mapping failed.
                callback.OnIdpIDMap(result, preMemberNo);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_requestServerUTC_onServerUTCReceive*/

        public void renrelia_core_requestServerUTC_onServerUTCReceive(string res)
        {
            // Layout: callback number, the server time as a string, then the result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIACore.RENRELIARequestServerUTCCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIARequestServerUTCCB;
            if (callback != null) {

                string serverUtc = string.Empty;
                int resultCode = 0;

                NE.Util.StringBuilder.GetStringValue(ref res, ref serverUtc);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                DateTime utcDateTime = new DateTime();
                // ParseExact accepts only the pattern yyyyMMddHHmmss: fourteen digits with no
                // separators, read under the invariant culture. Any other text throws
                // FormatException, which ends the method before the callback and
                // UnregisterCallback run. With no style flags the parsed value has
                // DateTimeKind.Unspecified.
                utcDateTime = DateTime.ParseExact (serverUtc, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Request server time success");
                    RENRELIALog.Debug(string.Format("Server time(UTC) : {0}", utcDateTime));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to request server time. Err code : {0:x}", result.GetCode()));
                }
                // The DateTime is passed on both branches; the result tells the receiver whether
                // to trust it.
                callback.OnServerUTCReceive(utcDateTime, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_core_requestChangeGuestMemberNo_onChangeGuestMemberNoReceive */

        public void renrelia_core_requestChangeGuestMemberNo_onChangeGuestMemberNoReceive(string res)
        {
            // Callback number, then result code; the new member number is not part of this reply.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIACore.RENRELIARequestChangeGuestMemberNoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIACore.RENRELIARequestChangeGuestMemberNoCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Change Guest member no success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to change Guest member no. Err code : {0:x}", result.GetCode()));
                }

                callback.OnChangeGuestMemberNo(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }


        /* renrelia_core_addAfterLoginListener_onAfterLogin */

        public void renrelia_core_addAfterLoginListener_onAfterLogin(string res)
        {
            // Event handlers like this one carry no callback number and ignore res entirely. Each
            // listener in afterLoginListenerList is called in the collection's order. An exception
            // from one listener ends the loop, so later listeners are not called.
            foreach (RENRELIACore.RENRELIAAfterLoginListener listener in RENRELIAEventListener.afterLoginListenerList) {
                listener.OnAfterLogin();
            }
        }

        /* renrelia_core_addAfterLogoutListener_onAfterLogout */

        public void renrelia_core_addAfterLogoutListener_onAfterLogout(string res)
        {
            // res is unused. Every after-logout listener is called in turn with no arguments, and
            // no login flag is touched here.
            foreach (RENRELIACore.RENRELIAAfterLogoutListener listener in RENRELIAEventListener.afterLogoutListenerList) {
                listener.OnAfterLogout();
            }
        }

        /* renrelia_core_addAfterResetAccountListener_onAfterResetAccount */

        public void renrelia_core_addAfterResetAccountListener_onAfterResetAccount(string res)
        {
            // res is unused. Listeners are only notified; the reset state itself is not read or
            // changed by this class.
            foreach (RENRELIACore.RENRELIAAfterResetAccountListener listener in RENRELIAEventListener.afterResetAccountListenerList) {
                listener.OnAfterResetAccount();
            }
        }

        /* renrelia_core_addAfterMappingToAccountListener_onAfterMappingToAccount */

        public void renrelia_core_addAfterMappingToAccountListener_onAfterMappingToAccount(string res)
        {
            // res is unused. Each after-mapping listener is called once, in collection order.
            foreach (RENRELIACore.RENRELIAAfterMappingToAccountListener listener in RENRELIAEventListener.afterMappingToAccountListenerList) {
                listener.OnAfterMappingToAccount();
            }
        }

        /* renrelia_core_addBeforeLoginListener_onBeforeLogin */

        public void renrelia_core_addBeforeLoginListener_onBeforeLogin(string res)
        {
            // The before-login listeners come from their own collection,
            // sReceiveBeforeLoginListenerSet, separate from the after-login list. res is unused
            // and no state is changed.
            foreach (RENRELIACore.RENRELIABeforeLoginListener listener in RENRELIAEventListener.sReceiveBeforeLoginListenerSet) {
                listener.OnBeforeLogin();
            }
        }

        /* renrelia_core_addBeforeLogoutListener_onBeforeLogout */

        public void renrelia_core_addBeforeLogoutListener_onBeforeLogout(string res)
        {
            // res is unused; each before-logout listener is called once with no arguments.
            foreach (RENRELIACore.RENRELIABeforeLogoutListener listener in RENRELIAEventListener.sReceiveBeforeLogoutListenerSet) {
                listener.OnBeforeLogout();
            }
        }

        /* renrelia_core_addBeforeResetAccountListener_onBeforeResetAccount */

        public void renrelia_core_addBeforeResetAccountListener_onBeforeResetAccount(string res)
        {
            // res is unused; each before-reset listener is called once with no arguments.
            foreach (RENRELIACore.RENRELIABeforeResetAccountListener listener in RENRELIAEventListener.sReceiveBeforeResetAccountListenerSet) {
                listener.OnBeforeResetAccount();
            }
        }

        /* renrelia_core_addBeforeMappingToAccountListener_onBeforeMappingToAccount */

        public void renrelia_core_addBeforeMappingToAccountListener_onBeforeMappingToAccount(string res)
        {
            // res is unused; each before-mapping listener is called once with no arguments.
            foreach (RENRELIACore.RENRELIABeforeMappingToAccountListener listener in RENRELIAEventListener.sReceiveBeforeMappingToAccountListenerSet) {
                listener.OnBeforeMappingToAccount();
            }
        }

        /* renrelia_game_loadGames_onGamesLoad */

        public void renrelia_game_loadGames_onGamesLoad(string res)
        {
            // Layout: callback number, game count, one game number per game, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAGame.RENRELIALoadGamesCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAGame.RENRELIALoadGamesCB;
            if (callback != null) {

                List<RENRELIAGame> gameList = new List<RENRELIAGame>();
                int gameListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref gameListCount);

                for (int idx = 0; idx < gameListCount; idx++)
                {
                    int gameNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref gameNo);
                    RENRELIAGame game = new RENRELIAGame(gameNo);
                    gameList.Add(game);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load games success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load games. Err code : {0:x}", result.GetCode()));
                }
                // gameList is passed even on failure, holding whatever entries were parsed before
                // the code.
                callback.OnGamesLoad(gameList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_gameLog_loadGameLogs_onGameLogsLoad */

        public void renrelia_gameLog_loadGameLogs_onGameLogsLoad(string res)
        {
            // Same count-then-numbers layout as the games load, producing RENRELIAGameLog objects
            // in wire order.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAGameLog.RENRELIALoadGameLogsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAGameLog.RENRELIALoadGameLogsCB;
            if (callback != null) {

                List<RENRELIAGameLog> gameLogList = new List<RENRELIAGameLog>();
                int gameLogListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref gameLogListCount);

                for (int idx = 0; idx < gameLogListCount; idx++)
                {
                    int gameLogNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref gameLogNo);
                    RENRELIAGameLog gameLog = new RENRELIAGameLog(gameLogNo);
                    gameLogList.Add(gameLog);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load game log success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load game log. Err code : {0:x}", result.GetCode()));
                }

                callback.OnGameLogsLoad(gameLogList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_gameMail_loadGameMails_onGameMailsLoad */

        public void renrelia_gameMail_loadGameMails_onGameMailsLoad(string res)
        {
            // Layout: callback number, mail count, mail numbers, a separate totalCount, result
            // code. With 3 mails the reads after the callback number are 3, three mail numbers,
            // totalCount and the code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAGameMail.RENRELIALoadGameMailsForPageCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAGameMail.RENRELIALoadGameMailsForPageCB;
            if(callback != null) {

                List<RENRELIAGameMail> gameMailList = new List<RENRELIAGameMail>();
                int gameMailListCount = 0;
                int totalCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref gameMailListCount);

                for (int idx = 0; idx < gameMailListCount; idx++)
                {
                    int gameMailNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref gameMailNo);
                    RENRELIAGameMail gameMail = new RENRELIAGameMail(gameMailNo);
                    gameMailList.Add(gameMail);
                }

                // totalCount is a field of its own that comes after the list, not a length derived
                // from it.
                NE.Util.StringBuilder.GetIntValue(ref res, ref totalCount);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load game mails success");
                    // This logs gameMailList.Count, the number of mails actually parsed, not
                    // totalCount; totalCount goes to the callback unchanged.
                    RENRELIALog.Debug(string.Format("Loaded game mail count : {0}", gameMailList.Count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load game mails. Err code : {0:x}", result.GetCode()));
                }

                callback.OnGameMailsLoad(gameMailList, totalCount, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_gameMail_queryNewGameMailCount_onGameMailCountReceive */

        public void renrelia_gameMail_queryNewGameMailCount_onGameMailCountReceive(string res)
        {
            // Callback number, count, result code. The count is forwarded as read and is not
            // logged on failure.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAGameMail.RENRELIAQueryNewGameMailCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAGameMail.RENRELIAQueryNewGameMailCountCB;
            if(callback != null) {

                int count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref count);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query new game mail count success");
                    RENRELIALog.Debug(string.Format("New game mail count : {0}",count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query new game mail count. Err code : {0:x}", result.GetCode()));
                }

                callback.OnGameMailCountReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_gameMail_sendGameMail_onGameMailSend */

        public void renrelia_gameMail_sendGameMail_onGameMailSend(string res)
        {
            // Callback number, mail number, result code. The mail number is wrapped in a
            // RENRELIAGameMail before the result is checked, so the callback gets an object on
            // failure too.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAGameMail.RENRELIASendGameMailCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAGameMail.RENRELIASendGameMailCB;
            if(callback != null) {

                int gameMailNo = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref gameMailNo);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAGameMail gameMail = new RENRELIAGameMail(gameMailNo);
                RENRELIAResult result = new RENRELIAResult(resultCode);

                if(result.IsSuccess()){
                    RENRELIALog.Debug("Send game mail success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to send game mail. Err code : {0:x}", result.GetCode()));
                }

                callback.OnGameMailSend(gameMail, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_gameMail_removeGameMail_onGameMailRemove */

        public void renrelia_gameMail_removeGameMail_onGameMailRemove(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAGameMail.RENRELIARemoveGameMailCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAGameMail.RENRELIARemoveGameMailCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);

                if(result.IsSuccess()){
                    RENRELIALog.Debug("Remove game mail success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to remove game mail. Err code : {0:x}", result.GetCode()));
                }

                callback.OnGameMailRemove(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_gameMail_modifyGameMail_onGameMailModify */

        public void renrelia_gameMail_modifyGameMail_onGameMailModify(string res)
        {
            // Callback number, then result code; nothing about the modified mail comes back.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAGameMail.RENRELIAModifyGameMailCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAGameMail.RENRELIAModifyGameMailCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);

                if(result.IsSuccess()){
                    RENRELIALog.Debug("Modify game mail success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to modify game mail. Err code : {0:x}", result.GetCode()));
                }

                callback.OnGameMailModify(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_itemDelivery_requestItemDelivery_onRequestItemDelivery */

        public void renrelia_itemDelivery_requestItemDelivery_onRequestItemDelivery(string res)
        {
            // Casts to RENRELIAItemDelivery.RENRELIARequestItemDeliveryCB; the field order after
            // the callback number is given in the notes below.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAItemDelivery.RENRELIARequestItemDeliveryCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAItemDelivery.RENRELIARequestItemDeliveryCB;
            if(callback != null) {

                int resultCode = 0;
                long transactionId = 0;
                List<RENRELIAItemDelivery.RENRELIAItemInfo> itemInfoList = new List<RENRELIAItemDelivery.RENRELIAItemInfo>();
                int itemInfoListCount = 0;
                string receipt = string.Empty;

                // Unlike most handlers, the result code is the first field here, followed by the
                // transaction id and the item count.
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
                NE.Util.StringBuilder.GetLongValue(ref res, ref transactionId);
                NE.Util.StringBuilder.GetIntValue(ref res, ref itemInfoListCount);

                // Worked count: with itemInfoListCount 2 the loop takes ten fields. After the
                // callback number, the receipt is then the fourteenth field: code, transaction id,
                // count, ten item fields, receipt.
                for (int i = 0; i < itemInfoListCount; i++) {
                    string itemId = string.Empty;
                    long itemSequence = 0;
                    int quantity = 0;
                    string storeId = string.Empty;
                    long sentMemberNo = 0;

                    // Each item is five fields in this order: id, sequence, quantity, store id and
                    // sender. A wrong item count misaligns the trailing receipt.
                    NE.Util.StringBuilder.GetStringValue(ref res, ref itemId);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref itemSequence);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref quantity);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref storeId);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref sentMemberNo);

                    // Each RENRELIAItemInfo is built from the five locals in the order its
                    // constructor takes them: id, sequence, quantity, store id, sender.
                    RENRELIAItemDelivery.RENRELIAItemInfo itemInfo = new RENRELIAItemDelivery.RENRELIAItemInfo(itemId, itemSequence, quantity, storeId, sentMemberNo);
                    itemInfoList.Add(itemInfo);

                }

                // The receipt is the last field and is read even on failure, where it may be
                // empty.
                NE.Util.StringBuilder.GetStringValue(ref res, ref receipt);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if (result.IsSuccess())
                {
                    RENRELIALog.Debug("Request item delivery success");
                    // The logged count is the count field as read, not itemInfoList.Count; the two
                    // agree for any non-negative count.
                    RENRELIALog.Debug(string.Format("ItemInfos count : {0}", itemInfoListCount));
                }
                else
                {
                    RENRELIALog.Debug(string.Format("Failed to request item delivery. Err code : {0:x}", result.GetCode()));
                }

                // Arguments run result, transaction id, items, receipt, beginning with the result
                // as the wire order does.
                callback.OnRequestItemDelivery(result, transactionId, itemInfoList, receipt);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_message_addMessageReceiveListener_onMessageReceive */

        public void renrelia_message_addMessageReceiveListener_onMessageReceive(string res)
        {
            // This event message has no callback number. The only field read is the message
            // number, which starts at 0 rather than -1.
            int messageNo = 0;
            NE.Util.StringBuilder.GetIntValue(ref res, ref messageNo);

            RENRELIAMessage message = new RENRELIAMessage(messageNo);

            // One RENRELIAMessage instance is shared by all listeners, so a change one listener
            // makes to it is visible to the listeners after it.
            foreach (RENRELIAMessage.RENRELIAReceiveMessageListener listener in RENRELIAEventListener.sReceiveMessageListenerSet) {
                listener.OnMessageReceive(message);
            }
        }

        /* renrelia_message_addPacketReceiveListener_onPacketReceive */

        public void renrelia_message_addPacketReceiveListener_onPacketReceive(string res)
        {
            // Layout: packet type, sender type, sender number, then the packet data as a Base64
            // string. There is no callback number or result code.
            int packetType = 0;
            int senderType = 0;
            long senderNo = 0;
            string packetData = string.Empty;

            NE.Util.StringBuilder.GetIntValue(ref res, ref packetType);
            NE.Util.StringBuilder.GetIntValue(ref res, ref senderType);
            NE.Util.StringBuilder.GetLongValue(ref res, ref senderNo);
            NE.Util.StringBuilder.GetStringValue(ref res, ref packetData);

            // Convert.FromBase64String throws FormatException on text that is not valid Base64.
            // That happens before any listener is called, so no listener sees a half-decoded
            // packet.
            byte[] bytes = System.Convert.FromBase64String(packetData);

            // The same byte array goes to every listener. A listener that writes into it changes
            // the bytes that later listeners receive.
            foreach (RENRELIAMessage.RENRELIAReceivePacketListener listener in RENRELIAEventListener.sReceivePacketListenerSet) {
                listener.OnPacketReceive(packetType, senderType, senderNo, bytes);
            }
        }

        /* renrelia_message_addPushNotificationReceiveListener_onPushNotificationReceive */

        public void renrelia_message_addPushNotificationReceiveListener_onPushNotificationReceive(string res)
        {
            // Layout: pair count, then a key string and a value string for each pair; there is no
            // callback number.
            Dictionary<string,string> receiveData = new Dictionary<string, string>();
            int count = 0;

            NE.Util.StringBuilder.GetIntValue(ref res, ref count);

            for (int i = 0; i < count; i++) {
                string key = string.Empty;
                string value = string.Empty;
                NE.Util.StringBuilder.GetStringValue(ref res, ref key);
                NE.Util.StringBuilder.GetStringValue(ref res, ref value);

                // Dictionary.Add throws on a repeated key, which ends the method before any
                // listener is called.
                receiveData.Add(key, value);

            }

            // All listeners receive the same dictionary instance, so changes made by one are seen
            // by the next.
            foreach (RENRELIAMessage.RENRELIAReceivePushNotificationListener listener in RENRELIAEventListener.sReceivePushNotificationListenerSet) {
                listener.OnPushNotificationReceive(receiveData);
            }
        }

        /* renrelia_message_loadMessagesFromMessageNo_onMessagesLoad */

        public void renrelia_message_loadMessagesFromMessageNo_onMessagesLoad(string res)
        {
            // Layout: callback number, message count, message numbers, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAMessage.RENRELIALoadMessagesCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMessage.RENRELIALoadMessagesCB;
            if (callback != null) {

                List<RENRELIAMessage> messageList = new List<RENRELIAMessage>();
                int messageListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref messageListCount);

                for (int idx = 0; idx < messageListCount; idx++)
                {
                    int messageNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref messageNo);
                    RENRELIAMessage message = new RENRELIAMessage(messageNo);
                    messageList.Add(message);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load message success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load message. Err code : {0:x}", result.GetCode()));
                }

                // messageList is passed on both branches, holding whatever was parsed.
                callback.OnMessagesLoad(messageList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_message_queryNewMessageCount_onNewMessageCountReceive */

        public void renrelia_message_queryNewMessageCount_onNewMessageCountReceive(string res)
        {
            // Callback number, count, result code. Unlike most handlers, the count is logged
            // inside the success line itself.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAMessage.RENRELIAQueryNewMessageCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMessage.RENRELIAQueryNewMessageCountCB;
            if(callback != null) {

                int count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref count);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug(string.Format("Query new message count success. Count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query new message count. Err code : {0:x}", result.GetCode()));
                }

                callback.OnNewMessageCountReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_message_queryNewNoticeCount_onNewNoticeCountReceive */

        public void renrelia_message_queryNewNoticeCount_onNewNoticeCountReceive(string res)
        {
            // Same three-field layout as the new-message count, applied to notices.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAMessage.RENRELIAQueryNewNoticeCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMessage.RENRELIAQueryNewNoticeCountCB;
            if(callback != null) {

                int count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref count);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug(string.Format("Query new notice count success. Count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query new notice count. Err code : {0:x}", result.GetCode()));
                }

                callback.OnNewNoticeCountReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_message_sendTextMessage_onMessageSend */

        public void renrelia_message_sendTextMessage_onMessageSend(string res)
        {
            // Callback number, message number, result code. The RENRELIAMessage is built before
            // the result is known and is passed on either branch.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMessage.RENRELIASendTextMessageCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMessage.RENRELIASendTextMessageCB;
            if(callback != null) {

                int messageNo = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref messageNo );
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAMessage message = new RENRELIAMessage(messageNo);
                RENRELIAResult result = new RENRELIAResult(resultCode);

                if(result.IsSuccess()){
                    RENRELIALog.Debug("Send text message success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to send text message. Err code : {0:x}", result.GetCode()));
                }

                callback.OnMessageSend(message, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_message_sendPacket_onPacketSend */

        public void renrelia_message_sendPacket_onPacketSend(string res)
        {
            // Callback number, then result code; no packet data returns here.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMessage.RENRELIASendPacketCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMessage.RENRELIASendPacketCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Send packet success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to send packet. Err code : {0:x}", result.GetCode()));
                }

                callback.OnPacketSend(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_message_sendPushNotification_onPushNotificationSend */

        public void renrelia_message_sendPushNotification_onPushNotificationSend(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMessage.RENRELIASendPushNotificationCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMessage.RENRELIASendPushNotificationCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Send push notification success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to send push notification. Err code : {0:x}", result.GetCode()));
                }

                callback.OnPushNotificationSend(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_message_setPushNotification_onPushNotificationSet */

        public void renrelia_message_setPushNotification_onPushNotificationSet(string res)
        {
            // Callback number, then result code; the applied setting itself is not echoed back.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMessage.RENRELIASetPushNotificationCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMessage.RENRELIASetPushNotificationCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Set push notification success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to set push notification. Err code : {0:x}", result.GetCode()));
                }

                callback.OnPushNotificationSet(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_loadMyProfile_onMyProfileLoad */

        public void renrelia_myProfile_loadMyProfile_onMyProfileLoad(string res)
        {
            // Callback number, profile number, result code. The number is wrapped whatever its
            // value. Only the detailed-profile, single-ranking and score-by-scope handlers turn -1
            // into null.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIALoadMyProfileCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIALoadMyProfileCB;
            if(callback != null) {

                int profileNo = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref profileNo );
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAMyProfile myProfile = new RENRELIAMyProfile(profileNo);
                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load my profile success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load my profile. Err code : {0:x}", result.GetCode()));
                }

                callback.OnMyProfileLoad(myProfile, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_reportNickname_onReport */

        public void renrelia_myProfile_reportNickname_onReport(string res)
        {
            // Callback number, then result code. Several profile handlers below all end by calling
            // OnReport, but each casts to its own callback type, so a registration made for one
            // report kind is not accepted by another.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAReportNicknameCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAReportNicknameCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report nickname success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report nickname. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_reportTodayWords_onReport */

        public void renrelia_myProfile_reportTodayWords_onReport(string res)
        {
            // Callback number, then result code; accepted only for a RENRELIAReportTodayWordsCB
            // registration.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAReportTodayWordsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAReportTodayWordsCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report today words success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report today words. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_uploadProfileImage_onUpload */

        public void renrelia_myProfile_uploadProfileImage_onUpload(string res)
        {
            // Callback number, then result code; no image URL comes back with the upload result.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAUploadProfileImageCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAUploadProfileImageCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Upload profile image success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to upload profile image. Err code : {0:x}", result.GetCode()));
                }

                callback.OnUpload(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_deleteProfileImage_onDelete */

        public void renrelia_myProfile_deleteProfileImage_onDelete(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIADeleteProfileImageCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIADeleteProfileImageCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Delete profile image success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to delete profile image. Err code : {0:x}", result.GetCode()));
                }

                callback.OnDelete(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_requestCertificationNo_onReport */

        public void renrelia_myProfile_requestCertificationNo_onReport(string res)
        {
            // Callback number, then result code. The certification number itself is not part of
            // the reply, and the callback method is OnReport.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIARequestCertificationNoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIARequestCertificationNoCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Request cert no success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to request cert no. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_reportPhoneNo_onReport */

        public void renrelia_myProfile_reportPhoneNo_onReport(string res)
        {
            // Callback number, then result code; accepted only for a RENRELIAReportPhoneNoCB
            // registration.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAReportPhoneNoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAReportPhoneNoCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report phone no success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report phone no. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_reportBirthDate_onReport */

        public void renrelia_myProfile_reportBirthDate_onReport(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAReportBirthDateCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAReportBirthDateCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report birthdate success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report birthdate. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_reportGender_onReport */

        public void renrelia_myProfile_reportGender_onReport(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAReportGenderCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAReportGenderCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report gender success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report gender. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_reportIdpID_onReport */

        public void renrelia_myProfile_reportIdpID_onReport(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAReportIdpIDCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAReportIdpIDCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report IDP ID success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report IDP ID. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_reportGameUserData_onReport */

        public void renrelia_myProfile_reportGameUserData_onReport(string res)
        {
            // Callback number, then result code; the reported data is not echoed back.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAReportGameUserDataCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAReportGameUserDataCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report game user data success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report game user data. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_confirmToExposeOnline_onConfirm */

        public void renrelia_myProfile_confirmToExposeOnline_onConfirm(string res)
        {
            // Callback number, then result code. The confirm handlers share the OnConfirm method
            // name but each casts to its own callback type.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAConfirmToExposeOnlineCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAConfirmToExposeOnlineCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Confirm to expose online success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to confirm to expose online. Err code : {0:x}", result.GetCode()));
                }

                callback.OnConfirm(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_confirmToExposeAge_onConfirm */

        public void renrelia_myProfile_confirmToExposeAge_onConfirm(string res)
        {
            // Callback number, then result code; accepted only for a RENRELIAConfirmToExposeAgeCB
            // registration.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAConfirmToExposeAgeCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAConfirmToExposeAgeCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Confirm to expose age success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to confirm to expose age. Err code : {0:x}", result.GetCode()));
                }

                callback.OnConfirm(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_confirmToExposeGender_onConfirm */

        public void renrelia_myProfile_confirmToExposeGender_onConfirm(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAConfirmToExposeGenderCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAConfirmToExposeGenderCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Confirm to expose gender success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to confirm to expose gender. Err code : {0:x}", result.GetCode()));
                }

                callback.OnConfirm(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_confirmToExposeIdpID_onConfirm */

        public void renrelia_myProfile_confirmToExposeIdpID_onConfirm(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAConfirmToExposeIdpIDCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAConfirmToExposeIdpIDCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Confirm to expose IDP ID success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to confirm to expose IDP ID. Err code : {0:x}", result.GetCode()));
                }

                callback.OnConfirm(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_confirmToUseAddressbook_onConfirm */

        public void renrelia_myProfile_confirmToUseAddressbook_onConfirm(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAMyProfile.RENRELIAConfirmToUseAddressbookCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMyProfile.RENRELIAConfirmToUseAddressbookCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Confirm to use addressbook success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to confirm to use addressbook. Err code : {0:x}", result.GetCode()));
                }

                callback.OnConfirm(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileAllPropertiesChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileAllPropertiesChange(string res)
        {
            // res is unused. Listeners are told that all properties changed, with no value
            // attached, so they must fetch anything they need themselves.
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {
                listener.OnMyProfileAllPropertiesChange();
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileBirthDateChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileBirthDateChange(string res)
        {
            int birthDate = 0;
            // The new birth date arrives as one int, read once before the loop so every listener
            // gets the same value.
            NE.Util.StringBuilder.GetIntValue(ref res, ref birthDate );
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                listener.OnMyProfileBirthDateChange(birthDate);
            }

        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileExposeAgeChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileExposeAgeChange(string res)
        {
            bool exposeAge = false;
            // One bool read with GetBoolValue is the whole payload, and every listener receives
            // that same value.
            NE.Util.StringBuilder.GetBoolValue(ref res, ref exposeAge);
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                listener.OnMyProfileExposeAgeChange(exposeAge);

            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileExposeGenderChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileExposeGenderChange(string res)
        {
            bool exposeGender = false;
            // One bool is the whole payload, read once and shared by all listeners.
            NE.Util.StringBuilder.GetBoolValue(ref res, ref exposeGender);
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                listener.OnMyProfileExposeGenderChange(exposeGender);

            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileExposeIdpIDChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileExposeIdpIDChange(string res)
        {
            // No payload: res is ignored and listeners are only told that the IDP ID exposure
            // changed.
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {
                listener.OnMyProfileExposeIdpIDChange();
            }

        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileExposeOnlineChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileExposeOnlineChange(string res)
        {
            bool exposeOnline = false;
            // One bool is the whole payload, read before the loop.
            NE.Util.StringBuilder.GetBoolValue(ref res, ref exposeOnline);
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {
                listener.OnMyProfileExposeOnlineChange(exposeOnline);
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileGameUserDataChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileGameUserDataChange(string res)
        {
            string gameUserData = string.Empty;
            // One string is the whole payload, read once and handed to every listener.
            NE.Util.StringBuilder.GetStringValue(ref res, ref gameUserData);
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                listener.OnMyProfileGameUserDataChange(gameUserData);
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileGenderChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileGenderChange(string res)
        {
            int gender = 0;
            NE.Util.StringBuilder.GetIntValue(ref res, ref gender );
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                // The int is cast unchecked to RENRELIADetailedProfile.RENRELIAGender for each
                // listener. An undeclared value reaches listeners as that number typed as the
                // enum.
                listener.OnMyProfileGenderChange((RENRELIADetailedProfile.RENRELIAGender)gender);
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileIdpIDChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileIdpIDChange(string res)
        {
            // No payload: res is ignored and listeners are notified without the new ID.
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {
                listener.OnMyProfileIdpIDChange();
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileImageChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileImageChange(string res)
        {
            // No payload: listeners learn only that the image changed, not its new location.
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {
                listener.OnMyProfileImageChange();
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileNicknameChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileNicknameChange(string res)
        {
            string nickname = string.Empty;
            // One string payload carrying the new nickname, read once for all listeners.
            NE.Util.StringBuilder.GetStringValue(ref res, ref nickname);
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                listener.OnMyProfileNicknameChange(nickname);
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfilePhoneNoChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfilePhoneNoChange(string res)
        {
            string phoneNo = string.Empty;
            // One string payload carrying the new phone number, read once for all listeners.
            NE.Util.StringBuilder.GetStringValue(ref res, ref phoneNo);
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                listener.OnMyProfilePhoneNoChange(phoneNo);
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileTodayWordsChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileTodayWordsChange(string res)
        {
            string todayWords = string.Empty;
            // One string payload, read once for all listeners.
            NE.Util.StringBuilder.GetStringValue(ref res, ref todayWords);
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                listener.OnMyProfileTodayWordsChange(todayWords);
            }
        }

        /* renrelia_myProfile_addMyProfileChangeListener_onMyProfileUseAddressBookChange */

        public void renrelia_myProfile_addMyProfileChangeListener_onMyProfileUseAddressBookChange(string res)
        {
            bool useAddressBook = false;
            // One bool payload read with GetBoolValue, shared by all listeners.
            NE.Util.StringBuilder.GetBoolValue(ref res, ref useAddressBook);
            foreach (RENRELIAMyProfile.RENRELIAChangeMyProfileListener listener in RENRELIAEventListener.sChangeMyProfileListenerSet) {

                listener.OnMyProfileUseAddressBookChange(useAddressBook);
            }
        }

        /* renrelia_payment_purchase_onPurchase */

        public void renrelia_payment_purchase_onPurchase(string res)
        {
            // Callback number, then result code; no receipt or product data returns in this
            // message.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAPayment.RENRELIAPurchaseCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAPayment.RENRELIAPurchaseCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Purchase success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to purchase. Err code : {0:x}", result.GetCode()));
                }

                callback.OnPurchase(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_payment_requestProductInfos_onProductInfos */

        public void renrelia_payment_requestProductInfos_onProductInfos(string res)
        {
            // Layout: callback number, product count, product numbers, result code. The callback
            // method is the lowercase onProductInfos.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIAPayment.RENRELIAProductInfosCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAPayment.RENRELIAProductInfosCB;
            if(callback != null) {

                List<RENRELIAPaymentProductInfo> infoList = new List<RENRELIAPaymentProductInfo>();
                int count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref count );

                for (int idx = 0; idx < count; idx++)
                {
                    int infoNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref infoNo);
                    RENRELIAPaymentProductInfo productInfo = new RENRELIAPaymentProductInfo(infoNo);
                    infoList.Add(productInfo);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Request product infos success");
                    RENRELIALog.Debug(string.Format("Product infos count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to request product infos. Err code : {0:x}", result.GetCode()));
                }

                callback.onProductInfos(infoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_payment_requestStoreProductInfos_onProductInfos */

        public void renrelia_payment_requestStoreProductInfos_onProductInfos(string res)
        {
            // Layout: callback number, product count, then seven strings per product; there is no
            // result code. With 3 products the loop makes 21 string reads.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAPayment.RENRELIAStoreProductInfoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAPayment.RENRELIAStoreProductInfoCB;
            if(callback != null) {

                List<StoreProductInfo> productInfoList = new List<StoreProductInfo>();
                int productInfoCount = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref productInfoCount);

                for (int i = 0; i < productInfoCount; i++)
                {
                    StoreProductInfo productInfo = new StoreProductInfo();
                    // These reads write straight into members of productInfo passed by ref, which
                    // C# allows only for fields, not properties. Turning any of them into a
                    // property would stop this from compiling.
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mProductIdentifier);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mPriceLocale);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mPrice);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mlocalizedDescription);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mlocalizedTitle);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mCurrencyCode);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mCurrencyIsoCode);
                    productInfoList.Add(productInfo);
                }

                // Logged unconditionally, since there is no result code to branch on; the callback
                // receives only the list.
                RENRELIALog.Debug(string.Format("Apple store product count : {0}", productInfoCount));
                callback.onProductInfos(productInfoList);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_payment_requestGoogleIabProductInfos_onProductInfos */

        public void renrelia_payment_requestGoogleIabProductInfos_onProductInfos(string res)
        {
            // Like the store handler, but with six strings per product and no result code. 4
            // products mean 24 string reads.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAPayment.RENRELIAGoogleProductInfoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAPayment.RENRELIAGoogleProductInfoCB;
            if(callback != null) {

                List<GoogleProductInfo> productInfoList = new List<GoogleProductInfo>();
                int productInfoCount = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref productInfoCount);

                for (int i = 0; i < productInfoCount; i++)
                {
                    GoogleProductInfo productInfo = new GoogleProductInfo();
                    // Field order is product id, type, price, title, description, currency code.
                    // Each read fills a field of productInfo by ref.
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mProductId);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mType);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mPrice);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mTitle);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mDescription);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref productInfo.mCurrencyCode);

                    productInfoList.Add(productInfo);
                }

                RENRELIALog.Debug(string.Format("Google product count : {0}", productInfoCount));
                callback.onProductInfos(productInfoList);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_profile_requestProfileImageUrls_onProfileImageUrlsReceive */

        public void renrelia_profile_requestProfileImageUrls_onProfileImageUrlsReceive(string res)
        {
            // Layout: callback number, URL count, URL strings, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAProfile.RENRELIARequestProileImageUrlsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAProfile.RENRELIARequestProileImageUrlsCB;
            if(callback != null) {

                List<string> urlList = new List<string>();
                int urlListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref urlListCount );

                for (int idx = 0; idx < urlListCount; idx++)
                {                
                    // Each entry starts as null, and the list holds whatever GetStringValue leaves
                    // in it.
                    string imageUrl = null;
                
                    NE.Util.StringBuilder.GetStringValue(ref res, ref imageUrl);
                    urlList.Add(imageUrl);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Request profile img URL success");
                    RENRELIALog.Debug(string.Format("URL count : {0}", urlListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to request profile img URL. Err code : {0:x}", result.GetCode()));
                }
                callback.OnProfileImageUrlsReceive(urlList, result);

                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_profile_loadProfiles_onProfilesLoad */

        public void renrelia_profile_loadProfiles_onProfilesLoad(string res)
        {
            // Layout: callback number, profile count, profile numbers, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAProfile.RENRELIALoadProfilesCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAProfile.RENRELIALoadProfilesCB;
            if(callback != null) {

                List<RENRELIAProfile> profileList = new List<RENRELIAProfile>();
                int profileListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref profileListCount);

                for (int idx = 0; idx < profileListCount; idx++)
                {
                    int profileNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref profileNo);
                    RENRELIAProfile profile = new RENRELIAProfile(profileNo);
                    profileList.Add(profile);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load profile success");
                    RENRELIALog.Debug(string.Format("Profile count : {0}", profileListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load profile. Err code : {0:x}", result.GetCode()));
                }

                callback.OnProfilesLoad(profileList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_profile_queryCurrentGameNos_onCurrentGameNosReceive */

        public void renrelia_profile_queryCurrentGameNos_onCurrentGameNosReceive(string res)
        {
            // Layout: callback number, pair count, then a member number read as a long and a game
            // number read as an int for each pair, then the result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAProfile.RENRELIAQueryCurrentGameNosCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAProfile.RENRELIAQueryCurrentGameNosCB;
            if(callback != null) {

                Dictionary<long, int> gameProfiles = new Dictionary<long, int>();
                int count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref count );

                for (int idx = 0; idx < count; idx++)
                {                
                    long memberNo = 0;
                    int currentGameNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref currentGameNo);

                    // A repeated member number makes Dictionary.Add throw, ending the method
                    // before the callback and before unregistering.
                    gameProfiles.Add(memberNo, currentGameNo);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query current game nos success");
                    RENRELIALog.Debug(string.Format("Current game no count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query current game nos. Err code : {0:x}", result.GetCode()));
                }

                callback.OnCurrentGameNosReceive(gameProfiles, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_profile_loadDetailedProfile_onDetailedProfileLoad */

        public void renrelia_profile_loadDetailedProfile_onDetailedProfileLoad(string res)
        {
            // Callback number, detailed profile number, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAProfile.RENRELIALoadDetailedProfileCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAProfile.RENRELIALoadDetailedProfileCB;
            if(callback != null) {

                int detailedProfileNo = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref detailedProfileNo );
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIADetailedProfile detailedProfile = null;
                // -1 marks "no profile". The callback then gets null in place of an
                // RENRELIADetailedProfile.
                if(detailedProfileNo != -1){
                    detailedProfile = new RENRELIADetailedProfile(detailedProfileNo);
                }

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load detail profile success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load detail profile. Err code : {0:x}", result.GetCode()));
                }
                callback.OnDetailedProfileLoad(detailedProfile, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

    /* renrelia_ranking_loadRankings_onRankingsLoad */

        public void renrelia_ranking_loadRankings_onRankingsLoad(string res)
        {
            // Layout: callback number, ranking count, ranking numbers, then the factor and period
            // ints, then the result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIARanking.RENRELIALoadRankingsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIALoadRankingsCB;
            if(callback != null) {

                List<RENRELIARanking> rankingList = new List<RENRELIARanking>();
                int rankingListCount = 0;
                int repFactor = 0;
                int repPeriod = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref rankingListCount);

                for (int idx = 0; idx < rankingListCount; idx++)
                {
                    int rankingNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref rankingNo);
                    RENRELIARanking ranking = new RENRELIARanking(rankingNo);
                    rankingList.Add(ranking);
                }

                // The factor and period follow the list. The period is cast unchecked to
                // RENRELIARankingPeriod.
                NE.Util.StringBuilder.GetIntValue(ref res, ref repFactor);
                NE.Util.StringBuilder.GetIntValue(ref res, ref repPeriod);

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load rankings success");
                    RENRELIALog.Debug(string.Format("Ranking count : {0}, Rep factor : {1}, Rep period : {2}", rankingListCount, repFactor, repPeriod));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load ranking. Err code : {0:x}", result.GetCode()));
                }

                // Only the period is cast to an enum; repFactor is passed as a plain int.
                callback.OnRankingsLoad(rankingList, repFactor, (RENRELIARanking.RENRELIARankingPeriod)repPeriod, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_ranking_loadRanking_onRankingLoad */

        public void renrelia_ranking_loadRanking_onRankingLoad(string res)
        {
            // Callback number, ranking number, result code. The code is read before the ranking
            // object is built, but both numbers are already parsed by then, so the order of those
            // two steps changes nothing.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo );

            RENRELIARanking.RENRELIALoadRankingCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIALoadRankingCB;
            if(callback != null) {

                int rankingNo = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref rankingNo );

                RENRELIARanking ranking = null;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                // -1 stands for no ranking, and the callback then receives null instead of a
                // RENRELIARanking. Any other number, including 0, is wrapped.
                if(rankingNo != -1){
                    ranking = new RENRELIARanking(rankingNo);
                }

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load ranking success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load ranking. Err code : {0:x}", result.GetCode()));
                }

                callback.OnRankingLoad(ranking, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_ranking_queryScores_onScoresReceive */

        public void renrelia_ranking_queryScores_onScoresReceive(string res)
        {
            // Layout: callback number, score count, score numbers, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIARanking.RENRELIAQueryScoresCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIAQueryScoresCB;
            if(callback != null) {

                List<RENRELIAScore> scoreList = new List<RENRELIAScore>();
                int scoreListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref scoreListCount);

                for (int idx = 0; idx < scoreListCount; idx++)
                {
                    int scoreNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref scoreNo);
                    RENRELIAScore score = new RENRELIAScore(scoreNo);
                    scoreList.Add(score);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query scores success");
                    RENRELIALog.Debug(string.Format("Score count : {0}", scoreListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query scores. Err code : {0:x}", result.GetCode()));
                }

                callback.OnScoresReceive(scoreList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_ranking_reportRankingScore_onRankingReport */

        public void renrelia_ranking_reportRankingScore_onRankingReport(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIARanking.RENRELIAReportRankingCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIAReportRankingCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Report ranking score success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to report ranking score. Err code : {0:x}", result.GetCode()));
                }

                callback.OnRankingReport(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

		/* renrelia_ranking_queryScoresByScope_onScoresReceive */

		public void renrelia_ranking_queryScoresByScope_onScoresReceive(string res)
		{
			// Layout: callback number, own score number, list count, list score numbers, result
			// code. For the fields -1, 2, 11, 12, 0 the callback gets a null own score, two scores
			// built from 11 and 12, and a result wrapping 0.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

			RENRELIARanking.RENRELIAQueryScoresByScopeCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIAQueryScoresByScopeCB;
			if(callback != null) {
				int myScore = 0;
				RENRELIAScore score = null;
				List<RENRELIAScore> scoreList = new List<RENRELIAScore>();
				int scoreListCount = 0;
				int resultCode = 0;

				NE.Util.StringBuilder.GetIntValue(ref res, ref myScore);
				NE.Util.StringBuilder.GetIntValue(ref res, ref scoreListCount);

				for (int idx = 0; idx < scoreListCount; idx++)
				{
					int scoreNo = 0;
					NE.Util.StringBuilder.GetIntValue(ref res, ref scoreNo);
					RENRELIAScore listScore = new RENRELIAScore(scoreNo);
					scoreList.Add(listScore);
				}

				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

				// -1 in the own-score field means there is no own score, so score stays null.
				// Every other value, including 0, becomes a RENRELIAScore.
				if(myScore != -1){
					score = new RENRELIAScore(myScore);
				}
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query scores success");
					RENRELIALog.Debug(string.Format("Scores count : {0}", scoreListCount));
				}else{
					RENRELIALog.Debug(string.Format("Failed to query scores. Err code : {0:x}", result.GetCode()));
				}

				callback.OnScoresReceive(score, scoreList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}

		/* renrelia_ranking_queryPreviousScoresByScope_onScoresReceive */

		public void renrelia_ranking_queryPreviousScoresByScope_onScoresReceive(string res)
		{
			// Same layout as the by-scope handler. It also casts to RENRELIAQueryScoresByScopeCB,
			// so one callback type serves both the current and the previous query.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

			RENRELIARanking.RENRELIAQueryScoresByScopeCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIAQueryScoresByScopeCB;
			if(callback != null) {
				int myScore = 0;
				RENRELIAScore score = null;
				List<RENRELIAScore> scoreList = new List<RENRELIAScore>();
				int scoreListCount = 0;
				int resultCode = 0;

				NE.Util.StringBuilder.GetIntValue(ref res, ref myScore);
				NE.Util.StringBuilder.GetIntValue(ref res, ref scoreListCount);

				for (int idx = 0; idx < scoreListCount; idx++)
				{
					int scoreNo = 0;
					NE.Util.StringBuilder.GetIntValue(ref res, ref scoreNo);
					RENRELIAScore listScore = new RENRELIAScore(scoreNo);
					scoreList.Add(listScore);
				}

				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

				// The same -1 rule applies to the previous-period own score.
				if(myScore != -1){
					score = new RENRELIAScore(myScore);
				}
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query prev scores success");
					RENRELIALog.Debug(string.Format("Prev scores count : {0}", scoreListCount));
				}else{
					RENRELIALog.Debug(string.Format("Failed to query prev scores. Err code : {0:x}", result.GetCode()));
				}

				callback.OnScoresReceive(score, scoreList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}

    	/* renrelia_ranking_queryScoresAroundMemberNo_onScoresReceive */

		public void renrelia_ranking_queryScoresAroundMemberNo_onScoresReceive(string res)
		{
			// Layout: callback number, score count, score numbers, result code. Unlike the
			// by-scope handlers there is no leading own-score field.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

			RENRELIARanking.RENRELIAQueryScoresAroundMemberNoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIAQueryScoresAroundMemberNoCB;
			if(callback != null) {

				List<RENRELIAScore> scoreList = new List<RENRELIAScore>();
				int scoreListCount = 0;
				int resultCode = 0;

				NE.Util.StringBuilder.GetIntValue(ref res, ref scoreListCount);

				for (int idx = 0; idx < scoreListCount; idx++)
				{
					int scoreNo = 0;
					NE.Util.StringBuilder.GetIntValue(ref res, ref scoreNo);
					RENRELIAScore score = new RENRELIAScore(scoreNo);
					scoreList.Add(score);
				}

				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query scores around member success");
					RENRELIALog.Debug(string.Format("Scores count : {0}", scoreListCount));
				}else{
					RENRELIALog.Debug(string.Format("Failed to query scores around member. Err code : {0:x}", result.GetCode()));
				}

				callback.OnScoresReceive(scoreList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_ranking_queryPreviousScoresAroundMemberNo_onScoresReceive */
		
		public void renrelia_ranking_queryPreviousScoresAroundMemberNo_onScoresReceive(string res)
		{
			// Same layout and callback type as the around-member handler above; only the log text
			// differs.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

			RENRELIARanking.RENRELIAQueryScoresAroundMemberNoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIAQueryScoresAroundMemberNoCB;
			if(callback != null) {

				List<RENRELIAScore> scoreList = new List<RENRELIAScore>();
				int scoreListCount = 0;
				int resultCode = 0;

				NE.Util.StringBuilder.GetIntValue(ref res, ref scoreListCount);

				for (int idx = 0; idx < scoreListCount; idx++)
				{
					int scoreNo = 0;
					NE.Util.StringBuilder.GetIntValue(ref res, ref scoreNo);
					RENRELIAScore score = new RENRELIAScore(scoreNo);
					scoreList.Add(score);
				}

				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query prev scores around member success");
					RENRELIALog.Debug(string.Format("Prev scores count : {0}", scoreListCount));
				}else{
					RENRELIALog.Debug(string.Format("Failed to query prev scores around member. Err code : {0:x}", result.GetCode()));
				}

				callback.OnScoresReceive(scoreList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
    	
    	/* renrelia_ranking_queryScoresByScopeInMembers_onScoresReceive */
		
    	public void renrelia_ranking_queryScoresByScopeInMembers_onScoresReceive(string res)
    	{
    		// Same field order as the by-scope handler: own score, count, list, result code.
    		int callbackNo = -1;
    		NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
    		
    		RENRELIARanking.RENRELIAQueryScoresByScopeCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIAQueryScoresByScopeCB;
    		if(callback != null) {
    			int myScore = 0;
    			RENRELIAScore score = null;
    			int scoreListCount = 0;
    			List<RENRELIAScore> scoreList = new List<RENRELIAScore>();
    			int resultCode = 0;
    			
    			NE.Util.StringBuilder.GetIntValue(ref res, ref myScore);
    			NE.Util.StringBuilder.GetIntValue(ref res, ref scoreListCount);
    			
    			for (int idx = 0; idx < scoreListCount; idx++)
    			{
    				int scoreNo = 0;
    				NE.Util.StringBuilder.GetIntValue(ref res, ref scoreNo);
    				RENRELIAScore listScore = new RENRELIAScore(scoreNo);
    				scoreList.Add(listScore);
    			}
    			
    			NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
    			
    			// -1 again maps to a null own score, which the callback receives ahead of the
    			// list.
    			if(myScore != -1){
    				score = new RENRELIAScore(myScore);
    			}
    			
    			RENRELIAResult result = new RENRELIAResult(resultCode);
    			if(result.IsSuccess()){
    				RENRELIALog.Debug("Query scores success");
    				RENRELIALog.Debug(string.Format("Scores count : {0}", scoreListCount));
    			}else{
    				RENRELIALog.Debug(string.Format("Failed to query scores. Err code : {0:x}", result.GetCode()));
    			}
    			
    			callback.OnScoresReceive(score, scoreList, result);
    			RENRELIACallbackHandler.UnregisterCallback(callbackNo);
    		}
    	}
    	
    	/* renrelia_ranking_queryPreviousScoresByScopeInMembers_onScoresReceive */
    	
    	public void renrelia_ranking_queryPreviousScoresByScopeInMembers_onScoresReceive(string res)
    	{
    		// Previous-period variant of the in-members handler, with identical parsing and the
    		// same callback type.
    		int callbackNo = -1;
    		NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
    		
    		RENRELIARanking.RENRELIAQueryScoresByScopeCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIARanking.RENRELIAQueryScoresByScopeCB;
    		if(callback != null) {
    			int myScore = 0;
    			RENRELIAScore score = null;
    			int scoreListCount = 0;
    			List<RENRELIAScore> scoreList = new List<RENRELIAScore>();
    			int resultCode = 0;
    			
    			NE.Util.StringBuilder.GetIntValue(ref res, ref myScore);
    			NE.Util.StringBuilder.GetIntValue(ref res, ref scoreListCount);
    			
    			for (int idx = 0; idx < scoreListCount; idx++)
    			{
    				int scoreNo = 0;
    				NE.Util.StringBuilder.GetIntValue(ref res, ref scoreNo);
    				RENRELIAScore listScore = new RENRELIAScore(scoreNo);
    				scoreList.Add(listScore);
    			}
    			
    			NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
    			
    			if(myScore != -1){
    				score = new RENRELIAScore(myScore);
    			}
    			
    			RENRELIAResult result = new RENRELIAResult(resultCode);
    			if(result.IsSuccess()){
    				RENRELIALog.Debug("Query prev scores success");
    				RENRELIALog.Debug(string.Format("Prev scores count : {0}", scoreListCount));
    			}else{
    				RENRELIALog.Debug(string.Format("Failed to query prev scores. Err code : {0:x}", result.GetCode()));
    			}
    			
    			callback.OnScoresReceive(score, scoreList, result);
    			RENRELIACallbackHandler.UnregisterCallback(callbackNo);
    		}
    	}
    	
        /* renrelia_result_requestResultPageURL_onResultPageURLReceive */
        
        public void renrelia_result_requestResultPageURL_onResultPageURLReceive(string res)
        {
            // Callback number, URL string, result code. url starts as null and is passed as read
            // on both branches.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAResult.RENRELIARequestResultPageURLCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAResult.RENRELIARequestResultPageURLCB;
            if(callback != null) {

                string url = null;
                int resultCode = 0;

                NE.Util.StringBuilder.GetStringValue(ref res, ref url);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Request result page URL success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to Request result page URL. Err code : {0:x}", result.GetCode()));
                }

                callback.OnResultPageURLReceive(url, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_serviceProperties_loadServiceProperties_onServicePropertiesLoad */

        public void renrelia_serviceProperties_loadServiceProperties_onServicePropertiesLoad(string res)
        {
            // Callback number, then result code. No property values are parsed in this handler.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB;
            if(callback != null) {

                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load service properties success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load service properties. Err code : {0:x}", result.GetCode()));
                }

                callback.OnServicePropertiesLoad(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_followMembers_onMembersFollow */

        public void renrelia_social_followMembers_onMembersFollow(string res)
        {
            // Layout: callback number, member count, member numbers read as longs, result code.
            // The social handlers write no log lines, and the result goes straight to the
            // callback.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAFollowMembersCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAFollowMembersCB;
            if(callback != null) {

                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);

                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersFollow(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_blockMembers_onMembersBlock */

        public void renrelia_social_blockMembers_onMembersBlock(string res)
        {
            // Same layout as follow: the returned member numbers, then the code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIABlockMembersCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIABlockMembersCB;
            if(callback != null) {

                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);

                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersBlock(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_unfollowMembers_onMembersUnfollow */

        public void renrelia_social_unfollowMembers_onMembersUnfollow(string res)
        {
            // Callback number, then result code. Unlike follow, no member list comes back.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAUnfollowMembersCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAUnfollowMembersCB;
            if(callback != null) {

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersUnfollow(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_unblockMembers_onMembersUnblock */

        public void renrelia_social_unblockMembers_onMembersUnblock(string res)
        {
            // Callback number, then result code; no member list comes back.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAUnblockMembersCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAUnblockMembersCB;
            if(callback != null) {

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersUnblock(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryFollowingMemberCount_onMemberCountReceive */

        public void renrelia_social_queryFollowingMemberCount_onMemberCountReceive(string res)
        {
            // Callback number, count read as an int, result code. The amigo count handlers read
            // their counts as longs instead.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryFollowingMemberCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryFollowingMemberCountCB;
            if(callback != null) {

                int count = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref count);

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMemberCountReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryBlockingMemberCount_onMemberCountReceive */

        public void renrelia_social_queryBlockingMemberCount_onMemberCountReceive(string res)
        {
            // Same three fields as the following-count handler, with the count read as an int.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryBlockingMemberCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryBlockingMemberCountCB;
            if(callback != null) {

                int count = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref count);

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMemberCountReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryFollowingMembers_onMembersReceive */

        public void renrelia_social_queryFollowingMembers_onMembersReceive(string res)
        {
            // Member-list layout: count, member numbers read as longs, then the result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryFollowingMembersCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryFollowingMembersCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);
                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryBlockingMembers_onMembersReceive */

        public void renrelia_social_queryBlockingMembers_onMembersReceive(string res)
        {
            // Same member-list layout: count, longs, code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryBlockingMembersCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryBlockingMembersCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);
                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryFollowers_onMembersReceive */

        public void renrelia_social_queryFollowers_onMembersReceive(string res)
        {
            // Same member-list layout, passed to OnMembersReceive on a RENRELIAQueryFollowersCB.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryFollowersCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryFollowersCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);
                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /*  renrelia_social_queryMembersRecommended_onMembersReceive */

        public void renrelia_social_queryMembersRecommended_onMembersReceive(string res)
        {
            // Same member-list layout; no logging.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryMembersRecommendedCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryMembersRecommendedCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);
                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryMembersWithNickname_onMembersReceive */

        public void renrelia_social_queryMembersWithNickname_onMembersReceive(string res)
        {
            // Same member-list layout; the nickname searched for is not echoed back.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryMembersWithNicknameCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryMembersWithNicknameCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);
                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryMembersPlayedGame_onMembersReceive(string res)*/

        public void renrelia_social_queryMembersPlayedGame_onMembersReceive(string res)
        {
            // Same member-list layout: count, longs, code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryMembersPlayedGameCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryMembersPlayedGameCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);
                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryFollowingMembersPlayedGame_onMembersReceive */

        public void renrelia_social_queryFollowingMembersPlayedGame_onMembersReceive(string res)
        {
            // Same member-list layout: count, longs, code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryFollowingMembersPlayedGameCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryFollowingMembersPlayedGameCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);
                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMembersReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryFollowingMemberIDs_onMemberIDsReceive */

        public void renrelia_social_queryFollowingMemberIDs_onMemberIDsReceive(string res)
        {
            // Layout: callback number, member count and member numbers read as longs, then a
            // second count and that many ID strings, then the result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryFollowingMemberIDsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryFollowingMemberIDsCB;
            if(callback != null) {

                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);

                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                List<string> idList = new List<string>();
                int idListCount = 0;

                // The ID list carries its own count, independent of memberNoListCount, so each
                // list is exactly as long as its own count field says.
                NE.Util.StringBuilder.GetIntValue(ref res, ref idListCount);

                for (int idx = 0; idx < idListCount; idx++)
                {                
                    string id = null;
                    NE.Util.StringBuilder.GetStringValue(ref res, ref id);
                    idList.Add(id);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnMemberIDsReceive(memberNoList, idList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_sendRecommendingSMS_onSMSSend */

        public void renrelia_social_sendRecommendingSMS_onSMSSend(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIASendRecommendingSMSCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIASendRecommendingSMSCB;
            if(callback != null) {

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnSMSSend(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_sendRecommendingEmail_onEmailSend */

        public void renrelia_social_sendRecommendingEmail_onEmailSend(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIASendRecommendingEmailCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIASendRecommendingEmailCB;
            if(callback != null) {

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.OnEmailSend(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive */

        public void renrelia_social_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive(string res)
        {
            // Layout: callback number, pair count, then an IDP ID string and a member number read
            // as a long for each pair, then the result code. The string comes first here, the
            // reverse of the IDP ID query below.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryRENRELIAMemberNosCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryRENRELIAMemberNosCB;
            if(callback != null) {
                int renreliaMemberNoCount = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref renreliaMemberNoCount);
                Dictionary<string,long> renreliaMemberNoList = new Dictionary<string, long>();

                for (int idx = 0; idx < renreliaMemberNoCount; idx++)
                {
                    string idpId = string.Empty;
                    long memberNo = 0;

                    NE.Util.StringBuilder.GetStringValue(ref res, ref idpId);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);

                    // A repeated IDP ID makes Dictionary.Add throw before the callback runs.
                    renreliaMemberNoList.Add(idpId, memberNo);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.onRENRELIAMemberNosReceive(renreliaMemberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_queryIdpIds_onOauthIDsReceive */

        public void renrelia_social_queryIdpIds_onOauthIDsReceive(string res)
        {
            // Pairs here carry the member number first, read as a long, and then the IDP ID
            // string.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIAQueryIdpIdsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIAQueryIdpIdsCB;
            if(callback != null) {
                int count = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref count);
                Dictionary<long,string> idpIdList = new Dictionary<long, string>();

                for (int idx = 0; idx < count; idx++)
                {
                    long memberNo = 0;
                    string idpId = string.Empty;

                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref idpId);

                    // The keys are member numbers, so a repeated member number throws in Add.
                    idpIdList.Add(memberNo, idpId);
                }

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                callback.onOauthIDsReceive(idpIdList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_social_loadFriends_onCompletion */

        public void renrelia_social_loadFriends_onCompletion(string res)
        {
            // Layout: callback number, friend count, friend numbers, result code. Each number
            // becomes a SocialFriendProfile.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIASocial.RENRELIALoadFriendsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIASocial.RENRELIALoadFriendsCB;
            if(callback != null) {

                List<SocialFriendProfile> friendList = new List<SocialFriendProfile>();
                int friendListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref friendListCount);

                for (int idx = 0; idx < friendListCount; idx++)
                {
                    int friendNo = 0;
                    NE.Util.StringBuilder.GetIntValue(ref res, ref friendNo);
                    SocialFriendProfile friend = new SocialFriendProfile(friendNo);
                    friendList.Add(friend);
                }
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Load friends success");
                    RENRELIALog.Debug(string.Format("Friends count : {0}", friendListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to load friends. Err code : {0:x}", result.GetCode()));
                }

                callback.onCompletion(friendList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_proposeMates_onReceive */

        public void renrelia_amigo_proposeMates_onReceive(string res)
        {
            // Layout: callback number, entry count, then for each entry a member number and an
            // opponent number read as longs plus an outcome read as an int, then the overall
            // result code. With 2 entries the loop makes six reads.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {
                
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    // This int is named result, so the overall RENRELIAResult below is named result2 to
                    // avoid the clash.
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    // The per-entry outcome is cast unchecked to RelationResultType, so a number
                    // outside that enum is kept as is.
                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                // result2 is the overall outcome, while each entry keeps its own Result inside
                // relationList.
                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Propose mates success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to propose mates. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_acceptMates_onReceive */

        public void renrelia_amigo_acceptMates_onReceive(string res)
        {
            // Accept replies use the same three-fields-per-entry layout and the same callback type
            // as propose.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {
                
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Accept mates success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to accept mates. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_rejectMates_onReceive */

        public void renrelia_amigo_rejectMates_onReceive(string res)
        {
            // Same relation-result layout: two longs and an int per entry, then the overall code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {
                
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Reject mates success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to reject mates. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList,result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }

        }

        /* renrelia_amigo_dismissMates_onReceive */

        public void renrelia_amigo_dismissMates_onReceive(string res)
        {
            // Same relation-result layout and callback type as the other mate actions.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {
                
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Dismiss mates success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to dismiss mates. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }


        /* renrelia_amigo_deleteMatesProposal_onReceive */

        public void renrelia_amigo_deleteMatesProposal_onReceive(string res)
        {
            // Same relation-result layout; each entry reports its own outcome.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {
                
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Delete mates proposal success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to delete mates proposal. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }


        /* renrelia_amigo_blockMates_onReceive */

        public void renrelia_amigo_blockMates_onReceive(string res)
        {
            // Same relation-result layout: two longs and an int per entry.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {
                    long memberNo = 0;
                    long  relOpMemberNo = 0;
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Block mates success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to block mates. Err code : {0:x}", result2.GetCode()));
                }
                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryProposedMatesCount_onReceive */

        public void renrelia_amigo_queryProposedMatesCount_onReceive(string res)
        {
            // Callback number, count read as a long, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoMatesCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCountCB;
            if(callback != null) {

                long count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetLongValue(ref res, ref count);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query proposed mates count success");
                    RENRELIALog.Debug(string.Format("Proposed mates count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query amigo mates count. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }

        }

        /* renrelia_amigo_queryProposedMates_onReceive */

        public void renrelia_amigo_queryProposedMates_onReceive(string res)
        {
            // Layout: callback number, member count, member numbers read as longs, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoMatesCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCB;
            if(callback != null) {

                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);

                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query proposed mates success");
                    RENRELIALog.Debug(string.Format("Member no count : {0}", memberNoListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query proposed mates. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryAmigoMatesCount_onReceive */

        public void renrelia_amigo_queryAmigoMatesCount_onReceive(string res)
        {
            // Callback number, count read as a long, result code; shares RENRELIAAmigoMatesCountCB
            // with the other amigo count handlers.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoMatesCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCountCB;
            if(callback != null) {

                long count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetLongValue(ref res, ref count);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query amigo mates count success");
                    RENRELIALog.Debug(string.Format("Amigo mates count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query amigo mates count. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryAmigoMates_onReceive */

        public void renrelia_amigo_queryAmigoMates_onReceive(string res)
        {
            // Member-list layout: count, longs, code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoMatesCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);

                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query amigo mates success");
                    RENRELIALog.Debug(string.Format("Member no count : {0}", memberNoListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query amigo mates. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryAmigoBlockingMembersCount_onReceive */

        public void renrelia_amigo_queryAmigoBlockingMembersCount_onReceive(string res)
        {
            // Callback number, count read as a long, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoMatesCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCountCB;
            if(callback != null) {

                long count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetLongValue(ref res, ref count);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query amigo blocking members count success");
                    RENRELIALog.Debug(string.Format("Amigo blocking members count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query amigo blocking members count. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryAmigoBlockingMembers_onReceive */

        public void renrelia_amigo_queryAmigoBlockingMembers_onReceive(string res)
        {
            // Member-list layout: count, longs, code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoMatesCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCB;
            if(callback != null) {
                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);

                for (int idx = 0; idx < memberNoListCount; idx++)
                {                
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query amigo blocking members success");
                    RENRELIALog.Debug(string.Format("Member no count : {0}", memberNoListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query amigo blocking members. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryRelations_onReceive */

        public void renrelia_amigo_queryRelations_onReceive(string res)
        {
            // Layout: callback number, entry count, seven fields per entry, result code. Each
            // entry holds a group id string, a member number and an opponent number read as longs,
            // a relation int, a point long, an extra-data string and a registration date string. 2
            // entries mean fourteen reads.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoRelationsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationsCB;
            if (callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationInfo> relationInfoList = new List<RENRELIAAmigo.RENRELIAAmigoRelationInfo>();
                int relationInfoListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationInfoListCount );

                for (int idx = 0; idx < relationInfoListCount; idx++)
                {
                
                    string  grpId = null;
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int relNo = 0;
                    long fame = 0;
                    string param = null;
                    string regDate = null;

                    NE.Util.StringBuilder.GetStringValue(ref res, ref grpId);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref relNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref fame);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref param);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref regDate);


                    // The property is named GroudId and receives grpId. regDate is stored as a
                    // string, with no date parsing.
                    RENRELIAAmigo.RENRELIAAmigoRelationInfo relationInfo = new RENRELIAAmigo.RENRELIAAmigoRelationInfo(){
                        GroudId = grpId,
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Code = (RENRELIAAmigo.RelationCode)relNo,
                        SocialPoint = fame,
                        ExtraData = param,
                        RegDate = regDate
                    };
                    relationInfoList.Add(relationInfo);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query relations success");
                    RENRELIALog.Debug(string.Format("Relation info count : {0}", relationInfoListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query relations. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(relationInfoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_requestSetSocialPoint_onResult */

        public void renrelia_amigo_requestSetSocialPoint_onResult(string res)
        {
            // Callback number, then result code; OnResult receives only the result.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoCB;
            if(callback != null) {

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Set social point success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to set social point. Err code : {0:x}", result.GetCode()));
                }

                callback.OnResult(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_querySocialPoint_onReceive */

        public void renrelia_amigo_querySocialPoint_onReceive(string res)
        {
            // Callback number, social point read as a long, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoQuerySocialPointCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoQuerySocialPointCB;
            if(callback != null) {

                long socialPoint = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetLongValue(ref res, ref socialPoint);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query social point success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query social point. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(socialPoint, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }

        }

        /* renrelia_amigo_requestSetExtraData_onResult */

        public void renrelia_amigo_requestSetExtraData_onResult(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoCB;
            if(callback != null) {

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Set extra data success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to set extra data. Err code : {0:x}", result.GetCode()));
                }

                callback.OnResult(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryExtraData_onReceive */

        public void renrelia_amigo_queryExtraData_onReceive(string res)
        {
            // Callback number, extra-data string, result code. extraData starts as null.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoQueryExtraDataCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoQueryExtraDataCB;
            if(callback != null) {

                string extraData = null;
                int resultCode = 0;

                NE.Util.StringBuilder.GetStringValue(ref res, ref extraData);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query extra data success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query extra data. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(extraData, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryRelationsAll_onReceive */

        public void renrelia_amigo_queryRelationsAll_onReceive(string res)
        {
            // Parsing is identical to the relations query: seven fields per entry, then the code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue( ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoRelationsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationsCB;
            if (callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationInfo> relationInfoList = new List<RENRELIAAmigo.RENRELIAAmigoRelationInfo>();
                int relationInfoListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationInfoListCount);

                for (int idx = 0; idx < relationInfoListCount; idx++)
                {
                    string grpId = null;
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int relNo = 0;
                    long fame = 0;
                    string param = null;
                    string regDate = null;

                    NE.Util.StringBuilder.GetStringValue(ref res, ref grpId);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref relNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref fame);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref param);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref regDate);


                    RENRELIAAmigo.RENRELIAAmigoRelationInfo relationInfo = new RENRELIAAmigo.RENRELIAAmigoRelationInfo(){
                        GroudId = grpId,
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Code = (RENRELIAAmigo.RelationCode)relNo,
                        SocialPoint = fame,
                        ExtraData = param,
                        RegDate = regDate
                    };
                    relationInfoList.Add(relationInfo);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode );

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query relation all success");
                    RENRELIALog.Debug(string.Format("Relation info count : {0}", relationInfoListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query relation all. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(relationInfoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_requestSetFollowers_onReceive */

        public void renrelia_amigo_requestSetFollowers_onReceive(string res)
        {
            // Relation-result layout: two longs and an int per entry, then the overall code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {
                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int result = 0;

                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Set followers success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to set followers. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_dismissFollowers_onReceive */

        public void renrelia_amigo_dismissFollowers_onReceive(string res)
        {
            // Same relation-result layout as set followers.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {                
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Dismiss followers success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to dismiss followers. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryFollowingCount_onReceive */

        public void renrelia_amigo_queryFollowingCount_onReceive(string res)
        {
            // Callback number, count read as a long, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoMatesCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCountCB;
            if(callback != null) {

                long count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetLongValue(ref res, ref count);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query following count success");
                    RENRELIALog.Debug(string.Format("Following count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query following count. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryFollowingList_onReceive */

        public void renrelia_amigo_queryFollowingList_onReceive(string res)
        {
            // Member-list layout: count, longs, code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoMatesCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCB;
            if(callback != null) {

                List<long> memberNoList = new List<long>();
                int memberNoListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref memberNoListCount);

                for (int idx = 0; idx < memberNoListCount; idx++)
                {
                    long memberNo = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    memberNoList.Add(memberNo);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query following list success");
                    RENRELIALog.Debug(string.Format("Member no count : {0}", memberNoListCount));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query following list. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(memberNoList, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_queryMatesLimitCount_onReceive */

        public void renrelia_amigo_queryMatesLimitCount_onReceive(string res)
        {
            // Callback number, a limit read as a long, result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo );

            RENRELIAAmigo.RENRELIAAmigoMatesCountCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoMatesCountCB;
            if(callback != null) {

                long count = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetLongValue(ref res, ref count);
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Query mates limit count success");
                    RENRELIALog.Debug(string.Format("Mates limit count : {0}", count));
                }else{
                    RENRELIALog.Debug(string.Format("Failed to query mates limit count. Err code : {0:x}", result.GetCode()));
                }

                callback.OnReceive(count, result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_blockProposalMates_onReceive */

        public void renrelia_amigo_blockProposalMates_onReceive(string res)
        {
            // Relation-result layout: two longs and an int per entry, then the overall code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {                
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new  RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Block proposal mates success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to block proposal mates. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_cancelBlockMates_onReceive */

        public void renrelia_amigo_cancelBlockMates_onReceive(string res)
        {
            // Same relation-result layout as block proposal.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoRelationResultCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoRelationResultCB;
            if(callback != null) {

                List<RENRELIAAmigo.RENRELIAAmigoRelationResult> relationList = new List<RENRELIAAmigo.RENRELIAAmigoRelationResult>();
                int relationListCount = 0;
                int resultCode = 0;

                NE.Util.StringBuilder.GetIntValue(ref res, ref relationListCount);

                for (int idx = 0; idx < relationListCount; idx++)
                {                
                    long memberNo = 0;
                    long relOpMemberNo = 0;
                    int result = 0;
                    NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
                    NE.Util.StringBuilder.GetLongValue(ref res, ref relOpMemberNo);
                    NE.Util.StringBuilder.GetIntValue(ref res, ref result);

                    RENRELIAAmigo.RENRELIAAmigoRelationResult relation = new RENRELIAAmigo.RENRELIAAmigoRelationResult(){
                        MemberNo = memberNo,
                        OpponentMemberNo = relOpMemberNo,
                        Result = (RENRELIAAmigo.RelationResultType)result
                    };
                    relationList.Add(relation);
                }

                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result2 = new RENRELIAResult(resultCode);
                if(result2.IsSuccess()){
                    RENRELIALog.Debug("Cancel block mates success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to cancel block mates. Err code : {0:x}", result2.GetCode()));
                }

                callback.OnReceive(relationList, result2);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }

        /* renrelia_amigo_requestAutoAddMates_onResult */

        public void renrelia_amigo_requestAutoAddMates_onResult(string res)
        {
            // Callback number, then result code.
            int callbackNo = -1;
            NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);

            RENRELIAAmigo.RENRELIAAmigoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAAmigo.RENRELIAAmigoCB;
            if(callback != null) {

                int resultCode = 0;
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);

                RENRELIAResult result = new RENRELIAResult(resultCode);
                if(result.IsSuccess()){
                    RENRELIALog.Debug("Auto add mates success");
                }else{
                    RENRELIALog.Debug(string.Format("Failed to add mates automatically. Err code : {0:x}", result.GetCode()));
                }

                callback.OnResult(result);
                RENRELIACallbackHandler.UnregisterCallback( callbackNo );
            }
        }


  /* renrelia_uiLauncher_uiEventListener_onShow */

		public void renrelia_uiLauncher_uiEventListener_onShow(string res)
		{
            // UI events carry no payload, and res is unused. The show, hide and close handlers all
            // iterate sUiEventListnerSet, the same collection, and differ only in which listener
            // method they call.
            foreach (RENRELIAUiLauncher.RENRELIAUiEventListener listener in RENRELIAEventListener.sUiEventListnerSet) {
                listener.OnShow();
            }
		}
		
		/* renrelia_uiLauncher_uiEventListener_onHide */
		
		public void renrelia_uiLauncher_uiEventListener_onHide(string res)
		{
            // res is unused; each listener's OnHide is called in collection order.
            foreach (RENRELIAUiLauncher.RENRELIAUiEventListener listener in RENRELIAEventListener.sUiEventListnerSet) {
                listener.OnHide();
            }
		}
		
		/* renrelia_uiLauncher_uiEventListener_onClose */
		
		public void renrelia_uiLauncher_uiEventListener_onClose(string res)
		{
            // res is unused; each listener's OnClose is called in collection order.
            foreach (RENRELIAUiLauncher.RENRELIAUiEventListener listener in RENRELIAEventListener.sUiEventListnerSet) {
                listener.OnClose();
            }
		}
		
		/* renrelia_facebook_login_onLogin */
		
		public void renrelia_facebook_login_onLogin(string res)
		{
			// Callback number, then result code. Unlike the core login handler, success here does
			// not change RENRELIACore.IsLoggedIn.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookLoginCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookLoginCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Login success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to login. Err code : {0:x}", result.GetCode()));
				}
				callback.OnLogin(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_logout_onLogout */
		
		public void renrelia_facebook_logout_onLogout(string res)
		{
			// Callback number, then result code; no login flag is changed.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookLogoutCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookLogoutCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Logout success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to logout. Err code : {0:x}", result.GetCode()));
				}

				callback.OnLogout(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_verifyAuthentication_onAuthenticationVerify */
		
		public void renrelia_facebook_verifyAuthentication_onAuthenticationVerify(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookVerifyAuthenticationCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookVerifyAuthenticationCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Verify authentication success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to verify authentication. Err code : {0:x}", result.GetCode()));
				}

				callback.OnAuthenticationVerify(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_feed_onFeed */
		
		public void renrelia_facebook_feed_onFeed(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookFeedCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookFeedCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Feed success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to feed. Err code : {0:x}", result.GetCode()));
				}

				callback.OnFeed(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_uploadScreenShot_onImageUpload */
		
		public void renrelia_facebook_uploadScreenShot_onImageUpload(string res)
		{
			// Callback number, then result code. This handler and the image-path upload both call
			// OnImageUpload but cast to different callback types.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookUploadScreenShotCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookUploadScreenShotCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Upload screenshot success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to upload screenshot. Err code : {0:x}", result.GetCode()));
				}

				callback.OnImageUpload(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_uploadImagePath_onImageUpload */
		
		public void renrelia_facebook_uploadImagePath_onImageUpload(string res)
		{
			// Callback number, then result code; accepted only for a RENRELIAFacebookUploadImageCB
			// registration.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookUploadImageCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookUploadImageCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Upload image success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to upload image. Err code : {0:x}", result.GetCode()));
				}

				callback.OnImageUpload(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_feedByUI_onFeed */
		
		public void renrelia_facebook_feedByUI_onFeed(string res)
		{
			// Callback number, then result code; calls OnFeed on the UI-specific callback type.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookFeedByUICB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookFeedByUICB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Feed by UI success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to feed by UI. Err code : {0:x}", result.GetCode()));
				}

				callback.OnFeed(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_uploadScreenShotByUI_onImageUpload */
		
		public void renrelia_facebook_uploadScreenShotByUI_onImageUpload(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookUploadScreenShotByUICB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookUploadScreenShotByUICB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Upload screenshot by UI success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to upload screenshot by UI. Err code : {0:x}", result.GetCode()));
				}

				callback.OnImageUpload(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_uploadImagePathByUI_onImageUpload */
		
		public void renrelia_facebook_uploadImagePathByUI_onImageUpload(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookUploadImageByUICB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookUploadImageByUICB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Upload image by UI success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to upload image by UI. Err code : {0:x}", result.GetCode()));
				}

				callback.OnImageUpload(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_requestUserName_onUserNameReceive */
		
		public void renrelia_facebook_requestUserName_onUserNameReceive(string res)
		{
			// Callback number, user name string, result code. The name is logged only on success
			// but passed on both branches.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookRequestUserNameCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookRequestUserNameCB;
			if(callback != null) {
				string userName = string.Empty;
				int resultCode = 0;
				NE.Util.StringBuilder.GetStringValue(ref res, ref userName);
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Request user name success");
					RENRELIALog.Debug(string.Format("User name : {0}",userName));
				}else{
					RENRELIALog.Debug(string.Format("Failed to request user name. Err code : {0:x}", result.GetCode()));
				}

				callback.OnUserNameReceive(userName, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive */
		
		public void renrelia_facebook_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive(string res)
		{
			// Layout: callback number, profile count, profile numbers, result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookQueryRENRELIAMemberNosCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookQueryRENRELIAMemberNosCB;
			if(callback != null) {
				List<RENRELIAFacebookProfile> facebookProfile = new List<RENRELIAFacebookProfile>();
				int facebookProfileCount = 0;
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref facebookProfileCount);
				
				for (int idx = 0; idx < facebookProfileCount; idx++)
				{
					int facebookProfileNo = 0;
					NE.Util.StringBuilder.GetIntValue(ref res, ref facebookProfileNo);
					
                    RENRELIAFacebookProfile renreliaFacebookProfile = new RENRELIAFacebookProfile(facebookProfileNo);
					facebookProfile.Add(renreliaFacebookProfile);
				}
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query RENRELIA member no success");

					// The log grows by one fixed-text line per profile, so it is non-empty, and
					// gets written, only when at least one profile was parsed.
					string log = string.Empty;
					foreach (RENRELIAFacebookProfile facebookProfile2 in facebookProfile) {
						log += string.Format("Facebook ID : {0}, Member no : {1}\n", facebookProfile2.GetFacebookId(), facebookProfile2.GetMemberNo());
					}
					if (!string.IsNullOrEmpty(log) ) {
						RENRELIALog.Debug(log);
					}
				}else{
					RENRELIALog.Debug(string.Format("Failed to query RENRELIA member no. Err code : {0:x}", result.GetCode()));
				}

				callback.OnRENRELIAMemberNosReceive(facebookProfile, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_facebook_sendAppRequest_onAppRequestSend */
		
		public void renrelia_facebook_sendAppRequest_onAppRequestSend(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAFacebook.RENRELIAFacebookSendAppRequestCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAFacebook.RENRELIAFacebookSendAppRequestCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Send AppRequest success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to send AppRequest. Err code : {0:x}", result.GetCode()));
				}

				callback.OnAppRequestSend(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}

       	/* renrelia_twitter_login_onLogin */
		
		public void renrelia_twitter_login_onLogin(string res)
		{
			// The Twitter handlers parse the same callback-number-then-code layout as the others
			// but write no log lines.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterLoginCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterLoginCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnLogin(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}			
		}
		
		/* renrelia_twitter_logout_onLogout */
		
		public void renrelia_twitter_logout_onLogout(string res)
		{
			// Callback number, then result code; no logging.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterLogoutCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterLogoutCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnLogout(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_twitter_verifyAuthentication_onAuthenticationVerify */
		
		public void renrelia_twitter_verifyAuthentication_onAuthenticationVerify(string res)
		{
			// Callback number, then result code; no logging.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterVerifyAuthenticationCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterVerifyAuthenticationCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnAuthenticationVerify(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}			
		}
		
		/* renrelia_twitter_feed_onFeed */
		
		public void renrelia_twitter_feed_onFeed(string res)
		{
			// Callback number, then result code; no logging.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterFeedCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterFeedCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnFeed(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}	
		}
		
		/* renrelia_twitter_feedScreenShot_onFeed */
		
		public void renrelia_twitter_feedScreenShot_onFeed(string res)
		{
			// Callback number, then result code; the screenshot variant still calls OnFeed.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterFeedScreenShotCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterFeedScreenShotCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnFeed(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}	
		}
		
		
		/* renrelia_twitter_feedImagePath_onFeed */
		
		public void renrelia_twitter_feedImagePath_onFeed(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterFeedImageCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterFeedImageCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnFeed(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}	
		}
		
		/* renrelia_twitter_feedByUI_onFeed */
		
		public void renrelia_twitter_feedByUI_onFeed(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterFeedByUICB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterFeedByUICB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnFeed(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_twitter_feedScreenShotByUI_onFeed */
		
		public void renrelia_twitter_feedScreenShotByUI_onFeed(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterFeedScreenShotByUICB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterFeedScreenShotByUICB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnFeed(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		
		/* renrelia_twitter_feedImagePathByUI_onFeed */
		
		public void renrelia_twitter_feedImagePathByUI_onFeed(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterFeedImageByUICB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterFeedImageByUICB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				
				callback.OnFeed(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_twitter_requestUserName_onUserNameReceive */
		
		public void renrelia_twitter_requestUserName_onUserNameReceive(string res)
		{
			// Callback number, user name string, result code; no logging.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterRequestUserNameCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterRequestUserNameCB;
			if(callback != null) {
				string userName = string.Empty;
				NE.Util.StringBuilder.GetStringValue(ref res, ref userName);
								
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);				
				
				callback.OnUserNameReceive(userName, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}			
		}

		/* renrelia_twitter_requestFriendList_onFriendListReceive */

		public void renrelia_twitter_requestFriendList_onFriendListReceive(string res)
		{
			// Layout: callback number, ID count, IDs read as longs, result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterRequestFriendListCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterRequestFriendListCB;
			if(callback != null) {
				List<long> twitterIdList = new List<long>();
				int twitterIdListCount = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref twitterIdListCount);				
				for (int idx = 0; idx < twitterIdListCount; idx++)
				{					
					long id = 0;					
					NE.Util.StringBuilder.GetLongValue(ref res, ref id);
					twitterIdList.Add(id);
				}
				
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);				
				
				callback.OnFriendListReceive(twitterIdList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}

		/* renrelia_twitter_requestFriendInfos_onFriendInfosReceive */

		public void renrelia_twitter_requestFriendInfos_onFriendInfosReceive(string res)
		{
			// Layout: callback number, then three counted lists in turn (IDs read as longs, user
			// name strings, screen name strings), then the result code. Each list has its own
			// count, so counts of 2, 2 and 2 mean ten reads after the callback number.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIATwitter.RENRELIATwitterRequestFriendInfosCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIATwitter.RENRELIATwitterRequestFriendInfosCB;
			if(callback != null) {
				List<long> twitterIdList = new List<long>();
				int twitterIdListCount = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref twitterIdListCount);				
				for (int idx = 0; idx < twitterIdListCount; idx++)
				{					
					long id = 0;					
					NE.Util.StringBuilder.GetLongValue(ref res, ref id);
					twitterIdList.Add(id);
				}

				List<string> userNameList = new List<string>();
				int userNameListCount = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref userNameListCount);				
				for (int idx = 0; idx < userNameListCount; idx++)
				{					
					string userName = null;					
					NE.Util.StringBuilder.GetStringValue(ref res, ref userName);
					userNameList.Add(userName);
				}

				List<string> screenNameList = new List<string>();
				int screenNameListCount = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref screenNameListCount);				
				for (int idx = 0; idx < screenNameListCount; idx++)
				{					
					string screenName = null;					
					NE.Util.StringBuilder.GetStringValue(ref res, ref screenName);
					screenNameList.Add(screenName);
				}
				
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);				
				
				callback.OnFriendInfosReceive(twitterIdList, userNameList, screenNameList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_kakao_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive */
		
		public void renrelia_kakao_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive(string res)
		{
			// Layout: callback number, pair count, then a Kakao ID string and a member number read
			// as a long for each pair, then the result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAKakao.RENRELIAQueryRENRELIAMemberNosCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAKakao.RENRELIAQueryRENRELIAMemberNosCB;
			if(callback != null) {
				int renreliaMemberNoCount = 0;
				Dictionary<string, long> renreliaMemberNoList = new Dictionary<string, long>();
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref renreliaMemberNoCount);

				for (int idx = 0; idx < renreliaMemberNoCount; idx++)
				{
					string kakaoId = string.Empty;
					long memberNo = 0;
					
					NE.Util.StringBuilder.GetStringValue(ref res, ref kakaoId);
					NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);

					// A repeated Kakao ID makes Add throw before the callback runs.
					renreliaMemberNoList.Add(kakaoId, memberNo);
				}
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query RENRELIA member no success");

					string log = string.Empty;
					// One log line per pair; the block is written only when there was at least one
					// pair.
					foreach (KeyValuePair<string, long> pair in renreliaMemberNoList) {
						log += string.Format("Kakao ID : {0}, Member no : {1}\n", pair.Key, pair.Value);
					}
					if (!string.IsNullOrEmpty(log) ) {
						RENRELIALog.Debug(log);
					}
				}else{
					RENRELIALog.Debug(string.Format("Failed to query RENRELIA member no. Err code : {0:x}", result.GetCode()));
				}

				callback.onRENRELIAMemberNosReceive(renreliaMemberNoList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_kakao_queryKakaoIds_onKakaoIDsReceive */
		
		public void renrelia_kakao_queryKakaoIds_onKakaoIDsReceive(string res)
		{
			// Pairs here carry the member number first and then the Kakao ID string, so the keys
			// are member numbers.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAKakao.RENRELIAQueryKakaoIDsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAKakao.RENRELIAQueryKakaoIDsCB;
			if(callback != null) {
				int count = 0;
				Dictionary<long, string> kakaoIdList = new Dictionary<long, string>();
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref count);
				
				for (int idx = 0; idx < count; idx++)
				{
					long memberNo = 0;
					string kakaoId = string.Empty;
					
					NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
					NE.Util.StringBuilder.GetStringValue(ref res, ref kakaoId);
					
					kakaoIdList.Add(memberNo, kakaoId);
				}
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query Kakao ID success");
					
					string log = string.Empty;
					foreach (KeyValuePair<long, string> pair in kakaoIdList) {
						log += string.Format("Member no : {0}, Kakao ID : {1}\n", pair.Key, pair.Value);
					}
					if (!string.IsNullOrEmpty(log) ) {
						RENRELIALog.Debug(log);
					}
				}else{
					RENRELIALog.Debug(string.Format("Failed to query Kakao ID. Err code : {0:x}", result.GetCode()));
				}

				callback.OnKakaoIDsReceive(kakaoIdList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_band_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive */
		
		public void renrelia_band_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive(string res)
		{
			// Layout: callback number, pair count, then a Band ID string and a member number read
			// as a long for each pair, then the result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIABand.RENRELIABandQueryRENRELIAMemberNosCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIABand.RENRELIABandQueryRENRELIAMemberNosCB;
			if(callback != null) {
				int renreliaMemberNoCount = 0;
				Dictionary<string, long> renreliaMemberNoList = new Dictionary<string, long>();
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref renreliaMemberNoCount);

				for (int idx = 0; idx < renreliaMemberNoCount; idx++)
				{
					string bandId = string.Empty;
					long memberNo = 0;
					
					NE.Util.StringBuilder.GetStringValue(ref res, ref bandId);
					NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);

					// A repeated Band ID makes Add throw before the callback runs.
					renreliaMemberNoList.Add(bandId, memberNo);
				}
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query RENRELIA member no success");
					string log = string.Empty;
					foreach (KeyValuePair<string, long> pair in renreliaMemberNoList) {
						log += string.Format("Band ID : {0}, Member no : {1}\n", pair.Key, pair.Value);
					}
					if (!string.IsNullOrEmpty(log) ) {
						RENRELIALog.Debug(log);
					}
				}else{
					RENRELIALog.Debug(string.Format("Failed to query RENRELIA member no. Err code : {0:x}", result.GetCode()));
				}

				callback.OnRENRELIAMemberNosReceive(renreliaMemberNoList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_band_queryBandIds_onBandIDsReceive */
		
		public void renrelia_band_queryBandIds_onBandIDsReceive(string res)
		{
			// Pairs here carry the member number first and then the Band ID string.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIABand.RENRELIABandQueryBandIDsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIABand.RENRELIABandQueryBandIDsCB;
			if(callback != null) {
				int count = 0;
				Dictionary<long, string> bandIdList = new Dictionary<long, string>();
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref count);
				
				for (int idx = 0; idx < count; idx++)
				{
					long memberNo = 0;
					string bandId = string.Empty;
					
					NE.Util.StringBuilder.GetLongValue(ref res, ref memberNo);
					NE.Util.StringBuilder.GetStringValue(ref res, ref bandId);
					
					// The keys are member numbers, so a repeated member number throws in Add.
					bandIdList.Add(memberNo, bandId);
				}
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Query Band ID success");
					
					string log = string.Empty;
					foreach (KeyValuePair<long, string> pair in bandIdList) {
						log += string.Format("Member no : {0}, Band ID : {1}\n", pair.Key, pair.Value);
					}
					if (!string.IsNullOrEmpty(log) ) {
						RENRELIALog.Debug(log);
					}
				}else{
					RENRELIALog.Debug(string.Format("Failed to query Band ID. Err code : {0:x}", result.GetCode()));
				}

				callback.OnBandIDsReceive(bandIdList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_util_checkCheating_onCheatingCheck */
		
		public void renrelia_util_checkCheating_onCheatingCheck(string res)
		{
			// Callback number, a bool read with GetBoolValue, result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAUtil.RENRELIACheckCheatingCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAUtil.RENRELIACheckCheatingCB;
			if(callback != null) {
				bool isCheating = false;
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetBoolValue(ref res, ref isCheating);
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Check cheating success");
					RENRELIALog.Debug(string.Format("Is cheated? {0}", isCheating));
				}else{
					RENRELIALog.Debug(string.Format("Failed to check cheating. Err code : {0:x}", result.GetCode()));
				}

				callback.OnCheatingCheck(isCheating, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_util_checkCrackedDevice_onCrackedDeviceCheck */
		
		public void renrelia_util_checkCrackedDevice_onCrackedDeviceCheck(string res)
		{
			// Same bool-then-code layout as the cheating check.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAUtil.RENRELIACheckCrackedDeviceCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAUtil.RENRELIACheckCrackedDeviceCB;
			if(callback != null) {
				bool isCrackedDevice = false;
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetBoolValue(ref res, ref isCrackedDevice);
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Check cracked device success");
					RENRELIALog.Debug(string.Format("Is crached device? {0}", isCrackedDevice));
				}else{
					RENRELIALog.Debug(string.Format("Failed to check cracked device. Err code : {0:x}", result.GetCode()));
				}

				callback.OnCrackedDeviceCheck(isCrackedDevice, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_util_alertViewWithAgeRequirement_onCheckResult */
		
		public void renrelia_util_alertViewWithAgeRequirement_onCheckResult(string res)
		{
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAUtil.RENRELIAAlertViewWithAgeRequirementCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAUtil.RENRELIAAlertViewWithAgeRequirementCB;
			if(callback != null) {
				// -1 stays if nothing is read. It is cast to RENRELIAAgeRequirement without a check.
				// This message has no result code.
				int ageRequirement = -1;

				NE.Util.StringBuilder.GetIntValue(ref res, ref ageRequirement);

				RENRELIALog.Debug(string.Format("Result : {0}", (RENRELIAUtil.RENRELIAAgeRequirement)ageRequirement));

				// The callback receives only the enum value; there is no RENRELIAResult for it to
				// check.
				callback.OnCheckResult((RENRELIAUtil.RENRELIAAgeRequirement)ageRequirement);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_util_jogaWebView_onResult */
		
		public void renrelia_util_jogaWebView_onResult(string res)
		{
			// Callback number, then one int, with no result code after it.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAUtil.RENRELIAJogaWebViewCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAUtil.RENRELIAJogaWebViewCB;
			if(callback != null) {
				int jogaResult = -1;
				// The same -1 default applies. The cast to RENRELIAJogaResult is unchecked.
				NE.Util.StringBuilder.GetIntValue(ref res, ref jogaResult);

				RENRELIALog.Debug(string.Format("Result : {0}", (RENRELIAUtil.RENRELIAJogaResult)jogaResult));
				// As in the age-requirement handler, the callback receives only the cast value and
				// no RENRELIAResult.
				callback.onResult((RENRELIAUtil.RENRELIAJogaResult)jogaResult);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_util_alertViewWithToastTerms_onCheckResult */
		
		public void renrelia_util_alertViewWithToastTerms_onCheckResult(string res)
		{
			// Callback number, then one bool. With no result code, the flag is logged and passed
			// on as read.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAUtil.RENRELIAAlertViewWithToastTermsCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAUtil.RENRELIAAlertViewWithToastTermsCB;
			if(callback != null) {
				bool isAgreed = false;
				NE.Util.StringBuilder.GetBoolValue(ref res, ref isAgreed);

				RENRELIALog.Debug(string.Format("Is agree? {0}", isAgreed));

				callback.onCheckResult(isAgreed);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_util_queryAddressBookInfos_onReceive */
		
		public void renrelia_util_queryAddressBookInfos_onReceive(string res)
		{
			// Layout: callback number, entry count, then a name string and a phone number string
			// for each entry, then the result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAUtil.RENRELIAAddressBookInfoCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAUtil.RENRELIAAddressBookInfoCB;
			if(callback != null) {
				List<RENRELIAAddressBookPersonalInfo> personalInfoList = new List<RENRELIAAddressBookPersonalInfo>();
				int personalInfoListCount = 0;
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref personalInfoListCount);
				
				for (int idx = 0; idx < personalInfoListCount; idx++)
				{
					string name = string.Empty;
					string phoneNo = string.Empty;
					NE.Util.StringBuilder.GetStringValue(ref res, ref name);
					NE.Util.StringBuilder.GetStringValue(ref res, ref phoneNo);
					
					RENRELIAAddressBookPersonalInfo personalInfo = new RENRELIAAddressBookPersonalInfo(name, phoneNo);
					personalInfoList.Add(personalInfo);
				}
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Read addressbook info success");
					
					// One log line per entry, written only when there was at least one entry.
					string log = string.Empty;
					foreach (RENRELIAAddressBookPersonalInfo personalInfo in personalInfoList) {
						log += string.Format("Name : {0}, Phone no : {1}\n", personalInfo.GetName(), personalInfo.GetPhoneNo());
					}
					if (!string.IsNullOrEmpty(log) ) {
						RENRELIALog.Debug(log);
					}
				}else{
					RENRELIALog.Debug(string.Format("Failed to read addressbook info. Err code : {0:x}", result.GetCode()));
				}

				callback.onReceive(personalInfoList, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
		
		/* renrelia_webClient_process_onResult */

		public void renrelia_webClient_process_onResult(string res)
		{
			// Callback number, data string, result code. data goes to OnResult on both branches.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAWebClient.RENRELIAWebClientCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAWebClient.RENRELIAWebClientCB;
			if(callback != null) {
				string data = string.Empty;
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetStringValue(ref res, ref data);
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Process success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to process. Err code : {0:x}", result.GetCode()));
				}

				callback.OnResult(data, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}

		/* renrelia_memberDataStorage_loadMemberData_onMemberDataLoad */

		public void renrelia_memberDataStorage_loadMemberData_onMemberDataLoad(string res)
		{
			// Layout: callback number, pair count, key and value strings for each pair, result
			// code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAMemberDataStorage.RENRELIALoadMemberDataCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMemberDataStorage.RENRELIALoadMemberDataCB;
			if(callback != null) {
				int count = 0;
				Dictionary<string,string> dic = new Dictionary<string, string>();
				int resultCode = 0;
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref count);
				
				for (int idx = 0; idx < count; idx++)
				{					
					string key = string.Empty;
					string value = string.Empty;
					NE.Util.StringBuilder.GetStringValue(ref res, ref key);
					NE.Util.StringBuilder.GetStringValue(ref res, ref value);
					
					// A repeated key makes Dictionary.Add throw, ending the method before
					// OnMemberDataLoad and UnregisterCallback.
					dic.Add(key, value);
				}
				
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Load member data success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to load member data. Err code : {0:x}", result.GetCode()));
				}

				callback.OnMemberDataLoad(dic, result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}

		/* renrelia_memberDataStorage_saveMemberData_onMemberDataSave */
		
		public void renrelia_memberDataStorage_saveMemberData_onMemberDataSave(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAMemberDataStorage.RENRELIASaveMemberDataCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMemberDataStorage.RENRELIASaveMemberDataCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Save member data success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to save member data. Err code : {0:x}", result.GetCode()));
				}

				callback.OnMemberDataSave(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}

		/* renrelia_memberDataStorage_removeMemberData_onMemberDataRemove */

		public void renrelia_memberDataStorage_removeMemberData_onMemberDataRemove(string res)
		{
			// Callback number, then result code.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAMemberDataStorage.RENRELIARemoveMemberDataCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMemberDataStorage.RENRELIARemoveMemberDataCB;
			if(callback != null) {
				int resultCode = 0;
				NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
				
				RENRELIAResult result = new RENRELIAResult(resultCode);
				if(result.IsSuccess()){
					RENRELIALog.Debug("Remove member data success");
				}else{
					RENRELIALog.Debug(string.Format("Failed to remove member data. Err code : {0:x}", result.GetCode()));
				}

				callback.OnMemberDataRemove(result);
				RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}

		/* renrelia_memberDataStorage_loadMemberDataFromMemberNo_onMemberDataLoad */

		public void renrelia_memberDataStorage_loadMemberDataFromMemberNo_onMemberDataLoad(string res)
		{
			// Same parsing and the same RENRELIALoadMemberDataCB type as the plain member-data
			// load; only the log text differs.
			int callbackNo = -1;
			NE.Util.StringBuilder.GetIntValue(ref res, ref callbackNo);
			
			RENRELIAMemberDataStorage.RENRELIALoadMemberDataCB callback = RENRELIACallbackHandler.GetCallback(callbackNo) as RENRELIAMemberDataStorage.RENRELIALoadMemberDataCB;
			if(callback != null) {
                int count = 0;
                Dictionary<string,string> dic = new Dictionary<string, string>();
                int resultCode = 0;
                
                NE.Util.StringBuilder.GetIntValue(ref res, ref count);
                
                for (int idx = 0; idx < count; idx++)
                {					
                    string key = string.Empty;
                    string value = string.Empty;
                    
                    NE.Util.StringBuilder.GetStringValue(ref res, ref key);
                    NE.Util.StringBuilder.GetStringValue(ref res, ref value);
                    
                    // As in the plain load, a repeated key throws here before the callback is
                    // reached.
                    dic.Add(key, value);
                }
                
                NE.Util.StringBuilder.GetIntValue(ref res, ref resultCode);
                RENRELIAResult result = new RENRELIAResult(resultCode);
                
                if(result.IsSuccess())
				{
                    RENRELIALog.Debug("Load member data with member no success");
                }
				else
				{
                    RENRELIALog.Debug(string.Format("Failed to load member data with member no. Err code : {0:x}", result.GetCode()));
                }
                
                
                callback.OnMemberDataLoad(dic, result);
                RENRELIACallbackHandler.UnregisterCallback(callbackNo);
			}
		}
    }
}
