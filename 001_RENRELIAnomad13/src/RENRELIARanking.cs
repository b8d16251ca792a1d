/*
 * Wraps one ranking object that lives in the Android plugin and is identified by an integer
 * handle, and forwards ranking requests to the plugin's static methods through
 * RENRELIAAndroidManager. Instance methods pass the handle so the plugin knows which ranking to
 * act on, while the static entry points work without an instance. Each asynchronous request
 * registers its callback object with RENRELIACallbackHandler and sends only the returned integer,
 * so its result comes back through one of the nested callback interfaces rather than as a return
 * value. The getters call the plugin synchronously and turn its reply into a C# string with
 * Util.GetSystemString, and Dispose asks the plugin to release the object behind the handle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

public class RENRELIARanking : IDisposable {

    /// <summary>
    /// Receives the result of LoadRankings: one wrapper per ranking the plugin returned, with
    /// repFactor and repPeriod delivered alongside the list as separate values.
    /// </summary>
    public interface RENRELIALoadRankingsCB {
        void OnRankingsLoad(List<RENRELIARanking> rankings, int repFactor, RENRELIARanking.RENRELIARankingPeriod repPeriod, RENRELIAResult result);
    };

    public interface RENRELIALoadRankingCB {
        void OnRankingLoad(RENRELIARanking ranking, RENRELIAResult result);
    };

    public interface RENRELIAQueryScoresCB {
        void OnScoresReceive(List<RENRELIAScore> scores, RENRELIAResult result);
    };

    public interface RENRELIAReportRankingCB {
        void OnRankingReport(RENRELIAResult result);
    };

    /// <summary>
    /// Unlike RENRELIAQueryScoresCB, this receives the caller's own score apart from the list;
    /// QueryScoresByScope, QueryPreviousScoresByScope and both InMembers queries report through it.
    /// </summary>
    public interface RENRELIAQueryScoresByScopeCB {
        void OnScoresReceive(RENRELIAScore myScore, List<RENRELIAScore> scores, RENRELIAResult result);
    };

    public interface RENRELIAQueryScoresAroundMemberNoCB {
        void OnScoresReceive(List<RENRELIAScore> scores, RENRELIAResult result);
    };
  
    /// <summary>
    /// Pairs a factor with a period for QueryScores. The fields are private and the parameterless
    /// constructor sets neither, so new RENRELIARankingKey() holds factor 0 and period
    /// RENRELIA_RANKINGPERIOD_DAILY; getRankingKey is the only shown way to set them.
    /// </summary>
    public class RENRELIARankingKey {
        private int factor;
        private RENRELIARanking.RENRELIARankingPeriod period;
        public RENRELIARankingKey() {}
        public int getFactor() {
            return factor;
        }
        public RENRELIARanking.RENRELIARankingPeriod getPeriod() {
            return period;
        }
        public static RENRELIARanking.RENRELIARankingKey getRankingKey(int factor, RENRELIARanking.RENRELIARankingPeriod period) {
            return new RENRELIARanking.RENRELIARankingKey() { factor = factor, period = period };
        }
    }

    /// <summary>
    /// Sent to the plugin as its int value, ALL as 0 and FRIEND as 1, so reordering the members
    /// changes what the plugin receives.
    /// </summary>
    public enum RENRELIARankingScope {
        RENRELIA_RANKINGSCOPE_ALL,
        RENRELIA_RANKINGSCOPE_FRIEND,
    };

    /// <summary>
    /// Values are positional, DAILY 0 through TOTAL 3. They are sent as ints and rebuilt from ints
    /// in GetPeriods, so the members must keep their order.
    /// </summary>
    public enum RENRELIARankingPeriod {
        RENRELIA_RANKINGPERIOD_DAILY,
        RENRELIA_RANKINGPERIOD_WEEKLY,
        RENRELIA_RANKINGPERIOD_MONTHLY,
        RENRELIA_RANKINGPERIOD_TOTAL,
    };

    /// <summary>
    /// Handle of the plugin-side ranking object; every instance method passes it as the first
    /// bridge argument, and Dispose releases the object it names.
    /// </summary>
    private int rankingNum;

    public RENRELIARanking(int rankingNum) {
        this.rankingNum = rankingNum;
    }

    #region IDisposable implementation
    /// <summary>
    /// Releases through the global release call rather than a ranking-specific one, passing the
    /// same handle the other methods use.
    /// </summary>
    public void Dispose() {
        // dispose native object
        RENRELIAUnityPluginController.renrelia_global_releaseObject(this.rankingNum);
    }
    #endregion

    public override string ToString() {
        return Util.GetSystemString(renrelia_ranking_toString(this.rankingNum));
    }

    public static void ReportRankingScore(double score, int factor, string extraData, RENRELIARanking.RENRELIAReportRankingCB callback) {
        // Replacing null with an empty string means the plugin always receives a string for
        // extraData, never null.
        if (extraData == null) { extraData = String.Empty; }
        RENRELIALog.Debug(string.Format("Report ranking score. Score : {0}, Factor : {1}", score, factor));
        // The callback object stays on the C# side; the plugin sees only handlerNum, and the
        // outcome reaches the caller through OnRankingReport rather than a return value.
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_ranking_reportRankingScore(5337, score, factor, extraData, handlerNum);
    }

    public static void LoadRankings(int gameNo, RENRELIARanking.RENRELIALoadRankingsCB callback) {
        RENRELIALog.Debug("Load rankings");
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_ranking_loadRankings(gameNo, handlerNum);
    }

    public static void LoadRanking(int gameNo, int factor, RENRELIARanking.RENRELIALoadRankingCB callback) {
        RENRELIALog.Debug(string.Format("Load ranking. Factor : {0}", factor));
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_ranking_loadRanking(gameNo, factor, handlerNum);
    }

    public int GetFactor() {
        return renrelia_ranking_getFactor(this.rankingNum);
    }

    public string GetName() {
        return Util.GetSystemString(renrelia_ranking_getName(this.rankingNum));
    }

    public List<RENRELIARanking.RENRELIARankingPeriod> GetPeriods() {
        var pString = Util.GetSystemString(renrelia_ranking_getPeriods(this.rankingNum));
        var periods = new List<RENRELIARanking.RENRELIARankingPeriod>();
        // The plugin returns the periods as a string of integers: the first is the count, and each
        // following one is a period value. pString is passed by ref so each GetIntValue call can
        // consume its part before the next.
        int size = 0;
        Util.StringBuilder.GetIntValue(ref pString, ref size);
        // Worked example: if the reader yields 2, then 0, then 3, size is 2 and the list becomes
        // DAILY, TOTAL. A count of 0 gives an empty list.
        for (int i = 0; i < size; i++) {
            int pVal = 0;
            Util.StringBuilder.GetIntValue(ref pString, ref pVal);
            // The cast does not check range, so a value such as 7 becomes an enum value with no
            // member name rather than an error.
            periods.Add((RENRELIARanking.RENRELIARankingPeriod)pVal);
        }
        return periods;
    }

    public string GetUnit() {
        return Util.GetSystemString(renrelia_ranking_getUnit(this.rankingNum));
    }

    public DateTime GetResetDate(RENRELIARanking.RENRELIARankingPeriod period) {
        var resetDate = Util.GetSystemString(renrelia_ranking_getResetDate(this.rankingNum, (int)period));

        var dateTime = new DateTime();

        // A null string from the plugin yields default(DateTime), 0001-01-01 00:00:00, which
        // callers must tell apart from a real reset date.
        if (resetDate == null) {
            return dateTime;
        }
            
        // Expects exactly 14 digits, for example 20240101093000 for 09:30:00 on that day. Any
        // other shape, including an empty string, makes ParseExact throw FormatException. The
        // invariant culture reads the year as a Gregorian year.
        dateTime = DateTime.ParseExact(resetDate,  "yyyyMMddHHmmss" , System.Globalization.CultureInfo.InvariantCulture);
        return dateTime;
    }

    public static void QueryScores(long memberNo, int gameNo, List<RENRELIARanking.RENRELIARankingKey> rankingKeys, RENRELIARanking.RENRELIAQueryScoresCB callback) {
        RENRELIALog.Debug(string.Format("Query score. Member no : {0}", memberNo));
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        // The keys are split into two parallel arrays in list order, so rankingFactors[i] and
        // rankingPeriods[i] describe the same key. For keys (3, WEEKLY) and (5, TOTAL) the plugin
        // gets {3, 5} and {1, 3}; an empty list sends two empty arrays.
        var rankingFactors = new int[rankingKeys.Count];
        var rankingPeriods = new int[rankingKeys.Count];
        int i = 0;
        foreach (var key in rankingKeys) {
            rankingFactors[i] = key.getFactor();
            rankingPeriods[i] = (int)key.getPeriod();
            i++;
        }
        renrelia_ranking_queryScores(memberNo, gameNo, rankingFactors, rankingPeriods, handlerNum);
    }

    /// <summary>
    /// index and count go to the plugin unchecked, as do scope and period converted to their int
    /// values.
    /// </summary>
    public void QueryScoresByScope(RENRELIARanking.RENRELIARankingScope scope, RENRELIARanking.RENRELIARankingPeriod period, int index, int count, RENRELIARanking.RENRELIAQueryScoresByScopeCB callback) {
        RENRELIALog.Debug(string.Format("Query score. Scope : {0}, Period : {1}, Index : {2}, Count : {3}", scope, period, index, count));
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_ranking_queryScoresByScope(this.rankingNum, (int)scope, (int)period, index, count, handlerNum);
    }

    /// <summary>
    /// Takes the same arguments as QueryScoresByScope but names a different plugin method, so the
    /// two differ only in what the plugin does with them.
    /// </summary>
    public void QueryPreviousScoresByScope(RENRELIARanking.RENRELIARankingScope scope, RENRELIARanking.RENRELIARankingPeriod period, int index, int count, RENRELIARanking.RENRELIAQueryScoresByScopeCB callback) {
        RENRELIALog.Debug(string.Format("Query prev score. Scope : {0}, Period : {1}, Index : {2}, Count : {3}", scope, period, index, count));
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_ranking_queryPreviousScoresByScope(this.rankingNum, (int)scope, (int)period, index, count, handlerNum);
    }

    /// <summary>
    /// upCount and downCount are passed unchanged; the list arrives through
    /// RENRELIAQueryScoresAroundMemberNoCB, which has no separate own-score argument.
    /// </summary>
    public void QueryScoresAroundMemberNo(long memberNo, RENRELIARanking.RENRELIARankingPeriod period, int upCount, int downCount, RENRELIARanking.RENRELIAQueryScoresAroundMemberNoCB callback) {
        RENRELIALog.Debug(string.Format("Query score. Member no : {0}, Period : {1}, Up : {2}, Down : {3}", memberNo, period, upCount, downCount));
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_ranking_queryScoresAroundMemberNo(this.rankingNum, memberNo, (int)period, upCount, downCount, handlerNum);
    }

    public void QueryPreviousScoresAroundMemberNo(long memberNo, RENRELIARanking.RENRELIARankingPeriod period, int upCount, int downCount, RENRELIARanking.RENRELIAQueryScoresAroundMemberNoCB callback) {
        RENRELIALog.Debug(string.Format("Query prev score. Member no : {0}, Period : {1}, Up : {2}, Down : {3}", memberNo, period, upCount, downCount));
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        renrelia_ranking_queryPreviousScoresAroundMemberNo(this.rankingNum, memberNo, (int)period, upCount, downCount, handlerNum);
    }

    public void QueryScoresByScopeInMembers(List<long> memberNos, RENRELIARanking.RENRELIARankingPeriod period, int index, int count, RENRELIARanking.RENRELIAQueryScoresByScopeCB callback) {
        RENRELIALog.Debug(string.Format("Query score in members. Period : {0}, Index : {1}, Count : {2}", period, index, count));
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        // Copies the list into a long[] in list order because the bridge takes an array; an empty
        // list sends a zero-length array.
        long[] memberNosArr = new long[memberNos.Count];
        int i = 0;
        foreach (var memberNo in memberNos) {
            memberNosArr[i] = memberNo;
            i++;
        }
        renrelia_ranking_queryScoresByScopeInMembers(this.rankingNum, memberNosArr, (int)period, index, count, handlerNum);
    }

    public void QueryPreviousScoresByScopeInMembers(List<long> memberNos, RENRELIARanking.RENRELIARankingPeriod period, int index, int count, RENRELIARanking.RENRELIAQueryScoresByScopeCB callback) {
        RENRELIALog.Debug(string.Format("Query prev score in members. Period : {0}, Index : {1}, Count : {2}", period, index, count));
        int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
        // Same copy as in QueryScoresByScopeInMembers, so both calls send members in the same
        // order.
        long[] memberNosArr = new long[memberNos.Count];
        int i = 0;
        foreach (var memberNo in memberNos) {
            memberNosArr[i] = memberNo;
            i++;
        }
        renrelia_ranking_queryPreviousScoresByScopeInMembers(this.rankingNum, memberNosArr, (int)period, index, count, handlerNum);
    }

    /// <summary>
    /// The renrelia_ methods below are thin bridges. Each string names a static method on the Android
    /// plugin, so renaming one on either side breaks the call at runtime, not at compile time.
    /// </summary>
    public static string renrelia_ranking_toString(int rankingNum) {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_ranking_toString", rankingNum);
    }

    public static int renrelia_ranking_getFactor(int rankingNum) {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_ranking_getFactor", rankingNum);
    }

    public static string renrelia_ranking_getName(int rankingNum) {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_ranking_getName", rankingNum);
    }

    public static string renrelia_ranking_getPeriods(int rankingNum) {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_ranking_getPeriods", rankingNum);
    }

    public static string renrelia_ranking_getUnit(int rankingNum) {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_ranking_getUnit", rankingNum);
    }

    public static string renrelia_ranking_getResetTime(int rankingNum) {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_ranking_getResetTime", rankingNum);
    }

    /// <summary>
    /// The period arrives as its int value, converted from the enum by GetResetDate.
    /// </summary>
    public static string renrelia_ranking_getResetDate(int rankingNum, int rankingPeriod) {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_ranking_getResetDate", rankingNum, rankingPeriod);
    }

    public static void renrelia_ranking_loadRankings(int gameNo, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_loadRankings", gameNo, handlerNum);
    }

    public static void renrelia_ranking_loadRanking(int gameNo, int factor, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_loadRanking", gameNo, factor, handlerNum);
    }

    /// <summary>
    /// Both arrays come from QueryScores, are built in the same loop and have equal length.
    /// </summary>
    public static void renrelia_ranking_queryScores(long memberNo, int gameNo, int[] rankingFactors, int[] rankingPeriods, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_queryScores", memberNo, gameNo, rankingFactors, rankingPeriods, handlerNum);
    }

    public static void renrelia_ranking_reportRankingScore(int key, double score, int factor, string extraData, int handlerNum) {
        // The plugin-side name here is renrelia_rr rather than the C# method's name, so searching
        // the plugin for renrelia_ranking_reportRankingScore will not find its counterpart.
        RENRELIAAndroidManager.CallStatic("renrelia_rr", key, score, factor, extraData, handlerNum);
    }

    public static void renrelia_ranking_queryScoresByScope(int rankingNum, int scope, int period, int index, int count, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_queryScoresByScope", rankingNum, scope, period, index, count, handlerNum);
    }

    public static void renrelia_ranking_queryPreviousScoresByScope(int rankingNum, int scope, int period, int index, int count, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_queryPreviousScoresByScope", rankingNum, scope, period, index, count, handlerNum);
    }

    public static void renrelia_ranking_queryScoresAroundMemberNo(int rankingNum, long memberNo, int period, int upCount, int downCount, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_queryScoresAroundMemberNo", rankingNum, memberNo, period, upCount, downCount, handlerNum);
    }

    public static void renrelia_ranking_queryPreviousScoresAroundMemberNo(int rankingNum, long memberNo, int period, int upCount, int downCount, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_queryPreviousScoresAroundMemberNo", rankingNum, memberNo, period, upCount, downCount, handlerNum);
    }

    /// <summary>
    /// memberNos is the array built by the InMembers query methods from their list.
    /// </summary>
    public static void renrelia_ranking_queryScoresByScopeInMembers(int rankingNum, long[] memberNos, int period, int index, int count, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_queryScoresByScopeInMembers", rankingNum, memberNos, period, index, count, handlerNum);
    }
    public static void renrelia_ranking_queryPreviousScoresByScopeInMembers(int rankingNum, long[] memberNos, int period, int index, int count, int handlerNum) {
        RENRELIAAndroidManager.CallStatic("renrelia_ranking_queryPreviousScoresByScopeInMembers", rankingNum, memberNos, period, index, count, handlerNum);
    }

}
