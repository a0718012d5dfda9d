/*
 * Scrolls an NGUI panel one cell at a time with left/right arrow buttons and moves it
 * programmatically to a given item. Init records the panel's starting local position, which is one
 * end of the scroll range. The other end comes from getEndX or getEndY, computed from the view
 * size, the grid cell size and the number of active items in the ItemAsynCreater list. Clicks and
 * the move methods animate the panel with SpringPanel and refresh arrow visibility while it moves;
 * dragging the scroll view refreshes it as well.
 */
using UnityEngine;

namespace com.game.Public
{
    /// <summary>
    /// ui箭头滚动条控制器，控制左右移动
    /// </summary>
    public class UIArrowScrollMove : MonoBehaviour
    {
        /// <summary>
        /// Found as btn_left/btn_right children of this object; the click handlers are attached
        /// only when both exist.
        /// </summary>
        private Button leftBtn;
        private Button rightBtn;
        public UIPanel panel;

        public ItemAsynCreater itemList;
        // 是否自动隐藏按钮
        public bool autoHideBtn = true;

        private UIScrollView scrollView;
        /// <summary>
        /// Panel local position captured at Init. The horizontal range is [-getEndX(), initialX]
        /// and the vertical range is [initialY, getEndY()].
        /// </summary>
        private float initialX;
        private float initialY;
        private int item_ShowCount;

        public UIArrowScrollMove Init(GameObject panelObj, ItemAsynCreater itemList)
        {
            leftBtn = NGUITools.FindInChild<Button>(this.gameObject, "btn_left");
            rightBtn = NGUITools.FindInChild<Button>(this.gameObject, "btn_right");
            panel = panelObj.GetComponent<UIPanel>();
            this.itemList = itemList;
            initialX = panel.transform.localPosition.x;
            initialY = panel.transform.localPosition.y;
            // Without a scroll view, the arrows refresh only through the spring animations and
            // explicit UpdateArrow calls.
            scrollView = panelObj.FindInChild<UIScrollView>();
            if (scrollView)
            {
                scrollView.onDragProcess += OnScrollViewDragProcess;
            }
            if (leftBtn != null && rightBtn != null)
            {
                leftBtn.onClick = OnLeftBtnClick;
                rightBtn.onClick = OnRightBtnClick;
            }
            // Sets the arrows for the starting position; returning this lets the call be chained.
            this.UpdateArrow();

            return this;
        }

        private void OnScrollViewDragProcess(Vector3 delta)
        {
            this.UpdateArrow();
        }

        /// <summary>
        /// 更新箭头显示状态
        /// </summary>
        public void UpdateArrow()
        {
            // When autoHideBtn is false, the buttons keep whatever active state they already have.
            if (this.autoHideBtn)
            {
                // Left shows once the panel is more than half a cell left of its start: with cell
                // 100 and initialX 0, x = -60 gives -10 < 0, so it shows; x = -40 gives 10, so it
                // hides.
                if(this.leftBtn != null)
                    this.leftBtn.SetActive((this.panel.transform.localPosition.x + itemList.grid.cellWidth / 2) < initialX);
                
                if (this.rightBtn != null)
                {
                    var _x = getEndX();
                    // Right shows while the panel is more than half a cell short of -endX: with
                    // endX 300 and cell 100, x = -240 gives -290 > -300, so it shows; x = -260
                    // gives -310, so it hides.
                    var cur = this.panel.transform.localPosition.x - itemList.grid.cellWidth / 2;
                    this.rightBtn.SetActive(cur > -_x);
                }
            }
        }

        /// <summary>
        /// 回到固定位置
        /// </summary>
        public void AutoMoveAppointedPosion(int itemCount)
        {
            // Item n (counted from 1) maps to initialX - cellWidth*(n-1), clamped to the range.
            // With initialX 0, cell 100 and endX 300: n = 4 gives -300, n = 6 gives -500, which is
            // clamped to -300, and n ≤ 1 gives the start.
            if (itemCount < 1) itemCount = 1;
            var _x = this.initialX - itemList.grid.cellWidth *(itemCount-1);
            var endx = getEndX();
            if (_x > initialX)
            {
                _x = initialX;
            }
            else if (_x < -endx)
            {
                _x = -endx;
            }
            // The spring moves toward the target with strength 10 and refreshes the arrows as it
            // moves.
            SpringPanel.Begin(panel.gameObject, new Vector3(_x, panel.transform.localPosition.y, 0), 10).onScrollProcess = () =>
            {
                this.UpdateArrow();
            };
        }

        /// <summary>
        /// 回到固定Y位置
        /// </summary>

        public void AutoMoveAppointedPosionY(int itemCount)
        {
            if (itemCount < 1) itemCount = 1;
            // Vertical content scrolls by raising y, so item n maps to initialY +
            // cellHeight*(n-1), clamped to [initialY, getEndY()].
            var _y = this.initialY + itemList.grid.cellHeight * (itemCount - 1);
            var endy = getEndY();
            if (_y < initialY)
            {
                _y = initialY;
            }
            else if (_y > endy)
            {
                _y = endy;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(panel.transform.localPosition.x, _y, 0), 10).onScrollProcess = () =>
            {
                this.UpdateArrow();
            };
        }

        /// <summary>
        /// 回到固定Y位置组队专用
        /// </summary>

