/*
 * Window that lists cross-server bosses and lets the player follow one or travel to its map.
 * Opening the view requests fresh data through CrossBossControl; when CrossServerBossMode reports
 * an update, UpdateInfo rebuilds the pooled rows from BossInfoList. It then restores the selected
 * row and fills the right panel with map details and job-specific rewards. The selection lives in
 * m_selMonstIndex and wildBossVo, which the row toggles, the travel button and the follow checkbox
 * all share. Update rewrites the countdown labels once per second, and follow replies from
 * WildBossMode refresh the checkmark.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.map;
using com.game.module.RoleReborn;
using System;

using com.game.manager;
using com.game.consts;
using Com.Game.Module.Boss;
using com.game.module.test;
using UnityEngine;
using System.Linq;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.u3d.bases.display.character;
using Proto;

namespace com.game.module.CrossBoss
{
    class CrossServerBossView : BaseView<CrossServerBossView>
    {
        private UIGrid m_CopyGrid;

        private UIGrid m_RewardGrid;

        private GameObject m_CopyItemObj;

        private GameObject m_RewardItemObj;

        /// <summary>
        /// Pool of list rows. Init wraps the template child "item" as entry 0, and extra rows are
        /// clones appended by GetCopyItem. The pool grows but is never trimmed while the view
        /// lives.
        /// </summary>
        private List<EvelCopyItem> m_CopyItemList = null;

        /// <summary>
        /// Reward slots, starting with the eight prebuilt grid children and growing on demand in
        /// UpdateMapInfo.
        /// </summary>
        private List<ItemContainer> m_RewIClist;

        private GameObject m_RewItemObj;

        private UILabel lab_copyName;
        private UILabel lab_copyLvl;

        private Button btn_button;

        private GameObject m_ModePoint;

        private MonsterDisplay m_Model;

        private GameObject choiceObj;

        /// <summary>
        /// Position of the selected row in BossInfoList enumeration order, kept across refreshes so
        /// the same row is reselected.
        /// </summary>
        private int m_selMonstIndex;

        /// <summary>
        /// Config row of the selected boss. It stays null until the first list build and is read by
        /// the travel button and the follow checkbox.
        /// </summary>
        private SysWildBossVo wildBossVo;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get
            {
                return 381;
            }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            choiceObj = FindChild("right/ckb_danxuan_gou/checkmark");

            var ckb = FindInChild<Button>("right/ckb_danxuan_gou");
            // The checkbox is driven by clicks only; its checkmark is set from the follow list in
            // UpdateFieldBossState.
            ckb.onClick = OnChoiceClick;

            m_ModePoint = FindChild("right/modexpoint");

            m_RewIClist = new List<ItemContainer>();
            m_RewardGrid = FindInChild<UIGrid>("right/rewardScrollView/grid");
            // Resets the scroll view after every reposition so the reward strip does not keep a
            // stale offset.
            m_RewardGrid.onReposition = FindInChild<UIScrollView>("right/rewardScrollView").ResetPosition;
            // Binds the children named "0" to "7". m_RewardItemObj ends as child "7", which
            // UpdateMapInfo later clones for extra slots.
            for (int i = 0; i < 8; ++i)
            {
                m_RewardItemObj = NGUITools.FindChild(m_RewardGrid.gameObject, i.ToString());
                m_RewIClist.Add(NGUITools.AddMissingComponent<ItemContainer>(m_RewardItemObj).initContainer());
            }
            m_RewardGrid.Reposition();

            m_CopyItemList = new List<EvelCopyItem>();
            m_CopyGrid = FindInChild<UIGrid>("left/ScrolView/grid");
            m_CopyItemObj = NGUITools.FindChild(m_CopyGrid.gameObject, "item");
            EvelCopyItem eci = new EvelCopyItem();
            eci.gameobject = m_CopyItemObj;
            m_CopyItemList.Add(eci);

            lab_copyName = FindInChild<UILabel>("right/info/lab_name");
            lab_copyLvl = FindInChild<UILabel>("right/info/lab_lvl");

            btn_button = FindInChild<Button>("right/btn_button");
            // If the player is already on the boss map, a message is shown and nothing else
            // happens. Otherwise the bag count of item 100024 is compared with wildBossVo.hard.
            // For example, with hard 3 and count 1, the shortfall is 2 and the shown price is
            // diam[0] * 2.
            btn_button.onClick = (o) =>
            {
                if (wildBossVo.map == MapParser.Instance.MapId)
                {
                    MessageManager.Show(LanguageManager.GetWord("RandEvelView_500"), MessageManager.ShowType.NORMAL);
                    return;
                }
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(100024);
                // Wraps the item name in the format string for its color.
                string colorForMat = GoodsConst.ConvertColorFormat(item.color, true);
                string str = string.Format(colorForMat, item.name);
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100024);
                if (count >= wildBossVo.hard)
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("CrossServerBossView_200"), str, count), "CROSS_SERVER_BOSSOK",
                        () =>
                        {
                            // Both confirmation branches do the same thing: change to the boss map
                            // and close DungeonBossView.
                            Singleton<MapMode>.Instance.changeScene((uint)wildBossVo.map);
                            Singleton<DungeonBossView>.Instance.CloseView();
                        });
                }
                else
                {
                    // The first diam entry of price record 4807 is used as the price per missing
                    // item, and its money field selects the currency name.
                    SysPriceVo priceVO = BaseDataMgr.instance.GetDataById<SysPriceVo>(4807);
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("CrossServerBossView_100"),
                                                              str,
                                                              priceVO.diam[0] * (wildBossVo.hard - count),
                                                              StoreShopConst.getMoneyNameByMoneyType((StoreShopConst.MoneyType)priceVO.money),
                                                              wildBossVo.hard - count,
                                                              str,
                                                              count),
                                                          "CROSS_SERVER_BOSSNO",
                        () =>
                        {
                            Singleton<MapMode>.Instance.changeScene((uint)wildBossVo.map);
                            Singleton<DungeonBossView>.Instance.CloseView();
                        });
                }
            };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CrossServerBossMode>.Instance.dataUpdated += DataUpdatedHandle;
            Singleton<WildBoss.WildBossMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CrossServerBossMode>.Instance.dataUpdated -= DataUpdatedHandle;
            Singleton<WildBoss.WildBossMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        protected override void HandleAfterOpenView()
        {
            // Each open asks for a fresh list. The reply arrives later through CrossBossControl
            // and the mode, then reaches DataUpdatedHandle.
            Singleton<CrossBossControl>.Instance.RequestCrossBossInfoMsg();
            base.HandleAfterOpenView();
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 1008 carries a follow reply. Type 1 also shows an alert, and the checkmark is
            // refreshed in every case.
            if (code == 1008)
            {
                var result = (FieldBossFollowMsg_58_8)param;
                if (result.type == 1)
                {
                    ConfirmMgr.Instance.ShowOkAlert2(LanguageManager.GetWord("WildBossMode_600"), "FIELD_BOSS", null);
                }
                UpdateFieldBossState();
            }
        }

        public void DataUpdatedHandle(object sender, int code)
        {
            // Ignores notifications from other senders and other update codes.
            if (sender == Singleton<CrossServerBossMode>.Instance && code == Singleton<CrossServerBossMode>.Instance.UPDATE_CODE_CROSSBOSSINFO)
            {
                UpdateInfo();
            }
        }

        /// <summary>
        /// Hides every pooled row first, so rows beyond the current boss count stay hidden after
        /// UpdateMapListInfo reactivates one row per boss.
        /// </summary>
        void UpdateInfo()
        {
            foreach (EvelCopyItem temp in m_CopyItemList)
            {
                temp.gameobject.SetActive(false);
            }

            UpdateMapListInfo();

            m_CopyGrid.Reposition();

            // Marks the stored row as selected. The explicit UpdateMapInfo call below fills the
            // right panel with the current wildBossVo.
            GetCopyItem(m_selMonstIndex).tog_item.value = true;

            UpdateMapInfo((uint)wildBossVo.map);
        }

        void UpdateMapListInfo()
        {
            int index = 0;
            // Rows are numbered in BossInfoList enumeration order, and Update relies on that same
            // order to match rows to bosses.
            foreach (PCustomDataType.PCrossBoss monstInfo in Singleton<CrossServerBossMode>.Instance.BossInfoList.Values)
            {
                var item = GetCopyItem(index);
                var o = monstInfo;
                var sysInfo = BaseDataMgr.instance.GetDataById<SysWildBossVo>(o.id);
                var SysMap = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)sysInfo.map);
                var SysMonster = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)sysInfo.monster);

                // Names rows by monster level plus 10000, giving fixed-width names. For example,
                // level 45 becomes "10045", so name order matches level order for levels below
                // 90000.
                item.gameobject.name = (SysMonster.lvl + 10000).ToString();
                item.spr_icon.spriteName = SysMonster.icon.ToString();
                // A boss_num of 0 means no order badge; any other value selects the sprite "lvl_"
                // plus the number.
                if (sysInfo.boss_num != 0)
                {
                    item.spr_order.spriteName = "lvl_" + sysInfo.boss_num;
                    NGUITools.SetActive(item.spr_order, true);
                }
                else
                {
                    NGUITools.SetActive(item.spr_order, false);
                }
                
                item.lab_lvl.text = string.Format("Lv.{0}", SysMonster.lvl);
                item.lab_title.text = string.Format("{0}", SysMonster.name);
                item.lab_name.text = string.Format("{0}", SysMap.name);

                // A state of 0 shows a red countdown; any other state shows the green text.
                if (o.state == 0)
                {
                    item.lab_time.text = string.Format(LanguageManager.GetWord("WildBossNewView_100"), Singleton<WildBoss.WildBossMode>.Instance.GetDownCountSpecificStr(BaseDataMgr.instance.GetDataById<SysWildBossVo>(o.id)));
                    item.lab_time.color = ColorConst.red;
                }
                else
                {
                    item.lab_time.text = LanguageManager.GetWord("WildBossNewView_200");
                    item.lab_time.color = ColorConst.GREEN_COLOR;
                }

                // A fresh copy per iteration, so each toggle closure keeps its own row number.
                // Capturing index would give every row the final count.
                int layer = index;
                if (index == 0 || index == m_selMonstIndex)
                {
                    // Row 0 is the default selection, and the stored selected row overrides it.
                    wildBossVo = sysInfo;
                }
                // Assignment replaces the previous refresh's handler, so only the current sysInfo
                // is bound to the row.
                item.tog_item.onStateChange = (selected) =>
                {
                    if (selected)
                    {
                        m_selMonstIndex = layer;
                        wildBossVo = sysInfo;
                        UpdateMapInfo((uint)sysInfo.map);
                    }
                };
                index++;
            }
        }

        void UpdateMapInfo(uint mapid)
        {
            var selMapVO = BaseDataMgr.instance.GetDataById<SysMapVo>(mapid);

            // This local shadows the field and is the first config row whose map equals mapid, so
            // rewards come from that row even when several bosses share a map.
            SysWildBossVo wildBossVo = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().Find(o => o.map == mapid);

            lab_copyName.text = selMapVO.name;
            lab_copyLvl.text = string.Format(LanguageManager.GetWord("RandEvelView_400"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(selMapVO.lvl));

            foreach (var item in m_RewIClist)
            {
                item.gameObject.SetActive(false);
            }

            // show_reward is indexed by job minus 1, so job 1 reads row 0; the player's job must
            // be at least 1. Slots past the existing ones are cloned from m_RewardItemObj and kept
            // for later.
            for (int i = 0; i < wildBossVo.show_reward[MeVo.instance.job - 1].Length; i++)
            {
                ItemContainer ic;
                if (i < m_RewIClist.Count)
                {
                    ic = m_RewIClist[i];
                }
                else
                {
                    var obj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardItemObj);
                    ic = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
                    m_RewIClist.Add(ic);
                }
                ic.gameObject.SetActive(true);
                ic.setGoods(wildBossVo.show_reward[MeVo.instance.job-1][i], 0, true);
                ic.updateGoodsSprite();
            }
            m_RewardGrid.Reposition();

            // Syncs the checkmark with the newly selected boss.
            UpdateFieldBossState();
        }

        /// <summary>
        /// Returns the pooled row or clones the template, and always activates it. Callers request
        /// indices in increasing order from 0, so each miss appends the row for exactly that index.
        /// </summary>
        private EvelCopyItem GetCopyItem(int index)
        {
            EvelCopyItem temp = null;
            if (m_CopyItemList.Count > index)
            {
                temp = m_CopyItemList[index];
            }
            else
            {
                temp = new EvelCopyItem();
                temp.gameobject = NGUITools.AddChild(m_CopyGrid.gameObject, m_CopyItemObj);
                m_CopyItemList.Add(temp);
            }
            temp.gameobject.SetActive(true);
            return temp;
        }

        /// <summary>
        /// Time of the last countdown refresh. Starting at 0 means the first refresh happens once
        /// Time.time reaches 1.
        /// </summary>
        private float deftime = 0;
        public override void Update()
        {
            // Once per second, rewrites each row's time label using the same state rules as
            // UpdateMapListInfo, without touching the selection or icons.
            if (Time.time - deftime >= 1)
            {
                deftime = Time.time;
                int index = 0;
                foreach (PCustomDataType.PCrossBoss monstInfo in Singleton<CrossServerBossMode>.Instance.BossInfoList.Values)
                {
                    var item = GetCopyItem(index);
                    if (monstInfo.state == 0)
                    {
                        item.lab_time.text = string.Format(LanguageManager.GetWord("WildBossNewView_100"), Singleton<WildBoss.WildBossMode>.Instance.GetDownCountSpecificStr(BaseDataMgr.instance.GetDataById<SysWildBossVo>(monstInfo.id)));
                        item.lab_time.color = ColorConst.red;
                    }
                    else
                    {
                        item.lab_time.text = LanguageManager.GetWord("WildBossNewView_200");
                        item.lab_time.color = ColorConst.GREEN_COLOR;
                    }                    
                    index++;
                }
            }
        }

        public override void Clear()
        {
            // Empties the row pool before base cleanup, so the next Init starts again from the
            // template row.
            m_CopyItemList.Clear();
            base.Clear();
        }

        // 更新野外BOSS关注状态
        void UpdateFieldBossState()
        {
            if (wildBossVo != null)
            {
                // The id is cast to ushort to match the follow list's element type.
                choiceObj.SetActive(Singleton<WildBoss.WildBossMode>.Instance.FieldBossFollowList.Contains((ushort)wildBossVo.id));
            }
        }

        void OnChoiceClick(GameObject obj)
        {
            if(wildBossVo!=null)
            {
                // Sends 0 to unfollow a followed boss and 1 to follow an unfollowed one. The
                // checkmark changes only when the 1008 reply arrives.
                if(Singleton<WildBoss.WildBossMode>.Instance.FieldBossFollowList.Contains((ushort)wildBossVo.id))
                {
                    Singleton<WildBoss.WildBossControl>.Instance.RequestFieldBossFollowMsg((ushort)wildBossVo.id, 0);
                }
                else
                {
                    Singleton<WildBoss.WildBossControl>.Instance.RequestFieldBossFollowMsg((ushort)wildBossVo.id, 1);
                }
            }
        }

        /// <summary>
        /// Wrapper for one list row. Setting gameobject looks up the row's child widgets and
        /// assigns their atlases, so it must be set before any widget field is used.
        /// </summary>
        private class EvelCopyItem
        {
            private GameObject m_GameObj;

            public GameObject gameobject
            {
                get { return m_GameObj; }
                set
                {
                    m_GameObj = value;
                    lab_time = NGUITools.FindInChild<UILabel>(m_GameObj, "lab_time");
                    lab_name = NGUITools.FindInChild<UILabel>(m_GameObj, "lab_name");
                    lab_title = NGUITools.FindInChild<UILabel>(m_GameObj, "lab_title");
                    lab_lvl = NGUITools.FindInChild<UILabel>(m_GameObj, "lab_lvl");
                    tog_item = NGUITools.FindInChild<UIToggle>(m_GameObj, null);
                    spr_icon = NGUITools.FindInChild<UISprite>(m_GameObj, "icon");
                    spr_order = NGUITools.FindInChild<UISprite>(m_GameObj, "order");
                    spr_order.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                }
            }

            public UIToggle tog_item;
            public UILabel lab_time;
            public UILabel lab_name;
            public UILabel lab_title;
            public UILabel lab_lvl;
            public UISprite spr_icon;
            public UISprite spr_order;
        }
    }
}
