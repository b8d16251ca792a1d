/*
 * Wraps a native friend profile by its object number. Each getter asks the native side again
 * through a static wrapper and converts the reply with Util.GetSystemString, so nothing is cached.
 * Dispose hands the number to RENRELIAUnityPluginController.renrelia_global_releaseObject, and
 * with no finalizer, that is the only release path here.
 */
using System;
using EVDANO.Renrelia;

public class SocialFriendProfile : IDisposable
{
    /// <summary>
    /// Set only by the constructor.
    /// </summary>
    private int socialFriendProfileNum;


    public SocialFriendProfile(int socialFriendProfileNum)
    {
        this.socialFriendProfileNum = socialFriendProfileNum;
    }

    public void Dispose()
    {
        RENRELIAUnityPluginController.renrelia_global_releaseObject(socialFriendProfileNum);
    }

    public override string ToString()
    {
        // The override fetches the native side's text, so logging or interpolating a profile makes
        // a native call.
        return Util.GetSystemString(renrelia_social_toString(socialFriendProfileNum));
    }

    public string GetSocialId()
    {
        return Util.GetSystemString(renrelia_social_getSocialId(socialFriendProfileNum));
    }

    public string GetSocialNickname()
    {
        return Util.GetSystemString(renrelia_social_getSocialNickname(socialFriendProfileNum));
    }

    public string GetSocialPhotoUrl()
    {
        return Util.GetSystemString(renrelia_social_getSocialPhotoUrl(socialFriendProfileNum));
    }

    /// <summary>
    /// These static wrappers take the number directly and are public, so they can be called without
    /// a SocialFriendProfile instance.
    /// </summary>
    public static string renrelia_social_getSocialId(int socialFriendProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_social_getSocialId", socialFriendProfileNum);
    }
    public static string renrelia_social_getSocialNickname(int socialFriendProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_social_getSocialNickname", socialFriendProfileNum);
    }
    public static string renrelia_social_getSocialPhotoUrl(int socialFriendProfileNum)
    {
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_social_getSocialPhotoUrl", socialFriendProfileNum);
    }
       
    public static string renrelia_social_toString(int socialFriendProfileNum){
        return RENRELIAAndroidManager.CallStatic<string>("renrelia_social_toString", socialFriendProfileNum);
    }
}
