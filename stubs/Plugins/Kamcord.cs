// Stand-in for Kamcord (the gameplay video-recording SDK): nothing is recorded or uploaded. It keeps whether a
// recording was started or paused, logs each call, and none of its share or upload events ever comes.
using System;
using UnityEngine;

public static class Kamcord
{
    public enum MetadataType { MetadataOne, MetadataTwo }

    static bool recording, paused;

    public static event Action kamcordViewDidAppear;
    public static event Action kamcordViewWillDisappear;
    public static event Action kamcordViewDidDisappear;
    public static event Action kamcordWatchViewDidAppear;
    public static event Action kamcordWatchViewWillDisappear;
    public static event Action kamcordWatchViewDidDisappear;
    public static event Action<string> videoThumbnailReadyAtFilePath;
    public static event Action shareButtonPressed;
    public static event Action<string, string> videoWillBeginUploading;
    public static event Action<string, float> videoUploadProgressed;
    public static event Action<string, bool> videoFinishedUploading;
    public static event Action<string, bool> videoSharedToFacebook;
    public static event Action<string, bool> videoSharedToTwitter;
    public static event Action<string, bool> videoSharedToYoutube;
    public static event Action<string> snapshotReadyAtFilePath;
    public static event Action pushNotifCallToActionButtonPressed;
    public static event Action adjustAndroidWhitelist;
    public static event Action androidWhitelistFinalized;

    public static bool IsRecording() { return recording && !paused; }

    public static bool IsPaused() { return recording && paused; }

    public static void StartRecording()
    {
        Debug.Log("[Kamcord stand-in] StartRecording");
        recording = true;
        paused = false;
    }

    public static void Pause() { paused = recording; }

    public static void Resume() { paused = false; }

    public static void StopRecording()
    {
        Debug.Log("[Kamcord stand-in] StopRecording: no video is kept");
        recording = paused = false;
    }

    public static void SetVideoTitle(string title) { Debug.Log("[Kamcord stand-in] SetVideoTitle " + title); }

    public static void SetDeveloperMetadata(MetadataType type, string name, string value)
    {
        Debug.Log("[Kamcord stand-in] SetDeveloperMetadata " + type + " " + name + "=" + value);
    }

    public static void ShowView() { Debug.Log("[Kamcord stand-in] ShowView: nothing to share"); }

    public static void ShowWatchView() { Debug.Log("[Kamcord stand-in] ShowWatchView: nothing to watch"); }

    public static void DoneChangingWhitelist() { }
}
