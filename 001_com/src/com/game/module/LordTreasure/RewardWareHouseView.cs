/*
 * Shows the prize storage panel inside the treasure window. LordTreasureView assigns go in its
 * Init and calls HandleAfterOpenView from its warehouse button; this looks up the panel's widgets
 * and fills the grid from LordTreasureMode.StorageList. Closing hides the panel and turns the
 * treasure view's camera back on.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.utils;

namespace Com.Game.Module.LordTreasure
{
    public class RewardWareHouseView : Singleton<RewardWareHouseView>
    {
        public GameObject go;

        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject item;
        /// <summary>
        /// Runs on every open; the close handler is assigned rather than added, so it does not
        /// stack. The child "items/0" is the template for cloned rows.
        /// </summary>
        private void Init()
        {
            grid = NGUITools.FindInChild<UIGrid>(go, "items");
            scrollView = NGUITools.FindInChild<UIScrollView>(go, "items");
            item = NGUITools.FindChild(go, "items/0");
            NGUITools.FindChild(item, "icon").AddMissingComponent<ItemContainer>().initContainer();

            NGUITools.FindInChild<Button>(go, "btnClose").onClick = (o) =>
            {
                go.SetActive(false);
                Singleton<LordTreasureView>.Instance.camera.SetActive(true);
            };
        }
        public void HandleAfterOpenView()
        {
            Init();
            updateItems();
        }
        /// <summary>
        /// Walks max(storage count, child count) rows: past the existing children a row is cloned
        /// from the template (row 0 reuses the template itself), past the storage count leftover
        /// rows are hidden, otherwise rows are reused. E.g. 5 ids and 3 rows: 0–2 reused, 3–4
        /// cloned; 1 id and 3 rows: row 0 set, 1–2 hidden.
        /// </summary>
        private void updateItems()
        {
            List<uint> rewardStorage = Singleton<LordTreasureMode>.Instance.StorageList;

            int n = rewardStorage.Count;
            int n2 = grid.transform.childCount;
            int index = n > n2 ? n : n2;

            GameObject tempItem = item;
            GameObject content = grid.gameObject;
            for (int i = 0; i < index; i++)
            {
                if (i + 1 > n2)
                {

                    if (i != 0)
                        tempItem = NGUITools.AddChild(content, item);
                    tempItem.name = i.ToString();
                    setInfo(tempItem, rewardStorage[i]);

                }
                else if (i + 1 > n)
                    NGUITools.FindChild(content, i.ToString()).SetActive(false);
                else
                    setInfo(NGUITools.FindChild(content, i.ToString()), rewardStorage[i]);
            }

            // The grid is laid out again and the scroll reset after rows change.
            grid.Reposition();
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Each stored prize shows a count of 1 and its name in the item's quality colour.
        /// </summary>
        private void setInfo(GameObject go, uint itemId)
        {
            go.SetActive(true);
            ItemContainer ic = NGUITools.FindInChild<ItemContainer>(go, "icon");
            ic.setGoods(itemId, 0, true);
            ic.setItemCount(1, true, false);
            ic.updateGoodsSprite(true);

            string nameColor;
            string textColor;
            com.game.consts.GoodsConst.GetNameColor(itemId, out nameColor, out textColor);
            NGUITools.FindInChild<UILabel>(go, "name").text = ColorUtils.GetColorText(textColor, nameColor);
        }
    }
}
