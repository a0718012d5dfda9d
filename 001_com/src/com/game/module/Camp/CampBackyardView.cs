/*
 * Shows the player's backyard: the elves in the house appear as 3D models at configured positions,
 * a main countdown and per-boost countdowns tick down, and a panel lists four fixed boost goods.
 * On open the view sends list and info requests; the model answers later by raising dataUpdated
 * with a code, and DataUpdated routes each code to a refresh method. UpdateElfCampHouseInfoMsg
 * works out the exp rate and the main end time, then starts a repeating vp_Timer that calls
 * SetTimeValue about once a second until the countdown reaches zero or the view closes. Each
 * ElfShowItem owns the model for one slot and rebuilds it only when that slot's elf id changes.
 */
using UnityEngine;
using Com.Game.Module.Manager;
using System.Collections.Generic;
using com.game.manager;
using System;
using PCustomDataType;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using com.game.utils;
using Com.Game.Module.Elf;
using com.game.module.SystemData;
using com.game.data;
using Com.Game.Module.Role;
using Com.Game;

namespace Com.Game.Module.Camp
{
    class CampBackyardView : BaseView<CampBackyardView>
    {
        private UILabel lab_backyardName;
        private UILabel lab_exp;
        private UILabel lab_sliderTime;
        private UILabel lab_num;
        private UIWidgetContainer btn_exp;
        private UIWidgetContainer btn_touxiang;
        private Button btn_xuanyuan;
        private Button btn_add;

        private UISlider slider1;
        private UIScrollView scrollview;

        private List<GameObject> items;
        private List<ElfShowItem> elfShowItems;
        private GameObject ui;
        private GameObject pgoods;
        public GameObject ELFitems;


        private GameObject expshow;
        private UILabel lab_desc;
        private UIScrollView expScrollView;
        private UIGrid expGrid;
        private GameObject expItem;
        private Button btn_expClose;
        private UISlider slider2;
        private UILabel words;
        private UILabel slider2txt;
        private UISprite touxiangS;
        private UIScrollView itemsScroll;
        private UIGrid Grid;
        private GameObject item;
        private List<GameObject> pgoodsItems;
        private UIWidgetContainer mask;
       
        /// <summary>
        /// The four goods ids set both which goods appear in the panel and their row order.
        /// </summary>
        private List<uint> pgoodsID;
        /// <summary>
        /// Config rows are matched to prefab slots by index, so row i gives slot i its position,
        /// scale and rotation.
        /// </summary>
        private List<SysBackyardElfVo> backyardElfs;

        /// <summary>
        /// Starts at -1 so that the first once-a-second check in Update passes at once.
        /// </summary>
        private float lastUpdateDownCountTime;
        private List<UILabel> removeL;
        /// <summary>
        /// Absolute server timestamp at which the main countdown ends, taken from the time entry
        /// whose key is 0.
        /// </summary>
        int time;
        /// <summary>
        /// Denominator for both slider fractions: seconds left divided by this value.
        /// </summary>
        float Alltime;
        /// <summary>
        /// Base exp rate that every subtype-28 boost adds onto.
        /// </summary>
        uint jcXL;


        /// <summary>
        /// Maps each visible boost row's time label to that boost's absolute end timestamp;
        /// SetTimeValue reads and prunes it.
        /// </summary>
        private Dictionary<UILabel, int> GoodsTimes;

