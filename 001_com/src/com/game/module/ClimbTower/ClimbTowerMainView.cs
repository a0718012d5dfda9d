/*
 * Drives the climb-tower main screen, building it from ClimbTowerMode state and the tower tables
 * in BaseDataMgr. Init caches the widgets and then runs UpdateSlider, which fills the stage
 * progress bars and the intArr reward pairs, and UpdateUnlock9, which renders those pairs. It then
 * runs UpdateTowerStatus, which walks the current stage's layer chain onto the item column, marks
 * the current layer and fills the detail panel through UpdateCurLayer. Item clicks reuse
 * UpdateCurLayer or open the box. A reset-times event from the mode rebuilds the column and
 * sliders, and the buttons start a fight, reset the tower, sweep, or open the reward and exchange
 * views.
 */
namespace Com.Game.Module.ClimbTower
{
    using System.Collections.Generic;
    using com.game;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.map;
    using com.game.module.StateLevel;
    using com.game.module.test;
    using com.game.module.Experience;
    using com.game.module.PrimordialSpirit;
    using com.game.utils;
    using com.game.vo;
    using System;
    using System.Reflection;
    using UnityEngine;
    using System.Collections;

    public class ClimbTowerMainView : BaseView<ClimbTowerMainView>
    {
        private Button btnClose;
        private Button btnExchange;
        private Button btnRestart;
        private Button btn_Start;
        private Button btnMopup;
        private Button btnReward;
        private UIScrollView mScrollView;
        private UILabel labCurLayer;
        private UILabel labLvl;
        private UILabel labFight;
        private UILabel lab_MonstTxt;
        private ItemContainer m_unlockGoofdsContainer;
        private UILabel Item_9_Name;
        private ItemContainer unlockGoofdsContainer9;
        private ItemContainer NextMedal;
        private UIGrid rewardGrid;
        private UILabel labRemainCnt;
        private UILabel labCurHp;
        private UISlider hpBar;
        private GameObject grid;
        private GameObject goStart;
        private GameObject goEnd;
        private List<ClimbTowerItem> itemList;
        /// <summary>
        /// Nine numeral characters, indexed one per layer position.
        /// </summary>
        private char[] layerChar = new char[] { '一', '二', '三', '四', '五', '六', '七', '八', '九' };
        private UILabel labgradename;
        private UILabel labmyfightpoint;
        private UILabel labslidertxt;
        private UISlider slider;
        private UIScrollView rewardScrollView;
        private const float delta = 50f;
        private const float gapLX = -1734f;
        private const float gapMX = -902.5f;
        private const float gapRX = -32f;
        /// <summary>
        /// Layer-scroll bookkeeping alongside the delta and gap constants; nothing in this class
        /// reads or writes these.
        /// </summary>
        private int moveCount;
        private float targetPosX;
        /// <summary>
        /// False during the first UpdateTowerStatus run inside Init and true afterwards, which
        /// gates the isUpdate branch of that method.
        /// </summary>
        public bool isInit;
        private UISlider[] slidersArr;
        private GameObject baoxiangPanel;
        private UIWidgetContainer baoxiang;
        private UIGrid BaoXiangGrid;
        private GameObject itemobj;
        /// <summary>
        /// Reward pairs [goodsId, count] for the player's job, taken from the layer-9 entry of the
        /// current stage; empty when the current map has no tower entry.
        /// </summary>
        private int[][] intArr;
        /// <summary>
        /// Children cloned into BaoXiangGrid, kept so OnBaoXiangClick can hide them all before
        /// refilling.
        /// </summary>
        private List<GameObject> GameObjects;
        private UIGrid GridUnlock9;
        private GameObject GridUnlock9Itemobj;
        private ItemContainer rewardItem;
        private ItemContainer rewardItem9;        
        private ConfirmView sdView;
        /// <summary>
        /// Set to true 0.6 seconds after a sweep is requested, just before the sweep alert opens.
        /// </summary>
        public bool isMopup;
        /// <summary>
        /// Text " x N" holding the last spirit-point gain, written when UpdateTowerStatus shows
        /// that gain.
        /// </summary>
        public string addNum;

