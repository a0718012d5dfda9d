/*
 * Loads avatar images into NGUI UITexture components, first from the local file and, if that
 * fails, by downloading through AliyunHelper and loading the local file again. Loaded Texture2D
 * objects sit in static dictionaries shared by every helper instance, keyed by file URL plus
 * texture width and height, with a reference count per key. loadingUrl holds keys whose request is
 * in progress, so other instances wait for them instead of loading the same key twice. LateUpdate
 * checks about once a second whether the object is inside the camera view, and loading happens
 * only while it is visible. ClearCache gives up this instance's reference when it moves to another
 * key or is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using com.game.module.test;
using Com.Game.Module.Role;

[Hotfix(HotfixFlag.Stateless)]
class AliyunDownImageHelper : MonoBehaviour {

    // 缓存变量，资源名为key
    private static Dictionary<string, Texture2D> cachedAssets = new Dictionary<string, Texture2D>();
    /// <summary>
    /// Reference count per key: how many helper instances currently show the cached texture; when a
    /// release finds it at 1, both entries are removed.
    /// </summary>
    private static Dictionary<string, int> cachedLinks = new Dictionary<string, int>();

    /// <summary>
    /// Keys whose WWW request is running; LoadTexture waits while its own key is listed here.
    /// </summary>
    private static List<string> loadingUrl = new List<string>();

    private string path;
    private UITexture texture;

    private bool visible;
    private Camera gameCamera;

    /// <summary>
    /// Zero means LateUpdate has not run yet; after that it holds the time of the last visibility
    /// check.
    /// </summary>
    private float upDateTime;

    /// <summary>
    /// Counts cache removals made by this instance; on the 11th it resets to 0 and calls
    /// Resources.UnloadUnusedAssets.
    /// </summary>
    private int unIndex;
    /// <summary>
    /// Key this instance is showing; isAdd is true only when this instance has counted itself in
    /// cachedLinks for it.
    /// </summary>
    private string loadUrl;
    private bool isAdd;

    /// <summary>
    /// Adds the helper if it is missing and stores the path; it loads at once only if already
    /// visible, otherwise LateUpdate starts the load when the object comes into view.
    /// </summary>
    static public void LoadImage(string fileName, UITexture texture) {
        var img = NGUITools.AddMissingComponent<AliyunDownImageHelper>(texture.gameObject);
        img.path = Singleton<RoleMode>.Instance.GetAvatarImageFilePath(fileName);
        img.texture = texture;
        if(img.visible)
            img.LoadImage();
    }

    private void LoadImage()
    {
        if (!texture || string.IsNullOrEmpty(path))
            return;
        // The delegate runs only when the local file fails to load; it then downloads at the
        // texture's pixel size and loads the path again.
        this.LoadFilePath(path, this.texture, delegate {
            // 下载新的
            AliyunHelper.Instance.AsyncGetObject(path, parm => {
                this.OnDownloadAvatarResult(path, texture);
            }, texture.width, texture.height);
        });
    }
    void _OnBecameVisible()
    {
        visible = true;
        LoadImage();
    }
    void _OnBecameInvisible()
    {
        visible = false;
    }
    void _OnDisable()
    {
        _OnBecameInvisible();
    }
    void LateUpdate()
    {
        // The first frame sets upDateTime to now minus 0.1–0.5 s so instances check at different
        // times; for example, at t=10.0 with an offset of 0.3 it becomes 9.7, and the first check
        // runs after 10.7.
        if (this.upDateTime != 0)
        {
            if (Time.realtimeSinceStartup > upDateTime + 1)
            {
                upDateTime = Time.realtimeSinceStartup;
                if (this.gameCamera == null)
                    gameCamera = NGUITools.FindCameraForLayer(this.gameObject.layer);
                if (this.gameCamera == null)
                    return;
                Vector3 vec = this.gameCamera.WorldToViewportPoint(transform.position);

                // A margin of 10% beyond each edge of the viewport still counts as visible.
                if (vec.x < -0.1f || vec.x > 1.1f || vec.y < -0.1f || vec.y > 1.1f)
                {
                    if (visible)
                        _OnBecameInvisible();
                }
                else
                {
                    if (!visible)
                        _OnBecameVisible();
                }
            }
        }
        else
        {
            upDateTime = Time.realtimeSinceStartup - Random.Range(0.1f, 0.5f);
        }
    }

    public void OnDownloadAvatarResult(string path, UITexture texture)
    {
        // Clearing loadUrl first keeps LoadTexture's same-key shortcut from skipping the reload of
        // the newly downloaded file.
        ClearCache();
        if (texture)
            LoadFilePath(path, texture);
    }

    void ClearCache()
    {
        if (string.IsNullOrEmpty(loadUrl))
            return;
        // Only decrements if this instance had counted itself.
        if (isAdd && cachedLinks.ContainsKey(loadUrl))
        {
            if (cachedLinks[loadUrl] == 1)
            {
                cachedLinks.Remove(loadUrl);
                cachedAssets.Remove(loadUrl);
                unIndex++;
                if(unIndex > 10)
                {
                    unIndex = 0;
                    Resources.UnloadUnusedAssets();
                }
            }
            else
                cachedLinks[loadUrl]--;
        }
        loadUrl = null;
        isAdd = false;
    }
    public void LoadFilePath(string url, UITexture texture, System.Action errorCallBack = null)
    {
        CoroutineManager.StartCoroutine(LoadTexture("file://" + url, texture, errorCallBack), true);
    }
    void OnDestroy () {
        ClearCache();
    }

    IEnumerator LoadTexture(string url, UITexture texture, System.Action errorCallBack = null)
    {
        if (!texture)
            yield break;
        var loadUrl = url + "_" + texture.width + "_" + texture.height;
        // Skips the load if the same key is already shown and its texture is not named "sq".
        if (this.loadUrl == loadUrl && texture.mainTexture != null && texture.mainTexture.name != "sq")
            yield break;
        ClearCache();
        this.loadUrl = loadUrl;
        int lopCount = 0;
        // Waits up to 300 frames for another instance loading the same key, then takes the key
        // over regardless.
        while (loadingUrl.Contains(this.loadUrl) && lopCount < 300)
        {
            yield return 0;
            lopCount++;
        }
        loadingUrl.Remove(this.loadUrl);
        if (!texture)
            yield break;
        // On a cache hit the texture is shared and its count raised instead of loading it again.
        if (cachedAssets.ContainsKey(this.loadUrl))
        {
            texture.mainTexture = cachedAssets[this.loadUrl];
            cachedLinks[this.loadUrl]++;
            isAdd = true;
            yield break;
        }
        loadingUrl.Add(this.loadUrl);
        var www = new WWW(this.loadUrl);
        yield return www;
        loadingUrl.Remove(this.loadUrl);
        if (!texture)
            yield break;
        var loadedTexture = www.error == null ? www.texture : null;
        if (loadedTexture == null)
        {
            if (errorCallBack != null)
                errorCallBack();
            else
                Debug.LogError(www.error);
        }
        else
        {
            loadedTexture.filterMode = FilterMode.Bilinear;
            texture.mainTexture = loadedTexture;
            cachedAssets.Add(this.loadUrl, loadedTexture);
            cachedLinks.Add(this.loadUrl, 1);
            isAdd = true;
        }
        www.Dispose();
    }
}
