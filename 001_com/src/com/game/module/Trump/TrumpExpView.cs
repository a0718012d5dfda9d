/*
 * Shows a popup where the player picks an experience goods item and applies it to trumps, keeping
 * the spending local until the view closes. Init binds the widgets and hides each grid's template
 * child, and Show records how the view was opened. When the view opens, the goods grid is built
 * from TrumpLogic.SysTrumpExpGoods with bag counts, and one goods item is preselected; the lingbao
 * toggle fills the trump grid. Each UseExp call takes from the local counts in ownGoodsDic and
 * adds to operateDic. On close, one request is sent per trump and goods pair, then both
 * dictionaries are cleared.
 */
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Tips;
using Com.Game.Utils;
using com.game.Public.Message;
using com.game.vo;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpExpView : BaseView<TrumpExpView>
    {
        UIGrid trumpGrid;
        UIGrid goodsGrid;

        public UIScrollView trumpScrollView;
        public UIScrollView goodsScrollView;

        List<TrumpExpItem> trumpUiList;
        List<ItemContainer> goodsList;

        GameObject trumpGridItemBase;
        GameObject goodsGridItemBase;
        UILabel descLabel;
        public Button btnClose;
        /// <summary>
        /// Holds a goods id or a trump id, depending on openType; only the goods id case is read,
        /// in HandleAfterOpenView.
        /// </summary>
        uint idData;

        /// <summary>
        /// The selected goods cell whose item UseExp spends; it is null until a cell is clicked and
        /// is reset by CommitModifyToServer.
        /// </summary>
        ItemContainer curItemContianer;
        uint curTrumpId;

        UIToggle ckb_lingbao;
        UIToggle ckb_fabao;

        /// <summary>
        /// Maps goods id to the count still available in this session. It starts from the bag count
        /// and drops with each use before the server is told.
        /// </summary>
        Dictionary<uint, uint> ownGoodsDic = new Dictionary<uint, uint>();

        /// <summary>
        /// Maps the key "trumpId_goodsId" to the total quantity used, so repeated uses of one pair
        /// become a single request on close.
        /// </summary>
        Dictionary<string, uint> operateDic = new Dictionary<string, uint>( );

        protected override void Init()
        {
            ownGoodsDic = new Dictionary<uint, uint>();
            operateDic = new Dictionary<string, uint>();
            // 法宝滚动条
            trumpScrollView = FindInChild<UIScrollView>( "window/TrumpsScrollView" );
            trumpGrid = FindInChild<UIGrid>( "window/TrumpsScrollView/Grid" );
            // After the grid lays out its children, the scroll view is reset so the list starts at
            // its first item.
            trumpGrid.onReposition += trumpScrollView.ResetPosition;
            // 物品滚动条
            goodsScrollView = FindInChild<UIScrollView>( "window/GoodsScrollView" );
            goodsGrid = FindInChild<UIGrid>( "window/GoodsScrollView/Grid" );
            goodsGrid.onReposition += goodsScrollView.ResetPosition;
            // 法宝
            trumpUiList = new List<TrumpExpItem>();
            // The child named "0" is only a template to clone; it is hidden so it never shows as
            // an empty slot.
            trumpGridItemBase = trumpGrid.transform.Find("0").gameObject;
            trumpGridItemBase.SetActive(false);
            // 物品
            goodsList = new List<ItemContainer>();
            goodsGridItemBase = goodsGrid.transform.Find("0").gameObject;
            goodsGridItemBase.SetActive(false);
            // 碎片提示文字
            descLabel = FindInChild<UILabel>("window/desc");
            descLabel.text = LanguageManager.GetWord("TrumpExpView_100");

            btnClose = FindInChild<Button>( "window/btn_close" );
            btnClose.onClick = OnCloseClick;

            ckb_lingbao = FindInChild<UIToggle>( "tab/ckb_lingbao" );
            ckb_lingbao.onStateChange = ShowLingbaoItem;
            ckb_fabao = FindInChild<UIToggle>( "tab/ckb_fabao" );
            ckb_fabao.onStateChange = ShowFabaoItem;
        }

        public override string url
        {
            get { return "UI/Trump/TrumpExp.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool waiting
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// openType BY_GOODSID 根据物品打开
        /// openType BY_TRUMPID 根据法宝打开
        /// </summary>
        public void Show(uint id, TrumpExpViewOpenType openType = TrumpExpViewOpenType.BY_GOODSID)
        {
            // openType and idData are set before OpenView because HandleAfterOpenView reads them
            // to choose the selected goods.
            this.openType = openType;
            idData = id;
            OpenView();
        }

        /// <summary>
        /// Grows the trump cell pool to the list size, fills and shows one cell per TrumpVo, and
        /// hides surplus cells. Cells are reused between calls. A null list leaves the grid
        /// unchanged.
        /// </summary>
        private void SetTrumpList(List<TrumpVo> trumpVoList)
        {
            int trumpListCount = trumpUiList.Count;
            if (trumpVoList == null)
            {
                return;
            }
            int curTrumpCount = trumpVoList.Count;
            if (trumpListCount < curTrumpCount)
            {
                // Only the shortfall is cloned; with 2 cells and 5 trumps, three clones named "2",
                // "3" and "4" are added.
                for (int i = 0; i < curTrumpCount - trumpListCount; i++)
                {
                    GameObject itemObj = NGUITools.FindChild(trumpGrid.gameObject, i.ToString());
                    itemObj = NGUITools.AddChild(trumpGrid.gameObject, trumpGridItemBase);
                    itemObj.gameObject.name = (trumpListCount + i).ToString();
                    itemObj.transform.localPosition = Vector3.zero;
                    itemObj.transform.localRotation = Quaternion.identity;
                    itemObj.transform.localScale = Vector3.one;
                    itemObj.SetActive(true);
                    TrumpExpItem item = new TrumpExpItem();
                    item.Init(itemObj);
                    trumpUiList.Add(item);
                }
            }

            // 首个按钮
            guideButton = null;

            for (int i = 0; i < trumpVoList.Count; i++)
            {
                if (i < trumpVoList.Count)
                {
                    trumpUiList[i].SetTrumpInfo(trumpVoList[i]);
                    trumpUiList[i].trumpExpGameObejct.SetActive(true);

                    if (guideButton == null)
                    {
                        guideButton = trumpUiList[i].btnFabao;
                    }
                }
            }

            if (trumpListCount > curTrumpCount)
            {
                for (int i = 0; i < trumpListCount; i++)
                {
                    if (i >= curTrumpCount)
                    {
                        trumpUiList[i].trumpExpGameObejct.SetActive(false);
                    }
                }
            }

            // Turning off sorting makes Reposition keep the list order instead of sorting by name.
            trumpGrid.sorted = false;
            trumpGrid.Reposition();
        }

        /// <summary>
        /// Builds one goods cell per configured experience item and reuses a child whose name
        /// matches the index. Each cell gets press, release and click handlers and shows the bag
        /// count, which is also stored in ownGoodsDic.
        /// </summary>
        private void SetGoodsList()
        {
            List<SysItemVo> itemList = TrumpLogic.SysTrumpExpGoods;

            // 物品列表
            goodsList.Clear();

            for (int i = 0; i < itemList.Count; i++)
            {
                uint goodsId = (uint)itemList[i].id;
                GameObject itemObj = goodsGrid.FindChild(i.ToString());

                if (itemObj == null)
                {
                    itemObj = NGUITools.AddChild(goodsGrid.gameObject, goodsGridItemBase);
                    itemObj.gameObject.name = i.ToString();
                    itemObj.transform.localPosition = Vector3.zero;
                    itemObj.transform.localRotation = Quaternion.identity;
                    itemObj.transform.localScale = Vector3.one;
                }

                itemObj.SetActive(true);
                SimpleRepeatButton spButton = itemObj.AddMissingComponent<SimpleRepeatButton>();
                spButton.onRepeatPress = this.onGoodsPress;
                spButton.onRelease = this.onGoodsRelease;

                ItemContainer IC =  itemObj.AddMissingComponent<ItemContainer>().initContainer();
                IC.setTipsActive(false);
                IC.setGoods(goodsId, 0, true);
                IC.updateGoodsSprite(true);
                IC.highLight = null;
                IC.onClick = onGoodsClick;

                // 当前拥有数量
                uint own_num = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                IC.setItemCount(own_num);

                goodsList.Add(IC);
                // Dictionary.Add needs each goods id to appear only once in the list and the
                // dictionary to be empty, which HandleBeforeCloseView ensures between openings.
                ownGoodsDic.Add(goodsId, own_num);
            }

            goodsGrid.sorted = false;
            goodsGrid.Reposition();
        }

        /// <summary>
        /// 使用经验道具
        /// </summary>
        /// <param name="expItem">法宝界面项</param>
        /// <param name="trumpVo">法宝数据</param>
        public void UseExp(TrumpExpItem expItem, TrumpVo trumpVo)
        {
            if (curItemContianer == null || ownGoodsDic[curItemContianer.GoodsId] <= 0)
            {
                expItem.expUseFinished();
                MessageManager.Show(LanguageManager.GetWord("TrumpExpView_200"), MessageManager.ShowType.NORMAL);
                return;
            }

            // useNum still holds the previous call's result here; with 2 left and 3 used last
            // time, 2 - 3 is negative while 2 > 0, so useNumber is turned off.
            if (curItemContianer == null || (ownGoodsDic[curItemContianer.GoodsId] - useNum < 0 && ownGoodsDic[curItemContianer.GoodsId] > 0))
            {
                expItem.useNumber = false;
            }

            useNum = expItem.CheckUseExp(Convert.ToInt32(curItemContianer.ItemVo.value), ownGoodsDic[curItemContianer.GoodsId]);
            if (useNum > 0)
            {
                ownGoodsDic[curItemContianer.GoodsId] -= (uint)useNum;

                // With trump 12 and goods 300 the key is "12_300"; CommitModifyToServer splits it
                // back on '_'.
                string key = trumpVo.Id + "_" + curItemContianer.GoodsId;
                if (operateDic.ContainsKey(key))
                {
                    operateDic [key] += (uint)useNum;
                }
                else
                {
                    operateDic.Add( key, (uint)useNum );
                }

                // Only the cell's displayed count changes; the bag is not touched until the
                // request is sent.
                curItemContianer.setItemCount(ownGoodsDic[curItemContianer.GoodsId]);
            }
            
        }

        void OnCloseClick(GameObject obj)
        {
            CloseView();
        }

        private TrumpExpViewOpenType openType;

        private int useNum;

        protected override void HandleAfterOpenView()
        {
            // The goods list must be built before selection, since both loops below search
            // goodsList.
            SetGoodsList();

            int i;
            if (openType == TrumpExpViewOpenType.BY_GOODSID)
            {
                // The loop does not break, so if several cells match idData the last one stays
                // selected.
                for (i = 0; i < goodsList.Count; i++)
                {
                    if (goodsList[i].GoodsId == idData)
                    {
                        onGoodsClick(goodsList[i].gameObject);
                    }
                }
            }

            // The fallback runs when nothing matched or the view was opened by trump id, and picks
            // the first goods with a count above zero; if none has any, nothing is selected.
            if (curItemContianer == null)
            {
                for (i = 0; i < goodsList.Count; i++)
                {
                    if (goodsList[i].itemCount() > 0)
                    {
                        onGoodsClick(goodsList[i].gameObject);
                        break;
                    }
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // The commit must come before the clears, or the accumulated uses would be lost
            // unsent.
            CommitModifyToServer();

            ownGoodsDic.Clear();
            operateDic.Clear();

        }

        public override void Destroy()
        {
            trumpUiList.Clear();
            goodsList.Clear();
        }

        /// <summary>
        /// 提交修改到服务端
        /// </summary>
        void CommitModifyToServer()
        {
            foreach (string key in operateDic.Keys)
            {
                string[] keys = key.Split('_');
                Singleton<TrumpControl>.Instance.SendUseTrumpExpItem((byte)1, uint.Parse(keys[0]), uint.Parse(keys[1]), (ushort)operateDic[key]);
            }
            curItemContianer = null;
        }

        /// <summary>
        /// 物品滚动条物品点击
        /// </summary>
        void onGoodsClick(GameObject go)
        {
            // Exactly one cell keeps its highlight child active, the clicked one, and it becomes
            // the current selection; clicking a cell not in goodsList clears every highlight and
            // keeps the old selection.
            for (int i = 0; i < goodsList.Count; i++)
            {
                GameObject highLighter = NGUITools.FindChild(goodsList[i].gameObject, ItemContainer.IC_HIGHTLIGHT);
                if (goodsList[i].gameObject == go)
                {
                    highLighter.SetActive(true);
                    curItemContianer = goodsList[i].GetComponent<ItemContainer>();
                }
                else
                {
                    highLighter.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 物品滚动条物品长按
        /// </summary>
        void onGoodsPress(GameObject go, System.Object data)
        {
            // The tooltip is placed at the pressed item's position, whether or not an item is
            // selected.
            Singleton<GoodsTipsView>.Instance.openViewByGoodsId(go.GetComponent<ItemContainer>().GoodsId, PopupRule.B_ManualRule, go.transform.position.x, go.transform.position.y);
        }


        /// <summary>
        /// Closes the tooltip opened by onGoodsPress when the press ends.
        /// </summary>
        void onGoodsRelease(GameObject go, System.Object data)
        {
            Singleton<GoodsTipsView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }

        /// <summary>
        /// The flag is inverted: true disables trump list scrolling.
        /// </summary>
        public void disableTrumpScroll(bool value)
        {
            trumpScrollView.enabled = !value;
        }

        /// <summary>
        /// Fills the trump grid only when the toggle turns on; turning it off leaves the grid as it
        /// is.
        /// </summary>
        private void ShowLingbaoItem(bool state)
        {
            if (state)
            {
                List<TrumpVo> trpVoList = Singleton<TrumpMode>.Instance.GetAllLingBao();
                SetTrumpList(trpVoList);
            }

        }

        private void ShowFabaoItem(bool state)
        {
        }
    }
}