        public ClimbTowerMainView()
        {
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public void Init()
        {   
            // Each child slider is one layer segment of the progress bar; UpdateSlider fills them
            // by index.
            slidersArr = transform.Find("sliderGrid").GetComponentsInChildren<UISlider>();
            GameObjects = new List<GameObject>();
            itemobj = FindChild("Panel/scrollView/Grid/item");
            // The first box-panel entry serves only as the clone template for OnBaoXiangClick, so
            // it starts hidden.
            itemobj.SetActive(false);
            FindInChild<UIWidgetContainer>("Panel/mask").onClick = (go) =>
                {
                    baoxiangPanel.SetActive(false);
                };
            labgradename = FindInChild<UILabel>("checkpoint/gradename");
            labmyfightpoint = FindInChild<UILabel>("checkpoint/myfight");
            labslidertxt = FindInChild<UILabel>("txt");
            labgradename.text = labmyfightpoint.text = labslidertxt.text = string.Empty;
            slider = FindInChild<UISlider>("slider");
            // Must run after slider and labslidertxt are found, because it writes both, and before
            // UpdateUnlock9, which reads the intArr it fills.
            UpdateSlider();
            isInit = false;
            itemList = new List<ClimbTowerItem>();
            btnClose = FindInChild<Button>("btn_close");
            btnExchange = FindInChild<Button>("btn_dhjl");
            btnRestart = FindInChild<Button>("btn_cxks");
            btnRestart.SetActive(false);
            btn_Start = FindInChild<Button>("btn_start");
            btnMopup = FindInChild<Button>("btn_yjsd");
            btnReward = FindInChild<Button>("btn_ljjl");
            // Template for reward icons cloned by UpdateCurLayer; it stays hidden itself.
            m_unlockGoofdsContainer = FindChild("unlock/scrollview/grid/0").AddComponent<ItemContainer>();
            m_unlockGoofdsContainer.SetActive(false);
            GridUnlock9 = FindInChild<UIGrid>("unlock9/scrollview/grid");
            GridUnlock9Itemobj = FindChild("unlock9/scrollview/grid/0");
            Item_9_Name = FindInChild<UILabel>("unlock9/0/Label");
            unlockGoofdsContainer9 = FindChild("unlock9/0").AddComponent<ItemContainer>();
            unlockGoofdsContainer9.SetActive(false);
            mScrollView = FindInChild<UIScrollView>("Items");
            labCurLayer = FindInChild<UILabel>("curLayer/label");
            lab_MonstTxt = FindInChild<UILabel>("monstLayer/lab_txt");
            NextMedal = FindChild("unlock/scrollview/grid/item").AddComponent<ItemContainer>();
            NextMedal.initContainer();
            rewardGrid = FindInChild<UIGrid>("unlock/scrollview/grid");
            rewardScrollView = FindInChild<UIScrollView>("unlock/scrollview");
            // Every Reposition of the reward grid also resets the scroll view, so a refilled
            // reward list starts at its first item.
            rewardGrid.onReposition = new UIGrid.OnReposition(rewardScrollView.ResetPosition);
            labLvl = FindInChild<UILabel>("checkpoint/lvl");
            labFight = FindInChild<UILabel>("checkpoint/fight");
            labRemainCnt = FindInChild<UILabel>("remain");
            labCurHp = FindInChild<UILabel>("hp/txt");
            hpBar = FindInChild<UISlider>("hp/hpBar");
            FindInChild<Button>("rule").onPress = delegate(GameObject go, bool state)
            {
                RulesView.instance.ShowWindow(19);
            };
            grid = FindChild("Items/Grid");
            goStart = FindChild("Items/start");
            goEnd = FindChild("Items/end");
            // itemList must be filled before UpdateTowerStatus, which indexes slots 0, i and 10
            // directly.
            InitItemList();
            btnClose.onClick = CloseOnClick;
            btnRestart.onClick = RestartOnClick;
            btn_Start.onClick = StartOnClick;
            btnMopup.onClick = RestartOnPup;
            btnReward.onClick = ShowReward;
            btnExchange.onClick = ExchangeOnClick;
            UpdateTowerStatus();
            UpdateUnlock9();
            isInit = true;
        }

        /// <summary>
        /// Fills the stage progress from the current map's layer: slider.value = (layer-1)/9 and
        /// one segment per finished layer. For example, on layer 4 the slider is 3/9 ≈ 0.33, the
        /// label ends in "3/9", and segments 0–2 are full while the rest are empty. It also loads
        /// intArr from the stage's layer-9 goods string.
        /// </summary>
        private void UpdateSlider()
        {
            SysThroughVo throughvo = BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.MapId);
            if (throughvo == null)
            {
                intArr = new int[0][];
                return;
            }
            // The final layer (9) of the same stage carries the stage reward goods.
            SysThroughVo obj = BaseDataMgr.instance.GetTowerList().Find(o => o.stage == throughvo.stage && o.layer == 9);
            var goods = obj.goods;
            var valuelist = StringUtils.GetValueListFromString3(goods);
            // The goods string holds one list per job, and job is 1-based, so job 1 reads entry 0.
            intArr = StringUtils.GetArrayStringToInt2(valuelist[MeVo.instance.job - 1]);
            slider.value = ((throughvo.layer - 1) * 1f) / 9;
            labslidertxt.text = LanguageManager.GetWord("ClimbTowerMainView_1500") + (throughvo.layer - 1) + "/9";
            for(var i=0;i<slidersArr.Length;i++)
            {
                if (throughvo.layer > i+1)
                {
                    slidersArr[i].value = 1;
                }
                else
                {
                    slidersArr[i].value = 0;
                }
            }
        }

