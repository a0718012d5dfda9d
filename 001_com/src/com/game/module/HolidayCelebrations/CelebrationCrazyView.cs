/*
 * Shows a holiday points activity in two columns: the left lists point-earning tasks with progress
 * and a go button, and the right lists point-threshold rewards with claim buttons and a countdown
 * to the activity end. Show asks HolidayCelebrationsControl for task data. The reply arrives
 * through HolidayCelebrationsMode.dataUpdated, which UpdateHandler routes to SetData for a full
 * refresh or to RightData for the reward column only after a claim. SetData caches the message in
 * GiftHolidayTask, which LeftData, RightData and the per-second timer callback all read. Rows are
 * grid children named by index, reused on each refresh and hidden when there are more rows than
 * entries.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.module.effect;
using com.u3d.bases.debug;
using com.game;
using com.game.utils;
using PCustomDataType;
using com.game.Public.Confirm;
using com.game.manager;
using Com.Game.Module.Role;
using Com.Game.Module.Boss;
using Assets.Scripts.com.game.consts;
using com.game.sound;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.module.Quiz;
using com.game.module.Experience;
using com.game.module.map;
using com.game.Public.Message;
using com.game.module.SystemData;

/// <summary>
/// 张灯结彩活动
/// </summary>
namespace com.game.module.HolidayCelebrations
{
    public class CelebrationCrazyView : SimpleView
    {

        private GameObject leftItem;
        private GameObject rightItem;
        private UIGrid leftgrid;
        private UIGrid rightgrid;
        private UILabel labmypoint;
        private UILabel labtime;
        private UILabel labrightdesc;
        private UIScrollView leftScrollView;
        /// <summary>
        /// Stays true until the first refresh with data, so the left list scrolls back to the top
        /// only when data is first shown, not on later updates.
        /// </summary>
        private bool isresest = true;
        string pointName = string.Empty;
        /// <summary>
        /// Last task message taken from HolidayCelebrationsMode; it is null until SetData runs with
        /// data, and the timer callback returns early while it is null.
        /// </summary>
        PHolidayTask GiftHolidayTask;

        protected override void Init()
        {
            labrightdesc = FindInChild<UILabel>("right/diban/rightdesc");
            labmypoint = FindInChild<UILabel>("left/point");
            labtime = FindInChild<UILabel>("right/time");
            leftgrid = FindInChild<UIGrid>("left/leftscrollView/grid");
            leftScrollView = FindInChild<UIScrollView>("left/leftscrollView");
            rightgrid = FindInChild<UIGrid>("right/rihgtscrollView/grid");

            // Every Reposition of the reward grid, including the one at the end of RightData, also
            // resets that scroll view.
            rightgrid.onReposition = FindInChild<UIScrollView>("right/rihgtscrollView").ResetPosition;

            // The left template is named "0", so the row lookup finds it and it becomes row 0
            // itself; the right template is named "item" and stays out of the index-named rows.
            leftItem = FindChild("left/leftscrollView/grid/0");
            leftItem.SetActive(false);
            rightItem = FindChild("right/rihgtscrollView/grid/item");
            rightItem.SetActive(false);

            pointName = BaseDataMgr.instance.GetDataById<SysHolidayTarget>(1).name;

            labrightdesc.text = BaseDataMgr.instance.GetDataById<SysHoliday>(5).desc;
        }

        public override void Show()
        {
            base.Show();
            // Nothing is drawn yet; the reply triggers UpdateHandler and then SetData.
            Singleton<HolidayCelebrationsControl>.Instance.requestGiftHolidayTaskMsg();
        }

        protected override void OnRegiest()
        {
            Singleton<HolidayCelebrationsMode>.Instance.dataUpdated += this.UpdateHandler;

        }

        protected override void OnRemove()
        {
            Singleton<HolidayCelebrationsMode>.Instance.dataUpdated -= this.UpdateHandler;
            // Stops the countdown ticks that RightData scheduled, so none fire after the view is
            // removed.
            vp_Timer.CancelAll("SetCrazyViewTimeValue");
        }

        void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<HolidayCelebrationsMode>.Instance.UPDATE_CODE_GiftHolidayTaskMsg)//收到礼物活动数据
            {
                this.SetData();

            }
            else if (code == Singleton<HolidayCelebrationsMode>.Instance.UPDATE_CODE_GiftHolidayTaskRewardMsg)//收到领取成功数据
            {
                // Redraws only the reward column; it reads the GiftHolidayTask cached by an
                // earlier SetData.
                this.RightData();
            }
        }

        public void SetData()
        {
            // With no message yet, the view keeps whatever it last showed.
            if (Singleton<HolidayCelebrationsMode>.Instance.GiftHolidayTaskMsg == null)
            {
                return;
            }
            GiftHolidayTask = Singleton<HolidayCelebrationsMode>.Instance.GiftHolidayTaskMsg;

            LeftData();
            RightData();
            if (isresest)
            {
                leftScrollView.ResetPosition();
                isresest = false;
            }

        }

        void LeftData()
        {
            //我的点数
            labmypoint.text = string.Format(LanguageManager.GetWord("CelebrationCrazyView_200"), pointName, GiftHolidayTask.point);

            // Runs to the larger of the task count and the existing row count, so leftover rows
            // from a longer earlier list get hidden; e.g. 3 tasks and 5 rows fill rows 0-2 and
            // hide rows 3-4.
            for (int i = 0; i < GiftHolidayTask.taskList.Count || i < leftgrid.transform.childCount; i++)
            {
                GameObject top = NGUITools.FindChild(leftgrid.gameObject, i.ToString());
                if (top == null)
                {
                    top = NGUITools.AddChild(leftgrid.gameObject, leftItem);
                    top.name = i.ToString();
                }

                if (i >= GiftHolidayTask.taskList.Count)
                {
                    top.SetActive(false);
                    continue;
                }


                UILabel desc = NGUITools.FindInChild<UILabel>(top, "desc");
                UILabel get = NGUITools.FindInChild<UILabel>(top, "get");
                Button btn = NGUITools.FindInChild<Button>(top, "btn_go");
                UISprite bigitem = NGUITools.FindInChild<UISprite>(top, "item");

                // Static task config is looked up by the task key from the message; the message
                // itself supplies only the progress value (val).
                SysHolidayTask holidayTask = BaseDataMgr.instance.GetDataById<SysHolidayTask>(GiftHolidayTask.taskList[i].key);

                //达成条件
                desc.text = ColorConst.Color4Text(holidayTask.name + string.Format(LanguageManager.GetWord("CelebrationCrazyView_100"), holidayTask.add, pointName));
                //达成情况
                get.text = GiftHolidayTask.taskList[i].val + "/" + holidayTask.num;

                UIAtlas atlas = AtlasManager.Instance.GetAtlas("CommonIcon");

                // Falls back to the second icon atlas when the first one lacks this icon id.
                if (atlas.GetSprite(holidayTask.icon.ToString()) == null)
                {
                    atlas = AtlasManager.Instance.GetAtlas("CommonIcon1");
                }
                bigitem.atlas = atlas;
                bigitem.spriteName = holidayTask.icon.ToString();
                bigitem.MakePixelPerfect();
                // MakePixelPerfect resets the sprite to its native size, so the scale-down has to
                // come after it.
                bigitem.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

                //前往，调转
                btn.onClick = (o) =>
                {
                    // holidayTask is declared inside the loop, so each button keeps its own task.
                    // Type 1 switches to another tab of the holiday view when that toggle is
                    // visible, instead of leaving the view.
                    if (holidayTask.type == 1u && Singleton<HolidayCelebrationsView>.Instance.Toggles[3].gameObject.activeSelf)
                    {
                        Singleton<HolidayCelebrationsView>.Instance.Toggles[3].value = true;
                        return;
                    }

                    if (!OpenLevelLimitManager.CheckOpenState((int)holidayTask.type, true))
                    {
                        return;
                    }
                
                    if (holidayTask.type == 49u)
                    {
                        if (Singleton<QuizMode>.Instance.ShowTips)
                        {
                            // When CheckShowQuitTips returns true, the close-and-change-scene
                            // action is left to the callback passed to it; otherwise the same
                            // steps run right away below.
                            if (ExperienceMode.CheckShowQuitTips(() => { Singleton<HolidayCelebrationsView>.Instance.CloseView(); Singleton<MapMode>.Instance.changeScene(40003, true, 5f, 1.5f, 0); }))
                                return;
                            
                            Singleton<HolidayCelebrationsView>.Instance.CloseView();
                            Singleton<MapMode>.Instance.changeScene(40003, true, 5f, 1.5f, 0);
                        }
                        else
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_200"));
                        }                        
                    }
                    else
                    {
                        Singleton<HolidayCelebrationsView>.Instance.CloseView();
                        // Every other type closes the holiday view and hands the type to the UI
                        // guide opener.
                        UIGuideConst.openByUIGuideID((int)holidayTask.type);
                    }
                };
                top.SetActive(true);
            }
            leftgrid.Reposition();
        }

        void RightData()
        {
            // Called first so the label is filled now rather than a second later. Earlier timers
            // for this callback are then cancelled by name so repeated refreshes do not stack
            // countdowns, and a new timer ticks once per second, repeating as many times as
            // seconds remain.
            SetCrazyViewTimeValue();
            vp_Timer.CancelAll("SetCrazyViewTimeValue");
            vp_Timer.In(1, SetCrazyViewTimeValue, (int)GiftHolidayTask.time - ServerTime.Instance.Timestamp, 1, null);

            //右边自己的。
            for (int i = 0; i < GiftHolidayTask.list.Count || i < rightgrid.transform.childCount - 1; i++)
            {
                // The loop bound subtracts one from the child count to leave the "item" template
                // out, so only index-named clones are walked or hidden.
                GameObject top = NGUITools.FindChild(rightgrid.gameObject, i.ToString());
                if (top == null)
                {
                    top = NGUITools.AddChild(rightgrid.gameObject, rightItem);
                    top.name = i.ToString();
                }



                if (i >= GiftHolidayTask.list.Count)
                {
                    top.SetActive(false);
                    continue;
                }
                top.SetActive(true);
                UILabel desc = NGUITools.FindInChild<UILabel>(top, "desc");
                UILabel get = NGUITools.FindInChild<UILabel>(top, "get");
                Button btn = NGUITools.FindInChild<Button>(top, "btn_get");
                GameObject hasget = NGUITools.FindChild(top, "hasget");
                UIGrid grid = NGUITools.FindInChild<UIGrid>(top, "itemsgrid");
                GameObject itemobj = NGUITools.FindChild(top, "itemsgrid/0");

                //达成条件
                desc.text = string.Format(LanguageManager.GetWord("CelebrationCrazyView_100"), GiftHolidayTask.list[i].needPoint, pointName);

                //领取
                PHolidayTaskReward reward = GiftHolidayTask.list[i];
                // reward is a per-iteration local, so each claim button sends its own reward
                // index.
                btn.onClick = o =>
                {
                    Singleton<HolidayCelebrationsControl>.Instance.requestGiftHolidayTaskRewardMsg(GiftHolidayTask.id, reward.index);
                };
                //是否领取
                if (GiftHolidayTask.list[i].state == 1)//1已领取
                {
                    // State 1 shows the claimed mark. Any other state shows the button, which is
                    // enabled only as set below.
                    hasget.SetActive(true);
                    btn.SetActive(false);
                }
                else
                {
                    hasget.SetActive(false);
                    btn.SetActive(true);
                    // Enabled only when points reach the threshold and the state is 0; e.g. 120
                    // points against 100 needed enables it, and 80 points disables it.
                    btn.isEnabled = GiftHolidayTask.point >= GiftHolidayTask.list[i].needPoint && GiftHolidayTask.list[i].state == 0;
                }

                // The inner template "itemsgrid/0" serves as slot 0; slots beyond this reward's
                // item count are hidden.
                for (int j = 0; j < GiftHolidayTask.list[i].list.Count || j < grid.transform.childCount; j++)
                {
                    GameObject iteminobj = NGUITools.FindChild(grid.gameObject, j.ToString());
                    if (iteminobj == null)
                    {
                        iteminobj = NGUITools.AddChild(grid.gameObject, itemobj);
                        iteminobj.name = j.ToString();
                    }

                    if (j >= GiftHolidayTask.list[i].list.Count)
                    {
                        iteminobj.SetActive(false);
                        continue;
                    }

                    // AddMissingComponent reuses the container on reused slots; key is the goods
                    // id and val is the count shown.
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(iteminobj).initContainer();
                    container.setGoods(GiftHolidayTask.list[i].list[j].key, 0, true);
                    container.setItemCount(GiftHolidayTask.list[i].list[j].val, true, false);
                    container.updateGoodsSprite(true);
                    iteminobj.SetActive(true);
                }
                grid.Reposition();
            }
            rightgrid.Reposition();
        }

        //剩余时间
        void SetCrazyViewTimeValue()
        {
            if (GiftHolidayTask == null)
                return;
            // GiftHolidayTask.time is an end timestamp compared with server time; e.g. end 1000
            // and now 1200 give -200, which is clamped to 0 and shows the end text instead of a
            // duration.
            int value = (int)GiftHolidayTask.time - ServerTime.Instance.Timestamp;
            if (value < 0)
                value = 0;
            string str = TimeUtil.GetTimeDdHhmmss(value);
            if (value == 0)
            {
                labtime.text = LanguageManager.GetWord("CostView_400");
                return;
            }
            labtime.text = string.Format(LanguageManager.GetWord("CostView_300"), str);
        }



    }
}
