/*
 * Shows the weekly camp rewards and the top player from last week's settlement. The constructor
 * loads the weekly reward table once. Init binds the labels, buttons and head icon, and collects
 * four general and two first-place ItemContainers, so it must run before HandleAfterOpenView
 * indexes those lists. On each opening the containers are filled from table rows 0 and 1. The
 * header then shows either the winning camp and its top player from CampMode's lastWeekinfo or a
 * "no settled camp" state.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System.Xml.Serialization;
using com.game.module.battle;

namespace Com.Game.Module.Camp
{
    class CampPrivilegeView : BaseView<CampPrivilegeView>
    {
        #region UI变量

        private UILabel lab_first;     //  第一条描述头
        private UILabel lab_camp;
        private UILabel lab_credit;    // 第六名以内的玩家
        private UILabel lab_name;      // 第六名以内的玩家名字
        private Button btn_store;      // 荣誉商店按钮
        private com.game.module.main.HeadSpriteIcon spr_Icon; // 他的icon

        private List<ItemContainer> allGiftList;   // 全部奖品
        private List<ItemContainer> firstGiftList; // 排在前六名的奖品
        /// <summary>
        /// Index 0 feeds the four allGiftList slots and index 1 feeds the two firstGiftList slots,
        /// so the table needs at least two entries.
        /// </summary>
        private List<SysSideWeeklyVo> voList;
        private GameObject go_none;                //  没有已结算阵营

        #endregion

        #region 生命周期

        public CampPrivilegeView()
        {
            this.allGiftList = new List<ItemContainer>();
            this.firstGiftList = new List<ItemContainer>();
            // Read at construction, so later openings reuse this list without reloading it.
            this.voList = BaseDataMgr.instance.GetDataListByType<SysSideWeeklyVo>();
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            this.lab_camp = this.FindInChild<UILabel>("camp");
            this.lab_first = this.FindInChild<UILabel>("bg/label");
            this.lab_credit = this.FindInChild<UILabel>("firstinfo/credit");
            this.lab_name = this.FindInChild<UILabel>("firstinfo/name");
            this.go_none = this.FindChild("noneCamp");

            this.btn_store = this.FindInChild<Button>("btn_store");
            
            // 荣誉商店按钮
            this.btn_store.onClick = delegate(GameObject o)
            {
                // The store is reached through the guide-ID routine with the fixed ID shown, not
                // by opening a view here.
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(297, null);
            };

            // 点击关闭按钮
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                this.CloseView();
            };

            // 创建item
            this.spr_Icon = NGUITools.AddMissingComponent<com.game.module.main.HeadSpriteIcon>(
                FindChild("firstinfo/icon"));

            // Clearing first keeps the lists at exactly four and two containers even if Init runs
            // again on the same instance.
            this.allGiftList.Clear();
            this.firstGiftList.Clear();
            for (int i = 0; i < 4; ++i)
            {
                // AddMissingComponent reuses an ItemContainer already on children "gift/0" to
                // "gift/3", or adds one.
                this.allGiftList.Add(NGUITools.AddMissingComponent<ItemContainer>(
                    NGUITools.FindChild(this.gameObject, "gift/" + i)));
            }

            for (int i = 0; i < 2; ++i)
            {
                this.firstGiftList.Add(NGUITools.AddMissingComponent<ItemContainer>(
                    NGUITools.FindChild(this.gameObject, "firstinfo/gift/" + i)));
            }

        }

        protected override void HandleAfterOpenView()
        {
            // 展示出会有的奖励
            for (int i = 0; i < 4; ++i)
            {
                // The loop runs four times for allGiftList, but firstGiftList only has slots 0 and
                // 1, so only those iterations touch it.
                if (i < 2)
                {
                    this.firstGiftList[i].initContainer();
                    // Each reward row is a [goodsId, count] pair: for i = 1, reward[1][0] is
                    // passed to setGoods and reward[1][1] to setItemCount.
                    firstGiftList[i].setGoods(voList[1].reward[i][0], 0, true);
                    firstGiftList[i].setItemCount(
                        voList[1].reward[i][1], true);
                    firstGiftList[i].updateGoodsSprite(true);
                }

                this.allGiftList[i].initContainer();
                allGiftList[i].setGoods(voList[0].reward[i][0], 0, true);
                allGiftList[i].setItemCount(voList[0].reward[i][1], true);
                allGiftList[i].updateGoodsSprite(true);
            }


            // A non-empty list means a settlement exists; only list[0] is shown, as the top entry.
            if (Singleton<CampMode>.Instance.lastWeekinfo.list.Count > 0)   // 有获胜的玩家
            {
                this.spr_Icon.gameObject.SetActive(true);
                this.go_none.SetActive(false);
                NGUITools.SetActive(lab_camp, true);
                NGUITools.SetActive(lab_credit, true);

                // winCamp == 1 selects the pink outline and the _100/_300 texts; any other value
                // falls to the blue outline and the _200/_400 texts.
                lab_camp.effectColor = Singleton<CampMode>.Instance.lastWeekinfo.winCamp == 
                    1 ? new Color(251.0f / 255, 97.0f / 255, 152.0f / 255)
                    : new Color(88.0f / 255, 118.0f / 255, 191.0f / 255);

                lab_camp.text = Singleton<CampMode>.Instance.lastWeekinfo.winCamp ==
                     1 ? LanguageManager.GetWord("CampPrivilegeView_100")
                    : LanguageManager.GetWord("CampPrivilegeView_200");

                lab_first.text = Singleton<CampMode>.Instance.lastWeekinfo.winCamp ==
                     1 ? LanguageManager.GetWord("CampPrivilegeView_300")
                    : LanguageManager.GetWord("CampPrivilegeView_400");
                

                this.lab_credit.text = Singleton<CampMode>.Instance.lastWeekinfo.list[0].repu.ToString();
                this.lab_name.text = Singleton<CampMode>.Instance.lastWeekinfo.list[0].name;
                this.spr_Icon.SetInfo(
                    Singleton<CampMode>.Instance.lastWeekinfo.list[0].id,
                    Singleton<CampMode>.Instance.lastWeekinfo.list[0].job,
                    Singleton<CampMode>.Instance.lastWeekinfo.list[0].customIcon,
                    false, false);
            }
            else
            {
                // In the empty case lab_name stays visible and carries placeholder text, while the
                // icon, credit and camp labels are hidden.
                this.spr_Icon.gameObject.SetActive(false);
                NGUITools.SetActive(this.lab_credit, false);
                this.go_none.SetActive(true);
                NGUITools.SetActive(this.lab_camp, false);
                lab_first.text = LanguageManager.GetWord("CampPrivilegeView_500");
                lab_name.text = LanguageManager.GetWord("CampPrivilegeView_600");

            }
        }
        #endregion
    }
}
