/*
 * Connects the game to its platform plugin for login, payment, friends and service properties, and
 * to a simpler path that logs in with the device identifier, picking between them by the platform
 * field. Startup runs Awake and then Start. On PlatformType.NHN, Start loads service properties,
 * and their callback sets the game server address and patch data and starts the network. Login
 * first checks the stored terms answer, then waits for the init patch check, then logs in. Results
 * return through private callback classes and through methods reached by name via CallbackHandler,
 * such as LoginResult. Account linking, purchases with item delivery, friend loading and
 * profile-image lookups each keep a busy flag, pending callback or queue on this component to hold
 * off overlapping requests. PlayerPrefs keep the terms answer and the last login type across
 * sessions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook;

public class GamePlatform : MonoBehaviour
{
	/// <summary>
	/// gameID, gameNO and gameVersion are passed to RENRELIACore.CreateInstance in Start, so on
	/// PlatformType.NHN they must hold their Inspector values before Start runs.
	/// </summary>
	public string gameID;
	public int gameNO;
	public string gameVersion;
	/// <summary>
	/// testID is passed into the LoginCallbackImpl that RENRELIALoginRetry builds for the playable
	/// login.
	/// </summary>
	public string testID;
	/// <summary>
	/// MemberNo holds the platform member number as a string once a login or mapping succeeds. It
	/// is set to null at the start of each playable login callback and after a successful logout.
	/// IsNeededRENRELIAMapping and the resume re-login in OnApplicationPause both test whether it
	/// is empty.
	/// </summary>
	public string MemberNo;

	/// <summary>
	/// isCheckConnect is set true by Awake for platforms other than PlatformType.NHN and by the
	/// GSTAR branch of Start. Start then calls InitNetwork once and clears the flag, so it only
	/// matters during startup.
	/// </summary>
	private bool isCheckConnect = false;
	/// <summary>
	/// reloginAccountType is the account type of the link request in progress, and NONE when none
	/// is pending. RequestAccountLink refuses a new unforced request while it is set, and
	/// EndAccountLink resets it.
	/// </summary>
	private AccountType reloginAccountType = AccountType.NONE;

	/// <summary>
	/// Methods compare PlatformType as an int against NHN or NONE. IOS therefore matches no branch
	/// written for NHN or NONE. It reaches only code written as the else of an NHN test, as in
	/// Awake, GetProductInfos, Purchase and GetSocialIdOfFriends.
	/// </summary>
	public enum PlatformType
	{
		NONE,
		NHN,
		IOS
	}

	/// <summary>
	/// AccountType values are written to PlayerPrefs as ints under LOGIN_TYPE_KEY and read back by
	/// a plain cast in GetLastLoginType, so the explicit numbers must stay stable between builds.
	/// APPLE has no case in ToRENRELIALoginType and becomes NONE there.
	/// </summary>
	public enum AccountType
	{
		NONE = 0,
		FACEBOOK = 1,
		GOOGLE = 2,
		APPLE = 3,
		GUEST = 4
	}

	/// <summary>
	/// This is a public serialized field, so a value set in the Inspector replaces this default.
	/// </summary>
	public PlatformType platform = PlatformType.NHN;

    /// <summary>
    /// getProductInfosCB holds the single handler of the pending GetProductInfos call, so a second
    /// call before the first answers replaces it. CallbackForGetProductInfos calls it with true and
    /// then clears it.
    /// </summary>
    private CallbackHandler getProductInfosCB;
    /// <summary>
    /// dicStoreProductInfo stays null until the first successful price load. GetProductInfosResult
    /// replaces it with a new dictionary each time, keyed by product ID. NetworkPurchaseResult
    /// tests it for null to decide whether prices must be fetched before logging a purchase.
    /// </summary>
    private Dictionary<string, MyStoreProductInfo> dicStoreProductInfo;
    /// <summary>
    /// MyStoreProductInfo joins two price sources. priceText is the display string built from the
    /// store's currency code and price. priceForLog and currencyForLog come from the platform's
    /// product info and feed the purchase logging in GetItemInfoListForIAPs.
    /// </summary>
    public class MyStoreProductInfo
    {
        public string productID;
        public string priceText;
        public double priceForLog;
        public string currencyForLog;

        public MyStoreProductInfo(string inProductId, string inPriceText, double inPriceForLog, string inCurrencyForLog)
        {
            productID = inProductId;
            priceText = inPriceText;
            priceForLog = inPriceForLog;
            currencyForLog = inCurrencyForLog;
        }
    }
    /// <summary>
    /// iLastGetPriceTime is the MainManager.GetTime() value of the last platform price request. It
    /// is 0 when no request has been made or when a forced update was asked for, and
    /// GetProductInfos uses it for a 180-second reuse window.
    /// </summary>
    private float iLastGetPriceTime = 0f;

    /// <summary>
    /// Friends are indexed twice and both maps share the same MyFriendInfo objects.
    /// myFriendInfoByID is filled by social ID as soon as the friend list loads. myFriendInfoBySNO
    /// is filled by member number only after the member-number query answers.
    /// </summary>
    private Dictionary<string, MyFriendInfo> myFriendInfoByID = new Dictionary<string, MyFriendInfo>();
    private Dictionary<long, MyFriendInfo> myFriendInfoBySNO = new Dictionary<long, MyFriendInfo>();
    public class MyFriendInfo
    {
        /// <summary>
        /// sno stays 0 until SetFriendSno fills it, which is why GetFriendInfo treats 0 as no
        /// friend.
        /// </summary>
        public long sno;
        public string socialID;
        public string socialNickname;
        public string socialPhotoUrl;
        public MyFriendInfo(string inSocialId, string inSocialNickname, string inSocialPhotoUrl)
        {
            socialID = inSocialId;
            socialNickname = inSocialNickname;
            socialPhotoUrl = inSocialPhotoUrl;
        }
    }

    /// <summary>
    /// isProcLoadFriends and isProcItemDelivery are busy flags. GetFriendList and
    /// CheckAndApplyCouponFromLogin set them, and the plugin callbacks clear them through
    /// SocialLoadFriendsEnd and FinishItemDelivery.
    /// </summary>
    private bool isProcLoadFriends;
    private bool isProcItemDelivery;

    /// <summary>
    /// _purchase_callback is the caller's handler for the purchase in flight. PurchaseCallback
    /// invokes it with the result and clears it, and Purchase refuses to start while it is
    /// non-null.
    /// </summary>
    private CallbackHandler _purchase_callback;
    /// <summary>
    /// itemInfoList keeps the items of the last delivery sent to the game server, so
    /// GetItemInfoListForIAPs can log them once prices are known. recentTransactionId holds the
    /// matching transaction ID.
    /// </summary>
    private List<RENRELIAItemDelivery.RENRELIAItemInfo> itemInfoList = null;
    private long recentTransactionId;
    /// <summary>
    /// isRequestQueueProcessing is true while one profile-image request from requestQueue is out.
    /// DelRequest clears it and starts the next request.
    /// </summary>
    private bool isRequestQueueProcessing;

    /// <summary>
    /// transactionSet serves as a set of item sequences already sent to the game server, and only
    /// its keys are read. NetworkPurchaseResult clears it when the server answers.
    /// </summary>
    private Dictionary<long, bool> transactionSet = new Dictionary<long, bool>();
    /// <summary>
    /// snoToSocialId maps a member number to the string received for it from
    /// RENRELIAProfile.RequestProfileImageUrls, or to a placeholder on platforms other than NHN.
    /// Being a reference type, the same dictionary instance goes to the profile callback object and
    /// to every caller's handler.
    /// </summary>
    private Dictionary<long, string> snoToSocialId = new Dictionary<long, string>();
    private List<ProfileImageRequestMessage> requestQueue = new List<ProfileImageRequestMessage>();

    /// <summary>
    /// LoginResult has no direct caller in this class. Handlers built with this string are its only
    /// way in, so the string and the method name must change together.
    /// </summary>
    public static readonly string LOGIN_RESULT_METHOD = "LoginResult";

    /// <summary>
    /// AGREE_TO_AST_KEY stores the terms answer as term_Y or term_N, and LOGIN_TYPE_KEY stores the
    /// last AccountType as an int.
    /// </summary>
    private const string AGREE_TO_AST_KEY = "AGREE_TOASTTERMS";
    private const string LOGIN_TYPE_KEY = "LOGINTYPE";
    private const string FIRST_INSTALL_KEY = "FIRST_INSTALL";

    /// <summary>
    /// term_N and term_Y are the stored forms of the terms answer. Reads fall back to term_N, so a
    /// fresh install counts as not having agreed.
    /// </summary>
    private const int term_N = 0;
    private const int term_Y = 1;

	/// <summary>
	/// Writes any int preference and saves at once. Besides the terms answer, it stores the login
	/// type after each successful login or mapping, so both persist even if the app stops right
	/// after.
	/// </summary>
	public static void SetAgreeToAstTermsKey(string sKey , int iValue) 
	{
		PlayerPrefs.SetInt(sKey, iValue);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reached by name from the disconnect popup shown by LoginCBforRENRELIALobby. data must be a
	/// bool or the cast throws.
	/// </summary>
	private void QuitCallback(object data)
	{
		// The popup answers true for its OK button, which confirms the quit.
		MainManager.Instance.QuitApplicationConfirm((bool)data);
	}

	/// <summary>
	/// Sends loading text to the intro scene while it exists, and otherwise to the common GUI's
	/// loading display. Callers pass string.Empty once a result has arrived.
	/// </summary>
	public void SetLoadingProgress(string progress)
	{
		var sceneIntro = AbstractGlobalInstance<SceneIntro>.GetGlobalInstance();

		if (sceneIntro != null)
		{
			sceneIntro.SetLoadingMessage(progress);
		}
		else
		{
			MainManager.Instance.GetCommonGUIControl().SetLoadingProgress(progress);
		}
	}

	/// <summary>
	/// Unlike SetLoadingProgress, there is no fallback: outside the intro scene the ratio is
	/// dropped.
	/// </summary>
	public void SetLoadingProgressRatio(int ratio)
	{
		var sceneIntro = AbstractGlobalInstance<SceneIntro>.GetGlobalInstance();

		if (sceneIntro != null)
		{
			sceneIntro.SetLoadingProgressRatio(ratio);
		}
	}

    /// <summary>
    /// REAL_USER is the fallback passed when reading LOGIN_TYPE_KEY; as 0 it casts to
    /// AccountType.NONE.
    /// </summary>
    private const int REAL_USER = 0;

    /// <summary>
    /// NEW_LOGIN_TYPE_KEY holds a RENRELIALoginType value rather than an AccountType.
    /// GetLastLoginType reads it only when LOGIN_TYPE_KEY is absent.
    /// </summary>
    private const string NEW_LOGIN_TYPE_KEY = "NEWLOGINTYPE";

    /// <summary>
    /// Reached by name from the notice shown when the terms are declined, so each refusal loops
    /// back to the terms dialog.
    /// </summary>
    private void RetryToastTerms(object data)
    {
        RENRELIAUtil.AlertViewWithToastTerms(new ToastTermsCallbackImpl(this));
    }

    /// <summary>
    /// SetInitCallback is the completion handler given to FB.Init. The activation event is delayed
    /// by 3 seconds through Invoke, which finds SetInitCallbackInvoke by its name string, so
    /// renaming that method requires changing the string too.
    /// </summary>
    public void SetInitCallback()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("FB Initialized");
        Invoke("SetInitCallbackInvoke", 3f);
    }

    private void SetInitCallbackInvoke()
    {
        FB.AppEvents.LogEvent("fb_mobile_activate_app", 3f);
    }

    /// <summary>
    /// Runs before Start. For PlatformType.NHN it attaches a RENRELIAUnityPluginController only if
    /// none is present yet, ahead of Start creating the core instance. Other platforms get a fixed
    /// server host and port instead, and isCheckConnect is set so Start starts the network
    /// directly.
    /// </summary>
    void Awake()
    {
		UpsightControl.ConfigureUpsight("NHNPlugin Awake");
		SetLoadingProgress(GameDB.GetLocalizedString("INTRO_INIT"));

        if ((int)platform == (int)PlatformType.NHN)
        {
            if (GetComponent<RENRELIAUnityPluginController>() == null)
            {
                RENRELIAUnityPluginController instance = gameObject.AddComponent<RENRELIAUnityPluginController>();
                Debug.Log("instance");
            }
        }
		else
		{
            isCheckConnect = true;
            Network.Instance.IP = "app.game.example";
            Network.Instance.port = 80;
            AbstractSingleton<Logger>.Instance.DE_LOG("203.0.113.191:" + Network.Instance.port);
        }
    }

	/// <summary>
	/// On PlatformType.NHN this creates the core instance and then asks for service properties,
	/// whose callback decides the server address and starts the network. The GSTAR branch skips the
	/// login flow and goes straight to LoginResultBody. isCheckConnect then triggers InitNetwork
	/// and is cleared, so this happens once.
	/// </summary>
	void Start()
	{
		if ((int)platform == (int)PlatformType.NHN)
		{
			Debug.Log("Use NHN");
			bool isSuccess = RENRELIACore.CreateInstance(gameNO, gameID, gameVersion);

            Debug.Log("instanceEnd");
            CheckServicePropertyInvoke();
		}
        #region GSTAR
        if (MainManager.Instance.isGstar)
        {
            isCheckConnect = true;
            SetLoadingProgress(string.Empty);
            LoginResultBody();
        }
        #endregion

        if (isCheckConnect)
        {
            MainManager.Instance.InitNetwork();
        }
        isCheckConnect = false;
	}

    /// <summary>
    /// Service properties drive the rest of NHN startup through ServicePropertiesCallbackImpl. When
    /// the core returns no service object, the network starts without any address read from service
    /// properties.
    /// </summary>
    private void CheckServicePropertyInvoke()
    {
        Debug.Log("Check InvokeStart");
        RENRELIAServiceProperties service = RENRELIACore.GetInstance().GetServiceProperties();
        if (service != null)
        {
            service.LoadServiceProperties(new ServicePropertiesCallbackImpl());
        }
        else
        {
            Debug.LogError("Service Null");
            MainManager.Instance.InitNetwork();
        }
    }

    /// <summary>
    /// The half-second delay goes through Invoke with the FBInitInvoke name string, so renaming
    /// that method requires changing this string too.
    /// </summary>
    public void InvokeFBInit()
    {
        Debug.Log("FB Init Invoke");
        Invoke("FBInitInvoke", 0.5f);
    }

    private void FBInitInvoke()
    {
        FB.Init(SetInitCallback, null);
    }

    /// <summary>
    /// Starts preparing the init-scene patch, then registers InitLoginPlatformBody as the handler
    /// for when the patch check finishes. Login therefore starts from the patch check's callback,
    /// not from this call.
    /// </summary>
    public void InitFacebookSDK()
    {
        //For Patch DeviceInfo
        ResourceManager.Instance.PrepareInitScenePatch(new CallbackHandler(gameObject, "InitPatchInfoFinishedCallback"));
        ResourceManager.Instance.CheckInitScenePatchFinished(new CallbackHandler(gameObject, "InitLoginPlatformBody", true));
    }

    /// <summary>
    /// Empty completion target for PrepareInitScenePatch; the login step is attached to
    /// CheckInitScenePatchFinished instead.
    /// </summary>
    private void InitPatchInfoFinishedCallback(System.Object data)
    {
    }

    /// <summary>
    /// On PlatformType.NHN this logs in through RENRELIALoginRetry with the stored login type, and
    /// the result reaches LoginResult. On PlatformType.NONE it sends the game login with the
    /// device's unique identifier as the user key and no ticket. It then calls HandleLoginResult
    /// right after sending.
    /// </summary>
    private void InitLoginPlatformBody(System.Object data)
    {
        if ((int)platform == (int)PlatformType.NHN)
        {
			UpsightControl.ConfigureUpsight("NHNPlugin InitLoginPlatformBodyT");
			RENRELIALoginRetry(true, true);
        }
        else if ((int)platform == (int)PlatformType.NONE)
        {
			string realUserKey = SystemInfo.deviceUniqueIdentifier;
			CallbackHandler eventHandler = new CallbackHandler(gameObject, LOGIN_RESULT_METHOD, true);
			Network.Instance.SendLogin(realUserKey, eventHandler, null, AccountType.NONE);

			MainManager.Instance.HandleLoginResult();
        }
    }

    /// <summary>
    /// Entry point of login. On PlatformType.NHN the terms must already be accepted, as recorded
    /// under AGREE_TO_AST_KEY; otherwise the dialog is shown and ToastTermsCallbackImpl continues
    /// the flow. PlatformType.NONE skips the terms check, and other platforms do nothing here.
    /// </summary>
    public void Login()
    {
        if ((int)platform == (int)PlatformType.NHN)
        {
            if (PlayerPrefs.GetInt(AGREE_TO_AST_KEY, term_N) == term_Y)
            {
                InitFacebookSDK();
            }
            else
            {
                RENRELIAUtil.AlertViewWithToastTerms(new ToastTermsCallbackImpl(this));
            }
        }
        else if ((int)platform == (int)PlatformType.NONE)
        {
            InitFacebookSDK();
        }
    }

    /// <summary>
    /// Returns the stored terms answer: true only when AGREE_TO_AST_KEY holds term_Y.
    /// </summary>
    public bool IsAlreadyUsedFacebook()
    {
        return PlayerPrefs.GetInt(AGREE_TO_AST_KEY, term_N) == term_Y;
    }

    /// <summary>
    /// Prefers LOGIN_TYPE_KEY, an AccountType written by this class. Otherwise it reads
    /// NEW_LOGIN_TYPE_KEY, a RENRELIALoginType value, maps it back to an AccountType and then
    /// converts it. Example: LOGIN_TYPE_KEY holding 4 gives AccountType.GUEST, then
    /// RENRELIALoginType.GUEST. In the fallback, any value other than the listed Facebook, Google
    /// and guest types becomes FACEBOOK. A stored APPLE ends as NONE.
    /// </summary>
    public RENRELIACore.RENRELIALoginType GetLastLoginType()
    {
        AccountType type = AccountType.NONE;

        if (PlayerPrefs.HasKey(LOGIN_TYPE_KEY))
        {
            type = (AccountType)PlayerPrefs.GetInt(LOGIN_TYPE_KEY, REAL_USER);
        }
        else
        {
            int lastLoginType = PlayerPrefs.GetInt(NEW_LOGIN_TYPE_KEY, 0);
            Debug.Log("GetLastLoginType " + lastLoginType);
            if (lastLoginType == (int)RENRELIACore.RENRELIALoginType.FACEBOOK)
            {
                type = AccountType.FACEBOOK;
            }
            else if (lastLoginType == (int)RENRELIACore.RENRELIALoginType.GOOGLE_NO_WRAPPER || lastLoginType == (int)RENRELIACore.RENRELIALoginType.GOOGLE)
            {
                type = AccountType.GOOGLE;
            }
            else if (lastLoginType == (int)RENRELIACore.RENRELIALoginType.GUEST)
            {
                type = AccountType.GUEST;
            }
            else
            {
                type = AccountType.FACEBOOK;
            }
        }

        return ToRENRELIALoginType(type);
    }

    /// <summary>
    /// Turns a login type into the OAuth provider used to log in. NONE and GUEST are first replaced
    /// by a Google type chosen by the useDefaultGoogleLogin flag. Only FACEBOOK and GOOGLE then
    /// produce a provider other than OAUTH_NONE. Example: GUEST with the flag off becomes
    /// GOOGLE_NO_WRAPPER and then OAUTH_NONE; with the flag on it becomes GOOGLE and so
    /// HSPOAuthProviderType.GOOGLE.
    /// </summary>
    public RENRELIACore.HSPOAuthProviderType ToHSPOAuthProviderType(RENRELIACore.RENRELIALoginType login)
    {
        if (login == RENRELIACore.RENRELIALoginType.NONE || login == RENRELIACore.RENRELIALoginType.GUEST)
        {
            if (AbstractSingleton<GameDB>.Instance.GetOtherData().useDefaultGoogleLogin)
            {
                login = RENRELIACore.RENRELIALoginType.GOOGLE;
            }
            else
            {
                login = RENRELIACore.RENRELIALoginType.GOOGLE_NO_WRAPPER;
            }
        }

        RENRELIACore.HSPOAuthProviderType oauth = RENRELIACore.HSPOAuthProviderType.OAUTH_NONE;
        if (login == RENRELIACore.RENRELIALoginType.FACEBOOK)
        {
            oauth = RENRELIACore.HSPOAuthProviderType.FACEBOOK;
        }
        else if (login == RENRELIACore.RENRELIALoginType.GOOGLE)
        {
            oauth = RENRELIACore.HSPOAuthProviderType.GOOGLE;
        }

        return oauth;
    }

    /// <summary>
    /// Every provider-based login in this class goes through here, including the single retry
    /// inside LoginCallbackImpl. Only the no-user path calls the core's Login with a bool instead.
    /// </summary>
    public static void LoginRENRELIABody(RENRELIACore.HSPOAuthProviderType authType, RENRELIACore.RENRELIALoginCB cb)
    {
        RENRELIACore.GetInstance().Login(authType, cb);
    }

    /// <summary>
    /// Mapping is needed on PlatformType.NHN whenever no member number is held. That is the state
    /// after a failed playable login or a successful logout. RequestAccountLink then calls
    /// RequestMappingToAccount instead of logging in with the provider.
    /// </summary>
    public bool IsNeededRENRELIAMapping()
    {
        if (platform == PlatformType.NHN)
        {
            return string.IsNullOrEmpty(MemberNo);
        }
        return false;
    }

    /// <summary>
    /// Common landing point after a successful login. It resets stage info, then either starts the
    /// intro with the screen kept awake, or returns to the lobby when no intro scene exists. On
    /// PlatformType.NHN it also checks pending item deliveries and starts the friend load. The
    /// genuine check only logs.
    /// </summary>
    private void LoginResultBody()
    {
        Network.Instance.ResetAllStageInfo(true);
        var sceneIntro = AbstractGlobalInstance<SceneIntro>.GetGlobalInstance();

        if (sceneIntro != null)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            sceneIntro.StartIntro();
        }
        else
        {
            MainManager.Instance.ReturnToLobby(true);
        }

        if ((int)platform == (int)PlatformType.NHN)
        {
            CheckAndApplyCouponFromLogin();
            GetFriendList();
        }

        if (!Application.genuine)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("Application is not genuine.");
        }
    }

    /// <summary>
    /// Reached by name when a login succeeded before the init patch finished. The login packet is
    /// parsed only now, then the flow joins LoginResultBody.
    /// </summary>
    private void ToLobbyAfterPatch(System.Object data)
    {
        Network.Instance.ParseLoginPacket();
        LoginResultBody();
    }

    /// <summary>
    /// Receives the game server's login result code through LOGIN_RESULT_METHOD, with zero meaning
    /// success. On success, LoginResultBody runs at once if the init patch has finished; otherwise
    /// a loading tip shows and ToLobbyAfterPatch is left to continue. A non-zero code loads the
    /// first stage while the intro scene exists, and is only reported elsewhere.
    /// </summary>
    private void LoginResult(System.Object data)
    {
        MainManager.Instance.GetCommonGUIControl().SetLoadingProgress(string.Empty);
        // data must be a boxed int; any other type makes this unboxing throw.
        int result = (int)data;
        AbstractSingleton<Logger>.Instance.DE_LOG("LoginResult= " + result);
        UpsightControl.ConfigureUpsight("NHNPlugin LoginResult");
        MainManager.Instance.OnLoginResponse();

        if (result == 0)
        {
            if (AbstractSingleton<ResourceManager>.Instance.IsInitPatchFinished())
            {
                LoginResultBody();
            }
            else
            {
                MainManager.Instance.GetCommonGUIControl().ShowLoadingTip(true, false, null, false);
                AbstractSingleton<ResourceManager>.Instance.CheckInitScenePatchFinished(new CallbackHandler(gameObject, "ToLobbyAfterPatch", true));
            }
        }
        else
        {
            var sceneIntro = AbstractGlobalInstance<SceneIntro>.GetGlobalInstance();
            if (sceneIntro != null)
            {
                MainManager.Instance.LoadFirstStage();
            }
            else
            {
                NCrazerReporter.Report("LoginResult= " + result + " Scene= " + Application.loadedLevelName, this);
            }
        }
    }

    /// <summary>
    /// Maps the app's AccountType to the platform login type; APPLE and NONE become
    /// RENRELIALoginType.NONE.
    /// </summary>
    public static RENRELIACore.RENRELIALoginType ToRENRELIALoginType(AccountType type)
    {
        switch (type)
        {
            case AccountType.FACEBOOK:
                return RENRELIACore.RENRELIALoginType.FACEBOOK;
            case AccountType.GUEST:
                return RENRELIACore.RENRELIALoginType.GUEST;
            case AccountType.GOOGLE:
                return RENRELIACore.RENRELIALoginType.GOOGLE;
            default:
                return RENRELIACore.RENRELIALoginType.NONE;
        }
    }

    /// <summary>
    /// Inverse of ToRENRELIALoginType for FACEBOOK, GOOGLE and GUEST. Any other login type,
    /// GOOGLE_NO_WRAPPER included, becomes NONE, and that is what the login callbacks then write
    /// under LOGIN_TYPE_KEY.
    /// </summary>
    public static AccountType ToAccountType(RENRELIACore.RENRELIALoginType loginType)
    {
        switch (loginType)
        {
            case RENRELIACore.RENRELIALoginType.FACEBOOK:
                return AccountType.FACEBOOK;
            case RENRELIACore.RENRELIALoginType.GOOGLE:
                return AccountType.GOOGLE;
            case RENRELIACore.RENRELIALoginType.GUEST:
                return AccountType.GUEST;
            default:
                return AccountType.NONE;
        }
    }

    /// <summary>
    /// Only FACEBOOK and GOOGLE accounts map to a mapping type. Any other type is logged as an
    /// error and returns NONE, and RequestAccountLink still passes that on to the request.
    /// </summary>
    private RENRELIACore.RENRELIAMappingType ToRENRELIAMappingType(AccountType accountType)
    {
        if (accountType == AccountType.FACEBOOK)
        {
            return RENRELIACore.RENRELIAMappingType.FACEBOOK;
        }
        if (accountType == AccountType.GOOGLE)
        {
            return RENRELIACore.RENRELIAMappingType.GOOGLE;
        }
        AbstractSingleton<Logger>.Instance.LOG_ERROR("Unsupported mapping type= " + accountType);
        return RENRELIACore.RENRELIAMappingType.NONE;
    }

    /// <summary>
    /// Same rule as ToRENRELIAMappingType, used by the direct-login branch of RequestAccountLink.
    /// </summary>
    private RENRELIACore.HSPOAuthProviderType ToOAuthProviderType(AccountType accountType)
    {
        if (accountType == AccountType.FACEBOOK)
        {
            return RENRELIACore.HSPOAuthProviderType.FACEBOOK;
        }
        if (accountType == AccountType.GOOGLE)
        {
            return RENRELIACore.HSPOAuthProviderType.GOOGLE;
        }
        AbstractSingleton<Logger>.Instance.LOG_ERROR("Unsupported oauth type= " + accountType);
        return RENRELIACore.HSPOAuthProviderType.OAUTH_NONE;
    }

    /// <summary>
    /// Ends the account-link state. The relink popup appears only when showResult is true and a
    /// link was actually in progress. The state is reset either way, so a login callback calling
    /// this with no link pending shows nothing.
    /// </summary>
    public void EndAccountLink(bool showResult = false)
    {
        if (showResult)
        {
            if (reloginAccountType != AccountType.NONE)
            {
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("ACCOUNT_RELINK_TITLE"),
                                                                                       GameDB.GetLocalizedString("ACCOUNT_RELINK_SUCCESS"),
                                                                                       true,
                                                                                       null,
                                                                                       null,
                                                                                       UIWidget.Pivot.Center,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       null,
                                                                                       false
                                                                                      );
            }
        }
        reloginAccountType = AccountType.NONE;
    }

    /// <summary>
    /// Starts linking the current player to a Facebook or Google account. Returns false when
    /// another link is pending and isForce is false, or for AccountType.NONE. Otherwise it records
    /// the type and returns true, even on platforms that send nothing. With no member number held
    /// it asks the core to map the account and MappingCallbackImpl handles the reply; with one held
    /// it logs in with that provider and the result runs through LoginCallbackImpl to LoginResult.
    /// </summary>
    public bool RequestAccountLink(AccountType accountType, bool isForce = false, CallbackHandler cb = null)
    {
        if (reloginAccountType != AccountType.NONE && !isForce)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Account link is already in progress= " + reloginAccountType);
            return false;
        }

        if (accountType == AccountType.NONE)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Invalid account type= " + accountType);
            return false;
        }

        // The type is recorded before the request so the re-link popups and AskForRENRELIAReMapping can
        // reuse it.
        reloginAccountType = accountType;
        CallbackHandler eventHandler = new CallbackHandler(gameObject, LOGIN_RESULT_METHOD, true);

        if ((int)platform == (int)PlatformType.NHN)
        {
            if (IsNeededRENRELIAMapping())
            {
                // cb reaches only MappingCallbackImpl, which carries it into the already-mapped
                // popup; the direct-login branch does not use it.
                RENRELIACore.GetInstance().RequestMappingToAccount(ToRENRELIAMappingType(accountType), isForce, new MappingCallbackImpl(this, cb));
            }
            else
            {
                LoginRENRELIABody(ToOAuthProviderType(accountType), new LoginCallbackImpl(this, eventHandler, null));
            }
        }
        return true;
    }

    /// <summary>
    /// Logs in with the last stored login type. With isPlayable true this is the normal game login,
    /// whose result reaches LoginResult, and useRENRELIALobby is not looked at. isPlayable false
    /// with useRENRELIALobby true is the re-login used on resume, which only reacts to network
    /// errors. Both false uses the no-user login.
    /// </summary>
    public void RENRELIALoginRetry(bool isPlayable = true, bool useRENRELIALobby = false)
    {
        RENRELIACore.RENRELIALoginType loginType = GetLastLoginType();

        AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALogin by=" + loginType + " useRENRELIALobby=" + isPlayable);

        RENRELIACore.HSPOAuthProviderType oauth = ToHSPOAuthProviderType(loginType);
        AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALogin3 OAuth= " + oauth);

        if (isPlayable)
        {
            CallbackHandler eventHandler = new CallbackHandler(gameObject, LOGIN_RESULT_METHOD, true);
            RENRELIACore.RENRELIALoginCB cb = new LoginCallbackImpl(this, eventHandler, testID);

            LoginRENRELIABody(oauth, cb);
        }
        else if (useRENRELIALobby)
        {
            LoginCBforRENRELIALobby cb = new LoginCBforRENRELIALobby(this);
            LoginRENRELIABody(oauth, cb);
        }
        else
        {
            NoUserCallbackImpl cb = new NoUserCallbackImpl(this);
            RENRELIACore.GetInstance().Login(isPlayable, cb);
        }
    }

    /// <summary>
    /// Callback for the playable login; a CANCEL code returns before any state changes. Success
    /// stores the login type and member number and ends any account link. It then either sends the
    /// game login with the ticket, when a handler was given, or stores the ticket as the auth
    /// token. The first failure shows the disconnect popup and retries once with the stored type.
    /// </summary>
    private sealed class LoginCallbackImpl : RENRELIACore.RENRELIALoginCB
    {
        private GamePlatform _gp;

        /// <summary>
        /// _retryCount starts at 0 and the one retry raises it to 1. The same instance serves the
        /// retried login, so after that a failure enters neither the retry branch nor the popup
        /// branch.
        /// </summary>
        private int _retryCount;
        private CallbackHandler _cb;
        private string _testID;

        public LoginCallbackImpl(GamePlatform gp, CallbackHandler cb, string testID)
        {
            _gp = gp;
            _cb = cb;
            _testID = testID;
        }

        public void OnLogin(RENRELIAResult result, bool isPlayable)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("OnLogin " + result + " Code: " + result.GetCode());

			bool isLoginError = false;
            if (result.GetCode() == (int)RENRELIACore.RENRELIALoginType.CANCEL)
            {
                return;
            }

            // The member number is cleared before the result is checked. Any failure leaves no
            // member number, so IsNeededRENRELIAMapping reports true.
            _gp.MemberNo = null;

            if (result.IsSuccess())
            {
				isLoginError = false;

				AbstractSingleton<Logger>.Instance.DE_LOG("Login Success " + RENRELIACore.GetInstance().GetMemberNo());
                AbstractSingleton<Logger>.Instance.DE_LOG("Login Type " + RENRELIACore.GetInstance().GetLoginType());
                AbstractSingleton<Logger>.Instance.DE_LOG("Login Ticket " + !string.IsNullOrEmpty(RENRELIACore.GetInstance().GetTicket()));
                AbstractSingleton<Logger>.Instance.DE_LOG("Login System State " + RENRELIACore.GetInstance().GetState());

				// The stored value is an AccountType converted from the core's login type, so
				// GetLastLoginType can read it back with a plain cast.
				SetAgreeToAstTermsKey(GamePlatform.LOGIN_TYPE_KEY, (int)GamePlatform.ToAccountType(RENRELIACore.GetInstance().GetLoginType()));

				string memberNo = RENRELIACore.GetInstance().GetMemberNo().ToString();
				_gp.MemberNo = memberNo;
				MainManager.Instance.HandleLoginResult();
				_gp.EndAccountLink(true);

				// Without a handler, no new game login is sent; the ticket is stored as the auth
				// token for later requests and the loading text is cleared.
				if (_cb != null)
                {
                    UpsightControl.ConfigureUpsight("NHNPlugin RealOnLogin");
                    Network.Instance.SendLogin(memberNo, _cb, RENRELIACore.GetInstance().GetTicket(), _gp.GetCurrentLoginType());
                }
                else
                {
                    Network.Instance.SetAuthToken(RENRELIACore.GetInstance().GetTicket());
                    MainManager.Instance.GetCommonGUIControl().SetLoadingProgress(string.Empty);
                }
            }
            else if (_retryCount == 0)
            {
				isLoginError = true;

                RENRELIACore.RENRELIALoginType loginType = _gp.GetLastLoginType();
                AbstractSingleton<Logger>.Instance.DE_LOG("Retry GetLastLoginType= " + loginType);
                // NONE and GUEST would become a Google provider in ToHSPOAuthProviderType, so the
                // retry switches them to FACEBOOK first. Example: a failed login with GUEST stored
                // is retried with HSPOAuthProviderType.FACEBOOK.
                if (loginType == RENRELIACore.RENRELIALoginType.NONE || loginType == RENRELIACore.RENRELIALoginType.GUEST)
                {
                    loginType = RENRELIACore.RENRELIALoginType.FACEBOOK;
                }

                RENRELIACore.HSPOAuthProviderType oauth = _gp.ToHSPOAuthProviderType(loginType);

                AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALogin1 OAuth= " + oauth + " resultCode= " + result.GetCode());
                _retryCount += 1;

                LoginRENRELIABody(oauth, this);
            }

			if ( isLoginError )
			{
				MainManager.Instance.GetCommonGUIControl().SetLoadingProgress(string.Empty);
				AbstractSingleton<Logger>.Instance.LOG_ERROR( "OnLogin " + result );
				MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty, GameDB.GetLocalizedString("NET_DISCONNECTED_ERROR"), true,
																					   null, null, UIWidget.Pivot.Center,
																					   string.Empty, string.Empty, null, false);

			}
            result.Dispose();

        }

    }

    /// <summary>
    /// Callback for the no-user login that RENRELIALoginRetry makes when both flags are false. It
    /// refreshes the login type, member number and auth token but sends no game login. Pending item
    /// deliveries are checked only when the network's last login result was 0.
    /// </summary>
    private sealed class NoUserCallbackImpl : RENRELIACore.RENRELIALoginCB
    {
        private GamePlatform _gp;

        public NoUserCallbackImpl(GamePlatform gp)
        {
            _gp = gp;
        }

        public void OnLogin(RENRELIAResult result, bool isPlayable)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("OnLogin No User" + result + " Code: " + result.GetCode());

            if (result.GetCode() == (int)RENRELIACore.RENRELIALoginType.CANCEL)
            {
                return;
            }

            if (result.IsSuccess())
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Login Success= " + RENRELIACore.GetInstance().GetMemberNo());
                AbstractSingleton<Logger>.Instance.DE_LOG("Login Type= " + RENRELIACore.GetInstance().GetLoginType());
                AbstractSingleton<Logger>.Instance.DE_LOG("Login Ticket= " + !string.IsNullOrEmpty(RENRELIACore.GetInstance().GetTicket()));
                AbstractSingleton<Logger>.Instance.DE_LOG("Login State= " + RENRELIACore.GetInstance().GetState());

                SetAgreeToAstTermsKey(GamePlatform.LOGIN_TYPE_KEY, (int)GamePlatform.ToAccountType(RENRELIACore.GetInstance().GetLoginType()));

                string memberNo = RENRELIACore.GetInstance().GetMemberNo().ToString();
                _gp.MemberNo = memberNo;

                Network.Instance.SetAuthToken(RENRELIACore.GetInstance().GetTicket());

                if (Network.Instance.loginResult == 0)
                {
                    _gp.CheckAndApplyCouponFromLogin();
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("OnLogin No User" + result + " Code: " + result.GetCode());
            }
            result.Dispose();
        }

    }

    /// <summary>
    /// Callback for the resume re-login; it never updates the member number or token. Only network,
    /// timeout and server error codes show the disconnect popup, whose button is routed to
    /// QuitCallback. Every other code is only logged.
    /// </summary>
    private sealed class LoginCBforRENRELIALobby : RENRELIACore.RENRELIALoginCB
    {
        private GamePlatform _gp;

        public LoginCBforRENRELIALobby(GamePlatform gp)
        {
            _gp = gp;
        }

        public void OnLogin(RENRELIAResult result, bool isPlayable)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("OnLogin Replace" + result + " Code: " + result.GetCode() + " Detail: " + result.GetDetail());

            int code = result.GetCode();
            if (code == (int)RENRELIAResult.RENRELIAResultCode.NETWORK_ERROR ||
                code == (int)RENRELIAResult.RENRELIAResultCode.TIMEOUT ||
                code == (int)RENRELIAResult.RENRELIAResultCode.SERVER_ERROR)
            {
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty,
                                                                                       GameDB.GetLocalizedString("NET_DISCONNECTED_ERROR"),
                                                                                       true,
                                                                                       _gp.gameObject,
                                                                                       "QuitCallback",
                                                                                       UIWidget.Pivot.Center,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       null,
                                                                                       false
                                                                                      );
            }
            result.Dispose();
        }

    }

    /// <summary>
    /// Logout callback. On success it clears MemberNo, so the forced RequestAccountLink that
    /// follows sees IsNeededRENRELIAMapping as true and takes the mapping path. The optional
    /// handler gets true or false, and a failed logout also clears the loading text.
    /// </summary>
    private sealed class ExitCallbackImpl : RENRELIACore.RENRELIALogoutCB
    {
        private GamePlatform _gp;
        private CallbackHandler cb;

        public ExitCallbackImpl(GamePlatform gp, CallbackHandler cb = null)
        {
            _gp = gp;
            this.cb = cb;
        }

        public void OnLogout(RENRELIAResult result)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Exit callback= " + result + " code= " + result.GetCode());

            if (result.IsSuccess())
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Login System State " + RENRELIACore.GetInstance().GetState());
                _gp.MemberNo = null;

                if (cb != null)
                {
                    // The callback receives true or false. RENRELIAMappingAfterLogOut casts its data to
                    // bool.
                    cb.Callback(true);
                }
            }
            else
            {
                MainManager.Instance.GetCommonGUIControl().SetLoadingProgress(string.Empty);

                AbstractSingleton<Logger>.Instance.LOG_ERROR("Exit callback= " + result.ToString() + " code= " + result.GetCode());
                if (cb != null)
                {
                    cb.Callback(false);
                }
            }
            result.Dispose();
        }

    }

    /// <summary>
    /// Reply to RequestMappingToAccount. Success stores the new member number, ends the link, calls
    /// ToastAnalyticsObject.trackUserId, saves the login type, sends the new account type to the
    /// game server and reloads friends. ALREADY_MAPPED_MEMBER asks through a Yes/No popup routed to
    /// AskForRENRELIAReMapping, which carries the caller's handler. Any other code shows the
    /// failure with its number and cancels the link in the settings UI when that UI exists.
    /// </summary>
    private sealed class MappingCallbackImpl : RENRELIACore.RENRELIAReMappingAndMemberNoCB
    {
        private GamePlatform _gp;
        private CallbackHandler _cb;

        public MappingCallbackImpl(GamePlatform gp, CallbackHandler cb)
        {
            _gp = gp;
            _cb = cb;
        }

        public void OnIdpIDMap(RENRELIAResult result, long prevMemberNo)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("OnIdpIDMap " + result + " prevMemberNo= " + prevMemberNo + " Code: " + result.GetCode());
            // The loading text is cleared first, so every branch below ends with no loading text
            // shown.
            MainManager.Instance.GetCommonGUIControl().SetLoadingProgress(string.Empty);

            if (result.IsSuccess())
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Login System State " + RENRELIACore.GetInstance().GetState());
                AbstractSingleton<Logger>.Instance.DE_LOG("Login Success " + RENRELIACore.GetInstance().GetMemberNo());

                _gp.MemberNo = RENRELIACore.GetInstance().GetMemberNo().ToString();
                _gp.EndAccountLink(true);
                ToastAnalyticsObject.trackUserId();

                SetAgreeToAstTermsKey(GamePlatform.LOGIN_TYPE_KEY, (int)GamePlatform.ToAccountType(RENRELIACore.GetInstance().GetLoginType()));
                Network.Instance.SendAccountInfoChange(_gp.GetCurrentLoginType(), null);

                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("ACCOUNT_LINK_TITLE"),
                                                                                       GameDB.GetLocalizedString("ACCOUNT_LINK_SUCCESS"),
                                                                                       true,
                                                                                       null,
                                                                                       null,
                                                                                       UIWidget.Pivot.Center,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       null,
                                                                                       false
                                                                                      );
                _gp.GetFriendList();
            }
            else if (result.GetCode() == (int)RENRELIAResult.RENRELIAResultCode.ALREADY_MAPPED_MEMBER)
            {
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(GameDB.GetLocalizedString("ACCOUNT_LINK_TITLE"),
                                                                                       GameDB.GetLocalizedString("ACCOUNT_LINK_ALREADY_USED"),
                                                                                       true,
                                                                                       _gp.gameObject,
                                                                                       "AskForRENRELIAReMapping",
                                                                                       UIWidget.Pivot.Center,
                                                                                       GameDB.GetLocalizedString("YES"),
                                                                                       GameDB.GetLocalizedString("NO"),
                                                                                       _cb,
                                                                                       false
                                                                                      );
            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("OnIdpIDMap " + result.ToString() + " Code: " + result.GetCode());

                CommonGUIControl commonGUIControl = MainManager.Instance.GetCommonGUIControl();
                commonGUIControl.ShowMessagePopupForJustText(GameDB.GetLocalizedString("ACCOUNT_LINK_TITLE"),
                                                             GameDB.GetLocalizedString("ACCOUNT_LINK_FAIL") + " (" + result.GetCode() + ")",
                                                             true,
                                                             null,
                                                             null,
                                                             UIWidget.Pivot.Center,
                                                             string.Empty,
                                                             string.Empty,
                                                             null,
                                                             false
                                                            );

                SettingUIControl settingUIControl = AbstractGlobalInstance<SettingUIControl>.GetGlobalInstance();
                if (settingUIControl != null)
                {
                    settingUIControl.CancelAccountLink();
                }
            }
            result.Dispose();
        }
    }

    /// <summary>
    /// Receives the terms answer and saves it at once, so an accepted dialog is not shown again on
    /// later launches. Acceptance continues into InitFacebookSDK. Refusal shows a notice whose
    /// button, through RetryToastTerms, reopens the dialog.
    /// </summary>
    private sealed class ToastTermsCallbackImpl : RENRELIAUtil.RENRELIAAlertViewWithToastTermsCB
    {
        private GamePlatform _gp;

        public ToastTermsCallbackImpl(GamePlatform gp)
        {
            _gp = gp;
        }

        public void onCheckResult(bool agreeTrueFalse)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Toast Terms Check " + agreeTrueFalse);
            SetAgreeToAstTermsKey(AGREE_TO_AST_KEY, agreeTrueFalse ? term_Y : term_N);

            if (agreeTrueFalse)
            {
                _gp.InitFacebookSDK();
            }
            else if (agreeTrueFalse == false)
            {
                MainManager.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(string.Empty,
                                                                                       GameDB.GetLocalizedString("TOAST_NOT_AGREE"),
                                                                                       true,
                                                                                       _gp.gameObject,
                                                                                       "RetryToastTerms",
                                                                                       UIWidget.Pivot.Center,
                                                                                       string.Empty,
                                                                                       string.Empty,
                                                                                       null,
                                                                                       false
                                                                                      );
            }
            AbstractSingleton<Logger>.Instance.DE_LOG("Check Finished " + agreeTrueFalse);
        }
    }

    /// <summary>
    /// Decides where and whether the game connects. A successful load reads the launching state:
    /// RUNNING and ERROR_INSPECTION_IN_PROGRESS count as available, and the other states set an
    /// error code. The GAME_WORLD address then sets the game server IP, port and patch data.
    /// Available states start the network, and the others call RENRELIALoginRetry(true, true)
    /// instead. A failed load shows a disconnect popup with its code and neither starts the network
    /// nor logs in.
    /// </summary>
    private sealed class ServicePropertiesCallbackImpl : RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB
    {
        public void OnServicePropertiesLoad(RENRELIAResult result)
        {
            Debug.Log("Service Callback " + result);

            if (result.IsSuccess())
            {
                RENRELIAServiceProperties.RENRELIALaunchingState state = RENRELIACore.GetInstance().GetServiceProperties().GetLaunchingState();
                AbstractSingleton<Logger>.Instance.DE_LOG("Launching Status = " + state);

                bool isAvailable = false;
                int errorCode = 0;

                switch (state)
                {
                    case RENRELIAServiceProperties.RENRELIALaunchingState.RUNNING:
                        {
                            isAvailable = true;
                            break;
                        }
                    case RENRELIAServiceProperties.RENRELIALaunchingState.ERROR_UNDER_CONSTRUCTION:
                        {
                            errorCode = -5;
                            break;
                        }
                    case RENRELIAServiceProperties.RENRELIALaunchingState.ERROR_INSPECTION_IN_PROGRESS:
                        {
                            isAvailable = true;
                            break;
                        }
                    case RENRELIAServiceProperties.RENRELIALaunchingState.ERROR_INSPECTION_FOR_GAME_VERSION_CHCECK:
                        {
                            errorCode = -4;
                            break;
                        }
                    case RENRELIAServiceProperties.RENRELIALaunchingState.ERROR_SERVICE_END:
                        {
                            errorCode = -5;
                            break;
                        }
                    case RENRELIAServiceProperties.RENRELIALaunchingState.ERROR_STOP_FOR_GAME_VERSION_CHECK:
                        {
                            errorCode = -4;
                            break;
                        }
                    case RENRELIAServiceProperties.RENRELIALaunchingState.ERROR_STOP_FOR_REFRESH_GAME:
                        {
                            errorCode = -5;
                            break;
                        }
                    case RENRELIAServiceProperties.RENRELIALaunchingState.ERROR_STOP_FOR_RESOURCE_VERSION_CHECK:
                        {
                            errorCode = -4;
                            break;
                        }
                    case RENRELIAServiceProperties.RENRELIALaunchingState.CLIENT_INVALID_LAUNCHING_STATE:
                        {
                            errorCode = (int)state;
                            break;
                        }
                    default:
                        {
                            errorCode = (int)state;
                            break;
                        }
                }

                // errorCode is used only for this log line; isAvailable alone chooses the step at
                // the end.
                if (errorCode != 0)
                {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR("Launching State Error!!!= " + state);
                }

                string serverAddress = RENRELIACore.GetInstance().GetServiceProperties().GetServerAddress(RENRELIAServiceProperties.RENRELIAServerName.GAME_WORLD);
                if (serverAddress != null)
                {
                    string[] serverData = null;
                    if (serverAddress.Contains("http://"))
                    {
                        serverData = serverAddress.Split(new char[] { '/' });
                    }
                    else
                    {
                        serverData = serverAddress.Split(new char[] { ':' });
                    }

                    if (serverData != null && serverData.Length >= 6)
                    {
                        Network.Instance.IP = serverData[4];
                        // int.Parse throws a FormatException on a non-numeric part, which ends
                        // this callback before the network is started.
                        Network.Instance.port = int.Parse(serverData[5]);

                        AbstractSingleton<Logger>.Instance.DE_LOG("Replaced Server IP: " + Network.Instance.IP + " Port: " + Network.Instance.port);

                        // Nine or more parts also carry patch data: index 6 is the base URL, index
                        // 7 the patch version and index 8 the source of the patch key, with an
                        // optional index 9 for the patch type. Example: base "B" with version 12
                        // gives patchURL "B/android12/". With six to eight parts, a fixed fallback
                        // version and URL are used and SetPatchType is not called.
                        if (serverData.Length >= 9)
                        {
                            AbstractSingleton<ResourceManager>.Instance.patchURL = serverData[6];
                            AbstractSingleton<ResourceManager>.Instance.patchURL += "/android";
                            AbstractSingleton<ResourceManager>.Instance.patchVersion = int.Parse(serverData[7]);
                            AbstractSingleton<ResourceManager>.Instance.patchURL = AbstractSingleton<ResourceManager>.Instance.patchURL + AbstractSingleton<ResourceManager>.Instance.patchVersion.ToString() + "/";
                            AbstractSingleton<ResourceManager>.Instance.patchKey = serverData[8].Laundry();

                            int patchType = 0;
                            if (serverData.Length >= 10)
                            {
                                patchType = int.Parse(serverData[9]);
                            }
                            AbstractSingleton<ResourceManager>.Instance.SetPatchType(patchType);
                            AbstractSingleton<Logger>.Instance.DE_LOG("Serv= " + AbstractSingleton<ResourceManager>.Instance.patchURL + "," + AbstractSingleton<ResourceManager>.Instance.patchVersion + "," + patchType);
                        }
                        else
                        {
                            AbstractSingleton<ResourceManager>.Instance.patchVersion = 2309;
                            AbstractSingleton<ResourceManager>.Instance.patchURL = "http://download.game.example/website/";
                            AbstractSingleton<ResourceManager>.Instance.patchURL = AbstractSingleton<ResourceManager>.Instance.patchURL + AbstractSingleton<ResourceManager>.Instance.patchVersion.ToString() + "/";
                        }
                    }
                }

                // A fast-patch build replaces any address read above with a fixed one.
                if (Definitions.IsFastPatch())
                {
                    Network.Instance.IP = "203.0.113.129";
                    Network.Instance.port = 9090;
                }

                AbstractSingleton<Logger>.Instance.DE_LOG("ST switch before instance IP " + serverAddress);

                if (isAvailable)
                {
                    MainManager.Instance.InitNetwork();
                }
                else
                {
                    MainManager.Instance.platform.RENRELIALoginRetry(true, true);
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Service Error= " + result + " Code: " + result.GetCode());
                CommonGUIControl commonGUIControl = MainManager.Instance.GetCommonGUIControl();
                commonGUIControl.ShowMessagePopupForJustText(string.Empty,
                                                             GameDB.GetLocalizedString("NET_DISCONNECTED") + " (" + result.GetCode() + ")",
                                                             true,
                                                             null, null, UIWidget.Pivot.Center,
                                                             string.Empty, string.Empty, null, false);
            }
        }
    }

    /// <summary>
    /// Both answers rely on reloginAccountType still holding the type from the first request, and
    /// both paths pass isForce, so the in-progress guard in RequestAccountLink does not block them.
    /// </summary>
    private void AskForRENRELIAReMapping(bool result)
    {
        MainManager.Instance.GetCommonGUIControl().SetLoadingProgress(string.Empty);

        // Yes logs out the current member, then re-links through RENRELIAMappingAfterLogOut. No
        // re-requests the link with force on the current member.
        if (result)
        {
            CallbackHandler cb = new CallbackHandler(gameObject, "RENRELIAMappingAfterLogOut");
            AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALogout intialState= " + RENRELIACore.GetInstance().GetState());
            RENRELIACore.GetInstance().Logout(new ExitCallbackImpl(this, cb));
        }
        else
        {
            bool isRequested = RequestAccountLink(reloginAccountType, true, null);
        }
    }

    /// <summary>
    /// data is the bool sent by ExitCallbackImpl. After a successful logout, the network is
    /// restarted and the link is requested again with force; since MemberNo is now null, it takes
    /// the mapping path. A failed logout cancels the link in the settings UI.
    /// </summary>
    private void RENRELIAMappingAfterLogOut(System.Object data)
    {
        bool isSuccess = (bool)data;
        AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALogout systemState= " + RENRELIACore.GetInstance().GetState());
        AbstractSingleton<Logger>.Instance.DE_LOG(" isSuccess=" + isSuccess);

        if (isSuccess)
        {
            Network.Instance.Restart(true, true);
            bool isRequested = RequestAccountLink(reloginAccountType, true, null);
        }
        else
        {
            AbstractGlobalInstance<SettingUIControl>.GetGlobalInstance().CancelAccountLink();
        }
    }

    /// <summary>
    /// Reports only FACEBOOK or GOOGLE. A guest login, GOOGLE_NO_WRAPPER or a missing core instance
    /// all give NONE, unlike ToAccountType, which keeps GUEST. This is the type sent to the game
    /// server at login and after mapping.
    /// </summary>
    public AccountType GetCurrentLoginType()
    {
        if ((int)platform == (int)PlatformType.NHN)
        {
            if (RENRELIACore.GetInstance() == null) return AccountType.NONE;

            RENRELIACore.RENRELIALoginType loginType = RENRELIACore.GetInstance().GetLoginType();
            switch (loginType)
            {
                case RENRELIACore.RENRELIALoginType.FACEBOOK:
                    return AccountType.FACEBOOK;
                case RENRELIACore.RENRELIALoginType.GOOGLE:
                    return AccountType.GOOGLE;
                default:
                    return AccountType.NONE;
            }
        }
        return AccountType.NONE;
    }

	/// <summary>
	/// Only a resume does anything, and only when the core reports a login and a member number is
	/// held. It then runs the re-login that reports only network errors; pausing just logs.
	/// </summary>
	private void OnApplicationPause (bool isPause)
	{
		bool isResume = (isPause == false);
		if ((int)platform == (int)PlatformType.NHN)
		{
			AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALogin OnApplicationPause=" + isResume);
			if (isResume)
			{
				if (RENRELIACore.GetInstance() != null &&
					RENRELIACore.IsLoggedIn &&
					string.IsNullOrEmpty (MemberNo) == false)
				{
					AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALogin OnApplicationPause=" + isResume + " reTry State= " + RENRELIACore.GetInstance().GetState());
					RENRELIALoginRetry(false, true);
				}
			}
            AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALogin OnApplicationPause End");
		}
	}

    /// <summary>
    /// Rebuilds the price table from scratch and registers each display price with GameDB under its
    /// product ID; a repeated product ID keeps the later entry. The pending GetProductInfos handler
    /// then fires with true.
    /// </summary>
    public void GetProductInfosResult(List<MyStoreProductInfo> productInfos)
    {
        dicStoreProductInfo = new Dictionary<string, MyStoreProductInfo>();
        foreach (MyStoreProductInfo productInfo in productInfos) 
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("productID: " + productInfo.productID + ", priceText: " + productInfo.priceText + ", priceForLog: " + productInfo.priceForLog + ", currencyForLog: " + productInfo.currencyForLog);
            
            AbstractSingleton<GameDB>.Instance.RegistLocalizedPriceString(productInfo.productID, productInfo.priceText);
            
            dicStoreProductInfo[productInfo.productID] = productInfo;
        }

        CallbackForGetProductInfos();
    }
    public void CallbackForGetProductInfos()
    {
        if (getProductInfosCB != null)
        {
            getProductInfosCB.Callback(true);
        }
        getProductInfosCB = null;
    }

    /// <summary>
    /// On PlatformType.NHN, prices are reused for 180 seconds of MainManager time. Example: with
    /// the last request at 100, a call at 250 sees a gap of 150 and answers at once through the
    /// handler, while a call at 300 sends a new request. useForceUpdate zeroes the timestamp so
    /// that call always requests. Other platforms register three fixed prices and answer at once.
    /// </summary>
    public void GetProductInfos(bool useForceUpdate = false, CallbackHandler cb = null)
    {
        getProductInfosCB = cb;

        if ((int)platform == (int)PlatformType.NHN)
        {
            if (useForceUpdate)
            {
                iLastGetPriceTime = 0f;
            }

            if (iLastGetPriceTime > 0f && (MainManager.Instance.GetTime() - iLastGetPriceTime) < 180f)
            {
                CallbackForGetProductInfos();
                return;
            }

            // The timestamp is set before the request goes out, so the 180-second window starts
            // whether or not the request later succeeds.
            iLastGetPriceTime = MainManager.Instance.GetTime();
            RENRELIAPayment.requestProductInfos(new erdLoadProductInfos(this));
        }
        else
        {
            AbstractSingleton<GameDB>.Instance.RegistLocalizedPriceString("101", "$1");
            AbstractSingleton<GameDB>.Instance.RegistLocalizedPriceString("102", "$5");
            AbstractSingleton<GameDB>.Instance.RegistLocalizedPriceString("104", "$99");
            
            CallbackForGetProductInfos();
        }
    }

    /// <summary>
    /// Empties both friend indexes; called before a new friend list is stored, so friends missing
    /// from the new list are dropped.
    /// </summary>
    public void ClearFriendInfo()
    {
        myFriendInfoByID.Clear();
        myFriendInfoBySNO.Clear();
    }
    /// <summary>
    /// Indexes by social ID only; the member-number index is filled later by SetFriendSno. A
    /// repeated social ID overwrites the earlier entry.
    /// </summary>
    public void SetFriendInfo(MyFriendInfo myInfo)
    {
        myFriendInfoByID[myInfo.socialID] = myInfo;
    }

    /// <summary>
    /// Links a member number to a loaded friend by filling sno on the shared object and adding it
    /// to the member-number index. Social IDs not in the loaded list are only logged.
    /// </summary>
    public void SetFriendSno(string socialID, long sno)
    {
        MyFriendInfo myInfo;
        if (myFriendInfoByID.TryGetValue(socialID, out myInfo))
        {
            myInfo.sno = sno;
            myFriendInfoBySNO[myInfo.sno] = myInfo;
            if (Logger.ENABLE_LOG)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("FFFF: " + socialID + " <=> " + myInfo.sno);
            }
        }
        else
        {
            if (Logger.ENABLE_LOG)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Friend SocialID Not Found: " + socialID + ".");
            }
        }
    }

    /// <summary>
    /// 0 is the sno of a friend whose member number never arrived, so it returns null before any
    /// lookup.
    /// </summary>
    public MyFriendInfo GetFriendInfo(long sno)
    {
        if (sno == 0L) return null;

        MyFriendInfo myFriendInfo;
        if (myFriendInfoBySNO.TryGetValue(sno, out myFriendInfo)) 
        {
            return myFriendInfo;
        }
        return null;
    }
    /// <summary>
    /// Returns the member numbers of loaded friends that are absent from the game server's friend
    /// list, compared by GetFriendAppId with zeros skipped. Example: loaded friends 11 and 12
    /// against server friends with app IDs 12 and 0 give a list holding only 11. A null server list
    /// makes every loaded friend count.
    /// </summary>
    public List<long> GetUnusedFriendList()
    {
        Dictionary<long, CommonFriend> friendListAPI = Network.Instance.GetFriendList();

        Dictionary<long, CommonFriend> serverFriendListBySNO = new Dictionary<long, CommonFriend>();
        if (friendListAPI != null)
        {
            foreach (KeyValuePair<long, CommonFriend> kvp in friendListAPI) 
            {
                long sno = kvp.Value.GetFriendAppId();
                if (sno != 0) 
                {
                    serverFriendListBySNO[sno] = kvp.Value;
                }
            }
        }
        List<long> unusedFriendList = new List<long>();

        foreach (KeyValuePair<long, MyFriendInfo> kvp in myFriendInfoBySNO)
        {
            if (!serverFriendListBySNO.ContainsKey(kvp.Key))
            {
                unusedFriendList.Add(kvp.Value.sno);
            }
        }
        return unusedFriendList;
    }

    /// <summary>
    /// Loads friends only for a Facebook login; any other login type releases the busy flag at
    /// once. A call while a load is pending is logged and dropped, not queued.
    /// </summary>
    public void GetFriendList()
    {
        if (!isProcLoadFriends)
        {
            isProcLoadFriends = true;

            AccountType reqType = GetCurrentLoginType();
            if (reqType == AccountType.FACEBOOK)
            {
                RENRELIASocial.LoadFriends(RENRELIASocial.GlobalIdp.FACEBOOK, RENRELIASocial.ConstantFriendsUserState.ALREADY, RENRELIASocial.ConstantFriendsAppInstalled.EITHER, new RENRELIALoadFriendsCBImpl(this));
            }
            else
            {
                isProcLoadFriends = false;
            }
        }
        else
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("GetFriendList is already in progress.");
        }
    }

    public void SocialLoadFriendsEnd()
    {
        isProcLoadFriends = false;
    }

    /// <summary>
    /// Asks the platform for pending item deliveries; this runs after login and after a successful
    /// store purchase. The reply arrives in RENRELIARequestItemDeliveryImpl, and calls made while
    /// one request is pending are dropped.
    /// </summary>
    public void CheckAndApplyCouponFromLogin()
    {
        if (!isProcItemDelivery)
        {
            isProcItemDelivery = true;
            RENRELIAItemDelivery.RequestItemDelivery(new RENRELIARequestItemDeliveryImpl(this));
        }
        else
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("CheckAndApplyCoupon is already in progress.");
        }
    }

    public void FinishItemDelivery()
    {
        isProcItemDelivery = false;
    }


    /// <summary>
    /// Starts a store purchase. cb gets its result through PurchaseCallback only after the item
    /// delivery and the game server confirm it, or when the purchase fails. Only a non-null cb
    /// marks the purchase as in progress, so a call with no handler is never refused and blocks no
    /// later call. Other platforms only log, yet still return true.
    /// </summary>
    public bool Purchase(string productId, CallbackHandler cb = null)
    {
        if (_purchase_callback != null)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("Purchase is already in progress.");
            return false;
        }

        _purchase_callback = null;

        if ((int)platform == (int)PlatformType.NHN)
        {
            _purchase_callback = cb;


            bool isSuccess = RENRELIAPayment.Purchase(productId, new erdPurchaseCB(this));

        }
        else
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Purchase Simulation= " + productId);
        }
        return true;
    }

    /// <summary>
    /// Hands the result to the pending purchase handler once and clears it. A delivery result with
    /// no purchase pending, such as one found at login, only gets logged.
    /// </summary>
    private void PurchaseCallback(RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult result)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("Purchase Callback= " + result.result + " _purchase_callback=" + _purchase_callback);

        if (_purchase_callback != null)
        {
            _purchase_callback.Callback(result);
        }
        _purchase_callback = null;
    }

    #region ReceiveCoupon
    /// <summary>
    /// Sends newly seen delivered items to the game server. Sequences already in transactionSet are
    /// skipped, so a delivery reported twice before the server answers is sent once; when every
    /// sequence is already pending, nothing is sent. The full list, skipped items included, is kept
    /// in itemInfoList for purchase logging.
    /// </summary>
    public void HandleCouponGoods(long transactionId, List<RENRELIAItemDelivery.RENRELIAItemInfo> itemInfo, string receipt)
    {
        List<long> sequences = new List<long>();
        foreach (RENRELIAItemDelivery.RENRELIAItemInfo info in itemInfo)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Item Info= " + info.ToString());
            long seq = info.GetItemSequence();
            if (!transactionSet.ContainsKey(seq))
            {
                sequences.Add(seq);
                transactionSet[seq] = false;
            }
        }

        if (sequences.Count > 0)
        {
            itemInfoList = itemInfo;
            Network.Instance.SendRENRELIAPayment(transactionId, sequences, receipt, new CallbackHandler(gameObject, "NetworkPurchaseResult"));
        }
        else
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("Unable to handle coupon goods!!!.");
        }
    }

    /// <summary>
    /// Game server reply for delivered items. transactionSet is cleared whatever the outcome, so
    /// sequences from a failed reply can be sent again on the next delivery check. On success the
    /// platform delivery is marked finished and the purchase handler gets the result. The purchase
    /// is then logged at once if prices are loaded, or after a forced price reload if they are not.
    /// </summary>
    private void NetworkPurchaseResult(System.Object data)
    {
        RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult result = (RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult)data;
        AbstractSingleton<Logger>.Instance.DE_LOG("Network Purchase Result= " + result.result);

        transactionSet.Clear();

        if (result.result == (int)RENRELIAPaymentGemCommand.RENRELIAPurchaseResultCode.SUCCESS)
        {
            bool isFinished = RENRELIAItemDelivery.FinishItemDelivery(result.transactionId, result.sequences);

            PurchaseCallback(result);

            recentTransactionId = result.transactionId;
            // GetItemInfoListForIAPs logs and returns true only when both itemInfoList and
            // dicStoreProductInfo are set; the reload is requested only when the price table is
            // the missing part.
            if (GetItemInfoListForIAPs() == false && dicStoreProductInfo == null)
            {
                GetProductInfos(true, new CallbackHandler(gameObject, "GetProductInfosForLogPurchase", true));
            }
        }
        else
        {
            NetworkCouponPurchaseResultFail(result.result);
        }

    }   // End of NetworkPurchaseResult

    private void GetProductInfosForLogPurchase(System.Object data)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("All called : GetProductInfo Result");
        bool isLogged = GetItemInfoListForIAPs();
    }

    /// <summary>
    /// Logs each delivered item that has a known price to UpsightControl, MainManager and the
    /// Facebook purchase event, using the platform price and currency. Items with no price entry
    /// are logged as billing errors. Returns false, logging nothing, when the item list or the
    /// price table is missing.
    /// </summary>
    private bool GetItemInfoListForIAPs()
    {
        if (itemInfoList != null && dicStoreProductInfo != null) 
        {
            foreach (RENRELIAItemDelivery.RENRELIAItemInfo info in itemInfoList) 
            {
                MyStoreProductInfo storeProductInfo;
				if (dicStoreProductInfo.TryGetValue(info.GetItemId(), out storeProductInfo))
                {
					AbstractSingleton<Logger>.Instance.DE_LOG("ConsumeCount===" + info.GetItemId());
                    UpsightControl.ContentOnConsume(info.GetItemId(), storeProductInfo.priceForLog, recentTransactionId.ToString());
                    AbstractSingleton<MainManager>.Instance.OnPurchaseByIAP(storeProductInfo.priceForLog, info.GetItemId());

                    GameDB.SShopData shopData;
					bool hasShopData = AbstractSingleton<GameDB>.Instance.GetShopDataForRENRELIA(info.GetItemId(), out shopData);
					UpsightControl.ContentOnPurchase( info.GetItemId(), shopData.GetItemValue(true));
                    FB.AppEvents.LogPurchase((float)storeProductInfo.priceForLog, storeProductInfo.currencyForLog);
                }
                else 
                {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR("Billing Error for IAP Price<ProductId not found> - productID: " + info.GetItemId());
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports a failed or cancelled purchase to the pending handler with a result built from the
    /// code alone.
    /// </summary>
    public void NetworkCouponPurchaseResultFail(int result)
    {
        PurchaseCallback(new RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult(result, null, 0, null));
        AbstractSingleton<Logger>.Instance.LOG_ERROR("Network Purchase Error= " + result);

    }   // End of NetworkCouponPurchaseResultFail
    #endregion

    /// <summary>
    /// First step of the price load. It collects the product IDs from the platform's list, indexes
    /// each platform entry by ID, and asks Google in-app billing for the store prices of those IDs.
    /// A failed or null list ends the load here, without reaching GetProductInfosResult.
    /// </summary>
    private sealed class erdLoadProductInfos : RENRELIAPayment.RENRELIAProductInfosCB
    {
        private GamePlatform _gp;

        public erdLoadProductInfos(GamePlatform gp)
        {
            _gp = gp;
        }

        public void onProductInfos(List<RENRELIAPaymentProductInfo> productInfos, RENRELIAResult result)
        {
            if (result.IsSuccess())
            {
                if (productInfos != null)
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("##### Load Store InAppPurchase Item from NHN PlatForm <RENRELIAPaymentProductInfo> Data Count = " + productInfos.Count);

                    List<string> purchaseProuducts = new List<string>();
                    Dictionary<string, RENRELIAPaymentProductInfo> hPInfos = new Dictionary<string, RENRELIAPaymentProductInfo>();

                    foreach (RENRELIAPaymentProductInfo item in productInfos)
                    {
                        purchaseProuducts.Add(item.GetProductID());
                        hPInfos[item.GetProductID()] = item;
                    }
                    RENRELIAPayment.requestGoogleIabProductInfos(purchaseProuducts, new erdLoadGoogleIabProductInfos(_gp, hPInfos));
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Fail Load Store InAppPurchase Item from NHN PlatForm <RENRELIAPaymentProductInfo> Data ResultCode:" + result.GetCode() );
            }
        }
    }

    /// <summary>
    /// Second step: joins each store price to its platform entry by product ID. The display text is
    /// the currency code, a space and the price, so code "USD" with price "0.99" gives "USD 0.99".
    /// Store products without a platform entry are skipped, and the joined list goes to
    /// GetProductInfosResult.
    /// </summary>
    private sealed class erdLoadGoogleIabProductInfos : RENRELIAPayment.RENRELIAGoogleProductInfoCB
    {
        private GamePlatform _gp;
        Dictionary<string, RENRELIAPaymentProductInfo> dicRenreliaPaymentProductInfo;
        public erdLoadGoogleIabProductInfos(GamePlatform gp, Dictionary<string, RENRELIAPaymentProductInfo> hPInfos)
        {
            _gp = gp;
            dicRenreliaPaymentProductInfo = hPInfos;

        }
        public void onProductInfos(List<GoogleProductInfo> googleProductInfoList)
        {
            // Get the Real Price data : string to show through the Google Iab platform 
            if (googleProductInfoList != null)
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("##### Load Store InAppPurchase Item Price from Google Iab Server <GoogleProductInfo> Data Count = " + googleProductInfoList.Count);

                List<MyStoreProductInfo> productInfos = new List<MyStoreProductInfo>();
                foreach (GoogleProductInfo gInfo in googleProductInfoList)
                {
                    RENRELIAPaymentProductInfo renreliaInfo;
                    if (!dicRenreliaPaymentProductInfo.TryGetValue(gInfo.mProductId, out renreliaInfo))
                    {
                        AbstractSingleton<Logger>.Instance.DE_LOG("##### not found productID at RENRELIAPaymentProductInfo" + gInfo.mProductId);
                        continue;
                    }
                    productInfos.Add(new GamePlatform.MyStoreProductInfo(gInfo.mProductId, gInfo.mCurrencyCode + " " + gInfo.mPrice, renreliaInfo.GetPrice(), renreliaInfo.GetCurrency()));
                }
                _gp.GetProductInfosResult(productInfos);
            }
        }
    }   // End Of erdLoadGoogleIabProductInfos

    /// <summary>
    /// Result of the store purchase. Success does not finish the purchase here: it checks pending
    /// item deliveries, and the handler learns the outcome from NetworkPurchaseResult. A user
    /// cancel maps to USER_CANCELED and any other failure to FAIL_PAYMENT.
    /// </summary>
    private sealed class erdPurchaseCB : RENRELIAPayment.RENRELIAPurchaseCB
    {
        private GamePlatform _gp;

        public erdPurchaseCB(GamePlatform gp)
        {
            _gp = gp;
        }

        public void OnPurchase(RENRELIAResult result)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG(" erdPurchaseCB ");
            AbstractSingleton<Logger>.Instance.DE_LOG(result.ToString());

            if (result == null)
                return;

            if (result.IsSuccess())
            {
                AbstractSingleton<Logger>.Instance.DE_LOG(" results ");
                if (_gp != null) _gp.CheckAndApplyCouponFromLogin();

            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG(" resultf ");
                if (_gp != null)
                {

                    if (result.GetCode() == (int)RENRELIAPaymentGemCommand.RENRELIAPurchaseResultCode.USER_CANCELED)
                    {
                        _gp.NetworkCouponPurchaseResultFail((int)RENRELIAPaymentGemCommand.RENRELIAPurchaseResultCode.USER_CANCELED);
                    }
                    else
                    {
                        _gp.NetworkCouponPurchaseResultFail((int)RENRELIAPaymentGemCommand.RENRELIAPurchaseResultCode.FAIL_PAYMENT);   // Purchase Fail Callback
                    }
                }
            }
            result.Dispose();
            AbstractSingleton<Logger>.Instance.DE_LOG(" erdPurchaseCB END");

        }

    }   // End of erdPurchaseCB

    /// <summary>
    /// Reply with the friend list. On success the indexes are rebuilt from it and the member
    /// numbers of the listed social IDs are requested; the busy flag stays set until that query
    /// answers. On failure the flag is released at once.
    /// </summary>
    private sealed class RENRELIALoadFriendsCBImpl : RENRELIASocial.RENRELIALoadFriendsCB
    {
        private GamePlatform _gp;

        public RENRELIALoadFriendsCBImpl(GamePlatform gp)
        {
            _gp = gp;
        }

        public void onCompletion(List<SocialFriendProfile> friendProfileList, RENRELIAResult result)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALoadFriends");
            if (result.IsSuccess())
            {
                if (_gp != null)
                {
                    _gp.ClearFriendInfo();
                    List<string> socialIDList = new List<string>();
                    for (int i = 0; i < friendProfileList.Count; i++)
                    {
                        string socialID = friendProfileList[i].GetSocialId ();
                        _gp.SetFriendInfo(new MyFriendInfo(socialID, friendProfileList[i].GetSocialNickname(), friendProfileList[i].GetSocialPhotoUrl()));

						socialIDList.Add(socialID);
						if(Logger.ENABLE_LOG)
						{
							AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALoadFriends Idx=" + i + ", SocialId=" + socialID + ", SocialNickname=" + friendProfileList[i].GetSocialNickname() + ", SocialPhotoUrl" + friendProfileList[i].GetSocialPhotoUrl());   
						}
                    }
                    
                    RENRELIASocial.QueryRENRELIAMemberNos(socialIDList, new RENRELIAQueryRENRELIAMemberNosCBImpl(_gp));
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIALoadFriends Fail= " + result.ToString());

                if (_gp != null)
                {
                    _gp.SocialLoadFriendsEnd();
                }
            }
        }

    }

    /// <summary>
    /// Releases the friend-load busy flag first, whatever the outcome, then links each returned
    /// member number to its friend by social ID.
    /// </summary>
    public class RENRELIAQueryRENRELIAMemberNosCBImpl : RENRELIASocial.RENRELIAQueryRENRELIAMemberNosCB
    {
        private GamePlatform _gp;

        public RENRELIAQueryRENRELIAMemberNosCBImpl(GamePlatform gp)
        {
            _gp = gp;
        }

        public void onRENRELIAMemberNosReceive(Dictionary<string, long> memberNoMap, RENRELIAResult result)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIAQueryRENRELIAMemberNos");
            _gp.SocialLoadFriendsEnd();

            if (result.IsSuccess())
            {
                foreach (KeyValuePair<string, long> kvp in memberNoMap)
                {
                    _gp.SetFriendSno(kvp.Key, kvp.Value);
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIAQueryRENRELIAMemberNos Fail= " + result.ToString());
            }
        }

    }

    /// <summary>
    /// Reply to the delivery request. The busy flag is released before the result is examined, so a
    /// new check may start while the items found here are still on their way to the game server;
    /// transactionSet keeps them from being sent twice. A success with items hands them to
    /// HandleCouponGoods, and an empty list or a failure is only logged.
    /// </summary>
    private sealed class RENRELIARequestItemDeliveryImpl : RENRELIAItemDelivery.RENRELIARequestItemDeliveryCB
    {
        private GamePlatform _gp;

        public RENRELIARequestItemDeliveryImpl(GamePlatform gp)
        {
            _gp = gp;
        }

        public void OnRequestItemDelivery(RENRELIAResult result, long transactionId, List<RENRELIAItemDelivery.RENRELIAItemInfo> itemInfoList, string receipt)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIARequestItemDelivery");
            AbstractSingleton<Logger>.Instance.DE_LOG(result.ToString());

            if (_gp != null)
            {
                _gp.FinishItemDelivery();
            }

            if (result.IsSuccess())
            {
                if (itemInfoList.Count > 0)
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("ItemCount = " + itemInfoList.Count + " TransactionId = " + transactionId + " receipt = " + receipt);

                    if (_gp != null)
                    {
                        _gp.HandleCouponGoods(transactionId, itemInfoList, receipt);
                    }
                }
                else
                {
                    AbstractSingleton<Logger>.Instance.DE_LOG("Not Exist Coupon");
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("USER_INACTIVE: " + result + " code: " + result.GetCode());
            }
            result.Dispose();
            AbstractSingleton<Logger>.Instance.DE_LOG("RENRELIARequestItemDelivery end");
        }

    }

    /// <summary>
    /// Opens the platform's notice page on PlatformType.NHN; nothing happens on other platforms.
    /// </summary>
    public void LaunchGoogleMarket()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("LaunchGoogleMarket");
        if ((int)platform == (int)PlatformType.NHN)
        {
            RENRELIAUiUri uri = RENRELIAUiFactory.GetUiUri(RENRELIAUiUri.RENRELIAUiUriAction.SUPPORTS_NOTICE);
            bool ispossible = RENRELIAUiLauncher.GetInstance().Launch(uri);
        }
    }

    /// <summary>
    /// Acts only while coupons are active. For language 0 with cafeURLKR set, that URL opens
    /// through Application.OpenURL and the method ends. Otherwise, on PlatformType.NHN, the
    /// platform's browser view opens a fixed address with its header shown.
    /// </summary>
    public void LaunchGoogleMarketCafe()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("LaunchGoogleMarketCafe");
        if (MainManager.Instance.couponActive)
        {
            if (GameDB.lang == 0) // 0 : KOREAN
            {
                if (!string.IsNullOrEmpty(AbstractSingleton<GameDB>.Instance.GetOtherData().cafeURLKR))
                {
                    Application.OpenURL(AbstractSingleton<GameDB>.Instance.GetOtherData().cafeURLKR);
                    return;
                }
            }
            if ((int)platform == (int)PlatformType.NHN)
            {
                RENRELIAUiUri uri = RENRELIAUiFactory.GetUiUri("RENRELIAUi://brow");
                uri.SetParameter("header", "true");
                uri.SetParameter("url", "http://m.cafe.naver.com/hspcafe?m=read2&cafe_id=113213&art_id=220");
                RENRELIAUiLauncher.GetInstance().Launch(uri);
            }
        }
    }

    /// <summary>
    /// Opens the platform's web browser view, only on PlatformType.NHN with coupons active.
    /// </summary>
    public void LinkToEvent()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("LinkToEvent");
        if ((int)platform == (int)PlatformType.NHN)
        {
            if (MainManager.Instance.couponActive)
            {
                RENRELIAUiUri uri = RENRELIAUiFactory.GetUiUri("RENRELIAUi://WebBrowser");
                RENRELIAUiLauncher.GetInstance().Launch(uri);
            }
        }
    }

    #region MyIDNick
    public Dictionary<long, string> GetSnoToSocialId()
    {
        return snoToSocialId;
    }
    /// <summary>
    /// Makes sure snoToSocialId has an entry for each requested member number, then passes the
    /// whole dictionary to cb. Outside PlatformType.NHN, entries are filled locally: one whose
    /// index in the list is a multiple of 50 gets string.Empty, and the rest get
    /// Definitions.EMPTY_DOT_SYMBOL. So in a list of 120 new numbers, indexes 0, 50 and 100 get
    /// empty strings. On PlatformType.NHN only the numbers still missing are queued for a
    /// profile-image request.
    /// </summary>
    public void GetSocialIdOfFriends(List<long> missingMemberNos, CallbackHandler cb)
    {
        if ((int)platform != (int)PlatformType.NHN)
        {
            int mod = 0;
            while (mod < missingMemberNos.Count)
            {
                if (!snoToSocialId.ContainsKey(missingMemberNos[mod]))
                {
                    if (mod % 50 == 0)
                    {
                        snoToSocialId[missingMemberNos[mod]] = string.Empty;
                    }
                    else
                    {
                        snoToSocialId[missingMemberNos[mod]] = Definitions.EMPTY_DOT_SYMBOL;
                    }
                }
                mod += 1;
            }
            if (cb != null)
            {
                cb.Callback(snoToSocialId);
            }
            return;
        }

        if (missingMemberNos == null) return;

        List<long> sendRequest = new List<long>();
        for (int i = 0; i < missingMemberNos.Count; i++)
        {
            if (!snoToSocialId.ContainsKey(missingMemberNos[i]))
            {
                sendRequest.Add(missingMemberNos[i]);
            }
        }
        // When every number is already known, cb runs at once with the cached dictionary and
        // nothing is queued.
        if (sendRequest.Count == 0)
        {
            if (cb != null)
            {
                cb.Callback(snoToSocialId);
            }
            return;
        }
        else
        {
            requestQueue.Add( new ProfileImageRequestMessage(sendRequest, cb) );
        }
        // Only one request is out at a time. A new batch waits in requestQueue until DelRequest
        // starts it when the current reply arrives.
        if (isRequestQueueProcessing) return;

        DelRequest();
    }

    /// <summary>
    /// Clears the busy flag and starts the oldest queued request, if any. It runs to start the
    /// queue and from each reply, success or failure, so the queue keeps moving after an error. A
    /// batch holds numbers that were missing when it was queued, so two batches may ask for the
    /// same number.
    /// </summary>
    public void DelRequest()
    {
        isRequestQueueProcessing = false;
        if (requestQueue.Count > 0)
        {
            ProfileImageRequestMessage requestMessage = requestQueue[0];
            requestQueue.RemoveAt(0);
            isRequestQueueProcessing = true;
            RENRELIAProfile.RequestProfileImageUrls(requestMessage.IDList, false,   // Last Boolean Param Is Not Applied Currently
                                               new RENRELIARequestProileImageUrlsCBImpl(this, requestMessage.IDList, snoToSocialId, requestMessage.handler)
                                              );
        }
    }

    /// <summary>
    /// Stores the returned strings into the shared snoToSocialId by position: the n-th URL belongs
    /// to the n-th requested member number. Example: three numbers with two URLs back store only
    /// the first two. The handler runs only on success.
    /// </summary>
    private sealed class RENRELIARequestProileImageUrlsCBImpl : RENRELIAProfile.RENRELIARequestProileImageUrlsCB
    {
        private GamePlatform _gp;
        private List<long> IDList;
        private Dictionary<long, string> snoToSocialId;
        private CallbackHandler handler;
        public RENRELIARequestProileImageUrlsCBImpl(GamePlatform gp, List<long> IDList, Dictionary<long, string> snoToSocialId, CallbackHandler handler)
        {
            _gp = gp;
            this.IDList = IDList;
            this.snoToSocialId = snoToSocialId;
            this.handler = handler;
        }
        
        public void OnProfileImageUrlsReceive(List<string> imageUrls, RENRELIAResult result)
        {
            if (result.IsSuccess())
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Load Profile IDList.Count : " + IDList.Count + ", result imageUrls.Count : " + imageUrls.Count);

                for (int Idx = 0; Idx < IDList.Count; Idx++)
                {
                    if (imageUrls.Count > Idx)
                    {
                        AbstractSingleton<Logger>.Instance.DE_LOG("SocialIdOfFrnds ID: " + IDList[Idx] + ", url= " + imageUrls[Idx]);

                        snoToSocialId[IDList[Idx]] = imageUrls[Idx];
                    }
                }

                if (handler != null)
                {
                    handler.Callback(snoToSocialId);
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("RENRELIARequestProile Fail= " + result);
            }
            result.Dispose();

            if (_gp != null) _gp.DelRequest();
        }

    }   // End of RENRELIARequestProileImageUrlsCBImpl

    /// <summary>
    /// One queued profile-image request: the member numbers to fetch and the handler to call with
    /// the dictionary.
    /// </summary>
    private sealed class ProfileImageRequestMessage
    {
        public List<long> IDList;
        public CallbackHandler handler;

        public ProfileImageRequestMessage(List<long> IDList, CallbackHandler handler)
        {
            this.IDList = IDList;
            this.handler = handler;
        }
    }   // End of ProfileImageRequestMessage
    #endregion

    // The market rules this build runs under (none unless set), and the hidden public mode that the
    // lobby's monitor tap turns on.
    public eRegulation regulation = eRegulation.NONE;
    public bool publicMode = false;

    public eRegulation GetRegulation()
    {
        return regulation;
    }

    /// <summary>
    /// Turns the mode on for the rest of the session; nothing in this class turns it off.
    /// </summary>
    public void OnPublicMode()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("OnPublicMode");
        publicMode = true;
    }

    /// <summary>The privacy policy page of the platform, as the notice page is shown.</summary>
    public void ShowPrivacyDescription()
    {
        // As in LaunchGoogleMarket, nothing happens outside PlatformType.NHN, and the result of
        // Launch is not used.
        AbstractSingleton<Logger>.Instance.DE_LOG("ShowPrivacyDescription");
        if ((int)platform == (int)PlatformType.NHN)
        {
            RENRELIAUiUri uri = RENRELIAUiFactory.GetUiUri(RENRELIAUiUri.RENRELIAUiUriAction.SUPPORTS_TERMS_PRIVACY);
            bool ispossible = RENRELIAUiLauncher.GetInstance().Launch(uri);
        }
    }
}
