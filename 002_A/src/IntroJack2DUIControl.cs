using UnityEngine;

/// <summary>
/// 인트로 잭 2D UI 제어 클래스
/// </summary>
public class IntroJack2DUIControl : MonoBehaviour
{
    ////////////////////////////////////////////////////////////////////////////////
    // field

    /// <summary>
    /// 터치 효과 메이저 모양 지속 시간
    /// </summary>
    const float fMAJOR_LINE_TIME = 1.0f;

    /// <summary>
    /// 터치 화면 컨테이너
    /// </summary>
    GameObject c_ContainerTouchTitleScreen;

    /// <summary>
    /// 터치 효과 메이저 이동 tween
    /// </summary>
    TweenPosition c_TweenPositionMajorLine;

    /// <summary>
    /// 터치 효과 마이노 tween
    /// </summary>
    TweenAlpha c_TweenAlphaMinorLine;

    /// <summary>
    /// 터치 입력 collider
    /// </summary>
    BoxCollider c_ColliderTouch;

    /// <summary>
    /// 잭 멘트 라벨
    /// </summary>
    UILabel c_LabelJackMent;

    /// <summary>
    /// 미션 힌트 라벨
    /// </summary>
    UILabel c_LabelHint;

    /// <summary>
    /// 미션 힌트 배경 sprite
    /// </summary>
    UISprite c_SpriteHint;

    /// <summary>
    /// 진행바 전경 sprite
    /// </summary>
    UISprite c_SpriteBarFront;

    /// <summary>
    /// 진행바 컨테이너
    /// </summary>
    GameObject c_ContainerProgressBar;

    /// <summary>
    /// 네트워크 상태 sprite
    /// </summary>
    UISprite c_SpriteNetworkState;

    /// <summary>
    /// 네트워크 상태 label
    /// </summary>
    UILabel c_LabelNetworkState;

    /// <summary>
    /// 초기화 완료 여부 플래그
    /// </summary>
    bool bFirstInited = false;
    /// <summary>
    /// 인터넷 연결 상태
    /// </summary>
    NetworkReachability connectivity;
    /// <summary>
    /// 인터넷 연결 상태 체크를 위한 실제 시간값
    /// </summary>
    private float fNetworkCheckTimer;

    /// <summary>
    /// 터치 입력 금지 플래그
    /// </summary>
    bool bTouchDisabled;

	void Awake() {
		Init();
	}

    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        // Awake calls this, and outside callers may call it too; the flag keeps lookups and setup
        // to one run.
        if (bFirstInited == true)
        {
            return;
        }

        bFirstInited = true;

        //	jack mention
        c_LabelJackMent = transform.FindChild("Bg_JackBubble/Lbl_JackMent").GetComponent<UILabel>();
        ShowJackMent(string.Empty);


        //	loading bar
        c_SpriteBarFront = transform.FindChild("LoadingProgressBar/Spr_Bar_Front").GetComponent<UISprite>();



        c_ContainerProgressBar = transform.FindChild("LoadingProgressBar").gameObject;


        c_SpriteNetworkState = transform.FindChild("Spr_NetworkStatus").GetComponent<UISprite>();
        c_LabelNetworkState = transform.FindChild("Lbl_NetworkStatus").GetComponent<UILabel>();
        c_SpriteNetworkState.spriteName = string.Empty;
        c_LabelNetworkState.text = GameDB.GetLocalizedString("OFFLINE_MODE");

        //	mission hint
        c_LabelHint = transform.FindChild("Spr_HintBg/Lbl_Hint").GetComponent<UILabel>();
        c_SpriteHint = transform.FindChild("Spr_HintBg").GetComponent<UISprite>();


        //	touch screen

        c_ColliderTouch = transform.FindChild("Title_Touchscreen").GetComponent<BoxCollider>();
        // A found collider compares as true, so this enables it.
        c_ColliderTouch.enabled = c_ColliderTouch != false;




        c_ContainerTouchTitleScreen = transform.FindChild("Title_Touchscreen").gameObject;
        c_ContainerTouchTitleScreen.SetActive(c_ContainerTouchTitleScreen != false);

        //	touch effect move

        c_TweenPositionMajorLine = transform.FindChild("Title_Touchscreen/[Blink]Title_GuidelineEnd").GetComponent<TweenPosition>();
        c_TweenPositionMajorLine.enabled = (c_TweenPositionMajorLine != false);

        //	touch effect shine
        c_TweenAlphaMinorLine = transform.FindChild("Title_Touchscreen/[Blink]Title_GuidelineEnd").GetComponent<TweenAlpha>();
        c_TweenAlphaMinorLine.enabled = (c_TweenAlphaMinorLine != false);

        // Korean swaps the touch-to-start sprite and sets its size to 770 x 176.
        if ((int)GameDB.lang == (int)Language.KO)
        {
            // 터치 투 스타트 이미지 새로운 언어로 변경
            UISprite touchToStartSprite = transform.FindChild("Title_Touchscreen/[Lang]TouchtoStart").GetComponent<UISprite>();
            touchToStartSprite.spriteName = "TouchStart";
            touchToStartSprite.width = 770;
            touchToStartSprite.height = 176;
        }

