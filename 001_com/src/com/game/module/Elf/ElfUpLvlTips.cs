/*
 * Shows a panel for raising one elf's level by feeding it goods from the bag, with a preview of
 * the level those goods would reach. OpenView looks up the elf by id, and HandleAfterOpenView then
 * calls UpdateInfo, which reads bag counts, rebuilds the goods slots and auto-fills a use count
 * per slot through GoodsUseALL. Clicking a slot or its decrease button changes one count, and
 * GoodsUseOne recomputes the preview from the total experience selected. The use button sends the
 * positive counts to ElfControl. The view refreshes when ElfMode reports code 3 or GoodsMode
 * reports UPDATE_GOODS.
 */
using System;
using System.Collections.Generic;
using Com.Game;
using Com.Game.Module.Elf;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using PCustomDataType;
using UnityEngine;
using UnityEngine.EventSystems;
namespace Com.Game.Module.Elf
{
    class ElfUpLvlTips : BaseView<ElfUpLvlTips>
    {
        ElfItem m_CurItem;
        PElf m_CurElfVo;
        public override string url { get { return "UI/Elf/ElfUpLvlTips.assetbundle"; } }
        public override int panelID { get { return 308; } }
        public override ViewLayer layerType { get { return ViewLayer.HighLayer; } }
        public override bool isDestroy { get { return true; } }

        UILabel lab_num;
        UILabel lab_lvl;
        UILabel lab_lvlresult;

        Button btn_add;
        Button btn_dec;
        Button btn_all;
        Button btn_use;
        Button btn_fastChoice;

        int m_UseNum;
        int m_GoodsNum = 0;
        int m_CurSelectIndex = 0;

        /// <summary>
        /// One container per entry of ElfMode.m_goodslist, in the same order, so slot index, goods
        /// index and list index all match.
        /// </summary>
        List<ItemContainer> m_ic;

        SysItemVo m_GoodsVo = null;

        /// <summary>
        /// Holds each goods id with its current bag count; only read to test whether any goods are
        /// owned.
        /// </summary>
        List<PKeyValue> goodsUseArr = new List<PKeyValue>();
        /// <summary>
        /// Holds each goods id with the count chosen for use; positive entries are what the use
        /// button sends.
        /// </summary>
        List<PKeyValue> goodsUseList = new List<PKeyValue>();

        /// <summary>
        /// Preview level, stored as a combined level by GoodsUseOne and reduced into the 1..25
        /// display range by GoodsUseALL. A multiple of 25 blocks further slot clicks.
        /// </summary>
        uint lvlAll;

        protected override void Init()
        {
            m_UseNum = 1;
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            lab_num = FindInChild<UILabel>("numSelect/use_count/Label");

            lab_lvl = FindInChild<UILabel>("lab_lvl");
            lab_lvlresult = FindInChild<UILabel>("lab_lvlresult");

            btn_add = FindInChild<Button>("numSelect/btn_increase");
            btn_dec = FindInChild<Button>("numSelect/btn_decrease");
            btn_all = FindInChild<Button>("numSelect/btn_all");
            btn_use=FindInChild<Button>("btn_use");
            btn_use.onClick = (o) =>
            {
                // Only goods with a nonzero chosen count go into the request. If none are chosen,
                // the guide view for the first goods id opens instead.
                List<PKeyValue> goodsTmpArr = new List<PKeyValue>();
                for (int i = 0; i < goodsUseList.Count; i++)
                {
                    if (goodsUseList[i].val > 0)
                    {
                        goodsTmpArr.Add(goodsUseList[i]);
                    }
                }

                if (goodsTmpArr.Count > 0)
                {
                    Singleton<ElfControl>.Instance.Send_110_3(m_CurElfVo.id, goodsTmpArr);
                    // The waiting view stays open until DataUpdated gets ElfMode code 3.
                    Singleton<Waiting.WaitingView>.Instance.OpenView(true, null);                    
                }
                else if (Singleton<ElfMode>.Instance.m_goodslist != null && Singleton<ElfMode>.Instance.m_goodslist.Length > 0)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(Singleton<ElfMode>.Instance.m_goodslist[0]);
                }
            };
            FindInChild<Button>("btn_destroy").onClick = (o) => 
            {
                Singleton<ElfDestroyView>.Instance.OpenView(m_CurElfVo.id);
            };

