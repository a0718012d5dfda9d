/*
 * Shows a lucky-draw ranking panel whose content all comes from the LuckDrawMode singleton. Init
 * looks up the labels, rank rows and model holders once, so it must run before any update arrives.
 * When LuckDrawMode raises its rank update code, DataUpdated fills the prize wing and player
 * texts, shows up to three rank rows, builds a role model wearing the prize wing, and starts a
 * countdown to the end time. The countdown keeps the remaining seconds in time_end and repeats
 * through vp_Timer on the shared timeHandle. Destroy stops that timer and disposes the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.LuckDraw
{
    public class LuckDrawRankView : BaseView<LuckDrawRankView>
    {
        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        private GameObject modelContainer;
        private GameObject rank, rank1, rank2, rank3;//排行布局
        private UILabel lblRankExplain;//排名说明
        private UILabel lblWingName, lblProperty;//翅膀名、属性加成
        private UILabel lblPlayerName, lblTimeEnd, lblConsume;//玩家名、结束时间、扣取钻石
        private uint wingId;
        private Boolean TimeUpdate = false;
        private uint time_end;
        private vp_Timer.Handle timeHandle = new vp_Timer.Handle();


        public override string url
        {
            get { return "UI/LuckDraw/LuckDrawRankView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            #region NGUI获取
            // Closing this panel makes the main LuckDrawView visible again before this view
            // closes.
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                Singleton<LuckDrawView>.Instance.gameObject.SetActive(true);
                CloseView();
            };

            lblWingName = FindInChild<UILabel>("left/wing_name");
            lblProperty = FindInChild<UILabel>("left/wing_shuxing");
            lblRankExplain = FindInChild<UILabel>("right/shuoming");
            lblPlayerName = FindInChild<UILabel>("right/player/lbl_player");
            lblTimeEnd = FindInChild<UILabel>("right/time/lbl_time");
            lblConsume = FindInChild<UILabel>("right/consume/lbl_consume");

            rank = FindChild("right/rank/rank_title");
            rank1 = FindChild("right/rank/rank1");
            rank2 = FindChild("right/rank/rank2");
            rank3 = FindChild("right/rank/rank3");

            modelSpin = FindInChild<SpinWithMouse>("left/rolewing/roleBg");
            modelContainer = FindChild("left/rolewing/modelContainer");
            #endregion

        }

        protected override void HandleAfterOpenView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so the handler is added and removed symmetrically.
            Singleton<LuckDrawMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Every other update code from LuckDrawMode is ignored by this view.
            if (code == Singleton<LuckDrawMode>.Instance.UPDATE_RANK)
            {
                getWingAndPlayerName();
                getRankData();            //更新名称背景和显示内容
                loadRoleMode();           //加载翅膀模型
                showTime();               //更新结束时间 
                ChangeTime();             //更新时间倒计时
            }
        }


        private void getRankData()
        {
            List<PCustomDataType.PDrawRank> list = Singleton<LuckDrawMode>.Instance.RankList;
            if (list.Count > 0)
            {
                // Rows are shown by how many entries exist, while each entry's text goes to the
                // row chosen by its pos; a pos outside 1 to 3 is not displayed.
                rank1.SetActive(list.Count >= 1);
                rank2.SetActive(list.Count >= 2);
                rank3.SetActive(list.Count >= 3);
                for (int i = 0; i < list.Count; i++)
                {
                    switch (list[i].pos)
                    {
                        case 1: MakeRankRow(rank1, list[i]); break;
                        case 2: MakeRankRow(rank2, list[i]); break;
                        case 3: MakeRankRow(rank3, list[i]); break;
                    }
                }
            }
            else
            {
                rank1.SetActive(false);
                rank2.SetActive(false);
                rank3.SetActive(false);
            }
        }

        private void MakeRankRow(GameObject parent, PCustomDataType.PDrawRank prank)
        {
            // The current player's own entry is tinted white through an NGUI color prefix, and
            // every other entry is brown.
            string rgb = prank.name == MeVo.instance.Name ? "[ffffff]" : "[5b3818]";
            NGUITools.FindInChild<UILabel>(parent, "paiming").text = rgb + prank.pos.ToString();
            NGUITools.FindInChild<UILabel>(parent, "name").text = rgb + prank.name;
            NGUITools.FindInChild<UILabel>(parent, "money").text = rgb + prank.diam.ToString();
        }


        private void getWingAndPlayerName()
        {
            time_end = Singleton<LuckDrawMode>.Instance.Time_End;
            uint wing_id = Singleton<LuckDrawMode>.Instance.Wing_Id;
            SysItemVo sybSys = BaseDataMgr.instance.getGoodsVo(wing_id);
            // The goods record's other field is parsed as the wing id used for the model;
            // uint.Parse throws if it is not a plain number.
            wingId = uint.Parse(sybSys.other);
            string name_player = Singleton<LuckDrawMode>.Instance.Player_Name;
            // An empty player name is replaced by a localized placeholder word.
            lblPlayerName.text = name_player != string.Empty ? name_player : LanguageManager.GetWord("LuckDrawRankView_100");
            lblConsume.text = Singleton<LuckDrawMode>.Instance.Consume_Money.ToString();
            string wingName = sybSys.name;
            lblWingName.text = wingName;
            lblRankExplain.text = LanguageManager.GetWord("LuckDrawRankView_200") + wingName + LanguageManager.GetWord("LuckDrawRankView_300");
        }

        #region 倒计时
        private void  ChangeTime()
        {
            // Each tick schedules the next one only while TimeUpdate holds, as set by showTime.
            // The ticks share one handle, so a new chain cancels the earlier one's pending tick.
            if (TimeUpdate)
            {
                showTime();
                vp_Timer.In(1.0f, ChangeTime, timeHandle);
            }
        }

        /// <summary>
        /// time_end holds remaining seconds, and each call subtracts one before formatting.
        /// Example: 3725 becomes 3724, giving 1 hour, 2 minutes and 4 seconds, shown red as
        /// 01：02：04 with ticking kept on. DataUpdated calls this directly and then through
        /// ChangeTime, so one update subtracts two seconds.
        /// </summary>
        private void showTime()
        {
            if (time_end > 0)
            {
                time_end -= 1;
            }
            // time_end is unsigned, so this is the reached-zero case: it shows all zeros in red
            // and ends the tick chain.
            if (time_end <= 0)
            {
                TimeUpdate = false;
                lblTimeEnd.text = "[FF0001]00：00：00[-]";
                return;
            }
            uint day = time_end / 86400;
            uint hour = (time_end - day * 86400) / 3600;
            uint min = (time_end - day * 86400 - hour * 3600) / 60;
            uint sec = time_end % 60;

            // Example: 90061 becomes 90060, which is 1 day and 1 hour, shown green as days and
            // hours only. Ticking stops here and resumes only when another rank update arrives.
            if (day >= 1)
            {
                TimeUpdate = false;
                lblTimeEnd.text = "[09C600]" + string.Format("{0:D2}", day) + LanguageManager.GetWord("LuckDrawRankView_400") + string.Format("{0:D2}", hour) + LanguageManager.GetWord("LuckDrawRankView_500");
            }
            else
            {
                TimeUpdate = true;
                lblTimeEnd.text = "[FF0001]" + string.Format("{0:D2}", hour) + "：" + string.Format("{0:D2}", min) + "：" + string.Format("{0:D2}", sec) + "[-]";
            }
        }
        #endregion

        /// <summary>
        /// The model is built only once, so later updates don't change its wing. A wingId of 0
        /// falls back to the player's own wing and star; otherwise the prize wing is worn at star
        /// 0.
        /// </summary>
        private void loadRoleMode()
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar,
                  MeVo.instance.fashionId, MeVo.instance.FashionStar, wingId == 0 ? MeVo.instance.WingId : wingId,
                  wingId == 0 ? MeVo.instance.WingStar : (byte)0, new Com.Game.Module.Role.ModelControl(LoadRoleCallBack), 1, true);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // Loading finishes asynchronously, so the view may already be gone when this runs.
            if (gameObject == null)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;
            SetModel();
        }

        /// <summary>
        /// Places the model under its container facing 160 degrees around Y, on the TopUI layer so
        /// the UI camera renders it. It also turns off the clothing's BoxCollider so that collider
        /// doesn't take the clicks.
        /// </summary>
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(160, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;

            }
        }

        public override void Destroy()
        {
            // Cancelling the shared handle stops any pending tick from writing to labels after the
            // view is gone.
            timeHandle.Cancel();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
    }
}
