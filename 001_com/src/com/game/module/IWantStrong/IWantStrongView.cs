/*
 * Builds a panel with four toggles: one tab shows the superItems list, and three tabs fill a
 * shared pool of rows with guide entries for a fixed goods id. Init collects per-system fight
 * point values into a dictionary keyed by ints, wires the close button and the toggles, and hides
 * the row template. Every toggle change goes through a single handler, which sets the tab
 * backgrounds, picks the content from the toggle that fired and sets the title. Each row shows a
 * guide entry's name, level and stars, plus a button that is enabled only when the player's level
 * is high enough.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy.Medicine;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.Power;
using Assets.Scripts.com.game.module.Role.Goods;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.IWantStrong
{
    class IWantStrongView : BaseView<IWantStrongView>
    {

        /// <summary>
        /// Keyed by int ids, with every value filled in Init.
        /// </summary>
        private Dictionary<int, uint> fightPoint = new Dictionary<int, uint>();

        private UIToggle ckb_super;
        private UIToggle ckb_lvl;
        private UIToggle ckb_gold;
        private UIToggle ckb_bz;

        private GameObject lvlAndMoneyItem;

        private List<GameObject> superItems = new List<GameObject>();
        /// <summary>
        /// A pool of clones of lvlAndMoneyItem shared by the level, gold and bz tabs; it only
        /// grows, and rows beyond the current entry count are hidden.
        /// </summary>
        private List<GameObject> lvlandGoldItems = new List<GameObject>();

        private UIGrid grid;
        private UIScrollView scrollView;
        private UILabel lbl_title;

        #region UI视图属性
        /// <summary>
        /// 此处填写Assetbundle加载的相对路径
        /// 例：UI/Main/MainCityView.assetbundle
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/IWantStrong/IWantStrong.assetbundle";
            }
        }

        /// <summary>
        /// ViewBase视图所在层级
        /// 例：BaseLayer,MiddleLayer,TopLayer等
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// 是否是全屏界面
        /// </summary>
        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 界面被切换时是否摧毁，true表示删除，false表示界面隐藏
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override int panelID
        {
            get { return 107; }
        }
        #endregion



        /// <summary>
        /// UI初始化完毕后的回调方法
        /// 成员变量赋值及事件监听写在这个方法中
        /// </summary>
        protected override void Init()
        {
            //----------------标准装备战力统计----------------------
            fightPoint[52] = 0;
            // Keys 52 and 65 start at 0, so 65 stays 0 if no equipped item has pos 12, and 52 can
            // be added to below.
            fightPoint[65] = 0;
            foreach (var equip in Singleton<RoleMode>.Instance.equipList)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
                // If several equipped items have pos 12, the last one in equipList wins; the value
                // comes from the first element of its equip array.
                if (equipVo.pos == 12)
                {
                    fightPoint[65] = equip.equip[0].fightPoint;
                }
            }
            // This adds to the 0 set above rather than overwriting.
            fightPoint[52] += Singleton<RuneMode>.Instance.GetAllEquipGemFightPoint();
            fightPoint[ 2] = GoodsConst.GetEquipStrenFightPoint();     //锻造
            fightPoint[125] = GoodsConst.GetMountFight();   //坐骑
            fightPoint[ 69] = Singleton<PowerMode>.Instance.GetBooldPowerTotalValue();  //血脉
            fightPoint[374] = Singleton<MedicineMode>.Instance.totalFightValue;     //天医丹
            fightPoint[ 54] = GoodsConst.GetAllEquipPolishFightPoint();     //打磨
            fightPoint[162] = Singleton<SkillMode>.Instance.GetNomalSkillFightPoint();  //技能
            fightPoint[163] = Singleton<SkillMode>.Instance.GetRefineSkillFightPoint();     //技能修炼
            fightPoint[ 71] = Singleton<GuildMode>.Instance.GetGuildSkillFightPoint();  //血盟
            fightPoint[177] = Singleton<SoulMode>.Instance.fightPoint;  //神剑
            fightPoint[185] = Singleton<BossBookMode>.Instance.GetFightPoint(); //炎魔剑刃
            //---------------------------------------------------

            FindInChild<Button>("btn_close").onClick = delegate (GameObject obj)
            {
                CloseView();
            };


            grid = FindInChild<UIGrid>("Container/grid");
            scrollView = FindInChild<UIScrollView>("Container");

            grid.Reposition();
            lvlAndMoneyItem = FindChild("Container/grid/showMsg");
            // The template stays hidden; only the clones made from it in ShowLvlAndGoldItem are
            // shown.
            lvlAndMoneyItem.SetActive(false);

            ckb_super = FindInChild<UIToggle>("function/chb_1");
            ckb_lvl = FindInChild<UIToggle>("function/chb_2");
            ckb_gold = FindInChild<UIToggle>("function/chb_3");
            ckb_bz = FindInChild<UIToggle>("function/chb_4");
            ckb_super.value = true;
            // All four toggles share one handler, which works out which tab to show.
            ckb_super.onStateChange = ckb_lvl.onStateChange = ckb_gold.onStateChange = ckb_bz.onStateChange = ckbOnStateChange;

            lbl_title = FindInChild<UILabel>("bg/biaoti/txt_label");
        }

        private void ckbOnStateChange(bool state)
        {
            // Off transitions are ignored, so the work is done once, for the toggle that turned
            // on.
            if (state == false) return;
            // The selected toggle's background is hidden and the others are shown; the checks run
            // in a fixed order, so the first true value wins.
            if (ckb_super.value)
            {
                ckb_super.FindChild("background").SetActive(false);
                ckb_lvl.FindChild("background").SetActive(true);
                ckb_gold.FindChild("background").SetActive(true);
                ckb_bz.FindChild("background").SetActive(true);
            }
            else if (ckb_lvl.value)
            {
                ckb_super.FindChild("background").SetActive(true);
                ckb_lvl.FindChild("background").SetActive(false);
                ckb_gold.FindChild("background").SetActive(true);
                ckb_bz.FindChild("background").SetActive(true);
            }
            else if (ckb_gold.value)
            {
                ckb_super.FindChild("background").SetActive(true);
                ckb_lvl.FindChild("background").SetActive(true);
                ckb_gold.FindChild("background").SetActive(false);
                ckb_bz.FindChild("background").SetActive(true);
            }
            else if (ckb_bz.value)
            {
                ckb_super.FindChild("background").SetActive(true);
                ckb_lvl.FindChild("background").SetActive(true);
                ckb_gold.FindChild("background").SetActive(true);
                ckb_bz.FindChild("background").SetActive(false);
            }


            // The content is chosen by UIToggle.current, the toggle that fired, and not by the
            // value checks above.
            if (UIToggle.current == ckb_super)
            {
                itemSetActive(lvlandGoldItems, false);
                itemSetActive(superItems, true);
                // The scroll position is reset before the grid is repositioned, so the list is
                // shown from its start.
                scrollView.ResetPosition();
                grid.Reposition();

                lbl_title.text = LanguageManager.GetWord("IWantStrongView_100");
            }
            else if (UIToggle.current == ckb_lvl)
            {
                itemSetActive(superItems, false);
                // The other tabs hide the super items and then refill the pooled rows.
                setLvlView();

                lbl_title.text = LanguageManager.GetWord("IWantStrongView_200");
            }
            else if (UIToggle.current == ckb_gold)
            {
                itemSetActive(superItems, false);
                setGoldView();

                lbl_title.text = LanguageManager.GetWord("IWantStrongView_300");
            }
            else if (UIToggle.current == ckb_bz)
            {
                itemSetActive(superItems, false);
                setBZView();

                lbl_title.text = LanguageManager.GetWord("IWantStrongView_400");
            }


        }

        private void setLvlView()
        {
            uint goodsId = 1;
            List<GuideSourceItemVO> voList = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(goodsId);
            // When GetGoodsData returns null, nothing is refilled, so rows left from a previous
            // tab stay visible.
            if (voList != null)
            {
                ShowLvlAndGoldItem(voList, 0);
            }
        }

        private void setBZView()
        {
            uint goodsId = 900002;
            List<GuideSourceItemVO> voList = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(goodsId);
            if (voList != null)
            {
                ShowLvlAndGoldItem(voList, 0);
            }
        }

        private void setGoldView()
        {
            uint goodsId = 900003;
            List<GuideSourceItemVO> voList = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(goodsId);
            if (voList != null)
            {
                // Only the gold tab passes its goods id to the row buttons; the level and bz tabs
                // pass 0.
                ShowLvlAndGoldItem(voList, goodsId);
            }
        }


        private void itemSetActive(List<GameObject> listItem, bool value)
        {
            foreach (var item in listItem)
            {
                item.SetActive(value);
            }
        }

        private void ShowLvlAndGoldItem(List<GuideSourceItemVO> voList, uint goodsID)
        {
            if (voList == null) return;
            int index = 0;
            foreach (var vo in voList)
            {
                // index is shared across iterations, so the click closure captures the copy in
                // temp; panelId is declared inside the loop for the same reason.
                var temp = index;
                var goVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(uint.Parse(vo.id.ToString()));
                int panelId = (int)vo.id;
                GameObject go;
                // An existing pooled row is reused when there is one, otherwise a new clone is
                // added to the grid and pooled.
                if (index >= lvlandGoldItems.Count)
                {
                    go = grid.gameObject.AddChild(lvlAndMoneyItem);
                    lvlandGoldItems.Add(go);
                }
                else
                {
                    go = lvlandGoldItems[index];
                }
                go.SetActive(true);
                go.FindInChild<UILabel>("name").text = goVo.name;
                go.FindInChild<UILabel>("lvl").text = "Lv." + goVo.lvl;
                Button btn_go = go.FindInChild<Button>("btn_go");

                // The button is disabled only when the required level is above the player's level;
                // for example, lvl 30 with player level 29 disables it, while 30 enables it.
                if (goVo.lvl > MeVo.instance.Level)
                {
                    btn_go.isEnabled = false;
                }
                else
                {
                    btn_go.isEnabled = true;
                }
                // Clicking closes all views before opening the guide panel with this row's panel
                // id, goods id and entry.
                btn_go.onClick = delegate (GameObject obj)
                {
                    ViewManager.CloseAllView();
                    Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(panelId, null, goodsID, voList[temp]);
                };

                //显示其它星级
                SetStar(go, vo.star, 5);
                index++;
            }

            int voListCnt = voList.Count;
            int listViewItemCnt = lvlandGoldItems.Count;

            // Surplus pooled rows are hidden; for example, 3 entries with 5 pooled rows hides rows
            // 3 and 4.
            for (int i = voListCnt; i < listViewItemCnt; i++)
            {
                if (i >= voListCnt)
                {
                    lvlandGoldItems[i].SetActive(false);
                }
            }

            scrollView.ResetPosition();
            // The grid is repositioned after rows have been shown or hidden, so the hidden ones
            // leave no gaps.
            grid.Reposition();
        }

        private void SetStar(GameObject parent, int star, int max = 5)
        {
            // Sprites stars/1 to stars/5 are looked up; with star 3, sprites 1 to 3 get star04 and
            // 4 to 5 get star03, and any i above max is hidden.
            for (int i = 1; i <= 5; i++)
            {
                UISprite sp_star = parent.FindInChild<UISprite>("stars/" + i);
                if (i <= max)
                {
                    sp_star.SetActive(true);

                    var spName = i <= star ? "star04" : "star03";
                    sp_star.spriteName = spName;
                }
                else
                {
                    sp_star.SetActive(false);
                }
            }
        }



    }
}