        public void AutoMoveAppointedPosionY2(int itemCount)
        {
            if (itemCount < 1) itemCount = 1;
            var _y = this.initialY + itemList.grid.cellHeight * (itemCount - 1);
            // Same as AutoMoveAppointedPosionY, except that the far limit comes from getEndY2.
            var endy = getEndY2();
            if (_y < initialY)
            {
                _y = initialY;
            }
            else if (_y > endy)
            {
                _y = endy;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(panel.transform.localPosition.x, _y, 0), 10).onScrollProcess = () =>
            {
                this.UpdateArrow();
            };
        }

        private float getEndY2()
        {
            if (this.itemList == null)
            {
                return this.initialY;
            }
            Vector2 viewsize = this.panel.GetViewSize();
            float h_size = viewsize.y / itemList.grid.cellHeight;
            item_ShowCount = 0;
            for (int i = 0; i < itemList.itemList.Count; i++)
            {
                if(itemList.itemList[i].activeSelf)
                {
                    item_ShowCount += 1;
                }
            }

            // Halves the active count, rounding up: 5 active items give 3 and 4 give 2. The result
            // is then measured in cellHeight units.
            if(item_ShowCount%2==1)
            {
                item_ShowCount = (item_ShowCount/2) +1;
            }else
            {
                item_ShowCount = (item_ShowCount/2);
            }
           
            float endx = this.initialY;
            if (item_ShowCount > h_size)
            {
                // Travel is the excess beyond the view: view height 300, cell 100 and 5 units give
                // (5-3)*100 + initialY.
                endx = (item_ShowCount - h_size) * itemList.grid.cellHeight + this.initialY;
            }
            return endx;
        }

        //打开装备精炼界面用 UI向下移动
        public void AutoMoveAppointedPosionY2(int itemCount,float initialY)
        {
            if (itemCount < 1) itemCount = 1;
            // Uses the passed initialY instead of the recorded one, and unlike the other move
            // methods it does not limit the target to the scroll range.
            var _y = initialY + itemList.grid.cellHeight * (itemCount - 1);
            var endy = getEndY();
            SpringPanel.Begin(panel.gameObject, new Vector3(panel.transform.localPosition.x, _y, 0), 10).onScrollProcess = () =>
            {
                this.UpdateArrow();
            };
        }

        /// <summary>
        /// 点击左键
        /// </summary>
        /// <param name="go"></param>
        private void OnLeftBtnClick(GameObject go)
        {
            // Moves one cell per click, capped at the start position.
            var cur = this.panel.transform.localPosition.x + itemList.grid.cellWidth;
            if (cur > initialX)
            {
                cur = initialX;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(cur, panel.transform.localPosition.y, 0), 10).onScrollProcess = () =>
            {
                this.UpdateArrow();
            };

        }
        /// <summary>
        /// 点击右键
        /// </summary>
        /// <param name="go"></param>
        private void OnRightBtnClick(GameObject go)
        {
            var _x = getEndX();
            // Moves one cell per click leftward, floored at -getEndX().
            var cur = this.panel.transform.localPosition.x - itemList.grid.cellWidth;
            if (cur < -_x)
            {
                cur = -_x;
            }
            SpringPanel.Begin(panel.gameObject, new Vector3(cur, panel.transform.localPosition.y, 0), 10).onScrollProcess = () =>
            {
                this.UpdateArrow();
            };
        }
         
        private float getEndX()
        {
            if (this.itemList == null)
            {
                // Without an item list, -endX equals initialX, so the range collapses to the
                // start.
                return -this.initialX;
            }
            Vector2 viewsize = this.panel.GetViewSize();
            // Cells the view can hold, possibly fractional: a view 500 wide with cells of 100
            // gives 5.
            float w_size = viewsize.x / itemList.grid.cellWidth;
            item_ShowCount = getItemListIsShowCount();
            float endx =  -this.initialX;
            if (item_ShowCount > w_size)
            {
                // With 8 active items, endx = (8-5)*100 - initialX, so with initialX 0 the panel
                // can reach x = -300. Without an excess there is no travel.
                endx = (item_ShowCount - w_size) * itemList.grid.cellWidth  - this.initialX;
            }
            return endx;
        }
        /// <summary>
        /// Y轴
        /// </summary>
        /// <returns></returns>
        private float getEndY()
        {
            if (this.itemList == null)
            {
                return this.initialY;
            }
            Vector2 viewsize = this.panel.GetViewSize();
            float h_size = viewsize.y / itemList.grid.cellHeight;
            item_ShowCount = getItemListIsShowCount();
            float endx = this.initialY;
            if (item_ShowCount > h_size)
            {
                endx = (item_ShowCount - h_size) * itemList.grid.cellHeight + this.initialY;
            }
            return endx;
        }

        #region 回调清除

        void OnDestroy()
        {
            if (scrollView)
            {
                // Unsubscribes so the scroll view, which may outlive this component, no longer
                // calls UpdateArrow here.
                scrollView.onDragProcess -= OnScrollViewDragProcess;
            }
        }

        #endregion
        /// <summary>
        /// 获取显示的item数量
        /// </summary>
        /// <param name="isShow">true 显示的 false 隐藏的</param>
        /// <returns></returns>
        private int getItemListIsShowCount(bool isShow = true)
        {
            // Counts the items whose activeSelf equals isShow, so false counts the hidden ones. It
            // also overwrites the shared item_ShowCount.
            item_ShowCount = 0;
            for (int i = 0; i < itemList.itemList.Count; i++)
            {
                if (itemList.itemList[i].activeSelf == isShow)
                {
                    item_ShowCount += 1;
                }
            }
            return item_ShowCount;
        }
    }
}