        public CampBackyardView()
        {
            pgoodsID = new List<uint>() { 100098, 100099, 100100, 100101 };
            backyardElfs = BaseDataMgr.instance.GetDataListByType<SysBackyardElfVo>();

            lastUpdateDownCountTime = -1f;
            removeL = new List<UILabel>();
            Alltime = 72000;
            jcXL = 5;

            GoodsTimes = new Dictionary<UILabel, int>();
        }
        public override string url
        {
            get
            {
                return "UI/CampBackyard/CampBackyardView.assetbundle"; ;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 339;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true; ;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        public void OpenView()
        {
            base.OpenView();
        }


        /// <summary>
        /// Finds every widget by path and wires its handlers. Both sprite lookups at the end use
        /// the same touxiang component, so the header icon and the panel icon end up with the same
        /// atlas and sprite.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("ui/topleft/btn_close").onClick = (GameObject o) =>
            {
                CloseView();
            };
            lab_backyardName = FindInChild<UILabel>("ui/topleft/btn_close/backyardName");
            lab_backyardName.text = string.Empty;
            lab_exp = FindInChild<UILabel>("ui/topright/exp");
            lab_exp.text = string.Empty;
            lab_exp.GetComponent<UIWidgetContainer>().onClick = (GameObject o) => 
            {
                expshow.SetActive(true);
            };



            lab_sliderTime = FindInChild<UILabel>("ui/bottomleft/slider/timetxt");
            lab_sliderTime.text = string.Empty;
            lab_num = FindInChild<UILabel>("ui/bottomleft/btn_choice/num");
            lab_num.text = string.Empty;
            btn_exp = FindInChild<UIWidgetContainer>("ui/bottomleft/expqipao");
            btn_exp.SetActive(false);
            btn_touxiang = FindInChild<UIWidgetContainer>("ui/bottomleft/touxiang");
            // The exp bubble and the portrait share one handler, which asks for the reward only
            // when stored exp is above zero.
            btn_exp.onClick = btn_touxiang.onClick = o =>
            {
                if (Singleton<CampBackyardMode>.Instance.ElfCampHouseInfoMsg.exp > 0)
                    Singleton<CampBackyardControl>.Instance.RequestElfCampHouseRewardMsg();
            };

            btn_xuanyuan = FindInChild<Button>("ui/bottomleft/btn_choice");
            btn_xuanyuan.onClick = o =>
            {
                // The choice view opens only if the elf store is not empty. The elf models are
                // hidden first; otherwise a message is shown.
                if (Singleton<ElfMode>.Instance.m_ElfStoreList.Count > 0)
                {
                    ELFitems.SetActive(false);
                    Singleton<CampElfChoiceView>.Instance.OpenView();
                }
                else
                    MessageManager.Show(LanguageManager.GetWord("CampBackyardView_900"));
            };

            btn_add = FindInChild<Button>("ui/bottomleft/btn_add");
            btn_add.onClick = OnPGoodsClick;

            slider1 = FindInChild<UISlider>("ui/bottomleft/slider");
            scrollview = FindInChild<UIScrollView>("ScrollView");

            ELFitems = FindChild("ScrollView/items");
            items = NGUITools.GetChildren(FindChild("ScrollView/items"));
            elfShowItems = new List<ElfShowItem>();
            // Runs once per prefab child and reads backyardElfs[i], so the config list needs at
            // least as many rows as there are children, and each pos needs three values.
            for (int i = 0; i < items.Count; i++)
            {
                items[i].transform.localPosition = new Vector3(backyardElfs[i].pos[0], backyardElfs[i].pos[1], backyardElfs[i].pos[2]);
                elfShowItems.Add(new ElfShowItem(items[i], backyardElfs[i]));
            }
            ui = FindChild("ui");
            expshow = FindChild("ui/topright/expshow");
            expshow.SetActive(false);
            lab_desc = FindInChild<UILabel>("ui/topright/expshow/desc");

            expScrollView = FindInChild<UIScrollView>("ui/topright/expshow/expScrollView");
            expGrid = FindInChild<UIGrid>("ui/topright/expshow/expScrollView/Grid");
            // Every grid reposition also resets the exp scroll view, so rows that were added or
            // hidden are laid out from the top again.
            expGrid.onReposition = expScrollView.ResetPosition;
            // The template row is named "0", so UpdateElfCampHouseInfoMsg finds it by name and
            // uses it as its first row.
            expItem = FindChild("ui/topright/expshow/expScrollView/Grid/0");
            btn_expClose = FindInChild<Button>("ui/topright/expshow/btnexpClose");
            btn_expClose.onClick = o =>
            {
                expshow.SetActive(false);
            };

            mask = FindInChild<UIWidgetContainer>("pgoods/mask");
            // The lambda reads pgoods only when clicked, so assigning pgoods on the next lines is
            // still in time.
            mask.onClick = o =>
            {
                pgoods.SetActive(false);
            };
            pgoods = FindChild("pgoods");
            pgoods.SetActive(false);
            slider2 = FindInChild<UISlider>("pgoods/info/slider");
            slider2txt = FindInChild<UILabel>("pgoods/info/slider/timetxt");
            slider2txt.text = string.Empty;
            words = FindInChild<UILabel>("pgoods/info/words");
            touxiangS = FindInChild<UISprite>("pgoods/info/touxiangcenter");

            itemsScroll = FindInChild<UIScrollView>("pgoods/items/itemsScroll");
            Grid = FindInChild<UIGrid>("pgoods/items/itemsScroll/Grid");
            // The goods template is hidden and stored as pgoodsItems[0], so the first goods id
            // reuses it, and only the later ids get cloned rows.
            item = FindChild("pgoods/items/itemsScroll/Grid/0");
            item.SetActive(false);
            pgoodsItems = new List<GameObject>();
            pgoodsItems.Add(item);

            UISprite ss = btn_touxiang.GetComponent<UISprite>();
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            touxiangS.atlas = atlas;
            ss.atlas = atlas;

            UISprite ss1 = btn_touxiang.GetComponent<UISprite>();
            string spriteName = "160013";
            touxiangS.spriteName = spriteName;
            ss1.spriteName = spriteName;



        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CampBackyardMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CampBackyardMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public void DataUpdated(object sender, int code)
        {
            // Senders are matched by reference against the two singletons. Codes other than those
            // tested here are ignored.
            if (sender == (object)Singleton<CampBackyardMode>.Instance)
            {
                if (code == Singleton<CampBackyardMode>.Instance.UPDATE_CODE_1)
                {
                    UpdateElfCampHouseList();
                }
                else if (code == Singleton<CampBackyardMode>.Instance.UPDATE_CODE_2)
                {
                    UpdateElfCampHouseInfoMsg();
                }
                else if (code == Singleton<CampBackyardMode>.Instance.UPDATE_CODE_4)
                {
                    for (int i = 0; i < elfShowItems.Count; i++)
                    {
                        // Slots whose model was never created, or was disposed, hold null and are
                        // skipped.
                        if (elfShowItems[i].elfNDisplay != null)
                            elfShowItems[i].elfNDisplay.PlayUIShow();
                    }
                }

            }
            else if (sender == (object)Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    // A goods change refreshes the counts through OnPGoodsClick, which also makes
                    // the goods panel visible.
                    OnPGoodsClick(null);
                }

            }

        }

        /// <summary>
        /// Both requests are only sent here; their results come back later through DataUpdated.
        /// After that, one row is filled for each fixed goods id, with existing rows reused before
        /// new ones are cloned.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<CampBackyardControl>.Instance.RequestElfCampHouseListMsg();
            Singleton<CampBackyardControl>.Instance.RequestElfCampHouseInfoMsg();

            lab_backyardName.text = MeVo.instance.Name + LanguageManager.GetWord("CampBackyardView_500");

            //先创建全部
            for (int i = 0; i < pgoodsID.Count; i++)
            {
                GameObject goodsItem = null;
                if (i < pgoodsItems.Count)
                {
                    goodsItem = pgoodsItems[i];
                }
                else
                {
                    goodsItem = NGUITools.AddChild(Grid.gameObject, item);
                    pgoodsItems.Add(goodsItem);
                }
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(goodsItem, "item")).initContainer();
                itemContainer.setGoods(pgoodsID[i], 0, true, 0);
                itemContainer.updateGoodsSprite();
                // The row is named after its goods id, and the use handler below reads the id back
                // from its button's parent name instead of capturing the loop index.
                goodsItem.name = pgoodsID[i].ToString();

                NGUITools.FindInChild<Button>(goodsItem, "btn_use").onClick = o =>
                {

                    // Goods cannot be used while the house holds no elves.
                    if (Singleton<CampBackyardMode>.Instance.elfCampHouseListMsg.Count == 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("CampBackyardView_1000"), MessageManager.ShowType.NORMAL);
                        return;
                    }

                    PGoods p = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(uint.Parse(o.transform.parent.name));
                    if (p != null && p.count > 0)
                        Singleton<GoodsControl>.Instance.UseGoods(p.id);
                };
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(pgoodsID[i]);
                // For subtype 27 the value is read as seconds and shown in minutes; for example
                // "3600" is shown as 60. Other goods show their other field. The parse throws if
                // value is not numeric.
                if (vo.subtype == 27)
                {
                    NGUITools.FindInChild<UILabel>(goodsItem, "att").text = string.Format(LanguageManager.GetWord("CampBackyardView_100"), (uint.Parse(vo.value) / 60));
                }
                else
                    NGUITools.FindInChild<UILabel>(goodsItem, "att").text = string.Format(LanguageManager.GetWord("CampBackyardView_200"), vo.other);

