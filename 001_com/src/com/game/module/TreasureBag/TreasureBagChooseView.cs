/*
 * Drives a Unity pick screen for a treasure bag with four colour pools read from the
 * TreasureBagMode singleton: red and orange show 5 goods each, purple and green show 10 each. The
 * player fills 1 red slot, 2 orange slots and 7 shared slots, either by clicking pool items or by
 * a one-key random fill. Purple picks sit at the front of the shared list, and purpleNum counts
 * them. On a confirmed OK that count is moved into a separate purple list and all four lists go to
 * TreasureBagControl. Pool items turn gray when a matching id and count is already picked, and
 * closing the view clears every selection.
 */
using System;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using UnityEngine;
using System.Linq;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.Guild;
using com.game.vo;
using com.game.module.test;
using com.game.Public;

namespace com.game.module.TreasureBag
{
    /// <summary>
    /// Refreshes the pools on open, on data codes 5 and 2, and after every pick or removal.
    /// </summary>
    public class TreasureBagChooseView : BaseView<TreasureBagChooseView>
    {
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        /// <summary>
        /// Values are the colour codes matched against each selectInfo entry's color and sent as
        /// the byte colour of each PTreaBagSelect.
        /// </summary>
        public enum Color
        {
            green = 2,
            purple = 4,
            orange = 5,
            red = 6
        }

        Button btn_return;
        Button btn_ok;
        Button btn_oneKey;

        /// <summary>
        /// Pool grids; each child is named by its slot index, "0" upward.
        /// </summary>
        UIGrid grid_red;
        UIGrid grid_green;
        UIGrid grid_orange;
        UIGrid grid_purple;

        /// <summary>
        /// Selection area: the orange grid holds 2 slots, the green grid 7 shared purple/green
        /// slots, and red is a single container.
        /// </summary>
        UIGrid grid_selectOrange;
        UIGrid grid_selectGreen;
        ItemContainer go_selectRed;
        /// <summary>
        /// Number of purple goods at the front of selectGreen; it is capped at 5 by ItemOnClick and
        /// consumed by the OK confirm callback.
        /// </summary>
        private int purpleNum;

        /// <summary>
        /// selectGreen holds both purple and green picks until confirm; selestPurple is filled only
        /// inside the OK callback.
        /// </summary>
        List<PGoodsSimple> selectGreen = new List<PGoodsSimple>();
        List<PGoodsSimple> selectOrange = new List<PGoodsSimple>();
        List<PGoodsSimple> selectRed = new List<PGoodsSimple>();
        List<PGoodsSimple> selestPurple = new List<PGoodsSimple>();
        /// <summary>
        /// Shared scratch reference reused by every slot loop; each click handler captures its own
        /// values rather than this field.
        /// </summary>
        ItemContainer ic;

        /// <summary>
        /// Read on every access, so each refresh uses whatever chooseInfo the mode currently holds.
        /// </summary>
        private Proto.TreasureBagSelectInfoMsg_120_2 info
        {
            get
            {
                return Singleton<TreasureBagMode>.Instance.chooseInfo;
            }
        }

        /// <summary>
        /// Binds buttons and grids by child name; go_selectRed gets an ItemContainer added if it
        /// lacks one.
        /// </summary>
        protected override void Init()
        {
            btn_return = FindInChild<Button>("btn_return");
            btn_return.onClick = (pGo) =>
            {
                CloseView();
            };
            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOkClick;
            btn_oneKey = FindInChild<Button>("btn_oneKey");
            btn_oneKey.onClick = OnOneKeyClick;

            grid_selectOrange = FindInChild<UIGrid>("chooseOrange");
            grid_selectGreen = FindInChild<UIGrid>("chooseGreen");
            go_selectRed = FindChild("chooseRed").AddMissingComponent<ItemContainer>().initContainer();

            grid_red = FindInChild<UIGrid>("redGrid");
            grid_green = FindInChild<UIGrid>("greenGrid");
            grid_orange = FindInChild<UIGrid>("orangeGrid");
            grid_purple = FindInChild<UIGrid>("purpleGrid");
        }

        /// <summary>
        /// Wraps one colour's goods list, by reference, into the request entry.
        /// </summary>
        public PTreaBagSelect PtreaBagSelectFactory(byte color, List<PGoodsSimple> list)
        {
            return new PTreaBagSelect() { goodsList = list, color = color };
        }

