/*
 * Drives a panel that lists the field bosses of group 1 and lets the player pick one to see its
 * map, required level and job-specific rewards. For the picked boss the player can fly to the map,
 * auto-path there or toggle following it. Opening the panel shows a waiting overlay and asks the
 * server for boss states; WildBossMode's update event then closes the overlay and rebuilds the
 * list through UpdateInfo. List rows and reward slots are pooled and reused by index.
 * m_curRandEvil holds the selected boss and is read by the countdown refresh in Update, the reward
 * panel, the follow checkbox and the travel button.
 */
namespace Com.Game.Module.Boss
{
    using com.game;
    using com.game.autoroad;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.module.battle;
    using com.game.module.fight.vo;
    using com.game.module.Experience;
    using com.game.module.main;
    using com.game.module.map;
    using com.game.module.RoleReborn;
    using com.game.module.test;
    using DataUpateHandlerWithParam = com.game.module.test.DataUpateHandlerWithParam;
    using com.game.module.WildBoss;
    using com.game.vo;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Waiting;
    using com.net;
    using com.net.interfaces;
    using com.u3d.bases.controller;
    using com.u3d.bases.display;
    using com.u3d.bases.display.character;
    using com.u3d.bases.display.controler;
    using Proto;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class WildBossNewView : BaseView<WildBossNewView>
    {
        private UIGrid m_CopyGrid;
        private UIGrid m_RewardGrid;
        private GameObject m_CopyItemObj;
        private GameObject m_RewardItemObj;
        /// <summary>
        /// Pool of list rows indexed like bossVOList; entry 0 wraps the template row found in Init,
        /// and GetCopyItem clones further rows on demand.
        /// </summary>
        private List<EvelCopyItem> m_CopyItemList;
        private List<ItemContainer> m_RewIClist;
        private GameObject m_RewItemObj;
        private UILabel lab_copyName;
        private UILabel lab_copyLvl;
        private UILabel lab_num;
        private Button btn_button;
        private Button btn_log;
        private GameObject m_ModePoint;
        private MonsterDisplay m_Model;
        private ItemAsynCreater bossList;
        private GameObject choiceObj;
        /// <summary>
        /// Lowest monster id seen in the current UpdateInfo pass, paired with minIndex, the row
        /// holding it, which becomes the default selection; the start value only has to exceed
        /// every real id.
        /// </summary>
        private int minID = 1000000;
        private int minIndex;
        private List<SysWildBossVo> bossVOList;
        /// <summary>
        /// Selected boss row; null until UpdateInfo picks a default, after which only a row toggle
        /// replaces it.
        /// </summary>
        private SysWildBossVo m_curRandEvil;
        private SysMapVo sysCopy;
        /// <summary>
        /// Time of the last countdown redraw; starting at -1 makes the first Update after opening
        /// redraw at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1f;

        /// <summary>
        /// Closes the waiting overlay on any data event, whatever the sender or code, but rebuilds
        /// the list only for WildBossMode code 0x3eb.
        /// </summary>
        public void DataUpdatedHandle(object sender, int code)
        {
            Singleton<WaitingView>.Instance.CloseView();
            if ((sender == Singleton<WildBossMode>.Instance) && (code == 0x3eb))
            {
                this.UpdateInfo();
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 0x3f0 carries a follow message; type 1 also raises an alert, and in either case
            // the checkbox is redrawn from the follow list.
            if (code == 0x3f0)
            {
                FieldBossFollowMsg_58_8 followMsg = (FieldBossFollowMsg_58_8) param;
                if (followMsg.type == 1)
                {
                    ConfirmMgr.Instance.ShowOkAlert2(LanguageManager.GetWord("WildBossMode_600"), "FIELD_BOSS", null, string.Empty);
                }
                this.UpdateFieldBossState();
            }
        }

        /// <summary>
        /// Returns the pooled row at index and activates it, cloning the template under the copy
        /// grid when the pool is too short; e.g. with 3 pooled rows, index 3 creates and appends a
        /// fourth.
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

        protected override void HandleAfterOpenView()
        {
            // The overlay opened here stays until DataUpdatedHandle closes it on the next data
            // event from WildBossMode.
            Singleton<WaitingView>.Instance.OpenView(true, null);
            Singleton<WildBossControl>.Instance.RequestBossStates();
            Singleton<BossControl>.Instance.GetBossLog(1);
            base.HandleAfterOpenView();
        }

        protected override void Init()
        {
            this.choiceObj = this.FindChild("right/ckb_danxuan_gou/checkmark");
            this.FindInChild<Button>("right/ckb_danxuan_gou").onClick = new UIWidgetContainer.VoidDelegate(this.OnChoiceClick);
            this.m_ModePoint = this.FindChild("right/modexpoint");
            this.m_RewIClist = new List<ItemContainer>();
            this.m_RewardGrid = this.FindInChild<UIGrid>("right/rewardlist/grid");
            // Reward slots are existing children named 1 to 8; after the loop m_RewardItemObj
            // points at slot 8, which UpdateMapInfo clones when a reward list is longer than the
            // pool.
            for (int i = 1; i <= 8; i++)
            {
                this.m_RewardItemObj = NGUITools.FindChild(this.m_RewardGrid.gameObject, i.ToString());
                this.m_RewIClist.Add(this.m_RewardItemObj.AddMissingComponent<ItemContainer>().initContainer());
            }
            this.m_CopyItemList = new List<EvelCopyItem>();
            this.m_CopyGrid = this.FindInChild<UIGrid>("left/ScrolView/grid");
            this.m_CopyItemObj = NGUITools.FindChild(this.m_CopyGrid.gameObject, "item");
            // The template row itself becomes pool entry 0, so the first boss reuses it instead of
            // a clone.
            EvelCopyItem item = new EvelCopyItem {
                gameobject = this.m_CopyItemObj
            };
            this.m_CopyItemList.Add(item);
            this.lab_num = this.FindInChild<UILabel>("right/lab_num");
            this.lab_copyName = this.FindInChild<UILabel>("right/info/lab_name");
            this.lab_copyLvl = this.FindInChild<UILabel>("right/info/lab_lvl");
            this.FindInChild<UISprite>("left/ScrolView/grid/item/fly/fly").SetItemIcon(100240L);
            this.btn_button = this.FindInChild<Button>("right/btn_button");
            this.btn_log = this.FindInChild<Button>("right/btn_log");
            this.btn_log.onClick = delegate (GameObject o) {
                Singleton<DungeonBossView>.Instance.OpenLog(1);
            };
            // When CheckShowQuitTips returns false buttonGo runs at once; otherwise buttonGo is
            // only handed to it as the callback.
            this.btn_button.onClick = delegate (GameObject o) {
                if (!ExperienceMode.CheckShowQuitTips(new ClickCallback(this.buttonGo)))
                {
                    this.buttonGo();
                }
            };
        }

        /// <summary>
        /// Replaces any displayed model with the selected boss's monster model, disposing the old
        /// one first.
        /// </summary>
        private void LoadMode()
        {
            this.DisposeMode();
            MonsterVo vo = new MonsterVo {
                Type = 0x190,
                monsterId = (uint) this.m_curRandEvil.monster,
                Name = "monster",
                CurHp = 0x186a0L
            };
            int modelRadio = vo.MonsterVO.model_radio;
            // The load callback can run after this method returns, so it first checks that the
            // view object and the model base still exist and otherwise disposes the model.
            vo.ModelLoadCallBack = dp => {
                if (!(!this.gameObject || (this.m_Model.GoBase == null)))
                {
                    this.m_Model.GoBase.transform.parent = this.m_ModePoint.transform;
                    this.m_Model.GoBase.transform.localPosition = new Vector3(0f, 0f, 0f);
                    // Scale is 80 times model_radio percent; e.g. model_radio 150 gives 80 × 150 ×
                    // 0.01 = 120 on each axis, and 100 keeps 80.
                    this.m_Model.GoBase.transform.localScale = (new Vector3(80f, 80f, 80f) * modelRadio) * 0.01f;
                    this.m_Model.GoBase.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                    NGUITools.SetLayer(this.m_Model.GoBase, LayerMask.NameToLayer("Mode"));
                }
                else
                {
                    this.DisposeMode();
                }
            };
            this.m_Model = DisplayCreater.CreateMonster(vo);
        }

        /// <summary>
        /// Shows the checkmark when the selected boss id, narrowed to ushort, is in the follow
        /// list; does nothing before a boss is selected.
        /// </summary>
        private void UpdateFieldBossState()
        {
            if (this.m_curRandEvil != null)
            {
                this.choiceObj.SetActive(Singleton<WildBossMode>.Instance.FieldBossFollowList.Contains((ushort) this.m_curRandEvil.id));
            }
        }

        /// <summary>
        /// Rebuilds rows for group-1 bosses: every pooled row is hidden first, then one is
        /// reactivated per boss through GetCopyItem, so rows beyond the current count stay hidden.
        /// </summary>
        private void UpdateInfo()
        {
            foreach (EvelCopyItem item in this.m_CopyItemList)
            {
                item.gameobject.SetActive(false);
            }
            // Reset on each pass so the default selection comes from the current rows only.
            this.minID = 1000000;
            this.minIndex = 0;
            this.bossVOList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().FindAll(w => w.group == 1);
            for (int i = 0; i < this.bossVOList.Count; i++)
            {
                EvelCopyItem itemCopy = this.GetCopyItem(i);
                SysWildBossVo timeInfo = this.bossVOList[i];
                SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint) timeInfo.map);
                SysMonsterVo monsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint) timeInfo.monster);
                uint state = 0;
                if (Singleton<WildBossMode>.Instance.bossStateDic.ContainsKey((uint) timeInfo.id))
                {
                    state = Singleton<WildBossMode>.Instance.bossStateDic[(uint) timeInfo.id];
                }
                // Strict comparison keeps the first index on a tie; e.g. ids 305, 301, 301 give
                // minIndex 1.
                if (this.minID > monsterVO.id)
                {
                    this.minID = monsterVO.id;
                    this.minIndex = i;
                }
                // The name is the monster level plus 0x2710 (10000), so levels 9 and 45 become
                // 10009 and 10045; equal digit counts make text order match level order.
                itemCopy.gameobject.name = (monsterVO.lvl + 0x2710).ToString();
                itemCopy.spr_icon.spriteName = monsterVO.icon.ToString();
                if (timeInfo.boss_num != 0)
                {
                    itemCopy.spr_order.spriteName = "lvl_" + timeInfo.boss_num;
                    NGUITools.SetActive(itemCopy.spr_order, true);
                }
                else
                {
                    NGUITools.SetActive(itemCopy.spr_order, false);
                }
                itemCopy.lab_lvl.text = $"Lv.{monsterVO.lvl}";
                itemCopy.lab_title.text = $"{timeInfo.name}";
                itemCopy.lab_name.text = $"{mapVo.name}";
                // Flying requires the player level to reach the map level; the close-and-fly steps
                // either go to CheckShowQuitTips as its callback or, when it returns false, run
                // directly.
                itemCopy.btn_fly.onClick = delegate (GameObject o) {
                    if (MeVo.instance.Level < mapVo.lvl)
                    {
                        MessageManager.Show(LanguageManager.GetWord("WildBossNewView_500"), MessageManager.ShowType.NORMAL);
                    }
                    else if (!ExperienceMode.CheckShowQuitTips(new ClickCallback(delegate {
                        Singleton<DungeonBossView>.Instance.CloseView();
                        Singleton<MapControl>.Instance.FlyToMap((uint) mapVo.id, 0, 0, false);
                    })))
                    {
                        Singleton<DungeonBossView>.Instance.CloseView();
                        Singleton<MapControl>.Instance.FlyToMap((uint) mapVo.id, 0, 0, false);
                    }
                };
                // Bosses missing from bossStateDic count as state 0 and get the green label; only
                // state 2 shows the red countdown.
                if (state == 2)
                {
                    itemCopy.lab_time.text = string.Format(LanguageManager.GetWord("WildBossNewView_100"), Singleton<WildBossMode>.Instance.GetDownCountSpecificStr(timeInfo));
                    itemCopy.lab_time.color = ColorConst.red;
                }
                else
                {
                    itemCopy.lab_time.text = LanguageManager.GetWord("WildBossNewView_200");
                    itemCopy.lab_time.color = ColorConst.GREEN_COLOR;
                }
                // Assigning with = replaces the handler from the previous rebuild, so each row
                // selects only the boss it was last bound to and refreshes the panel and
                // countdown.
                itemCopy.tog_item.onStateChange = delegate (bool o) {
                    if (o)
                    {
                        this.m_curRandEvil = timeInfo;
                        this.UpdateMapInfo((uint) timeInfo.map);
                        this.lab_num.text = string.Format(LanguageManager.GetWord("WildBossNewView_600"), Singleton<WildBossMode>.Instance.GetDownCountSpecificStr(this.m_curRandEvil));
                    }
                };
            }
            this.m_CopyGrid.Reposition();
            // Only the first rebuild picks a default: the row with the lowest monster id is
            // toggled on and its map shown, while later rebuilds keep the existing choice.
            if (this.m_curRandEvil == null)
            {
                this.GetCopyItem(this.minIndex).tog_item.value = true;
                this.m_curRandEvil = this.bossVOList[this.minIndex];
                this.UpdateMapInfo((uint) this.m_curRandEvil.map);
            }
        }

        /// <summary>
        /// Fills the right panel for the selected boss: map name, level text from RoleRebornMode,
        /// rewards and the follow checkmark.
        /// </summary>
        private void UpdateMapInfo(uint mapid)
        {
            SysWildBossVo timeInfo = this.m_curRandEvil;
            this.sysCopy = BaseDataMgr.instance.GetDataById<SysMapVo>(mapid);
            this.lab_copyName.text = this.sysCopy.name;
            this.lab_copyLvl.text = string.Format(LanguageManager.GetWord("WildBossNewView_300"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(this.sysCopy.lvl));
            // All slots are hidden first, so slots left over from a longer earlier reward list do
            // not stay visible.
            foreach (ItemContainer container in this.m_RewIClist)
            {
                container.gameObject.SetActive(false);
            }
            // Rewards are stored per job at row job - 1; e.g. job 2 reads show_reward[1], and each
            // id in that row fills one slot.
            uint[] numArray = timeInfo.show_reward[MeVo.instance.job - 1];
            for (int i = 0; i < numArray.Length; i++)
            {
                ItemContainer container2;
                if (i < this.m_RewIClist.Count)
                {
                    container2 = this.m_RewIClist[i];
                }
                else
                {
                    // Slots past the pool are cloned from m_RewardItemObj and kept in the pool for
                    // later selections.
                    container2 = NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardItemObj).AddMissingComponent<ItemContainer>().initContainer();
                    this.m_RewIClist.Add(container2);
                }
                container2.gameObject.SetActive(true);
                container2.setGoods(numArray[i], 0, true, 0);
                container2.updateGoodsSprite(true);
            }
            this.m_RewardGrid.Reposition();
            // Redraws the follow checkmark, since the selected boss may have changed.
            this.UpdateFieldBossState();
        }

        public override void Update()
        {
            if (this.IsOpened)
            {
                // While open, refreshes at most once per second of real time: the selected boss
                // countdown, then each row's state label, by the same state-2 rule as UpdateInfo.
                if ((Time.realtimeSinceStartup - this.lastUpdateDownCountTime) > 1f)
                {
                    this.lab_num.text = string.Format(LanguageManager.GetWord("WildBossNewView_600"), Singleton<WildBossMode>.Instance.GetDownCountSpecificStr(this.m_curRandEvil));
                    this.lastUpdateDownCountTime = Time.realtimeSinceStartup;
                    if (this.bossVOList != null)
                    {
                        for (int i = 0; i < this.bossVOList.Count; i++)
                        {
                            SysWildBossVo timeInfo = this.bossVOList[i];
                            // GetCopyItem also reactivates each row, which covers the same rows as
                            // UpdateInfo because both loop over bossVOList.
                            EvelCopyItem itemCopy = this.GetCopyItem(i);
                            // Rows whose boss has no entry in bossStateDic keep their previous
                            // label here, whereas UpdateInfo resets them to green.
                            if (Singleton<WildBossMode>.Instance.bossStateDic.ContainsKey((uint) timeInfo.id))
                            {
                                uint num2 = Singleton<WildBossMode>.Instance.bossStateDic[(uint) timeInfo.id];
                                if (num2 == 2)
                                {
                                    itemCopy.lab_time.text = string.Format(LanguageManager.GetWord("WildBossNewView_100"), Singleton<WildBossMode>.Instance.GetDownCountSpecificStr(timeInfo));
                                    itemCopy.lab_time.color = ColorConst.red;
                                }
                                else
                                {
                                    itemCopy.lab_time.text = LanguageManager.GetWord("WildBossNewView_200");
                                    itemCopy.lab_time.color = ColorConst.GREEN_COLOR;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes the same pair, since new delegates for the same instance
            // method compare equal.
            Singleton<WildBossMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdatedHandle);
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdatedHandle);
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override void Clear()
        {
            // Drops the monster model before the base clear runs.
            this.DisposeMode();
            base.Clear();
        }

        private void DisposeMode()
        {
            // Disposes only when a model exists and always clears the reference, so repeated calls
            // do nothing further.
            if (null != this.m_Model)
            {
                this.m_Model.Dispose();
            }
            this.m_Model = null;
        }

        /// <summary>
        /// Toggles following: sends flag 0 when the boss is already followed and 1 when it is not.
        /// The checkmark is left unchanged here until a 0x3f0 event redraws it.
        /// </summary>
        private void OnChoiceClick(GameObject obj)
        {
            if (this.m_curRandEvil != null)
            {
                if (Singleton<WildBossMode>.Instance.FieldBossFollowList.Contains((ushort) this.m_curRandEvil.id))
                {
                    Singleton<WildBossControl>.Instance.RequestFieldBossFollowMsg((ushort) this.m_curRandEvil.id, 0);
                }
                else
                {
                    Singleton<WildBossControl>.Instance.RequestFieldBossFollowMsg((ushort) this.m_curRandEvil.id, 1);
                }
            }
        }

        public override ViewLayer layerType =>
            ViewLayer.NoneLayer;

        public override int panelID =>
            117;

        public override bool isDestroy =>
            false;

        private void buttonGo()
        {
            // Checks the level against the map from the last UpdateMapInfo call; when it is met
            // the method clears the AI's task target, switches half-auto off if on and refreshes
            // the skill view, then auto-paths to the boss map and closes DungeonBossView.
            if (MeVo.instance.Level < this.sysCopy.lvl)
            {
                MessageManager.Show(LanguageManager.GetWord("WildBossNewView_500"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MeControler controller = AppMap.Instance.me.Controller as MeControler;
                MeAiController aiController = controller.AiController as MeAiController;
                aiController.SetTaskMonster(null);
                if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
                {
                    // IsHalfAutoSystem is true inside this branch, so this always passes false.
                    aiController.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                    Singleton<MainView>.Instance.skillView.UpdateAutoSystem();
                }
                AutoRoad.intance.moveTo(new RunPathVo((uint) this.m_curRandEvil.map, 0, 0), (MoveEndCallback) null, false);
                Singleton<DungeonBossView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Row wrapper: setting gameobject binds each child widget by name and assigns the order
        /// and icon atlases, so a row is ready to fill as soon as its object is assigned.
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
            public UIWidgetContainer btn_fly;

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
                    this.btn_fly = NGUITools.FindInChild<UIWidgetContainer>(this.m_GameObj, "fly");
                    this.spr_order = NGUITools.FindInChild<UISprite>(this.m_GameObj, "order");
                    this.spr_order.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    this.spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                }
            }
        }
    }
}