            m_CurItem = new ElfItem() { gameobject = FindChild("item") };

            var grid = FindChild("grid");
            m_ic = new List<ItemContainer>();

            // Reuses existing grid children and clones child 0 for any extra goods, so the grid
            // prefab needs at least one child. Both PKeyValue lists grow in step with m_ic.
            for (int i = 0; i < Singleton<ElfMode>.Instance.m_goodslist.Length; i++)
            {
                GameObject go;
                if (i < grid.transform.childCount)
                {
                    go = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(grid, grid.transform.GetChild(0).gameObject);
                }
                m_ic.Add(go.AddMissingComponent<ItemContainer>().initContainer());

                goodsUseList.Add(new PKeyValue());
                goodsUseArr.Add(new PKeyValue());
            }

            btn_fastChoice = FindInChild<Button>("btn_fastChoice");
            btn_fastChoice.onClick = (f) =>
            {
                bool flag = true;
                // The button opens the get-goods guide when no goods are owned at all. Otherwise
                // it re-runs the auto-fill, throwing away any manual counts.
                for (int i = 0; i < goodsUseArr.Count; i++)
                {
                    if (goodsUseArr[i].val > 0)
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    if (Singleton<ElfMode>.Instance.m_goodslist != null && Singleton<ElfMode>.Instance.m_goodslist.Length > 0)
                    {
                        Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(Singleton<ElfMode>.Instance.m_goodslist[0]);
                    }
                }
                else
                {
                    UpdateGoodsNum();
                }
            };
        }

        void UpdateInfo()
        {
            // Only refreshes bag counts; the chosen counts in goodsUseList are rebuilt by
            // GoodsUseALL at the end of UpdateGoodsNum.
            for (int i = 0; i < Singleton<ElfMode>.Instance.m_goodslist.Length; i++)
            {
                goodsUseArr[i].key = Singleton<ElfMode>.Instance.m_goodslist[i];
                goodsUseArr[i].val = (uint)Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(Singleton<ElfMode>.Instance.m_goodslist[i]);
            }

            // 设置当前展示提升的精灵
            m_CurItem.SetPElfVo(m_CurElfVo);

            UpdateGoodsNum();
        }

        void UpdateGoodsNum()
        {
            for (int i = 0; i < Singleton<ElfMode>.Instance.m_goodslist.Length; i++)
            {
                var index = i;

                int GoodsNum = Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(Singleton<ElfMode>.Instance.m_goodslist[i]);//物品数量

                // 设置当前展示提升的精灵
                m_CurItem.SetPElfVo(m_CurElfVo);

                m_ic[i].setGoods(Singleton<ElfMode>.Instance.m_goodslist[i]);
                m_ic[i].setItemCount((uint)GoodsNum, false, true);
                m_ic[i].updateGoodsSprite();
                m_ic[i].isShowTipsForLongPress = true;

                // The slot index is stored in the object name, and the click handlers below parse
                // it back instead of capturing the loop variable.
                m_ic[i].name = i.ToString();
                m_ic[i].onClick = (o) =>
                {
                    int goodsCnt = Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(Singleton<ElfMode>.Instance.m_goodslist[int.Parse(o.name)]);
                    if (goodsCnt > 0)
                    {
                        // A click adds one item only while the chosen count is below the bag count
                        // and the preview level is not a multiple of 25.
                        if (goodsUseList[int.Parse(o.name)].val < goodsCnt && lvlAll % 25 != 0)
                        {
                            goodsUseList[int.Parse(o.name)].val++;
                            GoodsUseOne(int.Parse(o.name));
                        }
                    }
                };

                m_ic[i].gameObject.FindInChild<Button>("btn_decrease").onClick = (d) =>
                {
                    // Reads the index from the button's parent name, so btn_decrease must be a
                    // direct child of the slot object.
                    if (goodsUseList[int.Parse(d.transform.parent.name)].val > 0)
                    {
                        goodsUseList[int.Parse(d.transform.parent.name)].val--;
                        GoodsUseOne(int.Parse(d.transform.parent.name));
                    }
                };
            }
            GoodsUseALL();
        }

