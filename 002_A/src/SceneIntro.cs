/*
 * Steps an intro through the E_Intro stages and hands off to loading. UpdateNextIntro advances the
 * stage and InitIntro runs it. The logo stage chains two TweenAlpha fades through their finished
 * callbacks, ending in LogoHideFinished, which Start also calls directly. A title tap (RunPreload)
 * jumps to START_LOADING, whose isNetworkConnected flag lets Update watch the login result and
 * fade to the next scene. The loading text is kept in loadingMsg so it can be shown again whenever
 * the jack UI is created.
 */
using UnityEngine;

public class SceneIntro : AbstractGlobalInstance<SceneIntro>
{
    public GameObject logo;

    private TweenAlpha logoAlphaComp;
    private bool needUpdateConnectImg = false;
    private bool reqStart = false;
    private bool isNetworkConnected = false;
    /// <summary>
    /// This is the current stage; it only ever moves forward by incrementing, so the enum order is
    /// the flow order.
    /// </summary>
    private E_Intro intro = E_Intro.SHOW_LOGO;
    private IntroJack2DUIControl introJack2DUIControl;

    private bool checkNetworkACK = false;

    /// <summary>
    /// Set once the logo sequence has ended; after that StartIntro advances at once instead of
    /// deferring through reqStart, and Update uses it to trigger its one-time scene change.
    /// </summary>
    private bool bypassIntro = false;
    private float introFlowTime = 0.2f;
    private float introFadeOutTime = 0.6f;

    private string loadingMsg = string.Empty;
    /// <summary>
    /// Initialize instance.
    /// </summary>
    void Awake()
    {
    }


    void Start()
    {
        LogoHideFinished();
    }

    public void SetLoadingMessage(string msg)
    {
        loadingMsg = msg;
        if (introJack2DUIControl != null)
            introJack2DUIControl.ShowJackMent(msg);
    }

    public void SetLoadingProgressRatio(int ratio)
    {
        if (introJack2DUIControl != null)
            introJack2DUIControl.SetResourceLoadingProgressRatio(ratio);
    }

    public void RestoreLoadingText()
    {
        introJack2DUIControl = MainManager.Instance.GetCommonGUIControl().ShowIntroJack2DUI(true);

        if (introJack2DUIControl != null)
            introJack2DUIControl.ShowJackMent(loadingMsg);
    }

    public void StartIntro()
    {
        // Only valid while still at the logo stage; a second call is logged and ignored.
        if (intro != E_Intro.SHOW_LOGO)
        {
            Logger.Instance.LOG_ERROR("duplicated call intro = " + (int)intro);
            return;
        }

        if (bypassIntro)
        {
            Sound.Instance.PlayBGM(CONSTANTS.SOUND_BGM, 0, true, false, true);
            UpdateNextIntro();
            return;
        }
        // The logo is still fading, so LogoHideFinished does the advance when it arrives.
        reqStart = true;
    }

    private void InitIntro(E_Intro type)
    {
        switch (type)
        {
            case E_Intro.SHOW_LOGO:
                logo.SetActive(true);
                // Adds a new TweenAlpha each time this stage runs; LogoHideStart reuses this
                // component for the fade-out.
                logoAlphaComp = logo.AddComponent<TweenAlpha>();
                logoAlphaComp.from = 0.0f;
                logoAlphaComp.to = 1.0f;
                logoAlphaComp.duration = introFadeOutTime;
                logoAlphaComp.eventReceiver = this.gameObject;
                logoAlphaComp.callWhenFinished = "LogoShowFinished";
                logoAlphaComp.Play();
                break;

            case E_Intro.SHOW_TITLE:
                ShowLoadingUIControl(true);
                introJack2DUIControl.ShowTouchScreen(true);
                introJack2DUIControl.SetEnableTouch(true);
                SetLoadingMessage(string.Empty);
                break;

            case E_Intro.START_LOADING:
                StartLoading();
                break;
        }
    }

