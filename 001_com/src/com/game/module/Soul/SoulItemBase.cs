/*
 * Displays one soul slot: a level label, a description label, an upgrade hint sprite and an effect
 * model loaded under the icon. Init finds the child widgets under the given object and then calls
 * SetSoul. SetSoul looks up the soul's SysSoul record, reloads the effect only when its id
 * changed, fills the labels and wires the icon click to SoulView. loadEffect loads the model
 * asynchronously and rescales its particles to the screen, while destoryEffectGo and OnDestory
 * tear it down. IsCanUp decides whether the upgrade hint shows.
 */
namespace Com.Game.Module.Soul
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.effect;
    using com.game.utils;
    using com.game.vo;
    using com.game.module.test;
    using PCustomDataType;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class SoulItemBase : MonoBehaviour
    {
        public Button btn;
        public UILabel txtLv;
        public GameObject _go;
        public GameObject effectParent;
        /// <summary>
        /// The current effect instance; its name is set to the effect id so that SetSoul can tell
        /// whether the loaded effect still matches the soul.
        /// </summary>
        public GameObject effectGo;
        public PSoul data;
        public SysSoul sysSoul;
        public UISprite spr_UP;
        public byte typeNum;
        public UILabel attr;
        private UISprite bg;

        /// <summary>
        /// Rebinds the widget references from this component's own object and blanks both labels,
        /// leaving data and the effect as they are.
        /// </summary>
        public void ClearItem()
        {
            this.spr_UP = NGUITools.FindInChild<UISprite>(base.gameObject, "uptips");
            this.bg = NGUITools.FindInChild<UISprite>(base.gameObject, "background");
            this.btn = NGUITools.FindInChild<Button>(base.gameObject, "icon");
            this.txtLv = NGUITools.FindInChild<UILabel>(base.gameObject, "icon/lv");
            this.txtLv.text = string.Empty;
            this.effectParent = NGUITools.FindChild(base.gameObject, "icon/effectParent");
            this.attr = NGUITools.FindInChild<UILabel>(base.gameObject, "attr");
            this.attr.text = string.Empty;
        }

        public virtual byte GetRepos()
        {
            return 0x63;
        }

        public void Init(GameObject go, PSoul _data)
        {
            this._go = go;
            this.spr_UP = NGUITools.FindInChild<UISprite>(go, "uptips");
            if (this.spr_UP != null)
            {
                NGUITools.SetActive(this.spr_UP, false);
            }
            this.bg = NGUITools.FindInChild<UISprite>(go, "background");
            this.btn = NGUITools.FindInChild<Button>(go, "icon");
            // Without an icon button the slot's labels stay unbound and SetSoul is not run.
            if (this.btn != null)
            {
                this.btn.SetActive(true);
                this.txtLv = NGUITools.FindInChild<UILabel>(go, "icon/lv");
                this.txtLv.text = string.Empty;
                this.attr = NGUITools.FindInChild<UILabel>(base.gameObject, "attr");
                this.attr.text = string.Empty;
                this.effectParent = NGUITools.FindChild(go, "icon/effectParent");
                this.SetSoul(_data);
            }
        }

        public bool IsCanUp()
        {
            if ((this.data != null) && (this.sysSoul != null))
            {
                // cost is indexed by lvl - 1, and its second entry is compared with the player's
                // crystals. At lvl 3 with cost[2][1] = 500 and 600 magicCrystal, the hint shows. A
                // lvl past the table's length hides it.
                if (this.data.lvl <= this.sysSoul.cost.Length)
                {
                    uint num = this.sysSoul.cost[this.data.lvl - 1][1];
                    return (num <= MeVo.instance.magicCrystal);
                }
                return false;
            }
            return false;
        }

        private void loadEffect(GameObject parent, string effectId)
        {
            // Clears the old effect at once so that it does not stay on screen while the new one
            // loads.
            this.destoryEffectGo();
            string url = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject obj1) {
                // The load finishes later, so the callback checks again: the parent may be gone,
                // and a slot emptied in the meantime (data null) gets no effect.
                if (parent != null)
                {
                    if (obj1 != null)
                    {
                        // Removes anything added between the request and this callback, so
                        // overlapping loads leave a single effect.
                        this.destoryEffectGo();
                        if (this.data != null)
                        {
                            GameObject obj2 = UnityEngine.Object.Instantiate(obj1) as GameObject;
                            CommonEffectControler.DoGameObject(obj2, url);
                            NGUITools.SetLayer(obj2, parent.layer);
                            obj2.SetActive(false);
                            obj2.name = effectId;
                            Vector3 localScale = obj2.transform.localScale;
                            obj2.transform.parent = parent.transform;
                            obj2.transform.localPosition = new Vector3(0f, 0f, 360f);
                            obj2.transform.localScale = localScale;
                            obj2.transform.localEulerAngles = Vector3.zero;
                            obj2.SetActive(true);
                            this.effectGo = obj2;
                            // This is the screen aspect relative to 4:3, times 0.8. On 1920x1080,
                            // 1.778 / 1.333 = 1.333, and 1.333 * 0.8 = 1.067, so the particles
                            // grow by about 7%.
                            float num2 = (((float) Screen.width) / (Screen.height * 1f)) / 1.3333334f;
                            float num3 = num2 * 0.8f;
                            // Looks only under the new effect, so other particles below the slot
                            // keep their scale.
                            ParticleSystem[] componentsInChildren = obj2.GetComponentsInChildren<ParticleSystem>(true);
                            int index = 0;
                            while (index < componentsInChildren.Length)
                            {
                                componentsInChildren[index].Stop();
                                // The size and speed are changed between Stop and Play, so each
                                // system restarts with the scaled values.
                                componentsInChildren[index].startSize *= num3;
                                componentsInChildren[index].startSpeed *= num3;
                                componentsInChildren[index].Play();
                                index++;
                            }
                            UIRQControl control = NGUITools.AddMissingComponent<UIRQControl>(this.effectGo);
                            control.bg = this.bg;
                        }
                    }
                }
            }, null, true, true, false);
        }

        private void destoryEffectGo()
        {
            if (this.effectParent != null)
            {
                // Unity destroys objects at the end of the frame, so childCount and the child
                // indices do not shift while this loop runs.
                for (int i = 0; i < this.effectParent.transform.childCount; i++)
                {
                    UnityEngine.Object.Destroy(this.effectParent.transform.GetChild(i).gameObject);
                }
            }
            this.effectGo = null;
        }

        private void onClick(GameObject go)
        {
            com.game.module.test.Singleton<SoulView>.Instance.UpdateLeftInfo(this.data);
        }

        public void OnDestory()
        {
            this.destoryEffectGo();
            this.data = null;
            this.sysSoul = null;
        }

        public virtual void SetSoul(PSoul _data)
        {
            this.data = _data;
            if (this.data != null)
            {
                this.sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(this.data.soulId);
                // The effect is reloaded when none exists or its name differs from the soul's
                // effect id; otherwise the existing instance, possibly hidden earlier, is shown
                // again.
                if ((this.effectGo == null) || (this.effectGo.name != (this.sysSoul.effect + string.Empty)))
                {
                    this.loadEffect(this.effectParent, this.sysSoul.effect + string.Empty);
                }
                else
                {
                    this.effectGo.SetActive(true);
                }
                this.attr.text = this.sysSoul.desc;
                if (this.sysSoul.type != 100)
                {
                    this.txtLv.text = "Lv." + this.data.lvl;
                }
                ((UIWidgetContainer) this.btn).onClick = new UIWidgetContainer.VoidDelegate(this.onClick);
                if (this.spr_UP != null)
                {
                    NGUITools.SetActive(this.spr_UP, this.IsCanUp());
                }
            }
            else
            {
                this.txtLv.text = string.Empty;
                // An empty slot hides its effect instead of destroying it, so setting a soul with
                // the same effect again reuses the instance.
                if (this.effectGo != null)
                {
                    this.effectGo.SetActive(false);
                }
                ((UIWidgetContainer) this.btn).onClick = null;
                if (this.spr_UP != null)
                {
                    NGUITools.SetActive(this.spr_UP, false);
                }
            }
        }

        public void SetLvlTxt(string txt)
        {
            this.txtLv.text = txt;
        }
    }
}
