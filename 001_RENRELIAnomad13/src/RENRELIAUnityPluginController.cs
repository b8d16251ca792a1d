using UnityEngine;
using EVDANO.Renrelia;

/// <summary>
/// Unity clas that setting for using RENRELIA plugin.
/// Must use this class for RENRELIA plugin.
/// </summary>
///
public class RENRELIAUnityPluginController : MonoBehaviour 
{	// ---- variables ----

    /// <summary>
    /// Set game No
    /// </summary>
    public int gameNo;
	/// <summary>
	/// launching zone
	/// </summary>
	public RENRELIALaunchingZoneType	launchingZone;
	
    /// <summary>
    /// Set game ID
    /// </summary>
    public string gameId = "GAME_ID";

    /// <summary>
    /// Set game version
    /// </summary>
    public string gameVersion = "1.0.0";

    /// <summary>
    /// Select log level (Default : LOW)
    /// </summary>
    public RENRELIALogLevelType logLevel = RENRELIALogLevelType.LOW;
	
    /// <summary>
    /// Use SDK UI for version check (Default : true)
    /// </summary>
    public bool useUiForVersionCheck = true;

    /// <summary>
    /// Use SDK UI for welcome message (Default : true)
    /// </summary>
    public bool useUiForWelcomeMessage = true;

    /// <summary>
    /// Use SDK UI for warnig maintenance message(Default : true)
    /// </summary>
    public bool useUiForMaintenance = true;
    
	//---- functions ----
	
	void Awake ()
    {
        // Keeps this object alive across scene loads, so the name handed to the plugin below keeps
        // pointing at a live object.
        DontDestroyOnLoad(gameObject);
        // The plugin is given this GameObject's name, so renaming the object after Awake leaves
        // the plugin holding the old name.
        RENRELIAUnityPlugin.ObjectName = name;
        // All settings are copied once in Awake, and later changes to these inspector fields are
        // not passed on.
        RENRELIAUnityPlugin.GameNo = gameNo;
		RENRELIAUnityPlugin.GameId = gameId;
        RENRELIAUnityPlugin.GameVersion = gameVersion;
		RENRELIAUnityPlugin.LaunchingZone = launchingZone;
        RENRELIAUnityPlugin.LogLevel = logLevel;
        RENRELIAUnityPlugin.UseUiForVersionCheck = useUiForVersionCheck;
        RENRELIAUnityPlugin.UseUiForWelcomeMessage = useUiForWelcomeMessage;
        RENRELIAUnityPlugin.UseUiForMaintenance = useUiForMaintenance;
        // The callback manager is added to this same object, so it shares the name given to the
        // plugin above.
        gameObject.AddComponent<RENRELIACallbackManager>();
	}
	
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    #region C Function

    /// <summary>
    /// Forwards the object number to the Java method of the same name, and does no checking here.
    /// </summary>
    public static void renrelia_global_releaseObject(int objectNum)
    {
        RENRELIAAndroidManager.CallStatic("renrelia_global_releaseObject", objectNum);
    }

    #endregion
}