    public void UpdateNextIntro()
    {
        // Past START_LOADING the counter still grows, but no stage runs.
        intro++;
        if (intro < E_Intro.Last)
            InitIntro((E_Intro)intro);
    }

    public void ShowLoadingUIControl(bool isShow)
    {
        if (isShow)
        {
            // Creates the jack UI only once; passing false does nothing.
            if (null == introJack2DUIControl)
                introJack2DUIControl = MainManager.Instance.GetCommonGUIControl().ShowIntroJack2DUI(true);
        }
    }

    /// <summary>
    /// The title was tapped (IntroJack2DUIControl.EndScalingJackBI): loading starts from here,
    /// whether or not StartIntro has shown the title yet.
    /// </summary>
    public void RunPreload()
    {
        Debug.Log("RunPreload");
        // Forcing SHOW_TITLE means the increment below always lands on START_LOADING.
        intro = E_Intro.SHOW_TITLE;
        UpdateNextIntro();
    }

    public void LogoShowFinished()
    {
        // Holds the fully shown logo for introFlowTime (0.2 s) before the fade-out starts.
        Invoke("LogoHideStart", introFlowTime);
    }

    private void LogoHideStart()
    {
        logoAlphaComp.Reset();
        // Reset rewinds the tween, so alpha, from and to are set again for a 1-to-0 fade lasting
        // introFadeOutTime.
        logoAlphaComp.alpha = 1.0f;
        logoAlphaComp.from = 1.0f;
        logoAlphaComp.to = 0.0f;
        logoAlphaComp.duration = introFadeOutTime;
        logoAlphaComp.eventReceiver = this.gameObject;
        logoAlphaComp.callWhenFinished = "LogoHideFinished";
        logoAlphaComp.Play();
    }

    public void LogoHideFinished()
    {
        Debug.Log("LogoHideFinished");
        bypassIntro = true;

        if (reqStart)
        {
            UpdateNextIntro();
            return;
        }

        // Without a pending StartIntro, this shows the tap-to-start screen with the stored
        // message.
        ShowLoadingUIControl(true);
        introJack2DUIControl.ShowTouchScreen(true);
        introJack2DUIControl.SetEnableTouch(true);
        introJack2DUIControl.ShowJackMent(loadingMsg);
    }

    private void StartLoading()
    {
        IntroJack2DUIControl iJ2UC = MainManager.Instance.GetCommonGUIControl().ShowIntroJack2DUI(true);

        MainManager.Instance.GetCommonGUIControl().FadeDimLayer(true, 0.6f);
        MainManager.Instance.GetCommonGUIControl().ShowLoadingTip(true, true);

        MainManager.Instance.GetCommonGUIControl().CameraMainFixed(true, Define.CameraZoomType.INTRO);
        // Arms the login check in Update.
        isNetworkConnected = true;
    }


    void Update()
    {
        if (!needUpdateConnectImg)
        {
            if (isNetworkConnected)
            {
                // Runs once after loading starts and a login result is in: only client-only mode or
                // a successful login fades to the next scene; any other result only sets the flag.
                if (MainManager.Instance.clientOnly || Network.Instance.loginResult != 0)
                {
                    needUpdateConnectImg = true;

                    if (MainManager.Instance.clientOnly || Network.Instance.loginResult == LoginResult.SUCCESS)
                        MainManager.Instance.FadeChangeScene(true);
                }
            }
        }

        // checkNetworkACK makes this scene change happen only once; because Start calls
        // LogoHideFinished, bypassIntro is already true on the first Update.
        if (bypassIntro && !checkNetworkACK)
        {
            checkNetworkACK = true;
            MainManager.Instance.ChangeScene(CONSTANTS.SCENE_LIVE_DEPOT_GFX_2013, false);
        }
    }
    private enum E_Intro : int
    {
        SHOW_LOGO,
        SHOW_TITLE,
        START_LOADING,
        /// <summary>
        /// Upper bound for UpdateNextIntro, not a stage.
        /// </summary>
        Last
    }
}
