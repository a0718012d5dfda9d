/*
 * Runs the right-side button column of the main screen, with mail, achievement and auction buttons
 * under "nodes/grid". Init wires the clicks, registers the achievement button's "weikaiqi" child
 * with MainBottomRightView under id 226, and lays out the grid. Update refreshes the mail and
 * achievement sprites once a second, and SetActive fades and slides the column.
 */
using com.game.module.test;
using UnityEngine;
using com.game.module.Achievement;
using com.game.module.Mail;
using Assets.Scripts.com.game.module.Auction;

namespace com.game.module.main
{
    public class MainRightView : BaseView<MainRightView>
    {

        private bool gnIsOpen;
        private Button btnMail;
        private Button btn_paimai;
        private Button btn_achieve;

        private UISprite hhhd_Mail;
        private UISprite hhhd_paimai;
        public UISprite hhhd_achieve;
        private GameObject gnObj;
        public UIGrid grid;
        

        public override ViewLayer layerType
        {
            get{ return ViewLayer.NoneLayer;}
        }

        /// <summary>
        /// Time.time after which Update refreshes the sprites again, so the checks run at most once
        /// per second.
        /// </summary>
        private float nextShowTipsTime;

        protected override void Init()
        {
            gnIsOpen = false;
            gnObj = FindChild("nodes");

            grid = FindInChild<UIGrid>("nodes/grid");
            btnMail = FindInChild<Button>("nodes/grid/btn_youjian");
            btn_achieve = FindInChild<Button>("nodes/grid/btn_achieve");
            btn_paimai = FindInChild<Button>("nodes/grid/btn_paimai");
            hhhd_Mail = NGUITools.FindInChild<UISprite>(btnMail.gameObject, "hhhd");
            hhhd_achieve = NGUITools.FindInChild<UISprite>(btn_achieve.gameObject, "hhhd");
            hhhd_paimai = NGUITools.FindInChild<UISprite>(btn_paimai.gameObject, "hhhd");
            // Only the mail sprite is hidden here; the achievement sprite waits for the first
            // Update poll.
            NGUITools.SetActive(hhhd_Mail, false);

            btnMail.onClick = MailOnClick;
            btn_achieve.onClick = MubiaoOnClick;
            btn_paimai.onClick = PaiMaiOnClick;

            Singleton<MainBottomRightView>.Instance.AddButton(226, btn_achieve.FindChild("weikaiqi"));

            ReSizeGrid();
        }


        private void MubiaoOnClick(GameObject go)
        {
            Singleton<AchievementView>.Instance.OpenView();
        }

        /// <summary>
        /// Closes every open view before opening the auction view with argument 1.
        /// </summary>
        private void PaiMaiOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<AuctionView>.Instance.OpenView(1);
        }

        /// <summary>
        /// Asks the UIGrid to lay out its child buttons again.
        /// </summary>
        private void ReSizeGrid()
        {
            grid.Reposition();
        }

        public override void Update()
        {
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1f;
                //邮件
                NGUITools.SetActive(hhhd_Mail, Singleton<MailMode>.Instance.ShowTips);
                NGUITools.SetActive(hhhd_achieve, Singleton<AchievementMode>.Instance.ShowTips);
            }
        }

        protected override void HandleAfterOpenView()
        {
             
        }

        /// <summary>
        /// Over 0.5 s with active true, the column fades 0→1 and slides x 55→0; with false it fades
        /// out and slides back to 55.
        /// </summary>
        public void SetActive(bool active)
        {
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(gnObj, 0, 1, 0.5f);
                var v3 = gnObj.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(gnObj, new Vector3(55, v3.y, v3.z), new Vector3(0, v3.y, v3.z), 0.5f);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(gnObj, 1, 0, 0.5f);
                var v3 = gnObj.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(gnObj, new Vector3(0, v3.y, v3.z), new Vector3(55, v3.y, v3.z), 0.5f);
            }
        }

        /// <summary>
        /// Closes every open view first, then opens the mail view.
        /// </summary>
        private void MailOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            Singleton<MailView>.Instance.OpenView();
        }
    }
}
