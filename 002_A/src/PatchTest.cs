using System.Collections;
using System.IO;
using LitJson;
using UnityEngine;

public partial class PatchTest : MonoBehaviour
{
    private AssetBundle iFacebook = null;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadSingleAssetBundle(string fileName, Vector3 pos, int version = 1, bool bSave = false)
    {
        string path = "";
        if (Application.platform == RuntimePlatform.Android)
        {
            path = System.IO.Path.Combine("file://" + Application.persistentDataPath, fileName);

        }
        else
        {
            path = System.IO.Path.Combine("file://" + Application.persistentDataPath, fileName);
        }

        // Yields one frame at a time until the cache reports ready, so the request below never
        // starts before that.
        while (!Caching.ready)
        {
            yield return null;
        }

        WWW www2 = new WWW(path);
        // Suspends until the request finishes; assetBundle is null when the file is absent or is
        // not a bundle, which leads to the error log.
        yield return www2;
        AssetBundle bundle = www2.assetBundle;
        if (bundle != null)
        {
            Debug.Log("isDone success");
            Debug.Log("bundle name:" + bundle.name);
            Object[] asset = bundle.LoadAllAssets();
            for (int i = 0; i < asset.Length; i = i + 1)
                Debug.Log("bundle include file:(" + i + ")" + asset[i].name);
            Object abResource = bundle.mainAsset;
            // The as cast gives null when the main asset is not a GameObject.
            GameObject go = Instantiate(abResource, pos, Quaternion.identity) as GameObject;
            www2.Dispose();
        }
        else
        {
            Debug.LogError(path + "error");
        }
    }

    IEnumerator LocalizeImageAssetBundleCache(string fileName, int version = 1, bool bSave = false)
    {
        string path = "";
        if (Application.platform == RuntimePlatform.Android)
        {
            path = Path.Combine("file://" + Application.persistentDataPath, fileName);
        }
        else
        {
            path = Path.Combine("file://" + Application.persistentDataPath, fileName);
        }

        while (!Caching.ready)
        {
            yield return null;
        }

        WWW www2 = new WWW(path);
        yield return www2;
        AssetBundle bundle = www2.assetBundle;
        if (bundle != null)
        {
            Debug.Log("isDone success");
            Debug.Log("bundle name:" + bundle.name);
            Object[] asset = bundle.LoadAllAssets();
            for (int i = 0; i < asset.Length; i = i + 1)
                Debug.Log("bundle include file:(" + i + ")" + asset[i].name);
            Object abResource = bundle.mainAsset;

        }
        else
        {
            Debug.LogError(path + "error");
        }
    }

    IEnumerator LoadDataBundleFromFile()
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        // The bundle loads synchronously, so this coroutine only yields while waiting for the
        // cache, and the result is only reported through the log.
        AssetBundle dataBundle = AssetBundle.CreateFromFile(string.Concat(Application.dataPath, "/files/data.bundle"));
        if (dataBundle != null)
        {
            Debug.Log("success to load iFacebook!");
        }
        else
        {
            Debug.LogError("gg , can't load iFacebook");
        }
    }

    /// <summary>
    /// The buttons sit in one column at x=1600, 100 pixels apart; the last two load scenes by name,
    /// so those scenes must be in the build.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(1600, 0, 200, 100), "下載資源包"))
        {
            Coroutine c = StartCoroutine(LocalizeDataAssetBundleCache());

        }
        if (GUI.Button(new Rect(1600, 100, 200, 100), "讀取配置表"))
        {
            Application.LoadLevel("FBLoginDemo");
        }
        if (GUI.Button(new Rect(1600, 200, 200, 100), "加載游戏场景"))
        {
            Application.LoadLevel("Room");
        }
    }
}
