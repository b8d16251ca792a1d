/*
 * Wraps a native Facebook profile known only by an integer handle. Each getter sends that handle
 * to a static renrelia_facebookProfile_* wrapper over RENRELIAAndroidManager.CallStatic, and
 * Dispose releases it through RENRELIAUnityPluginController.renrelia_global_releaseObject, so
 * reads belong before Dispose.
 */
using System;
using EVDANO.Renrelia;

public class RENRELIAFacebookProfile : IDisposable
{
    /// <summary>
    /// Handle of the native object, set at construction and sent as the only argument of every
    /// native call.
    /// </summary>
    int facebookProfileNum;

    public RENRELIAFacebookProfile(int facebookProfileNum)
    {
        this.facebookProfileNum = facebookProfileNum;
    }

    public void Dispose()
    {
        RENRELIAUnityPluginController.renrelia_global_releaseObject(this.facebookProfileNum);
    }

    public override string ToString()
    {
        string result = Util.GetSystemString(RENRELIAFacebookProfile.renrelia_facebookProfile_toString(this.facebookProfileNum));
        return result;
    }

    public string GetFacebookId()
    {
        string result = Util.GetSystemString(RENRELIAFacebookProfile.renrelia_facebookProfile_getFacebookId(this.facebookProfileNum));
        return result;
    }

    /// <summary>
    /// The member number is a long on both sides, read with CallStatic&lt;long&gt;.
    /// </summary>
    public long GetMemberNo()
    {
        return RENRELIAFacebookProfile.renrelia_facebookProfile_getMemberNo(this.facebookProfileNum);
    }

    public bool IsMyFriend()
    {
        return RENRELIAFacebookProfile.renrelia_facebookProfile_isMyFriend(this.facebookProfileNum);
    }

    public static string renrelia_facebookProfile_toString(int facebookProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_facebookProfile_toString", facebookProfileNum);
    }

    public static string renrelia_facebookProfile_getFacebookId(int facebookProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_facebookProfile_getFacebookId", facebookProfileNum);
    }

    public static long renrelia_facebookProfile_getMemberNo(int facebookProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<long>("renrelia_facebookProfile_getMemberNo", facebookProfileNum);
    }

    public static bool renrelia_facebookProfile_isMyFriend(int facebookProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<bool>("renrelia_facebookProfile_isMyFriend", facebookProfileNum);
    }
}
