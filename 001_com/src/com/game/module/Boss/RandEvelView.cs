/*
 * Drives a panel that lists wild boss entries from BossMode's m_RandEvelInfo, taken from either
 * its list or its preList depending on which of two layer toggles is on, and shows the map details
 * and rewards of the selected entry. Opening the panel shows a waiting view and sends a request,
 * and DataUpdatedHandle redraws through UpdateInfo when BossMode reports code 14. UpdateInfo
 * rebuilds the pooled rows in UpdateMapListInfo and turns on the row whose boss has the lowest
 * monster id, and UpdateMapInfo fills the map labels and reward grid for a map. Once a second,
 * Update counts down each entry's rebornTime in both lists and refreshes the time labels of the
 * rows on show. The go button travels to the selected entry's map unless the player is already
 * there.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
namespace Com.Game.Module.Boss
{
    using Assets.Scripts.com.game.module.Role.Goods;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Waiting;
    using com.game;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.Experience;
    using com.game.module.map;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.utils;
    using com.game.vo;
    using com.u3d.bases.display;
    using com.u3d.bases.display.character;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Assets.Scripts.com.game.module.Alchemy.Wing;

    internal class RandEvelView : BaseView<RandEvelView>
    {
        private UIGrid m_CopyGrid;
        private UIGrid m_RewardGrid;
        private GameObject m_CopyItemObj;
        private GameObject m_RewardItemObj;
        private List<EvelCopyItem> m_CopyItemList;
        private List<ItemContainer> m_RewIClist;
        private GameObject m_RewItemObj;
        private UILabel lab_copyName;
        private UILabel lab_copyLvl;
        private UILabel lab_num;
        private Button btn_button;
        private GameObject m_ModePoint;
        private MonsterDisplay m_Model;
        private UIToggle tog_thislayer;
        private UIToggle tog_upperlayer;
        /// <summary>
        /// True shows m_RandEvelInfo.list and false shows preList. Every method that picks a list
        /// reads this flag, so it must change before UpdateInfo runs, as the toggle handlers in
        /// Init do.
        /// </summary>
        private bool thisOrUp = true;
        /// <summary>
        /// Row index chosen by UpdateMapListInfo. It is reset to 0 on each rebuild and points into
        /// the list picked by thisOrUp.
        /// </summary>
        private int m_selMonstIndex;
        /// <summary>
        /// Entry behind the selected row, whose mapid buttonGo reads. It is set both by a row
        /// toggle turning on and by UpdateInfo.
        /// </summary>
        private PCustomDataType.PRandEvil m_curRandEvil;
        /// <summary>
        /// Time.time of the last countdown tick in Update, used to limit the tick to at most once
        /// per second.
        /// </summary>
        private float deftime;

        public RandEvelView()
        {
        }

        /// <summary>
        /// Compares the selected entry's map with the current map. The same map only shows a
        /// message; otherwise a scene change starts and DungeonBossView closes.
        /// </summary>
        private void buttonGo()
        {
            if (this.m_curRandEvil.mapid == MapParser.Instance.MapId)
            {
                MessageManager.Show(LanguageManager.GetWord("RandEvelView_500"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                Singleton<MapMode>.Instance.changeScene(this.m_curRandEvil.mapid, false, 0f, 0f, 0, null);
                Singleton<DungeonBossView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Removes the handler added in RegisterUpdateHandler. The two must stay paired so that
        /// BossMode's event stops reaching this view once it is cancelled.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdatedHandle);
        }

        public override void Clear()
        {
            this.DisposeMode();
            base.Clear();
        }

        public void DataUpdatedHandle(object sender, int code)
        {
            // Only code 14 from the BossMode singleton matters; other senders and codes are
            // ignored.
            if ((sender == Singleton<BossMode>.Instance) && (code == 14))
            {
                // The upper-layer toggle is shown only when preList has entries, which replaces
                // the level check made in Init.
                this.tog_upperlayer.SetActive(Singleton<BossMode>.Instance.m_RandEvelInfo.preList.Count > 0);
                this.UpdateInfo();
            }
        }

        /// <summary>
        /// Works when no model exists, and the field ends null either way.
        /// </summary>
        private void DisposeMode()
        {
            if (this.m_Model != null)
            {
                this.m_Model.Dispose();
            }
            this.m_Model = null;
        }

        /// <summary>
        /// Rows are pooled. An index inside the pool reuses its row, and an index past the end
        /// clones m_CopyItemObj under the copy grid and appends it. Callers walk indices upward
        /// from 0, so each new row lands at the index asked for. The pool only grows, so UpdateInfo
        /// hides every row first, and this method turns each returned row back on.
        /// </summary>
        private EvelCopyItem GetCopyItem(int index)
        {
            EvelCopyItem item;
            if (this.m_CopyItemList.Count > index)
            {
                item = this.m_CopyItemList[index];
            }
            else
            {
                item = new EvelCopyItem();
                item.gameobject = NGUITools.AddChild(this.m_CopyGrid.gameObject, this.m_CopyItemObj);
                this.m_CopyItemList.Add(item);
            }
            item.gameobject.SetActive(true);
            return item;
        }

        /// <summary>
        /// The waiting view opens before request 114_1 goes out. The rows are drawn only later,
        /// when DataUpdatedHandle sees code 14.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<WaitingView>.Instance.OpenView(true, null);
            Singleton<BossControl>.Instance.Send114_1();
            base.HandleAfterOpenView();
        }

        protected override void Init()
        {
            this.tog_thislayer = base.FindInChild<UIToggle>("bottom/ScrolView/grid/thislayer");
            this.tog_upperlayer = base.FindInChild<UIToggle>("bottom/ScrolView/grid/upperlayer");
            // Each layer toggle acts only on turning on: it sets thisOrUp and redraws. The partner
            // toggle turning off therefore causes no second redraw.
            this.tog_thislayer.onStateChange = delegate (bool s) {
                if (s)
                {
                    this.thisOrUp = true;
                    this.UpdateInfo();
                }
            };
            this.tog_upperlayer.onStateChange = delegate (bool s) {
                if (s)
                {
                    this.thisOrUp = false;
                    this.UpdateInfo();
                }
            };
            // The upper toggle starts off and is shown only above level 150, until
            // DataUpdatedHandle replaces this by whether preList has entries.
            this.tog_upperlayer.value = false;
            this.tog_upperlayer.SetActive(MeVo.instance.Level > 150);
            this.m_ModePoint = base.FindChild("right/modexpoint");
            this.m_RewIClist = new List<ItemContainer>();
            this.m_RewardGrid = base.FindInChild<UIGrid>("right/grid");
            // The reward grid holds children named "0" to "7", and each is wrapped as an
            // ItemContainer. After the loop, m_RewardItemObj is child "7", which UpdateMapInfo
            // clones when there are more than 8 rewards.
            for (int i = 0; i < 8; i++)
            {
                this.m_RewardItemObj = NGUITools.FindChild(this.m_RewardGrid.gameObject, i.ToString());
                this.m_RewIClist.Add(NGUITools.AddMissingComponent<ItemContainer>(this.m_RewardItemObj).initContainer());
            }
            this.m_CopyItemList = new List<EvelCopyItem>();
            this.m_CopyGrid = base.FindInChild<UIGrid>("left/ScrolView/grid");
            // The row template "item" is itself the first pooled row, so GetCopyItem(0) returns it
            // and cloning starts at index 1.
            this.m_CopyItemObj = NGUITools.FindChild(this.m_CopyGrid.gameObject, "item");
            EvelCopyItem item = new EvelCopyItem();
            item.gameobject = this.m_CopyItemObj;
            this.m_CopyItemList.Add(item);
            this.lab_num = base.FindInChild<UILabel>("right/lab_num");
            this.lab_copyName = base.FindInChild<UILabel>("right/info/lab_name");
            this.lab_copyLvl = base.FindInChild<UILabel>("right/info/lab_lvl");
            this.btn_button = base.FindInChild<Button>("right/btn_button");
            // CheckShowQuitTips gets buttonGo as its callback; when it returns false, buttonGo
            // runs at once.
            this.btn_button.onClick = delegate (GameObject o) {
                if (!ExperienceMode.CheckShowQuitTips(() => this.buttonGo()))
                {
                    this.buttonGo();
                }
            };
        }

        private void LoadMode()
        {
            this.DisposeMode();
            List<SysWildBossVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().FindAll(o => o.map == this.m_curRandEvil.mapid);
            SysWildBossVo vo = null;
            if (dataListByType.Count > 0)
            {
                vo = dataListByType[0];
            }
            MonsterVo data = new MonsterVo {
                Type = 400,
                monsterId = (uint) vo.monster,
                Name = "monster",
                CurHp = 100000UL
            };
            int modelRadio = data.MonsterVO.model_radio;
            data.ModelLoadCallBack = delegate (BaseDisplay dp) {
                if ((Singleton<RandEvelView>.Instance.IsOpened && (this.m_Model != null)) && ((this.m_Model.GoBase != null) && (this.m_ModePoint != null)))
                {
                    this.m_Model.GoBase.transform.parent = this.m_ModePoint.transform;
                    this.m_Model.GoBase.transform.localPosition = new Vector3(0f, 0f, 0f);
                    this.m_Model.GoBase.transform.localScale = (new Vector3(80f, 80f, 80f) * modelRadio) * 0.01f;
                    this.m_Model.GoBase.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                    NGUITools.SetLayer(this.m_Model.GoBase, LayerMask.NameToLayer("Mode"));
                }
                else
                {
                    this.DisposeMode();
                }
            };
            this.m_Model = DisplayCreater.CreateMonster(data);
        }

        private void ShowRightTips(ItemContainer ic)
        {
            if (ic.GoodsId != 0)
            {
                Singleton<WingEquipView>.Instance.CloseView();
                if (ic.EquipVo != null)
                {
                    Singleton<GoodsDetailView>.Instance.CloseView();
                    PCustomDataType.PGoods equipPGoodsInfoById = GoodsConst.GetEquipPGoodsInfoById(ic.Id);
                    if ((((ic.EquipVo.type == 7) || (ic.EquipVo.type == 8)) || (ic.EquipVo.type == 9)) || (ic.EquipVo.type == 10))
                    {
                        Singleton<EquiptTipsCompareView>.Instance.CloseView();
                        Singleton<WingEquipView>.Instance.CloseView();
                        Singleton<WingEquipView>.Instance.OpenView(equipPGoodsInfoById, true);
                    }
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdatedHandle);
        }

        private void UpdateInfo()
        {
            if (Singleton<BossMode>.Instance.m_RandEvelInfo != null)
            {
                foreach (EvelCopyItem item in this.m_CopyItemList)
                {
                    item.gameobject.SetActive(false);
                }
                // The remaining count is 5 minus times, so times 2 shows 3.
                this.lab_num.text = string.Format(LanguageManager.GetWord("RandEvelView_100"), 5 - Singleton<BossMode>.Instance.m_RandEvelInfo.times);
                // All rows were hidden just above, and UpdateMapListInfo activates one per entry
                // before the grid repositions. An empty list leaves every row hidden and returns
                // before any row is turned on.
                this.UpdateMapListInfo();
                this.m_CopyGrid.Reposition();
                if ((this.thisOrUp ? Singleton<BossMode>.Instance.m_RandEvelInfo.list : Singleton<BossMode>.Instance.m_RandEvelInfo.preList).Count == 0)
                {
                    return;
                }
                // Turns on the row chosen by UpdateMapListInfo, after the rebuild forced every
                // row's toggle off.
                this.GetCopyItem(this.m_selMonstIndex).tog_item.value = true;
                if (this.m_Model == null)
                {
                    // This assignment runs only when no model exists. It reads from the same list
                    // UpdateMapListInfo used, and it indexes with m_selMonstIndex; an empty list
                    // returns before this point.
                    this.m_curRandEvil = !this.thisOrUp ? Singleton<BossMode>.Instance.m_RandEvelInfo.preList[this.m_selMonstIndex] : Singleton<BossMode>.Instance.m_RandEvelInfo.list[this.m_selMonstIndex];
                    this.UpdateMapInfo(this.m_curRandEvil.mapid);
                }
            }
        }

        /// <summary>
        /// Shows the map's name and level and the rewards of the first wild boss row found for
        /// mapid. show_reward is indexed by job minus 1, so a job of 1 reads show_reward[0]. All
        /// reward slots are hidden first. Slot i is reused while i is below the pool size;
        /// otherwise a clone of m_RewardItemObj is added, so with 10 rewards slots 8 and 9 are new.
        /// </summary>
        private void UpdateMapInfo(uint mapid)
        {
            List<SysWildBossVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().FindAll(o => o.map == mapid);
            SysWildBossVo vo = null;
            if (dataListByType.Count > 0)
            {
                vo = dataListByType[0];
            }
            SysMapVo dataById = BaseDataMgr.instance.GetDataById<SysMapVo>(mapid);
            this.lab_copyName.text = dataById.name;
            this.lab_copyLvl.text = string.Format(LanguageManager.GetWord("RandEvelView_400"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(dataById.lvl));
            foreach (ItemContainer container in this.m_RewIClist)
            {
                container.gameObject.SetActive(false);
            }
            for (int i = 0; i < vo.show_reward[MeVo.instance.job - 1].Length; i++)
            {
                ItemContainer component;
                if (i < this.m_RewIClist.Count)
                {
                    component = this.m_RewIClist[i];
                }
                else
                {
                    component = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardItemObj)).initContainer();
                    this.m_RewIClist.Add(component);
                }
                component.gameObject.SetActive(true);
                component.setGoods(vo.show_reward[MeVo.instance.job - 1][i], 0, true, 0);
                component.updateGoodsSprite(true);
            }
            this.m_RewardGrid.Reposition();
        }

        /// <summary>
        /// Fills one row per entry of the list picked by thisOrUp, using the first wild boss row
        /// and the map row for each entry's mapid. It also sets m_selMonstIndex to the entry whose
        /// boss monster has the lowest id.
        /// </summary>
        private void UpdateMapListInfo()
        {
            this.m_selMonstIndex = 0;
            // Starting value for the lowest-id search. Because the comparison is strict, the first
            // of several equal ids wins, and if no id is below this value the selection stays at
            // index 0.
            int num = 0xf4240;
            List<PCustomDataType.PRandEvil> list = this.thisOrUp ? Singleton<BossMode>.Instance.m_RandEvelInfo.list : Singleton<BossMode>.Instance.m_RandEvelInfo.preList;
            for (int i = 0; i < list.Count; i++)
            {
                EvelCopyItem copyItem = this.GetCopyItem(i);
                PCustomDataType.PRandEvil timeInfo = list[i];
                List<SysWildBossVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().FindAll(o => o.map == timeInfo.mapid);
                SysWildBossVo vo = null;
                if (dataListByType.Count > 0)
                {
                    vo = dataListByType[0];
                }
                SysMapVo dataById = BaseDataMgr.instance.GetDataById<SysMapVo>(timeInfo.mapid);
                SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint) vo.monster);
                if (monsterVo.id < num)
                {
                    this.m_selMonstIndex = i;
                    num = monsterVo.id;
                }
                // Naming the row by level plus 10000 gives names of equal length for levels below
                // 90000, so name order matches level order: level 5 gives "10005" and level 120
                // gives "10120".
                copyItem.gameobject.name = (monsterVo.lvl + 0x2710).ToString();
                copyItem.spr_icon.spriteName = monsterVo.icon.ToString();
                // A boss_num of 0 hides the order badge; any other value shows the sprite "lvl_"
                // followed by that number.
                if (vo.boss_num != 0)
                {
                    copyItem.spr_order.spriteName = "lvl_" + vo.boss_num;
                    NGUITools.SetActive(copyItem.spr_order, true);
                }
                else
                {
                    NGUITools.SetActive(copyItem.spr_order, false);
                }
                copyItem.lab_lvl.text = $"Lv.{monsterVo.lvl}";
                copyItem.lab_title.text = string.Format("{0}", monsterVo.name);
                copyItem.lab_name.text = string.Format("{0}", timeInfo.name);
                // A rebornTime of 0 shows the ready text in green; otherwise the time left is
                // formatted and shown in red.
                if (timeInfo.rebornTime == 0)
                {
                    copyItem.lab_time.text = LanguageManager.GetWord("RandEvelView_200");
                    copyItem.lab_time.color = ColorConst.GREEN_COLOR;
                }
                else
                {
                    copyItem.lab_time.text = TimeUtil.GetTimeHhmmssZ((int) timeInfo.rebornTime);
                    copyItem.lab_time.color = ColorConst.red;
                }
                // The handler captures this entry, so turning the row on selects it and redraws
                // the map panel for its map.
                copyItem.tog_item.onStateChange = delegate (bool o) {
                    if (o)
                    {
                        this.m_curRandEvil = timeInfo;
                        this.UpdateMapInfo(timeInfo.mapid);
                    }
                };
                // optionCanBeNone is lifted only while the toggle is forced off and is then
                // restored. This lets the rebuild clear every row even though the toggle otherwise
                // keeps one option on.
                copyItem.tog_item.optionCanBeNone = true;
                copyItem.tog_item.value = false;
                copyItem.tog_item.optionCanBeNone = false;
            }
        }

        /// <summary>
        /// At most once per second, every entry in both lists with a rebornTime above 0 loses one,
        /// whichever layer is shown, so entries that are not on show keep counting down. Only the
        /// shown list's rows get their labels refreshed, with the same ready or countdown text as
        /// UpdateMapListInfo. The row index advances only for that list, so entry i maps to pooled
        /// row i.
        /// </summary>
        public override void Update()
        {
            if (((Time.time - this.deftime) >= 1f) && (Singleton<BossMode>.Instance.m_RandEvelInfo != null))
            {
                this.deftime = Time.time;
                int index = 0;
                foreach (PCustomDataType.PRandEvil evil in Singleton<BossMode>.Instance.m_RandEvelInfo.list)
                {
                    if (evil.rebornTime > 0)
                    {
                        evil.rebornTime--;
                    }
                    if (this.thisOrUp)
                    {
                        EvelCopyItem copyItem = this.GetCopyItem(index);
                        if (evil.rebornTime == 0)
                        {
                            copyItem.lab_time.text = LanguageManager.GetWord("RandEvelView_200");
                            copyItem.lab_time.color = ColorConst.GREEN_COLOR;
                        }
                        else
                        {
                            copyItem.lab_time.text = TimeUtil.GetTimeHhmmssZ((int) evil.rebornTime);
                            copyItem.lab_time.color = ColorConst.red;
                        }
                        index++;
                    }
                }
                index = 0;
                foreach (PCustomDataType.PRandEvil evil2 in Singleton<BossMode>.Instance.m_RandEvelInfo.preList)
                {
                    if (evil2.rebornTime > 0)
                    {
                        evil2.rebornTime--;
                    }
                    if (!this.thisOrUp)
                    {
                        EvelCopyItem copyItem2 = this.GetCopyItem(index);
                        if (evil2.rebornTime == 0)
                        {
                            copyItem2.lab_time.text = LanguageManager.GetWord("RandEvelView_200");
                            copyItem2.lab_time.color = ColorConst.GREEN_COLOR;
                        }
                        else
                        {
                            copyItem2.lab_time.text = TimeUtil.GetTimeHhmmssZ((int) evil2.rebornTime);
                            copyItem2.lab_time.color = ColorConst.red;
                        }
                        index++;
                    }
                }
            }
        }

        public override ViewLayer layerType =>
            ViewLayer.NoneLayer;

        public override int panelID =>
            0x128;

        public override bool isDestroy =>
            false;

        /// <summary>
        /// One pooled row of the boss list. Setting gameobject is what binds it: the setter looks
        /// up the row's labels, toggle and sprites under that object and assigns the two atlases. A
        /// new item must therefore get its gameobject before any widget field is used.
        /// </summary>
        private class EvelCopyItem
        {
            private GameObject m_GameObj;
            public UIToggle tog_item;
            public UILabel lab_time;
            public UILabel lab_name;
            public UILabel lab_title;
            public UILabel lab_lvl;
            public UISprite spr_icon;
            public UISprite spr_order;

            public GameObject gameobject
            {
                get => 
                    this.m_GameObj;
                set
                {
                    this.m_GameObj = value;
                    this.lab_time = NGUITools.FindInChild<UILabel>(this.m_GameObj, "lab_time");
                    this.lab_name = NGUITools.FindInChild<UILabel>(this.m_GameObj, "lab_name");
                    this.lab_title = NGUITools.FindInChild<UILabel>(this.m_GameObj, "lab_title");
                    this.lab_lvl = NGUITools.FindInChild<UILabel>(this.m_GameObj, "lab_lvl");
                    this.tog_item = NGUITools.FindInChild<UIToggle>(this.m_GameObj, null);
                    this.spr_icon = NGUITools.FindInChild<UISprite>(this.m_GameObj, "icon");
                    this.spr_order = NGUITools.FindInChild<UISprite>(this.m_GameObj, "order");
                    this.spr_order.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    this.spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                }
            }
        }
    }
}
