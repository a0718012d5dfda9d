/*
 * Shows a list of bosses from the SysWildBossVo table whose group is 4, with each boss's level,
 * icon, order badge and up to three preview rewards, plus a right-hand panel for the selected
 * boss. Opening the view sends requests through HellBossControl and BossControl, then UpdateInfo
 * builds the rows from static data and selects the row with the lowest monster id. A row's toggle
 * sets m_curInfo and calls UpdateMapInfo, which sets sysCopy and fills the map name, level
 * requirement and reward slots. The enter button reads both fields, and HellBossMode data events
 * keep the remaining-count label current.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;
using com.game.module.RoleReborn;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;

namespace Com.Game.Module.Boss
{
    public class HellBossView : BaseView<HellBossView>
    {   
        /// <summary>
        /// The pools below are reused across refreshes. Extra entries are cloned on demand and kept
        /// hidden, not destroyed, when fewer are needed.
        /// </summary>
        private UIGrid m_CopyGrid;
        private UIGrid m_RewardGrid;
        private GameObject m_CopyItemObj;
        private GameObject m_RewardItemObj;
        private List<HellCopyItem> m_CopyItemList;
        private List<ItemContainer> m_RewIClist;
        private GameObject m_RewItemObj;
        private UILabel lab_copyName;
        private UILabel lab_copyLvl;
        private UILabel lab_num;
        private Button btn_button;
        private Button btn_log;
        private SysMapVo sysCopy;
        private GameObject m_ModePoint;
        private SysWildBossVo m_curInfo;

        /// <summary>
        /// Refilled on each UpdateInfo call with only the wild-boss rows whose group is 4.
        /// </summary>
        private List<SysWildBossVo> bossVOList;                 //魔界野外boss数据
        /// <summary>
        /// The lowest monster id found so far and its row index. UpdateInfo resets both before each
        /// scan, so the starting value only has to exceed any real id.
        /// </summary>
        private int minID = 1000000;
        private int minIndex = 0;
   
        public override int panelID
        {
            get
            {
                return 364;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }


        protected override void Init()
        {
            m_RewIClist = new List<ItemContainer>();
            m_RewardGrid = this.FindInChild<UIGrid>("right/rewardlist/grid");
            // The reward grid's children named "1" to "8" become the first eight pooled slots.
            // After the loop, m_RewardItemObj holds child "8", which UpdateMapInfo clones when a
            // boss has more than eight rewards.
            for (int i = 1; i <= 8; i++)
            {
                m_RewardItemObj = m_RewardGrid.gameObject.FindChild(i.ToString());
                this.m_RewIClist.Add(m_RewardItemObj.AddMissingComponent<ItemContainer>().initContainer());
            }

            m_CopyItemList = new List<HellCopyItem>();
            m_CopyGrid = this.FindInChild<UIGrid>("left/ScrolView/grid");
            m_CopyItemObj = m_CopyGrid.gameObject.FindChild("item");

            // The row already in the scene is pool entry 0, so GetCopyItem(0) reuses it and higher
            // indexes clone it.
            HellCopyItem item = new HellCopyItem();
            item.gameobject = m_CopyItemObj;
            m_CopyItemList.Add(item);

            lab_num = this.FindInChild<UILabel>("right/lab_num");
            lab_copyName = this.FindInChild<UILabel>("right/info/lab_name");
            lab_copyLvl = this.FindInChild<UILabel>("right/info/lab_lvl");
            btn_button = this.FindInChild<Button>("right/btn_button");
            btn_log = this.FindInChild<Button>("right/btn_log");

            btn_log.onClick = delegate (GameObject o) { Singleton<DungeonBossView>.Instance.OpenLog(4); };

            btn_button.onClick = delegate (GameObject o)
            {
                // sysCopy comes from the most recent UpdateMapInfo call, that is, from the
                // selected boss's map.
                if (MeVo.instance.Level < sysCopy.lvl)
                {
                    MessageManager.Show(LanguageManager.GetWord("HellBossView_100"));
                    return;
                }

                if(MeVo.instance.vip<4)
                {
                    MessageManager.Show(LanguageManager.GetWord("HellBossView_200"));
                    return;
                }

                // The player's bag count of this item is compared against m_curInfo.hard. Either
                // branch shows a confirm dialog before entering.
                var havePromg = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298);
                if (Singleton<HellBossMode>.Instance.remainTimes > 0)
                {
                    if (m_curInfo.hard > havePromg)
                    {
                        // The shortfall is charged at the first diam price of that price row. For
                        // example, hard 5 with 2 owned and a price of 10 gives 3 × 10 = 30.
                        int cost = (int)((m_curInfo.hard - havePromg) * BaseDataMgr.instance.GetDataById<SysPriceVo>(4916).diam[0]);
                        string msg = string.Format(LanguageManager.GetWord("HellBossView_500"), cost, m_curInfo.hard - havePromg, havePromg);
                        // On confirm, the code switches to the boss's map, closes DungeonBossView
                        // and sends Send_8_65, in that order. The else branch does the same with a
                        // message that has no cost.
                        ConfirmMgr.Instance.ShowOkCancelAlert2(msg, "VipBossTips", delegate
                        {
                            Singleton<MapMode>.Instance.changeScene((uint)m_curInfo.map, false, 0f, 0f, 0u, null);
                            Singleton<DungeonBossView>.Instance.CloseView();
                            Singleton<HellBossControl>.Instance.Send_8_65();
                        });
                    }
                    else
                    {
                        string msg = string.Format(LanguageManager.GetWord("HellBossView_600"), m_curInfo.hard, havePromg);
                        ConfirmMgr.Instance.ShowOkCancelAlert2(msg, "VipBossTips", delegate
                        {
                            Singleton<MapMode>.Instance.changeScene((uint)m_curInfo.map, false, 0f, 0f, 0u, null);
                            Singleton<DungeonBossView>.Instance.CloseView();
                            Singleton<HellBossControl>.Instance.Send_8_65();
                        });
                    }
                }
                else
                {
                    // When no remaining attempts are left, only a message is shown and no dialog
                    // opens.
                    MessageManager.Show(LanguageManager.GetWord("HellBossView_900"));
                }
            };
        }

        public override void RegisterUpdateHandler()
        {
            // This is paired with CancelUpdateHandler so that DataUpdatedHandle is attached only
            // while the handlers are registered.
            Singleton<HellBossMode>.Instance.dataUpdated += DataUpdatedHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<HellBossMode>.Instance.dataUpdated -= DataUpdatedHandle;
        }

        protected override void HandleAfterOpenView()
        {
            // The requests go out first, but UpdateInfo does not wait for replies. It builds rows
            // from static tables, and the count label is filled later through DataUpdatedHandle.
            Singleton<HellBossControl>.Instance.Send_8_65();
            Singleton<BossControl>.Instance.GetBossLog(4);
            UpdateInfo();
            base.HandleAfterOpenView();
        }
        
        public void DataUpdatedHandle(object sender, int code)
        {
            // Only code 2 is handled. It rewrites the label as "remaining/total", for example
            // "2/3".
            if (code == 2)
            {
                lab_num.text = string.Format(LanguageManager.GetWord("HellBossView_300"), Singleton<HellBossMode>.Instance.remainTimes + "/" + Singleton<HellBossMode>.Instance.totalTimes);
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        private void UpdateInfo()
        {
            // Every pooled row is hidden first. GetCopyItem shows only the rows used in this pass,
            // so leftovers from a longer earlier list stay hidden.
            foreach (var item in m_CopyItemList)
            {
                item.gameobject.SetActive(false);
            }
            bossVOList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().FindAll(o => o.group == 4);

            minID = 1000000;
            minIndex = 0;
            for (int i = 0; i < bossVOList.Count; i++)
            {
                HellCopyItem cItem = GetCopyItem(i);
                SysWildBossVo timeInfo = bossVOList[i];
                SysMapVo sysMap = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)timeInfo.map);
                var monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)timeInfo.monster);

                // Keeps the index of the row with the smallest monster id, which becomes the
                // initial selection.
                if(minID > monsterVo.id)
                {
                    minID = (int)monsterVo.id;
                    minIndex = i;
                }

                // The object is renamed to the monster level plus 10000. Level 85 becomes "10085",
                // so names have equal length and text order follows level order.
                cItem.gameobject.name = (monsterVo.lvl + 10000).ToString();

                cItem.spr_icon.spriteName = monsterVo.icon.ToString();

                // A boss_num of 0 hides the order badge. Any other value picks the sprite "lvl_"
                // plus that number.
                if (timeInfo.boss_num != 0)
                {
                    cItem.spr_order.spriteName = "lvl_" + timeInfo.boss_num;
                    NGUITools.SetActive(cItem.spr_order, true);
                }
                else
                {
                    NGUITools.SetActive(cItem.spr_order, false);
                }

                cItem.lab_lvl.text = string.Format("Lv.{0}", monsterVo.lvl);
                cItem.lab_title.text = string.Format("{0}", monsterVo.name);


                // Each row has three reward slots. Preview rewards are chosen by the player's job,
                // where job 1 uses index 0. Slots beyond that job's array length are hidden.
                for (int j = 0; j < 3; j++)
                {
                    if (timeInfo.show_reward[MeVo.instance.job - 1].Length <= j)
                    {
                        cItem.reward[j].SetActive(false);
                        continue;
                    }
                    else
                    {
                        cItem.reward[j].SetActive(true);
                    }
                    // The container is initialized again before each setGoods because pooled rows
                    // are refilled on every refresh.
                    cItem.reward[j].initContainer();

                    cItem.reward[j].setGoods(timeInfo.show_reward[MeVo.instance.job - 1][j]); 
                    cItem.reward[j].updateGoodsSprite();
                }

                // timeInfo is declared inside the loop, so each toggle's handler keeps its own
                // boss row rather than the last one. The handler only acts when the toggle turns
                // on.
                cItem.tog_item.onStateChange = delegate(bool o)
                {
                    if (o){
                        m_curInfo = timeInfo;
                        UpdateMapInfo((uint)timeInfo.map);
                    }
                };
            }

            // Repositioning happens after all rows are shown or hidden, so the grid lays out only
            // the active rows.
            m_CopyGrid.Reposition();
            // Turning on the toggle of the lowest-id row is how the first selection reaches the
            // handler set above.
            GetCopyItem(minIndex).tog_item.value = true;
        }
        /// <summary>
        /// 更新地图/可玩次数
        /// </summary>
        /// <param name="mapid"></param>
        private void UpdateMapInfo(uint mapid)
        {
            // The boss is read from m_curInfo, so the toggle handler must set it before calling
            // this. mapid is used only for the map row.
            SysWildBossVo cur_boss = m_curInfo;
            sysCopy = BaseDataMgr.instance.GetDataById<SysMapVo>(mapid);

            lab_copyName.text = sysCopy.name;
            // The map's level requirement is passed through RoleRebornMode.GetRebornAndLv before
            // it is formatted.
            lab_copyLvl.text = string.Format(LanguageManager.GetWord("HellBossView_400"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(sysCopy.lvl));


            // All slots are hidden first, so a boss with fewer rewards than the last one leaves no
            // stale items on screen.
            foreach (var item in m_RewIClist)
            {
                item.gameObject.SetActive(false);
            }

            // Uses show_reward2, the right-panel list selected by job index, rather than the row
            // preview list show_reward.
            uint[] reward = cur_boss.show_reward2[MeVo.instance.job - 1];
            for (int j = 0; j < reward.Length; j++)
            {
                ItemContainer icItem;
                // Existing slots are reused. Past the end of the pool, child "8" is cloned and
                // added, so the pool grows and is never trimmed.
                if (j < m_RewIClist.Count)
                {
                    icItem = this.m_RewIClist[j];
                }
                else
                {
                    icItem = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardItemObj).AddMissingComponent<ItemContainer>().initContainer();
                    m_RewIClist.Add(icItem);
                }
                icItem.gameObject.SetActive(true);
                icItem.setGoods(reward[j]);
                icItem.updateGoodsSprite();
            }
            m_RewardGrid.Reposition();
        }
        
        /// <summary>
        /// Returns the pooled row at index, or clones the template row when the pool is too short.
        /// The row is always activated before it is returned. Indexes are requested in order from
        /// 0, so one clone per call fills the gap.
        /// </summary>
        private HellCopyItem GetCopyItem(int index)
        {
            HellCopyItem item;
            if (m_CopyItemList.Count > index)
            {
                item = m_CopyItemList[index];
            }
            else
            {
                item = new HellCopyItem();
                item.gameobject = NGUITools.AddChild(m_CopyGrid.gameObject, m_CopyItemObj);
                m_CopyItemList.Add(item);
            }
            item.gameobject.SetActive(true);
            return item;
        }

        /// <summary>
        /// Holds the widgets of one list row. Assigning gameobject looks up the labels, toggle,
        /// sprites and the three reward containers under that object.
        /// </summary>
        class HellCopyItem
        {
            private GameObject m_GameObj;
            public UIToggle tog_item;
            public UILabel lab_time;
            public UILabel lab_title;
            public UILabel lab_lvl;
            public List<ItemContainer> reward = new List<ItemContainer>();
            public UISprite spr_icon;
            public UISprite spr_order;
            public UIWidgetContainer btn_fly;
            public GameObject gameobject
            {
                get
                {
                    return m_GameObj;
                }
                set
                {
                    m_GameObj = value;
                    lab_title = m_GameObj.FindInChild<UILabel>("lab_title");
                    lab_lvl = m_GameObj.FindInChild<UILabel>("lab_lvl");
                    tog_item = m_GameObj.FindInChild<UIToggle>();
                    spr_icon = m_GameObj.FindInChild<UISprite>("icon");
                    spr_order = m_GameObj.FindInChild<UISprite>("order");
                    // Sets the atlases that the order and icon sprite names are drawn from.
                    spr_order.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                    for (int i = 0; i < 3; i++)
                    {
                        // Reward containers are read from the children "item/0" to "item/2" and
                        // appended to the reward list.
                        reward.Add(m_GameObj.FindChild("item/" + i).AddMissingComponent<ItemContainer>());
                    }
                }
            }
        }
    }
}