        /// <summary>
        /// Sends the selection only when all 10 slots are filled, otherwise shows the
        /// TreasureBagView_700 message.
        /// </summary>
        private void OnOkClick(GameObject go)
        {
            // 10 is 1 red + 2 orange + 7 shared slots, the caps enforced in ItemOnClick.
            if (selectOrange.Count + selectRed.Count + selectGreen.Count == 10)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TreasureBagView_800"), "ChooseTreasureBag", () =>
                {
                    // Purple picks are kept at the front of selectGreen, so popping index 0
                    // purpleNum times splits them off; e.g. purpleNum 3 with
                    // [P1,P2,P3,G1,G2,G3,G4] gives purple [P1,P2,P3] and green [G1..G4].
                    while (purpleNum > 0)
                    {
                        selestPurple.Add(selectGreen[0]);
                        selectGreen.RemoveAt(0);
                        purpleNum--;
                    }
                    List<PTreaBagSelect> ptreaBag = new List<PTreaBagSelect>();
                    ptreaBag.Add(PtreaBagSelectFactory((byte)Color.green, selectGreen));//绿色
                    ptreaBag.Add(PtreaBagSelectFactory((byte)Color.orange, selectOrange));//橙色
                    ptreaBag.Add(PtreaBagSelectFactory((byte)Color.purple, selestPurple));//紫色
                    ptreaBag.Add(PtreaBagSelectFactory((byte)Color.red, selectRed));//红色
                    // The request is sent before CloseView, whose close hook clears these same
                    // lists.
                    Singleton<TreasureBagControl>.Instance.write_120_3(false, ptreaBag);
                    CloseView();
                });
            }
            else {
                MessageManager.Show(LanguageManager.GetWord("TreasureBagView_700"), MessageManager.ShowType.NORMAL);
            }
        }

        /// <summary>
        /// Replaces the current picks with a random valid set and redraws both the pool and the
        /// selection area.
        /// </summary>
        private void OnOneKeyClick(GameObject go)
        {
            // Takes the first selectInfo entry of that colour; Unity's integer Random.Range
            // excludes the upper bound, so indices are 0 to 4.
            List<PGoodsSimple> ps = info.selectInfo.Where(i => i.color == (int)Color.red).ToList()[0].goodsList;
            int ran = UnityEngine.Random.Range(0, 5);
            selectRed.Clear();
            selectGreen.Clear();
            selectOrange.Clear();
            selectRed.Add(ps[ran]);
            ps = info.selectInfo.Where(i => i.color == (int)Color.orange).ToList()[0].goodsList;
            // A draw that repeats a chosen item undoes the increment, so draws continue until 2
            // distinct oranges are picked.
            for (int i = 0; i < 2; i++)
            {
                ran = UnityEngine.Random.Range(0, 5);
                if (!selectOrange.Contains(ps[ran]))
                {
                    selectOrange.Add(ps[ran]);
                }
                else {
                    i--;
                }
            }
            ps = info.selectInfo.Where(i => i.color == (int)Color.purple).ToList()[0].goodsList;
            // This local shadows the field, drawing 1 to 5 purple picks; they go into selectGreen
            // first so they sit at the front.
            int purpleNum = UnityEngine.Random.Range(1, 6);
            for (int i = 0; i < purpleNum; i++)
            {
                ran = UnityEngine.Random.Range(0, 10);
                if (!selectGreen.Contains(ps[ran]))
                {
                    selectGreen.Add(ps[ran]);
                }
                else
                {
                    i--;
                }
            }
            // selectGreen was cleared above and so holds only the purple picks here, making its
            // count the purple total.
            this.purpleNum = selectGreen.Count;
            ps = info.selectInfo.Where(i => i.color == (int)Color.green).ToList()[0].goodsList;
            // Green fills whatever shared slots remain; e.g. 3 purples leave 4 greens, 7 in all.
            int greenNum = 7 - selectGreen.Count;
            for (int i = 0; i < greenNum; i++)
            {
                ran = UnityEngine.Random.Range(0, 10);
                if (!selectGreen.Contains(ps[ran]))
                {
                    selectGreen.Add(ps[ran]);
                }
                else {
                    i--;
                }
            }
            UpdateAllSelect();
            UpdateInfo();
        }

        /// <summary>
        /// Redraws each pool grid from the first four selectInfo entries, matched by colour code
        /// rather than position.
        /// </summary>
        private void UpdateInfo()
        {
            for (int i = 0; i < 4; i++)
            {
                if (info.selectInfo[i].color == (int)Color.green)
                {
                    SetItem((int)Color.green, i, 10, grid_green);

                }
                else if (info.selectInfo[i].color == (int)Color.purple)
                {
                    SetItem((int)Color.purple, i, 10, grid_purple);

                }
                else if (info.selectInfo[i].color == (int)Color.orange)
                {
                    SetItem((int)Color.orange, i, 5, grid_orange);

                }
                else if (info.selectInfo[i].color == (int)Color.red)
                {
                    SetItem((int)Color.red, i, 5, grid_red);
                }
            }
        }

        /// <summary>
        /// Fills num slots of a pool grid from selectInfo[index] and hooks each slot's click to a
        /// selection attempt.
        /// </summary>
        private void SetItem(int type, int index, int num, UIGrid grid)
        {
            for (int i = 0; i < num; i++)
            {
                ic = grid.FindChild(i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                ic.setGoods(info.selectInfo[index].goodsList[i].id, 0, true);
                ic.setItemCount(info.selectInfo[index].goodsList[i].count);
                ic.SetBind(info.selectInfo[index].goodsList[i].bind);
                ic.updateGoodsSprite(true);
                // Grays the slot if any selection list holds a goods with the same id and count;
                // instances are not compared.
                ic.IsGray = (selectGreen.Where(j => j.id == info.selectInfo[index].goodsList[i].id && j.count == info.selectInfo[index].goodsList[i].count).Count() > 0 ||
                            selectOrange.Where(j => j.id == info.selectInfo[index].goodsList[i].id && j.count == info.selectInfo[index].goodsList[i].count).Count() > 0 ||
                            selectRed.Where(j => j.id == info.selectInfo[index].goodsList[i].id && j.count == info.selectInfo[index].goodsList[i].count).Count() > 0 ||
                            selestPurple.Where(j => j.id == info.selectInfo[index].goodsList[i].id && j.count == info.selectInfo[index].goodsList[i].count).Count() > 0);
                int i_ = type;
                // A fresh copy made per iteration, so each slot's click passes its own goods;
                // ItemOnClick then stores this copy.
                PCustomDataType.PGoodsSimple pgoods = new PGoodsSimple();
                pgoods.count = info.selectInfo[index].goodsList[i].count;
                pgoods.id = info.selectInfo[index].goodsList[i].id;
                pgoods.bind = info.selectInfo[index].goodsList[i].bind;
                ic.onClick = (obj) =>
                {
                    ItemOnClick(pgoods, i_);
                };
            }
        }

        /// <summary>
        /// Adds a clicked pool item to the list for its colour, rejecting it with
        /// TreasureBagView_900 when the colour's slots are full and TreasureBagView_1200 when an
        /// equal id and count is already there.
        /// </summary>
        private void ItemOnClick(PGoodsSimple pgoods, int type)
        {
            switch ((Color)type)
            {
                case Color.green:
                    if (selectGreen.Count >= 7)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TreasureBagView_900"), MessageManager.ShowType.NORMAL);
                    }
                    else if (selectGreen.Where(i => i.id == pgoods.id && i.count == pgoods.count).Count() > 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TreasureBagView_1200"), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        selectGreen.Add(pgoods);
                        for (int i = 0; i < 7; i++)
                        {
                            ic = grid_selectGreen.FindChild(i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                            if (i < selectGreen.Count)
                            {
                                UpdateItem(ic, selectGreen, selectGreen[i]);
                            }
                            else
                            {
                                ic.Clear();
                            }
                        }
                    }
                    break;
                case Color.purple:
                    // Purple shares the 7 green slots and is also limited to 5 of them.
                    if (selectGreen.Count >= 7 || this.purpleNum >= 5)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TreasureBagView_900"), MessageManager.ShowType.NORMAL);
                    }
                    else if (selectGreen.Where(i => i.id == pgoods.id && i.count == pgoods.count).Count() > 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TreasureBagView_1200"), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        // Inserting at index 0 keeps purples ahead of greens, which the OK
                        // callback relies on to split them.
                        selectGreen.Insert(0, pgoods);
                        this.purpleNum++;
                        for (int i = 0; i < 7; i++)
                        {
                            ic = grid_selectGreen.FindChild(i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                            if (i < selectGreen.Count)
                            {
                                UpdateItem(ic, selectGreen, selectGreen[i]);
                            }
                            else
                            {
                                ic.Clear();
                            }
                        }
                    }
                    break;
                case Color.orange:
                    if (selectOrange.Count >= 2)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TreasureBagView_900"), MessageManager.ShowType.NORMAL);
                    }
                    else if (selectOrange.Where(i => i.id == pgoods.id && i.count == pgoods.count).Count() > 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TreasureBagView_1200"), MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        selectOrange.Add(pgoods);
                        // Only filled orange slots are redrawn, since a pick can only grow the
                        // list.
                        for (int i = 0; i < selectOrange.Count; i++)
                        {
                            ic = grid_selectOrange.FindChild(i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                            UpdateItem(ic, selectOrange, selectOrange[i]);
                        }
                    }
                    break;
                case Color.red:
                    if (selectRed.Count >= 1)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TreasureBagView_900"), MessageManager.ShowType.NORMAL);
                    }
                    else {
                        selectRed.Add(pgoods);
                        UpdateItem(go_selectRed, selectRed, pgoods);
                    }
                    break;
                default:
                    break;
            }
            // Refreshes pool graying after any outcome, including rejected clicks.
            UpdateInfo();
        }

        /// <summary>
        /// Shows pgoods in a selection slot; clicking the slot removes that object from list and
        /// clears just this container, while other slots stay as drawn until the next full redraw.
        /// </summary>
        private void UpdateItem(ItemContainer ic, List<PGoodsSimple> list, PGoodsSimple pgoods)
        {
            ic.setGoods(pgoods.id, 0, true);
            ic.setItemCount(pgoods.count);
            ic.SetBind(pgoods.bind);
            ic.updateGoodsSprite(true);
            ic.onClick = (obj) =>
            {
                list.Remove(pgoods);
                ic.Clear();
                // If the removed goods' id appears in the colour 4 (purple) pool, the purple count
                // drops by one; only id is compared here.
                List<PGoodsSimple> temp = info.selectInfo.Where(i => i.color == 4).ToList()[0].goodsList;
                for (int i = 0; i < temp.Count; i++)
                {
                    if (temp[i].id == pgoods.id)
                    {
                        this.purpleNum--;
                        break;
                    }
                }
                UpdateInfo();
            };
        }

        /// <summary>
        /// Selections are dropped on close, so reopening starts empty.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            ClearData();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }

        #region net response handler
        public override void RegisterUpdateHandler()
        {
            Singleton<TreasureBagMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TreasureBagMode>.Instance.dataUpdated -= UpdateHandler;
        }

        /// <summary>
        /// Code 5 only refreshes the pools; code 2 also wipes the current selection.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (code == 5)
            {
                UpdateInfo();
            }
            else if (code == 2) {
                UpdateInfo();
                ClearData();
            }
        }

        #endregion
        /// <summary>
        /// Redraws every selection slot from the lists: red from its first item, then 7 shared and
        /// 2 orange slots, clearing unused ones.
        /// </summary>
        private void UpdateAllSelect()
        {
            if (selectRed.Count > 0)
            {
                UpdateItem(go_selectRed, selectRed, selectRed[0]);
            }
            else
            {
                go_selectRed.Clear();
            }
            for (int i = 0; i < 7; i++)
            {
                ic = grid_selectGreen.FindChild(i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                if (i < selectGreen.Count)
                {
                    UpdateItem(ic, selectGreen, selectGreen[i]);
                }
                else
                {
                    ic.Clear();
                }
            }
            for (int i = 0; i < 2; i++)
            {
                ic = grid_selectOrange.FindChild(i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                if (i < selectOrange.Count)
                {
                    UpdateItem(ic, selectOrange, selectOrange[i]);
                }
                else
                {
                    ic.Clear();
                }
            }
        }

        /// <summary>
        /// Empties all four lists, redraws the empty slots and resets the purple count.
        /// </summary>
        private void ClearData()
        {
            selectRed.Clear();
            selectOrange.Clear();
            selectGreen.Clear();
            selestPurple.Clear();
            UpdateAllSelect();
            purpleNum = 0;
        }
    }
}
