/*
 * Loads an asset bundle from cache or download and reports the result through callbacks. Load
 * attaches the component and stores URL, version and callbacks; Unity then calls Start, which runs
 * the coroutine. It waits for the cache to be ready, fetches the bundle for that version, and
 * calls the error callback with the URL prefixed or the loaded callback. The bundle is unloaded
 * with false right after the loaded callback, so the callback must take what it needs before
 * returning.
 */
using UnityEngine;
using System.Collections;

public class BattlePackLoader : MonoBehaviour
{
    public string       BundleURL;
    public int          version;

    public delegate void AssetBundleCallback(AssetBundle assetBundle);
    public delegate void AssetBundleErrorCallback(string error);

    /// <summary>
    /// Set directly by Load, so each loader has exactly the callbacks passed to it.
    /// </summary>
    event AssetBundleCallback       OnLoaded;
    event AssetBundleErrorCallback  OnFailed;

    void callLoaded(AssetBundle assetBundle)
    {
        if(OnLoaded != null)
        {
            OnLoaded(assetBundle);
        }
    }

    void callError(string error)
    {
        if(OnFailed != null)
        {
            OnFailed("Couldn't load asset bundle '" + BundleURL + "'\n" + error);
        }
    }

    /// <summary>
    /// The download does not begin here but in Start, which Unity calls on the new component.
    /// </summary>
    public static BattlePackLoader Load(GameObject    go, string BundleURL, int version, AssetBundleCallback OnLoaded, AssetBundleErrorCallback OnFailed)
    {
        BattlePackLoader    loader = go.AddComponent<BattlePackLoader>();

        loader.BundleURL    = BundleURL;
        loader.version      = version;
        loader.OnLoaded     = OnLoaded;
        loader.OnFailed     = OnFailed;

        return loader;
    }

    void Start()
    {
        StartCoroutine(DownloadAndCache());
    }

    IEnumerator DownloadAndCache()
    {
        // Wait for the Caching system to be ready
        while (!Caching.ready)
        {
            yield return null;
        }

        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using (WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version))
        {
            yield return www;
            // On error the loaded callback is never called.
            if (www.error != null)
            {
                callError(www.error);
                yield break;
            }
            AssetBundle bundle = www.assetBundle;

            callLoaded(bundle);

            // Passing false frees the bundle data while keeping assets the callback already
            // loaded.
            bundle.Unload(false);
        }
    }
}
