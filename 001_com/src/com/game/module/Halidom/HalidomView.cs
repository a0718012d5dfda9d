/*
 * Shows the holy-item screen: a left grid with one row per holy item that is not closed for
 * display, and on the right the selected item's attributes, fight power, casting cost and 3D
 * model. Init caches widgets and loads the config list, and initClick clones one grid row per
 * entry. On open, HandleAfterOpenView asks HalidomControl for data, UpdateList merges the server
 * list with the config rows into holyDataList, and the first row's toggle is switched on. That
 * toggle runs OnToggleTrumpChange, which redraws everything for the chosen id. Later, DataUpdated
 * codes from HalidomMode re-run the same steps, and Update runs the first-day countdown every
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Com.Game.Module.Manager;

using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module;
using com.game.module.test;
using com.game.Public.UICommon;

using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.character;
using com.u3d.bases.display;

using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.Halidom
{
    /// <summary>
    /// Its property overrides make it a city view with no layer that shows money, uses panel id 325
    /// and is not destroyed on close.
    /// </summary>
    public class HalidomView : com.game.module.test.BaseView<HalidomView>
    {
        //左边格子里的圣物
        List<SysHolyVo> ListVo;
        /// <summary>
        /// Grid rows: index 0 is the template found in Init, and initClick clones the rest.
        /// UpdateMenu pairs row i with holyDataList[i].
        /// </summary>
        List<GameObject> itemList;

        /// <summary>
        /// Entries are created the first time an id is seen and then updated in place, never
        /// removed. The order is therefore server entries first, then config entries not yet owned.
        /// </summary>
        List<holyData> holyDataList = new List<holyData>();

        UIGrid grid;

        UILabel labResult1;
        UILabel labResult2;
        UILabel labDes;

        UILabel labCastLvl;
        UILabel labLvl;
        UILabel labGoods;
        UILabel itemName;
        UILabel labPower;

        UILabel labAdvanceWord;
        UILabel labAdvanceName;

        UILabel labButton;
        UILabel labwordtips;

        GameObject Advance;
        GameObject modelContianer;
        GameObject Item;
        GameObject MaxDesc;

        Button btn_activate;
        Button btn_FirstDay;
        Button btn_cast;
        Button btn_autocast;

        GameObject none;
        GameObject casting;

        UISprite goodsSprite;

        /// <summary>
        /// Parsed from the selected row's GameObject name, which UpdateMenu sets to the holy id. It
        /// is 0 until a toggle turns on.
        /// </summary>
        private int m_CurSelectHolyID = 0;
        /// <summary>
        /// The holyDataList entry for the selected id. ChangeAtt, HolyAttr and DataUpdated read or
        /// write its lvl and have.
        /// </summary>
        private holyData m_CurSelectHoly;
        private Dictionary<PropertyConst, int> attrDic;

        private holyData CurEquipHoly;

        /// <summary>
        /// The previously selected id, kept so that m_OnSelectChange fires only when the selection
        /// moves to a different id.
        /// </summary>
        private uint m_holyID = 0;
        private event Action m_OnSelectChange;

        /// <summary>
        /// The add accessor removes before adding, so a delegate subscribed twice is stored and
        /// called only once.
        /// </summary>
        public event Action OnSelectChange
        {
            add
            {
                m_OnSelectChange -= value;
                m_OnSelectChange += value;
            }
            remove
            {
                m_OnSelectChange -= value;
            }
        }



        /// <summary>
        /// The model under modelContianer. It is replaced by the load callback and disposed by
        /// DestoryModel before each new model is made.
        /// </summary>
        private HolyDisplay holyDisplay;

        #region 初始化UI
        /// <summary>
        /// Button handlers read m_CurSelectHolyID when clicked, not when wired, so they always act
        /// on the current selection.
        /// </summary>
        protected override void Init()
        {
            labResult1 = FindInChild<UILabel>("right/result/result1");
            labResult2 = FindInChild<UILabel>("right/result/result2");
            labResult2.gameObject.SetActive(false);
            labDes = FindInChild<UILabel>("right/origin/des");

            casting = FindChild("right/casting");
            none = FindChild("right/none");

            MaxDesc = FindChild("right/casting/desc");

            labCastLvl = NGUITools.FindInChild<UILabel>(casting, "castlvl");
            labLvl = NGUITools.FindInChild<UILabel>(casting, "lvl");
            labGoods = NGUITools.FindInChild<UILabel>(casting, "goods");
            goodsSprite = NGUITools.FindInChild<UISprite>(labGoods.gameObject, "Sprite");

            btn_cast = NGUITools.FindInChild<Button>(casting, "btn_cast");
            btn_autocast = NGUITools.FindInChild<Button>(casting, "btn_autocast");

            // The cast button sends the selected id with 1 and the autocast button with 2; the id
            // is narrowed to ushort.
            btn_cast.onClick = delegate (GameObject o)
            {
                Singleton<HalidomControl>.Instance.HolyCast((ushort)m_CurSelectHolyID, 1);
            };
            btn_autocast.onClick = delegate (GameObject o)
            {
                Singleton<HalidomControl>.Instance.HolyCast((ushort)m_CurSelectHolyID, 2);
            };

            itemName = FindInChild<UILabel>("huanhua/itemName");
            labPower = FindInChild<UILabel>("huanhua/power");

            Advance = FindChild("huanhua/Advance");
            Advance.SetActive(false);
            labAdvanceWord = FindInChild<UILabel>("huanhua/Advance/2");
            labAdvanceName = FindInChild<UILabel>("huanhua/Advance/4");


            labButton = FindInChild<UILabel>("huanhua/button/label");
            modelContianer = FindChild("huanhua/modelContianer");

            btn_activate = FindInChild<Button>("huanhua/button");
            btn_FirstDay = FindInChild<Button>("huanhua/btn_FirstDay");

            btn_FirstDay.onClick = delegate (GameObject f)
            {
                Singleton<HalidomControl>.Instance.requestHolyActive(101);//请求激活首日圣物(101)

            };

            labwordtips = FindInChild<UILabel>("huanhua/btn_FirstDay/wordtips");

            grid = FindInChild<UIGrid>("left/ScrollView/Grid");
            // Template row named "0"; UpdateMenu renames every row to its holy id.
            Item = FindChild("left/ScrollView/Grid/0");
            itemList = new List<GameObject>();
            itemList.Add(Item);

            // The number of config entries left after the display-close filter sets how many grid
            // rows initClick creates.
            ListVo = BaseDataMgr.instance.GetDataListByType<SysHolyVo>().FindAll(o => !GameConfig.IsDisplayClose(o.id, DisplayCloseType.Halidom));
            initClick();
        }

        /// <summary>
        /// Clones the template until the row count equals ListVo.Count and never removes rows.
        /// Every toggle gets the same handler, which tells rows apart through UIToggle.current's
        /// name.
        /// </summary>
        void initClick()
        {
            GameObject go;
            while (itemList.Count < ListVo.Count)
            {
                go = NGUITools.AddChild(grid.gameObject, Item.gameObject);
                itemList.Add(go);
            }

            foreach (var o in itemList)
            {
                NGUITools.FindInChild<UIToggle>(o).onStateChange = OnToggleTrumpChange;
            }

            grid.Reposition();
        }

        /// <summary>
        /// Shows exactly one of the two buttons: the first-day button when IsFirstDay is true,
        /// otherwise the activate button.
        /// </summary>
        void SetButton(bool IsFirstDay = false)
        {
            if (btn_activate != null && btn_FirstDay != null)
            {
                btn_activate.SetActive(!IsFirstDay);
                btn_FirstDay.SetActive(IsFirstDay);
            }
        }

        /// <summary>
        /// NGUI calls this for both on and off changes; only the on change is handled. The steps
        /// run in order: pick the entry, redraw attributes, set the button, compute power, then
        /// reload the model.
        /// </summary>
        void OnToggleTrumpChange(bool s)
        {
            if (s)
            {
                m_CurSelectHolyID = int.Parse(UIToggle.current.gameObject.name);
                m_CurSelectHoly = holyDataList.Find(o => o.id == (uint)m_CurSelectHolyID);

                if (m_holyID != m_CurSelectHolyID)
                {
                    if (m_OnSelectChange != null)
                    {
                        m_OnSelectChange();
                    }
                }
                m_holyID = (uint)m_CurSelectHolyID;

                ChangeAtt(m_CurSelectHolyID);
                UpdateInfo();

                HolyAttr();
                UpdateChapterMode();
            }
        }

        /// <summary>
        /// Looks up the config entry for id. It fills the attribute rows with base values plus the
        /// current level's cast bonus, sets the description labels, switches the owned and
        /// not-owned panels, and shows the next cast level's requirement.
        /// </summary>
        void ChangeAtt(int id)
        {
            foreach (var o in ListVo)
            {
                if (o.id == id)
                {
                    int[][] castatt = new int[10][];
                    if (m_CurSelectHoly.lvl > 0)
                    {
                        // Cast rows are keyed id*10000 + level; id 102 at level 3 gives 1020003.
                        // castatt[i] is added to att[i] by index, so both tables must list
                        // attributes in the same order.
                        int m = id * 10000 + m_CurSelectHoly.lvl;
                        SysHolyCastVo c = BaseDataMgr.instance.GetDataById<SysHolyCastVo>((uint)m);
                        castatt = c.att;
                    }
                    uint[][] att = o.att;
                    // Hides the attribute rows above the count this holy uses, counting down from
                    // row 5; with 3 attributes, atts5 and atts4 are hidden. Rows within the count
                    // are shown.
                    for (int i = 5; i > 0; i--)
                    {
                        GameObject tmp = FindChild("right/attr/atts" + i);
                        tmp.SetActive(i <= att.Length);
                    }

                    //属性
                    for (int i = 0; i < att.Length; i++)
                    {
                        if (m_CurSelectHoly.lvl > 0)
                        {
                            FindInChild<UILabel>("right/attr/atts" + (i + 1)).text = VoUtils.RoleAttrFormat((PropertyConst)(int)att[i][0], att[i][1] + (ulong)castatt[i][1], true, true);
                        }
                        else
                        {
                            FindInChild<UILabel>("right/attr/atts" + (i + 1)).text = VoUtils.RoleAttrFormat((PropertyConst)(int)att[i][0], att[i][1], true, true);
                        }
                    }

                    //战斗结果
                    labResult1.text = LanguageManager.GetWord("HalidomView_400") + VoUtils.RoleAttrFormat2((PropertyConst)(int)o.using_att[0], (ushort)o.using_att[2], (int)o.using_att[1]) + LanguageManager.GetWord("HalidomView_500");

                    labDes.text = o.des;

                    itemName.text = o.name;
                    // A holy that is not owned shows the Advance panel with its word and name, and
                    // the "none" panel replaces the casting panel.
                    if (!m_CurSelectHoly.have)
                    {
                        labAdvanceWord.text = o.word;
                        labAdvanceName.text = o.name;
                        Advance.SetActive(true);

                        none.SetActive(true);
                        casting.SetActive(false);
                    }
                    else
                    {
                        Advance.SetActive(false);
                        none.SetActive(false);
                        casting.SetActive(true);
                    }

                    HolyAttr();


                    if (m_CurSelectHoly.lvl >= 0)
                    {
                        labCastLvl.text = m_CurSelectHoly.lvl.ToString();

                        // Key for the next level: 102 at level 3 gives 1020004. If no row exists,
                        // MaxCast(true) hides the cost and buttons and shows MaxDesc, and the
                        // return skips the cost labels.
                        int key = id * 10000 + m_CurSelectHoly.lvl + 1;
                        SysHolyCastVo info = BaseDataMgr.instance.GetDataById<SysHolyCastVo>((uint)key);
                        MaxCast(info == null);

                        if (info == null)
                        {
                            return;
                        }

                        // Each label gets the first colour prefix when the player meets the gold
                        // or level requirement and the second when they do not.
                        string textColor = MeVo.instance.gold >= (ulong)info.goods[1] ? "[5b3818]" : "[FF001E]";
                        string textColor2 = MeVo.instance.Level >= info.lvl ? "[5b3818]" : "[FF001E]";
                        // Required levels above 150 are split by 150. For 320: 320/150 = 2 and
                        // 320%150 = 20, so the text is "2" + word 600 + "20" + word 700. For 300
                        // the remainder is 0, so it shows (2-1) = 1 + word 800. Values of 150 or
                        // less print as they are with word 900.
                        if (info.lvl > 150)
                        {
                            if (info.lvl % 150 != 0)
                            {
                                labLvl.text = textColor2 + info.lvl / 150 + LanguageManager.GetWord("HalidomView_600") + info.lvl % 150 + LanguageManager.GetWord("HalidomView_700");
                            }
                            else
                            {
                                labLvl.text = textColor2 + (info.lvl / 150 - 1) + LanguageManager.GetWord("HalidomView_800");
                            }
                        }
                        else
                        {
                            labLvl.text = textColor2 + info.lvl + LanguageManager.GetWord("HalidomView_900");
                        }
                        labGoods.text = textColor + info.goods[1];
                        goodsSprite.SetItemIcon(info.goods[0]);
                        // Restores the cost labels and cast buttons in case an earlier selection
                        // had hidden them at max level.
                        MaxCast(false);

                        // The cast button's hhhd marker needs gold of at least 2000000, a level at
                        // or above the requirement, and a level of at least 150.
                        NGUITools.FindChild(btn_cast.gameObject, "hhhd").SetActive(MeVo.instance.gold >= 2000000 && MeVo.instance.Level >= info.lvl && MeVo.instance.Level >= 150);

                    }

                }
            }
        }

        //强化达到最大等级
        void MaxCast(bool Max = true)
        {
            NGUITools.SetActive(labLvl, !Max);
            NGUITools.SetActive(labGoods, !Max);
            btn_cast.SetActive(!Max);
            btn_autocast.SetActive(!Max);
            MaxDesc.SetActive(Max);
        }

        /// <summary>
        /// Gets key-value pairs from HalidomMode for the selected id and level and sums duplicate
        /// keys; pairs (k,10) and (k,5) give k = 15. The totals, the player's job type and level
        /// then feed the fight-point calculation shown in labPower.
        /// </summary>
        void HolyAttr()
        {
            PCustomDataType.PKeyValue[] attr = Singleton<HalidomMode>.Instance.GetAttrs((uint)m_CurSelectHolyID, m_CurSelectHoly.lvl);

            attrDic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < attr.Length; i++)
            {
                PropertyConst key = (PropertyConst)attr[i].key;
                if (!attrDic.ContainsKey(key))
                {
                    attrDic.Add(key, (int)attr[i].val);
                }
                else
                {
                    attrDic[key] += (int)attr[i].val;
                }
            }
            float power = GoodsConst.CalcFightPoint(attrDic, VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level, true);
            labPower.text = LanguageManager.GetWord("HalidomView_1000") + (int)power;
        }

        /// <summary>
        /// Destroy only forwards to the base class, so Clear amounts to base.Clear followed by
        /// base.Destroy.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            Destroy();
        }

        public override void Destroy()
        {
            base.Destroy();
        }


        /// <summary>
        /// Each branch reassigns btn_activate.onClick, replacing the previous handler. Owned and
        /// equipped gives take off; owned and not equipped gives put on; not owned with id 101
        /// gives the first-day button; any other unowned id opens the get-item guide.
        /// </summary>
        void UpdateInfo()
        {
            if (Singleton<HalidomMode>.Instance.Ishave(m_CurSelectHolyID))
            {
                SetButton();
                if (Singleton<HalidomMode>.Instance.IsPuton(m_CurSelectHolyID))
                {
                    labButton.text = LanguageManager.GetWord("HolyView_200");
                    btn_activate.onClick = o =>
                    {
                        Singleton<HalidomControl>.Instance.SetTakeoff((ushort)m_CurSelectHolyID);
                    };
                }
                else
                {
                    labButton.text = LanguageManager.GetWord("HolyView_100");
                    btn_activate.onClick = o =>
                    {
                        Singleton<HalidomControl>.Instance.setPuton((ushort)m_CurSelectHolyID);
                    };
                }
            }
            else
            {
                if (m_CurSelectHolyID == 101)
                {
                    SetButton(true);
                }
                else
                {
                    SetButton();
                    labButton.text = LanguageManager.GetWord("HolyView_300");
                    btn_activate.onClick = o =>
                    {
                        SysHolyVo info = BaseDataMgr.instance.GetDataById<SysHolyVo>((uint)m_CurSelectHolyID);
                        if (info != null)
                        {
                            // The guide id is derived as id - 100 + 240000, so 102 gives 240002.
                            // If no config row is found, a message is shown instead.
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(info.id - 100 + 240000);
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("ClosetChangeView_1500"), MessageManager.ShowType.NORMAL);
                        }

                    };
                }
            }
        }

        /// <summary>
        /// Does work only while holy 101 is selected and not owned. The first-day button is enabled
        /// once server time reaches HolyActiveTime; a HolyActiveTime of 0 keeps it disabled.
        /// </summary>
        public override void Update()
        {
            if (m_CurSelectHolyID == 101 && !Singleton<HalidomMode>.Instance.Ishave(m_CurSelectHolyID))
            {
                if (btn_FirstDay != null)
                {
                    if (com.game.module.SystemData.ServerTime.Instance.Timestamp >= Singleton<HalidomMode>.Instance.HolyActiveTime && Singleton<HalidomMode>.Instance.HolyActiveTime != 0)
                    {
                        btn_FirstDay.isEnabled = true;
                    }
                    else
                    {
                        btn_FirstDay.isEnabled = false;
                    }
                }


                if (Singleton<HalidomMode>.Instance.HolyActiveTime > 0)
                {
                    // Remaining seconds, clamped at 0: with HolyActiveTime 1000 and Timestamp 940
                    // this gives 60, which is formatted by TimeUtil into GodTreeView_500. At 0 the
                    // tips label is hidden instead.
                    int totalTick = (int)Singleton<HalidomMode>.Instance.HolyActiveTime - com.game.module.SystemData.ServerTime.Instance.Timestamp;

                    if (totalTick < 0) totalTick = 0;

                    string time = TimeUtil.GetTimeHhmmss(totalTick);

                    if (totalTick == 0)
                    {
                        NGUITools.SetActive(labwordtips, false);
                    }
                    else
                    {
                        labwordtips.text = string.Format(LanguageManager.GetWord("GodTreeView_500"), time);
                    }

                }
            }
        }

        /// <summary>
        /// Reloads the config list and marks every server entry as owned with its isOn and lvl. It
        /// then attaches the config row to every entry, creating not-owned entries as needed, and
        /// redraws the menu and button.
        /// </summary>
        void UpdateList(List<PCustomDataType.PHoly> plist)
        {
            ListVo = BaseDataMgr.instance.GetDataListByType<SysHolyVo>().FindAll(o => !GameConfig.IsDisplayClose(o.id, DisplayCloseType.Halidom));

            if (plist != null)
            {
                foreach (var holy in plist)
                {
                    if (GameConfig.IsDisplayClose(holy.id, DisplayCloseType.Halidom))
                        continue;

                    // An existing entry is updated in place, so repeated refreshes never duplicate
                    // ids.
                    holyData data = holyDataList.Find(m => m.id == holy.id);
                    if (data == null)
                    {
                        data = new holyData();
                        holyDataList.Add(data);
                    }
                    data.id = holy.id;
                    data.isOn = holy.isOn;
                    data.lvl = holy.lvl;
                    data.have = true;
                }
            }

            foreach (var sm in ListVo)
            {
                if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.Halidom))
                    continue;

                // Holies the server did not list get new entries left at defaults: have false, lvl
                // 0, isOn 0.
                holyData data = holyDataList.Find(mu => mu.id == sm.id);
                if (data == null)
                {
                    data = new holyData();
                    holyDataList.Add(data);
                    data.id = sm.id;
                }
                // Every entry from the config pass gets its config row, which UpdateMenu reads for
                // name, icon and quality.
                data.sysHoly = sm;
            }

            UpdateMenu();
            UpdateInfo();
        }

        /// <summary>
        /// Row i shows holyDataList[i], and the loop stops at the first null row. Renaming each row
        /// to its id is what lets OnToggleTrumpChange parse the selection.
        /// </summary>
        void UpdateMenu()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject obj = itemList[i];
                if (obj == null)
                {
                    return;
                }
                obj.SetActive(true);
                holyData data = holyDataList[i];
                SysHolyVo item = data.sysHoly;
                obj.name = data.id.ToString();
                UILabel labName = NGUITools.FindInChild<UILabel>(obj, "name");
                labName.text = item.name;
                UISprite icon = NGUITools.FindInChild<UISprite>(obj, "icon");
                // Unowned holies get a gray icon and quality 1 frames; owned ones use frames for
                // their own quality.
                icon.IsGray = !data.have;

                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = item.pic.ToString();
                if (data.have)
                {
                    NGUITools.FindInChild<UISprite>(obj, ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor((int)item.qlty);
                    NGUITools.FindInChild<UISprite>(obj, ItemContainer.IC_EFFECT_BACKGROUND).spriteName = UIUtils.getItemFrameNameByColor2((int)item.qlty);
                }
                else
                {
                    NGUITools.FindInChild<UISprite>(obj, ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(1);
                    NGUITools.FindInChild<UISprite>(obj, ItemContainer.IC_EFFECT_BACKGROUND).spriteName = UIUtils.getItemFrameNameByColor2(1);
                }

                UILabel lvl = NGUITools.FindInChild<UILabel>(obj, "lvl");

                GameObject SP = NGUITools.FindChild(obj, "hhhd");
                if (data.lvl > 0)
                {
                    lvl.text = "+" + data.lvl.ToString();
                }
                else
                {
                    lvl.text = string.Empty;
                }

                // Same next-level key as ChangeAtt. The row's marker also requires that row to
                // exist, the gold and level thresholds, and ownership.
                uint key = data.id * 10000 + data.lvl + 1;
                SysHolyCastVo info = BaseDataMgr.instance.GetDataById<SysHolyCastVo>(key);
                SP.SetActive(info != null && MeVo.instance.gold >= 2000000 && MeVo.instance.Level >= info.lvl && data.have && MeVo.instance.Level >= 150);
                GameObject equiped = obj.transform.Find("equiped").gameObject;
                // The equipped mark shows only when isOn is exactly 1.
                equiped.SetActive(data.isOn == 1);

                CurEquipHoly = data;
            }
        }

        /// <summary>
        /// Requests fresh data, then draws from the HalidomMode list already held. Setting the
        /// first row's toggle runs OnToggleTrumpChange for that row.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<HalidomControl>.Instance.GetInfo();
            UpdateList(Singleton<HalidomMode>.Instance.holylist);
            NGUITools.FindInChild<UIToggle>(itemList[0]).value = true;
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so the view receives HalidomMode notifications only
        /// while registered.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<HalidomMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<HalidomMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Codes 1 and 4 rebuild the list and redraw the current selection. Codes 2 and 3 only
        /// request data again. Code 6 copies HalidomMode.lvl into the selected entry, redraws, then
        /// requests data again.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<HalidomMode>.Instance)
            {
                // 圣物列表刷新
                if (code == 1)
                {
                    UpdateList(Singleton<HalidomMode>.Instance.holylist);
                    ChangeAtt(m_CurSelectHolyID);
                }
                // 2.3表示圣物、强化数据刷新
                if (code == 2 || code == 3)
                {
                    Singleton<HalidomControl>.Instance.GetInfo();
                }
                //激活圣物通知
                if (code == 4)
                {
                    UpdateList(Singleton<HalidomMode>.Instance.holylist);
                    ChangeAtt(m_CurSelectHolyID);
                }


                if (code == 6)
                {
                    // Writes into the shared holyData entry, so ChangeAtt and HolyAttr use the new
                    // level before the requested data arrives.
                    m_CurSelectHoly.lvl = Singleton<HalidomMode>.Instance.lvl;
                    ChangeAtt(m_CurSelectHolyID);
                    Singleton<HalidomControl>.Instance.GetInfo();
                }
            }
        }
        #endregion

        #region 加载圣物模型相关

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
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

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 325;
            }
        }

        #endregion

        // 更新圣物模型
        private void UpdateChapterMode()
        {
            // Disposes the old model first. holyDisplay is set by CreateHOLY's return value and
            // set again by LoadModelComplete.
            DestoryModel();
            HolyVo holyVo = new HolyVo();
            holyVo.ModelLoadCallBack = LoadModelComplete;
            holyVo.m_HolyId = (uint)m_CurSelectHolyID;
            holyDisplay = DisplayCreater.CreateHOLY(holyVo, false);
        }
        private void LoadModelComplete(BaseDisplay go)
        {
            // If the view's GameObject is gone by the time loading finishes, the model is disposed
            // and not attached.
            if (!gameObject)
            {
                go.Dispose();
                return;
            }
            holyDisplay = (HolyDisplay)go;
            // Parents the model under the container, 30 units up and at scale 200, on the NGUI
            // layer so the UI camera renders it, then turns it to direction 3.
            holyDisplay.GoBase.transform.parent = modelContianer.transform;
			holyDisplay.GoBase.transform.localPosition = new Vector3(0, 30, 0);
			holyDisplay.GoBase.transform.localScale = new Vector3(200, 200, 200);
			NGUITools.SetLayer (holyDisplay.GoBase, LayerMask.NameToLayer ("NGUI"));
			holyDisplay.GoBase.SetActive(true);
            holyDisplay.ChangeDire(3);
        }

        public void DestoryModel()
        {
            if (holyDisplay != null)
            {
                holyDisplay.Dispose();
                holyDisplay = null;
            }
        }
    }

    /// <summary>
    /// Per-holy state: have becomes true only from the server list, isOn equal to 1 marks the
    /// equipped holy, lvl is the cast level, and sysHoly is the config row.
    /// </summary>
    class holyData
    {
        public uint id;
        public byte isOn;
        public bool have = false;
        public ushort lvl;
        public SysHolyVo sysHoly;
    }
}
