/*
 * Shows the PVP duel reward table, one tab per reward type found in the SysTopFightRewardVo config
 * data. Init groups the config rows by type, creates a toggle tab for each new type, and selects
 * the tab of the highest type not above the player's level. Selecting a tab goes through
 * OnStateChange, which reads the type back from the toggle's name, to ShowRewardByType.
 * ShowRewardByType reuses pooled row objects and marks the row whose rank range contains the
 * player's fightRank. setItemInfo fills each row's rank icon or text, plus its grid of reward
 * goods parsed from goods_reward.
 */
using XLua;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Com.Game.Module.PvpDuel;
using UnityEngine;
using com.game.module.test;
using Object = UnityEngine.Object;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.game.Public.UICommon;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelRankView : BaseView<PVPDuelRankView>
    {
        private UILabel lab_myRank;
        private UILabel lab_timeDesc;
        private UIGrid itemGrid;
        private GameObject rankItemTemplate;
        private UIGrid menu_grid;
        private GameObject menuTemplate;
        /// <summary>
        /// Maps a reward type to its tab toggle.
        /// </summary>
        private Dictionary<int, UIToggle> toggleDic;
        /// <summary>
        /// Maps a reward type to its config rows, in config order.
        /// </summary>
        private Dictionary<int, List<SysTopFightRewardVo>> fightRewardDic;
        /// <summary>
        /// Distinct reward types, sorted ascending in Init.
        /// </summary>
        private List<int> fightTypes;
        /// <summary>
        /// Type of the tab selected for the local player by level.
        /// </summary>
        private int myFightType;
        /// <summary>
        /// Pool of row objects reused across tab switches. Rows are only added to it, never
        /// removed.
        /// </summary>
        private List<GameObject> rankItems;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_url;
        private static DelegateBridge __Hotfix0_get_isDestroy;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_CloseView;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_OnStateChange;
        private static DelegateBridge __Hotfix0_ShowRewardByType;
        private static DelegateBridge __Hotfix0_setItemInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PVPDuelRankView()
        {
            this.toggleDic = new Dictionary<int, UIToggle>();
            this.fightRewardDic = new Dictionary<int, List<SysTopFightRewardVo>>();
            this.fightTypes = new List<int>();
            this.rankItems = new List<GameObject>();
            DelegateBridge hotfix = _c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp16(this);
            }
        }

        public override string url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DelegateBridge hotfix = __Hotfix0_get_url;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp31(this);
                }
                return "UI/PvpDuel/PVPDuelRankView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DelegateBridge hotfix = __Hotfix0_get_isDestroy;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp34(this);
                }
                return true;
            }
        }

        public override ViewLayer layerType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DelegateBridge hotfix = __Hotfix0_get_layerType;
                if (hotfix != null)
                {
                    return hotfix.__Gen_Delegate_Imp33(this);
                }
                return ViewLayer.TopLayer;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CloseView()
        {
            DelegateBridge hotfix = __Hotfix0_CloseView;
            if (hotfix == null)
            {
                base.CloseView();
            }
            else
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            DelegateBridge hotfix = __Hotfix0_Init;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp16(this);
            }
            else
            {
                ((Button)FindInChild<Button>("btn_close")).onClick = delegate (GameObject obj) {
                    this.CloseView();
                };
                this.lab_myRank = (UILabel)FindInChild<UILabel>("lab_myRank");
                this.lab_timeDesc = (UILabel)FindInChild<UILabel>("lab_timeDesc");
                this.itemGrid = (UIGrid)FindInChild<UIGrid>("panel/grid");
                this.menu_grid = (UIGrid)FindInChild<UIGrid>("menu_grid");
                this.menuTemplate = FindChild("menu_grid/btn_menu");
                this.rankItemTemplate = FindChild("panel/grid/rankItem");
                this.rankItemTemplate.SetActive(false);
                // Fresh collections replace the constructor's ones, so a repeated Init starts
                // empty. Dictionary.Add would throw on a type seen twice.
                this.fightTypes = new List<int>();
                this.fightRewardDic = new Dictionary<int, List<SysTopFightRewardVo>>();
                this.toggleDic = new Dictionary<int, UIToggle>();
                List<SysTopFightRewardVo> dataListByType = BaseDataMgr.instance.GetDataListByType<SysTopFightRewardVo>();
                for (int j = 0; j < dataListByType.Count; j++)
                {
                    List<SysTopFightRewardVo> list;
                    SysTopFightRewardVo item = dataListByType[j];
                    // The first row of each type creates its tab. The toggle is named with the
                    // type number, which OnStateChange parses back.
                    if (!this.fightTypes.Contains(item.type))
                    {
                        GameObject gameObject = NGUITools.AddChild(((Component)this.menu_grid).gameObject, this.menuTemplate);
                        UIToggle toggle = gameObject.GetComponent<UIToggle>();
                        ((UIWidgetContainer)toggle).SetActive(true);
                        UILabel label = ((UIWidgetContainer)toggle).FindInChild<UILabel>("background/label");
                        UILabel label2 = ((UIWidgetContainer)toggle).FindInChild<UILabel>("hightlight/label");
                        label.text = item.name;
                        label2.text = item.name;
                        ((Object)toggle).name = item.type.ToString();
                        toggle.onStateChange = new UIToggle.OnStateChange(this.OnStateChange);
                        this.toggleDic.Add(item.type, toggle);
                        list = new List<SysTopFightRewardVo>();
                        this.fightRewardDic.Add(item.type, list);
                        this.fightTypes.Add(item.type);
                    }
                    // Rows are appended in config order. ShowRewardByType compares each row with
                    // the one before it, so the order within a type matters.
                    this.fightRewardDic[item.type].Add(item);
                }
                this.menu_grid.Reposition();
                // Sorting lets the backward loop below find the highest type the player's level
                // reaches.
                this.fightTypes.Sort();
                this.myFightType = this.fightTypes[0];
                // Example: with types 1, 30 and 60, level 45 picks 30, level 70 picks 60, and
                // level 0 keeps the default 1.
                for (int i = this.fightTypes.Count - 1; i >= 0; i--)
                {
                    if (MeVo.instance.Level >= this.fightTypes[i])
                    {
                        this.myFightType = this.fightTypes[i];
                        break;
                    }
                }
                // If no type is at or below the player's level, myFightType stays at the lowest
                // type, so this lookup always finds a tab.
                this.toggleDic[this.myFightType].startsActive = true;
                // Selecting this tab lets its OnStateChange callback fill the rows for the
                // player's own type.
                this.toggleDic[this.myFightType].value = true;
            }
        }

        [DoNotToLua]
        private void OnStateChange(bool state)
        {
            DelegateBridge hotfix = __Hotfix0_OnStateChange;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp42(this, state);
            }
            else if (state)
            {
                // UIToggle.current is the toggle raising the event, and its name holds the type
                // set in Init. Only the toggle turning on is handled, so the tab being switched
                // off does nothing.
                int type = int.Parse(((Object)UIToggle.current).name);
                this.ShowRewardByType(type);
            }
        }

        [DoNotToLua]
        private void ShowRewardByType(int type)
        {
            DelegateBridge hotfix = __Hotfix0_ShowRewardByType;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp35(this, type);
            }
            else
            {
                List<SysTopFightRewardVo> list = this.fightRewardDic[type];
                int fightRank = 0;
                // With no MyInfo, fightRank stays 0 and the localized "no rank" word is shown.
                if (Singleton<PVPDuelMode>.Instance.MyInfo != null)
                {
                    fightRank = Singleton<PVPDuelMode>.Instance.MyInfo.fightRank;
                }
                string str = fightRank.ToString();
                if (fightRank <= 0)
                {
                    str = LanguageManager.GetWord("PVPDuelRankView_100");
                }
                this.lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + str;
                // The player's rank line appears only on the tab for their own type.
                NGUITools.SetActive(this.lab_myRank, type == this.myFightType);
                // All pooled rows are hidden first. Only the first list.Count rows are reshown, so
                // rows left over from a longer tab stay hidden.
                for (int j = 0; j < this.rankItems.Count; j++)
                {
                    this.rankItems[j].SetActive(false);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    SysTopFightRewardVo item = list[i];
                    SysTopFightRewardVo prev = null;
                    bool inner = false;
                    int minRank = item.id;
                    int maxRank = item.id;
                    if (i > 0)
                    {
                        prev = list[i - 1];
                    }
                    // A row covers the ranks from just after the previous row's id up to its own
                    // id. Example: ids 3 then 10 make row 10 cover ranks 4 to 10, so fightRank 7
                    // marks it.
                    if ((prev != null) && ((item.id - prev.id) > 1))
                    {
                        minRank = prev.id + 1;
                    }
                    // A row with id 0 covers every rank after the previous row's id, and an
                    // unranked player. Example: with previous id 100, fightRank 150 or 0 marks it.
                    if (item.id == 0)
                    {
                        inner = (fightRank > prev.id) || (fightRank == 0);
                    }
                    else if ((fightRank >= minRank) && (fightRank <= maxRank))
                    {
                        inner = true;
                    }
                    else
                    {
                        inner = false;
                    }
                    GameObject rankItem = null;
                    // Row i reuses pooled object i when one exists. Otherwise a new clone is added
                    // to the grid and to the pool.
                    if (i < this.rankItems.Count)
                    {
                        rankItem = this.rankItems[i];
                    }
                    else
                    {
                        rankItem = NGUITools.AddChild(((Component)this.itemGrid).gameObject, this.rankItemTemplate);
                        this.rankItems.Add(rankItem);
                    }
                    rankItem.SetActive(true);
                    this.setItemInfo(rankItem, item, inner);
                }
                this.itemGrid.Reposition();
            }
        }

        private void setItemInfo(GameObject item, SysTopFightRewardVo vo, bool inner)
        {
            DelegateBridge hotfix = __Hotfix0_setItemInfo;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp381(this, item, vo, inner);
            }
            else
            {
                UISprite sprite = NGUITools.FindInChild<UISprite>(item, "icon");
                UILabel label = NGUITools.FindInChild<UILabel>(item, "label");
                UISprite select = NGUITools.FindInChild<UISprite>(item, "select");
                NGUITools.SetActive(select, inner);
                // Ids 1 to 3 show a rank sprite. Id 0 and ids from 4 up show the row's desc text.
                if ((vo.id != 0) && (vo.id < 4))
                {
                    NGUITools.SetActive(label, false);
                    NGUITools.SetActive(sprite, true);
                    sprite.spriteName = UIUtils.GetRankSpriteName((byte)vo.id);
                }
                else
                {
                    NGUITools.SetActive(label, true);
                    NGUITools.SetActive(sprite, false);
                    label.text = vo.desc;
                }
                // goods_reward becomes a flat list of goods id and count pairs. For example, [101,
                // 5, 102, 1] gives two slots. An odd trailing value is dropped by the integer
                // division.
                int[] arrayStringToInt = StringUtils.GetArrayStringToInt(vo.goods_reward);
                int num = arrayStringToInt.Length / 2;
                UIGrid grid = NGUITools.FindInChild<UIGrid>(item, "Grid");
                GameObject template = NGUITools.FindChild(item, "Grid/0");
                // The loop runs up to the larger of the existing slot count and num. Missing slots
                // are cloned from "Grid/0" and named by index, and slots at num or above are
                // hidden. Example: with 3 slots and num 1, slot 0 is shown and slots 1 and 2 are
                // hidden.
                for (int i = 0; (i < grid.transform.childCount) || (i < num); i++)
                {
                    GameObject go = NGUITools.FindChild(grid.gameObject, i.ToString());
                    if (go == null)
                    {
                        go = NGUITools.AddChild(grid.gameObject, template);
                        go.name = i.ToString();
                    }
                    if (i >= num)
                    {
                        go.SetActive(false);
                    }
                    else
                    {
                        go.SetActive(true);
                        // AddMissingComponent reuses the container already on a reused slot
                        // instead of adding a second one.
                        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                        container.labelNumber.fontSize = 20;
                        container.setGoods((uint)arrayStringToInt[i * 2], 0, true, 0);
                        container.setItemCount((uint)arrayStringToInt[(i * 2) + 1], true, false);
                        container.updateGoodsSprite(true);
                        // Reward icons are shrunk to 0.52 of the template's scale.
                        go.transform.localScale = new Vector3(0.52f, 0.52f, 0.52f);
                    }
                }
                grid.Reposition();
            }
        }
    }
}
