/*
 * Shows a top-layer pop-up listing the description of VIP info entry 3 in a scroll view, one label
 * per line of the description. On opening it plays a sound, lays out only the first two lines and
 * schedules a close after 15 seconds. AllBtn lays out every line and then hides itself. The go
 * button opens the mall's pay page and closes this view. A callback given to OpenView(Action) runs
 * just before the view closes.
 */
using com.game.module.Mall;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.module.VIP
{
    internal class VIPSupTipView : BaseView<VIPSupTipView>
    {
        GameObject effectGo;

        public override String url
        {
            get { return "UI/VIP/VIPSupTipView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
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

        private Button AllBtn;
        UIScrollView scrollView;
        UILabel txt;
        /// <summary>
        /// Set only through OpenView(Action), and nothing clears it afterwards, so it stays in
        /// place for later closes.
        /// </summary>
        private Action callBack = null;
        private bool first = true;
        protected override void Init()
        {
            FindInChild<Button>("Panel/btn_go").onClick = delegate(GameObject o)
            {
                // The pay page is opened before this view closes.
                Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                CloseView();
            };
            FindInChild<Button>("btn_close").onClick = delegate(GameObject c)
            { CloseView(); };

            AllBtn = FindInChild<Button>("AllBtn");
            AllBtn.onClick = AllBntOnClick;

            scrollView = FindInChild<UIScrollView>("txtScrollview");
            txt = FindInChild<UILabel>("txtScrollview/txt2");

        }

        //全部
        private void AllBntOnClick(GameObject go)
        {
            UpdateView(true);
            // Once every line is shown there is nothing more to reveal, so the button is hidden.
            AllBtn.gameObject.SetActive(false);
        }


        /// <summary>
        /// Splits describe on '\n' and reuses the scroll view's labels, inactive ones included
        /// because of the true argument. When there are more lines than labels it clones txt, and
        /// labels past the last line are hidden. Lines stack downward from (-125, 67).
        /// </summary>
        private void UpdateView(bool isAll = false)
        {
            SysVipInfoVo vipVo = BaseDataMgr.instance.GetVIPInfoVo(3u);
            UILabel[] lab = scrollView.GetComponentsInChildren<UILabel>(true);
            Vector3 pos = new Vector3(-125, 67, 0);
            string[] str = vipVo.describe.Split('\n');


            if (!isAll)
            {
                // The collapsed view keeps only the first two lines.
                str = new string[] { str[0], str[1] };
            }
            // Runs to the longer of the two arrays, so leftover labels reach the else branch and
            // are hidden.
            for (int i = 0; i < str.Length || i < lab.Length; i++)
            {
                if (i < str.Length)
                {
                    string s = str[i];
                    // An empty line does not move pos, and the label at that index is left as it
                    // was.
                    if (!string.IsNullOrEmpty(s))
                    {
                        UILabel lc = null;
                        if (i < lab.Length)
                        {
                            lc = lab[i];
                        }
                        else
                        {
                            // The clone is parented to the scroll view, so a later UpdateView
                            // finds it with GetComponentsInChildren and reuses it.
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
                        // Height is read after MakePixelPerfect so it matches the new text. For
                        // example, a 30-high label placed at y 67 puts the next one at y 37.
                        pos.y -= lc.height;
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

        public void OpenView(Action CloseCallBack)
        {
            callBack = CloseCallBack;
            // The callback is stored before opening so HandleBeforeCloseView can find it.
            OpenView();
        }
        

        protected override void HandleAfterOpenView()
        {
            MeVo.instance.showWelcome = true;
            SoundMgr.Instance.PlaySceneAudio("1008", false);
            UpdateView();
            // Closes on its own after 15 seconds unless the player closes it first.
            vp_Timer.In(15, CloseView);
        }

        /// <summary>
        /// The UI effect arrives asynchronously. It is placed under bg/girl on the TopUI layer, and
        /// its EffectControler is removed before it is shown.
        /// </summary>
        private void LoadEffect()
        {
            EffectMgr.Instance.CreateUIEffect("30085", Vector3.zero, null, false, delegate(GameObject go)
            {
                // If the view closed while the effect was loading, the effect is destroyed instead
                // of being attached.
                if (!IsOpened)
                {
                    if (go != null)
                    {
                        UnityEngine.Object.Destroy(go);
                    }
                    return;
                }
                if (go != null)
                {
                    go.transform.parent = NGUITools.FindChild(gameObject, "bg/girl").transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                    NGUITools.RemoveComponent<EffectControler>(go);
                    go.SetActive(true);
                }
            }, false, false, true);
        }

        protected override void HandleBeforeCloseView()
        {
            if (callBack != null)
            {

                callBack();
            }
        }
    }
}
