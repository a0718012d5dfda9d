/*
 * Shows the love-task panel inside a parent panel. It has one row per configured task with a heart
 * that fills as the partners finish it, a total-reward heart and label, and a progress slider with
 * reward markers along it. OpenView(UIPanel) must be used so that Init can parent the view and set
 * its depths above that panel. Init fills the rows from whatever task list the mode already holds,
 * then HandleAfterOpenView requests fresh data, and the replies arrive through DataUpdated.
 * UpdateInfo computes taskFinishNum and UpdateRewardState reads it, so the row pass must run
 * before the reward pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.utils;
using com.game.data;
using PCustomDataType;
using com.game.consts;
using com.game.module.Community;
using com.game.Public.Message;

namespace com.game.module.Baby
{
    class LoveMissionView : BaseView<LoveMissionView>
    {
        private UIGrid grid;
        private UISprite spXin;
        private UILabel labReward;
        private UILabel lab_finishNum;
        private UISlider slider;
        private ItemAsynCreater rewardCreater;
        private List<LoveMissionRewardItem> rewardItemList = new List<LoveMissionRewardItem>();
        private Button btn_lovezy;
        
        Dictionary<uint, object> loveTaskVos;
        UIPanel parentPanel;
        public override string url
        {
            get { return "UI/Love/LoveMission.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            gameObject.transform.parent = parentPanel.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
            // The view sits one depth above the parent and the scrolling list ten above it, so the
            // list draws over the view's own widgets.
            gameObject.GetComponent<UIPanel>().depth = parentPanel.depth + 1;
            NGUITools.FindInChild<UIPanel>(gameObject, "list").depth = parentPanel.depth+10;
            grid = this.FindInChild<UIGrid>("list/Grid");
            spXin = this.FindInChild<UISprite>("xin");
            labReward = this.FindInChild<UILabel>("reward");
            lab_finishNum = this.FindInChild<UILabel>("lab_finishNum");
            btn_lovezy = this.FindInChild<Button>("btn_lovezy");
            btn_lovezy.onClick = OnLovezy;
            slider = this.FindInChild<UISlider>("slider");
            // The child named 0 under slider/items is the template that ItemAsynCreater clones for
            // each reward marker.
            rewardCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("slider/items"));
            rewardCreater.itemTemplete = FindChild("slider/items/0");

            loveTaskVos = BaseDataMgr.instance.GetDicByType<SysLoveTaskVo>();
            UpdateInfo();
            InitReward();
            ViewManager.UnRegister(this); // 清除主动界面关闭信息
        }

        void OnLovezy(UnityEngine.GameObject obj)
        {
            // Opens the partner's community page only when a partner id is set.
            if (MeVo.instance.loveId > 0)
            {
                Singleton<CommunityView>.Instance.OpenView(MeVo.instance.loveId);
            }
        }

        public void OpenView(UIPanel parentPanel)
        {
            this.parentPanel = parentPanel;
            base.OpenView();
        }

        private void InitReward()
        {
            uint[][] list = Singleton<LoveMissionMode>.Instance.GetLoveMissionReward();
            // Markers are placed along the slider by their needed count divided by the number of
            // tasks. Example: with 10 tasks, a width of 400 and a row that needs 5, x = 5/10*400 -
            // 200 = 0, which is the slider's center.
            float taskNums = loveTaskVos.Count;
            float daltX = -slider.backgroundWidget.width / 2;
            for (int i = 0; i < list.Length; i++)
            {
                LoveMissionRewardItem item = rewardCreater.Add<LoveMissionRewardItem>();
                item.SetInfo(list[i]);
                Vector3 vec = item.transform.localPosition;
                float idf = (float)list[i][0];
                vec.x = (idf / taskNums) * slider.backgroundWidget.width + daltX;
                item.transform.localPosition = vec;
                rewardItemList.Add(item);
            }
            // Uses the taskFinishNum that the UpdateInfo call in Init has just computed.
            UpdateRewardState();
        }
        protected override void HandleAfterOpenView()
        {
            Singleton<LoveMissionControl>.Instance.GetLoveTaskInfo();
           
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMissionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMissionMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // A task update redraws the rows and counts. Marker states change only on
            // UPDATE_MISSION_REWARD.
            if (code == LoveMissionMode.UPDATE_TASK)
            {
                UpdateInfo();
            }
            else if (code == LoveMissionMode.UPDATE_MISSION_REWARD)
            {
                UpdateRewardState();
            }
        }
        int taskFinishNum;
        void UpdateInfo()
        {
            taskFinishNum = 0;
            float amount = 0;
            float rewardNum = 0;
            GameObject child = null;
            // Rows are keyed by task id 1..N and named by that id in the grid. The config
            // dictionary is indexed the same way.
            for (byte i = 1; i <= loveTaskVos.Count; i++)
            {
                Transform trans = grid.transform.Find(i.ToString());
                // The first existing row becomes the template for cloning missing rows, so the
                // grid must already hold a child named 1.
                if (child == null)
                {
                    child = trans.gameObject;
                }
                if (trans == null)
                {
                    trans = NGUITools.AddChild(grid.gameObject, child).transform;
                    trans.name = i.ToString();
                    trans.localScale = child.transform.localScale;
                }

                UILabel label = NGUITools.FindInChild<UILabel>(trans.gameObject, "label");
                SysLoveTaskVo vo = loveTaskVos[i] as SysLoveTaskVo;
                label.text = vo.desc;
                // amount sums the reward of every task, while rewardNum sums only tasks finished
                // by both partners. Together they give the ratio for spXin.
                amount += vo.reward;
                UISprite xin = NGUITools.FindInChild<UISprite>(trans.gameObject, "xin");
                // LoveTasks may still be unset here; Init runs before the task request is
                // answered.
                var loveTasks = Singleton<LoveMissionMode>.Instance.LoveTasks;
                PLoveTask lt = loveTasks == null ? null : loveTasks.Find(o => o.id == i);

                if (lt != null)
                {
                    // Two entries in fininshRoles means both partners finished. Otherwise the
                    // heart is half full and is inverted when the one finisher is not the current
                    // player.
                    if (lt.fininshRoles.Count == 2)
                    {
                        taskFinishNum++;
                        rewardNum += vo.reward;
                        xin.fillAmount = 1;
                        label.color = ColorConst.Color2_color;
                    }
                    else
                    {
                        if (lt.fininshRoles[0] == MeVo.instance.Id)
                        {
                            xin.fillAmount = 0.5f;
                            xin.invert = false;
                            label.color = ColorConst.Color3_color;
                        }
                        else
                        {
                            xin.fillAmount = 0.5f;
                            xin.invert = true;
                            label.color = ColorConst.Color3_color;
                        }
                    }
                }
                else
                {
                    xin.fillAmount = 0;
                    label.color = ColorConst.Color3_color;
                }

            }
            
            grid.Reposition();
            // Example: rewards of 10, 20 and 30 with the first two finished give 30/60, a
            // half-filled heart and a label of 30.
            spXin.fillAmount = rewardNum / amount;
            labReward.text = rewardNum.ToString();
            // The slider shows finished tasks over configured tasks; for example, 4 of 8 gives
            // 0.5.
            slider.value = (float)taskFinishNum / loveTaskVos.Count;
        }

        
        void UpdateRewardState()
        {


            lab_finishNum.text = LanguageManager.GetWord("LoveMissionView_100") + (taskFinishNum);
            // Walks the markers from last to first. Each gets canNotGet below its needed count,
            // hadGet when its id is already claimed, and Get otherwise.
            for (int i = rewardItemList.Count; --i > -1; )
            {
                LoveMissionRewardItem item = rewardItemList[i];
                if (taskFinishNum < item.needFinishNum)
                {
                    item.status = StatusReward.canNotGet;
                }
                else if (Singleton<LoveMissionMode>.Instance.propressRewardIds.IndexOf((byte)item.needFinishNum) > -1)
                {
                    item.status = StatusReward.hadGet;
                }
                else
                {
                    item.status = StatusReward.Get;
                }
            }
        }

     
    }
}
