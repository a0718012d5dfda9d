/*
 * Shows a middle-layer view that lists the description of VIP info entry 4 as labels in a scroll
 * view, each line stepping right and down. Two UI effects are loaded onto the inner frame and onto
 * the go button. Opening calls VIPControl.enjoyVIP before the base open, stops the player walking,
 * lays out every line and schedules close() after 15 seconds. close() calls enjoyVIP again, closes
 * the view, calls AutoFindTask(false) and shuts GuideView if it is open. The go button only calls
 * AutoFindTask(false) and closes.
 */
using System;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.module.Task;
using com.game.module.Guide;
using com.game.sound;
using com.game.cmd;
using com.game.data;
using com.game.utils;

namespace Assets.Scripts.com.game.module.VIP
{
    internal class VIPSupView : BaseView<VIPSupView>
    {
        
        private UILabel txt;
        private UIScrollView scrollView;
		GameObject effectGo;
        public override String url
        {
            get { return "UI/VIP/VIPSupView.assetbundle";}
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override Int32 panelID
        {
            get { return 363; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool waiting
        {
            get { return false; }
        }

		//点击界面其他位置是否关闭界面
        public virtual bool IsCloseCantrol
        {
            get { return false; }
        }
        private Action callBack = null;
        private bool first = true;
        protected override void Init()
        {
            txt = FindInChild<UILabel>("Scroll View/txt");
            scrollView = FindInChild<UIScrollView>("Scroll View");
            FindInChild<Button>("btn_go").onClick = delegate(GameObject o)
            {
                // This path skips close(), so enjoyVIP is not called a second time.
                Singleton<TaskModel>.Instance.AutoFindTask(false);
                CloseView();
            };
                
        }

        private void AllBntOnClick(GameObject go)
        {
            UpdateView(true);
        }

        public override void OpenView()
        {
            // Runs before base.OpenView. Because close() calls it again, enjoyVIP runs twice when
            // the timer closes the view but once when btn_go does.
            Singleton<VIPControl>.Instance.enjoyVIP();
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            MeVo.instance.showWelcome = true;
            // loadEffect removes an earlier child with the same effect id, so repeated opens don't
            // stack copies.
            loadEffect(FindChild("bg/neikuang"), "30074");
            loadEffect(FindChild("btn_go"), "30075");
            // Every line is shown at once here, with no collapsed first view.
            UpdateView(true);

            // 让人暂停走动
            MeVo.instance.Controller.StopWalk(true);

            
            // The timer uses close() rather than CloseView, so a timed close also calls enjoyVIP
            // and AutoFindTask.
            vp_Timer.In(15, close);
        }

        private void UpdateView(bool isAll = false)
        {
            SysVipInfoVo vipVo = BaseDataMgr.instance.GetVIPInfoVo(4u);
            UILabel[] lab = scrollView.GetComponentsInChildren<UILabel>(true);
            Vector3 pos = new Vector3(-113, 67, 0);
            string[] str = vipVo.describe.Split('\n');


            if (!isAll)
            {
                str = new string[] { str[0], str[1] };
            }
            // Runs to the longer of the two arrays, so labels past the last line are hidden in the
            // else branch.
            for (int i = 0; i < str.Length || i < lab.Length; i++)
            {
                if (i < str.Length)
                {
                    string s = str[i];
                    // An empty line moves neither pos.y nor pos.x, and the label at that index is
                    // left as it was.
                    if (!string.IsNullOrEmpty(s))
                    {
                        UILabel lc = null;
                        if (i < lab.Length)
                        {
                            lc = lab[i];
                        }
                        else
                        {
                            // The clone is parented to the scroll view, so later layouts find it
                            // as an existing label and reuse it.
                            lc = GameObject.Instantiate(txt.gameObject).GetComponent<UILabel>();
                            lc.transform.parent = scrollView.transform;
                        }

                        lc.GetComponent<BoxCollider>().size = new Vector3(lc.width, lc.height, 0);
                        lc.GetComponent<BoxCollider>().center = new Vector3(105, 0, 0);
                        lc.spacingY = 5;
                        lc.pivot = UIWidget.Pivot.TopLeft;
                        lc.text = s;
                        lc.MakePixelPerfect();
                        lc.transform.localPosition = pos;
                        lc.transform.localScale = Vector3.one;
                        // Height is read after MakePixelPerfect, so the step matches the rendered
                        // text.
                        pos.y -= lc.height;
                        // Each line also moves 10 right, so the lines step diagonally. Starting at
                        // -113, the third shown line sits at x -93.
                        pos.x += 10f;
                        lc.gameObject.SetActive(true);
                    }
                }
                else
                {
                    lab[i].gameObject.SetActive(false);
                }
            }
            // Resets the scroll view only after all labels are placed, so scrolling starts from
            // the newly laid-out text.
            scrollView.ResetPosition();
        }
        private void close()
        {
            Singleton<VIPControl>.Instance.enjoyVIP();
            CloseView();
            Singleton<TaskModel>.Instance.AutoFindTask(false);
            // GuideView is closed only when it is open.
            if (Singleton<GuideView>.Instance.IsOpened)
                Singleton<GuideView>.Instance.CloseView();
        }

        protected override void HandleBeforeCloseView()
        {
            // Cancels pending timers registered for the method named close, so the 15-second timer
            // cannot fire after an earlier close.
            vp_Timer.CancelAll("close");
            if (callBack != null)
            {
                callBack();
            }
        }
        /// <summary>
        /// Loads the effect asset by id and instantiates it under parent. The copy is named after
        /// the id, so the next call finds and replaces it.
        /// </summary>
        private void loadEffect(GameObject parent, string effectId)
        {
            string url = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(url, (obj1) =>
            {
                // Unity's null check is also true when parent was destroyed while the asset was
                // loading, so nothing is attached to a dead object.
                if(parent == null)
                {
                    return;
                }
                if (obj1 != null)
                {
                    effectGo = NGUITools.FindChild(parent, effectId);
                    if (effectGo != null)
                    {
                        UnityEngine.Object.Destroy(effectGo);
                        effectGo = null;
                    }
                    GameObject obj2 = GameObject.Instantiate(obj1) as GameObject;
                    CommonEffectControler.DoGameObject(obj2, url);
                    // Parents on the NGUI layer get the effect on Viewport, and every other parent
                    // puts it on TopUI.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(obj2, UnityEngine.LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(obj2, UnityEngine.LayerMask.NameToLayer("TopUI"));
                            break;
                    }
                    // The effect stays hidden while it is reparented and placed, and is shown at
                    // the end.
                    obj2.SetActive(false);
                    obj2.name = effectId;
                    // Assigning transform.parent keeps the world transform and changes localScale,
                    // so the prefab's own local scale is saved here and restored after
                    // reparenting.
                    Vector3 s = obj2.transform.localScale;
                    obj2.transform.parent = parent.transform;
                    obj2.transform.localPosition = Vector3.zero;
                    obj2.transform.localScale = s;
                    obj2.transform.localEulerAngles = Vector3.zero;
                    obj2.SetActive(true);
                }
            }, null, true, true, false);
        }
    }

}