        /// <summary>
        /// 物品使用数量
        /// </summary>
        void GoodsUseALL()
        {
            // Combined level = lvl + (star - 1) * 25. For example, lvl 12 at star 2 gives 37.
            UInt32 lvl = (uint)(m_CurElfVo.lvl + (m_CurElfVo.star - 1) * 25);
            lvlAll = lvl;
            Int64 exp = m_CurElfVo.exp;
            // Goods are filled from the last list entry to the first. The remaining exp and lvl
            // carry over, so earlier entries only cover what later ones left.
            for (int i = Singleton<ElfMode>.Instance.m_goodslist.Length - 1; i >= 0; i--)
            {
                m_GoodsVo = BaseDataMgr.instance.getGoodsVo(Singleton<ElfMode>.Instance.m_goodslist[i]);
                m_GoodsNum = Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(Singleton<ElfMode>.Instance.m_goodslist[i]);//物品数量
                m_UseNum = (int)goodsUseArr[i].val;

                uint useNum = 0;
                SysElfExpVo tmp = null;
                int goodsValue = int.Parse(m_GoodsVo.value);//经验值
                // A bag count of zero or a combined level already at a multiple of 25 leaves this
                // goods at zero use.
                if (m_GoodsNum > 0 && lvl % 25 != 0)
                {
                    // Walks levels up to star * 25, subtracting each level's cost from exp. Once
                    // exp goes negative, items are added one at a time until exp is above zero or
                    // the bag count runs out. Example: exp 50, level cost 100, item value 30, 3
                    // items. Level 3 drops exp to -50, and two items bring it to 10. Level 4 drops
                    // it to -90, and the last item brings it to -60. The level cost is then
                    // restored (exp 40), the walk stops, and lvl becomes level 4.
                    for (uint j = lvl; j <= m_CurElfVo.star * 25; j++)
                    {
                        tmp = BaseDataMgr.instance.GetDataById<SysElfExpVo>(j);
                        if (tmp == null)
                        {
                            Debug.Log("精灵等级没找到" + j);
                            break;
                        }
                        exp -= tmp.exp;//剩余需要经验值
                        
                        if (exp < 0)
                        {
                            // The loop breaks only when exp > 0, so exp of exactly zero uses one
                            // more item.
                            while (useNum < m_UseNum && j % 25 != 0)
                            {
                                useNum++;
                                exp += goodsValue; /*使用经验值*/
                                if (exp > 0)
                                {
                                    break;
                                }                                
                            }
                        }
                        if (exp < 0)
                        {
                            exp += tmp.exp;
                            break;
                        }
                    }
                    // Takes the unikey of the last row read. If the first lookup fails, tmp is
                    // still null here.
                    lvl = tmp.unikey;
                }
                goodsUseList[i].key = Singleton<ElfMode>.Instance.m_goodslist[i];
                goodsUseList[i].val = useNum;

                m_ic[i].labelNumber.text = string.Format("{0}/{1}", useNum, m_GoodsNum);
                m_ic[i].gameObject.FindInChild<Button>("btn_decrease").SetActive(goodsUseList[i].val != 0);
            }

            lab_lvl.text = string.Format("LV.{0}", m_CurElfVo.lvl);

            // Maps the combined level back into 1..25, and shows 25 once star * 25 is reached.
            // Example: 37 at star 2 shows 12, and 50 shows 25.
            lvl = lvl >= m_CurElfVo.star * 25 ? 25 : lvl % 25;
            lab_lvlresult.text = string.Format("LV.{0}", lvl);
            lvlAll = lvl;
        }

