/*
 * A Unity component that drives a three-button recording bar over the Kamcord recorder and shows
 * elapsed time on a timer label. The center button toggles between starting or resuming and
 * pausing, the left one stops and saves, and the right one opens a Kamcord view. SetState is the
 * single place that swaps the center sprite, rebinds its click handler, dims or enables the side
 * buttons and sets the isRecording flag. Update reads that flag to advance nowTime, which
 * UpdateRecordingTime renders. Static Kamcord events are subscribed in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;

public class RecordingUIControl : MonoBehaviour {
    public enum STATE {
        STOP,
        REC,
        PAUSE,
    }
    private const string PAUSE_SPRITE = "gui_cam_btn_pause";
    private const string REC_SPRITE = "gui_cam_btn_rec";

    private enum STATE_ICON {
        LEFT,
        CENTER,
        RIGHT
    }
    /// <summary>
    /// Each array below holds three entries indexed by the STATE_ICON value: the tween button and
    /// the sprite of the same child object share an index.
    /// </summary>
    UILabel label_TimerText;
    UI_TweenScaleButton[] tween_STATE_ICON;
    UISprite[] state_STATE_ICON;


    private bool isRecording;

    /// <summary>
    /// Holds the seconds part last written to the label, not the total time; it lets
    /// UpdateRecordingTime skip rewriting an unchanged label.
    /// </summary>
    private int recordingTime;
    /// <summary>
    /// Elapsed seconds, advanced by Update only while isRecording is true and reset to zero on a
    /// new start or a successful stop.
    /// </summary>
    private float nowTime;

    void Awake() {
        // Children are looked up by name, so renaming a child in the prefab makes these lookups
        // fail here.
        label_TimerText = transform.FindChild("Time_92x20").GetComponent<UILabel>();

        tween_STATE_ICON = new UI_TweenScaleButton[3];

        tween_STATE_ICON[(int)STATE_ICON.LEFT] = transform.FindChild("btn_Screenshot").GetComponent<UI_TweenScaleButton>();
        tween_STATE_ICON[(int)STATE_ICON.CENTER] = transform.FindChild("btn_Icon").GetComponent<UI_TweenScaleButton>();
        tween_STATE_ICON[(int)STATE_ICON.RIGHT] = transform.FindChild("btn_List").GetComponent<UI_TweenScaleButton>();

        // Handlers are bound by method name string, so renaming TouchStop, TouchREC or TouchList
        // breaks these bindings without a compile error.
        tween_STATE_ICON[(int)STATE_ICON.LEFT].SetOnClickFunction(this.gameObject, "TouchStop");
        tween_STATE_ICON[(int)STATE_ICON.CENTER].SetOnClickFunction(this.gameObject, "TouchREC");
        tween_STATE_ICON[(int)STATE_ICON.RIGHT].SetOnClickFunction(this.gameObject, "TouchList");

        state_STATE_ICON = new UISprite[3];
        state_STATE_ICON[(int)STATE_ICON.LEFT] = transform.FindChild("btn_Screenshot").GetComponent<UISprite>();
        state_STATE_ICON[(int)STATE_ICON.CENTER] = transform.FindChild("btn_Icon").GetComponent<UISprite>();
        state_STATE_ICON[(int)STATE_ICON.RIGHT] = transform.FindChild("btn_List").GetComponent<UISprite>();

        // Starts in STOP, which shows the record sprite and dims and disables the left and right
        // buttons.
        SetState(STATE.STOP);

        RegisterCallbacks();
    }

    void SET_STATE_ICON(STATE_ICON type, bool bOn) {
        UISprite state = state_STATE_ICON[(int)type];

        // An off button stays visible at 0.2 alpha, and its touch is disabled too, so it cannot be
        // pressed while dimmed.
        if (bOn)
            state.alpha = 1.0f;
        else
            state.alpha = 0.2f;

        tween_STATE_ICON[(int)type].EnableTouch(bOn);
    }

    /// <summary>
    /// For nowTime 125.4 the cast gives 125, so minute 2 and second 5, shown as "2 : 05". Minutes
    /// are not capped, so 3600 seconds shows as "60 : 00".
    /// </summary>
    public void UpdateRecordingTime(bool forceUpdate = false) {
        int recordingTime_Minute = (int)nowTime / 60;
        int recordingTime_Second = (int)nowTime % 60;

        // The check compares seconds only. Callers pass forceUpdate after a reset: with
        // recordingTime still 0 and nowTime 0, the label would otherwise keep its old text.
        if (!forceUpdate && recordingTime == recordingTime_Second)
            return;

        label_TimerText.text = string.Format("{0} : {1:D2}", recordingTime_Minute, recordingTime_Second);
        recordingTime = recordingTime_Second;
    }

    public void SetState(STATE state) {
        Logger.Instance.DE_LOG("SetState : " + state);

        // Cleared first so that every state except REC leaves the timer stopped, including the
        // default branch.
        isRecording = false;

        switch (state) {
            case STATE.STOP:
                state_STATE_ICON[(int)STATE_ICON.CENTER].spriteName = REC_SPRITE;
                // The center button's handler is rebound on each state change: TouchREC in STOP
                // and PAUSE, TouchPause in REC.
                tween_STATE_ICON[(int)STATE_ICON.CENTER].SetOnClickFunction(this.gameObject, "TouchREC");
                SET_STATE_ICON(STATE_ICON.LEFT, false);
                SET_STATE_ICON(STATE_ICON.RIGHT, false);

                break;
            case STATE.REC:
                isRecording = true;
                state_STATE_ICON[(int)STATE_ICON.CENTER].spriteName = PAUSE_SPRITE;
                tween_STATE_ICON[(int)STATE_ICON.CENTER].SetOnClickFunction(this.gameObject, "TouchPause");
                SET_STATE_ICON(STATE_ICON.LEFT, true);
                SET_STATE_ICON(STATE_ICON.RIGHT, true);
                break;
            case STATE.PAUSE:
                state_STATE_ICON[(int)STATE_ICON.CENTER].spriteName = REC_SPRITE;
                tween_STATE_ICON[(int)STATE_ICON.CENTER].SetOnClickFunction(this.gameObject, "TouchREC");
                SET_STATE_ICON(STATE_ICON.LEFT, true);
                SET_STATE_ICON(STATE_ICON.RIGHT, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// If Kamcord already reports recording, the call returns before any state change.
    /// </summary>
    public void TouchREC(GameObject sender) {
        if (Kamcord.IsRecording()) {
            Logger.Instance.DE_LOG("If recording has completed return.");
            return;
        }

        SetState(STATE.REC);

        // A paused session is resumed and keeps its nowTime. Otherwise a new recording starts and
        // the timer restarts at zero with a forced label refresh.
        if (Kamcord.IsPaused()) {
            Kamcord.Resume();
        } else {
            Kamcord.StartRecording();
            nowTime = 0;
            UpdateRecordingTime(true);
        }
    }

    /// <summary>
    /// The local isRecording reflects Kamcord's own status, while this.isRecording is the
    /// component's flag. The UI moves to PAUSE only when the flag is set, and Kamcord is paused
    /// only when it reports recording.
    /// </summary>
    public void TouchPause(GameObject sender) {
        bool isRecording = Kamcord.IsRecording();
        Logger.Instance.DE_LOG("IsRecording : " + isRecording);

        if (this.isRecording) {
            SetState(STATE.PAUSE);
        }

        if (isRecording) {
            Kamcord.Pause();
        }
    }

    /// <summary>
    /// Static, so it can be called without an instance. It returns false and does nothing when
    /// Kamcord is neither recording nor paused; otherwise it stops the recording, sets its title
    /// and metadata, and returns true.
    /// </summary>
    public static bool SaveVideo() {
        if (Kamcord.IsRecording() || Kamcord.IsPaused())
            Kamcord.StopRecording();
        else
            return false;

        string stageName = string.Empty;
        int stageID = 0;

        // With no stage instance, the title uses an empty stage name and the metadata uses stage
        // ID 0.
        var stage = AbstractGlobalInstanceWithMission<StageObject>.GetGlobalInstance();
        if (stage != null) {
            stageName = stage.GetStageTypeName();
            stageID = stage.mapID;
        }

        // Text entry 202027 is used as the format string, with the stage name as argument {0}.
        string recordingTitle = string.Format(
                                                GameDB.Instance.GetText(202027),
                                                stageName);

        Kamcord.SetVideoTitle(recordingTitle);
        Kamcord.SetDeveloperMetadata(Kamcord.MetadataType.MetadataOne, "Level", Network.Instance.GetMyInfo().level.ToString());
        Kamcord.SetDeveloperMetadata(Kamcord.MetadataType.MetadataTwo, "Stage ID", stageID.ToString());

        // This flag makes TouchList open the sharing view instead of the watch view.
        MainManager.Instance.firstVideoRecorded = true;

        return true;
    }

    /// <summary>
    /// The UI returns to STOP only when a recording existed to save. The label keeps its last text
    /// until the next new start forces a refresh.
    /// </summary>
    public void TouchStop(GameObject sender) {
        if (SaveVideo()) {
            SetState(STATE.STOP);
            nowTime = 0;
        }
    }

    public void TouchList(GameObject sender) {
        if (MainManager.Instance.firstVideoRecorded)
            Kamcord.ShowView();
        else
            Kamcord.ShowWatchView();
    }

    /// <summary>
    /// Kamcord's events are static, so each handler added here must be removed in
    /// UnregisterCallbacks; otherwise the static events keep a reference to this component after it
    /// is destroyed.
    /// </summary>
    void RegisterCallbacks() {
        Kamcord.kamcordViewDidAppear += MyKamcordViewDidAppear;
        Kamcord.kamcordViewWillDisappear += MyKamcordViewWillDisappear;
        Kamcord.kamcordViewDidDisappear += MyKamcordViewDidDisappear;
        Kamcord.kamcordWatchViewDidAppear += MyKamcordWatchViewDidAppear;
        Kamcord.kamcordWatchViewWillDisappear += MyKamcordWatchViewWillDisappear;
        Kamcord.kamcordWatchViewDidDisappear += MyKamcordWatchViewDidDisappear;
        Kamcord.videoThumbnailReadyAtFilePath += MyVideoThumbnailReadyAtFilePath;
        Kamcord.shareButtonPressed += MyShareButtonPressed;
        Kamcord.videoWillBeginUploading += MyVideoWillBeginUploading;
        Kamcord.videoUploadProgressed += MyVideoUploadProgressed;
        Kamcord.videoFinishedUploading += MyVideoFinishedUploading;
        Kamcord.videoSharedToFacebook += MyVideoSharedToFacebook;
        Kamcord.videoSharedToTwitter += MyVideoSharedToTwitter;
        Kamcord.videoSharedToYoutube += MyVideoSharedToYoutube;
        Kamcord.snapshotReadyAtFilePath += MySnapshotReadyAtFilePath;
        Kamcord.pushNotifCallToActionButtonPressed += MyPushNotifCallToActionButtonPressed;
        Kamcord.adjustAndroidWhitelist += MyAdjustAndroidWhitelist;
        Kamcord.androidWhitelistFinalized += MyAndroidWhitelistFinalized;
    }

    void OnDestroy() {
        UnregisterCallbacks();
    }

    /// <summary>
    /// Each subscription made in RegisterCallbacks is removed here, one for one.
    /// </summary>
    void UnregisterCallbacks() {
        Kamcord.kamcordViewDidAppear -= MyKamcordViewDidAppear;
        Kamcord.kamcordViewWillDisappear -= MyKamcordViewWillDisappear;
        Kamcord.kamcordViewDidDisappear -= MyKamcordViewDidDisappear;
        Kamcord.kamcordWatchViewDidAppear -= MyKamcordWatchViewDidAppear;
        Kamcord.kamcordWatchViewWillDisappear -= MyKamcordWatchViewWillDisappear;
        Kamcord.kamcordWatchViewDidDisappear -= MyKamcordWatchViewDidDisappear;
        Kamcord.videoThumbnailReadyAtFilePath -= MyVideoThumbnailReadyAtFilePath;
        Kamcord.shareButtonPressed -= MyShareButtonPressed;
        Kamcord.videoWillBeginUploading -= MyVideoWillBeginUploading;
        Kamcord.videoUploadProgressed -= MyVideoUploadProgressed;
        Kamcord.videoFinishedUploading -= MyVideoFinishedUploading;
        Kamcord.videoSharedToFacebook -= MyVideoSharedToFacebook;
        Kamcord.videoSharedToTwitter -= MyVideoSharedToTwitter;
        Kamcord.videoSharedToYoutube -= MyVideoSharedToYoutube;
        Kamcord.snapshotReadyAtFilePath -= MySnapshotReadyAtFilePath;
        Kamcord.pushNotifCallToActionButtonPressed -= MyPushNotifCallToActionButtonPressed;
        Kamcord.adjustAndroidWhitelist -= MyAdjustAndroidWhitelist;
        Kamcord.androidWhitelistFinalized -= MyAndroidWhitelistFinalized;
    }

    void Update() {

        // Time.deltaTime accumulates frame time into nowTime, and UpdateRecordingTime rewrites the
        // label only when the whole-second value changes.
        if (isRecording) {
            nowTime += Time.deltaTime;
            UpdateRecordingTime();
        }
    }

    /* callback function definitions */

    void MyKamcordViewDidAppear() {
        // The handlers from here on only log the Kamcord event and its arguments, except
        // MyAdjustAndroidWhitelist.
        Logger.Instance.DE_LOG("The Kamcord Sharing view did appear");
    }

    void MyKamcordViewWillDisappear() {
        Logger.Instance.DE_LOG("The Kamcord Sharing view will disappear");
    }

    void MyKamcordViewDidDisappear() {
        Logger.Instance.DE_LOG("The Kamcord Sharing view did disappear");
    }

    void MyKamcordWatchViewDidAppear() {
        Logger.Instance.DE_LOG("The Kamcord Watch view did appear");
    }

    void MyKamcordWatchViewWillDisappear() {
        Logger.Instance.DE_LOG("The Kamcord Watch view will disappear");
    }

    void MyKamcordWatchViewDidDisappear() {
        Logger.Instance.DE_LOG("The Kamcord Watch view did disappear");
    }

    /// <summary>
    /// Receives the thumbnail's file path from Kamcord and writes it to the log.
    /// </summary>
    void MyVideoThumbnailReadyAtFilePath(string file) {
        Logger.Instance.DE_LOG("The filepath of the video's thumbnail: " + file);
    }

    void MyShareButtonPressed() {
        Logger.Instance.DE_LOG("The Kamcord Share button was pressed");
    }

    void MyVideoWillBeginUploading(string videoID, string title) {
        Logger.Instance.DE_LOG("The video with ID " + videoID + " and title " + title);
    }

    /// <summary>
    /// Progress is logged as Kamcord passes it, without scaling.
    /// </summary>
    void MyVideoUploadProgressed(string videoID, float progress) {
        Logger.Instance.DE_LOG("The video with ID " + videoID + " upload has progressed to " + progress);
    }

    /// <summary>
    /// The success flag is appended to the message as its bool text.
    /// </summary>
    void MyVideoFinishedUploading(string videoID, bool success) {
        Logger.Instance.DE_LOG("The video with ID " + videoID + " has finished uploading, and " + success);
    }

    /// <summary>
    /// The success flag is received but left out of the log message; the same holds for the next
    /// two share handlers.
    /// </summary>
    void MyVideoSharedToFacebook(string videoID, bool success) {
        Logger.Instance.DE_LOG("The video has been shared to Facebook, ID: " + videoID);
    }

    void MyVideoSharedToTwitter(string videoID, bool success) {
        Logger.Instance.DE_LOG("The video has been shared to Twitter, ID: " + videoID);
    }
    void MyVideoSharedToYoutube(string videoID, bool success) {
        Logger.Instance.DE_LOG("The video has been shared to Youtube, ID: " + videoID);
    }

    void MySnapshotReadyAtFilePath(string file) {
        Logger.Instance.DE_LOG("The snapshot is ready at filepath: " + file);
    }

    void MyPushNotifCallToActionButtonPressed() {
        Logger.Instance.DE_LOG("The Kamcord push notification's \"Watch\" button was pressed");
    }

    /// <summary>
    /// Confirms the whitelist at once, without changing it.
    /// </summary>
    void MyAdjustAndroidWhitelist() {
        Kamcord.DoneChangingWhitelist();
    }

    /// <summary>
    /// Runs after the whitelist is confirmed and only logs.
    /// </summary>
    void MyAndroidWhitelistFinalized() {
        Logger.Instance.DE_LOG("The Android whitelist has been finalized");
    }
}
