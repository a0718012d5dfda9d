/*
 * Ties an effect GameObject's lifetime to a retained asset url. DoGameObject reloads the object's
 * shaders and attaches this component; setting url retains the url in AssetManager and records the
 * component in a static list. Each IntervalUpdate call releases the url of every record whose
 * component has been destroyed and drops that record. Each member first checks its static XLua
 * DelegateBridge and, when set, defers to it.
 */
namespace com.game.module.effect
{
    using com.game.manager;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    public class CommonEffectControler : MonoBehaviour
    {
        private string _url;
        /// <summary>
        /// Shared by all instances; one record per url assignment, so a component whose url is set
        /// twice holds two retains and is released twice.
        /// </summary>
        private static List<TempVo> controlers = new List<TempVo>();
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Awake;
        private static DelegateBridge __Hotfix0_OnDestroy;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_set_url;
        private static DelegateBridge __Hotfix0_IntervalUpdate;
        private static DelegateBridge __Hotfix0_DoGameObject;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommonEffectControler()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Awake()
        {
            DelegateBridge bridge = __Hotfix0_Awake;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DoGameObject(GameObject temp, string url)
        {
            DelegateBridge bridge = __Hotfix0_DoGameObject;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp29(temp, url);
            }
            else
            {
                ModelEffectManager.ReloadShader(temp);
                NGUITools.AddMissingComponent<CommonEffectControler>(temp).url = url;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void IntervalUpdate()
        {
            DelegateBridge bridge = __Hotfix0_IntervalUpdate;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp8();
            }
            else
            {
                // Walks backwards so removing an entry doesn't shift entries still to be checked.
                for (int i = controlers.Count - 1; i >= 0; i--)
                {
                    // Unity's == treats a destroyed component as null, so this catches components
                    // destroyed since the last pass.
                    if (controlers[i].controler == null)
                    {
                        AssetManager.Instance.releaseUrl(controlers[i].url, false);
                        controlers.Remove(controlers[i]);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDestroy()
        {
            // Nothing is released here without a bridge; the url stays retained until the next
            // IntervalUpdate sees this component destroyed.
            DelegateBridge bridge = __Hotfix0_OnDestroy;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this);
            }
        }

        public string url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DelegateBridge bridge = __Hotfix0_get_url;
                return ((bridge == null) ? this._url : bridge.__Gen_Delegate_Imp31(this));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                DelegateBridge bridge = __Hotfix0_set_url;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp29(this, value);
                }
                else
                {
                    this._url = value;
                    AssetManager.Instance.retainUrl(this.url);
                    controlers.Add(new TempVo { controler = this, url = this._url });
                }
            }
        }
    }
}