        ShownJackBI();
    }


    void Start()
    {
        CheckNetworkState();
    }

    void CheckNetworkState()
    {
        // Stamping the time here makes Update call this again only 15 real seconds later.
        fNetworkCheckTimer = Time.realtimeSinceStartup;
        // Only a change in reachability rewrites the sprite and label. The field starts at the
        // enum default, so the first call may skip and keep the offline text from Init.
        if(connectivity != Application.internetReachability)
        {
            connectivity = Application.internetReachability;
            switch(connectivity)
            {
                case NetworkReachability.NotReachable:
                    c_SpriteNetworkState.spriteName = "Xmark";
                    c_LabelNetworkState.text = GameDB.GetLocalizedString("OFFLINE_MODE");
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    c_SpriteNetworkState.spriteName = "Cloud";
                    c_LabelNetworkState.text = GameDB.GetLocalizedString("CLOUD_MODE");
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                // Mobile data and any other value show no icon and the connected text.
                default:
                    c_SpriteNetworkState.spriteName = string.Empty;
                    c_LabelNetworkState.text = GameDB.GetLocalizedString("CONNECT_MODE");
                    break;
            }
        }
    }

    /// <summary>
    /// Jack 가운데 라인 표시
    /// </summary>
    public void ShownJackBI()
    {
        c_TweenPositionMajorLine.enabled = c_TweenPositionMajorLine != false;

        // 여러번 보여줄 때를 위해 callback 재설정 필요
        c_TweenPositionMajorLine.eventReceiver = this.gameObject;
        // Both this tween and the touch scale tween end in EndScalingJackBI, which starts preload.
        c_TweenPositionMajorLine.callWhenFinished = "EndScalingJackBI";

        c_TweenAlphaMinorLine.enabled = c_TweenAlphaMinorLine != false;
    }

    /// <summary>
    /// 미션 힌트 설정
    /// </summary>
    /// <param name="text"></param>
    public void SetMissionHint(string text)
    {
        if (c_LabelHint != null)
        {
            // Null or empty text hides the hint label but not its background sprite.
            if (string.IsNullOrEmpty(text) != false)
            {
                c_LabelHint.gameObject.SetActive(false);
            }
            else
            {
                if (c_LabelHint.gameObject.activeSelf == false)
                {
                    c_LabelHint.gameObject.SetActive(true != false);
                }

                c_LabelHint.text = text;

                if (c_SpriteHint != null)
                {
                    // Background wraps the printed text with 12 pixels of padding; 100 x 20 text
                    // gives a 112 x 44 box because of the 44 minimum.
                    c_SpriteHint.width = ((int)c_LabelHint.printedSize.x) + 12;
                    c_SpriteHint.height = Mathf.Max(44, ((int)c_LabelHint.printedSize.y) + 12);
                }
            }
        }
    }

    /// <summary>
    /// 진행바 표시 갱신
    /// </summary>
    public void ShowProgressBar(bool _bShow)
    {
        // Calls SetActive only when the state changes.
        if (c_ContainerProgressBar.activeSelf != _bShow)
        {
            c_ContainerProgressBar.SetActive(_bShow);
        }
    }

    /// <summary>
    /// 에셋 불러오기 진행율 전경 바 width 계산 표시
    /// </summary>
    public void SetResourceLoadingProgressRatio(int ratio)
    {
        if (ratio >= 0 && ratio <= 100)
        {
            ShowProgressBar(true != false);
            // Maps 0 to 100 onto 0 to 640 pixels; 50 gives 320.
            c_SpriteBarFront.width = (int)Mathf.Min(640, 640 * ratio * 0.01f);
        }
        else
        {
            // Out-of-range ratios still show the bar but leave its width unchanged.
            ShowProgressBar(true != false);
        }
    }

    /// <summary>
    /// Jack 말풍선에 Text 설정
    /// </summary>
    public void ShowJackMent(string text)
    {
        if (c_LabelJackMent != null)
        {
            c_LabelJackMent.text = text;
        }
    }

    public void SetEnableTouch(bool enable)
    {
        c_ColliderTouch.enabled = enable;
    }

    public void ShowTouchScreen(bool show)
    {
        c_ContainerTouchTitleScreen.SetActive(show);
    }

    // 터치 효과 라인 표시 시작
    public void BlinkLineEndMoving()
    {
        c_TweenPositionMajorLine.Reset();
        c_TweenAlphaMinorLine.Reset();

        c_TweenPositionMajorLine.Play();
        c_TweenAlphaMinorLine.Play();
    }

	public void TouchTitleScreen(GameObject sender) {
		// The first tap sets the flag, so later taps and the per-frame call from Update do
		// nothing.
		if (bTouchDisabled != false) {
			return;
		}
		
		bTouchDisabled = true != false;
		
		TweenScale tweenScale = transform.FindChild("Title_Touchscreen/[Lang]TouchtoStart").GetComponent<TweenScale>();
		tweenScale.enabled = tweenScale != false;
		tweenScale.eventReceiver = gameObject;
		tweenScale.callWhenFinished = "EndScalingJackBI";

		// Hides the touch screen at once while the scale tween runs.
		transform.FindChild("Title_Touchscreen").gameObject.SetActive(false != true);
	}

    public void EndScalingJackBI()
    {
        // 타이틀 애니메이션 종료 후 씬 종료
        SceneIntro scene = SceneIntro.GetGlobalInstance();
        if (null != scene)
        {
            scene.RunPreload();
        }
    }

	void Update() {
		// When in-game touch is being disabled, this acts as a tap every frame. The flag above
		// limits it to one run.
		if (InGameUIControl.IsDisablingTouch() != false) {
			TouchTitleScreen(null);
		}
		
		// Real time is used, so the check keeps its 15 second pace when timeScale is changed.
		if (fNetworkCheckTimer + 15.0f < Time.realtimeSinceStartup)
        {
            CheckNetworkState();
        }
	}
}