        /// <summary>
        /// 追加物品显示
        /// </summary>
        private void GoodsUseOne(int id)
        {
            UInt32 lvl = (uint)(m_CurElfVo.lvl + (m_CurElfVo.star - 1) * 25);
            SysElfExpVo expeVo = null;
            //计算消息物品提供经验值
            Int64 exp = 0;
            // Adds up all the experience selected across every slot, not just slot id.
            for (int i = 0; i < goodsUseArr.Count; i++)
            {
                m_GoodsVo = BaseDataMgr.instance.getGoodsVo(goodsUseArr[i].key);
                int goodsValue = int.Parse(m_GoodsVo.value);//经验值
                exp += goodsValue * goodsUseList[i].val;
            }
            //计算可升级到某一等级所需经验值
            Int64 expInt = -m_CurElfVo.exp;
            // Stops at the first level whose cumulative cost exceeds the selected experience.
            // Example: exp 50, level costs 100 and 100, 60 selected. Level 3 sums to 50, which is
            // not above 60, and level 4 sums to 150, so the preview is level 4. Without a stop,
            // the result is star * 25.
            for (uint i = lvl; i <= m_CurElfVo.star * 25; i++)
            {
                expeVo = BaseDataMgr.instance.GetDataById<SysElfExpVo>(i);
                expInt += expeVo.exp;
                lvlAll = i;
                if (expInt > exp)
                {
                    break;
                }
            }
            m_ic[id].labelNumber.text = string.Format("{0}/{1}", goodsUseList[id].val, Singleton<Role.GoodsMode>.Instance.getGoodsCountInBag(Singleton<ElfMode>.Instance.m_goodslist[id]));
            // The decrease button is shown only while some of this goods is chosen.
            m_ic[id].gameObject.FindInChild<Button>("btn_decrease").SetActive(goodsUseList[id].val != 0);

            lab_lvlresult.text = string.Format("LV.{0}", lvlAll >= m_CurElfVo.star * 25 ? 25 : lvlAll % 25);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }
        uint m_ID;
        public void OpenView(uint id)
        {
            m_ID = id;
            // m_CurElfVo must be set before base.OpenView, because the after-open hook immediately
            // builds the UI from it.
            m_CurElfVo = Singleton<ElfMode>.Instance.GetElfByID(m_ID);
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Both models notify through the same DataUpdated, which tells them apart by sender.
            Singleton<ElfMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Role.GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ElfMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Role.GoodsMode>.Instance.dataUpdated -= DataUpdated;

        }

        public override void DataUpdated(object sender, int code)
        {
            if (Singleton<ElfMode>.Instance == sender)
            {
                switch (code)
                {
                    case 3:
                        {
                            // Code 3 is handled as the reply to the use request: it reloads the
                            // elf, rebuilds the panel and closes the waiting view opened by the
                            // use button.
                            m_CurElfVo = Singleton<ElfMode>.Instance.GetElfByID(m_ID);
                            UpdateInfo();
                            Singleton<Waiting.WaitingView>.Instance.CloseView();

                        }
                        break;
                }
            }
            else if (Singleton<Role.GoodsMode>.Instance == sender)
            {
                if (code == Singleton<Role.GoodsMode>.Instance.UPDATE_GOODS)
                {
                    // A bag change reloads the elf and rebuilds every slot, resetting chosen
                    // counts to the auto-fill.
                    m_CurElfVo = Singleton<ElfMode>.Instance.GetElfByID(m_ID);
                    UpdateInfo();
                }
            }
        }
    }
}
