/*
 * Downloads, decrypts and tracks Unity asset bundles for a patch, and serves assets from them by
 * name. StartPatch fetches an encrypted patch-info bundle whose JSON tables map bundles to
 * versions, assets to bundles, and scenes to bundle lists. PrepareLevel downloads a scene's
 * missing bundles in ten parallel lanes. It reports a ratio out of MAX_DOWNLOAD_RATIO, then
 * PREPARE_COMPLETED or PREPARE_ERROR, through a CallbackHandler. Load returns an asset
 * synchronously or queues callbacks for an asynchronous load, and level changes release bundles
 * the next scene no longer uses. Without MainManager.usePatch, loading falls back to
 * Resources.Load.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using LitJson;

public class ResourceManager : AbstractSingleton<ResourceManager>
{
    /// <summary>
    /// Progress codes sent to progress handlers: -1 after a level is prepared, -2 on a failed
    /// download. A value from 0 to MAX_DOWNLOAD_RATIO is a download fraction in ten-thousandths, so
    /// 2500 means a quarter.
    /// </summary>
    public const int PREPARE_COMPLETED = -1;
    public const int PREPARE_ERROR = -2;
    public const int MAX_DOWNLOAD_RATIO = 10000;
    
    /// <summary>
    /// Seconds the patch-info download may sit with unchanged, nonzero progress before the attempt
    /// counts as failed.
    /// </summary>
    private const float DOWNLOAD_PATCH_INFO_TIMEOUT = 30f;
    /// <summary>
    /// Name that LoadAsyncBody is started by, so PrepareLevel can stop every pending asynchronous
    /// asset load with one StopCoroutine call; Unity stops only string-started coroutines by name.
    /// </summary>
    private const string LOAD_ASYNC_BODY = "LoadAsyncBody";
    
    /// <summary>
    /// Attempts allowed per bundle or patch-info download before the error is surfaced. The
    /// counters are compared with greater-than, so the sixth failed attempt triggers it, after
    /// which counting starts again.
    /// </summary>
    private const int MAX_DOWNLOAD_TRY_COUNT = 5;
    
    #region Member Variables
        
    /// <summary>
    /// Address of the patch-info bundle; DownloadPatchInfo strips its last two path segments to get
    /// the base URL for bundle downloads.
    /// </summary>
    public string patchURL;
    /// <summary>
    /// Cache version passed with the patch-info download, so a new number forces a fresh download
    /// instead of the cached copy.
    /// </summary>
    public int patchVersion;
    /// <summary>
    /// Password for DecompressBytes, used for the patch-info bundle and for every bundle flagged
    /// encrypted.
    /// </summary>
    public string patchKey;
    
    private int _cacheStorageSize = 0;
    /// <summary>
    /// Set false when patch info starts downloading and true once it succeeds, or at once when
    /// patching is off; PrepareInitScenePatch and StartPatchInfoDownload check it.
    /// </summary>
    private bool _isPatchAvailable = false;
    /// <summary>
    /// Becomes true once all script assets of the init scene have loaded; read through
    /// IsInitPatchFinished.
    /// </summary>
    private bool _isInitPatchFinished = false;
    /// <summary>
    /// Records that the init scene finished preparing before CheckInitScenePatchFinished registered
    /// its handler, so that call can finish the work immediately.
    /// </summary>
    private bool _isInitSceneCompleted = false;
    /// <summary>
    /// Handler from PrepareInitScenePatch. It is kept while patch info isn't ready so
    /// DownloadPatchInfo can resume the call, and it is fired with true and cleared once
    /// downloading starts or the scene is prepared.
    /// </summary>
    private CallbackHandler _initPatchHandler = null;
    /// <summary>
    /// Handler told true when script loading completes; cleared after one call.
    /// </summary>
    private CallbackHandler _initSceneProgressHandler = null;
    /// <summary>
    /// When set, PrepareLevelBody skips the download-size popup once, because the data-save popup
    /// already asked.
    /// </summary>
    private bool _skipDownloadConfirm = false;
    /// <summary>
    /// Count of script assets still loading asynchronously; completion is checked each time it
    /// drops.
    /// </summary>
    private int _semaphore = 0;
    /// <summary>
    /// Last time the loading popup was refreshed, limiting refreshes to about once a second.
    /// </summary>
    private float _startDownloadTime;
    /// <summary>
    /// Bytes still to fetch for the level being prepared, counting uncached bundles only. It is -1
    /// before any preparation and 0 when nothing needs downloading.
    /// </summary>
    private long _patchSize = -1;
    /// <summary>
    /// Total bundles queued across all ten download lanes, used for the "(done/total)" progress
    /// text.
    /// </summary>
    private int _downloadCount;
    /// <summary>
    /// Real time at which the lanes started, used for the speed estimate.
    /// </summary>
    private float _lastLoadRealTime;
    /// <summary>
    /// Gate that the preparation coroutine polls before downloading; only ContinueToDownload with
    /// true opens it.
    /// </summary>
    private bool _isDownloadingPatchBundle = false;
    /// <summary>
    /// When set, Load serves every request from this repository by file name and skips bundles and
    /// Resources entirely.
    /// </summary>
    private ResourceRepository _resourceRepository = null;
    
    /// <summary>
    /// Bundle name to its download data, replaced wholesale from the patch-info JSON.
    /// </summary>
    private Dictionary<string,AssetBundlePatchInfo> patchInfoList = new Dictionary<string, AssetBundlePatchInfo>();
    /// <summary>
    /// Asset name or path to the name of the bundle that holds it.
    /// </summary>
    private Dictionary<string, AssetInfo> assetInfoList = new Dictionary<string, AssetInfo>();
    
    /// <summary>
    /// Scene name to its bundles and to the scenes whose bundles it also needs.
    /// </summary>
    private Dictionary<string, SceneBundleInfo> sceneBundleInfoList = new Dictionary<string, SceneBundleInfo>();
    
    /// <summary>
    /// Bundles currently open, keyed by bundle name; a bundle listed here is not fetched again when
    /// a level is prepared.
    /// </summary>
    private Dictionary<string, BundleLoadInfo> loadedBundleList = new Dictionary<string, BundleLoadInfo>();

    /// <summary>
    /// Patch URL without its last two path segments; Definitions.GetPath adds the per-version part
    /// for each bundle URL.
    /// </summary>
    private string _patchBaseUrl = string.Empty;
    
    /// <summary>
    /// Bundles that served an asset with retainAfterLevelChange set since the last PrepareLevel;
    /// they become candidates for unloading at the next level change.
    /// </summary>
    private Dictionary<string, BundleLoadInfo> unloadBundleWhenChanged = new Dictionary<string, BundleLoadInfo>();
    /// <summary>
    /// Candidates from the last PrepareLevel minus the bundles the new scene needs;
    /// UnloadBundleRetainingScene unloads these.
    /// </summary>
    private Dictionary<string, BundleLoadInfo> reserveBundleWhenChanged = new Dictionary<string, BundleLoadInfo>();
    
    /// <summary>
    /// Asset file name to every callback waiting on its asynchronous load, so a second request
    /// joins the first load instead of starting another.
    /// </summary>
    private Dictionary<string, List<CallbackHandler>> loadingAssets = new Dictionary<string, List<CallbackHandler>>();

    #endregion
    
    
    #region Class Definitions
    
    /// <summary>
    /// Download record of one bundle as read from the patch-info JSON by JsonMapper, which matches
    /// its public fields by name.
    /// </summary>
    public class AssetBundlePatchInfo
    {
        public string bundleName;
        
        public int codeVersion;
        public int patchVersion;
        public int fileSize;
        public int crc;
        public string url;
        
        public string unityVersion;
        
        public string parentBundleName;
        
        /// <summary>
        /// Bundles with this set are never unloaded by UnloadBundleRetainingScene.
        /// </summary>
        public bool doNotUnload;

        /// <summary>
        /// Marks a bundle whose main asset is a TextAsset holding another bundle encrypted with
        /// patchKey.
        /// </summary>
        public bool encrypted;

        public AssetBundlePatchInfo()
        {
            this.bundleName = null;
            this.codeVersion = 0;
            this.patchVersion = 0;
            this.fileSize = 0;
            this.url = null;
            this.crc = 0;
            
            this.unityVersion = null;
            
            this.parentBundleName = null;
            
            this.doNotUnload = false;
            this.encrypted = false;
        }
        
        /// <summary>
        /// The casts keep the low 32 bits. A crc of 4000000000 is stored as -294967296, and
        /// DownloadOneRoutine's cast back to uint restores 4000000000.
        /// </summary>
        public AssetBundlePatchInfo(
            string bundleName, 
            int codeVersion, 
            int patchVersion, 
            uint crc, 
            long fileSize, 
            string url,
            string unityVersion,
            string parentBundleName = null,
            bool doNotUnload = false,
            bool encrypted = false)
        {
            this.bundleName = bundleName;
            this.codeVersion = codeVersion;
            this.patchVersion = patchVersion;
            this.fileSize = (int)fileSize;
            this.url = url;
            this.crc = (int)crc;
            
            this.unityVersion = unityVersion;
            
            this.parentBundleName = parentBundleName;
            
            this.doNotUnload = doNotUnload;
            this.encrypted = encrypted;
        }
    }

    /// <summary>
    /// Where one asset lives: the name of its bundle.
    /// </summary>
    public class AssetInfo
    {
        public string bundleName;

        public AssetInfo()
        {
            this.bundleName = null;
        }

        public AssetInfo(string bundleName)
        {
            this.bundleName = bundleName;
        }
    }

    /// <summary>
    /// A scene's reference to a bundle; when needToLoad is false, the bundle is only fetched into
    /// the cache and never opened.
    /// </summary>
    public class BundleData
    {
        public string bundleName;
        public bool needToLoad;
        
        public BundleData()
        {
            this.bundleName = null;
            this.needToLoad = false;
        }
        
        public BundleData(string bundleName, bool needToLoad = true)
        {
            this.bundleName = bundleName;
            this.needToLoad = needToLoad;
        }
    }

    /// <summary>
    /// preloadingSceneList names other scenes whose bundles GetBundlesByScene adds to this scene's
    /// own.
    /// </summary>
    public class SceneBundleInfo
    {
        public List<BundleData> bundleList = new List<BundleData>();
        public List<string> preloadingSceneList = new List<string>();
    }

    /// <summary>
    /// An opened bundle plus the assets already loaded from it, keyed by file name, so repeated
    /// Load calls reuse one object.
    /// </summary>
    public class BundleLoadInfo
    {
        public AssetBundle bundle;
        public bool doNotUnload;
        
        public Dictionary<string, UnityEngine.Object> loadedObjects = new Dictionary<string, UnityEngine.Object>();
        
        public BundleLoadInfo(AssetBundle bundle, bool doNotUnload)
        {
            this.bundle = bundle;
            this.doNotUnload = doNotUnload;
        }
    }

    /// <summary>
    /// Shared between DownloadPatchInfo and DownloadPatchInfoBody: the body sets one of success or
    /// error per attempt, and the caller polls them.
    /// </summary>
    private sealed class PatchInfoProgress
    {
        public bool success;
        public bool error;
        public int retryCount;

        public PatchInfoProgress()
        {
            this.success = false;
            this.error = false;
            this.retryCount = 0;
        }

        /// <summary>
        /// Clears the outcome for a new attempt but keeps retryCount, which counts across attempts.
        /// </summary>
        public void ResetResult()
        {
            this.success = false;
            this.error = false;
        }
    }

    /// <summary>
    /// Per-bundle download state shared by PrepareLevelBody, DownloadRoutineBody and
    /// DownloadOneRoutine, which report through its fields rather than through return values.
    /// </summary>
    private sealed class TryCount
    {
        public AssetBundlePatchInfo patchInfo;
        public BundleData bundleData;
        public bool success;
        public bool error;
        public int retryCount;
        public long loadedBytes;
        /// <summary>
        /// Whether the bundle's version was cached before downloading; cached loads are exempt from
        /// the stall timeout.
        /// </summary>
        public bool isCached;
        /// <summary>
        /// Set only for cached bundles while a download size is pending; DownloadRoutineBody sums
        /// loadedBytes only over entries with this flag.
        /// </summary>
        public bool applyLoadedBytes;

        public TryCount(AssetBundlePatchInfo patchInfo, BundleData bundleData)
        {
            this.patchInfo = patchInfo;
            this.bundleData = bundleData;
            this.success = false;
            this.error = false;
            this.retryCount = 0;
            this.loadedBytes = 0;
            this.isCached = false;
            this.applyLoadedBytes = false;
        }

        /// <summary>
        /// Clears the outcome and byte count for a retry; retryCount keeps counting.
        /// </summary>
        public void ResetResult()
        {
            this.success = false;
            this.error = false;
            this.loadedBytes = 0;
        }

        /// <summary>
        /// retryCount rises at the start of each attempt, so with MAX_DOWNLOAD_TRY_COUNT at 5 this
        /// first returns true when the sixth attempt fails.
        /// </summary>
        public bool IsRetryCountExceeded()
        {
            return retryCount > MAX_DOWNLOAD_TRY_COUNT;
        }
    }

    /// <summary>
    /// One of ten download lanes: its bundles download one after another, and success turns true
    /// when the whole list is done.
    /// </summary>
    private sealed class DownloadGroup
    {
        public bool success;
        public List<TryCount> list;
        public long loadedBytes;

        public DownloadGroup()
        {
            this.success = false;
            this.loadedBytes = 0;
            this.list = new List<TryCount>();
        }
    }
    #endregion

    public void SetCacheStorageSize(int cacheStorageSize)
    {
        _cacheStorageSize = cacheStorageSize;
    }

    public bool IsInitPatchFinished()
    {
        return _isInitPatchFinished;
    }
    
    /// <summary>
    /// Patch info loads in a coroutine; the handler hears the result, and the later steps run from
    /// DownloadPatchInfo.
    /// </summary>
    public void StartPatch( CallbackHandler handler )
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("Start Patch. PatchURL = " + patchURL);

        Coroutine c = StartCoroutine(DownloadPatchInfo(patchVersion, patchURL, handler));
    }
    
    /// <summary>
    /// Entry point of the init-scene patch; it chooses between the full root bundle and the
    /// core-images root bundle.
    /// </summary>
    public void PrepareInitScenePatch( CallbackHandler handler )
    {
        AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgress(GameDB.GetTerm(Term.LOADING));
    
        AbstractSingleton<Logger>.Instance.DE_LOG( "_isPatchAvailable = " + _isPatchAvailable );

        _initPatchHandler = handler;
        
        // Patch info hasn't arrived yet: the stored handler lets DownloadPatchInfo call this
        // method again once it does.
        if( _isPatchAvailable == false && AbstractSingleton<MainManager>.Instance.usePatch )
        {
            return;
        }

        _skipDownloadConfirm = false;
    
        int dataSaveMode = Preference.GetDataSaveMode();
        // Data-save mode 0 with the intro tables present asks the player first. The answer arrives
        // in PrepareInitScenePatchCallback, and _skipDownloadConfirm spares the player a second
        // popup about the size.
        if(AbstractSingleton<MainManager>.Instance.usePatch && dataSaveMode == 0)
        {
            if(AbstractSingleton<MainManager>.Instance.HasTablesForPrepareScene("IntroScene"))
            {
                _skipDownloadConfirm = true;
                
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                    string.Empty, GameDB.GetTerm(Term.DSAVE_POPUP_COMMENT), false, 
                    this.gameObject,  "PrepareInitScenePatchCallback", UIWidget.Pivot.Center, GameDB.GetTerm(Term.COMMON_OK),
                    GameDB.GetTerm(Term.COMMON_CANCEL), null, true);
                return;                
            }
        }
        
        // Otherwise the saved mode decides: any mode except DATA_SAVE_MODE_ONLY_CORE downloads the
        // full set.
        PrepareInitScenePatchInvoke((dataSaveMode == CONSTANTS.DATA_SAVE_MODE_ONLY_CORE) == false);
    }
    
    /// <summary>
    /// Popup answer: stores the player's choice as the data-save mode before preparing.
    /// </summary>
    private void PrepareInitScenePatchCallback( bool full )
    {
        Preference.SetDataSaveMode(full);
        PrepareInitScenePatchInvoke(full);   
    }
    
    /// <summary>
    /// IntroSceneProgress receives the preparation progress of the chosen root bundle.
    /// </summary>
    private void PrepareInitScenePatchInvoke( bool full )
    {
        string rootBundleName = (full == false ? CONSTANTS.INIT_SCENE_PATCH_ROOT_BUNDLE_NAME_ONLY_CORE_IMAGES : CONSTANTS.INIT_SCENE_PATCH_ROOT_BUNDLE_NAME);        

        PrepareLevel(rootBundleName, new CallbackHandler(this.gameObject, "IntroSceneProgress", true));    
    }

    /// <summary>
    /// May run before or after the init scene finishes preparing. If preparation already finished,
    /// script loading starts now; otherwise the stored handler lets IntroSceneProgress start it.
    /// </summary>
    public void CheckInitScenePatchFinished(CallbackHandler handler)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("isInitSceneCompleted = " + _isInitSceneCompleted );
        _initSceneProgressHandler = handler;
        
        if(_isInitSceneCompleted)
        {
            Debug.Log("isInitSceneCompleted = ");

            InitSceneCompletedBody();
        }
    }

    /// <summary>
    /// Points every UI_FONT resource at the dynamic font of the current language. Regular fonts get
    /// the language's bold file and bold fonts its extra-bold file, with default files for
    /// languages not listed.
    /// </summary>
    public static void ReloadLocalizationConfig()
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("Language Changed = " + GameDB.lang.ToString());
        
        List<string> fontList = new List<string>();
        List<string> boldFontList = new List<string>();
        for(int i = 0; i < CONSTANTS.ALL_RESOURCES.Length; ++i)
        {
            if(CONSTANTS.ALL_RESOURCES[i].group == CONSTANTS.ResourceGroup.UI_FONT)
            {
                if(CONSTANTS.ALL_RESOURCES[i].isBoldFont == true)
                {
                    boldFontList.Add(CONSTANTS.ALL_RESOURCES[i].name);
                }
                else
                {
                    fontList.Add(CONSTANTS.ALL_RESOURCES[i].name);
                }
            }
        }
        string[] assetList = fontList.ToArray();
        string[] boldAssetList = boldFontList.ToArray();
        
        string fontFileName = CONSTANTS.DEFAULT_FONT_BOLD;
        string exboldFontFileName = CONSTANTS.DEFAULT_FONT_EXBOLD;
        switch(GameDB.lang)
        {
        case Language.JA:
            fontFileName = CONSTANTS.JA_FONT_BOLD;
            exboldFontFileName = CONSTANTS.JA_FONT_EXBOLD;
            break;
            
        case Language.SC:
            fontFileName = CONSTANTS.SC_FONT_BOLD;
            exboldFontFileName = CONSTANTS.SC_FONT_EXBOLD;
            break;
            
        case Language.TC:
            fontFileName = CONSTANTS.TC_FONT_BOLD;
            exboldFontFileName = CONSTANTS.TC_FONT_EXBOLD;
            break;
        }

        ChangeDynamicFontBody(assetList, fontFileName);
        ChangeDynamicFontBody(boldAssetList, exboldFontFileName);
    }
    
    /// <summary>
    /// Skips names that don't load, objects without a UIFont, and fonts that are not dynamic but
    /// have an atlas. Every other font gets the loaded Font, which is null if that load returns no
    /// Font.
    /// </summary>
    private static void ChangeDynamicFontBody(string[] fontList, string changeFontName)
    {
        for(int i = 0; i < fontList.Length; ++i)
        {
            string assetName = fontList[i];
            
            GameObject fontResource = ResourceManager.Instance.Load(assetName, typeof(GameObject)) as GameObject;
            if(null == fontResource)
            {
                continue;
            }

            UIFont font = fontResource.GetComponent<UIFont>();
            if(null == font)
            {
                continue;
            }

            if(!font.isDynamic && font.atlas != null)
            {
                continue;
            }

            font.dynamicFont = ResourceManager.Instance.Load(changeFontName, typeof(Font)) as Font;
        }
    }
    
    /// <summary>
    /// Clearing the repository forces Load through the downloaded bundles. Each script asset then
    /// loads asynchronously, and _semaphore counts the loads still pending.
    /// </summary>
    private void InitSceneCompletedBody()
    {
        Debug.Log("InitSceneCompletedBody");
   
        DateTime nowTime = DateTime.Now;
        ResourceManager.Instance.SetResourceRepository(null);
    
        // Keys hold each script name once, so a name listed twice in ALL_RESOURCES loads once.
        Dictionary<string, bool> createCounts = new Dictionary<string, bool>();
    
        for(int i = 0;i < CONSTANTS.ALL_RESOURCES.Length; ++i)
        {
            CONSTANTS.ResourceData data = CONSTANTS.ALL_RESOURCES[i];
            if(data.group == CONSTANTS.ResourceGroup.SCRIPT)
            {
                createCounts[data.name] = false;
            }
        }
        
        _semaphore = 0;
        
        foreach(KeyValuePair<string, bool> keyValue in createCounts)
        {
            // A null result means the load was queued and ScriptLoadedCallback will decrement the
            // count; a non-null result was already loaded and adds nothing.
            UnityEngine.Object res = Load(keyValue.Key, typeof(TextAsset), true, new CallbackHandler(this.gameObject, "ScriptLoadedCallback"));
            if(res == null)
            {
                _semaphore += 1;
            }
        }
        
        double sumTime = DateTime.Now.Subtract(nowTime).TotalMilliseconds;
        AbstractSingleton<Logger>.Instance.DE_LOG("InitScenePatchCompletedBody create GameObject total = " 
            + sumTime + "ms semaphore = " + _semaphore);
    
        ReloadLocalizationConfig();
    
        // Covers the case where every script was already loaded and no callback will arrive.
        CheckScriptLoadingCompleted();
    }
    
    /// <summary>
    /// Called once per finished asynchronous script load, whether or not an object came back.
    /// </summary>
    private void ScriptLoadedCallback(UnityEngine.Object resource)
    {
        _semaphore--;
        AbstractSingleton<Logger>.Instance.DE_LOG("Script loading success. semaphore = " 
                + _semaphore + ", name = " + (resource != null ? resource.name : null));
    
        CheckScriptLoadingCompleted();
    }

    /// <summary>
    /// At zero the patch is finished: MainManager is told, GameDB is reloaded if it exists, and the
    /// init-scene handler gets true once.
    /// </summary>
    private void CheckScriptLoadingCompleted()
    {
        if(_semaphore == 0)
        {
            _isInitPatchFinished = true;

            AbstractSingleton<MainManager>.Instance.OnPatchCompleted();
            AbstractSingleton<MainManager>.Instance.OnResourcesReady();

            if(!AbstractSingleton<GameDB>.IsNull())
            {
                AbstractSingleton<GameDB>.Instance.Reload();
            }
            else
            {
                GameDB gameDB = AbstractSingleton<GameDB>.Instance;
            }

            if(_initSceneProgressHandler != null) 
            {
                _initSceneProgressHandler.Callback(true);
                _initSceneProgressHandler = null;
            }
        }
    }
   
    /// <summary>
    /// Progress handler of the init-scene preparation. PREPARE_ERROR shows an error popup and
    /// PREPARE_COMPLETED finishes. Values 10000 to 10099 update the download label and bar, and 98
    /// (PREPARE_ERROR + 100) sets label and bar directly. Other values change nothing here.
    /// </summary>
    private void IntroSceneProgress(object data)
    {
        int ratio = (int)data;
        if(ratio == ResourceManager.PREPARE_ERROR)
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                string.Empty, GameDB.GetTerm(Term.MSG_LOAD_ERROR), true, 
                this.gameObject,  "CallbackPathError", UIWidget.Pivot.Center, 
                string.Empty, string.Empty, null, true);
        }
        else if(ratio == ResourceManager.PREPARE_COMPLETED)
        {
            if(_initPatchHandler != null) 
            {
                // Releases whoever waits on PrepareInitScenePatch before script loading begins.
                _initPatchHandler.Callback(true);
                _initPatchHandler = null;
            }
            
            if(_initSceneProgressHandler != null) 
            {
                InitSceneCompletedBody();
            } 
            else 
            {
                _isInitSceneCompleted = true;
                Debug.Log("Wait For Local Pack Setting Complete!");
            }
        }
        else if( ResourceManager.MAX_DOWNLOAD_RATIO <= ratio && ratio < ResourceManager.MAX_DOWNLOAD_RATIO + 100 )
        {
            // Evaluates to 100, since MAX_DOWNLOAD_RATIO / 100 is 100; Max keeps it at least 1.
            int copiedRatio = Mathf.Max( 1, ResourceManager.MAX_DOWNLOAD_RATIO / 100);
        
            if(_patchSize > 0)
            {
                float elapsedTime = RealTime.time - _lastLoadRealTime;
                // Bytes done, taken as the patch size scaled by the ratio: a 20 MiB patch at ratio
                // 10000 gives the whole 20 MiB.
                long loadedPatchCount = _patchSize * ratio / ResourceManager.MAX_DOWNLOAD_RATIO;
                float speed = loadedPatchCount/elapsedTime;
                
                // Bytes per second to megabits per second: 2 MiB/s gives 2 × 8 = 16.00Mbps.
                string strSpeed = string.Format("{0:f2}Mbps", (speed / 1048576 * 8));
                
                long remainSize = _patchSize - loadedPatchCount;
                string strPredictTime = string.Empty;
                if(speed > 0)
                {
                    // Seconds left at the current average rate, shown as minutes and seconds, so
                    // 150 seconds reads " 02:30".
                    int lastSeconds = (int)(remainSize/speed);
                    
                    strPredictTime = string.Format(" {0:00}:{1:00}", lastSeconds/60, lastSeconds%60);
                }
                
                // Bundles counted as done for the label: with 40 bundles and ratio 10000, 40 ×
                // 10000 / 10000 = 40.
                int ratioDL = _downloadCount * ratio / ResourceManager.MAX_DOWNLOAD_RATIO;
                ratio = _downloadCount * ratio % copiedRatio / copiedRatio;
                
                AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgress(GameDB.GetTerm(Term.COMMON_IMAGE_GET) 
                        + ": (" + ratioDL + "/" + _downloadCount + ")  (" + strSpeed + strPredictTime + ")");
            }
            else
            {
                ratio = ratio / copiedRatio;
                
                AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgress(GameDB.GetTerm(Term.COMMON_IMAGE_GET));
            }
            
            AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgressRatio(ratio);

            float elapsedSeconds = AbstractSingleton<MainManager>.Instance.GetTime();
            
            // Refreshes the loading popup at most about once a second of MainManager time.
            if(_startDownloadTime == 0f ||  elapsedSeconds - _startDownloadTime > 1f)
            {
                _startDownloadTime = elapsedSeconds;
                
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().UpdateLoadingPopup();    
            }
        }
        else if(ratio == ResourceManager.PREPARE_ERROR + 100)
        {
            AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgress(GameDB.GetTerm(Term.COMMON_IMAGE_GET));
            AbstractSingleton<MainManager>.Instance.platform.SetLoadingProgressRatio(ratio);
        }
    }

    private void CallbackPathError()
    {
    }
   
    /// <summary>
    /// Disposes the finished WWW, then shows the load-error popup with no callback target.
    /// </summary>
    private void InitPatchCallback(UnityEngine.WWW www)
    {
        www.Dispose();
    
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
            string.Empty, GameDB.GetTerm(Term.MSG_LOAD_ERROR), true, 
            null, null, UIWidget.Pivot.Center, string.Empty, 
            string.Empty, null, true);
    }    

    /// <summary>
    /// Count of leading bytes that DecompressBytes passes through the decryptor; bytes after it use
    /// the repeating XOR.
    /// </summary>
    const int UByteLenth = 28;
    
    /// <summary>
    /// Derives a Rijndael key and IV from the password with Rfc2898DeriveBytes (1000 iterations,
    /// salt from Definitions.GetBytes). The first UByteLenth bytes pass through a CryptoStream, and
    /// the rest are XORed with the salt bytes in turn. For 100 input bytes, 28 go through the
    /// decryptor and 72 through XOR. Returns a buffer as long as the input, or null after logging
    /// any exception.
    /// </summary>
    byte[] DecompressBytes(byte[] data, string keyname)
    {
        try
        {
            DateTime curTime = DateTime.Now;
        
            RijndaelManaged alg = new RijndaelManaged();

            //Rfc2898DeriveBytes needs key length longer than 8
            byte[] soltBytes =  Definitions.GetBytes(keyname);
            Rfc2898DeriveBytes derivedK = new Rfc2898DeriveBytes(keyname, soltBytes, 1000);
            // The first 32 derived bytes become the key and the next 16 the IV, so the two
            // GetBytes calls must stay in this order.
            ICryptoTransform decryptor = alg.CreateDecryptor(derivedK.GetBytes(32), derivedK.GetBytes(16));
                
            MemoryStream memoryStream = new MemoryStream(data);
            CryptoStream cryptStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

            byte[] decrypted = new byte[data.Length];
                            
            int RestralLength = Mathf.Min(data.Length, UByteLenth);
            int ullength = Mathf.Max(0, data.Length - RestralLength);
            
            int context = cryptStream.Read(decrypted, 0, RestralLength);
            
            int keyIndex = 0;
            
            // Each later byte is XORed with one salt byte, the index wrapping to 0 after the last
            // salt byte.
            for(int i = 0; i < ullength; ++i)
            {
                decrypted[RestralLength + i] = (byte)(data[RestralLength + i] ^ soltBytes[keyIndex]);
                keyIndex = (keyIndex + 1) % soltBytes.Length;
            }
            
            DateTime sumTime = DateTime.Now;
            TimeSpan span = sumTime.Subtract (curTime);
            double totaltime = span.TotalMilliseconds;
            
            AbstractSingleton<Logger>.Instance.DE_LOG("DecompressBytes total time = " + totaltime);

            memoryStream.Close();
            cryptStream.Close();

            return decrypted;
           
        }
        catch (Exception ex)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("Failed to decompress bundle : " + ex.ToString());
            return null;
        }
    }
    
    /// <summary>
    /// Every path through the while(true) ends in break, so each call is one attempt that sets one
    /// of progress.success or progress.error.
    /// </summary>
    private IEnumerator DownloadPatchInfoBody(int version, string infoUrl, CallbackHandler handler, PatchInfoProgress progress)
    {
        while(true)
        {
            progress.retryCount += 1;
            
            progress.ResetResult();
            
            // The cache version lets a repeat of the same version load from disk instead of the
            // network; a crc of 0 skips the checksum.
            WWW info_www = WWW.LoadFromCacheOrDownload(infoUrl, version, 0);
            
            float lastDownloadTime = RealTime.time;
            float progress_backup = 0.0f; 
            bool bSelect = false;
    
            while (info_www.isDone == false)
            {
                if(info_www.error != null)
                {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR( "PatchInfoWWW.Error. url = " + infoUrl + info_www.error.ToString() );
                    bSelect = true;
                    break;
                }
                
                // Changing progress resets the stall timer. Progress stuck above 0 for over
                // DOWNLOAD_PATCH_INFO_TIMEOUT seconds fails the attempt, while progress still at 0
                // never times out.
                if(progress_backup != info_www.progress)
                {
                    lastDownloadTime = RealTime.time;
                    progress_backup = info_www.progress;
                }
                else
                {
                    if(info_www.progress > 0.0f)
                    {
                        if (RealTime.time - lastDownloadTime > DOWNLOAD_PATCH_INFO_TIMEOUT)
                        {
                            AbstractSingleton<Logger>.Instance.LOG_ERROR("WWW Error: Timeout try to download patchinfo");
                            bSelect = true;
                            break;
                        }
                    }
                }
    
                yield return new WaitForSeconds(0.1f); 
            }

            if(bSelect == true)
            {
                progress.error = true;
                break;
            }
            else
            {
                if(info_www.error != null)
                {
                    progress.error = true;
                    
                    AbstractSingleton<Logger>.Instance.LOG_ERROR("Abnormal error since loading pachinfo is Error : error message = " + info_www.error.ToString());
                    info_www.Dispose();
                    break;
                }
            }
            
            // The downloaded bundle wraps the real one: its main asset is a TextAsset holding the
            // encrypted bytes.
            AssetBundle assetBundle = info_www.assetBundle;
            
            TextAsset encryptedConfigText = assetBundle.mainAsset as TextAsset;
            
            
            if(encryptedConfigText == null)
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR( "PatchInfoAssetBundle Load Error" );
                progress.error = true;
                info_www.Dispose();
                break;
            }
    
            byte[] decryptBytes = DecompressBytes(encryptedConfigText.bytes, patchKey);
            if(decryptBytes == null)
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR( "ConfigAssetBundle decrypt Error" );
                progress.error = true;
                info_www.Dispose();
                break;
            }
    
            AssetBundleCreateRequest decryptedAssetBundle = AssetBundle.CreateFromMemory(decryptBytes);
            
            yield return decryptedAssetBundle;
            
            // The outer bundle unloads only after the inner one has been built from the decrypted
            // bytes.
            assetBundle.Unload(true);
            
            AssetBundle patchRawAssetBundle = decryptedAssetBundle.assetBundle;
            
            TextAsset configTextAsset = patchRawAssetBundle.Load("PatchInfoPathName.txt", typeof(TextAsset)) as TextAsset;
            
            if(configTextAsset != null)
            {
                // Each table replaces the whole dictionary, so entries from an earlier patch info
                // don't survive.
                patchInfoList = JsonMapper.ToObject<Dictionary<string, AssetBundlePatchInfo>>(configTextAsset.text);
                
                AbstractSingleton<Logger>.Instance.DE_LOG("patch info from patch server [" + patchInfoList.Count + "]");
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("Config Text load error");
                progress.error = true;
                info_www.Dispose();
                break;
            }

            configTextAsset = patchRawAssetBundle.Load("PatchInfoAssetList.txt", typeof(TextAsset)) as TextAsset;
            
            if(configTextAsset != null)
            {
                assetInfoList = JsonMapper.ToObject<Dictionary<string, AssetInfo>>(configTextAsset.text);
                
                AbstractSingleton<Logger>.Instance.DE_LOG("patch assetList from patch server [" + assetInfoList.Count + "]");
            }
            else
            {   
                AbstractSingleton<Logger>.Instance.LOG_ERROR("AssetList Config Text load error");
                progress.error = true;
                info_www.Dispose();
                break;
            }
            
            configTextAsset = patchRawAssetBundle.Load("PatchInfoSceneList.txt", typeof(TextAsset)) as TextAsset;
            
            if(configTextAsset != null)
            {
                sceneBundleInfoList = JsonMapper.ToObject<Dictionary<string, SceneBundleInfo>>(configTextAsset.text);
                
                AbstractSingleton<Logger>.Instance.DE_LOG("patch sceneList from patch server [" + sceneBundleInfoList.Count + "]");
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("SceneList Config Text load error");
                progress.error = true;
                info_www.Dispose();
                break;
            }
            
            patchRawAssetBundle.Unload(true);
            
            progress.success = true;

            info_www.Dispose();    
            
            AbstractSingleton<Logger>.Instance.DE_LOG("success DownloadPatchInfoBody");
            break;
        }
    }
    
    /// <summary>
    /// Derives the bundle base URL, waits for Unity's cache, then runs DownloadPatchInfoBody until
    /// it succeeds, retrying after 0.3 seconds. After every MAX_DOWNLOAD_TRY_COUNT + 1 failures it
    /// shows a retry message and restarts the count, so with patching on it ends only on success.
    /// It then marks the patch available and resumes a waiting PrepareInitScenePatch.
    /// </summary>
    private IEnumerator DownloadPatchInfo(int version, string infoUrl, CallbackHandler handler)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG( "DownloadPatchInfo with version = " + version + ", " + infoUrl );
        
        if(AbstractSingleton<MainManager>.Instance.usePatch && string.IsNullOrEmpty(infoUrl) == false)
        {
            _isPatchAvailable = false;
        
            // Drops the last two path segments: "a/b/c/info" gives "a/b/c", then "a/b".
            int endIndex = infoUrl.LastIndexOf('/');
            string infoUrl0 = infoUrl.Substring(0, endIndex);
            int endIndex0 = infoUrl0.LastIndexOf('/');
            _patchBaseUrl = infoUrl0.Substring(0, endIndex0);
    
            AbstractSingleton<Logger>.Instance.DE_LOG("Patch URL ENCRYPTION_KEY = " + _patchBaseUrl);
            
            // LoadFromCacheOrDownload is used only after Caching.ready turns true.
            while(Caching.ready == false)
            {
                yield return null;
            }
    
            PatchInfoProgress progress = new PatchInfoProgress();
            while(progress.success == false)
            {
                // The body reports through the shared progress object; this loop waits a frame at
                // a time until the body sets success or error.
                Coroutine routine = StartCoroutine(DownloadPatchInfoBody(version, infoUrl, handler, progress));
                
                while(progress.success == false && progress.error == false)
                {
                    yield return null;
                }
                
                if(progress.error == true)
                {
                    AbstractSingleton<Logger>.Instance.LOG_WARNING( "DownloadPatchInfoBody failed. url = " + infoUrl + ", progress.retryCount = " + progress.retryCount);
                    
                    if(progress.retryCount > MAX_DOWNLOAD_TRY_COUNT)
                    {
                        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                            string.Empty, GameDB.GetTerm(Term.MSG_LOAD_ERROR_RETRY), false,
                            null, null, UIWidget.Pivot.Center, string.Empty, string.Empty, null, true);
    
                        yield return new WaitForSeconds(0.3f);

                        progress.retryCount = 0;                        
                    }
                    
                    yield return new WaitForSeconds(0.3f);
                }
            }
        }
        else
        {
            yield return null;
        }
   
        // Also reached with patching off, so callers waiting on the patch are released either way.
        _isPatchAvailable = true; 
        AbstractSingleton<Logger>.Instance.DE_LOG("Patch File loaded from Remote & Decoded - Server Version = " + version);            
        AbstractSingleton<MainManager>.Instance.SetServerPatchVersion("DownloadPatchInfo", true);
        
        if(handler != null)
        {
            handler.Callback(_isPatchAvailable);
        }
        
        // An earlier PrepareInitScenePatch call returned early without patch info; calling it
        // again with the stored handler resumes it.
        if(_initPatchHandler != null) 
        {
           PrepareInitScenePatch(_initPatchHandler);
        }
    }

    /// <summary>
    /// Stops pending asynchronous asset loads and drops their callbacks. It then works out which
    /// bundles of the finished level to release and runs PrepareLevelBody. The release itself
    /// happens later, in UnloadBundleRetainingScene.
    /// </summary>
    public void PrepareLevel(string levelName, CallbackHandler progressHandler)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("PrepareLevelflow is started. levelName = " + levelName 
            + ", usePatch = " + AbstractSingleton<MainManager>.Instance.usePatch );
        
        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetLoadingProgress(string.Empty);
        
        StopCoroutine(LOAD_ASYNC_BODY);
        
        loadingAssets.Clear();

        // Release candidates are the bundles used with retainAfterLevelChange since the last call,
        // minus any the new level needs. With used bundles A and B and a level needing B, only A
        // is reserved.
        reserveBundleWhenChanged = new Dictionary<string, BundleLoadInfo>(unloadBundleWhenChanged);        
        
        Dictionary<string, BundleData> bundles = GetBundlesByScene(levelName);
        foreach(KeyValuePair<string, BundleData> bundle in bundles)
        {
            reserveBundleWhenChanged.Remove(bundle.Key);
        }
        
        AbstractSingleton<Logger>.Instance.DE_LOG("loadedBundleList count = " + unloadBundleWhenChanged.Count 
            + ", reserveBundleWhenChanged count = " + reserveBundleWhenChanged.Count);
        
        // Clearing starts fresh tracking for the new level.
        unloadBundleWhenChanged.Clear();

        AbstractSingleton<Logger>.Instance.DE_LOG("and then Call Patch");
    
        if(AbstractSingleton<MainManager>.Instance.usePatch)
        {
            // The core-images root bundle runs without the loading indicator.
            if(levelName != CONSTANTS.INIT_SCENE_PATCH_ROOT_BUNDLE_NAME_ONLY_CORE_IMAGES)
            {
                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetLoadingIndicator(true, 0);
            }
        }
        
        Coroutine routine = StartCoroutine(PrepareLevelBody(levelName, progressHandler));
        AbstractSingleton<Logger>.Instance.DE_LOG( "Call PrepareLevel" );
    }

    /// <summary>
    /// Unloads the bundles PrepareLevel reserved, except doNotUnload ones, and removes them from
    /// loadedBundleList so a later level fetches them again. Unload(false) leaves assets already
    /// loaded from them in memory, but their loadedObjects cache goes with the entry.
    /// </summary>
    public void UnloadBundleRetainingScene(string levelName)
    {
        AbstractSingleton<Logger>.Instance.DE_LOG("UnloadReservedBundleWhenChanged. levelName = " + levelName);
    
        if(AbstractSingleton<MainManager>.Instance.usePatch)
        {
            AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetLoadingIndicator(true, 0);
        
            foreach(KeyValuePair<string, BundleLoadInfo> keyValue in reserveBundleWhenChanged)
            {
                if(keyValue.Value != null)
                {
                    if(keyValue.Value.doNotUnload == false)
                    {
                        if(keyValue.Value.bundle != null)
                        {
                            keyValue.Value.bundle.Unload(false);
                            AbstractSingleton<Logger>.Instance.DE_LOG("unload bundle = " + keyValue.Key);
                        }
                        else
                        {
                            AbstractSingleton<Logger>.Instance.LOG_ERROR("already unloaded bundle [" + keyValue.Key + "]");
                        }
                        
                        loadedBundleList.Remove(keyValue.Key);
                    }    
                }
            }
            
            reserveBundleWhenChanged.Clear();
        }
    }

    /// <summary>
    /// Merges the bundle lists of the level and its preloading scenes. The level is added last, so
    /// its own BundleData replaces a same-named one from a preload scene. An unknown level gives an
    /// empty dictionary, and preloading scenes missing from the table are skipped.
    /// </summary>
    private Dictionary<string, BundleData> GetBundlesByScene(string levelName)
    {
        Dictionary<string, BundleData> bundleList = new Dictionary<string, BundleData>();    
    
        SceneBundleInfo sceneBundleInfo = null;
        if(sceneBundleInfoList.TryGetValue(levelName, out sceneBundleInfo))
        {
            List<string> allScenes = new List<string>(sceneBundleInfo.preloadingSceneList);
            allScenes.Add(levelName);            
        
            foreach(string scene in allScenes)
            {
                SceneBundleInfo preloadSceneInfo = null;
                if(sceneBundleInfoList.TryGetValue(scene, out preloadSceneInfo))
                {
                    foreach(BundleData bundleInfo in preloadSceneInfo.bundleList)
                    {
                        bundleList[bundleInfo.bundleName] = bundleInfo;
                    }
                }
            }
        }
        
        return bundleList;
    }

    /// <summary>
    /// Lists bundles of the level that are in the patch info but not open yet, each wrapped in a
    /// new TryCount. error_size totals their fileSize whether cached or not. Returns null when
    /// patching is off or the level isn't in the scene table; bundles missing from the patch info
    /// are logged and left out.
    /// </summary>
    private List<TryCount> GetDownloadingBundlesByScene(string levelName, out long error_size)
    {
        error_size = 0;
        
        if(AbstractSingleton<MainManager>.Instance.usePatch)
        {
            SceneBundleInfo sceneBundleInfo = null;
            if(sceneBundleInfoList.TryGetValue(levelName, out sceneBundleInfo))
            {
                AbstractSingleton<Logger>.Instance.DE_LOG("Found scene = " + levelName);
                
                Dictionary<string, BundleData> bundleList = GetBundlesByScene(levelName);
                
                List<TryCount> downloadingBundleList = new List<TryCount>();
                
                foreach(KeyValuePair<string,BundleData> bundleInfoPair in bundleList)
                {
                    AssetBundlePatchInfo patchInfo = null;
                    if(patchInfoList.TryGetValue(bundleInfoPair.Key, out patchInfo) == false)
                    {
                        AbstractSingleton<Logger>.Instance.LOG_ERROR("not found bundle info with bundle name = " + bundleInfoPair.Key);
                        continue;    
                    }
                
                    if(loadedBundleList.ContainsKey(bundleInfoPair.Key) == false)
                    {
                        downloadingBundleList.Add(new TryCount(patchInfo, bundleInfoPair.Value));
                        error_size += patchInfo.fileSize;
                    }
                }
                
                return downloadingBundleList;
            }   
        }
        
        return null;
    }
    
    /// <summary>
    /// Bytes that must come over the network for the level, leaving out bundles already open or
    /// cached.
    /// </summary>
    public long GetTotalPatchFileSize(string levelName)
    {
        long error_size = 0;
    
        List<TryCount> downloadingBundleList = GetDownloadingBundlesByScene(levelName, out error_size);
     
        return GetPatchSizeBody(downloadingBundleList);   
    }
    
    /// <summary>
    /// Sums fileSize over bundles whose version isn't in Unity's cache; a null list gives 0.
    /// </summary>
    private long GetPatchSizeBody(List<TryCount> downloadingBundleList)
    {
        if(downloadingBundleList != null)
        {
            long totalFileSize = 0;
            
            
            foreach(TryCount bundle in downloadingBundleList)
            {
                AssetBundlePatchInfo patchInfo = bundle.patchInfo;
                
                // Builds the same URL form DownloadOneRoutine uses, so the cache check matches the
                // later download.
                string downloadUrl = Definitions.GetPath(_patchBaseUrl, patchInfo.patchVersion) + patchInfo.bundleName;
    
                if(Caching.IsVersionCached(downloadUrl, patchInfo.patchVersion) == false)
                {
                    totalFileSize += patchInfo.fileSize;
                }
            }
            
            return totalFileSize;
        }
        
        return 0;
    }
    
    /// <summary>
    /// Prepares the full init-scene root in the background and returns its download size. It
    /// returns 0 without starting anything when patch info isn't in yet, and starts nothing when
    /// the size is 0.
    /// </summary>
    public long StartPatchInfoDownload(CallbackHandler progressHandler)
    {
        if(_isPatchAvailable == false)
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("The Patch is not available!");
            return 0;
        }
    
        string levelName = CONSTANTS.INIT_SCENE_PATCH_ROOT_BUNDLE_NAME;
    
        long patchSize = GetTotalPatchFileSize(levelName);
        if(patchSize > 0)
        {
            Coroutine routine = StartCoroutine(PrepareLevelBody(levelName, progressHandler));
        }
    
        return patchSize;
    }
    
    /// <summary>
    /// Sends PREPARE_ERROR, disposes the WWW if one is given, and lets the screen sleep again after
    /// the download set NeverSleep.
    /// </summary>
    private void PrepareLevelBodyFailed(WWW www, CallbackHandler progressHandler)
    {
        if(progressHandler != null)
        {
            progressHandler.Callback(PREPARE_ERROR);
        }
        
        if(www != null)
        {
            www.Dispose();
        }
        
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// Makes one download attempt for one bundle and reports success, error and loadedBytes through
    /// dbd. Encrypted bundles are decrypted like the patch info, and bundles with needToLoad false
    /// only end up in the cache. An opened bundle is registered in loadedBundleList under its
    /// bundle name.
    /// </summary>
    private IEnumerator DownloadOneRoutine(TryCount dbd, string url, CallbackHandler progressHandler)
    {
        AssetBundlePatchInfo bundleName = dbd.patchInfo;
        
        dbd.retryCount += 1;
        
        // The uint cast reverses the int cast in AssetBundlePatchInfo, so the checksum keeps its
        // original bits.
        WWW www = WWW.LoadFromCacheOrDownload(url, bundleName.patchVersion, (uint)bundleName.crc);
        
        float webProgress = RealTime.time;
        long prevLoadedBytes = -1;
        bool failed = false;
        while(www.isDone == false)
        {
            //www.progress is not trust for data integrity
            long lastLoadedBytes = (long)(bundleName.fileSize * www.progress);
            
            if(www.error != null)
            {
                AbstractSingleton<Logger>.Instance.LOG_WARNING(" WWW Download had an error:" + bundleName.url 
                    + ", patchVersion = " + bundleName.patchVersion + ", message = " + www.error.ToString());
                    
                failed = true;
                break;
            }
            // A stall counts only for uncached downloads that have started: 30 seconds without any
            // change in estimated bytes fails the attempt.
            if (prevLoadedBytes != lastLoadedBytes)
            {
                webProgress = RealTime.time;
            }
            else if (dbd.isCached == false && www.progress > 0.0f)
            {
                if (RealTime.time - webProgress > 30f)
                {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR("WWW Error: Timeout try to download patch(url = " + url);
                    failed = true;
                    break;
                }
            }
            prevLoadedBytes = lastLoadedBytes;
            
            dbd.loadedBytes = prevLoadedBytes;
                
            yield return null;
        }

        if(failed)
        {
            dbd.error = true;
            yield break;
        }

        if(www.error != null)
        {
            AbstractSingleton<Logger>.Instance.LOG_WARNING(" WWW Download had an error:" + bundleName.url 
                + ", patchVersion = " + bundleName.patchVersion + ", message = " + www.error.ToString());
            www.Dispose();
            dbd.error = true;
            yield break;
        }

        AssetBundle assetBundle = null;
        
        // Without needToLoad the bundle is never opened; assetBundle stays null and nothing is
        // registered.
        if(dbd.bundleData.needToLoad)
        {
            if(bundleName.encrypted)
            {
                AssetBundle encryptedAssetBundle = www.assetBundle;
                
                TextAsset encryptedConfigText = encryptedAssetBundle.mainAsset as TextAsset;
                if(encryptedConfigText == null)
                {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR( "Bundle asset null. url = " + bundleName.url + ", patchVersion = " + bundleName.patchVersion );
                    // These failures also send PREPARE_ERROR at once, besides setting dbd.error
                    // for the retry loop.
                    PrepareLevelBodyFailed(www, progressHandler);
                    dbd.error = true;
                    yield break;
                }
                
                byte[] decryptBytes = DecompressBytes(encryptedConfigText.bytes, this.patchKey);
                if(decryptBytes == null)
                {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR( "Decrypt error. url = " + bundleName.url + ", patchVersion = " + bundleName.patchVersion );
                    PrepareLevelBodyFailed(www, progressHandler);
                    dbd.error = true;
                    yield break;
                }
                        
                float startTime = RealTime.time;
                AssetBundleCreateRequest request = AssetBundle.CreateFromMemory(decryptBytes);
                yield return request;
                
                float totalTime = RealTime.time - startTime;
                AbstractSingleton<Logger>.Instance.DE_LOG("requestTime = " + totalTime);
                
                encryptedAssetBundle.Unload(true);
                
                assetBundle = request.assetBundle;
            }
            else
            {
                assetBundle = www.assetBundle;
            }
        }

        AbstractSingleton<Logger>.Instance.DE_LOG( "Success downloaded url = " + bundleName.url + ", patchInfo.fileSize = " + bundleName.fileSize 
        + ", www.progress = " + www.progress + ", bundleData.needToLoad = " + dbd.bundleData.needToLoad );
        
        // The estimate ends at the exact size, so a finished bundle counts in full toward the
        // progress ratio.
        dbd.loadedBytes = bundleName.fileSize;
        
        if(dbd.bundleData.needToLoad)
        {
            loadedBundleList[bundleName.bundleName] = new BundleLoadInfo(assetBundle, bundleName.doNotUnload);
        }
        
        www.Dispose();
        www = null;
        
        dbd.success = true;
        
        yield return null;
    }

    /// <summary>
    /// Downloads one lane's bundles in order. A failed bundle is retried after 0.3 seconds. Once
    /// its retries pass the limit, PREPARE_ERROR is sent and its count restarts, so the lane keeps
    /// retrying until every bundle succeeds. While it waits, it totals the lane's loadedBytes every
    /// 0.1 seconds.
    /// </summary>
    private IEnumerator DownloadRoutineBody(int taskGroup, DownloadGroup group, CallbackHandler progressHandler)
    {
        List<TryCount> list = group.list;

        for(int i = 0; i < list.Count; ++i)
        {
            TryCount tryCount = list[i];

            tryCount.ResetResult();

            AssetBundlePatchInfo patchInfo = tryCount.patchInfo;

            string url = Definitions.GetPath(_patchBaseUrl, patchInfo.patchVersion) + patchInfo.bundleName;

            AbstractSingleton<Logger>.Instance.DE_LOG("Start download url = " + url + ", " + patchInfo.patchVersion 
                + ", count = " + list.Count);

            Coroutine routine = StartCoroutine(DownloadOneRoutine(tryCount, url, progressHandler));

            while(true)
            {
                if(tryCount.success)
                {
                    yield return null;
                    break;
                }

                if(tryCount.error)
                {
                    AbstractSingleton<Logger>.Instance.LOG_WARNING("Download failed. url = " + patchInfo.url 
                        + ", retryCount = " + tryCount.retryCount);

                    if(tryCount.IsRetryCountExceeded())
                    {
                        PrepareLevelBodyFailed(null, progressHandler);
                        tryCount.retryCount = 0;
                    }

                    // Undoes the coming ++i so the same bundle is attempted again.
                    --i;
                    yield return new WaitForSeconds(0.3f);
                    break;
                }

                // Adds only entries flagged applyLoadedBytes; PrepareLevelBody sums these lane
                // totals into the ratio.
                group.loadedBytes = 0;
                for(int j = 0; j < list.Count; ++j)
                {
                    TryCount other = list[j];
                    if(other.applyLoadedBytes)
                    {
                        group.loadedBytes += other.loadedBytes;
                    }
                }

                yield return new WaitForSeconds(0.1f);
            }
        }

        group.success = true;
        
        AbstractSingleton<Logger>.Instance.DE_LOG("DownloadBundle done taskGroup = " + taskGroup);
    }

    public long GetPatchSize()
    {
        return _patchSize;
    }
    
    /// <summary>
    /// Downloads a level's missing bundles. With bytes to fetch, it first waits for confirmation,
    /// by popup or skipped once through _skipDownloadConfirm, keeps the screen awake and sends 0.
    /// Bundles are dealt to ten lanes, and the ratio is reported every 0.1 seconds until all lanes
    /// succeed. It then sends MAX_DOWNLOAD_RATIO and, one frame later, PREPARE_COMPLETED. With
    /// patching off, only PREPARE_COMPLETED is sent.
    /// </summary>
    private IEnumerator PrepareLevelBody(string levelName, CallbackHandler progressHandler)
    {
        if(AbstractSingleton<MainManager>.Instance.usePatch)
        {
            long error_size = 0;
            _patchSize = 0;
            _downloadCount = 0;
            _lastLoadRealTime = 0f;
            
            List<TryCount> downloadingBundleList = GetDownloadingBundlesByScene(levelName, out error_size);
            
            if(downloadingBundleList != null)
            {
                _patchSize = GetPatchSizeBody(downloadingBundleList);
                
                if(_patchSize > 0)
                {
                    _isDownloadingPatchBundle = false;
                
                    AbstractSingleton<Logger>.Instance.DE_LOG( "Found Bundles to be loaded - error file size = " + _patchSize );
                
                    // The integer division comes first, so 5,500,000 bytes shows as 5.0MB.
                    float requireMB = (float)(_patchSize / 1024 / 1024);
                    string msg = String.Format("{0:f1}MB", requireMB);
                    
                    if(_skipDownloadConfirm)
                    {
                        _skipDownloadConfirm = false;
                        ContinueToDownload(true);
                    }
                    else
                    {
                        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ShowMessagePopupForJustText(
                            string.Empty, GameDB.GetTerm(Term.COMMON_IMAGE_GET_MSG_01) + "\n" + msg + "\n", true,
                            this.gameObject, "ContinueToDownload", UIWidget.Pivot.Center, string.Empty, string.Empty, null, true);
                    }
                    
                    // Only ContinueToDownload with true ends this wait.
                    while(_isDownloadingPatchBundle == false)
                    {
                        yield return null;
                    }
                    
                    AbstractSingleton<MainManager>.Instance.SetServerPatchVersion("ContinueToDownload", false);
                    
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;
            
                    if(progressHandler != null)
                    {
                        progressHandler.Callback(0);
                    }
                }
                
                // The init-scene caller is released here, before the bundles download.
                if(_initPatchHandler != null)
                {
                    _initPatchHandler.Callback(true);
                    _initPatchHandler = null;
                }
                
                float startLoadingTime = RealTime.time;
                long skippedSize = 0;
                
                const int progressRatio = 10;
                
                // Ten lanes download at once; each works through its own list in order.
                DownloadGroup[] backGround = new DownloadGroup[progressRatio];
                for(int i = 0; i < progressRatio; ++i)
                {
                    backGround[i] = new DownloadGroup();
                }
                
                bool allDone = true;
                int i2 = 0;
                for(int i = 0; i < downloadingBundleList.Count; ++i)
                {
                    TryCount tryCount = downloadingBundleList[i];
                    
                    AssetBundlePatchInfo patchInfo = tryCount.patchInfo;
                
                    string url = Definitions.GetPath(_patchBaseUrl, patchInfo.patchVersion) + patchInfo.bundleName;
                    
                    // Cached bundles still go through a lane when they must be opened, loading
                    // from the cache.
                    tryCount.isCached = Caching.IsVersionCached(url, patchInfo.patchVersion);
            
                    if(tryCount.isCached && _patchSize > 0)
                    {
                        tryCount.applyLoadedBytes = true;
                    }
                    
                    // Cached bundles that needn't be opened are skipped; their size counts as done
                    // in the fallback ratio.
                    if(tryCount.bundleData.needToLoad == false 
                        && tryCount.isCached == true)
                    {
                        skippedSize += patchInfo.fileSize;
                        
                        AbstractSingleton<Logger>.Instance.DE_LOG( "file download canceled. url = " + patchInfo.url + ", fileSize = " 
                            + patchInfo.fileSize );
                    }
                    else
                    {
                        // Round-robin dealing: with 23 bundles, lanes 0 to 2 get three and lanes 3
                        // to 9 get two.
                        backGround[(i2++) % progressRatio].list.Add(tryCount);
                    
                        allDone = false;
                    }
                }
                
                if(allDone == false)
                {
                    _downloadCount = 0;
                    
                    for(int i = 0; i < progressRatio; ++i)
                    {
                        AbstractSingleton<Logger>.Instance.DE_LOG("downloadList count = " + backGround[i].list.Count);
                    
                        // Every lane runs, even an empty one, which marks itself done at once; the
                        // wait below needs all ten to report success.
                        Coroutine c = StartCoroutine(DownloadRoutineBody(i, backGround[i], progressHandler));
                        _downloadCount += backGround[i].list.Count;
                    }
                    
                    _lastLoadRealTime = RealTime.time;
                    
                    while(true)
                    {
                        int successCount = 0;
                        long loadedBytes = 0;
                        for(int i = 0; i < progressRatio; ++i)
                        {
                            if(backGround[i].success)
                            {
                                successCount++;
                            }
                            
                            loadedBytes += backGround[i].loadedBytes;
                        }
                        
                        if(successCount == progressRatio)
                        {
                            break;
                        }
                        
                        if(_patchSize > 0)
                        {
                            // Ratio in ten-thousandths of the uncached size: 5 MB of 20 MB gives
                            // 2500.
                            int ratio = (int)(loadedBytes * MAX_DOWNLOAD_RATIO / _patchSize);
                            if(progressHandler != null)
                            {
                                progressHandler.Callback(ratio);
                            }
                        }
                        else
                        {
                            // With nothing to fetch from the network, the ratio sets skipped plus
                            // loaded bytes against the total size of the unopened bundles.
                            int ratio = (int)((skippedSize + loadedBytes) * MAX_DOWNLOAD_RATIO / error_size);
                            if(progressHandler != null)
                            {
                                progressHandler.Callback(ratio);
                            }
                        }
                        
                        yield return new WaitForSeconds(0.1f);
                    }
                }
                
                float endLoadingTime = RealTime.time;
                float sumLoadingTime = endLoadingTime - startLoadingTime;
                
                AbstractSingleton<Logger>.Instance.DE_LOG("patchBundle load limitTerm = " + sumLoadingTime);
            
                if(progressHandler != null) 
                {
                    progressHandler.Callback(ResourceManager.MAX_DOWNLOAD_RATIO);
                }
            }
        }
        
        // One frame passes between the final ratio and PREPARE_COMPLETED.
        yield return null;
    
        AbstractSingleton<Logger>.Instance.DE_LOG("PrepareLevel Call LoadAssets levelName = " + levelName);
        
        if(progressHandler != null)
        {
            progressHandler.Callback(ResourceManager.PREPARE_COMPLETED);
        }
    }

    /// <summary>
    /// Popup callback; null or false leaves the download waiting.
    /// </summary>
    private void ContinueToDownload( object data )
    {
        if(data != null)
        {
            if((bool)data)
            {
                _isDownloadingPatchBundle = true;        
            }
        }
    }   
    
    public ResourceRepository GetResourceRepository()
    {
        return _resourceRepository;
    }
    
    public void SetResourceRepository(ResourceRepository resourceRepository)
    {
        _resourceRepository = resourceRepository;
    }

    /// <summary>
    /// A set ResourceRepository answers by file name alone. With patching, the asset's bundle must
    /// already be in loadedBundleList, and an object already loaded from it is reused. Without a
    /// callback the asset loads synchronously; with one, this returns null and the callback later
    /// gets the object, or null on failure. Without patching it is Resources.Load.
    /// </summary>
    public UnityEngine.Object Load(
        string resourceName, 
        Type type,
        bool retainAfterLevelChange = true,
        CallbackHandler callback = null)
    {
        if(_resourceRepository != null)
        {
            string assetbundleFileName = Path.GetFileName(resourceName);
            UnityEngine.Object loadedObject = _resourceRepository.Get( assetbundleFileName );
            if(loadedObject != null)
            {                       
                return loadedObject;
            }
            else
            {
                AbstractSingleton<Logger>.Instance.DE_LOG( "Local bundle had not Object. name = " + assetbundleFileName);
                return null;
            }
        }

        bool usePatch = AbstractSingleton<MainManager>.Instance.usePatch;
        if(usePatch)
        {
            AssetInfo assetInfo = null;
            if(assetInfoList.TryGetValue(resourceName, out assetInfo))
            {
                BundleLoadInfo info;
                if(loadedBundleList.TryGetValue(assetInfo.bundleName, out info))
                {
                    string resourceFileName = Path.GetFileName(resourceName);
                    
                    UnityEngine.Object loadedObject;
                    if(info.loadedObjects.TryGetValue(resourceFileName, out loadedObject))
                    {
                        return loadedObject;
                    }
                    else
                    {
                        // Callbacks for the same file name share one asynchronous load; only the
                        // first starts it and turns the loading indicator on.
                        if(callback != null)
                        {
                            List<CallbackHandler> callbackList;
                            if(loadingAssets.TryGetValue(resourceFileName, out callbackList))
                            {
                                callbackList.Add(callback);
                                
                                AbstractSingleton<Logger>.Instance.DE_LOG("already async loading asset:" + resourceFileName + ", " + callbackList.Count);
                            }
                            else
                            {
                                AbstractSingleton<Logger>.Instance.DE_LOG("ret firstLoading asset:" + resourceFileName);
                                
                                AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetLoadingIndicator(true, 1);
                                
                                callbackList = new List<CallbackHandler>();
                                callbackList.Add(callback);
                                loadingAssets[resourceFileName] = callbackList;
                            
                                AssetBundleRequest request = info.bundle.LoadAsync(resourceFileName, type);
                                
                                // LoadAsyncBody records the object and calls every queued callback
                                // when the request finishes.
                                Coroutine routine = StartCoroutine(LOAD_ASYNC_BODY, 
                                        new LoadAsyncBodyData(request, resourceFileName, assetInfo.bundleName, retainAfterLevelChange));
                            }
                            
                            return null;
                        }
                        else
                        {
                            // On the synchronous path the object is cached in the bundle's
                            // loadedObjects. With retainAfterLevelChange, the bundle becomes a
                            // release candidate at the next level change.
                            loadedObject = info.bundle.Load(resourceFileName, type);  
                            
                            if(loadedObject != null)
                            {
                                info.loadedObjects[resourceFileName] = loadedObject;
                                
                                if(retainAfterLevelChange)
                                {
                                    unloadBundleWhenChanged[assetInfo.bundleName] = info;
                                }
                            }
                            else
                            {
                                AbstractSingleton<Logger>.Instance.LOG_ERROR( "Is there no asset " + resourceName + " in Asset Bundle=" + assetInfo.bundleName);
                            }
                        }
                        
                        return loadedObject;
                    }
                }
                else
                {
                    AbstractSingleton<Logger>.Instance.LOG_ERROR("not found url resource into loadedBundleList = " + resourceName + ", " + assetInfo.bundleName);
                }
            }
            else
            {
                AbstractSingleton<Logger>.Instance.LOG_ERROR("not found url resource into assetInfoList = " + resourceName);
            }

            return null;
        }
        else
        {
            UnityEngine.Object resource = Resources.Load(resourceName, type);
            return resource;
        }
    }
    
    /// <summary>
    /// Carries an asynchronous request to LoadAsyncBody through StartCoroutine's single object
    /// parameter; unloadAfterLevelChanged receives Load's retainAfterLevelChange.
    /// </summary>
    private sealed class LoadAsyncBodyData
    {
        public AssetBundleRequest request;
        public string resourceName;
        public string bundleName;
        public bool unloadAfterLevelChanged;
        
        public LoadAsyncBodyData(AssetBundleRequest request, string resourceName, string bundleName, 
            bool unloadAfterLevelChanged)
        {
            this.request = request;
            this.resourceName = resourceName;
            this.bundleName = bundleName;
            this.unloadAfterLevelChanged = unloadAfterLevelChanged;
        }
    }
    
    /// <summary>
    /// Waits for the request and caches a non-null object on its bundle. It then turns the
    /// indicator off, passes the object, possibly null, to every waiting callback, and drops the
    /// entry.
    /// </summary>
    private IEnumerator LoadAsyncBody(LoadAsyncBodyData data)
    {
        while( !data.request.isDone )
        {
            yield return null;
        }

        UnityEngine.Object obj = data.request.asset;
        
        bool success = ( obj != null );
        
        if(success)
        {
            AbstractSingleton<Logger>.Instance.DE_LOG("ret secondLoading asset:" 
                + data.resourceName + ", bundle = " + data.bundleName);
            
            BundleLoadInfo info;
            // The bundle may have been unloaded meanwhile; the object then reaches the callbacks
            // but is not cached.
            if(loadedBundleList.TryGetValue(data.bundleName, out info))
            {
                info.loadedObjects[data.resourceName] = obj;
                
                if(data.unloadAfterLevelChanged)
                {
                    unloadBundleWhenChanged[data.bundleName] = info;
                }
            }
        }
        else
        {
            AbstractSingleton<Logger>.Instance.LOG_ERROR("else ret secondLoading asset:" 
                + data.resourceName + ", bundle = " + data.bundleName);
        }

        AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().SetLoadingIndicator(false, 1);

        List<CallbackHandler> callbackList;
        
        if (loadingAssets.TryGetValue(data.resourceName, out callbackList))
        {
            foreach (CallbackHandler callback in callbackList)
            {
                callback.Callback(obj);
            }
        }
   
        loadingAssets.Remove(data.resourceName);
    }

    // The patch's progress under the names the settings screen reads: done, an error (restart),
    // the download ratio in between, then the patch file itself.
    public const long LOADING_RESULT_FALSE = 0;
    /// <summary>
    /// Aliases of the preparation codes, equal to -1, -2 and 10000.
    /// </summary>
    public const int PATCH_COMPLETED = PREPARE_COMPLETED;
    public const int PATCH_COMPLETED_RESTART = PREPARE_ERROR;
    public const int PATCH_COMPLETED_DOWNLOAD_PATCH_FILE = MAX_DOWNLOAD_RATIO;

    /// <summary>The patch kind the server named with the patch address.</summary>
    public int patchType;

    public void SetPatchType(int patchType)
    {
        this.patchType = patchType;
    }

    /// <summary>
    /// Unity frees unreferenced assets, then the .NET collector runs; the operation
    /// UnloadUnusedAssets returns is not waited for here.
    /// </summary>
    public static void ClearUnusedAssets()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>The patch data of the default locale: its language.</summary>
    public class DefaultPatchData
    {
        /// <summary>
        /// Casts GameDB.lang to its underlying integer value.
        /// </summary>
        public int GetLanguageCode()
        {
            return (int)GameDB.lang;
        }
    }

    /// <summary>
    /// One instance is shared by every caller of GetDefaultPatchData.
    /// </summary>
    private readonly DefaultPatchData defaultPatchData = new DefaultPatchData();

    public DefaultPatchData GetDefaultPatchData()
    {
        return defaultPatchData;
    }

    // The loader under its obfuscated name, called with Load's arguments.
    public UnityEngine.Object LoadResource(string resourceName, Type type, bool retainAfterLevelChange, CallbackHandler callback)
    {
        // Gives the same results as Load, including null when the asset can't be reached or a
        // callback is queued.
        return Load(resourceName, type, retainAfterLevelChange, callback);
    }

    /// <summary>A resource of any type, kept after a level change.</summary>
    public UnityEngine.Object Load(string resourceName)
    {
        // No callback is passed, so this always takes the synchronous path.
        return Load(resourceName, typeof(UnityEngine.Object));
    }
}