        /// <summary>
        /// Renders each intArr pair into GridUnlock9, reusing a child named by its index or cloning
        /// the template when it is absent. With an empty intArr the loop does nothing and only the
        /// grid is repositioned.
        /// </summary>
        private void UpdateUnlock9()
        {
            for (var i = 0; i < intArr.Length; i++)
            {
                var child = NGUITools.FindChild(GridUnlock9.gameObject, i.ToString());
                if (child == null)
                {
                    child = NGUITools.AddChild(GridUnlock9.gameObject, GridUnlock9Itemobj);
                }
                // AddMissingComponent reuses an existing ItemContainer, so refilling does not
                // stack components.
                var container = NGUITools.AddMissingComponent<ItemContainer>(child).initContainer();
                container.setGoods((uint)intArr[i][0]);
                container.setItemCount((uint)intArr[i][1], true, false);
                container.updateGoodsSprite();
                child.SetActive(true);
            }
            GridUnlock9.Reposition();
        }

        /// <summary>
        /// Fills and shows the box panel with the stage rewards in intArr, one entry per pair.
        /// Clones made here are recorded in GameObjects, so the next call hides them first and then
        /// shows only as many as there are pairs.
        /// </summary>
        private void OnBaoXiangClick(GameObject obj)
        {
            for (var j = 0; j < GameObjects.Count; j++)
            {
                GameObjects[j].SetActive(false);
            }
            baoxiangPanel.SetActive(true);
            for (var k = 0; k < intArr.Length; k++)
            {
                GameObject childGo = NGUITools.FindChild(BaoXiangGrid.gameObject, k.ToString());
                if (!childGo)
                {
                    childGo = NGUITools.AddChild(BaoXiangGrid.gameObject, itemobj);
                    GameObjects.Add(childGo);
                }
                var itemCon = NGUITools.AddMissingComponent<ItemContainer>(childGo).initContainer();
                itemCon.setGoods((uint)intArr[k][0]);
                itemCon.setItemCount((uint)intArr[k][1], true, false);
                itemCon.updateGoodsSprite();
                childGo.SetActive(true);
                string nameStr = string.Empty;
                // Equipment names come from SysEquipVo and all other goods from SysItemVo. In both
                // cases the quality colour becomes a format string into which the name is
                // inserted.
                if (GoodsConst.IsEquip((uint)intArr[k][0]))
                {
                    var cfgItemVo = BaseDataMgr.instance.GetDataById<SysEquipVo>((uint)intArr[k][0]);
                    var desc = GoodsConst.ConvertColorFormat(cfgItemVo.color);
                    nameStr = string.Format(desc, cfgItemVo.name);
                }
                else
                {
                    var cfgEquipVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)intArr[k][0]);
                    var desc = GoodsConst.ConvertColorFormat(cfgEquipVo.color);
                    nameStr = string.Format(desc, cfgEquipVo.name);
                }
                NGUITools.FindInChild<UILabel>(childGo, "name").text = nameStr;
            }

