/*
 * Shows the welcome screen in the city and plays a speech clip. It closes on a tap of the mask or
 * the go button, or by itself after 10 seconds; the tap path first logs newbie step 10040.
 * OpenView with a callback stores it, and HandleBeforeCloseView runs it on every close. On the
 * first close of this object it also schedules navigation to the main task 0.3 seconds later.
 * HandleAfterOpenView marks the welcome as shown on MeVo and attaches a UI effect to the go
 * button.
 */
using System;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.module.effect;
using com.game.sound;
using com.game.utils;
using UnityEngine;
using Assets.Scripts.com.game.module.Task;

namespace com.game.module.main
{
    class WelcomeView : BaseView<WelcomeView>
    {
        GameObject effectGo;
        System.Action callBack = null;
        float closeTime;

        public WelcomeView():base()
        {
            first = true;
        }
        public override string url
        {
            get { return "UI/Main/WelcomeView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.LowLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool waiting
        {
            get { return false; }
        }

        public virtual bool IsCloseCantrol
        {
            get { return false; }
        }

        protected override void Init()
        {
            SoundMgr.Instance.PlaySpeechAudio("100001", null, 0f);

            var c = FindInChild<UIWidgetContainer>("Panel/mask");
            FindInChild<Button>("Panel/btn_go").onClick = (o) => { NewbieStep(); };
            c.onClick = (o) => { NewbieStep(); };
        }

        void NewbieStep()
        {
            com.net.debug.StatisLog.SendNewbieStep(10040);
            CloseView();
        }

        public void OpenView( System.Action CloseCallBack)
        {
            this.callBack = CloseCallBack;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            MeVo.instance.showWelcome = true;
             loadEffect(FindChild("Panel/btn_go"),"30075");
             // realtimeSinceStartup ignores Time.timeScale, so the 10-second auto-close still
             // fires while the game is paused or slowed.
             closeTime = Time.realtimeSinceStartup + 10;
        }
        public override void Update()
        {
            if (Time.realtimeSinceStartup > closeTime)
            {
                CloseView();
            }
        }

        static vp_Timer.Callback ime;
        bool first;
        protected override void HandleBeforeCloseView()
        {
            // first starts true in the constructor and is cleared here, so the task navigation is
            // scheduled at most once per object even if a close is handled again.
            if(first)
            {
                first = false;
                vp_Timer.In(0.3f, () => { Singleton<TaskNavigator>.Instance.OnClickTask(com.game.module.Task.TaskType.Main); }, null);
            }
            if(callBack != null)
            {
                callBack();
            }
        }

        private void MyCloseView()
        {
            if(Singleton<WelcomeView>.Instance.IsOpened)
                base.CloseView();
        }
        void loadEffect(GameObject parent, string effectId)
        {
            string url = UrlUtils.GetUIEffectUrl(effectId);
            // The asset loads asynchronously; if the button is gone by the time the callback runs,
            // nothing is attached.
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                if (parent == null)
                {
                    return;
                }
                if (obj1 != null)
                {
                    // A child already named after the effect id is destroyed first, so repeated
                    // loads replace the effect rather than stack it; the new object takes the same
                    // name below.
                    effectGo = NGUITools.FindChild(parent, effectId);
                    if (effectGo != null)
                    {
                        GameObject.Destroy(effectGo);
                        effectGo = null;
                    }

                    GameObject newGo = GameObject.Instantiate(obj1) as GameObject;
                    CommonEffectControler.DoGameObject(newGo, url);
                    // Effects under an NGUI-layer parent go on the Viewport layer; any other
                    // parent puts them on TopUI.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(newGo, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(newGo, LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    // The object stays inactive while it is parented, positioned and stretched to
                    // 1.7 times on x, and is activated only afterwards.
                    newGo.SetActive(false);
                    newGo.name = effectId;
                    Vector3 scale=new Vector3(1.7f, 1f, 1f);
                    newGo.transform.parent = parent.transform;
                    newGo.transform.localPosition = Vector3.zero;
                    newGo.transform.localScale = scale;
                    newGo.transform.localEulerAngles = Vector3.zero;
                    newGo.SetActive(true);
                }
            }, null, true, true, false);
        }
    }//类结束
}
