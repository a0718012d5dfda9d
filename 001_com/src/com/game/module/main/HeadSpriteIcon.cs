/*
 * Shows a player's avatar either as a job sprite from the CommonIcon atlas or as an image file
 * drawn on the UITexture on the same object. SetInfo records the role and eTag. Outside the
 * community view it checks the eTag with RoleMode and then either loads the stored file, when the
 * eTag saved in PlayerPrefs matches, or requests a download. Loaded textures are shared through
 * static dictionaries keyed by eTag with a reference count, and a static loading list stops two
 * icons fetching the same eTag at once. About once a second LateUpdate checks whether the icon is
 * in the camera view, and the icon listens for RoleMode avatar events only while it is.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.main
{
    public class HeadSpriteIcon : MonoBehaviour
    {
        private UISprite spr_img;
        private UITexture tex_img;
        public ulong roleID;
        public byte job;
        public string eTag;
        public bool isRect = true;
        /// <summary>
        /// Set when RoleMode.HeadIconCheck returns a non-empty string. Without it, _SetInfo shows
        /// only the job sprite.
        /// </summary>
        private bool isPass = false;

        /// <summary>
        /// True only for the player's own icon in the community view with eTag "1". It makes
        /// ShowNormalAvatar leave the sq texture in place.
        /// </summary>
        private bool isShowSq = false;
        private bool hasTexture = false;
        private string sqPath = "sq/sq";
        private Texture2D sq;

        private bool isAddTexture = false;
        /// <summary>
        /// Counts cache entries freed by this instance. Every 11th one calls
        /// Resources.UnloadUnusedAssets.
        /// </summary>
        private int unIndex = 0;
        /// <summary>
        /// The eTag whose shared texture this icon holds a reference to, or null when it holds
        /// none.
        /// </summary>
        private string loadETag;

        void Awake()
        {
            spr_img = gameObject.GetComponent<UISprite>();
            tex_img = gameObject.GetComponent<UITexture>();
            tex_img.enabled = false;
            ShowNormalAvatar();
        }

        /// <summary>
        /// 设置头像图片
        /// </summary>
        /// <param name="roleID">玩家ID</param>

        public void SetInfo(ulong roleID, byte job, string EtagVal, bool isRect = true, bool isCommunityView = false)
        {
            hasTexture = false;
            this.roleID = roleID;
            this.job = job;
            this.isRect = isRect;
            eTag = EtagVal;
            isShowSq = false;
            if(isCommunityView && roleID == MeVo.instance.Id)
            {
                // In the community view only the player's own icon with eTag "1" changes, to the
                // sq texture. Other roles there are left as they were.
                isShowSq = EtagVal == "1";
            }
            sq = Resources.Load(sqPath) as Texture2D;
            if(isCommunityView)
            {
                if (isShowSq && roleID == MeVo.instance.Id)
                {
                    if (sq && tex_img && spr_img)
                    {
                        tex_img.enabled = true;
                        spr_img.enabled = false;
                        tex_img.mainTexture = sq;
                    }
                    
                }
            }
            else
            {
                isPass = RoleMode.Instance.HeadIconCheck(EtagVal) != string.Empty;
                _SetInfo();
            }
            
        }

        private void _SetInfo()
        {
            if (!isPass)
            {
                ClearCache();
                ShowNormalAvatar();
                return;
            }
            // When the eTag stored under roleID + "AVATAR_ETAG" equals this icon's eTag, the
            // avatar file on disk is loaded. Otherwise a download is requested, and OnImageUpdate
            // loads the file once RoleMode raises UPDATE_AVATAR_IMAGE for this role while
            // subscribed.
            string etagBuf = PlayerPrefs.GetString(roleID + "AVATAR_ETAG");
            if (eTag == etagBuf)
            {
                SetFilePath(RoleMode.Instance.GetAvatarImageFilePath(roleID.ToString()));
            }
            else
            {
                com.game.AppNet.main.ReqDowloadAvatar(roleID.ToString());
            }
        }

        // 设置文件路径
        public void SetFilePath(string url)
        {
            Debug.LogWarning("SetFilePath:" + url);
            CoroutineManager.StartCoroutine(LoadTexture("file://" + url), true);
        }

        void OnDestroy()
        {
            RoleMode.Instance.dataUpdatedWithParam -= OnImageUpdate;
            ClearCache();
        }
        
        /// <summary>
        /// Releases this icon's reference to loadETag's texture. The last reference removes the
        /// entry from both dictionaries, and otherwise the count only drops. For example, two icons
        /// sharing a texture leave a count of 1 after the first call, and the second call removes
        /// the entry.
        /// </summary>
        void ClearCache()
        {
            if (string.IsNullOrEmpty(loadETag))
            {
                return;
            }
            if (cachedLinks[loadETag] == 1){
                cachedLinks.Remove(loadETag);
                cachedAssets.Remove(loadETag);
                unIndex++;
                if(unIndex > 10)
                {
                    unIndex = 0;
                    Resources.UnloadUnusedAssets();
                }
            }
            else
            {
                cachedLinks[loadETag] -= 1;
            }
            loadETag = null;
        }

        /// <summary>
        /// Static, so all icons share one texture and one count for each eTag.
        /// </summary>
        static Dictionary<string, Texture2D> cachedAssets = new Dictionary<string, Texture2D>();
        static Dictionary<string, int> cachedLinks = new Dictionary<string, int>();
        /// <summary>
        /// eTags that some icon is downloading right now.
        /// </summary>
        static List<string> loadingEtag = new List<string>();

        IEnumerator LoadTexture(string url)
        {
            if (tex_img)
            {
                string newETag = eTag;
                // 解决动态列表刷新不同步的问题
                if (loadETag != newETag)
                {
                    ClearCache();
                    int index = 0;
                    // Waits up to 300 frames while another icon downloads the same eTag, so that
                    // icon's cached result can be reused.
                    while (loadingEtag.Contains(newETag) && index < 300)
                    {
                        index++;
                        yield return 0;
                    }
                    loadingEtag.Remove(newETag);
                    // Stops if the component was destroyed or SetInfo moved the icon to another
                    // eTag during the wait.
                    if (!tex_img || newETag != eTag)
                    {
                        yield break;
                    }

                    if (cachedAssets.ContainsKey(newETag))
                    {
                        spr_img.enabled = false;
                        tex_img.enabled = true;
                        tex_img.mainTexture = cachedAssets[newETag];
                        hasTexture = true;
                        // Cache hit: raises the shared count and records loadETag so ClearCache
                        // can release it later.
                        cachedLinks[newETag] += 1;
                        loadETag = newETag;
                        newETag = null;
                    }
                    else
                    {

                        loadingEtag.Add(newETag);
                        WWW www = new WWW(url);
                        yield return www;
                        loadingEtag.Remove(newETag);
                        if (!tex_img || newETag != eTag)
                        {
                            www.Dispose();
                            www = null;
                            yield break;
                        }

                        // A WWW error counts as a failed load. On failure the job sprite is shown
                        // only when eTag is "1".
                        Texture2D loadedTexture = www.error == null ? www.texture : null;
                        if (loadedTexture == null)
                        {
                            if (eTag == "1")
                            {
                                ShowNormalAvatar();
                            }
                        }
                        else
                        {
                            spr_img.enabled = false;
                            tex_img.enabled = true;
                            loadedTexture.filterMode = FilterMode.Bilinear;
                            loadETag = newETag;
                            if (newETag == eTag)
                            {
                                tex_img.mainTexture = loadedTexture;
                                hasTexture = true;
                                cachedAssets.Add(newETag, loadedTexture);
                                cachedLinks.Add(newETag, 1);
                            }
                        }
                        // Clean ups
                        www.Dispose();
                        www = null;
                    }
                }
            }
        }

        void ShowNormalAvatar()
        {
            if (isShowSq)
            {
                return;
            }

            // An applied image or the sq texture is never swapped for the job sprite here. Callers
            // clear hasTexture first when they want the sprite.
            if(hasTexture)
            {
                return;
            }
            if (spr_img == null || tex_img == null)
            {
                return;
            }
            spr_img.enabled = true;        
            tex_img.enabled = false;
            spr_img.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            spr_img.spriteName = (isRect ? "F_" : string.Empty) + RoleMode.Instance.GetPlayerHeadSpriteName(job);
        }

        private void _OnBecameVisible()
        {
            this.visible = true;
            _SetInfo();
            RoleMode.Instance.dataUpdatedWithParam += OnImageUpdate;
        }

        private void _OnBecameInvisible()
        {
            this.visible = false;
            RoleMode.Instance.dataUpdatedWithParam -= OnImageUpdate;
        }


        void _OnDisable()
        {
            _OnBecameInvisible();
        }

        bool visible = false;
        Camera gameCamera;
        float upDateTime = 0;
        void LateUpdate()
        {
            if (upDateTime == 0)
            {
                // The first frame sets the clock 0.1 to 0.5 s in the past, so different icons run
                // their checks on different frames. After that the view check runs once a second.
                upDateTime = Time.realtimeSinceStartup - UnityEngine.Random.Range(0.1f, 0.5f);
            } else
            {
                if (Time.realtimeSinceStartup > upDateTime + 1)
                {
                    upDateTime = Time.realtimeSinceStartup;
                    if (gameCamera == null)
                    {
                        gameCamera = NGUITools.FindCameraForLayer(gameObject.layer);
                    }
                    if (gameCamera == null)
                    {
                        return;
                    }
                    Vector3 screenPos = gameCamera.WorldToViewportPoint(transform.position);
                    // Counts as off screen only beyond -0.1 to 1.1 on either axis. For example, x
                    // = 1.05 still counts as visible.
                    if (screenPos.x < -0.1f || screenPos.x > 1.1f || screenPos.y < -0.1f || screenPos.y > 1.1f)
                    {
                        if (visible)
                        {
                            this._OnBecameInvisible();
                        }
                    }
                    else if (!visible)
                    {
                        this._OnBecameVisible();
                    }
                }
            }
        }

        void OnImageUpdate(object sender, int code, object param)
        {
            if (code == RoleMode.Instance.UPDATE_AVATAR_IMAGE)
            {
                string _roleID = (string)param;
                // Only events whose string parameter parses to this roleID are used. ulong.Parse
                // throws on a parameter that is not a number.
                if (ulong.Parse(_roleID) == this.roleID)
                {
                    this.SetFilePath(RoleMode.Instance.GetAvatarImageFilePath(_roleID));
                }
            }
            else if (code == RoleMode.Instance.UPDATE_AVATAR_DELETE)
            {
                string _roleID = (string)param;
                if (ulong.Parse(_roleID) == this.roleID)
                {
                    // Resets hasTexture so ShowNormalAvatar replaces the deleted image with the
                    // job sprite.
                    hasTexture = false;
                    ClearCache();
                    this.ShowNormalAvatar();
                }
            }
        }
    }
}
