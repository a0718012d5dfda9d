/*
 * Shows the entry panel for a mystery instance opened from a server NPC. OpenView(display) looks
 * up the NPC's config record to get the target map and boss, keeps the NPC's instance id, and
 * records the current and maximum entrants before opening. On open, it prints the entrant count
 * and fills up to 12 cells with the boss's normal drops, sorted by colour. When the NPC matches
 * the digger model's myNpcId, it runs a 10 second countdown that closes the panel and calls
 * AutoNext. Map-mode updates with code 1213 for this NPC refresh the count, and the join button
 * changes scene to the instance map.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module.map;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.consts;
using Com.Game.Module.Manager;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.WaBao
{
    internal class MysticalFBView : BaseView<MysticalFBView>
    {
        private UILabel currentLbl;
        private UILabel downTime;
        private UIGrid grid;
        private UIScrollView scrollView;
        private List<ItemContainer> goodsList;
        private GameObject item;
        private Button btn_join;

        /// <summary>
        /// Holds the NPC display's instance id cut to uint, not the config id; it is compared with
        /// myNpcId and with update payloads, and it is passed to changeScene.
        /// </summary>
        private uint NpcId;
        private uint mapId;
        private uint bossId;
        private uint pepole_max;
        public uint pepole_curEnterNum;

        public MysticalFBView()
        {
            goodsList = new List<ItemContainer>();
        }

        public override string url
        {
            get { return "UI/Wabao/MysticalFBView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            FindInChild<UILabel>("title_2").text = string.Format("[ffffff]{0}[-]", LanguageManager.GetWord("MysticalFBView_100"));
            FindInChild<UILabel>("desc").text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("MysticalFBView_200"));

            downTime = FindInChild<UILabel>("downTime");

            currentLbl = FindInChild<UILabel>("pepoleNum");

            btn_join = FindInChild<Button>("btn_join");
            btn_join.onClick = onClickJoin;

            grid = FindInChild<UIGrid>("content/grid");
            scrollView = FindInChild<UIScrollView>("content");

            item = FindChild("content/grid/item1");
            item.name = "0000";
            ItemContainer bgx = NGUITools.AddMissingComponent<ItemContainer>(item);
            bgx.initContainer();
            item.SetActive(false);

            // Clearing first keeps goodsList at exactly the 12 cells created below.
            goodsList.Clear();
            for (int i = 0; i < 12; i++)
            {
                var o = NGUITools.AddChild(grid.gameObject, item);
                o.transform.localScale = new Vector3(1f, 1f, 1f);
                o.name = string.Format("{0:D4}", goodsList.Count);
                var tppi = NGUITools.AddMissingComponent<ItemContainer>(o);

                tppi = o.GetComponent<ItemContainer>();

                goodsList.Add(tppi);
                o.SetActive(true);
            }

            grid.Reposition();
            scrollView.ResetPosition();
        }

        protected override void HandleAfterOpenView()
        {
            updateEnterNum(pepole_curEnterNum);

            updateItemIcon();
            // Only the matching NPC gets the countdown; down is reset to 10 here, and Update does
            // the ticking under the same condition.
            if (NpcId == Singleton<DiggerModle>.Instance.myNpcId)
            {
                down = 10;
                NGUITools.SetActive(downTime, true);
                downTime.text = "[9d7354]" + string.Format(LanguageManager.GetWord("MysticalFBView_400"), down);
            }
            else
            {
                NGUITools.SetActive(downTime, false);
            }
        }

        /// <summary>
        /// Expects a ServerNpcDisplay; the NPC's config id selects the SysmysteryVo record, which
        /// supplies mapId and bossId.
        /// </summary>
        public void OpenView(BaseDisplay display)
        {
            ServerNpcDisplay npc = display as ServerNpcDisplay;
            uint ID = npc.GetMeVoByType<NpcVo>().NpcId;
            ulong instanceId = display.GetVo().Id;

            SysmysteryVo mysteryData = BaseDataMgr.instance.GetDataById<SysmysteryVo>(ID);
            mapId = mysteryData.map;
            // Stores the instance id, truncated from ulong to uint.
            NpcId = (uint)instanceId;
            bossId = mysteryData.boss_id;
            pepole_curEnterNum = npc.GetMeVoByType <NpcVo>().currEnterNum;
            pepole_max = npc.GetMeVoByType<NpcVo>().enterNumMax;

            OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }

        private void DataHandlerParm(object sender, int code, object param)
        {
            uint[] param2 = param as uint[];
            // The code is tested first, so the payload is read as a uint[] of NPC instance id and
            // entrant count only for code 1213.
            if (code == 1213 && NpcId == param2[0])
            {
                updateEnterNum(param2[1]);
            }
        }

        private void updateEnterNum(uint curEnterNum)
        {
            string word = string.Format(LanguageManager.GetWord("MysticalFBView_300"), curEnterNum, pepole_max);
            currentLbl.text = string.Format("[9d7354]{0}[-]", word);
        }

        /// <summary>
        /// Time.time of the last countdown tick.
        /// </summary>
        private float time = Time.time;
        /// <summary>
        /// Seconds left; each tick lowers it by one, and the view closes when it reaches 0.
        /// </summary>
        private int down = 10;
        public override void Update()
        {
            // Ticks when at least a second has passed since the last tick, and only for the
            // matching NPC.
            if (Time.time - time >= 1 && NpcId == Singleton<DiggerModle>.Instance.myNpcId)
            {
                time = Time.time;
                down--;

                downTime.text = "[9d7354]" + string.Format(LanguageManager.GetWord("MysticalFBView_400"), down);
                if (down == 0)
                {
                    // Closes first, then asks the model to move on.
                    CloseView();
                    Singleton<DiggerModle>.Instance.AutoNext();
                }
            }
        }

        private void updateItemIcon()
        {
            SysMonsterVo a = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossId);
            string[] bylist = StringUtils.GetValueListFromString3(a.goods_normal);
            int[][] arrayListForItem;
            // If goods_normal has three or more parts, they are per-job drop lists picked by the
            // player's job minus one; otherwise the first part applies to every job.
            if (bylist.Length >= 3)
            {
                arrayListForItem = StringUtils.GetArrayStringToInt2(bylist[MeVo.instance.job - 1]); //取职业
            }
            else
            {
                arrayListForItem = StringUtils.GetArrayStringToInt2(bylist[0]);
            }
            var list = getList(arrayListForItem);
            list.Sort(sortList);

            // Cells past the sorted list's length are hidden; with 5 drops, cells 0 to 4 are
            // filled and 5 to 11 are hidden, and any drops past 12 are not shown.
            for (int i = 0; i < goodsList.Count; i++)
            {
                ItemContainer temp = goodsList[i];
                if (list.Count > i)
                {
                    uint tempId = list[i].key;

                    bool isEquip = GoodsConst.IsEquip(tempId);
                    Singleton<ItemManager>.Instance.InitItem(temp, tempId, (byte)(isEquip ? 1 : 0));

                    temp.GoodsId = tempId;
                    if (isEquip)
                    {
                        SysEquipVo boxVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(tempId);
                        NGUITools.FindInChild<UILabel>(temp.gameObject, "name").text = ColorUtils.GetEquipColor(boxVo.color, boxVo.name);
                    }
                    else
                    {
                        SysItemVo boxVo = BaseDataMgr.instance.GetDataById<SysItemVo>(tempId);
                        NGUITools.FindInChild<UILabel>(temp.gameObject, "name").text = ColorUtils.GetEquipColor(boxVo.color, boxVo.name);
                    }

                    temp.setTipsActive(true);
                    temp.setGoods(temp.GoodsId, 0, true, 0);
                    temp.updateGoodsSprite(true);
                    // The count shown is the second number of the drop pair.
                    temp.setItemCount(list[i].val);
                }
                else
                {
                    goodsList[i].SetActive(false);
                }
            }
        }

        private void onClickJoin(GameObject go)
        {
            // Passes the NPC instance id along with the instance map.
            Singleton<MapMode>.Instance.changeScene(mapId, false, 0, 0, NpcId);
        }

        /// <summary>
        /// Turns each parsed row into a pair of goods id (first number) and count (second number),
        /// keeping row order; each row needs at least two numbers.
        /// </summary>
        private List<PKeyValue> getList(int[][] itemArray)
        {
            List<PKeyValue> list = new List<PKeyValue>();
            for (int i = 0; i < itemArray.Length; i++)
            {
                PKeyValue keyV = new PKeyValue();
                keyV.key = (uint)itemArray[i][0];
                keyV.val = (uint)itemArray[i][1];
                list.Add(keyV);
            }

            return list;
        }

        /// <summary>
        /// Comparison for List.Sort that puts higher colour grades first. On equal colour, a goes
        /// first when it is equipment, else b goes first when b is equipment, else the two tie.
        /// Example: a is an item with colour 3 and b is equipment with colour 3, so it returns 1
        /// and b comes before a.
        /// </summary>
        private int sortList(PKeyValue a, PKeyValue b)
        {
            int avalue = 0;
            bool isavalueEquip = false;
            if (GoodsConst.IsEquip(a.key))
            {
                isavalueEquip = true;
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(a.key);
                avalue = equipVo.color;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(a.key);
                avalue = itemVo.color;
            }

            int bvalue = 0;
            bool isbvalueEquip = false;
            if (GoodsConst.IsEquip(b.key))
            {
                isbvalueEquip = true;
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(b.key);
                bvalue = equipVo.color;
            }
            else
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(b.key);
                bvalue = itemVo.color;
            }

            if (avalue > bvalue)
            {
                return -1;
            }
            else if (avalue < bvalue)
            {
                return 1;
            }
            else
            {
                if (isavalueEquip)
                {
                    return -1;
                }
                else if (isbvalueEquip)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