                goodsItem.SetActive(true);
            }
            Grid.Reposition();
            itemsScroll.ResetPosition();

        }

        /// <summary>
        /// Only restamps lastUpdateDownCountTime once a second while boosts are being timed; the
        /// labels themselves are refreshed by the vp_Timer calling SetTimeValue.
        /// </summary>
        public override void Update()
        {
            if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1 && GoodsTimes.Count > 0)
            {
                lastUpdateDownCountTime = Time.realtimeSinceStartup;
            }


        }
        protected override void HandleBeforeCloseView()
        {
            // Stops the repeating timer so SetTimeValue no longer writes to widgets after the view
            // closes.
            vp_Timer.CancelAll("SetTimeValue");
        }

        /// <summary>
        /// Slot i shows the elf id in the val of the i-th list entry. Slots past the end of the
        /// list are hidden and their models disposed. The count label always uses 6 as its total; 3
        /// entries show "3/6".
        /// </summary>
        void UpdateElfCampHouseList()
        {
            List<PKeyValue> list = Singleton<CampBackyardMode>.Instance.elfCampHouseListMsg;
            for (int i = 0; i < items.Count; i++)
            {
                if (list.Count > i)
                {
                    items[i].SetActive(true);
                    elfShowItems[i].SetChapterVo(list[i].val);
                }
                else
                {
                    items[i].SetActive(false);
                    elfShowItems[i].Destory();
                }
            }

            lab_num.text = list.Count + "/6";
        }

        /// <summary>
        /// The rate starts at jcXL and each timed boost of subtype 28 with a positive time adds its
        /// other value. With the base of 5 and boosts of 10 and 20 the rate is 35, and the
        /// description shows 30 extra. Boost rows are reused by their index name, and GoodsTimes is
        /// rebuilt from scratch so labels from an earlier message stop counting.
        /// </summary>
        void UpdateElfCampHouseInfoMsg()
        {
            ElfCampHouseInfoMsg_110_21 msg = Singleton<CampBackyardMode>.Instance.ElfCampHouseInfoMsg;

            btn_exp.SetActive(msg.exp != 0);
            uint exp = jcXL;
            int index = 0;
            GoodsTimes.Clear();
            foreach (var v in msg.time)
            {
                // If no entry has key 0, time keeps its earlier value and the countdown continues
                // from it.
                if (v.key == 0)
                    time = (int)v.val + ServerTime.Instance.Timestamp;
                else
                {
                    SysItemVo sys = BaseDataMgr.instance.GetDataById<SysItemVo>(v.key);
                    if (sys.subtype == 28 && v.val > 0)//加经验
                    {
                        exp += uint.Parse(sys.other);
                        GameObject obj = NGUITools.FindChild(expGrid.gameObject, index.ToString());
                        if (obj == null)
                        {
                            obj = NGUITools.AddChild(expGrid.gameObject, expItem);
                            obj.name = index.ToString();
                        }
                        index++;
                        ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "item")).initContainer();
                        itemContainer.setGoods(v.key, 0, true, 0);
                        itemContainer.updateGoodsSprite();

                        // Each entry is keyed by that row's time label, and its value is the end
                        // time as an absolute timestamp, so the countdown is the value minus the
                        // current server time. Two boosts with the same end time keep one entry each.
                        GoodsTimes[NGUITools.FindInChild<UILabel>(obj.gameObject, "time")] = (int)v.val + ServerTime.Instance.Timestamp;

                        UILabel lanel1 = NGUITools.FindInChild<UILabel>(obj.gameObject, "desc");
                        lanel1.text = string.Format(LanguageManager.GetWord("CampBackyardView_200"), sys.other);
                    }
                }

            }

            // Rows at or past index belong to boosts that are no longer present, so they are
            // hidden but kept for reuse.
            for (int i = 0; i < expGrid.transform.childCount; i++)
            {
                if (index <= i)
                    expGrid.transform.GetChild(i).gameObject.SetActive(false);
                else
                    expGrid.transform.GetChild(i).gameObject.SetActive(true);
            }
            expGrid.Reposition();


            // exp never drops below jcXL, because it only grows from it, so the unsigned
            // subtraction cannot wrap. When they are equal, the fallback word replaces the extra
            // rate.
            lab_desc.text = string.Format(LanguageManager.GetWord("CampBackyardView_600"), exp, jcXL, exp - jcXL > 0 ? (exp - jcXL) + "exp/m" : LanguageManager.GetWord("CampBackyardView_800"));
            // Called once so the labels are filled at once. Older timers for this method are
            // cancelled so only one repeats, and the new timer runs once for each second left.
            SetTimeValue();
            vp_Timer.CancelAll("SetTimeValue");
            vp_Timer.In(1f, SetTimeValue, time - ServerTime.Instance.Timestamp, 1f);

            lab_exp.text = exp.ToString() + "Exp/m";
        }

        /// <summary>
        /// Clamps the seconds left at zero and writes the same text to both countdown labels. The
        /// sliders show the fraction t / Alltime; with 36000 seconds left that is 0.5. The words
        /// label shows whole minutes, for example 125 seconds gives 2.
        /// </summary>
        void SetTimeValue()
        {
            int t = time - ServerTime.Instance.Timestamp;
            if (t < 0)
                t = 0;

            string time2 = TimeUtil.GetTimeHhmmss2(t);
            lab_sliderTime.text = string.Format(LanguageManager.GetWord("CampBackyardView_300"), time2);
            slider2txt.text = string.Format(LanguageManager.GetWord("CampBackyardView_300"), time2);

            if (t == 0)
                words.text = LanguageManager.GetWord("CampBackyardView_700");
            else
                words.text = string.Format(LanguageManager.GetWord("CampBackyardView_400"), t / 60);

            if (t == 0)
            {
                slider1.value = 0;
                slider2.value = 0;
            }
            else
            {
                slider1.value = t / Alltime;
                slider2.value = t / Alltime;
            }


            if (GoodsTimes.Count > 0)
            {
                removeL.Clear();
                foreach (var v in GoodsTimes)
                {
                    int timeA = v.Value - ServerTime.Instance.Timestamp;
                    // A boost label is only rewritten while its time left is zero or more, so a
                    // negative value leaves the last text in place.
                    if (v.Value - ServerTime.Instance.Timestamp >= 0)
                    {
                        v.Key.text = TimeUtil.GetTimeHhmmss(timeA);

                    }
                    //如果刷到了，移除
                    if (timeA == 0)
                    {
                        // Finished labels are collected first and removed after the loop, because
                        // removing from a Dictionary while enumerating it throws.
                        removeL.Add(v.Key);
                    }
                }
                for (int i = 0; i < removeL.Count; i++)
                {
                    // Each finished boost's row, the label's parent, is hidden. The grid is
                    // repositioned once, after the last removal.
                    removeL[i].transform.parent.gameObject.SetActive(false);
                    GoodsTimes.Remove(removeL[i]);
                    if (i == removeL.Count - 1)
                    {
                        expGrid.Reposition();
                    }
                }
            }

            if (t == 0)
            {
                // Once the main countdown hits zero the repeating timer is stopped, and the boost
                // labels stop updating with it.
                vp_Timer.CancelAll("SetTimeValue");
            }
        }

        /// <summary>
        /// Merges the owned goods of subtypes 27 and 28, then sets each fixed row's count to the
        /// matching stack's count, or 0 when none is owned. It expects HandleAfterOpenView to have
        /// made a row with an ItemContainer for every id.
        /// </summary>
        void OnPGoodsClick(GameObject obj)
        {
            List<PGoods> pgoodss = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Other, 27);
            pgoodss.AddRange(Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Other, 28));
            for (int i = 0; i < pgoodsID.Count; i++)
            {
                ItemContainer itemContainer = NGUITools.FindChild(pgoodsItems[i], "item").GetComponent<ItemContainer>();
                PGoods pp = pgoodss.Find(o => o.goodsId == pgoodsID[i]);
                if (pp != null)
                {
                    itemContainer.setItemCount(pp.count, true, false);
                    itemContainer.updateGoodsSprite();
                }
                else
                {
                    itemContainer.setItemCount(0, true, false);
                    itemContainer.updateGoodsSprite();
                }

            }
            pgoods.SetActive(true);
        }
    }


    /// <summary>
    /// Ties one prefab slot to its config row and keeps the elf model currently shown there.
    /// </summary>
    class ElfShowItem
    {
        private GameObject parent;
        public ElfNDisplay elfNDisplay;
        private SysBackyardElfVo backyard;
        private GameObject effect;

        public ElfShowItem(GameObject obj, SysBackyardElfVo backyard)
        {
            parent = obj;
            this.backyard = backyard;
        }

        /// <summary>
        /// Creation is asynchronous: the display is stored at once, but it is placed under the slot
        /// only when LoadModelComplete runs.
        /// </summary>
        public void SetChapterVo(uint id)
        {
            //不同就替换 ，相同不动
            if (elfNDisplay != null)
            {
                if (id == elfNDisplay.GetMeVoByType<ElfNVo>().m_ElfId)
                {
                    return;
                }
                else
                {
                    elfNDisplay.Dispose();
                    elfNDisplay = null;
                }
            }

            ElfNVo vo = new ElfNVo();
            vo.ModelLoadCallBack = LoadModelComplete;
            vo.m_ElfId = id;
            elfNDisplay = DisplayCreater.CreateElfN(vo, false, false, 10704);

        }

        /// <summary>
        /// If the slot object was destroyed before loading finished, Unity's null check fails and
        /// the new model is disposed. Otherwise it is placed at the slot's origin with the
        /// configured uniform scale and Euler rotation, takes the slot's layer, and plays its show
        /// animation.
        /// </summary>
        private void LoadModelComplete(BaseDisplay go)
        {

            if (!parent)
            {
                go.Dispose();
                return;
            }

            ElfNDisplay display = (ElfNDisplay)go;


            display.GoBase.transform.parent = parent.transform;
            display.GoBase.transform.localPosition = new Vector3(0, 0, 0);
            display.GoBase.transform.localScale = new Vector3(backyard.size, backyard.size, backyard.size);
            display.GoBase.transform.localRotation = Quaternion.Euler(new Vector3(backyard.angle[0], backyard.angle[1], backyard.angle[2]));
            NGUITools.SetLayer(display.GoBase, parent.layer);

            display.GoBase.SetActive(true);
            display.PlayUIShow();


        }

        /// <summary>
        /// Setting the field to null after disposal makes any later call, and the null checks in
        /// DataUpdated, skip this slot.
        /// </summary>
        public void Destory()
        {
            if (elfNDisplay != null)
            {
                elfNDisplay.Dispose();
                elfNDisplay = null;
            }
        }


        /// <summary>
        /// Drops the effect if the slot is gone, otherwise replaces any earlier effect. The new one
        /// goes on the TopUI layer under the slot at a scale of 150 and starts inactive.
        /// </summary>
        private void OpenEffectCreatedCallback(GameObject go)
        {

            if (!parent)
            {
                GameObject.Destroy(go);
                return;
            }

            if (effect != null)
                GameObject.Destroy(effect);
            effect = go;

            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
            go.transform.parent = parent.transform;

            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(150, 150, 150);


            go.SetActive(false);
        }
    }


}
