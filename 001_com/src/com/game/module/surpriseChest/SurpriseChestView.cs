/*
 * Runs the surprise chest window: four chest slots keyed 0 to 3, a bag grid of chest items and a
 * log list, all read from the SurpriseChestMode singleton. On open it copies the mode's chestDic
 * into its own dictionary. Placing a chest from the bag, or removing it again, changes only that
 * copy until a mode call such as UseChest, OpenBox or GetReward is made. UpdateItems sets each
 * slot's look and button from isOpen, goodsId and time, and Update ticks the countdowns once a
 * second. Handler rebuilds the copy when the mode raises dataUpdated.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Goods;
using XLua;
using com.game.consts;
using com.game.sound;
using PCustomDataType;

namespace com.game.module.surpriseChest
{
    [Hotfix]
    public class SurpriseChestView : test.BaseView<SurpriseChestView>
    {
        private GameObject none;

        private Button btn_rule;
        private Button btn_close;
        /// <summary>
        /// Slot widgets under grid_chest are found by paths that start with the slot index, such as
        /// "2/price" or "2/time/time" for slot 2. grid_bag children are named by their index.
        /// </summary>
        private UIGrid grid_bag;
        private UIGrid grid_chest;
        private UIGrid grid_log;

        private UILabel lab_log;
        /// <summary>
        /// Hidden template row named "0". UpdateLog reuses it for the first entry and clones it for
        /// later ones.
        /// </summary>
        private UILabel log;
        /// <summary>
        /// Scratch reference to the slot item container last set up in UpdateItems.
        /// </summary>
        ItemContainer item;

        private UILabel lab_time;
        private UILabel lab_price;
        private UILabel lab_timetips;
        private UILabel lab_itemname;

        /// <summary>
        /// Scratch references that are reassigned for every slot, so click handlers capture
        /// per-slot locals such as pos and price instead of these fields.
        /// </summary>
        private Button btn, btn_remove;
        private List<PGoods> listGoods = new List<PGoods>();
        /// <summary>
        /// Maps a chest goods id to its bag container, so a slot's remove button can give the chest
        /// back to the right bag cell.
        /// </summary>
        private Dictionary<uint, ItemContainer> bagDic = new Dictionary<uint, ItemContainer>();
        /// <summary>
        /// Starts as the mode's own chestDic. HandleAfterOpenView and Handler replace it with a
        /// copy, so entries assigned afterwards do not reach the mode's dictionary. Every loop here
        /// indexes keys 0 to 3 directly, so all four must exist.
        /// </summary>
        private Dictionary<int, PSurpriseChest> dic = test.Singleton<SurpriseChestMode>.Instance.chestDic;

        /// <summary>
        /// Countdown labels, where the list index equals the slot index. Update writes through
        /// them.
        /// </summary>
        private List<UILabel> timeList = new List<UILabel>();
        private List<PSurpriseChestLog> logList = new List<PSurpriseChestLog>();

        /// <summary>
        /// Earliest Time.time at which the collect button reacts again.
        /// </summary>
        private float m_time;
        public enum state
        {
            canOpen,
            canFinish,
            finished,
            locked
        }

        public override string url
        {
            get
            {
                return "UI/SurpriseChest/SurpriseChestView.assetbundle";
            }
        }

        public override test.ViewLayer layerType
        {
            get
            {
                return test.ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("close");
            // UpdateHhhd is asked of the mode before the view closes.
            btn_close.onClick = delegate (GameObject o)
            {
                com.game.module.test.Singleton<SurpriseChestMode>.Instance.UpdateHhhd();
                CloseView();
            };
            btn_rule = FindInChild<Button>("rule");
            btn_rule.onClick = delegate (GameObject o)
            {
                RulesView.instance.ShowWindow(317);
            };
            grid_bag = FindInChild<UIGrid>("bagGrid");
            grid_chest = FindInChild<UIGrid>("itemGrid");
            grid_log = FindInChild<UIGrid>("scrollView/grid");
            log = FindInChild<UILabel>("scrollView/grid/0");
            // The template stays hidden so it only shows when UpdateLog turns it on as the first
            // entry.
            NGUITools.SetActive(log, false);


            SysItemVo sysvo;

            // Reads dic[i] for slots 0 to 3 and adds one countdown label per slot in slot order,
            // which Update's index lookup relies on.
            for (int i = 0; i < 4; i++)
            {
                lab_time = grid_chest.FindInChild<UILabel>(string.Format("{0}/time/time", i));
                timeList.Add(lab_time);

                sysvo = BaseDataMgr.instance.GetDataById<SysItemVo>(dic[i].goodsId);
                if (sysvo != null)
                {
                    lab_itemname = grid_chest.FindInChild<UILabel>(string.Format("{0}/item/time", i));
                    lab_itemname.text = sysvo.name;
                    // Colour index is sysvo.color - 1, so color 1 takes the first entry of
                    // ColorUtils.colors.
                    lab_itemname.color = ColorUtils.colors[sysvo.color - 1];
                }
            }
        }

        /// <summary>
        /// Fills the log list from the mode's logList, one label per entry, formatted from each
        /// entry's name and min. With no entries the "none" object is shown.
        /// </summary>
        private void UpdateLog()
        {
            logList = test.Singleton<SurpriseChestMode>.Instance.logList;
            if (logList.Count <= 0)
            {
				none = FindChild("bg/bgLeft3/none");
				none.SetActive(true);
			}

            for (int i = 0; i < logList.Count; i++)
            {
                // Rows are found by their index name. Row "0" is the template itself, and rows
                // that do not exist yet are cloned from it, so repeated calls reuse earlier rows.
                GameObject child = NGUITools.FindChild(grid_log.gameObject, i.ToString());
                if (child == null)
                {
                    child = NGUITools.AddChild(grid_log.gameObject, log.gameObject);
                    child.name = i.ToString();
                }
                child.SetActive(true);
                child.GetComponent<UILabel>().text = string.Format(LanguageManager.GetWord("SurpriseChestView_500"), logList[i].name, logList[i].min);
            }
            grid_log.Reposition();
        }


        /// <summary>
        /// Sets every slot from its data. The checks run in a fixed order: locked (isOpen 0), empty
        /// (goodsId 0), counting down (time between 0 and 900000), finished (time 0), and otherwise
        /// a chest placed here but not yet started. Each branch sets its own labels, button text
        /// and click handler, so the order decides which state wins.
        /// </summary>
        private void UpdateItems()
        {
            if (dic.Count == 0)
            {
                return;
            }
            for (int i = 0; i < 4; i++)
            {
                // Locked slot: shows the lock, the unlock price and an open button.
                if (dic[i].isOpen == 0)
                {
                    lab_itemname = grid_chest.FindInChild<UILabel>(string.Format("{0}/item/time", i));
                    lab_itemname.text = LanguageManager.GetWord("SurpriseChestView_1300");

                    grid_chest.FindChild(string.Format("{0}/time", i)).SetActive(false);

                    grid_chest.FindInChild<UILabel>(string.Format("{0}/Label", i)).text = LanguageManager.GetWord("SurpriseChestView_1500");

                    grid_chest.FindChild(string.Format("{0}/suo", i)).SetActive(true);
                    grid_chest.FindChild(string.Format("{0}/remove", i)).SetActive(false);
                    grid_chest.FindChild(string.Format("{0}/price", i)).SetActive(true);

                    // The price row id is 4761 plus the slot index, so slot 0 reads 4761 and slot
                    // 3 reads 4764. The price is the first diam entry.
                    SysPriceVo res = BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)(4761 + i));
                    uint price = res.diam[0];
                    lab_price = grid_chest.FindInChild<UILabel>(string.Format("{0}/price", i));
                    NGUITools.SetActive(lab_price, true);
                    lab_price.text = price.ToString();
                    btn = grid_chest.FindInChild<Button>(string.Format("{0}/btn", i));
                    btn.SetActive(true);
                    btn.label.text = LanguageManager.GetWord("SurpriseChestView_400");
                    NGUITools.FindChild(btn.gameObject, "hhhd").SetActive(false);
                    UISprite spr_zuan = NGUITools.FindInChild<UISprite>(grid_chest.FindChild(string.Format("{0}/price", i)), "zuan");
                    // Copied per iteration so each handler opens its own slot instead of the final
                    // loop value.
                    byte pos = (byte)i;
                    // money 1 shows the "icon_ls_1" icon and confirm text 1100. Any other value
                    // shows "icon_bz_1" with text 1200, and its confirm callback switches the icon
                    // to "icon_ls_1" before OpenBox.
                    if (res.money == 1)
                    {
                        spr_zuan.spriteName = "icon_ls_1";
                        btn.onClick = delegate (GameObject o)
                        {
                            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("SurpriseChestView_1100"), price), "OpenBox", () =>
                            {
                                test.Singleton<SurpriseChestMode>.Instance.OpenBox(pos);
                            });
                        };
                    }
                    else
                    {
                        spr_zuan.spriteName = "icon_bz_1";
                        btn.onClick = delegate (GameObject o)
                        {
                            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("SurpriseChestView_1200"), price), "OpenBox", () =>
                            {
                                spr_zuan.spriteName = "icon_ls_1";
                                test.Singleton<SurpriseChestMode>.Instance.OpenBox(pos);
                            });
                        };
                    }
                }
                else

                if (dic[i].goodsId == 0)
                {
                    // Open but empty slot. It is also reached after the remove button sets goodsId
                    // to 0. All controls are hidden and the item cell is cleared.
                    grid_chest.FindInChild<UILabel>(string.Format("{0}/Label", i)).text = LanguageManager.GetWord("SurpriseChestView_1600");

                    lab_itemname = grid_chest.FindInChild<UILabel>(string.Format("{0}/item/time", i));
                    lab_itemname.text = LanguageManager.GetWord("SurpriseChestView_1400");
                    lab_itemname.color = ColorConst.WHITE_COLOR;
                    grid_chest.FindChild(string.Format("{0}/remove", i)).SetActive(false);
                    grid_chest.FindChild(string.Format("{0}/suo", i)).SetActive(false);
                    grid_chest.FindChild(string.Format("{0}/time", i)).SetActive(false);
                    grid_chest.FindChild(string.Format("{0}/price", i)).SetActive(false);
                    grid_chest.FindInChild<Button>(string.Format("{0}/btn", i)).SetActive(false);

                    item = NGUITools.AddMissingComponent<ItemContainer>(grid_chest.FindChild(string.Format("{0}/item", i))).initContainer();
                    item.Clear();
                }
                else

                if (dic[i].time > 0 && dic[i].time < 900000)
                {
                    // Counting-down slot: shows the remaining time and a speed-up button whose
                    // cost is derived from the time left.
                    grid_chest.FindInChild<UILabel>(string.Format("{0}/Label", i)).text = string.Empty;

                    grid_chest.FindChild(string.Format("{0}/time", i)).SetActive(true);
                    grid_chest.FindChild(string.Format("{0}/remove", i)).SetActive(false);

                    item = NGUITools.AddMissingComponent<ItemContainer>(grid_chest.FindChild(string.Format("{0}/item", i))).initContainer();
                    item.setGoods(dic[i].goodsId, 0, true);
                    item.updateGoodsSprite();

                    lab_time = grid_chest.FindInChild<UILabel>(string.Format("{0}/time/time", i));
                    lab_time.text = TimeUtil.GetTimeHhmmss((int)dic[i].time);
                    lab_price = grid_chest.FindInChild<UILabel>(string.Format("{0}/price", i));
                    NGUITools.SetActive(lab_price, true);
                    // Cost is one unit per started 600 time units. Time drops by one each second
                    // in Update, so 1500 left gives ceil(2.5) = 3.
                    lab_price.text = Mathf.Ceil((float)dic[i].time / 600f).ToString();
                    btn = grid_chest.FindInChild<Button>(string.Format("{0}/btn", i));
                    btn.isEnabled = true;
                    btn.label.text = LanguageManager.GetWord("SurpriseChestView_200");
                    NGUITools.FindChild(btn.gameObject, "hhhd").SetActive(false);
                    byte pos = (byte)i;
                    // Slot 0 cannot be sped up: its button is disabled, its price hidden and its
                    // text set to 300.
                    if (i == 0)
                    {
                        btn.isEnabled = false;
                        NGUITools.SetActive(lab_price, false);
                        btn.label.text = LanguageManager.GetWord("SurpriseChestView_300");
                    }
                    btn.onClick = delegate (GameObject o)
                    {
                        // Slot 0 still gets this handler, so the pos check keeps it from asking
                        // for a reward. The confirm text recomputes the cost from the current
                        // time, not the value shown when the slot was drawn.
                        if (pos != 0)
                        {
                            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("SurpriseChestView_1000"), Mathf.Ceil((float)dic[pos].time / 600f)), "OpenBox", () =>
                            {
                                test.Singleton<SurpriseChestMode>.Instance.GetReward(pos, 1);
                            });
                        }
                    };
                }
                else
                if (dic[i].time == 0)
                {
                    // Finished slot (time 0): hides the price, shows the "hhhd" marker and turns
                    // the button into a collect button.
                    grid_chest.FindInChild<UILabel>(string.Format("{0}/Label", i)).text = string.Empty;

                    grid_chest.FindChild(string.Format("{0}/time", i)).SetActive(true);
                    grid_chest.FindChild(string.Format("{0}/remove", i)).SetActive(false);

                    item = NGUITools.AddMissingComponent<ItemContainer>(grid_chest.FindChild(string.Format("{0}/item", i))).initContainer();
                    item.setGoods(dic[i].goodsId, 0, true);
                    item.updateGoodsSprite();
                    lab_timetips = grid_chest.FindInChild<UILabel>(string.Format("{0}/time/timetxt/txt", i));
                    NGUITools.SetActive(lab_timetips, false);
                    lab_time = grid_chest.FindInChild<UILabel>(string.Format("{0}/time/time", i));
                    lab_time.text = LanguageManager.GetWord("SurpriseChestView_700");

                    lab_price = grid_chest.FindInChild<UILabel>(string.Format("{0}/price", i));
                    NGUITools.SetActive(lab_price, false);

                    btn = grid_chest.FindInChild<Button>(string.Format("{0}/btn", i));
                    btn.SetActive(true);
                    btn.label.text = LanguageManager.GetWord("SurpriseChestView_300");
                    NGUITools.FindChild(btn.gameObject, "hhhd").SetActive(true);
                    byte pos = (byte)i;
                    btn.onClick = delegate (GameObject o)
                    {
                        // Accepts at most one GetReward call per second of game time. The tip
                        // label is shown when the request is made.
                        if (Time.time > m_time)
                        {
                            m_time = Time.time + 1;

                            NGUITools.SetActive(lab_timetips, true);

                            test.Singleton<SurpriseChestMode>.Instance.GetReward(pos, 0);
                        }
                    };
                }
                else
                {
                    // Any other time, such as the 999999 set when a chest is placed from the bag,
                    // is treated as placed but not started. The slot shows the chest's duration, a
                    // remove button and a start button.
                    SysItemVo sysvo = BaseDataMgr.instance.GetDataById<SysItemVo>(dic[i].goodsId);
                    lab_itemname = grid_chest.FindInChild<UILabel>(string.Format("{0}/item/time", i));
                    lab_itemname.text = sysvo.name;
                    lab_itemname.color = ColorUtils.colors[sysvo.color - 1];

                    grid_chest.FindInChild<UILabel>(string.Format("{0}/Label", i)).text = string.Empty;
                    grid_chest.FindChild(string.Format("{0}/time", i)).SetActive(true);
                    NGUITools.SetActive(grid_chest.FindInChild<UILabel>(string.Format("{0}/price", i)), false);

                    btn_remove = grid_chest.FindInChild<Button>(string.Format("{0}/remove", i));
                    btn_remove.SetActive(true);

                    byte po = (byte)i;
                    btn_remove.onClick = delegate (GameObject o)
                    {
                        // Puts the chest back into its bag cell by adding one to the count.
                        // Setting goodsId to 0 on the slot's object then makes the redraw show the
                        // slot as empty.
                        ItemContainer item1 = bagDic[dic[po].goodsId];
                        item1.setItemCount(item1.itemCount() + 1, false, true);
                        item1.updateGoodsSprite();
                        dic[po].goodsId = 0;

                        UpdateItems();
                    };

                    item = NGUITools.AddMissingComponent<ItemContainer>(grid_chest.FindChild(string.Format("{0}/item", i))).initContainer();
                    item.setGoods(dic[i].goodsId, 0, true);
                    item.updateGoodsSprite();

                    lab_timetips = grid_chest.FindInChild<UILabel>(string.Format("{0}/time/timetxt/txt", i));
                    NGUITools.SetActive(lab_timetips, true);
                    lab_timetips.text = LanguageManager.GetWord("SurpriseChestView_800");
                    lab_time = grid_chest.FindInChild<UILabel>(string.Format("{0}/time/time", i));
                    // Duration is the item's value field divided by 3600, so "5400" shows 1.5
                    // followed by the unit word 1700.
                    lab_time.text = (int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(dic[i].goodsId).value) / 3600f).ToString() + LanguageManager.GetWord("SurpriseChestView_1700");

                    btn = grid_chest.FindInChild<Button>(string.Format("{0}/btn", i));
                    btn.SetActive(true);
                    NGUITools.FindChild(btn.gameObject, "hhhd").SetActive(false);
                    byte pos = (byte)i;
                    btn.onClick = delegate (GameObject o)
                    {
                        // The chest id is read from dic when the click happens, not when the slot
                        // is drawn.
                        test.Singleton<SurpriseChestMode>.Instance.UseChest(pos, dic[pos].goodsId);
                    };
                }
            }
        }

        /// <summary>
        /// Time.time of the last countdown tick.
        /// </summary>
        private float prevTime;

        /// <summary>
        /// Ticks once per second of Time.time. Each counting-down slot loses one unit and its label
        /// is rewritten.
        /// </summary>
        public override void Update()
        {
            float time = Time.time;
            if (time - prevTime >= 1 && dic.Count > 0)
            {
                prevTime = time;
                for (int i = 0; i < 4; i++)
                {
                    // Counts only while time is above 1, so it stops at 1. The finished state
                    // (time 0) needs data from the mode through Handler.
                    if (dic[i].time > 1 && dic[i].time < 900000)
                    {
                        dic[i].time--;
                        timeList[i].text = TimeUtil.GetTimeHhmmss((int)dic[i].time);
                    }
                }
            }
        }


        /// <summary>
        /// Lays out one bag cell per grid child and gives each a click handler that places that
        /// chest into a free slot.
        /// </summary>
        private void UpdateBag()
        {
            if (dic.Count == 0)
            {
                return;
            }
            // Cell i always shows goods id 400000 + i, so with three children the ids are 400000,
            // 400001 and 400002.
            for (uint i = 0; i < grid_bag.transform.childCount; i++)
            {
                uint count = 0;
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(grid_bag.FindChild(i.ToString())).initContainer();
                item.setGoods(400000 + i, 0, true);
                item.SetBind(0);
                item.isCanShowTips = false;

                // Stacks with the same id are summed. Two stacks of 400001 with counts 2 and 3
                // show 5.
                for (int j = 0; j < listGoods.Count; j++)
                {
                    if (listGoods[j].goodsId == 400000 + i)
                    {
                        count += listGoods[j].count;
                    }
                }
                item.setItemCount(count, false, true);
                item.updateGoodsSprite();
                // An earlier entry for the id is replaced so remove handlers reach the current
                // container.
                if (bagDic.Keys.Contains(item.GoodsId))
                {
                    bagDic.Remove(item.GoodsId);
                }
                bagDic.Add(item.GoodsId, item);

                // Each iteration declares its own item, so every handler works on its own cell.
                item.onClick = delegate (GameObject o)
                {
                    // With none left, the view for getting the item opens instead.
                    if (item.itemCount() <= 0)
                    {
                        test.Singleton<GoodsGuideToGetView>.Instance.OpenTheView(item.GoodsId);
                        return;
                    }
                    PSurpriseChest psc = new PSurpriseChest();
                    psc.goodsId = item.GoodsId;
                    psc.isOpen = 1;
                    psc.time = 999999;
                    // Slot 0 is never chosen. Slot 1 is taken whenever it is empty, without
                    // checking isOpen, while slots 2 and 3 must also be open. If no slot
                    // qualifies, message 900 is shown and nothing changes.
                    if (dic[1].goodsId == 0)
                    {
                        psc.pos = 1;
                    }
                    else if (dic[2].goodsId == 0 && dic[2].isOpen == 1)
                    {
                        psc.pos = 2;
                    }
                    else if (dic[3].goodsId == 0 && dic[3].isOpen == 1)
                    {
                        psc.pos = 3;
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("SurpriseChestView_900"));
                        return;
                    }
                    // The placement is local only until UseChest is sent from the slot's button;
                    // its time 999999 marks it for the branch that shows that button.
                    dic[psc.pos] = psc;
                    UpdateItems();
                    // The bag count drops by one only after the slot is filled. The count lives
                    // only in this cell until UpdateBag recounts from listGoods.
                    item.setItemCount(item.itemCount() - 1, false, true);
                    item.updateGoodsSprite();
                };
            }
        }

        private void UpdateBag1()
        {
            if (dic.Count == 0)
            {
                return;
            }
            for (int i = 0; i < listGoods.Count; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(grid_bag.FindChild(i.ToString())).initContainer();
                item.setGoods(listGoods[i].goodsId, 0, true);
                item.setItemCount(listGoods[i].count, true, false);
                item.SetBind(listGoods[i].bind);
                item.updateGoodsSprite();
                if (bagDic.Keys.Contains(item.GoodsId))
                {
                    bagDic.Remove(item.GoodsId);
                }
                bagDic.Add(item.GoodsId, item);

                item.onClick = delegate (GameObject o)
                {
                    if (item.itemCount() <= 0)
                    {
                        return;
                    }
                    PSurpriseChest psc = new PSurpriseChest();
                    psc.goodsId = item.GoodsId;
                    psc.isOpen = 1;
                    psc.time = 999999;
                    if (dic[1].goodsId == 0)
                    {
                        psc.pos = 1;
                    }
                    else if (dic[2].goodsId == 0 && dic[2].isOpen == 1)
                    {
                        psc.pos = 2;
                    }
                    else if (dic[3].goodsId == 0 && dic[3].isOpen == 1)
                    {
                        psc.pos = 3;
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("SurpriseChestView_900"));
                        return;
                    }
                    dic[psc.pos] = psc;

                    UpdateItems();
                    item.setItemCount(item.itemCount() - 1, true, false);
                };
            }
        }

        /// <summary>
        /// Placements kept across a code 1 refresh in Handler.
        /// </summary>
        private List<PSurpriseChest> list;

        /// <summary>
        /// Takes a fresh copy of chestDic and the mode's bag list, then draws slots, bag and log in
        /// that order.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            dic = new Dictionary<int, PSurpriseChest>(test.Singleton<SurpriseChestMode>.Instance.chestDic);
            listGoods = test.Singleton<SurpriseChestMode>.Instance.chestBagDic;
            UpdateItems();
            UpdateBag();
            UpdateLog();
            // The guide runs only on the first open, because the local flag is set before it
            // starts.
            if (!LocalVarManager.GetBool("GUIDE_SURPRISECHEST"))
            {
                LocalVarManager.SetBool("GUIDE_SURPRISECHEST", true);
				// Starts the guide script after a short timer instead of within this call.
				vp_Timer.In(0.01f, delegate ()
				{
                    com.game.module.Guide.GuideScriptManager.Instance.BeginScript(4001);
                });
            }
        }

        /// <summary>
        /// Paired with CancelUpdateHandler so Handler is added and removed on the same event.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            test.Singleton<SurpriseChestMode>.Instance.dataUpdated += Handler;
        }

        public override void CancelUpdateHandler()
        {
            test.Singleton<SurpriseChestMode>.Instance.dataUpdated -= Handler;
        }

        /// <summary>
        /// Reacts to mode updates by code. Code 1 refreshes the slots but keeps local placements.
        /// Code 2 refreshes both slots and bag. Code 3 does nothing.
        /// </summary>
        private void Handler(object sender, int code)
        {
            if (code == 1)
            {

                if (dic != null)
                {
                    // Keeps placements made here (time 999999) whose slot is still empty in the
                    // mode's data, since they have not been sent with UseChest yet.
                    list = dic.Values.Where(i => i.time == 999999 && test.Singleton<SurpriseChestMode>.Instance.chestDic[i.pos].goodsId == 0).ToList();
                }
                dic = new Dictionary<int, PSurpriseChest>(test.Singleton<SurpriseChestMode>.Instance.chestDic);
                // Placements are written back over the fresh copy, so a slot the mode has since
                // filled keeps the mode's data.
                foreach (var item in list)
                {
                    dic[item.pos] = item;
                }
                UpdateItems();
            }
            if (code == 2)
            {
                // Here no placements are kept, and UpdateBag recounts every cell from listGoods,
                // which also resets counts lowered by local placements.
                dic = new Dictionary<int, PSurpriseChest>(test.Singleton<SurpriseChestMode>.Instance.chestDic);
                UpdateItems();
                UpdateBag();
            }
            if (code == 3)
            {
            }
        }

        /// <summary>
        /// Empties the slot copy, the bag list and the id-to-cell map when the view closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            dic.Clear();
            listGoods.Clear();
            bagDic.Clear();
        }

        
    }
}
