/*
 * Shows a download-reward panel: a grid of rewards for gift 1000048, a progress bar and labels fed
 * by GameDownLoadingManager, a button that starts or stops the download, and a claim button that
 * calls LoginAwardMode.ApplyDownloadGift. Init builds the widgets once. Update refreshes the
 * display every 0.3 seconds and advances the download every frame. UpdateState also runs after the
 * view opens and when LoginAwardMode raises UPDATE_SPLIT_REWARD. The claim button and its label
 * follow LoginAwardMode.SplitStatus.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.LoginAward;
using com.game.utils;
using com.game.manager;
using com.game.module.map;
using UnityEngine;
using com.game.consts;

namespace Assets.Scripts.com.game.module.DownloadGift
{
    class DownloadGiftView : BaseView<DownloadGiftView>
    {
        UIGrid m_Grid;
        GameObject m_GridItemObj;
        UISlider sli_slider;
        UILabel lab_name;
        UILabel lab_txt;
        UILabel lab_gettxt;
        Button btn_down;
        Button btn_get;

        /// <summary>
        /// Time.time after which Update next refreshes the UI; since it starts at 0, the first
        /// Update refreshes at once.
        /// </summary>
        float f_UpdateTime;//刷新时间

        public override string url
        {
            get
            {
                return "UI/DownloadGift/DownloadGiftView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 292;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (UnityEngine.GameObject o) =>
            {
                CloseView();
            };

            m_Grid = FindInChild<UIGrid>("body/grid");
            // item0 is the template cell that Initialize clones; it stays hidden so only the
            // clones appear.
            m_GridItemObj = NGUITools.FindChild(m_Grid.gameObject, "item0");
            m_GridItemObj.SetActive(false);
            // Must run after m_Grid and m_GridItemObj are assigned, since Initialize uses both.
            Initialize();

            sli_slider = FindInChild<UISlider>("body/slider");
            lab_name = FindInChild<UILabel>("body/lab_name");
            lab_txt = FindInChild<UILabel>("body/lab_txt");
            lab_gettxt = FindInChild<UILabel>("body/lab_gettxt");

            btn_down = FindInChild<Button>("body/btn_down");
            btn_down.onClick = OnBtnClick;
            btn_get = FindInChild<Button>("body/btn_get");
            btn_get.onClick = o => {

                // This is the same gift id that Initialize reads the reward list from.
                Singleton<LoginAwardMode>.Instance.ApplyDownloadGift(1000048);
            };
        }
        /// <summary>
        /// 是不是正在下载
        /// </summary>
        /// <returns></returns>
        bool IsDownLoading() {
          
            bool b = GameDownLoadingManager.instance.IsDownloading();
            if (b)
                return true;

            // Counts as downloading unless the user stopped it: when clickStop is false this
            // returns true even if IsDownloading() reports nothing running.
            bool p = !GameDownLoadingManager.instance.clickStop;
            if (p)
                return true;
            return false;
        }

        /// <summary>
        /// Toggles the download: it stops when IsDownLoading is true and starts otherwise, then
        /// relabels btn_down from the new state.
        /// </summary>
        void OnBtnClick(GameObject go)
        {
            if (IsDownLoading())
            {
                GameDownLoadingManager.instance.StopDownload();
            }
            else
            {
                GameDownLoadingManager.instance.StartDownload();

            }
            UpdateBtnState();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateState();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            // Pairs with CancelUpdateHandler; without the removal the handler stays attached to
            // the singleton's event.
            Singleton<LoginAwardMode>.Instance.dataUpdated += updateGetCodeHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated -= updateGetCodeHandler;
        }
        private void updateGetCodeHandler(object sender, int code)
        {
            // Only the UPDATE_SPLIT_REWARD code sent by the LoginAwardMode singleton refreshes the
            // view; other codes and senders are ignored.
            if (sender == Singleton<LoginAwardMode>.Instance && code == Singleton<LoginAwardMode>.Instance.UPDATE_SPLIT_REWARD)
            {
                UpdateState();
            }
        }

        /// <summary>
        /// 初始化奖励
        /// </summary>
        private void Initialize()
        {
              List<SysGiftVo> giftBagList = BaseDataMgr.instance.GetGiftListByID(1000048);
            // Reads only the first goods list of the first gift, and each entry is a pair of goods
            // id item[0] and count item[1]; an empty list from GetGiftListByID makes
            // giftBagList[0] throw.
            foreach (var item in giftBagList[0].goods[0])
            {
                // Each clone copies the hidden template, so it is activated explicitly below.
                GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_GridItemObj);
                ItemContainer itemContainer = go.AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();

                itemContainer.setGoods(item[0], 0, true);
                itemContainer.setItemCount(item[1], true);
                itemContainer.updateGoodsSprite(true);
                itemContainer.SetActive(true);
            }
            // Lays out the grid once, after all children are added.
            m_Grid.Reposition();
        }
        public override void Update()
        {
            // Throttles the refresh: a refresh at Time.time 5.0 sets the next one for after 5.3.
            if (f_UpdateTime - Time.time < 0f)
            {
                UpdateState();
                f_UpdateTime = Time.time + 0.3f;
              

                //再Update状态
                string name = GameDownLoadingManager.instance.GetCurrentItemUrl();
                // Keeps the text after the last '/', so "a/b/c.assetbundle" becomes
                // "c.assetbundle"; with no '/', LastIndexOf gives -1 and nothing is removed.
                name = name.Remove(0, name.LastIndexOf('/') + 1);
                lab_name.text = GameDownLoadingManager.instance.GetDownloadFinish() ? LanguageManager.GetWord("DownloadGiftView_400") : string.Format(LanguageManager.GetWord("DownloadGiftView_500"), name);

                int total = GameDownLoadingManager.instance.totalCount;
                int count = GameDownLoadingManager.instance.DownCount();
                int err = GameDownLoadingManager.instance.ErrorCount();
                // Fraction done, forced to 0 when total is 0 to avoid dividing by zero; 30 of 120
                // gives 0.25, which the label shows as 25.
                float v = total == 0 ? 0 : count * 1f / total;
                lab_txt.text = string.Format(LanguageManager.GetWord("DownloadGiftView_600"), total, count, v*100,err);
                sli_slider.value = v;
            }
            // Runs every frame outside the throttle, so the download advances between UI
            // refreshes.
            GameDownLoadingManager.instance.DownLoad();
        }
        void UpdateBtnState() {
            // Despite its name, bFinish holds IsDownLoading: true selects DownloadGiftView_700,
            // false selects DownloadGiftView_800.
            bool bFinish = IsDownLoading();
            if (bFinish)
            {
                btn_down.label.text = LanguageManager.GetWord("DownloadGiftView_700");
            }
            else
            {
                btn_down.label.text = LanguageManager.GetWord("DownloadGiftView_800");
            }           
        }

        void UpdateState() {

            //更新状态
            UpdateBtnState();

            // Only one of btn_down and btn_get is shown at a time, chosen by whether the download
            // has finished.
            btn_down.SetActive(!GameDownLoadingManager.instance.GetDownloadFinish());
            btn_get.SetActive(GameDownLoadingManager.instance.GetDownloadFinish());

            //更新领取按钮
            btn_get.isEnabled = !Singleton<LoginAwardMode>.Instance.SplitStatus;
            UILabel lab = btn_get.FindChild("label").GetComponent<UILabel>();

            // When SplitStatus is true the button is disabled above and gets a black outlined
            // label here.
            if (!Singleton<LoginAwardMode>.Instance.SplitStatus)
            {
                lab.text = LanguageManager.GetWord("DownloadGiftView_900");
            }
            else
            {
                lab.text = LanguageManager.GetWord("DownloadGiftView_1000");
                lab.effectStyle = (UILabel.Effect.Outline);
                lab.effectColor = ColorConst.BLACK_COLOR;
            }
            //新增处理 如果下载完成 进度直接设置成100%
            if (GameDownLoadingManager.instance.GetDownloadFinish())
            {
                sli_slider.value = 1;
            }
            // lab_gettxt is shown only while SplitStatus is true.
            NGUITools.SetActive(lab_gettxt, Singleton<LoginAwardMode>.Instance.SplitStatus);
        }
    }
}
