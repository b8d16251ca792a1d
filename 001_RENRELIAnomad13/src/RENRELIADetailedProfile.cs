/*
 * Wraps a profile object that lives on the native Android side and is known here only by the
 * integer handle given to the constructor. Each getter passes that handle, plus a type or code
 * number where needed, to a static renrelia_detailedProfile_* wrapper that calls
 * RENRELIAAndroidManager.CallStatic by name. It then converts the reply: strings go through
 * Util.GetSystemString, ints are cast to the nested enums, the end date is parsed exactly, and the
 * game list is read as a count followed by values. Dispose releases the handle through
 * RENRELIAUnityPluginController.renrelia_global_releaseObject, so all reads belong before it.
 */
using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

public class RENRELIADetailedProfile : IDisposable
{
    /// <summary>
    /// Handle of the native profile; it is never changed after construction and is the first
    /// argument of every native call.
    /// </summary>
    int detailedProfileNum;

    public RENRELIADetailedProfile(int detailedProfileNum)
    {
        this.detailedProfileNum = detailedProfileNum;
    }

    /// <summary>
    /// Releases the native object through the shared release call; use the getters only before
    /// this.
    /// </summary>
    public void Dispose()
    {
        RENRELIAUnityPluginController.renrelia_global_releaseObject(this.detailedProfileNum);
    }

    public override string ToString()
    {
        string result = Util.GetSystemString(RENRELIADetailedProfile.renrelia_detailedProfile_toString(this.detailedProfileNum));
        return result;
    }

    public bool IsAdmin()
    {
        return RENRELIADetailedProfile.renrelia_detailedProfile_isAdmin(this.detailedProfileNum);
    }

    public RENRELIARelationType GetRelationTypeFromMe()
    {
        // The native int is cast by position: 0 is NONE, 1 FOLLOW and 2 BLOCK, and any other
        // number yields an unnamed value. GetRelationTypeToMe reads its own native method with the
        // same mapping.
        RENRELIARelationType result = (RENRELIARelationType)RENRELIADetailedProfile.renrelia_detailedProfile_getRelationTypeFromMe(this.detailedProfileNum);
        return result;
    }

    public RENRELIARelationType GetRelationTypeToMe()
    {
        RENRELIARelationType result = (RENRELIARelationType)RENRELIADetailedProfile.renrelia_detailedProfile_getRelationTypeToMe(this.detailedProfileNum);
        return result;
    }

    public bool IsNicknameChanged()
    {
        return RENRELIADetailedProfile.renrelia_detailedProfile_isNicknameChanged(this.detailedProfileNum);
    }

    public int GetAge()
    {
        return RENRELIADetailedProfile.renrelia_detailedProfile_getAge(this.detailedProfileNum);
    }

    public RENRELIAGender GetGender()
    {
        // Mapped by member order: 0 is UNKNOWN, 1 MALE and 2 FEMALE.
        RENRELIAGender result = (RENRELIAGender)RENRELIADetailedProfile.renrelia_detailedProfile_getGender(this.detailedProfileNum);
        return result;
    }

    public string GetTodayWords()
    {
        string result = Util.GetSystemString(RENRELIADetailedProfile.renrelia_detailedProfile_getTodayWords(this.detailedProfileNum));
        return result;
    }

    public bool IsAgeExposed()
    {
        return RENRELIADetailedProfile.renrelia_detailedProfile_isAgeExposed(this.detailedProfileNum);
    }

    public bool IsGenderExposed()
    {
        return RENRELIADetailedProfile.renrelia_detailedProfile_isGenderExposed(this.detailedProfileNum);
    }

    public int GetPunishmentCount(RENRELIAPunishmentType type)
    {
        // The punishment type is sent as its position: TODAYWORDS is 0 and PROFILEIMAGE is 1.
        return RENRELIADetailedProfile.renrelia_detailedProfile_getPunishmentCount(this.detailedProfileNum, (int)type);
    }