            BaoXiangGrid.Reposition();
        }

        /// <summary>
        /// Grid children are looked up by the names "0", "1", …, so itemList[j] is always the child
        /// named j. AddMissingComponent keeps this safe to repeat after itemList.Clear: existing
        /// components are reused and onClick is reassigned rather than added again.
        /// </summary>
        private void InitItemList()
        {
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                var item = NGUITools.AddMissingComponent<ClimbTowerItem>(grid.transform.Find(i.ToString()).gameObject);
                var btn = NGUITools.AddMissingComponent<Button>(item.gameObject);
                btn.onClick = ChallengeOnClick;
                itemList.Add(item);
            }
        }

        /// <summary>
        /// Fills the detail panel for one tower entry: name, medal, per-job reward icons, the
        /// required level and fight power with colour coding, and the start button. A null entry
        /// leaves the panel unchanged.
        /// </summary>
        private void UpdateCurLayer(SysThroughVo tv)
        {
            if (tv == null)
            {
                return;
            }

            var stage = tv.stage;
            var id = 10000 + (9 * stage);

            var th = BaseDataMgr.instance.GetDataById<SysThroughVo>((uint)id);

            var goods = th.goods;
            var valuelist = StringUtils.GetValueListFromString3(goods);
            var layerGoods = StringUtils.GetArrayStringToInt2(valuelist[MeVo.instance.job - 1]);

            labCurLayer.text = Singleton<ClimbTowerMode>.Instance.GetFullName(tv);
            // Every reward-grid child is hidden first, including NextMedal and any leftover icons;
            // only the medal and the current reward count are shown again below.
            for (int i = 0; i < rewardGrid.transform.childCount; i++)
            {
                rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysMedal>();
            foreach (var obj in dic)
            {
                var medal = obj.Value as SysMedal;
                // Medals tied to tv.next pass this filter, but only a medal whose through equals
                // tv.id updates NextMedal. If several match, the last one in dictionary order
                // wins.
                if (medal.through != tv.id && medal.through != tv.next)
                {
                    continue;
                }
                if (medal.through == tv.id)
                {
                    NextMedal.setGoods(medal.unikey);
                    NextMedal.setItemCount((uint)medal.star, false, true);
                    NextMedal.SetBind(0);
                    NextMedal.SetTipsStyle(1);
                    NextMedal.updateGoodsSprite();
                    NextMedal.labelNumber.transform.localPosition = new Vector3(21, -5, 0f); ;
                    NextMedal.labelNumber.effectColor = new Color(0.757f, 0.353f, 0.039f);
                    NextMedal.SetActive(true);
                }
            }
            // show_item is indexed by job-1, and each row is a [goodsId, count] pair.
            var amax = tv.show_item[MeVo.instance.job - 1].Length;
            for (int i = 0; i < amax; i++)
            {
                rewardItem = NGUITools.FindInChild<ItemContainer>(rewardGrid.gameObject, i.ToString());
                if (rewardItem == null)
                {
                    // New icons are renamed to their index so the next call finds them by name.
                    // They are scaled to 0.8 and given UIDragScrollView so that dragging an icon
                    // scrolls the reward list.
                    rewardItem = NGUITools.AddChild(rewardGrid.gameObject, m_unlockGoofdsContainer.gameObject).GetComponent<ItemContainer>();
                    rewardItem.name = i.ToString();
                    rewardItem.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                    NGUITools.AddMissingComponent<UIDragScrollView>(rewardItem.gameObject).scrollView = rewardScrollView;
                }
                rewardItem.initContainer();
                rewardItem.SetActive(true);
                rewardItem.setGoods(tv.show_item[MeVo.instance.job - 1][i][0]);
                rewardItem.setItemCount(tv.show_item[MeVo.instance.job - 1][i][1], true, false);
                rewardItem.updateGoodsSprite();
                
            }
            rewardGrid.Reposition();
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(uint.Parse(tv.map_id.ToString()));
            string lvlStr;
            // Levels above 150 are split by 150 and shown with different words. For example, 320
            // gives 320/150 = 2 and 320 % 150 = 20, while an exact multiple such as 300 gives
            // 300/150 - 1 = 1 with its own word. Levels of 150 or less are shown directly.
            if (mapVo.lvl <= 150)
            {
                lvlStr = mapVo.lvl + LanguageManager.GetWord("ClimbTowerMainView_1600");
            }
            else
            {
                if (mapVo.lvl % 150 != 0)
                {
                    lvlStr = (mapVo.lvl / 150) + LanguageManager.GetWord("ClimbTowerMainView_1700") + mapVo.lvl % 150 + LanguageManager.GetWord("ClimbTowerMainView_1800");
                }
                else
                {
                    lvlStr = (mapVo.lvl / 150 - 1) + LanguageManager.GetWord("ClimbTowerMainView_1900");
                }
            }
            // NGUI colour tags: "[RRGGBB]" starts a colour and "[-]" ends it. The level turns red
            // when the map needs more than the player's level.
            if(mapVo.lvl > MeVo.instance.Level)
            {
                labLvl.text = "[9D7354]" + LanguageManager.GetWord("ClimbTowerMainView_900") + "[-][FF001E]" + lvlStr;
            }
            else
            {
                labLvl.text = "[9D7354]" + LanguageManager.GetWord("ClimbTowerMainView_900") + "[-][5b3818]" + lvlStr;
            }
            labFight.text = "[9D7354]" + LanguageManager.GetWord("ClimbTowerMainView_1200") + "[-][5b3818]" + mapVo.fight_capacity + "";
            labgradename.text = "[9D7354]" + LanguageManager.GetWord("ClimbTowerMainView_1300") + "[-][5b3818]" + mapVo.name;
            // The player's fight power shows green when it meets the map's capacity and red when
            // it is below.
            if (MeVo.instance.FightPoint >= (ulong)mapVo.fight_capacity)
            {
                labmyfightpoint.text = "[9D7354]" + LanguageManager.GetWord("ClimbTowerMainView_1400") + "[-][09C600]" + MeVo.instance.FightPoint; 
            }
            else
            {
                labmyfightpoint.text = "[9D7354]" + LanguageManager.GetWord("ClimbTowerMainView_1400") + "[-][FF0001]" + MeVo.instance.FightPoint; 
            }
            // Start is shown only for the layer the player is currently on and only if the
            // player's level reaches the map level, so selecting any other layer hides it.
            btn_Start.SetActive((tv.id == Singleton<ClimbTowerMode>.Instance.MapId) && !(MeVo.instance.Level < mapVo.lvl));
        }

        /// <summary>
        /// Orders items by local y in ascending order, for use as a List.Sort comparison.
        /// </summary>
        private int SortItem(ClimbTowerItem a, ClimbTowerItem b)
        {
            return a.transform.localPosition.y.CompareTo(b.transform.localPosition.y);
        }

        private void CloseOnClick(GameObject go)
        {
            Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
        }

        /// <summary>
        /// Coroutine that waits 0.6 seconds after the sweep request, then sets isMopup and shows
        /// the single-button sweep alert.
        /// </summary>
        private IEnumerator GetMopupCount()
        {
            yield return new WaitForSeconds(0.6f);
            isMopup = true;
            ConfirmMgr.Instance.ShowOkAlertClose(LanguageManager.GetWord("ClimbTowerMainView_1000"), "OK", null, LanguageManager.GetWord("ClimbTowerMainView_1100"));
        }
        /// <summary>
        /// Sends the sweep request to the mode first, then starts the delayed alert.
        /// </summary>
        private void RestartOnPup(GameObject go)
        {
            Singleton<ClimbTowerMode>.Instance.Mopup();
            CoroutineManager.StartCoroutine(GetMopupCount(), true);
        }
        /// <summary>
        /// Starts the first item in itemList order whose IsFightMap is true; if none is, nothing
        /// happens. When CheckShowQuitTips returns true, the same search runs later through the
        /// callback passed to it instead of now.
        /// </summary>
        private void StartOnClick(GameObject go)
        {
            if(ExperienceMode.CheckShowQuitTips(() =>
                    {
                        foreach (var item in this.itemList)
                        {
                            if (item.IsFightMap)
                            {
                                this.StartFight(item);
                                break;
                            }
                        }
                    }))
            {
                return;
            }
            foreach (var item in this.itemList)
            {
                if (item.IsFightMap)
                {
                    this.StartFight(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Layer is set on the mode before the scene change for the item's map is requested. The
        /// tower view and the state-level menu are then closed.
        /// </summary>
        private void StartFight(ClimbTowerItem item)
        {
            Singleton<ClimbTowerMode>.Instance.Layer = item.ThroughVo.layer;
            Singleton<MapMode>.Instance.changeScene((uint)item.ThroughVo.map_id, true, 5f, 1.5f, 0U, null);
            Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();
            Singleton<StateLevelMenuView>.Instance.CloseView();
           
        }

        /// <summary>
        /// Both branches confirm before calling ResetTower. When Price is above zero the message
        /// includes the price; otherwise a different text is shown.
        /// </summary>
        private void RestartOnClick(GameObject go)
        {
            if (Singleton<ClimbTowerMode>.Instance.Price > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ClimbTowerMainView_100") +
                    Singleton<ClimbTowerMode>.Instance.Price + LanguageManager.GetWord("ClimbTowerMainView_200"), "OK_CANCEL",
                    new ClickCallback(Singleton<ClimbTowerMode>.Instance.ResetTower), LanguageManager.GetWord("ClimbTowerMainView_300"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                    return;
            }else {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ClimbTowerMainView_400"), "OK_CANCEL",
                new ClickCallback(Singleton<ClimbTowerMode>.Instance.ResetTower), LanguageManager.GetWord("ClimbTowerMainView_500"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        /// <summary>
        /// Fight-map items and ordinary items both show their details in the side panel. The box is
        /// opened only for a non-fight item whose CanOpenBox is true.
        /// </summary>
        private void ChallengeOnClick(GameObject obj)
        {
            var testItem = obj.GetComponent<ClimbTowerItem>();
            if (testItem.IsFightMap)
            {
                UpdateCurLayer(testItem.ThroughVo);
            }
            else if (testItem.CanOpenBox)
            {
                Singleton<ClimbTowerControl>.Instance.OpenBox();
            }
            else
            {
                UpdateCurLayer(testItem.ThroughVo);
            }
        }

        private void ShowReward(GameObject go)
        {
            Singleton<ClimbTowerRewardView>.Instance.OpenView();
            
        }

        private void ExchangeOnClick(GameObject go)
        {
            Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Conversion);
        }

        /// <summary>
        /// RegisterUpdateHandler and CancelUpdateHandler pair the same handler, so the view stops
        /// receiving mode events once it is cancelled.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ClimbTowerMode>.Instance.dataUpdated += UpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClimbTowerMode>.Instance.dataUpdated -= UpdateHandle;
        }

        /// <summary>
        /// Reacts only to the reset-times event. It reruns the status pass on the current list,
        /// then rebuilds itemList from the grid and refreshes the sliders and intArr.
        /// </summary>
        private void UpdateHandle(object sender, int type)
        {
            if (Singleton<ClimbTowerMode>.Instance.UPDATE_RESET_TIMES == type)
            {
                UpdateTowerStatus();
                itemList.Clear();
                InitItemList();
                UpdateSlider();
            }
        }

        /// <summary>
        /// Returns the stage of the given map's tower entry, or 1 when the map has no entry.
        /// </summary>
        private int GetStageFromMapId(uint mapId)
        {
            var stage = 1;
            var towerVo = BaseDataMgr.instance.GetTower(mapId);
            if (towerVo != null)
            {
                stage = towerVo.stage;
            }
            return stage;
        }

        /// <summary>
        /// Returns the id of the first tower entry, in list order, whose stage matches, or 0 when
        /// no entry has that stage.
        /// </summary>
        private int GetStageMapId(int stage)
        {
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            for (var i = 0; i < towerList.Count; i++)
            {
                if (towerList[i].stage == stage)
                {
                    return towerList[i].id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sums spirit_point and soul_point over the previous stage's entries, in list order,
        /// stopping at the first entry whose id equals startMapId. The totals are written to the
        /// mode. For stage 1, or for a previous stage with no entries, both totals are 0; for stage
        /// 3 the sums run over stage-2 entries.
        /// </summary>
        private void CountSpirit(int startMapId, ushort stage)
        {
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            uint num = 0U;
            uint num2 = 0U;
            if (stage > 1)
            {
                for (var i = 0; i < towerList.Count; i++)
                {
                    if (towerList[i].stage == stage - 1)
                    {
                        if (towerList[i].id == startMapId)
                        {
                            break;
                        }
                        num += (uint)towerList[i].spirit_point;
                        num2 += (uint)towerList[i].soul_point;
                    }
                }
            }
            Singleton<ClimbTowerMode>.Instance.SpiritPoint = num;
            Singleton<ClimbTowerMode>.Instance.SpiritSoul = num2;
        }

        /// <summary>
        /// Each layer item is destroyed after the base view teardown.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            for (var i = 0; i < itemList.Count; i++)
            {
                itemList[i].Destroy();
            }
        }

        /// <summary>
        /// Rebuilds the layer column for the stage being shown. Slots 1–9 follow the next chain
        /// from the stage's first map. Layers below the current map are destroyed. The current
        /// layer becomes the guide target and fills the detail panel, and the role marker goes on
        /// the slot before it. Slot 10 is the box, and slot 0 is removed unless the current layer
        /// is in slot 1.
        /// </summary>
        private void UpdateTowerStatus()
        {
            // Pending spirit and soul gains are announced once and then zeroed in the mode, so a
            // later refresh does not repeat them.
            if (Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_600") + Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add, MessageManager.ShowType.NORMAL);
                addNum = " x " + Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add.ToString();
                Singleton<ClimbTowerMode>.Instance.SpiritPoint_Add = 0;
            }
            if (Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_700") + Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add, MessageManager.ShowType.NORMAL);
                Singleton<ClimbTowerMode>.Instance.SpiritSoul_Add = 0;
            }
            // Sweep is offered only when a maximum map is known and the last map is still below
            // it.
            if (Singleton<ClimbTowerMode>.Instance.MaxId == 0U || Singleton<ClimbTowerMode>.Instance.LastMapId >= Singleton<ClimbTowerMode>.Instance.MaxId)
            {
                btnMopup.SetActive(false);
            }
            else
            {
                btnMopup.SetActive(true);
            }
            // With no current map, only the gain messages and the sweep button are updated; the
            // column, HP bar and callback are left as they are.
            if (Singleton<ClimbTowerMode>.Instance.MapId == 0U)
            {
                return;
            }
            var rstage = Singleton<ClimbTowerMode>.Instance.CurStage;
            // When the current map belongs to a different stage than CurStage, the column shows
            // the following stage instead.
            if (BaseDataMgr.instance.GetTower(Singleton<ClimbTowerMode>.Instance.MapId).stage != Singleton<ClimbTowerMode>.Instance.CurStage)
            {
                rstage += 1;
            }
            var mapId = GetStageMapId(rstage);
            CountSpirit(mapId, rstage);
            var flag = true;
            guideButton = null;
            // i is the slot that gets the role marker. It stays 9 unless the current layer is
            // found among slots 1–9, in which case it becomes that slot minus one.
            var i = 9;
            for (var j = 0; j < itemList.Count; j++)
            {
                var climbTowerItem = itemList[j];
                climbTowerItem.Init();
                if (j > 0 && j < 10)
                {
                    // Each slot j from 1 to 9 takes the entry for mapId and then advances mapId to
                    // that entry's next. After slot 9, mapId therefore holds the next id of the
                    // ninth entry.
                    var tv = BaseDataMgr.instance.GetTower((uint)mapId);
                    mapId = tv.next;

                    // After the first build, while the mode's isUpdate is set, the current layer
                    // is shown in its slot without the stage check below.
                    if (isInit && tv.id == Singleton<ClimbTowerMode>.Instance.MapId && Singleton<ClimbTowerMode>.Instance.isUpdate)
                    {
                        flag = false;
                        guideButton = climbTowerItem.GetComponent<Button>();
                        i = j - 1;
                        climbTowerItem.Set(tv);
                        UpdateCurLayer(tv);
                        continue;
                    }

                    // Entries at or beyond the current map are shown only if they belong to the
                    // displayed stage; lower ids are destroyed.
                    if (tv.id >= Singleton<ClimbTowerMode>.Instance.MapId)
                    {
                        if (tv.stage == rstage)
                        {
                            climbTowerItem.Set(tv);
                        }
                        if (tv.id == Singleton<ClimbTowerMode>.Instance.MapId)
                        {
                            flag = false;
                            guideButton = climbTowerItem.GetComponent<Button>();
                            i = j - 1;
                            UpdateCurLayer(tv);
                        }
                    }
                    else
                    {
                        climbTowerItem.Destroy();
                    }
                }
            }
            // If the current layer was not found, the detail panel shows the entry whose id is one
            // below the final mapId.
            if (i == 9)
            {
                UpdateCurLayer(BaseDataMgr.instance.GetTower((uint)(mapId - 1)));
            }
            if (i != 0)
            {
                itemList[0].Destroy();
            }
            // Runs after the loop so that the role marker and the scroll target use the final i.
            itemList[i].SetRoleMode();
            LeftOn(itemList[i].transform);
            if (Singleton<ClimbTowerMode>.Instance.IsBoxOpen)
            {
                itemList[10].Destroy();
            }
            else
            {
                // flag is still true only when the current layer was not among slots 1–9, and it
                // is passed to the box slot.
                itemList[10].SetBaoXiang(flag);
            }
            if (flag)
            {
                guideButton = itemList[itemList.Count - 1].gameObject.GetComponent<Button>();
            }
            labRemainCnt.text = LanguageManager.GetWord("ClimbTowerMainView_800") + Singleton<ClimbTowerMode>.Instance.ResetTimes;
            labCurHp.text = Singleton<ClimbTowerMode>.Instance.Hp + "/" + MeVo.instance.Hp;
            // HP bar ratio is tower HP over the player's full HP; for example, 300 of 1200 gives
            // 0.25.
            hpBar.value = Singleton<ClimbTowerMode>.Instance.Hp / (float)MeVo.instance.Hp;
            // A pending callback runs exactly once, after the column is built, and is then
            // cleared; the practice view is closed at the same time.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
                Singleton<PracticeMainView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Scrolls the layer column so the target sits 240 units below the panel's left corner
        /// point. The panel's local position is offset by the target's distance from that point.
        /// The y is then limited by two points: max_Abs, the panel centre, and min_Abs, the centre
        /// moved by the start-to-end content length minus the panel size. x and z are pinned, and
        /// SpringPanel animates the move with strength 8.
        /// </summary>
        private void LeftOn(Transform target, Vector3 panelL, Vector3 panelR)
        {
            if (target != null && mScrollView != null && mScrollView.panel != null)
            {
                var mid = (panelL + panelR) * 0.5f;
                var resultTrans = mScrollView.panel.cachedTransform;
                var frameVector = resultTrans.InverseTransformPoint(target.position);
                var panelVector = resultTrans.InverseTransformPoint(panelL);
                panelVector.y -= 240;
                var targetVector = frameVector - panelVector;

                var max_Abs = resultTrans.parent.InverseTransformPoint(mid);
                var min_Abs = resultTrans.parent.InverseTransformPoint(mid - (goEnd.transform.position - goStart.transform.position) + (panelR - panelL));
                var posVector = resultTrans.localPosition - targetVector;
                // Each limit replaces the whole vector, but x and z are overwritten right after,
                // so only y is affected by these checks.
                if (posVector.y < max_Abs.y)
                {
                    posVector = max_Abs;
                }
                if (posVector.y > min_Abs.y)
                {
                    posVector = min_Abs;
                }
                posVector.x = -88.9f;
                posVector.z = 0;
                SpringPanel.Begin(this.mScrollView.panel.cachedGameObject, posVector, 8f);
            }
        }

        /// <summary>
        /// Uses world corners 1 and 3 of the panel, which in NGUI's corner order are top-left and
        /// bottom-right. A missing scroll view or panel leaves the position unchanged.
        /// </summary>
        private void LeftOn(Transform target)
        {
            if (mScrollView != null && mScrollView.panel != null)
            {
                var fourCorners = mScrollView.panel.worldCorners;

                LeftOn(target, fourCorners[1], fourCorners[3]);
            }
        }
    }
}
