/*
 * Shows a job duel's result, opened through one of two OpenView overloads. One takes the server
 * battle result message with score change, times and item rewards. The other takes a result code
 * and a plain text. Each overload stores its data in fields before calling base.OpenView, and
 * HandleAfterOpenView reads them to set the title and to fill either the reward grid or the text.
 * The AutoGoCity component's callback ends the fight through JobDuelControl.
 */
#region Using

using System;
using com.game.data;
using UnityEngine;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using Proto;

#endregion

namespace com.game.module.JobDuel
{
    /// <summary>
    /// 战斗结果界面
    /// </summary>
    internal class JobDuelResultView : BaseView<JobDuelResultView>
    {
        private UILabel labJifen;

        private UILabel labTimes;
        private UILabel labTitle;
        private UILabel labDesc;

        private UIGrid grid;
        private GameObject rewardTemp;

        private BattleResultAutoGoCity autoGoCity;

        //最终结果
        private byte result = 0;
        /// <summary>
        /// Message from the message overload; when it is set, HandleAfterOpenView uses it instead
        /// of showString.
        /// </summary>
        private JobDuelBattleResultMsg_102_7 temp;
        private String showString;

        private static Action eul;

        #region Override

        public override string url
        {
            get { return "UI/JobDuel/JobDuelResultView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        #endregion

        #region Init

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
            // Calls JobDuelControl's FightEnd whenever the AutoGoCity component invokes its
            // callback.
            autoGoCity.callBack = () =>
            {
                Singleton<JobDuelControl>.Instance.FightEnd();
            };

            labJifen = this.FindInChild<UILabel>("jifen");
            labTimes = this.FindInChild<UILabel>("times");
            labTitle = this.FindInChild<UILabel>("title");
            grid = this.FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            rewardTemp.SetActive(false);
            labDesc = this.FindInChild<UILabel>("desc");
        }


        protected override void HandleAfterOpenView()
        {
            // Codes 1, 2 and 3 choose a title text and colour. Any other code leaves the title as
            // it is.
            switch (result)
            {
                case 1:
                    labTitle.text = global::LanguageManager.GetWord("PvPDuelResultView_100");
                    labTitle.color = Color.yellow;
                    break;
                case 2:
                    labTitle.text = global::LanguageManager.GetWord("PvPDuelResultView_200");
                    labTitle.color = Color.white;
                    break;
                case 3:
                    labTitle.text = global::LanguageManager.GetWord("PvPDuelResultView_300");
                    // Orange made from RGB 243, 152, 0 scaled into the 0 to 1 range.
                    labTitle.color = new Color(243f/255f, 152f / 255f, 0);
                    break;
                default:
                    break;
            }
            if (temp != null)
            {
                // NGUI colour tag plus sign and score: scoreOperate 1 with score 15 gives
                // "[09C600]+15", and any other scoreOperate gives a minus sign.
                labJifen.text = "[09C600]" + (temp.scoreOperate == 1 ? "+" : "-") + temp.score;
                labTimes.text = temp.times.ToString();
                foreach (PCustomDataType.PKeyValue reward in temp.itemReward)
                {
                    // Each reward gets a fresh clone of the hidden template; the grid is
                    // repositioned once after all are added.
                    GameObject rewardItem = grid.gameObject.AddChild(rewardTemp);
                    rewardItem.SetActive(true);
                    ItemContainer item = rewardItem.AddMissingComponent<ItemContainer>().initContainer();
                    item.setGoods(reward.key, 0, true, 0);
                    item.setItemCount(reward.val, true, false);
                    item.updateGoodsSprite(true);
                }

                grid.Reposition();
                labDesc.SetActive(false);
            }
            else if (showString != null)
            {
                labDesc.text = showString;
                grid.SetActive(false);
                labJifen.SetActive(false);
                labTimes.SetActive(false);
            }
            
        }

        public void OpenView(JobDuelBattleResultMsg_102_7 msg)
        {
            // Result and message are stored before base.OpenView so the data is in place when the
            // view is filled.
            result = msg.result;
            temp = msg;
            base.OpenView();
            // Reason 1 adds a localized popup on top of the result view.
            if (msg.reason == 1)
            {
                MessageManager.Show(global::LanguageManager.GetWord("JobDuelResultView_100"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Leaves temp as it is, and the text is shown only when temp is null.
        /// </summary>
        public void OpenView(byte result, String show)
        {
            this.result = result;
            showString = show;
            base.OpenView();
        }

        #endregion
    }
}