    public DateTime GetPunishmentEndDate(RENRELIAPunishmentType type)
    {
        // Expects fourteen digits: four for the year, then two each for month, day, hour on a
        // 24-hour clock, minute and second.
        string result = Util.GetSystemString(RENRELIADetailedProfile.renrelia_detailedProfile_getPunishmentEndDate(this.detailedProfileNum, (int)type));
        // Only a placeholder; the parse below replaces it, and the parsed result has Kind
        // Unspecified, so no time zone is attached.
        DateTime dateTime = new DateTime();
        // ParseExact throws a FormatException on an empty or differently shaped string; the
        // invariant culture reads the year as a Gregorian year.
        dateTime = DateTime.ParseExact(result, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        return dateTime;
    }

    public bool IsIdpIDExposed(HSPIDPCode code)
    {
        // The IDP code is sent as 0, 1 or 2 in member order; GetIdpID uses the same numbering.
        return RENRELIADetailedProfile.renrelia_detailedProfile_isIdpIDExposed(this.detailedProfileNum, (int)code);
    }

    public string GetIdpID(HSPIDPCode code)
    {
        string result = Util.GetSystemString(RENRELIADetailedProfile.renrelia_detailedProfile_getIdpID(this.detailedProfileNum, (int)code));
        return result;
    }

    public List<int> GetPlayedGameNoList()
    {
        List<int> result = new List<int>();
        // The native reply is a single string holding a count followed by that many game numbers.
        string value = Util.GetSystemString(RENRELIADetailedProfile.renrelia_detailedProfile_getPlayedGameNoList(this.detailedProfileNum));
        int length = 0; 

        // The first read gives the count; value is passed by ref so the following reads can
        // continue where this one stopped.
        Util.StringBuilder.GetIntValue(ref value, ref length);
        // A count of 0 or less skips the loop and returns an empty list. Otherwise exactly length
        // numbers are read, so a count of 3 yields a list of three entries.
        for (int i = 0; i < length; i++)
        {
            int gameNo = 0;
            Util.StringBuilder.GetIntValue(ref value, ref gameNo);
            result.Add(gameNo);
        }
        
        return result;
    }

    public string GetGameUserData()
    {
        string result = Util.GetSystemString(RENRELIADetailedProfile.renrelia_detailedProfile_getGameUserData(this.detailedProfileNum));
        return result;
    }
    
    public enum RENRELIARelationType
    {
        RENRELIA_RELATIONTYPE_NONE,
        RENRELIA_RELATIONTYPE_FOLLOW,
        RENRELIA_RELATIONTYPE_BLOCK
    };

    public enum RENRELIAGender
    {
        RENRELIA_GENDER_UNKNOWN,
        RENRELIA_GENDER_MALE,
        RENRELIA_GENDER_FEMALE
    };

    public enum RENRELIAPunishmentType
    {
        RENRELIA_PUNISHTYPE_TODAYWORDS,
        RENRELIA_PUNISHTYPE_PROFILEIMAGE
    };

    public enum HSPIDPCode
    {
        RENRELIA_IDP_ME2DAY,
        RENRELIA_IDP_TWITTER,
        RENRELIA_IDP_FACEBOOK
    };

    /// <summary>
    /// Each static wrapper passes the handle first and any type or code second; names and argument
    /// order must match the Java static methods.
    /// </summary>
    public static string renrelia_detailedProfile_toString(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_detailedProfile_toString", detailedProfileNum);
    }

    public static bool renrelia_detailedProfile_isAdmin(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<bool>("renrelia_detailedProfile_isAdmin", detailedProfileNum);
    }

    public static int renrelia_detailedProfile_getRelationTypeFromMe(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_detailedProfile_getRelationTypeFromMe", detailedProfileNum);
    }

    public static int renrelia_detailedProfile_getRelationTypeToMe(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_detailedProfile_getRelationTypeToMe", detailedProfileNum);
    }

    public static bool renrelia_detailedProfile_isNicknameChanged(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<bool>("renrelia_detailedProfile_isNicknameChanged", detailedProfileNum);
    }

    public static int renrelia_detailedProfile_getAge(int detailedProfileNum)
    {
           return RENRELIAAndroidManager.CallStatic<int>("renrelia_detailedProfile_getAge", detailedProfileNum);
    }

    public static int renrelia_detailedProfile_getGender(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_detailedProfile_getGender", detailedProfileNum);
    }

    public static string renrelia_detailedProfile_getTodayWords(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_detailedProfile_getTodayWords", detailedProfileNum);
    }

    public static bool renrelia_detailedProfile_isAgeExposed(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<bool>("renrelia_detailedProfile_isAgeExposed", detailedProfileNum);
    }

    public static bool renrelia_detailedProfile_isGenderExposed(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<bool>("renrelia_detailedProfile_isGenderExposed", detailedProfileNum);
    }

    public static int renrelia_detailedProfile_getPunishmentCount(int detailedProfileNum, int type)
    {
        return RENRELIAAndroidManager.CallStatic<int>("renrelia_detailedProfile_getPunishmentCount", detailedProfileNum, type);
    }

    public static string renrelia_detailedProfile_getPunishmentEndDate(int detailedProfileNum, int type)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_detailedProfile_getPunishmentEndDate", detailedProfileNum, type);
    }

    public static bool renrelia_detailedProfile_isIdpIDExposed(int detailedProfileNum, int code)
    {
        return RENRELIAAndroidManager.CallStatic<bool>("renrelia_detailedProfile_isIdpIDExposed", detailedProfileNum, code);
    }

    public static string renrelia_detailedProfile_getIdpID(int detailedProfileNum, int code)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_detailedProfile_getIdpID", detailedProfileNum, code);
    }

    public static string renrelia_detailedProfile_getPlayedGameNoList(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_detailedProfile_getPlayedGameNoList", detailedProfileNum);
    }

    public static string renrelia_detailedProfile_getGameUserData(int detailedProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_detailedProfile_getGameUserData", detailedProfileNum);
    }
}
