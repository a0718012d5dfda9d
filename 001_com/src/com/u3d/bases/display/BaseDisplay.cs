using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.u3d.bases.display
{
    /// <summary>
    /// A thing of the scene: its data (Vo), its root object (GoBase, placed at Vo.X/Vo.Y), the
    /// model loaded from Vo.ClothUrl under it (GoCloth), and the controller the kinds of display
    /// add to the root (AddScript; a monster's YieldAddScript, started there as a coroutine, adds its
    /// ActionControler at once and the others one per frame). SetVo builds it; once the model is in,
    /// its ActionMgr's role (InitAnimation), addOthersAfterLoadModel, the weapon (Vo.weaponUrl),
    /// CreatedModeSucced and Vo.ModelLoadCallBack follow.
    /// </summary>
    public class BaseDisplay
    {
        public DisplayVo Vo;
        public BaseControler Controller;
        public GameObject GoBase;
        public GameObject GoCloth;
        public GameObject GoWeapon;
        public int Type;
        public int CurDire;
        public bool isCreatedModeSucced;
        public bool isSpirit;
        public bool isSpiritWeapon;
        protected string _modelUrl;
        protected string _modelMUrl;
        /// <summary>Whether the display is on the map (AppMap clears it when it takes the display off).</summary>
        public bool IsUsing = true;
        /// <summary>Whether the display's object is enabled (its controller tells it).</summary>
        public bool Enable = true;
        /// <summary>Hidden from enemies' search and from view.</summary>
        public bool NoBeFind;
        /// <summary>A drop that only the hero's own pick up, not the automatic one, takes; or that no one may take.</summary>
        public bool cannotAutoPick;
        public bool cannotPick;
        public bool IsShowWingEffect = true;
        public GameObject GoMount;
        public GameObject GoWing;
        public GameObject GoMask;
        public GameObject _footShadowGameObject;
        public SpriteRenderer _footShadowSpriteRender;
        public float _footShadowScaleX = 1f;
        public float _footShadowScaleY = 1f;
        protected GameObject _fashionEffect;

        public virtual string Key
        {
            get { return this.Vo == null ? null : this.Vo.Key; }
        }

        protected virtual string SortingLayer
        {
            get { return "Default"; }
        }

        public DisplayVo GetVo()
        {
            return this.Vo;
        }

        public T GetMeVoByType<T>() where T : DisplayVo
        {
            return this.Vo as T;
        }

        public T GetMeByType<T>() where T : BaseDisplay
        {
            return this as T;
        }

        public BaseDisplay()
        {
            // The root is there from the start: a panel may hang it in its place before SetVo
            // (ResourceFightView's resource models).
            this.GoBase = new GameObject("display");
        }

        public virtual void SetVo(DisplayVo vo, bool reset = true)
        {
            // The first Vo takes the root the display was made with; a Vo set again with reset gets a new one.
            bool first = this.Vo == null;
            this.Vo = vo;
            this.Type = vo.Type;
            this.IsUsing = true;
            if (this.GoBase == null || reset && !first)
            {
                this.GoBase = new GameObject(vo.Key ?? vo.Name ?? "display");
            }
            else if (first)
            {
                this.GoBase.name = vo.Key ?? vo.Name ?? "display";
            }
            this.Pos(vo.X, vo.Y);
            if (!string.IsNullOrEmpty(vo.ClothUrl))
            {
                this.CreateMode(vo.ClothUrl);
            }
        }

        protected virtual void CreateMode(string url)
        {
            this._modelUrl = url;
            this._modelMUrl = this.Vo.Mapping;
            BatchLoader.LoadUnit(this._modelUrl, this._modelMUrl, this.LoadModelCallBack);
        }

        protected void LoadModelCallBack(GameObject model)
        {
            if (model == null || this.GoBase == null)
            {
                return;
            }
            this.GoCloth = model;
            this.GoCloth.transform.SetParent(this.GoBase.transform, false);
            this.AddScript(this.GoBase);
            if (this is MonsterDisplay)
            {
                CoroutineManager.StartCoroutine((this as MonsterDisplay).YieldAddScript(this.GoBase));
            }
            // The model's actions take its role of the action table (by the model's asset name).
            ActionMgr actions = this.GoCloth.GetComponent<ActionMgr>();
            if (actions != null)
            {
                actions.InitAnimation(System.IO.Path.GetFileNameWithoutExtension(this._modelUrl));
            }
            this.addOthersAfterLoadModel();
            if (!string.IsNullOrEmpty(this.Vo.weaponUrl))
            {
                this.CreateWeapon(this.Vo.weaponUrl, this.Vo.weaponEffectUrl);
            }
            this.isCreatedModeSucced = true;
            this.CreatedModeSucced();
            if (this.Vo.ModelLoadCallBack != null)
            {
                this.Vo.ModelLoadCallBack(this);
            }
        }

        protected virtual void AddScript(GameObject go)
        {
        }

        protected virtual void addOthersAfterLoadModel()
        {
        }

        protected virtual void CreatedModeSucced()
        {
        }

        /// <summary>Loads the weapon model and hangs it under the model.</summary>
        public virtual void CreateWeapon(string url, string effectUrl)
        {
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject weapon)
            {
                if (weapon == null || this.GoCloth == null)
                {
                    return;
                }
                if (this.GoWeapon != null)
                {
                    Object.Destroy(this.GoWeapon);
                }
                this.GoWeapon = (GameObject) Object.Instantiate(weapon);
                this.GoWeapon.transform.SetParent(this.GoCloth.transform, false);
            });
        }

        /// <summary>A place on the ground: Vo.Y is the world z (as the callers read it back).</summary>
        public void Pos(float x, float y)
        {
            this.Pos(x, 0f, y);
        }

        public void Pos(float x, float y, float z)
        {
            this.Vo.X = x;
            this.Vo.Y = z;
            if (this.GoBase != null)
            {
                this.GoBase.transform.position = new Vector3(x, y, z);
            }
        }

        /// <summary>Turns the display to one of the eight directions (Directions).</summary>
        public virtual void ChangeDire(int dire)
        {
            this.CurDire = dire;
            if (this.GoCloth != null)
            {
                this.GoCloth.transform.localRotation = Quaternion.Euler(0f, dire * 45f, 0f);
            }
        }

        public void ChangeAngle(float angle)
        {
            if (this.GoCloth != null)
            {
                this.GoCloth.transform.localRotation = Quaternion.Euler(0f, angle, 0f);
            }
        }

        /// <summary>A new fashion: the vo picks the body model, which is loaded again (callback: told when it is in).</summary>
        public void ChangeFashion(uint fashionId, int star, System.Action<BaseDisplay> callback, bool show)
        {
            this.Vo.fashionId = fashionId;
            this.Vo.FashionStar = (byte) star;
            if (callback != null)
            {
                this.Vo.ModelLoadCallBack = callback;
            }
            if (this.GoCloth != null)
            {
                Object.Destroy(this.GoCloth);
                this.GoCloth = null;
            }
            this.isCreatedModeSucced = false;
            if (!string.IsNullOrEmpty(this.Vo.ClothUrl))
            {
                this.CreateMode(this.Vo.ClothUrl);
            }
        }

        /// <summary>Whether ChangeMount shows the mount even when its show is false; the panels clear it.</summary>
        public bool IsCheckShowMount = true;

        /// <summary>Plays the model's show action (backToIdle: its idle one) and then calls back.</summary>
        public void PlayUIShow(System.Action callBack = null, bool backToIdle = false)
        {
            ActionMgr mgr = this.GoCloth == null ? null : this.GoCloth.GetComponent<ActionMgr>();
            if (mgr != null)
            {
                mgr.SetImmediately(backToIdle ? ActionState.NAME_IDLE : ActionState.NAME_SHOW);
            }
            if (callBack != null)
            {
                callBack();
            }
        }

        public void ShowHideWeapon(bool show)
        {
            if (this.GoWeapon != null)
            {
                this.GoWeapon.SetActive(show);
            }
        }

        public void ChangeWeapon(uint weaponId, int star, bool show = true)
        {
            this.Vo.WeaponId = weaponId;
            this.Vo.WeaponStar = (byte) star;
            this.CreateWeapon(this.Vo.weaponUrl, this.Vo.weaponEffectUrl);
            this.ShowHideWeapon(show);
        }

        public void ChangeWing(uint wingId, int star, bool show = true)
        {
            this.Vo.WingId = wingId;
            this.Vo.WingStar = (byte) star;
            this.HangModel(wingId > 0 ? this.Vo.wingModelUrl : null, ref this.GoWing, show);
        }

        public void ChangeMask(uint maskId, bool show = true)
        {
            this.Vo.MaskId = maskId;
            this.HangModel(maskId > 0 ? this.Vo.maskModelUrl : null, ref this.GoMask, show);
        }

        /// <summary>Mount id and grade pick the mount's model (none for id 0); show false keeps it hidden.</summary>
        public void ChangeMount(uint mountId, int grade = 1, uint star = 0, uint ratio = 0, bool show = true)
        {
            this.Vo.MountGrade = (byte) grade;
            this.Vo.MountStar = (byte) star;
            this.Vo.MountId = mountId;
            this.HangModel(mountId > 0 ? this.Vo.mountUrl : null, ref this.GoMount, show || this.IsCheckShowMount);
        }

        /// <summary>Replaces the model hung under the root by the one at url (none when url is empty).</summary>
        protected void HangModel(string url, ref GameObject slot, bool show)
        {
            if (slot != null)
            {
                Object.Destroy(slot);
                slot = null;
            }
            if (string.IsNullOrEmpty(url) || this.GoBase == null)
            {
                return;
            }
            GameObject holder = new GameObject(url);
            holder.transform.SetParent(this.GoBase.transform, false);
            holder.SetActive(show);
            slot = holder;
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject model)
            {
                if (model != null && holder != null)
                {
                    ((GameObject) Object.Instantiate(model)).transform.SetParent(holder.transform, false);
                }
            });
        }

        /// <summary>The shadow under the feet (a FootShadow(Clone) under the root, made when first shown).</summary>
        public virtual void ShowFootShadow(bool show)
        {
            if (this._footShadowGameObject == null && show && this.GoBase != null)
            {
                this._footShadowGameObject = new GameObject("FootShadow(Clone)");
                this._footShadowGameObject.transform.SetParent(this.GoBase.transform, false);
                this._footShadowSpriteRender = this._footShadowGameObject.AddComponent<SpriteRenderer>();
            }
            if (this._footShadowGameObject != null)
            {
                this._footShadowGameObject.SetActive(show);
            }
        }

        public void SetFashionEffectVisible(bool show)
        {
            if (this._fashionEffect != null)
            {
                this._fashionEffect.SetActive(show);
            }
        }

        /// <summary>The model flashes red for a moment when hit.</summary>
        public void StartShowModelBeAttackedEffect()
        {
            GameObject cloth = this.GoCloth;
            if (cloth == null)
            {
                return;
            }
            ModelEffectManager.ShowSpriteColorEffect(cloth, Color.red);
            vp_Timer.In(0.1f, delegate
            {
                if (cloth != null)
                {
                    ModelEffectManager.ShowSpriteColorEffect(cloth, Color.white);
                }
            });
        }

        /// <summary>Hides a display that the current scene should not show; the kinds of display decide.</summary>
        public virtual void CheckHide()
        {
        }

        public virtual void Dispose()
        {
            // The controller takes its overhead items (name, hp bar) and its parts with it.
            if (this.Controller != null)
            {
                this.Controller.Dispose();
            }
            if (this.GoBase != null)
            {
                Object.Destroy(this.GoBase);
            }
            this.GoBase = null;
            this.GoCloth = null;
            this.GoWeapon = null;
            this.Controller = null;
            this.isCreatedModeSucced = false;
        }
    }
}
