/*
 * Shows the bosses of wild-boss group 2, sorted into layers by each boss's type. The bottom layer
 * toggles choose which bosses fill the left list, and picking a row fills the right panel with
 * that boss's map, level requirement and rewards for the player's job. The go buttons then move
 * the player to that map. Init wires the widgets, HandleAfterOpenView requests boss states and
 * shows the layer toggles, and a code 1 update from BossHomeMode rebuilds the list through
 * UpdateInfo. The shared fields m_curRandEvil and sysCopy hold the selected boss and its map, so
 * entry needs a selection first.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using UnityEngine;
using Object = UnityEngine.Object;
using com.game;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.WildBoss;
using Proto;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.Public.Message;
using com.u3d.bases.display;
using com.game.module.RoleReborn;
using com.game.consts;

namespace Com.Game.Module.Boss
{
    class BossHomeView : BaseView<BossHomeView>
    {
        /// <summary>
        /// Holds the widgets of one boss row in the left list. Its fields are only filled once
        /// gameobject has been assigned.
        /// </summary>
        class EvelCopyItem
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
                get { return m_GameObj; }
                // Looks up every child widget by name and gives both sprites their atlases. The
                // toggle is searched for with no child name.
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
        }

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
        private Button btn_log;
        private Button btn_paygo;

        private GameObject m_ModePoint;
        private MonsterDisplay m_Model;

        private ItemAsynCreater bossList;
        private List<UIToggle> layerList;
        private GameObject choiceObj;
        /// <summary>
        /// minID starts high so that the first smaller monster id replaces it. minIndex is the list
        /// row holding the lowest monster id in the current layer.
        /// </summary>
        private int minID = 1000000, minIndex = 0;
        /// <summary>
        /// lastLayer keeps the layer shown by the previous UpdateInfo, so a layer switch can be
        /// detected.
        /// </summary>
        private int curLayer = 1, lastLayer = 1;

        private List<SysWildBossVo> bossVOList;
        private SysWildBossVo m_curRandEvil;
        private SysMapVo sysCopy;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// The reward grid starts with eight containers taken from children named "1" to "8". The
        /// template row "item" itself becomes list row 0. The bottom toggles map to layers 1, 2, 3…
        /// in child order and stay hidden until HandleAfterOpenView.
        /// </summary>
        protected override void Init()
        {
            choiceObj = FindChild("right/ckb_danxuan_gou/checkmark");
            FindInChild<Button>("right/ckb_danxuan_gou").onClick = OnChoiceClick;
            m_ModePoint = FindChild("right/modexpoint");

            m_RewIClist = new List<ItemContainer>();
            m_RewardGrid = FindInChild<UIGrid>("right/rewardlist/grid");
            // Resets the reward scroll view each time the grid lays itself out again.
            m_RewardGrid.onReposition = FindInChild<UIScrollView>("right/rewardlist").ResetPosition;
            for (int i = 1; i <= 8; ++i)
            {
                // After this loop the field still refers to child "8", which UpdateMapInfo clones
                // when a boss has more than eight rewards.
                m_RewardItemObj = NGUITools.FindChild(m_RewardGrid.gameObject, i.ToString());
                m_RewIClist.Add(NGUITools.AddMissingComponent<ItemContainer>(m_RewardItemObj).initContainer());
            }

            m_CopyItemList = new List<EvelCopyItem>();
            m_CopyGrid = FindInChild<UIGrid>("left/ScrolView/grid");
            m_CopyItemObj = NGUITools.FindChild(m_CopyGrid.gameObject, "item");
            EvelCopyItem store = new EvelCopyItem();
            store.gameobject = m_CopyItemObj;
            m_CopyItemList.Add(store);

            lab_num = FindInChild<UILabel>("right/lab_num");
            lab_copyName = FindInChild<UILabel>("right/info/lab_name");
            lab_copyLvl = FindInChild<UILabel>("right/info/lab_lvl");
            btn_button = FindInChild<Button>("right/btn_button");
            btn_log = FindInChild<Button>("right/btn_log");
            btn_log.onClick = (o) => Singleton<DungeonBossView>.Instance.OpenLog(2);
            btn_button.onClick = (o) => OnGo(false);

            btn_paygo = FindInChild<Button>("right/btn_paygo");
            btn_paygo.onClick = (o) => OnGo(true);

            layerList = new List<UIToggle>();
            GameObject grid = FindChild("bottom/ScrolView/grid");
            for (int i = 0; i < grid.transform.childCount; ++i)
            {
                Transform t = grid.transform.GetChild(i);
                UIToggle toggle = t.gameObject.GetComponent<UIToggle>();
                layerList.Add(toggle);
                // Copies the index into a local per iteration so each lambda keeps its own layer,
                // for example child 0 gives layer 1. A lambda over i itself would see its final
                // value.
                int layer = i + 1;
                // Reacts only when a toggle turns on, so the toggle that turns off does not
                // trigger a second rebuild.
                toggle.onStateChange = (s) =>
                {
                    if (s)
                    {
                        OnUpLayer(layer);
                    }
                };
                toggle.SetActive(false);
            }
        }

        /// <summary>
        /// Checks the player level against the selected map's level. Free entry also needs VIP of
        /// at least curLayer + 3, so layer 2 needs VIP 5. Paid entry skips the VIP check but asks
        /// for confirmation before moving.
        /// </summary>
        private void OnGo(bool isPay)
        {
            if (MeVo.instance.Level < sysCopy.lvl)
            {
                MessageManager.Show(LanguageManager.GetWord("WildBossNewView_500"));
                return;
            }
            if (isPay == false && MeVo.instance.vip < curLayer + 3)
            {
                MessageManager.Show(LanguageManager.GetWord("BossHomeView_100"));
                return;
            }
            if (isPay)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("BossHomeView_200"), "BOSS_HOME_GO", () =>
                {
                    OnGo();
                });
            }
            else
            {
                OnGo();
            }
        }

        /// <summary>
        /// Clears the AI's task target and switches half-auto off if it was on, refreshing the
        /// skill bar to match. It then changes scene to the selected boss's map and closes the
        /// parent DungeonBossView.
        /// </summary>
        private void OnGo()
        {
            MeControler me = AppMap.Instance.me.Controller as MeControler;
            MeAiController ai = me.AiController as MeAiController;
            ai.SetTaskMonster(null);
            if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                // IsHalfAutoSystem is true inside this branch, so this passes false.
                ai.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                Singleton<MainView>.Instance.skillView.UpdateAutoSystem();
            }

            Singleton<MapMode>.Instance.changeScene((uint)m_curRandEvil.map, false, 5f, 1.5f);
            Singleton<DungeonBossView>.Instance.CloseView();
        }

        /// <summary>
        /// Pairs with CancelUpdateHandler; each handler added here is removed there.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<BossHomeMode>.Instance.dataUpdated += DataUpdatedHandle;
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossHomeMode>.Instance.dataUpdated -= DataUpdatedHandle;
            Singleton<WildBossMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Releases the monster model before the base class clears the view.
        /// </summary>
        public override void Clear()
        {
            DisposeMode();

            base.Clear();
        }

        /// <summary>
        /// The waiting view opened here is closed by DataUpdatedHandle when a reply arrives.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<WaitingView>.Instance.OpenView(true);
            Singleton<BossHomeControl>.Instance.RequestBossStates(0);
            Singleton<BossControl>.Instance.GetBossLog(2);

            // Each boss's type must lie between 1 and the number of layer toggles, because type 1
            // enables toggle index 0, and so on.
            bossVOList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>().FindAll((w) => { return w.group == 2; });
            for (int i = 0; i < bossVOList.Count; ++i)
            {
                layerList[bossVOList[i].type - 1].SetActive(true);
            }
        }

        /// <summary>
        /// Closes the waiting view on every notification, but rebuilds the list only for code 1
        /// from BossHomeMode.
        /// </summary>
        public void DataUpdatedHandle(object sender, int code)
        {
            Singleton<WaitingView>.Instance.CloseView();

            if (sender == Singleton<BossHomeMode>.Instance)
            {
                if (code == 1)
                {
                    UpdateInfo();
                }
            }
        }

        /// <summary>
        /// Code 1008 carries a follow message. Type 1 shows an alert, and the follow checkmark is
        /// refreshed for any type.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1008)
            {
                FieldBossFollowMsg_58_8 msg = (FieldBossFollowMsg_58_8)param;
                if (msg.type == 1)
                {
                    ConfirmMgr.Instance.ShowOkAlert2(LanguageManager.GetWord("WildBossMode_600"), "FIELD_BOSS");
                }
                UpdateFieldBossState();
            }

        }

        /// <summary>
        /// Hides every row, then reuses rows in order for the bosses whose type equals curLayer.
        /// Because index counts only matching bosses, the rows stay packed. For types [1, 2, 1] on
        /// layer 1, rows 0 and 1 are used.
        /// </summary>
        private void UpdateInfo()
        {
            foreach (EvelCopyItem item in m_CopyItemList)
            {
                item.gameobject.SetActive(false);
            }
            minID = 1000000;
            minIndex = 0;
            int index = -1;

            EvelCopyItem firstEvelCopyItem = null;
            for (int i = 0; i < bossVOList.Count; i++)
            {
                var timeInfo = bossVOList[i];
                if (timeInfo.type != curLayer)
                {
                    continue;
                }

                index += 1;
                EvelCopyItem item = GetCopyItem(index);
                if (firstEvelCopyItem == null)
                {
                    firstEvelCopyItem = item;
                }
                SysMapVo sysMap = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)timeInfo.map);
                SysMonsterVo sysMonster = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)timeInfo.monster);
                // The state stays 0 when the server sent none for this monster.
                uint state = 0;
                if (Singleton<BossHomeMode>.Instance.bossStateDic.ContainsKey((uint)timeInfo.monster))
                {
                    state = Singleton<BossHomeMode>.Instance.bossStateDic[(uint)timeInfo.monster];
                }

                if (minID > sysMonster.id)
                {
                    minID = sysMonster.id;
                    minIndex = index;
                }

                // Adding 10000 gives names of equal length, so for levels 0 to 89999 the string
                // order follows the level order. For example, level 85 becomes "10085".
                item.gameobject.name = (sysMonster.lvl + 10000).ToString();
                item.spr_icon.spriteName = sysMonster.icon.ToString();
                if (timeInfo.boss_num != 0)
                {
                    item.spr_order.spriteName = "lvl_" + timeInfo.boss_num;
                    NGUITools.SetActive(item.spr_order, true);
                }
                else
                {
                    NGUITools.SetActive(item.spr_order, false);
                }

                item.lab_lvl.text = string.Format("Lv.{0}", sysMonster.lvl);
                item.lab_title.text = string.Format("{0}", timeInfo.name);
                item.lab_name.text = string.Format("{0}", sysMap.name);

                // State 2 shows a red countdown to the next appearance. Any other state shows the
                // green text.
                if (state == 2)
                {
                    item.lab_time.text = string.Format(LanguageManager.GetWord("WildBossNewView_100"), Singleton<WildBossMode>.Instance.GetDownCountSpecificStr(timeInfo));
                    item.lab_time.color = ColorConst.red;
                }
                else
                {
                    item.lab_time.text = LanguageManager.GetWord("WildBossNewView_200");
                    item.lab_time.color = ColorConst.GREEN_COLOR;
                }

                // Replaces the handler on every rebuild, so a reused row does not keep the boss it
                // showed before. timeInfo is declared inside the loop, so each handler captures
                // its own boss.
                item.tog_item.onStateChange = (o) =>
                {
                    if (o)
                    {
                        m_curRandEvil = timeInfo;
                        UpdateMapInfo((uint)timeInfo.map);
                        lab_num.text = string.Format(LanguageManager.GetWord("WildBossNewView_400"), Singleton<WildBossMode>.Instance.GetDownCountStr(m_curRandEvil));
                    }
                };
            }
            m_CopyGrid.Reposition();

            // Selects the row with the lowest monster id, which fires that row's handler when the
            // toggle turns on.
            GetCopyItem(minIndex).tog_item.value = true;

            // With no model held, the selection is set straight from minID and the right panel is
            // refreshed.
            if (m_Model == null)
            {
                m_curRandEvil = bossVOList.Find((o) => { return o.monster == minID; });
                UpdateMapInfo((uint)m_curRandEvil.map);
            }

            // After a layer switch, turning the first row off and back on makes its handler run
            // with true even if it was already on. optionCanBeNone briefly lets the group have no
            // checked toggle. The first row, not the lowest-id row, ends up selected.
            if (lastLayer != curLayer && firstEvelCopyItem != null)
            {
                firstEvelCopyItem.tog_item.optionCanBeNone = true;
                firstEvelCopyItem.tog_item.value = false;
                firstEvelCopyItem.tog_item.optionCanBeNone = false;
                firstEvelCopyItem.tog_item.value = true;
            }
            lastLayer = curLayer;
        }

        /// <summary>
        /// The label shows the free-entry VIP need, layer + 3, which matches OnGo. The pay button
        /// appears only when VIP is at least 4 and equals layer + 2, one below the free need. For
        /// example, layer 2 with VIP 4 shows it.
        /// </summary>
        private void OnUpLayer(int layer)
        {
            curLayer = layer;
            UpdateInfo();
            btn_button.label.text = string.Format(LanguageManager.GetWord("BossHomeView_300"), layer + 3);

            bool payFlag = MeVo.instance.vip >= 4 && MeVo.instance.vip == layer + 2;
            btn_paygo.SetActive(payFlag);
            if (payFlag)
            {
                // With both buttons shown, the go button moves right and the pay button sits to
                // its left.
                btn_button.transform.localPosition = new Vector3(91.4f, btn_button.transform.localPosition.y, btn_button.transform.localPosition.z);
                btn_paygo.transform.localPosition = new Vector3(-58.6f, btn_paygo.transform.localPosition.y, btn_paygo.transform.localPosition.z);
            }
            else
            {
                btn_button.transform.localPosition = new Vector3(16.4f, btn_button.transform.localPosition.y, btn_button.transform.localPosition.z);
            }


        }

        /// <summary>
        /// Reads m_curRandEvil, so callers set it first. It stores the map in sysCopy, which OnGo
        /// checks the player level against.
        /// </summary>
        private void UpdateMapInfo(uint mapid)
        {
            var selectInfo = m_curRandEvil;
            sysCopy = BaseDataMgr.instance.GetDataById<SysMapVo>(mapid);
            lab_copyName.text = sysCopy.name;
            lab_copyLvl.text = string.Format(LanguageManager.GetWord("WildBossNewView_300"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(sysCopy.lvl));

            foreach (ItemContainer item in m_RewIClist)
            {
                item.gameObject.SetActive(false);
            }
            // Rewards are indexed by job minus one, so job 1 reads the first list.
            uint[] itemList = selectInfo.show_reward[MeVo.instance.job - 1];
            for (int i = 0; i < itemList.Length; i++)
            {
                ItemContainer tmp;
                if (i < m_RewIClist.Count)
                {
                    tmp = m_RewIClist[i];
                }
                else
                {
                    // Extra containers are cloned from the last template child and kept in the
                    // list for later reuse.
                    tmp = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardItemObj)).initContainer();
                    m_RewIClist.Add(tmp);
                }
                tmp.gameObject.SetActive(true);
                tmp.setGoods(itemList[i], 0, true);
                tmp.updateGoodsSprite(true);
            }
            m_RewardGrid.Reposition();

            UpdateFieldBossState();
        }

        /// <summary>
        /// Returns the existing row at index, or clones the template row when index equals the row
        /// count. Callers ask for indexes in order, so the list never skips a slot. The row is
        /// always made active.
        /// </summary>
        private EvelCopyItem GetCopyItem(int index)
        {
            EvelCopyItem item;
            if (m_CopyItemList.Count > index)
            {
                item = m_CopyItemList[index];
            }
            else
            {
                item = new EvelCopyItem();
                item.gameobject = NGUITools.AddChild(m_CopyGrid.gameObject, m_CopyItemObj);
                m_CopyItemList.Add(item);
            }
            item.gameobject.SetActive(true);
            return item;
        }

        /// <summary>
        /// Replaces any previous model with the selected boss's monster. Once it loads, the
        /// callback parents it under m_ModePoint, turns it 180 degrees about Y and puts it on the
        /// "Mode" layer. The scale is 80 × model_radio / 100, so a radio of 150 gives 120. If the
        /// view's object is gone or the model has no base object, the model is disposed instead.
        /// </summary>
        private void LoadMode()
        {
            DisposeMode();

            MonsterVo vo = new MonsterVo();
            vo.Type = 400;

            vo.monsterId = (uint)m_curRandEvil.monster;
            vo.Name = "monster";
            vo.CurHp = 100000;

            int radio = vo.MonsterVO.model_radio;
            vo.ModelLoadCallBack = (dp) =>
            {
                if (gameObject && m_Model.GoBase != null)
                {
                    m_Model.GoBase.transform.parent = m_ModePoint.transform;
                    m_Model.GoBase.transform.localPosition = new Vector3(0, 0, 0);
                    m_Model.GoBase.transform.localScale = new Vector3(80f, 80f, 80f) * radio * 0.01f;
                    m_Model.GoBase.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    NGUITools.SetLayer(m_Model.GoBase, LayerMask.NameToLayer("Mode"));
                }
                else
                {
                    DisposeMode();
                }
            };
            m_Model = DisplayCreater.CreateMonster(vo);
        }

        /// <summary>
        /// Can be called repeatedly; the field always ends null.
        /// </summary>
        private void DisposeMode()
        {
            if (m_Model != null)
            {
                m_Model.Dispose();
            }
            m_Model = null;
        }

        /// <summary>
        /// Starting at -1 makes the first Update refresh the countdown at once.
        /// </summary>
        private float lastUpdateDownCountTime = -1;
        /// <summary>
        /// Refreshes the countdown label at most about once per second of real time, which
        /// Time.timeScale does not affect. It does nothing while the view is closed.
        /// </summary>
        public override void Update()
        {
            if (IsOpened == false)
            {
                return;
            }

            if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1)
            {
                lab_num.text = string.Format(LanguageManager.GetWord("WildBossNewView_400"), Singleton<WildBossMode>.Instance.GetDownCountStr(m_curRandEvil));
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Shows the checkmark when the selected boss's id, cast to ushort, is in the follow list.
        /// </summary>
        private void UpdateFieldBossState()
        {
            if (m_curRandEvil != null)
            {
                choiceObj.SetActive(Singleton<WildBossMode>.Instance.FieldBossFollowList.Contains((ushort)m_curRandEvil.id));
            }
        }

        /// <summary>
        /// Sends 0 to stop following a boss already followed and 1 to follow it otherwise. The
        /// checkmark changes only after the server's 1008 reply reaches DataUpdatedWithParam.
        /// </summary>
        private void OnChoiceClick(GameObject obj)
        {
            if (m_curRandEvil != null)
            {
                if (Singleton<WildBossMode>.Instance.FieldBossFollowList.Contains((ushort)m_curRandEvil.id))
                {
                    Singleton<WildBossControl>.Instance.RequestFieldBossFollowMsg((ushort)m_curRandEvil.id, 0);
                }
                else
                {
                    Singleton<WildBossControl>.Instance.RequestFieldBossFollowMsg((ushort)m_curRandEvil.id, 1);
                }
            }
        }
    }
}
